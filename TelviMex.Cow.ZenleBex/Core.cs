/*
 * Keeps one folder, optionally narrowed to a tag, as a flat item list built from the disk plus two
 * metadata stores, one for tags and one for links. navigate parses "path|tag", checks the folder
 * and, when the folder changes or a reload is forced, rebuilds all, the per-type category lists
 * and the keyIndex lookups. Later changes, from the FileSystemWatcher or from the rename, tag,
 * link and delete calls, are pushed onto the AddedItem, UpdatedItem and RemovedItem queues and
 * then signalled by the matching event, so listeners drain the queues when the event fires.
 * Item.Index is an item's position in all, so changes replace or flag items in place instead of
 * removing them.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Win32;
using TelviMex.Meta;

namespace TelviMex.Cow.ZenleBex
{
	// ナビゲーションクラスの定義
	public class Core
	{
		/// <summary>
		/// Every item in load order; each item's Index is its slot here, since items are created
		/// with all.Count and then appended.
		/// </summary>
		private List<Item> all;
		/// <summary>
		/// One list per ItemType.Types entry, holding the same item objects as all.
		/// </summary>
		private Dictionary<String, List<Item>> category;
		private string path;
		/// <summary>
		/// "path|tag", or the path alone when no tag is selected; built by navigate.
		/// </summary>
		private string location;
		private string curTag;
		private Regex curTagRe;
		private ITaggingInfo taggingInfo;
		private ISymbolicLinkInfo linkInfo;
		/// <summary>
		/// Key-to-item lookups per type, plus the String.Empty entry spanning all types; when keys
		/// repeat, the first registered item is kept.
		/// </summary>
		private Dictionary<string, Dictionary<string, Item>> keyIndex;
		private bool autoTagEnabled;
		private bool showAutoTagAsItem;

		// 以下はファイルシステムの変更通知の管理をシンプルにするためのキューである
		private FileSystemWatcher fsWatcher;
		
		private Queue<Item> addedItem;

		/// <summary>
		/// Filled before ItemAdded fires; navigate empties all three queues after a reload, so
		/// entries never refer to a discarded list.
		/// </summary>
		public Queue<Item> AddedItem {
			get { return addedItem; }
		}
		
		private Queue<Item> updatedItem;
		
		public Queue<Item> UpdatedItem {
			get { return updatedItem; }
		}
		
		private Queue<Item> removedItem;

		public Queue<Item> RemovedItem {
			get { return removedItem; }
		}

		public event EventHandler ItemAdded;

		public event EventHandler ItemUpdated;

		public event EventHandler ItemRemoved;
		
		/// <summary>
		/// The watcher's handlers, which change the item lists, run on this object's thread.
		/// </summary>
		public System.ComponentModel.ISynchronizeInvoke SynchronizingObject {
			get { return fsWatcher.SynchronizingObject; }
			set { fsWatcher.SynchronizingObject = value; }
		}
		
		/// <summary>
		/// The watcher reports only file and folder name changes and stays off until navigate
		/// points it at a folder. category and keyIndex get an entry for every type up front, so
		/// lookups by a listed type always find a collection.
		/// </summary>
		public Core(){
			all = new List<Item>();
			category = new Dictionary<string,List<Item>>();
			path = null;
			location = null;
			curTag = null;
			curTagRe = null;
			keyIndex = new Dictionary<string, Dictionary<string, Item>>();
			
			addedItem = new Queue<Item>();
			updatedItem = new Queue<Item>();
			removedItem = new Queue<Item>();
			fsWatcher = new FileSystemWatcher();
			fsWatcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName;
			fsWatcher.EnableRaisingEvents = false;
			fsWatcher.Created += fsWatcher_Created;
			fsWatcher.Renamed += fsWatcher_Renamed;
			fsWatcher.Deleted += fsWatcher_Deleted;

			keyIndex.Add(String.Empty, new Dictionary<string, Item>());
			foreach (String type in ItemType.Types) {
				category.Add(type, new List<Item>());
				keyIndex.Add(type, new Dictionary<string, Item>());
			}
			
			taggingInfo = MetaFactory.CreateTagging();
			linkInfo = MetaFactory.CreateSymbolicLink();
		}
		
		/// <summary>
		/// Releases both metadata stores when the object is collected.
		/// </summary>
		~Core(){
			if (taggingInfo != null){
				taggingInfo.ClosePath();
			}
			if (linkInfo != null){
				linkInfo.ClosePath();
			}
		}
		
		private void fsWatcher_Created(object sender, FileSystemEventArgs e){
			// Handlers run on the SynchronizingObject's thread, or else a watcher thread, and may
			// arrive after navigate has turned raising off; such late events are dropped.
			if (!fsWatcher.EnableRaisingEvents) return;
			String path = e.FullPath;
			Item newItem;
			// The path may already be gone when the event is handled; then nothing is added.
			// Otherwise the new item takes the next index.
			if (Directory.Exists(path)) {
				newItem = new DirItem(all.Count, e.Name, path);
			}else if (File.Exists(path)) {
				newItem = new FileItem(all.Count, e.Name, path);
			}else{
				return;
			}
			all.Add(newItem);
			category[newItem.Type].Add(newItem);
			addedItem.Enqueue(newItem);
			ItemAdded(this, new EventArgs());
		}
		private void fsWatcher_Renamed(object sender, RenamedEventArgs e){
			if (!fsWatcher.EnableRaisingEvents) return;
			Item item = null;
			// Only files and then folders are searched by the old name, so renames of other
			// entries are ignored; the replacement keeps the old index and the old slot in its
			// category list.
			Item originalItem = findItemByName(ItemType.File, e.OldName);
			if (originalItem == null){
				originalItem = findItemByName(ItemType.Dir, e.OldName);
				if (originalItem == null){
					return;
				}
				item = new DirItem(originalItem.Index, e.Name, e.FullPath);
			}else{
				item = new FileItem(originalItem.Index, e.Name, e.FullPath);
			}
			all[originalItem.Index] = item;
			List<Item> list = category[originalItem.Type];
			list[list.IndexOf(originalItem)] = item;
			updatedItem.Enqueue(item);
			ItemUpdated(this, new EventArgs());
		}
		private void fsWatcher_Deleted(object sender, FileSystemEventArgs e){
			if (!fsWatcher.EnableRaisingEvents) return;
			// The item stays in all and in its category list and is only flagged, so the indexes
			// of other items stay valid.
			Item item = findItemByName(ItemType.File, e.Name);
			if (item == null){
				item = findItemByName(ItemType.Dir, e.Name);
				if (item == null){
					return;
				}
			}
			item.IsRemoved = true;
			removedItem.Enqueue(item);
			ItemRemoved(this, new EventArgs());
		}
		
		/// <summary>
		/// Linear search returning the first item of that type with the exact name, or null for a
		/// type with no list.
		/// </summary>
		private Item findItemByName(string type, string name){
			if (!category.ContainsKey(type)) return null;
			List<Item> list = category[type];
			foreach (Item item in list){
				if (item.Name == name){
					return item;
				}
			}
			return null;
		}
		
		// navigateメソッドで入力された有効なパスを取得する
		public String Path{
			get{ return path; }
		}

		public String LocationTitle{
			get {
				if (location == null){
					return String.Empty;
				}
				// The title is the text after the last '|' or directory separator, whichever is
				// later, e.g. "C:\a\b|red" gives "red" and "C:\a\b" gives "b".
				int i1 = location.LastIndexOf('|');
				int i2 = location.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
				if (i1 < 0 && i2 < 0){
					return location;
				}
				String title = location.Substring((i1 < i2) ? i2+1 : i1+1);
				// A location ending in a separator, such as "C:\", gives an empty title, so the
				// whole location is shown instead.
				if (title.Length == 0){
					return location;
				}
				return title;
			}
		}
		
		public String Location{
			get { return location; }
		}

		// navigateメソッドで入力された有効な指定タグを
		// 取得する
		public String Tag{
			get{ return curTag; }
		}

		// 現在表示している末端のリスト
		public List<Item> All{
			get{ return all; }
		}
		
		public bool AutoTagEnabled {
			get { return autoTagEnabled; }
			set {
				autoTagEnabled = value;
				// The flag is static on Item, so switching it changes Tag and AutoTag of every
				// item at once.
				Item.autoTaggingEnabled = autoTagEnabled;
			}
		}
		
		public bool ShowAutoTagAsItem {
			get { return showAutoTagAsItem; }
			set { showAutoTagAsItem = value; }
		}

		// 今のタグの状況における、カテゴリでのみ絞られた末端のリストを
		// 返す
		public List<Item> Category(String type){
			// Throws KeyNotFoundException for a type outside ItemType.Types.
			return category[type];
		}
		
		
		/// <summary>
		/// Only the contents are cleared; the dictionaries and lists themselves stay, so the
		/// constructor's per-type entries remain present.
		/// </summary>
		private void clearItemList(){
			all.Clear();
			keyIndex[String.Empty].Clear();
			foreach (String type in ItemType.Types) {
				category[type].Clear();
				keyIndex[type].Clear();
			}
		}
		
		/// <summary>
		/// The item goes into all and its category unconditionally; only the key lookups skip a key
		/// already present.
		/// </summary>
		private void regItem(String type, Item item){
			all.Add(item);
			category[type].Add(item);
			if (!keyIndex[String.Empty].ContainsKey(item.Key)){
				keyIndex[String.Empty].Add(item.Key, item);
			}
			if (!keyIndex[type].ContainsKey(item.Key)){
				keyIndex[type].Add(item.Key, item);
			}
		}
		
		// 新しい場所に場所を移動する
		// 戻り値はどういう変化があったか
		public UpdateFlags navigate(String loc){
			return navigate(loc, false);
		}
		public UpdateFlags navigate(String loc, bool forceReload){
			String newPath = null;
			String newTag = null;
			UpdateFlags flags = UpdateFlags.None;
			
			loc = loc.Trim();
			if (loc == String.Empty){
				return UpdateFlags.None;
			}
			// Only the first two '|' fields are used: fields[0] is the folder and fields[1], if
			// present, the tag, taken untrimmed.
			string[] fields = loc.Split('|');
			newPath = fields[0].Trim();
			do
			{
				// A raw first field equal to the stored path skips the check; anything else is
				// normalised and must exist, or the call returns None and changes nothing.
				if (fields[0] != path)
				{
					// パスをチェックしてから反映
					string parentDir = System.IO.Path.GetDirectoryName(newPath);
					// A drive root such as "C:" or "/" has no parent, and one trailing separator is
					// added so it means the root and not the drive's current folder.
					if (parentDir == null)
					{
						// newPathがルートディレクトリのパターンン
						newPath = System.IO.Path.GetFullPath(newPath.TrimEnd(System.IO.Path.DirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar);
					}
					else
					{
						// Rebuilding from the parent and the file name drops one trailing
						// separator, e.g. "C:\a\b\" becomes "C:\a\b".
						newPath = System.IO.Path.Combine(parentDir, System.IO.Path.GetFileName(newPath));
					}
					if (!Directory.Exists(newPath))
					{
						return UpdateFlags.None;
					}
					flags |= UpdateFlags.DirectoryChanged | UpdateFlags.LocationChanged;
				}
				// Leaving a tag, or switching to a different one, changes only the location.
				if (fields.Length == 1)
				{
					if (curTag != null)
					{
						flags |= UpdateFlags.LocationChanged;
					}
				}
				else
				{
					newTag = fields[1];
					if (newTag != curTag)
					{
						flags |= UpdateFlags.LocationChanged;
					}
				}
			} while (false);
			
			// With nothing changed and no forced reload, all state is left untouched.
			if (flags == UpdateFlags.None && !forceReload)
			{
				return flags;
			}
						
			// ディレクトリだけ取得
			string[] dirs = Directory.GetDirectories(newPath);
			
			// 反映
			path = newPath;
			curTag = newTag;
			curTagRe = null;
			if (newTag != null)
			{
				// The pattern matches the tag as a whole entry of the comma-and-space-joined
				// Item.Tag: for "red, blue", "red" matches at the start before ',' and "blue"
				// after a space at the end, while "re" does not match "red".
				curTagRe = new Regex(
					"( |^)" + Regex.Escape(newTag) + "(,|$)");
			}
			StringBuilder newLocation = new StringBuilder();
			newLocation.Append(path);
			if (newTag != null){
				newLocation.Append('|');
				newLocation.Append(newTag);
			}
			location = newLocation.ToString();
			// A pure tag change keeps the current items; filtering then goes through isInTag.
			if (flags == UpdateFlags.LocationChanged && !forceReload)
			{
				return flags;
			}
			
			// 以下はディレクトリが変わった時の処理
			fsWatcher.EnableRaisingEvents = false;
			fsWatcher.Path = path;
			
			clearItemList();
			taggingInfo.OpenPath(newPath);
			linkInfo.OpenPath(newPath);
			// Each folder, file and folder-link item built below adds its name's tags to the
			// shared AutoTagging, so after the loops AllTags holds the auto tags of this folder.
			Item.AutoTagging.Clear();
			
			foreach (string dirName in dirs)
			{
				Item item = new DirItem(all.Count, System.IO.Path.GetFileName(dirName), dirName);
				regItem(ItemType.Dir, item);
			}
			
			// ディレクトリのリンクを取得する
			foreach (string dirLinkName in linkInfo.GetNames(ItemType.DirLink))
			{
				String fullName = linkInfo.GetSymbolicLink(ItemType.DirLink, dirLinkName);
				Item item = new DirLinkItem(all.Count, dirLinkName, fullName);
				regItem(ItemType.DirLink, item);
			}
			
			// タグを取得する
			do
			{
				// Tag-type keys that are not yet registered tags are added through the key
				// "dummy", whose tagging is then emptied, so those keys also show up in GetTags.
				List<String> registeredTags = new List<string>(taggingInfo.GetTags());
				foreach (String tag in taggingInfo.GetKeys(ItemType.Tag))
				{
					if (!registeredTags.Contains(tag))
					{
						taggingInfo.AddTag("tag", "dummy", tag);
					}
				}
				taggingInfo.SetTagging("tag", "dummy", new String[0]);
				foreach (string tag in taggingInfo.GetTags())
				{
					Item item = new TagItem(all.Count, tag, taggingInfo);
					regItem(ItemType.Tag, item);
				}
			} while(false);
			
			foreach (string fileName in Directory.GetFiles(newPath))
			{
				Item item = new FileItem(all.Count, System.IO.Path.GetFileName(fileName), fileName);
				regItem(ItemType.File, item);
			}
			
			// ファイルのリンクを取得する
			foreach (string fileLinkName in linkInfo.GetNames(ItemType.FileLink))
			{
				String fileName =
					linkInfo.GetSymbolicLink(ItemType.FileLink, fileLinkName);
				Item item = new FileLinkItem(all.Count, fileLinkName, fileName);
				regItem(ItemType.FileLink, item);
			}
			
			// URLのリンクを取得する
			foreach (string urlLinkName in linkInfo.GetNames(ItemType.UrlLink))
			{
				String fileName =
					linkInfo.GetSymbolicLink(ItemType.UrlLink, urlLinkName);
				Item item = new UrlLinkItem(all.Count, urlLinkName, fileName);
				regItem(ItemType.UrlLink, item);
			}

			// Stored tagging is copied into RealTag for items found by type and key; keys with no
			// loaded item are skipped.
			foreach (String type in ItemType.Types)
			{
				String[] keys = taggingInfo.GetKeys(type);
				foreach (string key in keys)
				{
					if (keyIndex[type].ContainsKey(key))
					{
						keyIndex[type][key].RealTag = string.Join(", ", taggingInfo.GetTagging(type, key));
					}
				}
			}
			do
			{
				Dictionary<String, Item> allItems = keyIndex[String.Empty];
				// Untyped entries fill RealTag only for items whose combined Tag is still empty,
				// so typed tagging and auto tags win over them.
				foreach (String fileName in taggingInfo.GetKeys(String.Empty))
				{
					if (!allItems.ContainsKey(fileName) || allItems[fileName].Tag != String.Empty) continue;
					allItems[fileName].RealTag = string.Join(", ", taggingInfo.GetTagging(String.Empty, fileName));
				}
			} while(false);

			// While auto tags are on, auto tags gathered from this folder's names become tag items
			// only when no real tag of the same name exists.
			if (showAutoTagAsItem && autoTagEnabled)
			{
				String[] autoTags = Item.AutoTagging.AllTags;
				Dictionary<String, Item> tags = keyIndex[ItemType.Tag];
				foreach (string item in autoTags)
				{
					if (!tags.ContainsKey(item))
					{
						Item newItem = new TagItem(all.Count, item, taggingInfo);
						regItem(ItemType.Tag, newItem);
					}
				}
			}
			
			// Queued changes referred to the old lists, so they are dropped before the watcher is
			// turned back on.
			addedItem.Clear();
			updatedItem.Clear();
			removedItem.Clear();
			fsWatcher.EnableRaisingEvents = true;
			
			return flags;
		}
		
		// 渡されたインデックスに指示を出す。
		// ディレクトリ・タグリンクが指示された場合の戻り値は、
		// UpdateFlags.LocationChangedを渡し、それ以外のケースでは
		// UpdateFlags.None。
		public UpdateFlags executeItem(int index){
			// An out-of-range index does nothing and returns None.
			if (index < 0 || index >= all.Count) {
				return UpdateFlags.None;
				//backendは再描画させない
			}
			Item item = all[index];
			UpdateFlags flags = UpdateFlags.None;
			String execName = null;
			switch (item.Type) {
				case ItemType.Dir:
				case ItemType.DirLink:
					// The flags are fixed per type and do not reflect whether navigate actually
					// moved.
					flags = UpdateFlags.DirectoryChanged 
						| UpdateFlags.LocationChanged;
					navigate(item.FullName);
					break;
				case ItemType.Tag:
					flags = UpdateFlags.LocationChanged;
					// Selecting a tag keeps the folder and adds the tag, e.g. "C:\a" with tag
					// "red" gives "C:\a|red".
					navigate(path + '|' + item.Name);
					break;
				case ItemType.File:
				case ItemType.FileLink:
				case ItemType.UrlLink:
					execName = item.FullName;
					break;
			}
			
			if (execName != null){
				// Files and links are handed to Process.Start by their full name, which for a URL
				// link is its stored target.
				System.Diagnostics.Process.Start(item.FullName);
			}
			
			return flags;
		}
		
		// 親フォルダに戻る
		public UpdateFlags upDir(){
			String newLoc;
			// Inside a tag, going up only leaves the tag; otherwise it moves to the parent folder,
			// and at a root GetDirectoryName gives null and nothing happens.
			if (curTag != null){
				newLoc = path;
			}else{
				newLoc = System.IO.Path.GetDirectoryName(path);
				if (newLoc == null) return UpdateFlags.None;
			}
			return navigate(newLoc);
		}
		
		public bool isInTag(Item item){
			String tags = item.Tag;
			// With no tag selected every item counts as in the tag.
			if (curTagRe == null){
				return true;
			}else{
				return curTagRe.IsMatch(tags);
			}
		}
        
        public void renameItem(Item item, String newName){
        	// Files and folders are renamed only on disk; the lists follow through the watcher's
        	// Renamed handler.
        	switch (item.Type) {
        		case(ItemType.File):
        			System.IO.File.Move(System.IO.Path.Combine(path, item.Name), 
                                        System.IO.Path.Combine(path, newName));
        			break;
        		case(ItemType.Dir):
        			System.IO.Directory.Move(System.IO.Path.Combine(path, item.Name), 
                                             System.IO.Path.Combine(path, newName));
        			break;
        		case(ItemType.Tag):
        			bool conflict = false;
        			// Renaming onto an existing tag merges the two, so afterwards the old tag item
        			// is removed rather than replaced. The store keeps every tag name ever used, so
        			// only a tag item still listed counts.
        			foreach (Item tag in category[ItemType.Tag]) {
        				if (!tag.IsRemoved && tag.Name == newName){
        					conflict = true;
        					break;
        				}
        			}
        			// Each stored entry loses every copy of the old name and gains the new one
        			// once, e.g. ["a","b"] with "a" renamed to "b" becomes ["b"]; only the first
        			// loaded item of that type whose Name equals the key gets its RealTag
        			// refreshed and queued.
        			String searchKey = item.Name;
					// Untyped entries, which navigate reads as well, are rewritten too.
					foreach (String type in new List<String>(ItemType.Types) { String.Empty }) {
						foreach (String key in taggingInfo.GetKeys(type)) {
							List<String> tagging = new List<String>(taggingInfo.GetTagging(type, key));
							int size = tagging.Count;
							while (tagging.Contains(searchKey)) tagging.Remove(searchKey);
							if (tagging.Count != size){
								if (!tagging.Contains(newName)) tagging.Add(newName);
								taggingInfo.SetTagging(type, key, tagging.ToArray());
								if (type == String.Empty) continue;
								foreach (Item targetItem in category[type]){
									if (targetItem.Name == key){
										targetItem.RealTag = string.Join(", ", taggingInfo.GetTagging(type, key));
										updatedItem.Enqueue(targetItem);
										break;
									}
								}
							}
						}
					}
					if (conflict){ //removeItemの呼び出し
						// With a conflict the old tag item is flagged removed and its own tagging
						// cleared, since the existing tag of the new name now covers the rewritten
						// entries.
						item.IsRemoved = true;
						taggingInfo.SetTagging("tag", item.Name, new String[0]);
						removedItem.Enqueue(item);
						ItemRemoved(this, new EventArgs());
					}else{
						// The tag's own tags move to the new name, so the old name does not come back
						// as a registered tag on the next load.
						taggingInfo.SetTagging("tag", newName, taggingInfo.GetTagging("tag", item.Name));
						taggingInfo.SetTagging("tag", item.Name, new String[0]);
						// The new tag item takes the old index and list slot, so index lookups
						// stay valid.
						TagItem newItem = new TagItem(item.Index, newName, taggingInfo);
						newItem.RealTag = item.RealTag;
						all[item.Index] = newItem;
						List<Item> tagItems = category[ItemType.Tag];
						tagItems[tagItems.IndexOf(item)] = newItem;
						updatedItem.Enqueue(newItem);
						ItemUpdated(this, new EventArgs());
					}
					// Fires once more when other items had their tags rewritten.
					if (0 < updatedItem.Count){
						ItemUpdated(this, new EventArgs());
					}
        			break;
        		case(ItemType.FileLink):
        		case(ItemType.DirLink):
				case(ItemType.UrlLink):
					// The store's errors are rethrown as IOException with a message for the user,
					// keeping the original as the inner exception.
					try {
						linkInfo.Rename(item.Type, item.Name, newName);
					}catch(ItemNotFoundException exc){
						throw new IOException("内部エラーです。", exc);
					}catch(ItemAlreadyExistsException exc){
						throw new IOException("その名前はすでに存在しています。", exc);
					}
					// Like a renamed file, the link is replaced by a new item that keeps the old index.
					Item newLink = newLinkItem(item.Type, item.Index, newName, item.FullName);
					all[item.Index] = newLink;
					List<Item> links = category[item.Type];
					links[links.IndexOf(item)] = newLink;
					updatedItem.Enqueue(newLink);
					ItemUpdated(this, new EventArgs());
        			break;
        	}
        }
        
        /// <summary>
        /// The comma-separated input is trimmed and empty parts are dropped, e.g. "a, ,b " stores
        /// ["a","b"]; names the store did not know before this call also become new tag items at
        /// the end of the list. The do-while(false) body runs once.
        /// </summary>
        public void changeTag(Item item, string newTag)
        {
            do
            {
            	String[] parsed = newTag.Split(',');
            	List<String> latestTag = new List<String>();
            	List<String> newTags = new List<String>();
            	for (int i = 0; i < parsed.Length; i++) {
            		parsed[i] = parsed[i].Trim();
            		if (parsed[i].Length > 0) { 
            			latestTag.Add(parsed[i]);
            			// Checked before SetTagging stores the list, so names that are new to the
            			// store are still unknown at this point.
            			if (!taggingInfo.HasTag(parsed[i])) {
            				newTags.Add(parsed[i]);
            			}
            		}
            	}
            	taggingInfo.SetTagging(item.Type, item.Key, latestTag.ToArray());
            	// RealTag is read back from the store rather than built from the input.
            	item.RealTag = string.Join(", ", taggingInfo.GetTagging(item.Type, item. Key));
	            if (newTags.Count > 0)
	            {
	            	foreach(String tag in newTags)
					{
	            		TagItem newItem = new TagItem(all.Count, tag, taggingInfo);
	            		regItem(ItemType.Tag, newItem);
	            		addedItem.Enqueue(newItem);
	            	}
	            	ItemAdded(this, new EventArgs());
	            }
				updatedItem.Enqueue(item);
				ItemUpdated(this, new EventArgs());
            } while(false);
        }
        
        // type: {filelink, dirlink, urllink}
        // path: ファイル
        // name: 「新しいリンク」とかになる
        public void makeLink(String type, String path, String name)
        {
        	switch (type) {
        		case(ItemType.FileLink):
        		case(ItemType.DirLink):
        		case(ItemType.UrlLink):
        			break;
        		default:
        			return;
        	}
        	
        	String newName = name.Trim();
        	int count = 0;
        	String[] items = linkInfo.GetNames(type);
        	
        	// Each collision restarts the scan over all names, since a numbered candidate may
        	// match an earlier one; e.g. with "New" and "New (1)" taken, the result is "New (2)".
        	for (bool again = false; ; again = false) {
        		foreach (String item in items) {
        			if (item == newName) {
        				again = true;
        				newName = name + " (" + (++count) + ")";
        				break;
        			}
        		}
        		if (!again) break;
        	}
        	
			linkInfo.AddLink(type, newName, path);
			
			// The item's full name is the target as the store reports it after AddLink.
			Item newItem = newLinkItem(type, all.Count, newName, linkInfo.GetSymbolicLink(type, newName));
			regItem(type, newItem);
			addedItem.Enqueue(newItem);
			ItemAdded(this, new EventArgs());
        }
        
        // type: {filelink, dirlink, urllink}; any other type gives null.
        private Item newLinkItem(String type, int index, String name, String fullName)
        {
			Item newItem = null;
			switch(type)
			{
				case(ItemType.FileLink):
					newItem = new FileLinkItem(index, name, fullName);
					break;
				case(ItemType.DirLink):
					newItem = new DirLinkItem(index, name, fullName);
					break;
				case(ItemType.UrlLink):
					newItem = new UrlLinkItem(index, name, fullName);
					break;
			}
			return newItem;
        }
        
        /// <summary>
        /// Closing both stores first and forcing the reload makes navigate reopen them and rebuild
        /// every list for the same location.
        /// </summary>
        public void refresh(){
        	taggingInfo.ClosePath();
        	linkInfo.ClosePath();
        	navigate(location, true);
        }
        
        public void deleteItem(Item item){
        	// File and folder deletions reach the lists only through the watcher's Deleted
        	// handler; a folder is deleted with its contents.
        	switch (item.Type) {
        		case(ItemType.File):
        			System.IO.File.Delete(item.FullName);
        			break;
        		case(ItemType.Dir):
        			System.IO.Directory.Delete(item.FullName, true);
        			break;
        		case(ItemType.DirLink):
        		case(ItemType.FileLink):
        		case(ItemType.UrlLink):
        			linkInfo.RemoveLink(item.Type, item.Name);
        			item.IsRemoved = true;
        			removedItem.Enqueue(item);
        			ItemRemoved(this, new EventArgs());
        			break;
        		case(ItemType.Tag):
        			// As in renameItem, the tag is stripped from every stored entry, and the first
        			// matching loaded item for each changed key is refreshed and queued.
        			String searchKey = item.Name;
					// Untyped entries, which navigate reads as well, are rewritten too.
					foreach (String type in new List<String>(ItemType.Types) { String.Empty }) {
						foreach (String key in taggingInfo.GetKeys(type)) {
							List<String> tagging = new List<String>(taggingInfo.GetTagging(type, key));
							int size = tagging.Count;
							while (tagging.Contains(searchKey)) tagging.Remove(searchKey);
							if (tagging.Count != size){
								taggingInfo.SetTagging(type, key, tagging.ToArray());
								if (type == String.Empty) continue;
								foreach (Item targetItem in category[type]){
									if (targetItem.Name == key){
										targetItem.RealTag = string.Join(", ",
										                                 taggingInfo.GetTagging(type, key));
										updatedItem.Enqueue(targetItem);
										break;
									}
								}
							}
						}
					}
        			// The tag item is flagged rather than removed and its own tagging is cleared;
        			// then the removal and any updates are signalled.
        			item.IsRemoved = true;
					taggingInfo.SetTagging("tag", item.Name, new String[0]);
					removedItem.Enqueue(item);
        			ItemRemoved(this, new EventArgs());
					if (0 < updatedItem.Count){
						ItemUpdated(this, new EventArgs());
					}
        			break;
        	}
        }
	}
}
