/*
 * Builds a one-byte read command with 18 as its fifth constructor argument and 0 as its fourth;
 * _getDataForSending copies Index, SubIndex and Kind from obj.
 */
namespace Quabelix.TCPParameterComand
{
    class TcpPara12_R_1byte : TcpParaCmd
    {
        public TcpPara12_R_1byte() : base((ushort)2, (byte)0, new byte[] { 1, 1 }, (byte)0, (byte)18, (byte)0, "Read input data length and ...", 1) { }

        protected override bool _getDataForSending(System.Collections.Generic.List<object> obj)
        {
            bool isOK = true;
            try
            {
                if (obj.Count > 0)
                {
                    // Items past obj[2] are ignored, so a list built for a write command with the
                    // same first three items can be passed unchanged.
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
