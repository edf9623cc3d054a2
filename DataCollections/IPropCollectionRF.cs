/*
 * RF-stored collection with update, save and names, holding its data as byte lists.
 */
using Quabelix.BasicDef;
using Quabelix.Props;
using System.Collections.Generic;

namespace Quabelix.DataCollections
{
    public interface IPropCollectionRF : ICanUpdateSaveRf, IStorageUseRf,IUseNameList
    {
        List<List<byte>> Collection_Data_List { get; set; }
    }
}
