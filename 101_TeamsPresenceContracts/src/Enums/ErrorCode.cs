/*
 * Error categories numbered implicitly from 0, so an unset code reads as UNKOWN.
 */
namespace TeamsPresence.Contracts.Enums
{
    public enum ErrorCode
    {
        UNKOWN,
        TEAMS_PRESENCE_ERROR,
        GRAPH_SUBSCRIPTION,
        GRAPH_LOGIN_ERROR,
        GRAPH_USER_ERROR,
        TEAMS_COMPANY_CONFIGURATION_NOTFOUND,
    }
}
