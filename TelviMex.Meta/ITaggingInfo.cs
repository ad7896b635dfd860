using System;

namespace TelviMex.Meta
{
	public interface ITaggingInfo : IDisposable
	{

		/**
		 * ファイルパスを設定する。
		 */
		void OpenPath(String path);
		
		/**
		 * ファイルパスを閉じる。
		 */
		void ClosePath();
		
		/**
		 * 更新を開始する
		 */
		void BeginUpdate();
		
		/**
		 * 更新を終了する
		 */
		void EndUpdate();
		
		/**
		 * ファイルに対するタグをすべて取得する。
		 * @param item 対象のアイテム
		 */
		String[] GetTagging(String nameSpace, String item);
		
		/// <summary>
		/// Items that have at least one recorded tagging entry in the namespace.
		/// </summary>
		String[] GetKeys(String nameSpace);
		
		/**
		 * 登録タグをすべて取得する。
		 */
		String[] GetTags();
		
		/**
		 * ファイルにひもづけられたタグを一旦クリアしてからタグを登録する。
		 * @param item 対象のアイテム
		 * @param tags タグ
		 */
		void SetTagging(String nameSpace, String item, String[] tags);
		
		/**
		 * タグを作成する
		 * @param item 対象のアイテム
		 * @param tag タグ
		 */
		void AddTag(String nameSpace, String item, String tag);
		
		/**
		 * タグを持つファイルの数を取得する
		 * @param tag タグ
		 */
		int GetTaggedItemCount(String tag);
		
		/**
		 * タグを持つファイルの数をタグに対応した順番で取得する。
		 */
		int[] GetTaggedItemCounts();
		
		/// <summary>
		/// True for any tag ever added, even when its reference count has since dropped to zero.
		/// </summary>
		bool HasTag(String tag);
	}
}
