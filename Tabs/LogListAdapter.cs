using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Text;
using System.Windows;

using Quabelix.BasicDef;
using Quabelix.LanguageResource;
using Quabelix.ToolKits;

namespace Quabelix.Tabs
{
    /// <summary>
    /// What the data of the event tab (EventError) and of the wireless log tab (WirelessLog) share:
    /// the window their read list is shown on, the power check, and the CSV export to a file of
    /// today named after ExportFilePrefix.
    /// </summary>
    public abstract class LogListAdapter : DataAdapter.DataAdapter_NFC, INeedToKnowSourceWindow
    {
        protected Window windowSource;

        /// <summary>
        /// Start of the export file name; "_", the date and ".csv" follow.
        /// </summary>
        protected abstract string ExportFilePrefix { get; }

        public void _TransWindowSource(Window winin)
        {
            windowSource = winin;
        }

        /// <summary>
        /// Whether the unit is powered: the tunnel answers only then. Opens and closes its own NFC
        /// connection.
        /// </summary>
        public bool _check_if_online()
        {
            return new DataAdapter.DataAdapter_NFC_Tunnel()._Check_if_Online();
        }

        /// <summary>
        /// Replaces the rows of the bound list with the rows read, on the window's thread.
        /// </summary>
        protected void _show_on_window<T>(ObservableCollection<T> shown, List<T> read)
        {
            windowSource.Dispatcher.Invoke(() =>
            {
                shown.Clear();
                foreach (T item in read)
                {
                    shown.Add(item);
                }
            });
        }

        #region Export

        private string _export_file_name()
        {
            return ExportFilePrefix + "_" + DateTime.Now.ToString("yyyyMMdd") + ".csv";
        }

        /// <summary>
        /// False when the export file of today in dir exists and another program holds it open.
        /// </summary>
        public bool _check_file_open(string dir)
        {
            bool ret = true;
            string path = Path.Combine(dir, _export_file_name());
            if (File.Exists(path))
            {
                try
                {
                    using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                    {
                    }
                }
                catch (IOException)
                {
                    ret = false;
                }
            }
            return ret;
        }

        /// <summary>
        /// Writes csv where the user saves it, proposing the export file of today, and tells the
        /// user whether the file was written.
        /// </summary>
        protected void _save_csv(Window wd, System.Windows.Forms.SaveFileDialog sfd, string csv)
        {
            sfd.FileName = _export_file_name();
            if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    File.WriteAllText(sfd.FileName, csv, new UTF8Encoding(true));
                    MessageBox.Show(wd, DisplayString.showstr.GetString("rstr_message_tofileok"));
                }
                catch (Exception e)
                {
                    GeLog._LogLog(e);
                    MessageBox.Show(wd, DisplayString.showstr.GetString("rstr_message_tofileerronaccessfile"));
                }
            }
        }

        #endregion Export
    }
}
