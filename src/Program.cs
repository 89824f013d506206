/*
 * Starts the Windows Forms application and runs MainForm until it closes.
 */
using System;
using System.Windows.Forms;
using Norvetix;

namespace Norvetix
{
	static class Program
	{
	
		///<summary>Startup Method.</summary>
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new MainForm());
		}
	}
}
