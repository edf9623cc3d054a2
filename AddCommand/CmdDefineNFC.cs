namespace Quabelix.AddCommand
{
    /// <summary>
    /// Positions in the unit's NFC data (Prop_Text_RF arguments): CodeLocals is the 16-byte block
    /// number, NfcDataBlockIndex the last bit of the bit range, as Tab1_Collection_UInfo_CCLink
    /// passes them as plain numbers.
    /// </summary>
    public static class CmdDefineNFC
    {
        public enum CodeLocals
        {
            LOCALE1 = 1,
            LOCALE7 = 7,
            LOCALE9 = 9,
        }
        public enum NfcDataBlockIndex
        {
            block6 = 6,
            block7 = 7,
        }
    }
}
