/*
 * Builds a four-byte write command whose constructor passes (ushort)4 before the description.
 * _getDataForSending sets Index, SubIndex and Kind from obj[0..2] and copies obj[3] through obj[6]
 * into Data in that order.
 */
namespace Quabelix.TCPParameterComand
{
    class TcpPara09_W_4byte : TcpParaCmd
    {
        public TcpPara09_W_4byte() : base((ushort)1, (byte)0, new byte[] { 1, 1 }, (byte)0, (byte)9, (byte)0, (ushort)4, "Write Deviece Id AMS...")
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
                    // A call must supply seven items. For example, {idx, 0, 0, 1, 2, 3, 4} as
                    // boxed bytes gives Data [1, 2, 3, 4], while a six-item list throws at obj[6]
                    // with three bytes already added.
                    Data.Clear();
                    Data.Add((byte)obj[3]);
                    Data.Add((byte)obj[4]);
                    Data.Add((byte)obj[5]);
                    Data.Add((byte)obj[6]);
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
