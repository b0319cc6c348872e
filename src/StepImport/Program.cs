using System;
using System.Windows.Forms;
namespace StepImport {
	static class Program {
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() {
			// Must run before any form is created for visual styles to apply.
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			// Blocks until Form1 closes.
			Application.Run(new Form1());
		}
	}
}
