/*
 * Builds a one-byte write command with 13 as its fifth constructor argument; _getDataForSending
 * sets Index, SubIndex and Kind from obj[0..2] and makes obj[3] the only byte in Data.
 */
namespace Quabelix.TCPParameterComand
{
    class TcpPara0D_W_1byte : TcpParaCmd
    {
        public TcpPara0D_W_1byte() : base((ushort)1, (byte)0, new byte[] { 1, 1 }, (byte)0, (byte)13, (byte)0, (ushort)1, "Write Ch Output State for Fieldbus Idle and ...") { }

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
                    // Clear comes first, so even when obj[3] fails its cast, Data is left empty
                    // rather than holding bytes from an earlier call.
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
