/*
 * Builds a one-byte read command with every constructor argument cast explicitly;
 * _getDataForSending copies only Index, SubIndex and Kind from obj and adds nothing to Data.
 */
namespace Quabelix.TCPParameterComand
{
    class TcpPara09_R_1byte : TcpParaCmd
    {
        public TcpPara09_R_1byte() : base((ushort)2, (byte)0, new byte[] { 1, 1 }, (byte)0, (byte)9, (byte)0, "Read Field Comm Fault IOLink Value", 1) { }
        protected override bool _getDataForSending(System.Collections.Generic.List<object> obj)
        {
            bool isOK = true;
            try
            {
                if (obj.Count > 0)
                {
                    // Index is assigned before the later casts, so if obj[1] or obj[2] fails,
                    // Index already holds the new array when the catch runs.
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
