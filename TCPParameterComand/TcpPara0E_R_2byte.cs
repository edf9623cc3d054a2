/*
 * Builds a two-byte read command with 14 as its fifth constructor argument and 0 as its fourth;
 * _getDataForSending takes Index, SubIndex and Kind from obj and sends no payload.
 */
namespace Quabelix.TCPParameterComand
{
    class TcpPara0E_R_2byte : TcpParaCmd
    {
        public TcpPara0E_R_2byte() : base((ushort)2, (byte)0, new byte[] { 1, 1 }, (byte)0, (byte)14, (byte)0, "Read bottom value...", 2) { }
        protected override bool _getDataForSending(System.Collections.Generic.List<object> obj)
        {
            bool isOK = true;
            try
            {
                if (obj.Count > 0)
                {
                    // obj[0] must hold a byte[]; any other type throws InvalidCastException, which
                    // the catch passes to _DealATriedFailedCase.
                    Index = (byte[])obj[0];
                    SubIndex = (byte)obj[1];
                    Kind = (byte)obj[2];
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
