/*
 * Runs the built program, once as a separate process and once inside its form, to check that a
 * conversion writes its output and reports success. Each command-line run gets a fresh temporary
 * folder as its working directory.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace StepImport.Tests
{
    public class StartTests
    {
        /// <summary>
        /// Starts StepImport.exe from the test output folder under mono, waits for it to finish and
        /// returns its exit code; the arguments are joined with single spaces.
        /// </summary>
        static int runProgram(string folder, params string[] args)
        {
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "StepImport.exe") + "\" " + string.Join(" ", args));
            info.WorkingDirectory = folder;
            info.UseShellExecute = false;
            using (Process program = Process.Start(info))
            {
                program.WaitForExit();
                return program.ExitCode;
            }
        }

        [Fact]
        public void TheProgramConvertsFromItsCommandLineAndRefusesAWrongExtension()
        {
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "StepImportTests", Guid.NewGuid().ToString())).FullName;

            Assert.Equal(0, runProgram(folder, Samples.path("plate.step"), "plate.xml"));
            // The output name is relative, so the file lands in the working directory given to the
            // process.
            Assert.True(File.Exists(Path.Combine(folder, "plate.xml")));

            // ExitCode -1, as a Linux shell reads it.
            Assert.Equal(255, runProgram(folder, Samples.path("plate.step"), "plate.txt"));
        }

        [Fact]
        public void TheFormHoldsTheMessagesOfTheRun()
        {
            using (Form1 form = new Form1())
            {
                Assert.Same(form, Common.Start.mainForm);
                Assert.Same(form.Controls[0], Common.Start.textboxErrors);

                // Output goes to the temporary folder, and the argument list begins with the
                // program name.
                Environment.CurrentDirectory = Path.GetTempPath();
                Common.Console.Start(new[] { "StepImport.exe", Samples.path("box.step"), "box.xml" });

                Assert.Contains("Analysis completed successfully!", form.Controls[0].Text);
            }
        }
    }
}
