// Stand-in for the DevExpress WinForms grid (DevExpress.XtraGrid), which no package registry here serves:
// only the members that the project calls. The grid is a DataGridView bound to a DataTable; its main view
// keeps the columns by field name across data sources. Options that only shape DevExpress's own look are kept as values.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.Utils
{
    public enum EditorShowMode { Default, MouseDown, MouseUp, Click }
}

namespace DevExpress.XtraGrid
{
    public class GridControl : DataGridView
    {
        BaseView mainView;

        public GridControl()
        {
            AutoGenerateColumns = AllowUserToAddRows = AllowUserToDeleteRows = false;
        }

        public BaseView MainView { get => mainView; set { mainView = value; value.GridControl = this; } }
        public List<BaseView> ViewCollection { get; } = new List<BaseView>();
        GridView View => mainView as GridView;

        protected override void OnDataSourceChanged(EventArgs e)
        {
            View?.Rebuild();
            base.OnDataSourceChanged(e);
        }

        protected override void OnCellBeginEdit(DataGridViewCellCancelEventArgs e)
        {
            e.Cancel = !View.OptionsBehavior.Editable || !View.Columns[Columns[e.ColumnIndex].Name].OptionsColumn.AllowEdit;
            base.OnCellBeginEdit(e);
        }

        // The view's KeyDown fires for the keys that no open editor takes.
        protected override bool ProcessDataGridViewKey(KeyEventArgs e)
        {
            if (!IsCurrentCellInEditMode) View?.RaiseKeyDown(e);
            return e.Handled || base.ProcessDataGridViewKey(e);
        }

        // Picking from a column's drop-down posts the value, once the list has closed.
        protected override void OnEditingControlShowing(DataGridViewEditingControlShowingEventArgs e)
        {
            base.OnEditingControlShowing(e);
            if (e.Control is ComboBox box)
            {
                box.SelectionChangeCommitted -= Picked;
                box.SelectionChangeCommitted += Picked;
            }
        }

        void Picked(object sender, EventArgs e) => BeginInvoke((MethodInvoker)View.PostEditor);

        // A value that the column's drop-down does not hold is shown as it is, not reported.
        protected override void OnDataError(bool displayErrorDialogIfNoHandler, DataGridViewDataErrorEventArgs e) { }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public class BaseView : Component, ISupportInitialize
    {
        public GridControl GridControl { get; set; }
        public string Name { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public delegate void InitNewRowEventHandler(object sender, InitNewRowEventArgs e);
    public class InitNewRowEventArgs : EventArgs { }

    public class GridOptionsBehavior { public bool Editable { get; set; } = true; public Utils.EditorShowMode EditorShowMode { get; set; } }
    public class GridOptionsCustomization { public bool AllowSort { get; set; } = true; }
    public class GridOptionsMenu { public bool EnableColumnMenu { get; set; } = true; }
    public class GridOptionsNavigation { public bool AutoFocusNewRow { get; set; } public bool EnterMoveNextColumn { get; set; } }
    public class GridOptionsSelection { public bool InvertSelection { get; set; } }
    public class GridOptionsView { public bool ShowFooter { get; set; } public bool ShowGroupPanel { get; set; } = true; public bool ColumnAutoWidth { get; set; } = true; }

    public class GridView : BaseView
    {
        public GridColumnCollection Columns { get; } = new GridColumnCollection();
        public GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();
        public GridOptionsCustomization OptionsCustomization { get; } = new GridOptionsCustomization();
        public GridOptionsMenu OptionsMenu { get; } = new GridOptionsMenu();
        public GridOptionsNavigation OptionsNavigation { get; } = new GridOptionsNavigation();
        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();
        public GridOptionsView OptionsView { get; } = new GridOptionsView();

        public event BaseContainerValidateEditorEventHandler ValidatingEditor;
        public event InitNewRowEventHandler InitNewRow;
        public event KeyEventHandler KeyDown;

        public int RowCount => GridControl.Rows.Count;

        public int FocusedRowHandle
        {
            // With no current cell this gives -1, where DevExpress gives
            // GridControl.InvalidRowHandle; a row handle here is simply the DataGridView row
            // index.
            get => GridControl.CurrentCell?.RowIndex ?? -1;
            set => GridControl.CurrentCell = GridControl[Math.Max(GridControl.CurrentCellAddress.X, 0), value];
        }

        public GridColumn FocusedColumn => GridControl.CurrentCell == null ? null : Columns[GridControl.CurrentCell.OwningColumn.Name];

        public DataRow GetDataRow(int rowHandle) => (GridControl.Rows[rowHandle].DataBoundItem as DataRowView)?.Row;

        public DataRow GetFocusedDataRow() => FocusedRowHandle < 0 ? null : GetDataRow(FocusedRowHandle);

        public void AddNewRow()
        {
            // The data source must be a DataTable, or the cast throws; the row goes into the table
            // at once, while DevExpress's AddNewRow opens a new-item row that reaches the data
            // source only when it is posted.
            DataTable table = (DataTable)GridControl.DataSource;
            table.Rows.Add(table.NewRow());
            FocusedRowHandle = RowCount - 1;
            InitNewRow?.Invoke(this, new InitNewRowEventArgs());
        }

        public void DeleteRow(int rowHandle) => GetDataRow(rowHandle).Delete();

        public void BestFitColumns() => GridControl.AutoResizeColumns();

        /// <summary>Validates the value in the open editor (ValidatingEditor) and writes it to the row.</summary>
        public void PostEditor()
        {
            if (!GridControl.IsCurrentCellInEditMode) return;
            object value = ((IDataGridViewEditingControl)GridControl.EditingControl).GetEditingControlFormattedValue(DataGridViewDataErrorContexts.Commit);
            // Nothing a handler sets in the event arguments is read back, and EndEdit follows
            // regardless, whereas DevExpress keeps the editor open when a handler marks the value
            // invalid.
            ValidatingEditor?.Invoke(this, new BaseContainerValidateEditorEventArgs(value));
            GridControl.EndEdit();
        }

        /// <summary>Closes the open editor and drops its value.</summary>
        public void HideEditor()
        {
            GridControl.CancelEdit();
            GridControl.EndEdit();
        }

        internal void RaiseKeyDown(KeyEventArgs e) => KeyDown?.Invoke(this, e);

        internal void Rebuild()
        {
            // Only a DataTable data source adds columns, unlike DevExpress, which also binds other
            // lists.
            if (!(GridControl?.DataSource is DataTable table) || GridControl.MainView != this) return;
            GridControl.Columns.Clear();
            foreach (DataColumn dc in table.Columns)
            {
                if (!Columns.Contains(dc.ColumnName)) Columns.Add(new GridColumn { FieldName = dc.ColumnName, View = this });
                GridControl.Columns.Add(Columns[dc.ColumnName].Create());
            }
        }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class OptionsColumn { public bool AllowEdit { get; set; } = true; }

    /// <summary>
    /// A field name that is not in the collection makes the string indexer throw
    /// KeyNotFoundException here, where DevExpress gives null.
    /// </summary>
    public class GridColumnCollection : KeyedCollection<string, GridColumn>
    {
        protected override string GetKeyForItem(GridColumn item) => item.FieldName;
    }

    public class GridColumn
    {
        string caption;
        bool visible = true;
        RepositoryItem columnEdit;
        DataGridViewColumn column;
        internal GridView View;

        public string FieldName { get; set; }
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        public string Caption { get => caption ?? FieldName; set { caption = value; if (column != null) column.HeaderText = value; } }
        public bool Visible { get => visible; set { visible = value; if (column != null) column.Visible = value; } }
        public RepositoryItem ColumnEdit { get => columnEdit; set { columnEdit = value; View.Rebuild(); } }

        internal DataGridViewColumn Create()
        {
            if (columnEdit is RepositoryItemComboBox combo)
            {
                var comboColumn = new DataGridViewComboBoxColumn();
                comboColumn.Items.AddRange(combo.Items.Cast<object>().ToArray());
                column = comboColumn;
            }
            else column = new DataGridViewTextBoxColumn();
            column.Name = column.DataPropertyName = FieldName;
            column.HeaderText = Caption;
            column.Visible = visible;
            column.SortMode = View.OptionsCustomization.AllowSort ? DataGridViewColumnSortMode.Automatic : DataGridViewColumnSortMode.NotSortable;
            return column;
        }
    }
}
