using System.Collections.Generic;
using Quabelix.ToolKits;

namespace Quabelix.TCPCommand
{
    /// <summary>
    /// Read Signal Line 1 intensity(SNDRSLI)
    /// </summary>
    class Tcp91_X : TcpCmd
    {
        /// <summary>
        /// Tcp91 command
        /// </summary>
        public Tcp91_X()
            : base(0x02, 0x01, 0x5B, 0x01, "Read SndRSSI By Signal path", 0x51)
        {
            
        }
        /// <summary>
        /// add the subindex
        /// </summary>
        /// <param name="obj">int SubIndex, byte NumOfReplyChars</param>
        /// <returns>success or not</returns>
        protected override bool _getDataForSending(List<object> obj)
        {
            // The first list item must be a boxed byte; a second boxed byte, if present, overrides
            // the reply length given in the constructor.
            return _toSubindex(obj);
        }
    }
    /// <summary>
    /// Same frame layout as Tcp91_X, differing only in index 0x5C and an expected data length of
    /// 0x43 bytes.
    /// </summary>
    class Tcp92_X : TcpCmd
    {
        /// <summary>
        /// constructor 
        /// </summary>
        public Tcp92_X()
            : base(0x02, 0x01, 0x5C, 0x01, "Read RecvRSSI By Signal path", 0x43)
        {
            
        }
        /// <summary>
        /// protected override bool _getDataForSending(List<object> objlist)
        /// </summary>
        /// <param name="obj">int SubIndex, byte NumOfReplyChars</param>
        /// <returns>success or not</returns>
        protected override bool _getDataForSending(List<object> obj)
        {
            return _toSubindex(obj);
        }
    }
    /// <summary>
    /// Index 0x5D with an expected data length of 0x50 bytes; the comment text matches Tcp92_X, so
    /// ToString cannot tell the two apart in logs.
    /// </summary>
    class Tcp93_X : TcpCmd
    {
        /// <summary>
        /// constructor
        /// </summary>
        public Tcp93_X()
            : base(0x02, 0x01, 0x5D, 0x01, "Read RecvRSSI By Signal path", 0x50)
        {
            
        }
        /// <summary>
        /// get data for sending
        /// </summary>
        /// <param name="obj">int SubIndex, byte NumOfReplyChars</param>
        /// <returns>success or not</returns>
        protected override bool _getDataForSending(List<object> obj)
        {
            return _toSubindex(obj);
        }
    }
}
