/*
 * Builds a one-byte read command with 14 as its fifth constructor argument; _getDataForSending
 * copies Index, SubIndex and Kind from obj and leaves Data alone.
 */
namespace Quabelix.TCPParameterComand
{
    class TcpPara0E_R_1byte : TcpParaCmd
    {
        public TcpPara0E_R_1byte() : base((ushort)2, (byte)0, new byte[] { 1, 1 }, (byte)0, (byte)14, (byte)0, "Read Revision ID and ...", 1) { }
        protected override bool _getDataForSending(System.Collections.Generic.List<object> obj)
        {
            bool isOK = true;
            try
            {
                // Only an empty list is turned away here; shorter lists fail on a missing index
                // inside the try.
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
