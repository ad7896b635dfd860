namespace TelviMex.Meta
{
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "8.0.0.0")]
	internal sealed class MetaConf : global::System.Configuration.ApplicationSettingsBase {
		private static MetaConf defaultInstance = ((MetaConf)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new MetaConf())));
		
		public static MetaConf Default {
			get {
				return defaultInstance;
			}
		}
		
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("")]
		public string DefaultTaggingAssembly {
			get {
				return ((string)(this["DefaultTaggingAssembly"]));
			}
			set {
				this["DefaultTaggingAssembly"] = value;
			}
		}
		
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("")]
		public string DefaultTaggingClass {
			get {
				return ((string)(this["DefaultTaggingClass"]));
			}
			set {
				this["DefaultTaggingClass"] = value;
			}
		}
		
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("")]
		public string DefaultSymbolicLinkAssembly {
			get {
				return ((string)(this["DefaultSymbolicLinkAssembly"]));
			}
			set {
				this["DefaultSymbolicLinkAssembly"] = value;
			}
		}
		
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("")]
		public string DefaultSymbolicLinkClass {
			get {
				return ((string)(this["DefaultSymbolicLinkClass"]));
			}
			set {
				this["DefaultSymbolicLinkClass"] = value;
			}
		}
	}
}
