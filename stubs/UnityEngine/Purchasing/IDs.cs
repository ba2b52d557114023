// Stand-in for UnityEngine.Purchasing.IDs: a product's id in each store.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public class IDs : IEnumerable<KeyValuePair<string, string>>
	{
		readonly Dictionary<string, string> ids = new Dictionary<string, string>();

		public void Add(string id, params string[] stores)
		{
			foreach (string store in stores)
				ids[store] = id;
		}

		internal string ForStore(string store, string defaultId)
		{
			string id;
			return store != null && ids.TryGetValue(store, out id) ? id : defaultId;
		}

		public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
		{
			return ids.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
