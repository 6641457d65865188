// Stand-in for Boo.Lang.Runtime, the runtime of the engine's older script languages, which no
// registry serves: the string joins and equality that the game's scripts call.
using System.Globalization;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static string op_Addition(string lhs, string rhs) { return lhs + rhs; }
        public static string op_Addition(string lhs, object rhs) { return lhs + Format(rhs); }
        public static string op_Addition(object lhs, string rhs) { return Format(lhs) + rhs; }

        public static bool EqualityOperator(object lhs, object rhs)
        {
            return lhs == null ? rhs == null : lhs.Equals(rhs);
        }

        /// <summary>Numbers print as the engine's runtime prints them: floats to 7 significant digits.</summary>
        private static string Format(object value)
        {
            if (value is float) return ((float)value).ToString("G7", CultureInfo.InvariantCulture);
            if (value is double) return ((double)value).ToString("G15", CultureInfo.InvariantCulture);
            return value == null ? string.Empty : value.ToString();
        }
    }
}
