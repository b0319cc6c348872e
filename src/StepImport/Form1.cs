using System;
using System.Windows.Forms;

namespace StepImport
{
    /// <summary>
    /// The main window: a read-only box that shows the messages of the run. The run starts from
    /// the constructor, so that with the "s" argument Console.Start can show the form first.
    /// </summary>
    class Form1 : Form
    {
        public Form1()
        {
            Text = "StepImport";
            Width = 700;
            Height = 450;

            TextBox textboxErrors = new TextBox();
            textboxErrors.Multiline = true;
            textboxErrors.ReadOnly = true;
            textboxErrors.ScrollBars = ScrollBars.Vertical;
            textboxErrors.Dock = DockStyle.Fill;
            Controls.Add(textboxErrors);

            Common.Start.textboxErrors = textboxErrors;
            Common.Start.mainForm = this;

            Common.Console.Start(Environment.GetCommandLineArgs());

            // Without "s" the program ends when the run is over; with it the window stays open
            // until the user closes it.
            if (!Common.Start.currentConfig.showForm)
            {
                Load += (sender, e) => Close();
            }
        }
    }
}
