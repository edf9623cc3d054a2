/*
 * Builds a two-byte read command passing 254 and 13 as its fourth and fifth constructor arguments;
 * _getDataForSending fills Index, SubIndex and Kind from obj and adds no payload bytes.
 */
namespace Quabelix.TCPParameterComand
{
    class TcpPara0D_R_2byte : TcpParaCmd
    {
        public TcpPara0D_R_2byte() : base((ushort)2, (byte)0, new byte[] { 1, 1 }, (byte)254, (byte)13, (byte)0, "Read Device Access Lock For PF3A...", 2) { }

        protected override bool _getDataForSending(System.Collections.Generic.List<object> obj)
        {
            bool isOK = true;
            try
            {
                if (obj.Count > 0)
                {
                    // If a later cast fails, Index already holds the new array, so a failed call
                    // can leave these fields partly updated.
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
