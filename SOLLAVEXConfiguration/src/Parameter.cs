using System;
using SOLLAVEX.Configuration.Interop;

namespace SOLLAVEX.Configuration
{
    /// <summary>
    /// Represents a phone system parameter. There can be any number of parameters using any name
    /// (because they are just strings). Parameters could be of string or an integer type.
    ///
    /// Here are some parameter examples (settings you can change):
    ///
    /// - SMTPServer - string type parameter keeps address to SMTP server,
    /// - SMTPPassword - new SMTP server password,
    /// - PhoneBookNumberFormat - keeps the format of phonebook numbers (regv6)
    ///
    /// Some parameters are system parameters. They are read-only. So you can
    /// only read them but can not change:
    /// 
    /// - SystemDailyCalendar - keeps ID of calendar that the system uses to keep holydates information
    /// 
    /// The parameter object can not be created with new operator.
    /// Use methods of the PhoneSystem class to get it.
    /// </summary>
    public class Parameter : IDisposable
    {
        /// <summary>
        /// Wrapper owning the native parameter object; set to null by Dispose, after which every
        /// member will fault on it.
        /// </summary>
        Interop.Wparameter _myObj;

        internal Parameter(Interop.Wparameter obj)
        {
            _myObj = obj;
        }

        /// <summary>
        /// Builds a native parameter from a parameter list; a null list is what CreateNew passes to
        /// get an empty, unsaved parameter.
        /// </summary>
        internal Parameter(Interop.ParamListHolder obj) : this(new Interop.Wparameter(obj))
        {
        }

        internal static Parameter CreateNew()
        {
            // The cast picks the ParamListHolder overload; without it the null argument would be
            // ambiguous between the two constructors.
            return new Parameter((Interop.ParamListHolder)null);
        }

        /// <summary>
        /// Refresh the parameter from the database to retrieve the most actual information.
        /// </summary>
        /// <returns>True if the parameter was updated. It could be false if the parameter was deleted from the database.
        /// Read the parameter to find out if this value equals to false.</returns>
        public bool Refresh()
        {
            return _myObj.refresh();
        }

        /// <summary>
        /// Call this method to save the changes you made just now. After you call Save method you should
        /// Refresh the object to continue the work with it.
        /// </summary>
        /// <exception cref="Exceptions.PropertyReadOnlyException">One of the properties is Read-Only.
        /// For example, some system parameters could be read-only.</exception>
        /// <exception cref="Exceptions.PropertyFormatException">One of the input properties has bad format, or
        /// an object is being inserted and one of the not null properties has null value.</exception>
        public void Save()
        {
            // Saving runs as a single-item batch; the using block disposes the batch result once
            // it has been copied back.
            using (var result = PhoneSystem.WBatchUpdater.SaveBatch (this, _myObj))
            {
                // Copies the stored state from the batch result into this object so values set by
                // the database show up here.
                result.ReloadFromBatch(_myObj);
            }
        }

        /// <summary>
        /// Deletes a parameter from the database. Be sure you have a permission to delete the object.
        /// A system parameter cannot be deleted however.
        /// After you delete the object you can not work with it even if you have constant reference to a valid C# object.
        /// </summary>
        public void Delete()
        {
            // The empty using block exists only to dispose the result of the delete batch straight
            // away.
            using (PhoneSystem.WBatchUpdater.DeleteBatch(this, _myObj))
            {
            }
        }

        /// <summary>
        /// Converts the parameter to string format: name=value(type) description
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Example: name SMTPServer, value mail, type String and empty description give
            // "SMTPServer=mail(String) ".
            return string.Format("{0}={1}({2}) {3}", Name, Value, Type.ToString(), Description);
        }

        /// <summary>
        /// Explicit implementation, so Dispose is reachable only through an IDisposable reference
        /// or a using block. Calling it twice is harmless.
        /// </summary>
        void IDisposable.Dispose()
        {
            if (_myObj != null)
            {
                _myObj.Dispose();
            }
            _myObj = null;
        }

        /// <summary>
        /// Gets or Sets parameter value in string format. The string will be converted to number
        /// if the parameter value is Integer.
        /// </summary>
        public string Value
        {
            get
            {
                return _myObj.value;
            }

            set
            {
                _myObj.value = value;
            }
        }

        /// <summary>
        /// Sets or Gets the parameter type.
        /// </summary>
        public ParameterType Type
        {
            get
            {
                // Casts the native integer straight to the enum with no range check, so unknown
                // codes come through as unnamed enum values.
                return (ParameterType)_myObj.parametertype;
            }

            set
            {
                _myObj.parametertype = (int)value;
            }
        }

        /// <summary>
        /// Sets or Gets parameter description.
        /// </summary>
        public string Description
        {
            get
            {
                return _myObj.description;
            }

            set
            {
                _myObj.description = value;
            }
        }

        /// <summary>
        /// Sets or Gets parameter name.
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
    }
}
