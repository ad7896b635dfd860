/*
 * A directory tree that loads lazily. Each node starts with one empty-text placeholder child so it
 * shows an expand button, and its first expand replaces that child with real subdirectories. Path
 * converts between the selected node and a file-system path; setting it walks down by name and
 * loads each level on the way. Selecting a drive that is not ready or a directory that has
 * vanished is cancelled with a message, and the nearest existing ancestor is reloaded.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

namespace TelviMex.Cow
{
    /// <summary>
    /// フォルダツリービュー
    /// </summary>
    public class FolderTreeView : TreeView
    {
        /// <summary>
        /// 表示中のパス
        /// </summary>
        public string Path
        {
            get
            {
                if (SelectedNode == null) return null;
                return getFullPath(SelectedNode);
            }
            set
            {
                if (value == null) return;
                setFullPath(value);
            }
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public FolderTreeView() : base() { PathSeparator = System.IO.Path.DirectorySeparatorChar.ToString(); }

        /// <summary>
        /// ディスクドライブのツリーを作る
        /// </summary>
        public void InitRootNodes()
        {
            // Drive roots such as C:\ are shown without the separator, so node paths read C: and
            // need it added back; the Unix root / keeps its text.
            string[] drives = System.Environment.GetLogicalDrives();
            foreach (string drive in drives)
            {
                int sep = drive.IndexOf(System.IO.Path.DirectorySeparatorChar);
                TreeNode node = new TreeNode(sep <= 0 ? drive : drive.Remove(sep));
                node.Nodes.Add("");
                Nodes.Add(node);
            }
        }

        /// <summary>
        /// ノードのからフルパスを得る
        /// </summary>
        /// <param name="node">このノードからパスを作る</param>
        /// <returns>フルパス</returns>
        string getFullPath(TreeNode node)
        {
            // FullPath joins node texts with PathSeparator, which the constructor sets to the
            // directory separator. A drive root node reads C:, so the backslash is restored to
            // give C:\, while C:\Windows passes unchanged.
            string s = node.FullPath;
            if (s.EndsWith(":")) return s + "\\";
            // Below the Unix root / the node path starts with a doubled separator, as in //tmp.
            if (s.StartsWith("//")) return s.Substring(1);
            return s;
        }

        /// <summary>
        /// フルパスでノードを指定し選択する
        /// </summary>
        /// <param name="path">フルパス</param>
        void setFullPath(string path)
        {
            string[] dirs = path.Split(System.IO.Path.DirectorySeparatorChar);
            // A Unix path starts with an empty segment, which stands for the root node /.
            if (dirs[0].Length == 0) dirs[0] = PathSeparator;
            TreeNodeCollection children = Nodes;
            TreeNode node = null;
            // The loop ends at the first empty segment, such as one left by a trailing separator,
            // or at the first segment with no matching child. Names match case-insensitively. For
            // example, C:\Users\missing with no such folder selects C:\Users.
            for (int i = 0; i < dirs.Length && dirs[i].Length > 0; ++i)
            {
                TreeNode found = null;
                foreach (TreeNode n in children)
                {
                    if (n.Text.ToLower() == dirs[i].ToLower())
                    {
                        found = n;
                        break;
                    }
                }
                if (found == null)
                    break;
                node = found;
                // Calling OnBeforeExpand directly replaces the node's placeholder with real
                // children so the next segment can be found. It also raises BeforeExpand, and any
                // cancel is ignored here.
                OnBeforeExpand(new TreeViewCancelEventArgs(node, false, TreeViewAction.Expand));
                children = node.Nodes;
            }
            if (node != null)
                SelectedNode = node;
        }

        /// <summary>
        /// 展開時
        /// </summary>
        protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
        {
            base.OnBeforeExpand(e);
            // Only a node still holding just its placeholder is loaded here, so later expands
            // reuse the children already read.
            if (e.Node.Nodes.Count == 1 && e.Node.Nodes[0].Text.Length == 0)
            {
                try
                {
                    makeSubNodes(e.Node);
                    if (e.Node.Nodes.Count == 0)
                    {
                        e.Cancel = true;
                    }
                }
                catch (UnauthorizedAccessException ex)
                {
                    // UnauthorizedAccessException is not an IOException, so it passes through
                    // makeSubNodes before Clear runs. The placeholder stays, and the next expand
                    // tries again.
                    MessageBox.Show(ex.Message, "アクセス拒否", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// ノードの子を作る
        /// </summary>
        /// <param name="node">子を作るノード</param>
        void makeSubNodes(TreeNode node)
        {
            string[] subs;
            try
            {
                string s = getFullPath(node);
                subs = Directory.GetDirectories(s);
            }
            catch (System.IO.IOException)
            {
                // An IOException, such as one from a drive that is not ready, is treated as having
                // no subdirectories.
                subs = new string[] { };
            }

            if (subs.Length == 0)
            {
                node.Nodes.Clear();
                return;
            }

            node.Nodes.Clear();
            foreach (string s in subs)
            {
                TreeNode n = new TreeNode( System.IO.Path.GetFileName(s) );
                n.Nodes.Add("");
                node.Nodes.Add(n);
            }
        }

        /// <summary>
        /// ノードを選択前
        /// </summary>
        protected override void OnBeforeSelect(TreeViewCancelEventArgs e)
        {
            base.OnBeforeSelect(e);
            try
            {
                string path = getFullPath(e.Node);
                DriveInfo drive = new DriveInfo(Directory.GetDirectoryRoot(path));
                if (!drive.IsReady)
                    throw new IOException("ドライブの準備ができていません。");
                if (!Directory.Exists(path))
                {
                    // The walk starts at the parent and climbs to the first ancestor that still
                    // exists, then rebuilds that ancestor's children so vanished folders leave the
                    // tree.
                    TreeNode node = e.Node.Parent;
                    while (!Directory.Exists(getFullPath(node)))
                        node = node.Parent;
                    makeSubNodes(node);
                    throw new IOException("ディレクトリがありません。");
                }
            }
            catch (IOException ex)
            {
                e.Cancel = true;
                MessageBox.Show(ex.Message);
            }
        }
    }
}
