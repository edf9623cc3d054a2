/*
 * Builds a two-byte write command that passes 254 as its fourth constructor argument and 2 before
 * the description. _getDataForSending copies Index, SubIndex and Kind from obj[0..2], then copies
 * obj[3] and obj[4] into Data.
 */
namespace Quabelix.TCPParameterComand
{
    class TcpPara0D_W_2byte : TcpParaCmd
    {
        public TcpPara0D_W_2byte() : base((ushort)1, (byte)0, new byte[] { 1, 1 }, (byte)254, (byte)13, (byte)0, (ushort)2, "Write Device Access Lock For PF3A...") { }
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
                    // A five-item list such as {idx, 0, 0, 0x01, 0x02} of boxed bytes gives Data
                    // [0x01, 0x02]; with four items, the throw comes after one byte is added.
                    Data.Add((byte)obj[3]);
                    Data.Add((byte)obj[4]);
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
