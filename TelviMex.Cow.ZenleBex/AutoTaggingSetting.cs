/*
 * Pulls tag words out of names: the text between a configured opening bracket and the nearest of
 * its closing characters, and the lowercased text after the last dot. AutoTaggingSetting holds the
 * bracket table and two switches, and AutoTagging reads them in getTags. getTags returns the tags
 * of one name and also adds each new tag to AllTags, which keeps every distinct tag seen since the
 * last Clear.
 */
using System;
using System.Collections.Generic;

namespace TelviMex.Cow.ZenleBex
{
	// 括弧で囲まれているかを探すための定義
	class BracketDefinition
	{
		public char Start {
			get { return start; }
		}
		public char[] Ends {
			get { return ends; }
		}
		
		private char start;
		private char[] ends;
		
		public BracketDefinition(char start, char[] ends)
		{
			this.start = start;
			this.ends = ends;
		}
		
		/// <summary>
		/// Returns how many characters lie between the start at offset and the nearest closing
		/// character after it, or -1 when none follows; e.g. "a(bc)d" with offset 1 searches from
		/// 2, finds ')' at 4 and returns 2. A closer right after the start gives 0.
		/// </summary>
		public int match(String str, int offset){
			offset += 1;
			int min = str.Length + 1;
			foreach (char end in ends) {
				int e = str.IndexOf(end, offset);
				if (e != -1) {
					min = Math.Min(min, e - offset);
				}
			}
			if (min == str.Length + 1) return -1;
			return min;
		}
	}


	class AutoTaggingSetting{
		// 本当はプロパティーでは無い方がはるかに楽にコードが書けるが
		// ユーザが実行中に設定を変更することを可能にするために
		// あえてプロパティーを使って書いた
		public Dictionary<char, BracketDefinition> BracketsDefs {
			get { return bracketsDefs; }
		}
		public bool FileExtensionAsTag = true;
		public bool BracketsAsTag = true;
		
		private Dictionary<char, BracketDefinition> bracketsDefs =
			new Dictionary<char, BracketDefinition>();
		
		/// <summary>
		/// Round and square brackets accept either the ASCII or the full-width closer, so "(x）"
		/// still yields "x". Adding the same start character twice throws from Dictionary.Add.
		/// </summary>
		public AutoTaggingSetting(){
			char[] roundEnds = new char[]{')', '）'};
			addBracketsDef('(', roundEnds);
			addBracketsDef('（', roundEnds);
			
			char[] squareEnds = new char[]{']', '］'};
			addBracketsDef('[', squareEnds);
			addBracketsDef('［', squareEnds);
			
			addBracketsDef('【', new char[]{'】'});
			addBracketsDef('「', new char[]{'」'});
		}

		public void addBracketsDef(char start, char[] ends){
			bracketsDefs.Add(start, new BracketDefinition(start, ends));
		}
	}
	
	// 文字列からタグとして使える文字列を抜き出してくる
	class AutoTagging{
		private AutoTaggingSetting setting;
		private List<String> allTags;
		
		public String[] AllTags {
			get { return allTags.ToArray(); }
		}
		
		public void Clear(){
			allTags = new List<String>();
		}
		
		public AutoTagging(AutoTaggingSetting setting){
			if (setting == null){
				throw new ArgumentException("setting がnull");
			}
			this.setting = setting;
			this.Clear();
		}
		
		public String[] getTags(String str){
			List<String> tags = new List<String>();
			if (setting.BracketsAsTag){
				// The last character is never tried as a start, since no closer can follow it;
				// every start found yields its own tag, e.g. "[a][b]" gives "a" and "b".
				for (int i = 0; i < str.Length-1; i++){
					if (setting.BracketsDefs.ContainsKey(str[i])){
						int ind = setting.BracketsDefs[str[i]].match(str, i);
						if (ind != -1) {
							String tag = str.Substring(i+1, ind);
							if (tag.Length > 0){
								tags.Add(tag);
								if (!allTags.Contains(tag)) allTags.Add(tag);
							}
						}
					}
				}
			}
			if (setting.FileExtensionAsTag){
				int ind = str.LastIndexOf(".");
				// A trailing dot or a name without a dot yields no tag; "Song.MP3" gives "mp3".
				if (ind != -1 && ind < str.Length-1) {
					String tag = str.Substring(ind + 1).ToLower();
					if (tag.Length > 0){
						tags.Add(tag);
						if (!allTags.Contains(tag)) allTags.Add(tag);
					}
				}
			}
			return tags.ToArray();
		}
	}
}
