/*
 * Rewrites a revolve profile table into a simpler outline when its rows match one of several
 * shapes. The table's rows are used from index 1. Column 0 is read as a kind marker, and columns 1
 * and 2 hold a row's start and end points as "radius,height" strings. Each method runs a chain of
 * guards built from Functions helpers, similarity tests (mostly at tolerance 0.99), and the
 * heights and radii of XML.XMLObjects.Main.curFile_XML; if a guard fails, the input array itself
 * is usually returned. On a match the method fills a fresh 500 by 10 table, copying untouched rows
 * in columns 0 to 4 and writing new rows that each start where the previous one ended. The only
 * shared state is Main.lastPos1: three methods refresh it through Functions.calculateLastPos1, and
 * conversionToBigCone only reads it.
 */
using System;
using System.Linq;


namespace GartaTia.Revolve
{
    /// <summary>
    /// Declares no fields; each method works only on the table passed in plus what it reads from
    /// Main, the Functions helpers and the loaded XML file values, and returns either that same
    /// table or a new one.
    /// </summary>
    class Enhancements2
    {
        //Fixing the bottom in a REVOLVE if it has peaks at both sides of the bottom base
        public static string[,] fixingBottomPeaks_simple(string[,] orig_revolveProfile)
        {
            // Scratch table for the rewritten profile; it is returned only when conversionHappened
            // becomes true, otherwise the final check swaps in the input reference so the caller
            // gets its own array back.
            string[,] revolveProfile = new string[500, 10];

            bool conversionHappened = false;

            //Getting the last sequence number (position)             
            Functions.calculateLastPos1(orig_revolveProfile);

            // Main.lastPos1 has just been set by calculateLastPos1, so this read must come after
            // it; kind 1 is the point the angle check below also takes from column 1 of the same
            // row, and it supplies the center radius and the base height.
            double[] radiusHeightVals1 = Functions.radiusHeightFromRevolveProfile(orig_revolveProfile, Main.lastPos1, 1);
            // Index 0 of the helper's result is used as a radius and index 1 as a height; a radius
            // of zero or less, or a negative height, ends the method with the input unchanged, and
            // the same guard is repeated after every later lookup.
            if (radiusHeightVals1[0] > 0 && radiusHeightVals1[1] >= 0)
            {
                double radiusCenter = radiusHeightVals1[0];
                double heightBase = radiusHeightVals1[1];                

                //Getting the position where current bottom peak starts
                int pos1_peakCurBottom = Functions.pos1CountFromEnd(orig_revolveProfile, 1);
                // Kind 2 is the end point of the peak row, the same value that the angle check
                // reads from column 2 of pos1_peakCurBottom.
                radiusHeightVals1 = Functions.radiusHeightFromRevolveProfile(orig_revolveProfile, pos1_peakCurBottom, 2);
                if (radiusHeightVals1[0] > 0 && radiusHeightVals1[1] >= 0)
                {
                    double radiusBreak = radiusHeightVals1[0];
                    double heightBreak = radiusHeightVals1[1];

                    // Only a peak that rises above the base and lies nearer the axis than the
                    // center radius is handled; with base (30, 0), a break at (25, 8) passes while
                    // a break at (35, 8) or (25, 0) does not.
                    if (heightBreak > heightBase && radiusBreak < radiusCenter)
                    {
                        double angleCurBottomPeak = Common.Calcs.Arcs.angleFormedByLine(new string[] { "", orig_revolveProfile[Main.lastPos1, 1], orig_revolveProfile[pos1_peakCurBottom, 2] }, true);
                        // Peaks whose angleFormedByLine value exceeds 80 degrees are left as they
                        // are; conversionToBigCone uses the same 80 threshold the other way round
                        // and only acts on a first-row peak above 80.
                        if (angleCurBottomPeak <= 80)
                        {
                            //Getting the position where the rounding/chamfer starts
                            int pos1_round = Functions.pos1CountFromEnd(orig_revolveProfile, 2);                            
                            // The row given by pos1CountFromEnd with 2 is where the rounding is
                            // taken to start; its end point must lie at the file's maximum height,
                            // compared as an absolute value at tolerance 0.99.
                            radiusHeightVals1 = Functions.radiusHeightFromRevolveProfile(orig_revolveProfile, pos1_round, 2);
                            if (radiusHeightVals1[0] > 0 && radiusHeightVals1[1] >= 0)
                            {
                                double radiusBreak2 = radiusHeightVals1[0];
                                double heightBreak2 = radiusHeightVals1[1];

                                if (Common.Functions.comparingSimilarVals(heightBreak2, Math.Abs(XML.XMLObjects.Main.curFile_XML.revolvePreValsMaxHeight), 0.99))
                                {
                                    // When the rounding row already ends at the peak's height and
                                    // further in than the peak, the bottom has the wanted shape
                                    // and the input is handed back at once, before any new table
                                    // is used.
                                    if (Common.Functions.comparingSimilarVals(heightBreak2, heightBreak, 0.99) && radiusBreak2 < radiusBreak)
                                    {
                                        return orig_revolveProfile;
                                    }
                                    else
                                    {
                                        conversionHappened = true;

                                        // Copies rows 1 through pos1_round + 1, columns 0 to 4;
                                        // being a do-while it copies row 1 even when pos1_round is
                                        // 0, and for pos1_round = 5 it copies rows 1 to 6, the
                                        // last of which is partly overwritten next.
                                        int curCount1 = 0;
                                        int curCount2 = 0;

                                        do
                                        {
                                            curCount1 = curCount1 + 1;
                                            curCount2 = -1;
                                            do
                                            {
                                                curCount2 = curCount2 + 1;
                                                revolveProfile[curCount1, curCount2] = orig_revolveProfile[curCount1, curCount2];
                                            } while (curCount2 < 4);
                                        } while (curCount1 < pos1_round + 1);

                                        // Row pos1_round + 1 keeps its copied kind and start, but
                                        // its end moves to (radiusCenter, heightBreak), so with
                                        // the numbers above the outline reaches radius 30 at
                                        // height 8 instead of following the peak.
                                        curCount1 = pos1_round + 1;

                                        revolveProfile[curCount1, 2] = Common.Functions.convertDoubleToString(radiusCenter) + "," + Common.Functions.convertDoubleToString(heightBreak);

                                        // The next row must start exactly where the moved end lies
                                        // so the start-to-end chain stays unbroken; it keeps its
                                        // own original end point from the source table.
                                        string oldEndVal = revolveProfile[curCount1, 2];
                                        curCount1 = curCount1 + 1;
                                        revolveProfile[curCount1, 1] = oldEndVal;
                                        revolveProfile[curCount1, 2] = orig_revolveProfile[curCount1, 2];

                                        // Copies every following row until curProfilePosIsValid
                                        // rejects one; doEnd is never set, so the break on an
                                        // invalid row is the only way out of this loop.
                                        if (curCount1 <= Main.lastPos1)
                                        {
                                            bool doEnd = false;
                                            do
                                            {
                                                curCount1 = curCount1 + 1;
                                                if (Functions.curProfilePosIsValid(orig_revolveProfile, curCount1))
                                                {
                                                    curCount2 = -1;
                                                    do
                                                    {
                                                        curCount2 = curCount2 + 1;
                                                        revolveProfile[curCount1, curCount2] = orig_revolveProfile[curCount1, curCount2];
                                                    } while (curCount2 < 4);
                                                }
                                                else
                                                {
                                                    break;
                                                }

                                            } while (doEnd == false);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Reached with conversionHappened still false when any guard failed, so the caller
            // receives the same array it passed in rather than the empty scratch table.
            if (conversionHappened == false)
            {
                revolveProfile = orig_revolveProfile;
            }
            return revolveProfile;
        }

        //Fixing the chamfers in a REVOLVE
        public static string[,] fixingChamfers_simple(string[,] orig_revolveProfile)
        {
            // Starts as the input reference, so if any of the first checks fails the caller gets
            // its own array back; once the chamfer end is found at maximum height a new table
            // replaces it, and that table is returned even if no special case later converts
            // anything.
            string[,] revolveProfile = orig_revolveProfile;
            
            //Getting the position where the downer chamfer starts
            int pos1_chamfer = Functions.pos1CountFromEnd(orig_revolveProfile, 9999);
            // The chamfer row must exist and end at the maximum height. Otherwise the profile is
            // returned as it came, as the other fixes do.
            if (pos1_chamfer > 0 && Functions.curProfilePosIsValid(orig_revolveProfile, pos1_chamfer))
            {
                // Kind 2 gives the end point of the chamfer row; the following check requires it
                // to sit at the file's maximum height before any rewriting starts.
                double[] radiusHeight1 = Functions.radiusHeightFromRevolveProfile(orig_revolveProfile, pos1_chamfer, 2);
                if (radiusHeight1[0] > 0 && radiusHeight1[1] >= 0)
                {
                    double height1 = radiusHeight1[1];
                    if (Common.Functions.comparingSimilarVals(XML.XMLObjects.Main.curFile_XML.revolvePreValsMaxHeight, height1, 0.99))
                    {
                        revolveProfile = new string[500, 10];
                        double radiusBreak1 = radiusHeight1[0];
                        double heightBreak1 = radiusHeight1[1];

                        // These three hold the row whose end point the next pass measures from;
                        // they start at the chamfer row and are moved forward at the end of every
                        // pass through lastPosBreak.
                        double lastRadiusBreak = radiusBreak1;
                        double lastHeightBreak = heightBreak1;
                        int lastPosBreak = pos1_chamfer;

                        bool doEndW = false;

                        //Returning current values
                        int curCount1 = 0;
                        int curCount2 = 0;
                        // Copies rows 1 through pos1_chamfer unchanged, columns 0 to 4; afterwards
                        // curCount1 equals pos1_chamfer and is the read position the main loop
                        // advances from.
                        do
                        {
                            curCount1 = curCount1 + 1;
                            curCount2 = -1;
                            do
                            {
                                curCount2 = curCount2 + 1;
                                revolveProfile[curCount1, curCount2] = orig_revolveProfile[curCount1, curCount2];
                            } while (curCount2 < 4);
                        } while (curCount1 < pos1_chamfer);


                        // prevEndVal carries the end point that the next written row must start
                        // from; "-2222" marks that the last row was of kind "4", whose columns do
                        // not chain, so the next ordinary row takes its start from its own column
                        // 1 instead.
                        string prevEndVal = "";
                        if (orig_revolveProfile[curCount1, 0] == "4")
                        {
                            prevEndVal = "-2222";
                        }
                        else
                        {
                            prevEndVal = revolveProfile[curCount1, 2];
                        }

                        // lastConvertedCount is the write index in the new table, kept apart from
                        // the read index curCount1 because a conversion replaces several source
                        // rows with one or two new ones, so the two indexes drift apart.
                        int lastConvertedCount = pos1_chamfer;
                        do
                        {
                            curCount1 = curCount1 + 1;
                            // Stops at the first invalid source row, or when lastPosBreak no
                            // longer points at a valid row, because the following lookups all read
                            // from lastPosBreak.
                            if (!Functions.curProfilePosIsValid(orig_revolveProfile, curCount1) || lastPosBreak <= 0 || !Functions.curProfilePosIsValid(orig_revolveProfile, lastPosBreak))
                            {
                                break;
                            }

                            // Re-reads the end of lastPosBreak each pass, since the previous pass
                            // may have jumped lastPosBreak forward past several rows.
                            radiusHeight1 = Functions.radiusHeightFromRevolveProfile(orig_revolveProfile, lastPosBreak, 2);
                            lastRadiusBreak = radiusHeight1[0];
                            lastHeightBreak = radiusHeight1[1];

                            if (!(lastRadiusBreak > 0 && lastHeightBreak >= 0))
                            {
                                break;
                            }

                            bool hadConverted = false;

                            // Special case 2 needs diffRadiusHeightFromPoint with true to give a
                            // later row that ends at the same radius but lower than lastPosBreak,
                            // followed by a row ending further out at that lower height.
                            int prevCurvePos = Functions.diffRadiusHeightFromPoint(orig_revolveProfile, lastPosBreak, true);
                            if (prevCurvePos > lastPosBreak && Functions.curProfilePosIsValid(orig_revolveProfile, prevCurvePos))
                            {                                            
                                radiusHeight1 = Functions.radiusHeightFromRevolveProfile(orig_revolveProfile, prevCurvePos, 2);
                                double radCurvePos = radiusHeight1[0];
                                double heightCurvePos = radiusHeight1[1];

                                if (radCurvePos > 0 && heightCurvePos >= 0 && heightCurvePos < lastHeightBreak && Common.Functions.comparingSimilarVals(lastRadiusBreak, radCurvePos, 0.99))
                                {
                                    int postCurvePos = Functions.diffRadiusHeightFromPoint(orig_revolveProfile, prevCurvePos, false);
                                    if (postCurvePos > prevCurvePos && Functions.curProfilePosIsValid(orig_revolveProfile, postCurvePos))
                                    {                                                    
                                        radiusHeight1 = Functions.radiusHeightFromRevolveProfile(orig_revolveProfile, postCurvePos, 2);
                                        double radPostCurvePos = radiusHeight1[0];
                                        double heightPostCurvePos = radiusHeight1[1];

                                        // Special case 2 only applies while lastPosBreak is still
                                        // the chamfer row itself, so it can fire at most once, on
                                        // the first pass.
                                        if (radPostCurvePos > radCurvePos && Common.Functions.comparingSimilarVals(heightCurvePos, heightPostCurvePos, 0.99) && lastPosBreak == pos1_chamfer)
                                        {
                                            //Special CASE 2
                                            double angleDownPeak = Common.Calcs.Arcs.angleFormedByLine(new string[] { "", orig_revolveProfile[pos1_chamfer, 2], orig_revolveProfile[postCurvePos, 2] }, true);
                                            // The angle from the chamfer end to the end of
                                            // postCurvePos must lie between 60 and 80 degrees
                                            // inclusive; other angles fall through to the special
                                            // case 1 check.
                                            if (angleDownPeak <= 80 && angleDownPeak >= 60)
                                            {
                                                // The index 1 and 2 values from varXYLine are scaled
                                                // by the file's maximum radius and height, and the
                                                // two ratios must agree at tolerance 0.85; for
                                                // example 4 over 40 and 6 over 60 both give 0.1, so
                                                // the step qualifies.
                                                double[] varXYLine1 = Common.Functions.varXYLine(new string[] { "", orig_revolveProfile[pos1_chamfer, 2], orig_revolveProfile[postCurvePos, 2] });
                                                double ratioBreakX1 = varXYLine1[1] / (XML.XMLObjects.Main.curFile_XML.revolvePreValsMaxRadius);
                                                double ratioBreakY1 = varXYLine1[2] / (XML.XMLObjects.Main.curFile_XML.revolvePreValsMaxHeight);
                                                bool rightAxisConversion = true;
                                                if (Common.Functions.comparingSimilarVals(ratioBreakX1, ratioBreakY1, 0.85) == false)
                                                {
                                                    rightAxisConversion = false;
                                                }

                                                if (rightAxisConversion)
                                                {
                                                    // When the previous row was of kind "4" there is no
                                                    // end to chain from, so the start is taken from
                                                    // column 1 of the row being read.
                                                    if (prevEndVal == "-2222")
                                                    {
                                                        prevEndVal = orig_revolveProfile[curCount1, 1];
                                                    }

                                                    // Jumping curCount1 to postCurvePos drops every row
                                                    // in between; one straight row from the chamfer end
                                                    // to the end of postCurvePos takes their place in
                                                    // the new table.
                                                    curCount1 = postCurvePos;
                                                    lastConvertedCount = lastConvertedCount + 1;

                                                    revolveProfile[lastConvertedCount, 1] = prevEndVal;
                                                    revolveProfile[lastConvertedCount, 2] = orig_revolveProfile[curCount1, 2];
                                                    prevEndVal = revolveProfile[lastConvertedCount, 2];
                                                    hadConverted = true;

                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            if (hadConverted == false)
                            {
                                // Special case 1 runs when case 2 did not convert: the row found
                                // with false must end nearer the axis at the same height as
                                // lastPosBreak, and the row after it must drop at that same
                                // radius.
                                int postCurvePos = Functions.diffRadiusHeightFromPoint(orig_revolveProfile, lastPosBreak, false);
                                if (postCurvePos > lastPosBreak && Functions.curProfilePosIsValid(orig_revolveProfile, postCurvePos))
                                {
                                    radiusHeight1 = Functions.radiusHeightFromRevolveProfile(orig_revolveProfile, postCurvePos, 2);
                                    double radCurvePos = radiusHeight1[0];
                                    double heightCurvePos = radiusHeight1[1];

                                    if (radCurvePos > 0 && heightCurvePos >= 0 && radCurvePos < lastRadiusBreak && Common.Functions.comparingSimilarVals(heightCurvePos, lastHeightBreak, 0.99))
                                    {
                                        int prePrevCurvePos = Functions.diffRadiusHeightFromPoint(orig_revolveProfile, postCurvePos, true);
                                        if (prePrevCurvePos > postCurvePos && Functions.curProfilePosIsValid(orig_revolveProfile, prePrevCurvePos))
                                        {
                                            radiusHeight1 = Functions.radiusHeightFromRevolveProfile(orig_revolveProfile, prePrevCurvePos, 2);
                                            double radprePrevCurvePos = radiusHeight1[0];
                                            double heightprePrevCurvePos = radiusHeight1[1];

                                            if (Common.Functions.comparingSimilarVals(radCurvePos, radprePrevCurvePos, 0.99) && heightprePrevCurvePos < heightCurvePos)
                                            {
                                                //Special CASE 1
                                                double angleUpPeak = Common.Calcs.Arcs.angleFormedByLine(new string[] { "", orig_revolveProfile[lastPosBreak, 2], orig_revolveProfile[prePrevCurvePos, 2] }, true);
                                                // difRad is the inward step and difHeight the drop,
                                                // both measured from lastPosBreak's end to
                                                // prePrevCurvePos's end, and both are used as
                                                // absolute values.
                                                double difRad = Math.Abs(radprePrevCurvePos - lastRadiusBreak);
                                                double difHeight = Math.Abs(heightprePrevCurvePos - lastHeightBreak);                                                            

                                                // The step qualifies when angleFormedByLine gives
                                                // more than 80 degrees, or when the drop exceeds the
                                                // inward step and the two are not similar at
                                                // tolerance 0.1.
                                                if (angleUpPeak > 80 || (difHeight > difRad && !Common.Functions.comparingSimilarVals(difRad, difHeight, 0.1)))
                                                {
                                                    // The drop must end at the file's minimum height,
                                                    // compared as an absolute value, so only a step
                                                    // reaching the bottom is rewritten.
                                                    if (Common.Functions.comparingSimilarVals(heightprePrevCurvePos, Math.Abs(XML.XMLObjects.Main.curFile_XML.revolvePreValsMinHeight), 0.99))
                                                    {
                                                        double[] varXYLine1 = Common.Functions.varXYLine(new string[] { "", orig_revolveProfile[lastPosBreak, 2], orig_revolveProfile[prePrevCurvePos, 2] });
                                                        double ratioBreakX1 = varXYLine1[1] / (XML.XMLObjects.Main.curFile_XML.revolvePreValsMaxRadius);
                                                        double ratioBreakY1 = varXYLine1[2] / (XML.XMLObjects.Main.curFile_XML.revolvePreValsMaxHeight);
                                                        bool rightAxisConversion = true;
                                                        if (Common.Functions.comparingSimilarVals(ratioBreakX1, ratioBreakY1, 0.85) == false)
                                                        {
                                                            rightAxisConversion = false;
                                                        }

                                                        if (rightAxisConversion)
                                                        {
                                                            double centerAngle = 60;
                                                            // Height of the new break point, rounded to 6
                                                            // decimals; with heightCurvePos 10 and difRad 2 it
                                                            // is 10 - 2 * tan(60°) = 10 - 3.4641016, giving
                                                            // 6.535898.
                                                            double radBottomBreak = Math.Round(heightCurvePos - difRad * Math.Tan(Math.PI * centerAngle / 180), 6);
                                                            //Setting the new rounding INTO Revolve successfully
                                                            if (prevEndVal == "-2222")
                                                            {
                                                                prevEndVal = orig_revolveProfile[curCount1, 1];
                                                            }

                                                            // Two rows replace everything after lastPosBreak up
                                                            // to prePrevCurvePos: one to (radprePrevCurvePos,
                                                            // radBottomBreak) and one from there to the original
                                                            // end of prePrevCurvePos.
                                                            curCount1 = prePrevCurvePos;
                                                            lastConvertedCount = lastConvertedCount + 1;

                                                            revolveProfile[lastConvertedCount, 1] = prevEndVal;
                                                            revolveProfile[lastConvertedCount, 2] = Common.Functions.convertDoubleToString(radprePrevCurvePos) + "," + Common.Functions.convertDoubleToString(radBottomBreak);
                                                            prevEndVal = revolveProfile[lastConvertedCount, 2];

                                                            lastConvertedCount = lastConvertedCount + 1;

                                                            revolveProfile[lastConvertedCount, 1] = prevEndVal;
                                                            revolveProfile[lastConvertedCount, 2] = orig_revolveProfile[curCount1, 2];
                                                            prevEndVal = revolveProfile[lastConvertedCount, 2];
                                                            hadConverted = true;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            // No case converted, so the single row at curCount1 is written as it
                            // is, one write slot per read row.
                            if (hadConverted == false)
                            {
                                lastConvertedCount = lastConvertedCount + 1;
                                // Rows of kind "4" are copied whole, and the "-2222" marker stops
                                // the next ordinary row from chaining to them.
                                if (orig_revolveProfile[curCount1, 0] == "4")
                                {
                                    curCount2 = -1;
                                    do
                                    {
                                        curCount2 = curCount2 + 1;
                                        revolveProfile[lastConvertedCount, curCount2] = orig_revolveProfile[curCount1, curCount2];
                                    } while (curCount2 < 4);

                                    prevEndVal = "-2222";
                                }
                                else
                                {
                                    // After a kind "4" row the start comes from the row's own
                                    // column 1; otherwise the row is rechained to the previous
                                    // written end, which matters when an earlier conversion moved
                                    // that end.
                                    if (prevEndVal == "-2222")
                                    {
                                        revolveProfile[lastConvertedCount, 1] = orig_revolveProfile[curCount1, 1];
                                        revolveProfile[lastConvertedCount, 2] = orig_revolveProfile[curCount1, 2];
                                    }
                                    else
                                    {
                                        revolveProfile[lastConvertedCount, 1] = prevEndVal;
                                        revolveProfile[lastConvertedCount, 2] = orig_revolveProfile[curCount1, 2];
                                    }
                                    prevEndVal = revolveProfile[lastConvertedCount, 2];
                                }                                                                  
                            }

                            // The next pass measures from the row just consumed, which after a
                            // conversion is the jumped-to row, so a replaced run is never examined
                            // twice; doEndW is never set, so only the breaks above end the loop.
                            lastPosBreak = curCount1;

                        } while (doEndW == false);
                    }
                }
            }

            return revolveProfile;
        }

        //Fixing the step when its not a rounding (adding his slope) when it starts front a breaking
        public static string[,] fixingStepUpperRight(string[,] orig_revolveProfile, bool convertToRounding)
        {
            // Scratch table that is returned only if the step is rewritten; otherwise the input
            // reference is handed back.
            string[,] revolveProfile = new string[500, 10];

            bool conversionHappened = false;
           
            //Getting the position where the downer chamfer starts
            int pos1_chamfer = Functions.pos1CountFromEnd(orig_revolveProfile, 9999);
            // The chamfer row must exist, come after row 0, and not be of kind "4", because its
            // end point is the top corner of the step being looked for.
            if (pos1_chamfer > 0 && Functions.curProfilePosIsValid(orig_revolveProfile, pos1_chamfer) && orig_revolveProfile[pos1_chamfer, 0] != "4")
            {
                double[] radiusHeight1 = Functions.radiusHeightFromRevolveProfile(orig_revolveProfile, pos1_chamfer, 2);
                if (radiusHeight1[0] > 0 && radiusHeight1[1] >= 0)
                {
                    double radiusBreak1 = radiusHeight1[0];
                    double heightBreak1 = radiusHeight1[1];

                    // The chamfer end must lie at the file's maximum height (absolute value,
                    // tolerance 0.99), so only a step starting at the top is considered.
                    if (Common.Functions.comparingSimilarVals(heightBreak1, Math.Abs(XML.XMLObjects.Main.curFile_XML.revolvePreValsMaxHeight), 0.99))
                    {
                        // diffRadiusHeightFromPoint with true must give a later row ending at the
                        // chamfer's radius but lower: the first drop of the step.
                        int postCurvePos = Functions.diffRadiusHeightFromPoint(orig_revolveProfile, pos1_chamfer, true);
                        if (postCurvePos > pos1_chamfer && Functions.curProfilePosIsValid(orig_revolveProfile, postCurvePos) && orig_revolveProfile[postCurvePos, 0] != "4")
                        {
                            radiusHeight1 = Functions.radiusHeightFromRevolveProfile(orig_revolveProfile, postCurvePos, 2);                            
                            double radPostCurvePos = radiusHeight1[0];
                            double heightPostCurvePos = radiusHeight1[1];

                            if (radPostCurvePos > 0 && heightPostCurvePos >= 0 && Common.Functions.comparingSimilarVals(radiusBreak1, radPostCurvePos, 0.99) && heightPostCurvePos < heightBreak1)
                            {
                                // The next row found with false must end further out at the same
                                // height as the first drop, forming the ledge of the step.
                                int prePrevCurvePos = Functions.diffRadiusHeightFromPoint(orig_revolveProfile, postCurvePos, false);
                                if (prePrevCurvePos > postCurvePos && Functions.curProfilePosIsValid(orig_revolveProfile, prePrevCurvePos) && orig_revolveProfile[prePrevCurvePos, 0] != "4")
                                {                                    
                                    radiusHeight1 = Functions.radiusHeightFromRevolveProfile(orig_revolveProfile, prePrevCurvePos, 2);
                                    double radprePrevCurvePos = radiusHeight1[0];
                                    double heightprePrevCurvePos = radiusHeight1[1];

                                    if (radprePrevCurvePos > 0 && heightprePrevCurvePos >= 0 && Common.Functions.comparingSimilarVals(heightPostCurvePos, heightprePrevCurvePos, 0.99) && radprePrevCurvePos > radPostCurvePos)
                                    {
                                        // Both the drop and the ledge must be small: the ledge at
                                        // most 1 unit and at most 10% of its outer radius, and the
                                        // drop at most 10% of the top height; ledge 20 vs 19 with
                                        // heights 30 vs 28 gives 1, 0.05 and 0.067, so it passes.
                                        double heightDif = Math.Abs(heightBreak1 - heightPostCurvePos);
                                        double radDif = Math.Abs(radprePrevCurvePos - radPostCurvePos);

                                        if (radDif <= 1 && radDif <= 1 && radDif/radprePrevCurvePos <= 0.1 && heightDif / heightBreak1 <= 0.1)
                                        {
                                            int postCurvePos2 = Functions.diffRadiusHeightFromPoint(orig_revolveProfile, prePrevCurvePos, true);
                                            if (postCurvePos2 > prePrevCurvePos && Functions.curProfilePosIsValid(orig_revolveProfile, postCurvePos2) && orig_revolveProfile[postCurvePos2, 0] != "4")
                                            {
                                                radiusHeight1 = Functions.radiusHeightFromRevolveProfile(orig_revolveProfile, postCurvePos2, 2);
                                                double radPostCurvePos2 = radiusHeight1[0];
                                                double heightPostCurvePos2 = radiusHeight1[1];

                                                // A second drop at the ledge's outer radius confirms
                                                // the full step; when convertToRounding is true this
                                                // branch is never taken and the input comes back
                                                // unchanged.
                                                if (radPostCurvePos2 > 0 && heightPostCurvePos2 >= 0 && Common.Functions.comparingSimilarVals(radPostCurvePos2, radprePrevCurvePos, 0.99) && heightPostCurvePos2 < heightprePrevCurvePos && !convertToRounding)
                                                {
                                                    //Converting here

                                                    int curCount1 = 0;
                                                    int curCount2 = 0;
                                                    // Copies rows 1 through pos1_chamfer, stopping early
                                                    // at the first invalid row, so curCount1 ends on the
                                                    // chamfer row in the normal case.
                                                    do
                                                    {
                                                        curCount1 = curCount1 + 1;
                                                        if (Functions.curProfilePosIsValid(orig_revolveProfile, curCount1))
                                                        {
                                                            curCount2 = -1;
                                                            do
                                                            {
                                                                curCount2 = curCount2 + 1;
                                                                revolveProfile[curCount1, curCount2] = orig_revolveProfile[curCount1, curCount2];
                                                            } while (curCount2 < 4);
                                                        }
                                                        else
                                                        {
                                                            break;
                                                        }

                                                    } while (curCount1 < pos1_chamfer);
                                                    // From here curCount2 is the write index in the new
                                                    // table and curCount1 the read index in the source
                                                    // table.
                                                    curCount2 = curCount1;

                                                    // The chamfer's own end point is the start of the
                                                    // first new row, so the chain continues without a
                                                    // gap.
                                                    string prevEndVal = orig_revolveProfile[curCount2, 2];
                                                    conversionHappened = true;

                                                    //Basic updating
                                                    curCount2++;
                                                    // The new row runs at the top height out to
                                                    // radprePrevCurvePos, replacing both the first drop
                                                    // and the ledge with one flat segment.
                                                    revolveProfile[curCount2, 1] = prevEndVal;
                                                    revolveProfile[curCount2, 2] = Common.Functions.convertDoubleToString(radprePrevCurvePos) + "," + Common.Functions.convertDoubleToString(heightBreak1);
                                                    prevEndVal = revolveProfile[curCount2, 2];
                                                    
                                                    curCount2++;
                                                    // Then straight down to the original end of
                                                    // prePrevCurvePos; source rows between the chamfer
                                                    // and prePrevCurvePos are not copied.
                                                    revolveProfile[curCount2, 1] = prevEndVal;
                                                    revolveProfile[curCount2, 2] = orig_revolveProfile[prePrevCurvePos, 2];
                                                    prevEndVal = revolveProfile[curCount2, 2];
                                                    
                                                    curCount1 = prePrevCurvePos;

                                                    // Main.lastPos1 is refreshed here so the comparison
                                                    // below uses the current source table's last row.
                                                    Functions.calculateLastPos1(orig_revolveProfile);
                                                    if (curCount1 <= Main.lastPos1)
                                                    {
                                                        bool doEnd = false;
                                                        do
                                                        {
                                                            // Copies the rows after prePrevCurvePos one by one
                                                            // into successive write slots until an invalid row
                                                            // ends the loop; doEnd is never set.
                                                            curCount1 = curCount1 + 1;
                                                            if (Functions.curProfilePosIsValid(orig_revolveProfile, curCount1))
                                                            {
                                                                curCount2++;
                                                                int curCount3 = -1;
                                                                do
                                                                {
                                                                    curCount3 = curCount3 + 1;
                                                                    revolveProfile[curCount2, curCount3] = orig_revolveProfile[curCount1, curCount3];
                                                                } while (curCount3 < 4);
                                                            }
                                                            else
                                                            {
                                                                break;
                                                            }
                                                        } while (doEnd == false);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            if (conversionHappened == false)
            {
                revolveProfile = orig_revolveProfile;
            }
            return revolveProfile;
        }

        //Making the basement of the profile simpler if it is a somewhat conic thing
        public static string[,] makingBasementSimpler(string[,] orig_revolveProfile)
        {
            // Scratch table that is returned only when converted becomes true; otherwise the
            // caller gets its own array back.
            string[,] revolveProfile = new string[500, 10];
            // Main.lastPos1 must be current before the check below, which requires the base row to
            // come before the last row.
            Functions.calculateLastPos1(orig_revolveProfile);

            bool converted = false;
            // Absolute maximum height of the loaded file; points at this height are treated as the
            // outline's top and are never used as basement points.
            double convertedAtHeight = Math.Abs(XML.XMLObjects.Main.curFile_XML.revolvePreValsMaxHeight);

            //Getting access to the base
            int pos1_downerChamfer = Functions.pos1CountFromEnd(orig_revolveProfile, 9999);           
            // pos1_downerChamfer bounds the backward search below, and pos1_base is the row whose
            // end point gives the base radius and height.
            int pos1_base = Functions.getPos1Base(orig_revolveProfile);

            // The base must be a valid, non-"4" row strictly before Main.lastPos1, so there are
            // rows after it left to copy.
            if (pos1_base < Main.lastPos1 && Functions.curProfilePosIsValid(orig_revolveProfile, pos1_base) && orig_revolveProfile[pos1_base, 0] != "4")
            {
                double[] radiusHeightVals = Functions.radiusHeightFromRevolveProfile(orig_revolveProfile, pos1_base, 2);
                double radBase = radiusHeightVals[0];
                double heightBase = radiusHeightVals[1];

                if (radBase > 0 && heightBase >= 0)
                {
                    int pos1_basement_top = pos1_base - 1;//Reattached to this entity, so no <= 1 condition

                    if (pos1_basement_top < pos1_base && Functions.curProfilePosIsValid(orig_revolveProfile, pos1_basement_top) && orig_revolveProfile[pos1_basement_top, 0] != "4")
                    {
                        radiusHeightVals = Functions.radiusHeightFromRevolveProfile(orig_revolveProfile, pos1_basement_top, 2);
                        double radBasementTop = radiusHeightVals[0];
                        double heightBasementTop = radiusHeightVals[1];

                        // The row just before the base must end inside and above it, but not at
                        // the top height; with a base at (40, 0), a top at (30, 5) qualifies.
                        if (radBasementTop > 0 && heightBasementTop >= 0 && !Common.Functions.comparingSimilarVals(heightBasementTop, convertedAtHeight, 0.99) && radBasementTop < radBase && heightBasementTop > heightBase)
                        {
                            // The five-argument call with false gives the row that must end at the
                            // same height further out, forming a ledge on top of the basement.
                            int pos1_basementTop = Functions.diffRadiusHeightFromPoint(orig_revolveProfile, pos1_basement_top, false, 1, false);

                            radiusHeightVals = Functions.radiusHeightFromRevolveProfile(orig_revolveProfile, pos1_basementTop, 2);

                            if (radiusHeightVals[0] > 0 && radiusHeightVals[1] >= 0)
                            {
                                double radBasementTop_2 = radiusHeightVals[0];
                                double heightBasementTop_2 = radiusHeightVals[1];

                                // The ledge must match the basement-top height, lie further out
                                // than the basement top, and also stay below the top height.
                                if (Common.Functions.comparingSimilarVals(heightBasementTop, heightBasementTop_2, 0.99) && radBasementTop_2 > radBasementTop && !Common.Functions.comparingSimilarVals(heightBasementTop_2, convertedAtHeight, 0.99))
                                {
                                    double upPeak_angle = Common.Calcs.Arcs.angleFormedByLine(new string[] { "", orig_revolveProfile[pos1_base, 2], orig_revolveProfile[pos1_basement_top, 2] }, true);
                                    // The slope from the base end to the basement-top end must be
                                    // under 40 degrees by angleFormedByLine, so only a shallow,
                                    // cone-like basement is simplified.
                                    if (upPeak_angle < 40)
                                    {
                                        //Searching for a converting-with points above
                                        int pos1_basementConvert_front = 0;
                                        // Walks backward from just before the ledge row, but only
                                        // while rows are valid and stay after pos1_downerChamfer;
                                        // rows of kind "4" are passed over without stopping the
                                        // search.
                                        int curCount1 = pos1_basementTop;
                                        do
                                        {
                                            curCount1 = curCount1 - 1;
                                            if (Functions.curProfilePosIsValid(orig_revolveProfile, curCount1) && curCount1 > pos1_downerChamfer)
                                            {
                                                if (orig_revolveProfile[curCount1, 0] != "4")
                                                {
                                                    radiusHeightVals = Functions.radiusHeightFromRevolveProfile(orig_revolveProfile, curCount1, 2);

                                                    if (Common.Functions.comparingSimilarVals(radiusHeightVals[1], convertedAtHeight, 0.99))
                                                    {
                                                        //This is outside the shape of the outline, in the global color
                                                        break;
                                                    }

                                                    // A row ending at the basement-top radius but higher
                                                    // than the basement top marks where the simplified
                                                    // basement will attach; its index is kept in
                                                    // pos1_basementConvert_front.
                                                    if (Common.Functions.comparingSimilarVals(radBasementTop, radiusHeightVals[0], 0.99) && radiusHeightVals[1] > heightBasementTop)
                                                    {
                                                        //It found a ramp in the basement
                                                        pos1_basementConvert_front = curCount1;
                                                        break;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                break;
                                            }

                                        } while (curCount1 > 0);


                                        // A front row must have been found, and the row before it
                                        // must also lie after the chamfer and not be of kind "4".
                                        if (pos1_basementConvert_front != 0 && pos1_basementConvert_front - 1 > pos1_downerChamfer && orig_revolveProfile[pos1_basementConvert_front - 1, 0] != "4")
                                        {
                                            radiusHeightVals = Functions.radiusHeightFromRevolveProfile(orig_revolveProfile, pos1_basementConvert_front, 2);
                                            double radBasementConvert = radiusHeightVals[0];
                                            double heightBasementConvert = radiusHeightVals[1];

                                            if (radBasementConvert > 0 && heightBasementConvert >= 0)
                                            {
                                                //Converting here
                                                curCount1 = 0;
                                                int curCount2 = 0;
                                                // Copies rows 1 through the front row unchanged;
                                                // curCount1 then equals pos1_basementConvert_front.
                                                do
                                                {
                                                    curCount1 = curCount1 + 1;
                                                    curCount2 = -1;
                                                    do
                                                    {
                                                        curCount2 = curCount2 + 1;
                                                        revolveProfile[curCount1, curCount2] = orig_revolveProfile[curCount1, curCount2];
                                                    } while (curCount2 < 4);
                                                } while (curCount1 < pos1_basementConvert_front);

                                                converted = true;

                                                // The front row's end becomes the start of the one
                                                // new row, keeping the chain continuous.
                                                string prevEndVal = revolveProfile[curCount1, 2];

                                                int newCount1 = curCount1 + 1;
                                                revolveProfile[newCount1, 1] = prevEndVal;
                                                // The new row runs at the front row's height out to
                                                // the base radius; with a front at (30, 12) and a
                                                // base radius of 40 it ends at (40, 12).
                                                revolveProfile[newCount1, 2] = Common.Functions.convertDoubleToString(radBase) + "," + Common.Functions.convertDoubleToString(heightBasementConvert);

                                                prevEndVal = revolveProfile[newCount1, 2];

                                                // Reading resumes at pos1_base, so the source rows
                                                // from pos1_basementConvert_front + 1 up to
                                                // pos1_base - 1 are dropped from the result.
                                                curCount1 = pos1_base - 1;
                                                //Adding new values
                                                bool doEnd = false;
                                                do
                                                {
                                                    curCount1 = curCount1 + 1;
                                                    if (Functions.curProfilePosIsValid(orig_revolveProfile, curCount1))
                                                    {
                                                        newCount1 = newCount1 + 1;

                                                        if (orig_revolveProfile[curCount1, 0] != "4")
                                                        {
                                                            // Only the first copied row is rechained to the new
                                                            // end point: after each row prevEndVal is reset to
                                                            // an empty string, so later rows take their start
                                                            // from their own column 1.
                                                            if ((prevEndVal == "") || (prevEndVal.Contains(",") == false) || (prevEndVal.Contains("-2222")))
                                                            {
                                                                prevEndVal = orig_revolveProfile[curCount1, 1];
                                                            }

                                                            revolveProfile[newCount1, 1] = prevEndVal;
                                                            revolveProfile[newCount1, 2] = orig_revolveProfile[curCount1, 2];
                                                        }
                                                        else
                                                        {
                                                            // Rows of kind "4" are copied whole in columns 0 to
                                                            // 4 instead of being rechained.
                                                            int curCount3 = -1;
                                                            do
                                                            {
                                                                curCount3 = curCount3 + 1;
                                                                revolveProfile[newCount1, curCount3] = orig_revolveProfile[curCount1, curCount3];
                                                            } while (curCount3 < 4);
                                                        }

                                                        prevEndVal = "";//Restoring the default value in order to not to make confusion with global color descriptions
                                                    }
                                                    else
                                                    {
                                                        break;
                                                    }

                                                } while (doEnd == false);                                                
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            if (converted == false)
            {
                revolveProfile = orig_revolveProfile;
            }                      

            return revolveProfile;
        }

        //Converting the entire down part of the Revolve into a BigCone
        public static string[,] conversionToBigCone(string[,] orig_revolveProfile)
        {
            // Scratch table that is returned only when converted is true at the end; otherwise the
            // input reference is returned.
            string[,] revolveProfile = new string[500, 10];

            // Stays -1 unless row 1 passes the first-peak test below; any other value lets the
            // planning stage run.
            int actionInUse_firstbreak_front = -1;            
            bool converted = false;
            // convertedOnce records that the basement slope test passed, and converted is reused:
            // first as the chamfer-stage flag and then as the final result flag.
            bool convertedOnce = false;
            double lastPickWidth = 0;
            double centerRadius = 0;
            double lastPickHeightVal = 0;
            double radCenter1 = 0;
            double heightBase1 = 0;

            //Verifying
            if (Functions.curProfilePosIsValid(orig_revolveProfile, 1) && orig_revolveProfile[1, 0] != "4")
            {
                // Kind 1 of row 1 supplies radCenter1 and heightBase1; heightBase1 later becomes
                // the height of the first new row's start.
                double[] radiusHeightVals1 = Functions.radiusHeightFromRevolveProfile(orig_revolveProfile, 1, 1);
                if (radiusHeightVals1[0] > 0 && radiusHeightVals1[1] >= 0)
                {
                    radCenter1 = radiusHeightVals1[0];
                    heightBase1 = radiusHeightVals1[1];

                    if (Functions.curProfilePosIsValid(orig_revolveProfile, 1) && orig_revolveProfile[1, 0] != "4")
                    {
                        radiusHeightVals1 = Functions.radiusHeightFromRevolveProfile(orig_revolveProfile, 1, 2);
                        double radBreak1 = 0;
                        double heightBreak1 = 0;

                        if (radiusHeightVals1[0] > 0 && radiusHeightVals1[1] >= 0)
                        {
                            radBreak1 = radiusHeightVals1[0];
                            heightBreak1 = radiusHeightVals1[1];

                            // The first row must rise and move toward the axis; for a center at
                            // (30, 0), an end at (10, 50) passes.
                            if (heightBreak1 > heightBase1 && radBreak1 < radCenter1)
                            {
                                double angleCurBottomPeak = Common.Calcs.Arcs.angleFormedByLine(new string[] { "", orig_revolveProfile[1, 1], orig_revolveProfile[1, 2] }, true);
                                // The first row must be steeper than 80 degrees and reach the
                                // file's maximum height; its end radius then becomes centerRadius,
                                // the inner radius of the cone.
                                if (angleCurBottomPeak > 80 && Common.Functions.comparingSimilarVals(heightBreak1, Math.Abs(XML.XMLObjects.Main.curFile_XML.revolvePreValsMaxHeight), 0.99))
                                {
                                    actionInUse_firstbreak_front = 1;
                                    centerRadius = radBreak1;
                                }
                            }
                        }
                    }
                }
            }

            if (actionInUse_firstbreak_front != -1)
            {
                //Plan now
                converted = false; 

                // pos1CountFromEnd with 9999 gives the chamfer row, whose end must lie at the
                // maximum height for the cone planning to continue.
                int pos1_chamferFront = Functions.pos1CountFromEnd(orig_revolveProfile, 9999);

                lastPickWidth = 0;
                double lastPickRadius = 0;
                lastPickHeightVal = 0;

                if (Functions.curProfilePosIsValid(orig_revolveProfile, pos1_chamferFront) && orig_revolveProfile[pos1_chamferFront, 0] != "4")
                {                    
                    double[] radiusHeightVals = Functions.radiusHeightFromRevolveProfile(orig_revolveProfile, pos1_chamferFront, 2);                    

                    if (radiusHeightVals[0] > 0 && radiusHeightVals[1] >= 0)
                    {
                        double radBottomStart = radiusHeightVals[0];
                        double heightBottomStart = radiusHeightVals[1];

                        if (Common.Functions.comparingSimilarVals(heightBottomStart, Math.Abs(XML.XMLObjects.Main.curFile_XML.revolvePreValsMaxHeight), 0.99))
                        {
                            // The row found with false must lie before the chamfer and end at the
                            // same height further in; its radius becomes lastPickWidth.
                            int pos1_farter = Functions.diffRadiusHeightFromPoint(orig_revolveProfile, pos1_chamferFront, false, 1, false);

                            if (pos1_farter < pos1_chamferFront && Functions.curProfilePosIsValid(orig_revolveProfile, pos1_farter) && orig_revolveProfile[pos1_farter, 0] != "4")
                            {
                                radiusHeightVals = Functions.radiusHeightFromRevolveProfile(orig_revolveProfile, pos1_farter, 2);

                                if (radiusHeightVals[0] > 0 && radiusHeightVals[1] >= 0)
                                {
                                    double radBottomBreak = radiusHeightVals[0];
                                    double heightBottomBreak = radiusHeightVals[1];

                                    if (Common.Functions.comparingSimilarVals(heightBottomBreak, heightBottomStart, 0.99) && radBottomBreak < radBottomStart)
                                    {
                                        double radBottomTest = Math.Abs(radBottomStart - radBottomBreak);

                                        // The inward gap must be at most 1 unit or at most 10% of
                                        // radBottomStart; with 40 and 39 the gap is 1 and passes,
                                        // with 40 and 34 it is 6, or 0.15, and fails.
                                        if (radBottomTest <= 1 || radBottomTest / radBottomStart <= 0.1)
                                        {
                                            lastPickWidth = radBottomBreak;

                                            // The row found with true must lie after the chamfer
                                            // and drop at the chamfer's radius by at most 1 unit
                                            // or 10% of the top height; that drop's end gives
                                            // lastPickRadius and lastPickHeightVal.
                                            int pos1_downer = Functions.diffRadiusHeightFromPoint(orig_revolveProfile, pos1_chamferFront, true, 1, true);

                                            if (pos1_downer > pos1_chamferFront && Functions.curProfilePosIsValid(orig_revolveProfile, pos1_downer) && orig_revolveProfile[pos1_downer, 0] != "4")
                                            {
                                                radiusHeightVals = Functions.radiusHeightFromRevolveProfile(orig_revolveProfile, pos1_downer, 2);

                                                if (radiusHeightVals[0] > 0 && radiusHeightVals[1] >= 0)
                                                {
                                                    double radBottomDown = radiusHeightVals[0];
                                                    double heightBottomDown = radiusHeightVals[1];

                                                    if (Common.Functions.comparingSimilarVals(radBottomDown, radBottomStart, 0.99) && heightBottomDown < heightBottomStart)
                                                    {
                                                        double heightBottomTest = Math.Abs(heightBottomStart - heightBottomDown);

                                                        if (heightBottomTest <= 1 || heightBottomTest / heightBottomStart <= 0.1)
                                                        {
                                                            lastPickRadius = radBottomDown;
                                                            lastPickHeightVal = heightBottomDown;

                                                            converted = true;//Proceed executing
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                                
                // The chamfer stage passed; converted is cleared again so that only the basement
                // checks below decide the outcome.
                if (converted)
                {
                    double bottomRadius = 0;
                    double bottomHeight = 0;
                    int pos1_base = Functions.getPos1Base(orig_revolveProfile);
                    double lastRadius = 0;
                    double lastHeight = 0;
                    converted = false;

                    // Main.lastPos1 is read here without calling calculateLastPos1 in this method,
                    // so it holds whatever value the last refresh left.
                    if (pos1_base < Main.lastPos1 && Functions.curProfilePosIsValid(orig_revolveProfile, pos1_base) && orig_revolveProfile[pos1_base, 0] != "4")
                    {
                        double[] radiusHeightVals = Functions.radiusHeightFromRevolveProfile(orig_revolveProfile, pos1_base, 2);

                        //Need to check the basement too
                        if (radiusHeightVals[0] > 0 && radiusHeightVals[1] >= 0)
                        {
                            lastRadius = radiusHeightVals[0];
                            lastHeight = radiusHeightVals[1];

                            double prevRadius = lastRadius;
                            double prevHeight = 0;
                            double curHeight = lastHeight;

                            int pos1_base_opt = 0;

                            // Walks backward from the base, tracking the smallest radius seen and
                            // its height; when a later-visited row returns to the base radius
                            // after a decrease, that row is recorded as pos1_base_opt and the walk
                            // stops.
                            int curCount1 = pos1_base;
                            bool BigwasDecreased = false;
                            do
                            {
                                curCount1 = curCount1 - 1;
                                if (Functions.curProfilePosIsValid(orig_revolveProfile, curCount1))
                                {
                                    radiusHeightVals = Functions.radiusHeightFromRevolveProfile(orig_revolveProfile, curCount1, 2);
                                    // Each new minimum replaces prevRadius and prevHeight, so
                                    // after the walk they describe the innermost point of the
                                    // basement.
                                    if (radiusHeightVals[0] < prevRadius)
                                    {
                                        prevRadius = radiusHeightVals[0];
                                        prevHeight = radiusHeightVals[1];
                                        BigwasDecreased = true;
                                    }
                                    else if (Common.Functions.comparingSimilarVals(radiusHeightVals[0], lastRadius, 0.99))
                                    {
                                        if (BigwasDecreased)
                                        {
                                            curHeight = radiusHeightVals[1];
                                            pos1_base_opt = curCount1;
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    break;
                                }

                            } while (curCount1 < Main.lastPos1);

                            // The basement counts only if a return row was found, its height
                            // differs from the base, and the innermost point lies inward and above
                            // the base end.
                            if (pos1_base_opt < pos1_base && Functions.curProfilePosIsValid(orig_revolveProfile, pos1_base_opt) && orig_revolveProfile[pos1_base_opt, 0] != "4" && curHeight != lastHeight && prevRadius < lastRadius && prevHeight > lastHeight)
                            {
                                double deltaRad = Math.Abs(lastRadius - prevRadius);
                                double deltaHeight = Math.Abs(prevHeight - lastHeight);

                                if (deltaRad > 0)
                                {
                                    // Slope of the basement in degrees; with deltaRad 10 and
                                    // deltaHeight 5 it is atan(0.5) ≈ 26.6°, which is under 45 and
                                    // accepted, while deltaHeight 12 gives about 50.2° and is
                                    // rejected.
                                    double gamaAngle = Math.Atan(deltaHeight / deltaRad) * 180 / Math.PI;
                                    if (gamaAngle < 45)
                                    {
                                        bottomRadius = prevRadius;
                                        bottomHeight = prevHeight;
                                        convertedOnce = true;

                                        //OPTIONAL, if we can use the rad in 'lastRadius' to the reference of this place
                                        curCount1 = Functions.diffRadiusHeightFromPoint(orig_revolveProfile, pos1_base, false, 1, true);

                                        if (curCount1 > pos1_base && Functions.curProfilePosIsValid(orig_revolveProfile, curCount1) && orig_revolveProfile[curCount1, 0] != "4")
                                        {
                                            radiusHeightVals = Functions.radiusHeightFromRevolveProfile(orig_revolveProfile, pos1_base, 2);
                                            if (radiusHeightVals[0] > 0 && radiusHeightVals[1] >= 0 && Common.Functions.comparingSimilarVals(lastHeight, radiusHeightVals[1], 0.99) && radiusHeightVals[0] > lastRadius)
                                            {
                                                //Use new values
                                                lastRadius = radiusHeightVals[0];
                                                pos1_base = curCount1;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    if (convertedOnce)
                    {
                        converted = true;

                        //Plan now
                        double Beta_angle = Common.Calcs.Arcs.angleFormedByLine(new string[] { null, Common.Functions.convertDoubleToString(bottomRadius) + "," + Common.Functions.convertDoubleToString(bottomHeight), Common.Functions.convertDoubleToString(lastPickRadius) + "," + Common.Functions.convertDoubleToString(Math.Abs(XML.XMLObjects.Main.curFile_XML.revolvePreValsMaxHeight)) }, true);
                        double radChamfer = Math.Abs(lastPickWidth - centerRadius);
                        // The top height of the first row is lowered by the chamfer width times
                        // tan(Beta_angle); with a top of 50, a chamfer of 2 and Beta 30°, it is 50
                        // - 2 * 0.57735 ≈ 48.845.
                        double Gama_height = Math.Abs(XML.XMLObjects.Main.curFile_XML.revolvePreValsMaxHeight) - radChamfer * Math.Tan(Beta_angle * Math.PI / 180);
                        double actionInUse_bigcone_topheight = Gama_height;

                        //Making conversion now
                        int curCount1 = 0;

                        curCount1++;//It has to convert 'centerRadius' until 'lastPickWidth'
                        // The first new row rises at centerRadius from the base height to the
                        // computed cone top height.
                        revolveProfile[curCount1, 1] = Common.Functions.convertDoubleToString(centerRadius) + "," + Common.Functions.convertDoubleToString(heightBase1);
                        revolveProfile[curCount1, 2] = Common.Functions.convertDoubleToString(centerRadius) + "," + Common.Functions.convertDoubleToString(actionInUse_bigcone_topheight);

                        string prevEndVal = revolveProfile[curCount1, 2];
                        // szLastVal holds the start of the first new row, so the outline can be
                        // closed back to it at the end.
                        string szLastVal = revolveProfile[1, 1];

                        //First position (1) will represent the first point of the cone
                        curCount1++;
                        revolveProfile[curCount1, 1] = prevEndVal;
                        revolveProfile[curCount1, 2] = Common.Functions.convertDoubleToString(lastPickWidth) + "," + Common.Functions.convertDoubleToString(Math.Abs(XML.XMLObjects.Main.curFile_XML.revolvePreValsMaxHeight));
                        prevEndVal = revolveProfile[curCount1, 2];

                        //Second position (2) will represent the second point of the cone
                        curCount1++;
                        revolveProfile[curCount1, 1] = prevEndVal;
                        revolveProfile[curCount1, 2] = Common.Functions.convertDoubleToString(lastPickRadius) + "," + Common.Functions.convertDoubleToString(Math.Abs(XML.XMLObjects.Main.curFile_XML.revolvePreValsMaxHeight));
                        prevEndVal = revolveProfile[curCount1, 2];

                        //Third position (3) will extend until the lower end of the chamfer
                        curCount1++;
                        revolveProfile[curCount1, 1] = prevEndVal;
                        revolveProfile[curCount1, 2] = Common.Functions.convertDoubleToString(lastPickRadius) + "," + Common.Functions.convertDoubleToString(lastPickHeightVal);
                        prevEndVal = revolveProfile[curCount1, 2];

                        //Fourth position (4) will be '(bottomRadius,lastHeight)'
                        curCount1++;
                        revolveProfile[curCount1, 1] = prevEndVal;
                        revolveProfile[curCount1, 2] = Common.Functions.convertDoubleToString(bottomRadius) + "," + Common.Functions.convertDoubleToString(lastHeight);
                        prevEndVal = revolveProfile[curCount1, 2];

                        //Then updating again until important point of total conversion
                        int curCount2 = pos1_base - 1;
                        bool doEnd = false;
                        do
                        {
                            curCount2 = curCount2 + 1;
                            if (Functions.curProfilePosIsValid(orig_revolveProfile, curCount2))
                            {
                                curCount1++;
                                if (orig_revolveProfile[curCount2, 0] != "4")
                                {
                                    // An empty, comma-less or "-2222" previous value means there
                                    // is no end point to chain from, so the row keeps its own
                                    // start.
                                    if ((prevEndVal == "") || (prevEndVal.Contains(",") == false) || (prevEndVal == "-2222"))
                                    {
                                        prevEndVal = orig_revolveProfile[curCount2, 1];
                                    }

                                    revolveProfile[curCount1, 1] = prevEndVal;
                                    revolveProfile[curCount1, 2] = orig_revolveProfile[curCount2, 2];
                                }
                                else
                                {
                                    int curCount3 = -1;
                                    do
                                    {
                                        curCount3++;
                                        revolveProfile[curCount1, curCount3] = orig_revolveProfile[curCount2, curCount3];
                                    } while (curCount3 < 4);
                                }

                                prevEndVal = "";//Restoring the default value in order to not to make confusion with global color descriptions
                            }
                            else
                            {
                                break;
                            }

                        } while (doEnd == false);

                        // When the last written row does not already end at the outline's first
                        // point, a closing row from that end back to szLastVal is appended.
                        if (revolveProfile[curCount1, 2] != szLastVal)
                        {
                            curCount1++;
                            //Putting the last value completing conversion
                            revolveProfile[curCount1, 1] = revolveProfile[curCount1 - 1, 2];
                            revolveProfile[curCount1, 2] = szLastVal;
                        }
                    }
                }
            }

            if (converted == false)
            {
                revolveProfile = orig_revolveProfile;
            }

            return revolveProfile;
        }

        //Fixing the parallelepiped
        public static string[,] fixingParalelepiped(string[,] orig_revolveProfile)
        {
            // converted decides whether the new six-row outline or the input reference is
            // returned.
            bool converted = false;
            string[,] revolveProfile = new string[500, 10];

            //This function will work correctly if there is a down and upper peak of the 4 SECTION (global color).            
            bool isCompleted = false;
            int curCount1 = 0;
            int zeroCount = 0;
            int twinheightCount = 0;
            int[] twinheightPositions = new int[3];//We use just positions No. 1 and 2 to store values. [0] is void to let it be more similar with no revolve-convert code
            // lastMaxHeight and lastMinHeight collect the highest and lowest heights of every
            // start and end point seen in the first scan; the 99999 start only has to exceed any
            // real height.
            double lastMaxHeight = 0;
            double lastMinHeight = 99999;

            // First scan: reads both points of each row until an invalid row, the first vertical
            // row, or a third horizontal row ends it.
            do
            {
                curCount1 = curCount1 + 1;

                if (!Functions.curProfilePosIsValid(orig_revolveProfile, curCount1))
                {
                    break;
                }

                double[] radiusHeightVals1 = Functions.radiusHeightFromRevolveProfile(orig_revolveProfile, curCount1, 1);
                double[] radiusHeightVals2 = Functions.radiusHeightFromRevolveProfile(orig_revolveProfile, curCount1, 2);

                //Restoring the heights
                if (radiusHeightVals1[1] > lastMaxHeight)
                {
                    lastMaxHeight = radiusHeightVals1[1];
                }

                if (radiusHeightVals2[1] > lastMaxHeight)
                {
                    lastMaxHeight = radiusHeightVals2[1];
                }

                //Restoring the heights 2
                if (radiusHeightVals1[1] < lastMinHeight)
                {
                    lastMinHeight = radiusHeightVals1[1];
                }

                if (radiusHeightVals2[1] < lastMinHeight)
                {
                    lastMinHeight = radiusHeightVals2[1];
                }

                // A row whose two points share a radius within tolerance is vertical; counting it
                // and stopping means zeroCount can only be 0 or 1, and any vertical row rules out
                // the conversion.
                if (Common.Functions.comparingSimilarVals(radiusHeightVals1[0], radiusHeightVals2[0], 0.99))
                {
                    zeroCount++;
                    break;
                }
                else if (Common.Functions.comparingSimilarVals(radiusHeightVals1[1], radiusHeightVals2[1], 0.99)) 
                {
                    // Rows whose two points share a height are horizontal; the first two are
                    // stored at indexes 1 and 2, and a third ends the scan with twinheightCount at
                    // 3, which fails the check below.
                    twinheightCount++;
                    if (twinheightCount > 2)
                    {
                        break;
                    }
                    twinheightPositions[twinheightCount] = curCount1;
                }
            } while (isCompleted == false);

            //Now we need to guarantee that the positions were found correctly
            if (twinheightCount == 2 && zeroCount == 0)
            {               
                // The start of the first horizontal row and the end of the second one must lie at
                // the two extreme heights, in either order, so one edge is at the top and one at
                // the bottom.
                double[] radiusHeightVals1 = Functions.radiusHeightFromRevolveProfile(orig_revolveProfile, twinheightPositions[1], 1);
                double[] radiusHeightVals2 = Functions.radiusHeightFromRevolveProfile(orig_revolveProfile, twinheightPositions[2], 2);
                bool allOk = false;

                if (Common.Functions.comparingSimilarVals(radiusHeightVals1[1], lastMaxHeight, 0.99) && Common.Functions.comparingSimilarVals(radiusHeightVals2[1], lastMinHeight, 0.99))
                {
                    allOk = true;
                }
                else if (Common.Functions.comparingSimilarVals(radiusHeightVals2[1], lastMaxHeight, 0.99) && Common.Functions.comparingSimilarVals(radiusHeightVals1[1], lastMinHeight, 0.99))
                {
                    allOk = true;
                }

                if (allOk)
                {
                    // fourCombos collects, per height, the distinct radii found there: row 1 for
                    // the minimum height and row 2 for the maximum height, each filled from column
                    // index 1 with counts in fourCombosCount.
                    double[,] fourCombos = new double[3, 3];
                    int[] fourCombosCount = new int[3];

                    curCount1 = 0;
                    do
                    {
                        curCount1 = curCount1 + 1;

                        if (!Functions.curProfilePosIsValid(orig_revolveProfile, curCount1))
                        {
                            break;
                        }

                        radiusHeightVals1 = Functions.radiusHeightFromRevolveProfile(orig_revolveProfile, curCount1, 1);
                        radiusHeightVals2 = Functions.radiusHeightFromRevolveProfile(orig_revolveProfile, curCount1, 2);

                        int curCount2 = 0;
                        do
                        {
                            curCount2 = curCount2 + 1;

                            double[] curVal = radiusHeightVals1;
                            if (curCount2 == 2)
                            {
                                curVal = radiusHeightVals2;
                            }

                            int chosenCol = 0;
                            // A point at the maximum height goes to row 2 and one at the minimum
                            // to row 1; points at other heights are ignored.
                            if (Common.Functions.comparingSimilarVals(curVal[1], lastMaxHeight, 0.99))
                            {
                                chosenCol = 2;
                            }
                            else if (Common.Functions.comparingSimilarVals(curVal[1], lastMinHeight, 0.99))
                            {
                                chosenCol = 1;
                            }

                            if (chosenCol > 0)
                            {
                                // A radius is added only if no stored radius at that height is
                                // similar to it at tolerance 0.99, so repeated corners count once.
                                if (fourCombosCount[chosenCol] == 0)
                                {
                                    fourCombosCount[chosenCol] = fourCombosCount[chosenCol] + 1;
                                    fourCombos[chosenCol, 1] = curVal[0];
                                }
                                else
                                {
                                    bool canAddVal = true;
                                    for (int curCount3 = 1; curCount3 <= fourCombosCount[chosenCol]; curCount3++)
                                    {
                                        if (Common.Functions.comparingSimilarVals(fourCombos[chosenCol, curCount3], curVal[0], 0.99))
                                        {
                                            canAddVal = false;
                                            break;
                                        }
                                    }

                                    if (canAddVal)
                                    {
                                        fourCombosCount[chosenCol] = fourCombosCount[chosenCol] + 1;
                                        fourCombos[chosenCol, fourCombosCount[chosenCol]] = curVal[0];
                                    }
                                }
                            }

                        } while (fourCombosCount[1] <= 2 && fourCombosCount[2] <= 2 && curCount2 < 2);
                    } while (fourCombosCount[1] <= 2 && fourCombosCount[2] <= 2 && isCompleted == false);

                    int new_curCount1 = 1;

                    //Making some exceptions
                    allOk = true;
                    // The two radii at each height must differ, and they are swapped if needed so
                    // that index 1 holds the smaller one at both the bottom and the top.
                    if (Common.Functions.comparingSimilarVals(fourCombos[1, 1], fourCombos[1, 2], 0.99))
                    {
                        allOk = false;
                    }
                    else if (fourCombos[1, 1] > fourCombos[1, 2])
                    {
                        double curVal1 = fourCombos[1, 1];
                        fourCombos[1, 1] = fourCombos[1, 2];
                        fourCombos[1, 2] = curVal1;
                    }

                    if (Common.Functions.comparingSimilarVals(fourCombos[2, 1], fourCombos[2, 2], 0.99))
                    {
                        allOk = false;
                    }
                    else if (fourCombos[2, 1] > fourCombos[2, 2])
                    {
                        double curVal1 = fourCombos[2, 1];
                        fourCombos[2, 1] = fourCombos[2, 2];
                        fourCombos[2, 2] = curVal1;
                    }

                    //Not having exceptions still...
                    if (allOk && lastMinHeight > 0)
                    {
                        // Only reached when both height levels have two distinct radii and the
                        // minimum height is above 0, so the new outline can start from height 0
                        // below it.
                        converted = true;

                        //P1
                        revolveProfile[new_curCount1, 1] = Common.Functions.convertDoubleToString(fourCombos[1, 1]) + ",0";
                        // The outline is closed and has six rows; with bottom radii 10 and 20 at
                        // height 5 and top radii 12 and 18 at height 40 it runs (10,0), (10,5),
                        // (20,5), (12,40), (18,40), (18,0), then back to (10,0).
                        string firstVal = revolveProfile[new_curCount1, 1];
                        revolveProfile[new_curCount1, 2] = Common.Functions.convertDoubleToString(fourCombos[1, 1]) + "," + Common.Functions.convertDoubleToString(lastMinHeight);
                        string prevVal = revolveProfile[new_curCount1, 2];
                        new_curCount1 = new_curCount1 + 1;

                        revolveProfile[new_curCount1, 1] = prevVal;
                        revolveProfile[new_curCount1, 2] = Common.Functions.convertDoubleToString(fourCombos[1, 2]) + "," + Common.Functions.convertDoubleToString(lastMinHeight);
                        prevVal = revolveProfile[new_curCount1, 2];
                        new_curCount1 = new_curCount1 + 1;

                        revolveProfile[new_curCount1, 1] = prevVal;
                        revolveProfile[new_curCount1, 2] = Common.Functions.convertDoubleToString(fourCombos[2, 1]) + "," + Common.Functions.convertDoubleToString(lastMaxHeight);
                        prevVal = revolveProfile[new_curCount1, 2];
                        new_curCount1 = new_curCount1 + 1;

                        revolveProfile[new_curCount1, 1] = prevVal;
                        revolveProfile[new_curCount1, 2] = Common.Functions.convertDoubleToString(fourCombos[2, 2]) + "," + Common.Functions.convertDoubleToString(lastMaxHeight);
                        prevVal = revolveProfile[new_curCount1, 2];
                        new_curCount1 = new_curCount1 + 1;

                        revolveProfile[new_curCount1, 1] = prevVal;
                        revolveProfile[new_curCount1, 2] = Common.Functions.convertDoubleToString(fourCombos[2, 2]) + ",0";
                        prevVal = revolveProfile[new_curCount1, 2];
                        new_curCount1 = new_curCount1 + 1;

                        // The last row ends at firstVal, the first row's start, so the outline's
                        // end meets its beginning.
                        revolveProfile[new_curCount1, 1] = prevVal;
                        //P7
                        revolveProfile[new_curCount1, 2] = firstVal;
                    }
                }
            }

            if (converted == false)
            {
                revolveProfile = orig_revolveProfile;
            }
            return revolveProfile;
        }

        //Simple profile with crowded bottom
        public static string[,] simpleProfileWithCrowdedBottom(string[,] orig_revolveProfile)
        {
            // converted decides whether the newly built outline or the input reference is
            // returned.
            bool converted = false;
            string[,] revolveProfile = new string[500, 10];

            int numHeights = 0;
            // heightsDetected and radsDetected are filled from index 1, with numHeights and
            // numRads as their counts; their sizes allow 4 heights and 9 radii before the method
            // gives up.
            double[] heightsDetected = new double[5];
            int numRads = 0;
            double[] radsDetected = new double[10];
            double curMaxHeight_main = 0;
            double curMinHeight_main = 9999;
            bool doEnd = false;

            int curCount1 = 0;
            // The first row's start is used as the closing point: the scan stops at the row that
            // ends there, so only one trip around the outline is read.
            string avoidVal = orig_revolveProfile[1, 1];//the first is always the '0,height'
            do
            {
                curCount1 = curCount1 + 1;

                // Stops at an invalid row or at the row that closes the outline back to its first
                // point.
                if (!Functions.curProfilePosIsValid(orig_revolveProfile, curCount1) || orig_revolveProfile[curCount1, 2] == avoidVal)
                {
                    break;
                }

                int curCount2 = 0;
                // For row 1 the loop reads the end point and then the start point; for every later
                // row only the end point is read, since the condition requires curCount1 <= 1 to
                // repeat.
                do
                {
                    curCount2 = curCount2 + 1;
                    int curKind = 2;
                    if (curCount2 == 2)
                    {
                        curKind = 1;
                    }

                    //Getting values of each
                    double[] radiusHeightVals = Functions.radiusHeightFromRevolveProfile(orig_revolveProfile, curCount1, curKind);

                    //Recording 'curMaxHeight' of profile
                    if (radiusHeightVals[1] > curMaxHeight_main)
                    {
                        curMaxHeight_main = radiusHeightVals[1];
                    }

                    //Recording 'curMinHeight' of profile
                    if (radiusHeightVals[1] < curMinHeight_main)
                    {
                        curMinHeight_main = radiusHeightVals[1];
                    }

                    //Doing the check of [x] main heights we can have
                    if (numHeights == 0)
                    {
                        // The very first point read seeds the height list; radii are only
                        // collected from the second point on.
                        numHeights = 1;
                        heightsDetected[1] = radiusHeightVals[1];
                    }
                    else
                    {
                        //Continue to add and check heights
                        bool addNewVal = true;
                        int curCount3 = 0;
                        do
                        {
                            curCount3 = curCount3 + 1;
                            if (Common.Functions.comparingSimilarVals(radiusHeightVals[1], heightsDetected[curCount3], 0.99))
                            {
                                addNewVal = false;
                                break;
                            }
                        } while (curCount3 < numHeights);

                        if (addNewVal)
                        {
                            numHeights = numHeights + 1;
                            // More than 4 distinct heights means the profile is not this simple
                            // shape, and the input is handed back at once.
                            if (numHeights > 4)
                            {
                                return orig_revolveProfile;//Abort everything
                            }

                            heightsDetected[numHeights] = radiusHeightVals[1];
                        }

                        //Continue to add and check radiuses
                        addNewVal = true;
                        curCount3 = 0;
                        do
                        {
                            curCount3 = curCount3 + 1;
                            if (Common.Functions.comparingSimilarVals(radiusHeightVals[0], radsDetected[curCount3], 0.99))
                            {
                                addNewVal = false;
                                break;
                            }
                        } while (curCount3 < numRads);

                        if (addNewVal)
                        {
                            numRads = numRads + 1;
                            // More than 9 distinct radii likewise aborts and returns the input
                            // unchanged.
                            if (numRads > 9)
                            {
                                return orig_revolveProfile;//Abort everything
                            }

                            radsDetected[numRads] = radiusHeightVals[0];
                        }
                    }

                } while (curCount1 <= 1 && curCount2 < 2);
            } while (doEnd == false);

            // The shape must have two or three distinct heights, exactly two collected radii, and
            // a minimum height near 0.
            if (numHeights <= 3 && numHeights >= 2 && numRads == 2 && Common.Functions.comparingSimilarVals(curMinHeight_main, 0, 0.99))
            {
                //Plan
                double deltaHeight = 0;
                    
                // deltaHeight takes the first detected height that is neither the maximum nor the
                // minimum, or stays 0 when there are only two heights.
                for (curCount1 = 1; curCount1 <= numHeights; curCount1++)
                {
                    if (!Common.Functions.comparingSimilarVals(heightsDetected[curCount1], curMaxHeight_main, 0.99) && !Common.Functions.comparingSimilarVals(heightsDetected[curCount1], curMinHeight_main, 0.99))
                    {
                        deltaHeight = heightsDetected[curCount1];
                        break;
                    }
                }

                //Locating now
                //Locating minor points (higher radius)
                double maxRad = radsDetected[1];
                // Orders the two collected radii so that maxRad is the larger one and minRad the
                // smaller one.
                double minRad = radsDetected[2];
                if (radsDetected[2] > radsDetected[1])
                {
                    maxRad = radsDetected[2];
                    minRad = radsDetected[1];
                }

                // Index 0 of this result is used as a count, with the radii stored from index 1;
                // at least 5 are needed to continue.
                double[] radiusHeightVals = Functions.getRadiiGivenHeight(0, false, false);//For the rad values
                // Of these radii, only the distinct ones similar to neither minRad nor maxRad are
                // kept in radiiDetected2.
                if (radiusHeightVals[0] >= 5)
                {
                    int num2 = 0;
                    double[] radiiDetected2 = new double[10];
                    for (curCount1 = 1; curCount1 <= (int)radiusHeightVals[0]; curCount1++)
                    {
                        double curRad = radiusHeightVals[curCount1];
                        if (Common.Functions.comparingSimilarVals(curRad, minRad, 0.99) == false && Common.Functions.comparingSimilarVals(curRad, maxRad, 0.99) == false)
                        {
                            if (num2 == 0)
                            {
                                num2 = num2 + 1;
                                radiiDetected2[num2] = curRad;
                            }
                            else
                            {
                                //Continue to add and check radiuses
                                bool addNewVal = true;
                                for (int curCount3 = 1; curCount3 <= num2; curCount3++)
                                {
                                    if (Common.Functions.comparingSimilarVals(curRad, radiiDetected2[curCount3], 0.99))
                                    {
                                        addNewVal = false;
                                        break;
                                    }
                                }

                                if (addNewVal)
                                {
                                    num2 = num2 + 1;
                                    radiiDetected2[num2] = radiusHeightVals[curCount1];
                                }
                            }
                        }
                    }

                    // At least three middle radii are needed, and each must lie strictly between
                    // minRad and maxRad.
                    if (num2 >= 3)
                    {
                        //This will ordely convert and organize the 'radiiDetected', if the premises below are true
                        bool premiseOk = true;
                        for (curCount1 = 1; curCount1 <= num2; curCount1++)
                        {                                                        
                            if (!(radiiDetected2[curCount1] > minRad && radiiDetected2[curCount1] < maxRad))
                            {
                                premiseOk = false;
                                break;
                            }
                        }

                        if (premiseOk)
                        {
                            //Numbers
                            radiiDetected2 = Common.Functions.orderAscendently(radiiDetected2, num2, false);

                            // The radii are sorted in ascending order just before this point, so
                            // indexes 1 to 3 are used from smallest to largest.
                            converted = true;                                                       
                            
                            // Differences between radii are used as heights here; with minRad 10
                            // and middle radii 20, 30 and 35, deltaBottomHeight is 10 and
                            // deltaTopHeight is 5.
                            double deltaBottomHeight = Math.Abs(radiiDetected2[1] - minRad);
                            double deltaTopHeight = Math.Abs(radiiDetected2[3] - radiiDetected2[2]);

                            //converting here
                            curCount1 = 1;
                            // The outline starts at (minRad, deltaBottomHeight) and rises to the
                            // maximum height, then runs out to maxRad at the top.
                            revolveProfile[curCount1, 1] = Common.Functions.convertDoubleToString(minRad) + "," + Common.Functions.convertDoubleToString(deltaBottomHeight);
                            revolveProfile[curCount1, 2] = Common.Functions.convertDoubleToString(minRad) + "," + Common.Functions.convertDoubleToString(curMaxHeight_main);
                            string prevEndVal = revolveProfile[curCount1, 2];
                            curCount1 = curCount1 + 1;
                            revolveProfile[curCount1, 1] = prevEndVal;
                            revolveProfile[curCount1, 2] = Common.Functions.convertDoubleToString(maxRad) + "," + Common.Functions.convertDoubleToString(curMaxHeight_main);
                            prevEndVal = revolveProfile[curCount1, 2];

                            // The extra row down to deltaHeight at maxRad is written only when a
                            // middle height was found; with only two heights the outline goes
                            // straight to the next point.
                            if (deltaHeight > 0)
                            {
                                curCount1 = curCount1 + 1;
                                revolveProfile[curCount1, 1] = prevEndVal;
                                revolveProfile[curCount1, 2] = Common.Functions.convertDoubleToString(maxRad) + "," + Common.Functions.convertDoubleToString(deltaHeight);
                                prevEndVal = revolveProfile[curCount1, 2];
                            }

                            curCount1 = curCount1 + 1;
                            revolveProfile[curCount1, 1] = prevEndVal;
                            // The remaining rows pass through the third middle radius at
                            // deltaTopHeight, then the second and first at the minimum height.
                            revolveProfile[curCount1, 2] = Common.Functions.convertDoubleToString(radiiDetected2[3]) + "," + Common.Functions.convertDoubleToString(deltaTopHeight);
                            prevEndVal = revolveProfile[curCount1, 2];
                            curCount1 = curCount1 + 1;
                            revolveProfile[curCount1, 1] = prevEndVal;
                            revolveProfile[curCount1, 2] = Common.Functions.convertDoubleToString(radiiDetected2[2]) + "," + Common.Functions.convertDoubleToString(curMinHeight_main);
                            prevEndVal = revolveProfile[curCount1, 2];
                            curCount1 = curCount1 + 1;
                            revolveProfile[curCount1, 1] = prevEndVal;
                            revolveProfile[curCount1, 2] = Common.Functions.convertDoubleToString(radiiDetected2[1]) + "," + Common.Functions.convertDoubleToString(curMinHeight_main);
                            prevEndVal = revolveProfile[curCount1, 2];
                            curCount1 = curCount1 + 1;
                            revolveProfile[curCount1, 1] = prevEndVal;
                            // The last row ends where the first row started, closing the outline.
                            revolveProfile[curCount1, 2] = Common.Functions.convertDoubleToString(minRad) + "," + Common.Functions.convertDoubleToString(deltaBottomHeight);                      
                        }
                    }
                }
            }

            // No conversion happened, either because a condition failed or too few radii were
            // found, so the caller gets its own array back.
            if (converted == false)
            {
                revolveProfile = orig_revolveProfile;
            }

            return revolveProfile;
        }
    }
}
