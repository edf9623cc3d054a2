/*
 * Builds a two-byte write command whose constructor passes 2 just before the description.
 * _getDataForSending takes Index, SubIndex and Kind from obj[0..2] and the payload from obj[3] and
 * obj[4].
 */
namespace Quabelix.TCPParameterComand
{
    class TcpPara08_W_2byte : TcpParaCmd
    {
        public TcpPara08_W_2byte() : base((ushort)1, 0, new byte[] { 1, 1 }, 0, 8, 0, 2, "Write Ch# Counter Limit Value(1k-65000k)")
        { }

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
                    // Bytes go into Data in list order, so obj = {idx, 0, 0, 0x12, 0x34} leaves
                    // Data as [0x12, 0x34]; the byte order of any multi-byte value is set by the
                    // caller.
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
