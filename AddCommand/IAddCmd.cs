/*
 * The four stage methods AddCmd runs; each takes the previous stage's success flag and returns its
 * own.
 */
using Quabelix.Props;
using System;
using System.Collections.Generic;
using System.Windows;

namespace Quabelix.AddCommand
{
    public interface IAddCmd
    {
        bool _SendCmd(bool ret);
        bool _CheckReplay(bool ret);
        bool _GetDataForSending(bool ret, List<Object> objlist);
        bool _GiveDataOrganized(bool ret, List<Object> objlist);
    }
}
