/*
 * Stores tags per item per namespace, plus a global tag list with usage counts that AddTagging and
 * RemoveTagging keep in step. Getters return new arrays, so callers cannot change the model
 * through them. GetTags, GetRefCounts and GetTagIndex share one index order: the order in which
 * tags were first added.
 */
using System;
using System.Collections.Generic;

using TelviMex.Meta;

namespace TelviMex.Meta
{
	/**
	 * タギング情報を格納するデータモデル
	 */
	public class TaggingModel
	{
		/// <summary>
		/// taglist and refCount are parallel lists: refCount[i] counts the namespace and item pairs
		/// that hold taglist[i].
		/// </summary>
		private List<String> taglist = null;
		private List<int> refCount = null;

		private Dictionary<String, Dictionary<String, List<String>>> taggingSpace = null;

		public TaggingModel ()
		{
			this.taglist  = new List<String> ();
			this.refCount = new List<int> ();
			this.taggingSpace = new Dictionary<String, Dictionary<String, List<String>>> ();
		}

		public void AddTagging (String nameSpace, String item, String tag) {
			if (!taggingSpace.ContainsKey (nameSpace)) {
				taggingSpace.Add (nameSpace, new Dictionary<string, List<string>> ());
			}
			Dictionary<String, List<String>> ns = taggingSpace [nameSpace];
			if (!ns.ContainsKey (item)) {
				ns.Add (item, new List<string> ());
			}
			List<String> tags = ns [item];
			// A repeated tag on the same item is ignored, so the counts stay exact. For example,
			// adding x to file a.txt and to dir d gives taglist [x] and refCount [2]; adding x to
			// a.txt again leaves the count at 2.
			if (!tags.Contains(tag)) {
				tags.Add (tag);
				int i = taglist.IndexOf (tag);
				if (i < 0) {
					taglist.Add (tag);
					refCount.Add (1);
				} else {
					refCount [i] = refCount [i] + 1;
				}
			}
			
		}
		
		public String[] GetTags () {
			return taglist.ToArray ();
		}
		
		public String[] GetTaggings (String nameSpace, String item) {
			if (!taggingSpace.ContainsKey (nameSpace)) {
				return new string[0];
			}
			Dictionary<String, List<String>> ns = taggingSpace [nameSpace];
			if (!ns.ContainsKey (item)) {
				return new string[0];
			}
			return ns [item].ToArray ();
		}
		
		public String[] GetItems (String nameSpace) {
			if (!taggingSpace.ContainsKey (nameSpace)) {
				return new String[0];
			}
			Dictionary<String, List<String>>.KeyCollection keys = taggingSpace [nameSpace].Keys;
			String[] ar = new String[keys.Count];
			int i = 0;
			foreach (String item in keys) {
				ar [i++] = item;
			}
			return ar;
		}
		
		public int GetRefCount (int tagIndex) {
			if (tagIndex >= 0 && tagIndex < refCount.Count) {
				return refCount [tagIndex];
			}
			return 0;
		}
		public int[] GetRefCounts () {
			return refCount.ToArray ();
		}
		public int GetTagIndex (String tag) {
			return taglist.IndexOf (tag);
		}
		public String[] GetNameSpaces () {
			String[] retval = new String[taggingSpace.Keys.Count];
			int i = 0;
			foreach (String key in taggingSpace.Keys) {
				retval [i++] = key;
			}
			return retval;
		}
		
		public void RemoveTagging (String nameSpace, String item, String tag) {
			// An unknown namespace or item throws; a tag the item lacks is ignored.
			if (!taggingSpace.ContainsKey (nameSpace)) {
				throw new ItemNotFoundException (nameSpace + "." + item);
			}
			Dictionary<String, List<String>> ns = taggingSpace [nameSpace];
			if (!ns.ContainsKey (item)) {
				throw new ItemNotFoundException (nameSpace + "." + item);
			}
			List<String> tags = ns [item];
			if (tags.Contains (tag)) {
				// The item keeps its entry even when its list empties. The tag stays in taglist
				// with its count possibly at zero, so HasTag still reports it.
				tags.Remove (tag);
				int i = taglist.IndexOf (tag);
				if (i >= 0) {
					refCount [i] = refCount [i] - 1;
				}
			}
		}
		public bool HasTag (String tag) {
			return taglist.Contains (tag);
		}
	}
}
