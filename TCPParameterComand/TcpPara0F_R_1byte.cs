/*
 * Builds a one-byte read command with 15 as its fifth constructor argument; _getDataForSending
 * sets Index, SubIndex and Kind from the first three items of obj.
 */
namespace Quabelix.TCPParameterComand
{
    class TcpPara0F_R_1byte : TcpParaCmd
    {
        public TcpPara0F_R_1byte() : base((ushort)2, (byte)0, new byte[] { 1, 1 }, (byte)0, (byte)15, (byte)0, "Read Transmission Rate and ...", 1) { }
        protected override bool _getDataForSending(System.Collections.Generic.List<object> obj)
        {
            bool isOK = true;
            try
            {
                if (obj.Count > 0)
                {
                    // Extra items after obj[2] are ignored, so a list built for the matching write
                    // also works here.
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
