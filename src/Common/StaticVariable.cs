/*
 * Holds the shared server client and message-box caption used by the client forms.
 */
namespace ZENLEREX.Win.Common
{
  /// <summary>
  /// 客户端的全局变量：应用服务器和提示窗口的标题
  /// </summary>
  public class StaticVariable
  {
    public static ZENLEREXWebService sZENLEREXWebService = new ZENLEREXWebService();

    public static string MessageBoxTitle = "系统提示";
  }
}
