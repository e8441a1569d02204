/*
 * Static helpers for the client forms. Security sends a Sys_UserRight_QueryAll request with the
 * operator's UserCode and the menu code, and allows the action only if rows come back. GetStyles
 * reads Styles.xml from the program folder and picks out one style's field rows.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace ZENLEREX.Win.Common
{
  /// <summary>
  /// 客户端的公用函数
  /// </summary>
  public class CommonFunction
  {
    /// <summary>
    /// 当前操作员（设置 UserCode）是否有该菜单的权限；没有时提示并返回 false
    /// </summary>
    public static bool Security(string MenuDataCode)
    {
      DataSet InDataSet = new AccessDataSet().CreatInDataSet("Sys_UserRight_QueryAll");
      DataTable Condition = InDataSet.Tables.Add("QueryCondition");
      Condition.Columns.Add("UserCode");
      Condition.Columns.Add("MenuDataCode");
      Condition.Rows.Add(new object[] { ConfigurationManager.AppSettings["UserCode"], MenuDataCode });

      DataSet OutDataSet;
      // The check passes only when the request succeeds and its first table has at least one row.
      // A failed request also ends in the refusal box.
      if ( StaticVariable.sZENLEREXWebService.Execute(InDataSet,out OutDataSet) && OutDataSet.Tables[0].Rows.Count > 0 )
        return true;

      MessageBox.Show("您没有此项操作的权限！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Stop);
      return false;
    }

    /// <summary>
    /// 返回样式文件 Styles.xml 中该样式的各字段（FieldName、Caption、NotNull），按文件中的次序
    /// </summary>
    public static DataRow[] GetStyles(string StylesCode)
    {
      DataSet Styles = new DataSet();
      Styles.ReadXml(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Styles.xml"));

      ArrayList Fields = new ArrayList();
      foreach ( DataRow Style in Styles.Tables[0].Rows )
        if ( Style["StylesCode"].ToString() == StylesCode )
          Fields.Add(Style);

      return (DataRow[])Fields.ToArray(typeof(DataRow));
    }
  }
}
