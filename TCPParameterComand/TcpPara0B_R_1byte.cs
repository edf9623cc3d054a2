/*
 * Builds a one-byte read command with 11 as its fifth constructor argument; _getDataForSending
 * takes Index, SubIndex and Kind from the first three items of obj and sends no payload.
 */
namespace Quabelix.TCPParameterComand
{
    class TcpPara0B_R_1byte : TcpParaCmd
    {
        public TcpPara0B_R_1byte() : base((ushort)2, (byte)0, new byte[] { 1, 1 }, (byte)0, (byte)11, (byte)0, "Read Unit Ch Exceeded ON/OFF Counter Limit and ...", 1) { }

        protected override bool _getDataForSending(System.Collections.Generic.List<object> obj)
        {
            bool isOK = true;
            try
            {
                if (obj.Count > 0)
                {
                    // Each cast unboxes, so obj[1] and obj[2] must be boxed bytes, not ints, or an
                    // InvalidCastException goes to the catch.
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
