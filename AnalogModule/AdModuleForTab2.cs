using System.Collections.Generic;

namespace Quabelix.AnalogModule
{
    /// <summary>
    /// Bridges the tab2 edit page and AnalogSlotData for analog modules. It holds the popup's
    /// InfoStructur so that reads can pass its slot_id along.
    /// </summary>
    public class AdModuleForTab2
    {
        //==============================================
        //本程序用于解决模拟量模块在tab2页面的显示
        //==============================================
        private Tab2EditPopWindow.InfoStructur infoStructur;

        /// <summary>
        /// The InfoStructur is kept by reference, so later changes to its slot_id are seen by
        /// getAD.
        /// </summary>
        public AdModuleForTab2(Tab2EditPopWindow.InfoStructur infoStructur)
        {
            this.infoStructur = infoStructur;
        }
        /// <summary>
        /// 在tab2的编辑页面显示读取到的模拟量模块的用于read页面显示的信息
        /// </summary>
        /// <param name="data">单个模块的原始数据</param>
        /// <param name="wsc">主站上使用的通道</param>
        /// <param name="slot_no">原始槽位号</param>
        /// <param name="io_size">模块占用的IO 的大小</param>
        /// <param name="p">true:主站上的数据，false:从站上的数据</param>
        /// <returns>将原始数据转化为用到tab2上的信息 以list的格式显示</returns>
        internal List<List<object>> getAD(List<object> data, int wsc, int slot_no, int io_size,bool p)
        {
           // A new AnalogSlotData is made on each call, so no conversion state carries over
           // between modules.
           AnalogSlotData aDObject = new AnalogSlotData();
           // slot_id comes from the stored InfoStructur, not from the arguments. slot_no is the
           // raw slot position and is passed separately.
           List<List<object>> result = aDObject._ReadData(data, wsc, slot_no, io_size,p,infoStructur.slot_id);
           return result;
        }
        /// <summary>
        /// 将写入到模块的信息转化为原始数据的格式
        /// </summary>
        /// <param name="savelist"></param>
        /// <param name="wsc">wsc 机器的通道</param>
        /// <param name="slot_no">原始槽位的位置</param>
        /// <param name="io_size">io_size 模块大小</param>
        /// <param name="start_position">槽位号</param>
        /// <param name="data_write">转化后的数据</param>
        /// <param name="overRange">转化的数据是否越界</param>
        /// <returns></returns>
        internal static bool _EnforceAD(List<List<object>> savelist, int wsc, int slot_no, int io_size, int start_position, List<object> data_write,ref bool overRange)
        {
            // Static, so it needs no InfoStructur. The caller supplies all slot and size values as
            // arguments.
            AnalogSlotData aDObject = new AnalogSlotData();
           // overRange is set by the converter. The caller must check it as well as the returned
           // flag.
           bool result= aDObject._makeDataForWrite(savelist, wsc, slot_no, io_size, start_position, data_write,ref overRange);
           return result;
        }
    }

}
