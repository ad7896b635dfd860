using System.CodeDom.Compiler;
using System.Configuration;
using System.Diagnostics;

namespace TelviMex.Cow
{
	[GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "8.0.0.0")]
	internal sealed class TelviMexCfg : ApplicationSettingsBase
	{
		private static TelviMexCfg defaultInstance = (TelviMexCfg)SettingsBase.Synchronized(new TelviMexCfg());

		public static TelviMexCfg Default
		{
			get
			{
				return TelviMexCfg.defaultInstance;
			}
		}

		[DefaultSettingValue("600"), DebuggerNonUserCode, UserScopedSetting]
		public int MainWndWidth
		{
			get
			{
				return (int)this["MainWndWidth"];
			}
			set
			{
				this["MainWndWidth"] = value;
			}
		}

		[UserScopedSetting, DefaultSettingValue("400"), DebuggerNonUserCode]
		public int MainWndHeight
		{
			get
			{
				return (int)this["MainWndHeight"];
			}
			set
			{
				this["MainWndHeight"] = value;
			}
		}

		[DefaultSettingValue("100"), UserScopedSetting, DebuggerNonUserCode]
		public int MainWndLeft
		{
			get
			{
				return (int)this["MainWndLeft"];
			}
			set
			{
				this["MainWndLeft"] = value;
			}
		}

		[DefaultSettingValue("100"), UserScopedSetting, DebuggerNonUserCode]
		public int MainWndTop
		{
			get
			{
				return (int)this["MainWndTop"];
			}
			set
			{
				this["MainWndTop"] = value;
			}
		}

		[DefaultSettingValue("c:\\"), DebuggerNonUserCode, UserScopedSetting]
		public string InitDir
		{
			get
			{
				return (string)this["InitDir"];
			}
			set
			{
				this["InitDir"] = value;
			}
		}

		[DebuggerNonUserCode, UserScopedSetting, DefaultSettingValue("True")]
		public bool InitSaveLastDir
		{
			get
			{
				return (bool)this["InitSaveLastDir"];
			}
			set
			{
				this["InitSaveLastDir"] = value;
			}
		}

		[UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("True")]
		public bool IsFirstRun
		{
			get
			{
				return (bool)this["IsFirstRun"];
			}
			set
			{
				this["IsFirstRun"] = value;
			}
		}

		[UserScopedSetting, DefaultSettingValue("1"), DebuggerNonUserCode]
		public int SideBar
		{
			get
			{
				return (int)this["SideBar"];
			}
			set
			{
				this["SideBar"] = value;
			}
		}

		[DefaultSettingValue("True"), DebuggerNonUserCode, UserScopedSetting]
		public bool StatusBarShow
		{
			get
			{
				return (bool)this["StatusBarShow"];
			}
			set
			{
				this["StatusBarShow"] = value;
			}
		}

		[DefaultSettingValue("4"), UserScopedSetting, DebuggerNonUserCode]
		public int ListView
		{
			get
			{
				return (int)this["ListView"];
			}
			set
			{
				this["ListView"] = value;
			}
		}

		[DefaultSettingValue("True"), DebuggerNonUserCode, UserScopedSetting]
		public bool ShowExitConfirm
		{
			get
			{
				return (bool)this["ShowExitConfirm"];
			}
			set
			{
				this["ShowExitConfirm"] = value;
			}
		}

		[UserScopedSetting, DefaultSettingValue("True"), DebuggerNonUserCode]
		public bool InitSaveLastUI
		{
			get
			{
				return (bool)this["InitSaveLastUI"];
			}
			set
			{
				this["InitSaveLastUI"] = value;
			}
		}

		[DebuggerNonUserCode, DefaultSettingValue("True"), UserScopedSetting]
		public bool InitSaveLastPos
		{
			get
			{
				return (bool)this["InitSaveLastPos"];
			}
			set
			{
				this["InitSaveLastPos"] = value;
			}
		}

		[DefaultSettingValue("True"), UserScopedSetting, DebuggerNonUserCode]
		public bool ListColAutoSize
		{
			get
			{
				return (bool)this["ListColAutoSize"];
			}
			set
			{
				this["ListColAutoSize"] = value;
			}
		}

		[DefaultSettingValue("200"), UserScopedSetting, DebuggerNonUserCode]
		public int ListColSizeName
		{
			get
			{
				return (int)this["ListColSizeName"];
			}
			set
			{
				this["ListColSizeName"] = value;
			}
		}

		[UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("True")]
		public bool FilterBarShow
		{
			get
			{
				return (bool)this["FilterBarShow"];
			}
			set
			{
				this["FilterBarShow"] = value;
			}
		}

		[UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("True")]
		public bool NaviBarShow
		{
			get
			{
				return (bool)this["NaviBarShow"];
			}
			set
			{
				this["NaviBarShow"] = value;
			}
		}

		[UserScopedSetting, DefaultSettingValue("200"), DebuggerNonUserCode]
		public int NaviBarPosLeft
		{
			get
			{
				return (int)this["NaviBarPosLeft"];
			}
			set
			{
				this["NaviBarPosLeft"] = value;
			}
		}

		[DebuggerNonUserCode, DefaultSettingValue("0"), UserScopedSetting]
		public int FilterBarPosTop
		{
			get
			{
				return (int)this["FilterBarPosTop"];
			}
			set
			{
				this["FilterBarPosTop"] = value;
			}
		}

		[DefaultSettingValue("0"), UserScopedSetting, DebuggerNonUserCode]
		public int NaviBarPosTop
		{
			get
			{
				return (int)this["NaviBarPosTop"];
			}
			set
			{
				this["NaviBarPosTop"] = value;
			}
		}

		[UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("3")]
		public int FilterBarPosLeft
		{
			get
			{
				return (int)this["FilterBarPosLeft"];
			}
			set
			{
				this["FilterBarPosLeft"] = value;
			}
		}

		[DefaultSettingValue("100"), DebuggerNonUserCode, UserScopedSetting]
		public int ListColSizeSize
		{
			get
			{
				return (int)this["ListColSizeSize"];
			}
			set
			{
				this["ListColSizeSize"] = value;
			}
		}

		[DefaultSettingValue("250"), DebuggerNonUserCode, UserScopedSetting]
		public int ListColSizeTag
		{
			get
			{
				return (int)this["ListColSizeTag"];
			}
			set
			{
				this["ListColSizeTag"] = value;
			}
		}

		[UserScopedSetting, DefaultSettingValue("250"), DebuggerNonUserCode]
		public int NaviBarLocWidth
		{
			get
			{
				return (int)this["NaviBarLocWidth"];
			}
			set
			{
				this["NaviBarLocWidth"] = value;
			}
		}

		[DebuggerNonUserCode, DefaultSettingValue("bottom"), UserScopedSetting]
		public string FilterBarPosPanel
		{
			get
			{
				return (string)this["FilterBarPosPanel"];
			}
			set
			{
				this["FilterBarPosPanel"] = value;
			}
		}

		[DefaultSettingValue("top"), DebuggerNonUserCode, UserScopedSetting]
		public string NaviBarPosPanel
		{
			get
			{
				return (string)this["NaviBarPosPanel"];
			}
			set
			{
				this["NaviBarPosPanel"] = value;
			}
		}

		[DebuggerNonUserCode, UserScopedSetting, DefaultSettingValue("True")]
		public bool MenuBarShow
		{
			get
			{
				return (bool)this["MenuBarShow"];
			}
			set
			{
				this["MenuBarShow"] = value;
			}
		}

		[UserScopedSetting, DefaultSettingValue("top"), DebuggerNonUserCode]
		public string MenuBarPosPanel
		{
			get
			{
				return (string)this["MenuBarPosPanel"];
			}
			set
			{
				this["MenuBarPosPanel"] = value;
			}
		}

		[UserScopedSetting, DefaultSettingValue("0"), DebuggerNonUserCode]
		public int MenuBarPosLeft
		{
			get
			{
				return (int)this["MenuBarPosLeft"];
			}
			set
			{
				this["MenuBarPosLeft"] = value;
			}
		}

		[DefaultSettingValue("0"), UserScopedSetting, DebuggerNonUserCode]
		public int MenuBarPosTop
		{
			get
			{
				return (int)this["MenuBarPosTop"];
			}
			set
			{
				this["MenuBarPosTop"] = value;
			}
		}

		[DefaultSettingValue("150"), DebuggerNonUserCode, UserScopedSetting]
		public int SideBarWidth
		{
			get
			{
				return (int)this["SideBarWidth"];
			}
			set
			{
				this["SideBarWidth"] = value;
			}
		}

		[UserScopedSetting, DefaultSettingValue("True"), DebuggerNonUserCode]
		public bool ListShowTag
		{
			get
			{
				return (bool)this["ListShowTag"];
			}
			set
			{
				this["ListShowTag"] = value;
			}
		}

		[DebuggerNonUserCode, UserScopedSetting, DefaultSettingValue("True")]
		public bool AutoTagEnable
		{
			get
			{
				return (bool)this["AutoTagEnable"];
			}
			set
			{
				this["AutoTagEnable"] = value;
			}
		}

		[DefaultSettingValue("True"), DebuggerNonUserCode, UserScopedSetting]
		public bool AutoTagShow
		{
			get
			{
				return (bool)this["AutoTagShow"];
			}
			set
			{
				this["AutoTagShow"] = value;
			}
		}

		[DefaultSettingValue("0"), UserScopedSetting, DebuggerNonUserCode]
		public int ListColSizeType
		{
			get
			{
				return (int)this["ListColSizeType"];
			}
			set
			{
				this["ListColSizeType"] = value;
			}
		}

		[UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("True")]
		public bool ListSortWithType
		{
			get
			{
				return (bool)this["ListSortWithType"];
			}
			set
			{
				this["ListSortWithType"] = value;
			}
		}

		[UserScopedSetting, DefaultSettingValue("0"), DebuggerNonUserCode]
		public int MainWndState
		{
			get
			{
				return (int)this["MainWndState"];
			}
			set
			{
				this["MainWndState"] = value;
			}
		}

		[UserScopedSetting, DefaultSettingValue("100"), DebuggerNonUserCode]
		public int ListColSizeUpdate
		{
			get
			{
				return (int)this["ListColSizeUpdate"];
			}
			set
			{
				this["ListColSizeUpdate"] = value;
			}
		}

		[DebuggerNonUserCode, DefaultSettingValue("8"), UserScopedSetting]
		public int HistoryListLimit
		{
			get
			{
				return (int)this["HistoryListLimit"];
			}
			set
			{
				this["HistoryListLimit"] = value;
			}
		}

		[UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("1")]
		public int TagDispStyle
		{
			get
			{
				return (int)this["TagDispStyle"];
			}
			set
			{
				this["TagDispStyle"] = value;
			}
		}
	}
}
