using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using ZENLEREX.Client.Gy;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.Frm;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts Gy_CheckFlowList as the program does, against a fresh copy of the shipped store
/// (TestStore.xml, named in this project's config), and works it as a user would.
/// </summary>
public class ListTest : IDisposable
{
  protected Gy_CheckFlowList List;
  protected DataGridView Grid;
  /// <summary>The texts of the message boxes shown, in order.</summary>
  protected List<string> Messages = new List<string>();
  /// <summary>The dialogs opened, by name.</summary>
  protected List<string> Opened = new List<string>();
  /// <summary>How many dialogs were still open when their steps were done, and were closed.</summary>
  protected int LeftOpen;

  public ListTest()
  {
    string Folder = AppDomain.CurrentDomain.BaseDirectory;
    File.Copy(Path.Combine(Folder, "Store.xml"), Path.Combine(Folder, "TestStore.xml"), true);
  }

  protected void Start(params string[] Flows)
  {
    foreach ( string Flow in Flows )
      Assert.True(Send("Gy_CheckFlow_Insert", "Gy_CheckFlow", "BillCode", Flow, "BillName", Flow + " name"));
    this.List = new Gy_CheckFlowList();
    this.List.Show();
    Application.DoEvents();
    this.Grid = Field<DataGridView>(this.List, "gridQuery1");
  }

  public void Dispose()
  {
    if ( this.List != null )
      this.List.Dispose();
  }

  /// <summary>Sends one request with a one-row table of the given columns and values.</summary>
  protected static bool Send(string ObjectCode, string TableName, params string[] ColumnsAndValues)
  {
    DataSet InDataSet = new AccessDataSet().CreatInDataSet(ObjectCode);
    DataTable Table = InDataSet.Tables.Add(TableName);
    DataRow Row = Table.Rows.Add(new object[0]);
    for ( int i = 0; i < ColumnsAndValues.Length; i += 2 )
      Row[Table.Columns.Add(ColumnsAndValues[i]).ColumnName] = ColumnsAndValues[i + 1];
    DataSet OutDataSet;
    return StaticVariable.sZENLEREXWebService.Execute(InDataSet, out OutDataSet);
  }

  protected static DataRowCollection Stored(string TableName)
  {
    DataSet Store = new DataSet();
    Store.ReadXml(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TestStore.xml"));
    return Store.Tables[TableName].Rows;
  }

  protected static T Field<T>(object Owner, string Name)
  {
    return (T)typeof(FrmList).GetField(Name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Owner);
  }

  protected void Select(int DataRow)
  {
    this.Grid.CurrentCell = this.Grid.Rows[DataRow].Cells[0];
  }

  protected void Click(string Tag, params Action<Form>[] Steps)
  {
    ToolBar ToolBar = Field<ToolBar>(this.List, "toolBarBase");
    foreach ( ToolBarButton Button in ToolBar.Buttons )
      if ( Tag.Equals(Button.Tag) )
        Run(() => Call(ToolBar, "OnButtonClick", new ToolBarButtonClickEventArgs(Button)), Steps);
  }

  protected void Press(Keys Key, params Action<Form>[] Steps)
  {
    Run(() => Call(this.List, "OnKeyDown", new KeyEventArgs(Key)), Steps);
  }

  protected static void Call(object Target, string Method, EventArgs e)
  {
    Target.GetType().GetMethod(Method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Target, new object[] { e });
  }

  /// <summary>
  /// Runs an action that may open modal windows. A timer answers the newest one: a message box is
  /// recorded and closed; a dialog gets the next step, and once the steps are done it is closed.
  /// </summary>
  protected void Run(Action Action, params Action<Form>[] Steps)
  {
    int Next = 0;
    bool Busy = false;
    Form Seen = null;
    Exception Failure = null;
    List<Form> Answered = new List<Form>();
    Timer Timer = new Timer();
    Timer.Interval = 50;
    Timer.Tick += delegate
    {
      Form Top = null;
      foreach ( Form Open in Application.OpenForms )
        if ( Open.Modal && Open.Visible )
          Top = Open;
      if ( Top == null || Answered.Contains(Top) )
        return;
      if ( Top.GetType().Name == "MessageBoxForm" )
      {
        this.Messages.Add((string)Top.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Top));
        Answered.Add(Top);
        Top.Close();
        return;
      }
      if ( Top != Seen )
        this.Opened.Add(Top.Name);
      Seen = Top;
      if ( Busy )
        return;
      if ( Next < Steps.Length )
      {
        Busy = true;
        Action<Form> Step = Steps[Next++];
        Top.BeginInvoke((MethodInvoker)delegate
        {
          try { Step(Top); }
          catch ( Exception Error ) { Failure = Error; }
          Busy = false;
        });
        return;
      }
      this.LeftOpen++;
      Answered.Add(Top);
      Top.Close();
    };
    Timer.Start();
    Action();
    Timer.Stop();
    Application.DoEvents();
    if ( Failure != null )
      throw new Exception("A step failed", Failure);
  }

  protected static void Type(Form Dialog, string BillCode, string BillName)
  {
    Dialog.Controls["BillCode"].Text = BillCode;
    Dialog.Controls["BillName"].Text = BillName;
  }

  protected static void Save(Form Dialog)
  {
    ((Button)Dialog.Controls["SaveButton"]).PerformClick();
  }
}
