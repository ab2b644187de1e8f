/*
 * Wraps a Dictionary from BLBaseGUID ids to strings and exposes it through the generic,
 * non-generic and read-only dictionary interfaces, all forwarding to the one inner dictionary. The
 * class indexer adds two rules: it turns a BLGUID key into a BLBaseGUID before reading or writing,
 * and on a missing key it logs the dictionary id and source server name and returns the
 * ErrorString text instead of throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.Logging;

namespace Com.Torsatra.ServiceManager.BizLogic
{
    public class GUIDDictionary : IDictionary<BLBaseGUID, string>, IDictionary, IReadOnlyDictionary<BLBaseGUID, string>
    {
        #region Constructors

        /// <summary>
        /// Read only by the missing-key log message.
        /// </summary>
        private readonly string dictionaryId;
        /// <summary>
        /// Server whose ServerName goes into the missing-key log; the copy constructor takes it
        /// from the copied dictionary.
        /// </summary>
        private readonly IServer source;

        /// <summary>
        /// Backing store for every interface; the constructor that takes a dictionary replaces it.
        /// </summary>
        private readonly Dictionary<BLBaseGUID, string> dictionary = new Dictionary<BLBaseGUID, string>();

        public GUIDDictionary(IServer source, string dictionaryId)
        {
            this.dictionaryId = dictionaryId;
            this.source = source;
        }

        // копирующий конструктор
        public GUIDDictionary(string dictionaryId, GUIDDictionary guidDictionary)
        {
            // Entries are copied into a new dictionary with the default comparer, so adding or
            // removing entries in one instance later does not touch the other, while the source
            // server is shared.
            dictionary = new Dictionary<BLBaseGUID, string>(guidDictionary);
            source = guidDictionary.source;
            this.dictionaryId = dictionaryId;
        }

        public GUIDDictionary(IServer source, string dictionaryId, Dictionary<BLBaseGUID, string> dictionary)
        {
            this.dictionaryId = dictionaryId;
            this.source = source;
            // Keeps the caller's dictionary by reference, so entries the caller adds or removes
            // later show up here too, and the other way round.
            this.dictionary = dictionary;
        }

        #endregion // Constructors

        #region Addition

        /// <summary>
        /// Uses the key as given, without the indexer's BLGUID conversion; a duplicate key throws
        /// ArgumentException from the inner Dictionary.
        /// </summary>
        public void Add(BLBaseGUID key, string value)
        {
            dictionary.Add(key, value);
        }

        public bool ContainsKey(BLBaseGUID key)
        {
            return dictionary.ContainsKey(key);
        }

        /// <summary>
        /// The ids the dictionary holds.
        /// </summary>
        public ICollection<BLBaseGUID> Keys => dictionary.Keys;

        ICollection<BLBaseGUID> IDictionary<BLBaseGUID, string>.Keys => dictionary.Keys;

        IEnumerable<BLBaseGUID> IReadOnlyDictionary<BLBaseGUID, string>.Keys => dictionary.Keys;

        public bool Remove(BLBaseGUID key)
        {
            return dictionary.Remove(key);
        }

        /// <summary>
        /// Both TryGetValue versions look up the key as given, with no BLGUID conversion and no log
        /// on a miss.
        /// </summary>
        bool IDictionary<BLBaseGUID, string>.TryGetValue(BLBaseGUID key, out string value)
        {
            return dictionary.TryGetValue(key, out value);
        }

        bool IReadOnlyDictionary<BLBaseGUID, string>.TryGetValue(BLBaseGUID key, out string value)
        {
            return dictionary.TryGetValue(key, out value);
        }

        ICollection<string> IDictionary<BLBaseGUID, string>.Values => dictionary.Values;

        IEnumerable<string> IReadOnlyDictionary<BLBaseGUID, string>.Values => dictionary.Values;

        #endregion // Addition

        #region Properties

        public string this[BLBaseGUID key]
        {
            get
            {
                // A BLGUID key is swapped for a new BLBaseGUID built from it, so the lookup uses
                // the base-type instance.
                if (key is BLGUID)
                {
                    key = new BLBaseGUID(key);
                }
                // On a miss it logs the key, dictionary id and server name and returns the
                // ErrorString text, so callers get a string instead of a KeyNotFoundException.
                if (!ContainsKey(key))
                {
                    Logger.Instance.GetLog(AppConstants.LogName_Main).error($"Unknown key '{key}' in the dictionary '{dictionaryId}. source = '{source.ServerName}'");
                    return new ErrorString().ToString();
                }
                return dictionary[key];
            }

            set
            {
                if (key is BLGUID)
                {
                    // Same conversion as the getter, so the setter and getter agree on which key a
                    // BLGUID maps to.
                    key = new BLBaseGUID(key);
                }
                // Adds or overwrites, while Add throws on a key that already exists.
                dictionary[key] = value;
            }
        }

        #endregion // Properties

        #region ICollection<KeyValuePair<BLBaseGUID, string>>

        /// <summary>
        /// Goes straight to the inner dictionary with no BLGUID conversion, and throws on a
        /// duplicate key just as Add does.
        /// </summary>
        void ICollection<KeyValuePair<BLBaseGUID, string>>.Add(KeyValuePair<BLBaseGUID, string> item)
        {
            ((ICollection<KeyValuePair<BLBaseGUID, string>>)dictionary).Add(item);
        }

        void ICollection<KeyValuePair<BLBaseGUID, string>>.Clear()
        {
            dictionary.Clear();
        }

        /// <summary>
        /// Matches on both key and value, not on the key alone.
        /// </summary>
        bool ICollection<KeyValuePair<BLBaseGUID, string>>.Contains(KeyValuePair<BLBaseGUID, string> item)
        {
            return ((ICollection<KeyValuePair<BLBaseGUID, string>>)dictionary).Contains(item);
        }

        void ICollection<KeyValuePair<BLBaseGUID, string>>.CopyTo(KeyValuePair<BLBaseGUID, string>[] array, int arrayIndex)
        {
            ((ICollection<KeyValuePair<BLBaseGUID, string>>)dictionary).CopyTo(array, arrayIndex);
        }

        int ICollection<KeyValuePair<BLBaseGUID, string>>.Count => dictionary.Count;

        bool ICollection<KeyValuePair<BLBaseGUID, string>>.IsReadOnly => ((ICollection<KeyValuePair<BLBaseGUID, string>>)dictionary).IsReadOnly;

        /// <summary>
        /// Removes the entry only when both the key and the value match.
        /// </summary>
        bool ICollection<KeyValuePair<BLBaseGUID, string>>.Remove(KeyValuePair<BLBaseGUID, string> item)
        {
            return ((ICollection<KeyValuePair<BLBaseGUID, string>>)dictionary).Remove(item);
        }

        #endregion // ICollection<KeyValuePair<BLBaseGUID, string>>

        #region IEnumerable<KeyValuePair<BLBaseGUID, string>>

        IEnumerator<KeyValuePair<BLBaseGUID, string>> IEnumerable<KeyValuePair<BLBaseGUID, string>>.
            GetEnumerator()
        {
            return dictionary.GetEnumerator();
        }

        #endregion // IEnumerable<KeyValuePair<BLBaseGUID, string>>

        #region IDictionary

        object IDictionary.this[object key]
        {
            // Casts to BLBaseGUID and string, so a key or value of another type throws
            // InvalidCastException; both accessors then go through the class indexer with its
            // conversion and missing-key fallback.
            get { return this[(BLBaseGUID)key]; }
            set { this[(BLBaseGUID)key] = (string)value; }
        }

        /// <summary>
        /// Non-generic Add skips the class indexer, so no BLGUID conversion happens here.
        /// </summary>
        void IDictionary.Add(object key, object value)
        {
            ((IDictionary)dictionary).Add(key, value);
        }

        void IDictionary.Clear()
        {
            ((IDictionary)dictionary).Clear();
        }

        bool IDictionary.Contains(object key)
        {
            return ((IDictionary)dictionary).Contains(key);
        }

        IDictionaryEnumerator IDictionary.GetEnumerator()
        {
            return ((IDictionary)dictionary).GetEnumerator();
        }

        bool IDictionary.IsFixedSize => ((IDictionary)dictionary).IsFixedSize;

        bool IDictionary.IsReadOnly => ((IDictionary)dictionary).IsReadOnly;

        ICollection IDictionary.Keys => ((IDictionary)dictionary).Keys;

        void IDictionary.Remove(object key)
        {
            ((IDictionary)dictionary).Remove(key);
        }

        ICollection IDictionary.Values => ((IDictionary)dictionary).Values;

        void ICollection.CopyTo(Array array, int index)
        {
            ((ICollection)dictionary).CopyTo(array, index);
        }

        public int Count => ((ICollection)dictionary).Count;

        bool ICollection.IsSynchronized => ((ICollection)dictionary).IsSynchronized;

        object ICollection.SyncRoot => ((ICollection)dictionary).SyncRoot;

        IEnumerator IEnumerable.GetEnumerator()
        {
            return ((IDictionary)dictionary).GetEnumerator();
        }

        #endregion // IDictionary
    }
}
