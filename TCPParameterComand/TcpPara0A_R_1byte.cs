/*
 * Builds a one-byte read command with 10 as its fifth constructor argument; _getDataForSending
 * copies Index, SubIndex and Kind from obj and adds no payload.
 */
namespace Quabelix.TCPParameterComand
{
    class TcpPara0A_R_1byte : TcpParaCmd
    {
        public TcpPara0A_R_1byte() : base((ushort)2, (byte)0, new byte[] { 1, 1 }, (byte)0, (byte)10, (byte)0, "Read Field Comm Idle IOLink Value", 1) { }

        protected override bool _getDataForSending(System.Collections.Generic.List<object> obj)
        {
            bool isOK = true;
            try
            {
                // isOK starts true and is set false directly only here, for an empty list; every
                // other failure passes isOK by reference to _DealATriedFailedCase.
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
