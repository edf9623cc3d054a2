/*
 * Builds a two-byte read command that passes 254 rather than 0 as its fourth constructor argument.
 * _getDataForSending copies Index, SubIndex and Kind from obj and sends no payload.
 */
namespace Quabelix.TCPParameterComand
{
    class TcpPara09_R_2byte : TcpParaCmd
    {
        public TcpPara09_R_2byte() : base((ushort)2, (byte)0, new byte[] { 1, 1 }, (byte)254, (byte)9, (byte)0, "Read Isolation Delay...", 2) { }

        protected override bool _getDataForSending(System.Collections.Generic.List<object> obj)
        {
            bool isOK = true;
            try
            {
                if (obj.Count > 0)
                {
                    // Items beyond obj[2] are ignored for this read, so a list built for a
                    // matching write can be passed unchanged.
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
