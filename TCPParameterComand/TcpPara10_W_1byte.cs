/*
 * Builds a one-byte write command with 16 as its fifth constructor argument; _getDataForSending
 * copies Index, SubIndex and Kind from obj[0..2] and makes obj[3] the single byte in Data.
 */
namespace Quabelix.TCPParameterComand
{
    class TcpPara10_W_1byte : TcpParaCmd
    {
        public TcpPara10_W_1byte() : base((ushort)1, (byte)0, new byte[] { 1, 1 }, (byte)0, (byte)16, (byte)0, (ushort)1, "Write Ch Output State for Fieldbus Idle and ...")
        {
        }
        protected override bool _getDataForSending(System.Collections.Generic.List<object> obj)
        {
            bool isOK = true;
            try
            {
                if (obj.Count > 0)
                {
                    Index = (byte[])obj[0];
                    SubIndex = (byte)obj[1];
                    Kind = (byte)obj[2];
                    Data.Clear();
                    // obj[3] must be a boxed byte; a boxed int throws here after Data was cleared,
                    // so Data ends up empty when the catch runs.
                    Data.Add((byte)obj[3]);
                }
                else
                {
                    isOK = false;
                }
            }
            catch (System.Exception ex)
            {
                _DealATriedFailedCase(ref isOK, ex);
            }
            return isOK;
        }
    }
}
