/*
 * Parses command-line arguments and, when they name an input STEP file and an output XML file,
 * runs the conversion through Common.Start.Run. Three to five arguments are required: the second
 * must end in .step or .stp and the third in .xml, both compared case-insensitively. Optional
 * fourth and fifth arguments are single-letter flags, trimmed and lowercased before they are
 * matched. The outcome is reported through Environment.ExitCode: 0 when the run starts, -1 when
 * either path fails its check.
 */
using System;
using System.IO;


namespace Common
{
    class Console
    {
        public static void Start(String[] args)
        {
            // An argument count outside 3 to 5 does nothing at all and leaves the exit code
            // untouched. The first argument is never read.
            if (args.Length >= 3 && args.Length <= 5)
            {
                bool displayEntities = false;
                bool abortAfter = false;

                // Either flag may sit in either optional slot, so "s" in the fourth or fifth
                // position sets abortAfter. Any other letter is ignored.
                if (args.Length >= 4)
                {
                    if (args[3] != null)
                    {
                        if (args[3].Trim().ToLower() == "e")
                        {
                            displayEntities = true;
                        }
                    }
                    if (args[3] != null)
                    {
                        if (args[3].Trim().ToLower() == "s")
                        {
                            abortAfter = true;
                        }
                    }
                }

                if (args.Length == 5)
                {
                    if (args[4] != null)
                    {
                        if (args[4].Trim().ToLower() == "e")
                        {
                            displayEntities = true;
                        }
                    }
                    if (args[4] != null)
                    {
                        if (args[4].Trim().ToLower() == "s")
                        {
                            abortAfter = true;
                        }
                    }
                }

                displayEntities = false;

                string inFile = "";
                string outFile = "";
                
                Variables.inputType curFileType = Variables.inputType.undefined;
                Variables.inputType2 curFileType2 = Variables.inputType2.undefined;

                if (args[1] != null)
                {
                    if (args[1].Trim().Length > 0)
                    {
                        // Path.GetExtension keeps the dot, so "part.STP" yields ".STP", which is
                        // lowered to ".stp" and accepted.
                        if (Path.GetExtension(args[1]).ToLower() == ".step" ||
                            Path.GetExtension(args[1]).ToLower() == ".stp")
                        {
                            curFileType = Variables.inputType.STEP;
                            curFileType2 = Variables.inputType2.STEP_Type2;
                            inFile = args[1];
                        }
                    }
                }

                if (args[2] != null)
                {
                    if (args[2].Trim().Length > 0)
                    {
                        if (Path.GetExtension(args[2]).ToLower() == ".xml")
                        {
                            outFile = args[2];

                        }
                    }
                }

                // An empty path here means that argument was missing, blank or had the wrong
                // extension.
                if (inFile != "" && outFile != "")
                {
                    if (abortAfter)
                    {
                        Common.Start.mainForm.Show();
                    }

                    System.Environment.ExitCode = 0;
                    Common.Start staartti = new Common.Start();
                    staartti.Run(inFile, outFile, displayEntities, abortAfter, curFileType, curFileType2);
                }
                else
                {
                    System.Environment.ExitCode = -1;
                }
            }
        }
    }
}
