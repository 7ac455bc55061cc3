namespace DependencyInjection
{
    /// <summary>
    /// What the program knows about the running version, the signed-in user, the whitelabel and
    /// the current company and program.
    /// </summary>
    public interface ISettingsHelper
    {
        string GetRunningVersionStr();
        string GetBuildVersion();
        string GetWhitelabelName();
        int GetWhitelabelId();
        string GetCurrentCompanyName();
        int GetCurrentCompanyId();
        int GetLoggedInId();
        string GetLoggedInName();
        string GetLoggedInEmail();
        /// <summary>
        /// The SelectTop setting of the open program with this id; 0 when there is none.
        /// </summary>
        int GetSelectTop(int programId);
        string GetCurrentProgramName();
    }
}
