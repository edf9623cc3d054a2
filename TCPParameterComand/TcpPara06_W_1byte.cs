/*
 * Builds a one-byte write command on TcpParaCmd. The constructor fixes the base values, and
 * _getDataForSending copies Index, SubIndex and Kind from obj[0..2] and the single payload byte
 * from obj[3] into Data.
 */
namespace Quabelix.TCPParameterComand
{
    class TcpPara06_W_1byte : TcpParaCmd
    {
        public TcpPara06_W_1byte() : base(1, 0, new byte[] { 1, 1 }, 0, 6, 0, 1, "Write Ch Open Circuit Detection")
        {
        }

        protected override bool _getDataForSending(System.Collections.Generic.List<object> obj)
        {
            bool isOK = true;
            try
            {
                if (obj.Count > 0)
                {
                    // Each item must already be boxed as its exact target type; a boxed int in
                    // obj[1] makes the unboxing cast throw, and the catch hands that to
                    // _DealATriedFailedCase.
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
