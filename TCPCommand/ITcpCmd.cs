/*
 * Internal TCP counterpart with the same four flag-chained stage methods as IAddCmd.
 */
using System;
using System.Collections.Generic;

namespace Quabelix.TCPCommand
{
    interface ITcpCmd
    {
        bool _SendCmd(bool ret);
        bool _CheckReplay(bool ret);
        bool _GetDataForSending(bool ret, List<Object> objlist);
        bool _GiveDataOrganized(bool ret, List<Object> objlist);
    }
}
