/*
 * Two explicitly numbered values, so default(DataHistoryType) is NEW.
 */
namespace SIPExtensionSystem.Contracts.Enums
{
    public enum DataHistoryType : int
    {
        NEW = 0, 
        OLD = 1,
    }
}
