/*
 * Lists all check flows in a grid loaded from the server when the form opens. Toolbar clicks and
 * shortcut keys are routed by each button's Tag string, after a permission check keyed on the same
 * Tag. Add, copy, update and browse open Gy_CheckFlowEdit as a modal dialog and pass it
 * QueryReturnTable. Saves made in that form then refresh this grid's data through the shared
 * table. The level button opens Gy_CheckLevelList for the selected row's bill code.
 */
using System;
using System.ComponentModel;

using System.Resources;
using System.Windows.Forms;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.UserControl.GridInput;
using ZENLEREX.Win.UserControl.GridQuery;

namespace ZENLEREX.Client.Gy
{
	/// <summary>
	/// CheckFlowList 的摘要说明。
	/// </summary>
	public class Gy_CheckFlowList : FrmList
	{/// <summary>
		 /// 必需的设计器变量。
		 /// </summary>
		private System.ComponentModel.IContainer components = null;
    /// <summary>
    /// The Tag strings set on these buttons are the keys that both toolBarBase_ButtonClick and
    /// SecurityOperation switch on; toolBarButton1, 4 and 5 are separators without a Tag.
    /// </summary>
    private System.Windows.Forms.ToolBarButton AddButton;
    private System.Windows.Forms.ToolBarButton UpdateButton;
    private System.Windows.Forms.ToolBarButton DelButton;
    private System.Windows.Forms.ToolBarButton ExitButton;
    private System.Windows.Forms.ToolBarButton CopyButton;
    private System.Windows.Forms.ToolBarButton RefreshButton;
    private System.Windows.Forms.ToolBarButton SysHelpButton;
    private System.Windows.Forms.ToolBarButton toolBarButton5;
    private System.Windows.Forms.ToolBarButton toolBarButton4;
    private System.Windows.Forms.ToolBarButton BrowseButton;
    private System.Windows.Forms.ToolBarButton LevelButton;
    private System.Windows.Forms.ToolBarButton toolBarButton1;
	
    #region "构造和析构函数部分"
    /// <summary>
    /// 清理所有正在使用的资源。
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if(components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }
    public Gy_CheckFlowList()
		{
			// 该调用是 Windows.Forms 窗体设计器所必需的。
			InitializeComponent();
		 }
    #endregion
    #region Windows 窗体设计器生成的代码
    /// <summary>
    /// 设计器支持所需的方法 - 不要使用代码编辑器修改
    /// 此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Gy_CheckFlowList));
      this.CopyButton = new System.Windows.Forms.ToolBarButton();
      this.AddButton = new System.Windows.Forms.ToolBarButton();
      this.UpdateButton = new System.Windows.Forms.ToolBarButton();
      this.DelButton = new System.Windows.Forms.ToolBarButton();
      this.toolBarButton5 = new System.Windows.Forms.ToolBarButton();
      this.RefreshButton = new System.Windows.Forms.ToolBarButton();
      this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
      this.SysHelpButton = new System.Windows.Forms.ToolBarButton();
      this.ExitButton = new System.Windows.Forms.ToolBarButton();
      this.BrowseButton = new System.Windows.Forms.ToolBarButton();
      this.LevelButton = new System.Windows.Forms.ToolBarButton();
      this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
      ((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).BeginInit();
      // 
      // gridQuery1
      // 
      this.gridQuery1.Name = "gridQuery1";
      this.gridQuery1.Rows.Count = 2;
      this.gridQuery1.DoubleClick += new System.EventHandler(this.gridQuery1_DoubleClick);
      this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
                                                                                    this.BrowseButton,
                                                                                    this.CopyButton,
                                                                                    this.AddButton,
                                                                                    this.UpdateButton,
                                                                                    this.DelButton,
                                                                                    this.toolBarButton5,
                                                                                    this.LevelButton,
                                                                                    this.toolBarButton1,
                                                                                    this.RefreshButton,
                                                                                    this.toolBarButton4,
                                                                                    this.SysHelpButton,
                                                                                    this.ExitButton});
      this.toolBarBase.Name = "toolBarBase";
      this.toolBarBase.Size = new System.Drawing.Size(1152, 43);
      this.toolBarBase.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBarBase_ButtonClick);
      this.imageListBase.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListBase.ImageStream")));
      this.TitleBar.Name = "TitleBar";

      this.CopyButton.ImageIndex = 7;
      this.CopyButton.Tag = "CopyButton";
      this.CopyButton.Text = "复制";
      this.CopyButton.ToolTipText = "通过复制当前记录内容来新增一条记录(Ctrl+C)";
      this.AddButton.ImageIndex = 3;
      this.AddButton.Tag = "AddButton";
      this.AddButton.Text = "新增";
      this.AddButton.ToolTipText = "新增一条记录(F5)";
      this.UpdateButton.ImageIndex = 4;
      this.UpdateButton.Tag = "UpdateButton";
      this.UpdateButton.Text = "修改";
      this.UpdateButton.ToolTipText = "修改当前记录内容(F3)";
      this.DelButton.ImageIndex = 5;
      this.DelButton.Tag = "DelButton";
      this.DelButton.Text = "删除";
      this.toolBarButton5.Pushed = true;
      this.toolBarButton5.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
      this.RefreshButton.ImageIndex = 8;
      this.RefreshButton.Tag = "RefreshButton";
      this.RefreshButton.Text = "刷新";
      this.RefreshButton.ToolTipText = "刷新当前表格内容";
      this.toolBarButton4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
      this.SysHelpButton.ImageIndex = 9;
      this.SysHelpButton.Tag = "SysHelpButton";
      this.SysHelpButton.Text = "帮助";
      this.SysHelpButton.ToolTipText = "系统帮助信息(F1)";
      this.ExitButton.ImageIndex = 10;
      this.ExitButton.Tag = "ExitButton";
      this.ExitButton.Text = "退出";
      this.BrowseButton.ImageIndex = 6;
      this.BrowseButton.Tag = "BrowseButton";
      this.BrowseButton.Text = "浏览";
      this.BrowseButton.ToolTipText = "浏览当前记录详细内容";
      this.LevelButton.ImageIndex = 12;
      this.LevelButton.Tag = "LevelButton";
      this.LevelButton.Text = "级次";
      this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
      // 
      // Gy_CheckFlowList
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
      this.BrowseQueryConditionColmnsCode = "BillCode";
      this.ClientSize = new System.Drawing.Size(592, 323);
      this.InputControlsStylesCode = "Gy_CheckFlowList";
      this.Name = "Gy_CheckFlowList";
      this.ServerDelOperationObjectCode = "Gy_CheckFlow_Delete";
      this.ServerQueryOperationObjectCode = "Gy_CheckFlow_QueryAll";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
      this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Gy_CheckFlowList_KeyDown);
      this.Load += new System.EventHandler(this.Gy_CheckFlowList_Load);
      ((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).EndInit();
        }
    #endregion

    #region 相关函数和过程部分
    
    /// <summary>
    /// 增加记录的操作方法
    /// </summary>
    private void AddRowOperation()
    {
      
      // No query condition is passed, so the Insert-state edit form loads nothing and opens empty.
      Gy_CheckFlowEdit FormObj = new Gy_CheckFlowEdit();
      
      FormObj.QueryData = QueryReturnTable;
      FormObj.OperationState = (int)OperationStates.Insert;
      FormObj.ShowDialog();
      FormObj.Dispose();
    }
    /// <summary>
    /// 在Grid中浏览或是修改记录的操作方法
    /// </summary>
    private void BrowseRowOperation( int OperationState,bool Copy)
    {
      // Bails out when the grid has only its fixed header rows or the cursor is on a header row.
      // For example, with Fixed = 1 an empty grid has Count = 1, and Row = 0 is the header.
      if ( gridQuery1.Rows.Count == gridQuery1.Rows.Fixed 
        || gridQuery1.Row == gridQuery1.Rows.Fixed - 1)
        return;

      // The condition is rebuilt from the currently selected row before it is handed to the edit
      // form, which uses it to fetch that record.
      this.UpdateBrowseRowQueryCondition();
      Gy_CheckFlowEdit FormObj = new Gy_CheckFlowEdit();
      // Copy with the Insert state makes the edit form load the selected record and then save it
      // as a new one.
      FormObj.Copy = Copy;
      FormObj.QueryCondition = this.BrowseRowQueryCondition;
      FormObj.OperationState = OperationState;
      FormObj.QueryData = QueryReturnTable;
      FormObj.ShowDialog();
      FormObj.Dispose();
    }

    private void DeleteButtonOperation()
    {
        // The permission check for delete has already run in the caller, before this point.
        this.DeleteOperation();
    }

	///级次
	private void LevelButtonOperation()
	{
    if ( gridQuery1.Rows.Count == gridQuery1.Rows.Fixed 
      || gridQuery1.Row == gridQuery1.Rows.Fixed - 1)
      return;

    string BillCode;
    // The BillCode cell of the selected row is read; a blank code returns without opening the
    // level list.
    BillCode = gridQuery1[gridQuery1.Row,"BillCode"].ToString();

    if ( BillCode.Trim ()=="")
    return;
   
    Gy_CheckLevelList FormObj = new Gy_CheckLevelList();
    FormObj.BillCode=BillCode;
    FormObj.ShowDialog();
    FormObj.Dispose();
	}
    #endregion

    #region 控件的事件部分
    private void Gy_CheckFlowList_Load(object sender, System.EventArgs e)
    {
      // The grid is filled with the inherited QueryOperation when the form loads, and again later
      // by the Refresh button.
      this.QueryOperation();
    }

    private void gridQuery1_DoubleClick(object sender, System.EventArgs e)
    {      
       BrowseRowOperation((int)OperationStates.Browse,false);
    }

    private void toolBarBase_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
    {
      // Buttons without a Tag, such as the separators, are ignored before Tag.ToString is called.
      if ( e.Button.Tag == null )
        return;

      // Every tagged button goes through the permission check first; a false result cancels the
      // action.
      if ( this.SecurityOperation(sender,e.Button.Tag.ToString()) == false )
        return;

      switch ( e.Button.Tag.ToString() )
      {
        case "CopyButton":     BrowseRowOperation((int)OperationStates.Insert, true);
                              break;
        case "AddButton":     AddRowOperation();
                              break;         
        case "UpdateButton":  BrowseRowOperation((int)OperationStates.Update, false);
                              break;
        case "BrowseButton":  BrowseRowOperation((int)OperationStates.Browse, false);
                              break;
        case "DelButton":     DeleteButtonOperation();
                              break;
        case "LevelButton":   LevelButtonOperation();
                              break;

        case "RefreshButton": this.QueryOperation();
                              break;
        // Help only sends an F1 keystroke; the F1 case in the KeyDown handler does nothing itself.
        case "SysHelpButton": System.Windows.Forms.SendKeys.Send("{F1}");
                              break;
        case "ExitButton":    this.Close();
                              break;
      }
    }

    private void Gy_CheckFlowList_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      switch ( e.KeyCode )
      {
        // Each shortcut acts only while its toolbar button is enabled and runs the same permission
        // check as a click.
        case Keys.F5:     if ( this.AddButton.Enabled == true )
                          {
                            if ( this.SecurityOperation(sender,this.AddButton.Tag.ToString()) == false )
                              return;

                            this.AddRowOperation();
                          }
                          break;

        case Keys.F3:     if ( this.UpdateButton.Enabled == true )
                          {
                            if ( this.SecurityOperation(sender,this.UpdateButton.Tag.ToString()) == false )
                              return;
            
                            this.BrowseRowOperation((int)OperationStates.Update, false);
                          }
                          break;

        // Plain C is ignored; the Control modifier must be held, read from ModifierKeys.
        case Keys.C:      if ( (ModifierKeys & Keys.Control) == Keys.Control  )
                          {
                            if ( this.CopyButton.Enabled  == true )
                            {
                              if ( this.SecurityOperation(sender,this.CopyButton.Tag.ToString()) == false )
                                return;
            
                              this.BrowseRowOperation((int)OperationStates.Insert, true);
                            }
                          }
                          break;

        case Keys.F1:     break;  
      }
    }

    #endregion

    #region 模块功能函数
    /// <summary>
    /// 按钮的权限控制
    /// </summary>
    private bool SecurityOperation(object sender, string KeyString)
    {
      // An empty or blank key is allowed without any check.
      if ( KeyString.Trim() == "" )
        return true;

      // All guarded buttons share this one permission code, so copy, add, update and delete are
      // granted or denied together.
      string MenuDataCode="Gy_CheckFlow_Edit";

      switch ( KeyString)
      {
        case "CopyButton":    return CommonFunction.Security(MenuDataCode);   
            
        case "AddButton":     return CommonFunction.Security(MenuDataCode);

        // With no data row selected, this returns true without checking permission, and
        // BrowseRowOperation then returns on the same guard, so nothing opens.
        case "UpdateButton":  if ( gridQuery1.Rows.Count == gridQuery1.Rows.Fixed 
                                || gridQuery1.Row == gridQuery1.Rows.Fixed - 1)
                                return true;
                              else
                                return CommonFunction.Security(MenuDataCode);

        case "DelButton":     if ( gridQuery1.Rows.Count == gridQuery1.Rows.Fixed 
                                || gridQuery1.Row == gridQuery1.Rows.Fixed - 1)
                                return true;
                              else
                                return CommonFunction.Security(MenuDataCode);      
      }
      // Tags not listed, such as Browse, Level, Refresh, Help and Exit, need no permission.
      return true;
    }
    #endregion
  }
}
