namespace BackendService.OCH.Contracts.DTO.Transport.Enums
{
    /// <summary>
    /// State of a porting. Only the states the screens test for are known here; the service may
    /// send others.
    /// </summary>
    public enum PortingState
    {
        AwaitingOESSAssignment,
        RequestProcessed,
        OESSAssignmentFailed,
        RequestOfDisconnectionSent,
        DisconnectionExecuted
    }
}
