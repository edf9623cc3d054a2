/*
 * Tracks whether the master flag, slave flag, machine type and pid read from a device differ from
 * the last successful read. It keeps two independent snapshots and flags, a main pair and a tree
 * pair, in shared static state. A successful read is compared against the chosen snapshot, which
 * is then overwritten. A failed read clears both snapshots and raises both flags. Every check
 * writes a framed block to GeLog at KeyDebugLog: header, both stored snapshots, the values just
 * read, both flags, and a footer. _ClearIfTreeChangedFlag lets the tree consumer reset its side
 * after acting on a change.
 */
using System;
using System.Collections.Generic;

namespace Quabelix.MasterSlave
{
    static class MachineStatus
    {
        /// <summary>
        /// Either empty or exactly four entries in this order: master flag, slave flag, machine
        /// type, pid. _updateStatus keeps that shape, and _checkIfChanged and the print methods
        /// index 0 to 3 on it.
        /// </summary>
        static List<object> lastMachineStatus = new List<object>();
        /// <summary>
        /// Same four-entry layout as the main snapshot, but only the tree check writes it. It is
        /// emptied by a failed read and by _ClearIfTreeChangedFlag.
        /// </summary>
        static List<object> lastMachineStatusForTree = new List<object>();

        public static bool IfMachineChanged = false;
        public static bool IfMachineChangedForTree = false;
        /// <summary>
        /// Counts logged blocks and is never reset, so the first block prints COUNT : 1.
        /// </summary>
        static int messageID = 0;

        /// <summary>
        /// Compares against and updates only the main snapshot. It also copies the result into the
        /// tree flag, replacing whatever value that flag held, while leaving the tree snapshot
        /// untouched.
        /// </summary>
        public static void _checkMachineStatus(bool readok_or_not, bool if_mst, bool if_slv, MachineTypeManager.MACHINE_TYPES machine_type, string pid)
        {
            _printHead();
            _printStatus(readok_or_not, if_mst, if_slv, machine_type, pid);
            if (readok_or_not)
            {
                IfMachineChanged = _checkWhenReadOK(lastMachineStatus, if_mst, if_slv, machine_type, pid);
                IfMachineChangedForTree = IfMachineChanged;
            }
            else
            {
                _doWhenReadFailed();
            }
            _printIfChanged();
            _printEnd();
        }

        /// <summary>
        /// The ng argument is only logged. The call always runs the failure path.
        /// </summary>
        public static void _checkMachineStatus(bool ng)
        {
            _printHead();
            _printStatus(ng);
            _doWhenReadFailed();
            _printIfChanged();
            _printEnd();
        }

        /// <summary>
        /// Updates only the tree snapshot and flag after a good read. The main flag changes here
        /// only through a failed read, which resets both sides.
        /// </summary>
        public static void _checkMachineStatusForTree(bool readok_or_not, bool if_mst, bool if_slv, MachineTypeManager.MACHINE_TYPES machine_type, string pid)
        {
            _printHead();
            _printStatus(readok_or_not, if_mst, if_slv, machine_type, pid);
            if (readok_or_not)
            {
                IfMachineChangedForTree = _checkWhenReadOK(lastMachineStatusForTree, if_mst, if_slv, machine_type, pid);
            }
            else
            {
                _doWhenReadFailed();
            }
            _printIfChanged();
            _printEnd();
        }
        public static void _checkMachineStatusForTree(bool ng)
        {
            // Routing through the main failure overload means a failure reported from either side
            // clears and raises both.
            _checkMachineStatus(ng);
        }

        /// <summary>
        /// An empty snapshot counts as no change, then gets seeded. For example, from empty,
        /// reading (true, false, T, "12") returns false and stores those values. Reading the same
        /// values again also returns false, and a later pid of "13" returns true.
        /// </summary>
        static bool _checkWhenReadOK(List<object> status, bool if_mst, bool if_slv, MachineTypeManager.MACHINE_TYPES machine_type, string pid)
        {
            bool ans_changed;
            if (status.Count == 0)
            {
                ans_changed = false;
            }
            else
            {
                ans_changed = _checkIfChanged(status, if_mst, if_slv, machine_type, pid);
            }
            _updateStatus(status, if_mst, if_slv, machine_type, pid);
            return ans_changed;
        }
        /// <summary>
        /// The raised flags last only until the next successful read of each side. Because the
        /// snapshots are now empty, that read returns false and reseeds them.
        /// </summary>
        static void _doWhenReadFailed()
        {
            lastMachineStatus.Clear();
            lastMachineStatusForTree.Clear();
            IfMachineChanged = true;
            IfMachineChangedForTree = true;
        }
        static void _printHead()
        {
            messageID++;
            ToolKits.GeLog._LogLog("", ToolKits.GeLog.LogLevels.KeyDebugLog);
            ToolKits.GeLog._LogLog("===========================", ToolKits.GeLog.LogLevels.KeyDebugLog);
            ToolKits.GeLog._LogLog("    COUNT : " + messageID.ToString(), ToolKits.GeLog.LogLevels.KeyDebugLog);
            ToolKits.GeLog._LogLog("    " + DateTime.Now.ToString(), ToolKits.GeLog.LogLevels.KeyDebugLog);
            ToolKits.GeLog._LogLog("===========================", ToolKits.GeLog.LogLevels.KeyDebugLog);
        }
        static void _printEnd()
        {
            ToolKits.GeLog._LogLog("**** **** **** **** **** **** **** **** ****", ToolKits.GeLog.LogLevels.KeyDebugLog);
            ToolKits.GeLog._LogLog("", ToolKits.GeLog.LogLevels.KeyDebugLog);
        }
        /// <summary>
        /// Both stored snapshots are printed before any comparison, so the log shows the state from
        /// before this read.
        /// </summary>
        static void _printStatus(bool readok_or_not, bool if_mst, bool if_slv, MachineTypeManager.MACHINE_TYPES machine_type, string pid)
        {
            _printStatusLastMachineStatus();
            _printStatusLastMachineStatusTree();
            _printStatusReadStatus(readok_or_not, if_mst, if_slv, machine_type, pid);
        }
        static void _printStatus(bool ng)
        {
            _printStatusLastMachineStatus();
            _printStatusLastMachineStatusTree();
            _printStatusReadStatus(ng);
        }
        static void _printStatusLastMachineStatus()
        {
            // The else branch assumes the four-entry shape and reads all four indexes.
            if (lastMachineStatus.Count == 0)
            {
                ToolKits.GeLog._LogLog("    -------->LAST MACHINE STATUS :", ToolKits.GeLog.LogLevels.KeyDebugLog);
                ToolKits.GeLog._LogLog("      null", ToolKits.GeLog.LogLevels.KeyDebugLog);
            }
            else
            {
                ToolKits.GeLog._LogLog("    -------->LAST MACHINE STATUS :", ToolKits.GeLog.LogLevels.KeyDebugLog);
                ToolKits.GeLog._LogLog("      " + lastMachineStatus[0].ToString(), ToolKits.GeLog.LogLevels.KeyDebugLog);
                ToolKits.GeLog._LogLog("      " + lastMachineStatus[1].ToString(), ToolKits.GeLog.LogLevels.KeyDebugLog);
                ToolKits.GeLog._LogLog("      " + lastMachineStatus[2].ToString(), ToolKits.GeLog.LogLevels.KeyDebugLog);
                ToolKits.GeLog._LogLog("      " + lastMachineStatus[3].ToString(), ToolKits.GeLog.LogLevels.KeyDebugLog);
            }
        }
        static void _printStatusLastMachineStatusTree()
        {
            if (lastMachineStatusForTree.Count == 0)
            {
                ToolKits.GeLog._LogLog("    -------->TREE STATUS :", ToolKits.GeLog.LogLevels.KeyDebugLog);
                ToolKits.GeLog._LogLog("      null", ToolKits.GeLog.LogLevels.KeyDebugLog);
            }
            else
            {
                ToolKits.GeLog._LogLog("    -------->TREE STATUS :", ToolKits.GeLog.LogLevels.KeyDebugLog);
                ToolKits.GeLog._LogLog("      " + lastMachineStatusForTree[0].ToString(), ToolKits.GeLog.LogLevels.KeyDebugLog);
                ToolKits.GeLog._LogLog("      " + lastMachineStatusForTree[1].ToString(), ToolKits.GeLog.LogLevels.KeyDebugLog);
                ToolKits.GeLog._LogLog("      " + lastMachineStatusForTree[2].ToString(), ToolKits.GeLog.LogLevels.KeyDebugLog);
                ToolKits.GeLog._LogLog("      " + lastMachineStatusForTree[3].ToString(), ToolKits.GeLog.LogLevels.KeyDebugLog);
            }
        }
        /// <summary>
        /// Clearing the snapshot as well as the flag means the next tree check reseeds from empty
        /// and reports no change.
        /// </summary>
        internal static void _ClearIfTreeChangedFlag()
        {
            IfMachineChangedForTree = false;
            lastMachineStatusForTree.Clear();
        }
        static void _printStatusReadStatus(bool ng)
        {
            ToolKits.GeLog._LogLog("    -------->READ STATUS :", ToolKits.GeLog.LogLevels.KeyDebugLog);
            // Prints the flag appended directly to the word, for example "nullFalse".
            ToolKits.GeLog._LogLog("      null" + ng.ToString(), ToolKits.GeLog.LogLevels.KeyDebugLog);
        }
        static void _printStatusReadStatus(bool readok_or_not, bool if_mst, bool if_slv, MachineTypeManager.MACHINE_TYPES machine_type, string pid)
        {
            if (readok_or_not)
            {
                ToolKits.GeLog._LogLog("    -------->READ STATUS :", ToolKits.GeLog.LogLevels.KeyDebugLog);
                ToolKits.GeLog._LogLog("      " + if_mst.ToString(), ToolKits.GeLog.LogLevels.KeyDebugLog);
                ToolKits.GeLog._LogLog("      " + if_slv.ToString(), ToolKits.GeLog.LogLevels.KeyDebugLog);
                ToolKits.GeLog._LogLog("      " + machine_type.ToString(), ToolKits.GeLog.LogLevels.KeyDebugLog);
                ToolKits.GeLog._LogLog("      " + pid.ToString(), ToolKits.GeLog.LogLevels.KeyDebugLog);
            }
            else
            {
                _printStatusReadStatus(false);
            }
        }
        static void _printIfChanged()
        {
            ToolKits.GeLog._LogLog("    -------->RESULT :", ToolKits.GeLog.LogLevels.KeyDebugLog);
            ToolKits.GeLog._LogLog("      Changed = " + IfMachineChanged.ToString(), ToolKits.GeLog.LogLevels.KeyDebugLog);
            ToolKits.GeLog._LogLog("      Tree Changed = " + IfMachineChangedForTree.ToString(), ToolKits.GeLog.LogLevels.KeyDebugLog);
        }
        /// <summary>
        /// Reports a change if any one of the four values differs. The stored type is unboxed and
        /// compared as an int. The pid uses string equality, so two nulls match.
        /// </summary>
        static bool _checkIfChanged(List<object> status, bool if_mst, bool if_slv, MachineTypeManager.MACHINE_TYPES machine_type, string pid)
        {
            bool ans_changed = false;
            bool same_if_mst = ((bool)status[0] == if_mst);
            bool same_if_slv = ((bool)status[1] == if_slv);
            bool same_machine_type = ((int)status[2] == (int)machine_type);
            bool same_pid = ((string)status[3] == pid);
            if (same_if_mst && same_if_slv && same_machine_type && same_pid)
            {
                ans_changed = false;
            }
            else
            {
                ans_changed = true;
            }
            return ans_changed;
        }
        /// <summary>
        /// Refills the same list in place, so the static field keeps pointing at the same object.
        /// The add order must match the indexes read by _checkIfChanged and the print methods.
        /// </summary>
        static void _updateStatus(List<object> status, bool if_mst, bool if_slv, MachineTypeManager.MACHINE_TYPES machine_type, string pid)
        {
            status.Clear();
            status.Add(if_mst);
            status.Add(if_slv);
            status.Add(machine_type);
            status.Add(pid);
        }







    }
}
