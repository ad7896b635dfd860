/*
 * Serializes a tagging model and a link model into one miml XML file. Models are set through
 * write-only properties before Write, and a model left null omits its section. The output is a
 * miml root with version 1.0, then one link element per link namespace, then one tagging element
 * per tagging namespace.
 */
using System;
using System.IO;
using System.Xml;
using System.Text;
using TelviMex.Meta;

namespace TelviMex.Meta.Miml
{
	public class MimlWriter
	{
		TaggingModel tm;
		SymbolicLinkModel slm;

		public MimlWriter ()
		{
			this.tm = null;
			this.slm = null;
		}

		public TaggingModel TaggingModel {
			set {
				this.tm = value;
			}
		}

		public SymbolicLinkModel SymbolicLinkModel {
			set {
				this.slm = value;
			}
		}



		public void Write (String path)
		{
			XmlWriterSettings settings = new XmlWriterSettings ();
			settings.Encoding = Encoding.UTF8;
			settings.ConformanceLevel = ConformanceLevel.Fragment;
			settings.Indent = true;
			settings.IndentChars = "\t";
			settings.CloseOutput = true;

			using (XmlWriter xw = XmlWriter.Create (path, settings)) {
				xw.WriteStartElement ("miml");
				xw.WriteAttributeString ("version", "1.0");
				
				if (slm != null) {
					this.writeSymbolicLink (xw);
				}
				if (tm != null) {
					this.writeTagging (xw);
				}
				
				xw.WriteEndElement ();
			}
		}

		private void writeSymbolicLink (XmlWriter xw)
		{
			foreach (String nameSpace in slm.GetNameSpaces ()) {
				xw.WriteStartElement ("link");
				xw.WriteAttributeString ("type", nameSpace);

				foreach (String name in slm.GetNames (nameSpace)) {
					String dest = slm.GetLink (nameSpace, name);
					// Entries with an empty destination are dropped, but the namespace's link
					// element is still written, even if it ends up empty.
					if (dest.Length != 0) {
						xw.WriteStartElement ("item");
						xw.WriteAttributeString ("name", name);
						xw.WriteAttributeString ("path", dest);
						xw.WriteEndElement ();
					}
				}
				xw.WriteEndElement ();
			}
		}

		private void writeTagging (XmlWriter xw)
		{
			foreach (String nameSpace in tm.GetNameSpaces ()) {
				xw.WriteStartElement ("tagging");
				xw.WriteAttributeString ("type", nameSpace);

				foreach (String name in tm.GetItems (nameSpace)) {
					// Tags are joined with a comma and a space, so a and b become "a, b".
					// MimlReader splits on commas and trims, so the list reads back unchanged.
					// Items with an empty tag list are not written.
					String tags = String.Join (", ", tm.GetTaggings (nameSpace, name));
					if (tags.Length != 0) {
						xw.WriteStartElement ("item");
						xw.WriteAttributeString ("name", name);
						xw.WriteAttributeString ("tag", tags);
						xw.WriteEndElement ();
					}
				}
				xw.WriteEndElement ();
			}
		}
	}
}
