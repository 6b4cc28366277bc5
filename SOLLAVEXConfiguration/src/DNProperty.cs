using System;
using SOLLAVEX.Configuration.Interop;

namespace SOLLAVEX.Configuration
{
    /// <summary>
    /// Describes an arbitary property for a DN
    /// </summary>
    public class DNProperty : IInternalProperty, IDisposable
    {
        private Wdnprop _myObj;

        internal DNProperty(Wdnprop myObj)
        {
            _myObj = myObj;
        }

        Wbase IInternalProperty.NativeObject { get { return _myObj; } }
        /// <summary>
        /// The property is created unsaved and attached to its DN under the given name.
        /// </summary>
        internal static DNProperty CreateNew(Wdn owner, string name)
        {
            return new DNProperty(new Wdnprop(null) { fkiddn = owner, name = name });
        }

        /// <summary>
        /// Returns a string representation of the object. Should not be used to generate an UI.
        /// </summary>
        /// <returns>Debug string.</returns>
        public override string ToString()
        {
            // Reading this after Dispose fails, because _myObj is then null.
            return string.Format("{0}={1}({2}) [{3}]", this.Name, this.Value, this.Type, this.Description);
        }

        void IDisposable.Dispose()
        {
            // Dispose is repeat-safe: the second call finds null and does nothing.
            if (_myObj != null) _myObj.Dispose();
            _myObj = null;
        }
        
        /// <summary>
        /// Gets or sets the value type for the property (PropertyType.STRING, PropertyType.INTEGER, PropertyType.BOOLEAN). Values differ in meaning of <see cref="Value"/> field.
        /// Whenever a change to this property type is applied, the field <see cref="Value"/> should be explicitly set to the correct representation. It is recommended to never change
        /// this setting and always define a new property object instead.
        /// </summary>
        public PropertyType Type
        {
            get { return (PropertyType)_myObj.propertytype; }
            // Changing the type leaves Value untouched, so the stored text may no longer match the
            // new type.
            set { _myObj.propertytype = (int)value; }
        }

        /// <summary>
        /// Gets or sets some description to remind what this property is for.
        /// </summary>
        public string Description
        {
            get { return _myObj.description; }
            set { _myObj.description = value; }
        }

        /// <summary>
        /// Gets or sets the value of the property. Depending on the value type, represents an integer, a string or a boolean. For the boolean type, Value=="1" means 'true'.
        /// </summary>
        public string Value
        {
            get { return _myObj.value; }
            set { _myObj.value = value; }
        }

        /// <summary>
        /// These write-only members let shared code set fields without going through the public
        /// properties.
        /// </summary>
        PropertyType IInternalProperty.InternalType { set { _myObj.propertytype = (int)value; } }
        string IInternalProperty.InternalDescription { set { _myObj.description = value; } }
        string IInternalProperty.InternalValue { set { _myObj.value = value; } }

        /// <summary>
        /// Gets or sets the name of the predefined or user specified property.
        /// </summary>
        public string Name
        {
            get { return _myObj.name; }
            set { _myObj.name = value; }
        }
        #region Obsolete
        /// <summary>
        /// Obsolete. Do not use.
        /// </summary>
        [Obsolete("Use DN.SetProperty()/DN.Save()")]
        public void Save()
        {
            // Saves only this property record; reload brings back server-assigned values such as
            // the ID.
            using (var res = PhoneSystem.WBatchUpdater.SaveBatch(this, _myObj))
            { res.ReloadFromBatch(_myObj); }
        }

        /// <summary>
        /// Obsolete. Do not use.
        /// </summary>
        [Obsolete("Use DN.DeleteProperty()/DN.Save()")]
        public void Delete()
        {
            // Deletes only this property record; the result only needs disposing.
            using (var callRes = PhoneSystem.WBatchUpdater.DeleteBatch(this, _myObj))
            { }
        }
        #endregion
    }
}
