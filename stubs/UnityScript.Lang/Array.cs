// Stand-in for UnityScript.Lang, the runtime of the engine's older script language, which no
// registry serves: the dynamic array the game's scripts make from a string array.
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang
{
    public class Array : IEnumerable
    {
        private readonly List<object> items;

        public Array(IEnumerable values) { items = new List<object>(); foreach (object v in values) items.Add(v); }

        public static explicit operator Array(string[] values) { return new Array(values); }

        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }
}
