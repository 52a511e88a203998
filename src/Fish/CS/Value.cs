/*
 * Wraps a raw object as a typed script value and gives it arithmetic and comparison operators. The
 * constructor sorts the object into a type once. Each operator then picks its path from the two
 * types: integer with integer stays integer, any other numeric mix converts through double to
 * float, and + with a string on either side concatenates. Results come back as plain object, so
 * callers must wrap them again to chain operations.
 */
using System;

namespace Fish.CS
{
    // 脚本运算用的值: 整数与整数运算得整数, 有浮点则得浮点, 有字符串的加法为拼接
    public class Value
    {
        public enum Type
        {
            Null,
            Boolean,
            Integer,
            Float,
            String,
            Object
        }

        public Type type;
        public object value;

        /// <summary>
        /// Only int, long, short and byte count as Integer; other integral types such as uint or
        /// ulong fall through to Object.
        /// </summary>
        public Value(object value)
        {
            this.value = value;
            if (value == null)
            {
                type = Type.Null;
            }
            else if (value is bool)
            {
                type = Type.Boolean;
            }
            else if (value is int || value is long || value is short || value is byte)
            {
                type = Type.Integer;
            }
            else if (value is float || value is double)
            {
                type = Type.Float;
            }
            else if (value is string)
            {
                type = Type.String;
            }
            else
            {
                type = Type.Object;
            }
        }

        private bool IsNumber
        {
            get { return type == Type.Integer || type == Type.Float; }
        }

        public static explicit operator bool(Value v)
        {
            return Convert.ToBoolean(v.value);
        }

        public static explicit operator int(Value v)
        {
            // A Float value is truncated toward zero, so 2.9 becomes 2 and -2.9 becomes -2. An
            // Integer holding a long beyond the int range makes Convert.ToInt32 throw
            // OverflowException.
            return v.type == Type.Integer ? Convert.ToInt32(v.value) : (int)Convert.ToDouble(v.value);
        }

        public static explicit operator float(Value v)
        {
            return (float)Convert.ToDouble(v.value);
        }

        public static explicit operator string(Value v)
        {
            return Convert.ToString(v.value);
        }

        public static object operator +(Value a, Value b)
        {
            // A string on either side wins over numbers, so "a" + 1 gives "a1" and 1 + "2" gives
            // "12", not 3.
            if (a.type == Type.String || b.type == Type.String)
            {
                return (string)a + (string)b;
            }
            if (a.type == Type.Integer && b.type == Type.Integer)
            {
                return (int)a + (int)b;
            }
            // Mixed operands such as 1 + 0.5 go through float and give 1.5f; a double loses
            // precision here.
            return (float)a + (float)b;
        }

        public static object operator -(Value a, Value b)
        {
            if (a.type == Type.Integer && b.type == Type.Integer)
            {
                return (int)a - (int)b;
            }
            return (float)a - (float)b;
        }

        public static object operator *(Value a, Value b)
        {
            if (a.type == Type.Integer && b.type == Type.Integer)
            {
                return (int)a * (int)b;
            }
            return (float)a * (float)b;
        }

        // 整数除以 0 抛出 DivideByZeroException
        public static object operator /(Value a, Value b)
        {
            if (a.type == Type.Integer && b.type == Type.Integer)
            {
                // Integers truncate, so 7 / 2 gives 3 while 7 / 2.0 gives 3.5f. A float divisor of
                // zero yields infinity or NaN instead of throwing.
                return (int)a / (int)b;
            }
            return (float)a / (float)b;
        }

        public static object operator %(Value a, Value b)
        {
            if (a.type == Type.Integer && b.type == Type.Integer)
            {
                return (int)a % (int)b;
            }
            return (float)a % (float)b;
        }

        public static bool operator ==(Value a, Value b)
        {
            if (a.IsNumber && b.IsNumber)
            {
                // Numbers compare by value across kinds, so Integer 1 equals Float 1.0. Every
                // other pair uses object.Equals, so "1" does not equal 1.
                return Convert.ToDouble(a.value) == Convert.ToDouble(b.value);
            }
            return Equals(a.value, b.value);
        }

        public static bool operator !=(Value a, Value b)
        {
            return !(a == b);
        }

        public static bool operator >(Value a, Value b)
        {
            return Compare(a, b) > 0;
        }

        public static bool operator >=(Value a, Value b)
        {
            return Compare(a, b) >= 0;
        }

        public static bool operator <(Value a, Value b)
        {
            return Compare(a, b) < 0;
        }

        public static bool operator <=(Value a, Value b)
        {
            return Compare(a, b) <= 0;
        }

        private static int Compare(Value a, Value b)
        {
            if (a.type == Type.String && b.type == Type.String)
            {
                // Two strings compare ordinally by character code. Any other pair is converted to
                // double, so null counts as 0 and a non-numeric string against a number throws
                // FormatException.
                return string.CompareOrdinal((string)a.value, (string)b.value);
            }
            return Convert.ToDouble(a.value).CompareTo(Convert.ToDouble(b.value));
        }

        public override bool Equals(object obj)
        {
            return obj is Value && this == (Value)obj;
        }

        public override int GetHashCode()
        {
            return value == null ? 0 : value.GetHashCode();
        }

        public override string ToString()
        {
            return (string)this;
        }
    }
}
