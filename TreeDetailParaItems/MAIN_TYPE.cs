namespace Quabelix.TreeDetailParaItems
{
    /// <summary>
    /// Main type of an AMS unit, by its slot type id (24 to 27). Slave._CheckAmsType stores it in
    /// TDIInfos.AmsType, which the standby flow items read for their ranges.
    /// </summary>
    public enum MAIN_TYPE
    {
        TM24 = 24,
        TM25 = 25,
        TM26 = 26,
        TM27 = 27,
    }
}
