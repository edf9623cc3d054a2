/*
 * Builds a one-byte write command with 17 as its fifth constructor argument; _getDataForSending
 * copies Index, SubIndex and Kind from obj[0..2] and puts obj[3] into Data as its only byte.
 */
namespace Quabelix.TCPParameterComand
{
    class TcpPara11_W_1byte : TcpParaCmd
    {
        public TcpPara11_W_1byte() : base((ushort)1, (byte)0, new byte[] { 1, 1 }, (byte)0, (byte)17, (byte)0, (ushort)1, "Write Ch Output State for Fieldbus Idle and ...") { }

        protected override bool _getDataForSending(System.Collections.Generic.List<object> obj)
        {
            bool isOK = true;
            try
            {
                // isOK is set false directly only for an empty list; every thrown error instead
                // reaches _DealATriedFailedCase with isOK passed by reference.
                if (obj.Count > 0)
                {
                    Index = (byte[])obj[0];
                    SubIndex = (byte)obj[1];
                    Kind = (byte)obj[2];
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
