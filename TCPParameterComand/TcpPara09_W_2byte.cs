/*
 * Builds a two-byte write command whose constructor passes (ushort)2 before the description.
 * _getDataForSending fills Index, SubIndex and Kind from obj[0..2] and loads obj[3] then obj[4]
 * into a cleared Data.
 */
namespace Quabelix.TCPParameterComand
{
    class TcpPara09_W_2byte : TcpParaCmd
    {
        public TcpPara09_W_2byte() : base((ushort)1, (byte)0, new byte[] { 1, 1 }, (byte)0, (byte)9, (byte)0, (ushort)2, "Write Isolation Delay...") { }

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
                    Data.Add((byte)obj[3]);
                    // With only four items, obj[4] throws after obj[3] was added, so Data holds
                    // one byte when the exception reaches _DealATriedFailedCase.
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
