/*
 * Builds a two-byte write command with 18 as its fifth constructor argument and 0 as its fourth.
 * _getDataForSending copies Index, SubIndex and Kind from obj[0..2], then copies obj[3] and obj[4]
 * into Data.
 */
namespace Quabelix.TCPParameterComand
{
    class TcpPara12_W_2byte : TcpParaCmd
    {
        public TcpPara12_W_2byte() : base((ushort)1, (byte)0, new byte[] { 1, 1 }, (byte)0, (byte)18, (byte)0, (ushort)2, "Write RDX unit Ch counter limit value and ...") { }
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
                    // Data follows list order, so {idx, 0, 0, 0xAB, 0xCD} gives [0xAB, 0xCD]; a
                    // missing obj[4] leaves only 0xAB when the catch runs.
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
