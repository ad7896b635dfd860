/*
 * Tagging service over the shared MetaInfo folder state. OpenPath fetches the folder's tagging
 * model and must be called first; reads then forward to that model. Each change sets
 * MetaInfo.Modified, so the next folder switch or Close writes it to disk.
 */
using System;
using System.Collections.Generic;

using TelviMex.Meta;

namespace TelviMex.Meta.Simple
{
	public class TaggingInfo : ITaggingInfo
	{
		TaggingModel tm;
		
		public TaggingInfo()
		{
			this.tm = null;
		}
		
		public void OpenPath(String path) {
			tm = MetaInfo.GetTagging (path);
		}
		
		public void ClosePath() {
			MetaInfo.Close();
		}
		
		public void BeginUpdate() {
			throw new Exception("The method or operation is not implemented.");
		}

		public void EndUpdate() {
			throw new Exception("The method or operation is not implemented.");
		}
		
		public String[] GetTagging(String nameSpace, String item){
			return tm.GetTaggings (nameSpace, item);
		}
		public String[] GetKeys (String nameSpace) {
			return tm.GetItems (nameSpace);
		}
		
		public String[] GetTags(){
			return tm.GetTags();
		}
		
		public void Dispose(){
			MetaInfo.Close();
		}
		
		public void SetTagging(String nameSpace, String item, String[] newTags){

			// Takes two copies of the current tags: oldtags answers membership, and deltags loses
			// every tag that is kept, leaving those to remove. For example, current a,b with new
			// b,c adds c and removes a. Modified is set only if something changed.
			List<String> oldtags = new List<String> (tm.GetTaggings (nameSpace, item));
			List<String> deltags = new List<String> (tm.GetTaggings (nameSpace, item));
			foreach (String tag in newTags) {
				if (oldtags.Contains (tag)) {
					deltags.Remove (tag);
				} else {
					tm.AddTagging (nameSpace, item, tag);
					MetaInfo.Modified = true;
				}
			}
			foreach (String tag in deltags) {
				tm.RemoveTagging (nameSpace, item, tag);
				MetaInfo.Modified = true;
			}
		}
		
		public void AddTag(String nameSpace, String item, String tag){
			tm.AddTagging (nameSpace, item, tag);
			MetaInfo.Modified = true;
		}
		public int GetTaggedItemCount(String tag){
			// An unknown tag gives index -1, which GetRefCount maps to 0.
			int tagIndex = tm.GetTagIndex(tag);
			return tm.GetRefCount(tagIndex);
		}
		public int[] GetTaggedItemCounts(){
			return tm.GetRefCounts();
		}
		public bool HasTag(String tag){
			return tm.HasTag (tag);
		}
	}
}
