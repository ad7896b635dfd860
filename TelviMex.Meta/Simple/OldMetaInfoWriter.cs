/*
 * Writes the older tab-separated metadata format that OldMetaInfoReader parses, starting with the
 * version 1 header line.
 */
using System;
using System.IO;

using TelviMex.Meta;

namespace TelviMex.Meta.Simple {
	class OldMetaInfoWriter {
		private TaggingModel taggingModel;
		private String path;
		private StreamWriter sw;

		public OldMetaInfoWriter (String path) {
			this.path = path;
		}

		public void setTaggingModel (TaggingModel taggingModel){
			this.taggingModel = taggingModel;
		}

		public void write () {
			try {
				sw = new StreamWriter (path);
				sw.WriteLine ("*TelviMexDB\tVersion\t1");
			} finally {
				if ( sw != null ) {
					sw.Close ();
					sw = null;
				}
			}
		}

		/// <summary>
		/// Writes a *TagTag section from namespace "tag" and a *FileTag section from the empty
		/// namespace. Each item gets one line: its name, a tab, then its tags joined by a comma and
		/// a space. Items without tags are skipped, and nothing is written unless sw is open.
		/// </summary>
		private void writeTaggingInfo (TaggingInfo taggingInfo) {
			if (sw == null) return;

			sw.WriteLine ("*TagTag");
			foreach ( String tag in taggingInfo.GetKeys ("tag") ) {
				String[] tags = taggingInfo.GetTagging ( "tag", tag );
				if (tags.Length > 0) {
					sw.WriteLine (tag + "\t" + String.Join(", ", tags));
				}
			}
			sw.WriteLine ("*FileTag");
			foreach ( String key in taggingInfo.GetKeys ("") ) {
				String[] tags = taggingInfo.GetTagging ( "", key );
				if (tags.Length > 0) {
					sw.WriteLine (key + "\t" + String.Join (", ", tags));
				}
			}
		}
	}
}
