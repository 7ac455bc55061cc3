namespace jalvoTra
{
    /// <summary>
    /// A task's StatusID (table Tasks). Closed is 4, the status other screens leave out as done.
    /// </summary>
    public enum TaskStatusNames : int
    {
        Untouched = 1,
        InProgress = 2,
        UnderInvestigation = 3,
        Closed = 4
    }
}
