/*
 * Holds link destinations in a two-level dictionary, keyed first by namespace and then by name,
 * which the readers fill through AddLink. Lookups on an unknown namespace or name give null or an
 * empty array. RemoveLink, Rename and Relink throw ItemNotFoundException instead. A namespace is
 * created by its first AddLink and is kept even after its last name is removed.
 */
using System;
using System.Collections.Generic;

namespace TelviMex.Meta
{
	/**
	 * シンボリックリンク情報をあつかうデータモデル
	 */
	public class SymbolicLinkModel
	{
		private Dictionary<String, Dictionary<String, String>> linkSpace = null;

		public SymbolicLinkModel ()
		{
			this.linkSpace = new Dictionary<String, Dictionary<String, String>> ();
		}

		/// <summary>
		/// Returns null, not an empty string, when the link is missing.
		/// </summary>
		public String GetLink (String nameSpace, String name) {
			if (!linkSpace.ContainsKey (nameSpace)) {
				return null;
			}
			Dictionary<String, String> ns = linkSpace [nameSpace];
			if (!ns.ContainsKey (name)) {
				return null;
			}
			return ns [name];
		}
		
		public String[] GetNames (String nameSpace) {
			if (!linkSpace.ContainsKey (nameSpace)) {
				return new String[0];
			}
			Dictionary<String, String>.KeyCollection keys = linkSpace [nameSpace].Keys;
			// The keys are copied into a new array, so a caller can add or remove links while
			// looping over the result; the order is the dictionary's enumeration order.
			String[] ar = new String[keys.Count];
			int i = 0;
			foreach (String name in keys) {
				ar [i++] = name;
			}
			return ar;
		}
		public String[] GetNameSpaces () {
			// Also a copy, and it can list namespaces that no longer hold any names.
			String[] retval = new String[linkSpace.Keys.Count];
			int i = 0;
			foreach (String key in linkSpace.Keys) {
				retval [i++] = key;
			}
			return retval;
		}
		
		/// <summary>
		/// Adding an existing name overwrites its destination instead of failing.
		/// </summary>
		public void AddLink (String nameSpace, String name, String dest) {
			if (!linkSpace.ContainsKey (nameSpace)) {
				linkSpace.Add (nameSpace, new Dictionary<string, string> ());
			}
			Dictionary<String, String> ns = linkSpace [nameSpace];
			if (!ns.ContainsKey (name)) {
				ns.Add (name, dest);
			} else {
				ns [name] = dest;
			}
		}
		
		public void RemoveLink (String nameSpace, String name) {
			if (!linkSpace.ContainsKey (nameSpace)) {
				// The message joins namespace and name with a dot, so a missing "home" in
				// "urllink" reports "urllink.home".
				throw new ItemNotFoundException (nameSpace + "." + name);
			}
			Dictionary<String, String> ns = linkSpace [nameSpace];
			if (!ns.ContainsKey (name)) {
				throw new ItemNotFoundException (nameSpace + "." + name);
			}
			ns.Remove (name);
		}
		public void Rename (String nameSpace, String oldName, String newName) {
			if (!linkSpace.ContainsKey (nameSpace)) {
				throw new ItemNotFoundException (nameSpace + "." + oldName);
			}
			Dictionary<String, String> ns = linkSpace [nameSpace];
			if (!ns.ContainsKey (oldName)) {
				throw new ItemNotFoundException (nameSpace + "." + oldName);
			}
			// This check also rejects renaming a name to itself: Rename("urllink", "a", "a")
			// throws ItemAlreadyExistsException because "a" exists.
			if (ns.ContainsKey (newName)) {
				throw new ItemAlreadyExistsException (nameSpace + "." + newName);
			}
			// The new name is added before the old one is removed, carrying over the same
			// destination.
			ns.Add (newName, ns [oldName]);
			ns.Remove (oldName);
		}
		public void Relink (String nameSpace, String name, String newDest) {
			if (!linkSpace.ContainsKey (nameSpace)) {
				throw new ItemNotFoundException (nameSpace + "." + name);
			}
			Dictionary<String, String> ns = linkSpace [nameSpace];
			if (!ns.ContainsKey (name)) {
				throw new ItemNotFoundException (nameSpace + "." + name);
			}
			// Unlike AddLink, this requires the name to exist already.
			ns [name] = newDest;
		}
	}
}
