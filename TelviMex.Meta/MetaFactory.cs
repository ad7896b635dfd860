/*
 * Builds the tagging and link services. Each parameterless method reads an assembly path and a
 * class name from user settings. When both are set it loads that class by reflection; otherwise it
 * returns the built-in Simple implementation.
 */
using System;
using System.Reflection;

using TelviMex.Meta.Simple;

namespace TelviMex.Meta
{
	public class MetaFactory
	{
	
		public static ITaggingInfo CreateTagging () {
			String assemblyName = MetaConf.Default.DefaultTaggingAssembly;
			String className = MetaConf.Default.DefaultTaggingClass;
			// Whitespace-only settings count as unset.
			if ( assemblyName != null && assemblyName.Trim () != "" && className != null && className.Trim () != "" ) {
				return CreateTagging ( assemblyName, className );
			} else {
				return new TaggingInfo ();
			}
		}
		
		public static ITaggingInfo CreateTagging (String assembly, String className) {
			return (ITaggingInfo)createInstance (assembly, className);
		}
		
		public static ISymbolicLinkInfo CreateSymbolicLink () {
			String assemblyName = MetaConf.Default.DefaultSymbolicLinkAssembly;
			String className = MetaConf.Default.DefaultSymbolicLinkClass;
			if ( assemblyName != null && assemblyName.Trim () != "" && className != null && className.Trim () != "" ) {
				return CreateSymbolicLink ( assemblyName, className );
			} else {
				return new SymbolicLinkInfo ();
			}
		}

		public static ISymbolicLinkInfo CreateSymbolicLink (String assembly, String className) {
			return (ISymbolicLinkInfo)createInstance (assembly, className);
		}
		
		private static object createInstance (String assembly, String className) {
			Assembly loaded = Assembly.LoadFrom (assembly);
			// An unknown class name throws here rather than yielding null. The type then needs a
			// parameterless constructor, and the caller's cast fails if the class lacks the
			// interface.
			Type type = loaded.GetType (className, true);
			return type.InvokeMember(null, BindingFlags.CreateInstance, null, null, null);
		}
		
		private MetaFactory ()
		{
		}
	}
}
