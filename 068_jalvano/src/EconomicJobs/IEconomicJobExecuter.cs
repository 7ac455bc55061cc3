/*
 * Callback contract for reporting a job run's stop, its progress by job ids, and errors.
 */
namespace jalvano.EconomicJobs
{
    public interface IEconomicJobExecuter
    {
        void OnStopped();
        void OnProgress(int? staringjobId, int? finishedjobid);
        void onError(System.Exception ex);

    }
}
