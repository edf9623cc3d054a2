/*
 * Builds a read command passing 20 as the fifth constructor argument and 4 as the final one;
 * _getDataForSending sets Index, SubIndex and Kind from the first three items of obj.
 */
namespace Quabelix.TCPParameterComand
{
    class TcpPara14_R_1byte : TcpParaCmd
    {
        public TcpPara14_R_1byte() : base((ushort)2, (byte)0, new byte[] { 1, 1 }, (byte)0, (byte)20, (byte)0, "Read device id and ...", 4) { }
        protected override bool _getDataForSending(System.Collections.Generic.List<object> obj)
        {
            bool isOK = true;
            try
            {
                if (obj.Count > 0)
                {
                    // Index is written before the byte casts, so a bad obj[1] or obj[2] still
                    // leaves the new Index in place when the catch runs.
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
