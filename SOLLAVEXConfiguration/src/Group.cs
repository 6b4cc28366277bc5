/// <summary>
/// This class represents Group configuration
/// </summary>
namespace SOLLAVEX.Configuration
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Wrapper around one native group record. It owns the native object and releases it on
    /// Dispose.
    /// </summary>
    public class Group : IDisposable
    {
        private Interop.Wgrp _myObj;

        internal Group(Interop.Wgrp myObj)
        {
            _myObj = myObj;
        }

        internal static Group CreateNew(Interop.Wtenant owner, string name)
        {
            return new Group(new Interop.Wgrp(null) { fkidtenant = owner, name = name });
        }

        public string[] RoleTags()
        {
            // Role tags are stored under keys "pv_<tag>_role". Substring strips the 3-character
            // prefix and the 5-character suffix: "pv_agent_role" (13 chars) gives Substring(3, 5)
            // = "agent".
            return _myObj.GetAllStringValues().Where(x => x.Key.StartsWith("pv_") && x.Key.EndsWith("_role")).Select(x => x.Key.Substring(3, x.Key.Length - 8)).ToArray();
        }

        public string get_RoleTagDescription(string idx)
        {
            // Uses the same key format as RoleTags, so a tag set here shows up there.
            return Interop.ParamListHolder.GetFreeString(_myObj, "pv_" + idx + "_role");
        }

        public void set_RoleTagDescription(string idx, string value)
        {
            Interop.ParamListHolder.SetFreeString(_myObj, "pv_" + idx + "_role", value);
        }

        public GroupProperty GetPropertyByName(string name)
        {
            // Exact, case-sensitive name match. If names repeat, the first property wins; if none
            // match, returns null.
            Interop.Wgrpprop t = _myObj.list_grpprop_fkidgrp.FirstOrDefault(x => x.grppropname == name);

            if (t != null)
            {
                return new GroupProperty(t);
            }

            return null;
        }

        public string GetPropertyValue(string name)
        {
            // Returns the raw value of the first property with this exact name, or null when there
            // is none.
            var t = _myObj.list_grpprop_fkidgrp.FirstOrDefault(x => x.grppropname == name);

            if (t != null)
            {
                return t.grppropvalue;
            }

            return null;
        }

        public GroupProperty[] GetProperties()
        {
            // Builds new wrappers on every call.
            return _myObj.list_grpprop_fkidgrp.Select(x => new GroupProperty(x)).ToArray();
        }

        public GroupProperty CreateProperty()
        {
            return GroupProperty.CreateNew(_myObj);
        }

        /// <summary>
        /// List of members including assigned role.
        /// Supports assignment as well
        /// </summary>
        public GroupMember[] GroupMembers
        {
            get
            {
                // Returns a new array on each read. Changing its contents does not change the
                // group; assign the property to replace the members.
                return (_myObj.list_dngrp_fkidgrp ?? new Interop.Wdngrp[0]).Select(x => new GroupMember(x)).ToArray();
            }

            set
            {
                // Replaces the whole membership list. Assigning null stores null rather than an
                // empty list.
                _myObj.list_dngrp_fkidgrp = value != null ? value.Select(x => x.NativeObject).ToArray() : null;
            }
        }

        public GroupMember CreateGroupMember(DN dn, string role)
        {
            var ret = GroupMember.CreateNew(dn.NativeDN, _myObj);
            // The role is applied after the member is created, so the two overloads differ only in
            // this tag.
            ret.RoleTag = role;

            return ret;
        }

        public GroupMember CreateGroupMember(DN dn)
        {
            return GroupMember.CreateNew(dn.NativeDN, _myObj);
        }
        
        /// <summary>
        /// List of members
        /// </summary>
        [System.Obsolete("Use GroupMembers property")]
        public DN[] Members
        {
            get
            {
                // Exposes only the DNs; role tags are not visible through this property.
                return (_myObj.list_dngrp_fkidgrp ?? new Interop.Wdngrp[0]).Select(x => DN.BuildEntity(x.fkiddn)).ToArray();
            }

            set
            {
                _myObj.list_dngrp_fkidgrp = value != null ? value.Select(x => x.BuildWdngrp(this._myObj)).ToArray() : null;
            }
        }

        /// <summary>
        /// Common Group name
        /// </summary>
        public string Name
        {
            get
            {
                return _myObj.name;
            }

            set
            {
                _myObj.name = value;
            }
        }

        public Tenant GetTenant()
        {
            // A group without a tenant returns null instead of a wrapper around null.
            if(_myObj.fkidtenant == null)
            {
                return null;
            }

            return new Tenant(_myObj.fkidtenant);
        }

        public override string ToString()
        {
            return string.Format("Group - {0}", this.Name);
        }


        /// <summary>
        /// Reads all properties from source
        /// </summary>
        /// <returns></returns>
        public bool Refresh()
        {
            return _myObj.refresh();
        }

        /// <summary>
        /// Writes new or modified record into the database or
        /// deletes it if object is marked as deleted
        /// (tries to merge with database in case local object is newer)
        /// Changes are not applied to live system until you call <b>ActivateChanges</b> method
        /// </summary>
        public void Save()
        {
            using (var updater = PhoneSystem.WBatchUpdater.SaveBatch(this as Group, _myObj))
            {
                updater.ReloadFromBatch(_myObj);
                // Property and membership records are reloaded too, so they reflect the stored
                // state after saving, not just the group row.
                updater.ReloadAllInBatch<Interop.Wgrpprop>();
                updater.ReloadAllInBatch<Interop.Wdngrp>();
            }
        }

        /// <summary>
        /// Marks object for deletion, need to call <see cref="Save"/> and
        /// dispose object to actually delete it
        /// </summary>
        public void Delete()
        {
           // The body is empty on purpose: creating and disposing the updater does the marking.
           using (var updater = PhoneSystem.WBatchUpdater.DeleteBatch(this as Group, _myObj))
           {
           }
        }

        /// <summary>
        /// whether both objects point to the same object or have the same ID
        /// </summary>
        public override int GetHashCode()
        {
            return _myObj.ID;
        }

        /// <summary>
        /// whether both objects point to the same object or have the same ID
        /// </summary>
        public bool Equals(Group a)
        {
            return (this == a);
        }

        /// <summary>
        /// whether both objects point to the same object or have the same ID
        /// </summary>
        public override bool Equals(object a)
        {
            return Equals(a as Group);
        }

        /// <summary>
        /// whether both objects point to the same object or have the same ID
        /// </summary>
        public static bool operator ==(Group a, Group b)
        {
            return Utility.HashEquals(a, b);
        }

        /// <summary>
        /// whether both objects point to the same object or have the same ID
        /// </summary>
        public static bool operator !=(Group a, Group b)
        {
            return (!(a == b));
        }

        /// <summary>
        /// This function releases underlying memory
        /// </summary>
        void IDisposable.Dispose()
        {
            if(_myObj != null)
            {
                _myObj.Dispose();
            }

            _myObj = null;
        }

        /// <summary>
        /// Builds a new link record between this group and an outbound rule, in the same way
        /// CreateNew builds a new group.
        /// </summary>
        internal Interop.Wrule2grp BuildWrule2grp(Interop.Woutboundrule rule)
        {
            return new Interop.Wrule2grp(null) { fkidgrp = this._myObj, fkidoutboundrule = rule };
        }
    }
}
