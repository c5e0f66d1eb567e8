using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace Torvoza.Core
{
    public static class ConvertService
    {
        /// <summary>null and DBNull give an empty string.</summary>
        public static string ConvertToString(object value) => value == null || value is System.DBNull ? string.Empty : value.ToString();
    }

    public static class LanguageManager
    {
        /// <summary>The text of a key in the current language; no translation is installed, so it is the default text.</summary>
        public static string GetLanguage(string formName, string key, string defaultText) => defaultText;

        /// <summary>Sets the captions of the named columns; with hideOthers the other columns are hidden.</summary>
        public static void GridViewSetCaption(GridView view, string formName, Dictionary<string, string> captions, bool hideOthers)
        {
            foreach (GridColumn column in view.Columns)
            {
                if (captions.TryGetValue(column.FieldName, out string caption)) column.Caption = GetLanguage(formName, column.FieldName, caption);
                else if (hideOthers) column.Visible = false;
            }
        }
    }
}

namespace Torvoza.Common
{
    public static class BusinessCommon
    {
        public static void ShowMessage(string message, string caption)
        {
            XtraMessageBox.Show(message, caption == string.Empty ? "提示" : caption, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
        }
    }

    public static class GenericCommon
    {
        public static void GridViewBestFitColumns(GridView view) => view.BestFitColumns();

        /// <summary>The first row that the filter selects, or null.</summary>
        public static DataRow GetDataRowByDataTableSelect(DataTable table, string filter) => table.Select(filter).FirstOrDefault();
    }
}

namespace Torvoza.PluginManager
{
    /// <summary>A window that the plug-in manager of the suite can load.</summary>
    public interface IPlugin { }
}
