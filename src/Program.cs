/*
 * Runs Gy_CheckFlowList as the main window on an STA thread.
 */
using System;
using System.Windows.Forms;

namespace ZENLEREX.Client.Gy
{
  public class Program
  {
    [STAThread]
    static void Main()
    {
      Application.Run(new Gy_CheckFlowList());
    }
  }
}
