/*
 * Answers compatibility questions between machine types from static lookup tables that are built
 * once, before any instance method runs. _TellIfSameGroupByMachineType maps both types to a group
 * and never treats Other as a match. Each import-rule query (DHCP mode, slave number, analog
 * filter interval, IO size, IO-Link) passes its own rule dictionary to _tellIfImportRule. That
 * method finds the source type's list of allowed targets and checks whether the target is in it.
 * The rules are directional, and several source types share one list object.
 */
using System.Collections.Generic;

namespace Quabelix.MasterSlave
{
    internal class MachineGroupManager
    {
        /// <summary>
        /// Group labels used only for same-group checks. Other is the catch-all that never matches
        /// anything, not even another Other.
        /// </summary>
        public enum MACHINE_GROUPS
        { 
            Group1,
            Group2,
            Group3,
            Group4,
            Group5,
            Group6,
            Group7,
            Group8,
            Group9,
            Group10,
            Group11,
            Other
        
        }

        /// <summary>
        /// Each listed type maps to exactly one group, and types missing from this table fall back
        /// to Other in _tellMachineGroup. For example, EIPMASTER, PROFINETMASTER_S and
        /// UNKNOWN_MASTER all map to Group1 and so count as the same group, while UNKNOWN_MASTER_S
        /// sits alone in Group6. The initializer calls Add, so a repeated key would throw when the
        /// type is first initialized.
        /// </summary>
        static Dictionary<MachineTypeManager.MACHINE_TYPES, MACHINE_GROUPS>
            machineTypeToMachineGroupDic = new Dictionary<MachineTypeManager.MACHINE_TYPES, MACHINE_GROUPS>()
            {{MachineTypeManager.MACHINE_TYPES.EIPMASTER, MACHINE_GROUPS.Group1},
             {MachineTypeManager.MACHINE_TYPES.PROFINETMASTER, MACHINE_GROUPS.Group1},
             {MachineTypeManager.MACHINE_TYPES.EIPMASTER_S, MACHINE_GROUPS.Group1},
             {MachineTypeManager.MACHINE_TYPES.PROFINETMASTER_S, MACHINE_GROUPS.Group1},
             {MachineTypeManager.MACHINE_TYPES.EIPMASTER_X43, MACHINE_GROUPS.Group1},
             {MachineTypeManager.MACHINE_TYPES.PROFINETMASTER_X43, MACHINE_GROUPS.Group1},

             {MachineTypeManager.MACHINE_TYPES.NORMALSLV, MACHINE_GROUPS.Group2},
             {MachineTypeManager.MACHINE_TYPES.SLV_S, MACHINE_GROUPS.Group2},
             {MachineTypeManager.MACHINE_TYPES.SLV_X43, MACHINE_GROUPS.Group2},

             {MachineTypeManager.MACHINE_TYPES.IKAINPUTSLV, MACHINE_GROUPS.Group3},
             {MachineTypeManager.MACHINE_TYPES.IKAOUTPUTSLV, MACHINE_GROUPS.Group4},

             {MachineTypeManager.MACHINE_TYPES.SLV_IOLINK_S, MACHINE_GROUPS.Group5},
             {MachineTypeManager.MACHINE_TYPES.SLV_IOLINK_IN, MACHINE_GROUPS.Group5},
             {MachineTypeManager.MACHINE_TYPES.SLV_IOLINK_OUT, MACHINE_GROUPS.Group5},

             {MachineTypeManager.MACHINE_TYPES.UNKNOWN_MASTER_S, MACHINE_GROUPS.Group6},
             {MachineTypeManager.MACHINE_TYPES.UNKNOWN_SLV_S, MACHINE_GROUPS.Group7},

             {MachineTypeManager.MACHINE_TYPES.SLV_COMPACT, MACHINE_GROUPS.Group8},
             {MachineTypeManager.MACHINE_TYPES.SLV_EXW1_RDX, MACHINE_GROUPS.Group9},
             {MachineTypeManager.MACHINE_TYPES.SLV_EXW1_RDY, MACHINE_GROUPS.Group10},

             {MachineTypeManager.MACHINE_TYPES.UNKNOWN_MASTER, MACHINE_GROUPS.Group1},
             {MachineTypeManager.MACHINE_TYPES.UNKNOWN_SLV, MACHINE_GROUPS.Group2},
             {MachineTypeManager.MACHINE_TYPES.CCLINKMASTER, MACHINE_GROUPS.Group11},
             {MachineTypeManager.MACHINE_TYPES.RESERVESLV, MACHINE_GROUPS.Other},
             {MachineTypeManager.MACHINE_TYPES.NOTSUPPORT, MACHINE_GROUPS.Other},
             {MachineTypeManager.MACHINE_TYPES.EXWEIPMASTER, MACHINE_GROUPS.Other},
             {MachineTypeManager.MACHINE_TYPES.EXWPROFINETMASTER, MACHINE_GROUPS.Other},
             {MachineTypeManager.MACHINE_TYPES.ETHERCATMASTER, MACHINE_GROUPS.Other},
             {MachineTypeManager.MACHINE_TYPES.EXWDEVICENETMASTER, MACHINE_GROUPS.Other},
             {MachineTypeManager.MACHINE_TYPES.NONE, MACHINE_GROUPS.Other}
            };

        /// <summary>
        /// Allowed-target lists for DHCP mode import; the dictionary below maps each source type to
        /// one of them.
        /// </summary>
        static List<MachineTypeManager.MACHINE_TYPES> targetMachineTypeToDHCPModeImportRule1;
        static List<MachineTypeManager.MACHINE_TYPES> targetMachineTypeToDHCPModeImportRule2;
        /// <summary>
        /// Source type to allowed DHCP targets. A source with no key here is refused for every
        /// target.
        /// </summary>
        static Dictionary<MachineTypeManager.MACHINE_TYPES, List<MachineTypeManager.MACHINE_TYPES>>
            machineTypeToDHCPModeImportRuleDic;

        /// <summary>
        /// Targets for slave number import, shared by every source in the dictionary below.
        /// </summary>
        static List<MachineTypeManager.MACHINE_TYPES> targetMachineTypeToSlvNumImportRule1;
        static Dictionary<MachineTypeManager.MACHINE_TYPES, List<MachineTypeManager.MACHINE_TYPES>>
            machineTypeToSlvNumImportRuleDic;

        /// <summary>
        /// Target lists for analog filter interval import: masters in the first list, slaves in the
        /// second.
        /// </summary>
        static List<MachineTypeManager.MACHINE_TYPES> targetMachineTypeToAnaFiltIntervalImportRule1;
        static List<MachineTypeManager.MACHINE_TYPES> targetMachineTypeToAnaFiltIntervalImportRule2;
        static Dictionary<MachineTypeManager.MACHINE_TYPES, List<MachineTypeManager.MACHINE_TYPES>>
            machineTypeToAnaFiltIntervalImportDic;

        /// <summary>
        /// Targets for IO size import.
        /// </summary>
        static List<MachineTypeManager.MACHINE_TYPES> targetMachineTypeToIOSizeImportRule1;
        static Dictionary<MachineTypeManager.MACHINE_TYPES, List<MachineTypeManager.MACHINE_TYPES>>
            machineTypeToIOSizeImportRuleDic;

        /// <summary>
        /// Targets for IO-Link import.
        /// </summary>
        static List<MachineTypeManager.MACHINE_TYPES> targetMachineTypeToIOLinkImportRule1;
        static Dictionary<MachineTypeManager.MACHINE_TYPES, List<MachineTypeManager.MACHINE_TYPES>>
            machineTypeToIOLinkImportRuleDic;
        /// <summary>
        /// Fills the import-rule tables. Dictionary.Add throws on a duplicate key, so each source
        /// type may appear only once per dictionary. The lists are stored by reference, so editing
        /// one list changes the rule for every source that points to it.
        /// </summary>
        static MachineGroupManager()
        {
            // EtherNet/IP master variants plus UNKNOWN_MASTER.
            targetMachineTypeToDHCPModeImportRule1 = new List<MachineTypeManager.MACHINE_TYPES>();
            targetMachineTypeToDHCPModeImportRule1.Add(MachineTypeManager.MACHINE_TYPES.EIPMASTER);
            targetMachineTypeToDHCPModeImportRule1.Add(MachineTypeManager.MACHINE_TYPES.EIPMASTER_S);
            targetMachineTypeToDHCPModeImportRule1.Add(MachineTypeManager.MACHINE_TYPES.EIPMASTER_X43);
            targetMachineTypeToDHCPModeImportRule1.Add(MachineTypeManager.MACHINE_TYPES.UNKNOWN_MASTER);

            // The same as rule1 but without UNKNOWN_MASTER.
            targetMachineTypeToDHCPModeImportRule2 = new List<MachineTypeManager.MACHINE_TYPES>();
            targetMachineTypeToDHCPModeImportRule2.Add(MachineTypeManager.MACHINE_TYPES.EIPMASTER);
            targetMachineTypeToDHCPModeImportRule2.Add(MachineTypeManager.MACHINE_TYPES.EIPMASTER_S);
            targetMachineTypeToDHCPModeImportRule2.Add(MachineTypeManager.MACHINE_TYPES.EIPMASTER_X43);

            // EIPMASTER and UNKNOWN_MASTER may import into rule1 targets, and the three PROFINET
            // variants into rule2 targets. So UNKNOWN_MASTER is a valid DHCP target only from the
            // first two. EIPMASTER_S and EIPMASTER_X43 have no key, so as sources they are always
            // refused.
            machineTypeToDHCPModeImportRuleDic = new Dictionary<MachineTypeManager.MACHINE_TYPES, List<MachineTypeManager.MACHINE_TYPES>>();
            machineTypeToDHCPModeImportRuleDic.Add(MachineTypeManager.MACHINE_TYPES.EIPMASTER, targetMachineTypeToDHCPModeImportRule1);
            machineTypeToDHCPModeImportRuleDic.Add(MachineTypeManager.MACHINE_TYPES.UNKNOWN_MASTER, targetMachineTypeToDHCPModeImportRule1);
            machineTypeToDHCPModeImportRuleDic.Add(MachineTypeManager.MACHINE_TYPES.PROFINETMASTER, targetMachineTypeToDHCPModeImportRule2);
            machineTypeToDHCPModeImportRuleDic.Add(MachineTypeManager.MACHINE_TYPES.PROFINETMASTER_S, targetMachineTypeToDHCPModeImportRule2);
            machineTypeToDHCPModeImportRuleDic.Add(MachineTypeManager.MACHINE_TYPES.PROFINETMASTER_X43, targetMachineTypeToDHCPModeImportRule2);

            // Only PROFINET variants are valid slave number targets.
            targetMachineTypeToSlvNumImportRule1 = new List<MachineTypeManager.MACHINE_TYPES>();
            targetMachineTypeToSlvNumImportRule1.Add(MachineTypeManager.MACHINE_TYPES.PROFINETMASTER);
            targetMachineTypeToSlvNumImportRule1.Add(MachineTypeManager.MACHINE_TYPES.PROFINETMASTER_S);
            targetMachineTypeToSlvNumImportRule1.Add(MachineTypeManager.MACHINE_TYPES.PROFINETMASTER_X43);

            // Only the four EIP-side sources have entries, so the rule is one-way: (EIPMASTER,
            // PROFINETMASTER_S) gives true, while (PROFINETMASTER_S, EIPMASTER) gives false
            // because that source has no key.
            machineTypeToSlvNumImportRuleDic = new Dictionary<MachineTypeManager.MACHINE_TYPES, List<MachineTypeManager.MACHINE_TYPES>>();
            machineTypeToSlvNumImportRuleDic.Add(MachineTypeManager.MACHINE_TYPES.EIPMASTER, targetMachineTypeToSlvNumImportRule1);
            machineTypeToSlvNumImportRuleDic.Add(MachineTypeManager.MACHINE_TYPES.UNKNOWN_MASTER, targetMachineTypeToSlvNumImportRule1);
            machineTypeToSlvNumImportRuleDic.Add(MachineTypeManager.MACHINE_TYPES.EIPMASTER_S, targetMachineTypeToSlvNumImportRule1);
            machineTypeToSlvNumImportRuleDic.Add(MachineTypeManager.MACHINE_TYPES.EIPMASTER_X43, targetMachineTypeToSlvNumImportRule1);

            targetMachineTypeToAnaFiltIntervalImportRule1 = new List<MachineTypeManager.MACHINE_TYPES>();
            targetMachineTypeToAnaFiltIntervalImportRule1.Add(MachineTypeManager.MACHINE_TYPES.EIPMASTER);
            targetMachineTypeToAnaFiltIntervalImportRule1.Add(MachineTypeManager.MACHINE_TYPES.PROFINETMASTER);
            targetMachineTypeToAnaFiltIntervalImportRule1.Add(MachineTypeManager.MACHINE_TYPES.UNKNOWN_MASTER);

            targetMachineTypeToAnaFiltIntervalImportRule2 = new List<MachineTypeManager.MACHINE_TYPES>();
            targetMachineTypeToAnaFiltIntervalImportRule2.Add(MachineTypeManager.MACHINE_TYPES.NORMALSLV);
            targetMachineTypeToAnaFiltIntervalImportRule2.Add(MachineTypeManager.MACHINE_TYPES.UNKNOWN_SLV);

            // The _S and _X43 masters may import from the plain masters, and SLV_S and SLV_X43
            // from NORMALSLV or UNKNOWN_SLV. The plain types themselves have no entry as sources.
            machineTypeToAnaFiltIntervalImportDic = new Dictionary<MachineTypeManager.MACHINE_TYPES, List<MachineTypeManager.MACHINE_TYPES>> 
            { {MachineTypeManager.MACHINE_TYPES.EIPMASTER_S, targetMachineTypeToAnaFiltIntervalImportRule1},
              {MachineTypeManager.MACHINE_TYPES.EIPMASTER_X43, targetMachineTypeToAnaFiltIntervalImportRule1},
              {MachineTypeManager.MACHINE_TYPES.PROFINETMASTER_S, targetMachineTypeToAnaFiltIntervalImportRule1},
              {MachineTypeManager.MACHINE_TYPES.PROFINETMASTER_X43, targetMachineTypeToAnaFiltIntervalImportRule1},
              {MachineTypeManager.MACHINE_TYPES.SLV_S, targetMachineTypeToAnaFiltIntervalImportRule2},
              {MachineTypeManager.MACHINE_TYPES.SLV_X43, targetMachineTypeToAnaFiltIntervalImportRule2}
            };

            targetMachineTypeToIOSizeImportRule1 = new List<MachineTypeManager.MACHINE_TYPES>();
            targetMachineTypeToIOSizeImportRule1.Add(MachineTypeManager.MACHINE_TYPES.NORMALSLV);
            targetMachineTypeToIOSizeImportRule1.Add(MachineTypeManager.MACHINE_TYPES.SLV_S);
            targetMachineTypeToIOSizeImportRule1.Add(MachineTypeManager.MACHINE_TYPES.SLV_X43);
            // UNKNOWN_SLV is the only source type with IO size targets.
            machineTypeToIOSizeImportRuleDic = new Dictionary<MachineTypeManager.MACHINE_TYPES, List<MachineTypeManager.MACHINE_TYPES>> 
            { {MachineTypeManager.MACHINE_TYPES.UNKNOWN_SLV, targetMachineTypeToIOSizeImportRule1},
            };


            targetMachineTypeToIOLinkImportRule1 = new List<MachineTypeManager.MACHINE_TYPES>();
            targetMachineTypeToIOLinkImportRule1.Add(MachineTypeManager.MACHINE_TYPES.SLV_IOLINK_S);
            // Both IO-Link in and out slaves may import into SLV_IOLINK_S; SLV_IOLINK_S itself has
            // no entry as a source.
            machineTypeToIOLinkImportRuleDic = new Dictionary<MachineTypeManager.MACHINE_TYPES, List<MachineTypeManager.MACHINE_TYPES>>
            { {MachineTypeManager.MACHINE_TYPES.SLV_IOLINK_IN, targetMachineTypeToIOLinkImportRule1},
              {MachineTypeManager.MACHINE_TYPES.SLV_IOLINK_OUT, targetMachineTypeToIOLinkImportRule1}
            };

        }
        #region 外部接口_当前机种是否和源机种同一组
        /// <summary>
        /// Example: NORMALSLV and UNKNOWN_SLV both resolve to Group2, giving true. NONE with NONE
        /// resolves to Other twice, giving false, so identical types can still fail this check.
        /// </summary>
        public bool _TellIfSameGroupByMachineType(MachineTypeManager.MACHINE_TYPES machine_type1, MachineTypeManager.MACHINE_TYPES machine_type2)
        {
            bool ret = false;
            MACHINE_GROUPS group1 = _tellMachineGroup(machine_type1);
            MACHINE_GROUPS group2 = _tellMachineGroup(machine_type2);

            if (MACHINE_GROUPS.Other != group1
                && MACHINE_GROUPS.Other != group2
                && group1 == group2)
                ret = true;
            return ret;
        }
        #endregion 外部接口_当前机种是否和源机种同一组

        #region 调试,当前机种属于哪一组
        //调试,当前机种属于哪一组
        private MACHINE_GROUPS _tellMachineGroup(MachineTypeManager.MACHINE_TYPES machine_type)
        {

            // The lookup avoids KeyNotFoundException; unlisted types are treated as Other.
            bool isExist = machineTypeToMachineGroupDic.ContainsKey(machine_type);
            MACHINE_GROUPS ret;
            if (isExist)
            {
                ret = machineTypeToMachineGroupDic[machine_type];
            }
            else
            {
                ret = MACHINE_GROUPS.Other;
            }
            return ret;
        }
        #endregion 调试,当前机种属于哪一组

        #region 外部接口_当前机种可否导入另一机种 DHCP模式
        //外部接口_当前机种可否导入另一机种 DHCP模式
        public bool _TellIfDHCPModeImportRule(MachineTypeManager.MACHINE_TYPES source_machine_type, MachineTypeManager.MACHINE_TYPES target_machine_type)
        {

            // Argument order matters, because the tables are keyed by source type only.
            bool ret = _tellIfImportRule(source_machine_type, machineTypeToDHCPModeImportRuleDic, target_machine_type);
            return ret;
        }
        #endregion 外部接口_当前机种可否导入另一机种 DHCP模式

        #region 外部接口_当前机种可否导入另一机种 SlaveNum模式
        public bool _TellIfSlaveNumImportRule(MachineTypeManager.MACHINE_TYPES source_machine_type, MachineTypeManager.MACHINE_TYPES target_machine_type)
        {
            bool ret = _tellIfImportRule(source_machine_type, machineTypeToSlvNumImportRuleDic, target_machine_type);
            return ret;
        }
        #endregion 外部接口_当前机种可否导入另一机种 SlaveNum模式

        #region 外部接口_当前机种可否导入另一机种 AnaFiltInterVal模式
        /// <summary>
        /// Uses the analog filter interval table, where only _S, _X43 and SLV variants have entries
        /// as sources.
        /// </summary>
        public bool _TellIfAnaFIltInternalImportRule(MachineTypeManager.MACHINE_TYPES source_machine_type, MachineTypeManager.MACHINE_TYPES target_machine_type)
        {
            bool ret = _tellIfImportRule(source_machine_type, machineTypeToAnaFiltIntervalImportDic, target_machine_type);
            return ret;
        }
        #endregion 外部接口_当前机种可否导入另一机种 AnaFiltInterVal模式

        #region 外部接口_当前机种可否导入另一机种 IOSizeImport模式

        public bool _TellIfIOSizeImportRule(MachineTypeManager.MACHINE_TYPES source_machine_type, MachineTypeManager.MACHINE_TYPES target_machine_type)
        {
            // Gives true only for UNKNOWN_SLV as the source.
            bool ret = _tellIfImportRule(source_machine_type, machineTypeToIOSizeImportRuleDic, target_machine_type);
            return ret;
        }

        #endregion 外部接口_当前机种可否导入另一机种 IOSizeImport模式
        #region 外部接口_当前机种可否导入另一机种 IOLinkImport模式

        public bool _tellIfIOLinkImportRule(MachineTypeManager.MACHINE_TYPES source_machine_type, MachineTypeManager.MACHINE_TYPES target_machine_type)
        {
            // Looks up the IO-Link table, so only the two IO-Link in and out types can give true.
            bool ret = _tellIfImportRule(source_machine_type, machineTypeToIOLinkImportRuleDic, target_machine_type);
            return ret;
        }

        #endregion 外部接口_当前机种可否导入另一机种 IOLinkImport模式

        #region 内部接口 _当前机种可否导入另一机种

        /// <summary>
        /// Returns true only when dic has the source as a key and that source's list contains the
        /// target. The loop scans the whole list without stopping early, so the result matches
        /// List.Contains.
        /// </summary>
        private bool _tellIfImportRule(MachineTypeManager.MACHINE_TYPES source_machine_type,
                                       Dictionary<MachineTypeManager.MACHINE_TYPES, List<MachineTypeManager.MACHINE_TYPES>> dic,
                                       MachineTypeManager.MACHINE_TYPES target_machine_type)
        {
            bool ret = false;
            bool isExist = false;
            isExist = dic.ContainsKey(source_machine_type);
            if (isExist)
            {
                List<MachineTypeManager.MACHINE_TYPES> temp_list = new List<MachineTypeManager.MACHINE_TYPES>();
                // temp_list refers to the list stored in the table, not a copy.
                temp_list = dic[source_machine_type];
                foreach (MachineTypeManager.MACHINE_TYPES mt in temp_list)
                {
                    if (mt == target_machine_type)
                        ret = true;
                }
            }

            return ret;
        }


        #endregion 内部接口 _当前机种可否导入另一机种





    }
}
