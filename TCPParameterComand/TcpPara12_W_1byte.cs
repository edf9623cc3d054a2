/*
 * Builds a one-byte write command with 18 as its fifth constructor argument; _getDataForSending
 * copies Index, SubIndex and Kind from obj[0..2] and replaces Data with obj[3].
 */
namespace Quabelix.TCPParameterComand
{
    class TcpPara12_W_1byte : TcpParaCmd
    {
        public TcpPara12_W_1byte() : base((ushort)1, (byte)0, new byte[] { 1, 1 }, (byte)0, (byte)18, (byte)0, (ushort)1, "Write Ch Output State for Fieldbus Idle and ...") { }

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
                    // Clearing first means Data holds exactly one byte after success, whatever an
                    // earlier call left in it.
                    Data.Clear();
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
