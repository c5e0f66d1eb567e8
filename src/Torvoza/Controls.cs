using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Torvoza.Core;

namespace Torvoza.Controls
{
    /// <summary>The base of the bill windows: the toolbar, the status bar, the images of the toolbar and the edit status.</summary>
    public class FormBill : Form
    {
        public enum EditStatus { Cancel, Search, New }

        protected ImageList imageList1 = new ImageList();
        protected PopupMenu popupMenuContext = new PopupMenu();
        protected Bar barNavigation = new Bar { DockStyle = BarDockStyle.Top };
        protected Bar barStatus = new Bar { DockStyle = BarDockStyle.Bottom };

        public FormBill()
        {
            Controls.Add(barNavigation);
            Controls.Add(barStatus);
        }

        public EditStatus CurrentEditStatus { get; set; } = EditStatus.Cancel;
    }

    public enum ToolbarItems { Eidt, Save, Cancel, Delete, Exist }

    /// <summary>Builds the toolbar of a bill window and enables its items by the edit status.</summary>
    public class ToolbarManager
    {
        // default caption and image key of each item
        static readonly Dictionary<ToolbarItems, string[]> Defaults = new Dictionary<ToolbarItems, string[]>
        {
            [ToolbarItems.Eidt] = new[] { "修改(&E)", "Modify" },
            [ToolbarItems.Save] = new[] { "保存(&S)", "Save" },
            [ToolbarItems.Cancel] = new[] { "取消(&C)", "Cancel" },
            [ToolbarItems.Delete] = new[] { "删除(&D)", "Delete" },
            [ToolbarItems.Exist] = new[] { "退出(&X)", "Exit" },
        };

        readonly Bar barNavigation;
        readonly ImageList images;
        readonly Dictionary<ToolbarItems, BarItem> items = new Dictionary<ToolbarItems, BarItem>();

        public ToolbarManager(Bar barNavigation, ImageList images, Bar barStatus)
        {
            this.barNavigation = barNavigation;
            this.images = images;
        }

        /// <param name="toolbarItems">the items, in order</param>
        /// <param name="beginGroupItems">the items that start a new group</param>
        public void InitToolbar(ToolbarItems[] toolbarItems, ToolbarItems[] beginGroupItems)
        {
            foreach (ToolbarItems toolbarItem in toolbarItems)
            {
                string[] defaults = Defaults[toolbarItem];
                BarItem item = new BarButtonItem { Caption = LanguageManager.GetLanguage(string.Empty, toolbarItem.ToString(), defaults[0]), Glyph = images.Images[defaults[1]] };
                if (toolbarItem == ToolbarItems.Exist) item.ItemClick += (sender, e) => barNavigation.FindForm().Close();
                barNavigation.AddItem(item).BeginGroup = System.Array.IndexOf(beginGroupItems, toolbarItem) >= 0;
                items[toolbarItem] = item;
            }
        }

        public BarItem GetBarItem(ToolbarItems toolbarItem) => items[toolbarItem];

        /// <summary>In view (Cancel) only Save and Cancel are disabled; while editing only they are enabled.</summary>
        public void SetBarItemStatus(FormBill.EditStatus status)
        {
            bool view = status == FormBill.EditStatus.Cancel;
            foreach (KeyValuePair<ToolbarItems, BarItem> item in items)
                item.Value.Enabled = (item.Key == ToolbarItems.Save || item.Key == ToolbarItems.Cancel) != view;
        }
    }

    public class DevGridControl : GridControl { }

    /// <summary>A grid view that adds a row by ↓ on its last row and deletes the focused row by Ctrl+Del, while it is editable.</summary>
    public class DevGridView : GridView
    {
        public bool AllowAddRow { get; set; }
        public bool AllowDeleteRow { get; set; }
        public bool AllowSetEditColumnColor { get; set; }
        public bool DisplayZeros { get; set; } = true;
        public bool ShowDeleteMessage { get; set; }

        public DevGridView()
        {
            KeyDown += DevGridView_KeyDown;
        }

        public void NewRow() => AddNewRow();

        void DevGridView_KeyDown(object sender, KeyEventArgs e)
        {
            if (!OptionsBehavior.Editable) return;
            if (AllowAddRow && e.KeyCode == Keys.Down && FocusedRowHandle == RowCount - 1)
            {
                e.Handled = true;
                NewRow();
            }
            else if (AllowDeleteRow && e.KeyData == (Keys.Control | Keys.Delete) && FocusedRowHandle >= 0)
            {
                e.Handled = true;
                if (!ShowDeleteMessage || XtraMessageBox.Show("确定要删除当前行吗？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                    DeleteRow(FocusedRowHandle);
            }
        }
    }

    public static class ExceptionHelper
    {
        /// <summary>Shows the message, and the detail in a box where it can be read and copied.</summary>
        public static void ShowMessage(string message, string caption, string detail)
        {
            using (Form form = new Form { Text = caption, Size = new Size(520, 320), StartPosition = FormStartPosition.CenterScreen, MinimizeBox = false, MaximizeBox = false })
            {
                Button ok = new Button { Text = "确定", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                form.Controls.Add(new TextBox { Text = detail, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill });
                form.Controls.Add(new Label { Text = message, Dock = DockStyle.Top, Height = 40 });
                form.Controls.Add(ok);
                form.AcceptButton = ok;
                form.ShowDialog();
            }
        }
    }
}
