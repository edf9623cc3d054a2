/*
 * Builds a one-byte read command with 17 as its fifth constructor argument; _getDataForSending
 * sets Index, SubIndex and Kind from obj and leaves Data unchanged.
 */
namespace Quabelix.TCPParameterComand
{
    class TcpPara11_R_1byte : TcpParaCmd
    {
        public TcpPara11_R_1byte() : base((ushort)2, (byte)0, new byte[] { 1, 1 }, (byte)0, (byte)17, (byte)0, "Read input data length and ...", 1) { }
        protected override bool _getDataForSending(System.Collections.Generic.List<object> obj)
        {
            bool isOK = true;
            try
            {
                if (obj.Count > 0)
                {
                    // If obj[1] or obj[2] is missing, Index is already set before the throw, so a
                    // failed call can still change it.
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
