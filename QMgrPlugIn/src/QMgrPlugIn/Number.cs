/*
 * Represents a phone number as a list of Digit values, each kept within 0..9 by Digit's
 * constructor, with equality and hashing over the digit sequence. Text reaches it through Parse,
 * TryParse or the ulong conversion. ToString and GetHashCode keep their first result in the
 * struct.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace QMgrPlugIn {
	public struct Number : IEnumerable<Digit> {
		readonly List<Digit> digits;
		string to_string = null;
		int? hash_code = null;

		public IEnumerator<Digit> GetEnumerator() {
			return digits.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator() {
			return GetEnumerator();
		}

		public Number(params Digit[] digits) : this() {
			this.digits = new List<Digit>(digits);
		}

		private Number(IEnumerable<Digit> digits) : this() {
			this.digits = new List<Digit>(digits);
		}

		public override bool Equals(object obj) {
			if (obj == null)
				return false;

			if (!(obj is Number))
				return false;

			// Walks both sequences together: they are equal only if every position matches and
			// both end at the same time, so 1,2 differs from 1,2,0.
			using (var my_enumerator = GetEnumerator())
			using (var other_enumerator = ((Number)obj).GetEnumerator()) {
				while (true) {
					bool my_has = my_enumerator.MoveNext();
					bool other_has = other_enumerator.MoveNext();
					if (!my_has || !other_has)
						return my_has == other_has;

					if (my_enumerator.Current != other_enumerator.Current)
						return false;
				}
			}
		}

		public override string ToString() {
			if (to_string != null)
				return to_string;

			string outp = "";
			foreach (Digit d in this)
				outp += d;

			to_string = outp;
			return outp;
		}

		public static Number Parse(string str) {
			Number num;
			if (TryParse(str, out num))
				return num;
			// Any TryParse failure, including an empty string, surfaces here as ArgumentException.
			throw new ArgumentException();
		}

		public static bool TryParse(string str, out Number num) {
			num = new Number();
			if (str.Length <= 0)
				return false;

			List<Digit> digits = new List<Digit>(str.Length);
			foreach (char c in str) {
				switch (c) {
				// Each '+' becomes two zeros: "+49" gives digits 0,0,4,9 and so equals the number
				// parsed from "0049".
				case '+':
					digits.Add(Digit.D0);
					digits.Add(Digit.D0);
					break;
				default:
					int q = c - '0';
					// Any character other than a digit or '+' rejects the whole string, and num
					// stays a default Number with no digit list.
					if (q < 0 || q > 9)
						return false;
					digits.Add(new Digit((byte)q));
					break;
				}
			}

			num = new Number(digits);

			return true;
		}

		public static bool operator ==(Number left, Number right) {
			return left.Equals(right);
		}

		public static bool operator !=(Number left, Number right) {
			return !(left.Equals(right));
		}

		public static implicit operator Number(ulong value) {
			// Goes through the decimal text, so 42UL yields digits 4,2.
			return Parse(value.ToString());
		}

		public override int GetHashCode() {
			if (hash_code != null)
				return hash_code.Value;

			// Adds each digit and then multiplies by 31: digits 4,2 give (23+4)*31 = 837, then
			// (837+2)*31 = 26009.
			var code = 23;
			foreach (var d in this) {
				code += (int)d;
				code *= 31;
			}
			hash_code = code;

			return code;
		}
	}

	public struct Digit {
		public static Digit D0 = new Digit(0);
		public static Digit D1 = new Digit(1);
		public static Digit D2 = new Digit(2);
		public static Digit D3 = new Digit(3);
		public static Digit D4 = new Digit(4);
		public static Digit D5 = new Digit(5);
		public static Digit D6 = new Digit(6);
		public static Digit D7 = new Digit(7);
		public static Digit D8 = new Digit(8);
		public static Digit D9 = new Digit(9);

		readonly byte value;

		public static bool operator ==(Digit left, Digit right) {
			return left.Equals(right);
		}

		public static bool operator !=(Digit left, Digit right) {
			return !(left.Equals(right));
		}

		public byte Value => value;

		/// <summary>
		/// Values above 9 throw ArgumentOutOfRangeException; the implicit conversion from byte goes
		/// through here as well.
		/// </summary>
		public Digit(byte value) {
			if (value < 0 || value > 9)
				throw new ArgumentOutOfRangeException();

			this.value = value;
		}

		public static implicit operator int(Digit d) {
			return d.value;
		}

		public static implicit operator Digit(byte value) {
			return new Digit(value);
		}

		public override string ToString() {
			return value.ToString();
		}

		public override int GetHashCode() {
			return value;
		}

		public override bool Equals(object obj) {
			if (obj == null)
				return false;

			if (!(obj is Digit))
				return false;

			return ((Digit)obj).value == this.value;
		}
	}
}
