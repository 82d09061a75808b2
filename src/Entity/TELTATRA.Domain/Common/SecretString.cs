/*
 * Wraps a string as a separate type that converts implicitly to and from string and forwards
 * common string operations to the inner value. Equality, concatenation and the string-returning
 * methods work on that value and return new SecretString instances.
 */
using System;

namespace RALVAVEX.Domain
{
    /// <summary>
    /// 脱敏字符串类型
    /// </summary>
    public class SecretString {
        private readonly string _value;

        public SecretString(string value) {
            // Null becomes empty, so members never see a null value, and Length on a wrapper built
            // from null is 0.
            _value = value ?? string.Empty;
        }

       
        /// <summary>
        /// 隐式类型转换
        /// </summary>
        /// <param name="secretString"></param>
        public static implicit operator string(SecretString secretString) {
            // A null wrapper converts to null, not to empty text, while converting null back gives
            // an empty wrapper.
            return secretString?._value;
        }
        /// <summary>
        /// 隐式类型转换
        /// </summary>
        /// <param name="value"></param>
        public static implicit operator SecretString(string value) {
            return new SecretString(value);
        }

        public static SecretString operator +(SecretString left, SecretString right) {
            // A null operand adds nothing: null + "ab" gives "ab", and two nulls give an empty
            // wrapper.
            return new SecretString(left?._value + right?._value);
        }

        public static bool operator ==(SecretString left, SecretString right) {
            // Compares ordinally. Two null wrappers are equal, but a null wrapper differs from an
            // empty one, because null is not equal to "".
            return string.Equals(left?._value, right?._value, StringComparison.Ordinal);
        }

        public static bool operator !=(SecretString left, SecretString right) {
            return !(left == right);
        }

        public char this[int index] => _value[index];

        public override bool Equals(object obj) {
            // Agrees with == for two wrappers, but any null or non-SecretString argument is
            // unequal.
            return obj is SecretString other && _value == other._value;
        }

        public override int GetHashCode() {
            return _value.GetHashCode();
        }

        public override string ToString() {
            return _value;
        }

        public int Length => _value.Length;

        /// <summary>
        /// string.Substring throws ArgumentOutOfRangeException when the range falls outside the
        /// value.
        /// </summary>
        public SecretString Substring(int startIndex, int length) {
            return new SecretString(_value.Substring(startIndex, length));
        }

        /// <summary>
        /// Upper-casing follows the current culture, and so does ToLower below.
        /// </summary>
        public SecretString ToUpper() {
            return new SecretString(_value.ToUpper());
        }

        public SecretString ToLower() {
            return new SecretString(_value.ToLower());
        }

        public bool Contains(string value) {
            return _value.Contains(value);
        }
    }
}
