/*
 * Holds the one metadata folder currently open in static fields shared by every TaggingInfo and
 * SymbolicLinkInfo. Opening a different folder, or calling Close, first writes pending changes as
 * telvimex.miml in the previous folder. Callers set Modified after each edit so that this save
 * happens.
 */
using System;
using System.IO;

using TelviMex.Meta;

namespace TelviMex.Meta.Simple
{
	public class MetaInfo
	{
		static IMetaInfoReader mir;
		static String currentPath;
		public static bool Modified;

		public static TaggingModel GetTagging(String path) {
			try {
				open (path);
				return mir.TaggingModel;
			} catch {
				// On any failure, including a bad file, this returns a new empty model that mir
				// does not hold, so edits to it are not saved.
				return new TaggingModel ();
			}
		}

		public static SymbolicLinkModel GetSymbolicLink(String path){
			try {
				open (path);
				return mir.SymbolicLinkModel;
			} catch {
				return new SymbolicLinkModel ();
			}
		}
		
		private static void open(String path) {
			if (mir != null && Modified) {
				save ();
			}
			Modified = false;

			// If the same folder is already loaded, the in-memory models are kept. Paths are
			// compared as plain strings.
			if (mir != null && currentPath == path) {
				return;
			}
			if ( File.Exists (Path.Combine (path, "telvimex.miml")) ) {
				mir = new TelviMex.Meta.Miml.MimlReader (Path.Combine (path, "telvimex.miml"));
				Modified = false;
			} else if ( File.Exists (Path.Combine (path, "telvimex.metainfo")) ) {
				// Older formats are marked modified so that the next save converts them to
				// telvimex.miml.
				mir = new Meta.Simple.OldMetaInfoReader (Path.Combine (path, "telvimex.metainfo"));
				Modified = true;
			} else if ( File.Exists (Path.Combine (path, "telvimex.tagdata")) ) {
				mir = new Meta.Simple.OldMetaInfoReader (Path.Combine (path, "telvimex.tagdata"));
				Modified = true;
			} else {
				mir = new NullMetaInfoReader ();
				Modified = false;
			}
			currentPath = path;
		}
		
		public static void Close () {
			if (mir != null && Modified) {
				save ();
			}
			mir = null;
			Modified = false;
		}
		
		private static void save () {
			Miml.MimlWriter mw = new Miml.MimlWriter ();
			mw.TaggingModel = mir.TaggingModel;
			mw.SymbolicLinkModel = mir.SymbolicLinkModel;
			mw.Write (Path.Combine (currentPath, "telvimex.miml"));
		}

		private MetaInfo ()
		{
		}
	}
}
