using System;
using System.IO;
using System.Xml;
using TelviMex.Meta;

namespace TelviMex.Meta.Miml
{
	/// <summary>
	/// Reads a telvimex.miml file into fresh tagging and link models; the whole file is parsed in
	/// the constructor and the reader is closed before it returns.
	/// </summary>
	public class MimlReader : IMetaInfoReader
	{
		TaggingModel tm;
		SymbolicLinkModel slm;

		public TaggingModel TaggingModel {
			get {
				return this.tm;
			}
		}
		public SymbolicLinkModel SymbolicLinkModel {
			get {
				return this.slm;
			}
		}

		public MimlReader (String path)
		{
			tm = new TaggingModel ();
			slm = new SymbolicLinkModel ();

			XmlReaderSettings settings = new XmlReaderSettings ();
			settings.ConformanceLevel = ConformanceLevel.Fragment;
			settings.IgnoreWhitespace = true;

			using (XmlReader r = XmlReader.Create (path, settings)) {
				r.GetAttribute ("version");
								
				// A file whose first element is not miml leaves both models empty rather than
				// failing.
				if (!r.IsStartElement ("miml")) return;
				if (r.IsEmptyElement) {
					r.ReadElementString ();
					return;
				}
				r.ReadStartElement ("miml");
				while (r.IsStartElement ()) {
					if (r.IsStartElement ("link")) {
						readLink (r);
					}
					else if (r.IsStartElement ("tagging")) {
						readTagging (r);
					} else {
						// Unknown child elements are skipped whole, with any elements inside them, so
						// later link and tagging blocks are still read.
						r.Skip ();
					}
				}
				r.ReadEndElement ();
			}
		}

		private void readLink (XmlReader xr)
		{
			// An empty link element has no items and no end tag, so it is consumed whole here.
			if (xr.IsEmptyElement) {
				xr.ReadElementContentAsString ();
				return;
			}

			// The type attribute becomes the namespace for every item in this block.
			string nameSpace = xr.GetAttribute ("type");
			xr.ReadStartElement ("link");
			while (xr.IsStartElement ("item")) {
				String name = xr.GetAttribute ("name");
				String path = xr.GetAttribute ("path");
				slm.AddLink (nameSpace, name, path);
				xr.ReadElementContentAsString ();
			}
			xr.ReadEndElement ();
		}

		private void readTagging (XmlReader xr)
		{
			if (xr.IsEmptyElement) {
				xr.ReadElementContentAsString ();
				return;
			}
						
			string nameSpace = xr.GetAttribute ("type");
			xr.ReadStartElement ("tagging");
			while (xr.IsStartElement ("item")) {
				string name = xr.GetAttribute ("name");
				string tags = xr.GetAttribute ("tag");
				// Tags are stored comma-joined; blank pieces are dropped, so "a, ,b" yields two
				// tags, "a" and "b".
				foreach (string tag in tags.Split(',')) {
					if (tag.Trim ().Length > 0) {
						tm.AddTagging (nameSpace, name, tag.Trim ());
					}
				}
				xr.ReadElementContentAsString ();
			}
			xr.ReadEndElement ();
		}
	}
}
