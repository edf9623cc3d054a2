/*
 * Builds the WPF settings and diagnosis tables for one unit in a tree detail view, and writes
 * edited values back to the unit. Each public entry stores the passed lists in fields and opens
 * the link with Cmd1_01._MakeNfcReady. It closes the link with _CloseNFC in a finally block, so
 * the private builders always work on the lists from the latest call. While building, each
 * TreeDetailParaItem is refreshed through _askItemToUpdate before its row is made. Every cell is
 * bound to the detailFromUnit object by a string path such as TreeTextParaList[i][j].Text. Saving
 * compares what the user entered with the status read from the unit, writes through _askItemToSave
 * and reads back; the public flags pick the read/write calls and which columns show for IN or OUT
 * nodes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xaml;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Shapes;

using Quabelix.BasicDef;
using Quabelix.ToolKits;
using Quabelix.TreeDefinition;
using Quabelix.TreeDetailParaItems;
using Quabelix.AddCommand;

namespace Quabelix.MasterSlave
{

    /// <summary>
    /// Holds no unit data between calls: callers set the flags and NodeType, then call one of the
    /// three public methods. Each call replaces detailFromUnit and the three list fields, so one
    /// instance can serve display, read and save calls in any order.
    /// </summary>
    public class UnitParameterDetail
    {
        /// <summary>
        /// Selects the Advance read and write calls in _askItemToUpdate and _askItemToSave, but
        /// only while ifCCLink is false, because the CC-Link test comes first.
        /// </summary>
        public     bool     ifAdvance      = false;
        /// <summary>
        /// When true, _Update(true) and _Save(true) are used no matter what ifAdvance or
        /// ifSupportCatalog hold.
        /// </summary>
        public     bool     ifCCLink       = false;
        /// <summary>
        /// Read only by the save path; it has no effect on building or reading rows.
        /// </summary>
        public     bool     ifAmsHub       = false;
        /// <summary>
        /// Splits each list by column for IN and OUT nodes: settings at 13, read-only diagnosis at
        /// 2 and button diagnosis at 8. It is tested before ifEx600Am, so it wins if both are true.
        /// </summary>
        public     bool     ifEx600Dm      = false;
        /// <summary>
        /// Splits settings at 14 and read-only diagnosis at 5. The button list has no split for
        /// this flag and is shown whole.
        /// </summary>
        public     bool     ifEx600Am      = false;
        /// <summary>
        /// Defaults to true, so with ifAdvance set and ifCCLink clear the TCP calls _UpdateTCP and
        /// _SaveTCP are used unless this is cleared.
        /// </summary>
        public     bool     ifSupportCatalog   = true;

        /// <summary>
        /// Defaults to OTHER; with either EX600 flag set, OTHER gives no settings rows and no
        /// read-only diagnosis rows, since only IN and OUT have loops.
        /// </summary>
        public UnitParameterDetail.NodeTypes NodeType = NodeTypes.OTHER;
        /// <summary>
        /// Starts true and is only ever set to false in this class, so once it is cleared, no later
        /// row in any list is built by this instance.
        /// </summary>
        private bool     rowdisplay = true;    // only for the dummy parameter
        /// <summary>
        /// The dummy case needs both this and isDummy to be true; then items are neither refreshed
        /// nor written, and rowdisplay is cleared.
        /// </summary>
        private bool     isDummySet = false;  // only for the dummy parameter
        private bool     isDummy    = false;    // only for the dummy parameter
        /// <summary>
        /// Reset to true at the start of each save and returned as that save's result.
        /// </summary>
        private bool     saveWritesOk = true;   // false when a write in the last save from the window failed

        /// <summary>
        /// Titles whose value cell is a ComboBox instead of a TextBox. _makeARowOfItem matches an
        /// item Title against them exactly and case-sensitively, which is why both
        /// "Unit:Communication Failure" and "Unit:Communication failure" appear. Any title not
        /// listed gets a free text box.
        /// </summary>
        List<string> comboNameList = new List<string>() 
        {     "Unit:Short Circuit Detection(OUTPUT)"      ,
              "Unit:Restart After Short Circuit"          ,
              "Pd Byte Swap"                              ,
              "L+ Power On"                               ,
              "Port INPUT IO-Link Size"                   ,
              "Port OUTPUT IO-Link Size"                  ,
              "Port Mode"                                 ,
              "Validation & Backup"                       ,
              "IO-Link State for Fieldbus Fault"          ,
              "IO-Link State for Fieldbus Idle"           ,
              "IO-Link State for RF Timeout"              ,
              "Unit:Brown-out Detection for US1"          ,
              "Unit:OUTPUT State Fieldbus FaultIdle"      ,
              "Unit:Short Circuit Detection(L+,C/Q)"      ,
              "Unit:OUTPUT State for RF Timeout"          ,
              "Unit:Brown-out Detection for US2"          ,
              "Unit:INPUT Hold Time"                      ,
              "Unit:INPUT Filtering Time"                 ,
              "Unit:Inrush Current Filter"                ,
              "Unit:Short Circuit Detection(Power)"       ,
              "Unit:INPUT State for RF Timeout"           ,
              "Unit:Communication Failure"                ,

              "Parameter Enable/Disable"                  ,
              "Isolation Enable/Disable"                  ,
              "Energy Saving Mode"                        ,
              "Pin(Security Code Used/Not Used)"          ,
              "Device Access Lock For PF3A"               ,
              "L+ Power ON AMS ITV"                       ,
              "L+ Power ON AMS Standby/VP"                ,
              "Device Access Lock For ITV"                ,
              "AR/ITV Active Mode"                        ,
              "Unit:Communication failure"                ,

              "Ch0:Analog Range"                          , 
              "Ch1:Analog Range"                          ,
              "Ch2:Analog Range"                          ,
              "Ch3:Analog Range"                          , 
              "Ch4:Analog Range"                          ,
              "Ch5:Analog Range"                          ,
              "Ch6:Analog Range"                          , 
              "Ch7:Analog Range"                          ,
              "Unit:Analog Data Format"                   ,
              "Ch0:Analog Filter"                         ,
              "Ch1:Analog Filter"                         ,
              "Ch2:Analog Filter"                         ,
              "Ch3:Analog Filter"                         ,
              "Unit:Over Range"                           ,
              "Unit:Under Range"                          ,
              "Unit:Byte Order"                           ,
              "Upper Limit"                               , 
              "Lower Limit"                               ,
              "Sampling Time for Short Term"              ,
              "Sampling Time for Long Term"               ,
              "Short Circuit Detection(INPUT)"            ,
              "User Setting Value Upper Limit Error"      , 
              "User Setting Value Lower Limit Error"      ,
              "Over Range Detection"                      ,
              "Under Range Detection"                     ,
              "Analog Filter"                             ,
              "Analog Range"                              
  
        };

        /// <summary>
        /// Source object for every binding made here. The binding paths name its TreeTextParaList,
        /// TreeTextDiagParaList and TreeTextDiagButtonParaList members, and resolve on that object,
        /// not on the private fields below.
        /// </summary>
        private ITakePartInTreeView detailFromUnit;
        /// <summary>
        /// Indexed [group][column]. Row titles and the loops read these fields, while the bound
        /// cells reach the same positions through detailFromUnit, so both must have the same layout
        /// for titles and values to line up.
        /// </summary>
        private List<List<IText>> TreeTextParaList;
        private List<List<IText>> TreeTextDiagParaList;
        private List<List<IText>> TreeTextDiagButtonParaList;

        /// <summary>
        /// Fills the settings and diagnosis tabs for a unit. Rows go into fresh inner panels that
        /// are then appended to setting and diagostics, so existing children stay. Returns false
        /// only when an exception is thrown; if _MakeNfcReady fails it only logs, adds nothing and
        /// still returns true.
        /// </summary>
        public bool _GiveUnitParaDetailOntoWindow(StackPanel setting, StackPanel diagostics, ITakePartInTreeView detailfromin, List<List<IText>> textset, List<List<IText>> textdiag, List<List<IText>> textdiagbutton)
        {
            bool ret = true;

            detailFromUnit = detailfromin;
            TreeTextParaList = textset;              // IODD parameter
            TreeTextDiagParaList = textdiag;         // new EX600 diagnosis parameter
            TreeTextDiagButtonParaList = textdiagbutton; // new EX600 diagnosis function button
            
            // Created per call, so each display opens and closes its own link.
            Cmd1_01 ac1_01 = new Cmd1_01();
            try
            {
                // When the link is not ready, the else branch logs and neither tab receives a
                // panel.
                if (ac1_01._MakeNfcReady())
                {
                    StackPanel spforsetting   = new StackPanel() { Orientation = Orientation.Vertical };
                    StackPanel spfordiagnosis = new StackPanel() { Orientation = Orientation.Vertical };
                    
                    // In the dummy case the two empty panels are still added below, so both tabs
                    // get a child without any read.
                    if (isDummySet && isDummy) 
                    {
                    }
                    else
                    {               
                        // Settings are built, and so read from the unit, before the diagnosis
                        // items.
                        _addItemsOntoDetailPage(spforsetting);
                        _addDiagItemsOntoDetailPage(spfordiagnosis);
                    }
                    // fill contents of subwindow
                    setting.Children.Add(spforsetting);
                    diagostics.Children.Add(spfordiagnosis);                    

                }
                else
                {
                    GeLog._LogLog("NFC not ready in parameter setting tree detail" + ToString(), GeLog.LogLevels.PredefinedError);
                }
            }
            catch (Exception ex)
            {
                GeLog._LogLog(ToString() + ex.ToString() + ToString(), GeLog.LogLevels.FatalError);
                ret = false;
            }
            finally
            {
                // Runs on success, failure and exception alike, so every _MakeNfcReady attempt is
                // paired with a close, even one that returned false.
                ac1_01._CloseNFC();
            }
            return ret;
        }

        /// <summary>
        /// Writes every changed settings item back to the unit. Only TreeTextParaList is saved; the
        /// diagnosis lists are stored but not written here. No link is opened in this method
        /// because _askItemsToSaveFromWindow opens and closes its own.
        /// </summary>
        public bool _SaveUnitParaDetailFromWindow(ITakePartInTreeView detailfromin, List<List<IText>> textset, List<List<IText>> textdiag, List<List<IText>> textdiagbutton)
        {
            bool ret = true;  

            detailFromUnit = detailfromin;
            TreeTextParaList =    textset;      // IODD parameter
            TreeTextDiagParaList = textdiag;         // new EX600 diagnosis parameter
            TreeTextDiagButtonParaList = textdiagbutton; // new EX600 diagnosis function button
           
            try
            {
                // Reset before each save so a failure from an earlier save does not carry over
                // into this result.
                saveWritesOk = true;
                _askItemsToSaveFromWindow(ret, TreeTextParaList);              // IODD parameter
                ret = saveWritesOk;
            }
            catch (Exception ex)
            {
                GeLog._LogLog(ToString() + ex.ToString() + ToString(), GeLog.LogLevels.FatalError);
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// Re-reads one tab into sp. Index 0 rebuilds settings rows and 1 rebuilds diagnosis rows.
        /// Any other value does nothing except open and close the link, and returns true. sp is not
        /// cleared here, so earlier rows stay unless the caller removes them first.
        /// </summary>
        public bool _ReadUnitParaDetailFromWindow(ITakePartInTreeView detailfromin, List<List<IText>> textset, List<List<IText>> textdiag, List<List<IText>> textdiagbutton, int index, StackPanel sp)
        {
            bool ret = true; 

            detailFromUnit = detailfromin;
            TreeTextParaList = textset;                    // IODD parameter
            TreeTextDiagParaList = textdiag;               // new EX600 diagnosis parameter
            TreeTextDiagButtonParaList = textdiagbutton;   // new EX600 diagnosis function button
            
            Cmd1_01 ac1_01 = new Cmd1_01();
            try
            {
                if (ac1_01._MakeNfcReady())
                {
                    if (index == 0)
                    {
                        _addItemsOntoDetailPage(sp);
                    }
                    else if (index == 1) 
                    {
                        _addDiagItemsOntoDetailPage(sp);
                    }
                    else
                    {

                    }
                }
                else
                {
                    GeLog._LogLog("NFC not ready in parameter setting tree detail read button" + ToString(), GeLog.LogLevels.PredefinedError);
                }
            }
            catch (Exception ex)
            {
                GeLog._LogLog(ToString() + ex.ToString() + ToString(), GeLog.LogLevels.FatalError);
                ret = false;
            }
            finally
            {
                ac1_01._CloseNFC();
            }
            return ret;           
        }

        /// <summary>
        /// Adds a header, then a scroll area with one row per column that the flags choose. For
        /// EX600 DM an IN node shows columns 0 to 12 and an OUT node shows 13 to the end; for EX600
        /// AM the split is at 14. Example: a group of 20 items on a DM OUT node shows columns 13 to
        /// 19, seven rows. The IN loops use a fixed bound, so a group with fewer than 13 or 14
        /// items throws, and the caller logs it.
        /// </summary>
        private void _addItemsOntoDetailPage(StackPanel lowersp)
        {
            // Also sets the margin of the caller's panel, including the sp passed in by
            // _ReadUnitParaDetailFromWindow.
            lowersp.Margin = new Thickness(5, 0, 0, 0);

            _addDatagridTitle(lowersp);

            ScrollViewer svdi = new ScrollViewer();
            // The fixed height of 260 makes long lists scroll inside the tab.
            svdi.Height = 260;
            StackPanel dispsp = new StackPanel();
            dispsp.Orientation = Orientation.Vertical;
            dispsp.Margin = new Thickness(0, 0, 0, 6);          

            // ifyes takes each refresh result, but rows are built whether the refresh succeeded or
            // not.
            bool ifyes = true;
            if (ifEx600Dm)
            {
                if (NodeType == NodeTypes.IN)
                {
                    for (int k = 0; k < TreeTextParaList.Count; k++)
                    {
                        // The fixed bound of 13 for EX600 DM IN nodes does not depend on the
                        // group's own Count.
                        for (int l = 0; l < 13; l++)
                        {
                            // Only TreeDetailParaItem entries are refreshed; other IText entries
                            // still get a row that shows their current values.
                            if (TreeTextParaList[k][l] is TreeDetailParaItem)
                            {
                                // In the dummy case the refresh is skipped and rowdisplay is
                                // cleared, so this item and every later one get no row.
                                if (isDummySet && isDummy) rowdisplay = false;
                                else ifyes = _askItemToUpdate(ifyes, (TreeDetailParaItem)TreeTextParaList[k][l]);
                            }
                            if (rowdisplay)
                            {
                                StackPanel sprow = _makeARowOfItem(k, l);
                                sprow.Margin = new Thickness(0, 3, 0, 0);

                                dispsp.Children.Add(sprow);
                            }
                        }
                    }
                }
                else if (NodeType == NodeTypes.OUT)
                {
                    for (int k = 0; k < TreeTextParaList.Count; k++)
                    {
                        // Starts at 13, the first column not shown for IN nodes, and runs to the
                        // end of each group.
                        for (int l = 13; l < TreeTextParaList[k].Count; l++)
                        {
                            if (TreeTextParaList[k][l] is TreeDetailParaItem)
                            {
                                if (isDummySet && isDummy) rowdisplay = false;
                                else ifyes = _askItemToUpdate(ifyes, (TreeDetailParaItem)TreeTextParaList[k][l]);                                                                
                            }
                            if (rowdisplay)
                            {                                                          
                                StackPanel sprow = _makeARowOfItem(k, l);
                                sprow.Margin = new Thickness(0, 3, 0, 0);

                                dispsp.Children.Add(sprow);
                            }
                        }
                    }
                }
                else
                {

                }
            }
            else if (ifEx600Am)
            {
                if (NodeType == NodeTypes.IN)
                {
                    for (int k = 0; k < TreeTextParaList.Count; k++)
                    {
                        // The fixed bound of 14 for EX600 AM IN nodes.
                        for (int l = 0; l < 14; l++)
                        {
                            if (TreeTextParaList[k][l] is TreeDetailParaItem)
                            {
                                if (isDummySet && isDummy) rowdisplay = false;
                                else ifyes = _askItemToUpdate(ifyes, (TreeDetailParaItem)TreeTextParaList[k][l]);
                            }
                            if (rowdisplay)
                            {
                                StackPanel sprow = _makeARowOfItem(k, l);
                                sprow.Margin = new Thickness(0, 3, 0, 0);

                                dispsp.Children.Add(sprow);
                            }
                        }
                    }
                }
                else if (NodeType == NodeTypes.OUT)
                {
                    for (int k = 0; k < TreeTextParaList.Count; k++)
                    {
                        // Starts at 14, the first column not shown for AM IN nodes.
                        for (int l = 14; l < TreeTextParaList[k].Count; l++)
                        {
                            if (TreeTextParaList[k][l] is TreeDetailParaItem)
                            {
                                if (isDummySet && isDummy) rowdisplay = false;
                                else ifyes = _askItemToUpdate(ifyes, (TreeDetailParaItem)TreeTextParaList[k][l]);
                            }
                            if (rowdisplay)
                            {
                                StackPanel sprow = _makeARowOfItem(k, l);
                                sprow.Margin = new Thickness(0, 3, 0, 0);

                                dispsp.Children.Add(sprow);
                            }
                        }
                    }
                }
                else
                {

                }
            }
            else //(normal unit tree detail)
            {
                // Without either EX600 flag, every column of every group is shown, whatever
                // NodeType holds.
                for (int k = 0; k < TreeTextParaList.Count; k++)
                {
                    for (int l = 0; l < TreeTextParaList[k].Count; l++)
                    {
                        if (TreeTextParaList[k][l] is TreeDetailParaItem)
                        {
                            if (isDummySet && isDummy) rowdisplay = false;
                            else ifyes = _askItemToUpdate(ifyes, (TreeDetailParaItem)TreeTextParaList[k][l]);
                        }
                        if (rowdisplay)
                        {
                            StackPanel sprow = _makeARowOfItem(k, l);
                            sprow.Margin = new Thickness(0, 3, 0, 0);

                            dispsp.Children.Add(sprow);
                        }
                    }
                }
            }
            // The header was added before this scroll area, so it stays above the scrolling rows.
            svdi.Content = dispsp;
            lowersp.Children.Add(svdi);
        }

        /// <summary>
        /// Read-only rows are built and refreshed first, then button rows. The button panel is
        /// added first, though, so buttons appear above the read-only rows, in one 260-high scroll
        /// area under the header.
        /// </summary>
        private void _addDiagItemsOntoDetailPage(StackPanel diagsp)
        {
            diagsp.Margin = new Thickness(5, 0, 0, 0);
            _addDiagDatagridTitle(diagsp);
            
            ScrollViewer svdiagp = new ScrollViewer();          
            svdiagp.Height = 260;
            StackPanel dispdiagsp = new StackPanel() { Orientation = Orientation.Vertical };
            StackPanel onlyreadsp = new StackPanel() { Orientation = Orientation.Vertical };
            StackPanel buttonsp   = new StackPanel() { Orientation = Orientation.Vertical };

            _addDiagOnlyreadItemsOntoDetailPage(onlyreadsp);           
            _addDiagButtonItemsOntoDetailPage(buttonsp);

            dispdiagsp.Children.Add(buttonsp);
            dispdiagsp.Children.Add(onlyreadsp);           

            svdiagp.Content = dispdiagsp;
            diagsp.Children.Add(svdiagp);
        }

        /// <summary>
        /// Reads one item from the unit with the call the flags choose. The incoming ret is
        /// overwritten in every branch, so the result is only that of the call made. Example: with
        /// ifCCLink false, ifAdvance true and ifSupportCatalog true, _UpdateTCP(true) is picked;
        /// the same with ifCCLink true picks _Update(true).
        /// </summary>
        private bool _askItemToUpdate(bool ret, TreeDetailParaItem ptt)
        {
            if (ifCCLink)
            {
                ret = ptt._Update(true);   // ** update method for CC Link
            }
            else
            {
                if (ifAdvance)
                {
                    if (!ifSupportCatalog)
                    {
                        ret = ptt._Update(true);   // ** write method for Advance
                    }
                    else
                    {
                        ret = ptt._UpdateTCP(true); // ** write method for Advance & icatalogetric
                    }
                }
                else
                {
                    ret = ptt._Update(true);      // ** write method for General
                }
            }

            return ret;
        }
        
        /// <summary>
        /// The header widths of 277, 130 and 47 match the title, status and value cells built for
        /// each row, which keeps the columns aligned; a change to one width needs the same change
        /// to the other.
        /// </summary>
        private void _addDatagridTitle(StackPanel lowersp)
        {
            StackPanel spf  = new StackPanel() { Orientation = Orientation.Horizontal };
            spf.Children.Add(new TextBlock() { Text = "Items", Width = 277, FontSize = 13, VerticalAlignment = VerticalAlignment.Center, Background = new SolidColorBrush(Color.FromRgb(220, 220, 220)) });
            spf.Children.Add(new TextBlock() { Text = "Status", Width = 130, FontSize = 13, VerticalAlignment = VerticalAlignment.Center, TextAlignment = TextAlignment.Center, Background = new SolidColorBrush(Color.FromRgb(220, 220, 220)) });
            spf.Children.Add(new TextBlock() { Text = "Value", Width = 47, FontSize = 13, VerticalAlignment = VerticalAlignment.Center, Background = new SolidColorBrush(Color.FromRgb(220, 220, 220)) });
            lowersp.Children.Add(spf);
        }

        /// <summary>
        /// Builds one horizontal row in a fixed order: title, divider, status, then a ComboBox for
        /// titles in comboNameList or a TextBox for all others. i and j are the group and column in
        /// TreeTextParaList.
        /// </summary>
        private StackPanel _makeARowOfItem(int i, int j)
        {
            StackPanel sp_tb_and_tbox = new StackPanel();
            sp_tb_and_tbox.Orientation = Orientation.Horizontal;

            _addTitleToItemRow(i, j, sp_tb_and_tbox);
            _addLineToItemRow(i, j, sp_tb_and_tbox);
            _addStatusToItemRow(i, j, sp_tb_and_tbox);
            if (comboNameList.Contains(TreeTextParaList[i][j].Title))
            {
                _addContentToItemRow(i, j, sp_tb_and_tbox);
            }
            else
            {
                _addContentToItemRowTextbox(i, j, sp_tb_and_tbox);
            }
            
            return sp_tb_and_tbox;
        }

        private void _addTitleToItemRow(int i, int j, StackPanel a_sp_within_tb_and_tbox)
        {
            //TEXT BLOCK
            TextBlock tb = new TextBlock();
            tb.Text = TreeTextParaList[i][j].Title;
            tb.Width = 277;
            tb.FontSize = 12;

            a_sp_within_tb_and_tbox.Children.Add(tb);
        }

        /// <summary>
        /// X1 and X2 stay at 0, so the line is vertical. Its Y1 of -3 reaches up into the 3-unit
        /// top margin each row gets, and it runs down to 20.
        /// </summary>
        private void _addLineToItemRow(int i, int j, StackPanel a_sp_within_tb_and_tbox)
        {
            //Make Vertical Line
            Line l = new Line();
            l.Stroke = new SolidColorBrush(Colors.Gray);
            l.Y1 = -3; l.Y2 = 20;
            l.StrokeThickness = 0.2;
            a_sp_within_tb_and_tbox.Children.Add(l);
        }

        /// <summary>
        /// Shows item [i][j]'s status Text through detailFromUnit; for i = 2 and j = 5 the path is
        /// TreeTextParaList[2][5].Text. A TextBlock cannot be edited by the user, so in practice
        /// values flow only to the screen.
        /// </summary>
        private void _addStatusToItemRow(int i, int j, StackPanel a_sp_within_tb_and_tbox)
        {
            Binding b = new Binding();
            b.Mode = BindingMode.TwoWay;
            b.Path = new PropertyPath("TreeTextParaList[" + i.ToString() + "][" + j.ToString() + "].Text");
            b.Source = detailFromUnit;

            TextBlock tbx = new TextBlock();
            tbx.SetBinding(TextBlock.TextProperty, b);

            tbx.Width = 130;
            tbx.FontSize = 12;
            tbx.TextAlignment = TextAlignment.Right;
            a_sp_within_tb_and_tbox.Children.Add(tbx);
        }
  
        /// <summary>
        /// ItemsSource comes from Itemm, and SelectedIndex is bound two-way to Item_Selected. A
        /// choice in the list therefore lands in Item_Selected, which _askItemsToSaveFromWindow
        /// compares with the status Text. The change is not written until a save is made.
        /// </summary>
        private void _addContentToItemRow(int i, int j, StackPanel a_sp_within_tb_and_tbox)
        {
            Binding bbox1 = new Binding();
            bbox1.Mode = BindingMode.TwoWay;
            bbox1.Path = new PropertyPath("TreeTextParaList[" + i.ToString() + "][" + j.ToString() + "].Itemm");
            bbox1.Source = detailFromUnit;

            Binding bbox2 = new Binding();
            bbox2.Mode = BindingMode.TwoWay;
            bbox2.Path = new PropertyPath("TreeTextParaList[" + i.ToString() + "][" + j.ToString() + "].Item_Selected");
            bbox2.Source = detailFromUnit;

            ComboBox cfp_c = new ComboBox();

            cfp_c.SetBinding(ItemsControl.ItemsSourceProperty, bbox1);
            cfp_c.SetBinding(System.Windows.Controls.Primitives.Selector.SelectedIndexProperty, bbox2);
            // Courier New is a fixed-width font, so entries line up in the narrow 47-wide box.
            cfp_c.FontFamily = new FontFamily("Courier New");
            cfp_c.Width = 47;

            cfp_c.SelectionChanged += new SelectionChangedEventHandler(_comboboxSelectionChanged);

            cfp_c.Margin = new Thickness(2, 0, 0, 0);
            a_sp_within_tb_and_tbox.Children.Add(cfp_c);
        }

        /// <summary>
        /// Typed text goes two-way into TextValue. By WPF default a TextBox pushes Text to its
        /// source when it loses focus, so a save compares whatever TextValue held at that moment.
        /// Foreground is bound one-way from StatusOK through Converter_No_To_Red, so its colour
        /// follows the item status, not the typed text.
        /// </summary>
        private void _addContentToItemRowTextbox(int i, int j, StackPanel a_sp_within_tb_and_tbox)
        {
            Binding tbox1 = new Binding();
            tbox1.Mode = BindingMode.TwoWay;
            tbox1.Path = new PropertyPath("TreeTextParaList[" + i.ToString() + "][" + j.ToString() + "].TextValue");
            tbox1.Source = detailFromUnit;

            Binding tbox2 = new Binding();
            Quabelix.Converter.Converter_No_To_Red cnr = new Quabelix.Converter.Converter_No_To_Red();
            tbox2.Mode = BindingMode.OneWay;
            tbox2.Converter = cnr;
            tbox2.Path = new PropertyPath("TreeTextParaList[" + i.ToString() + "][" + j.ToString() + "].StatusOK");
            tbox2.Source = detailFromUnit;

            TextBox Ttext = new TextBox();
            Ttext.SetBinding(TextBox.TextProperty, tbox1);
            Ttext.SetBinding(TextBox.ForegroundProperty, tbox2);
            Ttext.Width = 47;
            Ttext.TextAlignment = TextAlignment.Right;
            Ttext.FontSize = 13;
            Ttext.FontFamily = new FontFamily("Courier New");
            Ttext.Margin = new Thickness(2, 0, 0, 0);            
            a_sp_within_tb_and_tbox.Children.Add(Ttext);           
        }

        /// <summary>
        /// Follows the settings pattern over TreeTextDiagParaList, but each row shows only title
        /// and status. EX600 DM splits IN and OUT at column 2, EX600 AM at column 5, and other
        /// units show all columns. The IN loops use the fixed bounds 2 and 5, so shorter groups
        /// throw.
        /// </summary>
        private void _addDiagOnlyreadItemsOntoDetailPage(StackPanel lowersp)
        {
            bool ifyes = true;

            if (ifEx600Dm)
            {
                if (NodeType == NodeTypes.IN)
                {
                    for (int k = 0; k < TreeTextDiagParaList.Count; k++)
                    {
                        for (int l = 0; l < 2; l++)
                        {
                            if (TreeTextDiagParaList[k][l] is TreeDetailParaItem)
                            {
                                if (isDummySet && isDummy) rowdisplay = false;
                                else ifyes = _askItemToUpdate(ifyes, (TreeDetailParaItem)TreeTextDiagParaList[k][l]);
                            }
                            if (rowdisplay)
                            {
                                StackPanel sprow = _makeARowOfDiagItem(k, l);
                                sprow.Margin = new Thickness(0, 3, 0, 0);

                                lowersp.Children.Add(sprow);
                            }
                        }
                    }
                }
                else if (NodeType == NodeTypes.OUT)
                {
                    for (int k = 0; k < TreeTextDiagParaList.Count; k++)
                    {
                        // Starts at 2, the first column not shown for DM IN nodes.
                        for (int l = 2; l < TreeTextDiagParaList[k].Count; l++)
                        {
                            if (TreeTextDiagParaList[k][l] is TreeDetailParaItem)
                            {
                                if (isDummySet && isDummy) rowdisplay = false;
                                else ifyes = _askItemToUpdate(ifyes, (TreeDetailParaItem)TreeTextDiagParaList[k][l]);                                                                
                            }
                            if (rowdisplay)
                            {                                                          
                                StackPanel sprow = _makeARowOfDiagItem(k, l);
                                sprow.Margin = new Thickness(0, 3, 0, 0);

                                lowersp.Children.Add(sprow);
                            }
                        }
                    }
                }
                else
                {

                }
            }
            else if (ifEx600Am)
            {
                if (NodeType == NodeTypes.IN)
                {
                    for (int k = 0; k < TreeTextDiagParaList.Count; k++)
                    {
                        for (int l = 0; l < 5; l++)
                        {
                            if (TreeTextDiagParaList[k][l] is TreeDetailParaItem)
                            {
                                if (isDummySet && isDummy) rowdisplay = false;
                                else ifyes = _askItemToUpdate(ifyes, (TreeDetailParaItem)TreeTextDiagParaList[k][l]);
                            }
                            if (rowdisplay)
                            {
                                StackPanel sprow = _makeARowOfDiagItem(k, l);
                                sprow.Margin = new Thickness(0, 3, 0, 0);

                                lowersp.Children.Add(sprow);
                            }
                        }
                    }
                }
                else if (NodeType == NodeTypes.OUT)
                {
                    for (int k = 0; k < TreeTextDiagParaList.Count; k++)
                    {
                        // Starts at 5, the first column not shown for AM IN nodes.
                        for (int l = 5; l < TreeTextDiagParaList[k].Count; l++)
                        {
                            if (TreeTextDiagParaList[k][l] is TreeDetailParaItem)
                            {
                                if (isDummySet && isDummy) rowdisplay = false;
                                else ifyes = _askItemToUpdate(ifyes, (TreeDetailParaItem)TreeTextDiagParaList[k][l]);
                            }
                            if (rowdisplay)
                            {
                                StackPanel sprow = _makeARowOfDiagItem(k, l);
                                sprow.Margin = new Thickness(0, 3, 0, 0);

                                lowersp.Children.Add(sprow);
                            }
                        }
                    }
                }
                else
                {

                }
            }
            else //(normal unit tree diagnosis-> just in case, when add normal unit which has diagnosis parameter)
            {
                for (int k = 0; k < TreeTextDiagParaList.Count; k++)
                {
                    for (int l = 0; l < TreeTextDiagParaList[k].Count; l++)
                    {
                        if (TreeTextDiagParaList[k][l] is TreeDetailParaItem)
                        {
                            if (isDummySet && isDummy) rowdisplay = false;
                            else ifyes = _askItemToUpdate(ifyes, (TreeDetailParaItem)TreeTextDiagParaList[k][l]);
                        }
                        if (rowdisplay)
                        {
                            StackPanel sprow = _makeARowOfDiagItem(k, l);
                            sprow.Margin = new Thickness(0, 3, 0, 0);

                            lowersp.Children.Add(sprow);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds one row with a Clear button for each chosen position in
        /// TreeTextDiagButtonParaList. Only EX600 DM splits by node type, at column 8. For EX600
        /// AM, an OTHER node or a plain unit, every column is shown. The bottom margin of 6 sets
        /// these rows apart from the read-only rows that follow.
        /// </summary>
        private void _addDiagButtonItemsOntoDetailPage(StackPanel bottom)
        {
            bottom.Margin = new Thickness(0, 0, 0, 6); 

            bool ifyes = true;

            // & evaluates both sides, which for two plain bools gives the same result as &&.
            if (NodeType == NodeTypes.IN & ifEx600Dm)
            {
                for (int m = 0; m < TreeTextDiagButtonParaList.Count; m++)
                {
                    // The fixed bound of 8: each group needs at least 8 entries for DM IN nodes.
                    for (int l = 0; l < 8; l++)
                    {
                        if (TreeTextDiagButtonParaList[m][l] is TreeDetailParaItem)
                        {
                            if (isDummySet && isDummy) rowdisplay = false;
                            else ifyes = _askItemToUpdate(ifyes, (TreeDetailParaItem)TreeTextDiagButtonParaList[m][l]);
                        }
                        if (rowdisplay)
                        {
                            StackPanel sprow = _makeARowOfDiagButtonItem(m, l);
                            sprow.Margin = new Thickness(0, 3, 0, 0);

                            bottom.Children.Add(sprow);
                        }
                    }
                }
            }
            else if (NodeType == NodeTypes.OUT & ifEx600Dm)
            {
                for (int m = 0; m < TreeTextDiagButtonParaList.Count; m++)
                {
                    for (int l = 8; l < TreeTextDiagButtonParaList[m].Count; l++)
                    {
                        if (TreeTextDiagButtonParaList[m][l] is TreeDetailParaItem)
                        {
                            if (isDummySet && isDummy) rowdisplay = false;
                            else ifyes = _askItemToUpdate(ifyes, (TreeDetailParaItem)TreeTextDiagButtonParaList[m][l]);
                        }
                        if (rowdisplay)
                        {
                            StackPanel sprow = _makeARowOfDiagButtonItem(m, l);
                            sprow.Margin = new Thickness(0, 3, 0, 0);

                            bottom.Children.Add(sprow);
                        }
                    }
                }
            }
            else //(normal unit tree diagnosis-> just in case, when add normal unit which has diagnosis parameter)
            {
                for (int m = 0; m < TreeTextDiagButtonParaList.Count; m++)
                {
                    for (int l = 0; l < TreeTextDiagButtonParaList[m].Count; l++)
                    {
                        if (TreeTextDiagButtonParaList[m][l] is TreeDetailParaItem)
                        {
                            if (isDummySet && isDummy) rowdisplay = false;
                            else ifyes = _askItemToUpdate(ifyes, (TreeDetailParaItem)TreeTextDiagButtonParaList[m][l]);
                        }
                        if (rowdisplay)
                        {
                            StackPanel sprow = _makeARowOfDiagButtonItem(m, l);
                            sprow.Margin = new Thickness(0, 3, 0, 0);

                            bottom.Children.Add(sprow);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only two header cells. The 277 and 142 widths match the diagnosis title and status
        /// cells; the Clear button in button rows has no header cell.
        /// </summary>
        private void _addDiagDatagridTitle(StackPanel lowersp)
        {
            StackPanel spf = new StackPanel() { Orientation = Orientation.Horizontal };
            spf.Children.Add(new TextBlock() { Text = "Items", Width = 277, FontSize = 13, VerticalAlignment = VerticalAlignment.Center, Background = new SolidColorBrush(Color.FromRgb(220, 220, 220)) });
            spf.Children.Add(new TextBlock() { Text = "Status", Width = 142, FontSize = 13, VerticalAlignment = VerticalAlignment.Center, Background = new SolidColorBrush(Color.FromRgb(220, 220, 220)) });
            lowersp.Children.Add(spf);
        }

        private StackPanel _makeARowOfDiagItem(int i, int j)
        {
            StackPanel sp_tb_and_tbox = new StackPanel();
            sp_tb_and_tbox.Orientation = Orientation.Horizontal;

            _addDiagTitleToItemRow(i, j, sp_tb_and_tbox);
            _addDiagLineToItemRow(i, j, sp_tb_and_tbox);
            _addDiagStatusToItemRow(i, j, sp_tb_and_tbox);            

            return sp_tb_and_tbox;
        }

        /// <summary>
        /// The title must stay the first child: _askItemsToClear reads Children[0] of the button's
        /// parent to learn which items to write.
        /// </summary>
        private StackPanel _makeARowOfDiagButtonItem(int i, int j)
        {
            StackPanel sp_tb_and_tbox = new StackPanel();
            sp_tb_and_tbox.Orientation = Orientation.Horizontal;

            _addDiagButtonTitleToItemRow(i, j, sp_tb_and_tbox);
            _addDiagButtonLineToItemRow(i, j, sp_tb_and_tbox);
            _addDiagButtonStatusToItemRow(i, j, sp_tb_and_tbox);
            _addDiagButtonContentToItemRow(i, j, sp_tb_and_tbox);

            return sp_tb_and_tbox;
        }
        private void _addDiagTitleToItemRow(int i, int j, StackPanel a_sp_within_tb_and_tbox)
        {
            //TEXT BLOCK
            TextBlock tb = new TextBlock();
            tb.Text = TreeTextDiagParaList[i][j].Title;
            tb.Width = 277;
            tb.FontSize = 12;

            a_sp_within_tb_and_tbox.Children.Add(tb);
        }
        private void _addDiagLineToItemRow(int i, int j, StackPanel a_sp_within_tb_and_tbox)
        {
            //Make Vertical Line
            Line l = new Line();
            l.Stroke = new SolidColorBrush(Colors.Gray);
            l.Y1 = -3; l.Y2 = 20;
            l.StrokeThickness = 0.2;
            a_sp_within_tb_and_tbox.Children.Add(l);
        }

        private void _addDiagStatusToItemRow(int i, int j, StackPanel a_sp_within_tb_and_tbox)
        {
            Binding b = new Binding();
            b.Mode = BindingMode.TwoWay;
            b.Path = new PropertyPath("TreeTextDiagParaList[" + i.ToString() + "][" + j.ToString() + "].Text");
            b.Source = detailFromUnit;

            TextBlock tbx = new TextBlock();
            tbx.SetBinding(TextBlock.TextProperty, b);

            tbx.Width = 142;
            tbx.FontSize = 12;
            tbx.TextAlignment = TextAlignment.Right;
            a_sp_within_tb_and_tbox.Children.Add(tbx);
        }

        private void _addDiagButtonTitleToItemRow(int i, int j, StackPanel a_sp_within_tb_and_tbox)
        {
            //TEXT BLOCK
            TextBlock tb = new TextBlock();
            tb.Text = TreeTextDiagButtonParaList[i][j].Title;
            tb.Width = 277;
            tb.FontSize = 12;

            a_sp_within_tb_and_tbox.Children.Add(tb);
        }
        private void _addDiagButtonLineToItemRow(int i, int j, StackPanel a_sp_within_tb_and_tbox)
        {
            //Make Vertical Line
            Line l = new Line();
            l.Stroke = new SolidColorBrush(Colors.Gray);
            l.Y1 = -3; l.Y2 = 20;
            l.StrokeThickness = 0.2;
            a_sp_within_tb_and_tbox.Children.Add(l);
        }

        private void _addDiagButtonStatusToItemRow(int i, int j, StackPanel a_sp_within_tb_and_tbox)
        {
            Binding b = new Binding();
            b.Mode = BindingMode.TwoWay;
            b.Path = new PropertyPath("TreeTextDiagButtonParaList[" + i.ToString() + "][" + j.ToString() + "].Text");
            b.Source = detailFromUnit;

            TextBlock tbx = new TextBlock();
            tbx.SetBinding(TextBlock.TextProperty, b);

            tbx.Width = 142;
            tbx.FontSize = 12;
            tbx.TextAlignment = TextAlignment.Right;
            a_sp_within_tb_and_tbox.Children.Add(tbx);
        }
        /// <summary>
        /// Every button shares _askItemsToClear. The row the button sits in, not i or j, tells the
        /// handler which items to write.
        /// </summary>
        private void _addDiagButtonContentToItemRow(int i, int j, StackPanel a_sp_within_tb_and_tbox)
        {                        
            Button btnclr = new Button();
            btnclr.Height = 17;
            btnclr.Width = 35;
            btnclr.Content = "Clear";
            btnclr.Background = new SolidColorBrush(Color.FromRgb(255, 255, 0));
            btnclr.HorizontalAlignment = HorizontalAlignment.Left;
            btnclr.Margin = new Thickness(2, 0, 0, 0);

            btnclr.Click += new RoutedEventHandler(_askItemsToClear);
            a_sp_within_tb_and_tbox.Children.Add(btnclr);
        }

        /// <summary>
        /// Finds the clicked row's title, then writes and re-reads every button item whose Title
        /// equals it, so items that share a title are handled together. Each successful write adds
        /// to logsuccess and each attempt adds to logdone, and the message appears only when they
        /// are equal. Example: two matches with one failed write give 1 and 2, so no message. With
        /// no match both stay 0 and the message still appears.
        /// </summary>
        private void _askItemsToClear(object sender, RoutedEventArgs e)
        {
            Button aa = (Button)sender;
            StackPanel save_sp_child_textblock = aa.Parent as StackPanel;
            // Children[0] is the title TextBlock because it is added first. This lookup runs
            // before the try, so an exception here is not caught or logged by this handler.
            TextBlock ws_tbck = (TextBlock)save_sp_child_textblock.Children[0];
            string buttontext = ws_tbck.Text;
                       
            Cmd1_01 ac1_01 = new Cmd1_01();
            try
            {
                // When _MakeNfcReady fails, nothing is written, logged or shown.
                if (ac1_01._MakeNfcReady())
                {
                    bool ifyes = true;
                    int logsuccess = 0;
                    int logdone = 0;
 
                    for (int k = 0; k < TreeTextDiagButtonParaList.Count; k++)
                    {
                        for (int l = 0; l < TreeTextDiagButtonParaList[k].Count; l++)
                        {
                            if (TreeTextDiagButtonParaList[k][l] is TreeDetailParaItem)
                            {
                                // In the dummy case every item is left untouched and nothing is
                                // counted.
                                if (isDummySet && isDummy) ;
                                else
                                {
                                    TreeDetailParaItem ws_ptt = (TreeDetailParaItem)TreeTextDiagButtonParaList[k][l];
                                    string bstr = ws_ptt.Title;

                                    if (buttontext == bstr)
                                    {
                                        ifyes = _askItemToSave(ifyes, (TreeDetailParaItem)TreeTextDiagButtonParaList[k][l]);
                                        // Only the write result decides the count; the read-back
                                        // result stored in ifyes does not change logsuccess.
                                        if (ifyes)
                                        {
                                            logsuccess = logsuccess + 1;
                                            ifyes = _askItemToUpdate(ifyes, (TreeDetailParaItem)TreeTextDiagButtonParaList[k][l]);
                                            
                                        }
                                        logdone = logdone + 1;
                                    }
                                }
                            }
                        }
                    }
                    if (logsuccess == logdone)
                        System.Windows.MessageBox.Show("Clear Success");
                    else
                        ;

                }

            }
            catch (Exception ex)
            {
                GeLog._LogLog(ToString() + ex.ToString() + ToString(), GeLog.LogLevels.FatalError);
            }
             finally
            {
                ac1_01._CloseNFC();
            }            
        }

        /// <summary>
        /// A value is written in two cases. The first is when the text box holds a non-empty value
        /// that differs from the status read from the unit. The second is when the dropdown choice
        /// differs from the status text. If both differ, the item is written twice. Because ret is
        /// passed by value, a failed write is reported through saveWritesOk, and exceptions are
        /// logged here rather than rethrown.
        /// </summary>
        private void _askItemsToSaveFromWindow(bool ret, List<List<IText>> paralist)
        {
            // Opens its own link, independent of any link the caller may hold.
            Cmd1_01 ac1_01 = new Cmd1_01();
            try
            {
                if (ac1_01._MakeNfcReady())
                {
                    int logsuccess = 0;
                    int logdone    = 0;
                    
                    // IODD parameter
                    for (int k = 0; k < paralist.Count; k++)
                    {
                        for (int l = 0; l < paralist[k].Count; l++)
                        {
                            if (paralist[k][l] is TreeDetailParaItem)
                            {
                                if (isDummySet && isDummy) ;
                                else
                                {
                                    TreeDetailParaItem ptt = (TreeDetailParaItem)paralist[k][l];
                                    
                                    // Example: Text "10" and TextValue "20" give one write, then a
                                    // read-back. Text "10" and TextValue "10" give no write.
                                    if (ptt.TextValue != "" && ptt.Text != ptt.TextValue)
                                    {
                                        ret = _askItemToSave(ret, (TreeDetailParaItem)paralist[k][l]);
                                        // One failed write anywhere leaves saveWritesOk false for
                                        // the whole save, even if later writes succeed.
                                        if (!ret) saveWritesOk = false;
                                        if (ret)
                                        {
                                            // For an AMS hub nothing is read back; the status text
                                            // is set to a prompt instead.
                                            if (ifAmsHub)
                                                ptt.Text = "Click Read after 10sec";
                                            else 
                                                ret = _askItemToUpdate(ret, (TreeDetailParaItem)paralist[k][l]);
                                        }                                       
                                    }
                                    // -1 means no entry is selected, so that item gets no combo
                                    // comparison.
                                    if (!(ptt.Item_Selected == -1))
                                    {
                                        // Example: Itemm holding "A" and "B", Item_Selected 1 and
                                        // Text "A" compare "B" with "A" and write. An
                                        // Item_Selected past the end of Itemm throws, and the
                                        // catch below logs it.
                                        if (ptt.Text != ptt.Itemm[ptt.Item_Selected])
                                        {
                                            ret = _askItemToSave(ret, (TreeDetailParaItem)paralist[k][l]);
                                            if (!ret) saveWritesOk = false;
                                            if (ret)
                                            {
                                                if (ifAmsHub)
                                                    ptt.Text = "Click Read after 10sec";
                                                else 
                                                    ret = _askItemToUpdate(ret, (TreeDetailParaItem)paralist[k][l]);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    if ( logsuccess == logdone)
                            ;
                    else
                            ;
                }

            }
            catch (Exception ex)
            {
                GeLog._LogLog(ToString() + ex.ToString() + ToString(), GeLog.LogLevels.FatalError);
            }
            finally
            {
                ac1_01._CloseNFC();
            }
        }

        /// <summary>
        /// Writes one item using the same flag rules as _askItemToUpdate. CC-Link, non-catalog
        /// Advance and general units use _Save(true); Advance with ifSupportCatalog set uses
        /// _SaveTCP(true). The incoming ret is discarded in each branch.
        /// </summary>
        private bool _askItemToSave(bool ret, TreeDetailParaItem ptt)
        {
            if (ifCCLink)
                ret = ptt._Save(true);  // ** save method for CC Link
            else
            {
                if (ifAdvance)
                {
                    if (!ifSupportCatalog)
                        ret = ptt._Save(true);  // ** save method for Advance
                    else
                        ret = ptt._SaveTCP(true);  // ** save method for Advance & icatalogetric
                }
                else
                    ret = ptt._Save(true);  // ** save method for General
            }
            return ret;
        }

        /// <summary>
        /// Attached to every settings ComboBox. It only marks the event handled and does not write,
        /// so a new choice reaches the unit only through the save path.
        /// </summary>
        private void _comboboxSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            e.Handled = true; //to block event bubbling up to treeview
        }

        /// <summary>
        /// Decides which column range of each list is shown when an EX600 flag is set. With either
        /// flag, OTHER shows no settings or read-only diagnosis columns but every button column.
        /// </summary>
        public enum NodeTypes
        {
            IN,
            OUT,
            OTHER
        }

    }
}
