/*
 * Base class for record-entry dialogs. OnLoad builds one label and one text box per style field,
 * and each box is named after its field. The other methods find the boxes by that name to check,
 * pack, fill and key the record. So FieldName values must be unique and must include every key
 * field in QueryConditionObjectCode. ServerQueryOperationObjectCode gives the record table name
 * and must be set before those methods run.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.UserControl.GridInput;

namespace ZENLEREX.Win.Frm
{
  /// <summary>
  /// 通用录入窗体的基类：按样式 InputControlsStylesCode 为每个字段生成标签和录入框，并有保存、取消按钮
  /// </summary>
  public class FrmCommonlyInput : Form
  {
    protected Button SaveButton;
    protected Button CancelOperationButton;

    /// <summary>
    /// Read once in OnLoad, so it must be set before the form is shown.
    /// </summary>
    public string InputControlsStylesCode = "";
    /// <summary>
    /// 记录的关键字段，以逗号分隔
    /// </summary>
    public string QueryConditionObjectCode = "";
    public string QueryConditionComObjectCode = "";
    public string ServerInsertOperationObjectCode = "";
    public string ServerQueryOperationObjectCode = "";
    public string ServerUpdateOperationObjectCode = "";
    public bool Copy;
    public DataTable QueryCondition;
    /// <summary>
    /// 调用者列表中的结果表，保存后就地更新
    /// </summary>
    public DataTable QueryData;

    public event EventHandler OperationStateChange;

    private int operationState;
    /// <summary>
    /// Starts empty, so setting OperationState before load clears nothing.
    /// </summary>
    private DataRow[] InputStyles = new DataRow[0];

    public FrmCommonlyInput()
    {
      this.SaveButton = new Button();
      this.SaveButton.Text = "保存";
      this.CancelOperationButton = new Button();
      this.CancelOperationButton.Text = "取消";
      this.Controls.Add(this.SaveButton);
      this.Controls.Add(this.CancelOperationButton);
    }

    /// <summary>
    /// 操作状态（OperationStates）；每次设置都引发 OperationStateChange，设为新增时清空各录入框
    /// </summary>
    public int OperationState
    {
      get { return this.operationState; }
      set
      {
        this.operationState = value;
        // The boxes are cleared before the event is raised, so handlers already see them empty.
        if ( value == (int)OperationStates.Insert )
          foreach ( DataRow Style in this.InputStyles )
            this.Input(Style).Text = "";

        if ( this.OperationStateChange != null )
          this.OperationStateChange(this, EventArgs.Empty);
      }
    }

    public bool IsAllowOperation
    {
      get { return this.SaveButton.Enabled; }
      set { this.SaveButton.Enabled = value; }
    }

    /// <summary>
    /// 记录表的表名：查询操作代码中最后一个"_"之前的部分
    /// </summary>
    public string MainTableName
    {
      // Example: Gy_CheckFlow_QueryAll gives Gy_CheckFlow. A code with no underscore makes
      // LastIndexOf return -1, and Substring then throws.
      get { return this.ServerQueryOperationObjectCode.Substring(0, this.ServerQueryOperationObjectCode.LastIndexOf('_')); }
    }

    /// <summary>
    /// 录入框在窗体的 Load 处理之前生成，以便 Load 中就能填入记录
    /// </summary>
    protected override void OnLoad(EventArgs e)
    {
      this.InputStyles = CommonFunction.GetStyles(this.InputControlsStylesCode);
      // Rows start 50 pixels down and each field takes 30 pixels, so the third field's box sits at
      // 110.
      int Top = 50;
      foreach ( DataRow Style in this.InputStyles )
      {
        Label Caption = new Label();
        Caption.Text = Style["Caption"].ToString();
        Caption.Location = new Point(20, Top + 3);
        TextBox Input = new TextBox();
        Input.Name = Style["FieldName"].ToString();
        Input.Location = new Point(130, Top);
        Input.Width = 250;
        this.Controls.Add(Caption);
        this.Controls.Add(Input);
        Top += 30;
      }
      base.OnLoad(e);
    }

    /// <summary>
    /// 必填字段为空时提示该字段的标题并返回 false
    /// </summary>
    public bool CommonlyInputDataValidity()
    {
      foreach ( DataRow Style in this.InputStyles )
        if ( Style["NotNull"].ToString() == "true" && this.Input(Style).Text.Trim() == "" )
        {
          MessageBox.Show(Style["Caption"] + "不能为空！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Stop);
          this.Input(Style).Focus();
          return false;
        }

      return true;
    }

    /// <summary>
    /// 把各录入框的值作为记录表 MainTableName 加入请求
    /// </summary>
    public void CommonlyInputGetData(DataSet InDataSet)
    {
      DataTable Record = InDataSet.Tables.Add(this.MainTableName);
      // The single row is added first, then one text column per field is added and filled in that
      // row.
      DataRow Row = Record.Rows.Add(new object[0]);
      foreach ( DataRow Style in this.InputStyles )
        Row[Record.Columns.Add(Style["FieldName"].ToString())] = this.Input(Style).Text;
    }

    /// <summary>
    /// 用返回的记录表 MainTableName 的第一行填写各录入框
    /// </summary>
    public void CommonlyInputBrowseData(DataSet OutDataSet)
    {
      // Throws if the response lacks this table or the table has no rows. The row needs a column
      // for every style field.
      DataRow Row = OutDataSet.Tables[this.MainTableName].Rows[0];
      foreach ( DataRow Style in this.InputStyles )
        this.Input(Style).Text = Row[Style["FieldName"].ToString()].ToString();
    }

    /// <summary>
    /// 把关键字段的录入值写入 QueryCondition；没有条件表（如新增）时先建一个
    /// </summary>
    public void UpdateQueryCondition()
    {
      if ( this.QueryCondition == null )
      {
        this.QueryCondition = new DataTable("QueryCondition");
        // The new table gets one empty row so the loop below can write into Rows[0].
        this.QueryCondition.Rows.Add(new object[0]);
      }

      foreach ( string ColumnCode in this.QueryConditionObjectCode.Split(',') )
      {
        if ( this.QueryCondition.Columns.Contains(ColumnCode) == false )
          this.QueryCondition.Columns.Add(ColumnCode);
        // Each key field must be the name of an input box. Row 0 is overwritten, not added to, so
        // the table keeps one row.
        this.QueryCondition.Rows[0][ColumnCode] = this.Controls[ColumnCode].Text;
      }
    }

    /// <summary>
    /// 保存后的记录替换 QueryData 中关键字相同的行，没有时加入
    /// </summary>
    public void UpdateQueryData(DataTable SavedData)
    {
      foreach ( DataRow Row in SavedData.Rows )
      {
        // QueryData needs a primary key, because Rows.Find throws on a table without one.
        object[] Key = new object[this.QueryData.PrimaryKey.Length];
        for ( int i = 0; i < Key.Length; i++ )
          Key[i] = Row[this.QueryData.PrimaryKey[i].ColumnName];

        DataRow Old = this.QueryData.Rows.Find(Key);
        if ( Old == null )
          this.QueryData.Rows.Add(Row.ItemArray);
        else
          Old.ItemArray = Row.ItemArray;
      }
    }

    private Control Input(DataRow Style)
    {
      return this.Controls[Style["FieldName"].ToString()];
    }
  }
}
