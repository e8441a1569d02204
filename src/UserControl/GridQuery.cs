/*
 * Read-only, single-selection, full-row grid whose row numbers count one header row. Rows.Fixed is
 * the first data row, and Row minus Fixed gives the DataGridView row. The indexer reads the bound
 * DataRowView, so the data source must be a DataTable or DataView.
 */
using System.Data;
using System.Windows.Forms;

namespace ZENLEREX.Win.UserControl.GridQuery
{
  /// <summary>
  /// 只读的查询表格。行号把固定的表头行计算在内：第一条数据行是 Rows.Fixed
  /// </summary>
  public class GridQuery : DataGridView
  {
    private GridQueryRows rows;

    public GridQuery()
    {
      this.rows = new GridQueryRows(this);
      this.AutoGenerateColumns = false;
      this.ReadOnly = true;
      this.AllowUserToAddRows = false;
      this.AllowUserToDeleteRows = false;
      this.MultiSelect = false;
      this.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
    }

    public new GridQueryRows Rows
    {
      get { return this.rows; }
    }

    /// <summary>
    /// 当前行；没有当前行时是最后一个固定行 Rows.Fixed - 1。删除行后当前单元格可能还指向已不存在的行，故不超过最后一行
    /// </summary>
    public int Row
    {
      // With no current cell, Y is -1 and Row is 0. With the second data row current, Row is 2.
      get { return System.Math.Min(this.CurrentCellAddress.Y, this.RowCount - 1) + this.rows.Fixed; }
    }

    /// <summary>
    /// 该行绑定的记录中该列的值
    /// </summary>
    public object this[int Row, string ColumnName]
    {
      get { return ((DataRowView)base.Rows[Row - this.rows.Fixed].DataBoundItem)[ColumnName]; }
    }
  }

  /// <summary>
  /// 查询表格的行数，含固定的表头行
  /// </summary>
  public class GridQueryRows
  {
    private GridQuery grid;

    public GridQueryRows(GridQuery Grid)
    {
      this.grid = Grid;
    }

    public int Fixed
    {
      get { return 1; }
    }

    public int Count
    {
      get { return this.grid.RowCount + this.Fixed; }
      set { this.grid.RowCount = value - this.Fixed; }
    }
  }
}
