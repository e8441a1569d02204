/*
 * Tests the add, copy, edit and browse dialogs opened from the flow list. Each test starts from a
 * fresh store copy holding the named flows. Steps run in order on each modal dialog the action
 * opens. Message texts collect in Messages, and LeftOpen counts dialogs still open after their
 * steps.
 */
using System;
using System.Windows.Forms;
using Xunit;

public class Gy_CheckFlowEditTests : ListTest
{
  [Fact]
  public void AddSavesTwoFlowsInTurnAndStaysOpenAndEmpty()
  {
    Start();
    string AfterSave = null;

    // Two steps act on one F5 dialog. Reading the boxes after the first save shows the dialog
    // cleared itself and stayed open for the next record.
    Press(Keys.F5, Dialog => { Type(Dialog, "F01", "one"); Save(Dialog); },
      Dialog => { AfterSave = Dialog.Controls["BillCode"].Text + Dialog.Controls["BillName"].Text; Type(Dialog, "F02", "two"); Save(Dialog); });

    Assert.Equal("", AfterSave);
    Assert.Equal(new[] { "保存完毕！", "保存完毕！" }, Messages);
    Assert.Equal(1, LeftOpen);
    Assert.Equal(2, Stored("Gy_CheckFlow").Count);
    Assert.Equal("two", Grid.Rows[1].Cells[1].Value);
  }

  [Fact]
  public void AddRefusesAnEmptyBillCodeBeforeSendingAndAnExistingOneWithTheServersMessage()
  {
    Start("F01");

    // The empty code is refused before any request. The duplicate F01 reaches the store, and the
    // message shown names it.
    Click("AddButton", Dialog => { Type(Dialog, "", "empty"); Save(Dialog); },
      Dialog => { Type(Dialog, "F01", "again"); Save(Dialog); });

    Assert.Equal("单据编码不能为空！", Messages[0]);
    Assert.Contains("F01", Messages[1]);
    Assert.Equal(2, Messages.Count);
    Assert.Equal(1, Stored("Gy_CheckFlow").Count);
    Assert.Equal("F01 name", Stored("Gy_CheckFlow")[0]["BillName"]);
  }

  [Fact]
  public void CopyOpensFilledFromTheSelectedFlowAndSavesANewOne()
  {
    Start("F01");
    Select(0);
    string Filled = null;

    Click("CopyButton", Dialog => { Filled = Dialog.Controls["BillName"].Text; Dialog.Controls["BillCode"].Text = "F02"; Save(Dialog); });

    Assert.Equal("F01 name", Filled);
    Assert.Equal(new[] { "F01", "F02" }, new[] { Stored("Gy_CheckFlow")[0]["BillCode"], Stored("Gy_CheckFlow")[1]["BillCode"] });
    Assert.Equal("F01 name", Grid.Rows[1].Cells[1].Value);
  }

  [Fact]
  public void UpdateChangesTheStoreAndTheRowInPlaceAndCloses()
  {
    Start("F01", "F02");
    Select(1);

    Press(Keys.F3, Dialog => { Dialog.Controls["BillName"].Text = "changed"; Save(Dialog); });

    Assert.Equal("changed", Stored("Gy_CheckFlow")[1]["BillName"]);
    Assert.Equal(2, Grid.Rows.Count);
    Assert.Equal("changed", Grid.Rows[1].Cells[1].Value);
    Assert.Equal(0, LeftOpen);
  }

  [Fact]
  public void BrowseIsFilledWithSaveDisabledAndCancelCloses()
  {
    Start("F01");
    Select(0);
    string Shown = null;

    // Double-clicking the grid opens the dialog in browse state.
    Run(() => Call(Grid, "OnDoubleClick", EventArgs.Empty), Dialog =>
    {
      Shown = Dialog.Controls["BillCode"].Text + " " + Dialog.Controls["SaveButton"].Enabled;
      ((Button)Dialog.Controls["CancelOperationButton"]).PerformClick();
    });

    Assert.Equal("F01 False", Shown);
    Assert.Equal(0, LeftOpen);
  }

  [Fact]
  public void AFlowRemovedAfterTheListLoadedIsReportedAndCantBeSaved()
  {
    Start("F01");
    Select(0);
    // The flow is deleted directly after the list loaded, so the update dialog can't find it.
    Send("Gy_CheckFlow_Delete", "QueryCondition", "BillCode", "F01");
    bool SaveEnabled = true;

    Click("UpdateButton", Dialog => SaveEnabled = Dialog.Controls["SaveButton"].Enabled);

    Assert.Equal(new[] { "当前记录已被删除！" }, Messages);
    Assert.False(SaveEnabled);
  }
}
