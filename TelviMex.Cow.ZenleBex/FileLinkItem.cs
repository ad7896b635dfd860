/*
 * Builds a list entry for a linked file by handing the fixed kind "filelink" to the base item,
 * then gathers file details and tags, and exposes them as one status line.
 */
namespace TelviMex.Cow.ZenleBex
{
    /// <summary>
    /// ファイルアイテム
    /// </summary>
    public class FileLinkItem : Item
    {
        /// <summary>
        /// 新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="index">インデックス</param>
        /// <param name="name">ファイル名</param>
        /// <param name="fullName">絶対パス</param>
        public FileLinkItem(int index, string name, string fullName)
            : base(index, "filelink", name, fullName)
        {
            setFileInfo();
            // Only the last path segment of fullName is passed on, so the folder part is left out.
            genAutoTag(System.IO.Path.GetFileName(fullName));
        }

        public override string StatusText
        {
            get
            {
                // The size format groups digits, so 1234567 shows as 1,234,567.
                return string.Format("{0}  リンク先：{1}  サイズ：{2:#,##0} byte  更新日：{3}", this.fileType, this.fullname, this.length, this.UpdateDateS);
            }
        }
    }
}
