/*
 * Wraps a Dictionary so that every member locks that inner dictionary before touching it, letting
 * several threads share one map. Keys, Values and both enumerators copy the contents into an array
 * or list while the lock is held. Callers therefore iterate a snapshot, and later changes neither
 * show up in it nor break the loop.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace PlayerIOClient.Internal {
	internal class LockedDictionary<K, V> : IDictionary<K, V> {
		private Dictionary<K, V> dict;
		/// <summary>
		/// The lock object is the passed dictionary itself. Other code that locks the same instance
		/// is serialized with these calls, but code that uses it directly without locking is not.
		/// </summary>
		public LockedDictionary(Dictionary<K, V> dict) { this.dict = dict; }
		public void Add(K key, V value) { lock (dict) dict.Add(key, value); }
		public bool ContainsKey(K key) { lock (dict) return dict.ContainsKey(key); }
		public ICollection<K> Keys { get { lock (dict) { K[] arr = new K[dict.Keys.Count]; dict.Keys.CopyTo(arr, 0); return arr; } } }
		public bool Remove(K key) { lock (dict) return dict.Remove(key); }
		public bool TryGetValue(K key, out V value) { lock (dict) return dict.TryGetValue(key, out value); }
		public ICollection<V> Values { get { lock (dict) { V[] arr = new V[dict.Values.Count]; dict.Values.CopyTo(arr, 0); return arr; } } }
		public V this[K key] { 
			get { lock (dict) return dict[key]; } 
			set { lock (dict) dict[key] = value; } 
		}

		public void Add(KeyValuePair<K, V> item) { lock (dict) dict.Add(item.Key, item.Value); }
		public void Clear() { lock (dict) dict.Clear(); }
		public bool Contains(KeyValuePair<K, V> item) { lock (dict) return dict.ContainsKey(item.Key); }
		public void CopyTo(KeyValuePair<K, V>[] array, int arrayIndex) { lock (dict) ((ICollection<KeyValuePair<K, V>>)dict).CopyTo(array, arrayIndex); }
		public int Count { get { lock (dict) return dict.Count; } }
		public bool IsReadOnly { get { return false; } }

		public bool Remove(KeyValuePair<K, V> item) { lock (dict) return dict.Remove(item.Key); }

		public IEnumerator<KeyValuePair<K, V>> GetEnumerator() {
			// DictEnum copies the entries in its constructor, which runs here while the lock is
			// held.
			lock (dict) return new DictEnum(dict);
		}
		IEnumerator IEnumerable.GetEnumerator() {
			var list = new List<object>();
			lock (dict) foreach (var kv in dict) list.Add(kv);
			return list.GetEnumerator(); 
		}

		public class DictEnum : IEnumerator<KeyValuePair<K, V>> {
			KeyValuePair<K, V>[] arr;
			int location = -1;
			public DictEnum(Dictionary<K, V> dict) {
				arr = new KeyValuePair<K, V>[dict.Count];
				int n = 0;
				foreach (var kv in dict) {
					arr[n++] = kv;
				}
			}

			public KeyValuePair<K, V> Current {
				get { return arr[location]; }
			}
			object IEnumerator.Current {
				get { return arr[location]; }
			}
			/// <summary>
			/// location starts at -1, so the first call moves to index 0. With an empty snapshot it
			/// returns false at once.
			/// </summary>
			public bool MoveNext() { return ++location < arr.Length; }
			public void Reset() { location = -1; }
			public void Dispose() { }
		}
	}
}
