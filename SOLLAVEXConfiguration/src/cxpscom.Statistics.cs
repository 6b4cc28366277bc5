/*
 * Wraps a native Wstatistics row whose table name is the lowercased class name, and passes name
 * lookup, string arrays, content, indexing, update, clear and delete straight to it. The two
 * shorter constructors build the native object and chain into the first.
 */
using System;
using System.Collections.Generic;
namespace SOLLAVEX.Configuration
{
    using SOLLAVEX.Configuration.Interop;
    public class Statistics : IDisposable
    {
        string className_;
		Wstatistics _myObj;
        internal Statistics(string className, Wstatistics data)
        {
            className_ = className;
            _myObj = data;
        }
        /// <summary>
        /// For example, a class name of "QueueStats" selects the table "queuestats".
        /// </summary>
        internal Statistics(string className, ParamListHolder data): this(className, new Wstatistics(data) { statistics_table = className.ToLowerInvariant() })
        {
        }
        internal Statistics(string objTypeName) : this(objTypeName, new Wstatistics(null) { statistics_table = objTypeName.ToLowerInvariant() })
        {
		}

		public string GetName()
		{
            return _myObj.__name;
		}

		/// <summary>
		/// Returns the class name given at construction; this method hides object.GetType for
		/// callers holding a Statistics reference.
		/// </summary>
		public string GetType()
		{
			return className_;
		}

		public string[] GetArray(string a)
		{
			return _myObj.GetStringArray(a);
		}

		public bool update()
		{
			return _myObj.update();
		}

		public void clearall()
		{
			_myObj.clearall();
		}

        public void Delete()
		{
            _myObj.delete();
		}

		public override String ToString()
		{
			return String.Format("Statistics: {0}.{1}:{2}", className_, _myObj.ID, _myObj.__name);
		}
		
		/// <summary>
		/// Hash is the native row's ID, and equality routes through operator == and
		/// Utility.HashEquals.
		/// </summary>
		public override int GetHashCode()
		{
			return _myObj.ID;
		}

		public bool Equals(Statistics a)
		{
			return this == a;
		}
		
		public override bool Equals(object a)
		{
			return Equals(a as Statistics);
		}

		public static bool operator==(Statistics a, Statistics b)
		{
            return Utility.HashEquals(a, b);
		}

		public static bool operator!=(Statistics a, Statistics b)
		{
			return !(a == b);
		}

		/// <summary>
		/// After the first call _myObj is null, so a second Dispose throws ObjectDisposedException.
		/// </summary>
		void IDisposable.Dispose()
		{
			if (_myObj != null) { 
				_myObj.Dispose();
                _myObj = null;
			} else
				throw new System.ObjectDisposedException("Statistics");
		}

		public Dictionary<string, string> Content {get {return _myObj.content;} set {_myObj.content = value;}}

		public string this [string idx]  {get {return _myObj[idx];} set { _myObj[idx] = value;}}
	}
}
