/*
 * Exposes a DN's native Wdn record through typed members: ten free-string slots, voicemail counts,
 * registration state, group links and the number itself. It also holds a factory that picks the
 * concrete subclass for a native record, and helpers that build link records pointing at this DN.
 * Setters on the string slots, Number and GroupMembers write only to the wrapped native object.
 * The VoiceMailBox setter instead saves its own Wvmboxinfo record at once. BuildEntity tests the
 * record's linked tables in a fixed order and falls back to a plain DN when none of them has a
 * row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SOLLAVEX.Configuration.Interop;

namespace SOLLAVEX.Configuration
{
    public partial class DN
    {
        /// <summary>
        /// Each AddressNumberOrData slot reads and writes its own "pv_anN" free-string field on the
        /// native record, with N matching the property's digit.
        /// </summary>
        public string AddressNumberOrData9
        {
            get { return ParamListHolder.GetFreeString(NativeDN, "pv_an9"); }
            set { ParamListHolder.SetFreeString(NativeDN, "pv_an9", value); }
        }


        public string AddressNumberOrData8
        {
            get { return ParamListHolder.GetFreeString(NativeDN, "pv_an8"); }
            set { ParamListHolder.SetFreeString(NativeDN, "pv_an8", value); }
        }

        public string AddressNumberOrData7
        {
            get { return ParamListHolder.GetFreeString(NativeDN, "pv_an7"); }
            set { ParamListHolder.SetFreeString(NativeDN, "pv_an7", value); }
        }

        public string AddressNumberOrData6
        {
            get { return ParamListHolder.GetFreeString(NativeDN, "pv_an6"); }
            set { ParamListHolder.SetFreeString(NativeDN, "pv_an6", value); }
        }

        public string AddressNumberOrData5
        {
            get { return ParamListHolder.GetFreeString(NativeDN, "pv_an5"); }
            set { ParamListHolder.SetFreeString(NativeDN, "pv_an5", value); }
        }

        public string AddressNumberOrData4
        {
            get { return ParamListHolder.GetFreeString(NativeDN, "pv_an4"); }
            set { ParamListHolder.SetFreeString(NativeDN, "pv_an4", value); }
        }

        public string AddressNumberOrData3
        {
            get { return ParamListHolder.GetFreeString(NativeDN, "pv_an3"); }
            set { ParamListHolder.SetFreeString(NativeDN, "pv_an3", value); }
        }

        public string AddressNumberOrData2
        {
            get { return ParamListHolder.GetFreeString(NativeDN, "pv_an2"); }
            set { ParamListHolder.SetFreeString(NativeDN, "pv_an2", value); }
        }

        public string AddressNumberOrData1
        {
            get { return ParamListHolder.GetFreeString(NativeDN, "pv_an1"); }
            set { ParamListHolder.SetFreeString(NativeDN, "pv_an1", value); }
        }

        public string AddressNumberOrData0
        {
            get { return ParamListHolder.GetFreeString(NativeDN, "pv_an0"); }
            set { ParamListHolder.SetFreeString(NativeDN, "pv_an0", value); }
        }

        public VMBInformation VoiceMailBox
        {
            get
            {
                // GetHashCode returns the native ID, so this lookup uses the same key as the
                // setter's _myObj.ID. Only the first matching record is read, and a DN with no
                // record reports 0 total and 0 new.
                using (var vmbi = WParamListHolder<Wvmboxinfo>.SelectBy("dnid", this.GetHashCode()).getDisposer())
                {
                    if (vmbi.Value.Length > 0)
                        return new VMBInformation(vmbi.Value[0].totalmsgs, vmbi.Value[0].newmsgs);

                    return new VMBInformation(0, 0);
                }
            }
            set
            {
                // A DN whose ID is still 0 has no voicemail record to key on, so the assignment is
                // silently ignored.
                if (_myObj.ID != 0)
                {
                    // If no record exists, vmbi_id stays 0 and the ID field is left unset, so save
                    // adds a new record. If a record with ID 17 exists, the ID field is set to 17
                    // and save writes over that record instead of creating a second one.
                    int vmbi_id = 0;
                    using (var vmbi = WParamListHolder<Wvmboxinfo>.SelectBy("dnid", _myObj.ID).getDisposer())
                    {
                        if (vmbi.Value.Length > 0)
                            vmbi_id = vmbi.Value[0].ID;
                    }

                    using (var vmbi = new Wvmboxinfo())
                    {
                        if (vmbi_id != 0)
                            vmbi.SetInt32(WParamListHolder<Wvmboxinfo>.IdField, vmbi_id);

                        vmbi.SetInt32("dnid", _myObj.ID);
                        vmbi.SetInt32("total", value.Total);
                        vmbi.SetInt32("new", value.New);
                        vmbi.save();
                    }
                }
            }
        }

        public bool IsRegistered
        {
            get
            {
                using (var regs = WParamListHolder<Wregistration>.SelectBy("dnid", this._myObj.ID).getDisposer())
                {
                    // True as soon as at least one registration row carries this DN's ID.
                    return regs.Value.Any();
                }
            }
        }

        public GroupMember[] GroupMembers
        {
            get
            {
                return _myObj.list_dngrp_fkiddn.Select(x => new GroupMember(x))
                                              .ToArray();
            }
            set
            {
                // The assigned members replace the whole link list, and null clears it.
                if (value != null)
                    _myObj.list_dngrp_fkiddn = value.Select(x => x.NativeObject).ToArray();
                else
                    _myObj.list_dngrp_fkiddn = null;
            }
        }

        public Group[] Groups
        {
            get
            {
                return _myObj.list_dngrp_fkiddn.Select(x => new Group(x.fkidgrp))
                                               .ToArray();
            }
            // Assignments here are discarded; group membership is changed through GroupMembers.
            set { /* do nothing */}
        }

        /// <summary>
        /// Number maps to the native value field, and ToString returns it.
        /// </summary>
        public string Number
        {
            get { return _myObj.value; }
            set { _myObj.value = value; }
        }
    }

    partial class DN
    {
        internal static DN BuildEntity(Wdn dn)
        {
            if (dn == null)
                return null;

            // The order of these tests decides the type. A record that has both a conference-place
            // row and an extension row becomes a ConferencePlaceExtension. Only the first row of
            // the matching list is wrapped.
            if (dn.list_conferenceplaceextension_fkiddn.Length > 0)
                return new ConferencePlaceExtension(dn.list_conferenceplaceextension_fkiddn[0]);

            if (dn.list_extension_fkiddn.Length > 0)
                return new Extension(dn.list_extension_fkiddn[0]);

            if (dn.list_externalline_fkiddn.Length > 0)
                return new ExternalLine(dn.list_externalline_fkiddn[0]);
            if (dn.list_faxextension_fkiddn.Length > 0)
                return new FaxExtension(dn.list_faxextension_fkiddn[0]);
            if (dn.list_ivr_fkiddn.Length > 0)
                return new IVR(dn.list_ivr_fkiddn[0]);
            if (dn.list_parkextension_fkiddn.Length > 0)
                return new ParkExtension(dn.list_parkextension_fkiddn[0]);
            if (dn.list_queue_fkiddn.Length > 0)
                return new Queue(dn.list_queue_fkiddn[0]);
            if (dn.list_ringgroup_fkiddn.Length > 0)
                return new RingGroup(dn.list_ringgroup_fkiddn[0]);
            if (dn.list_specialmenu_fkiddn.Length > 0)
                return new SpecialMenu(dn.list_specialmenu_fkiddn[0]);
            // if there are some more DN tables, make some specialized classes and modify this function
            return new DN(dn);
        }

        internal Wdngrp BuildWdngrp(Wgrp grp)
        {
            return new Wdngrp { fkiddn = this._myObj, fkidgrp = grp };
        }

        /// <summary>
        /// The counter is post-incremented, so calling this for three queues with i starting at 0
        /// gives priorities 0, 1 and 2 and leaves the caller's i at 3.
        /// </summary>
        internal Wqueue2dn BuildWqueue2dn(Wqueue q, ref int i)
        {
            return new Wqueue2dn { fkiddn = this._myObj, fkidqueue = q, priority = i++ };
        }
        /// <summary>
        /// Ring-group links take their priority from the same kind of shared counter, for the same
        /// reason.
        /// </summary>
        internal Wringgroup2dn BuildWringgroup2dn(Wringgroup rg, ref int i)
        {
            return new Wringgroup2dn { fkiddn = this._myObj, fkidringgroup = rg, priority = i++ };
        }

        [Obsolete("Use DN.SetProperty()")]
        public DNProperty CreateProperty()
        {
            // The new property starts with the placeholder name "NEW_PROPERTY" and is tied to this
            // DN's native record.
            return DNProperty.CreateNew(this._myObj, "NEW_PROPERTY");
        }
    }
}
