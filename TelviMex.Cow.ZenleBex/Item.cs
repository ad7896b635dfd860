/*
 * Represents one list entry (a file, folder, tag or link) with its name, full name, type string,
 * index and display data such as size, file type and dates. Subclasses fill that data from the
 * disk or the tagging store in their constructors. Folder, file and folder-link items also derive
 * auto tags through the single static AutoTagging shared by all items. Tag merges the stored tags
 * with those auto tags depending on the static autoTaggingEnabled flag, which Core sets.
 */
using System;
using System.IO;
using Microsoft.Win32;
using TelviMex.Meta;

namespace TelviMex.Cow.ZenleBex
{
	// アイテムクラスの定義
	public class Item
	{
		/// <summary>
		/// Shared by every item; it collects the auto tags of all items built since its last Clear.
		/// </summary>
		internal static AutoTagging AutoTagging;
		
		static Item(){
			AutoTagging = new AutoTagging(new AutoTaggingSetting());
		}
		
		/// <summary>
		/// Static, so one setting covers every item.
		/// </summary>
		public static bool autoTaggingEnabled = true;
		
		protected string name;		// ファイル/タグ/リンク名
		protected string fullname;	// ファイル/タグ/リンク名
		protected string type;		// ファイル、タグ、リンクの別
		protected int index;		// アイテムの固有番号
		
		protected string size;		// ファイルサイズの文字列
		protected long length;		// ファイルサイズ
		
		protected string fileType;	// レジストリから取得したファイルの種類
		
		/// <summary>
		/// Holds only stored tags; auto tags are kept apart in autoTag and combined by Tag.
		/// </summary>
		protected string tag;		// 後でアクセスをしやすいようにするためにキャッシュも兼ねる
		protected string autoTag;
        
		protected DateTime createDate;	// アイテム生成日時
		protected DateTime updateDate;	// アイテム更新日時
		
		public bool IsRemoved = false;
		
		// 呼び出し元階層を上がるに比例して引数のファイル名の
		// 完全パス名が必要になる
		public Item(int index, string type, string name) : 
			this(index, type, name, name)
		{}
			
		/// <summary>
		/// Every string field starts empty, so Tag and the display getters never see null.
		/// </summary>
		public Item(int index, string type, string name, string fullname)
		{
			this.index = index;
			this.type = type;
			this.name = name;
			this.fullname = fullname;
			size = "";
			length = 0;
			fileType = "";
			tag = "";
			autoTag = "";
			IsRemoved = false;
		}

		// 　ファイルサイズを指定すると、単位も含めたサイズの文字列を返す
		// 逆に、ここで作ったサイズ文字列から元のサイズなパース
		// する機能は特に作っていない
		public static string GetSizeStr(long length)
		{
			// The thresholds are 1024 cubed, squared and once; "#.#" drops a zero decimal, e.g.
			// 1536 gives "1.5 KB" and 1048576 gives "1 MB", while 1023 stays in bytes.
			String sizeS = null;
			if (length >= 0x40000000) {
				sizeS = string.Format("{0:#.#} GB", length / 1024.0 / 1024 / 1024);
			} else if (length >= 0x100000){
				sizeS = string.Format("{0:#.#} MB", length / 1024.0 / 1024);
			} else if (length >= 0x400) {
				sizeS = string.Format("{0:#.#} KB", length / 1024.0);
			} else {
				sizeS = String.Format("{0} バイト", length);
			}
			return sizeS;
		}
		
		// FileInfo系の情報を取得する関数
		// この項目が呼ばれた時点では、関連した
		// ファイルがすでに消えていて、FileInfo情報が
		// なくなっている可能性がある。
		protected void setFileInfo()
		{
			// Any exception ends the lookup and leaves the fields not yet set at their defaults.
			try {
				FileInfo info = new FileInfo(fullname);
				length = info.Length;
				size = GetSizeStr(length);
				createDate = info.CreationTime;
				updateDate = info.LastWriteTime;
				// The last dot is searched in the file name alone, so a dotted folder name does not
				// give an extensionless file an extension.
				String fileName = Path.GetFileName(fullname);
				int dotIndex = fileName.LastIndexOf(".");
				if (dotIndex == -1) {
					fileType = "ファイル";
				} else {
					// The key includes the dot, e.g. ".txt", as the extension keys under
					// HKEY_CLASSES_ROOT are named.
					String key = fileName.Substring(dotIndex);
					
					// Check FileType
					RegistryKey extensionKey = 
						Registry.ClassesRoot.OpenSubKey(key);
					if (extensionKey != null){
						String value = (String) extensionKey.GetValue("");
						if (value != null) {
							RegistryKey classKey =
								Registry.ClassesRoot.OpenSubKey(value);
							if (classKey != null){
								// これがファイルの説明になる
								fileType = (String) classKey.GetValue("");
								classKey.Close();
							}
						}
						extensionKey.Close();
					}

					// Fallback
					if (String.IsNullOrEmpty(fileType)) {
						// '.'の部分を除いた複写
						fileType = key.Substring(1) + "ファイル";
					}
				}
			} catch {}
		}
		protected void setDirInfo()
		{
			try {
				DirectoryInfo info = new DirectoryInfo(fullname);
				createDate = info.CreationTime;
				updateDate = info.LastWriteTime;
			} catch {}
		}
		
		protected void genAutoTag(string name)
		{
			autoTag = string.Join(", ", AutoTagging.getTags(name));
		}

		public string Type{
			get{ return type; }
		}

		public string Name{
			get{ return name; }
		}

		public string FullName{
			get{ return fullname; }
		}

		public int Index{
			get{ return index; }
		}

		public string Size{				// ファイルサイズに対するアクセス
			get{ return size; }
		}
		public long Length{
			get { return length; }
		}

		public string FileType{			// ファイルタイプに対するアクセス
			get{ return fileType; }
		}

		public virtual string Key{
			get{ return name; }       //現在はnameを返す
		}

		public string Tag{
			get{
				// E.g. stored "a" and auto "txt" give "a, txt"; with auto tagging off, only "a".
				if(!autoTaggingEnabled || autoTag.Length==0){
					return tag;
				}
				if(tag.Length==0){
					return autoTag;
				}
				return tag + ", " + autoTag;
			}
		}
		public string RealTag{
			get{ return tag; }
			// null becomes empty and surrounding whitespace is trimmed.
			set{ tag = nonNull(value).Trim(); }
		}
		
		public string AutoTag{
			get{
				if(autoTaggingEnabled){
					return autoTag;
				}else{
					return string.Empty;
				}
			}
		}

		public DateTime CreateDate{
			get{ return createDate; }
			set{ createDate = value; }
		}
		
		public virtual string CreateDateS{
			get{
				return createDate.ToShortDateString() + " " +
					createDate.ToLongTimeString();
			}
		} // TagItemの場合は""を返す

		public DateTime UpdateDate{
			get{ return updateDate; }
			set{ updateDate = value; }
		}

		public virtual string UpdateDateS{
			get{
				return updateDate.ToShortDateString() + " " +
					updateDate.ToLongTimeString();
			}
		}
		
		public virtual string StatusText{
			get{ return ""; }
		}
		
		private String nonNull(String s){
			if (s == null) {
				return "";
			} else {
				return s;
			}
		}
	}
	
	public class TagItem : Item
	{
		private ITaggingInfo taggingInfo;
		
		/// <summary>
		/// The type "tag" equals ItemType.Tag, under which Core files the item.
		/// </summary>
		public TagItem(int index, string name, ITaggingInfo taggingInfo):
			base(index, "tag", name)
		{
			fileType = "タグ";
			this.taggingInfo = taggingInfo;
		}
		
		public override string CreateDateS{
			get{ return ""; }
		}
		
		public override string UpdateDateS{
			get{ return ""; }
		}
		
		public override string StatusText{
			// The count is asked from the tagging store on every read.
			get{ return string.Format(
				"タグ  {0}個のアイテム", taggingInfo.GetTaggedItemCount(name)); }
		}
	}
	
	// ここからは、Itemクラスの具象クラスである。
	public class ItemType
	{
		public const String File = "file";
		public const String Dir = "dir";
		public const String Tag = "tag";
		public const String FileLink = "filelink";
		public const String DirLink = "dirlink";
		public const String UrlLink = "urllink";
		
		private static String[] types;
		static ItemType(){
			// Core creates its per-type lists and copies stored tags by walking the types in this
			// order.
			types = new string[] {File, Dir, Tag, FileLink, DirLink, UrlLink};
		}
		
		public static String[] Types{
			get{ return types; }
		}
	}

	public class DirItem : Item
	{
		public DirItem(int index, string name, string fullName):
			base(index, "dir", name, fullName){
			fileType = "フォルダ";
			setDirInfo();
			genAutoTag(name);
		}
		public override string StatusText{
			get{ return string.Format("フォルダ  更新日：{0}", UpdateDateS); }
		}
	}

	public class DirLinkItem : Item
	{
		public DirLinkItem(int index, string name, string fullName):
			base(index, "dirlink", name, fullName){
			fileType = "フォルダリンク";
			setDirInfo();
			// Auto tags come from the target folder's name, not from the link's own name.
			genAutoTag(Path.GetFileName(fullName));
		}
		public override string StatusText{
			get{ return string.Format("フォルダ  リンク先：{0}  更新日：{1}",
			                          fullname, UpdateDateS); }
		}
	}
	
	public class UrlLinkItem : Item
	{
		public UrlLinkItem(int index, string name, string fullName):
			base(index, "urllink", name, fullName){
			// URL links read no disk information and get no auto tags.
			fileType = "URLリンク";
		}
		public override string CreateDateS{
			get{ return ""; }
		}
		
		public override string UpdateDateS{
			get{ return ""; }
		}
		public override string StatusText{
			get{ return string.Format("URLリンク  リンク先：{0}", fullname); }
		}
	}
	
	public class FileItem : Item
	{
		public FileItem(int index, string name, string fullName):
			base(index, "file", name, fullName){
			// File information is read before the auto tags; a failure there leaves the defaults.
			setFileInfo();
			genAutoTag(name);
		}
		public override string StatusText{
			// "#,##0" adds group separators, e.g. 1234567 prints as "1,234,567".
			get{ return string.Format("{0}  サイズ：{1:#,##0} byte  更新日：{2}",
									  fileType, length, UpdateDateS); }
		}
	}
}
