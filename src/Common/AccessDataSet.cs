using System.Data;

namespace ZENLEREX.Win.Common
{
  /// <summary>
  /// 生成发往应用服务器的请求
  /// </summary>
  public class AccessDataSet
  {
    /// <summary>
    /// 返回一个只含表头表 Operation 的 DataSet，表头记录操作代码 ObjectCode
    /// </summary>
    public DataSet CreatInDataSet(string ObjectCode)
    {
      DataSet InDataSet = new DataSet();
      DataTable Operation = InDataSet.Tables.Add("Operation");
      Operation.Columns.Add("ObjectCode");
      Operation.Rows.Add(new object[] { ObjectCode });

      return InDataSet;
    }
  }
}
