/*
 * Base class for list windows. QueryOperation sends the query code, plus a copy of QueryCondition
 * when one is set, and rebinds the grid to the first returned table with one column per style
 * field. DeleteOperation keys the current row through BrowseRowQueryCondition and sends the delete
 * code. On success it removes that row from the bound table. Failed requests show the server's
 * Exception message.
 */
using System.Data;
using System.Windows.Forms;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.UserControl.GridQuery;

namespace ZENLEREX.Win.Frm
{
  /// <summary>
  /// 列表窗体的基类：标题、工具栏和查询表格。表格按样式 InputControlsStylesCode 的字段列出查询结果
  /// </summary>
  public class FrmList : Form
  {
    protected GridQuery gridQuery1;
    protected ToolBar toolBarBase;
    protected ImageList imageListBase;
    protected Label TitleBar;

    /// <summary>
    /// 当前行的查询条件：一行，列为 BrowseQueryConditionColmnsCode 中的各列
    /// </summary>
    public DataTable BrowseRowQueryCondition = new DataTable("QueryCondition");
    /// <summary>
    /// The table bound to the grid. Rows removed from it disappear from the grid.
    /// </summary>
    public DataTable QueryReturnTable;
    /// <summary>
    /// 查询时随请求发出的条件表，为空时不发
    /// </summary>
    public DataTable QueryCondition;
    public string BrowseQueryConditionColmnsCode = "";
    public string InputControlsStylesCode = "";
    public string ServerQueryOperationObjectCode = "";
    public string ServerDelOperationObjectCode = "";

    public FrmList()
    {
      this.gridQuery1 = new GridQuery();
      this.toolBarBase = new ToolBar();
      this.imageListBase = new ImageList();
      this.TitleBar = new Label();

      this.gridQuery1.Dock = DockStyle.Fill;
      this.toolBarBase.ImageList = this.imageListBase;
      this.toolBarBase.ShowToolTips = true;
      this.TitleBar.Dock = DockStyle.Top;
      this.Controls.Add(this.gridQuery1);
      this.Controls.Add(this.toolBarBase);
      this.Controls.Add(this.TitleBar);
      // 让窗体先于表格收到 F5、F3、Ctrl+C 和 F1
      this.KeyPreview = true;
    }

    /// <summary>
    /// 向服务器查询，把结果按样式的字段和标题显示在表格中
    /// </summary>
    public void QueryOperation()
    {
      DataSet InDataSet = new AccessDataSet().CreatInDataSet(this.ServerQueryOperationObjectCode);
      if ( this.QueryCondition != null )
        InDataSet.Tables.Add(this.QueryCondition.Copy());

      DataSet OutDataSet;
      if ( StaticVariable.sZENLEREXWebService.Execute(InDataSet,out OutDataSet) == false )
      {
        this.ShowServerMessage(OutDataSet);
        return;
      }

      this.QueryReturnTable = OutDataSet.Tables[0];
      // The grid is unbound before its columns are rebuilt. AutoGenerateColumns is off, so only
      // the style's columns show.
      this.gridQuery1.DataSource = null;
      this.gridQuery1.Columns.Clear();
      foreach ( DataRow Style in CommonFunction.GetStyles(this.InputControlsStylesCode) )
      {
        int Column = this.gridQuery1.Columns.Add(Style["FieldName"].ToString(), Style["Caption"].ToString());
        this.gridQuery1.Columns[Column].DataPropertyName = Style["FieldName"].ToString();
      }
      this.gridQuery1.DataSource = this.QueryReturnTable;
    }

    /// <summary>
    /// 在服务器上删除当前行的记录，成功后从表格中去掉它；没有数据行时什么也不做
    /// </summary>
    public void DeleteOperation()
    {
      // Rows.Count equals Rows.Fixed when there are no data rows, and Row is Rows.Fixed - 1 when
      // nothing is current.
      if ( gridQuery1.Rows.Count == gridQuery1.Rows.Fixed 
        || gridQuery1.Row == gridQuery1.Rows.Fixed - 1)
        return;

      this.UpdateBrowseRowQueryCondition();
      DataSet InDataSet = new AccessDataSet().CreatInDataSet(this.ServerDelOperationObjectCode);
      InDataSet.Tables.Add(this.BrowseRowQueryCondition.Copy());

      DataSet OutDataSet;
      if ( StaticVariable.sZENLEREXWebService.Execute(InDataSet,out OutDataSet) )
        this.QueryReturnTable.Rows.Remove(this.QueryReturnTable.DefaultView[gridQuery1.Row - gridQuery1.Rows.Fixed].Row);
      else
        this.ShowServerMessage(OutDataSet);
    }

    /// <summary>
    /// 把表格当前行的 BrowseQueryConditionColmnsCode 各列的值写入 BrowseRowQueryCondition
    /// </summary>
    public void UpdateBrowseRowQueryCondition()
    {
      // Columns are kept between calls and added only when missing. The single row is rebuilt each
      // time.
      this.BrowseRowQueryCondition.Rows.Clear();
      DataRow Condition = this.BrowseRowQueryCondition.Rows.Add(new object[0]);
      foreach ( string ColumnCode in this.BrowseQueryConditionColmnsCode.Split(',') )
      {
        if ( this.BrowseRowQueryCondition.Columns.Contains(ColumnCode) == false )
          this.BrowseRowQueryCondition.Columns.Add(ColumnCode);
        // Reads from the bound record, so each condition column must exist in QueryReturnTable
        // even if it is not shown.
        Condition[ColumnCode] = gridQuery1[gridQuery1.Row, ColumnCode];
      }
    }

    /// <summary>
    /// F1 显示本窗体的帮助：工具栏的各按钮和它们的提示
    /// </summary>
    protected override void OnKeyDown(KeyEventArgs e)
    {
      if ( e.KeyCode == Keys.F1 )
      {
        string HelpText = "";
        foreach ( ToolBarButton Button in this.toolBarBase.Buttons )
          if ( Button.Tag != null )
            HelpText += Button.Text + "：" + Button.ToolTipText + "\n";
        MessageBox.Show(HelpText,StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Information);
      }
      // The base call raises KeyDown, so attached handlers still get F1 and every other key.
      base.OnKeyDown(e);
    }

    private void ShowServerMessage(DataSet OutDataSet)
    {
      // Expects the failure response's Exception table with a Message in its first row.
      MessageBox.Show(OutDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Stop);
    }
  }
}
