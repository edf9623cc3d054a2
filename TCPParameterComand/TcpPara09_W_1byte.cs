/*
 * Builds a one-byte write command whose constructor passes (ushort)1 before the description.
 * _getDataForSending sets Index, SubIndex and Kind from obj[0..2] and replaces Data with the
 * single byte in obj[3].
 */
namespace Quabelix.TCPParameterComand
{
    class TcpPara09_W_1byte : TcpParaCmd
    {
        public TcpPara09_W_1byte() : base((ushort)1, (byte)0, new byte[] { 1, 1 }, (byte)0, (byte)9, (byte)0, (ushort)1, "Write Field Comm Fault IOLink Value") { }

        protected override bool _getDataForSending(System.Collections.Generic.List<object> obj)
        {
            bool isOK = true;
            try
            {
                if (obj.Count > 0)
                {
                    Index = (byte[])obj[0];
                    SubIndex = (byte)obj[1];
                    Kind = (byte)obj[2];
                    Data.Clear();
                    // obj[3] must be a boxed byte; a boxed int such as 5 throws
                    // InvalidCastException after Data.Clear, leaving Data empty when the catch
                    // runs.
                    Data.Add((byte)obj[3]);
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
