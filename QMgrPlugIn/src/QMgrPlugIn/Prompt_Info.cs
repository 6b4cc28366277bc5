/*
 * Holds one prompt value that is a Number, an integer quantity or a string, with flags recording
 * which constructor built it. Implicit conversions from each of the three types let callers pass
 * them wherever a Prompt_Info is expected. Equality and hashing look only at the number, the
 * string and the number flag.
 */
using System;
using System.Diagnostics;

namespace QMgrPlugIn
{
    [DebuggerStepThrough]
    public struct Prompt_Info
    {
        readonly Number m_number;
        readonly int m_qty;
        readonly string m_str;

        /// <summary>
        /// Each constructor sets at most one flag, and the one-argument string constructor sets
        /// none, so all three false means a plain string or the default struct.
        /// </summary>
        readonly bool m_is_number;
        readonly bool m_is_qty;
        readonly bool m_is_file;

        public Prompt_Info(Number number)
            : this()
        {
            m_number = number;
            m_is_number = true;
        }

        public Prompt_Info(int qty)
            : this()
        {
            m_qty = qty;
            m_is_qty = true;
        }

        public Prompt_Info(string str)
            : this()
        {
            m_str = str;
        }

        /// <summary>
        /// Only this constructor can set Is_File, and only when the caller passes is_file as true.
        /// </summary>
        public Prompt_Info(string str, bool is_file)
            : this()
        {
            m_str = str;
            m_is_file = is_file;
        }

        public static implicit operator Prompt_Info(string str)
        {
            return new Prompt_Info(str);
        }

        public static implicit operator Prompt_Info(int qty)
        {
            return new Prompt_Info(qty);
        }

        public static implicit operator Prompt_Info(Number number)
        {
            return new Prompt_Info(number);
        }

        public Number Number { get { return m_number; } }

        public int Qty { get { return m_qty; } }

        public string String { get { return m_str; } }

        public bool Is_File { get { return m_is_file; } }

        public bool Is_Number { get { return m_is_number; } }

        public bool Is_Qty { get { return m_is_qty; } }

        public override string ToString()
        {
            // Quantity values fall through to m_str, which no quantity constructor sets, so they
            // format as null.
            if (m_is_number)
                return m_number.ToString();
            return m_str;
        }

        public bool Equals(Prompt_Info obj2)
        {
            if (m_number != obj2.m_number) return (false);
            if (!m_number.Equals((object)obj2.m_number)) return (false);
            // A null string matches only another null string, and the branch avoids calling Equals
            // on a null receiver.
            if (m_str == null)
            {
                if (obj2.m_str != null) return false;
            }
            else
            {
                if (!m_str.Equals(obj2.m_str)) return (false);
            }
            if (!m_is_number.Equals(obj2.m_is_number)) return (false);
            return (true);
        }

        public override bool Equals(object obj2)
        {
            // The is test already fails for null, so only boxed Prompt_Info values reach the typed
            // overload.
            bool result = (obj2 != null && obj2 is Prompt_Info);
            if (result) result = Equals((Prompt_Info)obj2);
            return result;
        }

        public static bool operator ==(Prompt_Info left, Prompt_Info right)
        {
            bool result = left.Equals(right);
            return result;
        }

        public static bool operator !=(Prompt_Info left, Prompt_Info right)
        {
            bool result = !left.Equals(right);
            return result;
        }

        public override int GetHashCode()
        {
            // Folds in the same fields Equals compares, so equal values hash alike. A null string
            // is skipped rather than folded in.
            int hash = 23;
            hash = hash * 31 + m_number.GetHashCode();
            if (m_str != null) hash = hash * 31 + m_str.GetHashCode();
            hash = hash * 31 + m_is_number.GetHashCode();
            return hash;
        }
    }
}
