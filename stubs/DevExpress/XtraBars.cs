// Stand-in for the DevExpress WinForms bars (DevExpress.XtraBars), which no package registry here serves:
// only the members that the project calls; a bar is a ToolStrip and its items are ToolStrip buttons.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public enum BarDockStyle { None, Top, Bottom }

    public class Bar : ToolStrip
    {
        public BarDockStyle DockStyle { get => (BarDockStyle)Dock; set => Dock = (System.Windows.Forms.DockStyle)value; }

        public BarItemLink AddItem(BarItem item)
        {
            Items.Add(item);
            return new BarItemLink(this, item);
        }
    }

    public class BarItemLink
    {
        readonly Bar bar;
        readonly BarItem item;
        internal BarItemLink(Bar bar, BarItem item) { this.bar = bar; this.item = item; }
        public bool BeginGroup { set { if (value) bar.Items.Insert(bar.Items.IndexOf(item), new ToolStripSeparator()); } }
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item) { Item = item; }
        public BarItem Item { get; }
    }

    public class BarItem : ToolStripButton
    {
        public string Caption { get => Text; set => Text = value; }
        public Image Glyph { get => Image; set => Image = value; }
        public event ItemClickEventHandler ItemClick;

        // A bar takes no focus; as the real bars do, the editors' bound values are written before the item's handler runs.
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            WriteBindings(Owner?.FindForm());
            ItemClick?.Invoke(this, new ItemClickEventArgs(this));
        }

        static void WriteBindings(Control control)
        {
            if (control == null) return;
            foreach (Binding binding in control.DataBindings) binding.WriteValue();
            foreach (Control child in control.Controls) WriteBindings(child);
        }
    }

    public class BarButtonItem : BarItem { }

    public class PopupMenu : Component, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }
}
