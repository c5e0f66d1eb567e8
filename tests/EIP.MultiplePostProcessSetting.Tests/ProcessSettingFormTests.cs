/*
 * Drives the settings window through its own controls on a separate STA thread, against a
 * PostgreSQL test database that Run empties and reseeds before each test. A WinForms timer answers
 * the window's modal dialogs: on each tick it records the open dialog's texts in dialogs and
 * closes it with the next reply from answers, or OK when none is queued. The helpers reach the
 * window's private fields by reflection, and Click, Key and Pick queue their replies before they
 * act, so that dialogs raised during the action are answered in order. Results are checked both in
 * the grid view's data rows and directly in the database through Sql and Stored.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Npgsql;
using Torvoza.Controls;
using Torvoza.Eip;
using Torvoza.Fgs.Agent;
using Xunit;
using static System.Windows.Forms.DialogResult;
using static Torvoza.Controls.ToolbarItems;

namespace EIP.MultiplePostProcessSetting.Tests
{
    /// <summary>Uses the settings window as a person would, against the test database; each dialog is answered in turn.</summary>
    public class ProcessSettingFormTests
    {
        /// <summary>
        /// Run points Generic.ConnectionString at this database, so the window's reads and writes
        /// and the test's own Sql calls share the same tables.
        /// </summary>
        const string TestDatabase = "Host=localhost;Database=eip_test;Username=eip;Password=eip";
        /// <summary>
        /// Covers the private fields of the window, the protected ProcessDataGridViewKey and
        /// OnSelectionChangeCommitted, and the static Application_ThreadException handler of the
        /// plug-in.
        /// </summary>
        const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        ProcessSettingForm form;
        /// <summary>
        /// Replies are consumed first in, first out by Answer, one per dialog.
        /// </summary>
        readonly Queue<DialogResult> answers = new Queue<DialogResult>();
        /// <summary>
        /// One entry per dialog, in the order shown; tests index into it, so when an action answers
        /// a confirmation and then a result message, the result is the next index.
        /// </summary>
        readonly List<string> dialogs = new List<string>();

        /// <summary>Runs the test on a UI thread of its own, with the window opened as Plugin.Main opens it.</summary>
        void Run(Action test)
        {
            // Any exception is caught on the UI thread and rethrown here after Join, so xUnit
            // reports it with its own stack trace.
            Exception failure = null;
            Thread thread = new Thread(() =>
            {
                // A WinForms timer ticks only while this thread pumps messages, which happens
                // inside a modal dialog's loop or Application.DoEvents; that is exactly when an
                // answer is needed.
                using (System.Windows.Forms.Timer answerer = new System.Windows.Forms.Timer { Interval = 50 })
                {
                    try
                    {
                        Generic.ConnectionString = TestDatabase;
                        // Seeds three users and one configured module, wout, whose approvers have
                        // OrderIndex 1 for U002 and 2 for U001, the reverse of user-number order,
                        // so the tests can see that rows come back ordered by OrderIndex.
                        Sql("TRUNCATE \"PostFlowUser\", \"PostFlowSet\", \"Right\";" +
                            "INSERT INTO \"Right\" VALUES ('U001','张三'),('U002','李四'),('U003','王五');" +
                            "INSERT INTO \"PostFlowSet\" VALUES ('wout',2,'两人审核');" +
                            "INSERT INTO \"PostFlowUser\" VALUES ('wout',1,'U002'),('wout',2,'U001');");
                        // Started before the window is created, so dialogs raised while it opens
                        // are answered too.
                        answerer.Tick += Answer;
                        answerer.Start();
                        form = new ProcessSettingForm();
                        form.Show();
                        test();
                    }
                    catch (Exception e) { failure = e; }
                    finally { form?.Dispose(); }
                }
            });
            // WinForms windows and dialogs need a single-threaded apartment; the calling thread
            // blocks in Join until the test is over.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (failure != null) ExceptionDispatchInfo.Capture(failure).Throw();
        }

        // Notes the texts of the open modal dialog and gives it the next answer.
        void Answer(object sender, EventArgs e)
        {
            // The main window is shown modelessly, so only a dialog opened by ShowDialog is found;
            // ticks with none open do nothing.
            Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
            if (dialog == null) return;
            // Private string fields of the dialog are read as well as its controls' texts, so
            // message text held in a field is recorded too; a null field joins as an empty piece.
            dialogs.Add(string.Join("|", dialog.GetType().GetFields(Hidden).Where(f => f.FieldType == typeof(string)).Select(f => f.GetValue(dialog))
                .Concat(dialog.Controls.Cast<Control>().Select(c => c.Text))));
            // Setting DialogResult on a modal form closes it and returns that value from its
            // ShowDialog call.
            dialog.DialogResult = answers.Count > 0 ? answers.Dequeue() : OK;
        }

        /// <summary>
        /// The adapter opens and closes the connection itself; statements that return no rows, such
        /// as the seeding, leave the table empty.
        /// </summary>
        static DataTable Sql(string sql)
        {
            using (NpgsqlConnection connection = new NpgsqlConnection(TestDatabase))
            {
                DataTable table = new DataTable();
                new NpgsqlDataAdapter(sql, connection).Fill(table);
                return table;
            }
        }

        /// <summary>
        /// Gives "OrderIndex UserNo" per approver, sorted as text: rows (2, U001) and (1, U002)
        /// give "1 U002", "2 U001".
        /// </summary>
        static string[] Stored(string module) => Sql("SELECT \"OrderIndex\" || ' ' || \"UserNo\" FROM \"PostFlowUser\" WHERE \"ModuleID\"='" + module + "' ORDER BY 1")
            .Rows.Cast<DataRow>().Select(r => (string)r[0]).ToArray();

        /// <summary>
        /// A renamed field makes GetField return null and this line throw NullReferenceException.
        /// </summary>
        T Field<T>(string name) => (T)typeof(ProcessSettingForm).GetField(name, Hidden).GetValue(form);
        TreeView Tree => Field<TreeView>("treeView1");
        ComboBox Mode => Field<ComboBox>("cbxOption");
        TextBox Remark => Field<TextBox>("txtRemark");
        DataGridView Grid => Field<DataGridView>("dgSetting");
        DevGridView View => Field<DevGridView>("gvSetting");
        DevExpress.XtraBars.BarItem Item(ToolbarItems item) => Field<ToolbarManager>("_BarManager").GetBarItem(item);
        /// <summary>
        /// The order matches the expected arrays, e.g. view mode is {true, false, false, true,
        /// true}: edit, clear and exit enabled.
        /// </summary>
        bool[] Enabled() => new[] { Eidt, Save, ToolbarItems.Cancel, Delete, Exist }.Select(item => Item(item).Enabled).ToArray();
        /// <summary>
        /// A blank new row appears as its index followed by two spaces, e.g. "1  ".
        /// </summary>
        string[] Rows() => Enumerable.Range(0, View.RowCount).Select(View.GetDataRow).Select(r => r["OrderIndex"] + " " + r["UserNo"] + " " + r["UserName"]).ToArray();

        /// <summary>
        /// Selects by node key, which raises the tree's select events just as a mouse click does.
        /// </summary>
        void Select(string module) => Tree.SelectedNode = Tree.Nodes[module];

        /// <summary>
        /// PerformClick blocks while a dialog is open, so the replies must be queued before it; the
        /// stub's item writes bound editor values before its handler runs.
        /// </summary>
        void Click(ToolbarItems item, params DialogResult[] replies)
        {
            foreach (DialogResult reply in replies) answers.Enqueue(reply);
            Item(item).PerformClick();
        }

        void Key(Keys keys, params DialogResult[] replies)
        {
            foreach (DialogResult reply in replies) answers.Enqueue(reply);
            // Invoked on the grid, the virtual call reaches the stub GridControl's override, which
            // raises the view's KeyDown when no cell is being edited.
            typeof(DataGridView).GetMethod("ProcessDataGridViewKey", Hidden).Invoke(Grid, new object[] { new KeyEventArgs(keys) });
        }

        // Opens the user number's drop-down in the row and picks the user.
        void Pick(int row, string userNo, params DialogResult[] replies)
        {
            foreach (DialogResult reply in replies) answers.Enqueue(reply);
            Grid.CurrentCell = Grid["UserNo", row];
            // Opens the cell's combo-box editor; the UserNo column must hold userNo among its
            // items.
            Grid.BeginEdit(true);
            ComboBox box = (ComboBox)Grid.EditingControl;
            box.SelectedItem = userNo;
            // Setting SelectedItem does not raise SelectionChangeCommitted, so it is raised by
            // reflection; the grid's handler queues PostEditor with BeginInvoke, and DoEvents runs
            // it, with any dialog it opens answered by the timer.
            typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", Hidden).Invoke(box, new object[] { EventArgs.Empty });
            Application.DoEvents();
        }

        [Fact]
        public void StartShowsTheModulesAndTheFirstInViewMode() => Run(() =>
        {
            Assert.Equal("wsorting wout wpurchase orderfutures reneworder renotice cshoprtn wpdstock cpdstock", string.Join(" ", Tree.Nodes.Cast<TreeNode>().Select(n => n.Name)));
            Assert.Same(Tree.Nodes[0], Tree.SelectedNode);
            Assert.Equal("审批流程信息-配货", Field<GroupBox>("groupBox1").Text);
            Assert.Equal("编辑(&E) 保存(&S) 取消(&C) 清除(&D) 退出(&X)", string.Join(" ", new[] { Eidt, Save, ToolbarItems.Cancel, Delete, Exist }.Select(item => Item(item).Caption)));
            Assert.Equal(new[] { true, false, false, true, true }, Enabled());
            Assert.True(Tree.Enabled);
            Assert.False(Mode.Enabled || Remark.Enabled || View.OptionsBehavior.Editable);
        });

        [Fact]
        public void SelectingAModuleShowsItsModeRemarkAndApproversInOrder() => Run(() =>
        {
            Select("wout");
            Assert.Equal("2-同时满足", Mode.Text);
            Assert.Equal("两人审核", Remark.Text);
            Assert.Equal(new[] { "1 U002 李四", "2 U001 张三" }, Rows());
            Assert.Equal(new[] { "顺序", "用户编号", "用户名称" }, Grid.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).Select(c => c.HeaderText));
            Assert.Equal("审批流程信息-出货", Field<GroupBox>("groupBox1").Text);
            // wout is the only seeded module with settings; wsorting has none and keeps the
            // default color.
            Assert.Equal(Color.Blue, Tree.Nodes["wout"].ForeColor);
            Assert.Equal(SystemColors.WindowText, Tree.Nodes["wsorting"].ForeColor);

            Select("wpurchase");
            // wpurchase has no stored settings, so the mode falls to the first entry and the
            // approver list is empty.
            Assert.Equal(0, Mode.SelectedIndex);
            Assert.Equal("", Remark.Text);
            Assert.Empty(Rows());
        });

        [Fact]
        public void EditOpensTheUserNumbersForEditing() => Run(() =>
        {
            Select("wout");
            Click(Eidt);
            Assert.Equal(new[] { false, true, true, false, false }, Enabled());
            Assert.False(Tree.Enabled);
            Assert.True(Mode.Enabled && Remark.Enabled);
            Assert.Equal("UserNo", View.Columns.Single(c => c.OptionsColumn.AllowEdit).FieldName);
            Assert.Equal(2, View.RowCount);
            Assert.Equal(0, View.FocusedRowHandle);
        });

        [Fact]
        public void ApproversArePickedFromTheUsersAddedAndDeleted() => Run(() =>
        {
            Select("wpurchase");
            // The view is not editable yet, so DevGridView ignores the key and no row is added.
            Key(Keys.Down);
            Assert.Empty(Rows());

            Click(Eidt);
            // Edit on a module without approvers starts with one blank row numbered 1.
            Assert.Equal(new[] { "1  " }, Rows());
            Pick(0, "U002");
            Key(Keys.Down);
            Assert.Equal(1, View.FocusedRowHandle);
            // A duplicate user number raises one dialog and leaves row 2 blank.
            Pick(1, "U002");
            Assert.Contains("用户编号不能重复，请检查！", dialogs.Single());
            Assert.Equal(new[] { "1 U002 李四", "2  " }, Rows());
            Pick(1, "U001");
            Assert.Equal(new[] { "1 U002 李四", "2 U001 张三" }, Rows());

            // Focus stayed on row 1, so Yes deletes U001 and leaves only U002.
            Key(Keys.Control | Keys.Delete, No);
            Assert.Equal(2, View.RowCount);
            Key(Keys.Control | Keys.Delete, Yes);
            Assert.Equal(new[] { "1 U002 李四" }, Rows());
        });

        [Fact]
        public void SaveWritesTheModuleAndShowsItAsStored() => Run(() =>
        {
            Select("wpurchase");
            Click(Eidt);
            Pick(0, "U002");
            Key(Keys.Down);
            Pick(1, "U001");
            Mode.SelectedIndex = 3;
            Remark.Text = "采购审核";
            Click(Save);

            Assert.Contains("保存成功", dialogs.Single());
            Assert.Equal(new[] { true, false, false, true, true }, Enabled());
            Assert.Equal("3 采购审核", Sql("SELECT \"PostFlowModeID\" || ' ' || \"Remark\" FROM \"PostFlowSet\" WHERE \"ModuleID\"='wpurchase'").Rows[0][0]);
            Assert.Equal(new[] { "1 U002", "2 U001" }, Stored("wpurchase"));
            // Selecting another module and back reloads wpurchase from the database, showing mode
            // 3 as stored.
            Select("wout");
            Select("wpurchase");
            Assert.Equal("3-逐级审核", Mode.Text);
            Assert.Equal(new[] { "1 U002 李四", "2 U001 张三" }, Rows());
        });

        [Fact]
        public void SaveRefusesAnEmptyUserNumberAndAModuleWithoutApprovers() => Run(() =>
        {
            Select("wpurchase");
            Click(Eidt);
            Click(Save);
            Key(Keys.Control | Keys.Delete, Yes);
            Click(Save);

            Assert.Contains("用户编号不能为空！", dialogs[0]);
            // dialogs[1] is the delete confirmation answered Yes, so the second refusal is the
            // third dialog.
            Assert.Contains("审核人信息不能为空！", dialogs[2]);
            Assert.Equal(0, Sql("SELECT * FROM \"PostFlowSet\" WHERE \"ModuleID\"='wpurchase'").Rows.Count);
            // The tree stays disabled, so the window is still in edit mode after both refusals.
            Assert.False(Tree.Enabled);
        });

        [Fact]
        public void CancelAsksThenShowsTheSettingsAsSaved() => Run(() =>
        {
            Select("wout");
            Click(Eidt);
            Pick(0, "U003");
            Click(ToolbarItems.Cancel, No);
            Assert.Contains("数据未保存，是否撤消？", dialogs[0]);
            Assert.False(Tree.Enabled);
            Assert.Equal("1 U003 王五", Rows()[0]);

            Click(ToolbarItems.Cancel, Yes);
            Assert.True(Tree.Enabled);
            Assert.Equal(new[] { "1 U002 李四", "2 U001 张三" }, Rows());
            Assert.Equal(new[] { "1 U002", "2 U001" }, Stored("wout"));

            // A refused save keeps the edits undoable: a blank user number, then no approver left.
            Click(Eidt);
            Key(Keys.Control | Keys.Delete, Yes);
            Key(Keys.Down);
            Click(Save);
            Key(Keys.Control | Keys.Delete, Yes);
            Key(Keys.Control | Keys.Delete, Yes);
            Click(Save);
            // dialogs[0] and [1] are the two cancel confirmations and [2] the first delete; [4]
            // and [5] are the next two deletes, so the refusals land at 3 and 6.
            Assert.Contains("用户编号不能为空！", dialogs[3]);
            Assert.Contains("审核人信息不能为空！", dialogs[6]);
            Click(ToolbarItems.Cancel, Yes);
            Assert.Equal(new[] { "1 U002 李四", "2 U001 张三" }, Rows());
            Assert.Equal(new[] { "1 U002", "2 U001" }, Stored("wout"));

            // The default mode of a module without settings outlives a cancel.
            Select("wpurchase");
            Click(Eidt);
            Click(ToolbarItems.Cancel, Yes);
            Click(Eidt);
            Pick(0, "U003");
            Mode.SelectedIndex = 1;
            Click(Save);
            // The mode index picked becomes the stored PostFlowModeID, as index 3 did in the save
            // test.
            Assert.Equal("1", Sql("SELECT \"PostFlowModeID\" FROM \"PostFlowSet\" WHERE \"ModuleID\"='wpurchase'").Rows[0][0].ToString());
        });

        [Fact]
        public void ClearAsksThenDeletesTheSelectedModuleOnly() => Run(() =>
        {
            // A wpurchase approver is added directly, to check that clearing wout leaves it
            // stored.
            Sql("INSERT INTO \"PostFlowUser\" VALUES ('wpurchase',1,'U003')");
            Select("wout");
            Click(Delete, No);
            Assert.Contains("请确认是否要清除[出货]设定", dialogs[0]);
            Assert.Equal(2, Stored("wout").Length);

            // Yes answers the confirmation at dialogs[1], OK the result message at dialogs[2].
            Click(Delete, Yes, OK);
            Assert.Contains("清除成功", dialogs[2]);
            Assert.Empty(Stored("wout"));
            Assert.Equal(0, Sql("SELECT * FROM \"PostFlowSet\" WHERE \"ModuleID\"='wout'").Rows.Count);
            Assert.Empty(Rows());
            Assert.Equal("", Remark.Text);
            Assert.Equal(new[] { "1 U003" }, Stored("wpurchase"));
        });

        [Fact]
        public void ExitClosesTheWindow() => Run(() =>
        {
            Click(Exist);
            // Closing a form shown modelessly disposes it.
            Assert.True(form.IsDisposed);
        });

        [Fact]
        public void AnErrorOnTheUiThreadIsShownWithItsDetailAndTheWindowGoesOn() => Run(() =>
        {
            // Port 1 makes the connection fail, so the next selection throws.
            Generic.ConnectionString = "Host=localhost;Port=1;Database=eip_test;Username=eip;Password=eip";
            Exception error = Record.Exception(() => Select("wout"));
            // The handler is static, hence the null target; it is expected to show exactly one
            // dialog carrying the exception's message and type name.
            typeof(ProcessSettingForm).Assembly.GetType("Torvoza.Plugin.Plugin").GetMethod("Application_ThreadException", Hidden)
                .Invoke(null, new object[] { this, new ThreadExceptionEventArgs(error) });
            Assert.Contains("Error", dialogs.Single());
            Assert.Contains(error.Message, dialogs[0]);
            Assert.Contains(error.GetType().FullName, dialogs[0]);

            // With the database reachable again, selecting a module works, showing the window
            // still runs after the error.
            Generic.ConnectionString = TestDatabase;
            Select("wpurchase");
            Assert.Equal("审批流程信息-采购单", Field<GroupBox>("groupBox1").Text);
        });
    }
}
