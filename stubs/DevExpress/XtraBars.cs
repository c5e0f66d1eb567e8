// Stand-in for the DevExpress WinForms bars (DevExpress.XtraBars), which no package registry here serves:
// only the members that the project calls; a bar is a ToolStrip and its items are ToolStrip buttons.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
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
        /// <summary>
        /// Only true does anything here, and each true inserts another separator; a DevExpress link
        /// keeps one flag, so setting it to false removes the group line again.
        /// </summary>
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
            List<Binding> bindings = new List<Binding>();
            CollectBindings(Owner?.FindForm(), bindings);
            // Written within an open edit of their rows, or Mono reloads the editors not yet written from the row.
            foreach (Binding binding in bindings)
            {
                if (binding.BindingManagerBase?.Position >= 0) (binding.BindingManagerBase.Current as IEditableObject)?.BeginEdit();
                binding.WriteValue();
            }
            foreach (Binding binding in bindings) binding.BindingManagerBase?.EndCurrentEdit();
            ItemClick?.Invoke(this, new ItemClickEventArgs(this));
        }

        static void CollectBindings(Control control, List<Binding> bindings)
        {
            if (control == null) return;
            bindings.AddRange(control.DataBindings.Cast<Binding>());
            foreach (Control child in control.Controls) CollectBindings(child, bindings);
        }
    }

    public class BarButtonItem : BarItem { }

    public class PopupMenu : Component, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }
}
