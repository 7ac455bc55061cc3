namespace jalvoTra
{
    /// <summary>
    /// Delegate for progressbar
    /// </summary>
    /// <returns></returns>
    public delegate object ProgressBarDelegate();
}
