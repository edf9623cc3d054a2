/*
 * Holds three byte values for a slave, with no logic.
 */
namespace Quabelix.Tabs {
    public class RegistedSlaveInfo {
        public byte DiagnoseInfo { get; set; }
        public byte OnlineInfo { get; set; }
        public byte RegistedInfo { get; set; }
    }
}
