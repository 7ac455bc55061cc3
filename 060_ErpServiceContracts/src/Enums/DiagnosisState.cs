/*
 * Implicit values run from zero to two, so the default is Healthy.
 */
namespace ErpService.Contracts.Enums
{
    public enum DiagnosisState
    {
        Healthy,
        Degraded,
        Unhealthy
    }
}
