/*
 * Tests the flow list window: style captions, refresh, delete, F1 help, exit, the permission check
 * and the level list for the selected flow. Each test starts the list against a fresh store copy
 * and clicks toolbar buttons by their Tag.
 */
using System.Windows.Forms;
using Xunit;

public class Gy_CheckFlowListTests : ListTest
{
  [Fact]
  public void StartListsTheStoredFlowsWithTheStylesCaptions()
  {
    Start("F01", "F02");

    Assert.Equal(new[] { "单据编码", "单据名称" }, new[] { Grid.Columns[0].HeaderText, Grid.Columns[1].HeaderText });
    Assert.Equal(2, Grid.Rows.Count);
    // Grid is used as a DataGridView, so its own Rows applies with no header offset: index 1 is
    // the second flow.
    Assert.Equal("F02 name", Grid.Rows[1].Cells[1].Value);
  }

  [Fact]
  public void RefreshShowsAFlowAddedAfterTheListLoaded()
  {
    Start("F01");
    Send("Gy_CheckFlow_Insert", "Gy_CheckFlow", "BillCode", "F02", "BillName", "later");

    Click("RefreshButton");

    Assert.Equal("later", Grid.Rows[1].Cells[1].Value);
  }

  [Fact]
  public void DeleteRemovesTheSelectedFlowFromStoreAndGridOrShowsTheServersMessage()
  {
    Start("F01", "F02");
    Select(0);
    Click("DelButton");
    Assert.Equal("F02", Stored("Gy_CheckFlow")[0]["BillCode"]);
    Assert.Equal(1, Stored("Gy_CheckFlow").Count);
    Assert.Equal("F02", Grid.Rows[0].Cells[0].Value);

    // Removing F02 directly makes the next delete fail in the store, so the grid keeps its row.
    Send("Gy_CheckFlow_Delete", "QueryCondition", "BillCode", "F02");
    Click("DelButton");
    Assert.Equal(new[] { "要删除的记录不存在！" }, Messages);
    Assert.Equal(1, Grid.Rows.Count);
  }

  [Fact]
  public void F1ShowsTheToolbarButtonsWithTheirTooltips()
  {
    Start();

    Press(Keys.F1);

    Assert.Contains("新增：新增一条记录(F5)\n", Messages[0]);
    Assert.Contains("退出：", Messages[0]);
  }

  [Fact]
  public void ExitClosesTheWindow()
  {
    Start();

    Click("ExitButton");

    Assert.True(List.IsDisposed);
  }

  [Fact]
  public void AnOperatorWithoutTheRightIsRefusedAndNothingOpensOrIsDeleted()
  {
    Start("F01");
    // Removing admin's rights makes each Security check find no rows, so all five actions below
    // are refused.
    Send("Sys_UserRight_Delete", "QueryCondition", "UserCode", "admin");
    Select(0);

    Click("AddButton");
    Click("CopyButton");
    Click("UpdateButton");
    Press(Keys.F3);
    Click("DelButton");

    Assert.Equal(5, Messages.FindAll(Message => Message == "您没有此项操作的权限！").Count);
    Assert.Empty(Opened);
    Assert.Equal(1, Stored("Gy_CheckFlow").Count);
  }

  [Fact]
  public void LevelListsOnlyTheSelectedFlowsLevels()
  {
    Start("F01", "F02");
    // Levels of both flows are stored, so the expected text shows only F02's checkers appear.
    Send("Gy_CheckLevel_Insert", "Gy_CheckLevel", "BillCode", "F01", "LevelNo", "1", "CheckerName", "张三");
    Send("Gy_CheckLevel_Insert", "Gy_CheckLevel", "BillCode", "F02", "LevelNo", "1", "CheckerName", "李四");
    Send("Gy_CheckLevel_Insert", "Gy_CheckLevel", "BillCode", "F02", "LevelNo", "2", "CheckerName", "王五");
    string Checkers = "";
    Select(1);

    Click("LevelButton", Levels =>
    {
      DataGridView LevelGrid = Field<DataGridView>(Levels, "gridQuery1");
      Checkers = LevelGrid.Columns[1].HeaderText;
      foreach ( DataGridViewRow Row in LevelGrid.Rows )
        Checkers += " " + Row.Cells[1].Value;
    });

    Assert.Equal("审批人 李四 王五", Checkers);
  }
}
