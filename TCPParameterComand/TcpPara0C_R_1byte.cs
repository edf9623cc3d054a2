/*
 * Builds a one-byte read command with 12 as its fifth constructor argument and 0 as its fourth;
 * _getDataForSending copies only Index, SubIndex and Kind from obj.
 */
namespace Quabelix.TCPParameterComand
{
    class TcpPara0C_R_1byte : TcpParaCmd
    {
        public TcpPara0C_R_1byte() : base((ushort)2, (byte)0, new byte[] { 1, 1 }, (byte)0, (byte)12, (byte)0, "Read Unit Ch Open Circuit Detection and ...", 1) { }

        protected override bool _getDataForSending(System.Collections.Generic.List<object> obj)
        {
            bool isOK = true;
            try
            {
                // Only the count is checked, not the types; a wrong type in any of the first three
                // items throws and is routed to _DealATriedFailedCase.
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
