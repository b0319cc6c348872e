using System;
using System.IO;
using System.Windows.Forms;

namespace StepImport.Tests
{
    /// <summary>
    /// Runs the conversion of a sample as Common.Console.Start does, in a new folder that is
    /// the current directory, where the program writes its XML file.
    /// </summary>
    static class Samples
    {
        public static string path(string sample)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", sample);
        }

        public static string convert(string sample)
        {
            Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "StepImportTests", Guid.NewGuid().ToString())).FullName;
            Common.Start.textboxErrors = new TextBox();

            new Common.Start().Run(path(sample), Path.ChangeExtension(sample, ".xml"), false, false, Common.Variables.inputType.STEP, Common.Variables.inputType2.STEP_Type2);

            return Path.Combine(Environment.CurrentDirectory, Path.ChangeExtension(sample, ".xml"));
        }
    }
}
