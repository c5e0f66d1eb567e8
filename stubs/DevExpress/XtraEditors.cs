// Stand-in for the DevExpress WinForms editors (DevExpress.XtraEditors), which no package registry here serves:
// only the members that the project calls, built on System.Windows.Forms.
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class PanelControl : Panel, ISupportInitialize
    {
        public PanelControl() { BorderStyle = BorderStyle.FixedSingle; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class LabelControl : Label
    {
        public LabelControl() { AutoSize = true; }
    }

    public class MemoEdit : TextBox
    {
        public MemoEdit() { Multiline = true; ScrollBars = ScrollBars.Vertical; }
        public RepositoryItem Properties { get; } = new RepositoryItem();
    }

    public class ComboBoxEdit : ComboBox
    {
        public ComboBoxEdit() { Properties = new RepositoryItemComboBox(this); }
        public RepositoryItemComboBox Properties { get; }
    }

    /// <summary>
    /// Shows the standard Windows Forms message box, whereas DevExpress draws its own skinned
    /// dialog.
    /// </summary>
    public static class XtraMessageBox
    {
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            return MessageBox.Show(text, caption, buttons, icon, defaultButton);
        }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem : Component, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>The drop-down list of a ComboBoxEdit, or of a grid column's editor when it stands alone.</summary>
    public class RepositoryItemComboBox : RepositoryItem
    {
        readonly ComboBox box;
        public RepositoryItemComboBox() : this(new ComboBox()) { }
        internal RepositoryItemComboBox(ComboBox box) { this.box = box; }
        public ComboBox.ObjectCollection Items => box.Items;
        /// <summary>
        /// Buttons added here have no effect on the box in this stub, unlike DevExpress, where the
        /// editor draws its buttons.
        /// </summary>
        public List<EditorButton> Buttons { get; } = new List<EditorButton>();
        public TextEditStyles TextEditStyle
        {
            get => box.DropDownStyle == ComboBoxStyle.DropDownList ? TextEditStyles.DisableTextEditor : TextEditStyles.Standard;
            set => box.DropDownStyle = value == TextEditStyles.DisableTextEditor ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
        }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum TextEditStyles { Standard, DisableTextEditor }
    public enum ButtonPredefines { Combo }

    public class EditorButton
    {
        public EditorButton(ButtonPredefines kind) { Kind = kind; }
        public ButtonPredefines Kind { get; }
    }

    public delegate void BaseContainerValidateEditorEventHandler(object sender, BaseContainerValidateEditorEventArgs e);

    public class BaseContainerValidateEditorEventArgs : System.EventArgs
    {
        public BaseContainerValidateEditorEventArgs(object value) { Value = value; }
        public object Value { get; set; }
    }
}
