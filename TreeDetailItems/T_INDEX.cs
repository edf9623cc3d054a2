namespace Quabelix.TreeDetailItems
{
    /// <summary>
    /// Member positions of the in/out size items (TDI_IO_used, TDI_IO_available), in the order
    /// their _defineMembers adds them.
    /// </summary>
    public enum T_INDEX
    {
        INSIZE = 0,
        OUTSIZE = 1,
    }
}
