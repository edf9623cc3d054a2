/*
 * Builds a two-byte write command with 12 as its fifth constructor argument. _getDataForSending
 * copies Index, SubIndex and Kind from obj[0..2], then copies obj[3] and obj[4] into a cleared
 * Data.
 */
namespace Quabelix.TCPParameterComand
{
    class TcpPara0C_W_2byte : TcpParaCmd
    {
        public TcpPara0C_W_2byte() : base((ushort)1, (byte)0, new byte[] { 1, 1 }, (byte)0, (byte)12, (byte)0, (ushort)2, "Write PinCode(Security Code Setting)...") { }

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
                    // Data keeps list order, so obj[3] becomes the first byte and obj[4] the
                    // second; a missing obj[4] leaves one byte in Data when the catch runs.
                    Data.Add((byte)obj[3]);
                    Data.Add((byte)obj[4]);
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
