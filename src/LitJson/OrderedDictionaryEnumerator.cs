/*
 * Wraps a generic enumerator of string-to-JsonData pairs so it can be used through the non-generic
 * IDictionaryEnumerator interface. MoveNext and Reset are passed straight to the wrapped
 * enumerator, and the current pair is read back as a key, a value or an entry.
 */
using System.Collections;
using System.Collections.Generic;

namespace LitJson {
    internal class OrderedDictionaryEnumerator : IEnumerator, IDictionaryEnumerator {
        IEnumerator<KeyValuePair<string, JsonData>> list_enumerator;

        /// <summary>
        /// Current and Entry each build a new DictionaryEntry from the wrapped enumerator's current
        /// pair every time they are read.
        /// </summary>
        public object Current { get { return Entry; } }
        public DictionaryEntry Entry { get {
                KeyValuePair<string, JsonData> curr = list_enumerator.Current;
                return new DictionaryEntry (curr.Key, curr.Value); } }
        public object Key { get { return list_enumerator.Current.Key; } }
        public object Value { get { return list_enumerator.Current.Value; } }

        public OrderedDictionaryEnumerator (
            IEnumerator<KeyValuePair<string, JsonData>> enumerator) {

            list_enumerator = enumerator;
        }

        public bool MoveNext () {
            return list_enumerator.MoveNext ();
        }

        public void Reset () {
            list_enumerator.Reset ();
        }
    }
}
