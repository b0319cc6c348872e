/*
 * Walks a STEP edge_loop and, through its edge_curve entries, the curves they point to, routing
 * each curve either into the arc-bundle collections or into the temp XML object at curTempVar.
 * extractInfo_edge_loop reads the loop's references and hands each edge_curve to
 * extractInfo_edge_curve. That method follows the curve reference, recursing through nested
 * edge_curve lines, and resolves surface_curve pcurves down to a circle, cylindrical_surface, line
 * or b_spline_curve_with_knots. With forArcsBundle set, each match goes to
 * populateArcsbundleArrays; otherwise ExtractFinalVals.extractFromEntity fills the temp object.
 * Both walkers catch every exception and report it through errorManagement.
 */
using System;
using System.Linq;

using STEP;
using STEP.Types;
using STEP.Reading;
using STEP.Running;
using STEP.Bundles;

using Common;
using XML.XMLObjects;
using STEP.Arcs;

namespace STEP
{
    class Edges
    {
        /// <summary>
        /// forArcsBundle chooses the collection path. oldArcsBundle matters only together with it.
        /// extract_bounded_curve restricts the edge_curve pass to bounded_curve entries and trims
        /// an incomplete spline row at the end.
        /// </summary>
        public static void extractInfo_edge_loop(string startLine, bool forArcsBundle, int curTempVar, bool oldArcsBundle = false, bool extract_bounded_curve = false)
        {
            int i, j;
            string tempLine = "";

            bool boundedFound;

            try
            {
                if (extract_bounded_curve)
                {
                    ExtractFinalVals.curSplineEnd = -1;
                }
                
                if (forArcsBundle)
                {
                    // The bounded counter is zeroed for each loop in bundle mode, so it counts
                    // only this loop's bounded_curve edges, nested ones included.
                    Common.Start.tempArcs_STEP.containedBoundedCount = 0;
                }

                // straightsOrigInfo is reallocated on every call, so anything an earlier loop
                // stored in it is dropped.
                Main.curTemp_STEP.straightsOrigInfo = new double[3000, 5];
                
                if (forArcsBundle)
                {
                    // With oldArcsBundle, restartEverything and heights_viewType run before the
                    // loop, and tempArcs_STEP takes its heights from curItem_Global. Nothing else
                    // in this file lowers the bundle counters, which populateArcsbundleArrays only
                    // increments.
                    if (oldArcsBundle)
                    {
                        Current_TEMP_ARCS.STEP.restartEverything();
                        
                        XML.Heights.heights_viewType();
                        Start.tempArcs_STEP.absHeight = Start.curItem_Global.absHeight;
                        Start.tempArcs_STEP.relHeight = Start.curItem_Global.relHeight;
                    }
                }
                
                XML.Running.Current_TEMP.restartTemp();
                
                Start.tempItem.startLine = startLine;
                
                boundedFound = false;
                double[] lineCs = STEP.Reading.Parsing.analyseLine(startLine, 1, true);

                // Non-positive values before the first usable reference are passed over. Once a
                // reference has been handled, the first non-positive value ends the walk: for
                // values (0, 15, 16, 0, 20), edges 15 and 16 are read and 20 is not. References
                // skipped as bundle-claimed do not count as handled.
                foreach (double lineCIndexD in lineCs)
                {
                    i = Convert.ToInt32(lineCIndexD);

                    if (i > 0)
                    {
                        if (Main.curFile_STEP.linesAccountedByBundles != null)
                        {
                            // Skips references that a bundle has already claimed. The list is one
                            // '#'-delimited string. "#12#" matches an entry in the middle. The
                            // second test covers the last entry, which has no trailing '#': "#12"
                            // counts only when the string ends with it.
                            if (Main.curFile_STEP.linesAccountedByBundles.Contains("#" + i + "#") || Main.curFile_STEP.linesAccountedByBundles.EndsWith("#" + i))
                            {
                                continue;
                            }
                        }
                        boundedFound = true;
                        tempLine = Functions.readLine(Convert.ToInt32(i), true);

                        tempLine = STEP.Reading.Parsing.skipLine(tempLine);

                        // Lines that do not mention edge_curve are read but otherwise ignored.
                        if (tempLine.ToLower().Contains("edge_curve"))
                        {
                            extractInfo_edge_curve(tempLine, curTempVar, forArcsBundle, extract_bounded_curve);
                        }
                    }
                    else
                    {
                        if (boundedFound)
                        {
                            break;
                        }
                    }

                    // getOut is checked after each value, so a stop request ends the walk before
                    // the next reference is read.
                    if (Start.curFile_Global.getOut)
                    {
                        break;
                    }
                }

                // In bounded-curve mode the last spline row must have columns 1 to 4 filled. If
                // any of them is null, the row is dropped by lowering splinesCount, for example
                // from 3 to 2 when splines[3,2] is null.
                if (extract_bounded_curve)
                {
                    j = 0;

                    bool bfounded = true;

                    do
                    {
                        j = j + 1;

                        if (XML.XMLObjects.Main.tempObject[curTempVar].splines[XML.XMLObjects.Main.tempObject[curTempVar].splinesCount, j] == null)
                        {
                            bfounded = false;
                            break;
                        }
                        
                    } while (j < 4);

                    if (!bfounded)
                    {
                        XML.XMLObjects.Main.tempObject[curTempVar].splinesCount = XML.XMLObjects.Main.tempObject[curTempVar].splinesCount - 1;
                    }
                }
            }
            catch
            {
                // Any exception ends the loop walk. The message carries the edge_loop line and the
                // current file name.
                Common.Functions.errorManagement("There was a problem while analysing the edge_loop " + startLine + " in file " + Start.curFile_Global.fileName, "", 3000, true, true);
            }
        }
        
        /// <summary>
        /// Resolves one edge_curve: its first reference (curNumbers[1]) is read, and the text left
        /// after skipLine decides the branch. Nothing happens when that reference is not positive.
        /// </summary>
        private static void extractInfo_edge_curve(string startLine, int curTempVar, bool forArcsBundle, bool extract_bounded_curve)
        {
            int i;
            string tempLine = "";
            string tempLine2;

            bool boundedFound = false;

            double[] curNumbers;
            double[] curNumbers2;

            try
            {
                tempLine = startLine;

                curNumbers = STEP.Reading.Parsing.analyseLine(tempLine, 1, true);
                
                i = Convert.ToInt32(curNumbers[1]);
                
                if (i > 0)
                {
                    tempLine = Functions.readLine(Convert.ToInt32(i), true);

                    tempLine = STEP.Reading.Parsing.skipLine(tempLine).Trim();
                    
                    // A bounded_curve match needs the line to be longer than 28 characters and the
                    // word to start within its first 23. The match is counted in the bundle or in
                    // the temp object, but the branches below are still tested on the same line.
                    if (tempLine.Length > ("bounded_curve".Length + 15) && (tempLine.ToLower().Substring(0, "bounded_curve".Length + 10)).Contains("bounded_curve"))
                    {
                        Start.curItem_Global.lastCoordsLine = tempLine;

                        if (forArcsBundle)
                        {
                            Start.tempArcs_STEP.containedBoundedCount = Start.tempArcs_STEP.containedBoundedCount + 1;
                        }
                        else
                        {
                            XML.XMLObjects.Main.tempObject[curTempVar].bounded_curve_count = XML.XMLObjects.Main.tempObject[curTempVar].bounded_curve_count + 1;

                            if (extract_bounded_curve)
                            {
                                ExtractFinalVals.extractFromEntity(tempLine, STEP.Running.Current_FILE.object1Entities.bounded_curve, curTempVar, 1, true);
                            }
                        }

                        boundedFound = true;
                    }
                    else if (extract_bounded_curve)
                    {
                        return;
                    }

                    // Nested edge_curve lines recurse, so a chain is followed as deep as the file
                    // goes.
                    if (tempLine.ToLower().Contains("edge_curve"))
                    {
                        Start.curItem_Global.lastCoordsLine = tempLine;
                        extractInfo_edge_curve(tempLine, curTempVar, forArcsBundle, extract_bounded_curve);
                        boundedFound = true;
                    }
                    else if (tempLine.ToLower().Contains("surface_curve"))
                    {
                        Start.curItem_Global.lastCoordsLine = tempLine;
                        
                        string storingHereTemp = tempLine;

                        bool pcurve = false;

                        boundedFound = true;

                        // A surface_curve that does not mention pcurve counts as handled but
                        // extracts nothing.
                        if (tempLine.ToLower().Contains("pcurve"))
                        {
                            pcurve = true;
                        }

                        if (pcurve)
                        {
                            // The references returned for group 2 are followed two levels down:
                            // each positive one is read, each positive reference of that line is
                            // read, and that result's first reference gives the geometry line that
                            // is tested.
                            curNumbers = STEP.Reading.Parsing.analyseLine(storingHereTemp, 2, true);
 
                            // With fewer than three returned values the pcurve is skipped.
                            if (curNumbers.GetLength(0) > 2)
                            {
                                double[] tempCircleNumbers;

                                STEP.Running.Current_FILE.object1Entities curTempEntity;

                                foreach (double curNumber in curNumbers)
                                {
                                    if (curNumber > 0)
                                    {
                                        tempLine = Functions.readLine(Convert.ToInt32(curNumber), true);

                                        curNumbers2 = STEP.Reading.Parsing.analyseLine(tempLine, 2, true);
                                        
                                        foreach (double curNumber2 in curNumbers2)
                                        {
                                            if (curNumber2 > 0)
                                            {
                                                tempLine2 = Functions.readLine(Convert.ToInt32(curNumber2), true);
                                                tempCircleNumbers = STEP.Reading.Parsing.analyseLine(tempLine2, 1, true);
                                                
                                                tempLine2 = Functions.readLine(Convert.ToInt32(tempCircleNumbers[1]), true);

                                                bool isAccepted = false;
                                                
                                                // The prefix test keeps b_spline_curve_with_knots,
                                                // which contains "line" inside "spline", out of the
                                                // line case.
                                                if (tempLine2.ToLower().Contains("circle") || tempLine2.ToLower().Contains("cylindrical_surface") || (tempLine2.Length > "line".Length && tempLine2.Substring(0, "line".Length).ToLower() == "line"))
                                                {
                                                    isAccepted = true;
                                                }
                                                else if ((tempLine2.Length > "b_spline_curve_with_knots".Length && tempLine2.Substring(0, "b_spline_curve_with_knots".Length).ToLower() == "b_spline_curve_with_knots"))
                                                {
                                                    // For a b-spline geometry line, the surface_curve's
                                                    // own first reference is read instead. It must
                                                    // itself start with b_spline_curve_with_knots and
                                                    // yield at least five values. Reassigning curNumbers
                                                    // does not disturb the outer foreach, which keeps
                                                    // enumerating the array it started with.
                                                    curNumbers = STEP.Reading.Parsing.analyseLine(storingHereTemp, 1, true);
                                                    
                                                    tempLine2 = Functions.readLine(Convert.ToInt32(curNumbers[1]), true);
                                                    
                                                    if (tempLine2.Length > "b_spline_curve_with_knots".Length && tempLine2.ToLower().Substring(0, "b_spline_curve_with_knots".Length) == "b_spline_curve_with_knots")
                                                    {
                                                        Main.curFile_STEP.pcurveSplinesPresent = true;

                                                        curNumbers = STEP.Reading.Parsing.analyseLine(tempLine2, 1, true);
                                                        
                                                        if (curNumbers.GetLength(0) >= 5)
                                                        {
                                                            isAccepted = true;
                                                        }
                                                    }
   
                                                }

                                                if (isAccepted)
                                                {
                                                    Start.curItem_Global.lastCoordsLine = tempLine2;

                                                    if (forArcsBundle)
                                                    {
                                                        populateArcsbundleArrays(tempLine2, startLine);
                                                    }
                                                    else
                                                    {
                                                        curTempEntity = STEP.Running.Current_FILE.object1Entities.circle;

                                                        // The b-spline test must come before the "line"
                                                        // test, because Contains("line") is also true for
                                                        // "b_spline". Line entities pass the edge_curve line
                                                        // (startLine) to extractFromEntity instead of the
                                                        // curve text.
                                                        if (tempLine2.ToLower().Contains("b_spline_curve_with_knots"))
                                                        {
                                                            curTempEntity = STEP.Running.Current_FILE.object1Entities.b_spline_curve_with_knots;
                                                        }
                                                        else if (tempLine2.ToLower().Contains("line"))
                                                        {
                                                            curTempEntity = STEP.Running.Current_FILE.object1Entities.line;
                                                            tempLine2 = startLine;
                                                        }

                                                        ExtractFinalVals.extractFromEntity(tempLine2, curTempEntity, curTempVar, 1, true);
                                                    }
                                                }
                                            }

                                        }
                                    }

                                }
                            }
                        }
                    }
                    else if (tempLine.ToLower().Contains("circle") || tempLine.ToLower().Contains("cylindrical_surface"))
                    {
                        boundedFound = true;
                        Start.curItem_Global.lastCoordsLine = tempLine;
                        
                        // A circle or cylindrical_surface line goes whole into the bundle, or is
                        // otherwise extracted as a circle.
                        if (forArcsBundle)
                        {
                            populateArcsbundleArrays(tempLine, startLine);
                        }
                        else
                        {
                            ExtractFinalVals.extractFromEntity(tempLine, STEP.Running.Current_FILE.object1Entities.circle, curTempVar, 1, true);
                        }
                    }
                    else if (tempLine.Length > "b_spline_curve_with_knots".Length)
                    {
                        Start.curItem_Global.lastCoordsLine = tempLine;

                        if (tempLine.ToLower().Substring(0, "b_spline_curve_with_knots".Length) == "b_spline_curve_with_knots")
                        {
                            boundedFound = true;

                            if (forArcsBundle)
                            {
                                populateArcsbundleArrays(tempLine, startLine);
                            }
                            else
                            {
                                ExtractFinalVals.extractFromEntity(tempLine, STEP.Running.Current_FILE.object1Entities.b_spline_curve_with_knots, curTempVar, 1, true);
                            }
                        }
                        else if (tempLine.ToLower().Substring(0, "line".Length) == "line")
                        {
                            boundedFound = true;

                            Start.curItem_Global.lastCoordsLine = tempLine;

                            if (forArcsBundle)
                            {
                                populateArcsbundleArrays(tempLine, startLine);
                            }
                            else
                            {
                                ExtractFinalVals.extractFromEntity(startLine, STEP.Running.Current_FILE.object1Entities.line, curTempVar, 1, true);
                            }
                        }
                        
                    }
                    else if (tempLine.Length > "line".Length && tempLine.ToLower().Substring(0, "line".Length) == "line")
                    {
                        boundedFound = true;
                        Start.curItem_Global.lastCoordsLine = tempLine;

                        if (forArcsBundle)
                        {
                            populateArcsbundleArrays(tempLine, startLine);
                        }
                        else
                        {
                            ExtractFinalVals.extractFromEntity(startLine, STEP.Running.Current_FILE.object1Entities.line, curTempVar, 1, true);
                        }
                    }

                    // Unmatched curves are logged in rows 1 to 19 of notAnalysedEntities, with
                    // column 0 holding the edge_curve line and column 1 the curve line. The count
                    // is raised before the write, so row 0 stays empty and a 20th entry is not
                    // stored.
                    if (!boundedFound)
                    {
                        if (XML.XMLObjects.Main.tempObject[curTempVar].notAnalysedEntitiesCount < 19)
                        {
                            XML.XMLObjects.Main.tempObject[curTempVar].notAnalysedEntitiesCount = XML.XMLObjects.Main.tempObject[curTempVar].notAnalysedEntitiesCount + 1;

                            XML.XMLObjects.Main.tempObject[curTempVar].notAnalysedEntities[XML.XMLObjects.Main.tempObject[curTempVar].notAnalysedEntitiesCount, 0] = startLine;
                            XML.XMLObjects.Main.tempObject[curTempVar].notAnalysedEntities[XML.XMLObjects.Main.tempObject[curTempVar].notAnalysedEntitiesCount, 1] = tempLine;
                        }
                        return;
                    }
                }
            }
            catch
            {
                Common.Functions.errorManagement("There was a problem while analysing the edge_curve " + startLine + " in file " + Start.curFile_Global.fileName, "", 3000, true, true);
            }
        }

        /// <summary>
        /// Appends one curve line to the bundle array for its kind and records it in
        /// totGlobalIndex. Each row of totGlobalIndex, counted from 1, holds a kind code in column
        /// 0 (1 circle, 2 line, 3 b-spline) and the position in that kind's array in column 1. For
        /// circle, line, circle, the rows are (1,1), (2,1), (1,2).
        /// </summary>
        private static void populateArcsbundleArrays(string tempLine, string startLine)
        {
            if (tempLine.ToLower().Contains("circle") || tempLine.ToLower().Contains("cylindrical_surface"))
            {
                Start.tempArcs_STEP.totCircles = Start.tempArcs_STEP.totCircles + 1;

                Start.tempArcs_STEP.circlesArray[Start.tempArcs_STEP.totCircles] = tempLine;

                Start.tempArcs_STEP.totGlobal = Start.tempArcs_STEP.totGlobal + 1;

                Start.tempArcs_STEP.totGlobalIndex[Start.tempArcs_STEP.totGlobal, 0] = 1;

                Start.tempArcs_STEP.totGlobalIndex[Start.tempArcs_STEP.totGlobal, 1] = Start.tempArcs_STEP.totCircles;
            }
            else if (tempLine.ToLower().Contains("b_spline_curve_with_knots"))
            {
                // b_spline_line keeps only the most recent b-spline line.
                Bundles.Main.b_spline_line = tempLine;
                Start.tempArcs_STEP.tot_b_splines = Start.tempArcs_STEP.tot_b_splines + 1;

                Start.tempArcs_STEP.b_splines_Array[Start.tempArcs_STEP.tot_b_splines] = tempLine;
                
                Start.tempArcs_STEP.totGlobal = Start.tempArcs_STEP.totGlobal + 1;

                Start.tempArcs_STEP.totGlobalIndex[Start.tempArcs_STEP.totGlobal, 0] = 3;
                Start.tempArcs_STEP.totGlobalIndex[Start.tempArcs_STEP.totGlobal, 1] = Start.tempArcs_STEP.tot_b_splines;
            }
            else if (tempLine.ToLower().Substring(0, "line".Length) == "line")
            {
                double[] lineP;
                
                // For lines, the first values returned by analyseLine with 1 and with 2 go into
                // tempStraightsUsed. linesArray keeps the edge_curve line and linesArray2 the line
                // text, all at index totLines.
                Start.tempArcs_STEP.totLines = Start.tempArcs_STEP.totLines + 1;
                
                lineP = STEP.Reading.Parsing.analyseLine(tempLine, 1, true);
                Bundles.Main.tempStraightsUsed[Start.tempArcs_STEP.totLines, 1] = Convert.ToInt32(lineP[1]);
                
                lineP = STEP.Reading.Parsing.analyseLine(tempLine, 2, true);
                Bundles.Main.tempStraightsUsed[Start.tempArcs_STEP.totLines, 2] = Convert.ToInt32(lineP[1]);
                
                Start.tempArcs_STEP.linesArray[Start.tempArcs_STEP.totLines] = startLine;

                Bundles.Main.linesArray2[Start.tempArcs_STEP.totLines] = tempLine;
                
                Start.tempArcs_STEP.totGlobal = Start.tempArcs_STEP.totGlobal + 1;

                Start.tempArcs_STEP.totGlobalIndex[Start.tempArcs_STEP.totGlobal, 0] = 2;
                Start.tempArcs_STEP.totGlobalIndex[Start.tempArcs_STEP.totGlobal, 1] = Start.tempArcs_STEP.totLines;
            }
        }
    }
}
