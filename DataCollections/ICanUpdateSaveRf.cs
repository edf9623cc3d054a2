/*
 * Two update and save contracts: a general one with flag overloads, and an RF one that also
 * exposes its block range.
 */
using Quabelix.Props;

namespace Quabelix.DataCollections
{
    public interface ICanUpdateSave
    {
        bool _Save();
        bool _Save(bool flag);
        bool _Update();
        bool _Update(bool flag);
    }
    public interface ICanUpdateSaveRf:IStorageUseRf
    {
        bool _UpdateRf();
        bool _UpdateRf(bool ret);
        bool _SaveRf();
        bool _SaveRf(bool ret);

    }
}
