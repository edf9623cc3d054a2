/*
 * Exposes a list of names; only the list reference is read-only.
 */
using System.Collections.Generic;

namespace Quabelix.BasicDef
{
    public interface IUseNameList
    {
        List<string> NameList { get;}
    }
}
