/*
 * Builds a one-byte read command with 13 as its fifth constructor argument; _getDataForSending
 * copies Index, SubIndex and Kind from the first three items of obj.
 */
namespace Quabelix.TCPParameterComand
{
    class TcpPara0D_R_1byte : TcpParaCmd
    {
        public TcpPara0D_R_1byte() : base((ushort)2, (byte)0, new byte[] { 1, 1 }, (byte)0, (byte)13, (byte)0, "Read Unit Ch Short Circuit Detection Output and ...", 1) { }
        protected override bool _getDataForSending(System.Collections.Generic.List<object> obj)
        {
            bool isOK = true;
            try
            {
                // A null obj throws on obj.Count inside the try, so the catch handles it like any
                // other failure.
                if (obj.Count > 0)
                {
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
