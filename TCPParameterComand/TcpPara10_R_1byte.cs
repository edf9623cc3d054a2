/*
 * Builds a one-byte read command with 16 as its fifth constructor argument; _getDataForSending
 * copies Index, SubIndex and Kind from obj and adds no payload.
 */
namespace Quabelix.TCPParameterComand
{
    class TcpPara10_R_1byte : TcpParaCmd
    {
        public TcpPara10_R_1byte() : base((ushort)2, (byte)0, new byte[] { 1, 1 }, (byte)0, (byte)16, (byte)0, "Read master cycle time and ...", 1) { }
        protected override bool _getDataForSending(System.Collections.Generic.List<object> obj)
        {
            bool isOK = true;
            try
            {
                // Only emptiness is checked; a null list or a wrong item type throws inside the
                // try and goes to _DealATriedFailedCase.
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
