/*
 * Loads the older tab-separated metadata file into fresh tagging and link models, all within the
 * constructor. The file is an optional version header followed by starred section lines in a fixed
 * order: *DirLink, *FileLink, *UrlLink, *TagTag, *FileTag. The field line always holds the current
 * unread line, so each section loop stops on the next star line and leaves it for the following
 * check.
 */
using System;
using System.IO;

using TelviMex.Meta;

namespace TelviMex.Meta.Simple {
	public class OldMetaInfoReader : IMetaInfoReader
	{
		TaggingModel taggingModel;
		SymbolicLinkModel linkModel;

		StreamReader sr = null;
		String directory = null;
		String line;
		static byte SECTION_DIR_LINK = 0;
		static byte SECTION_FILE_LINK = 1;
		static byte SECTION_URL_LINK = 2;
		static byte SECTION_TAG_TAG = 3;
		static byte SECTION_FILE_TAG = 4;



		public OldMetaInfoReader (String filePath)
		{
			taggingModel = new TaggingModel ();
			linkModel = new SymbolicLinkModel ();

			try {
				sr = new StreamReader (filePath);
				directory = Path.GetDirectoryName (filePath);

				int version = this.getVersion ();
				// With a version header, the first section line is still unread. Without one,
				// getVersion has already read that line into line, and it is treated as a section
				// marker.
				if (version >= 1) {
					line = sr.ReadLine ();
				}
				this.readSymbolicLink ();
				this.readTagging ();
			} finally {
				if (sr != null) {
					try {
						sr.Close ();
					} catch {
					}
				}
			}
		}

		public TaggingModel TaggingModel {
			get {
				return this.taggingModel;
			}
		}

		public SymbolicLinkModel SymbolicLinkModel {
			get {
				return this.linkModel;
			}
		}

		private int getVersion ()
		{
			if (sr == null) return 0;
			line = sr.ReadLine ();
			if (line == null) return 0;
			String[] fld = line.Split ('\t');
			if (fld.Length < 3 || !fld [0].Equals ("*TelviMexDB") || !fld [1].Equals ("Version")) {
				return 0;
			}
			// A non-numeric version throws FormatException, which leaves the constructor after the
			// reader is closed.
			return int.Parse (fld [2]);
		}

		private void readSymbolicLink ()
		{
			if (sr == null) return;

			// Sections are visited only forward: a file with *FileLink before *DirLink reads
			// FileLink, stops at *DirLink and never returns to it.
			for (int section = SECTION_DIR_LINK; section <= SECTION_URL_LINK; section++) {
				if (section == SECTION_DIR_LINK && !(line == "*DirLink"))
					continue;
				if (section == SECTION_FILE_LINK && !(line == "*FileLink"))
					continue;
				if (section == SECTION_URL_LINK && !(line == "*UrlLink"))
					continue;

				while (((line = sr.ReadLine ()) != null)) {
					if (line == "")
						continue;
					if (line [0] == '*')
						break;

					String[] fields = line.Split ('\t');
					if (fields.Length < 1 || fields [0] == "")
						continue;

					String name;
					// With a single field, that field is the target, and the name is its file name
					// part. URLs use the whole value, as does a path whose file name part is
					// empty, such as one ending in a separator. A second field, when present, is
					// the name.
					if (fields.Length == 1) {
						if (section == SECTION_URL_LINK)
							name = fields [0];
						else
							name = Path.GetFileName (fields [0]);
						if (name == "")
							name = fields [0];
					} else {
						name = fields [1];
					}

					// Directory and file links are kept only if the target exists now; URLs are
					// always kept.
					if (section == SECTION_DIR_LINK && Directory.Exists (fields [0])) {
						linkModel.AddLink ("dirlink", name, fields [0]);
					} else if (section == SECTION_FILE_LINK && File.Exists (fields [0])) {
						linkModel.AddLink ("filelink", name, fields [0]);
					} else if (section == SECTION_URL_LINK) {
						linkModel.AddLink ("urllink", name, fields [0]);
					}
				}
			}
		}

		private void readTagging ()
		{
			if (sr == null)
				return;

			for (int section = SECTION_TAG_TAG; section <= SECTION_FILE_TAG; section++) {
				if (section == SECTION_TAG_TAG && !(line == "*TagTag"))
					continue;
				if (section == SECTION_FILE_TAG && !(line == "*FileTag"))
					continue;

				while (((line = sr.ReadLine ()) != null)) {
					if (line == "")
						continue;
					if (line [0] == '*')
						break;

					String[] fields = line.Split ('\t');
					if (fields.Length < 2 || fields [0] == "" || fields [1] == "")
						continue;

					String nameSpace = null;
					if (section == SECTION_TAG_TAG)
						nameSpace = "tag";
					else if (section == SECTION_FILE_TAG) {
						// The item is looked up first relative to this file's folder, then as an
						// absolute path. Anything found in neither place is taken as a URL.
						if (File.Exists (this.directory + Path.DirectorySeparatorChar + fields [0]))
							nameSpace = "file";
						else if (Directory.Exists (this.directory + Path.DirectorySeparatorChar + fields [0]))
							nameSpace = "dir";
						else if (File.Exists (fields [0])) {
							nameSpace = "filelink";
						} else if (Directory.Exists (fields [0])) {
							nameSpace = "dirlink";
						} else {
							nameSpace = "urllink";
						}
					}

					// Tags are comma-separated and trimmed, so "a, b" gives a and b.
					foreach (String data in fields[1].Split(',')){
						taggingModel.AddTagging (nameSpace, fields [0].Trim (), data.Trim ());
					}
				}
			}
		}
	}
}
