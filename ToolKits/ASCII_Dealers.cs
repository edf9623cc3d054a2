namespace Quabelix.ToolKits
{
    /// <summary>
    /// String security of the program. Nothing in the program applies any, so the start banner
    /// logs FALSE.
    /// </summary>
    public static class ASCII_Dealers
    {
        public static readonly bool IfSecurityApplied = false;
    }
}
