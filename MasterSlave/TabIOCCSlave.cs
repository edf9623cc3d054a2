/*
 * Slave type for the table view, built from an existing slave.
 */
namespace Quabelix.MasterSlave
{
    public class TabIoccSlave : SlaveForTab2ByWu
    {
        public TabIoccSlave(Slave slv)
            : base(slv)
        {

        }
    }
}
