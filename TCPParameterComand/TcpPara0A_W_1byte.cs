/*
 * Builds a one-byte write command with 10 as its fifth constructor argument; _getDataForSending
 * sets Index, SubIndex and Kind from obj[0..2] and makes obj[3] the only byte in Data.
 */
namespace Quabelix.TCPParameterComand
{
    class TcpPara0A_W_1byte : TcpParaCmd
    {
        public TcpPara0A_W_1byte() : base((ushort)1, (byte)0, new byte[] { 1, 1 }, (byte)0, (byte)10, (byte)0, (ushort)1, "Write Ch# ON/OFF Counter Value and ...")
        {
        }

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
                    // Clear runs before Add, so Data never keeps bytes from an earlier call
                    // alongside the new one.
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
