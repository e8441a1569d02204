/*
 * List window for one approval flow's levels. On load it builds a condition from BillCode and runs
 * Gy_CheckLevel_QueryAll, so only that flow's levels show.
 */
using System;
using ZENLEREX.Win.Frm;

namespace ZENLEREX.Client.Gy
{
  /// <summary>
  /// 一个审批流程（BillCode）的各级次
  /// </summary>
  public class Gy_CheckLevelList : FrmList
  {
    public string BillCode;

    public Gy_CheckLevelList()
    {
      this.ClientSize = new System.Drawing.Size(400, 300);
      this.InputControlsStylesCode = "Gy_CheckLevelList";
      this.Name = "Gy_CheckLevelList";
      this.ServerQueryOperationObjectCode = "Gy_CheckLevel_QueryAll";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "级次";
      this.Load += new System.EventHandler(this.Gy_CheckLevelList_Load);
    }

    private void Gy_CheckLevelList_Load(object sender, System.EventArgs e)
    {
      // BillCode must be set before the window loads.
      this.QueryCondition = new Gy_BaseAddBillCode().AddBillCode(this.BillCode);
      this.QueryOperation();
    }
  }
}
