/*
 * Lets the user edit a tag of up to 15 characters and write it back, either to a tree item through
 * a command over an NFC link or, in offline mode, straight into a TextBlock. Key handlers keep the
 * text within the limit, and Enter or the save button leads to a Yes/No confirmation. After
 * confirmation _saveTag picks a command by the item's construct type, and _saveTagDo packs the
 * text into 15 bytes and sends it. The text turns italic and bold while it differs from the
 * opening tag, and a reset button restores it. Static flags report whether the tree changed before
 * opening and whether a save succeeded.
 */
using Quabelix.AddCommand;
using Quabelix.BasicDef;
using Quabelix.LanguageResource;
using Quabelix.Props;
using Quabelix.ToolKits;
using Quabelix.TreeDefinition;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace Quabelix.MasterSlave
{
    /// <summary>
    /// TagEditorWindow.xaml 的交互逻辑
    /// </summary>
    public partial class TagEditorWindow : Window, ICanGiveMessageBox
    {


        private TextBlock tb_offline;
        bool offline_flag = false;
        string tag_backup;
        /// <summary>
        /// Trims the tag and strips characters outside printable ASCII, then keeps the result as
        /// the baseline used by the reset button and the changed-text styling.
        /// </summary>
        public TagEditorWindow(string oritag, ITakePartInTreeView takePartInTreeView)
        {
            InitializeComponent();
            oritag = oritag.Trim();
            oritag = ClearStringEnd(oritag);
            this.tag_backup = oritag;
            tbox_NewTag.Text = oritag;
            treeItemFrom = takePartInTreeView;
        }

        /// <summary>
        /// Scans the whole string, not just its end, and keeps only characters with codes 32 to
        /// 126; e.g. "AB\r\n" becomes "AB" and "é1" becomes "1".
        /// </summary>
        private string ClearStringEnd(string text)
        {
            List<string> aStringList = new List<string>();
            int valueTotalLength = text.Length;
            char[] aCharArray = text.ToCharArray();
            for (int chri = 0; chri < valueTotalLength; chri++)
            {
                if (aCharArray[chri] < 32 || aCharArray[chri] > 126)
                {
                }
                else
                {
                    aStringList.Add(aCharArray[chri] + "");
                }
            }
            string ExString = string.Join("", aStringList.ToArray());
            return ExString;
        }

        /// <summary>
        /// Offline mode edits a TextBlock: saving copies the text into it and sends no command, and
        /// its text is taken as is, without the trim and filter of the other constructor.
        /// </summary>
        public TagEditorWindow(TextBlock tag_offline)
        {
            InitializeComponent();
            this.tb_offline = tag_offline;
            this.tag_backup = tag_offline.Text;
            tbox_NewTag.Text = tag_offline.Text;
            offline_flag = true;
        }

        /// <summary>
        /// Static, so shared by every editor window; set true when the tree item reports a change
        /// as the dialog is opened, and never cleared in this class.
        /// </summary>
        public static bool TreeChanged { get; set; }
        /// <summary>
        /// Hides Window.ShowDialog, so it runs only through a TagEditorWindow-typed reference.
        /// Online, a tree item that reports a change makes the window open and close at once
        /// instead of showing the editor; otherwise InfoChanged is reset before the modal dialog so
        /// that only a save in this session sets it.
        /// </summary>
        public void ShowDialog()
        {
            if (offline_flag == true)
            {
                base.ShowDialog();
            }
            else
            {
                if (treeItemFrom._CheckIfTreeChanged())
                {
                    TagEditorWindow.TreeChanged = true;
                    Show();
                    Close();
                }
                else
                {
                    TagEditorWindow.InfoChanged = false;
                    base.ShowDialog();
                }

            }
        }
        /// <summary>
        /// Set true only after a successful online save; offline saves leave it unchanged.
        /// </summary>
        public static bool InfoChanged { get; set; }

        /// <summary>
        /// Character limit and also the exact number of bytes _saveTagDo writes.
        /// </summary>
        int maxLength = 15;
        #region ITD_Handle

        #region tag_handle
        #region tag_key_binding_handle
        /// <summary>
        /// Shift, CapsLock, Tab, Backspace and Delete are always let through, so editing still
        /// works when the box is full; so are the arrow keys, Home, End and Ctrl shortcuts other
        /// than Ctrl+V. Enter starts the save. Any other key at 15 or more characters either
        /// replaces the selection or is blocked.
        /// </summary>
        private void _TextBox_KeyDown_tag15(object sender, KeyEventArgs e)
        {
            GeLog._LogLog(this.ToString() + " chr inputed in tag block.");
            TextBox tb = (TextBox)sender;
            if (_textkeydown_func_key_check(e))
            {
                if (e.Key == Key.Return)
                {
                    GeLog._LogLog(this.ToString() + " chr inputed in tag block is enter.");
                    _tag_block_enter_inputed();
                }
                else if ((tb.Text.Length >= maxLength) && !_textkeydown_nav_key_check(e))
                {
                    GeLog._LogLog(this.ToString() + " chr inputed in tag block is over maxLength.");
                    _tag_block_chr_over_15(e, tb);
                }
                else
                {
                    GeLog._LogLog(this.ToString() + " chr inputed in tag block is normal chr.");
                }
            }
            else
            {
                GeLog._LogLog(this.ToString() + " chr inputed in tag block is func chr.");
            }
        }
        /// <summary>
        /// Space gets a second check after it is applied: once the text reaches 16 characters the
        /// over-limit rule runs, the last character is cut back to 15, and the caret moves to the
        /// end.
        /// </summary>
        private void tbox_NewTag_KeyUp(object sender, KeyEventArgs e)
        {
            TextBox tb = (TextBox)sender;
            if (e.Key == Key.Space)
            {
                if (tb.Text.Length >= maxLength + 1)
                {
                    GeLog._LogLog(this.ToString() + " chr inputed in tag block is over 15.");
                    _tag_block_chr_over_15(e, tb);
                    tb.Text = tb.Text.Remove(tb.Text.Length - 1);
                    tb.SelectionStart = tb.Text.Length;
                }
            }
        }
        /// <summary>
        /// Keys treated as adding no text: arrows, Home, End, the Ctrl keys and any key pressed
        /// with Ctrl held except V, so Ctrl+V still counts as input and meets the length limit.
        /// </summary>
        private static bool _textkeydown_nav_key_check(KeyEventArgs e)
        {
            return (e.Key == Key.Left) || (e.Key == Key.Right) || (e.Key == Key.Up) || (e.Key == Key.Down)
                        || (e.Key == Key.Home) || (e.Key == Key.End)
                        || (e.Key == Key.LeftCtrl) || (e.Key == Key.RightCtrl)
                        || (((Keyboard.Modifiers & ModifierKeys.Control) != 0) && (e.Key != Key.V));
        }
        /// <summary>
        /// False for editing keys that add no characters, which makes the key handler only log
        /// them.
        /// </summary>
        private static bool _textkeydown_func_key_check(KeyEventArgs e)
        {
            return ((e.Key != Key.LeftShift) && (e.Key != Key.CapsLock) && (e.Key != Key.RightShift)
                        && (e.Key != Key.Tab) && (e.Key != Key.Back) && (e.Key != Key.Delete));
        }
        private void _tag_block_enter_inputed()
        {
            GeLog._LogLog(this.ToString() + " try to show save tag dialog.");
            tblock_NewTag.Focus();
            tbox_NewTag.Focus();
            _be_sure_and_change_tag();
        }
        /// <summary>
        /// With a selection the key isn't marked handled, so it types over the cleared text; e.g.
        /// 15 characters with 3 selected become 12 and then 13. Without one the limit message shows
        /// and the key is swallowed.
        /// </summary>
        private void _tag_block_chr_over_15(KeyEventArgs e, TextBox tb)
        {
            if (tb.SelectionLength > 0)
            {
                GeLog._LogLog(this.ToString() + " chr selected in tag block is cleared.");
                tb.SelectedText = "";
            }
            else
            {
                GeLog._LogLog(this.ToString() + " try to give chr over 15 error.");
                _GiveMessage(TagEditorWindow.MessageTypes.TagOver15);
                e.Handled = true;
            }
        }

        #endregion
        private void _Button_Click_save_tag15(object sender, RoutedEventArgs e)
        {
            GeLog._LogLog(this.ToString() + "  Button_Click ");
            // Only one trailing character is cut, e.g. 16 becomes 15; a longer text still reaches
            // the save, where _saveTagDo writes just the first 15 characters.
            if (tbox_NewTag.Text.Length > maxLength)
            {
                tbox_NewTag.Text = tbox_NewTag.Text.Remove(tbox_NewTag.Text.Length - 1);
                tbox_NewTag.SelectionStart = tbox_NewTag.Text.Length;
            }
            _be_sure_and_change_tag();
        }
        /// <summary>
        /// No is the default answer and only Yes saves. The wait cursor covers the save, and an
        /// exception in it counts as failure and is logged. On success offline mode just closes,
        /// while online mode sets InfoChanged, reports success and closes; on failure the window
        /// stays open after an error message.
        /// </summary>
        private void _be_sure_and_change_tag()
        {
            bool tag_change_ok = true;
            MessageBoxButton button = MessageBoxButton.YesNo;
            MessageBoxResult result;
            result = MessageBox.Show(DisplayString.showstr.GetString("rstr_message_tagchange"),
                DisplayString.showstr.GetString("rstr_title_popwin_warning"), button, MessageBoxImage.Asterisk, MessageBoxResult.No); 

            switch (result)
            {
                case MessageBoxResult.Yes:
                    MouseWithTimeOut.SetCursor(Cursors.Wait);
                    try
                    {
                        tag_change_ok = _saveTag();
                    }
                    catch (Exception e)
                    {
                        tag_change_ok = false;
                        GeLog._LogLog(e);
                    }
                    MouseWithTimeOut.SetCursor(Cursors.Arrow);

                    if (offline_flag & tag_change_ok)
                    {
                        Close();
                    }
                    else if (tag_change_ok)
                    {
                        InfoChanged = true;
                        _GiveMessage(TagEditorWindow.MessageTypes.TagModifyOK);
                        Close();
                    }
                    else
                    {
                        _GiveMessage(TagEditorWindow.MessageTypes.TagModifyNG);
                    }
                    break;
                case MessageBoxResult.No:
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Chooses the command from the tree item's construct type; only MSLAVE sends a channel,
        /// taken from the Slave's ChannelIndex, and an MSLAVE item that isn't a Slave fails. A
        /// construct type not listed, such as NODE, sends nothing and returns true.
        /// </summary>
        private bool _saveTag()
        {

            if (offline_flag)
            {
                tb_offline.Text = tbox_NewTag.Text;
                return true;
            }
            else
            {
                bool tag_change_ok = true;
                AddCmd acmd1;
                bool chnlOn = false;
                bool sloton = false;
                int chnl = 0;
                int slot = 0;
                switch (treeItemFrom.TreeConstructType)
                {
                    
                    case TreeDef.TreeConstructTypes.MASTER:
                        acmd1 = new Cmd1_02();
                        chnlOn = false;
                        sloton = false;
                        chnl = 0;
                        slot = 0;
                        tag_change_ok = _saveTagDo(acmd1, chnlOn, chnl, sloton, slot);
                        break;
                    case TreeDef.TreeConstructTypes.MSLAVE:
                        if (treeItemFrom is Slave)
                        {
                            acmd1 = new Cmd2_02();
                            chnlOn = true;
                            sloton = false;
                            chnl = ((Slave)treeItemFrom).ChannelIndex;
                            slot = 0;
                            tag_change_ok = _saveTagDo(acmd1, chnlOn, chnl, sloton, slot);
                        }
                        else
                        {
                            tag_change_ok = false;
                        }
                        break;
                    case TreeDef.TreeConstructTypes.ROOTSLAVE:
                        acmd1 = new Cmd3_02();
                        chnlOn = false;
                        sloton = false;
                        chnl = 0;
                        slot = 0;
                        tag_change_ok = _saveTagDo(acmd1, chnlOn, chnl, sloton, slot);
                        break;

                }
                return tag_change_ok;
            }
        }

        /// <summary>
        /// Builds the payload as [property, bytes] or, with a channel, [channel, property, bytes].
        /// The bytes are always 15: e.g. "AB" gives the two codes and thirteen zeros, and
        /// characters past the 15th are dropped. _CloseNFC runs whether or not readying succeeded.
        /// </summary>
        private bool _saveTagDo(AddCmd cmd, bool chnlon, int chnl, bool sloton, int slot)
        {
            bool tag_change_ok = true;
            //get all chars in string to byte
            string valueStr = tbox_NewTag.Text;
            char[] aCharList = valueStr.ToCharArray();
            List<byte> valueList = new List<byte>();
            for (int chri = 0; chri < maxLength; chri++)
            {
                if (chri < aCharList.Length)
                {
                    // The cast keeps only the low 8 bits of the character code, e.g. code 0x141
                    // becomes 0x41.
                    valueList.Add((byte)aCharList[chri]);
                }
                else
                {
                    valueList.Add((byte)(0));
                }
            }
            //make prop for BookManager
            Prop_Text_RF aProp = new Prop_Text_RF("tags", 3, 0, 0, 7, PropDef_ValueType_Text.CONV_TYPES.ASCII);

            tag_change_ok = cmd._MakeNfcReady();
            if (tag_change_ok)
            {
                if (chnlon == false)
                {
                    tag_change_ok = cmd._DoCmd(true, new List<object>() { aProp, valueList }, null);
                }
                else
                {
                    tag_change_ok = cmd._DoCmd(true, new List<object>() { chnl, aProp, valueList }, null);
                }
            }
            cmd._CloseNFC();

            return tag_change_ok;
        }


        #endregion

        #endregion




        #region 处理屏幕事件
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            _Button_Click_save_tag15(sender, e);
        }
        private void tbox_NewTag_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            _TextBox_KeyDown_tag15(sender, e);
        }

        /// <summary>
        /// Resets the cursor to the arrow first; codes outside MessageTypes show nothing.
        /// </summary>
        public void _GiveMessage(int sn)
        {
            MouseWithTimeOut.SetCursor(Cursors.Arrow);
            switch (sn)
            {
                case (int)MessageTypes.TagOver15:
                    MessageBox.Show(DisplayString.showstr.GetString("rstr_message_tagover15"));
                    break;
                case (int)MessageTypes.TagModifyOK:
                    MessageBox.Show(DisplayString.showstr.GetString("rstr_message_tagmodify_tagmodifyok"));
                    break;
                case (int)MessageTypes.TagModifyNG:
                    MessageBox.Show(DisplayString.showstr.GetString("rstr_message_tagmodify_tagmodifyng"));
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Values are the int codes that _GiveMessage(int) switches on; the enum overload only
        /// casts.
        /// </summary>
        public enum MessageTypes
        {
            TagOver15 = 0,
            TagModifyOK,
            TagModifyNG,
        }
        public void _GiveMessage(TagEditorWindow.MessageTypes mt)
        {
            _GiveMessage((int)mt);
        }

        private void _backupBtnClicked(object sender, RoutedEventArgs e)
        {
            tbox_NewTag.FontStyle = FontStyles.Normal;
            tbox_NewTag.FontWeight = FontWeights.Normal;
            // Setting Text raises TextChanged, which reapplies the style from the comparison with
            // the opening tag.
            tbox_NewTag.Text = tag_backup;
        }

        /// <summary>
        /// Italic bold marks text differing from the opening tag; editing back to the exact
        /// original turns it plain again.
        /// </summary>
        private void tbox_NewTag_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox tb = (TextBox)sender;
            if (tb.Text != tag_backup)
            {
                tb.FontStyle = FontStyles.Italic;
                tb.FontWeight = FontWeights.Bold;
            }
            else
            {
                tb.FontStyle = FontStyles.Normal;
                tb.FontWeight = FontWeights.Normal;
            }
        }


        #endregion





        /// <summary>
        /// Tree item whose tag is edited; null in offline mode, where neither ShowDialog nor
        /// _saveTag reads it.
        /// </summary>
        ITakePartInTreeView treeItemFrom;
    }
}
