/*
 * Builds a read command on TcpParaCmd that carries no payload: _getDataForSending only copies
 * Index, SubIndex and Kind from the first three items of obj and leaves Data untouched.
 */
namespace Quabelix.TCPParameterComand
{
    class TcpPara07_R_1byte : TcpParaCmd
    {
        public TcpPara07_R_1byte() : base(2, 0, new byte[] { 1, 1 }, 0, 7, 0, "Read Ch7-0:ON/OFF Counter Limit Detection", 1) { }

        protected override bool _getDataForSending(System.Collections.Generic.List<object> obj)
        {

            bool isOK = true;
            try
            {
                // Only an empty list is rejected here; a list of one or two items passes this
                // test, then throws on obj[1] or obj[2] and goes through the catch.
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
