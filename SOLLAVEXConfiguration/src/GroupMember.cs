using System;
using SOLLAVEX.Configuration.Interop;

namespace SOLLAVEX.Configuration
{
    /// <summary>
    /// Represents the relation of a member within a given group.
    /// </summary>
    public class GroupMember : IDisposable
    {
        #region Fields/.Ctor

        private Wdngrp _myObj;
        /// <summary>
        /// The native row is wrapped as given, not copied.
        /// </summary>
        internal GroupMember(Wdngrp myObj)
        { _myObj = myObj; }

        /// <summary>
        /// Builds an unsaved link between a DN and a group.
        /// </summary>
        internal static GroupMember CreateNew(Wdn dn, Wgrp grp)
        {
            return new GroupMember(new Wdngrp { fkiddn = dn, fkidgrp = grp });
        }

        #endregion

        internal Wdngrp NativeObject { get { return _myObj; } }

        #region Equals, HashCode

        /// <summary>
        /// The hash is the native row ID, and equality goes through Utility.HashEquals.
        /// </summary>
        public override int GetHashCode()
        {
            return _myObj.ID;
        }

        public bool Equals(GroupMember a)
        {
            return this == a;
        }

        public override bool Equals(object a)
        {
            return Equals(a as GroupMember);
        }

        public static bool operator ==(GroupMember a, GroupMember b)
        {
            return Utility.HashEquals(a, b);
        }
        public static bool operator !=(GroupMember a, GroupMember b)
        {
            return !(a == b);
        }

        /// <summary>
        /// After disposal, every member that reads _myObj throws.
        /// </summary>
        void IDisposable.Dispose()
        {
            if (this._myObj != null)
                this._myObj.Dispose();
            this._myObj = null;
        }

        #endregion

        /// <summary>
        /// If roletag = "admin" then the DN is the admin of this group
        /// </summary>
        public string RoleTag
        {
            get { return this._myObj.roletag; }
            set { this._myObj.roletag = value; }
        }
        /// <summary>
        /// The group that has the DN as a member
        /// </summary>
        public Group Group
        {
            // A new wrapper is built on every read.
            get { return new Group(this._myObj.fkidgrp); }
        }
        /// <summary>
        /// A Directory Number that is a member of the group given
        /// </summary>
        public DN DN
        {
            // BuildEntity returns the most specific DN subclass for the linked record.
            get { return DN.BuildEntity(this._myObj.fkiddn); }
        }

        public override string ToString()
        {
            return string.Format("Group {0} - member rights {1}", this.Group, this.RoleTag);
        }
    }
}
