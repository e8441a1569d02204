/*
 * Gives an input form for creating, copying, editing or viewing one check flow record through the
 * shared web service. The caller sets OperationState, QueryCondition, Copy and QueryData before
 * showing it. On load, Update, Browse and Copy modes fetch the record with QueryOperation and fill
 * the controls. SaveOperation validates the input and fills a request built from the insert or
 * update object code. After a successful save it re-queries the record into the caller's QueryData
 * table, so a list that shares that table shows the change.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.UserControl.GridInput;
using ZENLEREX.Win.Common;
using System.Resources;


namespace ZENLEREX.Client.Gy
{
	/// <summary>
	/// Gy_CheckFlowEdit 的摘要说明。
	/// </summary>
	public class Gy_CheckFlowEdit :FrmCommonlyInput
	{
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;


    public Gy_CheckFlowEdit()
		{
			// 该调用是 Windows.Forms 窗体设计器所必需的。
			InitializeComponent();

			
		}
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


    #region Windows 窗体设计器生成的代码
    /// <summary>
    /// 设计器支持所需的方法 - 不要使用代码编辑器修改
    /// 此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {
      this.CancelOperationButton.Location = new System.Drawing.Point(303, 14);
      this.CancelOperationButton.Name = "CancelOperationButton";
      this.CancelOperationButton.Click += new System.EventHandler(this.CancelOperationButton_Click);
      this.SaveButton.Location = new System.Drawing.Point(221, 14);
      this.SaveButton.Name = "SaveButton";
      this.SaveButton.Click += new System.EventHandler(this.SaveButton_Click);
      // 
      // Gy_CheckFlowEdit
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
      this.ClientSize = new System.Drawing.Size(410, 271);
      this.InputControlsStylesCode = "Gy_CheckFlowEdit";
      this.Name = "Gy_CheckFlowEdit";
      this.QueryConditionObjectCode = "BillCode";
      this.QueryConditionComObjectCode = "";
      this.ServerInsertOperationObjectCode = "Gy_CheckFlow_Insert";
      this.ServerQueryOperationObjectCode = "Gy_CheckFlow_QueryOne";
      this.ServerUpdateOperationObjectCode = "Gy_CheckFlow_Update";
      this.OperationStateChange += new System.EventHandler(this.Gy_CheckFlowEdit_OperationStateChange);
      this.Load += new System.EventHandler(this.Gy_CheckFlowEdit_Load);

    }
    #endregion
    /// <summary>
    /// 根保存记录按钮相对应的操作方法 
    /// </summary>
    private bool SaveOperation()
    {
      bool RelValue;
      DataSet InDataSet;
      DataSet ReturnDataSet;

      // Validation runs first, so invalid input returns false before any request is built or sent.
      if  ( this.CommonlyInputDataValidity() == false )
        return false;

      RelValue = false;

      InDataSet = null;
      // The operation state alone picks the server object code, so Insert and Update send
      // different operations with the same input data.
      if ( this.OperationState == (int)OperationStates.Insert )
      {
        InDataSet = new AccessDataSet().CreatInDataSet(this.ServerInsertOperationObjectCode);
        this.CommonlyInputGetData(InDataSet);
      }

      if ( this.OperationState == (int)OperationStates.Update )
      {
        InDataSet = new AccessDataSet().CreatInDataSet(this.ServerUpdateOperationObjectCode);
        this.CommonlyInputGetData(InDataSet);
      }         

      // The refresh only happens when a caller supplied QueryData; a form opened on its own skips
      // it and just reports success.
      if ( StaticVariable.sZENLEREXWebService.Execute(InDataSet,out ReturnDataSet) )
      {
        if ( this.QueryData !=null)
        {
          // QueryOperation sends QueryCondition exactly as it stands, so it is updated before the
          // re-query.
          this.UpdateQueryCondition();
          
          DataSet OutDataSet;
          if ( QueryOperation(this.ServerQueryOperationObjectCode,out OutDataSet) )
            this.UpdateQueryData(OutDataSet.Tables[this.MainTableName]);
        }

        RelValue = true;
        MessageBox.Show("保存完毕！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Information);
      }
      else
      {      
        // On failure the server's message is read from row 0 of the Exception table in the
        // returned DataSet.
        MessageBox.Show(ReturnDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Stop);
      }

      return RelValue;
    }

    /// <summary>
    /// 浏览记录相对应的操作方法
    /// </summary>
    private bool BrowseOperation()
    {
      DataSet OutDataSet;

      if ( QueryOperation(this.ServerQueryOperationObjectCode, out OutDataSet) )
      {  
        // A successful query with zero rows means the record no longer exists on the server, so
        // nothing is shown and false is returned.
        if ( OutDataSet.Tables[MainTableName].Rows.Count == 0 )
        {
          MessageBox.Show("当前记录已被删除！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Stop);
          return false;
        }

        this.CommonlyInputBrowseData(OutDataSet);
        return true;
      } 

      return false;
    }
    /// <summary>
    /// 根据传入的ObjecteCode完成网管上的查询操作
    /// </summary>
    private bool QueryOperation(string ObjectCode,out DataSet OutDataSet)
    {
      DataSet InDataSet;

      InDataSet = new AccessDataSet().CreatInDataSet(ObjectCode);
      // A DataTable can belong to only one DataSet, so the condition table is removed again by the
      // name QueryCondition on both paths. This lets the same table be sent on the next call.
      InDataSet.Tables.Add(this.QueryCondition);
        
      if ( StaticVariable.sZENLEREXWebService.Execute(InDataSet,out OutDataSet) )
      {  
        InDataSet.Tables.Remove("QueryCondition");
        InDataSet.Dispose();
        return true;     
      }
      else
      {
        InDataSet.Tables.Remove("QueryCondition");
        InDataSet.Dispose();
        
        MessageBox.Show(OutDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Stop);
        return false;
      }
    }

    private void Gy_CheckFlowEdit_Load(object sender, System.EventArgs e)
    {
      // Copy mode runs in the Insert state but still loads the source record, so the new entry
      // starts filled in; a failed load sets IsAllowOperation to false.
      if ( this.OperationState == (int)OperationStates.Update || this.OperationState == (int)OperationStates.Browse||this.Copy )
      {
         if ( this.BrowseOperation()== false)
             this.IsAllowOperation = false;
      }    
    }

    private void SaveButton_Click(object sender, System.EventArgs e)
    {
      if ( this.SaveOperation() == true )
      {
        // After an insert the form stays open, with Insert assigned again, so further records can
        // be entered. Update closes the form.
        if ( this.OperationState == (int)OperationStates.Insert )
          this.OperationState = (int)OperationStates.Insert;
        else
          this.Close();
      }
    }

    private void CancelOperationButton_Click(object sender, System.EventArgs e)
    {
      this.Close();
    }
  
    private void Gy_CheckFlowEdit_OperationStateChange(object sender, System.EventArgs e)
    {
      // Only Browse disables Save, and nothing here enables it again.
      if ( this.OperationState ==(int) OperationStates.Browse )
        SaveButton.Enabled = false; 
    }    
  }
}
