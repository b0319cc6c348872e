/*
 * Loads the DATA section of a STEP file into Main.curFile_STEP.linesArray, one slot per "#n="
 * entity, and records facts about the file on the way. populateLineArrays first checks the header
 * schema, then gathers each entity's text across physical lines until the next "#n=" header or
 * ENDSEC. Each entity is stored under its number, which getArrayLocalValues splits into a
 * 1000-line block and a slot within it. While storing, it counts manifold surface and solid brep
 * entities, keeps the advanced brep representation line and picks inputType2. It then calls
 * determineUnits, which follows entity references through Functions.readLine to set the unit name
 * and the factor to millimetres. Setting curFile_Global.getOut stops all of this early.
 */
using System;
using System.IO;

using static Common.Start;

namespace STEP.Reading
{
    public class LinesStorage
    {
        /// <summary>
        /// Must run before any Functions.readLine call, because it fills the array those calls
        /// read. Text for an entity builds up in currentString and is only written to its slot when
        /// the next header arrives or the file ends. Until then arrNum and localLine keep pointing
        /// at the slot of the entity being gathered.
        /// </summary>
        public static void populateLineArrays()
        {
            // Block size. The same 1000 appears literally in getArrayLocalValues, returnArrayIndex
            // and the offset arithmetic below, so all of them must change together.
            int arrSize = 1000;

            Main.curFile_STEP.wrongSchema = false;

            bool simpleFormatHasStarted = false;
            int localLine = 0;
            int arrNum = 1;
            // globalLineOffset is kept equal to arrNum * 1000, so localLine + globalLineOffset -
            // 1000 below gives back the global entity number.
            int globalLineOffset = 1 * 1000;

            string currentString = "";
            int globalLineNum = 0;
            int GlobalLineNumMax = 0;

            int[] tmpArr = new int[3];

            StreamReader inFile;
            string Line = "";
            Main.curFile_STEP.generatingCADProgram = "";
            // lineSkipped records that the line began with '#'; goOn records that a full entity
            // header was recognised.
            bool lineSkipped = false;
            bool goOn = false;

            try
            {
                using (inFile = new StreamReader(curFile_Global.fileFullPath))
                {
                    while ((Line = inFile.ReadLine()) != null)
                    {
                        // Header lines before "DATA;" are only checked for a file_schema line that
                        // does not name config_control_design.
                        if (simpleFormatHasStarted == false)
                        {
                            if (Line.Trim().ToLower().Equals("data;") == true)
                            {
                                simpleFormatHasStarted = true;
                            }
                            else
                            {
                                if (Line.ToLower().Contains("file_schema") == true
                                    && Line.ToLower().Contains("config_control_design") == false)
                                {
                                    Main.curFile_STEP.wrongSchema = true;
                                }
                            }
                        }
                        else if (Line.Trim().Length > 0)
                        {
                            // A line starts a new entity only if it reads '#', then digits, then
                            // '=' or whitespace. So "#12=LINE(...)" and "#12 = ..." qualify, while
                            // "#12A" or a line not starting with '#' is treated as a continuation.
                            lineSkipped = false;
                            goOn = false;
                            int ii = -1;
                            while (true)
                            {
                                ii = ii + 1;
                                char myChar = Convert.ToChar(Line.Substring(ii, 1));
                                if (ii == 0)
                                {
                                    if (myChar.Equals('#') == false) break;
                                    else lineSkipped = true;
                                }
                                else if (Char.IsNumber(myChar) == false)
                                {
                                    if (lineSkipped == true
                                        && (myChar.Equals('=') || myChar.Equals(' ') || myChar.ToString().Trim().Length == 0))
                                        goOn = true;
                                    break;
                                }
                                // Ends the scan at the last character, so a line of only '#' and
                                // digits never sets goOn.
                                if (ii == Line.Trim().Length - 1)
                                    break;
                            }

                            if (goOn == true)
                            {
                                // localLine is still 0 when the first header arrives, so nothing
                                // is stored until a previous entity exists.
                                if (localLine > 0)
                                {
                                    Main.curFile_STEP.linesArray[arrNum, localLine] = currentString;

                                    // Sets circlesLinesPresent when the finished text starts with
                                    // CIRCLE or LINE. The length checks keep both Substring calls
                                    // in range for short texts.
                                    if (currentString.Length >= 6)
                                    {
                                        if (currentString.Substring(0,6).ToLower() == "circle" || currentString.Substring(0, 4).ToLower() == "line") Main.curFile_STEP.circlesLinesPresent = true;
                                    }
                                    else if (currentString.Length >= 4)
                                    {
                                        if (currentString.Substring(0, 4).ToLower() == "line") Main.curFile_STEP.circlesLinesPresent = true;
                                    }

                                    // Each match overwrites the field, so only the last
                                    // advanced_brep_shape_representation seen is kept.
                                    if (Main.curFile_STEP.linesArray[arrNum, localLine].ToLower().Contains("advanced_brep_shape_representation") == true)
                                    {
                                        Main.curFile_STEP.advanced_brep_shape_line = Main.curFile_STEP.linesArray[arrNum, localLine];
                                    }
                                    else if (Main.curFile_STEP.linesArray[arrNum, localLine].ToLower().Contains("manifold_surface_shape_representation") == true
                                        && Main.curFile_STEP.manifoldCount < 99)
                                    {
                                        Main.curFile_STEP.manifoldCount = Main.curFile_STEP.manifoldCount + 1;
                                        // Stores the global entity number, not the slot. For slot
                                        // 500 of block 3 this is 500 + 3000 - 1000 = 2500.
                                        Main.curFile_STEP.manifoldArray[Main.curFile_STEP.manifoldCount] = localLine + globalLineOffset - 1000;
                                    }
                                    else if (Main.curFile_STEP.linesArray[arrNum, localLine].ToLower().Contains("manifold_surface_shape_representation") == true
                                        && Main.curFile_STEP.manifoldCount >= 99)
                                    {
                                        Common.Functions.errorManagement("FORMAT NOT SUPPORTED YET (too many manifold_surface_shape_representation) --- " + curFile_Global.fileName, "", 3000, true, true);
                                    }

                                    // Breps are recorded only while the count is 19 or less. Past
                                    // that the count still rises and an error is reported.
                                    if (Main.curFile_STEP.linesArray[arrNum, localLine].ToLower().Contains("manifold_solid_brep") == true
                                        && Main.curFile_STEP.brepCount <= 19)
                                    {
                                        Main.curFile_STEP.brepCount = Main.curFile_STEP.brepCount + 1;
                                        Main.curFile_STEP.brepArray[Main.curFile_STEP.brepCount] = localLine + globalLineOffset - 1000;
                                    }
                                    else if (Main.curFile_STEP.linesArray[arrNum, localLine].ToLower().Contains("manifold_solid_brep") == true)
                                    {
                                        Main.curFile_STEP.brepCount = Main.curFile_STEP.brepCount + 1;
                                        Common.Functions.errorManagement("FORMAT NOT SUPPORTED YET (too many manifold_solid_brep) --- " + curFile_Global.fileName, "", 3000, true, true);
                                    }
                                }

                                // Builds the entity number from the digits before the first '=',
                                // so "#12 =" yields "12". iii is left just past '=' so the rest of
                                // the line becomes the new entity's text.
                                string mystr = "";
                                int iii = -1;
                                while (true)
                                {
                                    iii++;
                                    if (Line.Substring(iii, 1) == "=")
                                    {
                                        iii = iii + 1; break;
                                    }
                                    if (Char.IsNumber(Convert.ToChar(Line.Substring(iii, 1))))
                                        mystr = mystr + Line.Substring(iii, 1);
                                    // If no '=' is found, the scan stops at the last character and
                                    // currentString becomes only that character.
                                    if (iii == Line.Length - 1) break;
                                }
                                mystr = mystr.Trim();
                                currentString = Line.Substring(iii, Line.Length - iii);
                                currentString = currentString.Trim();

                                try
                                {
                                    // An unparsable number jumps to the next line without updating
                                    // arrNum or localLine, and also skips the getOut check below.
                                    globalLineNum = Convert.ToInt32(mystr);
                                }
                                catch
                                {
                                    continue;
                                }

                                // Switches block and slot to the new entity; for example, #2500
                                // gives block 3, slot 500. The highest number seen becomes
                                // linesArrayMaxVal.
                                arrNum = returnArrayIndex(globalLineNum);
                                globalLineOffset = arrNum * arrSize;
                                tmpArr = getArrayLocalValues(globalLineNum);
                                localLine = tmpArr[2];

                                if (GlobalLineNumMax < globalLineNum)
                                {
                                    GlobalLineNumMax = globalLineNum;
                                }
                            }
                            else
                            {
                                // A line without a valid header ends reading if it contains
                                // ENDSEC. Otherwise it is appended to the current entity with no
                                // separator, rejoining entities split across physical lines.
                                if (Line.ToLower().Contains("endsec") == true)
                                {
                                    break;
                                }
                                currentString = currentString + Line;
                            }
                        }

                        // A stop requested elsewhere returns at once, skipping the final store,
                        // the type choice and unit detection.
                        if (curFile_Global.getOut == true)
                        {
                            try { inFile.Close(); }
                            catch { };
                            return;
                        }
                    }
                }

                try { inFile.Close(); }
                catch { };

                // After the file ends, the last gathered entity is stored here and gets the same
                // checks as in the loop, except the circle/line test. With no entity at all, this
                // writes the empty currentString to slot 0 of block 1.
                Main.curFile_STEP.linesArray[arrNum, localLine] = currentString;

                if (Main.curFile_STEP.linesArray[arrNum, localLine].ToLower().Contains("advanced_brep_shape_representation") == true)
                {
                    Main.curFile_STEP.advanced_brep_shape_line = Main.curFile_STEP.linesArray[arrNum, localLine];
                }

                if (Main.curFile_STEP.linesArray[arrNum, localLine].ToLower().Contains("manifold_surface_shape_representation") == true
                    && Main.curFile_STEP.manifoldCount < 99)
                {
                    Main.curFile_STEP.manifoldCount = Main.curFile_STEP.manifoldCount + 1;
                    Main.curFile_STEP.manifoldArray[Main.curFile_STEP.manifoldCount] = localLine + globalLineOffset - 1000;
                }
                else if (Main.curFile_STEP.linesArray[arrNum, localLine].ToLower().Contains("manifold_surface_shape_representation") == true
                    && Main.curFile_STEP.manifoldCount >= 99)
                {
                    Common.Functions.errorManagement("FORMAT NOT SUPPORTED YET (too many manifold_surface_shape_representation) --- " + curFile_Global.fileName, "", 3000, true, true);
                }

                // The last entity is recorded as a brep while fewer than 20 have been seen, as in
                // the loop.
                if (Main.curFile_STEP.linesArray[arrNum, localLine].ToLower().Contains("manifold_solid_brep") == true
                    && Main.curFile_STEP.brepCount <= 19)
                {
                    Main.curFile_STEP.brepCount = Main.curFile_STEP.brepCount + 1;
                    Main.curFile_STEP.brepArray[Main.curFile_STEP.brepCount] = localLine + globalLineOffset - 1000;
                }
                else if (Main.curFile_STEP.linesArray[arrNum, localLine].ToLower().Contains("manifold_solid_brep") == true
                    && Main.curFile_STEP.brepCount >= 20)
                {
                    // multipleBrep depends only on this last entity. It becomes true for a brep
                    // met at count 20 or more and false when the entity is not a brep. It is left
                    // as it was when the entity is a brep recorded at count 19 or less.
                    Common.Functions.errorManagement("FORMAT NOT SUPPORTED YET (too many manifold_solid_brep) --- " + curFile_Global.fileName, "", 3000, true, true);
                    Main.curFile_STEP.multipleBrep = true;
                }
                else Main.curFile_STEP.multipleBrep = false;

                Main.curFile_STEP.linesArrayMaxVal = GlobalLineNumMax;

                // Any manifold surface representation makes the file STEP_Type1, otherwise it is
                // STEP_Type2. Only STEP_Type2 gets a unit search in determineUnits.
                if (Main.curFile_STEP.manifoldCount < 1)
                {
                    curFile_Global.inputType2 = Common.Variables.inputType2.STEP_Type2;
                }
                else
                {
                    curFile_Global.inputType2 = Common.Variables.inputType2.STEP_Type1;
                }

                // A file with both kinds is reported, but unit detection still follows unless
                // getOut has been set.
                if (Main.curFile_STEP.manifoldCount >= 1 && Main.curFile_STEP.brepCount >= 1)
                {
                    Common.Functions.errorManagement("FORMAT NOT SUPPORTED YET (inadequate number of manifold_solid_brep or manifold_surface_shape_representation) --- " + curFile_Global.fileName, "", 3000, true, true);
                }

                if (curFile_Global.getOut == false) determineUnits();
            }
            catch
            {
                // Any exception while opening, reading or scanning ends in this single report.
                Common.Functions.errorManagement("There was an error while reading the file " + curFile_Global.fileName, "", 3000, true, true);
            }
        }

        /// <summary>
        /// Sets millimetres with factor 1.0, then searches further only for STEP_Type2. The value
        /// at index 1 of Parsing.analyseLine on the advanced brep line is read as an entity. If
        /// that entity is a global_unit_assigned_context, its positive referenced values are read
        /// in turn until one mentions length_unit, which calculateUnits then interprets. Without a
        /// match the defaults stay.
        /// </summary>
        private static void determineUnits()
        {
            Main.curFile_STEP.unitsConversionFactor = 1.0;
            Main.curFile_STEP.unitsName = "millimetres";

            if (curFile_Global.inputType2 == Common.Variables.inputType2.STEP_Type2)
            {
                // A STEP_Type2 file with no advanced brep line is reported and keeps the
                // millimetre defaults.
                if (Main.curFile_STEP.advanced_brep_shape_line == null
                    || Main.curFile_STEP.advanced_brep_shape_line.Trim().Length < 1)
                {
                    Common.Functions.errorManagement("There was an error while reading the file " + curFile_Global.fileName, "", 3000, true, true);
                    return;
                }

                double[] vals;
                string myString;
                double val;

                if (Main.curFile_STEP.advanced_brep_shape_line.Trim().Length > 0)
                {
                    vals = Parsing.analyseLine(Main.curFile_STEP.advanced_brep_shape_line, 2, true);
                    myString = Functions.readLine(Convert.ToInt32(vals[1]), true);

                    if (myString.ToLower().Contains("global_unit_assigned_context"))
                    {
                        vals = Parsing.analyseLine(myString, 1, true);
                        foreach (double tmpVal in vals)
                        {
                            val = tmpVal;
                            // Non-positive values are skipped. The first length_unit found is used
                            // and later ones are ignored.
                            if (val > 0)
                            {
                                myString = Functions.readLine(Convert.ToInt32(val), true);
                                if (myString.ToLower().Contains("length_unit"))
                                {
                                    calculateUnits(myString);
                                    return;
                                }
                            }
                        }
                    }
                }
            }
            return;
        }

        /// <summary>
        /// The tests run in order, so any text containing "inch" counts as inches before the prefix
        /// tests. Text matching none, such as an SI metre with no prefix, counts as metres. The
        /// factor converts to millimetres; for example, 2 inches × 25.4 = 50.8.
        /// </summary>
        private static void calculateUnits(string startString)
        {
            if (startString.ToLower().Contains("inch") == true)
            {
                Main.curFile_STEP.unitsName = "inches";
                Main.curFile_STEP.unitsConversionFactor = 25.4;
            }
            else if (startString.ToLower().Contains("milli") == true)
            {
                Main.curFile_STEP.unitsName = "millimetres";
                Main.curFile_STEP.unitsConversionFactor = 1.0;
            }
            else if (startString.ToLower().Contains("centi") == true)
            {
                Main.curFile_STEP.unitsName = "centimetres";
                Main.curFile_STEP.unitsConversionFactor = 10.0;
            }
            else
            {
                Main.curFile_STEP.unitsName = "metres";
                Main.curFile_STEP.unitsConversionFactor = 1000.0;
            }
        }

        /// <summary>
        /// Returns the block at index 1 and the slot at index 2, leaving index 0 unused. For
        /// example, #1000 gives block 1 slot 1000, #1001 gives block 2 slot 1, and #2500 gives
        /// block 3 slot 500. Positive numbers get slots 1 to 1000, while 0 and negatives stay in
        /// block 1 with their value unchanged.
        /// </summary>
        public static int[] getArrayLocalValues(int globalLine)
        {
            int arrNum = returnArrayIndex(globalLine);
            int intLocalLineNumOffset = 1;
            int releaseVal = 0;

            if (arrNum > 1)
            {
                intLocalLineNumOffset = arrNum - 1;
                releaseVal = intLocalLineNumOffset * 1000;
            }

            int localLine = globalLine - releaseVal;
            int[] tmpArr = new int[3];

            tmpArr[1] = arrNum;
            tmpArr[2] = localLine;

            return tmpArr;
        }

        private static int returnArrayIndex(int GlobalLine)
        {
            int numArr = 40;

            int I = 0;
            do
            {
                I++;
                if (GlobalLine <= 1000 * I)
                {
                    numArr = I;
                    break;
                }
            }
            while (I < 220);
            return numArr;
        }
    }
}
