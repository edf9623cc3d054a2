/*
 * Builds a one-byte write command whose constructor passes 1 just before the description.
 * _getDataForSending fills Index, SubIndex and Kind from obj[0..2] and puts obj[3] into Data as
 * its only byte.
 */
namespace Quabelix.TCPParameterComand
{
    class TcpPara07_W_1byte : TcpParaCmd
    {
        public TcpPara07_W_1byte() : base(1, 0, new byte[] { 1, 1 }, 0, 7, 0, 1, "Write Ch7-0:ON/OFF Counter Limit Detection")
        { }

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
                    // Clearing first keeps Data at one byte however often the method runs; if obj
                    // has only three items, obj[3] throws after the clear and Data is left empty.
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
