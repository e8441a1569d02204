/*
 * Wraps one bill code string in a new one-row DataTable whose table and single column are both
 * named BillCode.
 */
using System.Windows.Forms;

using ZENLEREX.Win.Common;
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.UserControl.GridInput;

using System.Data;
namespace ZENLEREX.Client.Gy
{
  public class Gy_BaseAddBillCode   
  {
    public Gy_BaseAddBillCode()
    {
    }

    /// <summary>
    /// 根据传入的BillCode 返回一个表
    /// </summary>
    public DataTable AddBillCode(string BillCode)
    {
      DataTable Temp = new DataTable("BillCode");
      Temp.Columns.Add("BillCode");

      // NewRow only builds a row with the table's schema; the row stays detached until it is added
      // to Rows below.
      DataRow TempRow = Temp.NewRow();
      TempRow["BillCode"] = BillCode;
      
      Temp.Rows.Add(TempRow);

      return Temp;
     
    }
  }
}
