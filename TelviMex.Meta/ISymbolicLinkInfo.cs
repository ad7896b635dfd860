/*
 * Contract for opening a folder's link data and reading or changing named links; each link sits
 * under a namespace string and points to a destination string, and disposing releases the opened
 * data.
 */
using System;

namespace TelviMex.Meta
{

	/**
	 * メタ情報書き込み用のインターフェイスです。
	 */
	public interface ISymbolicLinkInfo:IDisposable
	{
		/**
		 * ファイルパスを設定する。
		 */
		void OpenPath(String path);
		
		void ClosePath();
		
		void BeginUpdate();
		
		void EndUpdate();
		
		void AddLink (String nameSpace, String name, String dest);
		
		void Rename (String nameSpace, String oldName, String newName);
		
		void Relink (String nameSpace, String name, String newDest);
		
		void RemoveLink (String nameSpace, String name);

		String GetSymbolicLink(String nameSpace, String name);
		
		String[] GetNames(String nameSpace);
	}
}
