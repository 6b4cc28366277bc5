/*
 * Presents one extension as a DN together with its user and voicemail records, so one object edits
 * fields spread across three linked records. The constructor links the extension to the DN and
 * makes sure one user and one voicemail record hang below it, reusing the first existing one or
 * creating a new one. Setters write straight into those records. DoSave applies all three to the
 * batch, commits, and reloads them along with related profile, device and calendar records.
 * Profile-valued properties accept only profiles already in the extension's own profile list.
 */
using System;
using System.Linq;
using SOLLAVEX.Configuration.Interop;
using WBatchUpdater = SOLLAVEX.Configuration.PhoneSystem.WBatchUpdater;

namespace SOLLAVEX.Configuration
{
    public class Extension : DN
    {
        /// <summary>
        /// Lower and upper bounds for NoAnswerTimeout; that property's setter stores any int
        /// without checking them.
        /// </summary>
        public static readonly UInt16 MinNoAnswerTimeout = 1;

        public static readonly UInt16 MaxNoAnswerTimeout = 600;

        /// <summary>
        /// Length limits for text fields; only OutboundCallerID and VMPIN cut their values to these
        /// lengths, and the other setters store strings of any length.
        /// </summary>
        public static readonly UInt16 MaxFieldLengthOutboundCallerID = 255;

        public static readonly UInt16 MaxFieldLengthVMPIN = 255;

        public static readonly UInt16 MaxFieldLengthEmailAddress = 255;

        public static readonly UInt16 MaxFieldLengthAuthID = 255;

        public static readonly UInt16 MaxFieldLengthAuthPassword = 255;

        public static readonly UInt16 MaxFieldLengthFirstName = 255;

        public static readonly UInt16 MaxFieldLengthLastName = 255;

        /// <summary>
        /// The extension record and, below it, the single user and voicemail records this object
        /// edits; DoDispose disposes all three together.
        /// </summary>
        private Wextension _myObj;

        private Wusers _user;

        private Wvoicemail _vm;

        internal Extension(Wextension nativeExt)
            : base(nativeExt.fkiddn)
        {
            _myObj = nativeExt ?? new Wextension() { };
            // A record with no DN yet is tied to the base DN record, and the DN's extension list
            // is reset to hold only this record.
            _myObj.fkiddn = _myObj.fkiddn ?? NativeDN;
            NativeDN.list_extension_fkiddn = new Wextension[] { _myObj };
            // A missing or empty user list gets one new user, linked both ways (user to extension
            // and extension list to user); otherwise only the first user is used and any further
            // ones are left untouched.
            if (_myObj.list_users_fkidextension == null || _myObj.list_users_fkidextension.Length == 0)
            {
                _user = new Wusers() { };
                _user.fkidextension = _myObj;
                _myObj.list_users_fkidextension = new Wusers[] { _user };
            }
            else
            {
                _user = _myObj.list_users_fkidextension[0];
            }
            // Same rule one level down: the user gets one new voicemail record, or the first
            // existing one is taken.
            if (_user.list_voicemail_fkiduser == null || _user.list_voicemail_fkiduser.Length == 0)
            {
                _vm = new Wvoicemail() { };
                _vm.fkiduser = _user;
                _user.list_voicemail_fkiduser = new Wvoicemail[] { _vm };
            }
            else
            {
                _vm = _user.list_voicemail_fkiduser[0];
            }
        }

        internal static Extension CreateNew()
        {
            return new Extension(new Wextension() { });
        }

        protected override void DoDispose()
        {
            if (_myObj != null) _myObj.Dispose();
            _myObj = null;
            if (_user != null) _user.Dispose();
            _user = null;
            if (_vm != null) _vm.Dispose();
            _vm = null;
            base.DoDispose();
        }

        public void ResetCurrentProfileOverride()
        {
            CurrentProfileOverride = null;
            // Clears both the override profile link (null skips the lookup in VerifyProfile) and
            // the stored expiry string, so IsOverrideActiveNow reads false afterwards.
            _myObj.overrideexpiresat = String.Empty;
        }

        public FwdProfile CreateFwdProfile(string name)
        {
            return FwdProfile.CreateNew(_myObj, name);
        }

        public ExtensionRule CreateForwardingRule()
        {
            return ExtensionRule.CreateNew(_myObj);
        }

        public PhoneDevice CreatePhoneDevice()
        {
            return PhoneDevice.CreateNew(_myObj);
        }

        public override string ToString()
        {
            // Example: number 101 with first name Front and last name Desk gives "Ext.101 Front
            // Desk"; an empty name adds nothing.
            String str = "Ext." + Number;
            if (!String.IsNullOrEmpty(FirstName)) str += " " + FirstName;
            if (!String.IsNullOrEmpty(LastName)) str += " " + LastName;
            return str;
        }

        public override bool Refresh()
        {
            // Short-circuit order: if one refresh returns false, the records after it in the chain
            // are not refreshed; the result is true only when all four succeed.
            return base.Refresh() && _myObj.refresh() && _user.refresh() && _vm.refresh();
        }

        internal override WBatchUpdater.WBatchResult DoSave(WBatchUpdater updater)
        {
            // All three records go into the same batch before a single commit.
            updater.apply_changes(_myObj, _user, _vm);
            var res = updater.Commit();
            res.ReloadFromBatch(_myObj); res.ReloadFromBatch(_user); res.ReloadFromBatch(_vm);
            // Beyond the three records, every calendar, calendar hours, extension device, forward,
            // forwarding profile and rule-to-profile record in the batch result is reloaded as
            // well.
            res.ReloadAllInBatch<Wcalendar>(); res.ReloadAllInBatch<Wcalendarhours>(); res.ReloadAllInBatch<Wextdevice>();
            res.ReloadAllInBatch<Wextensionforward>(); res.ReloadAllInBatch<Wfwdprofile>(); res.ReloadAllInBatch<Wextensionrule2profile>();
            return res;
        }

        public override void Delete()
        {
            // Records are listed voicemail, user, extension, DN, each before the record its
            // foreign-key field points to.
            using (WBatchUpdater.DeleteBatch(this, _vm, _user, _myObj, NativeDN)) { }
        }

        /// <summary>
        /// Each read wraps the native device records in new PhoneDevice objects, so two reads give
        /// distinct wrappers over the same records; a null list reads as empty. Setting null stores
        /// a null list, not an empty one.
        /// </summary>
        public PhoneDevice[] PhoneDevices { get { return (_myObj.list_extdevice_fkidextension ?? new Wextdevice[0]).Select(x => new PhoneDevice(x)).ToArray(); } set { _myObj.list_extdevice_fkidextension = value != null ? value.Select(x => x.NativeObject).ToArray() : null; } }
        public bool HidePresence { get { return _myObj.hidepresence != 0; } set { _myObj.hidepresence = value ? 1 : 0; } }
        public BusyDetectionType BusyDetection { get { return (BusyDetectionType)_myObj.busydetection; } set { _myObj.busydetection = (Int32)value; } }
        public int NoAnswerTimeout { get { return _myObj.noanswtimeout; } set { _myObj.noanswtimeout = value; } }
        public FwdProfile[] FwdProfiles { get { return (_myObj.list_fwdprofile_fkidextension ?? new Wfwdprofile[0]).Select(x => new FwdProfile(x)).ToArray(); } set { _myObj.list_fwdprofile_fkidextension = value != null ? value.Select(x => x.NativeObject).ToArray() : null; } }

        /// <summary>
        /// Kept as a string in the extension record, with Utility converting both ways;
        /// ResetCurrentProfileOverride sets it to an empty string.
        /// </summary>
        public DateTime OverrideExpiresAt
        {
            get { return Utility.StringToDateTime(_myObj.overrideexpiresat); }
            set { _myObj.overrideexpiresat = Utility.DateTimeToString(value); }
        }

        public bool IsOverrideActiveNow
        {
            // True only when an override profile is set and its expiry lies after the current UTC
            // time; an expiry equal to now counts as expired.
            get { return _myObj.currentprofileoverride != null && OverrideExpiresAt > DateTime.UtcNow; }
        }

        public FwdProfile CurrentProfileOverride
        {
            get { return _myObj.currentprofileoverride != null ? new FwdProfile(_myObj.currentprofileoverride) : null; }
            set { _myObj.currentprofileoverride = VerifyProfile(value); }
        }

        public FwdProfile FallbackProfile
        {
            get { return _myObj.fallbackprofile != null ? new FwdProfile(_myObj.fallbackprofile) : null; }
            set { _myObj.fallbackprofile = VerifyProfile(value); }
        }

        /// <summary>
        /// Maps a wrapper to the matching record in this extension's own profile list. A profile
        /// with ID 0 is matched by Equals on its native record, so it must already sit in the list.
        /// One with ID 7 is matched by ID through any wrapper whose record carries 7. Null returns
        /// null and clears the link; a profile not found throws ArgumentException.
        /// </summary>
        private Wfwdprofile VerifyProfile(FwdProfile profileToSet)
        {
            Wfwdprofile nativeObj = null;
            if (profileToSet != null)
            {
                if (profileToSet.NativeObject.ID == 0)
                    nativeObj = _myObj.list_fwdprofile_fkidextension.FirstOrDefault(x => x.Equals(profileToSet.NativeObject));
                else
                    nativeObj = _myObj.list_fwdprofile_fkidextension.FirstOrDefault(x => x.ID == profileToSet.NativeObject.ID);
                
                if (nativeObj == null) throw new ArgumentException("Invalid profile");
            }
            return nativeObj;
        }

        public FwdProfile CurrentProfile
        {
            get { return _myObj.currentprofile != null ? new FwdProfile(_myObj.currentprofile) : null; }
            set { _myObj.currentprofile = VerifyProfile(value); }
        }

        public FwdProfile OverrideProfile
        {
            get { return _myObj.overrideprofile != null ? new FwdProfile(_myObj.overrideprofile) : null; }
            set { _myObj.overrideprofile = VerifyProfile(value); }
        }

        public ExtensionRule[] ForwardingRules { get { return new ExtensionRule[] { }; } set { } }

        public bool SupportReplaces { get { return _myObj.issupportreplaces != 0; } set { _myObj.issupportreplaces = value ? 1 : 0; } }

        public bool SupportReinvite { get { return _myObj.issupportreinvite != 0; } set { _myObj.issupportreinvite = value ? 1 : 0; } }

        public bool EnableSRTP { get { return _myObj.use_srtp != 0; } set { _myObj.use_srtp = value ? 1 : 0; } }

        public bool DeliverAudio { get { return _myObj.isbindtoms != 0; } set { _myObj.isbindtoms = value ? 1 : 0; } }

        public bool Internal { get { return _myObj.isinternal != 0; } set { _myObj.isinternal = value ? 1 : 0; } }

        public bool RecordCalls { get { return _myObj.recrdin != 0; } set { _myObj.recrdin = value ? 1 : 0; } }

        public string OutboundCallerID
        {
            get { return _myObj.outcid; }
            set
            {
                // Null becomes empty, and the text is trimmed before the length cut; example: a
                // 300-character value keeps its first 255 characters.
                if (value == null) value = String.Empty;
                value = value.Trim();
                if (value.Length > MaxFieldLengthOutboundCallerID)
                    value = value.Substring(0, Extension.MaxFieldLengthOutboundCallerID);

                _myObj.outcid = value;
            }
        }

        public string SIPID
        {
            get { return _user.sipid; }
            set { _user.sipid = value; }
        }

        public QueueStatusType QueueStatus { get { return (QueueStatusType)_myObj.qstatus; } set { _myObj.qstatus = (Int32)value; } }
        public UserStatusType UserStatus { get { return (UserStatusType)_myObj.castatus; } set { _myObj.castatus = (Int32)value; } }
        public VMEmailOptionsType VMEmailOptions { get { return (VMEmailOptionsType)_vm.emailopts; } set { _vm.emailopts = (Int32)value; } }
        public string VMPIN
        {
            get { return _vm.pinnumber; }
            set
            {
                // Same normalising as OutboundCallerID: null to empty, trim, then cut to
                // MaxFieldLengthVMPIN characters.
                if (value == null) value = String.Empty;
                value = value.Trim();
                if (value.Length > MaxFieldLengthVMPIN)
                    value = value.Substring(0, Extension.MaxFieldLengthVMPIN);

                _vm.pinnumber = value;
            }
        }

        public VMPlayMsgDateTimeType VMPlayMsgDateTime
        {
            // Two voicemail flags encode three states: readmsgdt 0 means None whatever use24hours
            // holds; otherwise use24hours 0 or nonzero picks 12 or 24 hour.
            get
            {
                if (_vm.readmsgdt == 0)
                    return VMPlayMsgDateTimeType.None;

                if (_vm.use24hours == 0)
                    return VMPlayMsgDateTimeType.Play12Hr;

                return VMPlayMsgDateTimeType.Play24Hr;
            }
            set
            {
                switch (value)
                {
                    // Setting None leaves use24hours as it was; an enum value outside the three
                    // cases changes neither flag.
                    case VMPlayMsgDateTimeType.None:
                        _vm.readmsgdt = 0;
                        break;
                    case VMPlayMsgDateTimeType.Play12Hr:
                        _vm.readmsgdt = 1;
                        _vm.use24hours = 0;
                        break;
                    case VMPlayMsgDateTimeType.Play24Hr:
                        _vm.readmsgdt = 1;
                        _vm.use24hours = 1;
                        break;
                }

            }

        }

        public bool VMPlayCallerID { get { return _vm.playcid != 0; } set { _vm.playcid = value ? 1 : 0; } }
        public bool VMEnabled { get { return _vm.enablevm != 0; } set { _vm.enablevm = value ? 1 : 0; } }
       
        public string AuthPassword
        {
            get { return _myObj.authpswd; }
            set
            {
                // Null is stored as an empty string, and the field is written only when the value
                // differs; no trim or length cut is applied here. The AuthID, EmailAddress,
                // LastName and FirstName setters follow the same pattern.
                if (value == null) value = "";
                if (value != _myObj.authpswd)
                    _myObj.authpswd = value;
            }
        }


        public string AuthID
        {
            get { return _myObj.authid; }
            set
            {
                if (value == null) value = "";
                if (value != _myObj.authid)
                    _myObj.authid = value;
            }
        }
        
        public string EmailAddress
        {
            get { return _vm.email; }
            set
            {
                if (value == null) value = String.Empty;
                if (value != _vm.email)
                    _vm.email = value;
            }
        }

        public string LastName
        {
            get { return _user.lastname; }
            set
            {
                if (value == null) value = String.Empty;
                if (value != _user.lastname)
                    _user.lastname = value;
            }
        }

        public string FirstName
        {
            get { return _user.firstname; }
            set
            {
                if (value == null) value = "";
                if (value != _user.firstname)
                    _user.firstname = value;
            }
        }

        /// <summary>
        /// Reads true only for a stored 1, while the other flags here treat any nonzero value as
        /// true; writes store 1 or 0.
        /// </summary>
        public bool Enabled { get { return _myObj.enabled == 1; } set { _myObj.enabled = value ? 1 : 0; } }
    }
}
