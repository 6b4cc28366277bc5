/*
 * Wraps a native prompt record and exposes its file name, transcription and prompt code as
 * read/write properties. New prompts are created with their owning prompt-language record already
 * set. Internal code reaches the native record through NativeObject.
 */
using System;
using SOLLAVEX.Configuration.Interop;
using System.Xml.Serialization;
using System.Security.Cryptography;

namespace SOLLAVEX.Configuration
{
    public class Prompt: IDisposable
    {
        SOLLAVEX.Configuration.Interop.Wprompt _myObj;
        internal Prompt(SOLLAVEX.Configuration.Interop.Wprompt myObj)
        {
            _myObj = myObj;
        }

        /// <summary>
        /// The owner is set in the object initializer, so the prompt is tied to its language before
        /// it is wrapped.
        /// </summary>
        internal static Prompt CreateNew(SOLLAVEX.Configuration.Interop.Wpromptlang owner)
        {
            return new Prompt(new Wprompt(null) { fkidpromptlang = owner });
        }

        internal SOLLAVEX.Configuration.Interop.Wprompt NativeObject
        {
            get
            {
                return _myObj;
            }
        }

        void System.IDisposable.Dispose()
        {
            // After disposal the field is null, so any later property access dereferences null.
            if (_myObj != null) _myObj.Dispose();
            _myObj = null;
        }

        public string Filename { get { return _myObj.file; } set { _myObj.file = value; } }
        public string Transcription { get { return _myObj.transcription; } set { _myObj.transcription = value; } }
        public string ID { get { return _myObj.promptcode; } set { _myObj.promptcode = value; } }
    }
}
