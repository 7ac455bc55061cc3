namespace DLLUctlNew
{
    /// <summary>
    /// Kind of a call-flow block. Combo blocks carry a MultiDDI selector (a list of numbers with
    /// an isolate button); setting any other kind removes it. The callers name the kinds after
    /// what the block holds, so several names stand for the same value.
    /// </summary>
    public enum ComponentType
    {
        Normal = 0,
        Combo = 1,
        IPPhoneUserControl = 2,

        // Names for Normal: a block for one number, and the date, decision and ICR boxes.
        SingleComponent = Normal,
        Multi = Normal,

        // Names for Combo: blocks that list several numbers in their selector.
        MultiComponent = Combo,
        MultiDDI = Combo,
        MultiDDIUserControl = Combo,
        Destination = Combo,
        DDI = Combo,
        Trunk = Combo,
        PBXQueues = Combo
    }
}
