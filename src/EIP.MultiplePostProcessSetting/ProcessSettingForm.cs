/*
 * Edits an approval flow setting for each module. Each setting is a flow mode plus a remark, held
 * in one PostFlowSet row, and an ordered list of approver user numbers, held in PostFlowUser. The
 * tree lists nine modules, and each node's Name is the module code passed to MultiplePost.
 * Selecting a node calls ShowData, which replaces dsMain and rebinds the combo, memo and grid.
 * Edit unlocks the editors and locks the tree. Save checks the approver rows and writes dsMain
 * back, Cancel rejects unsaved edits, and Delete empties both tables and saves. Load must run
 * first, because it creates _BarManager and fills the user list before it selects the first node.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Torvoza.Core;
using Torvoza.Controls;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.Repository;
using Torvoza.Common;
using Torvoza.Eip;
using Torvoza.Fgs.Agent;

namespace Torvoza.Eip
{
    public partial class ProcessSettingForm : FormBill, PluginManager.IPlugin
    {
        
        /// <summary>
        /// Tables for the selected module. It is replaced on every ShowData call and passed whole
        /// to ProcessSettingSave.
        /// </summary>
        private DataSet dsMain;
        /// <summary>
        /// The shared dropdown editor for the UserNo grid column, holding every user number from
        /// dtUserInfo.
        /// </summary>
        RepositoryItemComboBox ricbUser = new RepositoryItemComboBox();
        /// <summary>
        /// User numbers and names loaded once in InitUserControl. They fill ricbUser and supply
        /// UserName when a UserNo is chosen.
        /// </summary>
        DataTable dtUserInfo = null;
        
        public ProcessSettingForm()
        {
            InitializeComponent();
            InitTree();
            // BeforeSelect only restyles nodes; AfterSelect, wired in the designer, loads the
            // data.
            this.treeView1 .BeforeSelect += new TreeViewCancelEventHandler(treeView1_BeforeSelect);
        }

        private void InitTree()
        {
            TreeNode tn1 = new TreeNode("配货");
            TreeNode tn2 = new TreeNode("出货");
            TreeNode tn3 = new TreeNode("采购单");
            TreeNode tn4 = new TreeNode("期货订单");
            TreeNode tn5 = new TreeNode("补货订单");
            TreeNode tn6 = new TreeNode("退货通知");
            TreeNode tn7 = new TreeNode("渠道退货");
            TreeNode tn8 = new TreeNode("仓库盘点");
            TreeNode tn9 = new TreeNode("渠道盘点");
            //节点的name为模块的code
            tn1.Name = "wsorting";
            // Every Text ends with a space, so captions and messages built from it call Trim().
            tn1.Text = "配货 ";
            tn2.Name = "wout";
            tn2.Text = "出货 ";
            tn3.Name = "wpurchase";
            tn3.Text = "采购单 ";
            tn4.Name = "orderfutures";
            tn4.Text = "期货订单 ";
            tn5.Name = "reneworder";
            tn5.Text = "补货订单 ";
            tn6.Name = "renotice";
            tn6.Text = "退货通知 ";
            tn7.Name = "cshoprtn";
            tn7.Text = "渠道退货 ";
            tn8.Name = "wpdstock";
            tn8.Text = "仓库盘点 ";
            tn9.Name = "cpdstock";
            tn9.Text = "渠道盘点 ";
            // Order matters: Load selects Nodes[0], so wsorting is shown first.
            this.treeView1.Nodes.AddRange(new TreeNode[] { tn1, tn2, tn3, tn4, tn5, tn6, tn7, tn8, tn9 });
            
        }

        private void ApprovalProcessSetting_Load(object sender, EventArgs e)
        {
            _BarManager = new ToolbarManager(barNavigation, imageList1, barStatus);
            _BarManager.InitToolbar(new ToolbarItems[] { 
                ToolbarItems.Eidt,
                ToolbarItems.Save,
                ToolbarItems.Cancel,
                ToolbarItems.Delete,
                ToolbarItems.Exist}
                , new ToolbarItems[] { ToolbarItems.Exist });

            //注册事件
            _BarManager.GetBarItem(ToolbarItems.Eidt).Caption = LanguageManager.GetLanguage(string.Empty, "Eidt", "编辑(&E)");
            _BarManager.GetBarItem(ToolbarItems.Eidt).ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(ToolbarEdit_Click);

            _BarManager.GetBarItem(ToolbarItems.Save).ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(ToolbarSave_Click);

            _BarManager.GetBarItem(ToolbarItems.Cancel).ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(ToolbarCancel_Click);

            _BarManager.GetBarItem(ToolbarItems.Delete).ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(ToolbarDelete_Click);
            _BarManager.GetBarItem(ToolbarItems.Delete).Caption = LanguageManager.GetLanguage(string.Empty, "Delete", "清除(&D)");

            // These handlers are attached before the first node is selected below, so the first
            // ShowData already gets captions and the UserNo dropdown.
            dgSetting.DataSourceChanged += new EventHandler(dgSetting_DataSourceChanged);
            gvSetting.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(gvSetting_ValidatingEditor);
            gvSetting.InitNewRow += new InitNewRowEventHandler(gvSetting_InitNewRow);

            ////重置单据状态
            SetControlStatus(CurrentEditStatus);
            //加载ComBox以及其它需要外界参数的项
            InitUserControl();

            //选中第一个节点
            TreeNode tn = treeView1.Nodes[0];
            // Setting SelectedNode fires BeforeSelect and AfterSelect, which load the first
            // module. InitUserControl must already have run so that ricbUser has items.
            treeView1.SelectedNode = tn;
        }

      
        #region Private Method
        /// <summary>
        /// 查询审批流程
        /// </summary>
        /// <param name="moduleid">模块id</param>
        private void ShowData(string moduleid) //通过数据库来获取数据
        {
            // Reloads from the data layer. Unsaved edits in the previous dsMain are dropped.
            dsMain = MultiplePost.ProcessSettingFind(moduleid);


            DataTable dtSet = dsMain.Tables["PostFlowSet"];
            // With no stored setting, a placeholder row with mode 0 is added so the bindings have
            // a row. AcceptChanges marks it Unchanged, so a later RejectChanges keeps it.
            if (dtSet.Rows.Count < 1)
            {
                DataRow dr = dtSet.NewRow();
                dr["PostFlowModeID"] = 0;
                dtSet.Rows.Add(dr);
                dr.AcceptChanges();
            }

            // Each call binds to a new table, and binding the same property twice throws, so the
            // old bindings are cleared first.
            this.cbxOption.DataBindings.Clear();
            this.txtRemark.DataBindings.Clear();
            //设置绑定
            this.cbxOption.DataBindings.Add("SelectedIndex", dtSet, "PostFlowModeID");
            this.txtRemark.DataBindings.Add("Text", dtSet, "Remark");
            // Assigning a new DataSource raises DataSourceChanged, which sets the captions and the
            // UserNo dropdown.
            this.dgSetting.DataSource = dsMain.Tables["PostFlowUser"];
            this.groupBox1.Text = "审批流程信息-"+treeView1.SelectedNode.Text.Trim();
        }

        //加载ComBox以及其它需要外界参数的项
        private void InitUserControl()
        {
           //下拉列表
            cbxOption.Properties.Items.Clear();
            // Item order fixes what each PostFlowModeID means through the SelectedIndex binding.
            cbxOption.Properties.Items.Add("");
            cbxOption.Properties.Items.Add("1-任一满足");
            cbxOption.Properties.Items.Add("2-同时满足");
            cbxOption.Properties.Items.Add("3-逐级审核");

            //填充人员编号
            dtUserInfo = Generic.GetTableData("Right", "UserNo,UserName", "").Tables[0];
            // Fills the dropdown with every UserNo. The cell's text entry is disabled later, so
            // only these values can be picked.
            ricbUser.Items.Clear();
            foreach (DataRow dr in dtUserInfo.Rows)
            {
                ricbUser.Items.Add(ConvertService.ConvertToString(dr["UserNo"]));
            }
        }

      
        /// <summary>
        /// Only Cancel, Search and New change the controls; any other status leaves them as they
        /// are.
        /// </summary>
        private void SetControlStatus(FormBill.EditStatus currentEditStatus)
        {
            switch (currentEditStatus)
            {
                case EditStatus.Cancel: SetControlStatus(false, currentEditStatus); break;
                case EditStatus.Search: SetControlStatus(true, currentEditStatus); break;
                case EditStatus.New: SetControlStatus(true, currentEditStatus); break;
            }            
        }

        /// <summary>
        /// Editing and the tree exclude each other, so the module cannot change while edits are
        /// pending. Delete is usable only outside edit mode.
        /// </summary>
        private void SetControlStatus(bool edit, FormBill.EditStatus currentEditStatus)
        {
            this.gvSetting.OptionsBehavior.Editable = edit;
            this.cbxOption.Enabled = edit;
            this.txtRemark.Enabled = edit;
            this.treeView1.Enabled = !edit;

            if (edit)
            {
                // Only UserNo becomes editable. UserName comes from the lookup and OrderIndex from
                // the new-row handler.
                foreach (DevExpress.XtraGrid.Columns.GridColumn col in this.gvSetting.Columns)
                {
                    if (col.FieldName.Trim() == "UserNo") col.OptionsColumn.AllowEdit = true;
                    else col.OptionsColumn.AllowEdit = false;
                }
            }

            _BarManager.SetBarItemStatus(currentEditStatus);
            _BarManager.GetBarItem(ToolbarItems.Delete).Enabled = !edit;
        }
        #endregion
              

        #region Private Event
        //新加一行数据
        void ToolbarEdit_Click(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // New status is used for edit mode. An empty grid gets a first row; otherwise focus
            // moves to row 0.
            CurrentEditStatus = FormBill.EditStatus.New;
            SetControlStatus(CurrentEditStatus);

            if (this.gvSetting.RowCount <= 0) this.gvSetting.NewRow();
            else this.gvSetting.FocusedRowHandle = 0;
        }

        //取消编辑
        void ToolbarCancel_Click(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (XtraMessageBox.Show("数据未保存，是否撤消？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                CurrentEditStatus = FormBill.EditStatus.Cancel;
                SetControlStatus(CurrentEditStatus);
                // Returns both tables to their last accepted state: the loaded data or the
                // placeholder row.
                dsMain.RejectChanges();
            }
            
        }

        //清除
        void ToolbarDelete_Click(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // On Yes, both tables are emptied and the empty DataSet is passed to
            // ProcessSettingSave with the node's module code. ShowData then reloads, and adds the
            // placeholder again if nothing comes back.
            if (XtraMessageBox.Show("请确认是否要清除["+treeView1.SelectedNode.Text.Trim()+"]设定", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                //清空数据集
                dsMain.Tables["PostFlowSet"].Clear();
                dsMain.Tables["PostFlowUser"].Clear();        
                //保存到数据库
                MultiplePost.ProcessSettingSave(dsMain, treeView1.SelectedNode.Name);
                BusinessCommon.ShowMessage("清除成功", "");
                //重新检索数据
                ShowData(treeView1.SelectedNode.Name);
            }

          
        }

        //保存审批流程设定
        private void ToolbarSave_Click(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Commits a value still in an open cell editor so the checks below see it.
            gvSetting.PostEditor();

            //检查是否有工号为空的行
            foreach (DataRow dr in dsMain.Tables["PostFlowUser"].Select())
            {
                // Trim makes a whitespace-only UserNo count as empty, and the first such row stops
                // the save.
                if (ConvertService.ConvertToString(dr["UserNo"]).Trim() == string.Empty)
                {
                    BusinessCommon.ShowMessage("用户编号不能为空！", "");
                    return;
                }
            }

            // Select() skips deleted rows, so removing every approver counts as empty. The form
            // then stays in edit mode.
            if (dsMain.Tables["PostFlowUser"].Select().Length >= 1)
            {
                //保存数据
                MultiplePost.ProcessSettingSave(dsMain, treeView1.SelectedNode.Name);
                // Marks the saved rows Unchanged, though ShowData replaces dsMain right after.
                dsMain.AcceptChanges();
                BusinessCommon.ShowMessage("保存成功", "");
                //恢复控件状态
                CurrentEditStatus = EditStatus.Cancel;
                SetControlStatus(CurrentEditStatus);
                //重新检索数据
                ShowData(treeView1.SelectedNode.Name);
            }
            else { BusinessCommon.ShowMessage("审核人信息不能为空！", ""); }
        }
               
        //dgSetting的DataSource改变后设置控件属性
        void dgSetting_DataSourceChanged(object sender, EventArgs e)
        {
            Dictionary<string, string> dicTemp = new Dictionary<string, string>();            
            dicTemp.Add("OrderIndex", "顺序");
            dicTemp.Add("UserNo", "用户编号");
            dicTemp.Add("UserName", "用户名称");
            // Applies the captions, using the dictionary as field-name-to-caption pairs.
            LanguageManager.GridViewSetCaption(this.gvSetting, string.Empty, dicTemp, true);
            GenericCommon.GridViewBestFitColumns(this.gvSetting);
            this.gvSetting.OptionsView.ColumnAutoWidth = false;
            //为用户编号添加下拉
            if (this.gvSetting.Columns["UserNo"].ColumnEdit != ricbUser)
            {
                this.gvSetting.Columns["UserNo"].ColumnEdit = ricbUser;
                // The user can only pick list items, not type free text.
                ricbUser.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            }
        }

        void gvSetting_ValidatingEditor(object sender, DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs e)
        {
            // Runs before the edited value is written to the row; without a focused data row there
            // is nothing to check.
            DataRow dr = gvSetting.GetFocusedDataRow();
            if (dr == null) return;
            if (gvSetting.FocusedColumn.FieldName == "UserNo")
            {
                string str = ConvertService.ConvertToString(e.Value).Trim();
                //验证当前编号在明细中是否已经存在
                for (int i = 0; i < gvSetting.RowCount; i++)
                {
                    // Compares the new value with every row. Skipping the focused row keeps a row
                    // from matching itself. For example, with rows A01 and A02, typing A01 into
                    // row 1 matches at i=0 and is rejected.
                    DataRow drTemp = gvSetting.GetDataRow(i);
                    if (ConvertService.ConvertToString(drTemp["UserNo"]).Trim() == str)
                    {
                        //防止和本身比较
                        if (i != gvSetting.FocusedRowHandle)
                        {
                            BusinessCommon.ShowMessage("用户编号不能重复，请检查！", "");
                            // Closes the editor without saving, so the cell keeps its old value.
                            gvSetting.HideEditor();
                            return;
                        }
                    }
                }
                //判断是否存在
                DataRow drFind = GenericCommon.GetDataRowByDataTableSelect(dtUserInfo, string.Format(" UserNo='{0}' ", str.Replace("'", "''")));
                // Quotes in the value are doubled for the filter. If the number is not found,
                // UserName stays as it was.
                if (drFind != null) dr["UserName"] = drFind["UserName"];
            }
           
        }

        void gvSetting_InitNewRow(object sender, DevExpress.XtraGrid.Views.Grid.InitNewRowEventArgs e)
        {
            DataRow dr = gvSetting.GetFocusedDataRow();
            // Sets OrderIndex from the grid's row count at the time the row is created, so new
            // rows follow the existing ones.
            dr["OrderIndex"] = gvSetting.RowCount;
        }

        //选中节点前
        void treeView1_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            //选中节点设置为蓝色有下方
            e.Node.ForeColor = Color.Blue;
            // The incoming node is drawn blue, bold and underlined. The node kept in theLastNode
            // is reset to the regular font.
            e.Node.NodeFont = new Font("宋体", 10, FontStyle.Bold | FontStyle.Underline);
            //获取上一个元素
            if (theLastNode != null)
            {
                theLastNode.ForeColor = SystemColors.WindowText;
                theLastNode.NodeFont = new Font("宋体", 9, FontStyle.Regular);
            }
        }

        //选中节点后
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Loads the setting for the selected module, using the node Name as the module code.
            ShowData(treeView1.SelectedNode.Name);
            treeView1.SelectedNode.ForeColor = Color.Blue;

            if (treeView1.SelectedNode != null)
            {
                // Remembered so that the next BeforeSelect can restore its style.
                theLastNode = treeView1.SelectedNode;
            }
           

        }
        #endregion
        #region 内部变量
        /// <summary>
        /// 当前节点
        /// </summary>
        public TreeNode theLastNode = null;

        /// <summary>
        /// Created in Load. SetControlStatus uses it, so that method must not run before Load.
        /// </summary>
        private ToolbarManager _BarManager = null;
      
        #endregion
    }
}
