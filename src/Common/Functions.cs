/*
 * Helpers for culture-neutral number parsing, error reporting and geometry tests on bounding
 * boxes. A bounding box is a five-slot array where index 1 to 4 hold minX, maxX, minY and maxY and
 * index 0 is unused. Most methods walk the per-file object tables in
 * XML.XMLObjects.Main.curFile_XML from index 1 and skip objects whose region is invalid or flagged
 * in regionWrong. Each candidate is loaded into a numbered scratch slot tempObject[tempVar]
 * through fromObjectToValues before its viewType, coords or maxMin is read, and nested work uses
 * tempVar + 1 so the caller's slot keeps its contents. Per-view global extents and stored heights
 * use -1111 as "not set".
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using System.Globalization;

namespace Common
{
    /// <summary>
    /// The class declares no fields. The state its methods read and write lives in Start, in the
    /// STEP tables and in XML.XMLObjects.Main, so every result depends on which file is current and
    /// which scratch slots are loaded at the time of the call.
    /// </summary>
    class Functions
    {
        /// <summary>
        /// Reports an error for the file being processed and can mark that file to be abandoned.
        /// With exitFile set, only the first error of a file reaches the GUI, because
        /// errorAlreadyPrinted is raised after printing and later calls then find it set. With
        /// exitFile cleared, the message is printed on every call and the file's flags are left
        /// alone.
        /// </summary>
        public static void errorManagement(string errorMessage, string currentLine = "", int pauseMsec = 3000, bool exitFile = true, bool insideSTEP = true)
        {
            // An empty message is replaced by a default one. insideSTEP chooses between a
            // folder-level text naming Start.currentConfig.inputDirPath and a file-level text
            // naming the current file's fileName.
            if (errorMessage == "")
            {
                if (!insideSTEP)
                {
                    errorMessage = "There was an error while analysing the folder " + Start.currentConfig.inputDirPath;
                }
                else
                {
                    errorMessage = "There was an error while reading the file " + Start.curFile_Global.fileName;
                }
            }
            // Setting getOut asks the caller's processing loop to leave the current file. The try
            // swallows any exception from this assignment, for example when no current file object
            // exists.
            try
            {
                if (exitFile)
                {
                    Start.curFile_Global.getOut = true;
                }
            }
            catch(Exception e)
            {
                ;
            }

            // The message array has ten slots. Only index 1 is filled (with "2") before it is
            // handed to GUI.printMessage together with the same 2 as the message type.
            string[] tempMessages = new string[9+1];

            tempMessages[1] = "2";
            // aa decides whether anything is printed. A non-exiting call always prints. An exiting
            // call prints only while errorAlreadyPrinted is still false; e.g. two exiting errors
            // in the same file print once.
            bool aa = false;
            if(exitFile == false)
            {
                aa = true;
            }
            else if (Start.curFile_Global.errorAlreadyPrinted == false)
            {
                aa = true;
            }
            if (aa)
            {
                GUI.printMessage(errorMessage, 2, tempMessages);
            }
            
            // The flag is set after printing, so the first exiting error of a file is shown and
            // every later exiting error of that file is silent.
            if (exitFile)
            {
                Start.curFile_Global.errorAlreadyPrinted = true;
            }
        }

        /// <summary>
        /// Returns the simple type names, not full names, of every type in the executing assembly
        /// whose Namespace equals nameSpace exactly. Types in child namespaces such as nameSpace +
        /// ".Sub" are not included, while nested types count because they report their outer type's
        /// namespace.
        /// </summary>
        public static List<string> getAllClasses(string nameSpace)
        {
            // Only the assembly that contains this class is inspected; types from referenced
            // assemblies never appear in the result.
            Assembly asm = Assembly.GetExecutingAssembly();

            List<string> namespacelist = new List<string>();
            List<string> classlist = new List<string>();

            // Namespace is compared with ==, so the match is case-sensitive and a null argument
            // matches types that have no namespace.
            foreach (Type type in asm.GetTypes())
                if (type.Namespace == nameSpace) namespacelist.Add(type.Name);

            // The names are copied one by one into a second list, which is returned in the order
            // GetTypes produced them.
            foreach (string amy in namespacelist) classlist.Add(amy);

            return classlist;
        }
        /// <summary>
        /// Parses with rounding to six decimals. The rounding choice travels through the shared
        /// flag Start.curItem_Global.dontRoundValue, which this wrapper clears before delegating;
        /// the flag keeps that value after the call.
        /// </summary>
        public static double convertToDouble(string inputString)
        {
            // This must run before convertToDouble_calcs, which reads the flag instead of taking a
            // parameter.
            Start.curItem_Global.dontRoundValue = false;
            return convertToDouble_calcs(inputString);
        }
        /// <summary>
        /// Same parse as convertToDouble but keeps full precision, e.g. "0.1234567" gives 0.1234567
        /// here and 0.123457 through convertToDouble.
        /// </summary>
        public static double convertToDoubleUnrounded(string inputString)
        {
            // The flag stays true after this call until some other caller resets it, so calling
            // convertToDouble_calcs directly afterwards also skips rounding.
            Start.curItem_Global.dontRoundValue = true;
            return convertToDouble_calcs(inputString);
        }
        /// <summary>
        /// Turns a string into a double independent of the user's locale. The locale's decimal
        /// separator is first swapped for the US one, then the text is parsed with
        /// Start.USNumberFormat. Any exception (null input, non-numeric text, overflow) yields 0,
        /// so callers cannot tell "0" from unreadable text.
        /// </summary>
        public static double convertToDouble_calcs(string inputString)
        {
            double returnDouble;
            try
            {
                if (inputString.Trim().Length < 0)
                {
                    returnDouble = 0;
                    return returnDouble;
                }
                // The separator swap only happens when the current UI culture's separator differs
                // from the US one. E.g. under a culture using "," the text "3,5" becomes "3.5" and
                // parses as 3.5.
                if (CultureInfo.CurrentUICulture.NumberFormat.NumberDecimalSeparator != Start.USNumberFormat.NumberDecimalSeparator)
                {
                    inputString = inputString.Replace(CultureInfo.CurrentUICulture.NumberFormat.NumberDecimalSeparator, Start.USNumberFormat.NumberDecimalSeparator);
                }
                returnDouble = Convert.ToDouble(inputString, Start.USNumberFormat);
                // Rounding uses Math.Round with six digits and the default to-even rule for exact
                // midpoints; e.g. 1.23456789 becomes 1.234568.
                if (!Start.curItem_Global.dontRoundValue)
                {
                    returnDouble = System.Math.Round(returnDouble, 6);
                }
                return returnDouble;
            }
            catch
            {
                // Reached for any parse failure, including null input, which already fails at
                // Trim.
                returnDouble = 0;
                return returnDouble;
            }
        }
        /// <summary>
        /// Produces a string that convertToDouble can read back on any machine. The double is
        /// formatted with the current culture and its decimal separator is then replaced by the US
        /// one, e.g. 2.5 under a comma culture gives "2,5" and then "2.5".
        /// </summary>
        public static string convertDoubleToString(double inputValue)
        {
            string returnString = Convert.ToString(inputValue);
            // The replacement is skipped when the culture already uses the US separator or the
            // text has no separator, e.g. whole numbers such as "4".
            if (CultureInfo.CurrentUICulture.NumberFormat.NumberDecimalSeparator != Start.USNumberFormat.NumberDecimalSeparator && returnString.Contains(CultureInfo.CurrentUICulture.NumberFormat.NumberDecimalSeparator))
            {
                returnString = returnString.Replace(CultureInfo.CurrentUICulture.NumberFormat.NumberDecimalSeparator, Start.USNumberFormat.NumberDecimalSeparator);
            }
            return returnString;
        }

        //Functions for getting entities, classes, values, etc

        public static string getMainEntity(string initialString, bool dontTriggerError = false)
        {
            // Finds the STEP entity keyword at the start of a record such as
            // "(CIRCLE('',#5,2.0))". One leading "(" is dropped, the text before the next "(" is
            // trimmed and compared case-insensitively with STEP.Initialize.entitiesList, and the
            // list's own spelling is returned. On failure "" is returned and, unless
            // dontTriggerError is set, an exiting error is raised for the file.
            bool errTriggered = false;
            string returnString = "";
            string inputString = initialString;
            try
            {
                // Only a single opening bracket is removed. An empty input makes Substring throw
                // here, which is caught below and treated as not found.
                if (inputString.Substring(0, 1) == "(")
                {
                    inputString = inputString.Substring(1, inputString.Length - 1);
                    inputString = inputString.Trim();
                }

                // Text without any further "(" gives IndexOf -1, so the following Substring throws
                // and the record is treated as having no entity.
                int intPos1 = inputString.IndexOf("(");
                string stringVal_position = inputString.Substring(0, intPos1);
                stringVal_position = stringVal_position.Trim();

                // Entries that are null are skipped. The first case-insensitive match wins, e.g.
                // "circle" returns the list's "CIRCLE".
                foreach (string target in STEP.Initialize.entitiesList)
                {
                    if (target != null && stringVal_position.ToLower() == target.ToLower())
                    {
                        returnString = target;
                        break;
                    }
                }
            }
            catch
            {
                errTriggered = true;
            }
            // The error is raised both when nothing matched and when parsing threw. It passes
            // exitFile true, so the current file is marked to be abandoned.
            if (returnString == "" || errTriggered)
            {
                if (!dontTriggerError)
                    errorManagement("There was an error while getting the main entity from " + initialString + " in file " + Start.curFile_Global.fileName, "", 3000, true, true);
            }
            return returnString;
        }
        /// <summary>
        /// Maps a word such as "top" or "TOP" to the enum member of the same name. Any text that is
        /// not a member name returns undefined.
        /// </summary>
        public static Variables.viewType viewTypeFromText(string inputString)
        {
            //inputString is coming from text i.e. 'top'
            Variables.viewType returningViewType = Variables.viewType.undefined;
            // Compares lower-cased enum names, so the search covers every value of
            // Variables.viewType in declaration order and stops at the first match.
            foreach (Variables.viewType currentViewType in Enum.GetValues(typeof(Variables.viewType)))
            {
                if (currentViewType.ToString().ToLower() == inputString.ToLower())
                {
                    returningViewType = currentViewType;
                    break;
                }
            }
            return returningViewType;
        }

        /// <summary>
        /// Counts occurrences of targetCharacter in inputString by testing each index from 0 to
        /// Length - 1. A match needs a one-character target; a longer target can never equal a
        /// one-character substring. inputString must be non-empty because the first pass always
        /// reads index 0.
        /// </summary>
        public static int numberOfMatchesInString(string inputString, string targetCharacter)
        {
            // endCounting is the running number of matches returned at the end, e.g. "a,b,c" with
            // "," gives 2.
            int endCounting = 0;
            //Counts how many times a characters appears within a string
            int counting = -1;
            // counting starts at -1 so that the first increment inside the do-while looks at index
            // 0.
            do
            {
                // Increments the looping variable
                counting++;

                //Detecting a character
                if (inputString.Substring(counting, 1) == targetCharacter)
                {
                    endCounting++;
                }
            }
            //Stops if at the end of the string has been reached
            while (!(counting >= inputString.Length - 1));

            //Returns an integer
            return endCounting;
        }
        /// <summary>
        /// Tolerance test used throughout the file: true when val1 and val2 are close in relative
        /// terms. comparison_ratio is the smallest acceptable ratio of the smaller magnitude to the
        /// larger one, so 0.99 allows about a 1% difference and 0.25 allows a factor of four. Zero
        /// and mixed signs take separate paths below.
        /// </summary>
        public static bool comparingSimilarVals(double val1, double val2, double comparison_ratio = 0.99)
        {
            bool returningBoolean = false;

            // Exact equality, including two zeros, is always similar and skips every division
            // below.
            if (val1 == val2)
            {
                return true;
            }
            // With one zero, a ratio cannot be formed. The other value must then lie within 1 -
            // comparison_ratio of zero, e.g. ratio 0.99 accepts 0.005 but rejects 0.02.
            if (val1 == 0 || val2 == 0)
            {
                double maxOffSet = 1 - comparison_ratio;
                if ((val1 == 0 && Math.Abs(val2) <= maxOffSet) || (val2 == 0 && Math.Abs(val1) <= maxOffSet))
                {
                    return true;
                }
                return false;
            }
            // Despite the names, after the swap below smallerAbsolute holds the value with the
            // larger magnitude and higherAbsolute the one with the smaller magnitude. The final
            // ratio is therefore at most 1 when both share a sign, e.g. 100 and 99.5 give 99.5 /
            // 100 = 0.995.
            double smallerAbsolute = val1;
            double higherAbsolute = val2;
            if (Math.Abs(val2) > Math.Abs(val1))
            {
                smallerAbsolute = val2;
                higherAbsolute = val1;
            }
            // Both-negative pairs pass the outer test but fail the inner one, so they are compared
            // directly, e.g. -10 and -9.95 give 0.995 and count as similar.
            if (val1 <= 0 || val2 <= 0)
            {
                // Mixed signs: both values are shifted by the larger-magnitude value and the ratio
                // is taken again. E.g. -1 and 2: the shift is 2, giving 1 and 4, then 1 / 4 =
                // 0.25, which fails a 0.99 ratio.
                if (val1 >= 0 || val2 >= 0)
                {
                    val1 += smallerAbsolute;
                    val2 += smallerAbsolute;
                    smallerAbsolute = val1;
                    higherAbsolute = val2;
                    if (Math.Abs(val2) > Math.Abs(val1))
                    {
                        smallerAbsolute = val2;
                        higherAbsolute = val1;
                    }
                }
            }
            // Math.Abs makes the sign of the ratio irrelevant. The test is inclusive, so a ratio
            // exactly equal to comparison_ratio passes.
            if (Math.Abs(higherAbsolute / smallerAbsolute) >= comparison_ratio)
            {
                returningBoolean = true;
            }
            return returningBoolean;
        }
        /// <summary>
        /// Returns the bounding box of the object with global index object2Index, choosing the
        /// source by its objectType2. Circles are computed from centre and radius, polygons from
        /// their straights, arcs bundles from the stored strings plus an arc check, and straights
        /// bundles from the stored string only. Any other type returns all zeros. Slot tempVar is
        /// overwritten for circles, polygons and, in one branch, arcs bundles.
        /// </summary>
        public static double[] getMaxMinArray(int object2Index, int tempVar)
        {
            double[] returningArray = new double[4 + 1];

            // Object indices start at 1, so 0 or negative returns the all-zero box without
            // touching any slot.
            if (object2Index < 1)
            {
                return returningArray;
            }

            // The scratch slot is created on first use, so callers need not prepare it.
            if (XML.XMLObjects.Main.tempObject[tempVar] == null)
            {
                XML.Running.Current_OBJECT.restart(tempVar);
            }
            // The type comes from the file table rather than the slot, so it is known before
            // anything is loaded.
            Variables.XMLObjectType2 type = XML.XMLObjects.Main.curFile_XML.objectType2[object2Index];

            // For a circle, coords 1 and 2 are the centre and coord 3 the radius, as
            // maxMinArray_CIRCLE reads them. If loading does not set processOK the zero box is
            // kept.
            if (type == Variables.XMLObjectType2.circle)
            {
                XML.XMLObjects.Functions.fromObjectToValues(object2Index, false, tempVar);
                if (XML.XMLObjects.Main.tempObject[tempVar].processOK)
                {
                    returningArray = maxMinArray_CIRCLE(XML.XMLObjects.Main.tempObject[tempVar].coords);
                }
            }
            else if (type == Variables.XMLObjectType2.polygon)
            {
                XML.XMLObjects.Functions.fromObjectToValues(object2Index, false, tempVar);
                if (XML.XMLObjects.Main.tempObject[tempVar].processOK)
                {
                    // Each straight becomes a "x,y_x,y" string at the same index it has in the
                    // slot, from 1 up to straightsCount. Index 0 stays null and is skipped by
                    // maxMinArray_POLYGON, as are straights with a missing end.
                    string[] rightStraights = new string[50];
                    int objectStraightIDX = 0;
                    // The do-while reads straight 1 even when straightsCount is 0; a missing end
                    // leaves that entry null, so it adds nothing to the box.
                    do
                    {
                        objectStraightIDX++;
                        if (XML.XMLObjects.Main.tempObject[tempVar].straights[objectStraightIDX, 1] != null && XML.XMLObjects.Main.tempObject[tempVar].straights[objectStraightIDX, 2] != null)
                            rightStraights[objectStraightIDX] = XML.XMLObjects.Main.tempObject[tempVar].straights[objectStraightIDX, 1].ToString() + '_' + XML.XMLObjects.Main.tempObject[tempVar].straights[objectStraightIDX, 2].ToString();
                    } while (objectStraightIDX < XML.XMLObjects.Main.tempObject[tempVar].straightsCount);
                    // Only the end points of the straights are used, so the result is the box of
                    // all polygon vertices.
                    returningArray = maxMinArray_POLYGON(rightStraights);
                }
            }
            else if (type == Variables.XMLObjectType2.arcsbundle)
            {
                // Arcs bundles start from the stored bounds in object2MaxMin2 (or object2MaxMin as
                // fallback). When those look filled, the box is widened with the circle's extreme
                // points for certain quarter-turn arcs.
                int j = 0;
                returningArray = maxMinArray_OBJECT(object2Index);

                //Check if all values filled
                int errorCounting = 0;
                j = 0;
                // Checks positions 1 to 4 of the stored box and counts entries that are either the
                // unset marker -1111 or exactly 0.
                do
                {
                    j++;
                    if (returningArray[j] == -1111 || returningArray[j] == 0) errorCounting++;
                } while (j < 4);

                // When all four entries are unset or zero, the stored values are read again
                // through maxMinArray_OBJECT and returned without the arc check.
                if (errorCounting == 4)
                {
                    returningArray = maxMinArray_OBJECT(object2Index);
                }
                else
                {
                    // Loads the bundle into the slot. The tests below read the slot's coords,
                    // where 1 and 2 are the centre, 3 the radius, and 4 and 5 are the two angle
                    // values that maxMinFromArcInBundle reads as start and move.
                    XML.XMLObjects.Functions.fromObjectToValues(object2Index, false, tempVar);
                    j = 0;
                    // The loop runs arcCircle_count times, at least once, and each pass applies
                    // the same four tests to the slot's coords.
                    do
                    {
                        j++;
                        // maxY is raised to centreY + radius when that lies above the stored maxY,
                        // or when the stored entry has magnitude 1111. The angle must start at 0
                        // with a move of at least 90, or start at 180 with a move of at most -90;
                        // e.g. centre (10,20), radius 5, start 0, move 90 gives maxY 25.
                        if (XML.XMLObjects.Main.tempObject[tempVar].coords[2] + XML.XMLObjects.Main.tempObject[tempVar].coords[3] > returningArray[4] || Math.Abs(returningArray[4]) == 1111)
                        {
                            if ((XML.XMLObjects.Main.tempObject[tempVar].coords[4] == 0 && XML.XMLObjects.Main.tempObject[tempVar].coords[5] >= 90) || (XML.XMLObjects.Main.tempObject[tempVar].coords[4] == 180 && XML.XMLObjects.Main.tempObject[tempVar].coords[5] <= -90))
                            {
                                returningArray[4] = XML.XMLObjects.Main.tempObject[tempVar].coords[2] + XML.XMLObjects.Main.tempObject[tempVar].coords[3];
                            }
                        }
                        // minY is lowered to centreY - radius when smaller or when the stored
                        // entry has magnitude 1111. The accepted angle pairs are the mirror of the
                        // maxY test: start 0 with move at most -90, or start 180 with move at
                        // least 90.
                        if (XML.XMLObjects.Main.tempObject[tempVar].coords[2] - XML.XMLObjects.Main.tempObject[tempVar].coords[3] < returningArray[3] || Math.Abs(returningArray[3]) == 1111)
                        {
                            if ((XML.XMLObjects.Main.tempObject[tempVar].coords[4] == 0 && XML.XMLObjects.Main.tempObject[tempVar].coords[5] <= -90) || (XML.XMLObjects.Main.tempObject[tempVar].coords[4] == 180 && XML.XMLObjects.Main.tempObject[tempVar].coords[5] >= 90))
                            {
                                returningArray[3] = XML.XMLObjects.Main.tempObject[tempVar].coords[2] - XML.XMLObjects.Main.tempObject[tempVar].coords[3];
                            }
                        }
                        // maxX becomes centreX + radius when larger or unset. The accepted angle
                        // pairs are start 90 with move at most -90, or start 270 with move at
                        // least 90.
                        if (XML.XMLObjects.Main.tempObject[tempVar].coords[1] + XML.XMLObjects.Main.tempObject[tempVar].coords[3] > returningArray[2] || Math.Abs(returningArray[2]) == 1111)
                        {
                            if ((XML.XMLObjects.Main.tempObject[tempVar].coords[4] == 90 && XML.XMLObjects.Main.tempObject[tempVar].coords[5] <= -90) || (XML.XMLObjects.Main.tempObject[tempVar].coords[4] == 270 && XML.XMLObjects.Main.tempObject[tempVar].coords[5] >= 90))
                            {
                                returningArray[2] = XML.XMLObjects.Main.tempObject[tempVar].coords[1] + XML.XMLObjects.Main.tempObject[tempVar].coords[3];
                            }
                        }
                        // minX becomes centreX - radius when smaller or unset. The accepted angle
                        // pairs are start 90 with move at least 90, or start 270 with move at most
                        // -90.
                        if (XML.XMLObjects.Main.tempObject[tempVar].coords[1] - XML.XMLObjects.Main.tempObject[tempVar].coords[3] < returningArray[1] || Math.Abs(returningArray[1]) == 1111)
                        {
                            if ((XML.XMLObjects.Main.tempObject[tempVar].coords[4] == 90 && XML.XMLObjects.Main.tempObject[tempVar].coords[5] >= 90) || (XML.XMLObjects.Main.tempObject[tempVar].coords[4] == 270 && XML.XMLObjects.Main.tempObject[tempVar].coords[5] <= -90))
                            {
                                returningArray[1] = XML.XMLObjects.Main.tempObject[tempVar].coords[1] - XML.XMLObjects.Main.tempObject[tempVar].coords[3];
                            }
                        }
                    } while (j < XML.XMLObjects.Main.tempObject[tempVar].arcCircle_count);
                }
            }
            else if (type == Variables.XMLObjectType2.straightsbundle)
            {
                // Straights bundles rely only on the bounds stored in object2MaxMin for that
                // object.
                returningArray = maxMinArray_OBJECT(object2Index);
            }
            // Object types not handled above, and failed loads, return the box as last assigned,
            // which is all zeros when nothing was computed.
            return returningArray;
        }
        /// <summary>
        /// Box of a full circle from coords [1]=centre x, [2]=centre y, [3]=radius. E.g. centre
        /// (10,20), radius 5 gives minX 5, maxX 15, minY 15, maxY 25. Index 0 of the result is
        /// unused.
        /// </summary>
        public static double[] maxMinArray_CIRCLE(double[] inputCircleCoords)
        {
            double[] returningArray = new double[4 + 1];
            returningArray[1] = inputCircleCoords[1] - inputCircleCoords[3];
            returningArray[2] = inputCircleCoords[1] + inputCircleCoords[3];
            returningArray[3] = inputCircleCoords[2] - inputCircleCoords[3];
            returningArray[4] = inputCircleCoords[2] + inputCircleCoords[3];
            return returningArray;
        }
        /// <summary>
        /// Box of every point found in a list of strings. Each entry is either "x,y_x,y" (a
        /// straight with two ends) or a single "x,y" point, and null entries are skipped. E.g.
        /// ["1,2_5,-3"] gives minX 1, maxX 5, minY -3, maxY 2.
        /// </summary>
        public static double[] maxMinArray_POLYGON(string[] inputStraights)
        {
            double[] returningArray = new double[4 + 1];

            // -1111 marks each extreme as not yet set, so the first point read fills all four. If
            // no usable entry exists, all four stay -1111 in the result.
            double minX = -1111;
            double maxX = -1111;
            double minY = -1111;
            double maxY = -1111;

            // Every array slot is visited, including index 0, which callers such as getMaxMinArray
            // leave null.
            foreach (string target in inputStraights)
            {
                if (target == null)
                {
                    continue;
                }
                // Only the first two parts of the "_" split are read; any third part is ignored.
                if (target.Contains("_"))
                {
                    //Whenever there is an underscore, there are 2 points embedded
                    string[] splitted = target.Split('_');

                    // Each part is split on "," and parsed with convertToDouble, so unreadable
                    // numbers count as 0 and values are rounded to six decimals.
                    string tempString = splitted[0].Trim();
                    string[] straightCoords = tempString.Split(',');

                    double correspVal = convertToDouble(straightCoords[0].Trim());
                    if (maxX == -1111 || correspVal > maxX)
                    {
                        maxX = correspVal;
                    }
                    if (minX == -1111 || correspVal < minX)
                    {
                        minX = correspVal;
                    }
                    correspVal = convertToDouble(straightCoords[1].Trim());
                    if (maxY == -1111 || correspVal > maxY)
                    {
                        maxY = correspVal;
                    }
                    if (minY == -1111 || correspVal < minY)
                    {
                        minY = correspVal;
                    }

                    tempString = splitted[1].Trim();
                    straightCoords = tempString.Split(',');

                    correspVal = convertToDouble(straightCoords[0].Trim());
                    if (maxX == -1111 || correspVal > maxX)
                    {
                        maxX = correspVal;
                    }
                    if (minX == -1111 || correspVal < minX)
                    {
                        minX = correspVal;
                    }
                    correspVal = convertToDouble(straightCoords[1].Trim());
                    if (maxY == -1111 || correspVal > maxY)
                    {
                        maxY = correspVal;
                    }
                    if (minY == -1111 || correspVal < minY)
                    {
                        minY = correspVal;
                    }
                }
                else
                {
                    // A single point updates the box the same way as each end of a straight.
                    string[] straightCoords = target.Split(',');

                    double correspVal = convertToDouble(straightCoords[0].Trim());
                    if (maxX == -1111 || correspVal > maxX)
                    {
                        maxX = correspVal;
                    }
                    if (minX == -1111 || correspVal < minX)
                    {
                        minX = correspVal;
                    }
                    correspVal = convertToDouble(straightCoords[1].Trim());
                    if (maxY == -1111 || correspVal > maxY)
                    {
                        maxY = correspVal;
                    }
                    if (minY == -1111 || correspVal < minY)
                    {
                        minY = correspVal;
                    }
                }
            }

            // Extremes are written into the 1-to-4 layout shared by every box in this file.
            returningArray[1] = minX;
            returningArray[2] = maxX;
            returningArray[3] = minY;
            returningArray[4] = maxY;

            return returningArray;
        }
        /// <summary>
        /// Parses the bounding box stored as text for object globalIndex. The text has four values
        /// separated by "*" in the order minX, maxX, minY, maxY. Arcs bundles read object2MaxMin2
        /// first and fall back to object2MaxMin; other types read object2MaxMin. Any exception,
        /// e.g. a null string or fewer than four parts, returns all zeros.
        /// </summary>
        public static double[] maxMinArray_OBJECT(int globalIndex)
        {
            double[] returningArray = new double[4 + 1];
            string[] limitStrings;
            int i = 0;

            Variables.XMLObjectType2 type2 = XML.XMLObjects.Main.curFile_XML.objectType2[globalIndex];

            try
            {
                // fromString 1 selects object2MaxMin and 2 selects object2MaxMin2; only arcs
                // bundles use 2.
                int fromString = 1;
                if (type2 == Variables.XMLObjectType2.arcsbundle)
                    fromString = 2;

                if (fromString == 1)
                {
                    string inputString = XML.XMLObjects.Main.curFile_XML.object2MaxMin[globalIndex];
                    limitStrings = inputString.Split('*');
                }
                else
                {
                    string inputString = XML.XMLObjects.Main.curFile_XML.object2MaxMin2[globalIndex];
                    limitStrings = inputString.Split('*');
                }


                // cleaning records that an unset marker was met, and errorConting counts parsed
                // zeros. Together they decide whether an arcs bundle falls back to the other
                // string.
                bool cleaning = false;
                int errorConting = 0;
                i = 0;
                // Part i - 1 of the split goes to position i, e.g. "0*10*-2*4" gives [_, 0, 10,
                // -2, 4].
                do
                {
                    i++;
                    returningArray[i] = convertToDouble(limitStrings[i - 1]);
                    {
                        // The loop stops at the first -1111, so later positions keep 0 in the
                        // returned array unless the fallback below rewrites them.
                        if (returningArray[i] == -1111)
                        {
                            cleaning = true;
                            break;
                        }
                        else if (returningArray[i] == 0)
                            errorConting++;
                    }
                } while (i < 4);

                // The fallback applies only to arcs bundles. E.g. "0*0*0*7" in object2MaxMin2 has
                // three zeros, so all four values are read again from object2MaxMin.
                if (type2 == Variables.XMLObjectType2.arcsbundle)
                {
                    if (cleaning || errorConting >= 3)
                    {
                        string inputString = XML.XMLObjects.Main.curFile_XML.object2MaxMin[globalIndex];
                        limitStrings = inputString.Split('*');
                        i = 0;
                        do
                        {
                            i++;
                            returningArray[i] = convertToDouble(limitStrings[i - 1]);
                        } while (i < 4);
                    }
                }
            }
            catch
            {
                // A fresh zeroed array replaces any partly filled one, so a failure never returns
                // a mix of old and new values.
                returningArray = new double[4 + 1];
            }
            return returningArray;
        }
        /// <summary>
        /// Returns false when another valid circle of the same view has a box that
        /// twoItemsAreCutting reports as cutting the box of coords0; otherwise true. The loop walks
        /// circle positions 1 to circleCount, loading each circle's global index into slot tempVar
        /// to read its view.
        /// </summary>
        public static bool furtherCirclesCheck(double[] coords0, Variables.viewType viewType0, int tempVar)
        {
            //This function checks whether there are other regions, besides the already detected one as circles, that may be concentric or close enough to the original one under a specific viewType			
            bool returningFlag = true;
            // The reference box is built the same way as maxMin_CIRCLE: centre ± radius on each
            // axis.
            double[] maxMin0 = new double[4 + 1];
            maxMin0[1] = coords0[1] - coords0[3];
            maxMin0[2] = coords0[1] + coords0[3];
            maxMin0[3] = coords0[2] - coords0[3];
            maxMin0[4] = coords0[2] + coords0[3];

            // The slot is created on demand before the first load.
            if (XML.XMLObjects.Main.tempObject[tempVar] == null)
            {
                XML.Running.Current_OBJECT.restart(tempVar);
            }

            // The do-while checks circle 1 even when circleCount is 0.
            int i = 0;
            do
            {
                i++;
                XML.XMLObjects.Functions.fromObjectToValues(XML.XMLObjects.Main.curFile_XML.circleGlobalIndex2[i], false, tempVar);
                Variables.viewType currentViewType = XML.XMLObjects.Main.tempObject[tempVar].viewType;
                int currentRegion = XML.XMLObjects.Main.curFile_XML.circleRegion[i];
                // Circles with region 0 or below, circles whose region is flagged wrong and
                // circles of other views are ignored.
                if (viewType0 == currentViewType && currentRegion > 0 && XML.XMLObjects.Main.curFile_XML.regionWrong[currentRegion] == false)
                {
                    // The box is computed in slot tempVar + 1, so getMaxMinArray's loads do not
                    // overwrite the circle whose view was just read.
                    double[] maxMin = getMaxMinArray(i, tempVar + 1);
                    // countEquals is false, so boxes that only coincide on one axis do not count
                    // here; only partial overlaps and crossing shapes do. The call also leaves an
                    // area in Start.curItem_Global.curTempVal.
                    bool compCircle = twoItemsAreCutting(maxMin0, maxMin, false);
                    if (compCircle == true)
                    {
                        returningFlag = false;
                        break;
                    }
                }
            } while (i < XML.XMLObjects.Main.curFile_XML.circleCount);
            // The first cutting circle ends the search, so later circles are not examined.
            return returningFlag;
        }
        /// <summary>
        /// True when two boxes overlap by the rules below. After the result is known,
        /// Start.curItem_Global.curTempVal is set to the overlap area from calculateCuttingArea, or
        /// to 0 when they do not cut. Three tests are tried in order: partial overlap
        /// (twoItemsAreCutting0), matching extents on one axis when countEquals is set, and a
        /// crossing "plus sign" arrangement.
        /// </summary>
        public static bool twoItemsAreCutting(double[] maxMin0, double[] maxMin1, bool countEquals)
        {
            // The first test covers boxes whose X or Y ranges overlap partially with one side
            // sticking out. Equal or nested ranges on both axes do not pass it.
            bool finalAnswer = twoItemsAreCutting0(maxMin0, maxMin1);

            // The second test only runs when the first failed and countEquals is set. E.g. two
            // identical boxes [0,10,0,5] fail the first test but pass here.
            if (!finalAnswer)
            {
                if (countEquals)
                {
                    // When both X extents are similar at 0.99, the boxes count as cutting if
                    // either box's Y range starts or ends inside the other's, endpoints included.
                    if (comparingSimilarVals(maxMin0[1], maxMin1[1], 0.99) && comparingSimilarVals(maxMin0[2], maxMin1[2], 0.99))
                    {
                        // Checks whether either minY lies inside the other box's Y range.
                        if ((maxMin0[3] >= maxMin1[3] && maxMin0[3] <= maxMin1[4]) || (maxMin1[3] >= maxMin0[3] && maxMin1[3] <= maxMin0[4]))
                        {
                            finalAnswer = true;
                        }
                        else if (maxMin0[4] <= maxMin1[4] && maxMin0[4] >= maxMin1[3] || maxMin1[4] <= maxMin0[4] && maxMin1[4] >= maxMin0[3])
                        {
                            finalAnswer = true;
                        }
                    }
                    else if (comparingSimilarVals(maxMin0[3], maxMin1[3], 0.99) && comparingSimilarVals(maxMin0[4], maxMin1[4], 0.99))
                    {
                        // The same check on X applies when both Y extents are similar at 0.99.
                        if (maxMin0[1] >= maxMin1[1] && maxMin0[1] <= maxMin1[2] || maxMin1[1] >= maxMin0[1] && maxMin1[1] <= maxMin0[2])
                        {
                            finalAnswer = true;
                        }
                        else if (maxMin0[2] <= maxMin1[2] && maxMin0[2] >= maxMin1[1] || maxMin1[2] <= maxMin0[2] && maxMin1[2] >= maxMin0[1])
                        {
                            finalAnswer = true;
                        }
                    }
                }
            }
            // Third test, a crossing: one box is narrower in X but taller in Y than the other.
            // E.g. box0 [0,10,4,6] and box1 [4,6,0,10] give true here although neither earlier
            // test accepted them.
            if (!finalAnswer)
            {
                //One maxMin exceeds boundaries of the other
                if (maxMin1[1] > maxMin0[1])
                {
                    // Box1 starts to the right of box0's minX. It must also end before box0's maxX
                    // and reach below box0's minY and above box0's maxY.
                    if (maxMin1[2] < maxMin0[2] && maxMin1[3] < maxMin0[3] && maxMin1[4] > maxMin0[4])
                    {
                        finalAnswer = true;
                    }
                }
                else
                {
                    // Otherwise box0 must be the narrow, tall one with strict inequalities on all
                    // four sides; boxes sharing an edge therefore do not count.
                    if (maxMin0[1] > maxMin1[1] && maxMin0[2] < maxMin1[2] && maxMin0[3] < maxMin1[3] && maxMin0[4] > maxMin1[4])
                    {
                        finalAnswer = true;
                    }
                }
            }
            // The global value is reset first, so a false result always leaves 0 behind for
            // callers that read it.
            Start.curItem_Global.curTempVal = 0;
            if (finalAnswer)
                Start.curItem_Global.curTempVal = calculateCuttingArea(maxMin0, maxMin1);
            return finalAnswer;
        }
        /// <summary>
        /// Returns the product of an X length and a Y length for two boxes already judged to cut
        /// each other. On each axis four partial-overlap cases give the overlap length. When none
        /// applies, e.g. one range strictly inside the other, the longer of the two full lengths is
        /// used. E.g. box0 [0,5,0,5] and box1 [3,8,2,4] give X overlap 2 and, on Y, the larger
        /// height 5, so the area is 10.
        /// </summary>
        private static double calculateCuttingArea(double[] maxMin0, double[] maxMin1)
        {
            double returnDouble = 0;
            double val1 = 0;
            double val2 = 0;

            // Box1 starts inside box0 and ends past it, so the overlap runs from box1's minX to
            // box0's maxX.
            if ((maxMin1[1] >= maxMin0[1] && maxMin1[1] <= maxMin0[2] && maxMin1[2] >= maxMin0[2]))
            {
                val1 = Math.Abs(maxMin1[1] - maxMin0[2]);
            }
            else if ((maxMin0[1] >= maxMin1[1] && maxMin0[1] <= maxMin1[2] && maxMin0[2] >= maxMin1[2]))
            {
                val1 = Math.Abs(maxMin0[1] - maxMin1[2]);
            }
            else if ((maxMin1[2] >= maxMin0[1] && maxMin1[1] <= maxMin0[1] && maxMin1[2] <= maxMin0[2]))
            {
                val1 = Math.Abs(maxMin1[2] - maxMin0[1]);
            }
            else if ((maxMin0[2] >= maxMin1[1] && maxMin0[1] <= maxMin1[1] && maxMin0[2] <= maxMin1[2]))
            {
                val1 = Math.Abs(maxMin0[2] - maxMin1[1]);
            }
            // No partial case matched or the overlap was exactly 0; e.g. box0 [0,10] with box1
            // [2,8] takes 10.
            if (val1 == 0)
            {
                if (Math.Abs(maxMin0[2] - maxMin0[1]) >= Math.Abs(maxMin1[2] - maxMin1[1]))
                {
                    val1 = Math.Abs(maxMin0[2] - maxMin0[1]);
                }
                else
                {
                    val1 = Math.Abs(maxMin1[2] - maxMin1[1]);
                }
            }

            // The Y length follows the same four cases and fallback as X.
            if ((maxMin1[3] >= maxMin0[3] && maxMin1[3] <= maxMin0[4] && maxMin1[4] >= maxMin0[4]))
            {
                val2 = Math.Abs(maxMin1[3] - maxMin0[4]);
            }
            else if ((maxMin0[3] >= maxMin1[3] && maxMin0[3] <= maxMin1[4] && maxMin0[4] >= maxMin1[4]))
            {
                val2 = Math.Abs(maxMin0[3] - maxMin1[4]);
            }
            else if ((maxMin1[4] >= maxMin0[3] && maxMin1[3] <= maxMin0[3] && maxMin1[4] <= maxMin0[4]))
            {
                val2 = Math.Abs(maxMin1[4] - maxMin0[3]);
            }
            else if ((maxMin0[4] >= maxMin1[3] && maxMin0[3] <= maxMin1[3] && maxMin0[4] <= maxMin1[4]))
            {
                val2 = Math.Abs(maxMin0[4] - maxMin1[3]);
            }
            if (val2 == 0)
            {
                if (Math.Abs(maxMin0[4] - maxMin0[3]) >= Math.Abs(maxMin1[4] - maxMin1[3]))
                {
                    val2 = Math.Abs(maxMin0[4] - maxMin0[3]);
                }
                else
                {
                    val2 = Math.Abs(maxMin1[4] - maxMin1[3]);
                }
            }

            // The product is formed only when both lengths are positive, so degenerate boxes give
            // 0.
            if (val1 > 0 && val2 > 0)
                returnDouble = val2 * val1;

            return returnDouble;
        }
        /// <summary>
        /// Partial-overlap test between box0 and box1. First it checks whether box0's X range
        /// overlaps box1's with box0 sticking out on one side. Only if not, it checks the same for
        /// Y. If either axis qualifies, any closed overlap on the other axis makes the boxes cut.
        /// E.g. box0 [0,5,0,5] and box1 [3,8,2,4] pass on X and then on Y because box0 spans box1's
        /// Y range.
        /// </summary>
        private static bool twoItemsAreCutting0(double[] maxMin0, double[] maxMin1)
        {
            bool finalAnswer = false;
            bool xIswithin = false;
            bool YisWithin = false;

            // box0 starts left of box1, so its right end must fall strictly inside box1's X range.
            if (maxMin0[1] < maxMin1[1])
            {
                if (maxMin0[2] > maxMin1[1] && maxMin0[2] < maxMin1[2])
                {
                    xIswithin = true;
                }
            }
            else
            {
                // box0 starts right of box1's start. It must also end past box1's end while
                // starting before it, so equal starts do not qualify.
                if (maxMin0[1] > maxMin1[1] && maxMin0[2] > maxMin1[2] && maxMin0[1] < maxMin1[2])
                    xIswithin = true;
            }
            // Y is only examined when X did not qualify, so a box that qualifies on both axes is
            // judged by the X branch.
            if (!xIswithin)
            {
                if (maxMin0[3] < maxMin1[3])
                {
                    if (maxMin0[4] > maxMin1[3] && maxMin0[4] < maxMin1[4])
                    {
                        YisWithin = true;
                    }
                }
                else
                {
                    if (maxMin0[3] > maxMin1[3] && maxMin0[4] > maxMin1[4] && maxMin0[3] < maxMin1[4])
                        YisWithin = true;
                }
            }

            // With X qualifying, the four accepted Y relations are: box0's maxY inside box1's Y
            // range, its minY inside, box0 covering box1, or box0 inside box1. Together these
            // amount to any closed overlap.
            if (xIswithin)
            {
                if (maxMin0[4] <= maxMin1[4] && maxMin0[4] >= maxMin1[3])
                {
                    finalAnswer = true;
                }
                else if (maxMin0[3] <= maxMin1[4] && maxMin0[3] >= maxMin1[3])
                {
                    finalAnswer = true;
                }
                else if (maxMin0[4] >= maxMin1[4] && maxMin0[3] <= maxMin1[3])
                {
                    finalAnswer = true;
                }
                else if (maxMin0[4] <= maxMin1[4] && maxMin0[3] >= maxMin1[3])
                {
                    finalAnswer = true;
                }
            }
            else if (YisWithin)
            {
                // Mirror of the X case: with Y qualifying, any closed overlap of the X ranges is
                // accepted.
                if (maxMin0[2] <= maxMin1[2] && maxMin0[2] >= maxMin1[1])
                {
                    finalAnswer = true;
                }
                else if (maxMin0[1] <= maxMin1[2] && maxMin0[1] >= maxMin1[1])
                {
                    finalAnswer = true;
                }
                else if (maxMin0[2] >= maxMin1[2] && maxMin0[1] <= maxMin1[1])
                {
                    finalAnswer = true;
                }
                else if (maxMin0[2] <= maxMin1[2] && maxMin0[1] >= maxMin1[1])
                {
                    finalAnswer = true;
                }
            }
            return finalAnswer;
        }
        /// <summary>
        /// Decides whether the heights tempHeights0 (index 0 absolute, index 1 relative) point
        /// inward. The answer is true when the relative height is not positive, when the two add to
        /// 0, or when their sum does not exceed idealAbsHeight for this region and view. E.g.
        /// heights 10 and 5 in a top view with ideal height 20 give 15 ≤ 20, so true.
        /// </summary>
        public static bool heightTowardsInside2(double[] tempHeights0, Variables.viewType viewType0, Variables.XMLObjectType2 type0, int region0, int tempVar)
        {
            //Help the program to understand whether a height is directed towards inside or not
            //If the 2 original heights add up a negative value, or a 0 value, then the heights are directed towards inside
            bool returningBoolean = false;

            // The slot must exist because idealAbsHeight loads into it through getMaxMinArray.
            if (XML.XMLObjects.Main.tempObject[tempVar] == null)
            {
                XML.Running.Current_OBJECT.restart(tempVar);
            }

            // These checks need no lookup, so idealAbsHeight is only computed when they fail.
            if (tempHeights0[1] <= 0 || (tempHeights0[0] + tempHeights0[1]) == 0)
            {
                returningBoolean = true;
            }
            else if ((tempHeights0[0] + tempHeights0[1]) <= idealAbsHeight(type0, region0, viewType0, false, tempVar))
            {
                // idealAbsHeight is called with accountForObjectsBehind false, so it returns the
                // plain per-view limit. For a bottom view that limit is 0, so any positive sum
                // gives false.
                returningBoolean = true;
            }
            return returningBoolean;
        }
        /// <summary>
        /// Returns the expected absolute height of an object seen in curViewType. Bottom gives 0.
        /// Top gives the stored top height, possibly lowered to the maxY of the left or front view.
        /// Left, right, front and back give the matching extent of the top view, optionally pulled
        /// inward by smallerTopValInThisCase when accountForObjectsBehind is set.
        /// </summary>
        public static double idealAbsHeight(Variables.XMLObjectType2 curType0, int curRegion, Variables.viewType curViewType, bool accountForObjectsBehind, int tempVar)
        {
            double returningValue = 0;

            // The region's object box is computed first in slot tempVar; it is only needed later
            // as the reference for smallerTopValInThisCase.
            double[] tempMaxMin2 = getMaxMinArray(XML.XMLObjects.Main.curFile_XML.object2FromRegion[curRegion], tempVar);

            if (XML.XMLObjects.Main.tempObject[tempVar] == null)
            {
                XML.Running.Current_OBJECT.restart(tempVar);
            }

            // Bottom views sit at height 0 by this rule.
            if (curViewType == Variables.viewType.bottom)
            {
                returningValue = 0;
            }
            else if (curViewType == Variables.viewType.top)
            {
                returningValue = XML.XMLObjects.Main.curFile_XML.maxStoredHeight_TOP;
                if (XML.XMLObjects.Main.curFile_XML.maxStoredHeight_TOP > returningValue)
                    returningValue = XML.XMLObjects.Main.curFile_XML.maxStoredHeight_TOP;
                // The lowering only happens when both a left and a front view exist.
                if (XML.XMLObjects.Main.curFile_XML.hasLEFT && XML.XMLObjects.Main.curFile_XML.hasFRONT)
                {
                    // When both maxY values are set, they must agree within 1% and be below the
                    // stored top height; the front value is then taken.
                    if (XML.XMLObjects.Main.curFile_XML.maxY_LEFT != -1111 && XML.XMLObjects.Main.curFile_XML.maxY_FRONT != -1111)
                    {
                        // E.g. stored top height 50 and maxY 40.2 (front) and 40 (left) give 40.2.
                        if (comparingSimilarVals(XML.XMLObjects.Main.curFile_XML.maxY_FRONT, XML.XMLObjects.Main.curFile_XML.maxY_LEFT, 0.99) && XML.XMLObjects.Main.curFile_XML.maxY_FRONT < returningValue)
                            returningValue = XML.XMLObjects.Main.curFile_XML.maxY_FRONT;
                    }
                    else if (XML.XMLObjects.Main.curFile_XML.maxY_LEFT != -1111)
                    {
                        // When only one of the two maxY values is set, it replaces the height if
                        // smaller.
                        if (XML.XMLObjects.Main.curFile_XML.maxY_LEFT < returningValue)
                            returningValue = XML.XMLObjects.Main.curFile_XML.maxY_LEFT;
                    }
                    else if (XML.XMLObjects.Main.curFile_XML.maxY_FRONT != -1111 && XML.XMLObjects.Main.curFile_XML.maxY_FRONT < returningValue)
                        returningValue = XML.XMLObjects.Main.curFile_XML.maxY_FRONT;
                }
            }
            else
            {
                // Side views map to the top view's extent on the matching side: left to minX_TOP,
                // right to maxX_TOP, front to minY_TOP and back to maxY_TOP.
                if (curViewType == Variables.viewType.left)
                {
                    returningValue = XML.XMLObjects.Main.curFile_XML.minX_TOP;
                }
                else if (curViewType == Variables.viewType.right)
                {
                    returningValue = XML.XMLObjects.Main.curFile_XML.maxX_TOP;
                }
                else if (curViewType == Variables.viewType.front)
                {
                    returningValue = XML.XMLObjects.Main.curFile_XML.minY_TOP;
                }
                else if (curViewType == Variables.viewType.back)
                {
                    returningValue = XML.XMLObjects.Main.curFile_XML.maxY_TOP;
                }
                // smallerVal stays 0 when accountForObjectsBehind is false, so no replacement
                // happens.
                double smallerVal = 0;
                if (accountForObjectsBehind)
                {
                    // Slot tempVar + 1 is used so the lookup does not disturb slot tempVar.
                    smallerVal = smallerTopValInThisCase(curViewType, tempMaxMin2, tempVar + 1);
                    // A replacement needs a set value: magnitude not 1111 and not 0. It is taken
                    // when it is smaller, or, when both are negative, when it lies closer to 0;
                    // e.g. -10 from minX_TOP and -4 from the lookup give -4.
                    if (Math.Abs(smallerVal) != 1111 && smallerVal != 0 && smallerVal < returningValue)
                    {
                        returningValue = smallerVal;
                    }
                    else if (smallerVal < 0 && returningValue < 0 && Math.Abs(smallerVal) < Math.Abs(returningValue))
                    {
                        returningValue = smallerVal;
                    }
                }
            }
            return returningValue;
        }
        /// <summary>
        /// Plain per-view height with no corrections: bottom 0, top the stored top height, and side
        /// views the matching top extent. Any other view, e.g. undefined, gives 0.
        /// </summary>
        public static double calculateAbsHeight(Variables.viewType curViewType)
        {
            double returningValue = 0;

            if (curViewType == Variables.viewType.bottom)
            {
                returningValue = 0;
            }
            else if (curViewType == Variables.viewType.top)
            {
                returningValue = XML.XMLObjects.Main.curFile_XML.maxStoredHeight_TOP;
            }
            else if (curViewType == Variables.viewType.left)
            {
                returningValue = XML.XMLObjects.Main.curFile_XML.minX_TOP;
            }
            else if (curViewType == Variables.viewType.right)
            {
                returningValue = XML.XMLObjects.Main.curFile_XML.maxX_TOP;
            }
            else if (curViewType == Variables.viewType.front)
            {
                returningValue = XML.XMLObjects.Main.curFile_XML.minY_TOP;
            }
            else if (curViewType == Variables.viewType.back)
            {
                returningValue = XML.XMLObjects.Main.curFile_XML.maxY_TOP;
            }

            return returningValue;
        }
        /// <summary>
        /// Widens the global extents of one view group with the box of object globalIndex. The
        /// object's box is loaded into slot tempVarNo. Top and bottom objects update the _TOP
        /// fields, left and right the _LEFT fields, and front and back the _FRONT fields; an unset
        /// field (-1111) takes the object's value directly.
        /// </summary>
        public static void updateGlobalMaxMinXY(int globalIndex, int tempVarNo)
        {
            // Callers can suspend these updates through Start.curItem_Global.dontUpdate; the
            // rebuild overload below clears that flag first.
            if (Start.curItem_Global.dontUpdate)
            {
                return;
            }
            // The slot is created on first use before the load.
            if (XML.XMLObjects.Main.tempObject[tempVarNo] == null)
            {
                XML.Running.Current_OBJECT.restart(tempVarNo);
            }

            // The loaded slot's maxMin is read without copying, so later loads into the same slot
            // change what this local variable sees.
            XML.XMLObjects.Functions.fromObjectToValues(globalIndex, false, tempVarNo);
            double[] maxMin = XML.XMLObjects.Main.tempObject[tempVarNo].maxMin;

            // E.g. minX_TOP unset and an object box [2,8,1,5] gives minX_TOP 2; a later box
            // [0,6,3,4] lowers it to 0 and leaves maxX_TOP at 8.
            if (XML.XMLObjects.Main.tempObject[tempVarNo].viewType == Variables.viewType.top || XML.XMLObjects.Main.tempObject[tempVarNo].viewType == Variables.viewType.bottom)
            {
                if (XML.XMLObjects.Main.curFile_XML.minX_TOP == -1111)
                {
                    XML.XMLObjects.Main.curFile_XML.minX_TOP = maxMin[1];
                }
                else if (maxMin[1] < XML.XMLObjects.Main.curFile_XML.minX_TOP)
                {
                    XML.XMLObjects.Main.curFile_XML.minX_TOP = maxMin[1];
                }

                if (XML.XMLObjects.Main.curFile_XML.maxX_TOP == -1111)
                {
                    XML.XMLObjects.Main.curFile_XML.maxX_TOP = maxMin[2];
                }
                else if (maxMin[2] > XML.XMLObjects.Main.curFile_XML.maxX_TOP)
                {
                    XML.XMLObjects.Main.curFile_XML.maxX_TOP = maxMin[2];
                }

                if (XML.XMLObjects.Main.curFile_XML.minY_TOP == -1111)
                {
                    XML.XMLObjects.Main.curFile_XML.minY_TOP = maxMin[3];
                }
                else if (maxMin[3] < XML.XMLObjects.Main.curFile_XML.minY_TOP)
                {
                    XML.XMLObjects.Main.curFile_XML.minY_TOP = maxMin[3];
                }

                if (XML.XMLObjects.Main.curFile_XML.maxY_TOP == -1111)
                {
                    XML.XMLObjects.Main.curFile_XML.maxY_TOP = maxMin[4];
                }
                else if (maxMin[4] > XML.XMLObjects.Main.curFile_XML.maxY_TOP)
                {
                    XML.XMLObjects.Main.curFile_XML.maxY_TOP = maxMin[4];
                }
            }
            // Left and right objects share the _LEFT extents, so the right view has no separate
            // fields.
            if (XML.XMLObjects.Main.tempObject[tempVarNo].viewType == Variables.viewType.left || XML.XMLObjects.Main.tempObject[tempVarNo].viewType == Variables.viewType.right)
            {
                if (XML.XMLObjects.Main.curFile_XML.minX_LEFT == -1111)
                {
                    XML.XMLObjects.Main.curFile_XML.minX_LEFT = maxMin[1];
                }
                else if (maxMin[1] < XML.XMLObjects.Main.curFile_XML.minX_LEFT)
                {
                    XML.XMLObjects.Main.curFile_XML.minX_LEFT = maxMin[1];
                }

                if (XML.XMLObjects.Main.curFile_XML.maxX_LEFT == -1111)
                {
                    XML.XMLObjects.Main.curFile_XML.maxX_LEFT = maxMin[2];
                }
                else if (maxMin[2] > XML.XMLObjects.Main.curFile_XML.maxX_LEFT)
                {
                    XML.XMLObjects.Main.curFile_XML.maxX_LEFT = maxMin[2];
                }

                if (XML.XMLObjects.Main.curFile_XML.minY_LEFT == -1111)
                {
                    XML.XMLObjects.Main.curFile_XML.minY_LEFT = maxMin[3];
                }
                else if (maxMin[3] < XML.XMLObjects.Main.curFile_XML.minY_LEFT)
                {
                    XML.XMLObjects.Main.curFile_XML.minY_LEFT = maxMin[3];
                }

                if (XML.XMLObjects.Main.curFile_XML.maxY_LEFT == -1111)
                {
                    XML.XMLObjects.Main.curFile_XML.maxY_LEFT = maxMin[4];
                }
                else if (maxMin[4] > XML.XMLObjects.Main.curFile_XML.maxY_LEFT)
                {
                    XML.XMLObjects.Main.curFile_XML.maxY_LEFT = maxMin[4];
                }
            }
            // Front and back objects share the _FRONT extents. An object of undefined view changes
            // no field.
            if (XML.XMLObjects.Main.tempObject[tempVarNo].viewType == Variables.viewType.front || XML.XMLObjects.Main.tempObject[tempVarNo].viewType == Variables.viewType.back)
            {
                if (XML.XMLObjects.Main.curFile_XML.minX_FRONT == -1111)
                {
                    XML.XMLObjects.Main.curFile_XML.minX_FRONT = maxMin[1];
                }
                else if (maxMin[1] < XML.XMLObjects.Main.curFile_XML.minX_FRONT)
                {
                    XML.XMLObjects.Main.curFile_XML.minX_FRONT = maxMin[1];
                }

                if (XML.XMLObjects.Main.curFile_XML.maxX_FRONT == -1111)
                {
                    XML.XMLObjects.Main.curFile_XML.maxX_FRONT = maxMin[2];
                }
                else if (maxMin[2] > XML.XMLObjects.Main.curFile_XML.maxX_FRONT)
                {
                    XML.XMLObjects.Main.curFile_XML.maxX_FRONT = maxMin[2];
                }

                if (XML.XMLObjects.Main.curFile_XML.minY_FRONT == -1111)
                {
                    XML.XMLObjects.Main.curFile_XML.minY_FRONT = maxMin[3];
                }
                else if (maxMin[3] < XML.XMLObjects.Main.curFile_XML.minY_FRONT)
                {
                    XML.XMLObjects.Main.curFile_XML.minY_FRONT = maxMin[3];
                }

                if (XML.XMLObjects.Main.curFile_XML.maxY_FRONT == -1111)
                {
                    XML.XMLObjects.Main.curFile_XML.maxY_FRONT = maxMin[4];
                }
                else if (maxMin[4] > XML.XMLObjects.Main.curFile_XML.maxY_FRONT)
                {
                    XML.XMLObjects.Main.curFile_XML.maxY_FRONT = maxMin[4];
                }
            }

        }
        /// <summary>
        /// Widens storedVals in place with currentVals and returns the same array, so the caller's
        /// stored array changes too. An unset stored entry (-1111) takes the current value.
        /// Otherwise minima keep the lower and maxima the higher value; e.g. stored [_, -1111, 5,
        /// 0, 2] and current [_, 1, 7, -1, 1] give [_, 1, 7, -1, 2].
        /// </summary>
        public static double[] updatingMaxMin(double[] currentVals, double[] storedVals)
        {
            // returningArray is the same reference as storedVals, not a copy.
            double[] returningArray = storedVals;
            if (storedVals[1] == -1111)
            {
                storedVals[1] = currentVals[1];
            }
            else if (currentVals[1] < storedVals[1])
            {
                storedVals[1] = currentVals[1];
            }

            if (storedVals[2] == -1111)
            {
                storedVals[2] = currentVals[2];
            }
            else if (currentVals[2] > storedVals[2])
            {
                storedVals[2] = currentVals[2];
            }

            if (storedVals[3] == -1111)
            {
                storedVals[3] = currentVals[3];
            }
            else if (currentVals[3] < storedVals[3])
            {
                storedVals[3] = currentVals[3];
            }

            if (storedVals[4] == -1111)
            {
                storedVals[4] = currentVals[4];
            }
            else if (currentVals[4] > storedVals[4])
            {
                storedVals[4] = currentVals[4];
            }

            return returningArray;
        }
        /// <summary>
        /// Splits views into two groups: bottom, left and front give 2, every other value,
        /// including top, right, back and undefined, gives 1.
        /// </summary>
        public static int getViewTypeGroup(Variables.viewType curViewType)
        {
            int returningValue = 1;
            if (curViewType == Variables.viewType.bottom || curViewType == Variables.viewType.left || curViewType == Variables.viewType.front)
            {
                returningValue = 2;
            }
            return returningValue;
        }
        /// <summary>
        /// Returns the opposite view of the same axis: top/bottom, left/right, front/back. Any
        /// other value gives undefined.
        /// </summary>
        public static Variables.viewType getParallelViewType(Variables.viewType inputViewType)
        {
            Variables.viewType returningViewType = Variables.viewType.undefined;
            if (inputViewType == Variables.viewType.top)
            {
                returningViewType = Variables.viewType.bottom;
            }
            else if (inputViewType == Variables.viewType.bottom)
            {
                returningViewType = Variables.viewType.top;
            }
            else if (inputViewType == Variables.viewType.left)
            {
                returningViewType = Variables.viewType.right;
            }
            else if (inputViewType == Variables.viewType.right)
            {
                returningViewType = Variables.viewType.left;
            }
            else if (inputViewType == Variables.viewType.front)
            {
                returningViewType = Variables.viewType.back;
            }
            else if (inputViewType == Variables.viewType.back)
            {
                returningViewType = Variables.viewType.front;
            }
            return returningViewType;
        }
        /// <summary>
        /// Searches top-view objects lying across the reference box maxMin0 for the outermost
        /// coordinate beyond 0 in the direction viewType0 faces. Front looks for the lowest minY,
        /// back the highest maxY, left the lowest minX and right the highest maxX. The result
        /// starts at 0, so it stays 0 unless some value lies on the far side of 0; top, bottom and
        /// undefined views always return 0.
        /// </summary>
        public static double smallerTopValInThisCase(Variables.viewType viewType0, double[] maxMin0, int tempVar)
        {
            if (XML.XMLObjects.Main.tempObject[tempVar] == null)
            {
                XML.Running.Current_OBJECT.restart(tempVar);
            }

            double returningValue = 0;
            // XorY true means the spanning test runs along X (front and back). Left and right test
            // along Y.
            bool XorY = true;
            if (viewType0 == Variables.viewType.left || viewType0 == Variables.viewType.right)
            {
                XorY = false;
            }
            try
            {
                //Local Variables
                Variables.XMLObjectType2 tempType2;
                Variables.viewType tempViewType;
                int j = 0;
                // sizeReduce starts at 1. Once a circle object has been met it takes minMaxRatio
                // and keeps it for every later object in the loop, since it is not reset.
                double sizeReduce = 1.0f;

                // Top boxes are scaled by 0.75, or by 1.25 for back and right views, once a circle
                // has been seen. E.g. a box [0,10,-5,5] scaled by 0.75 becomes [0,7.5,-3.75,3.75].
                double minMaxRatio = 0.75;
                if (viewType0 == Variables.viewType.back || viewType0 == Variables.viewType.right)
                {
                    minMaxRatio = 1.25;
                }
                // All objects from 1 to object2Count are visited; any exception stops the search
                // and keeps the best value found so far.
                do
                {
                    j++;
                    tempType2 = XML.XMLObjects.Main.curFile_XML.objectType2[j];
                    if (tempType2 == Variables.XMLObjectType2.circle)
                    {
                        sizeReduce = minMaxRatio;
                    }
                    // Objects whose region is below 1 or flagged wrong are ignored before any
                    // load.
                    int tempRegion = XML.XMLObjects.Main.curFile_XML.object2Region[j];
                    if (tempRegion >= 1 && XML.XMLObjects.Main.curFile_XML.regionWrong[tempRegion] == false)
                    {
                        // The object is loaded into slot tempVar and its view is read from there.
                        XML.XMLObjects.Functions.fromObjectToValues(j, false, tempVar);

                        tempViewType = XML.XMLObjects.Main.tempObject[tempVar].viewType;
                        if (tempViewType == Variables.viewType.top)
                        {
                            // The scaled, six-decimal values are written back into the slot's own
                            // maxMin array.
                            XML.XMLObjects.Main.tempObject[tempVar].maxMin[1] = Math.Round(XML.XMLObjects.Main.tempObject[tempVar].maxMin[1] * sizeReduce, 6);
                            XML.XMLObjects.Main.tempObject[tempVar].maxMin[2] = Math.Round(XML.XMLObjects.Main.tempObject[tempVar].maxMin[2] * sizeReduce, 6);
                            XML.XMLObjects.Main.tempObject[tempVar].maxMin[3] = Math.Round(XML.XMLObjects.Main.tempObject[tempVar].maxMin[3] * sizeReduce, 6);
                            XML.XMLObjects.Main.tempObject[tempVar].maxMin[4] = Math.Round(XML.XMLObjects.Main.tempObject[tempVar].maxMin[4] * sizeReduce, 6);

                            if (XorY)
                            {
                                // The top object must strictly extend past the reference box on
                                // both X sides. E.g. reference X [2,8] and box [0,10,-5,5]
                                // qualify, so a front view then takes minY -5.
                                if (XML.XMLObjects.Main.tempObject[tempVar].maxMin[1] < maxMin0[1] && XML.XMLObjects.Main.tempObject[tempVar].maxMin[2] > maxMin0[2])
                                {
                                    if (viewType0 == Variables.viewType.front)
                                    {
                                        if (XML.XMLObjects.Main.tempObject[tempVar].maxMin[3] < returningValue)
                                            returningValue = XML.XMLObjects.Main.tempObject[tempVar].maxMin[3];
                                    }
                                    else if (viewType0 == Variables.viewType.back)
                                    {
                                        if (XML.XMLObjects.Main.tempObject[tempVar].maxMin[4] > returningValue)
                                            returningValue = XML.XMLObjects.Main.tempObject[tempVar].maxMin[4];
                                    }
                                }
                            }
                            else
                            {
                                // Left and right views require the top object to extend past the
                                // reference box on both Y sides, and then take its minX or maxX.
                                if (XML.XMLObjects.Main.tempObject[tempVar].maxMin[3] < maxMin0[3] && XML.XMLObjects.Main.tempObject[tempVar].maxMin[4] > maxMin0[4])
                                {
                                    if (viewType0 == Variables.viewType.left)
                                    {
                                        if (XML.XMLObjects.Main.tempObject[tempVar].maxMin[1] < returningValue)
                                            returningValue = XML.XMLObjects.Main.tempObject[tempVar].maxMin[1];
                                    }
                                    else if (viewType0 == Variables.viewType.right)
                                    {
                                        if (XML.XMLObjects.Main.tempObject[tempVar].maxMin[2] > returningValue)
                                            returningValue = XML.XMLObjects.Main.tempObject[tempVar].maxMin[2];
                                    }
                                }
                            }
                        }
                    }
                } while (j < XML.XMLObjects.Main.curFile_XML.object2Count);
            }
            catch
            {
                ;
            }
            return returningValue;
        }
        /// <summary>
        /// Removes duplicates from a counted int array where index 0 holds the count and the values
        /// sit at 1 to count. Returns an array of the same length with index 0 set to the number of
        /// distinct values, kept in first-seen order. Slot tempVar's sortIndexArray records the
        /// original position of each kept value; e.g. [4, 7, 3, 7, 5] gives [3, 7, 3, 5, 0] and
        /// positions 1, 2, 4.
        /// </summary>
        public static int[] returningDistinctIntArray(int[] inputArray, int tempVar)
        {
            // The slot is reset unconditionally, so anything loaded there before is lost; this
            // also makes the slot ready before sortIndexArray is written.
            XML.Running.Current_OBJECT.restart(tempVar);
            // Unused trailing positions stay 0, so callers must read only up to the count in index
            // 0.
            int[] returningArray = new int[inputArray[0] + 1]; ;

            int i = 0;
            int lengthReturningArray = 0;
            do
            {
                i++;
                bool valueAlreadyStored = false;
                // A value is compared only with the distinct values already kept, using exact
                // integer equality.
                if (lengthReturningArray > 0)
                {
                    int j = 0;
                    do
                    {
                        j++;
                        if (inputArray[i] == returningArray[j])
                        {
                            valueAlreadyStored = true;
                        }
                    } while (j < lengthReturningArray);
                }
                // The first occurrence wins; later copies are skipped and their positions are not
                // recorded.
                if (!valueAlreadyStored)
                {
                    lengthReturningArray++;
                    //Checking indices in object2 log (can be only those that matter)
                    XML.XMLObjects.Main.tempObject[tempVar].sortIndexArray[lengthReturningArray] = i;
                    returningArray[lengthReturningArray] = inputArray[i];
                }
            } while (i < inputArray[0]);
            // The do-while always processes position 1, so inputArray must hold at least one value
            // after the count.
            returningArray[0] = lengthReturningArray;

            return returningArray;
        }
        /// <summary>
        /// Stores a region's absolute and relative heights as culture-neutral strings in
        /// attributes[region, 1, 1] and attributes[region, 2, 1], the cells heightsForARegion reads
        /// back. When a view is given, the sum of both heights is also passed to
        /// XML.Heights.populatingGlobalHeightVariables.
        /// </summary>
        public static void modifyXMLHeight(int region, double absHeight, double relHeight, bool isDefinitive, Variables.viewType curViewType = Variables.viewType.undefined)
        {
            // convertDoubleToString keeps a "." separator, so convertToDouble can later parse the
            // text on any locale.
            XML.XMLObjects.Main.curFile_XML.attributes[region, 1, 1] = convertDoubleToString(absHeight);
            XML.XMLObjects.Main.curFile_XML.attributes[region, 2, 1] = convertDoubleToString(relHeight);

            // Without a view, undefined by default, only the two cells change.
            if (curViewType != Variables.viewType.undefined)
                XML.Heights.populatingGlobalHeightVariables(absHeight + relHeight, curViewType);
        }
        /// <summary>
        /// Returns the index of the larger of two concentric circles, or 0. The circles must have
        /// centres equal after rounding to whole units and clearly different radii. The smaller
        /// radius must be at least 30% of the larger, and the larger must not exceed
        /// biggestAllowedRadius.
        /// </summary>
        public static int circlesAreConcentric(int index1, int index2, double biggestAllowedRadius, int lastTempVar)
        {
            int returningIndex = 0;
            //returningIndex 0 means that they are not coincident, otherwise index1 or index2
            int curTempVar = lastTempVar;

            // Circle index1 goes into slot lastTempVar and circle index2 into lastTempVar + 1;
            // both slots are created if missing and are overwritten.
            if (XML.XMLObjects.Main.tempObject[curTempVar] == null)
            {
                XML.Running.Current_OBJECT.restart(curTempVar);
            }
            XML.XMLObjects.Functions.fromObjectToValues(index1, false, curTempVar);
            int curTempVar2 = curTempVar + 1;

            if (XML.XMLObjects.Main.tempObject[curTempVar2] == null)
            {
                XML.Running.Current_OBJECT.restart(curTempVar2);
            }
            XML.XMLObjects.Functions.fromObjectToValues(index2, false, curTempVar2);

            // Math.Round rounds to the nearest integer with ties to even, e.g. centres 10.2 and
            // 9.8 both become 10 and pass, while 2.5 and 3.4 become 2 and 3 and fail.
            if (Math.Round(XML.XMLObjects.Main.tempObject[curTempVar].coords[1]) != Math.Round(XML.XMLObjects.Main.tempObject[curTempVar2].coords[1]))
                return returningIndex;
            if (Math.Round(XML.XMLObjects.Main.tempObject[curTempVar].coords[2]) != Math.Round(XML.XMLObjects.Main.tempObject[curTempVar2].coords[2]))
                return returningIndex;

            // Radii within 1.5% of each other count as the same circle, not as a concentric pair,
            // so 0 is returned.
            if (comparingSimilarVals(XML.XMLObjects.Main.tempObject[curTempVar].coords[3], XML.XMLObjects.Main.tempObject[curTempVar2].coords[3], 0.985))
                return returningIndex;

            // radius1 ends up as the larger radius and returningIndex as the index of the circle
            // that owns it.
            double radius1 = XML.XMLObjects.Main.tempObject[curTempVar].coords[3];
            double radius2 = XML.XMLObjects.Main.tempObject[curTempVar2].coords[3];
            returningIndex = index1;
            if (radius1 < radius2)
            {
                returningIndex = index2;
                radius1 = XML.XMLObjects.Main.tempObject[curTempVar2].coords[3];
                radius2 = XML.XMLObjects.Main.tempObject[curTempVar].coords[3];
            }
            // E.g. radii 4 and 2 give 2 / 4 = 0.5, which is kept when 4 does not exceed
            // biggestAllowedRadius. Radii 10 and 2 give 0.2 and are rejected.
            if (radius2 / radius1 < 0.3 || radius1 > biggestAllowedRadius)
            {
                returningIndex = 0;
            }
            return returningIndex;
        }
        /// <summary>
        /// Returns the stored height strings of a region: index 0 absolute, index 1 relative, as
        /// written by modifyXMLHeight. The values may be null if never set.
        /// </summary>
        public static string[] heightsForARegion(int region)
        {
            string[] returningArray = new string[2];
            returningArray[0] = XML.XMLObjects.Main.curFile_XML.attributes[region, 1, 1];
            returningArray[1] = XML.XMLObjects.Main.curFile_XML.attributes[region, 2, 1];
            return returningArray;
        }
        /// <summary>
        /// Tests two lines, each held as [point, axis] with [1,1]=x1, [1,2]=y1, [2,1]=x2 and
        /// [2,2]=y2. The lines count as parallel when the end points of line2 are offset from those
        /// of line1 by the same amount on an axis, under exact or three-decimal comparison.
        /// </summary>
        public static bool linesAreParallel(double[,] line1, double[,] line2, bool topAccuracy)
        {
            bool wellDefinedLine = false;
            // topAccuracy uses exact equality with no rounding.
            if (topAccuracy)
            {
                // The x offsets at both ends must be equal in magnitude, and line1's first x must
                // equal line2's second x.
                if ((Math.Abs(line1[1, 1] - line2[1, 1])) == (Math.Abs(line1[2, 1] - line2[2, 1])) && ((Math.Abs(line1[1, 1] - line2[2, 1])) == 0))
                    wellDefinedLine = true;

                // The same exact rule applied to y; either axis is enough.
                if ((Math.Abs(line1[1, 2] - line2[1, 2])) == (Math.Abs(line1[2, 2] - line2[2, 2])) && ((Math.Abs(line1[1, 2] - line2[2, 2])) == 0))
                    wellDefinedLine = true;
            }
            else
            {
                // Offsets are rounded to three decimals before comparing. E.g. (0,0)-(10,0) and
                // (0,5)-(10,5) have x offsets 0 and 0, so this branch is entered.
                if ((Math.Abs(Math.Round(line1[1, 1] - line2[1, 1], 3))) == (Math.Abs(Math.Round(line1[2, 1] - line2[2, 1], 3))))
                {
                    // minVal takes the magnitude of line1's larger x value, which serves as the
                    // divisor for the relative length test below.
                    double minVal = Math.Abs(line1[1, 1]);
                    if (line1[2, 1] > line1[1, 1])
                    {
                        minVal = Math.Abs(line1[2, 1]);
                    }
                    // A line1 with (almost) equal x ends is accepted at once. Otherwise the y
                    // offsets must also match; in the example above they are 5 and 5, so the lines
                    // count as parallel.
                    if (Math.Abs(Math.Round(line1[1, 1] - line1[2, 1], 3) / minVal) <= 0.00001)
                    {
                        wellDefinedLine = true;
                    }
                    else if ((Math.Abs(Math.Round(line1[1, 2] - line2[1, 2], 3))) == (Math.Abs(Math.Round(line1[2, 2] - line2[2, 2], 3))))
                    {
                        wellDefinedLine = true;
                    }
                }
                // The same pair of tests with the axes swapped, so a match on either axis sets the
                // result.
                if ((Math.Abs(Math.Round(line1[1, 2] - line2[1, 2], 3))) == (Math.Abs(Math.Round(line1[2, 2] - line2[2, 2], 3))))
                {
                    double minVal = Math.Abs(line1[1, 2]);
                    if (line1[2, 2] > line1[1, 2])
                    {
                        minVal = Math.Abs(line1[2, 2]);
                    }
                    if (Math.Abs(Math.Round(line1[1, 2] - line1[2, 2], 3) / minVal) <= 0.00001)
                    {
                        wellDefinedLine = true;
                    }
                    else if ((Math.Abs(Math.Round(line1[1, 1] - line2[1, 1], 3))) == (Math.Abs(Math.Round(line1[2, 1] - line2[2, 1], 3))))
                    {
                        wellDefinedLine = true;
                    }
                }
            }
            return wellDefinedLine;
        }
        /// <summary>
        /// Returns tempResults[2], possibly passed through Common.Calcs.Arcs.inversing_clockwise,
        /// so that its sign agrees with where the circle centre lies relative to two point pairs.
        /// Row 1 of each coordinate array is one point and row 2 another. Two stages decide which
        /// sign is required: a stage for nearly balanced spreads, and a fallback that branches on
        /// the sign of the spread sum. The value is changed only when its sign disagrees with the
        /// required one.
        /// </summary>
        public static double dealingWithConvergDivergCases(double[,] firstCoords_WHOLE, double[,] lastCoords_WHOLE, double[] circleCoords, double[] tempResults, bool[] coordsAreFromCircle)
        {
            // Only tempResults[2] is read; every branch either keeps it or replaces it with its
            // inversing_clockwise form.
            double returningVal = tempResults[2];
            //These variables are used for calculating the distance of each coord from the detected region
            double dist_lastFirst_COORDS_X = Math.Abs(firstCoords_WHOLE[1, 1] - lastCoords_WHOLE[1, 1]);
            double dist_lastFirst_COORDS_Y = Math.Abs(firstCoords_WHOLE[1, 2] - lastCoords_WHOLE[1, 2]);
            double dist_lastFirst_WHOLE_X = Math.Abs(firstCoords_WHOLE[2, 1] - lastCoords_WHOLE[2, 1]);
            double dist_lastFirst_WHOLE_Y = Math.Abs(firstCoords_WHOLE[2, 2] - lastCoords_WHOLE[2, 2]);
            // Each spread is |dx| - |dy| between first and last, taken for row 1 and for row 2.
            // E.g. row 1 from (0,0) to (10,10) gives 0.
            double correspDist_X = dist_lastFirst_COORDS_X - dist_lastFirst_COORDS_Y;
            double correspDist_Y = dist_lastFirst_WHOLE_X - dist_lastFirst_WHOLE_Y;

            // doneConvergeDiverg records that the first stage decided the case, so the fallback
            // stage is skipped even if no inversion happened.
            bool doneConvergeDiverg = false;
            // First stage: the two spreads must agree in magnitude within ±5%, e.g. 0 and 0, or 10
            // and 10.3.
            if (Math.Abs(correspDist_X) >= (0.95 * Math.Abs(correspDist_Y)) && Math.Abs(correspDist_X) <= (1.05 * Math.Abs(correspDist_Y)))
            {
                // The row-1 points of first and last must lie on opposite sides of the centre in
                // x, and below in y too.
                if ((firstCoords_WHOLE[1, 1] < circleCoords[1] && lastCoords_WHOLE[1, 1] > circleCoords[1]) || (firstCoords_WHOLE[1, 1] > circleCoords[1] && lastCoords_WHOLE[1, 1] < circleCoords[1]))
                {
                    if ((firstCoords_WHOLE[1, 2] < circleCoords[2] && lastCoords_WHOLE[1, 2] > circleCoords[2]) || (firstCoords_WHOLE[1, 2] > circleCoords[2] && lastCoords_WHOLE[1, 2] < circleCoords[2]))
                    {
                        // Moving left to right: a centre above the first point requires a positive
                        // value, a centre below requires a negative one. E.g. first (0,0), last
                        // (10,10), centre (5,8) and value -30 become inversing_clockwise(-30).
                        if (firstCoords_WHOLE[1, 1] < lastCoords_WHOLE[1, 1])
                        {
                            if (circleCoords[2] > firstCoords_WHOLE[1, 2])
                            {
                                doneConvergeDiverg = true;
                                if (tempResults[2] < 0)
                                {
                                    returningVal = Common.Calcs.Arcs.inversing_clockwise(tempResults[2]);
                                }
                            }
                            else if (circleCoords[2] < firstCoords_WHOLE[1, 2])
                            {
                                doneConvergeDiverg = true;
                                if (tempResults[2] > 0)
                                {
                                    returningVal = Common.Calcs.Arcs.inversing_clockwise(tempResults[2]);
                                }
                            }
                        }
                        else if (firstCoords_WHOLE[1, 1] > lastCoords_WHOLE[1, 1])
                        {
                            // Moving right to left reverses the rule: a centre above requires a
                            // negative value, a centre below a positive one. A centre level with
                            // the first point decides nothing and leaves the flag false.
                            if (circleCoords[2] > firstCoords_WHOLE[1, 2])
                            {
                                doneConvergeDiverg = true;
                                if (tempResults[2] > 0)
                                {
                                    returningVal = Common.Calcs.Arcs.inversing_clockwise(tempResults[2]);
                                }
                            }
                            else if (circleCoords[2] < firstCoords_WHOLE[1, 2])
                            {
                                doneConvergeDiverg = true;
                                if (tempResults[2] < 0)
                                {
                                    returningVal = Common.Calcs.Arcs.inversing_clockwise(tempResults[2]);
                                }
                            }
                        }
                    }
                }
            }
            // Fallback stage, chosen by the sign of the two spreads added together. A sum of
            // exactly 0 leaves the value unchanged.
            if (!doneConvergeDiverg)
            {
                // Negative sum: the spreads lean towards y.
                if ((correspDist_X + correspDist_Y) < 0)
                {
                    // The first and last points straddle the centre in y; in this case the side of
                    // the centre in x and the direction in y choose the sign.
                    if ((firstCoords_WHOLE[1, 2] > circleCoords[2] && lastCoords_WHOLE[1, 2] < circleCoords[2]) || (firstCoords_WHOLE[1, 2] < circleCoords[2] && lastCoords_WHOLE[1, 2] > circleCoords[2]))
                    {
                        // Centre at or left of the first point. Arcs whose both ends come from
                        // circles and whose value has magnitude 50 or more must be positive.
                        if (circleCoords[1] <= firstCoords_WHOLE[1, 1])
                        {
                            // coordsAreFromCircle is read at positions 1 and 2 only.
                            if (coordsAreFromCircle[1] && coordsAreFromCircle[2] && Math.Abs(tempResults[2]) >= 50)
                            {
                                if (tempResults[2] < 0)
                                {
                                    returningVal = Common.Calcs.Arcs.inversing_clockwise(tempResults[2]);
                                }
                            }
                            else
                            {
                                // Otherwise, with the centre on the left: moving down in y
                                // requires a negative value, moving up requires a positive one;
                                // equal y decides nothing.
                                if (firstCoords_WHOLE[1, 2] > lastCoords_WHOLE[1, 2])
                                {
                                    if (tempResults[2] > 0)
                                    {
                                        returningVal = Common.Calcs.Arcs.inversing_clockwise(tempResults[2]);
                                    }
                                }
                                else
                                {
                                    if (firstCoords_WHOLE[1, 2] < lastCoords_WHOLE[1, 2])
                                    {
                                        if (tempResults[2] < 0)
                                        {
                                            returningVal = Common.Calcs.Arcs.inversing_clockwise(tempResults[2]);
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Centre right of the first point: moving down requires a positive
                            // value, moving up a negative one.
                            if (firstCoords_WHOLE[1, 2] > lastCoords_WHOLE[1, 2])
                            {
                                if (tempResults[2] < 0)
                                {
                                    returningVal = Common.Calcs.Arcs.inversing_clockwise(tempResults[2]);
                                }
                            }
                            else
                            {
                                if (firstCoords_WHOLE[1, 2] < lastCoords_WHOLE[1, 2])
                                {
                                    if (tempResults[2] > 0)
                                    {
                                        returningVal = Common.Calcs.Arcs.inversing_clockwise(tempResults[2]);
                                    }
                                }
                            }
                        }
                    }
                    else if ((firstCoords_WHOLE[1, 1] > circleCoords[1] && lastCoords_WHOLE[1, 1] < circleCoords[1]) || (firstCoords_WHOLE[1, 1] < circleCoords[1] && lastCoords_WHOLE[1, 1] > circleCoords[1]))
                    {
                        // The points straddle the centre in x instead. With the centre at or below
                        // the first point, moving left requires a positive value and moving right
                        // a negative one; a centre above reverses this.
                        if (circleCoords[2] <= firstCoords_WHOLE[1, 2])
                        {
                            if (firstCoords_WHOLE[1, 1] > lastCoords_WHOLE[1, 1])
                            {
                                if (tempResults[2] < 0)
                                {
                                    returningVal = Common.Calcs.Arcs.inversing_clockwise(tempResults[2]);
                                }
                            }
                            else
                            {
                                if (firstCoords_WHOLE[1, 1] < lastCoords_WHOLE[1, 1])
                                {
                                    if (tempResults[2] > 0)
                                    {
                                        returningVal = Common.Calcs.Arcs.inversing_clockwise(tempResults[2]);
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (firstCoords_WHOLE[1, 1] > lastCoords_WHOLE[1, 1])
                            {
                                if (tempResults[2] > 0)
                                {
                                    returningVal = Common.Calcs.Arcs.inversing_clockwise(tempResults[2]);
                                }
                            }
                            else
                            {
                                if (firstCoords_WHOLE[1, 1] < lastCoords_WHOLE[1, 1])
                                {
                                    if (tempResults[2] < 0)
                                    {
                                        returningVal = Common.Calcs.Arcs.inversing_clockwise(tempResults[2]);
                                    }
                                }
                            }
                        }
                    }
                }
                else if ((correspDist_X + correspDist_Y) > 0)
                {
                    // Positive sum: the spreads lean towards x, and each rule is the reverse of
                    // the matching negative-sum rule.
                    if ((firstCoords_WHOLE[1, 2] > circleCoords[2] && lastCoords_WHOLE[1, 2] < circleCoords[2]) || (firstCoords_WHOLE[1, 2] < circleCoords[2] && lastCoords_WHOLE[1, 2] > circleCoords[2]))
                    {
                        // Centre at or left of the first point: moving down requires a positive
                        // value, moving up a negative one. This branch has no special case for
                        // circle ends.
                        if (circleCoords[1] <= firstCoords_WHOLE[1, 1])
                        {
                            if (firstCoords_WHOLE[1, 2] > lastCoords_WHOLE[1, 2])
                            {
                                if (tempResults[2] < 0)
                                {
                                    returningVal = Common.Calcs.Arcs.inversing_clockwise(tempResults[2]);
                                }
                            }
                            else
                            {
                                if (firstCoords_WHOLE[1, 2] < lastCoords_WHOLE[1, 2])
                                {
                                    if (tempResults[2] > 0)
                                    {
                                        returningVal = Common.Calcs.Arcs.inversing_clockwise(tempResults[2]);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Centre right of the first point: moving down requires a negative
                            // value, moving up a positive one.
                            if (firstCoords_WHOLE[1, 2] > lastCoords_WHOLE[1, 2])
                            {
                                if (tempResults[2] > 0)
                                {
                                    returningVal = Common.Calcs.Arcs.inversing_clockwise(tempResults[2]);
                                }
                            }
                            else
                            {
                                if (firstCoords_WHOLE[1, 2] < lastCoords_WHOLE[1, 2])
                                {
                                    if (tempResults[2] < 0)
                                    {
                                        returningVal = Common.Calcs.Arcs.inversing_clockwise(tempResults[2]);
                                    }
                                }
                            }
                        }
                    }
                    else if ((firstCoords_WHOLE[1, 1] > circleCoords[1] && lastCoords_WHOLE[1, 1] < circleCoords[1]) || (firstCoords_WHOLE[1, 1] < circleCoords[1] && lastCoords_WHOLE[1, 1] > circleCoords[1]))
                    {
                        // Straddling in x: with the centre at or below the first point, moving
                        // left requires a negative value and moving right a positive one.
                        if (circleCoords[2] <= firstCoords_WHOLE[1, 2])
                        {
                            if (firstCoords_WHOLE[1, 1] > lastCoords_WHOLE[1, 1])
                            {
                                if (tempResults[2] > 0)
                                {
                                    returningVal = Common.Calcs.Arcs.inversing_clockwise(tempResults[2]);
                                }
                            }
                            else
                            {
                                if (firstCoords_WHOLE[1, 1] < lastCoords_WHOLE[1, 1])
                                {
                                    if (tempResults[2] < 0)
                                    {
                                        returningVal = Common.Calcs.Arcs.inversing_clockwise(tempResults[2]);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Centre above the first point: moving left requires a positive value
                            // and moving right a negative one.
                            if (firstCoords_WHOLE[1, 1] > lastCoords_WHOLE[1, 1])
                            {
                                if (tempResults[2] < 0)
                                {
                                    returningVal = Common.Calcs.Arcs.inversing_clockwise(tempResults[2]);
                                }
                            }
                            else
                            {
                                if (firstCoords_WHOLE[1, 1] < lastCoords_WHOLE[1, 1])
                                {
                                    if (tempResults[2] > 0)
                                    {
                                        returningVal = Common.Calcs.Arcs.inversing_clockwise(tempResults[2]);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // The value from whichever branch applied is returned; no other state is changed.
            return returningVal;
        }
        /// <summary>
        /// Sorts origArray positions 1 to totValues into ascending order, either by signed value
        /// or, when accountForNegativeVals is false, by magnitude while keeping signs.
        /// Start.tempItem.sortIndexArray maps each sorted position to its original index. E.g. [_,
        /// 3, -5, 1] by magnitude gives [_, 1, 3, -5] with indices [_, 3, 1, 2]; by signed value it
        /// gives [_, -5, 1, 3] with indices [_, 2, 3, 1].
        /// </summary>
        public static double[] orderAscendently(double[] origArray, int totValues, bool accountForNegativeVals)
        {
            int counting = 0;
            int endCounting = 0;
            double currentlowerVal = 0;
            int currentSmallestIndex = 0;

            // Both helper arrays are 1-based, so totValues must be at least 1 or the first read at
            // index 1 goes out of range.
            double[] returningArray = new double[totValues + 1];
            bool[] alreadyUsedValue = new bool[totValues + 1];
            // A new index array replaces any previous one, so earlier sort results are lost.
            Start.tempItem.sortIndexArray = new int[totValues + 1];

            // Each pass scans from position 1 for the first value not yet placed, then searches
            // all other unused values for a smaller one.
            do
            {
                counting++;
                if (alreadyUsedValue[counting] == false)
                {
                    int innerCounting = 0;
                    // The first unused value is the starting candidate; ties keep it because only
                    // strictly smaller values replace it.
                    currentlowerVal = origArray[counting];
                    currentSmallestIndex = counting;
                    do
                    {
                        innerCounting++;
                        // Values already placed and the candidate itself are skipped.
                        if (counting != innerCounting && alreadyUsedValue[innerCounting] == false)
                        {
                            // Signed comparison puts -5 before 1; the magnitude comparison puts 1
                            // before -5 but stores -5 with its sign.
                            if (accountForNegativeVals)
                            {
                                if (origArray[innerCounting] < currentlowerVal)
                                {
                                    currentlowerVal = origArray[innerCounting];
                                    currentSmallestIndex = innerCounting;
                                }
                            }
                            else
                            {
                                if (Math.Abs(origArray[innerCounting]) < Math.Abs(currentlowerVal))
                                {
                                    currentlowerVal = origArray[innerCounting];
                                    currentSmallestIndex = innerCounting;
                                }
                            }
                        }
                    }while (innerCounting < totValues);
                    // The chosen value is marked used, appended to the output and its original
                    // index recorded.
                    endCounting++;
                    alreadyUsedValue[currentSmallestIndex] = true;
                    returningArray[endCounting] = currentlowerVal;
                    Start.tempItem.sortIndexArray[endCounting] = currentSmallestIndex;
                    // Resetting counting restarts the scan at position 1, so the loop ends only
                    // after a full scan finds every position used.
                    counting = 0;
                }
            } while (counting < totValues);

            return returningArray;
        }
        /// <summary>
        /// Descending counterpart of orderAscendently, with the same 1-based layout and the same
        /// use of Start.tempItem.sortIndexArray. E.g. [_, 3, -5, 1] by magnitude gives [_, -5, 3,
        /// 1] with indices [_, 2, 1, 3]. Ties keep the earlier position.
        /// </summary>
        public static double[] orderDescendently(double[] origArray, int totValues, bool accountForNegativeVals)
        {
            int counting = 0;
            int endCounting = 0;
            double currentHigherVal = 0;
            int currentHighestIndex = 0;

            double[] returningArray = new double[totValues + 1];
            bool[] alreadyUsedValue = new bool[totValues + 1];
            // This index array is what nthAreaPerViewType reads to map sorted areas back to object
            // indices.
            Start.tempItem.sortIndexArray = new int[totValues + 1];

            do
            {
                counting++;
                if (alreadyUsedValue[counting] == false)
                {
                    int innerCounting = 0;
                    currentHigherVal = origArray[counting];
                    currentHighestIndex = counting;
                    do
                    {
                        innerCounting++;
                        if (counting != innerCounting && alreadyUsedValue[innerCounting] == false)
                        {
                            if (accountForNegativeVals)
                            {
                                // Only strictly larger values replace the candidate, so equal
                                // values stay in original order.
                                if (origArray[innerCounting] > currentHigherVal)
                                {
                                    currentHigherVal = origArray[innerCounting];
                                    currentHighestIndex = innerCounting;
                                }
                            }
                            else
                            {
                                if (Math.Abs(origArray[innerCounting]) > Math.Abs(currentHigherVal))
                                {
                                    currentHigherVal = origArray[innerCounting];
                                    currentHighestIndex = innerCounting;
                                }
                            }
                        }
                    }while (innerCounting < totValues);
                    endCounting++;
                    alreadyUsedValue[currentHighestIndex] = true;
                    returningArray[endCounting] = currentHigherVal;
                    Start.tempItem.sortIndexArray[endCounting] = currentHighestIndex;
                    counting = 0;
                }
            } while (counting < totValues);

            return returningArray;
        }
        /// <summary>
        /// Finds the value in positions startPos to endPos that has the most similar partners at
        /// comparisonRatio, ignoring values similar to those listed in valsToIgnore (count in index
        /// 0, values from 1). Returns [partner count, value]. The count excludes the value itself,
        /// and the first value reaching the top count wins. E.g. [_, 2, 5, 2, 2.001, 7] gives [2,
        /// 2]; no repeats gives [0, 0].
        /// </summary>
        public static double[] mostRepeatedValue(double[] inputArray, int startPos, int endPos, double comparisonRatio, double[] valsToIgnore)
        {
            double[] returningArray = new double[2];
            double mostRepCount = 0;
            double mostRepVal = 0;
            // counting starts one below startPos because the do-while increments first; startPos
            // must be at least 1 for the same reason.
            int counting = startPos - 1;
            do
            {
                counting++;
                double countThisVal = 0;
                double currentVal = inputArray[counting];
                // doubleInArray always checks at least position 1, so even with valsToIgnore[0] =
                // 0 the value stored at valsToIgnore[1] is still compared.
                if (!doubleInArray(currentVal, valsToIgnore, 1, (int)valsToIgnore[0], comparisonRatio))
                {
                    int innerCounting = startPos - 1;
                    do
                    {
                        innerCounting++;
                        // Similarity is measured against the current position's value, and the
                        // current position itself is skipped.
                        if (counting != innerCounting && comparingSimilarVals(inputArray[counting], inputArray[innerCounting], comparisonRatio))
                        {
                            countThisVal++;
                        }
                    } while (innerCounting < endPos);
                    // A strictly greater count is required, so on a tie the value found earlier is
                    // kept.
                    if (countThisVal > mostRepCount)
                    {
                        mostRepCount = countThisVal;
                        mostRepVal = currentVal;
                    }
                }
            } while (counting < endPos);
            // Index 0 carries the count as a double and index 1 the value.
            returningArray[0] = mostRepCount;
            returningArray[1] = mostRepVal;
            return returningArray;
        }
        /// <summary>
        /// True when some position from startPos to endPos holds a value similar to inputVal at
        /// comparisonRatio. The do-while always checks startPos even when endPos is smaller.
        /// </summary>
        public static bool doubleInArray(double inputVal, double[] inputArray, int startPos, int endPos, double comparisonRatio)
        {
            bool returningFlag = false;
            int counting = startPos - 1;
            // The first similar value stops the search.
            do
            {
                counting++;
                if (comparingSimilarVals(inputVal, inputArray[counting], comparisonRatio))
                {
                    returningFlag = true;
                    break;
                }
            } while (counting < endPos);
            return returningFlag;
        }
        /// <summary>
        /// Returns the first row between startPosMain and endPosMain whose columns startPosSec to
        /// endPosSec match inputVals element by element, or 0 when none does. inputVals is read
        /// from index 1, so column startPosSec is compared with inputVals[1]. E.g. inputVals [_, 3,
        /// 4] against rows (3, 5) and (3.01, 4) at 0.99 returns row 2.
        /// </summary>
        public static int doubleIn2DArray(double[] inputVals, double[,] inputArray, int startPosMain, int endPosMain, int startPosSec, int endPosSec, double comparisonRatio)
        {
            int returningIndex = 0;
            int counting = 0;

            // The do-while increments first, so row startPosMain is checked first.
            counting = startPosMain - 1;
            do
            {
                counting++;
                // returningIndex is set to the row before its columns are checked and cleared on
                // the first mismatch, so the loop condition sees 0 until a full match.
                returningIndex = counting;
                // innerCounting walks the table columns while innerCounting2 walks inputVals from
                // 1.
                int innerCounting = startPosSec - 1;
                int innerCounting2 = 0;
                do
                {
                    innerCounting++;
                    innerCounting2++;
                    // Each cell uses the tolerance of comparingSimilarVals, so zeros match only
                    // values within 1 - comparisonRatio of zero.
                    if (!(comparingSimilarVals(inputVals[innerCounting2], inputArray[counting, innerCounting], comparisonRatio)))
                    {
                        returningIndex = 0;
                        break;
                    }
                }while (innerCounting < endPosSec);
            }
            while (returningIndex <= 0 && counting < endPosMain);

            return returningIndex;
        }
        /// <summary>
        /// True when inputVal equals some entry from startPos to endPos exactly. At least startPos
        /// is always checked.
        /// </summary>
        public static bool intInArray(int inputVal, int[] inputArray, int startPos, int endPos)
        {
            bool returningFlag = false;
            int counting = startPos - 1;

            do
            {
                counting++;
                if (inputVal == inputArray[counting])
                {
                    returningFlag = true;
                    break;
                }
            } while (counting < endPos);
            return returningFlag;
        }
        /// <summary>
        /// Returns the smaller (small) or larger (big) of two values; any other enum value returns
        /// val1. E.g. 3 and 7 with small give 3, with big 7.
        /// </summary>
        public static double smallBigTwoVals(double val1, double val2, Variables.smallOrbig smallOrbig)
        {
            double returningValue = val1;

            // Equal values return val1 whatever the mode.
            if (val1 == val2)
            {
                returningValue = val1;
            }
            else if (smallOrbig == Variables.smallOrbig.small)
            {
                if (val1 > val2)
                {
                    returningValue = val2;
                }
            }
            else if (smallOrbig == Variables.smallOrbig.big)
            {
                if (val1 < val2)
                {
                    returningValue = val2;
                }
            }
            return returningValue;
        }
        /// <summary>
        /// Widens the box maxMinSofar in place with one point given as "x,y" and returns the same
        /// array. Null text or text without a comma leaves it unchanged. Unreadable numbers parse
        /// as 0 through convertToDouble and therefore do widen the box. E.g. "3,-2" on an all-unset
        /// box gives [_, 3, 3, -2, -2].
        /// </summary>
        public static double[] maxMinFromString(string inputString, double[] maxMinSofar)
        {
            //Is not protected against coincidental '_'
            try
            {
                // A null string would otherwise throw in Contains; the surrounding try would also
                // swallow that.
                if (inputString != null)
                {
                    // Extra parts after the second comma are ignored.
                    if (inputString.Contains(","))
                    {
                        string[] splitted;
                        double tempX;
                        double tempY;

                        // The first part is x and the second y.
                        splitted = inputString.Split(',');

                        tempX = convertToDouble(splitted[0]);
                        tempY = convertToDouble(splitted[1]);

                        // An unset entry (-1111) takes the value directly, so the first point sets
                        // all four extremes.
                        if (maxMinSofar[1] == -1111 || tempX < maxMinSofar[1])
                        {
                            maxMinSofar[1] = tempX;
                        }
                        if (maxMinSofar[2] == -1111 || tempX > maxMinSofar[2])
                        {
                            maxMinSofar[2] = tempX;
                        }
                        if (maxMinSofar[3] == -1111 || tempY < maxMinSofar[3])
                        {
                            maxMinSofar[3] = tempY;
                        }
                        if (maxMinSofar[4] == -1111 || tempY > maxMinSofar[4])
                        {
                            maxMinSofar[4] = tempY;
                        }
                    }
                }
            }
            catch
            {
                ;
            }

            return maxMinSofar;
        }
        /// <summary>
        /// Parses one "x,y" end into [0, x, y], with index 0 left at 0. Text with no comma, or
        /// null, makes indexing or Split throw, and all three values become 0.
        /// </summary>
        public static double[] valsInStraightString(string inputEnd)
        {
            //Values are being stored in 1,2 BUT not in 0
            double[] returningArray = new double[3];
            // Numbers go through convertToDouble, so they are rounded to six decimals and bad text
            // reads as 0 without reaching the catch.
            try
            {
                string[] end = inputEnd.Split(',');
                returningArray[1] = convertToDouble(end[0]);
                returningArray[2] = convertToDouble(end[1]);
            }
            catch
            {
                returningArray = new double[3];
            }
            return returningArray;
        }
        /// <summary>
        /// True when Common.Calcs.Cuts.lineCutByLine returns 0 or more for the two straights, using
        /// slot tempVar for its work.
        /// </summary>
        public static bool twoLinesAreCutting(string[] straight1, string[] straight2, int tempVar)
        {
            bool returningValue = false;
            int cuttingPos = Common.Calcs.Cuts.lineCutByLine(straight1, straight2, tempVar);
            if (cuttingPos >= 0)
            {
                returningValue = true;
            }
            return returningValue;
        }
        /// <summary>
        /// Counts, as a double, valid objects of a given type and view. targetObject noValue
        /// accepts any type, and targetViewType undefined accepts any view. Each object that passes
        /// the type filter is loaded into slot tempVar to read its view.
        /// </summary>
        public static double noValidObjectsViewType(Variables.viewType targetViewType, Variables.XMLObjectType2 targetObject, int tempVar)
        {
            double returningValue = 0;

            if (XML.XMLObjects.Main.tempObject[tempVar] == null)
            {
                XML.Running.Current_OBJECT.restart(tempVar);
            }

            int i = 0;
            do
            {
                i++;
                // Objects whose region is below 1 or flagged wrong are not counted.
                int curRegion = XML.XMLObjects.Main.curFile_XML.object2Region[i];
                if (curRegion >= 1 && XML.XMLObjects.Main.curFile_XML.regionWrong[curRegion] == false)
                {
                    // The type filter uses the file table, so non-matching types are never loaded.
                    if (targetObject == Variables.XMLObjectType2.noValue || XML.XMLObjects.Main.curFile_XML.objectType2[i] == targetObject)
                    {
                        XML.XMLObjects.Functions.fromObjectToValues(i, false, tempVar);
                        Variables.viewType temp = XML.XMLObjects.Main.tempObject[tempVar].viewType;
                        // E.g. three valid top circles and one front circle give 3 for top and 4
                        // for undefined.
                        if (targetViewType == Variables.viewType.undefined || temp == targetViewType)
                        {
                            returningValue++;
                        }
                    }
                }
            } while (i < XML.XMLObjects.Main.curFile_XML.object2Count);

            return returningValue;
        }
        /// <summary>
        /// Finds a valid object of type targetObject2 whose coords 1 to 3 match coords. The first
        /// pass compares at ratio 1.0, which in comparingSimilarVals accepts only equal magnitudes.
        /// </summary>
        public static int returnObject2IndexFromCoords(double[] coords, Variables.XMLObjectType2 targetObject2, int tempVar, double comparisonRatio)
        {
            //This function looks for the object2 index associated to the given coords
            //It returns 0 if it couldn't find it
            int correspIndex = 0;
            int i = 0;

            if (XML.XMLObjects.Main.tempObject[tempVar] == null)
            {
                XML.Running.Current_OBJECT.restart(tempVar);
            }

            // approxMatch stays false here, so only a match or the ratio limit ends the outer
            // loop.
            bool approxMatch = false;
            // The step is 0.005; comparisonRatioVar starts at 1.005, so the first pass compares at
            // 1.0.
            double comparisonRatioTemp = 0.005;
            double comparisonRatioVar = 1.005;

            do
            {
                // comparisonRatioVar is lowered by 0.005 before each pass of the outer loop. The
                // outer loop stops once a match is found or the ratio has reached comparisonRatio.
                comparisonRatioVar -= comparisonRatioTemp;

                do
                {
                    i++;
                    // Objects with region below 1 or flagged wrong are skipped.
                    int iRegion = XML.XMLObjects.Main.curFile_XML.object2Region[i];
                    if (iRegion >= 1 && XML.XMLObjects.Main.curFile_XML.regionWrong[iRegion] == false)
                    {
                        if (XML.XMLObjects.Main.curFile_XML.objectType2[i] == targetObject2)
                        {
                            XML.XMLObjects.Functions.fromObjectToValues(i, false, tempVar);
                            // The candidate index is set before checking and cleared on the first
                            // mismatching coordinate.
                            correspIndex = i;
                            int j = 0;
                            do
                            {
                                j++;
                                // Coordinates 1, 2 and 3 are compared, which for circles are
                                // centre x, centre y and radius.
                                if (!comparingSimilarVals(XML.XMLObjects.Main.tempObject[tempVar].coords[j], coords[j], comparisonRatioVar))
                                {
                                    correspIndex = 0;
                                    break;
                                }
                            } while (j < 3);
                            if (correspIndex != 0)
                            {
                                break;
                            }
                        }
                    }
                }while (i < XML.XMLObjects.Main.curFile_XML.object2Count);
            } while (!(correspIndex != 0 || (comparisonRatioVar <= comparisonRatio || approxMatch)));

            return correspIndex;
        }
        /// <summary>
        /// Frees the scratch slots and, with finalRelease, the per-file state of the STEP and XML
        /// stages. Everything runs inside one try whose empty catch ends the method silently, so an
        /// exception skips every later step.
        /// </summary>
        public static void releaseMemory(bool finalRelease)
        {
            try
            {
                bool processFinished = false;
                int j = 0;
                // Slots are cleared from index 1 upward until the first slot that is still null;
                // slots after a gap are not reached.
                do
                {
                    j++;
                    // A null slot marks the end of the used slots.
                    if (XML.XMLObjects.Main.tempObject[j] == null)
                    {
                        processFinished = true;
                    }
                    else
                    {
                        XML.Running.Current_OBJECT.deleteArrays(j);
                    }
                } while (!processFinished);

                // The final release clears current file, item, STEP and XML stores in this order.
                if (finalRelease)
                {
                    Current_FILE.deleteEverything();
                    Start.curFile_Global = null;

                    Current_ITEM.deleteEverything();

                    if (Start.curFile_Global.inputType == Variables.inputType.STEP)
                    {
                        Current_TEMP_ARCS.STEP.deleteTempArcs();
                    }
                    STEP.Running.Current_FILE.deleteArrays();
                    STEP.Running.Current_TEMP.deleteEverything();

                    XML.Running.Current_FILE_XML.deleteArrays();

                    XML.Running.Current_SURROUNDED.deleteArrays();
                    XML.Running.Current_SURROUNDING.deleteArrays();

                    GartaTia.Revolve.Running.Current_REVOLVE_XML.deleteArrays();
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// True when some position from startingPos to endPos holds a value similar to inputVal at
        /// comparisonRatio. At least startingPos is always checked.
        /// </summary>
        public static bool valContainedInArray(double inputVal, double[] inputArray, int startingPos, int endPos, double comparisonRatio)
        {
            bool returningFlag = false;
            int counting = startingPos - 1;

            do
            {
                counting++;
                if (comparingSimilarVals(inputVal, inputArray[counting], comparisonRatio))
                {
                    returningFlag = true;
                    break;
                }
            } while (counting < endPos);

            return returningFlag;
        }
        /// <summary>
        /// Counts valid objects whose type is one of targetObjects and whose view is one of
        /// targetViewTypes. noValue and undefined entries in the lists match nothing. Here region 0
        /// counts as valid; only negative regions and flagged ones are excluded.
        /// </summary>
        public static int totValidObjects(Variables.viewType[] targetViewTypes, Variables.XMLObjectType2[] targetObjects, int tempVar)
        {
            int returningValue = 0;
            int i = 0;
            do
            {
                i++;
                int curRegion = XML.XMLObjects.Main.curFile_XML.object2Region[i];
                // Unlike most loops in this file, the test is >= 0, so objects in region 0 are
                // counted when not flagged.
                if (curRegion >= 0 && XML.XMLObjects.Main.curFile_XML.regionWrong[curRegion] == false)
                {
                    bool objectIsTarget = false;
                    // The type test uses the file table, so only matching types are loaded into
                    // slot tempVar.
                    foreach (Variables.XMLObjectType2 targetType in targetObjects)
                    {
                        if (targetType != Variables.XMLObjectType2.noValue && XML.XMLObjects.Main.curFile_XML.objectType2[i] == targetType)
                        {
                            objectIsTarget = true;
                            break;
                        }
                    }
                    if (objectIsTarget)
                    {
                        // The load is needed because the view is stored in the loaded slot, not in
                        // the file table.
                        XML.XMLObjects.Functions.fromObjectToValues(i, false, tempVar);
                        objectIsTarget = false;
                        // The same flag is reused for the view test after being reset.
                        foreach (Variables.viewType targetType in targetViewTypes)
                        {
                            if (targetType != Variables.viewType.undefined && XML.XMLObjects.Main.tempObject[tempVar].viewType == targetType)
                            {
                                objectIsTarget = true;
                                break;
                            }
                        }
                        if (objectIsTarget)
                        {
                            returningValue++;
                        }
                    }
                }
            } while (i < XML.XMLObjects.Main.curFile_XML.object2Count);
            return returningValue;
        }
        /// <summary>
        /// Returns the first valid object of a listed type, in exactly targetViewType, whose box
        /// matches the global extents of that view group within 1% on all four sides, or 0. E.g.
        /// with top extents [0,100,0,50], an object with box [0,100,0,50] is returned.
        /// </summary>
        public static int object2ContainingMaxMinVals(Variables.viewType targetViewType, Variables.XMLObjectType2[] targetObjects, int tempVar)
        {
            //This function looks for the object2 index whose limits match the global limits of the given viewType
            //It returns 0 if it couldn't find it
            int returningValue = 0;
            double[] targetVals = new double[4 + 1];

            // Top and bottom share the _TOP extents, front and back the _FRONT ones, and left and
            // right the _LEFT ones. An undefined view leaves all four targets 0.
            if (targetViewType == Variables.viewType.top || targetViewType == Variables.viewType.bottom)
            {
                targetVals[1] = XML.XMLObjects.Main.curFile_XML.minX_TOP;
                targetVals[2] = XML.XMLObjects.Main.curFile_XML.maxX_TOP;
                targetVals[3] = XML.XMLObjects.Main.curFile_XML.minY_TOP;
                targetVals[4] = XML.XMLObjects.Main.curFile_XML.maxY_TOP;
            }
            else if (targetViewType == Variables.viewType.back || targetViewType == Variables.viewType.front)
            {
                targetVals[1] = XML.XMLObjects.Main.curFile_XML.minX_FRONT;
                targetVals[2] = XML.XMLObjects.Main.curFile_XML.maxX_FRONT;
                targetVals[3] = XML.XMLObjects.Main.curFile_XML.minY_FRONT;
                targetVals[4] = XML.XMLObjects.Main.curFile_XML.maxY_FRONT;
            }
            else if (targetViewType == Variables.viewType.left || targetViewType == Variables.viewType.right)
            {
                targetVals[1] = XML.XMLObjects.Main.curFile_XML.minX_LEFT;
                targetVals[2] = XML.XMLObjects.Main.curFile_XML.maxX_LEFT;
                targetVals[3] = XML.XMLObjects.Main.curFile_XML.minY_LEFT;
                targetVals[4] = XML.XMLObjects.Main.curFile_XML.maxY_LEFT;
            }
            // Objects are scanned from 1 to object2Count and the first match ends the scan.
            int i = 0;
            do
            {
                i++;
                int curRegion = XML.XMLObjects.Main.curFile_XML.object2Region[i];
                // Region 0 is accepted here, as in totValidObjects.
                if (curRegion >= 0 && XML.XMLObjects.Main.curFile_XML.regionWrong[curRegion] == false)
                {
                    bool objectIsTarget = false;
                    foreach (Variables.XMLObjectType2 targetType in targetObjects)
                    {
                        if (targetType != Variables.XMLObjectType2.noValue && XML.XMLObjects.Main.curFile_XML.objectType2[i] == targetType)
                        {
                            objectIsTarget = true;
                            break;
                        }
                    }
                    if (objectIsTarget)
                    {
                        XML.XMLObjects.Functions.fromObjectToValues(i, false, tempVar);
                        objectIsTarget = false;
                        // The view must equal targetViewType exactly, so a back object never
                        // matches a front request even though they share extents.
                        if (XML.XMLObjects.Main.tempObject[tempVar].viewType == targetViewType)
                        {
                            objectIsTarget = true;
                            // All four sides must pass, and the first mismatch rejects the object.
                            int j = 0;
                            do
                            {
                                j++;
                                if (!comparingSimilarVals(targetVals[j], XML.XMLObjects.Main.tempObject[tempVar].maxMin[j], 0.99))
                                {
                                    objectIsTarget = false;
                                    break;
                                }
                            } while (j < 4);
                            if (objectIsTarget)
                            {
                                returningValue = i;
                                break;
                            }
                        }
                    }
                }
            } while (!(i >= XML.XMLObjects.Main.curFile_XML.object2Count));
            return returningValue;
        }
        /// <summary>
        /// Area of the largest box among matching objects; nthAreaPerViewType with position 1 also
        /// leaves that object's index in Start.curItem_Global.curTempIndex.
        /// </summary>
        public static double biggestAreaPerViewType(Variables.viewType[] targetViewTypes, Variables.XMLObjectType2[] targetObjects2, int tempVar)
        {
            return nthAreaPerViewType(targetViewTypes, targetObjects2, tempVar, 1);
        }
        /// <summary>
        /// Returns the posNumber-th largest box area among valid objects of the listed types and
        /// views. The index of the object owning it is left in Start.curItem_Global.curTempIndex.
        /// E.g. objects 4, 7, 9 with areas 20, 50, 30 sort to 50, 30, 20; posNumber 2 returns 30
        /// and sets curTempIndex to 9.
        /// </summary>
        public static double nthAreaPerViewType(Variables.viewType[] targetViewTypes, Variables.XMLObjectType2[] targetObjects2, int tempVar, int posNumber)
        {
            // The index is cleared first, so it stays 0 whenever no area is returned.
            Start.curItem_Global.curTempIndex = 0;

            // The count only sizes the arrays. It includes region 0, which the loop below
            // excludes, so endCounting can be smaller than validItems but never larger.
            int validItems = totValidObjects(targetViewTypes, targetObjects2, tempVar);
            // No matching objects returns 0 without sorting.
            if (validItems == 0)
            {
                return 0;
            }

            int endCounting = 0;
            // Both arrays are 1-based, with stringIndexes holding the object index of each
            // recorded area.
            int[] stringIndexes = new int[validItems + 1];
            double[] biggestArea = new double[validItems + 1];
            double returningValue = 0;

            int counting = 0;
            do
            {
                counting++;
                // Only regions 1 and above that are not flagged are measured.
                int curRegion = XML.XMLObjects.Main.curFile_XML.object2Region[counting];
                if (curRegion >= 1 && !XML.XMLObjects.Main.curFile_XML.regionWrong[curRegion])
                {
                    bool doContinue = false;
                    foreach (Variables.XMLObjectType2 targetType in targetObjects2)
                    {
                        if (targetType != Variables.XMLObjectType2.noValue && targetType == XML.XMLObjects.Main.curFile_XML.objectType2[counting])
                        {
                            doContinue = true;
                        }
                    }
                    if (doContinue)
                    {
                        doContinue = false;
                        XML.XMLObjects.Functions.fromObjectToValues(counting, false, tempVar);
                        foreach (Variables.viewType targetType in targetViewTypes)
                        {
                            if (targetType != Variables.viewType.undefined && targetType == XML.XMLObjects.Main.tempObject[tempVar].viewType)
                            {
                                doContinue = true;
                            }
                        }
                        if (doContinue)
                        {
                            // Area is box width times height taken as magnitudes, so it is never
                            // negative.
                            double surfaceCalc = Math.Abs(XML.XMLObjects.Main.tempObject[tempVar].maxMin[2] - XML.XMLObjects.Main.tempObject[tempVar].maxMin[1]) * Math.Abs(XML.XMLObjects.Main.tempObject[tempVar].maxMin[4] - XML.XMLObjects.Main.tempObject[tempVar].maxMin[3]);
                            endCounting++;
                            biggestArea[endCounting] = surfaceCalc;
                            stringIndexes[endCounting] = counting;
                        }
                    }
                }
            } while (counting < XML.XMLObjects.Main.curFile_XML.object2Count);

            // The areas are sorted by magnitude from largest to smallest, and
            // Start.tempItem.sortIndexArray records where each came from.
            double[] orderedArea = orderDescendently(biggestArea, endCounting, false);
            double currentArea = 0;
            if (endCounting > 0)
            {
                counting = 0;
                do
                {
                    counting++;
                    currentArea = orderedArea[counting];
                    // A posNumber above the number of recorded areas matches no position, so 0 is
                    // returned and curTempIndex stays 0.
                    if (counting == posNumber)
                    {
                        returningValue = currentArea;
                        // sortIndexArray gives the area's recorded position, and stringIndexes
                        // turns that into the object index.
                        Start.curItem_Global.curTempIndex = stringIndexes[Start.tempItem.sortIndexArray[counting]];
                        break;
                    }
                } while (counting < endCounting);
            }
            return returningValue;
        }
        /// <summary>
        /// True when a valid circle object matches targetCoords on centre and radius within 1%. The
        /// circle must be in targetViewType, or be a top circle when the target is any other view.
        /// </summary>
        public static bool coordsAssociatedToValidRegion(double[] targetCoords, Variables.viewType targetViewType, int tempVar)
        {
            bool returningValue = false;
            int counting = 0;
            do
            {
                counting++;
                int regionIndex = XML.XMLObjects.Main.curFile_XML.object2Region[counting];
                if (regionIndex >= 1 && !XML.XMLObjects.Main.curFile_XML.regionWrong[regionIndex])
                {
                    if (XML.XMLObjects.Main.curFile_XML.objectType2[counting] == Variables.XMLObjectType2.circle)
                    {
                        XML.XMLObjects.Functions.fromObjectToValues(counting, false, tempVar);
                        // Top circles can serve any view, but a top target accepts only top
                        // circles.
                        if (XML.XMLObjects.Main.tempObject[tempVar].viewType == targetViewType || (targetViewType != Variables.viewType.top && XML.XMLObjects.Main.tempObject[tempVar].viewType == Variables.viewType.top))
                        {
                            bool coordsAreSimilar = true;
                            int j = 0;
                            do
                            {
                                j++;
                                if (!comparingSimilarVals(targetCoords[j], XML.XMLObjects.Main.tempObject[tempVar].coords[j], 0.99))
                                {
                                    coordsAreSimilar = false;
                                    break;
                                }
                            } while (j < 3);
                            if (coordsAreSimilar)
                            {
                                returningValue = true;
                                break;
                            }
                        }
                    }
                }
            } while (counting < XML.XMLObjects.Main.curFile_XML.object2Count);
            return returningValue;
        }
        /// <summary>
        /// Copies the global extents and both stored heights of origViewType's group into
        /// newViewType's group. Groups are top/bottom, front/back and left/right. An origin outside
        /// front/back and left/right reads the top values; a target outside all three groups
        /// changes nothing.
        /// </summary>
        public static void updatingGlobalVariablesViewType(Variables.viewType origViewType, Variables.viewType newViewType)
        {
            // The top group's values are read first as the default source.
            double globalMaxX = XML.XMLObjects.Main.curFile_XML.maxX_TOP;
            double globalMinXY = XML.XMLObjects.Main.curFile_XML.minX_TOP;
            double globalMaxY = XML.XMLObjects.Main.curFile_XML.maxY_TOP;
            double globalMinY = XML.XMLObjects.Main.curFile_XML.minY_TOP;
            double globalMaxStoredHeight = XML.XMLObjects.Main.curFile_XML.maxStoredHeight_TOP;
            double globalMaxStoredHeight2 = XML.XMLObjects.Main.curFile_XML.maxStoredHeight2_TOP;

            // The source group is picked from the origin view and its six values are copied to
            // locals before any field is written.
            if (origViewType == Variables.viewType.front || origViewType == Variables.viewType.back)
            {
                globalMaxX = XML.XMLObjects.Main.curFile_XML.maxX_FRONT;
                globalMinXY = XML.XMLObjects.Main.curFile_XML.minX_FRONT;
                globalMaxY = XML.XMLObjects.Main.curFile_XML.maxY_FRONT;
                globalMinY = XML.XMLObjects.Main.curFile_XML.minY_FRONT;
                globalMaxStoredHeight = XML.XMLObjects.Main.curFile_XML.maxStoredHeight_FRONT;
                globalMaxStoredHeight2 = XML.XMLObjects.Main.curFile_XML.maxStoredHeight2_FRONT;
            }
            else if (origViewType == Variables.viewType.left || origViewType == Variables.viewType.right)
            {
                globalMaxX = XML.XMLObjects.Main.curFile_XML.maxX_LEFT;
                globalMinXY = XML.XMLObjects.Main.curFile_XML.minX_LEFT;
                globalMaxY = XML.XMLObjects.Main.curFile_XML.maxY_LEFT;
                globalMinY = XML.XMLObjects.Main.curFile_XML.minY_LEFT;
                globalMaxStoredHeight = XML.XMLObjects.Main.curFile_XML.maxStoredHeight_LEFT;
                globalMaxStoredHeight2 = XML.XMLObjects.Main.curFile_XML.maxStoredHeight2_LEFT;
            }
            // When both views are in the same group, the values are written back unchanged.
            if (newViewType == Variables.viewType.top || newViewType == Variables.viewType.bottom)
            {
                XML.XMLObjects.Main.curFile_XML.maxX_TOP = globalMaxX;
                XML.XMLObjects.Main.curFile_XML.minX_TOP = globalMinXY;
                XML.XMLObjects.Main.curFile_XML.maxY_TOP = globalMaxY;
                XML.XMLObjects.Main.curFile_XML.minY_TOP = globalMinY;
                XML.XMLObjects.Main.curFile_XML.maxStoredHeight_TOP = globalMaxStoredHeight;
                XML.XMLObjects.Main.curFile_XML.maxStoredHeight2_TOP = globalMaxStoredHeight2;
            }
            else if (newViewType == Variables.viewType.front || newViewType == Variables.viewType.back)
            {
                XML.XMLObjects.Main.curFile_XML.maxX_FRONT = globalMaxX;
                XML.XMLObjects.Main.curFile_XML.minX_FRONT = globalMinXY;
                XML.XMLObjects.Main.curFile_XML.maxY_FRONT = globalMaxY;
                XML.XMLObjects.Main.curFile_XML.minY_FRONT = globalMinY;
                XML.XMLObjects.Main.curFile_XML.maxStoredHeight_FRONT = globalMaxStoredHeight;
                XML.XMLObjects.Main.curFile_XML.maxStoredHeight2_FRONT = globalMaxStoredHeight2;
            }
            else if (newViewType == Variables.viewType.left || newViewType == Variables.viewType.right)
            {
                XML.XMLObjects.Main.curFile_XML.maxX_LEFT = globalMaxX;
                XML.XMLObjects.Main.curFile_XML.minX_LEFT = globalMinXY;
                XML.XMLObjects.Main.curFile_XML.maxY_LEFT = globalMaxY;
                XML.XMLObjects.Main.curFile_XML.minY_LEFT = globalMinY;
                XML.XMLObjects.Main.curFile_XML.maxStoredHeight_LEFT = globalMaxStoredHeight;
                XML.XMLObjects.Main.curFile_XML.maxStoredHeight2_LEFT = globalMaxStoredHeight2;
            }
        }
        /// <summary>
        /// Box of every end point of the straights in a [row, end] table, scanning rows 1 to
        /// GetLength(0) - 1. Rows with a null end are skipped. With no usable row the result is all
        /// zeros rather than unset markers. E.g. rows ("0,0","4,2") and ("1,5","3,-1") give [_, 0,
        /// 4, -1, 5].
        /// </summary>
        public static double[] maxMinGroupStraights(string[,] inputStraights)
        {
            double[] returningArray = new double[4 + 1];
            // The first valid end sets all four extremes, so no unset marker is needed.
            bool isFirstIteration = true;
            int i = 0;
            // The table must have at least two rows, since row 1 is always read.
            do
            {
                i++;
                // Both ends must be present for a row to count.
                if (inputStraights[i, 1] != null && inputStraights[i, 2] != null)
                {
                    int ii = 0;
                    do
                    {
                        ii++;
                        double[] tempArray = valsInStraightString(inputStraights[i, ii]);
                        // valsInStraightString yields 0 for unreadable text, so such an end counts
                        // as the point (0,0).
                        if (isFirstIteration)
                        {
                            returningArray[1] = tempArray[1];
                            returningArray[2] = tempArray[1];
                            returningArray[3] = tempArray[2];
                            returningArray[4] = tempArray[2];
                            isFirstIteration = false;
                        }
                        else
                        {
                            if (tempArray[1] < returningArray[1])
                            {
                                returningArray[1] = tempArray[1];
                            }
                            if (tempArray[1] > returningArray[2])
                            {
                                returningArray[2] = tempArray[1];
                            }
                            if (tempArray[2] < returningArray[3])
                            {
                                returningArray[3] = tempArray[2];
                            }
                            if (tempArray[2] > returningArray[4])
                            {
                                returningArray[4] = tempArray[2];
                            }
                        }
                    } while (ii < 2);
                }
            } while (i < inputStraights.GetLength(0) - 1);
            return returningArray;
        }
        /// <summary>
        /// Counts straights of slot tempVar1 that have a matching straight in slot tempVar2, with
        /// all four end coordinates similar at comparisonsRatio in the same order. A reversed
        /// straight does not match. Each straight of the first slot is counted at most once.
        /// </summary>
        public static int commonStraightsSplines(int tempVar1, int tempVar2, double comparisonsRatio, bool considerSplines)
        {
            int countStraightsSplines;
            // Arcs bundles keep their straights in arcStraight_vals, so each slot's table and
            // count are chosen by its own type.
            int t1_straCount = XML.XMLObjects.Main.tempObject[tempVar1].straightsCount;
            string[,] t1_straData = XML.XMLObjects.Main.tempObject[tempVar1].straights;
            if (XML.XMLObjects.Main.tempObject[tempVar1].objectType2 == Variables.XMLObjectType2.arcsbundle)
            {
                t1_straCount = XML.XMLObjects.Main.tempObject[tempVar1].arcStraight_count;
                t1_straData = XML.XMLObjects.Main.tempObject[tempVar1].arcStraight_vals;
            }
            int t2_straCount = XML.XMLObjects.Main.tempObject[tempVar2].straightsCount;
            string[,] t2_straData = XML.XMLObjects.Main.tempObject[tempVar2].straights;
            if (XML.XMLObjects.Main.tempObject[tempVar2].objectType2 == Variables.XMLObjectType2.arcsbundle)
            {
                t2_straCount = XML.XMLObjects.Main.tempObject[tempVar2].arcStraight_count;
                t2_straData = XML.XMLObjects.Main.tempObject[tempVar2].arcStraight_vals;
            }

            countStraightsSplines = 0;
            // Straights are scanned from 1 to the first slot's count; the do-while reads row 1
            // even when the count is 0.
            int countStr1 = 0;
            do
            {
                countStr1++;
                double[] s1_Vals;
                double[] s1e_Vals;
                int countStr2;
                double[] s2_Vals;
                double[] s2e_Vals;
                string[] straight1 = new string[3];
                // Resizing to the same length leaves the three-slot array as created; index 0 is
                // set to "" and the ends go in 1 and 2.
                Array.Resize(ref straight1, 2 + 1);
                straight1[0] = "";
                straight1[1] = t1_straData[countStr1, 1];
                straight1[2] = t1_straData[countStr1, 2];
                // continue in a do-while jumps to the loop condition, so an invalid straight is
                // skipped without stopping the scan.
                if (!Common.Calcs.Straights.straightIsValid(straight1))
                {
                    continue;
                }
                s1_Vals = valsInStraightString(t1_straData[countStr1, 1]);
                s1e_Vals = valsInStraightString(t1_straData[countStr1, 2]);
                countStr2 = 0;
                do
                {
                    countStr2++;
                    string[] straight2 = new string[3];
                    Array.Resize(ref straight2, 2 + 1);
                    straight2[0] = "";
                    straight2[1] = t2_straData[countStr2, 1];
                    straight2[2] = t2_straData[countStr2, 2];
                    if (!Common.Calcs.Straights.straightIsValid(straight2))
                    {
                        continue;
                    }
                    s2_Vals = valsInStraightString(t2_straData[countStr2, 1]);
                    s2e_Vals = valsInStraightString(t2_straData[countStr2, 2]);
                    // Start matches start and end matches end; e.g. (0,0)-(5,5) and (5,5)-(0,0)
                    // are not counted.
                    if (comparingSimilarVals(s1_Vals[1], s2_Vals[1], comparisonsRatio) && comparingSimilarVals(s1_Vals[2], s2_Vals[2], comparisonsRatio) && comparingSimilarVals(s1e_Vals[1], s2e_Vals[1], comparisonsRatio) && comparingSimilarVals(s1e_Vals[2], s2e_Vals[2], comparisonsRatio))
                    {
                        countStraightsSplines++;
                        // The first match ends the inner search, so duplicates in the second slot
                        // do not inflate the count.
                        break;
                    }
                } while (countStr2 < t2_straCount);
            } while (countStr1 < t1_straCount);
            return countStraightsSplines;
        }
        /// <summary>
        /// Rebuilds every global per-view extent from scratch. All twelve fields are reset to unset
        /// and then widened with each valid object through the two-argument overload, which loads
        /// each object into slot tempVar.
        /// </summary>
        public static void updateGlobalMaxMinXY(int tempVar)
        {
            // Clearing dontUpdate first guarantees that the per-object calls below are not
            // skipped.
            Start.curItem_Global.dontUpdate = false;
            // Resetting to -1111 lets the first object of each group set its extents directly.
            XML.XMLObjects.Main.curFile_XML.minX_TOP = -1111;
            XML.XMLObjects.Main.curFile_XML.maxX_TOP = -1111;
            XML.XMLObjects.Main.curFile_XML.minY_TOP = -1111;
            XML.XMLObjects.Main.curFile_XML.maxY_TOP = -1111;
            XML.XMLObjects.Main.curFile_XML.minX_LEFT = -1111;
            XML.XMLObjects.Main.curFile_XML.maxX_LEFT = -1111;
            XML.XMLObjects.Main.curFile_XML.minY_LEFT = -1111;
            XML.XMLObjects.Main.curFile_XML.maxY_LEFT = -1111;
            XML.XMLObjects.Main.curFile_XML.minX_FRONT = -1111;
            XML.XMLObjects.Main.curFile_XML.maxX_FRONT = -1111;
            XML.XMLObjects.Main.curFile_XML.minY_FRONT = -1111;
            XML.XMLObjects.Main.curFile_XML.maxY_FRONT = -1111;
            // Only objects in region 1 or above and not flagged wrong contribute.
            int i = 0;
            do
            {
                i++;
                int curRegion = XML.XMLObjects.Main.curFile_XML.object2Region[i];
                if (curRegion >= 1 && XML.XMLObjects.Main.curFile_XML.regionWrong[curRegion] == false)
                {
                    updateGlobalMaxMinXY(i, tempVar);
                }
            } while (i < XML.XMLObjects.Main.curFile_XML.object2Count);
        }
        /// <summary>
        /// Rebuilds the stored heights of each view group from the relative heights of valid
        /// objects. maxStoredHeight_* becomes the largest relative height in the group.
        /// maxStoredHeight2_* starts at the first value and then takes each earlier maximum when it
        /// is overtaken. E.g. heights 3, 5, 8 give 8 and 5, while 8, 5, 3 give 8 and 8.
        /// </summary>
        public static void updateGlobalMaxMinHeights(int tempVar)
        {
            // All six fields start unset so the first object of each group sets them directly.
            XML.XMLObjects.Main.curFile_XML.maxStoredHeight_TOP = -1111;
            XML.XMLObjects.Main.curFile_XML.maxStoredHeight2_TOP = -1111;
            XML.XMLObjects.Main.curFile_XML.maxStoredHeight_FRONT = -1111;
            XML.XMLObjects.Main.curFile_XML.maxStoredHeight2_FRONT = -1111;
            XML.XMLObjects.Main.curFile_XML.maxStoredHeight_LEFT = -1111;
            XML.XMLObjects.Main.curFile_XML.maxStoredHeight2_LEFT = -1111;
            int i = 0;
            do
            {
                i++;
                int curRegion = XML.XMLObjects.Main.curFile_XML.object2Region[i];
                if (curRegion >= 1 && XML.XMLObjects.Main.curFile_XML.regionWrong[curRegion] == false)
                {
                    // Heights come from the region's stored strings; index 1 is the relative
                    // height.
                    string[] currentHeights = heightsForARegion(curRegion);
                    // Missing or unreadable height text parses as 0 and then takes part in the
                    // maximum.
                    double currentHeight = convertToDouble(currentHeights[1]);
                    XML.XMLObjects.Functions.fromObjectToValues(i, false, tempVar);
                    if (XML.XMLObjects.Main.tempObject[tempVar].viewType == Variables.viewType.top || XML.XMLObjects.Main.tempObject[tempVar].viewType == Variables.viewType.bottom)
                    {
                        // tempDouble keeps the maximum from before this object, so the code can
                        // tell whether this object raised it.
                        double tempDouble = XML.XMLObjects.Main.curFile_XML.maxStoredHeight_TOP;
                        if (XML.XMLObjects.Main.curFile_XML.maxStoredHeight_TOP == -1111)
                        {
                            XML.XMLObjects.Main.curFile_XML.maxStoredHeight_TOP = currentHeight;
                        }
                        else if (currentHeight > XML.XMLObjects.Main.curFile_XML.maxStoredHeight_TOP)
                        {
                            XML.XMLObjects.Main.curFile_XML.maxStoredHeight_TOP = currentHeight;
                        }
                        // The second height copies the first maximum when it is still unset.
                        if (XML.XMLObjects.Main.curFile_XML.maxStoredHeight2_TOP == -1111)
                        {
                            XML.XMLObjects.Main.curFile_XML.maxStoredHeight2_TOP = XML.XMLObjects.Main.curFile_XML.maxStoredHeight_TOP;
                        }
                        else
                        {
                            // tempDouble2 is the current height unless the maximum just changed,
                            // in which case it becomes the overtaken maximum.
                            double tempDouble2 = currentHeight;
                            // E.g. with maximum 5 and a new height 8, tempDouble2 is 5, which
                            // replaces a smaller second height.
                            if (tempDouble != XML.XMLObjects.Main.curFile_XML.maxStoredHeight_TOP)
                                tempDouble2 = tempDouble;
                            if (tempDouble2 == -1111)
                            {
                                XML.XMLObjects.Main.curFile_XML.maxStoredHeight2_TOP = tempDouble2;
                            }
                            else if (tempDouble2 > XML.XMLObjects.Main.curFile_XML.maxStoredHeight2_TOP)
                            {
                                XML.XMLObjects.Main.curFile_XML.maxStoredHeight2_TOP = tempDouble2;
                            }
                        }
                    }
                    else if (XML.XMLObjects.Main.tempObject[tempVar].viewType == Variables.viewType.front || XML.XMLObjects.Main.tempObject[tempVar].viewType == Variables.viewType.back)
                    {
                        double tempDouble = XML.XMLObjects.Main.curFile_XML.maxStoredHeight_FRONT;
                        if (XML.XMLObjects.Main.curFile_XML.maxStoredHeight_FRONT == -1111)
                        {
                            XML.XMLObjects.Main.curFile_XML.maxStoredHeight_FRONT = currentHeight;
                        }
                        else if (currentHeight > XML.XMLObjects.Main.curFile_XML.maxStoredHeight_FRONT)
                        {
                            XML.XMLObjects.Main.curFile_XML.maxStoredHeight_FRONT = currentHeight;
                        }
                        if (XML.XMLObjects.Main.curFile_XML.maxStoredHeight2_FRONT == -1111)
                        {
                            XML.XMLObjects.Main.curFile_XML.maxStoredHeight2_FRONT = XML.XMLObjects.Main.curFile_XML.maxStoredHeight_FRONT;
                        }
                        else
                        {
                            double tempDouble2 = currentHeight;
                            if (tempDouble != XML.XMLObjects.Main.curFile_XML.maxStoredHeight_FRONT)
                                tempDouble2 = tempDouble;
                            if (tempDouble2 == -1111)
                            {
                                XML.XMLObjects.Main.curFile_XML.maxStoredHeight2_FRONT = tempDouble2;
                            }
                            else if (tempDouble2 > XML.XMLObjects.Main.curFile_XML.maxStoredHeight2_FRONT)
                            {
                                XML.XMLObjects.Main.curFile_XML.maxStoredHeight2_FRONT = tempDouble2;
                            }
                        }
                    }
                    else if (XML.XMLObjects.Main.tempObject[tempVar].viewType == Variables.viewType.left || XML.XMLObjects.Main.tempObject[tempVar].viewType == Variables.viewType.right)
                    {
                        double tempDouble = XML.XMLObjects.Main.curFile_XML.maxStoredHeight_LEFT;
                        if (XML.XMLObjects.Main.curFile_XML.maxStoredHeight_LEFT == -1111)
                        {
                            XML.XMLObjects.Main.curFile_XML.maxStoredHeight_LEFT = currentHeight;
                        }
                        else if (currentHeight > XML.XMLObjects.Main.curFile_XML.maxStoredHeight_LEFT)
                        {
                            XML.XMLObjects.Main.curFile_XML.maxStoredHeight_LEFT = currentHeight;
                        }
                        if (XML.XMLObjects.Main.curFile_XML.maxStoredHeight2_LEFT == -1111)
                        {
                            XML.XMLObjects.Main.curFile_XML.maxStoredHeight2_LEFT = XML.XMLObjects.Main.curFile_XML.maxStoredHeight_LEFT;
                        }
                        else
                        {
                            double tempDouble2 = currentHeight;
                            if (tempDouble != XML.XMLObjects.Main.curFile_XML.maxStoredHeight_LEFT)
                                tempDouble2 = tempDouble;
                            if (tempDouble2 == -1111)
                            {
                                XML.XMLObjects.Main.curFile_XML.maxStoredHeight2_LEFT = tempDouble2;
                            }
                            else if (tempDouble2 > XML.XMLObjects.Main.curFile_XML.maxStoredHeight2_LEFT)
                            {
                                XML.XMLObjects.Main.curFile_XML.maxStoredHeight2_LEFT = tempDouble2;
                            }
                        }
                    }
                }
            } while (i < XML.XMLObjects.Main.curFile_XML.object2Count);
        }
        /// <summary>
        /// Returns the largest magnitude of absolute plus relative height among valid objects whose
        /// box strictly spans the range limitVals[1] to limitVals[2]. valuesInX tests along X,
        /// otherwise along Y. The loop does not check the view type; every valid object is tested.
        /// No spanning object gives 0.
        /// </summary>
        public static double returnHeightCertainTOPObject(double[] limitVals, bool valuesInX, int tempVar)
        {
            //Returns the biggest RAW height of TOP objects whose extremes are contained within the mention limit			
            double tempValue = 0;
            // The array has a slot for every object, so the match count can never exceed it.
            double[] tempHeights = new double[XML.XMLObjects.Main.curFile_XML.object2Count + 1];
            int totMatches = 0;
            int j = 0;
            do
            {
                j++;
                int tempGobInd = XML.XMLObjects.Main.curFile_XML.object2Region[j];
                // Objects in region 0 or below, or flagged wrong, are skipped before any load.
                if (tempGobInd >= 1 && XML.XMLObjects.Main.curFile_XML.regionWrong[tempGobInd] == false)
                {
                    XML.XMLObjects.Functions.fromObjectToValues(j, false, tempVar);
                    bool valuesAreInLimit = false;
                    // Spanning is strict on both sides. E.g. limits 2 to 8 are spanned by box X
                    // [0,10] but not by [2,10].
                    if (valuesInX)
                    {
                        if (XML.XMLObjects.Main.tempObject[tempVar].maxMin[1] < limitVals[1] && XML.XMLObjects.Main.tempObject[tempVar].maxMin[2] > limitVals[2])
                        {
                            valuesAreInLimit = true;
                        }
                    }
                    else if (XML.XMLObjects.Main.tempObject[tempVar].maxMin[3] < limitVals[1] && XML.XMLObjects.Main.tempObject[tempVar].maxMin[4] > limitVals[2])
                    {
                        // The Y test uses limitVals[1] and [2] as the Y range.
                        valuesAreInLimit = true;
                    }
                    if (valuesAreInLimit)
                    {
                        string[] tempHeights2 = heightsForARegion(tempGobInd);
                        // Index 0 of the region's heights is absolute and 1 relative; their sum is
                        // stored.
                        double tempVal = convertToDouble(tempHeights2[0]) + convertToDouble(tempHeights2[1]);
                        totMatches++;
                        tempHeights[totMatches] = tempVal;
                    }
                }
            } while (j < XML.XMLObjects.Main.curFile_XML.object2Count);

            // One match returns its magnitude; several return the largest magnitude, e.g. sums -12
            // and 7 give 12.
            if (totMatches == 1)
            {
                tempValue = Math.Abs(tempHeights[1]);
            }
            else if (totMatches > 1)
            {
                tempValue = 0;
                j = 0;
                do
                {
                    j++;
                    if (Math.Abs(tempHeights[j]) > tempValue)
                    {
                        tempValue = Math.Abs(tempHeights[j]);
                    }
                } while (j < totMatches);
            }
            return tempValue;
        }
        /// <summary>
        /// Sorted box of a single straight given as [_, "x1,y1", "x2,y2"]. An axis whose two values
        /// are within 5% of each other is widened by setting the maximum to 1.01 times the minimum.
        /// E.g. (2,5)-(2,9) gives [_, 2, 2.02, 5, 9].
        /// </summary>
        public static double[] maxMinFromStraightCutting(string[] straight)
        {
            double[] maxMin = new double[5];
            double[] tempStraight1 = valsInStraightString(straight[1]);

            maxMin[1] = tempStraight1[1];
            maxMin[3] = tempStraight1[2];
            tempStraight1 = valsInStraightString(straight[2]);

            maxMin[2] = tempStraight1[1];
            maxMin[4] = tempStraight1[2];

            // The swaps put the smaller value in the min slots whatever the direction of the
            // straight.
            if (maxMin[1] > maxMin[2])
            {
                double tempSwitcher = maxMin[1];
                maxMin[1] = maxMin[2];
                maxMin[2] = tempSwitcher;
            }
            if (maxMin[3] > maxMin[4])
            {
                double tempSwitcher = maxMin[3];
                maxMin[3] = maxMin[4];
                maxMin[4] = tempSwitcher;
            }
            // An upright or flat straight would otherwise have a zero width or height.
            if (comparingSimilarVals(maxMin[1], maxMin[2], 0.95))
            {
                maxMin[2] = 1.01 * maxMin[1];
            }
            if (comparingSimilarVals(maxMin[3], maxMin[4], 0.95))
            {
                maxMin[4] = 1.01 * maxMin[3];
            }
            return maxMin;
        }
        /// <summary>
        /// Box of one arc in an arcs bundle. The whole arc goes through
        /// Common.Calcs.Arcs.updateMaxMinFrom3PointsArc00 first. Wide arcs are then also sampled as
        /// partial arcs sharing the same start: thirds of the move for moves above 180 up to 270,
        /// quarters above 270. E.g. a move of 300 adds partial moves 75, 150 and 225.
        /// </summary>
        public static double[] maxMinFromArcInBundle(int curTempVar, int circleIndex)
        {
            double origStart = XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[circleIndex, 4];
            double origMove = XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[circleIndex, 5];
            // arcVals is a separate five-value copy of the row (index 0 unused), so the partial
            // moves below change the copy and not the row.
            double[] arcVals = { 0, XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[circleIndex, 1], XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[circleIndex, 2], XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[circleIndex, 3], XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[circleIndex, 4], XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[circleIndex, 5] };
            // The box starts fully unset, so the first helper call fills it.
            double[] maxMin = { 0, -1111, -1111, -1111, -1111 };
            // Slot curTempVar + 1 is passed for the helper's own work, leaving the bundle's slot
            // untouched.
            maxMin = Common.Calcs.Arcs.updateMaxMinFrom3PointsArc00(arcVals, maxMin, false, curTempVar + 1);
            double newValue;

            // Moves of magnitude 180 or less are handled by the single call above.
            if (Math.Abs(origMove) > 180 && Math.Abs(origMove) <= 270)
            {
                newValue = origMove / 3;
                arcVals[5] = newValue;
                maxMin = Common.Calcs.Arcs.updateMaxMinFrom3PointsArc00(arcVals, maxMin, false, curTempVar + 1);
                newValue = 2 * origMove / 3;
                arcVals[5] = newValue;
                maxMin = Common.Calcs.Arcs.updateMaxMinFrom3PointsArc00(arcVals, maxMin, false, curTempVar + 1);
            }
            else if (Math.Abs(origMove) > 270)
            {
                // Each partial move is a fraction of the signed move, so the direction of the arc
                // is kept.
                newValue = origMove / 4;
                arcVals[5] = newValue;
                maxMin = Common.Calcs.Arcs.updateMaxMinFrom3PointsArc00(arcVals, maxMin, false, curTempVar + 1);
                newValue = 2 * origMove / 4;
                arcVals[5] = newValue;
                maxMin = Common.Calcs.Arcs.updateMaxMinFrom3PointsArc00(arcVals, maxMin, false, curTempVar + 1);
                newValue = 3 * origMove / 4;
                arcVals[5] = newValue;
                maxMin = Common.Calcs.Arcs.updateMaxMinFrom3PointsArc00(arcVals, maxMin, false, curTempVar + 1);
            }
            // The row's move is written back with the value read at the start, so it leaves this
            // method as it came in.
            XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[circleIndex, 5] = origMove;

            return maxMin;
        }
        /// <summary>
        /// Global extents [_, minX, maxX, minY, maxY] of targetViewType's group. Front/back reads
        /// _FRONT and left/right reads _LEFT; any other view, including undefined, reads _TOP.
        /// </summary>
        public static double[] maxMinStoredXYCurViewType(Variables.viewType targetViewType)
        {
            double[] tempMaxMin = new double[5];
            tempMaxMin[1] = XML.XMLObjects.Main.curFile_XML.minX_TOP;
            tempMaxMin[2] = XML.XMLObjects.Main.curFile_XML.maxX_TOP;
            tempMaxMin[3] = XML.XMLObjects.Main.curFile_XML.minY_TOP;
            tempMaxMin[4] = XML.XMLObjects.Main.curFile_XML.maxY_TOP;
            if (targetViewType == Variables.viewType.front || targetViewType == Variables.viewType.back)
            {
                tempMaxMin[1] = XML.XMLObjects.Main.curFile_XML.minX_FRONT;
                tempMaxMin[2] = XML.XMLObjects.Main.curFile_XML.maxX_FRONT;
                tempMaxMin[3] = XML.XMLObjects.Main.curFile_XML.minY_FRONT;
                tempMaxMin[4] = XML.XMLObjects.Main.curFile_XML.maxY_FRONT;
            }
            else if (targetViewType == Variables.viewType.left || targetViewType == Variables.viewType.right)
            {
                tempMaxMin[1] = XML.XMLObjects.Main.curFile_XML.minX_LEFT;
                tempMaxMin[2] = XML.XMLObjects.Main.curFile_XML.maxX_LEFT;
                tempMaxMin[3] = XML.XMLObjects.Main.curFile_XML.minY_LEFT;
                tempMaxMin[4] = XML.XMLObjects.Main.curFile_XML.maxY_LEFT;
            }

            return tempMaxMin;
        }
        /// <summary>
        /// Replaces unset (-1111) global extents so later arithmetic sees real numbers. An unset
        /// maximum takes the minimum of the same axis, or 0 if that is unset too, and an unset
        /// minimum becomes 0. E.g. minX_TOP 3 with maxX_TOP unset gives both 3.
        /// </summary>
        public static void normalisingMaxMinXYGlobal()
        {
            // Maxima are fixed before minima so that a set minimum can still be copied before the
            // minimum itself is touched.
            if (XML.XMLObjects.Main.curFile_XML.maxX_TOP == -1111)
            {
                XML.XMLObjects.Main.curFile_XML.maxX_TOP = XML.XMLObjects.Main.curFile_XML.minX_TOP;
                if (XML.XMLObjects.Main.curFile_XML.maxX_TOP == -1111)
                    XML.XMLObjects.Main.curFile_XML.maxX_TOP = 0;
            }
            // A minimum left unset after the maximum step becomes 0, so an axis with nothing
            // stored ends as 0 to 0.
            if (XML.XMLObjects.Main.curFile_XML.minX_TOP == -1111)
            {
                XML.XMLObjects.Main.curFile_XML.minX_TOP = 0;
            }
            if (XML.XMLObjects.Main.curFile_XML.maxY_TOP == -1111)
            {
                XML.XMLObjects.Main.curFile_XML.maxY_TOP = XML.XMLObjects.Main.curFile_XML.minY_TOP;
                if (XML.XMLObjects.Main.curFile_XML.maxY_TOP == -1111)
                    XML.XMLObjects.Main.curFile_XML.maxY_TOP = 0;
            }
            if (XML.XMLObjects.Main.curFile_XML.minY_TOP == -1111)
            {
                XML.XMLObjects.Main.curFile_XML.minY_TOP = 0;
            }
            if (XML.XMLObjects.Main.curFile_XML.maxX_FRONT == -1111)
            {
                XML.XMLObjects.Main.curFile_XML.maxX_FRONT = XML.XMLObjects.Main.curFile_XML.minX_FRONT;
                if (XML.XMLObjects.Main.curFile_XML.maxX_FRONT == -1111)
                    XML.XMLObjects.Main.curFile_XML.maxX_FRONT = 0;
            }
            if (XML.XMLObjects.Main.curFile_XML.minX_FRONT == -1111)
            {
                XML.XMLObjects.Main.curFile_XML.minX_FRONT = 0;
            }
            if (XML.XMLObjects.Main.curFile_XML.maxY_FRONT == -1111)
            {
                XML.XMLObjects.Main.curFile_XML.maxY_FRONT = XML.XMLObjects.Main.curFile_XML.minY_FRONT;
                if (XML.XMLObjects.Main.curFile_XML.maxY_FRONT == -1111)
                    XML.XMLObjects.Main.curFile_XML.maxY_FRONT = 0;
            }
            if (XML.XMLObjects.Main.curFile_XML.minY_FRONT == -1111)
            {
                XML.XMLObjects.Main.curFile_XML.minY_FRONT = 0;
            }
            if (XML.XMLObjects.Main.curFile_XML.maxX_LEFT == -1111)
            {
                XML.XMLObjects.Main.curFile_XML.maxX_LEFT = XML.XMLObjects.Main.curFile_XML.minX_LEFT;
                if (XML.XMLObjects.Main.curFile_XML.maxX_LEFT == -1111)
                    XML.XMLObjects.Main.curFile_XML.maxX_LEFT = 0;
            }
            if (XML.XMLObjects.Main.curFile_XML.minX_LEFT == -1111)
            {
                XML.XMLObjects.Main.curFile_XML.minX_LEFT = 0;
            }
            if (XML.XMLObjects.Main.curFile_XML.maxY_LEFT == -1111)
            {
                XML.XMLObjects.Main.curFile_XML.maxY_LEFT = XML.XMLObjects.Main.curFile_XML.minY_LEFT;
                if (XML.XMLObjects.Main.curFile_XML.maxY_LEFT == -1111)
                    XML.XMLObjects.Main.curFile_XML.maxY_LEFT = 0;
            }
            if (XML.XMLObjects.Main.curFile_XML.minY_LEFT == -1111)
            {
                XML.XMLObjects.Main.curFile_XML.minY_LEFT = 0;
            }
        }
        /// <summary>
        /// Lowers a view group's stored height when its highest height in use is far above the
        /// highest height among valid objects. Far means the lower value is under a quarter of the
        /// higher, the 0.25 ratio. The replacement is the second-highest height in use when that is
        /// within the same factor, otherwise the valid-object height; the second stored height is
        /// set to 80% of it. The top/bottom, front/back and left/right groups are handled in turn.
        /// </summary>
        public static void fixingGlobalHeights(int tempVar)
        {
            //This procedure controls that sizes within a model are not too different, to try to fix some globally unusual cases
            double[] tempVals = GartaTia.FinalCorrections.Functions.highestHeightInUse(Variables.viewType.top, tempVar, 1, true);
            // The correction runs only when index 0 of the first lookup result is 0; index 1
            // carries the height used below.
            if (tempVals[0] == 0)
            {
                //Object at highest level
                double m1_1 = tempVals[1];
                tempVals = GartaTia.FinalCorrections.Functions.highestHeightInUse(Variables.viewType.bottom, tempVar, 1, true);
                // The higher index-1 value of the paired views becomes the reference height.
                if (tempVals[1] > m1_1)
                {
                    m1_1 = tempVals[1];
                }

                // The valid-object height the reference is measured against.
                double m1_2 = GartaTia.FinalCorrections.Functions.highestHeightValidObjects(Variables.viewType.top, tempVar);
                if (GartaTia.FinalCorrections.Functions.highestHeightValidObjects(Variables.viewType.top, tempVar) > m1_2)
                {
                    m1_2 = GartaTia.FinalCorrections.Functions.highestHeightValidObjects(Variables.viewType.bottom, tempVar);
                }
                // E.g. a reference of 100 against 10 gives 0.1, below 0.25, so the heights are
                // brought down.
                if (m1_1 > m1_2 && !comparingSimilarVals(m1_1, m1_2, 0.25))
                {
                    //Bring down heights to avoid too big size differences
                    tempVals = GartaTia.FinalCorrections.Functions.highestHeightInUse(Variables.viewType.top, tempVar, 2, true);
                    // The lookup with argument 2 supplies the next candidate height for each view
                    // of the pair.
                    double m2_1 = tempVals[1];
                    tempVals = GartaTia.FinalCorrections.Functions.highestHeightInUse(Variables.viewType.bottom, tempVar, 2, true);
                    if (tempVals[1] > m1_1)
                    {
                        m2_1 = tempVals[1];
                    }

                    // E.g. a candidate of 20 against 10 gives 0.5, so 20 becomes the stored height
                    // and 16 the second stored height.
                    if (comparingSimilarVals(m2_1, m1_2, 0.25))
                    {
                        XML.XMLObjects.Main.curFile_XML.maxStoredHeight_TOP = m2_1;
                        // The second stored height is always 80% of the new first one.
                        XML.XMLObjects.Main.curFile_XML.maxStoredHeight2_TOP = (0.8 * m2_1);
                    }
                    else
                    {
                        XML.XMLObjects.Main.curFile_XML.maxStoredHeight_TOP = m1_2;
                        XML.XMLObjects.Main.curFile_XML.maxStoredHeight2_TOP = (0.8 * m1_2);
                    }
                }
            }

            // Same procedure for the front and back views, writing the _FRONT stored heights.
            tempVals = GartaTia.FinalCorrections.Functions.highestHeightInUse(Variables.viewType.front, tempVar, 1, true);
            if (tempVals[0] == 0)
            {
                //Object at highest level
                double m2_1 = tempVals[1];
                tempVals = GartaTia.FinalCorrections.Functions.highestHeightInUse(Variables.viewType.back, tempVar, 1, true);
                if (tempVals[1] > m2_1)
                {
                    m2_1 = tempVals[1];
                }

                double m2_2 = GartaTia.FinalCorrections.Functions.highestHeightValidObjects(Variables.viewType.front, tempVar);
                if (GartaTia.FinalCorrections.Functions.highestHeightValidObjects(Variables.viewType.front, tempVar) > m2_2)
                {
                    m2_2 = GartaTia.FinalCorrections.Functions.highestHeightValidObjects(Variables.viewType.back, tempVar);
                }
                if (m2_1 > m2_2 && !comparingSimilarVals(m2_1, m2_2, 0.25))
                {
                    //Bring down heights to avoid too big size differences
                    tempVals = GartaTia.FinalCorrections.Functions.highestHeightInUse(Variables.viewType.front, tempVar, 2, true);
                    double tempVal3 = tempVals[1];
                    tempVals = GartaTia.FinalCorrections.Functions.highestHeightInUse(Variables.viewType.back, tempVar, 2, true);
                    if (tempVals[1] > m2_1)
                    {
                        tempVal3 = tempVals[1];
                    }

                    if (comparingSimilarVals(tempVal3, m2_2, 0.25))
                    {
                        XML.XMLObjects.Main.curFile_XML.maxStoredHeight_FRONT = tempVal3;
                        XML.XMLObjects.Main.curFile_XML.maxStoredHeight2_FRONT = (0.8 * tempVal3);
                    }
                    else
                    {
                        XML.XMLObjects.Main.curFile_XML.maxStoredHeight_FRONT = m2_2;
                        XML.XMLObjects.Main.curFile_XML.maxStoredHeight2_FRONT = (0.8 * m2_2);
                    }
                }
            }

            // Same procedure for the left and right views, writing the _LEFT stored heights.
            tempVals = GartaTia.FinalCorrections.Functions.highestHeightInUse(Variables.viewType.left, tempVar, 1, true);
            if (tempVals[0] == 0)
            {
                //Object at highest level
                double m3_1 = tempVals[1];
                tempVals = GartaTia.FinalCorrections.Functions.highestHeightInUse(Variables.viewType.right, tempVar, 1, true);
                if (tempVals[1] > m3_1)
                {
                    m3_1 = tempVals[1];
                }

                double m3_2 = GartaTia.FinalCorrections.Functions.highestHeightValidObjects(Variables.viewType.left, tempVar);
                if (GartaTia.FinalCorrections.Functions.highestHeightValidObjects(Variables.viewType.left, tempVar) > m3_2)
                {
                    m3_2 = GartaTia.FinalCorrections.Functions.highestHeightValidObjects(Variables.viewType.right, tempVar);
                }
                if (m3_1 > m3_2 && !comparingSimilarVals(m3_1, m3_2, 0.25))
                {
                    //Bring down heights to avoid too big size differences
                    tempVals = GartaTia.FinalCorrections.Functions.highestHeightInUse(Variables.viewType.left, tempVar, 2, true);
                    double tempVal3 = tempVals[1];
                    tempVals = GartaTia.FinalCorrections.Functions.highestHeightInUse(Variables.viewType.right, tempVar, 2, true);
                    if (tempVals[1] > m3_1)
                    {
                        tempVal3 = tempVals[1];
                    }

                    if (comparingSimilarVals(tempVal3, m3_2, 0.25))
                    {
                        XML.XMLObjects.Main.curFile_XML.maxStoredHeight_LEFT = tempVal3;
                        XML.XMLObjects.Main.curFile_XML.maxStoredHeight2_LEFT = (0.8 * tempVal3);
                    }
                    else
                    {
                        XML.XMLObjects.Main.curFile_XML.maxStoredHeight_LEFT = m3_2;
                        XML.XMLObjects.Main.curFile_XML.maxStoredHeight2_LEFT = (0.8 * m3_2);
                    }
                }
            }
        }
        /// <summary>
        /// Recomputes slot curTempVar's box from its own elements. Arcs bundles use their arcs,
        /// straights and splines; circles are skipped and end with a zero box; any other type uses
        /// straights and splines. Entries still unset at the end become 0, so a bundle with nothing
        /// valid ends as [_, 0, 0, 0, 0].
        /// </summary>
        public static void tempMaxMinArray(int curTempVar)
        {
            //This function gets max and min X & Y from a bundle of items
            int i = 0;
            // A fresh array is assigned, so any array previously shared with the slot's maxMin
            // keeps its old values.
            XML.XMLObjects.Main.tempObject[curTempVar].maxMin = new double[]{ 0, -1111, -1111, -1111, -1111 };

            // Arcs bundles keep their elements in the arc tables rather than in straights and
            // splines.
            if (XML.XMLObjects.Main.tempObject[curTempVar].objectType2 == Variables.XMLObjectType2.arcsbundle)
            {
                do
                {
                    i++;
                    // Arcs need a non-zero radius (index 3) and move (index 5). Row 1 is read even
                    // when arcCircle_count is 0, and an empty row fails this test.
                    if (XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[i, 3] != 0 && XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[i, 5] != 0)
                    {
                        Common.Calcs.Arcs.updateMaxMinFrom3PointsArc(curTempVar, i, XML.XMLObjects.Main.tempObject[curTempVar].maxMin, true);
                    }
                } while (i < XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_count);

                // Straights are only scanned when the count is positive, unlike arcs.
                if (XML.XMLObjects.Main.tempObject[curTempVar].arcStraight_count > 0)
                {
                    i = 0;
                    do
                    {
                        i++;
                        // Each straight is packed as [_, start, end] for the validity check and
                        // the end-point scan.
                        string[] straight = new string[3];
                        Array.Resize(ref straight, 2 + 1);
                        straight[0] = "";
                        straight[1] = XML.XMLObjects.Main.tempObject[curTempVar].arcStraight_vals[i, 1];
                        straight[2] = XML.XMLObjects.Main.tempObject[curTempVar].arcStraight_vals[i, 2];
                        if (Common.Calcs.Straights.straightIsValid(straight))
                        {
                            // Each straight's two ends build their own box first, which is then
                            // merged into the slot's box.
                            double[] tempArray = { 0, -1111, -1111, -1111, -1111 };
                            int j = 0;
                            do
                            {
                                j++;
                                tempArray = maxMinFromString(straight[j], tempArray);
                            } while (j < 2);
                            // updatingMaxMin changes the slot's array in place and returns the
                            // same reference.
                            XML.XMLObjects.Main.tempObject[curTempVar].maxMin = updatingMaxMin(tempArray, XML.XMLObjects.Main.tempObject[curTempVar].maxMin);
                        }
                    } while (i < XML.XMLObjects.Main.tempObject[curTempVar].arcStraight_count);
                }
                // Splines contribute all four of their stored points, so the box follows the
                // points rather than the drawn curve.
                if (XML.XMLObjects.Main.tempObject[curTempVar].arcSpline_count > 0)
                {
                    i = 0;
                    do
                    {
                        i++;
                        string[] spline = new string[5];
                        Array.Resize(ref spline, 4 + 1);
                        spline[0] = "";
                        spline[1] = XML.XMLObjects.Main.tempObject[curTempVar].arcSpline_vals[i, 1];
                        spline[2] = XML.XMLObjects.Main.tempObject[curTempVar].arcSpline_vals[i, 2];
                        spline[3] = XML.XMLObjects.Main.tempObject[curTempVar].arcSpline_vals[i, 3];
                        spline[4] = XML.XMLObjects.Main.tempObject[curTempVar].arcSpline_vals[i, 4];
                        if (Common.Calcs.Splines.splineIsValid(spline))
                        {
                            double[] tempArray = { 0, -1111, -1111, -1111, -1111 };
                            int j = 0;
                            do
                            {
                                j++;
                                tempArray = maxMinFromString(spline[j], tempArray);
                            } while (j < 4);
                            XML.XMLObjects.Main.tempObject[curTempVar].maxMin = updatingMaxMin(tempArray, XML.XMLObjects.Main.tempObject[curTempVar].maxMin);
                        }
                    } while (i < XML.XMLObjects.Main.tempObject[curTempVar].arcSpline_count);
                }
            }
            else if (XML.XMLObjects.Main.tempObject[curTempVar].objectType2 != Variables.XMLObjectType2.circle)
            {
                // Circles are excluded, so their box is left to the zero fill below.
                if (XML.XMLObjects.Main.tempObject[curTempVar].straightsCount > 0)
                {
                    i = 0;
                    do
                    {
                        i++;
                        string[] straight = new string[3];
                        Array.Resize(ref straight, 2 + 1);
                        straight[0] = "";
                        straight[1] = XML.XMLObjects.Main.tempObject[curTempVar].straights[i, 1];
                        straight[2] = XML.XMLObjects.Main.tempObject[curTempVar].straights[i, 2];
                        if (Common.Calcs.Straights.straightIsValid(straight))
                        {
                            double[] tempArray = { 0, -1111, -1111, -1111, -1111 };
                            int j = 0;
                            do
                            {
                                j++;
                                tempArray = maxMinFromString(straight[j], tempArray);
                            } while (j < 2);
                            XML.XMLObjects.Main.tempObject[curTempVar].maxMin = updatingMaxMin(tempArray, XML.XMLObjects.Main.tempObject[curTempVar].maxMin);
                        }
                    } while (i < XML.XMLObjects.Main.tempObject[curTempVar].straightsCount);
                }
                if (XML.XMLObjects.Main.tempObject[curTempVar].splinesCount > 0)
                {
                    i = 0;
                    do
                    {
                        i++;
                        string[] spline = new string[5];
                        Array.Resize(ref spline, 4 + 1);
                        spline[0] = "";
                        spline[1] = XML.XMLObjects.Main.tempObject[curTempVar].splines[i, 1];
                        spline[2] = XML.XMLObjects.Main.tempObject[curTempVar].splines[i, 2];
                        spline[3] = XML.XMLObjects.Main.tempObject[curTempVar].splines[i, 3];
                        spline[4] = XML.XMLObjects.Main.tempObject[curTempVar].splines[i, 4];
                        if (Common.Calcs.Splines.splineIsValid(spline))
                        {
                            double[] tempArray = { 0, -1111, -1111, -1111, -1111 };
                            int j = 0;
                            do
                            {
                                j++;
                                tempArray = maxMinFromString(spline[j], tempArray);
                            } while (j < 4);
                            XML.XMLObjects.Main.tempObject[curTempVar].maxMin = updatingMaxMin(tempArray, XML.XMLObjects.Main.tempObject[curTempVar].maxMin);
                        }
                    } while (i < XML.XMLObjects.Main.tempObject[curTempVar].splinesCount);
                }
            }
            // Positions 1 to 4 are checked; any still unset becomes 0.
            i = 0;
            do
            {
                i++;
                if (XML.XMLObjects.Main.tempObject[curTempVar].maxMin[i] == -1111)
                    XML.XMLObjects.Main.tempObject[curTempVar].maxMin[i] = 0;
            } while (i < 4);
        }
        /// <summary>
        /// True when one element of slot curTempVar, picked by curItem and curIndex, has a similar
        /// counterpart in slot targetTempVar. Straights use twoStraightsAreSimilar. Circles and
        /// arcs use twoCirclesAreSimilar, or a centre-only match when justCoords12 is set. For
        /// circle matches the matched radius is left in Start.curItem_Global.curTempVal.
        /// </summary>
        public static bool itemInbundle(int curTempVar, Variables.XMLObjectType2 curObject2, Variables.XMLObjectType1 curItem, int curIndex, int targetTempVar, double comparisonRatio, bool justCoords12)
        {
            bool returningBoolean = false;
            // The shared value is cleared first, so it is 0 unless a circle match sets it.
            Start.curItem_Global.curTempVal = 0;
            int i = 0;
            // Straight case: the straight is read from straights, or from arcStraight_vals when
            // curObject2 is an arcs bundle.
            if (curItem == Variables.XMLObjectType1.straight)
            {
                string[] currentStraight = new string[3];
                Array.Resize(ref currentStraight, 2 + 1);
                currentStraight[0] = "";
                currentStraight[1] = XML.XMLObjects.Main.tempObject[curTempVar].straights[curIndex, 1];
                currentStraight[2] = XML.XMLObjects.Main.tempObject[curTempVar].straights[curIndex, 2];
                // curObject2 describes slot curTempVar and decides which of its tables holds the
                // element.
                if (curObject2 == Variables.XMLObjectType2.arcsbundle)
                {
                    currentStraight[1] = XML.XMLObjects.Main.tempObject[curTempVar].arcStraight_vals[curIndex, 1];
                    currentStraight[2] = XML.XMLObjects.Main.tempObject[curTempVar].arcStraight_vals[curIndex, 2];
                }

                // An invalid starting straight cannot match anything and returns false at once.
                if (!Common.Calcs.Straights.straightIsValid(currentStraight))
                {
                    return false;
                }

                // The comparison table defaults to the straights of the target slot, with the
                // target slot's count.
                int curStraightsCount = XML.XMLObjects.Main.tempObject[targetTempVar].straightsCount;
                string[,] curStraights = XML.XMLObjects.Main.tempObject[targetTempVar].straights;

                if (XML.XMLObjects.Main.tempObject[targetTempVar].objectType2 == Variables.XMLObjectType2.arcsbundle)
                {
                    curStraights = XML.XMLObjects.Main.tempObject[curTempVar].arcStraight_vals;
                    curStraightsCount = XML.XMLObjects.Main.tempObject[targetTempVar].arcStraight_count;
                }
                // The loop runs up to the count at least once; an invalid entry returns false and
                // the first similar pair returns true.
                do
                {
                    i++;
                    string[] straight2 = new string[3];
                    Array.Resize(ref straight2, 2 + 1);
                    straight2[0] = "";
                    straight2[1] = curStraights[curIndex, 1];
                    straight2[2] = curStraights[curIndex, 2];
                    if (!Common.Calcs.Straights.straightIsValid(straight2))
                    {
                        return false;
                    }
                    // comparisonRatio is passed straight to the similarity test.
                    if (XML.ObjectsType1.Similarity.twoStraightsAreSimilar(currentStraight, straight2, comparisonRatio))
                    {
                        return true;
                    }
                } while (i < curStraightsCount);
            }
            else if (curItem == Variables.XMLObjectType1.circle || curItem == Variables.XMLObjectType1.arc)
            {
                // Circles and arcs are only searched when the target slot is an arcs bundle with
                // at least one arc.
                if (XML.XMLObjects.Main.tempObject[targetTempVar].objectType2 == Variables.XMLObjectType2.arcsbundle && XML.XMLObjects.Main.tempObject[targetTempVar].arcCircle_count > 0)
                {
                    // For an arcs bundle source, the arc at curIndex is copied into the source
                    // slot's coords 1 to 3, overwriting what the slot held there.
                    if (curObject2 == Variables.XMLObjectType2.arcsbundle)
                    {
                        int j = 0;
                        do
                        {
                            j++;
                            XML.XMLObjects.Main.tempObject[curTempVar].coords[j] = XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[curIndex, j];
                        } while (j < 3);
                    }
                    // Target arcs are scanned from 1 to arcCircle_count as [_, x, y, radius].
                    do
                    {
                        i++;
                        double[] curCoords = { 0, XML.XMLObjects.Main.tempObject[targetTempVar].arcCircle_vals[i, 1], XML.XMLObjects.Main.tempObject[targetTempVar].arcCircle_vals[i, 2], XML.XMLObjects.Main.tempObject[targetTempVar].arcCircle_vals[i, 3] };
                        // A full circle match on centre and radius is tried first.
                        if (XML.ObjectsType1.Similarity.twoCirclesAreSimilar(curCoords, XML.XMLObjects.Main.tempObject[curTempVar].coords, comparisonRatio))
                        {
                            // The matched target radius is published before returning.
                            Start.curItem_Global.curTempVal = curCoords[3];
                            return true;
                        }
                        // With justCoords12, a match on centre x and y alone is enough, e.g.
                        // centres (5,5) with radii 2 and 9.
                        if (justCoords12)
                        {
                            if (comparingSimilarVals(curCoords[1], XML.XMLObjects.Main.tempObject[curTempVar].coords[1], comparisonRatio) && comparingSimilarVals(curCoords[2], XML.XMLObjects.Main.tempObject[curTempVar].coords[2], comparisonRatio))
                            {
                                Start.curItem_Global.curTempVal = curCoords[3];
                                return true;
                            }
                        }
                    } while (i < XML.XMLObjects.Main.tempObject[targetTempVar].arcCircle_count);
                }
            }
            return returningBoolean;
        }
        /// <summary>
        /// Maps an angle in degrees to a side view. Angles from 135 up to 225 give left, from 45 up
        /// to 135 back, below 45 or from 315 right, and from 225 up to 315 front. E.g. 450 becomes
        /// 90 and gives back; -90 becomes 270 and gives front.
        /// </summary>
        public static Variables.viewType viewTypeFromTOPAngle(double angle)
        {
            Variables.viewType returningViewType = Variables.viewType.undefined;
            // Values above 360 are reduced in steps of 360, so 720 becomes 360, not 0.
            if (angle > 360)
            {
                do
                {
                    angle -= 360;
                } while (angle > 360);
            }
            // 0 is treated as 360, which falls in the right range.
            if (angle == 0)
            {
                angle = 360;
            }
            else if (angle < 0)
            {
                angle += 360;
            }

            // Negative angles get a single +360, so -400 becomes -40, which is below 45 and gives
            // right.
            if (angle < 225 && angle >= 135)
            {
                returningViewType = Variables.viewType.left;
            }
            else if (angle < 135 && angle >= 45)
            {
                returningViewType = Variables.viewType.back;
            }
            else if ((angle < 45 || angle >= 315))
            {
                returningViewType = Variables.viewType.right;
            }
            else if (angle < 315)
            {
                // Only 225 up to 315 reaches this branch, so every input yields one of the four
                // side views.
                returningViewType = Variables.viewType.front;
            }
            return returningViewType;
        }
        /// <summary>
        /// Compares the first two points of pointsInputArc with the first two of curPoints, each as
        /// [row, 1=x, 2=y] at 0.99. New matches are appended to foundPoints at rows after
        /// foundCount. Returns the row of pointsInputArc that produced the last stored point, or 0.
        /// foundCount is passed by value, so the caller's count does not see the increments;
        /// foundPoints is changed in place.
        /// </summary>
        private static int storeCurPoint(double[,] pointsInputArc, double[,] curPoints, int foundCount, double[,] foundPoints)
        {
            bool storedPoint = false;
            // returningIndex stays 0 when no point pair matches.
            int returningIndex = 0;

            int iii = 0;
            // Both loops stop as soon as a point is stored; they also stop after two rows of each
            // array.
            do
            {
                iii++;
                int iv = 0;
                do
                {
                    iv++;
                    if (comparingSimilarVals(pointsInputArc[iii, 1], curPoints[iv, 1], 0.99) && comparingSimilarVals(pointsInputArc[iii, 2], curPoints[iv, 2], 0.99))
                    {
                        // With nothing found yet, the first match is stored without a duplicate
                        // check.
                        if (foundCount == 0)
                        {
                            foundCount++;
                            foundPoints[foundCount, 1] = curPoints[iv, 1];
                            foundPoints[foundCount, 2] = curPoints[iv, 2];
                            returningIndex = iii;
                            storedPoint = true;
                        }
                        else
                        {
                            //Check that point has not been stored yet
                            storedPoint = true;
                            // A match already present in foundPoints is not stored again, and
                            // scanning continues with the next point.
                            int v = 0;
                            do
                            {
                                v++;
                                if (comparingSimilarVals(curPoints[iv, 1], foundPoints[v, 1], 0.99) && comparingSimilarVals(curPoints[iv, 2], foundPoints[v, 2], 0.99))
                                {
                                    storedPoint = false;
                                    break;
                                }
                            } while (v < foundCount);

                            // A new point is appended and the row it came from is recorded.
                            if (storedPoint)
                            {
                                foundCount++;
                                foundPoints[foundCount, 1] = curPoints[iv, 1];
                                foundPoints[foundCount, 2] = curPoints[iv, 2];
                                returningIndex = iii;
                            }
                            // When foundPoints has no free row left, the method returns at once.
                            if (foundCount >= foundPoints.GetLength(0) - 1)
                            {
                                return returningIndex;
                            }
                        }
                    }
                } while (!storedPoint && iv < 2);
            } while (!storedPoint && iii < 2);

            return returningIndex;
        }
        /// <summary>
        /// Counts elements the two slots share: [1] straights, [2] splines and [3] arcs, the arcs
        /// only when both slots are arcs bundles. With certainLag, parallel shifted copies also
        /// count: straights of equal length offset by less than a tenth of it, and arcs on a shared
        /// centre with one constant radius step. Each element of the first slot is counted at most
        /// once.
        /// </summary>
        public static int[] commonItemsBundle(int tempVar1, int tempVar2, bool certainLag, bool ignoreAngles, bool notStrictArcs)
        {
            int[] returningValue = new int[3 + 1];
            // [1] common straights, [2] common splines, [3] common circles

            string[,] t_straights1 = XML.XMLObjects.Main.tempObject[tempVar1].straights;
            // Each slot's tables come from its own type; arcs bundles use the arc-prefixed tables.
            int t_straCount1 = XML.XMLObjects.Main.tempObject[tempVar1].straightsCount;
            string[,] t_splines1 = XML.XMLObjects.Main.tempObject[tempVar1].splines;
            int t_splCount1 = XML.XMLObjects.Main.tempObject[tempVar1].splinesCount;
            // The first slot's straights and splines switch to the arc tables when it is an arcs
            // bundle.
            if (XML.XMLObjects.Main.tempObject[tempVar1].objectType2 == Variables.XMLObjectType2.arcsbundle)
            {
                t_straights1 = XML.XMLObjects.Main.tempObject[tempVar1].arcStraight_vals;
                t_straCount1 = XML.XMLObjects.Main.tempObject[tempVar1].arcStraight_count;
                t_splines1 = XML.XMLObjects.Main.tempObject[tempVar1].arcSpline_vals;
                t_splCount1 = XML.XMLObjects.Main.tempObject[tempVar1].arcSpline_count;
            }
            string[,] t_straights2 = XML.XMLObjects.Main.tempObject[tempVar2].straights;
            int t_straCount2 = XML.XMLObjects.Main.tempObject[tempVar2].straightsCount;
            string[,] t_splines2 = XML.XMLObjects.Main.tempObject[tempVar2].splines;
            int t_splCount2 = XML.XMLObjects.Main.tempObject[tempVar2].splinesCount;
            if (XML.XMLObjects.Main.tempObject[tempVar2].objectType2 == Variables.XMLObjectType2.arcsbundle)
            {
                t_straights2 = XML.XMLObjects.Main.tempObject[tempVar2].arcStraight_vals;
                t_straCount2 = XML.XMLObjects.Main.tempObject[tempVar2].arcStraight_count;
                t_splines2 = XML.XMLObjects.Main.tempObject[tempVar2].arcSpline_vals;
                t_splCount2 = XML.XMLObjects.Main.tempObject[tempVar2].arcSpline_count;
            }

            // The scratch slot is placed one above the higher of the two slot numbers, so neither
            // input slot is overwritten by minDistancesBetweenTwoLines.
            int curTempVar;
            if (tempVar2 >= tempVar1)
            {
                curTempVar = tempVar2 + 1;
            }
            else
            {
                curTempVar = tempVar1 + 1;
            }
            // The scratch slot is reset before use.
            XML.Running.Current_OBJECT.restart(curTempVar);

            // tempVal1 holds the radius difference of the first lagged arc pair and is compared
            // with every later pair; -1111 means none seen yet.
            double tempVal1 = -1111;
            int counting = 0;
            // Straights of the first slot are scanned from 1; the do-while reads row 1 even when
            // the count is 0, and invalid rows are skipped by continue.
            do
            {
                counting++;
                string[] straight1 = new string[3];
                Array.Resize(ref straight1, 2 + 1);
                straight1[0] = "";
                straight1[1] = t_straights1[counting, 1];
                straight1[2] = t_straights1[counting, 2];

                // continue in a do-while jumps to the loop condition, so the scan still advances.
                if (!Common.Calcs.Straights.straightIsValid(straight1))
                {
                    continue;
                }
                int count2 = 0;
                do
                {
                    bool breakingDone = false;
                    count2++;
                    string[] straight2 = new string[3];
                    Array.Resize(ref straight2, 2 + 1);
                    straight2[0] = "";
                    straight2[1] = t_straights2[count2, 1];
                    straight2[2] = t_straights2[count2, 2];
                    if (!Common.Calcs.Straights.straightIsValid(straight2))
                    {
                        continue;
                    }
                    // Similar at 0.99 counts directly.
                    if (XML.ObjectsType1.Similarity.twoStraightsAreSimilar(straight1, straight2, 0.99))
                    {
                        breakingDone = true;
                    }
                    else if (certainLag)
                    {
                        // Lagged straights must have lengths within 2% of each other first.
                        double distance1 = Common.Calcs.Straights.totalLengthStraight(straight1);
                        double distance2 = Common.Calcs.Straights.totalLengthStraight(straight2);
                        if (comparingSimilarVals(distance1, distance2, 0.98))
                        {
                            double[] distances = minDistancesBetweenTwoLines(straight1, straight2, curTempVar);
                            // The two end-to-end distances must agree within 2%, and must be small
                            // or large against the length (ratio under 0.1). E.g. (0,0)-(10,0)
                            // with (0,0.5)-(10,0.5) gives distances 0.5 and 0.5, ratio 0.05, and
                            // counts; an offset of 3 gives 0.3 and does not.
                            if (comparingSimilarVals(distances[1], distances[2], 0.98) && !comparingSimilarVals(distance1, distances[1], 0.1))
                            {
                                breakingDone = true;
                            }
                        }
                    }

                    // One match per straight of the first slot, then the next straight is taken.
                    if (breakingDone)
                    {
                        returningValue[1] = returningValue[1] + 1;
                        break;
                    }
                } while (count2 < t_straCount2);
            } while (counting < t_straCount1);

            // Splines are matched only by twoSplinesAreSimilar at 0.99; certainLag has no effect
            // on them.
            counting = 0;
            do
            {
                counting++;
                string[] spline1 = new string[5];
                Array.Resize(ref spline1, 4 + 1);
                spline1[0] = "";
                spline1[1] = t_splines1[counting, 1];
                spline1[2] = t_splines1[counting, 2];
                spline1[3] = t_splines1[counting, 3];
                spline1[4] = t_splines1[counting, 4];

                if (!Common.Calcs.Splines.splineIsValid(spline1))
                {
                    continue;
                }
                int count2 = 0;
                do
                {
                    count2++;

                    string[] spline2 = new string[5];
                    Array.Resize(ref spline2, 4 + 1);
                    spline2[0] = "";
                    spline2[1] = t_splines2[count2, 1];
                    spline2[2] = t_splines2[count2, 2];
                    spline2[3] = t_splines2[count2, 3];
                    spline2[4] = t_splines2[count2, 4];

                    if (Common.Calcs.Splines.splineIsValid(spline2))
                    {
                        if (XML.ObjectsType1.Similarity.twoSplinesAreSimilar(spline1, spline2, 0.99))
                        {
                            returningValue[2] = returningValue[2] + 1;
                            break;
                        }
                    }
                } while (count2 < t_splCount2);
            } while (counting < t_splCount1);

            // Arcs are compared only when both slots are arcs bundles.
            if (XML.XMLObjects.Main.tempObject[tempVar1].objectType2 == XML.XMLObjects.Main.tempObject[tempVar2].objectType2 && XML.XMLObjects.Main.tempObject[tempVar1].objectType2 == Variables.XMLObjectType2.arcsbundle)
            {
                double[,] t_circles1 = XML.XMLObjects.Main.tempObject[tempVar1].arcCircle_vals;
                int t_cirCount1 = XML.XMLObjects.Main.tempObject[tempVar1].arcCircle_count;
                double[,] t_circles2 = XML.XMLObjects.Main.tempObject[tempVar2].arcCircle_vals;
                int t_cirCount2 = XML.XMLObjects.Main.tempObject[tempVar2].arcCircle_count;

                counting = 0;
                do
                {
                    counting++;
                    double[] arc1 = { 0, t_circles1[counting, 1], t_circles1[counting, 2], t_circles1[counting, 3], t_circles1[counting, 4], t_circles1[counting, 5] };
                    int counting2 = 0;
                    do
                    {
                        counting2++;
                        double[] arc2 = { 0, t_circles2[counting2, 1], t_circles2[counting2, 2], t_circles2[counting2, 3], t_circles2[counting2, 4], t_circles2[counting2, 5] };

                        if (XML.ObjectsType1.Similarity.twoArcsAreSimilar(arc1, arc2, 0.99))
                        {
                            returningValue[3] = returningValue[3] + 1;
                            break;
                        }
                        else if (certainLag)
                        {
                            // Lagged arcs need centres within 1% on x and y.
                            if (comparingSimilarVals(arc1[1], arc2[1], 0.99) && comparingSimilarVals(arc1[2], arc2[2], 0.99))
                            {
                                bool arcIsSimilar = false;
                                // notStrictArcs accepts a shared centre alone; otherwise angles
                                // and radius steps are checked.
                                if (!notStrictArcs)
                                {
                                    double start1 = arc1[4];
                                    double end1 = arc1[4] + arc1[5];
                                    double start2 = arc2[4];
                                    double end2 = arc2[4] + arc2[5];

                                    // Row 1 holds the first arc's start and end (start plus move),
                                    // row 2 the second arc's; index 0 is unused. Each angle is
                                    // normalised before comparing.
                                    double[,] startAndEnds = { { 0, 0, 0 }, { 0, start1, end1 }, { 0, start2, end2 } };
                                    int count3 = 0;

                                    do
                                    {
                                        count3++;
                                        int count4 = 0;
                                        do
                                        {
                                            count4++;
                                            startAndEnds[count3, count4] = Common.Calcs.Arcs.normalisingAngle(startAndEnds[count3, count4]);
                                        } while (count4 < 2);
                                    } while (count3 < 2);

                                    // ignoreAngles skips the angle tests but keeps the radius step
                                    // test.
                                    if (ignoreAngles)
                                    {
                                        arcIsSimilar = true;
                                    }
                                    else if (Common.Calcs.Arcs.compareTwoAngles(startAndEnds[1, 1], startAndEnds[2, 1], 0.9) && Common.Calcs.Arcs.compareTwoAngles(startAndEnds[1, 2], startAndEnds[2, 2], 0.9))
                                    {
                                        //Tightly similar
                                        arcIsSimilar = true;
                                    }
                                    else
                                    {
                                        double[] comp1 = { 0, startAndEnds[1, 1], startAndEnds[1, 2] };
                                        double[] comp2 = { 0, startAndEnds[2, 1], startAndEnds[2, 2] };
                                        // The looser angle-variation test is tried when start and
                                        // end do not both agree at 0.9.
                                        if (Common.Calcs.Arcs.compareTwoAngleVariations(comp1, comp2, 0.9, true))
                                        {
                                            arcIsSimilar = true;
                                        }
                                    }
                                    if (arcIsSimilar)
                                    {
                                        // The flag is cleared and set again only if the radius
                                        // step test passes.
                                        arcIsSimilar = false;
                                        double radDif = Math.Abs(arc1[3] - arc2[3]);
                                        // Equal radii are not a lag and are not counted here.
                                        if (radDif > 0)
                                        {
                                            // The first lagged pair fixes the reference step, e.g.
                                            // radii 5 and 7 give 2.
                                            if (tempVal1 == -1111)
                                            {
                                                tempVal1 = radDif;
                                                arcIsSimilar = true;
                                            }
                                            else
                                            {
                                                // Later pairs must step by nearly the same amount,
                                                // e.g. 2.01 against 2 passes at 0.985 while 3 does
                                                // not.
                                                if (comparingSimilarVals(tempVal1, radDif, 0.985))
                                                {
                                                    //Idea is that there may be cocentric circles that do NOT form part of an arc from an arc bundle
                                                    arcIsSimilar = true;
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // With notStrictArcs, any arc on the shared centre counts.
                                    arcIsSimilar = true;
                                }

                                if (arcIsSimilar)
                                {
                                    returningValue[3] = returningValue[3] + 1;
                                    break;
                                }
                            }
                        }
                    } while (counting2 < t_cirCount2);
                } while (counting < t_cirCount1);
            }
            return returningValue;
        }
        /// <summary>
        /// Returns [_, d1, d2], the distances between paired ends of two straights. The first end
        /// of straight1 pairs with the nearer end of straight2 and its second end with the other.
        /// If the two connecting lines are reported as cutting each other, the opposite pairing's
        /// distances are returned. Slot tempVar is used by lineCutByLine.
        /// </summary>
        public static double[] minDistancesBetweenTwoLines(string[] straight1, string[] straight2, int tempVar)
        {
            double[] returningDoubles = new double[2 + 1];

            // Each end is parsed as [0, x, y]; unreadable text becomes (0,0).
            double[] s1point1 = valsInStraightString(straight1[1]);
            double[] s1point2 = valsInStraightString(straight1[2]);
            double[] s2point1 = valsInStraightString(straight2[1]);
            double[] s2point2 = valsInStraightString(straight2[2]);

            // E.g. (0,0)-(10,0) against (0,3)-(10,3) gives 3 to (0,3) and about 10.44 to (10,3),
            // so the direct pairing is kept.
            returningDoubles[1] = Common.Calcs.Straights.distanceBetweenTwoPoints(s1point1, s2point1);
            double currentDist = Common.Calcs.Straights.distanceBetweenTwoPoints(s1point1, s2point2);
            string[] line1 = Common.Calcs.Straights.lineBetweenTwoPoints(s1point1, s2point1);
            bool invert = false;
            // invert records that straight2's second end was nearer to straight1's first end.
            if (currentDist < returningDoubles[1])
            {
                returningDoubles[1] = currentDist;
                line1 = Common.Calcs.Straights.lineBetweenTwoPoints(s1point1, s2point2);
                invert = true;
            }

            // The second end pairs with whichever end of straight2 the first end did not take.
            returningDoubles[2] = Common.Calcs.Straights.distanceBetweenTwoPoints(s1point2, s2point2);
            string[] line2 = Common.Calcs.Straights.lineBetweenTwoPoints(s1point2, s2point2);
            if (invert)
            {
                line2 = Common.Calcs.Straights.lineBetweenTwoPoints(s1point2, s2point1);
                returningDoubles[2] = Common.Calcs.Straights.distanceBetweenTwoPoints(s1point2, s2point1);
            }

            // Connectors that cross mean the chosen pairing twists, so the distances of the other
            // pairing replace both values.
            int cutting = Common.Calcs.Cuts.lineCutByLine(line1, line2, tempVar);
            if (cutting >= 0)
            {
                if (invert)
                {
                    returningDoubles[1] = Common.Calcs.Straights.distanceBetweenTwoPoints(s1point1, s2point1);
                    returningDoubles[2] = Common.Calcs.Straights.distanceBetweenTwoPoints(s1point2, s2point2);
                }
                else
                {
                    returningDoubles[1] = Common.Calcs.Straights.distanceBetweenTwoPoints(s1point1, s2point2);
                    returningDoubles[2] = Common.Calcs.Straights.distanceBetweenTwoPoints(s1point2, s2point1);
                }
            }
            return returningDoubles;
        }
        /// <summary>
        /// Global extents of curViewType's group as [_, minX, maxX, minY, maxY]. Front/back reads
        /// _FRONT, left/right reads _LEFT, and any other view reads _TOP.
        /// </summary>
        public static double[] maxMinViewType(Variables.viewType curViewType)
        {
            double[] returningArray = new double[4 + 1];

            returningArray[1] = XML.XMLObjects.Main.curFile_XML.minX_TOP;
            returningArray[2] = XML.XMLObjects.Main.curFile_XML.maxX_TOP;
            returningArray[3] = XML.XMLObjects.Main.curFile_XML.minY_TOP;
            returningArray[4] = XML.XMLObjects.Main.curFile_XML.maxY_TOP;
            if (curViewType == Variables.viewType.back || curViewType == Variables.viewType.front)
            {
                returningArray[1] = XML.XMLObjects.Main.curFile_XML.minX_FRONT;
                returningArray[2] = XML.XMLObjects.Main.curFile_XML.maxX_FRONT;
                returningArray[3] = XML.XMLObjects.Main.curFile_XML.minY_FRONT;
                returningArray[4] = XML.XMLObjects.Main.curFile_XML.maxY_FRONT;
            }
            else if (curViewType == Variables.viewType.left || curViewType == Variables.viewType.right)
            {
                returningArray[1] = XML.XMLObjects.Main.curFile_XML.minX_LEFT;
                returningArray[2] = XML.XMLObjects.Main.curFile_XML.maxX_LEFT;
                returningArray[3] = XML.XMLObjects.Main.curFile_XML.minY_LEFT;
                returningArray[4] = XML.XMLObjects.Main.curFile_XML.maxY_LEFT;
            }

            return returningArray;
        }
        /// <summary>
        /// Recomputes the box of slot tempVar for arcs bundles only; other types leave the slot
        /// untouched. Arcs go through maxMinFromArcInBundle and straights and splines through
        /// maxMinFromString. Unlike tempMaxMinArray, sides with nothing valid stay -1111.
        /// </summary>
        public static void updateMaxMinObject2(int tempVar, Variables.XMLObjectType2 type2)
        {
            //This function gets max and min X & Y from an arcs bundle
            //Index 1=minX, 2=maxX, 3=minY, 4=maxY
            if (type2 == Variables.XMLObjectType2.arcsbundle)
            {
                int count1 = 0;
                // A fresh unset box is assigned before any element is added.
                XML.XMLObjects.Main.tempObject[tempVar].maxMin = new double[]{ 0, -1111, -1111, -1111, -1111 };
                do
                {
                    count1 += 1;
                    // Arcs need a non-zero radius and move; row 1 is read even with a zero count.
                    if (XML.XMLObjects.Main.tempObject[tempVar].arcCircle_vals[count1, 3] != 0 && XML.XMLObjects.Main.tempObject[tempVar].arcCircle_vals[count1, 5] != 0)
                    {
                        double[] tempEval = maxMinFromArcInBundle(tempVar, count1);
                        XML.XMLObjects.Main.tempObject[tempVar].maxMin = updatingMaxMin(tempEval, XML.XMLObjects.Main.tempObject[tempVar].maxMin);
                    }
                } while (count1 < XML.XMLObjects.Main.tempObject[tempVar].arcCircle_count);
                int x;
                // Straights widen the slot's box directly, end by end.
                if (XML.XMLObjects.Main.tempObject[tempVar].arcStraight_count > 0)
                {
                    count1 = 0;
                    do
                    {
                        count1 += 1;
                        string[] straight = new string[3];
                        Array.Resize(ref straight, 2 + 1);
                        straight[0] = "";
                        straight[1] = XML.XMLObjects.Main.tempObject[tempVar].arcStraight_vals[count1, 1];
                        straight[2] = XML.XMLObjects.Main.tempObject[tempVar].arcStraight_vals[count1, 2];

                        if (Common.Calcs.Straights.straightIsValid(straight))
                        {
                            x = 0;
                            do
                            {
                                x++;
                                // maxMinFromString changes the slot's array in place and returns
                                // it.
                                XML.XMLObjects.Main.tempObject[tempVar].maxMin = maxMinFromString(straight[x], XML.XMLObjects.Main.tempObject[tempVar].maxMin);
                            } while (x < 2);
                        }
                    } while (count1 < XML.XMLObjects.Main.tempObject[tempVar].arcStraight_count);
                }
                if (XML.XMLObjects.Main.tempObject[tempVar].arcSpline_count > 0)
                {
                    count1 = 0;
                    do
                    {
                        count1 += 1;
                        string[] spline = new string[5];
                        Array.Resize(ref spline, 4 + 1);
                        spline[0] = "";
                        spline[1] = XML.XMLObjects.Main.tempObject[tempVar].arcSpline_vals[count1, 1];
                        spline[2] = XML.XMLObjects.Main.tempObject[tempVar].arcSpline_vals[count1, 2];
                        spline[3] = XML.XMLObjects.Main.tempObject[tempVar].arcSpline_vals[count1, 3];
                        spline[4] = XML.XMLObjects.Main.tempObject[tempVar].arcSpline_vals[count1, 4];
                        if (Common.Calcs.Splines.splineIsValid(spline))
                        {
                            x = 0;
                            do
                            {
                                x++;
                                XML.XMLObjects.Main.tempObject[tempVar].maxMin = maxMinFromString(spline[x], XML.XMLObjects.Main.tempObject[tempVar].maxMin);
                            } while (x < 4);
                        }
                    } while (count1 < XML.XMLObjects.Main.tempObject[tempVar].arcSpline_count);
                }
            }
        }
        /// <summary>
        /// Encodes a view as a number: bottom 2, front 3, back 4, left 5, right 6. Top and any
        /// other value, including undefined, give 1.
        /// </summary>
        public static double fromViewTypeToDouble(Variables.viewType curViewType)
        {
            double returningValue = 1;

            if (curViewType == Variables.viewType.bottom)
            {
                returningValue = 2;
            }
            else if (curViewType == Variables.viewType.front)
            {
                returningValue = 3;
            }
            else if (curViewType == Variables.viewType.back)
            {
                returningValue = 4;
            }
            else if (curViewType == Variables.viewType.left)
            {
                returningValue = 5;
            }
            else if (curViewType == Variables.viewType.right)
            {
                returningValue = 6;
            }
            return returningValue;
        }
        public static Variables.viewType fromDoubleToViewType(double curViewTypeVal)
        {
            Variables.viewType returningViewType = Variables.viewType.top;

            if (returningViewType == Variables.viewType.bottom)
            {
                returningViewType = Variables.viewType.bottom;
            }
            else if (returningViewType == Variables.viewType.front)
            {
                returningViewType = Variables.viewType.front;
            }
            else if (returningViewType == Variables.viewType.back)
            {
                returningViewType = Variables.viewType.back;
            }
            else if (returningViewType == Variables.viewType.left)
            {
                returningViewType = Variables.viewType.left;
            }
            else if (returningViewType == Variables.viewType.right)
            {
                returningViewType = Variables.viewType.right;
            }
            return returningViewType;
        }
        /// <summary>
        /// For subType 1, closes a small open arcs bundle with one straight. The straight joins its
        /// two unmatched ends when exactly two remain and the box area is at most 2000. It is then
        /// tested against the bundle; if twoBundlesAreCutting reports no cut, it is appended and
        /// the region's object is replaced by one rebuilt from the slot. The return value is false
        /// on every path.
        /// </summary>
        public static bool closeOpenArcsBundle(int curTempVar, int subType)
        {
            bool returningValue = false;
            //Bundles by arcs are special cases
            //If they have arcs it's because they are designed with 3,D geometry in mind
            //Therefore, they cannot be closed for both the arcs and the straights. Straights are not taken into account but checked for sizes
            int[] targetIndices = XML.XMLObjects.Functions.validElementsInObject2(curTempVar, Variables.XMLObjectType2.arcsbundle);
            // Position 3 of validElementsInObject2 is the count that allArcsSameCoordsInBundle
            // uses to size its arc table; below 1 nothing is done.
            if (targetIndices[3] < 1)
            {
                return returningValue;
            }
            // The emulator slot sits one above the bundle's slot and is reset before use.
            int emulator = curTempVar + 1;
            XML.Running.Current_OBJECT.restart(emulator);

            // The unmatched-point count is cleared before the contour check fills it.
            XML.ObjectImprovements.ClosedContour.unmatchedPointsCount = 0;
            XML.ObjectImprovements.ClosedContour.contourIsClosed_arcsBundle(curTempVar, false, false);
            // Other subType values only run the contour check.
            if (subType == 1)
            {
                //In this case the contour is closed by joining the last point and the first one with a straight
                double surface = Math.Abs(XML.XMLObjects.Main.tempObject[curTempVar].maxMin[2] - XML.XMLObjects.Main.tempObject[curTempVar].maxMin[1]) * Math.Abs(XML.XMLObjects.Main.tempObject[curTempVar].maxMin[4] - XML.XMLObjects.Main.tempObject[curTempVar].maxMin[3]);
                // E.g. a box 40 by 50 has area 2000 and qualifies; 50 by 50 does not.
                if (XML.ObjectImprovements.ClosedContour.unmatchedPointsCount == 2 && surface <= 2000)
                {
                    string[] tempStraight = new string[3];
                    Array.Resize(ref tempStraight, 2 + 1);
                    tempStraight[1] = convertDoubleToString(XML.ObjectImprovements.ClosedContour.unmatchedPoints[1, 1]) + "," + convertDoubleToString(XML.ObjectImprovements.ClosedContour.unmatchedPoints[1, 2]);
                    tempStraight[2] = convertDoubleToString(XML.ObjectImprovements.ClosedContour.unmatchedPoints[2, 1]) + "," + convertDoubleToString(XML.ObjectImprovements.ClosedContour.unmatchedPoints[2, 2]);

                    //There's a straight to be checked
                    XML.XMLObjects.Main.tempObject[emulator].objectType2 = Variables.XMLObjectType2.straightsbundle;
                    XML.XMLObjects.Main.tempObject[emulator].viewType = XML.XMLObjects.Main.tempObject[curTempVar].viewType;
                    XML.XMLObjects.Main.tempObject[emulator].absHeight = XML.XMLObjects.Main.tempObject[curTempVar].absHeight;
                    XML.XMLObjects.Main.tempObject[emulator].relHeight = XML.XMLObjects.Main.tempObject[curTempVar].relHeight;
                    XML.XMLObjects.Main.tempObject[emulator].straightsCount = 1;
                    XML.XMLObjects.Main.tempObject[emulator].straights[1, 1] = tempStraight[1];
                    XML.XMLObjects.Main.tempObject[emulator].straights[1, 2] = tempStraight[2];
                    // The straight is kept only if the bundle and the one-straight emulator are
                    // not reported as cutting.
                    if (!GartaTia.FinalCorrections.Functions.twoBundlesAreCutting(curTempVar, emulator, false))
                    {
                        // The count is raised first so the new straight lands in the next free row
                        // of arcStraight_vals.
                        XML.XMLObjects.Main.tempObject[curTempVar].arcStraight_count = XML.XMLObjects.Main.tempObject[curTempVar].arcStraight_count + 1;
                        XML.XMLObjects.Main.tempObject[curTempVar].arcStraight_vals[XML.XMLObjects.Main.tempObject[curTempVar].arcStraight_count, 1] = XML.XMLObjects.Main.tempObject[emulator].straights[1, 1];
                        XML.XMLObjects.Main.tempObject[curTempVar].arcStraight_vals[XML.XMLObjects.Main.tempObject[curTempVar].arcStraight_count, 2] = XML.XMLObjects.Main.tempObject[emulator].straights[1, 2];
                        // Heights are captured before deleteXMLObject runs and are passed to
                        // quickObjectCreation with the slot's type and view.
                        int tempRegion = XML.XMLObjects.Main.tempObject[curTempVar].region;
                        string[] rightHeights = heightsForARegion(tempRegion);
                        XML.XMLObjects.Functions.deleteXMLObject(tempRegion);
                        XML.XMLObjects.Main.quickObjectCreation(Variables.XMLObjectType2.arcsbundle, XML.XMLObjects.Main.tempObject[curTempVar].viewType, rightHeights, curTempVar);
                    }
                }
            }
            return returningValue;
        }
        /// <summary>
        /// Returns false when a valid object of the same type already sits in parallelView with a
        /// box matching slot curTempVar's on all four sides within 1%; otherwise true. Candidates
        /// are loaded into slot lastTempVar.
        /// </summary>
        public static bool checkBeforeMovingToParallel(int curTempVar, Variables.viewType parallelView, int lastTempVar)
        {
            //This check prevents a bug in which the object that is being brought to parallel is contained within the map of a second one
            bool returningValue = true;
            int tempCounting = 0;
            do
            {
                tempCounting++;
                int curRegion = XML.XMLObjects.Main.curFile_XML.object2Region[tempCounting];
                // Type is checked from the file table before any load.
                if (curRegion >= 1 && XML.XMLObjects.Main.curFile_XML.regionWrong[curRegion] == false && XML.XMLObjects.Main.curFile_XML.objectType2[tempCounting] == XML.XMLObjects.Main.tempObject[curTempVar].objectType2)
                {
                    XML.XMLObjects.Functions.fromObjectToValues(tempCounting, false, lastTempVar);
                    if (XML.XMLObjects.Main.tempObject[lastTempVar].viewType == parallelView)
                    {
                        // A candidate in the parallel view is presumed identical until a side
                        // differs.
                        returningValue = false;// Not valid object if all max/min values not matching
                        int j = 0;
                        do
                        {
                            j++;
                            // E.g. boxes [0,10,0,5] and [0,10.05,0,5] agree on every side, so the
                            // result becomes false and the scan stops.
                            if (!comparingSimilarVals(XML.XMLObjects.Main.tempObject[curTempVar].maxMin[j], XML.XMLObjects.Main.tempObject[lastTempVar].maxMin[j], 0.99))
                            {
                                returningValue = true;
                                break;
                            }
                        } while (j < 4);
                        if (!returningValue)
                        {
                            break;
                        }
                    }
                }
            } while (tempCounting < XML.XMLObjects.Main.curFile_XML.object2Count);
            return returningValue;
        }
        /// <summary>
        /// Closes gaps in an arcs bundle, straights bundle or polygon by joining pairs of unmatched
        /// contour points with new straights. Each unmatched point is paired greedily with its
        /// nearest free point. A pair is kept when its gap is short relative to the longest
        /// straight of the bundle, judged with maxProp. Other object types return at once.
        /// </summary>
        public static void closeOpenBundle(int curTempVar, double maxProp)
        {
            // The contour checks fill ClosedContour.unmatchedPoints and unmatchedPointsCount,
            // which the rest of the method reads.
            if (XML.XMLObjects.Main.tempObject[curTempVar].objectType2 == Variables.XMLObjectType2.arcsbundle)
            {
                XML.ObjectImprovements.ClosedContour.contourIsClosed_arcsBundle(curTempVar, false, false);
            }
            else if (XML.XMLObjects.Main.tempObject[curTempVar].objectType2 == Variables.XMLObjectType2.straightsbundle || XML.XMLObjects.Main.tempObject[curTempVar].objectType2 == Variables.XMLObjectType2.polygon)
            {
                XML.ObjectImprovements.ClosedContour.contourIsClosed_straightsBundle(curTempVar, false);
            }
            else
            {
                return;
            }
            // The longest straight of the bundle, firstMaxLim, is the yardstick for gap sizes.
            double firstMaxLim = biggestValInBundle(curTempVar, Variables.XMLObjectType1.straight);

            //No unmatchedPoints where detected
            if (XML.ObjectImprovements.ClosedContour.unmatchedPointsCount < 2)
            {
                //The model is perfect and we do not need to do anything
                return;
            }
            // endCounting counts the new straights written into newStraight2.
            int endCounting = 0;
            // newStraight2 has half the unmatched count rounded up, plus two, rows; e.g. 5 points
            // give 5 rows. Row 0 later carries the count.
            string[,] newStraight2 = new string[Convert.ToInt32(Math.Ceiling(Convert.ToDouble(XML.ObjectImprovements.ClosedContour.unmatchedPointsCount) / 2)) + 2, 3];
            int totUnmatched = XML.ObjectImprovements.ClosedContour.unmatchedPointsCount;
            // Points paired once are flagged so they join no second straight.
            bool[] pointIsMatched = new bool[totUnmatched + 1];
            int counting = 0;
            // Each unpaired point in turn searches all other unpaired points.
            do
            {
                counting++;
                if (pointIsMatched[counting] == false)
                {
                    double[] coords1 = { 0, XML.ObjectImprovements.ClosedContour.unmatchedPoints[counting, 1], XML.ObjectImprovements.ClosedContour.unmatchedPoints[counting, 2] };
                    double lastDist = -1111;
                    double closestMatchedDist = -1111;
                    int matchedPointIndex = 0;
                    int endCount = 0;
                    do
                    {
                        endCount++;
                        // The point itself and already paired points are skipped.
                        if (endCount != counting && pointIsMatched[endCount] == false)
                        {
                            double lastDist2 = lastDist;
                            double[] coords2 = { 0, XML.ObjectImprovements.ClosedContour.unmatchedPoints[endCount, 1], XML.ObjectImprovements.ClosedContour.unmatchedPoints[endCount, 2] };
                            double currentDist = Common.Calcs.Straights.distanceBetweenTwoPoints(coords1, coords2);
                            // lastDist ends as the nearest distance and matchedPointIndex as its
                            // point.
                            if (lastDist == -1111)
                            {
                                lastDist = currentDist;
                                matchedPointIndex = endCount;
                            }
                            else if (currentDist < lastDist)
                            {
                                lastDist = currentDist;
                                matchedPointIndex = endCount;
                            }
                            // closestMatchedDist starts at firstMaxLim and then tracks a runner-up
                            // distance. E.g. firstMaxLim 10 with candidates 5 then 3 ends at
                            // nearest 3 and runner-up 5; candidates 3 then 12 end at 3 and 10.
                            if (closestMatchedDist == -1111)
                            {
                                closestMatchedDist = firstMaxLim;
                            }
                            else if (lastDist != lastDist2)
                            {
                                //The distance for the previous match is wrong
                                closestMatchedDist = lastDist2;
                            }
                            else if (currentDist < closestMatchedDist && currentDist != lastDist)
                            {
                                closestMatchedDist = currentDist;
                            }
                        }
                    } while (endCount < totUnmatched);
                    // E.g. maxProp 0.1, firstMaxLim 10, runner-up 10 and nearest 0.5: 0.5 / 10 =
                    // 0.05 is not similar at 0.1, so the short gap is bridged.
                    if (matchedPointIndex > 0 && comparingSimilarVals(closestMatchedDist, firstMaxLim, maxProp * 3) && !comparingSimilarVals(lastDist, firstMaxLim, maxProp))
                    {
                        endCounting++;
                        newStraight2[endCounting, 1] = convertDoubleToString(XML.ObjectImprovements.ClosedContour.unmatchedPoints[matchedPointIndex, 1]) + "," + convertDoubleToString(XML.ObjectImprovements.ClosedContour.unmatchedPoints[matchedPointIndex, 2]);
                        newStraight2[endCounting, 2] = convertDoubleToString(coords1[1]) + "," + convertDoubleToString(coords1[2]);
                        pointIsMatched[counting] = true;
                        pointIsMatched[matchedPointIndex] = true;
                    }

                    // Stops once the table's last row is used.
                    if (endCounting >= newStraight2.GetLength(0) - 1)
                    {
                        //Ensures that the array's length is NOT surpassed
                        break;
                    }
                }
            } while (counting < totUnmatched);

            // Row 0, column 0 carries the number of straights, the form addObject1ToBundle reads.
            if (endCounting > 0)
            {
                // The count is stored as text because the table is a string array.
                newStraight2[0, 0] = convertDoubleToString(endCounting);
                addObject1ToBundle(curTempVar, XML.XMLObjects.Main.tempObject[curTempVar].objectType2, Variables.XMLObjectType1.straight, newStraight2, null);
            }
        }
        /// <summary>
        /// Appends elements to slot curTempVar from counted tables whose cell [0,0] holds the count
        /// and rows from 1 hold the elements. Straights take columns 1 and 2, splines 1 to 4, and
        /// arcs five doubles. Invalid entries, and arcs with zero radius or move, are skipped.
        /// Straights and splines go to the plain tables for straights bundles and polygons and to
        /// the arc tables for arcs bundles; arcs only go into arcs bundles.
        /// </summary>
        public static void addObject1ToBundle(int curTempVar, Variables.XMLObjectType2 curObject2, Variables.XMLObjectType1 curObject1, string[,] stringVals, double[,] doubleVals)
        {
            int counting = 0;

            // Convert.ToInt32 of a null string gives 0, so a table without a count adds nothing.
            if (stringVals != null)
            {
                // Straight tables need at least three rows.
                if ((curObject1 == Variables.XMLObjectType1.straight) && stringVals.GetLength(0) >= 3 && Convert.ToInt32(stringVals[0, 0]) > 0)
                {
                    do
                    {
                        counting++;
                        string[] straight = new string[3];
                        Array.Resize(ref straight, 2 + 1);
                        straight[0] = "";
                        straight[1] = stringVals[counting, 1];
                        straight[2] = stringVals[counting, 2];

                        // Each straight is checked with straightIsValid before it is appended.
                        if (Common.Calcs.Straights.straightIsValid(straight))
                        {
                            int innerCounting = 0;
                            // The count is raised first, then both ends are written into that new
                            // row.
                            if (curObject2 == Variables.XMLObjectType2.straightsbundle || curObject2 == Variables.XMLObjectType2.polygon)
                            {
                                XML.XMLObjects.Main.tempObject[curTempVar].straightsCount = XML.XMLObjects.Main.tempObject[curTempVar].straightsCount + 1;
                                do
                                {
                                    innerCounting++;
                                    XML.XMLObjects.Main.tempObject[curTempVar].straights[XML.XMLObjects.Main.tempObject[curTempVar].straightsCount, innerCounting] = straight[innerCounting];
                                } while (innerCounting < 2);
                            }
                            else if (curObject2 == Variables.XMLObjectType2.arcsbundle)
                            {
                                // Arcs bundles keep straights in arcStraight_vals.
                                XML.XMLObjects.Main.tempObject[curTempVar].arcStraight_count = XML.XMLObjects.Main.tempObject[curTempVar].arcStraight_count + 1;
                                do
                                {
                                    innerCounting++;
                                    XML.XMLObjects.Main.tempObject[curTempVar].arcStraight_vals[XML.XMLObjects.Main.tempObject[curTempVar].arcStraight_count, innerCounting] = straight[innerCounting];
                                } while (innerCounting < 2);
                            }
                        }
                    } while (counting < Convert.ToInt32(stringVals[0, 0]));
                }
                else if (curObject1 == Variables.XMLObjectType1.spline && stringVals.GetLength(0) >= 5 && Convert.ToInt32(stringVals[0, 0]) > 0)
                {
                    // Spline tables need at least five rows, and each spline keeps its four points
                    // in order.
                    do
                    {
                        counting++;
                        string[] spline = new string[5];
                        Array.Resize(ref spline, 4 + 1);
                        spline[0] = "";
                        spline[1] = stringVals[counting, 1];
                        spline[2] = stringVals[counting, 2];
                        spline[3] = stringVals[counting, 3];
                        spline[4] = stringVals[counting, 4];

                        if (Common.Calcs.Splines.splineIsValid(spline))
                        {
                            int innerCounting = 0;
                            if (curObject2 == Variables.XMLObjectType2.straightsbundle || curObject2 == Variables.XMLObjectType2.polygon)
                            {
                                XML.XMLObjects.Main.tempObject[curTempVar].splinesCount = XML.XMLObjects.Main.tempObject[curTempVar].splinesCount + 1;
                                do
                                {
                                    innerCounting++;
                                    XML.XMLObjects.Main.tempObject[curTempVar].splines[XML.XMLObjects.Main.tempObject[curTempVar].splinesCount, innerCounting] = spline[innerCounting];
                                } while (innerCounting < 4);
                            }
                            else if (curObject2 == Variables.XMLObjectType2.arcsbundle)
                            {
                                XML.XMLObjects.Main.tempObject[curTempVar].arcSpline_count = XML.XMLObjects.Main.tempObject[curTempVar].arcSpline_count + 1;
                                do
                                {
                                    innerCounting++;
                                    XML.XMLObjects.Main.tempObject[curTempVar].arcSpline_vals[XML.XMLObjects.Main.tempObject[curTempVar].arcSpline_count, innerCounting] = spline[innerCounting];
                                } while (innerCounting < 4);
                            }
                        }
                    } while (counting < Convert.ToInt32(stringVals[0, 0]));
                }
            }
            // Arc tables need at least six rows and a positive count; only arcs bundles accept
            // them.
            if (doubleVals != null)
            {
                if (curObject1 == Variables.XMLObjectType1.circle || curObject1 == Variables.XMLObjectType1.arc)
                {
                    if (doubleVals.GetLength(0) >= 6 && Convert.ToInt32(doubleVals[0, 0]) > 0)
                    {
                        if (curObject2 == Variables.XMLObjectType2.arcsbundle)
                        {
                            do
                            {
                                counting++;
                                double[] arc = new double[5 + 1];
                                arc[0] = 0;
                                arc[1] = doubleVals[counting, 1];
                                arc[2] = doubleVals[counting, 2];
                                arc[3] = doubleVals[counting, 3];
                                arc[4] = doubleVals[counting, 4];
                                arc[5] = doubleVals[counting, 5];

                                // Index 3 is the radius and 5 the move, as elsewhere in this file;
                                // zero in either skips the row.
                                if (arc[3] != 0 && arc[5] != 0)
                                {
                                    int innerCounting = 0;
                                    XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_count = XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_count + 1;
                                    do
                                    {
                                        innerCounting++;
                                        XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_count, innerCounting] = arc[innerCounting];
                                    } while (innerCounting < 5);
                                }
                            } while (counting < Convert.ToInt32(doubleVals[0, 0]));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Length of the longest valid straight in slot curTempVar, taken from the arc table for
        /// arcs bundles. Any other curObject1, or no valid straight, gives 0.
        /// </summary>
        public static double biggestValInBundle(int curTempVar, Variables.XMLObjectType1 curObject1)
        {
            //Gets the biggest value (in magnitude) within an object2's bundle
            double tempDouble = 0;
            if (curObject1 == Variables.XMLObjectType1.straight)
            {
                string[,] curStraights = XML.XMLObjects.Main.tempObject[curTempVar].straights;
                int curStraightsCount = XML.XMLObjects.Main.tempObject[curTempVar].straightsCount;
                if (XML.XMLObjects.Main.tempObject[curTempVar].objectType2 == Variables.XMLObjectType2.arcsbundle)
                {
                    curStraights = XML.XMLObjects.Main.tempObject[curTempVar].arcStraight_vals;
                    curStraightsCount = XML.XMLObjects.Main.tempObject[curTempVar].arcStraight_count;
                }
                int counting = 0;
                do
                {
                    counting++;
                    string[] straight = new string[3];
                    Array.Resize(ref straight, 2 + 1);
                    straight[0] = "";
                    straight[1] = curStraights[counting, 1];
                    straight[2] = curStraights[counting, 2];
                    if (Common.Calcs.Straights.straightIsValid(straight))
                    {
                        double[] coords1 = valsInStraightString(straight[1]);
                        double[] coords2 = valsInStraightString(straight[2]);
                        double distance = Common.Calcs.Straights.distanceBetweenTwoPoints(coords1, coords2);
                        if (distance > tempDouble)
                        {
                            tempDouble = distance;
                        }
                    }
                } while (counting < curStraightsCount);
            }
            return tempDouble;
        }
        /// <summary>
        /// Collects the arcs of slot curTempVar whose centre and radius match targetCoords at
        /// comparisonRatio. They are returned as rows 1 onward with five values each. Row 0 holds
        /// the count in [0,0], and, when biggestInc is set, the largest move magnitude in [0,1] and
        /// its source row in [0,2].
        /// </summary>
        public static double[,] allArcsSameCoordsInBundle(int curTempVar, double[] targetCoords, double comparisonRatio, bool biggestInc)
        {
            int[] validIndices = XML.XMLObjects.Functions.validElementsInObject2(curTempVar, Variables.XMLObjectType2.arcsbundle);
            double bigInc = 0;
            int bigIncIdx = 0;
            // The table has as many rows as validElementsInObject2 reports in position 3, plus row
            // 0.
            double[,] tempDouble = new double[validIndices[3] + 1, 5 + 1];
            int countArc = 0;
            int counting = 0;
            do
            {
                counting++;
                double[] circleDbl = { 0, XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[counting, 1], XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[counting, 2], XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[counting, 3], XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[counting, 4], XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[counting, 5] };
                // Arcs with zero radius or zero move are skipped.
                if (circleDbl[3] != 0 && circleDbl[5] != 0)
                {
                    bool validArc = true;
                    int x = 0;
                    do
                    {
                        x++;
                        if (!comparingSimilarVals(circleDbl[x], targetCoords[x], comparisonRatio))
                        {
                            validArc = false;
                            break;
                        }
                    } while (x < 3);
                    if (validArc)
                    {
                        // Move is compared by magnitude, so -270 beats 180.
                        if (biggestInc && Math.Abs(XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[counting, 5]) > bigInc)
                        {
                            bigInc = Math.Abs(XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[counting, 5]);
                            bigIncIdx = counting;
                        }

                        countArc++;
                        x = 0;
                        do
                        {
                            x++;
                            tempDouble[countArc, x] = XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[counting, x];
                        } while (x < 5);
                    }
                }
            } while (counting < XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_count);
            // Row 0 holds bookkeeping rather than an arc.
            tempDouble[0, 0] = countArc;
            tempDouble[0, 1] = bigInc;
            tempDouble[0, 2] = bigIncIdx;
            return tempDouble;
        }
        /// <summary>
        /// Locates a point in the halves of a box: [1] is 1 at or left of the centre x and 2 right
        /// of it; [2] is 3 at or below the centre y and 4 above. E.g. box [0,10,0,4] and point
        /// (5,3) give 1 and 4.
        /// </summary>
        public static int[] locationArrayFromMaxMin(double[] curPoint, double[] maxMin)
        {
            int[] tempArr = new int[2 + 1];

            // The centre is min plus half the span.
            double midX = maxMin[1] + Math.Abs(maxMin[2] - maxMin[1]) / 2;
            double midY = maxMin[3] + Math.Abs(maxMin[4] - maxMin[3]) / 2;

            if (curPoint[1] <= midX)
            {
                tempArr[1] = 1;
            }
            else
            {
                tempArr[1] = 2;
            }
            if (curPoint[2] <= midY)
            {
                tempArr[2] = 3;
            }
            else
            {
                tempArr[2] = 4;
            }
            return tempArr;
        }
        /// <summary>
        /// True when some row from 1 to the count in curArray[0,0] matches the point's x and y at
        /// comparisonRatio. Row 1 is checked even when the count is 0.
        /// </summary>
        public static bool pointInPointsArray(double[] curPoint, double[,] curArray, double comparisonRatio)
        {
            bool returningValue = false;
            // The count is stored as a double in row 0.
            int totPoints = Convert.ToInt32(curArray[0, 0]);
            int count = 0;
            do
            {
                count++;
                if (comparingSimilarVals(curPoint[1], curArray[count, 1], comparisonRatio) && comparingSimilarVals(curPoint[2], curArray[count, 2], comparisonRatio))
                {
                    returningValue = true;
                    break;
                }
            } while (count < totPoints);
            return returningValue;
        }
        /// <summary>
        /// True when a valid object in curViewType has a relative height within 1% of curHeight.
        /// Objects are loaded into slot lastTempVar to read their view.
        /// </summary>
        public static bool heightInUse(double curHeight, Variables.viewType curViewType, int lastTempVar)
        {
            bool returningValue = false;
            int counting = 0;
            do
            {
                counting++;

                int curRegion = XML.XMLObjects.Main.curFile_XML.object2Region[counting];
                if (curRegion >= 1 && XML.XMLObjects.Main.curFile_XML.regionWrong[curRegion] == false)
                {

                    XML.XMLObjects.Functions.fromObjectToValues(counting, false, lastTempVar);
                    if (XML.XMLObjects.Main.tempObject[lastTempVar].viewType == curViewType)
                    {
                        string[] defHeights = heightsForARegion(curRegion);
                        if (comparingSimilarVals(curHeight, convertToDouble(defHeights[1]), 0.99))
                        {
                            returningValue = true;
                            break;
                        }
                    }
                }
            } while (counting < XML.XMLObjects.Main.curFile_XML.object2Count);
            return returningValue;
        }
        /// <summary>
        /// Box area of slot curTempVar from its maxMin, as width times height in magnitudes.
        /// </summary>
        public static double object2Area(int curTempVar)
        {
            return Math.Abs(XML.XMLObjects.Main.tempObject[curTempVar].maxMin[2] - XML.XMLObjects.Main.tempObject[curTempVar].maxMin[1]) * Math.Abs(XML.XMLObjects.Main.tempObject[curTempVar].maxMin[4] - XML.XMLObjects.Main.tempObject[curTempVar].maxMin[3]);
        }
        /// <summary>
        /// Midpoint of a straight [_, "x1,y1", "x2,y2"] as [0, x, y]. E.g. (0,0) and (4,-2) give
        /// (2,-1).
        /// </summary>
        public static double[] middlePointLine(string[] curLine)
        {
            double[] midPoint;
            double[] coords1 = valsInStraightString(curLine[1]);
            double[] coords2 = valsInStraightString(curLine[2]);
            double x = Math.Abs(coords1[1] - coords2[1]);
            double y = Math.Abs(coords1[2] - coords2[2]);
            double x2 = x / 2;
            double y2 = y / 2;
            double[] temp = { 0, coords1[1], coords1[2] };
            midPoint = temp;
            if (coords1[1] < coords2[1])
            {
                midPoint[1] = midPoint[1] + x2;
            }
            else
            {
                midPoint[1] = midPoint[1] - x2;
            }
            if (coords1[2] < coords2[2])
            {
                midPoint[2] = midPoint[2] + y2;
            }
            else
            {
                midPoint[2] = midPoint[2] - y2;
            }
            return midPoint;
        }
        /// <summary>
        /// Moves the first end of a straight towards the second by shortRatio of the gap on each
        /// axis, keeping the second end. Returns [null, "x,y", "x,y"]. E.g. (0,0) to (10,4) with
        /// 0.25 gives a start of (2.5,1).
        /// </summary>
        public static string[] lineShortFromPoint(double[] coords1, double[] coords2, double shortRatio)
        {
            string[] newLine = new string[3];
            double[] reducedCoords1 = null;
            double distNow = Common.Calcs.Straights.distanceBetweenTwoPoints(coords1, coords2);
            int hor = 1;
            int vert = 1;
            double xDist = Math.Abs(coords1[1] - coords2[1]);
            double yDist = Math.Abs(coords1[2] - coords2[2]);
            // Each axis is shortened by the same fraction, so the direction of the straight is
            // kept.
            double xDist2 = shortRatio * xDist;
            double yDist2 = shortRatio * yDist;
            double[] temp = { 0, coords1[1], coords1[2] };
            reducedCoords1 = temp;
            // hor and vert point from the first end to the second on each axis.
            if (coords1[1] > coords2[1])
            {
                hor = -1;
            }
            if (coords1[2] > coords2[2])
            {
                vert = -1;
            }
            reducedCoords1[1] = coords1[1] + hor * xDist2;
            reducedCoords1[2] = coords1[2] + vert * yDist2;
            // Strings are built with convertDoubleToString so they parse back on any locale.
            newLine[1] = convertDoubleToString(reducedCoords1[1]) + "," + convertDoubleToString(reducedCoords1[2]);
            newLine[2] = convertDoubleToString(coords2[1]) + "," + convertDoubleToString(coords2[2]);
            return newLine;
        }
        /// <summary>
        /// True when every valid contained object listed for curIndex has a relative height similar
        /// to targetHeight. The list is GartaTia.FinalCorrections.Main.containedElements00, with
        /// the count in column 0 and object indices from column 1. When targetHeight is 0, a
        /// mismatch is tolerated if the contained height reaches the top stored height of the view
        /// group.
        /// </summary>
        public static bool allContainedItemsSameHeight(int curIndex, double targetHeight, double comparisonRatio, int lastTempVar, bool forceMatch)
        {
            bool returningValue = true;
            // The table is read as it stands; this method does not build or change it.
            int[,] tempElements = GartaTia.FinalCorrections.Main.containedElements00;
            // No contained objects means true.
            if (tempElements[curIndex, 0] > 0)
            {
                int counting = 0;
                do
                {
                    counting++;
                    int containedIndex = tempElements[curIndex, counting];
                    int curRegion = XML.XMLObjects.Main.curFile_XML.object2Region[containedIndex];
                    if (curRegion >= 1 && XML.XMLObjects.Main.curFile_XML.regionWrong[curRegion] == false)
                    {
                        string[] tempHeights = heightsForARegion(curRegion);

                        // A mismatch first sets the result to false.
                        if (!comparingSimilarVals(convertToDouble(tempHeights[1]), targetHeight, comparisonRatio))
                        {
                            returningValue = false;
                            // For a zero target, an object is loaded into lastTempVar to choose
                            // the view group, and the group's top stored height is fetched.
                            if (targetHeight == 0)
                            {
                                XML.XMLObjects.Functions.fromObjectToValues(counting, false, lastTempVar);
                                double maxVal = Math.Abs(maxHeightPerViewType(XML.XMLObjects.Main.tempObject[lastTempVar].viewType, lastTempVar));
                                //And other objects with 0 height are in between objects of significantly different height, p.e. 10, 0, 0.5, 0, 6
                                double tempCompare = 0.99;
                                // forceMatch relaxes the match with the group maximum from 1% to a
                                // ratio of 0.75.
                                if (forceMatch)
                                {
                                    tempCompare = 0.75;
                                }
                                // E.g. contained height 10 against a group maximum of 10 is
                                // tolerated, as is 12 against 10; 4 against 10 is not.
                                if (comparingSimilarVals(Math.Abs(convertToDouble(tempHeights[1])), maxVal, tempCompare) || Math.Abs(convertToDouble(tempHeights[1])) > maxVal)
                                {
                                    returningValue = true;
                                }
                            }
                            if (!returningValue)
                            {
                                return false;
                            }
                        }
                    }
                } while (counting < tempElements[curIndex, 0]);
            }
            return returningValue;
        }
        /// <summary>
        /// Rebuilds all stored heights through updateGlobalMaxMinHeights, which loads every valid
        /// object into slot lastTempVar. It then returns the top stored height for the group of the
        /// view left in that slot. The group therefore follows the last valid object loaded by the
        /// rebuild.
        /// </summary>
        public static double maxHeightPerViewType(Variables.viewType curViewType, int lastTempVar)
        {
            // The rebuild runs on every call, so the stored heights reflect the current region
            // attributes.
            updateGlobalMaxMinHeights(lastTempVar);
            double curMaxStoredHeight = XML.XMLObjects.Main.curFile_XML.maxStoredHeight_TOP;
            // Front/back reads _FRONT and left/right reads _LEFT; other views read _TOP.
            if (XML.XMLObjects.Main.tempObject[lastTempVar].viewType == Variables.viewType.front || XML.XMLObjects.Main.tempObject[lastTempVar].viewType == Variables.viewType.back)
            {
                curMaxStoredHeight = XML.XMLObjects.Main.curFile_XML.maxStoredHeight_FRONT;
            }
            else if (XML.XMLObjects.Main.tempObject[lastTempVar].viewType == Variables.viewType.left || XML.XMLObjects.Main.tempObject[lastTempVar].viewType == Variables.viewType.right)
            {
                curMaxStoredHeight = XML.XMLObjects.Main.curFile_XML.maxStoredHeight_LEFT;
            }
            return curMaxStoredHeight;
        }
        /// <summary>
        /// Distinct end points of the valid straights of slot curTempVar, as rows [x, y] from 1.
        /// Ends within 1% of a stored point are not stored again. Rows beyond the last stored point
        /// stay 0.
        /// </summary>
        public static double[,] allEndsInBundle_straights(int curTempVar)
        {
            int[] validIndices = XML.XMLObjects.Functions.validElementsInObject2(curTempVar, XML.XMLObjects.Main.tempObject[curTempVar].objectType2);
            // Position 1 of validElementsInObject2 gives the straight count, and each straight can
            // add two ends.
            double[,] returningArray = new double[(2 * validIndices[1]) + 1, 2 + 1];
            int counting = 0;
            // With no valid straights the empty table is returned at once.
            if (validIndices[1] == 0)
            {
                return returningArray;
            }
            string[,] curStraights = XML.XMLObjects.Main.tempObject[curTempVar].straights;
            int curStraightsCount = XML.XMLObjects.Main.tempObject[curTempVar].straightsCount;
            if (XML.XMLObjects.Main.tempObject[curTempVar].objectType2 == Variables.XMLObjectType2.arcsbundle)
            {
                curStraights = XML.XMLObjects.Main.tempObject[curTempVar].arcStraight_vals;
                curStraightsCount = XML.XMLObjects.Main.tempObject[curTempVar].arcStraight_count;
            }
            int counting2 = 0;
            do
            {
                counting2++;

                string[] straight = new string[3];
                Array.Resize(ref straight, 2 + 1);
                straight[0] = "";
                straight[1] = curStraights[counting2, 1];
                straight[2] = curStraights[counting2, 2];

                if (Common.Calcs.Straights.straightIsValid(straight))
                {
                    int counting3 = 0;
                    do
                    {
                        counting3++;
                        double[] tempVal = valsInStraightString(straight[counting3]);
                        bool canStore = false;
                        // The first end is always stored; later ones are checked against rows 1 to
                        // counting.
                        if (counting > 0)
                        {
                            // doubleIn2DArray returns 0 when no stored row matches on both
                            // columns.
                            if (doubleIn2DArray(tempVal, returningArray, 1, counting, 1, 2, 0.99) == 0)
                            {
                                canStore = true;
                            }
                        }
                        else
                        {
                            canStore = true;
                        }
                        if (canStore)
                        {
                            counting++;
                            returningArray[counting, 1] = tempVal[1];
                            returningArray[counting, 2] = tempVal[2];
                        }
                    } while (counting3 < 2);
                }
            } while (counting2 < curStraightsCount);

            return returningArray;
        }
        /// <summary>
        /// Returns a new array with the same shape and values as oldArray. Both dimensions must be
        /// at least 1, since index [0,0] is always copied.
        /// </summary>
        public static double[,] new2DDoubleFromOldOne(double[,] oldArray)
        {
            double[,] returningArray = new double[oldArray.GetLength(0), oldArray.GetLength(1)];
            int counting = -1;
            do
            {
                counting++;
                int counting2 = -1;
                do
                {
                    counting2++;
                    returningArray[counting, counting2] = oldArray[counting, counting2];
                } while (counting2 < oldArray.GetLength(1) - 1);
            } while (counting < oldArray.GetLength(0) - 1);
            return returningArray;
        }
        /// <summary>
        /// Height linked to the circle coords0 in the revolve data, with zeros or negatives
        /// optionally ignored and the largest or smallest kept. The sorted tables are used when
        /// allCirclesCount is positive; otherwise the pre-values whose circle is not a valid circle
        /// object are searched. Nothing found gives 0.
        /// </summary>
        public static double heightFromRevolveCircles(double[] coords0, bool biggestVal, bool ignoreNegatives, bool ignoreZeroes, int tempVar)
        {
            double finalHgt = -1111;
            // The sorted tables take priority; when they exist the pre-values are not consulted.
            if (XML.XMLObjects.Main.curFile_XML.allCirclesCount > 0)
            {
                finalHgt = heightFromRevolveSorted(coords0, biggestVal, ignoreNegatives, ignoreZeroes, tempVar);
            }
            else if (XML.XMLObjects.Main.curFile_XML.revolvePreValsCount > 0)
            {
                int c = 0;
                do
                {
                    c++;
                    double[] vals = { 0, XML.XMLObjects.Main.curFile_XML.revolvePreValsCoords[c, 1], XML.XMLObjects.Main.curFile_XML.revolvePreValsCoords[c, 2], XML.XMLObjects.Main.curFile_XML.revolvePreValsCoords[c, 3] };
                    // Pre-values are used only for circles that validCircleForCoords does not find
                    // among valid circle objects.
                    if (!validCircleForCoords(vals, tempVar))
                    {
                        if (XML.ObjectsType1.Similarity.twoCirclesAreSimilar(coords0, vals, 0.99))
                        {
                            double curHgt = XML.XMLObjects.Main.curFile_XML.revolvePreValsHeight[c];
                            // ignoreZeroes drops 0 heights and ignoreNegatives drops negative ones
                            // before the comparison.
                            if (!ignoreZeroes || curHgt != 0)
                            {
                                if (!ignoreNegatives || !(curHgt < 0))
                                {
                                    if (finalHgt == -1111)
                                    {
                                        finalHgt = curHgt;
                                    }
                                    else if ((biggestVal && curHgt > finalHgt) || (!biggestVal && curHgt < finalHgt))
                                    {
                                        finalHgt = curHgt;
                                    }
                                }
                            }
                        }
                    }
                } while (c < XML.XMLObjects.Main.curFile_XML.revolvePreValsCount);
            }
            // The unset marker becomes 0 so callers always get a usable number.
            if (finalHgt == -1111)
            {
                finalHgt = 0;
            }
            return finalHgt;
        }
        /// <summary>
        /// Looks up coords0 in allCirclesCoords on columns 1 to 3 at 0.99 and reads that circle's
        /// heights. A single height is returned as stored; several are compared by magnitude and
        /// the largest or smallest is kept. No match, or no tables, gives -1111.
        /// </summary>
        private static double heightFromRevolveSorted(double[] coords0, bool biggestVal, bool ignoreNegatives, bool ignoreZeroes, int tempVar)
        {
            double finalHgt = -1111;
            if (XML.XMLObjects.Main.curFile_XML.allCirclesCount < 1)
            {
                return finalHgt;
            }
            // The first matching row is used.
            int seekIdx = doubleIn2DArray(coords0, XML.XMLObjects.Main.curFile_XML.allCirclesCoords, 1, XML.XMLObjects.Main.curFile_XML.allCirclesCount, 1, 3, 0.99);
            if (seekIdx > 0)
            {
                // A single height is returned as stored, without the zero or sign filters.
                if (XML.XMLObjects.Main.curFile_XML.allCirclesHeightsCount[seekIdx] == 1)
                {
                    finalHgt = XML.XMLObjects.Main.curFile_XML.allCirclesHeights[seekIdx, 1];
                }
                else if (XML.XMLObjects.Main.curFile_XML.allCirclesHeightsCount[seekIdx] > 1)
                {
                    // The row's heights are copied into a 1-based array before comparing.
                    double[] fillArray = double1DFrom2DArray(XML.XMLObjects.Main.curFile_XML.allCirclesHeights, seekIdx, XML.XMLObjects.Main.curFile_XML.allCirclesHeightsCount[seekIdx]);
                    int c = 0;
                    do
                    {
                        c++;
                        // Heights are taken as magnitudes, so -8 and 5 compare as 8 and 5.
                        double curHgt = Math.Abs(fillArray[c]);
                        if (!ignoreZeroes || curHgt != 0)
                        {
                            if (!ignoreNegatives || !(curHgt < 0))
                            {
                                if (finalHgt == -1111)
                                {
                                    finalHgt = curHgt;
                                }
                                else if ((biggestVal && curHgt > finalHgt) || (!biggestVal && curHgt < finalHgt))
                                {
                                    finalHgt = curHgt;
                                }
                            }
                        }
                    } while (c < XML.XMLObjects.Main.curFile_XML.allCirclesHeightsCount[seekIdx]);
                }
            }
            return finalHgt;
        }
        /// <summary>
        /// True when some valid circle object matches coords0 on centre and radius within 1%.
        /// Candidates are loaded into slot tempVar.
        /// </summary>
        public static bool validCircleForCoords(double[] coords0, int tempVar)
        {
            //Considering sizes from VALID revolve circles
            bool returningFlag = false;
            int t1 = 0;
            do
            {
                t1++;
                if (XML.XMLObjects.Main.curFile_XML.object2Region[t1] >= 1 && XML.XMLObjects.Main.curFile_XML.regionWrong[XML.XMLObjects.Main.curFile_XML.object2Region[t1]] == false)
                {
                    if (XML.XMLObjects.Main.curFile_XML.objectType2[t1] == Variables.XMLObjectType2.circle)
                    {
                        XML.XMLObjects.Functions.fromObjectToValues(t1, false, tempVar);
                        if (XML.ObjectsType1.Similarity.twoCirclesAreSimilar(coords0, XML.XMLObjects.Main.tempObject[tempVar].coords, 0.99))
                        {
                            returningFlag = true;
                            break;
                        }
                    }
                }
            } while (t1 < XML.XMLObjects.Main.curFile_XML.object2Count);
            return returningFlag;
        }
        /// <summary>
        /// Returns [0, |dx|, |dy|] between the two ends of a straight [_, "x1,y1", "x2,y2"]. E.g.
        /// (1,5) and (4,1) give 3 and 4.
        /// </summary>
        public static double[] varXYLine(string[] curStraight)
        {
            double[] tempDouble = new double[3];
            double[] cF1 = valsInStraightString(curStraight[1]);
            double[] cF2 = valsInStraightString(curStraight[2]);
            tempDouble[1] = Math.Abs(cF1[1] - cF2[1]);
            tempDouble[2] = Math.Abs(cF1[2] - cF2[2]);
            return tempDouble;
        }
        /// <summary>
        /// Copies row targetIndex, columns 1 to totElements, of a 2D array into a new 1-based array
        /// sized by the row count of inputArray. A null or empty input gives null; an exception
        /// leaves whatever was copied so far.
        /// </summary>
        public static double[] double1DFrom2DArray(double[,] inputArray, int targetIndex, int totElements)
        {
            double[] returningArray = null;
            try
            {
                if (inputArray != null)
                {
                    if (inputArray.GetLength(0) > 0)
                    {
                        // The length comes from the first dimension, so totElements must fit
                        // within that count.
                        returningArray = new double[inputArray.GetLength(0) + 1];
                        int x = 0;
                        do
                        {
                            x++;
                            returningArray[x] = inputArray[targetIndex, x];
                        } while (x < totElements);
                    }
                }
            }
            catch
            {
                ;
            }
            return returningArray;
        }
        /// <summary>
        /// True when every position from startIndex to endIndex is similar at comparisonRatio in
        /// both arrays.
        /// </summary>
        public static bool comparing1DDoubleArrays(double[] array1, double[] array2, int startIndex, int endIndex, double comparisonRatio)
        {
            bool returningFlag = true;
            int counting = startIndex - 1;
            do
            {
                counting++;
                if (!comparingSimilarVals(array1[counting], array2[counting], comparisonRatio))
                {
                    returningFlag = false;
                    break;
                }
            } while (counting < endIndex);
            return returningFlag;
        }
        /// <summary>
        /// True when objects index1 and index2 look alike. They must share a type and have boxes
        /// within comparisonRatio on all four sides. Bundles must also have similar element counts
        /// and share almost all elements; circles must pass twoArcsAreSimilar; other types need
        /// only the box test. The objects are loaded into slots lastTempVar and lastTempVar + 1.
        /// </summary>
        public static bool twoObjectsAreSimilarEnough(int index1, int index2, double comparisonRatio, int lastTempVar)
        {
            bool hasVals = false;
            int tempVar2 = lastTempVar;
            int tempVar3 = lastTempVar + 1;
            // Both slots are reset and reloaded, and commonItemsBundle adds a scratch slot above
            // them.
            XML.Running.Current_OBJECT.restart(tempVar2);
            XML.Running.Current_OBJECT.restart(tempVar3);
            XML.XMLObjects.Functions.fromObjectToValues(index1, false, tempVar2);
            XML.XMLObjects.Functions.fromObjectToValues(index2, false, tempVar3);
            // Type must match exactly before any count is compared.
            if (XML.XMLObjects.Main.tempObject[tempVar2].objectType2 == XML.XMLObjects.Main.tempObject[tempVar3].objectType2 && comparing1DDoubleArrays(XML.XMLObjects.Main.tempObject[tempVar2].maxMin, XML.XMLObjects.Main.tempObject[tempVar3].maxMin, 1, 4, comparisonRatio))
            {
                // Arcs bundles, straights bundles and polygons are compared element by element.
                if (XML.XMLObjects.Main.tempObject[tempVar2].objectType2 == Variables.XMLObjectType2.arcsbundle || XML.XMLObjects.Main.tempObject[tempVar2].objectType2 == Variables.XMLObjectType2.straightsbundle || XML.XMLObjects.Main.tempObject[tempVar2].objectType2 == Variables.XMLObjectType2.polygon)
                {
                    int[] vals1 = XML.XMLObjects.Functions.validElementsInObject2(tempVar2, XML.XMLObjects.Main.tempObject[tempVar2].objectType2);
                    int[] vals2 = XML.XMLObjects.Functions.validElementsInObject2(tempVar3, XML.XMLObjects.Main.tempObject[tempVar3].objectType2);
                    // Counts use a 0.95 ratio, e.g. 20 and 19 pass while 10 and 9 do not.
                    if (comparingSimilarVals(vals1[1], vals2[1], 0.95) && comparingSimilarVals(vals1[2], vals2[2], 0.95) && comparingSimilarVals(vals1[3], vals2[3], 0.95))
                    {
                        // The strict comparison (no lag, no angle skipping) counts shared
                        // straights, splines and arcs, which are then compared with the first
                        // object's counts.
                        int[] commoVals = commonItemsBundle(tempVar2, tempVar3, false, false, false);
                        if (comparingSimilarVals(commoVals[1], vals1[1], 0.95) && comparingSimilarVals(commoVals[2], vals1[2], 0.95) && comparingSimilarVals(commoVals[3], vals1[3], 0.95))
                        {
                            hasVals = true;
                        }
                    }
                }
                else if (XML.XMLObjects.Main.tempObject[tempVar2].objectType2 == Variables.XMLObjectType2.circle)
                {
                    // Circles are compared on the loaded coords with the caller's ratio.
                    if (XML.ObjectsType1.Similarity.twoArcsAreSimilar(XML.XMLObjects.Main.tempObject[tempVar2].coords, XML.XMLObjects.Main.tempObject[tempVar3].coords, comparisonRatio))
                    {
                        hasVals = true;
                    }
                }
                else
                {
                    // Any other type counts as similar on the box test alone.
                    hasVals = true;
                }
            }
            return hasVals;
        }
        /// <summary>
        /// Common area of two boxes. If XML.ObjectImprovements.Functions.checkItemSurrounded_Item
        /// reports one box surrounded by the other, that box's own area is returned. Otherwise the
        /// overlap on each axis is multiplied. E.g. [0,4,0,4] and [2,6,1,5] give 2 times 3 = 6;
        /// boxes that only touch give 0.
        /// </summary>
        public static double commonAreaTwoMaxMin(double[] maxMin1, double[] maxMin2, int lastTempVar)
        {
            double returningValue = 0;
            double dist1;
            double dist2;

            //First make sure that items have all limits within them before returning the surface
            //In other cases, just return a small surface

            if (XML.ObjectImprovements.Functions.checkItemSurrounded_Item(maxMin1, maxMin2, true, null, null, lastTempVar))
            {
                //Item1 is surrounded
                dist1 = Math.Abs(maxMin1[2] - maxMin1[1]);
                dist2 = Math.Abs(maxMin1[4] - maxMin1[3]);
                return dist1 * dist2;
            }
            else if (XML.ObjectImprovements.Functions.checkItemSurrounded_Item(maxMin2, maxMin1, true, null, null, lastTempVar))
            {
                //Item2 is surrounded
                dist1 = Math.Abs(maxMin2[2] - maxMin2[1]);
                dist2 = Math.Abs(maxMin2[4] - maxMin2[3]);
                return dist1 * dist2;
            }

            // The X overlap runs from the later start to the earlier box's end.
            dist1 = 0;
            if (maxMin1[1] >= maxMin2[1] && maxMin1[1] <= maxMin2[2])
            {
                dist1 = Math.Abs(maxMin2[2] - maxMin1[1]);
            }
            else if (maxMin2[1] >= maxMin1[1] && maxMin2[1] <= maxMin1[2])
            {
                dist1 = Math.Abs(maxMin1[2] - maxMin2[1]);
            }
            // Y is only measured when X overlaps, and both must be positive for a non-zero area.
            if (dist1 > 0)
            {
                dist2 = 0;
                if (maxMin1[3] >= maxMin2[3] && maxMin1[3] <= maxMin2[4])
                {
                    dist2 = Math.Abs(maxMin2[4] - maxMin1[3]);
                }
                else if (maxMin2[3] >= maxMin1[3] && maxMin2[3] <= maxMin1[4])
                {
                    dist2 = Math.Abs(maxMin1[4] - maxMin2[3]);
                }
                if (dist2 > 0)
                {
                    returningValue = dist1 * dist2;
                }
            }
            return returningValue;
        }
        /// <summary>
        /// Share of the reference box covered by the other box, e.g. a common area of 6 on a 4 by 4
        /// reference gives 0.375.
        /// </summary>
        public static double commonAreaTwoMaxMinRatio(double[] maxMinRef, double[] maxMinOther, int lastTempVar)
        {
            double returningValue = 0;
            double areaCommon = Functions.commonAreaTwoMaxMin(maxMinRef, maxMinOther, lastTempVar);
            double areaRefOb = Math.Abs(maxMinRef[2] - maxMinRef[1]) * Math.Abs(maxMinRef[4] - maxMinRef[3]);

            // A zero common or reference area returns 0 and avoids dividing by zero.
            if (areaCommon == 0 || areaRefOb == 0)
            {
                return 0;
            }
            returningValue = (areaCommon / areaRefOb);
            return returningValue;
        }
        /// <summary>
        /// Fills slot curTempVar with a four-straight polygon tracing the box. The path runs
        /// (minX,minY) to (minX,maxY) to (maxX,maxY) to (maxX,minY) and back, each straight
        /// starting where the previous ended. curHeights supplies absolute [0] and relative [1]
        /// heights.
        /// </summary>
        public static void newPolygonFromMaxMin(double[] maxMin, Variables.viewType curViewType, double[] curHeights, int curTempVar)
        {
            // The slot is reset first so no earlier elements remain.
            XML.Running.Current_OBJECT.restart(curTempVar);

            XML.XMLObjects.Main.tempObject[curTempVar].objectType2 = Variables.XMLObjectType2.polygon;
            XML.XMLObjects.Main.tempObject[curTempVar].viewType = curViewType;
            XML.XMLObjects.Main.tempObject[curTempVar].absHeight = curHeights[0];
            XML.XMLObjects.Main.tempObject[curTempVar].relHeight = curHeights[1];

            XML.XMLObjects.Main.tempObject[curTempVar].straightsCount = 4;
            int tempCounting = 1;
            // The first corner is kept in tempVar1 so the last straight can return to it.
            XML.XMLObjects.Main.tempObject[curTempVar].straights[tempCounting, 1] = convertDoubleToString(maxMin[1]) + "," + convertDoubleToString(maxMin[3]);
            string tempVar1 = XML.XMLObjects.Main.tempObject[curTempVar].straights[1, 1];
            XML.XMLObjects.Main.tempObject[curTempVar].straights[tempCounting, 2] = convertDoubleToString(maxMin[1]) + "," + convertDoubleToString(maxMin[4]);
            string tempVar2 = XML.XMLObjects.Main.tempObject[curTempVar].straights[1, 2];
            tempCounting++;
            XML.XMLObjects.Main.tempObject[curTempVar].straights[tempCounting, 1] = tempVar2;
            XML.XMLObjects.Main.tempObject[curTempVar].straights[tempCounting, 2] = convertDoubleToString(maxMin[2]) + "," + convertDoubleToString(maxMin[4]);
            tempVar2 = XML.XMLObjects.Main.tempObject[curTempVar].straights[tempCounting, 2];
            tempCounting++;
            XML.XMLObjects.Main.tempObject[curTempVar].straights[tempCounting, 1] = tempVar2;
            XML.XMLObjects.Main.tempObject[curTempVar].straights[tempCounting, 2] = convertDoubleToString(maxMin[2]) + "," + convertDoubleToString(maxMin[3]);
            tempVar2 = XML.XMLObjects.Main.tempObject[curTempVar].straights[tempCounting, 2];
            tempCounting++;
            XML.XMLObjects.Main.tempObject[curTempVar].straights[tempCounting, 1] = tempVar2;
            // The closing straight ends at the first corner, so the contour is closed.
            XML.XMLObjects.Main.tempObject[curTempVar].straights[tempCounting, 2] = tempVar1;
        }
        /// <summary>
        /// Centre of a box as [0, x, y], e.g. [0,10,2,6] gives (5,4).
        /// </summary>
        public static double[] centreMaxMin(double[] maxMin)
        {
            double[] retArray = new double[3];

            double midXLength = Math.Abs(maxMin[2] - maxMin[1]);
            double midYLength = Math.Abs(maxMin[4] - maxMin[3]);

            double[] tempDouble = { 0, maxMin[1] + (midXLength / 2), maxMin[3] + (midYLength / 2) };
            retArray = tempDouble;
            return retArray;
        }
        /// <summary>
        /// True when a non-empty arc of slot curTempVar matches coords0 on centre and radius
        /// through twoCirclesAreSimilar. Row 1 is checked even with a zero count.
        /// </summary>
        public static bool coordsInArcsBundle(double[] coords0, int curTempVar, double comparisonRatio)
        {
            bool returningFlag = false;

            int c = 0;
            int temp1 = XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_count;
            do
            {
                c++;
                double[] circ1 = { 0, XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[c, 1], XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[c, 2], XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[c, 3], XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[c, 4], XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[c, 5] };
                if (circ1[3] != 0 && circ1[5] != 0)
                {
                    if (XML.ObjectsType1.Similarity.twoCirclesAreSimilar(coords0, circ1, comparisonRatio))
                    {
                        return true;
                    }
                }
            } while (c < temp1);

            return returningFlag;
        }
        /// <summary>
        /// Average length of the valid elements in slot curTempVar: straights by length, splines by
        /// the gap between their first and fourth points, and arcs by the distance between the
        /// first two points from Common.Calcs.Arcs.threePointsArc. With no valid element, 0 divided
        /// by 0 gives NaN.
        /// </summary>
        public static double averageLengthItemsInBundle(int curTempVar)
        {
            double returningValue = 0;

            double totals = 0;
            double validItems = 0;
            string[,] curStraights = XML.XMLObjects.Main.tempObject[curTempVar].straights;
            int curStraightsCount = XML.XMLObjects.Main.tempObject[curTempVar].straightsCount;
            string[,] curSplines = XML.XMLObjects.Main.tempObject[curTempVar].splines;
            int curSplinesCount = XML.XMLObjects.Main.tempObject[curTempVar].splinesCount;
            // Arcs bundles keep straights and splines in the arc tables.
            if (XML.XMLObjects.Main.tempObject[curTempVar].objectType2 == Variables.XMLObjectType2.arcsbundle)
            {
                curStraights = XML.XMLObjects.Main.tempObject[curTempVar].arcStraight_vals;
                curStraightsCount = XML.XMLObjects.Main.tempObject[curTempVar].arcStraight_count;
                curSplines = XML.XMLObjects.Main.tempObject[curTempVar].arcSpline_vals;
                curSplinesCount = XML.XMLObjects.Main.tempObject[curTempVar].arcSpline_count;
            }
            int counting = 0;
            if (curStraightsCount > 0)
            {
                do
                {
                    counting++;
                    string[] straight = new string[3];
                    Array.Resize(ref straight, 2 + 1);
                    straight[0] = "";
                    straight[1] = curStraights[counting, 1];
                    straight[2] = curStraights[counting, 2];

                    if (Common.Calcs.Straights.straightIsValid(straight))
                    {
                        double[] coords = valsInStraightString(straight[1]);
                        double[] coords2 = valsInStraightString(straight[2]);
                        double val = Common.Calcs.Straights.distanceBetweenTwoPoints(coords, coords2);
                        totals += val;
                        validItems++;
                    }
                } while (counting < curStraightsCount);
            }
            if (curSplinesCount > 0)
            {
                counting = 0;
                do
                {
                    counting++;
                    string[] spline = new string[5];
                    Array.Resize(ref spline, 4 + 1);
                    spline[0] = "";
                    spline[1] = curSplines[counting, 1];
                    spline[2] = curSplines[counting, 2];
                    spline[3] = curSplines[counting, 3];
                    spline[4] = curSplines[counting, 4];

                    if (Common.Calcs.Splines.splineIsValid(spline))
                    {
                        // A spline's length is the straight gap between its first and last stored
                        // points.
                        double[] coords = valsInStraightString(spline[1]);
                        double[] coords2 = valsInStraightString(spline[4]);
                        double val = Common.Calcs.Straights.distanceBetweenTwoPoints(coords, coords2);
                        totals += val;
                        validItems++;
                    }
                } while (counting < curSplinesCount);
            }
            if (XML.XMLObjects.Main.tempObject[curTempVar].objectType2 == Variables.XMLObjectType2.arcsbundle)
            {
                if (XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_count > 0)
                {
                    counting = 0;
                    do
                    {
                        counting++;
                        double[] arc = { 0, XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[counting, 1], XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[counting, 2], XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[counting, 3], XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[counting, 4], XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[counting, 5] };
                        if (arc[3] != 0 && arc[5] != 0)
                        {
                            // Arcs are only measured inside arcs bundles and need a non-zero
                            // radius and move.
                            double[,] points = Common.Calcs.Arcs.threePointsArc(curTempVar, counting);
                            double[] temp1 = { 0, points[1, 1], points[1, 2] };
                            double[] temp3 = { 0, points[2, 1], points[2, 2] };
                            double val = Common.Calcs.Straights.distanceBetweenTwoPoints(temp1, temp3);
                            totals += val;
                            validItems++;
                        }
                    } while (counting < XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_count);
                }
            }
            // The sum is divided by the number of measured elements.
            returningValue = totals;
            returningValue /= validItems;
            return returningValue;
        }
        /// <summary>
        /// Counts rows of circlesInArcsBundle other than the one for (index0, count0) whose circle
        /// matches coords0 within 1% and whose owning object is valid and in viewType0. Each row
        /// holds the object index in column 0, circle coords in 1 to 3 and a sequence value in
        /// column 4.
        /// </summary>
        public static int arcCoordsRepeated(double[] coords0, int index0, int count0, Variables.viewType viewType0, int lastTempVar)
        {
            int returningValue = 0;

            int c = 0;
            do
            {
                c++;
                // A row is skipped only when both its object index and its column-4 value equal
                // the given pair.
                if (index0 != XML.XMLObjects.Main.curFile_XML.circlesInArcsBundle[c, 0] || count0 != XML.XMLObjects.Main.curFile_XML.circlesInArcsBundle[c, 4])
                {
                    double[] tempCoords1 = { 0, XML.XMLObjects.Main.curFile_XML.circlesInArcsBundle[c, 1], XML.XMLObjects.Main.curFile_XML.circlesInArcsBundle[c, 2], XML.XMLObjects.Main.curFile_XML.circlesInArcsBundle[c, 3] };
                    // The object index is stored as a double and converted back for the region
                    // lookup and load into lastTempVar.
                    int tempIndex = Convert.ToInt32(XML.XMLObjects.Main.curFile_XML.circlesInArcsBundle[c, 0]);
                    int regionNow = XML.XMLObjects.Main.curFile_XML.object2Region[tempIndex];
                    if (regionNow >= 1 && XML.XMLObjects.Main.curFile_XML.regionWrong[regionNow] == false)
                    {
                        XML.XMLObjects.Functions.fromObjectToValues(tempIndex, false, lastTempVar);
                        if (viewType0 == XML.XMLObjects.Main.tempObject[lastTempVar].viewType)
                        {
                            if (XML.ObjectsType1.Similarity.twoCirclesAreSimilar(coords0, tempCoords1, 0.99))
                            {
                                returningValue++;
                            }
                        }
                    }
                }

            } while (c < XML.XMLObjects.Main.curFile_XML.circlesInArcsBundleCount);

            return returningValue;
        }
    }
}
