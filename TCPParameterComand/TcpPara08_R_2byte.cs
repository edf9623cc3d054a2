/*
 * Builds a read command whose constructor passes 2 as its final argument; _getDataForSending sets
 * Index, SubIndex and Kind from obj and adds no payload bytes.
 */
namespace Quabelix.TCPParameterComand
{
    class TcpPara08_R_2byte : TcpParaCmd
    {
        public TcpPara08_R_2byte() : base(2, 0, new byte[] { 1, 1 }, 0, 8, 0, "Read Ch# Counter Limit Value(1k-65000k)", 2)
        {
        }

        protected override bool _getDataForSending(System.Collections.Generic.List<object> obj)
        {
            bool isOK = true;
            // A null obj throws on obj.Count inside this try, so it reaches _DealATriedFailedCase
            // like any cast or range error instead of escaping.
            try
            {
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
