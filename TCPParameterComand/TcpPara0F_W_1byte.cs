/*
 * Builds a one-byte write command with 15 as its fifth constructor argument; _getDataForSending
 * takes Index, SubIndex and Kind from obj[0..2] and puts obj[3] alone into Data.
 */
namespace Quabelix.TCPParameterComand
{
    class TcpPara0F_W_1byte : TcpParaCmd
    {
        public TcpPara0F_W_1byte() : base((ushort)1, (byte)0, new byte[] { 1, 1 }, (byte)0, (byte)15, (byte)0, (ushort)1, "Write Ch Output State for Fieldbus Idle and ...") { }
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
                    // Data is cleared before the add, so it holds one byte on success; a missing
                    // obj[3] throws after the clear and leaves Data empty.
                    Data.Clear();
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
