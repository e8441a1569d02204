/*
 * Modes of an entry dialog: adding, editing or viewing a record.
 */
namespace ZENLEREX.Win.UserControl.GridInput
{
  /// <summary>
  /// 录入窗体的操作状态
  /// </summary>
  public enum OperationStates
  {
    Insert,
    Update,
    Browse
  }
}
