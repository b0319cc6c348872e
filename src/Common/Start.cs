/*
 * Converts one input file into an XML output by running a fixed chain of stages over shared static
 * state, and can email a result file afterwards. Start.Run records the target input types and a US
 * number format, then fileInspection resets the globals through restartGlobalVariables, builds the
 * output paths, runs STEP analysis for STEP input, runs the improvement and GartaTia stages, and
 * writes and inspects the XML. Every stage reads and writes the static fields of Start and of
 * XML.XMLObjects.Main, so the reset must come before any stage. External.sendingAnEmail reports
 * the outcome of sending through GUI.printMessage and then prints where the output file is.
 * Current_REVOLVE_XML holds fixed-size working arrays that restartEverything allocates on a fresh
 * instance and deleteArrays releases.
 */
using System;
using XML.Running;
using Common;
using XML;
using GartaTia.Revolve.Running;

namespace XML.ObjectImprovements
{
    /// <summary>
    /// Per-object result record: info starts as notInfo because it is the enum's first member,
    /// numeric fields start at zero and isContained at false.
    /// </summary>
    class StoredInfo
    {
        //0 notInfo - 1 inside - 2 notInside - 3 cut - 4 notDistanceAllowed, 5 duplicated.
        public enum status_info
        {
            notInfo, inside, notInside, cut, notDistanceAllowed, duplicated
        };

        public StoredInfo()
        {
            // Only this array is allocated here, with exactly three slots. type_object1 and
            // cut_info_objects1 stay null until some caller assigns them.
            not_distance_allowed_info = new int[3];
        }

        public status_info info;

        public Common.Variables.XMLObjectType1[,] type_object1;

        public int[,] cut_info_objects1;

        public int[] not_distance_allowed_info;

        public int number_cuts;

        public double min_distance;

        public bool isContained;
    }
}
namespace Common
{
    class Start
    {
        /// <summary>
        /// Static state shared by every Start instance and read by External. currentConfig and
        /// curFile_Global are created once, when the type initializes, and are then reset field by
        /// field for each run rather than replaced.
        /// </summary>
        public static Variables currentConfig = new Variables();
        public static Current_FILE curFile_Global = new Current_FILE();
        public static System.Windows.Forms.TextBox textboxErrors;
        public static System.Windows.Forms.Form mainForm;

        public static Current_ITEM curItem_Global;
        public static XML.Running.Current_TEMP tempItem;
        public static Current_TEMP_ARCS.STEP tempArcs_STEP;
        public static System.Globalization.NumberFormatInfo USNumberFormat;

        /// <summary>
        /// Replaced with a new object on every run by populateTolerances, so a reference cached
        /// earlier points to the previous run's values.
        /// </summary>
        public static Tolerances currentTolerances;


        /// <summary>
        /// Entry point for one conversion. Although it is an instance method, everything it touches
        /// is static, so two conversions cannot run at the same time without overwriting each
        /// other's state.
        /// </summary>
        public void Run(string inputFile, string outputFile, bool sendEmail, bool showForm, Variables.inputType targetType, Variables.inputType2 targetType2)
        {
            GUI.printMessage("", 3, null);

            // The config types are set before fileInspection, because restartGlobalVariables reads
            // currentConfig.targetType to decide whether to reset the STEP state.
            currentConfig.targetType = targetType;
            currentConfig.targetType2 = targetType2;

            //This is done to avoid using "," instead of "." when converting numbers into strings. Eg. use "2.65", never "2,65".
            System.Globalization.CultureInfo USculture = new System.Globalization.CultureInfo("en-us");
            // Only the number format is kept. The thread culture is left unchanged, and
            // USNumberFormat stays null until the first call to Run.
            USNumberFormat = USculture.NumberFormat;

            // The same types are copied onto the file record, which fileInspection checks to
            // choose the STEP branch.
            curFile_Global.inputType = currentConfig.targetType;
            curFile_Global.inputType2 = currentConfig.targetType2;


            fileInspection(inputFile, outputFile, sendEmail, showForm);
        }

        public static void SetStartValues(bool sendEmail, bool showForm)
        {
            // Both directories come from the working directory at the moment of the call and use
            // backslash separators. fileInspection builds output paths from outputDirPath, while
            // the input file path is used exactly as the caller passed it.
            currentConfig.inputDirPath = System.Environment.CurrentDirectory + "\\Inputs\\";
            currentConfig.outputDirPath = System.Environment.CurrentDirectory + "\\";
            currentConfig.emsVersionID = "1.0";
            // This is the machine's own culture name, for example "English (United States)" for
            // en-US, because Run never changes the thread culture. The email subject uses it.
            currentConfig.currentRegion = System.Threading.Thread.CurrentThread.CurrentCulture.NativeName;
            currentConfig.sendEmail = sendEmail;
            currentConfig.showForm = showForm;
        }

        void fileInspection(String file1, String output1, bool sendEmail, bool showForm)
        {
          // The reset has to come first, or it would wipe the path and name fields that are set
          // just after it.
          restartGlobalVariables(sendEmail, showForm);

            curFile_Global.fileFullPath = file1;
            // Only the bare file name of output1 is kept; its folder is dropped. For example,
            // output1 "D:\out\part.stp" gives "<cwd>\part_TEMP.xml" here and "<cwd>\part.xml" on
            // the next line.
            curFile_Global.XMLFullPathb = currentConfig.outputDirPath + System.IO.Path.GetFileNameWithoutExtension(output1) + "_TEMP.xml";
            curFile_Global.XMLFullPath = currentConfig.outputDirPath + System.IO.Path.GetFileNameWithoutExtension(output1) + ".xml";
            curFile_Global.fileName = System.IO.Path.GetFileName(file1);
            curFile_Global.XMLFileName = System.IO.Path.GetFileName(curFile_Global.XMLFullPath);
            GUI.printMessage(curFile_Global.fileName, 1, null);
            // The flag starts false for each file. It must be set true by a later stage, or the
            // post-generation inspection below does not run.
            curFile_Global.convertedOK = false;
            curFile_Global.convertedOK = false;


            // The analysis stage runs only for STEP input; other input types go straight to the
            // improvement and GartaTia stages.
            if (curFile_Global.inputType == Variables.inputType.STEP)
            {
                //Run all the stages for STEP files
                STEP.Main.wholeAnalysisProcess();

            }//END STEP 

            // Functions.releaseMemory(false) is called after each processing stage, and the stages
            // run in a fixed order, each working on the shared state the one before it left
            // behind.
            Functions.releaseMemory(false);

            XML.ObjectImprovements.ImprovementsMain.start();
            Functions.releaseMemory(false);
            GartaTia.Main.start();
            Functions.releaseMemory(false);

            // The XML file is written here only when both revolve flags on the shared XML file
            // record are false. When either flag is set, this method writes no file.
            if (XML.XMLObjects.Main.curFile_XML.revolveNonConcentric == false && XML.XMLObjects.Main.curFile_XML.revolvePure == false)
            {
                XML.XMLFile.FileGenerationMain.createXMLFile(null, null, null);
            }

            // When getOut is set, both the closing message and the inspection are skipped.
            // Inspection also needs convertedOK to be true.
            if (curFile_Global.getOut == false)
            {
                //Notify that the step file has been converted and tell the current info.
                GUI.afterMessage();
                if (curFile_Global.convertedOK == true)
                {
                    XML.XMLFile.FileGenerationPostActions.inspectingXMLFile();
                }
            }
        }

        /// <summary>
        /// The resets run in order: config values, file record, STEP state for STEP targets only,
        /// current item, XML objects, and then new tolerances.
        /// </summary>
        static void restartGlobalVariables(bool sendEmail, bool showForm)
        {
            SetStartValues(sendEmail, showForm);

            Current_FILE.restartEverything();

            //Reset STEP file variables
            if (currentConfig.targetType == Variables.inputType.STEP)
            {
                STEP.Main.startingSTEP();
                Current_TEMP_ARCS.STEP.restartEverything();

             }//END STEP reset

            Current_ITEM.restartEverything();
            XML.XMLObjects.Main.start();

            populateTolerances();
        }

        static void populateTolerances()
        {
            currentTolerances = new Tolerances();

            // Only this one tolerance is set, so any other fields of Tolerances keep their default
            // values.
            currentTolerances.Arcs_cuts = 2.5;
        }
    }

    static class External
    {
        public static void sendingAnEmail(string attachedFile)
        {
            string smtpString = "smtp.gmail.com";
            int port = 587;
            int portB = 25;
            string myEmail = "sender@mail.example";
            string myPassword = "PASSWORD_PLACEHOLDER";
            string email_where_to_send = "import@cadservice.example";

            // sentCorrectly starts true and is cleared by any failure. printMessageError records
            // that a specific error was already printed, so that the generic error message at the
            // end is not printed a second time.
            bool sentCorrectly = true;
            // Only index 1 of this ten-slot array is ever written. It is passed along with each
            // message as that message's parameter.
            string[] parameter = new string[10];
            bool printMessageError = false;


            try
            {
                System.Net.Mail.MailMessage sms = new System.Net.Mail.MailMessage();
                sms.From = new System.Net.Mail.MailAddress(myEmail);
                sms.To.Add(email_where_to_send);

                // Example: for STEP input the origin reads "STEP -- <inputType2>", and it is
                // replaced by "unsupported format" whenever convertedOK is false.
                string curOrigin = Start.curFile_Global.inputType + " -- " + Start.curFile_Global.inputType2;

                if (Start.curFile_Global.convertedOK == false)
                {
                    curOrigin = "unsupported format";
                }

                sms.Subject = Start.curFile_Global.fileName + " ---- " + curOrigin + " ---- " + Start.currentConfig.currentRegion;
                try
                {
                    // A failure to attach does not stop the send: the message can still go out
                    // with no attachment. sentCorrectly is false by then, though, so "File
                    // successfully sent." is never printed in that case.
                    System.Net.Mail.Attachment att = new System.Net.Mail.Attachment(attachedFile);
                    sms.Attachments.Add(att);
                }
                catch
                {
                    sentCorrectly = false;
                    parameter[1] = "2";
                    printMessageError = true;
                    Functions.errorManagement("There was an error while accessing the file. It hasn't been sent.", "", 3000, true, true);
                }

                System.Net.Mail.SmtpClient mail1 = new System.Net.Mail.SmtpClient();
                mail1.Host = smtpString;
                mail1.Port = port;
                mail1.EnableSsl = true;
                mail1.Credentials = new System.Net.NetworkCredential(myEmail, myPassword);

                // Any exception on the first port leads to one retry on the second port, with the
                // same SSL and credential settings. The error is printed only when that retry
                // fails as well.
                try
                {
                    mail1.Send(sms);
                }
                catch
                {
                    mail1.Port = portB;
                    try
                    {
                        mail1.Send(sms);
                    }
                    catch (Exception b)
                    {
                        sentCorrectly = false;
                        printMessageError = true;
                        parameter[1] = "2";
                        GUI.printMessage("There was an error while sending the file. It hasn't been sent.", 2, parameter);
                        parameter[1] = "1";
                        // The inner exception's message is shown when there is one, and otherwise
                        // the outer exception's message.
                        GUI.printMessage((b.InnerException ?? b).Message, 2, parameter);
                    }
                }

                mail1 = null;
                sms.Dispose();
                sms = null;
            }
            catch
            {
                sentCorrectly = false;
            }

            if (sentCorrectly == true)
            {
                GUI.printMessage("File successfully sent.", 2, parameter);
            }
            else if (printMessageError == false)
            {
                GUI.printMessage("There was an error while sending the file.", 2, parameter);
            }


            //Give instructions about how to open the file
            parameter[1] = "0";
            // These instruction lines are printed whatever the send outcome, and parameter[1] is
            // set again before each one.
            GUI.printMessage("-----------------------------------------------", 2, parameter);
            parameter[1] = "2";
            GUI.printMessage("Step file has been converted. Please open renleVan CAD, select File | Open and choose:", 2, parameter);
            parameter[1] = "1";
            GUI.printMessage(Start.curFile_Global.XMLFullPath, 2, parameter);
            parameter[1] = "0";
            GUI.printMessage("-----------------------------------------------", 2, parameter);
            parameter[1] = "2";
        }
    }
}
namespace GartaTia.Revolve.Running
{
    /// <summary>
    /// Working state for the revolve stages, kept as auto-properties. A plain new instance has
    /// every array null; only restartEverything allocates them.
    /// </summary>
    class Current_REVOLVE_XML
    {
        public int revolveCount { get; set; }
        public double[,] revolveCoords { get; set; }

        public double revolveMaxHeight { get; set; }
        public double revolveMinHeight { get; set; }
        public double revolveAverHeight { get; set; }
        public string[,] revolveInfo { get; set; }
        public bool revolveAllCommon { get; set; }

        public bool revolveAlreadyDone { get; set; }
        public int revolveCurHeightInd { get; set; }
        public double[] revolveHeightVals { get; set; }
        public int revolveLastRadiusCount { get; set; }
        public double[] revolveLastRadius { get; set; }
        public int[] revolveLastRadiusIndex { get; set; }
        public int[] revolveLastPosHeight { get; set; }
        public int[] revolvePosCurHeight { get; set; }
        public int[,] revolveCurHeightItems { get; set; }
        public int[] revolveAssociatedHeight { get; set; }
        public bool revolveInverseProfile { get; set; }
        public int revolveCommonCount { get; set; }
        public int[] revolveCommonItems { get; set; }
        public int revolveUncommonCount { get; set; }
        public int[] revolveUncommonItems { get; set; }
        public int revolveUncommonItemsSideCount { get; set; }
        public bool revolveCirclePresent { get; set; }
        public double revolveBiggestRadius { get; set; }
        public bool revolveBiggestRadiusIsCommon { get; set; }
        public int revolveBiggestRadiusItem { get; set; }
        public double[] revolveOutputContourCoords { get; set; }
        public double[] revolveOutputHeights { get; set; }
        public double revolveCalcsFinalRadius { get; set; }
        public int revolveCalcsSortComplexTot { get; set; }
        public double revolveCalcsFinalHeight { get; set; }
        public bool[] revolvePrevIndexDone { get; set; }
        public double revolveCalcsAverAllValidRadii { get; set; }
        public double revolveCalcsSecondLowestHeight { get; set; }
        public double revolveCalcsSecondHighestHeight { get; set; }
        public int revolveCalcsHasZeroRadius { get; set; }
        public double revolveCalcsHasZeroOnlyTopRadius { get; set; }
        public double revolveCalcsHasZeroOnlyBottomRadius { get; set; }
        public double[] revolveCalcsSortRadii { get; set; }
        public int revolveCalcsSortRadiiCount { get; set; }
        public double[,] revolveCalcsSortHeights { get; set; }
        public int[] revolveCalcsSortHeightsCount { get; set; }
        public bool[] revolveCalcsIndexDone { get; set; }
        public bool[] revolveCalcsRightNegativeHeight { get; set; }
        public double[] revolveCalsAllRadiiAscendently { get; set; }
        public int revolveCalsAllRadiiAscendentlyCount { get; set; }
        public double[,] revolveCalcsSortComplex { get; set; }
        public int[] revolveCalcsSortComplexLocal { get; set; }
        public double revolveCalcsSortComplexLastRadius { get; set; }
        public string[] revolveCalcsSortComplexLastRadiiGoingUp { get; set; }
        public double revolveCalcsSortComplexMinGapRadiiAver { get; set; }
        public double revolveCalcsSortComplexMinGapRadiiAverCount { get; set; }
        public double revolveCalcsSortComplexMaxRadiusGap { get; set; }
        public double revolveCalcsSortComplexMaxHeightGap { get; set; }
        public double[,] revolveCalcsSortComplexGoingUp { get; set; }
        public double[] revolveCalcsSortComplexGoingUpRadii { get; set; }
        public int revolveCalcsSortComplexGoingUpRadiiCount { get; set; }
        public double revolveCalcsSortComplexGoingUpAverRadii { get; set; }
        public double revolveCalcsSortComplexGoingUpAverHeights { get; set; }
        public double revolveCalcsAverHeightsVariation { get; set; }
        public double revolveCalcsAverRadiiVariation { get; set; }
        public double[] revolveCalcsRadiiInProfile { get; set; }
        public double revolveCalcsRadiiInProfileMaxVal { get; set; }
        public double revolveCalcsRadiiInProfileMinVal { get; set; }
        public int revolveCalcsRadiiInProfileCount { get; set; }

        public double[,] revolvePreValsCoords_SORTED { get; set; }
        public double[] revolvePreValsHeight_SORTED { get; set; }

        public double[,] revolveHasHoleExternalHeights { get; set; }
        public int revolveHasHoleExternalHeightsCount { get; set; }
        public double[,] revolveHasHoleExternalRadii { get; set; }
        public int[] revolveHasHoleExternalRadiiCount { get; set; }

        public int revolveCalcsAllRadiiPlusMaxCount { get; set; }
        public double[,] revolveCalcsAllRadiiPlusMaxHeight { get; set; }

        public double revolveCommonUpDownRadius { get; set; }
        public double revolveProfileSmallestRadius { get; set; }

        public bool revolveHasZeroRadius { get; set; }

        /// <summary>
        /// Replaces the shared instance in XML.XMLObjects.Main.curRevolve_XML, so all scalars go
        /// back to 0 or false, and then allocates fixed-capacity arrays such as 500 by 5
        /// coordinates and 150 by 150 sort tables. Indexing past these sizes throws
        /// IndexOutOfRangeException. revolveOutputContourCoords, revolveOutputHeights,
        /// revolveCalcsIndexDone and revolveCalsAllRadiiAscendently are not allocated here and stay
        /// null.
        /// </summary>
        public static void restartEverything()
        {
            XML.XMLObjects.Main.curRevolve_XML = new Current_REVOLVE_XML();
            XML.XMLObjects.Main.curRevolve_XML.revolveCommonItems = new int[500];
            XML.XMLObjects.Main.curRevolve_XML.revolveUncommonItems = new int[500];
            XML.XMLObjects.Main.curRevolve_XML.revolveCoords = new double[500, 5];
            XML.XMLObjects.Main.curRevolve_XML.revolveInfo = new string[500, 5];
            XML.XMLObjects.Main.curRevolve_XML.revolveHeightVals = new double[500];
            XML.XMLObjects.Main.curRevolve_XML.revolveAssociatedHeight = new int[500];
            XML.XMLObjects.Main.curRevolve_XML.revolveLastPosHeight = new int[500];
            XML.XMLObjects.Main.curRevolve_XML.revolvePosCurHeight = new int[500];
            XML.XMLObjects.Main.curRevolve_XML.revolveCurHeightItems = new int[200, 200];
            XML.XMLObjects.Main.curRevolve_XML.revolveLastRadius = new double[500];
            XML.XMLObjects.Main.curRevolve_XML.revolveLastRadiusIndex = new int[500];
            XML.XMLObjects.Main.curRevolve_XML.revolvePrevIndexDone = new bool[1000];
            XML.XMLObjects.Main.curRevolve_XML.revolvePreValsCoords_SORTED = new double[1000, 10];
            XML.XMLObjects.Main.curRevolve_XML.revolvePreValsHeight_SORTED = new double[1000];
            XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortRadii = new double[150];
            XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortHeights = new double[150, 150];
            XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortHeightsCount = new int[150];
            XML.XMLObjects.Main.curRevolve_XML.revolveCalcsRightNegativeHeight = new bool[1000];
            XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplex = new double[150, 150];
            XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexGoingUp = new double[150, 150];
            XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexGoingUpRadii = new double[150];
            XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexLocal = new int[150];
            XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexLastRadiiGoingUp = new string[100];

            XML.XMLObjects.Main.curRevolve_XML.revolveHasHoleExternalHeights = new double[20, 3];
            XML.XMLObjects.Main.curRevolve_XML.revolveHasHoleExternalRadii = new double[20, 3];
            XML.XMLObjects.Main.curRevolve_XML.revolveHasHoleExternalRadiiCount = new int[20];

            XML.XMLObjects.Main.curRevolve_XML.revolveCalcsAllRadiiPlusMaxHeight = new double[200, 3];
            XML.XMLObjects.Main.curRevolve_XML.revolveCalcsRadiiInProfile = new double[200];
        }

        /// <summary>
        /// Nulls exactly the arrays that restartEverything allocates, on whatever instance is
        /// currently shared, and keeps the instance and its scalar values. curRevolve_XML must not
        /// be null when this is called, and the arrays cannot be indexed again until
        /// restartEverything runs.
        /// </summary>
        public static void deleteArrays()
        {
            XML.XMLObjects.Main.curRevolve_XML.revolveCommonItems = null;
            XML.XMLObjects.Main.curRevolve_XML.revolveUncommonItems = null;
            XML.XMLObjects.Main.curRevolve_XML.revolveCoords = null;
            XML.XMLObjects.Main.curRevolve_XML.revolveInfo = null;
            XML.XMLObjects.Main.curRevolve_XML.revolveHeightVals = null;
            XML.XMLObjects.Main.curRevolve_XML.revolveAssociatedHeight = null;
            XML.XMLObjects.Main.curRevolve_XML.revolveLastPosHeight = null;
            XML.XMLObjects.Main.curRevolve_XML.revolvePosCurHeight = null;
            XML.XMLObjects.Main.curRevolve_XML.revolveCurHeightItems = null;
            XML.XMLObjects.Main.curRevolve_XML.revolveLastRadius = null;
            XML.XMLObjects.Main.curRevolve_XML.revolveLastRadiusIndex = null;
            XML.XMLObjects.Main.curRevolve_XML.revolvePrevIndexDone = null;
            XML.XMLObjects.Main.curRevolve_XML.revolvePreValsCoords_SORTED = null;
            XML.XMLObjects.Main.curRevolve_XML.revolvePreValsHeight_SORTED = null;
            XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortRadii = null;
            XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortHeights = null;
            XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortHeightsCount = null;
            XML.XMLObjects.Main.curRevolve_XML.revolveCalcsRightNegativeHeight = null;
            XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplex = null;
            XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexGoingUp = null;
            XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexGoingUpRadii = null;
            XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexLocal = null;
            XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexLastRadiiGoingUp = null;

            XML.XMLObjects.Main.curRevolve_XML.revolveHasHoleExternalHeights = null;
            XML.XMLObjects.Main.curRevolve_XML.revolveHasHoleExternalRadii = null;
            XML.XMLObjects.Main.curRevolve_XML.revolveHasHoleExternalRadiiCount = null;

            XML.XMLObjects.Main.curRevolve_XML.revolveCalcsAllRadiiPlusMaxHeight = null;
            XML.XMLObjects.Main.curRevolve_XML.revolveCalcsRadiiInProfile = null;
        }
    }
}
