/*
 * Declares an internal contract whose value, description and type can only be set, not read, and
 * which exposes its underlying Wbase object.
 */
using System.Xml;
using System.Security.Cryptography;

using SOLLAVEX.Configuration.Interop;
using System.Runtime.InteropServices.ComTypes;
using global::System.Xml.XPath;

namespace SOLLAVEX.Configuration
{
    internal interface IInternalProperty
    {
        string InternalValue { set; }
        string InternalDescription { set; }
        PropertyType InternalType { set; }
        Wbase NativeObject { get; }
    }
}
