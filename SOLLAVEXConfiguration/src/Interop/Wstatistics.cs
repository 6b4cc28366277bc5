/*
 * Wraps a native parameter-list record that holds one row of a named statistics table as string
 * values keyed by field name. The static finders load rows and stamp each with the lower-cased
 * class name, which update and delete later use as the table. The keys "id" and "__name" are
 * reserved. The detached flag controls edits: while it is false, the first write rebuilds the
 * record through clearall, keeping only id and __name, and then re-adds the current values. Once
 * that is done, writes go in directly until the next update, which saves and leaves the flag set.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SOLLAVEX.Configuration.Exceptions;

namespace SOLLAVEX.Configuration.Interop
{
	internal class Wstatistics : WParamListHolder<Wstatistics>
	{
		static Wstatistics()
		{
			// Base-class settings: the native class name and the field that holds the row id.
			ClassName = "STATISTICS";
			IdField = "id";
		}
		private string _statistics_table;
		private LazyEx<string> ___name;
		/// <summary>
		/// True once the record has been rebuilt or saved, or when it was built from null data. It
		/// makes later writes skip the rebuild.
		/// </summary>
		private bool detached;

		internal string statistics_table { set { _statistics_table = value; } }

		public static Wstatistics[] GetAllStatistics(string statClassName)
		{
			// The class name goes to the native call unchanged, while the stored table name is
			// lower-cased. A null name throws.
			string statTable = statClassName.ToLowerInvariant();
			return WbaseT<Wstatistics>.CreateFromIntPtrArray((out int sz) => ParamListHolder.get_WParamListHolder_all(statClassName, out sz))
				.Select(x => { x.statistics_table = statTable; return x; }).ToArray();
		}

		public static Wstatistics[] GetStatisticsByName(string statClassName, string name)
		{
			var tablename = statClassName.ToLowerInvariant();
			// The UTF-8 copy of name lives until this using block ends, which encloses the whole
			// search.
			using (var ns = new ParamListHolder.NativeUTF8String(name))
				return WbaseT<Wstatistics>.CreateFromIntPtrArray((out int sz) => ParamListHolder.direct_search_object(statClassName, statClassName.ToLowerInvariant(), "__name", ns.UTF8Value, out sz))
					.Select(x=> { x.statistics_table = tablename; return x; }).ToArray();
		}

		public Wstatistics()
		{
			InitLazyReaders();
		}

		internal Wstatistics(IntPtr nativeObj) : base(nativeObj)
		{
			InitLazyReaders();
		}

		public Wstatistics(ParamListHolder original_data) : this(ParamListHolder.construct_WParamListHolder(original_data))
		{
			if (original_data == null)
				detached = true;
		}

		public string this[string idx]
		{
			get { return GetString(idx); }
			set 
			{
				if (idx == "id" || idx == "__name")
					throw new ObjectSavingException("'id' and '__name' are reserved values");
				// Assigning content to itself calls clearall, which sets detached, then writes
				// each value back, so the loop does not repeat.
				if (!detached)
					content = content;
				SetString(idx, value);
			}
		}

		/// <summary>
		/// Update statistic value
		/// </summary>
		/// <returns>return true if update completed</returns>
		public bool update()
		{
			// Writes any pending __name first. A failed update throws instead of returning false.
			___name.Save();
			if (!ParamListHolder.update_object(Ptr, _statistics_table, IdField))
				throw new ObjectSavingException("Statistic update failed");
			___name.Reset();
			detached = true;
			return true;
		}

		/// <summary>
		/// Clear all statistic value
		/// </summary>
		/// <returns>return always true from now</returns>
		public bool clearall()
		{
			// The id and name are read before discard_all_data replaces Ptr. For example, id 7 and
			// name "cpu" leave only those two fields. An id of 0 is not restored.
			int id = GetInt32(WParamListHolder<Wstatistics>.IdField);
			string name = ___name.Value;
			___name.Reset();
			Ptr = ParamListHolder.discard_all_data(Ptr);
			detached = true;
			SetString("__name", name);
			if (id != 0)
				SetInt32(WParamListHolder<Wstatistics>.IdField, id);
			return true;
		}

		/// <summary>
		/// Permanently remove this statistics object
		/// </summary>
		public override void delete()
		{
			// Uses the table stamped by the finders. The constructors do not set it.
			ParamListHolder.delete_object(Ptr, _statistics_table, IdField);
		}

		public Dictionary<string, string> content
		{
			get
			{
				var all = GetAllStringValues();
				all.Remove(WParamListHolder<Wstatistics>.IdField);
				all.Remove("__name");
				return all;
			}
			set
			{
				clearall();
				foreach(var kvp in value)
					this[kvp.Key] = kvp.Value;
			}
		}

		/// <summary>
		/// Follows the same rebuild rule as the indexer before storing the new name.
		/// </summary>
		public string __name { get { return ___name.Value; } set { if (!detached) content = content; ___name.Value = value; } }

		private void InitLazyReaders()
		{
			___name = new LazyEx<string>(() => GetString("__name"), x => SetString("__name", x));
		}

	}
}
