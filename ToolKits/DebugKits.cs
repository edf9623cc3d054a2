/*
 * Static debugging helpers: call counters that do nothing else, two functions that override a
 * boolean while debugOn is set, and a message box wrapper.
 */
using System;
using System.Collections.Generic;

namespace Quabelix.ToolKits
{
    /// <summary>
    /// 调试辅助方法
    /// </summary>
    public static class DebugKits
    {
        #region Dummy method  空调用方法
        //属性中
        //添加了此方法后，编译器就不会报警告了
        static private int dummyCount = 0;//计数
        /// <summary>
        /// Dummy method
        /// </summary>
        static public void _DummyMethod()
        {
            dummyCount++;//测试调用
        }
        /// <summary>
        /// The overloads that take an argument count a call only when the argument is not null.
        /// </summary>
        static public void _DummyMethod(Object i)
        {
            if (i != null)
            //测试调用
            {
                dummyCount++;
            }

        }
        static public void _DummyMethod(List<Object> i)
        {
            if (i != null)
            //测试调用
            {
                dummyCount++;
            }
        }

        #endregion
        #region 调试方法，主要用于长测试

        /// <summary>
        /// debugOn is private and never reassigned in this non-partial class, so _GiveTrue always
        /// returns true and _GiveFalse always returns false, whatever they are passed.
        /// </summary>
        static private bool debugOn = true;
        internal static bool _GiveTrue(bool original)
        {
            bool isget = original;
            if (debugOn)
            {
                isget = true;
            }
            return isget;
        }
        internal static bool _GiveFalse(bool original)
        {
            bool isget = original;
            if (debugOn)
            {
                isget = false;
            }
            return isget;
        }

        internal static void _ShowAMessage(string p)
        {
            // Shows p in a WPF message box. The call blocks until the user closes it.
            System.Windows.MessageBox.Show(p);
        }
        #endregion
    }
}
