/*
 * Exposes the tagging and link models that a metadata file reader loaded.
 */
namespace TelviMex.Meta
{
	interface IMetaInfoReader
	{
		TaggingModel TaggingModel { get; }
		
		SymbolicLinkModel SymbolicLinkModel { get; }
	}
}
