/*
 * Checks whether the NFC reader answers and shows exactly one of three status text blocks (reader
 * OK, reader error, driver error) on the first tab. It reveals the control panel button only when
 * the reader answers and is also detected as Sony, and hides it otherwise. It builds a short
 * status string, writes it to the key debug log on alternate calls, and disposes the adapter at
 * the end.
 */
using System;


using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Input;//用键盘函数
using Microsoft.Win32;
using System.Drawing;//for bitmap.


using System.Diagnostics;//for calling launcher

using Quabelix.BasicDef;




using System.Windows.Threading;//计时器

using System.Threading;//线程

using Quabelix.DataAdapter;//数据适配器

using Quabelix.ToolKits;//写log



using System.IO;



namespace Quabelix
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class QUABELIX_MainWindow : Window, INeedToKnowAdminOrNot, ICanGiveMessageBox, IDisposable
    {
        //检查NFC并改标题
        private void _checkNFCAndChangeTitle()
        {
            DataAdapter.DataAdapter_NFC da = new Quabelix.DataAdapter.DataAdapter_NFC();//一开始，要先看NFC有没有连好,需要修改标题。
            // The result of this test selects the branch; when it fails, the driver file check
            // below decides which error is shown.
            bool isTestedOK_ = da._TestNFC();//看NFC是否连好
            string NFCversion_ = "";
            if (isTestedOK_ == false)
            {
                //先关掉Sony的按钮
                this.btn_Go_ControlPanel.Visibility = System.Windows.Visibility.Hidden;

                //读文件存在，可用来判断驱动是否装上，但NFC是否插了USB上。
                System.IO.FileInfo fi = new System.IO.FileInfo("C:\\windows\\system32\\NFCPort.cpl");//先看驱动是否装好；
                // If the driver file exists but the test failed, the reader is treated as not
                // plugged in; with no file, the driver is treated as missing.
                if (fi.Exists == true)
                {
                    this.tblock_ifReaderOK_tab1.Visibility = Visibility.Hidden;
                    this.tblock_ifDriverErr_tab1.Visibility = Visibility.Hidden;
                    this.tblock_ifReaderErr_tab1.Visibility = Visibility.Visible;
                    NFCversion_ = "NOT PLUGGED";
                }
                else
                {
                    this.tblock_ifReaderOK_tab1.Visibility = Visibility.Hidden;
                    this.tblock_ifReaderErr_tab1.Visibility = Visibility.Hidden;
                    this.tblock_ifDriverErr_tab1.Visibility = Visibility.Visible;
                    NFCversion_ = "NO DRIVER";
                }


            }
            else
            {
                NFCversion_ = "OK";

                this.tblock_ifReaderErr_tab1.Visibility = Visibility.Hidden;
                this.tblock_ifDriverErr_tab1.Visibility = Visibility.Hidden;
                this.tblock_ifReaderOK_tab1.Visibility = Visibility.Visible;


                // The Sony check only runs after the general test has passed.
                bool isSonyReader_ = da._TestNFCSony();
                if (isSonyReader_ == true)
                {
                    this.btn_Go_ControlPanel.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    this.btn_Go_ControlPanel.Visibility = System.Windows.Visibility.Hidden;
                }





            }

            // Starting from zero, logging alternates: a call at 0 logs and moves to 1, the next
            // call at 1 resets to 0 without logging.
            if (writeNfcStatusToFileCount == 0) { GeLog._LogLog("-----> NFC Status: <" + NFCversion_.ToString() + ">", GeLog.LogLevels.KeyDebugLog); this.writeNfcStatusToFileCount++; }
            else if (writeNfcStatusToFileCount == 1) {; writeNfcStatusToFileCount = 0; }
            else { this.writeNfcStatusToFileCount++; }



            // No path returns early, so the adapter is always disposed here.
            da.Dispose();
        }
    }
}
