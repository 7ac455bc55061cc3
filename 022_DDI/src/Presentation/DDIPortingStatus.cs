using PortingService.Contracts.Enums;

namespace DDI.Presentation
{
    /// <summary>
    /// Porting status ids the list view compares a row's PortingStatusId with.
    /// </summary>
    public static class DDIPortingStatus
    {
        /// <summary>
        /// The porting waits for every operator's NP Update Complete; the grid's tooltip lists the
        /// operators still missing it.
        /// </summary>
        public const int NP_Update_Complete = (int)PortingStatus.AwaitingNPComplete;
    }
}
