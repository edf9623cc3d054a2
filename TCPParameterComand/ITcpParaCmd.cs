using System.Collections.Generic;

namespace Quabelix.TCPParameterComand
{
    /// <summary>
    /// Each step receives the previous step's status and returns the new one, so a failure carries
    /// forward through the chain.
    /// </summary>
    interface ITcpParaCmd
    {
        /// <summary>
        /// 发送指令的方法接口
        /// </summary>
        /// <param name="ret">状态参数</param>
        /// <returns>成功或者失败返回</returns>
        bool _SendCmd(bool ret);

        /// <summary>
        /// 核实响应数据的方法接口
        /// </summary>
        /// <param name="ret">状态参数</param>
        /// <returns>成功或者失败返回</returns>
        bool _CheckReplay(bool ret);

        /// <summary>
        /// 处理导入响应数据的方法接口
        /// </summary>
        /// <param name="ret">状态参数</param>
        /// <param name="objlist">响应数据参数</param>
        /// <returns>成功或者失败返回</returns>
        bool _GetDataForSending(bool ret, List<object> objlist);

        /// <summary>
        /// 整理响应指令数据的方法接口
        /// </summary>
        /// <param name="ret">状态参数</param>
        /// <param name="objlist">处理后数据返回值</param>
        bool _GiveDataOrganized(bool ret, List<object> objlist);

    }
}
