namespace elbeLix
{
    /// <summary>
    /// A drop-down control that is told when its popup opens, with the keys typed so far, and
    /// that can clear its search text before a fresh opening.
    /// </summary>
    public interface IPopupControlVisiblity
    {
        void OnYouVisible(string str);

        void ClearText();
    }
}
