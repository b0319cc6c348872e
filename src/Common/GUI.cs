/*
 * Reports the result of analysing the current input file in the shared error textbox on Start, and
 * marks the file as converted. afterMessage reads the global file state, the STEP file state and
 * the XML revolve flags, builds status lines, and hands each to printMessage with a blank-line
 * count in slot 1 of a string array. It should run only after those shared objects have been
 * filled for the current file.
 */
using System;
using Common;
using STEP;
using XML;
using XML.XMLObjects;

namespace Common
{
    internal class GUI
    {
        /// <summary>
        /// Type 2 appends the message after blank lines, and type 3 replaces the whole textbox
        /// text; any other type does nothing. For type 2, furtherInfo needs at least two entries,
        /// and element 1 must convert to an integer.
        /// </summary>
        public static void printMessage(string wholeMessage, int type, string[] furtherInfo)
        {
            if (type == 2)
            {
                int maxCharCurLine = Convert.ToInt32(furtherInfo[1]);
                int aux = 0;
                // Because this is a do-while, at least one newline is always added: "0" and "1"
                // both give one newline, while "2" gives two.
                do
                {
                    aux++;
                    Start.textboxErrors.Text += Environment.NewLine;
                }
                while (aux < maxCharCurLine);
                Start.textboxErrors.Text += wholeMessage;
                // Moving the caret to the end lets ScrollToCaret below bring the newest line into
                // view.
                Start.textboxErrors.SelectionStart = Start.textboxErrors.Text.Length;
                // When the getOut flag is set on the current file, a separator line follows every
                // type 2 message.
                if (Start.curFile_Global.getOut)
                {
                    Start.textboxErrors.Text += Environment.NewLine;
                    Start.textboxErrors.Text += "-----------------------------------------------";
                }

                Start.textboxErrors.ScrollToCaret();
                Start.textboxErrors.Refresh();
            }
            else if (type == 3)
            {
                Start.textboxErrors.Text = wholeMessage;
                Start.textboxErrors.SelectionStart = Start.textboxErrors.Text.Length;
                Start.textboxErrors.ScrollToCaret();
                Start.textboxErrors.Refresh();
            }
        }

        public static void afterMessage()
        {
            bool convertOk = false;
            string furtherInfo = "";
            // Only index 1 is used, to carry the newline count for each printMessage call.
            string[] furtherArray = new string[10];

            if (Start.curFile_Global.inputType == Variables.inputType.STEP)
            {
                furtherArray[1] = "1";
                if (Start.curFile_Global.inputType2 == Variables.inputType2.STEP_Type1)
                {
                    // convertOk is set only when the detected subtype matches the configured
                    // target subtype.
                    if (Start.currentConfig.targetType2 == Variables.inputType2.STEP_Type1) convertOk = true;
                    furtherArray[1] = "2";
                    GUI.printMessage("--- File " + Start.curFile_Global.fileName + " is STEP Type 1 ---", 2, furtherArray);
                    furtherArray[1] = "0";
                    GUI.printMessage("The program cannot deal with this type of files ---", 2, furtherArray);
                }
                else
                {
                    if (Start.currentConfig.targetType2 == Variables.inputType2.STEP_Type2) convertOk = true;
                    bool wrongSchema = STEP.Main.curFile_STEP.wrongSchema;
                    // A type1 code gets an invalid-structure message and no success line. The
                    // three type2 codes report their revolve kind.
                    if (STEP.Main.curFile_STEP.inputFileCode == Variables.inputFileCode.type1)
                    {
                        furtherArray[1] = "2";
                        GUI.printMessage(Start.curFile_Global.fileName + " --- INVALID STRUCTURE ---", 2, furtherArray);
                        furtherArray[1] = "0";
                        GUI.printMessage("The program cannot deal with this type of files", 2, furtherArray);
                    }
                    else if (STEP.Main.curFile_STEP.inputFileCode == Variables.inputFileCode.type2 || STEP.Main.curFile_STEP.inputFileCode == Variables.inputFileCode.type2_3D || STEP.Main.curFile_STEP.inputFileCode == Variables.inputFileCode.type2_unknown)
                    {
                        furtherInfo = Start.curFile_Global.fileName + " --- TYPE 2 ";
                        // revolvePure is tested before revolveNonConcentric, so a file with both
                        // flags set is reported as pure.
                        if (XML.XMLObjects.Main.curFile_XML.revolvePure) furtherInfo += "REVOLVE PURE ---";
                        else if (XML.XMLObjects.Main.curFile_XML.revolveNonConcentric) furtherInfo += "REVOLVE WITH NON-CONCENTRIC ELEMENTS ---";
                        else furtherInfo += "NOT REVOLVE ---";
                        furtherArray[1] = "0";
                        GUI.printMessage(furtherInfo, 2, furtherArray);
                        furtherArray[1] = "0";
                        GUI.printMessage("Analysis completed successfully!", 2, furtherArray);
                        // For type2 codes, this sets the flag even when the configured target
                        // subtype does not match.
                        convertOk = true;
                    }
                    furtherArray[1] = "0";
                    GUI.printMessage("-----------------------------------------------", 2, furtherArray);
                }
            }

            // The email is sent for any input type, after the status lines, using the file's full
            // path.
            if (Start.currentConfig.sendEmail)
            {
                furtherArray[1] = "0";
                GUI.printMessage("-----------------------------------------------", 2, furtherArray);
                furtherArray[1] = "2";
                GUI.printMessage("Sending file...", 2, furtherArray);
                External.sendingAnEmail(Start.curFile_Global.fileFullPath);
            }

            // The flag is only ever set to true here; an existing value is left unchanged when
            // convertOk is false.
            if (convertOk)
                Start.curFile_Global.convertedOK = true;
        }

        public GUI()
        {

        }
    }
}
