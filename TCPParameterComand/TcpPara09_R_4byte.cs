/*
 * Builds a read command that passes 4 as its final constructor argument; _getDataForSending reads
 * Index, SubIndex and Kind from the first three items of obj and does not touch Data.
 */
namespace Quabelix.TCPParameterComand
{
    class TcpPara09_R_4byte : TcpParaCmd
    {

        public TcpPara09_R_4byte() : base((ushort)2, (byte)0, new byte[] { 1, 1 }, (byte)0, (byte)9, (byte)0, "Read Ch# ON/OFF Counter Value", 4)
        {
        }

        protected override bool _getDataForSending(System.Collections.Generic.List<object> obj)
        {
            bool isOK = true;
            try
            {
                // The guard checks only for an empty list; lists shorter than three items fail
                // inside the try and are handed to _DealATriedFailedCase.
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
