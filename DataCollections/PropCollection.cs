/*
 * Abstract base for a collection that keeps objects in a shared list, refreshes them through a
 * subclass update method and tells listeners about property changes. The constructor creates the
 * list and then calls the member-definition hook. Saving fails by default unless a subclass
 * overrides it. Each flagged variant runs its action only when the flag is true.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Quabelix.ToolKits;
namespace Quabelix.DataCollections
{
    public abstract class PropCollection : ICanUpdateSave, INotifyPropertyChanged
    {
        /// <summary>
        /// Created in the constructor before _defineMembers runs, and handed out as-is through
        /// MemberList.
        /// </summary>
        protected List<Object> memberList;

        /// <summary>
        /// update everything from memberList
        /// </summary>
        public abstract bool _Update();

        public virtual bool _Update(bool flag)
        {
            bool nb = true;
            // A false flag skips _Update and reports success.
            if (flag)
            {
                nb = _Update();
            }
            return nb;
        }

        public virtual bool _Save()
        {
            // Logs an error naming this instance and returns false.
            GeLog._LogLog(ToString() + " Not Support Save!", GeLog.LogLevels.PredefinedError);
            return false;
        }

        public virtual bool _Save(bool flag)
        {
            bool nb = true;
            if (flag)
            {
                nb = _Save();
            }
            return nb;
        }

        /// <summary>
        /// Get Some of the member from memberList
        /// </summary>
        protected abstract void _defineMembers();

        #region INotifyPropertyChange

        /// <summary>
        /// PropertyChange
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Support Property Change in UI
        /// </summary>
        /// <param name="prop">props to change</param>
        protected void OnPropertyChanged(string prop)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(prop));
            }
        }
        #endregion

        /// <summary>
        /// connect memberList to outside
        /// </summary>
        public List<Object> MemberList
        {
            get
            {
                return memberList;
            }
        }

        public PropCollection()
        {
            memberList = new List<Object>();
            // Runs inside the base constructor, before a subclass's own constructor body has set
            // its fields.
            _defineMembers();
        }

        public abstract string Collection_Name { get; }

        public virtual List<string> NameList
        {
            get
            {
                // The base version returns a new empty list on each call.
                List<string> nl = new List<string>();
                return nl;
            }
        }
    }
}
