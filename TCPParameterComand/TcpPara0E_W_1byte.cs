/*
 * Builds a one-byte write command with 14 as its fifth constructor argument; _getDataForSending
 * copies Index, SubIndex and Kind from obj[0..2] and replaces Data with the byte in obj[3].
 */
namespace Quabelix.TCPParameterComand
{
    class TcpPara0E_W_1byte : TcpParaCmd
    {
        public TcpPara0E_W_1byte() : base((ushort)1, (byte)0, new byte[] { 1, 1 }, (byte)0, (byte)14, (byte)0, (ushort)1, "Write Ch Output State for Fieldbus Idle and ...") { }

        protected override bool _getDataForSending(System.Collections.Generic.List<object> obj)
        {
            bool isOK = true;
            try
            {
                // An empty list returns false at once and leaves every field and Data as it was
                // before the call.
                if (obj.Count > 0)
                {
                    Index = (byte[])obj[0];
                    SubIndex = (byte)obj[1];
                    Kind = (byte)obj[2];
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
