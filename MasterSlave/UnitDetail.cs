/*
 * Fills two panels with a tree unit's details: the upper gets a title and bound value row for each
 * entry of the text lists after the first, and the lower gets a tag-edit button plus, for OUT or
 * IN_OUT units that are not AD modules, a label and an advanced-detail button. The public entry
 * point readies an NFC link through a command, builds the panels only if that works, and closes
 * the link afterward. A dummy overload sets shared flags around the same call; with isdummy true
 * only product name and I/O size rows appear and no buttons are added. The buttons open the tag
 * editor or an advanced window carrying the admin flag found among the button's ancestors. A
 * separate helper adds or removes a localized error suffix on a tree id from a diagnosis string.
 */
using Quabelix.AddCommand;
using Quabelix.BasicDef;
using Quabelix.Converter;
using Quabelix.LanguageResource;
using Quabelix.ToolKits;
using Quabelix.TreeDefinition;
using Quabelix.TreeDetailItems;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace Quabelix.MasterSlave
{
    public class UnitDetail
    {
        /// <summary>
        /// Changed only in a dummy pass; each entry, TreeDetailItem or not, gets a row only while
        /// it is true.
        /// </summary>
        bool rowdisplay = true;
        ITakePartInTreeView detailFromUnit;
        List<List<IText>> TreeTextList;
        QUABELIX_MainWindow mWindow;

        //these for dummy
        bool isDummySet = false;
        /// <summary>
        /// isDummySet marks a call made through the dummy overload; isDummy then selects the
        /// reduced view and is read only while isDummySet is true.
        /// </summary>
        bool isDummy = false;
        /// <summary>
        /// Rows and buttons are built only when the NFC link readies; if it doesn't, an error is
        /// logged and the method still returns true. Only an exception returns false, and the
        /// finally block closes the link in every case.
        /// </summary>
        public bool _GiveUnitDetailOntoWindow(StackPanel uppersp, StackPanel lowersp, ITakePartInTreeView detailfromin, List<List<IText>> textin)
        {
            bool ok_flag = true;
            detailFromUnit = detailfromin;
            TreeTextList = textin;
            Cmd1_01 cmd00 = new Cmd1_01();
            try
            {
                if (cmd00._MakeNfcReady())
                {
                    _addItemsOntoDetailPage(uppersp);
                    _bindingTDIVisibility(uppersp);
                    // Buttons are skipped only when both flags are set, so a dummy-overload call
                    // with isdummy false still gets them.
                    if (isDummySet)
                        if (isDummy)
                        {
                        }
                        else
                            _addButtonsOntoDetailPage(lowersp);
                    else
                        _addButtonsOntoDetailPage(lowersp);
                }
                else
                {
                    GeLog._LogLog("NFC not ready in tree detail" + this.ToString(), GeLog.LogLevels.PredefinedError);
                }
            }
            catch (Exception e)
            {
                GeLog._LogLog(this.ToString() + e.ToString() + this.ToString(), GeLog.LogLevels.FatalError);
                ok_flag = false;
            }
            finally
            {
                cmd00._CloseNFC();
            }
            return ok_flag;
        }

        /// <summary>
        /// Starts at index 1, so the first inner list never gets rows; e.g. with three lists only
        /// lists 1 and 2 are shown. Each TreeDetailItem is updated before its row binds to it.
        /// </summary>
        private void _addItemsOntoDetailPage(StackPanel uppersp)
        {
            uppersp.Margin = new Thickness(35, 0, 0, 0);
            for (int i = 1; i < TreeTextList.Count; i++)
            {
                for (int j = 0; j < TreeTextList[i].Count; j++)
                {
                    if (TreeTextList[i][j] is TreeDetailItem)
                    {
                        if (isDummySet)
                        {
                            if (isDummy)
                            {
                                bool dummyitem = checkTDIforDummy((TreeDetailItem)TreeTextList[i][j]);
                                if (!dummyitem)
                                {
                                    rowdisplay = false;
                                    // Skips both the update and the row for items outside the
                                    // dummy set.
                                    continue;
                                }
                                else
                                {
                                    rowdisplay = true;
                                }
                            }
                        }
                        _askItemToUpdate((TreeDetailItem)TreeTextList[i][j]);
                    }

                    if (rowdisplay)
                    {
                        StackPanel newsp = _makeARowOfItem(i, j);
                        uppersp.Children.Add(newsp);
                    }
                }
            }
        }
        private void _bindingTDIVisibility(StackPanel uppersp)
        {
        }
        private void _askItemToDisapear(TreeDetailItem treedeailitem)
        {
            treedeailitem.ZiBao();
        }
        /// <summary>
        /// Only TDI_ProductName and TDI_IO_size are kept in the dummy view; TDI_ProductID and every
        /// other type are dropped.
        /// </summary>
        private bool checkTDIforDummy(TreeDetailItem tdi)
        {
            bool show = false;
            if (tdi is TDI_ProductName)
            {
                show = true;
            }
            else if (tdi is TDI_IO_size)
            {
                show = true;
            }
            else if (tdi is TDI_ProductID)
            {
                show = false;
            }
            else
            {
                show = false;
            }
            return show;
        }



        /// <summary>
        /// The flags are set only around the shared call, which catches its own exceptions, so
        /// isDummySet is always cleared afterwards and later calls through the public overload skip
        /// the dummy filter.
        /// </summary>
        internal bool _GiveUnitDetailOntoWindow(StackPanel uppersp, StackPanel lowersp, Slave slave, List<List<IText>> treeTextList, bool isdummy)
        {
            isDummySet = true;
            isDummy = isdummy;
            bool ok_flag=_GiveUnitDetailOntoWindow(uppersp, lowersp, slave, treeTextList);
            isDummySet = false;
            return ok_flag;
        }

        /// <summary>
        /// Both bindings use the unit as source and a path built from the loop indexes, e.g. i 2
        /// and j 0 give "TreeTextList[2][0].Text", so the unit must expose TreeTextList as a public
        /// property. The foreground follows StatusOK through Converter_No_To_Red.
        /// </summary>
        private void _addContentToItemRow(int i, int j, StackPanel a_sp_within_tb_and_tbox)
        {
            Binding textAndTboxBind = new Binding();
            textAndTboxBind.Mode = BindingMode.TwoWay;
            textAndTboxBind.Path = new PropertyPath("TreeTextList[" + i.ToString() + "][" + j.ToString() + "].Text");
            textAndTboxBind.Source = detailFromUnit;

            Binding isItStatusCodeBind = new Binding();
            Converter_No_To_Red c1 = new Converter_No_To_Red();
            isItStatusCodeBind.Mode = BindingMode.OneWay;
            isItStatusCodeBind.Converter = c1;
            isItStatusCodeBind.Path = new PropertyPath("TreeTextList[" + i.ToString() + "][" + j.ToString() + "].StatusOK");
            isItStatusCodeBind.Source = detailFromUnit;


            TextBlock tblock = new TextBlock();
            tblock.SetBinding(TextBlock.TextProperty, textAndTboxBind);
            tblock.SetBinding(TextBlock.ForegroundProperty, isItStatusCodeBind);
            tblock.FontSize = 13;
            tblock.FontFamily = new FontFamily("Courier New");
            a_sp_within_tb_and_tbox.Children.Add(tblock);
        }
        private void _askItemToUpdate(TreeDetailItem ptt)
        {
            ptt._Update(true);
        }

        /// <summary>
        /// A horizontal row: a 138-wide title, then the bound value, so values line up in one
        /// column.
        /// </summary>
        private StackPanel _makeARowOfItem(int i, int j)
        {
            StackPanel a_sp_within_tb_and_tbox;
            a_sp_within_tb_and_tbox = new StackPanel()
            {
                Orientation = Orientation.Horizontal,
            };

            _addTitleToItemRow(i, j, a_sp_within_tb_and_tbox);
            _addContentToItemRow(i, j, a_sp_within_tb_and_tbox);

            return a_sp_within_tb_and_tbox;
        }
        /// <summary>
        /// Starts at 300 by 38; the advanced label adds 30 to the height when shown, giving 68.
        /// </summary>
        private void _addButtonsOntoDetailPage(StackPanel lowersp)
        {
            lowersp.Width = 300;
            lowersp.Height = 38;
            lowersp.Orientation = Orientation.Horizontal;
            lowersp.HorizontalAlignment = HorizontalAlignment.Left;
            lowersp.Margin = new Thickness(35, 0, 0, 0);

            _addTagEditButton(lowersp);
            bool isnotadmodule;
            // Non-Slot units always count as "not AD".
            isnotadmodule = _checkIfNotAdModule();
            if (isnotadmodule)
            {
                _addAdvanceDetailButtonIfNotAdModule(lowersp);
            }
            else
            {
            }
        }

        /// <summary>
        /// Only OUT and IN_OUT units get the label and advanced-detail button; IN and any other
        /// type get neither.
        /// </summary>
        private void _addAdvanceDetailButtonIfNotAdModule(StackPanel lowersp)
        {
            if (detailFromUnit.TreeFunctionType == TreeDef.TreeFunctionTypes.OUT)
            {
                _addAdvanceDetailButtonLabel(lowersp);
                _addAdvanceDetailButton(lowersp);
            }
            else if (detailFromUnit.TreeFunctionType == TreeDef.TreeFunctionTypes.IN_OUT)
            {
                _addAdvanceDetailButtonLabel(lowersp);
                _addAdvanceDetailButton(lowersp);
            }
            else
            {
            }
        }
        /// <summary>
        /// A Slot counts as an AD module when _GiveAdType returns anything but NONE.
        /// </summary>
        private bool _checkIfNotAdModule()
        {
            bool isnotadmodule = true;
            if (detailFromUnit is Slot)
            {
                Slot checkslot = (Slot)(detailFromUnit);
                if (checkslot._GiveAdType() == AnalogModule.ADTypes.ReadWrite.NONE)
                {
                    isnotadmodule = true;
                }
                else
                {
                    isnotadmodule = false;
                }
            }
            return isnotadmodule;
        }
        private void _addTitleToItemRow(int i, int j, StackPanel a_sp_within_tb_and_tbox)
        {
            UIElementCollection row_within_foreach_TreeTextList_1 = a_sp_within_tb_and_tbox.Children;
            TextBlock tblock = new TextBlock();
            tblock.Text = TreeTextList[i][j].Title + " :";
            tblock.Width = 138;
            tblock.FontSize = 12;
            row_within_foreach_TreeTextList_1.Add(tblock);
        }
        private void _addAdvanceDetailButton(StackPanel lowersp)
        {
            Button showAdvanceDetailButton = new Button();
            showAdvanceDetailButton.Height = 25;
            showAdvanceDetailButton.Width = 100;
            showAdvanceDetailButton.Content = DisplayString.showstr.GetString("rstr_btn_tree_advance");
            showAdvanceDetailButton.HorizontalAlignment = HorizontalAlignment.Left;
            showAdvanceDetailButton.Margin = new Thickness(48, 12, 0, 0);

            showAdvanceDetailButton.Click += _showAdvanceDetailWindow;
            lowersp.Children.Add(showAdvanceDetailButton);
        }

        private void _addAdvanceDetailButtonLabel(StackPanel lowersp)
        {
            TextBlock hcslabel = new TextBlock();
            hcslabel.Text = DisplayString.showstr.GetString("rstr_tblock_tree_detail_hcs_set1") + Environment.NewLine +
                DisplayString.showstr.GetString("rstr_tblock_tree_detail_hcs_set2") + Environment.NewLine +
                DisplayString.showstr.GetString("rstr_tblock_tree_detail_hcs_set3");
            hcslabel.HorizontalAlignment = HorizontalAlignment.Left;
            hcslabel.Margin = new Thickness(5, 12, 0, 0);
            lowersp.Height += 30;
            lowersp.Children.Add(hcslabel);
        }

        /// <summary>
        /// The button is always added but wired only for units implementing IHaveTag; for others it
        /// is collapsed and takes no space.
        /// </summary>
        private void _addTagEditButton(StackPanel lowersp)
        {
            Button EditBtn = new Button();
            EditBtn.Height = 25;
            EditBtn.Width = 100;
            EditBtn.Content = DisplayString.showstr.GetString("rstr_btn_tree_modifytag");
            EditBtn.HorizontalAlignment = HorizontalAlignment.Left;
            EditBtn.Margin = new Thickness(5, 12, 0, 0);
            if (detailFromUnit is IHaveTag)
            {
                EditBtn.Click += _showEditTagWindow;
            }
            else
            {
                EditBtn.Visibility = Visibility.Collapsed;
            }
            lowersp.Children.Add(EditBtn);
        }


        private void _showAdvanceDetailWindow(object sender, RoutedEventArgs e)
        {
            AdvancedDetailWindow unitinfowindows = new AdvancedDetailWindow(detailFromUnit);
            _findOutIfAdminMode(sender, unitinfowindows);
            unitinfowindows.ShowDialog();

        }
        /// <summary>
        /// Walks up the logical Parent chain from the clicked button and copies IfAdminMode from
        /// the first element implementing INeedToKnowAdminOrNot. The loop moves to the parent
        /// before testing, so the button itself is never matched, and such an ancestor must be
        /// reachable through FrameworkElement parents.
        /// </summary>
        private static void _findOutIfAdminMode(object sender, AdvancedDetailWindow unitinfowindows)
        {
            DependencyObject tmpSender = (DependencyObject)sender;
            do
            {
                if (tmpSender is FrameworkElement)
                    tmpSender = ((FrameworkElement)tmpSender).Parent;
                else
                    break;
            } while (!(tmpSender is INeedToKnowAdminOrNot));
            unitinfowindows.IfAdminMode = ((INeedToKnowAdminOrNot)tmpSender).IfAdminMode;
        }

        /// <summary>
        /// tagwindows is typed as TagEditorWindow, so ShowDialog here is that class's version,
        /// which checks for tree changes before showing the editor.
        /// </summary>
        private void _showEditTagWindow(object sender, RoutedEventArgs e)
        {
            TagEditorWindow tagwindows = new TagEditorWindow(((IHaveTag)detailFromUnit).MyTag, detailFromUnit);
            tagwindows.Title = DisplayString.showstr.GetString("rstr_title_windows_tageditor_tageditor");
            tagwindows.ShowDialog();
        }

        /// <summary>
        /// Adds or removes the localized slave-error suffix on tree_id from the diagnosis text in
        /// str; both are ref, so the caller sees the new id and, when str is longer than 11
        /// characters, str cut to 11.
        /// </summary>
        internal void _TryToChangeTreeIdWhenDiagnoseError(ref string tree_id, ref string str)
        {
            try
            {
                string tmptreeid = tree_id;
                // tmptreeid keeps only the last characters of tree_id, as many as the suffix has,
                // to test whether the suffix is already there; e.g. a 12-character id and
                // 5-character suffix leave characters 8 to 12. An id shorter than the suffix makes
                // Remove throw, and the catch logs it with both strings unchanged.
                tmptreeid = tmptreeid.Remove(0, tmptreeid.Length - DisplayString.showstr.GetString("rstr_tree_slaveerr").Length);
                // Keeps the first 11 characters, four hex bytes like "00 00 00 00". All zeros
                // removes the error suffix, and anything else adds it. A string of 8 to 10
                // characters is kept whole and marks an error. A string under 8 characters also
                // marks an error.
                if (str.Length >= 8)
                {
                    if (str.Length > 11)
                        str = str.Remove(11);
                    if (str != "00 00 00 00")
                    {
                        // Appending only when the suffix is absent keeps repeated error reports
                        // from stacking suffixes.
                        if (tmptreeid != DisplayString.showstr.GetString("rstr_tree_slaveerr"))
                        {
                            tree_id += DisplayString.showstr.GetString("rstr_tree_slaveerr");
                        }
                    }
                    else
                    {
                        if (tmptreeid == DisplayString.showstr.GetString("rstr_tree_slaveerr"))
                        {
                            // Cuts exactly the suffix length off the end, giving back the id as it
                            // was before the suffix was added.
                            string backup = tree_id;
                            tree_id = backup.Remove(backup.Length - DisplayString.showstr.GetString("rstr_tree_slaveerr").Length, DisplayString.showstr.GetString("rstr_tree_slaveerr").Length);
                        }
                    }
                }
                else
                {
                    if (tmptreeid != DisplayString.showstr.GetString("rstr_tree_slaveerr"))
                    {
                        tree_id += DisplayString.showstr.GetString("rstr_tree_slaveerr");
                    }
                }
            }
            catch (Exception e)
            {
                GeLog._LogLog(e);
            }
        }

    }
}
