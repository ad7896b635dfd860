/*
 * Extends ListView with in-place editing of sub-item cells, click-to-sort columns with arrow
 * icons, custom tile drawing and edge scrolling while dragging. AddColumn fills a name-to-index
 * dictionary shared with ColumnsEx and gives each column the comparer that SortBy hands to the
 * sorter. A click that doesn't change the selection binds a hidden LabelEditBox to the clicked
 * cell; its Finish event writes the text back and raises AfterSubLabelEdit. A drag saves the
 * selection on enter, selects the item under the cursor on each move, and restores the selection
 * on leave or drop, while a timer scrolls near the edges.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
namespace TelviMex.Cow.ExtendedListView
{
    #region Class definition

    internal class ListViewEx : ListView
    {
        // 保存每个表项名称到那个表项下标的对应关系.
        private Dictionary<string, int> headerName2Index;
        /// <summary>
        /// Indexer view over the same Columns collection and the same dictionary as
        /// headerName2Index, so columns added by AddColumn can be looked up by key.
        /// </summary>
        private ColumnHeaderExCollection columnsEx;
        private LabelEditBox labelEdit;
        /// <summary>
        /// Set by OnItemSelectionChanged and cleared at the end of every OnMouseClick. A click that
        /// changed the selection therefore never opens the cell editor, so editing needs a click on
        /// a row that is already selected.
        /// </summary>
        private bool isSelectionChanged;
        /// <summary>
        /// Item whose built-in label editor is open, set in BeforeLabelEdit and cleared in
        /// AfterLabelEdit; tile drawing skips its text so the text doesn't show under the editor.
        /// </summary>
        private ListViewItem editingItem;
        /// <summary>
        /// Selection saved when a drag enters, because OnDragOver replaces the selection with the
        /// item under the cursor; endDrag restores it and sets this back to null.
        /// </summary>
        private ListViewItem[] lastSelection;
        private bool isDragging;
        /// <summary>
        /// Runs while a drag is inside the control and scrolls when the cursor is near the top or
        /// bottom edge.
        /// </summary>
        private Timer tmDragScroll;

        #endregion

        #region Property

        public ColumnHeaderExCollection ColumnsEx
        {
            get
            {
                return this.columnsEx;
            }
        }

        public bool IsDragging
        {
            get
            {
                return this.isDragging;
            }
        }

        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        public ListViewEx()
        {
            this.doSortByType = true;
            // -1 means no column is sorted yet, so the first SortBy has no previous header icon to
            // clear.
            this.sortSubIndex = -1;

            this.headerName2Index = new Dictionary<string, int>();
            // The dictionary is passed by reference, so later AddColumn calls update ColumnsEx
            // lookups as well.
            this.columnsEx = new ColumnHeaderExCollection(this.Columns, this.headerName2Index);
            // 内容修改
            this.labelEdit = new LabelEditBox();
            // Hosted inside the list so that sub-item Bounds, which are in the list's client
            // coordinates, can be used directly as the box position.
            this.labelEdit.Parent = this;
            this.labelEdit.Finish += new EventHandler(this.labelEdit_Finish);
            this.editingItem = null;
            this.BeforeLabelEdit += new LabelEditEventHandler((object obj, LabelEditEventArgs e) =>
            {
                this.editingItem = this.Items[e.Item];
            });
            this.AfterLabelEdit += new LabelEditEventHandler((object obj, LabelEditEventArgs e) =>
            {
                this.editingItem = null;
            });
            // 拖动滚动处理
            this.isDragging = false;
            this.tmDragScroll = new Timer();
            this.tmDragScroll.Tick += this.tmDragScroll_Tick;
            // Checks the cursor position five times a second; each tick scrolls at most two rows.
            this.tmDragScroll.Interval = 200;
            // 绘图优化
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        }

        protected override void Dispose(bool disposing)
        {
            // The edit box is a child control; nulling the field after disposing it makes a second
            // Dispose call skip it.
            base.Dispose(disposing);
            if (this.labelEdit != null)
            {
                this.labelEdit.Dispose();
                this.labelEdit = null;
            }
        }

        protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
        {
            base.OnDrawColumnHeader(e);
            // Headers and sub-items are drawn by the system; only tile-view items get custom
            // drawing.
            e.DrawDefault = true;
        }
        protected override void OnDrawItem(DrawListViewItemEventArgs e)
        {
            base.OnDrawItem(e);
            // Tile view draws a 32x32 icon at the left and three text lines beside it, and every
            // other view falls back to default drawing. Tile drawing expects Tag to be a
            // ListViewItemTag whose type indexes LargeImageList, and each item to have at least
            // four sub-items.
            if (View == View.Tile)
            {
                ListViewItem item = e.Item;
                bool selected = item.Selected;
                e.DrawBackground();
                int left = e.Bounds.X;
                int top = e.Bounds.Y;
                Rectangle rect;
                // 绘制图标
                e.Graphics.DrawImage(this.LargeImageList.Images[(item.Tag as ListViewItemTag).type], new Rectangle(left + 1, top + 1, 32, 32));
                // 输入框显示了就不绘制文字
                if (ReferenceEquals(this.editingItem, item))
                    return;
                // The text area starts 34 px right of the tile edge (32 px icon plus 2 px gap) and
                // is one font line high; with a TileSize width of 200 it is 166 px wide.
                rect = new Rectangle(left + 32 + 2, top, TileSize.Width - 32 - 2, Control.DefaultFont.Height);
                // 主描述信息
                e.Graphics.DrawString(e.Item.SubItems[0].Text, Control.DefaultFont, SystemBrushes.ControlText, rect);
                rect.Y += Control.DefaultFont.Height;
                // The second and third lines show sub-items 3 and then 2 in grey, each moved down
                // by one font height.
                e.Graphics.DrawString(e.Item.SubItems[3].Text, Control.DefaultFont, SystemBrushes.GrayText, rect);

                rect.Y += Control.DefaultFont.Height;
                e.Graphics.DrawString(e.Item.SubItems[2].Text, Control.DefaultFont, SystemBrushes.GrayText, rect);
                // 背景
                if (selected)
                {
                    rect.Y = top;
                    rect.Height = TileSize.Height;
                    // Alpha 50 of 255 gives a light translucent tint over the text that is already
                    // drawn, so the text stays readable; the tinted box is 4 px narrower than the
                    // text area and 4 px shorter than the tile.
                    using (SolidBrush brush = new SolidBrush(Color.FromArgb(50, SystemColors.Highlight)))
                        e.Graphics.FillRectangle(brush, new Rectangle(left + 32 + 2, top, TileSize.Width - 32 - 6, TileSize.Height - 4));
                }
            }
            else
            {
                e.DrawDefault = true;
            }
        }
        protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
        {
            base.OnDrawSubItem(e);
            e.DrawDefault = true;
        }

        #region Column's LabelEdit
        public event SubLabelEditEventHandler BeforeSubLabelEdit;
        public event SubLabelEditEventHandler AfterSubLabelEdit;
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (!this.isSelectionChanged)
            {
                ListViewHitTestInfo info = this.HitTest(e.X, e.Y);
                ListViewItem.ListViewSubItem subItem = info.SubItem;
                int subIndex;
                if (subItem != null)
                {
                    subIndex = info.Item.SubItems.IndexOf(subItem);
                    // Only sub-items with index 1 or more are edited here, since index 0 is the
                    // item's own label. The index must also be below the column count, because an
                    // item can hold more sub-items than there are columns, and the column must be
                    // marked editable.
                    if (1 <= subIndex && subIndex < this.Columns.Count && this.ColumnsEx[subIndex].Editable)
                    {
                        // The args carry row index, column index and current text; a
                        // BeforeSubLabelEdit handler can set CancelEdit to keep the box closed.
                        SubLabelEditEventArgs ea = new SubLabelEditEventArgs(info.Item.Index, subIndex, subItem.Text);
                        if (this.BeforeSubLabelEdit != null)
                            this.BeforeSubLabelEdit(this, ea);
                        if (!ea.CancelEdit)
                        {
                            // Mono has begun its own label edit on this click; taking the focus
                            // back ends it before the sub-item box opens.
                            this.Focus();
                            this.labelEdit.Bind(info.Item, subIndex);
                        }
                    }
                }
            }
            // Reset on every click, whether or not it edited, so the next click on the now
            // selected row can open the editor.
            this.isSelectionChanged = false;
        }
        protected override void OnItemSelectionChanged(ListViewItemSelectionChangedEventArgs e)
        {
            this.isSelectionChanged = true;
            base.OnItemSelectionChanged(e);
        }

        private void labelEdit_Finish(object sender, EventArgs e)
        {
            // The new text is written before the handlers run, so a handler may show its own text
            // instead; a handler that sets CancelEdit gets the old text back.
            SubLabelEditEventArgs ea = new SubLabelEditEventArgs(this.labelEdit.Item.Index, this.labelEdit.SubIndex, this.labelEdit.Text);
            this.labelEdit.Item.SubItems[this.labelEdit.SubIndex].Text = this.labelEdit.Text;
            if (this.AfterSubLabelEdit != null)
                this.AfterSubLabelEdit(this, ea);
            if (ea.CancelEdit)
                this.labelEdit.Item.SubItems[this.labelEdit.SubIndex].Text = this.labelEdit.OldText;
        }
        #endregion

        /// <summary>
        /// Appends a column and records its index under key. The stored index is Columns.Count
        /// before the add, which is the new column's position: with three columns present, key maps
        /// to 3. The map stays correct only while columns are added through this method and are
        /// never removed or reordered. A duplicate key makes Dictionary.Add throw before the column
        /// is added, which leaves Columns unchanged.
        /// </summary>
        public void AddColumn(string key, string name, bool isAlignRight, bool editable, int width)
        {
            ColumnHeaderEx header = new ColumnHeaderEx();
            header.Name = key;
            header.Text = name;
            if (isAlignRight)
            {
                header.TextAlign = HorizontalAlignment.Right;
            }
            else
            {
                header.TextAlign = HorizontalAlignment.Left;
            }
            header.Editable = editable;
            header.Width = width;
            this.headerName2Index.Add(key, this.Columns.Count);
            // Each column gets the standard comparer for its index, and SortBy later passes it to
            // the sorter.
            header.Comparer = ListViewItemSorterEx.GetStandard(this.Columns.Count);
            this.Columns.Add(header);
        }

        #region 按列排序
        private int sortSubIndex;
        private bool doSortByType;

        // 子项的下标
        public int SortSubIndex
        {
            get
            {
                return this.sortSubIndex;
            }
        }

        public bool DoSortByType
        {
            get { return this.doSortByType; }
            set { this.doSortByType = value; }
        }

        protected override void OnColumnClick(ColumnClickEventArgs e)
        {
            // Sorting happens before base, so ColumnClick handlers already see the new
            // SortSubIndex and Sorting.
            ToggleSort(e.Column);
            base.OnColumnClick(e);
        }

        private void ToggleSort(int subIndex)
        {
            // Clicking the column that is already sorted ascending flips it to descending, and any
            // other click sorts ascending. Clicking column 2 three times gives ascending,
            // descending, ascending; a following click on column 1 gives ascending.
            SortOrder order = SortOrder.Ascending;
            if (this.sortSubIndex == subIndex && this.Sorting == SortOrder.Ascending)
                order = SortOrder.Descending;
            SortBy(subIndex, order);
        }

        private void SortBy(int subIndex, SortOrder order)
        {
            // Assigning ListViewItemSorter re-sorts the list with the column's comparer. Sorting
            // is stored afterwards, so ToggleSort can read the current direction.
            this.ListViewItemSorter = new ListViewItemSorterEx(subIndex, this.doSortByType, this.columnsEx[subIndex].Comparer, order);
            this.Sorting = order;
            // Clears the arrow on the previously sorted column; this is skipped on the first sort,
            // while sortSubIndex is still -1.
            if (0 <= this.sortSubIndex)
            {
                this.columnsEx[this.sortSubIndex].ImageKey = null;
            }
            this.sortSubIndex = subIndex;
            // The arrow icon is shown only when SmallImageList holds an image under asc or desc;
            // SmallImageList itself must be assigned before any sort.
            if (order == SortOrder.Ascending)
            {
                if (this.SmallImageList.Images.ContainsKey("asc"))
                {
                    this.columnsEx[subIndex].ImageKey = "asc";
                }
            }
            else if (order == SortOrder.Descending)
            {
                if (this.SmallImageList.Images.ContainsKey("desc"))
                {
                    this.columnsEx[subIndex].ImageKey = "desc";
                }
            }
        }
        #endregion

        #region 拖放滚动效果
        private void tmDragScroll_Tick(object sender, EventArgs e)
        {
            // The timer stops itself once no drag is running or the list is empty, in addition to
            // endDrag stopping it.
            if (this.isDragging && this.Items.Count > 0)
            {
                Point pointInBox = this.PointToClient(Cursor.Position);
                int lineUp = 0;
                int lineDown = 0;
                // step is the number of items per row, so moving by step indexes moves one visual
                // row. A client width of 400 with tiles 130 wide gives step 3; in the other views
                // one item counts as one row.
                int step = 1;
                if (this.View == View.Tile)
                {
                    step = this.ClientSize.Width / this.TileSize.Width;
                }
                else if (this.View == View.LargeIcon)
                {
                    step = this.ClientSize.Width / this.GetItemRect(0).Width;
                }
                // Within 10 px of the top the list scrolls two rows, and within 50 px one row; the
                // bottom zones are measured the same way up from Height.
                if (pointInBox.Y <= 10)
                {
                    // 上升两行
                    lineUp = 2;
                }
                else if (pointInBox.Y <= 50)
                {
                    // 上升一行
                    lineUp = 1;
                }
                if (pointInBox.Y >= (this.Height - 10))
                {
                    // 下降两行
                    lineDown = 2;
                }
                else if (pointInBox.Y >= (this.Height - 50))
                {
                    // 下降一行
                    lineDown = 1;
                }
                // On a control short enough for the top and bottom zones to overlap (under about
                // 100 px high), the cursor can be in both, and then nothing scrolls.
                if (lineUp != 0 && lineDown != 0)
                {
                    return;
                }
                else if (lineUp != 0)
                {
                    ListViewItem item;
                    // Icon views search for the nearest item in the scroll direction. Other views
                    // take the item exactly under the cursor, so a cursor over empty space scrolls
                    // nothing.
                    if (View == View.SmallIcon || View == View.LargeIcon)
                    {
                        item = this.FindNearestItem(SearchDirectionHint.Up, pointInBox);
                    }
                    else
                    {
                        item = this.GetItemAt(pointInBox.X, pointInBox.Y);
                    }
                    if (item != null)
                    {
                        int idxItem = item.Index;
                        idxItem -= lineUp * step;
                        // Clamped to the first item: item 4 with lineUp 2 and step 3 gives -2, so
                        // item 0 is brought into view.
                        if (idxItem < 0)
                            idxItem = 0;
                        this.EnsureVisible(idxItem);
                        return;
                    }
                }
                else if (lineDown != 0)
                {
                    ListViewItem item;
                    if (View == View.SmallIcon || View == View.LargeIcon)
                    {
                        item = this.FindNearestItem(SearchDirectionHint.Down, pointInBox);
                    }
                    else
                    {
                        item = this.GetItemAt(pointInBox.X, pointInBox.Y);
                    }
                    if (item != null)
                    {
                        int idxItem = item.Index;
                        idxItem += lineDown * step;
                        // Clamped to the last item, in the same way as at the top.
                        if (idxItem >= this.Items.Count)
                            idxItem = this.Items.Count - 1;
                        this.EnsureVisible(idxItem);
                        return;
                    }
                }
            }
            else
            {
                this.tmDragScroll.Stop();
            }
        }

        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            this.isDragging = true;
            // The selection is copied into an array because OnDragOver clears the live
            // SelectedItems on every move.
            this.lastSelection = new ListViewItem[this.SelectedItems.Count];
            this.SelectedItems.CopyTo(this.lastSelection, 0);
            this.tmDragScroll.Start();
            base.OnDragEnter(drgevent);
        }
        protected override void OnDragLeave(EventArgs e)
        {
            base.OnDragLeave(e);
            this.endDrag();
        }
        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            base.OnDragDrop(drgevent);
            // base runs first, so DragDrop handlers still see the item under the cursor as
            // selected before endDrag restores the old selection.
            this.endDrag();
        }
        /// <summary>
        /// Stops scrolling and restores the selection saved on drag enter. lastSelection is null
        /// when no saved selection is pending, and then only the flag and the timer are reset.
        /// </summary>
        private void endDrag()
        {
            this.isDragging = false;
            this.tmDragScroll.Stop();
            if (this.lastSelection != null)
            {
                this.SelectedItems.Clear();
                foreach (ListViewItem item in this.lastSelection)
                {
                    item.Selected = true;
                }
                this.lastSelection = null;
            }
        }
        /// <summary>
        /// Marks the drop target by selecting only the item under the cursor; over empty space
        /// nothing stays selected.
        /// </summary>
        protected override void OnDragOver(DragEventArgs drgevent)
        {
            base.OnDragOver(drgevent);

            // 清空选择
            this.SelectedItems.Clear();
            // 定位选择
            Point pointInBox = this.PointToClient(new Point(drgevent.X, drgevent.Y));

            ListViewItem item = this.GetItemAt(pointInBox.X, pointInBox.Y);
            if (item != null)
                item.Selected = true;
        }
        #endregion

        /// <summary>
        /// Read-only lookup of columns as ColumnHeaderEx, by index or by key; the as cast yields
        /// null for a column that isn't a ColumnHeaderEx.
        /// </summary>
        public class ColumnHeaderExCollection
        {
            private ColumnHeaderCollection columns;
            private Dictionary<string, int> name2index;

            public ColumnHeaderExCollection(ColumnHeaderCollection columns, Dictionary<string, int> name2index)
            {
                this.columns = columns;
                this.name2index = name2index;
            }
            public ColumnHeaderEx this[int index]
            {
                get
                {
                    return this.columns[index] as ColumnHeaderEx;
                }
            }
            public ColumnHeaderEx this[string key]
            {
                get
                {
                    // An unknown key makes the dictionary throw KeyNotFoundException.
                    return this.columns[this.name2index[key]] as ColumnHeaderEx;
                }
            }
        }

        /// <summary>
        /// Single-line text box laid over one sub-item cell. Bind opens it, and Enter, Escape or
        /// loss of focus closes it and raises Finish, which the list handles in labelEdit_Finish.
        /// </summary>
        private class LabelEditBox : TextBox
        {
            #region 自定义事件
            public event EventHandler Finish;
            #endregion

            /// <summary>
            /// Cell text at the time Bind was called; Escape puts it back, and labelEdit_Finish
            /// restores it when AfterSubLabelEdit cancels.
            /// </summary>
            private string oldText;
            private ListViewItem item;
            private int subIndex;
            // <summary>
            // 是否已经调用了 OnFinish.
            // </summary>
            private bool isFinished;
            public string OldText
            {
                get { return this.oldText; }
            }

            public ListViewItem Item
            {
                get { return this.item; }
            }

            public int SubIndex
            {
                get { return this.subIndex; }
            }

            public LabelEditBox()
            {
                Visible = false;
            }
            /// <summary>
            /// The one box is reused for every edit: Bind stores the target cell and its old text,
            /// resets isFinished so Finish can fire again, then places the box on the cell's bounds
            /// and takes the focus.
            /// </summary>
            public void Bind(ListViewItem item, int subIndex)
            {
                this.item = item;
                this.subIndex = subIndex;
                this.isFinished = false;
                ListViewItem.ListViewSubItem subItem = item.SubItems[subIndex];
                this.oldText = subItem.Text;
                Bounds = subItem.Bounds;
                BorderStyle = BorderStyle.FixedSingle;
                Multiline = false;
                Text = subItem.Text;
                Visible = true;
                Focus();
            }

            protected override void OnLostFocus(EventArgs e)
            {
                base.OnLostFocus(e);
                this.finish();
            }

            protected override void OnKeyDown(KeyEventArgs e)
            {
                // Enter and Escape are handled here and never reach base. Escape restores the old
                // text first, so Finish still fires, writes back the unchanged text and still
                // raises AfterSubLabelEdit.
                if (e.KeyCode == Keys.Return)
                {
                    this.finish();
                }
                else if (e.KeyCode == Keys.Escape)
                {
                    Text = oldText;
                    this.finish();
                }
                else
                {
                    base.OnKeyDown(e);
                }
            }
            /// <summary>
            /// The box is hidden before the check, and isFinished makes Finish fire at most once
            /// per Bind, whether Enter or Escape is followed by a loss of focus or a loss of focus
            /// comes alone.
            /// </summary>
            private void finish()
            {
                Visible = false;
                if (!this.isFinished)
                {
                    this.Finish(this, new EventArgs());
                    this.isFinished = true;
                }
            }
        }
    }
}
