namespace Mobiles.Contracts.Enums
{
    /// <summary>
    /// What a planned mobile event does when it runs; its payload (DataBlob) depends on the type.
    /// </summary>
    public enum MobileEventType
    {
        SubscriptionChange = 1,
        MobilePackage,
        MobilePackageAddition,
        MobileSpeedStopToggle,
        ChangeCallLimitOnMobile,
        ChangeVoicemailType,
        FixSubscriptionPriceAddonRemoval
    }
}
