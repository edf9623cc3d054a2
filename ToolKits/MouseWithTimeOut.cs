/*
 * Watches how long the WPF wait cursor stays on and warns the user when it lasts too long.
 * SetCursor changes the cursor and starts or stops the wait state. A static timer ticks every
 * second on a thread-pool thread and counts seconds while waiting. Past the limit it clears the
 * state and calls _Give_Message, which restores the arrow cursor and shows a localised reader
 * error. The timer callback and SetCursor share the fields waiting, waitedsec and dealing.
 */
using System.Text;
using System;
using System.Windows;
using System.Windows.Input;

using System.Threading;
namespace Quabelix.ToolKits
{
    public static class MouseWithTimeOut
    {
        public enum MessageTypes
        {
            Timeout
        }





        #region 鼠标超时控制
        private static bool useTimer = true;//是否使用time out功能
        private const int maxwaintsec = 10;//time out期限　
        /// <summary>
        /// The static field keeps the timer referenced, so it keeps ticking even when no wait is in
        /// progress.
        /// </summary>
        private static System.Threading.Timer waitovertimer
         = new System.Threading.Timer(after1s, null, 0, 1000);//time out watcher

        //第2个参数是传递给回调方法的参数，这里是null；第3个参数是委托第一次执行时的延迟时间，这里是0代表不用延迟立即执行；

        //第4个参数是委托每次执行的时间间隔，这里是1000代表单位是毫秒，1秒。
        private static void after1s(object state)
        {

            // A tick that finds dealing still set does nothing. This skips ticks while an earlier
            // tick is still in the body, for example while the timeout message box is open.
            if (!dealing)
            {
                dealing = true;
                //等待中
                if (waiting)
                {
                    //计时超时设定时间
                    if (waitedsec >= maxwaintsec)
                    {
                        //停止计时
                        waiting = false;
                        //清空计时
                        waitedsec = 0;
                        //给出提示
                        _Give_Message(MessageTypes.Timeout);
                    }
                    else
                    {
                        // Counting from 0, waitedsec reaches maxwaintsec after 10 ticks, so the
                        // timeout fires on about the 11th tick after waiting begins, roughly 10 to
                        // 11 seconds later.
                        waitedsec++;
                    }
                }
                else
                {

                }
                dealing = false;
            }

        }

        public static void SetCursor(System.Windows.Input.Cursor i)
        {

            if (useTimer)
            {
                try
                {
                    Mouse.SetCursor(i);//设定鼠标
                    // Only Cursors.Wait starts the wait state. waitedsec is not reset here, so a
                    // repeated Wait call keeps counting from the current value. Any other cursor
                    // stops the wait and clears the count.
                    if (i == Cursors.Wait)
                    {
                        waiting = true;
                    }
                    else
                    {
                        waiting = false;
                        waitedsec = 0;
                    }
                }
                catch (Exception e)
                {

                    GeLog._LogLog("MOUSE CURSOR ERROR" + e.ToString(), GeLog.LogLevels.FatalError);
                }

            }
            else
            {
                waiting = false;
                waitedsec = 0;
            }
        }
        #endregion //鼠标时间超时控制
        #region 鼠标等待信息提示控制
        static bool waiting = false;//判断等待状态
        static int waitedsec = 0;//时间超时秒数
        static bool dealing = false;

        public static void _GiveMessage(int sn)
        {
            GeLog._LogLog("mouse wait timer  _Give_Message ");
            // Going through SetCursor with Arrow also ends the wait state before the message is
            // shown.
            SetCursor(Cursors.Arrow);
            switch (sn)
            {
                case (int)MessageTypes.Timeout:
                    // The timeout text joins two localised resource strings on separate lines. Any
                    // other number only resets the cursor.
                    MessageBox.Show(
                        Quabelix.LanguageResource.DisplayString.showstr.GetString("rstr_message_err_readererr")
                        + Environment.NewLine
                        + Quabelix.LanguageResource.DisplayString.showstr.GetString("rstr_message_retry_nfc_reconnect")
                         );
                    break;
                default:
                    break;
            }
        }

        public static void _Give_Message(MessageTypes mt)
        {
            _GiveMessage((int)mt);
        }
        #endregion//鼠标超时处理
    }
}
