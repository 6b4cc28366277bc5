using System;
using System.Linq;

using Interop = SOLLAVEX.Configuration.Interop;

namespace SOLLAVEX.Configuration
{
	/// <summary>
	/// This class represents a Voice Prompt Set
	/// </summary>
	public class PromptSet:IDisposable
	{
		private Interop.Wpromptlang _myObj;

		internal PromptSet(Interop.Wpromptlang myObj)
		{
			_myObj = myObj;
		}

		/// <summary>
		/// Both codes must be at most two characters; a null code throws a NullReferenceException
		/// before the record is built.
		/// </summary>
		internal static PromptSet CreateNew(string name, string folder, string languageCode, string cultureCode)
		{
			if (languageCode.Length > 2)
			{
				throw new ArgumentException("max length of languageCode is 2", "languageCode");
			}
			if (cultureCode.Length > 2)
			{
				throw new ArgumentException("max length of cultureCode is 2", "cultureCode");
			}

			var record = new Interop.Wpromptlang(null);
			record.langcode = languageCode;
			record.culturecode = cultureCode;
			record.folder = folder;
			record.promptsetname = name;

			return new PromptSet(record);
		}

		/// <summary>
		/// Retrieves a prompt p by its known ID. ID's can be found in the PromptID enum
		/// of other langauges by calling prompt.GetPromptID("EN");
		/// </summary>
		/// <param name="id"></param>
		/// <param name="last_modified_value"></param>
		/// <returns></returns>
		public Prompt GetPromptByID(string id, bool last_modified_value)
		{
			// True searches this set's loaded prompts; false looks the code up in this set's
			// native prompt records.
			if (last_modified_value)
			{
				return Prompts.FirstOrDefault(x => id == x.ID);
			}
			else
			{
				return GetPromptByID(id);
			}
		}

		/// <summary>
		/// Retrieves a prompt p by its known ID. ID's can be found in the PromptID enum
		/// of other langauges by calling prompt.GetPromptID("EN");
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public Prompt GetPromptByID(string id)
		{
			var rec = Interop.Wprompt.get_by_fkidpromptlang(_myObj).FirstOrDefault(x => x.promptcode == id);
			// When several records share the code, the first one returned is used; none gives
			// null.
			return rec != null ? new Prompt(rec) : null;
		}

		/// <summary>
		/// Creates a new Prompt that is linked to this Prompt Set.
		/// Call this.Save() to save the new Prompt Set.
		/// </summary>
		/// <returns></returns>
		public Prompt CreatePrompt()
		{
			return Prompt.CreateNew(this._myObj);
		}

		public bool Refresh()
		{
			return this._myObj.refresh();
		}

		public void Save()
		{
			using(var result = PhoneSystem.WBatchUpdater.SaveBatch(this, _myObj))
			{
				result.ReloadFromBatch(_myObj);
			}
		}

		public void Delete()
		{
			using (PhoneSystem.WBatchUpdater.DeleteBatch(this, _myObj))
			{ }
		}

		void IDisposable.Dispose()
		{
			if (_myObj != null)
			{
				_myObj.Dispose();
			}
			_myObj = null;
		}

		/// <summary>
		/// Gets an array of prompts for this prompt set.
		/// </summary>
		public Prompt[] Prompts
		{
			get
			{
				// Prompts come back sorted by code, whatever the stored order.
				return (_myObj.list_prompt_fkidpromptlang ?? new Interop.Wprompt[0])
					.OrderBy(x => x.promptcode)
					.Select(x => new Prompt(x))
					.ToArray();
			}
			set
			{
				// Null clears the list; a new array replaces the whole list.
				_myObj.list_prompt_fkidpromptlang = value != null ? value.Select(x => x.NativeObject).ToArray() : null;
			}
		}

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

		public string Version
		{
			get
			{
				return _myObj.version;
			}
			set
			{
				_myObj.version = value;
			}
		}

		public string Folder
		{
			get
			{
				return _myObj.folder;
			}
			set
			{
				_myObj.folder = value;
			}
		}

		public bool UseAlternateNumberPronunciation
		{
			get
			{
				// Any nonzero stored value reads as true; writes store only 1 or 0.
				return _myObj.usealtnumber != 0;
			}
			set
			{
				_myObj.usealtnumber = value ? 1 : 0;
			}
		}

		public string PromptSetName
		{
			get
			{
				return _myObj.promptsetname;
			}
			set
			{
				_myObj.promptsetname = value;
			}
		}

		/// <summary>
		/// This property determines where the prompt files are placed either within 
		/// the PromptST directory (which is under the Program Files directory) or within
		/// the PromptDB directory (which is under the ProgramData directory.
		/// </summary>
		public PromptSetType PromptSetType
		{
			get
			{
				// Cast without a check, so a stored value outside the enum comes back unnamed.
				return (PromptSetType)_myObj.promptsettype;
			}
			set
			{
				_myObj.promptsettype = (int)value;
			}
		}

		public string CultureCode
		{
			get
			{
				return _myObj.culturecode;
			}
			set
			{
				_myObj.culturecode = value;
			}
		}

		public string LanguageCode
		{
			get
			{
				return _myObj.langcode;
			}
			set
			{
				_myObj.langcode = value;
			}
		}
		public override string ToString()
		{
			return PromptSetName;
		}
	}

}
