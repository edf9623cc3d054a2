/*
 * Builds a one-byte write command with 11 as its fifth constructor argument; _getDataForSending
 * copies Index, SubIndex and Kind from obj[0..2] and puts obj[3] alone into Data.
 */
namespace Quabelix.TCPParameterComand
{
    class TcpPara0B_W_1byte : TcpParaCmd
    {
        public TcpPara0B_W_1byte() : base((ushort)1, (byte)0, new byte[] { 1, 1 }, (byte)0, (byte)11, (byte)0, (ushort)1, "Write Wireless Comm Timeout IOLink Value") { }

        protected override bool _getDataForSending(System.Collections.Generic.List<object> obj)
        {

            bool isOK = true;
            try
            {
                // An empty list sets isOK false without touching Index, SubIndex, Kind or Data, so
                // they keep whatever they held before the call.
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
