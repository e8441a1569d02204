// Stand-in for the application server, which can't be had here. It runs "<Table>_<Action>"
// requests against the tables of one XML file (the setting DataFile, relative to the program's
// folder), read for each request and written after each change.
using System;
using System.Configuration;
using System.Data;
using System.IO;

namespace ZENLEREX.Win.Common
{
  public class ZENLEREXWebService
  {
    /// <summary>
    /// True with the matching rows in a table named after the store's table; false with a table
    /// "Exception" whose first row's "Message" says why.
    /// </summary>
    public bool Execute(DataSet In, out DataSet Out)
    {
      Out = new DataSet();
      try
      {
        string ObjectCode = In.Tables["Operation"].Rows[0]["ObjectCode"].ToString();
        string TableName = ObjectCode.Substring(0, ObjectCode.LastIndexOf('_'));
        string DataFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["DataFile"]);
        DataSet Store = new DataSet();
        Store.ReadXml(DataFile);
        DataTable Table = Store.Tables[TableName];
        DataTable Record = In.Tables[TableName];

        switch ( ObjectCode.Substring(TableName.Length + 1) )
        {
          case "Insert":
            foreach ( DataRow Row in Record.Rows )
            {
              DataRow New = Table.NewRow();
              Copy(Row, New);
              Table.Rows.Add(New);
            }
            break;
          case "Update":
            foreach ( DataRow Row in Record.Rows )
            {
              object[] Key = new object[Table.PrimaryKey.Length];
              for ( int i = 0; i < Key.Length; i++ )
                Key[i] = Row[Table.PrimaryKey[i].ColumnName];
              DataRow Old = Table.Rows.Find(Key);
              if ( Old == null )
                throw new Exception("要修改的记录不存在！");
              Copy(Row, Old);
            }
            break;
          case "Delete":
            DataRow[] Rows = Matching(Table, In);
            if ( Rows.Length == 0 )
              throw new Exception("要删除的记录不存在！");
            foreach ( DataRow Row in Rows )
              Table.Rows.Remove(Row);
            break;
          default:
            DataTable Result = Table.Clone();
            Out.Tables.Add(Result);
            foreach ( DataRow Row in Matching(Table, In) )
              Result.ImportRow(Row);
            return true;
        }
        Store.WriteXml(DataFile, XmlWriteMode.WriteSchema);
        return true;
      }
      catch ( Exception Error )
      {
        Out = new DataSet();
        Out.Tables.Add("Exception").Columns.Add("Message");
        Out.Tables["Exception"].Rows.Add(new object[] { Error.Message });
        return false;
      }
    }

    /// <summary>
    /// Copies the sent values, column by column, into a row of the store.
    /// </summary>
    private static void Copy(DataRow From, DataRow To)
    {
      foreach ( DataColumn Column in From.Table.Columns )
        To[Column.ColumnName] = From[Column];
    }

    /// <summary>
    /// The rows that match every column of every condition table sent: each table but the header
    /// and the record.
    /// </summary>
    private static DataRow[] Matching(DataTable Table, DataSet In)
    {
      System.Collections.ArrayList Rows = new System.Collections.ArrayList();
      foreach ( DataRow Row in Table.Rows )
      {
        bool Match = true;
        foreach ( DataTable Condition in In.Tables )
          if ( Condition.TableName != "Operation" && Condition.TableName != Table.TableName )
            foreach ( DataColumn Column in Condition.Columns )
              Match = Match && Row[Column.ColumnName].ToString() == Condition.Rows[0][Column].ToString();
        if ( Match )
          Rows.Add(Row);
      }
      return (DataRow[])Rows.ToArray(typeof(DataRow));
    }
  }
}
