/*
 * Reader used when a folder has no metadata file: it supplies empty tagging and link models that
 * callers can still fill.
 */
namespace TelviMex.Meta.Simple
{
	public class NullMetaInfoReader : IMetaInfoReader
	{
		TaggingModel tm;
		SymbolicLinkModel slm;

		public NullMetaInfoReader ()
		{
			tm = new TaggingModel ();
			slm = new SymbolicLinkModel ();
		}
		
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
		
		
	}
}
