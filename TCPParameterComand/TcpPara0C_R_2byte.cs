/*
 * Builds a two-byte read command that passes 254 as the fourth constructor argument and 12 as the
 * fifth. _getDataForSending sets Index, SubIndex and Kind from obj and adds no payload.
 */
namespace Quabelix.TCPParameterComand
{
    class TcpPara0C_R_2byte : TcpParaCmd
    {
        public TcpPara0C_R_2byte() : base((ushort)2, (byte)0, new byte[] { 1, 1 }, (byte)254, (byte)12, (byte)0, "Read PinCode(Security Code Setting)...", 2) { }

        protected override bool _getDataForSending(System.Collections.Generic.List<object> obj)
        {
            bool isOK = true;
            try
            {
                if (obj.Count > 0)
                {
                    // Items after obj[2] are ignored here, so a list shaped for a two-byte write
                    // can also be passed.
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
