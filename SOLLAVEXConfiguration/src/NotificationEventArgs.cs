using System;

namespace SOLLAVEX.Configuration
{
    /// <summary>
    /// Event arguments for the notification on an object change event. See <see cref="PhoneSystem.ObjectChanged"/> event for details.
    /// </summary>
    public class NotificationEventArgs : EventArgs
    {
        private string dataclass;
        private int objID;
        private object data;

        /// <summary>
        /// Initializes new instance of an event argument.
        /// </summary>
        /// <param name="dataclass">Name of the entity that was changed</param>
        /// <param name="objID">The internal ID of the object that changed.</param>
        /// <param name="data">Value of the parameter that notification was generated on.</param>
        public NotificationEventArgs(string dataclass, int objID, object data)
        {
            // The values are stored as given; null is not rejected, so EntityName and ConfObject
            // may return null.
            this.dataclass = dataclass;
            this.objID = objID;
            this.data = data;
        }

        /// <summary>
        /// Returns the value of the changed parameter. The type depends on the changed parameter.
        /// </summary>
        public object ConfObject
        {
            get
            {
                // Callers must cast by the entity and parameter that changed, since the runtime
                // type varies per notification.
                return data;
            }
        }

        /// <summary>
        /// Returns the native object ID of the changed object.
        /// </summary>
        public int RecID
        {
            get
            {
                return objID;
            }
        }

        /// <summary>
        /// Returns the name of the entity that was changed.
        /// </summary>
        public string EntityName
        {
            get
            {
                return dataclass;
            }
        }
    }
}
