namespace Communicator.Services.DTO
{
    /// <summary>
    /// How a state schedule ends.
    /// </summary>
    public enum StateEndStrategy
    {
        Scheduled
    }
}
