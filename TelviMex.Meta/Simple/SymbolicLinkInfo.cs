/*
 * Link service over the shared MetaInfo folder state. OpenPath takes the folder's link model and
 * later calls forward to it. Each change sets MetaInfo.Modified, so the model is written out when
 * another folder is opened or MetaInfo is closed.
 */
using System;

using TelviMex.Meta;

namespace TelviMex.Meta.Simple
{
	public class SymbolicLinkInfo : ISymbolicLinkInfo
	{
		SymbolicLinkModel slm;

		/**
		 * コンストラクタ
		 */
		public SymbolicLinkInfo()
		{
			this.slm = null;
		}
		
		/// <summary>
		/// Must come before the other link calls; until then slm is null and those calls throw
		/// NullReferenceException.
		/// </summary>
		public void OpenPath(String path) {
			slm = MetaInfo.GetSymbolicLink (path);
		}
		
		public void ClosePath() {
			// Closes the shared state, which also affects any TaggingInfo on the same folder.
			MetaInfo.Close();
		}
		
		public void BeginUpdate() {
			throw new Exception("The method or operation is not implemented.");
		}

		public void EndUpdate() {
			throw new Exception("The method or operation is not implemented.");
		}

		public void Dispose()
		{
			MetaInfo.Close();
		}

		public String GetSymbolicLink(String nameSpace, String name) {
			return slm.GetLink (nameSpace, name);
		}

		public String[] GetNames(String nameSpace){
			return slm.GetNames (nameSpace);
		}
 
		public void Rename(String nameSpace, String oldName, String newName){
			slm.Rename (nameSpace, oldName, newName);
			MetaInfo.Modified = true;
		}

		public void Relink (String nameSpace, String name, String newDest) {
			slm.Relink (nameSpace, name, newDest);
			MetaInfo.Modified = true;
		}

		public void AddLink(String nameSpace, String name, String dest){
			slm.AddLink (nameSpace, name, dest);
			MetaInfo.Modified = true;
		}

		public void RemoveLink(String nameSpace, String name){
			slm.RemoveLink (nameSpace, name);
			MetaInfo.Modified = true;
		}
	}
}
