// Stands in for ObjectListView (BrightIdeasSoftware), which NuGet does not serve: a ListView that
// shows one row per model object, each column's text taken from the object by the column's
// AspectName (a property path such as "fileItem.FullPath") or AspectGetter, with the check state
// read from and written to CheckedAspectName, virtual data sources, owner-drawn renderers and
// decorations, and the CellRightClick, ColumnRightClick, FormatRow and CellEditFinishing events.
// Built on WinForms' own ListView; only the members the program's files call are here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    public delegate object AspectGetterDelegate(object rowObject);

    /// <summary>A column that takes its text from each row's model.</summary>
    public class OLVColumn : ColumnHeader
    {
        public string AspectName { get; set; }
        public AspectGetterDelegate AspectGetter { get; set; }
        public string AspectToStringFormat { get; set; }
        public bool IsEditable { get; set; } = true;
        public bool Sortable { get; set; } = true;
        public bool Groupable { get; set; } = true;
        public bool FillsFreeSpace { get; set; }
        public int MinimumWidth { get; set; } = -1;
        public int MaximumWidth { get; set; } = -1;
        public IRenderer Renderer { get; set; }

        /// <summary>The column's value for a model: AspectGetter, else the AspectName path.</summary>
        public object GetValue(object rowObject)
        {
            if (rowObject == null)
                return null;
            if (AspectGetter != null)
                return AspectGetter(rowObject);
            return Munger.GetValue(rowObject, AspectName);
        }

        public string GetStringValue(object rowObject)
        {
            object value = GetValue(rowObject);
            if (value == null)
                return "";
            if (!string.IsNullOrEmpty(AspectToStringFormat))
                return string.Format(AspectToStringFormat, value);
            return value.ToString();
        }
    }

    /// <summary>Reads and writes a dotted property or field path on an object.</summary>
    internal static class Munger
    {
        public static object GetValue(object target, string path)
        {
            if (target == null || string.IsNullOrEmpty(path))
                return null;
            object current = target;
            foreach (string part in path.Split('.'))
            {
                if (current == null)
                    return null;
                Type t = current.GetType();
                PropertyInfo pi = t.GetProperty(part, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                if (pi != null && pi.GetIndexParameters().Length == 0)
                {
                    current = pi.GetValue(current, null);
                    continue;
                }
                FieldInfo fi = t.GetField(part, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                if (fi != null)
                {
                    current = fi.GetValue(current);
                    continue;
                }
                MethodInfo mi = t.GetMethod(part, BindingFlags.Public | BindingFlags.Instance, null, Type.EmptyTypes, null);
                if (mi == null)
                    return null;
                current = mi.Invoke(current, null);
            }
            return current;
        }

        public static void SetValue(object target, string path, object value)
        {
            if (target == null || string.IsNullOrEmpty(path))
                return;
            int dot = path.LastIndexOf('.');
            object owner = dot < 0 ? target : GetValue(target, path.Substring(0, dot));
            string name = dot < 0 ? path : path.Substring(dot + 1);
            if (owner == null)
                return;
            Type t = owner.GetType();
            PropertyInfo pi = t.GetProperty(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            if (pi != null && pi.CanWrite)
            {
                pi.SetValue(owner, Convert.ChangeType(value, pi.PropertyType), null);
                return;
            }
            FieldInfo fi = t.GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            if (fi != null)
                fi.SetValue(owner, Convert.ChangeType(value, fi.FieldType));
        }
    }

    /// <summary>A row of an ObjectListView: the ListViewItem of one model object.</summary>
    public class OLVListItem : ListViewItem
    {
        public OLVListItem(object rowObject)
        {
            RowObject = rowObject;
            Decorations = new List<IDecoration>();
        }
        public object RowObject { get; set; }
        public IList<IDecoration> Decorations { get; private set; }
        public IDecoration Decoration
        {
            get { return Decorations.FirstOrDefault(); }
            set { Decorations.Clear(); if (value != null) Decorations.Add(value); }
        }
    }

    public class OLVListSubItem : ListViewItem.ListViewSubItem
    {
        public OLVListSubItem() { Decorations = new List<IDecoration>(); }
        public object ModelValue { get; set; }
        public IList<IDecoration> Decorations { get; private set; }
    }

    #region Events

    public class CellRightClickEventArgs : EventArgs
    {
        public ObjectListView ListView { get; internal set; }
        public object Model { get; internal set; }
        public int RowIndex { get; internal set; } = -1;
        public int ColumnIndex { get; internal set; } = -1;
        public OLVColumn Column { get; internal set; }
        public OLVListItem Item { get; internal set; }
        public OLVListSubItem SubItem { get; internal set; }
        public Point Location { get; internal set; }
        public ContextMenuStrip MenuStrip { get; set; }
        public bool Handled { get; set; }
    }

    public class FormatRowEventArgs : EventArgs
    {
        public ObjectListView ListView { get; internal set; }
        public OLVListItem Item { get; internal set; }
        public object Model { get { return Item == null ? null : Item.RowObject; } }
        public int RowIndex { get; internal set; }
        public int DisplayIndex { get; internal set; }
    }

    public class CellEditEventArgs : EventArgs
    {
        public OLVColumn Column { get; internal set; }
        public object RowObject { get; internal set; }
        public OLVListItem ListViewItem { get; internal set; }
        public int SubItemIndex { get; internal set; }
        public object Value { get; internal set; }
        public object NewValue { get; set; }
        public bool Cancel { get; set; }
        public Control Control { get; set; }
    }

    public delegate void CellRightClickEventHandler(object sender, CellRightClickEventArgs e);
    public delegate void ColumnRightClickEventHandler(object sender, ColumnClickEventArgs e);
    public delegate void FormatRowEventHandler(object sender, FormatRowEventArgs e);
    public delegate void CellEditEventHandler(object sender, CellEditEventArgs e);

    #endregion

    #region Renderers and decorations

    public interface IRenderer
    {
        bool RenderItem(DrawListViewItemEventArgs e, Graphics g, Rectangle itemBounds, object rowObject);
        bool RenderSubItem(DrawListViewSubItemEventArgs e, Graphics g, Rectangle cellBounds, object rowObject);
    }

    /// <summary>Draws one cell: background, then the column's text.</summary>
    public class BaseRenderer : IRenderer
    {
        public ObjectListView ListView { get; set; }
        public OLVListItem ListItem { get; set; }
        public OLVListSubItem SubItem { get; set; }
        public OLVColumn Column { get; set; }
        public object RowObject { get; set; }
        public Rectangle Bounds { get; set; }
        public Font Font { get; set; }
        public bool IsItemSelected { get; set; }
        public Color TextColor { get; set; } = Color.Black;

        public virtual bool RenderItem(DrawListViewItemEventArgs e, Graphics g, Rectangle itemBounds, object rowObject)
        {
            return false;
        }

        public virtual bool RenderSubItem(DrawListViewSubItemEventArgs e, Graphics g, Rectangle cellBounds, object rowObject)
        {
            Bounds = cellBounds;
            RowObject = rowObject;
            Render(g, cellBounds);
            return true;
        }

        /// <summary>The background, the row's check box in the first column of a list with check boxes, then the text.</summary>
        public virtual void Render(Graphics g, Rectangle r)
        {
            using (SolidBrush b = new SolidBrush(GetBackgroundColor()))
                g.FillRectangle(b, r);
            if (ListView != null && ListView.CheckBoxes && ListItem != null && Column != null && Column.Index == 0)
            {
                DrawCheckBox(g, r);
                r = new Rectangle(r.X + 18, r.Y, Math.Max(0, r.Width - 18), r.Height);
            }
            DrawText(g, r, GetText());
        }

        /// <summary>The row's check box at the left of r.</summary>
        protected void DrawCheckBox(Graphics g, Rectangle r)
        {
            CheckBoxRenderer.DrawCheckBox(g, new Point(r.X + 2, r.Y + Math.Max(0, (r.Height - 13) / 2)), ListItem.Checked
                ? System.Windows.Forms.VisualStyles.CheckBoxState.CheckedNormal
                : System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedNormal);
        }

        public virtual string GetText()
        {
            return Column == null ? "" : Column.GetStringValue(RowObject);
        }

        public virtual Color GetBackgroundColor()
        {
            // An unfocused list that hides its selection draws its selected rows as the others.
            if (IsItemSelected && ListView != null && (ListView.Focused || !ListView.HideSelection))
                return ListView.Focused ? SystemColors.Highlight : ListView.UnfocusedHighlightBackgroundColor;
            if (ListItem != null && ListItem.BackColor != Color.Empty)
                return ListItem.BackColor;
            return ListView == null ? SystemColors.Window : ListView.BackColor;
        }

        public virtual Color GetForegroundColor()
        {
            if (IsItemSelected && ListView != null && (ListView.Focused || !ListView.HideSelection))
                return ListView.Focused ? SystemColors.HighlightText : ListView.UnfocusedHighlightForegroundColor;
            return ListItem != null ? ListItem.ForeColor : TextColor;
        }

        public virtual void DrawText(Graphics g, Rectangle r, string txt)
        {
            if (string.IsNullOrEmpty(txt))
                return;
            Font f = Font ?? (ListItem != null ? ListItem.Font : null) ?? (ListView != null ? ListView.Font : SystemFonts.DefaultFont);
            TextRenderer.DrawText(g, txt, f, r, GetForegroundColor(),
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
        }

        public virtual void DrawImage(Graphics g, Rectangle r, Image image)
        {
            if (image == null)
                return;
            int y = r.Y + Math.Max(0, (r.Height - image.Height) / 2);
            g.DrawImage(image, r.X, y, image.Width, Math.Min(image.Height, r.Height));
        }
    }

    /// <summary>Draws the check box of the row, then the cell text beside it.</summary>
    public class CheckStateRenderer : BaseRenderer
    {
        public override void Render(Graphics g, Rectangle r)
        {
            using (SolidBrush b = new SolidBrush(GetBackgroundColor()))
                g.FillRectangle(b, r);
            if (ListItem == null)
                return;
            DrawCheckBox(g, r);
        }

        public override void DrawText(Graphics g, Rectangle r, string txt)
        {
            base.DrawText(g, new Rectangle(r.X + 18, r.Y, Math.Max(0, r.Width - 18), r.Height), txt);
        }
    }

    /// <summary>Something drawn over a row or cell after it has been rendered.</summary>
    public interface IDecoration
    {
        OLVListItem ListItem { get; set; }
        OLVListSubItem SubItem { get; set; }
        void Draw(ObjectListView olv, Graphics g, Rectangle r);
    }

    public class GraphicAdornment
    {
        public ContentAlignment Alignment { get; set; } = ContentAlignment.MiddleCenter;
        public int Transparency { get; set; } = 128;
        public Size Offset { get; set; }

        /// <summary>A rectangle of size sz whose referenceCorner lies on the corner of r, moved by offset.</summary>
        public Rectangle CreateAlignedRectangle(Rectangle r, Size sz, ContentAlignment corner, ContentAlignment referenceCorner, Size offset)
        {
            Point p = CornerOf(r, corner);
            Point q = CornerOf(new Rectangle(Point.Empty, sz), referenceCorner);
            return new Rectangle(p.X - q.X + offset.Width, p.Y - q.Y + offset.Height, sz.Width, sz.Height);
        }

        private static Point CornerOf(Rectangle r, ContentAlignment a)
        {
            int x = (a == ContentAlignment.TopLeft || a == ContentAlignment.MiddleLeft || a == ContentAlignment.BottomLeft) ? r.Left
                : (a == ContentAlignment.TopRight || a == ContentAlignment.MiddleRight || a == ContentAlignment.BottomRight) ? r.Right : r.Left + r.Width / 2;
            int y = (a == ContentAlignment.TopLeft || a == ContentAlignment.TopCenter || a == ContentAlignment.TopRight) ? r.Top
                : (a == ContentAlignment.BottomLeft || a == ContentAlignment.BottomCenter || a == ContentAlignment.BottomRight) ? r.Bottom : r.Top + r.Height / 2;
            return new Point(x, y);
        }

        /// <summary>Where a thing of this size lies in r for the Alignment.</summary>
        public Point CalculateAlignedPosition(Rectangle r, Size sz)
        {
            int x, y;
            switch (Alignment)
            {
                case ContentAlignment.TopLeft: case ContentAlignment.MiddleLeft: case ContentAlignment.BottomLeft:
                    x = r.Left; break;
                case ContentAlignment.TopRight: case ContentAlignment.MiddleRight: case ContentAlignment.BottomRight:
                    x = r.Right - sz.Width; break;
                default:
                    x = r.Left + (r.Width - sz.Width) / 2; break;
            }
            switch (Alignment)
            {
                case ContentAlignment.TopLeft: case ContentAlignment.TopCenter: case ContentAlignment.TopRight:
                    y = r.Top; break;
                case ContentAlignment.BottomLeft: case ContentAlignment.BottomCenter: case ContentAlignment.BottomRight:
                    y = r.Bottom - sz.Height; break;
                default:
                    y = r.Top + (r.Height - sz.Height) / 2; break;
            }
            return new Point(x + Offset.Width, y + Offset.Height);
        }
    }

    public abstract class AbstractDecoration : GraphicAdornment, IDecoration
    {
        public OLVListItem ListItem { get; set; }
        public OLVListSubItem SubItem { get; set; }
        public abstract void Draw(ObjectListView olv, Graphics g, Rectangle r);
    }

    /// <summary>Text drawn over a row.</summary>
    public class TextDecoration : AbstractDecoration
    {
        public TextDecoration(string text, int transparency)
        {
            Text = text;
            Transparency = transparency;
        }
        public string Text { get; set; }
        public Font Font { get; set; }
        public Color TextColor { get; set; } = Color.Black;

        public override void Draw(ObjectListView olv, Graphics g, Rectangle r)
        {
            if (string.IsNullOrEmpty(Text))
                return;
            Font f = Font ?? olv.Font;
            Size sz = TextRenderer.MeasureText(g, Text, f);
            Point p = CalculateAlignedPosition(r, sz);
            Color c = Color.FromArgb(Math.Max(0, Math.Min(255, Transparency)), TextColor);
            TextRenderer.DrawText(g, Text, f, p, c);
        }
    }

    /// <summary>An image drawn over a row or cell.</summary>
    public class ImageDecoration : AbstractDecoration
    {
        public ImageDecoration() { }
        public ImageDecoration(Image image) { Image = image; }
        public Image Image { get; set; }

        public override void Draw(ObjectListView olv, Graphics g, Rectangle r)
        {
            if (Image == null)
                return;
            g.DrawImage(Image, new Rectangle(CalculateAlignedPosition(r, Image.Size), Image.Size));
        }
    }

    #endregion

    #region Data sources

    public interface IVirtualListDataSource
    {
        object GetNthObject(int n);
        int GetObjectCount();
        int GetObjectIndex(object model);
    }

    /// <summary>Base of the sources that hand a virtual list its rows on demand.</summary>
    public abstract class AbstractVirtualListDataSource : IVirtualListDataSource
    {
        protected VirtualObjectListView listView;

        protected AbstractVirtualListDataSource(VirtualObjectListView listView)
        {
            this.listView = listView;
        }

        public virtual object GetNthObject(int n) { return null; }
        public virtual int GetObjectCount() { return -1; }
        public virtual int GetObjectIndex(object model) { return -1; }
    }

    #endregion

    /// <summary>
    /// A ListView of model objects. Rows are OLVListItems; cells are drawn by the column's
    /// Renderer or the DefaultRenderer, and each row's decorations over them.
    /// </summary>
    public class ObjectListView : ListView, System.ComponentModel.ISupportInitialize
    {
        private readonly List<OLVListItem> mRows = new List<OLVListItem>();
        private IRenderer mDefaultRenderer;
        private bool mIsCellEditing;

        public ObjectListView()
        {
            AllColumns = new List<OLVColumn>();
            base.View = View.Details;
            base.FullRowSelect = true;
            base.OwnerDraw = true;
            UnfocusedHighlightBackgroundColor = SystemColors.Control;
            UnfocusedHighlightForegroundColor = SystemColors.ControlText;
        }

        #region Properties

        public List<OLVColumn> AllColumns { get; private set; }
        public string CheckedAspectName { get; set; }
        public new bool ShowGroups { get { return base.ShowGroups; } set { base.ShowGroups = value; } }
        public bool ShowImagesOnSubItems { get; set; }
        public bool UseHotItem { get; set; }
        public Color UnfocusedHighlightBackgroundColor { get; set; }
        public Color UnfocusedHighlightForegroundColor { get; set; }
        public bool IsCellEditing { get { return mIsCellEditing; } }

        public IRenderer DefaultRenderer
        {
            get { return mDefaultRenderer ?? (mDefaultRenderer = new BaseRenderer()); }
            set { mDefaultRenderer = value; }
        }

        /// <summary>The model objects shown, in row order.</summary>
        public virtual IEnumerable Objects
        {
            get { return mRows.Select(r => r.RowObject).ToList(); }
            set { SetObjects(value); }
        }

        public virtual IList SelectedObjects
        {
            get
            {
                ArrayList list = new ArrayList();
                foreach (int i in SelectedIndices)
                    list.Add(GetModelObject(i));
                return new SelectedObjectList(this, list);
            }
        }

        public OLVListItem SelectedItem
        {
            get { return SelectedIndices.Count == 1 ? GetItem(SelectedIndices[0]) : null; }
        }

        #endregion

        /// <summary>The designer's set-up brackets; the rows are made when the objects come.</summary>
        public virtual void BeginInit() { }
        public virtual void EndInit() { }

        #region Rows

        public virtual void SetObjects(IEnumerable collection)
        {
            BeginUpdate();
            try
            {
                base.Items.Clear();
                mRows.Clear();
                if (collection != null)
                {
                    foreach (object model in collection)
                        mRows.Add(MakeItem(model, mRows.Count));
                    base.Items.AddRange(mRows.ToArray());
                }
            }
            finally
            {
                EndUpdate();
            }
        }

        public virtual OLVListItem GetItem(int index)
        {
            return index >= 0 && index < base.Items.Count ? (OLVListItem)base.Items[index] : null;
        }

        public virtual object GetModelObject(int index)
        {
            OLVListItem item = GetItem(index);
            return item == null ? null : item.RowObject;
        }

        /// <summary>Makes the row of a model: the text of each column, the check state, then FormatRow.</summary>
        protected OLVListItem MakeItem(object model, int index)
        {
            OLVListItem item = new OLVListItem(model);
            List<OLVColumn> cols = Columns.OfType<OLVColumn>().OrderBy(c => c.Index).ToList();
            for (int i = 0; i < cols.Count; i++)
            {
                string text = cols[i].GetStringValue(model);
                if (i == 0)
                    item.Text = text;
                else
                    item.SubItems.Add(new OLVListSubItem { Text = text, ModelValue = cols[i].GetValue(model) });
            }
            if (!string.IsNullOrEmpty(CheckedAspectName))
            {
                object c = Munger.GetValue(model, CheckedAspectName);
                item.Checked = c is bool && (bool)c;
            }
            OnFormatRow(new FormatRowEventArgs { ListView = this, Item = item, RowIndex = index, DisplayIndex = index });
            return item;
        }

        /// <summary>Builds the shown columns again from AllColumns.</summary>
        public virtual void RebuildColumns()
        {
            BeginUpdate();
            Columns.Clear();
            Columns.AddRange(AllColumns.Cast<ColumnHeader>().ToArray());
            EndUpdate();
            BuildList();
        }

        public virtual void BuildList()
        {
            SetObjects(mRows.Select(r => r.RowObject).ToList());
        }

        public virtual void RefreshObject(object model) { Invalidate(); }

        /// <summary>Starts editing the first editable cell of the model's row in a text box.</summary>
        public virtual void EditModel(object rowObject)
        {
            int index = IndexOfModel(rowObject);
            OLVListItem item = GetItem(index);
            OLVColumn col = Columns.OfType<OLVColumn>().FirstOrDefault(c => c.IsEditable);
            if (item == null || col == null)
                return;
            Rectangle r = col.Index == 0 ? item.Bounds : item.SubItems[col.Index].Bounds;
            TextBox box = new TextBox { Bounds = r, Text = col.GetStringValue(rowObject) };
            object oldValue = col.GetValue(rowObject);
            mIsCellEditing = true;
            bool done = false;
            Action<bool> finish = delegate (bool commit)
            {
                if (done) return;
                done = true;
                CellEditEventArgs e = new CellEditEventArgs { Column = col, RowObject = rowObject, ListViewItem = item, SubItemIndex = col.Index, Value = oldValue, NewValue = box.Text, Cancel = !commit, Control = box };
                OnCellEditFinishing(e);
                if (!e.Cancel && !string.IsNullOrEmpty(col.AspectName))
                    Munger.SetValue(rowObject, col.AspectName, e.NewValue);
                mIsCellEditing = false;
                Controls.Remove(box);
                box.Dispose();
                RefreshObject(rowObject);
            };
            box.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) finish(true); else if (e.KeyCode == Keys.Escape) finish(false); };
            box.LostFocus += (s, e) => finish(true);
            Controls.Add(box);
            box.Focus();
        }

        public virtual int IndexOfModel(object model)
        {
            return mRows.FindIndex(r => Equals(r.RowObject, model));
        }

        public static ArrayList EnumerableToArray(IEnumerable collection, bool alwaysCreate)
        {
            if (collection == null)
                return new ArrayList();
            if (!alwaysCreate && collection is ArrayList)
                return (ArrayList)collection;
            ArrayList list = new ArrayList();
            foreach (object o in collection)
                list.Add(o);
            return list;
        }

        #endregion

        #region Events

        public event CellRightClickEventHandler CellRightClick;
        public event ColumnRightClickEventHandler ColumnRightClick;
        public event FormatRowEventHandler FormatRow;
        public event CellEditEventHandler CellEditFinishing;

        protected virtual void OnFormatRow(FormatRowEventArgs e) { if (FormatRow != null) FormatRow(this, e); }
        protected virtual void OnCellEditFinishing(CellEditEventArgs e) { if (CellEditFinishing != null) CellEditFinishing(this, e); }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button != MouseButtons.Right)
                return;
            ListViewHitTestInfo hit = HitTest(e.Location);
            OLVListItem item = hit.Item as OLVListItem;
            if (item == null)
            {
                // A right-click above the rows is on the column headers.
                if (e.Y < 24 && ColumnRightClick != null)
                    ColumnRightClick(this, new ColumnClickEventArgs(ColumnIndexAt(e.X)));
                return;
            }
            if (CellRightClick == null)
                return;
            int col = hit.SubItem == null ? 0 : item.SubItems.IndexOf(hit.SubItem);
            CellRightClick(this, new CellRightClickEventArgs
            {
                ListView = this,
                Model = item.RowObject,
                RowIndex = item.Index,
                ColumnIndex = col,
                Column = col >= 0 && col < Columns.Count ? Columns[col] as OLVColumn : null,
                Item = item,
                SubItem = hit.SubItem as OLVListSubItem,
                Location = e.Location
            });
        }

        private int ColumnIndexAt(int x)
        {
            int left = 0;
            for (int i = 0; i < Columns.Count; i++)
            {
                left += Columns[i].Width;
                if (x < left)
                    return i;
            }
            return Columns.Count - 1;
        }

        /// <summary>A click on the check box of a row turns the model's check aspect.</summary>
        protected override void OnItemCheck(ItemCheckEventArgs ice)
        {
            base.OnItemCheck(ice);
            object model = GetModelObject(ice.Index);
            if (model != null && !string.IsNullOrEmpty(CheckedAspectName))
                Munger.SetValue(model, CheckedAspectName, ice.NewValue == CheckState.Checked);
        }

        /// <summary>A column that fills free space takes the width the other columns leave.</summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            OLVColumn filler = Columns.OfType<OLVColumn>().FirstOrDefault(c => c.FillsFreeSpace);
            if (filler == null)
                return;
            int others = Columns.Cast<ColumnHeader>().Where(c => c != filler).Sum(c => c.Width);
            int width = Math.Max(filler.MinimumWidth > 0 ? filler.MinimumWidth : 20, ClientSize.Width - others);
            if (filler.MaximumWidth > 0)
                width = Math.Min(width, filler.MaximumWidth);
            filler.Width = width;
        }

        protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
        {
            e.DrawDefault = true;
            base.OnDrawColumnHeader(e);
        }

        protected override void OnDrawItem(DrawListViewItemEventArgs e)
        {
            e.DrawDefault = false;
            base.OnDrawItem(e);
        }

        protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
        {
            base.OnDrawSubItem(e);
            OLVListItem item = e.Item as OLVListItem;
            OLVColumn column = e.Header as OLVColumn;
            if (item == null || column == null)
            {
                e.DrawDefault = true;
                return;
            }
            IRenderer renderer = column.Renderer ?? DefaultRenderer;
            BaseRenderer br = renderer as BaseRenderer;
            if (br != null)
            {
                br.ListView = this;
                br.ListItem = item;
                br.SubItem = e.SubItem as OLVListSubItem;
                br.Column = column;
                br.IsItemSelected = item.Selected;
            }
            if (!renderer.RenderSubItem(e, e.Graphics, e.Bounds, item.RowObject))
                e.DrawDefault = true;
            // The row's decorations go over its last cell, across the whole row.
            if (e.ColumnIndex == Columns.Count - 1)
            {
                foreach (IDecoration d in item.Decorations)
                {
                    d.ListItem = item;
                    d.Draw(this, e.Graphics, item.Bounds);
                }
            }
        }

        #endregion

        /// <summary>The selected models; Clear() unselects the rows.</summary>
        private class SelectedObjectList : ArrayList
        {
            private readonly ObjectListView mOwner;
            public SelectedObjectList(ObjectListView owner, ICollection c) : base(c) { mOwner = owner; }
            public override void Clear()
            {
                base.Clear();
                mOwner.SelectedIndices.Clear();
            }
        }
    }

    /// <summary>
    /// An ObjectListView whose rows come from a data source on demand (ListView virtual mode).
    /// Rows made are kept until the source changes, so their check state and decorations stay.
    /// </summary>
    public class VirtualObjectListView : ObjectListView
    {
        private IVirtualListDataSource mSource;
        private readonly Dictionary<int, OLVListItem> mCache = new Dictionary<int, OLVListItem>();

        public VirtualObjectListView()
        {
            VirtualMode = true;
        }

        public virtual IVirtualListDataSource VirtualListDataSource
        {
            get { return mSource; }
            set
            {
                mSource = value;
                mCache.Clear();
                SelectedIndices.Clear();
                VirtualListSize = value == null ? 0 : Math.Max(0, value.GetObjectCount());
                Invalidate();
            }
        }

        public override IEnumerable Objects
        {
            get
            {
                List<object> list = new List<object>();
                if (mSource != null)
                    for (int i = 0; i < VirtualListSize; i++)
                        list.Add(mSource.GetNthObject(i));
                return list;
            }
            set { SetObjects(value); }
        }

        public override void SetObjects(IEnumerable collection)
        {
            List<object> list = collection == null ? new List<object>() : collection.Cast<object>().ToList();
            VirtualListDataSource = new ListSource(this, list);
        }

        public override OLVListItem GetItem(int index)
        {
            if (mSource == null || index < 0 || index >= VirtualListSize)
                return null;
            OLVListItem item;
            if (!mCache.TryGetValue(index, out item))
            {
                item = MakeItem(mSource.GetNthObject(index), index);
                mCache[index] = item;
            }
            return item;
        }

        public override int IndexOfModel(object model)
        {
            return mSource == null ? -1 : mSource.GetObjectIndex(model);
        }

        public override void BuildList()
        {
            mCache.Clear();
            Invalidate();
        }

        /// <summary>The rows of these objects are made again from them; the list and its selection stay.</summary>
        public virtual void UpdateObjects(ICollection modelObjects)
        {
            foreach (object model in modelObjects)
                mCache.Remove(IndexOfModel(model));
            Invalidate();
        }

        protected override void OnRetrieveVirtualItem(RetrieveVirtualItemEventArgs e)
        {
            e.Item = GetItem(e.ItemIndex);
            base.OnRetrieveVirtualItem(e);
        }

        /// <summary>In virtual mode the list does not turn check boxes itself: a click on one does.</summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (!CheckBoxes || e.Button != MouseButtons.Left)
                return;
            ListViewHitTestInfo hit = HitTest(e.Location);
            OLVListItem item = hit.Item as OLVListItem;
            if (item == null || e.X > item.Bounds.Left + 18)
                return;
            CheckState newValue = item.Checked ? CheckState.Unchecked : CheckState.Checked;
            OnItemCheck(new ItemCheckEventArgs(item.Index, newValue, item.Checked ? CheckState.Checked : CheckState.Unchecked));
            item.Checked = newValue == CheckState.Checked;
            Invalidate(item.Bounds);
        }

        private class ListSource : AbstractVirtualListDataSource
        {
            private readonly List<object> mList;
            public ListSource(VirtualObjectListView lv, List<object> list) : base(lv) { mList = list; }
            public override object GetNthObject(int n) { return mList[n]; }
            public override int GetObjectCount() { return mList.Count; }
            public override int GetObjectIndex(object model) { return mList.IndexOf(model); }
        }
    }
}
