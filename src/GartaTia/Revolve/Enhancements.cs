/*
 * Reworks a revolve profile held as a 500-by-10 string table whose rows, from index 1, are contour
 * segments: ordinary rows keep "radius,height" start and end points in columns 1 and 2, rows with
 * "4" in column 0 are arcs keeping a centre in column 1, a radius in column 2 and two angles in
 * columns 3 and 4, and the first row with a null column 1 or 2 ends the table. profilePostAnalysis
 * pushes the table through a fixed chain of passes, each pass receiving the table the previous one
 * returned. The passes read shared limits from XML.XMLObjects.Main: profile minimum and maximum
 * height and radius, the average radius and height variations, and the detected circle objects.
 * Each pass that has a try block returns its input when nothing matches or any exception is
 * thrown. Passes store the last row they wrote in Main.lastPos1, and the circle pass also updates
 * the static fields higherHeight00 and biggerRadius00 and may flag regions wrong or delete circle
 * objects.
 */
using System;

namespace GartaTia.Revolve
{
    /// <summary>
    /// All members are static, so state between passes lives in higherHeight00, biggerRadius00 and
    /// the shared XML objects, and the results depend on the order in which profilePostAnalysis
    /// calls the passes.
    /// </summary>
    class Enhancements
    {
        /// <summary>
        /// Top height used by the circle pass. It is seeded from profilePostAnalysis's
        /// higherHeight, then replaced by the smaller circle's top, or by the larger circle's
        /// centre height when the two tops nearly match, or by the bigger circle's top in the
        /// two-circle case.
        /// </summary>
        public static double higherHeight00;
        /// <summary>
        /// Largest circle radius seen by the two-circle case of accountingForLeftViewCircles. After
        /// being seeded from profilePostAnalysis's biggerRadius it only grows, because it is
        /// replaced only by a larger bigger-circle radius.
        /// </summary>
        public static double biggerRadius00;

        /// <summary>
        /// Runs every pass over the profile in sequence and returns what the last one produced.
        /// Each step takes the table returned by the step before, so a pass that bails out with its
        /// input simply passes the current shape on unchanged.
        /// </summary>
        public static string[,] profilePostAnalysis(string[,] orig_revolveProfile,double higherHeight, double biggerRadius)
        {
            // No copy is made here: passes that write into the array they receive, such as
            // finalLineConfirmation and the in-place branches of generalProfileEnhancements, also
            // change the array the caller passed in.
            string[,] revolveProfile = orig_revolveProfile;

            // The statics are overwritten on every call, so values from an earlier profile cannot
            // leak into this run of the circle pass.
            higherHeight00 = higherHeight;
            biggerRadius00 = biggerRadius;

            // The returned table is discarded here, so with justUpdatingMax true this call only
            // refreshes higherHeight00, biggerRadius00 and the shared temp object; it marks no
            // regions wrong and deletes no circle objects.
            accountingForLeftViewCircles(revolveProfile, true);
            // First tidy pass with rightAtTheEnd false: it may rebuild a rectangle, drop
            // zero-length and repeated rows, collapse a stepped notch near the bottom, and set
            // revolveHasZeroRadius.
            revolveProfile = generalProfileEnhancements(revolveProfile, false);
            // removingWrongElements and bringingInOut both analyse only the rows that come after
            // the first row ending at the profile's maximum height.
            revolveProfile = removingWrongElements(revolveProfile);
            revolveProfile = bringingInOut(revolveProfile);
            // Second circle pass with justUpdatingMax false: this time a rebuild or splice also
            // flags the circle regions wrong or deletes the circle objects, and its result is
            // kept.
            revolveProfile = accountingForLeftViewCircles(revolveProfile, false);
            revolveProfile = generalProfileEnhancements2(revolveProfile);
            // Second tidy pass with rightAtTheEnd true, which may restart the contour at another
            // point and turn one step at the minimum height into an arc row.
            revolveProfile = generalProfileEnhancements(revolveProfile, true);
            // Does nothing unless going-up radii were collected; otherwise it may restart the
            // contour on the axis at the height of a matched chamfer point.
            revolveProfile = fixingMissingZeroRadiusSerious(revolveProfile);
            revolveProfile = Enhancements2.fixingBottomPeaks_simple(revolveProfile);
            revolveProfile = Enhancements2.fixingChamfers_simple(revolveProfile);
            revolveProfile = Enhancements2.fixingStepUpperRight(revolveProfile, false);
            revolveProfile = Enhancements2.makingBasementSimpler(revolveProfile);
            revolveProfile = Enhancements2.conversionToBigCone(revolveProfile);
            revolveProfile = Enhancements2.fixingParalelepiped(revolveProfile);
            revolveProfile = Enhancements2.simpleProfileWithCrowdedBottom(revolveProfile);
            // The contour is closed only after every reshaping pass has run, so later passes do
            // not see the closing row.
            revolveProfile = finalLineConfirmation(revolveProfile);

            return revolveProfile;
        }

        #region Finalizing

        /// <summary>
        /// Appends a closing row when the last valid row's end differs from the first row's start,
        /// writing into the array it receives and returning that same array. Example: row 1 starts
        /// at "0,0" and the last valid row, row 5, ends at "12,0", so row 6 becomes "12,0" to
        /// "0,0". Which rows count as valid is decided by Functions.curProfilePosIsValid.
        /// </summary>
        private static string[,] finalLineConfirmation(string[,] revolveProfile)
        {
            int lastPos = 1;
            // Reference point the contour must return to: the start point of row 1.
            string curEnd = revolveProfile[lastPos, 1];
            string prevEnd = "";
            int curPos = 0;
            bool oppDone = false;

            // Walks forward from row 2 until the validity check fails; the loop is left through
            // the break or the return inside it.
            do
            {
                lastPos++;

                if (!Functions.curProfilePosIsValid(revolveProfile, lastPos))
                {
                    if (lastPos <= 1)
                    {
                        return revolveProfile;
                    }
                    else
                    {
                        // curPos is the last row the check accepted, and its end is the point that
                        // must meet the first start.
                        curPos = lastPos - 1;
                        prevEnd = revolveProfile[curPos, 2];
                        break;
                    }
                }
            } while (!oppDone);

            if (prevEnd != "")
            {
                // Points are compared as text, so the same point written with different number
                // formatting counts as a different point and still produces a closing row.
                if (prevEnd != curEnd)
                {
                    // The closing row goes into the slot right after the last valid row, replacing
                    // whatever that slot held.
                    lastPos = curPos + 1;
                    revolveProfile[lastPos, 1] = prevEnd;
                    revolveProfile[lastPos, 2] = curEnd;
                }
            }

            return revolveProfile;
        }

        #endregion

        #region First analysis - first try and fix indesirables
        //fixing MissingZeroRadiusSerious
        private static string[,] fixingMissingZeroRadiusSerious(string[,] orig_revolveProfile)
        {
            // Restarts the profile on the axis. After the first row ending at |maxHeight|, the
            // first scan finds the first point whose radius matches a going-up radius, plus the
            // last later point at that radius. The second scan then looks, up to the top row, for
            // the last row at that radius whose height lies strictly between those two. The output
            // starts with an axis row up to the end height of the row after that match, then a
            // level row out to that row's end, then the rest of the input. Any miss or exception
            // returns the input.
            string[,] revolveProfile = new string[500, 10];

            // Without collected going-up radii there is nothing to match against, so the input is
            // returned at once.
            if (XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexGoingUpRadiiCount == 0)
            {
                return orig_revolveProfile;
            }

            try
            {
                int lastPos = 0;
                int curData = 0;
                string[] curHeight_str;
                double curRadius = 0;
                double curHeight = 0;
                // Stays true until a row ending at |maxHeight| has been read, so the matching in
                // the first scan only looks at rows after that top row.
                bool startValueConsidered = true;
                bool oppDone = false;

                double startChamferHeight = 0;
                double startChamferHeight0 = 0;
                double startChamferRadius = 0;

                do
                {
                    curData++;

                    if (orig_revolveProfile[curData, 1] == null || orig_revolveProfile[curData, 2] == null)
                    {
                        oppDone = true;
                        break;
                    }

                    // Arc rows hold a centre and a radius rather than an end point, so both scans
                    // skip them.
                    if (orig_revolveProfile[curData, 0] != "4")
                    {
                        curHeight_str = orig_revolveProfile[curData, 2].Split(',');
                        curRadius = Common.Functions.convertToDouble(curHeight_str[0]);
                        curHeight = Common.Functions.convertToDouble(curHeight_str[1]);

                        if (startValueConsidered == false)
                        {
                            // The first qualifying point below the top is matched against going-up
                            // radii from index 1 up to the count, using comparingSimilarVals with
                            // a 0.99 factor; the first radius that matches fixes both
                            // startChamferHeight and startChamferRadius.
                            if (startChamferHeight == 0 && curHeight < Math.Abs(XML.XMLObjects.Main.curFile_XML.revolvePreValsMaxHeight))
                            {
                                int x = 0;

                                do
                                {
                                    x++;

                                    if (Common.Functions.comparingSimilarVals(curRadius, XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexGoingUpRadii[x], 0.99) == true)
                                    {
                                        startChamferHeight = Math.Abs(curHeight);
                                        startChamferRadius = curRadius;
                                        break;
                                    }
                                } while (x < XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexGoingUpRadiiCount);
                            }
                            else if (startChamferHeight > 0 && Common.Functions.comparingSimilarVals(curRadius, startChamferRadius, 0.99) == true)
                            {
                                // Every later point at the same radius overwrites
                                // startChamferHeight0, so the last such point is the one that
                                // counts.
                                startChamferHeight0 = curHeight;
                            }
                        }

                        // This is checked after the matching above, so the top row itself is never
                        // examined for a match.
                        if (curHeight == Math.Abs(XML.XMLObjects.Main.curFile_XML.revolvePreValsMaxHeight))
                        {
                            startValueConsidered = false;
                        }
                    }
                } while (!oppDone);

                // All three values must be positive, so a chamfer found at height 0 or at radius 0
                // leaves the profile unchanged.
                if (startChamferHeight > 0 && startChamferHeight0 > 0 && startChamferRadius > 0)
                {
                    int n = 0;
                    double n_2 = 0;
                    curData = 0;
                    oppDone = false;

                    do
                    {
                        curData++;

                        if (orig_revolveProfile[curData, 1] == null || orig_revolveProfile[curData, 2] == null)
                        {
                            oppDone = true;
                            break;
                        }

                        if (orig_revolveProfile[curData, 0] != "4")
                        {
                            curHeight_str = orig_revolveProfile[curData, 2].Split(',');
                            curRadius = Common.Functions.convertToDouble(curHeight_str[0]);
                            curHeight = Common.Functions.convertToDouble(curHeight_str[1]);

                            // Keeps the last row at the matched radius whose height lies strictly
                            // between the two heights found. Example: heights 12 and 3 at radius 6
                            // accept a row ending at 6,8 but reject one ending at 6,3 or 6,12.
                            if (Common.Functions.comparingSimilarVals(curRadius, startChamferRadius, 0.99) == true && curHeight < startChamferHeight && curHeight > startChamferHeight0)
                            {
                                n_2 = curHeight;
                                n = curData;
                            }

                            // Stops at the first row reaching the top, so only the part of the
                            // table up to and including that row is searched.
                            if (curHeight == Math.Abs(XML.XMLObjects.Main.curFile_XML.revolvePreValsMaxHeight))
                            {
                                break;
                            }
                        }
                    } while (!oppDone);

                    // Requiring n_2 > 0 also rejects a match whose height is exactly 0.
                    if (n_2 > 0)
                    {
                        // The row after the match supplies the height at which the new axis row
                        // stops. If that row does not exist, Split on null throws and the catch
                        // returns the input.
                        n++;
                        string[] curHeight0_str = orig_revolveProfile[n, 2].Split(',');
                        double curHeight1 = Common.Functions.convertToDouble(curHeight0_str[1]);

                        // Example: if the row after the match ends at 6,9, the table starts with
                        // "0,0" to "0,9", then "0,9" to "6,9", and continues from slot 3 with the
                        // input rows that follow.
                        revolveProfile[1, 1] = "0,0";
                        revolveProfile[1, 2] = "0" + "," + Common.Functions.convertDoubleToString(curHeight1);
                        revolveProfile[2, 1] = revolveProfile[1, 2];
                        revolveProfile[2, 2] = orig_revolveProfile[n, 2];
                        lastPos = 2;
                        oppDone = false;
                        curData = n;

                        // Copies columns 0 to 4 of every remaining row, arcs included, until the
                        // first row with an empty column 1 or 2.
                        do
                        {
                            curData++;

                            if (orig_revolveProfile[curData, 1] == null || orig_revolveProfile[curData, 2] == null)
                            {
                                oppDone = true;
                                break;
                            }

                            lastPos++;
                            revolveProfile[lastPos, 0] = orig_revolveProfile[curData, 0];
                            revolveProfile[lastPos, 1] = orig_revolveProfile[curData, 1];
                            revolveProfile[lastPos, 2] = orig_revolveProfile[curData, 2];
                            revolveProfile[lastPos, 3] = orig_revolveProfile[curData, 3];
                            revolveProfile[lastPos, 4] = orig_revolveProfile[curData, 4];
                        } while (!oppDone);

                        // The last copied row is redirected to "0,0" so the contour closes on the
                        // axis; that row's original end point is lost.
                        revolveProfile[lastPos, 2] = revolveProfile[1, 1];
                    }
                    else
                    {
                        return orig_revolveProfile;
                    }
                }
                else
                {
                    return orig_revolveProfile;
                }

                // Set only on success; every early return leaves Main.lastPos1 as it was.
                Main.lastPos1 = lastPos;
            }
            catch
            {
                return orig_revolveProfile;
            }

            return revolveProfile;
        }

        /// <summary>
        /// Fillet radius for the box spanned by two points. The radii are ordered, the absolute
        /// heights are ordered, the shorter of the radial and axial legs is taken, and the result
        /// is half of it, or 0.3 of it when isConcave is set. Example: radii 10 and 4 with heights
        /// 2 and 10 give legs 6 and 8, so the radius is 3, or 1.8 when concave.
        /// </summary>
        private static double calculateRadiusImperfectRoundings(double radius1, double radius2, double height1, double height2, bool goingUp, bool isConcave)
        {
            double radius = 0;
            double maxRadius = radius1;
            double minRadius = radius2;

            if (radius2 > radius1)
            {
                maxRadius = radius2;
                minRadius = radius1;
            }

            // Heights are compared by absolute value, so heights -8 and 2 give an axial leg of 8 -
            // 2 = 6.
            double maxHeight = Math.Abs(height1);
            double minHeight = Math.Abs(height2);

            if (Math.Abs(height2) > Math.Abs(height1))
            {
                maxHeight = Math.Abs(height2);
                minHeight = Math.Abs(height1);
            }
            double radialLeg = maxRadius - minRadius;
            double axialLeg = maxHeight - minHeight;
            double shorterLeg = axialLeg;

            if (radialLeg < axialLeg)
            {
                shorterLeg = radialLeg;
            }
            radius = 0.5 * shorterLeg;

            if (isConcave == true)
            {
                radius = 0.3 * shorterLeg;
            }

            return radius;
        }

        /// <summary>
        /// Height reached by a chamfer that starts at storedHeight and closes the radial gap at a
        /// limited angle. The angle grows with the mean of the two radii (10, 15, 20 or 25 degrees)
        /// and is halved when type0 is 2. The added height is the radial gap divided by the tangent
        /// of that angle, rounded to 6 decimals and capped at revolvePreValsMaxHeight.
        /// </summary>
        private static double calculateHeightImperfectChamfer(double radius1, double radius2, double storedHeight, bool goingUp, int type0)
        {
            double height = 0;
            double maxRadius = radius1;
            double minRadius = radius2;
            double medRadius;
            double maxAngle = 10;

            if (radius2 > radius1)
            {
                maxRadius = radius2;
                minRadius = radius1;
            }

            // Example: radii 10 and 6 give a mean of 8 and so 25 degrees; the gap of 4 divided by
            // tan 25° (about 0.4663) adds about 8.578, so storedHeight 2 gives 10.578, cut to 10
            // if that is the maximum height.
            medRadius = (maxRadius + minRadius) / 2;

            if (medRadius >= 8)
            {
                maxAngle = 25;
            }
            else if (medRadius >= 6)
            {
                maxAngle = 20;
            }
            else if (medRadius >= 3)
            {
                maxAngle = 15;
            }

            // Halving the angle roughly doubles the added height for these small angles: tan 12.5°
            // is about 0.475 times tan 25°.
            if (type0 == 2)
            {
                maxAngle = maxAngle * 0.5;
            }

            double radialLeg = maxRadius - minRadius;
            double addHeight = radialLeg / Math.Tan((maxAngle * Math.PI) / 180);
            height = storedHeight + addHeight;
            height = Math.Round(height, 6);

            // The cap compares with the signed value of revolvePreValsMaxHeight, not its absolute
            // value.
            if (height > XML.XMLObjects.Main.curFile_XML.revolvePreValsMaxHeight)
            {
                height = XML.XMLObjects.Main.curFile_XML.revolvePreValsMaxHeight;
            }

            return height;
        }

        /// <summary>
        /// Works only on rows after the top, meaning the first row ending at
        /// revolvePreValsMaxHeight. It collects runs of rows that step inward horizontally or drop
        /// straight down. When a run of at least four rows ends with a radius spread of at least 5
        /// and at least 1.5 times the average radius variation, ends lower and further in than it
        /// began, and a later row reaches further out than the run, the run is rewritten in reverse
        /// right after the top point and the output jumps to that later row. Only columns 1 and 2
        /// are written, and each output row starts at the previous output row's end.
        /// </summary>
        private static string[,] bringingInOut(string[,] orig_revolveProfile)
        {
            string[,] revolveProfile = new string[500, 10];

            try
            {
                string[] curHeight_str = orig_revolveProfile[1, 1].Split(',');
                double curRadius0 = Common.Functions.convertToDouble(curHeight_str[0]);
                double curHeight0 = Common.Functions.convertToDouble(curHeight_str[1]);
                bool oppDone = false;
                int curPos = 0;
                bool curIsOut = true;
                // Start of the chain: every output row begins where the previous output row ended.
                string curLine_prev = orig_revolveProfile[1, 1];
                int lastPos = 1;
                // Holds the points of the current run from index 1; a run longer than 199 points
                // throws, and the catch returns the input.
                double[,] pointsHigher = new double[200, 3];
                int higherPos = 0;
                // higherPosTrack1_start and higherPosTrack1_end are the input rows where the
                // current run begins and ends, higherPosTrack1_count is the number of its rows,
                // and higherPosTrack1_0 is the output row that holds the last top point seen.
                int higherPosTrack1_start = 0;
                int higherPosTrack1_count = 0;
                int higherPosTrack1_0 = 0;
                int higherPosTrack1_end = 0;
                // Radius range of the run. It is not reset when a short run is dropped, so it
                // covers every run point collected since the start.
                double maxValueRadius = 0;
                double minValueRadius = 999999;
                revolveProfile[lastPos, 1] = orig_revolveProfile[1, 1];

                do
                {
                    curPos++;

                    string[] curLine = orig_revolveProfile[curPos, 2].Split(',');
                    double curRadius = Common.Functions.convertToDouble(curLine[0]);
                    double curHeight = Common.Functions.convertToDouble(curLine[1]);

                    // Remembers where the top was reached in the output; a reversed run is written
                    // starting right after this row.
                    if (curHeight == XML.XMLObjects.Main.curFile_XML.revolvePreValsMaxHeight)
                    {
                        higherPosTrack1_0 = lastPos;
                    }

                    // Only rows after the top are examined, and never the first row.
                    if (curIsOut == false && curPos > 1 && orig_revolveProfile[curPos - 1, 1] != null && orig_revolveProfile[curPos - 1, 2] != null)
                    {
                        // The row's own start point serves as the previous point here, rather than
                        // the end tracked from the row before.
                        string[] curLine2 = orig_revolveProfile[curPos, 1].Split(',');
                        curRadius0 = Common.Functions.convertToDouble(curLine2[0]);
                        curHeight0 = Common.Functions.convertToDouble(curLine2[1]);

                        // Rows that climb pass straight to the plain copy below without extending
                        // or ending a run.
                        if (curHeight <= curHeight0)
                        {
                            // A downward-and-inward diagonal or any outward step ends the current
                            // run. Level inward steps and straight drops fall through to the
                            // else-if below and extend it.
                            if ((curHeight < curHeight0 && curRadius < curRadius0) || curRadius > curRadius0)
                            {
                                // A run of fewer than four rows is dropped in the else below. A
                                // longer run that fails the later tests is kept and keeps growing
                                // with later steps.
                                if (higherPosTrack1_count >= 4)
                                {
                                    if (higherPosTrack1_count >= 3)
                                    {
                                        // Example: with an average radius variation of 2, a run
                                        // whose radii span 4 to 10 (spread 6) passes both this
                                        // threshold of 3 and the absolute threshold of 5 below.
                                        if (XML.XMLObjects.Main.curRevolve_XML.revolveCalcsAverRadiiVariation > 0 && minValueRadius > 0 && (maxValueRadius - minValueRadius) >= (XML.XMLObjects.Main.curRevolve_XML.revolveCalcsAverRadiiVariation * 1.5))
                                        {
                                            if ((maxValueRadius - minValueRadius) >= 5)
                                            {
                                                string[] storedValueStart_str = revolveProfile[higherPosTrack1_0, 2].Split(',');
                                                // The first and last points of the run, used later
                                                // to check that the run ends lower and further in
                                                // than it started.
                                                double storedValueStart0_x = pointsHigher[1, 1];
                                                double storedValueStart0_y = pointsHigher[1, 2];
                                                double storedValue_x = pointsHigher[higherPos, 1];
                                                double storedValue_y = pointsHigher[higherPos, 2];

                                                string[] curLine0_str = orig_revolveProfile[curPos, 2].Split(',');
                                                curRadius = Common.Functions.convertToDouble(curLine0_str[0].Trim());
                                                curHeight = Common.Functions.convertToDouble(curLine0_str[1].Trim());

                                                bool withHigherHeight = false;
                                                double higherHeightValue = 0;
                                                int higherHeightHeightCount = 0;

                                                // Looks ahead for the first row whose end lies
                                                // further out than both this row and every run
                                                // radius. When there is no next row, the current end
                                                // is written and the main loop stops.
                                                if (orig_revolveProfile[curPos + 1, 1] != null && orig_revolveProfile[curPos + 1, 2] != null)
                                                {
                                                    int track0 = curPos;

                                                    do
                                                    {
                                                        track0++;

                                                        string[] curLine0b_str = orig_revolveProfile[track0, 2].Split(',');
                                                        double curRadius0b = Common.Functions.convertToDouble(curLine0b_str[0].Trim());
                                                        double curHeight0b = Common.Functions.convertToDouble(curLine0b_str[1].Trim());

                                                        // Stores the radius that was found and the input row
                                                        // it came from.
                                                        if (curRadius0b > curRadius && curRadius0b > maxValueRadius)
                                                        {
                                                            higherHeightValue = curRadius0b;
                                                            higherHeightHeightCount = track0;
                                                            break;
                                                        }
                                                    } while (orig_revolveProfile[track0 + 1, 1] != null && orig_revolveProfile[track0 + 1, 2] != null);

                                                    if (higherHeightValue > 0)
                                                    {
                                                        withHigherHeight = true;
                                                    }
                                                }
                                                else
                                                {
                                                    revolveProfile[lastPos, 2] = orig_revolveProfile[curPos, 2];
                                                    break;
                                                }

                                                // Example: a run going from 10,30 down to 4,20 with
                                                // a maximum height of 50 passes, because 4 < 10, 20
                                                // < 30 and 1.2 × 30 = 36 < 50; with a further-out
                                                // row ahead, the run is reversed.
                                                if (withHigherHeight == true && storedValue_x < storedValueStart0_x && storedValue_y < storedValueStart0_y && (1.2 * storedValueStart0_y) < XML.XMLObjects.Main.curFile_XML.revolvePreValsMaxHeight)
                                                {
                                                    // Blanks every output row written after the top row.
                                                    // Column 1 of the first slot after it is kept
                                                    // because it already holds the top point as that
                                                    // row's start.
                                                    int x = higherPosTrack1_0;

                                                    do
                                                    {
                                                        x++;

                                                        if (x != (higherPosTrack1_0 + 1))
                                                        {
                                                            revolveProfile[x, 1] = "";
                                                        }

                                                        revolveProfile[x, 2] = "";
                                                    } while (x < lastPos);

                                                    // Rewriting restarts right after the top row.
                                                    // higherPosTrack1_start is moved back one so the row
                                                    // just before the run is written too.
                                                    lastPos = (higherPosTrack1_0 + 1);
                                                    higherPosTrack1_start--;
                                                    curPos = higherPosTrack1_end;

                                                    double storedRadius0 = 0;
                                                    double storedHeight0 = 0;
                                                    bool oppDone0 = false;

                                                    // Walks the input backwards from the run's last row
                                                    // down to the row before the run, writing each row's
                                                    // end as the next output point, so after the top the
                                                    // path visits the run in reverse order.
                                                    do
                                                    {
                                                        revolveProfile[lastPos, 2] = orig_revolveProfile[curPos, 2];
                                                        curLine_prev = revolveProfile[lastPos, 2];

                                                        string[] curLine0c_str = orig_revolveProfile[curPos, 2].Split(',');

                                                        storedRadius0 = Common.Functions.convertToDouble(curLine0c_str[0].Trim());
                                                        storedHeight0 = Common.Functions.convertToDouble(curLine0c_str[1].Trim());

                                                        if (curPos <= higherPosTrack1_start)
                                                        {
                                                            oppDone0 = true;
                                                        }
                                                        else
                                                        {
                                                            lastPos++;
                                                            curPos--;
                                                            revolveProfile[lastPos, 1] = curLine_prev;
                                                        }
                                                    } while (!oppDone0);

                                                    lastPos++;
                                                    revolveProfile[lastPos, 1] = curLine_prev;

                                                    // If the last point written lies inside the
                                                    // further-out radius, a level row at that point's
                                                    // height reaches out to that radius.
                                                    if (storedRadius0 < higherHeightValue)
                                                    {
                                                        revolveProfile[lastPos, 2] = higherHeightValue + "," + storedHeight0;
                                                        curLine_prev = revolveProfile[lastPos, 2];
                                                        lastPos++;
                                                        revolveProfile[lastPos, 1] = curLine_prev;
                                                    }

                                                    // The rest of the input, from the further-out row to
                                                    // the end, is then copied in order, and the main
                                                    // loop stops after this rewrite.
                                                    curPos = higherHeightHeightCount;
                                                    oppDone0 = false;

                                                    do
                                                    {
                                                        revolveProfile[lastPos, 2] = orig_revolveProfile[curPos, 2];
                                                        curLine_prev = revolveProfile[lastPos, 2];

                                                        if (orig_revolveProfile[curPos + 1, 1] == null || orig_revolveProfile[curPos + 1, 2] == null)
                                                        {
                                                            oppDone0 = true;
                                                        }
                                                        else
                                                        {
                                                            curPos++;
                                                            lastPos++;
                                                            revolveProfile[lastPos, 1] = curLine_prev;
                                                        }
                                                    } while (!oppDone0);

                                                    oppDone = true;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Dropping a short run clears its points and row count, but
                                    // not its radius range.
                                    pointsHigher = new double[200, 3];
                                    higherPos = 0;
                                    higherPosTrack1_count = 0;
                                }
                            }
                            else if (curRadius <= curRadius0)
                            {
                                // The first point of a new run records the input row it came from.
                                if (higherPos == 0)
                                {
                                    higherPosTrack1_start = curPos;
                                }

                                higherPos++;
                                pointsHigher[higherPos, 1] = curRadius;
                                pointsHigher[higherPos, 2] = curHeight;
                                higherPosTrack1_end = curPos;

                                if (curRadius > maxValueRadius)
                                {
                                    maxValueRadius = curRadius;
                                }

                                if (curRadius < minValueRadius)
                                {
                                    minValueRadius = curRadius;
                                }

                                higherPosTrack1_count++;
                            }
                        }
                    }

                    // Plain copy of the row's end, chained from the previous end; this also runs
                    // after a run has been dropped.
                    revolveProfile[lastPos, 2] = orig_revolveProfile[curPos, 2];
                    curLine_prev = revolveProfile[lastPos, 2];

                    if (orig_revolveProfile[curPos + 1, 1] == null || orig_revolveProfile[curPos + 1, 2] == null)
                    {
                        oppDone = true;
                    }
                    else
                    {
                        lastPos++;
                        revolveProfile[lastPos, 1] = curLine_prev;
                        curRadius0 = curRadius;
                        curHeight0 = curHeight;

                        // curIsOut flips only when a further row exists, so a final row ending at
                        // the top does not start the analysis.
                        if (curHeight == XML.XMLObjects.Main.curFile_XML.revolvePreValsMaxHeight)
                        {
                            curIsOut = false;
                        }
                    }
                } while (!oppDone);

                // Main.lastPos1 receives the last output row that was written.
                Main.lastPos1 = lastPos;
            }
            catch
            {
                return orig_revolveProfile;
            }

            return revolveProfile;
        }
        #endregion

        #region Second analysis - solving left view circles
        /// <summary>
        /// Finds circles in left or right views whose region is valid and sorts them. Up to ten
        /// count as larger: their lowest point, centre height minus radius, is above
        /// revolvePreValsMaxHeight. Up to ten count as smaller: their lowest point is below
        /// revolvePreValsMinHeight. coords[1] and coords[2] serve as the centre and coords[3] as
        /// the radius. One smaller circle on a profile made only of axis and maximum-radius points
        /// triggers a full rebuild, and exactly two larger circles of matching size and shared
        /// centre radius trigger an arc splice. If nothing changes or an exception occurs, the
        /// input is returned.
        /// </summary>
        private static string[,] accountingForLeftViewCircles(string[,] orig_revolveProfile, bool justUpdatingMax)
        {
            string[,] revolveProfile = new string[500, 10];

            try
            {
                int n = 0;
                int n0 = 0;
                int n1 = 0;
                double[,] larger = new double[11, 4];
                int[] largerIndexes = new int[11];
                double[] largerDists = new double[11];
                int smallerCount = 0;
                double[,] smaller = new double[11, 4];
                int[] smallerIndexes = new int[11];
                double largerDistsMax = 0;
                int largerDistsMaxPos = 0;
                // count stays 1, so each circle is decoded into tempObject[1] and overwrites the
                // one decoded before it.
                int count = 1;

                if (XML.XMLObjects.Main.curFile_XML.circleCount > 0)
                {
                    // Object indexes run from 1 to object2Count; circleCount only decides whether
                    // the scan runs at all.
                    do
                    {
                        n0++;

                        if (XML.XMLObjects.Main.curFile_XML.objectType2[n0] == Common.Variables.XMLObjectType2.circle)
                        {
                            XML.XMLObjects.Functions.fromObjectToValues(n0, false, count);

                            int region0 = XML.XMLObjects.Main.tempObject[count].region;
                            Common.Variables.viewType viewType0 = XML.XMLObjects.Main.tempObject[count].viewType;

                            if (region0 > 0)
                            {
                                if (XML.XMLObjects.Main.curFile_XML.regionWrong[region0] == false)
                                {
                                    if (viewType0 == Common.Variables.viewType.left || viewType0 == Common.Variables.viewType.right)
                                    {
                                        // Larger circles are stored from index 1; largerDists is
                                        // the distance of each circle's lowest point from the
                                        // maximum height, and the circle furthest away is
                                        // remembered in largerDistsMaxPos.
                                        if ((XML.XMLObjects.Main.tempObject[count].coords[2] - XML.XMLObjects.Main.tempObject[count].coords[3]) > XML.XMLObjects.Main.curFile_XML.revolvePreValsMaxHeight && n1 < 10)
                                        {
                                            n1 = n1 + 1;
                                            larger[n1, 1] = XML.XMLObjects.Main.tempObject[count].coords[1];
                                            larger[n1, 2] = XML.XMLObjects.Main.tempObject[count].coords[2];
                                            larger[n1, 3] = XML.XMLObjects.Main.tempObject[count].coords[3];
                                            largerIndexes[n1] = region0;
                                            largerDists[n1] = Math.Abs(XML.XMLObjects.Main.curFile_XML.revolvePreValsMaxHeight - (XML.XMLObjects.Main.tempObject[count].coords[2] - XML.XMLObjects.Main.tempObject[count].coords[3]));

                                            if (largerDists[n1] > largerDistsMax)
                                            {
                                                largerDistsMax = largerDists[n1];
                                                largerDistsMaxPos = n1;
                                            }
                                        }
                                        else if ((XML.XMLObjects.Main.tempObject[count].coords[2] - XML.XMLObjects.Main.tempObject[count].coords[3]) < XML.XMLObjects.Main.curFile_XML.revolvePreValsMinHeight && smallerCount < 10)
                                        {
                                            // Smaller circles are stored from index 1 together
                                            // with their region numbers, up to ten of them.
                                            smallerCount = smallerCount + 1;
                                            smaller[smallerCount, 1] = XML.XMLObjects.Main.tempObject[count].coords[1];
                                            smaller[smallerCount, 2] = XML.XMLObjects.Main.tempObject[count].coords[2];
                                            smaller[smallerCount, 3] = XML.XMLObjects.Main.tempObject[count].coords[3];
                                            smallerIndexes[smallerCount] = region0;
                                        }
                                    }
                                }
                            }
                        }
                    } while (n0 < XML.XMLObjects.Main.curFile_XML.object2Count);
                }

                bool hasChanged = false;

                // With no qualifying circle, the profile is returned untouched.
                if (n1 == 0 && smallerCount == 0)
                {
                    return orig_revolveProfile;
                }
                else 
                {
                    if (smallerCount > 0)
                    {
                        // Only a single smaller circle is handled. Two or more leave hasChanged
                        // false, so the input is returned, and the two-circle branch is not tried
                        // because it is an else-if.
                        if (smallerCount == 1)
                        {
                            // The default new top is the smaller circle's highest point, its
                            // centre height plus its radius.
                            double higherHeight = (smaller[smallerCount, 2] + smaller[smallerCount, 3]);
                            bool withLarger = false;

                            if (n1 == 1)
                            {
                                // With exactly one larger circle, the smaller one must have the
                                // bigger radius and reach past the larger one on all four sides:
                                // left, right, bottom and top.
                                if (smaller[smallerCount, 3] > larger[n1, 3] && (smaller[smallerCount, 1] - smaller[smallerCount, 3]) < (larger[n1, 1] - larger[n1, 3]) && (smaller[smallerCount, 1] + smaller[smallerCount, 3]) > (larger[n1, 1] + larger[n1, 3]) && (smaller[smallerCount, 2] - smaller[smallerCount, 3]) < (larger[n1, 2] - larger[n1, 3]) && (smaller[smallerCount, 2] + smaller[smallerCount, 3]) > (larger[n1, 2] + larger[n1, 3]))
                                {
                                    double v1 = (larger[n1, 2] + larger[n1, 3]);
                                    double v2 = (smaller[smallerCount, 2] + smaller[smallerCount, 3]);

                                    // The two tops are ordered so that v2/v1 is at most 1.
                                    // Example: tops 20 and 19.5 give 0.975 ≥ 0.95, so the larger
                                    // circle's centre height becomes the top and the larger circle
                                    // joins the rebuild.
                                    if (v1 < v2)
                                    {
                                        v2 = (larger[n1, 2] + larger[n1, 3]);
                                        v1 = (smaller[smallerCount, 2] + smaller[smallerCount, 3]);
                                    }

                                    if (((v2 / v1) >= 0.95))
                                    {
                                        higherHeight = larger[n1, 2];
                                        withLarger = true;
                                    }
                                }
                            }

                            // The rebuild requires the smaller circle's radius to equal the
                            // maximum profile radius exactly, and its centre to sit above the
                            // minimum height.
                            if (smaller[smallerCount, 3] == XML.XMLObjects.Main.curFile_XML.revolvePreValsMaxRadius && smaller[smallerCount, 2] > XML.XMLObjects.Main.curFile_XML.revolvePreValsMinHeight)
                            {
                                string[] firstPosValue = orig_revolveProfile[1, 1].Split(',');
                                int curPos = 1;
                                n = 1;
                                revolveProfile[n, 1] = orig_revolveProfile[1, 1];
                                string lastLine = revolveProfile[n, 1];

                                bool goodToGo = true;
                                bool oppDone = false;
                                // Every non-arc row except the last must end on the axis (radius
                                // 0) or at the maximum radius; a single other radius cancels the
                                // rebuild.
                                do
                                {
                                    if (orig_revolveProfile[curPos + 1, 1] == null || orig_revolveProfile[curPos + 1, 2] == null)
                                    {
                                        oppDone = true;
                                    }
                                    else if (orig_revolveProfile[curPos, 0] == "4")
                                    {
                                        curPos = curPos + 1;
                                    }
                                    else
                                    {
                                        string[] someValues = orig_revolveProfile[curPos, 2].Split(',');
                                        double value1 = Common.Functions.convertToDouble(someValues[0]);
                                        double value2 = Common.Functions.convertToDouble(someValues[1]);

                                        if (value1 != 0 && value1 != XML.XMLObjects.Main.curFile_XML.revolvePreValsMaxRadius)
                                        {
                                            goodToGo = false;
                                            oppDone = true;
                                        }

                                        curPos = curPos + 1;
                                    }
                                } while (!oppDone);

                                if (goodToGo == true)
                                {
                                    hasChanged = true;
                                    higherHeight00 = higherHeight;

                                    // Regions are flagged only when justUpdatingMax is false; both
                                    // the circle's region number and the number after it are
                                    // marked.
                                    if (justUpdatingMax == false)
                                    {
                                        XML.XMLObjects.Main.curFile_XML.regionWrong[smallerIndexes[smallerCount]] = true;
                                        XML.XMLObjects.Main.curFile_XML.regionWrong[smallerIndexes[smallerCount] + 1] = true;

                                        if (withLarger == true)
                                        {
                                            XML.XMLObjects.Main.curFile_XML.regionWrong[largerIndexes[n1]] = true;
                                            XML.XMLObjects.Main.curFile_XML.regionWrong[largerIndexes[n1] + 1] = true;
                                        }
                                    }

                                    // From here the whole profile is written from scratch. Row 1
                                    // climbs from the first input point to the smaller circle's
                                    // centre height at the same radius.
                                    n = 1;
                                    revolveProfile[n, 1] = orig_revolveProfile[1, 1];
                                    string[] firstPosValue2 = orig_revolveProfile[1, 1].Split(',');
                                    double firstPosValue1 = Common.Functions.convertToDouble(firstPosValue2[0]);
                                    double firstPosValue22 = Common.Functions.convertToDouble(firstPosValue2[1]);
                                    revolveProfile[n, 2] = Common.Functions.convertDoubleToString(firstPosValue1) + "," + smaller[smallerCount, 2];
                                    lastLine = revolveProfile[n, 2];

                                    double[] arc0_P0;
                                    double[] arc0_P1 = new double[4];
                                    double[] arc0_P2;

                                    double[] arc1_P0 = new double[3];
                                    double[] arc1_P2 = new double[3];

                                    double[] anglesVar;

                                    // With the larger circle: an arc on it from row 1's end to its
                                    // rightmost point at the new top, then a level row from there
                                    // to where the smaller circle reaches the larger circle's
                                    // centre height.
                                    if (withLarger == true)
                                    {
                                        arc0_P0 = new double[3];
                                        arc0_P2 = new double[3];

                                        arc0_P1[1] = larger[n1, 1];
                                        arc0_P1[2] = larger[n1, 2];
                                        arc0_P1[3] = larger[n1, 3];

                                        arc0_P0[1] = firstPosValue1;
                                        arc0_P0[2] = smaller[smallerCount, 2];

                                        arc0_P2[1] = Math.Round(larger[n1, 1] + larger[n1, 3], 6);
                                        arc0_P2[2] = higherHeight;

                                        anglesVar = Common.Calcs.Arcs.calculateArcAngles(arc0_P0, arc0_P2, arc0_P1, 0, 0, 0, false);

                                        n = n + 1;
                                        revolveProfile[n, 0] = "4";
                                        revolveProfile[n, 1] = arc0_P1[1] + "," + arc0_P1[2];
                                        revolveProfile[n, 2] = Convert.ToString(arc0_P1[3]);
                                        revolveProfile[n, 3] = Convert.ToString(anglesVar[1]);
                                        revolveProfile[n, 4] = Convert.ToString(anglesVar[2]);

                                        n = n + 1;
                                        revolveProfile[n, 1] = Convert.ToString(arc0_P2[1]) + "," + Convert.ToString(arc0_P2[2]);

                                        // value1/tan(asin(value1/r)) equals sqrt(r² - value1²),
                                        // the horizontal offset from the smaller centre. Example:
                                        // smaller radius 10, centre 0,5, larger centre height 11:
                                        // value1 is 6, the offset is 8, so the row ends at radius
                                        // 8.
                                        double value1 = (larger[n1, 2] - smaller[smallerCount, 2]);
                                        double angle1 = Math.Asin((value1 / smaller[smallerCount, 3]));
                                        double angle1_dist = (value1 / Math.Tan(angle1));
                                        angle1_dist = Math.Round((angle1_dist + smaller[smallerCount, 1]), 6);

                                        revolveProfile[n, 2] = angle1_dist + "," + higherHeight;
                                        lastLine = revolveProfile[n, 2];

                                        arc1_P2[1] = angle1_dist;
                                        arc1_P2[2] = higherHeight;
                                    }
                                    else
                                    {
                                        // Without the larger circle: a vertical row at the first
                                        // radius, up to the smaller circle's top.
                                        n = n + 1;
                                        revolveProfile[n, 1] = lastLine;			

                                        arc1_P2[1] = firstPosValue1;
                                        arc1_P2[2] = Math.Round((smaller[smallerCount, 2] + smaller[smallerCount, 3]), 6);
                                        revolveProfile[n, 2] = arc1_P2[1] + "," + arc1_P2[2];
                                    }

                                    // Arc on the smaller circle from the last point written,
                                    // ending at the maximum radius at the circle's centre height;
                                    // arc0_P1 is reused to hold that circle.
                                    arc1_P0[1] = XML.XMLObjects.Main.curFile_XML.revolvePreValsMaxRadius;
                                    arc1_P0[2] = smaller[smallerCount, 2];

                                    arc0_P1[1] = smaller[smallerCount, 1];
                                    arc0_P1[2] = smaller[smallerCount, 2];
                                    arc0_P1[3] = smaller[smallerCount, 3];

                                    anglesVar = Common.Calcs.Arcs.calculateArcAngles(arc1_P0, arc1_P2, arc0_P1, 0, 0, 0, false);

                                    n = n + 1;
                                    revolveProfile[n, 0] = "4";
                                    revolveProfile[n, 1] = arc0_P1[1] + "," + arc0_P1[2];
                                    revolveProfile[n, 2] = Convert.ToString(arc0_P1[3]);
                                    revolveProfile[n, 3] = Convert.ToString(anglesVar[1]);
                                    revolveProfile[n, 4] = Convert.ToString(anglesVar[2]);

                                    string[] lastPosValue = orig_revolveProfile[1, 1].Split(',');
                                    double lastPosValue2 = Common.Functions.convertToDouble(lastPosValue[1].Trim());

                                    // The next row starts at the maximum radius and the smaller
                                    // circle's centre height and runs down the outside.
                                    n = n + 1;
                                    revolveProfile[n, 1] = arc1_P0[1] + "," + arc1_P0[2];

                                    // When the first point lies below minHeight, the lower corner
                                    // becomes an arc of radius minHeight. Example: maximum radius
                                    // 20, minHeight 2, first height 0 give points 18,0 and 20,2,
                                    // an arc stored with "18,2" and radius 2, and a last row from
                                    // 18,0 back to row 1's start. Otherwise two straight rows go
                                    // down to minHeight and then in to the first radius.
                                    if (XML.XMLObjects.Main.curFile_XML.revolvePreValsMinHeight > lastPosValue2)
                                    {
                                        arc1_P0[1] = Math.Round(XML.XMLObjects.Main.curFile_XML.revolvePreValsMaxRadius - XML.XMLObjects.Main.curFile_XML.revolvePreValsMinHeight, 6);
                                        arc1_P0[2] = lastPosValue2;

                                        arc1_P2[1] = XML.XMLObjects.Main.curFile_XML.revolvePreValsMaxRadius;
                                        arc1_P2[2] = XML.XMLObjects.Main.curFile_XML.revolvePreValsMinHeight;

                                        arc0_P1[1] = Math.Round(XML.XMLObjects.Main.curFile_XML.revolvePreValsMaxRadius - XML.XMLObjects.Main.curFile_XML.revolvePreValsMinHeight, 6);
                                        arc0_P1[2] = XML.XMLObjects.Main.curFile_XML.revolvePreValsMinHeight - lastPosValue2;
                                        arc0_P1[3] = XML.XMLObjects.Main.curFile_XML.revolvePreValsMinHeight;

                                        anglesVar = Common.Calcs.Arcs.calculateArcAngles(arc1_P0, arc1_P2, arc0_P1, 0, 0, 0, false);

                                        revolveProfile[n, 2] = arc1_P2[1] + "," + arc1_P2[2];

                                        n = n + 1;
                                        revolveProfile[n, 0] = "4";
                                        revolveProfile[n, 1] = arc0_P1[1] + "," + arc0_P1[2];
                                        revolveProfile[n, 2] = Convert.ToString(arc0_P1[3]);
                                        revolveProfile[n, 3] = Convert.ToString(anglesVar[1]);
                                        revolveProfile[n, 4] = Convert.ToString(anglesVar[2]);

                                        n = n + 1;
                                        revolveProfile[n, 1] = arc1_P0[1] + "," + lastPosValue2;
                                        revolveProfile[n, 2] = revolveProfile[1, 1];
                                    }
                                    else
                                    {
                                        revolveProfile[n, 2] = arc1_P0[1] + "," + XML.XMLObjects.Main.curFile_XML.revolvePreValsMinHeight;
                                        lastLine = revolveProfile[n, 2];

                                        n = n + 1;
                                        revolveProfile[n, 1] = lastLine;

                                        revolveProfile[n, 2] = Common.Functions.convertDoubleToString(firstPosValue1) + "," + XML.XMLObjects.Main.curFile_XML.revolvePreValsMinHeight;
                                    }
                                }
                            }
                        }
                    }
                    else if (n1 == 2)
                    {
                        // Two larger circles and no smaller one: bigger is the circle furthest
                        // above the maximum height, tinyer is the other. They qualify when their
                        // centres share a radius to one decimal, the bigger radius exceeds 1.2
                        // times the other, the bigger circle's bottom is not above the tinyer
                        // one's top, and the bigger circle's distance is within 1.5% of the tinyer
                        // circle's diameter.
                        double[] bigger = new double[4];
                        double[] tinyer = new double[4];
                        int tinyerPos = 1;
                        int tinyerMainPos;
                        int biggerMainPos;

                        bigger[1] = larger[largerDistsMaxPos, 1];
                        bigger[2] = larger[largerDistsMaxPos, 2];
                        bigger[3] = larger[largerDistsMaxPos, 3];
                        biggerMainPos = largerIndexes[largerDistsMaxPos];

                        if (largerDistsMaxPos == 1)
                        {
                            tinyerPos = 2;
                        }

                        tinyerMainPos = largerIndexes[tinyerPos];

                        tinyer[1] = larger[tinyerPos, 1];
                        tinyer[2] = larger[tinyerPos, 2];
                        tinyer[3] = larger[tinyerPos, 3];

                        if (Math.Round(bigger[1], 1) == Math.Round(tinyer[1], 1) && bigger[3] > (1.2 * tinyer[3]) && (bigger[2] - bigger[3]) <= (tinyer[2] + tinyer[3]))
                        {
                            double v1 = largerDistsMax;
                            double v2 = (2 * tinyer[3]);

                            if (v1 < v2)
                            {
                                v1 = (2 * tinyer[3]);
                                v2 = largerDistsMax;
                            }

                            if (((v2 / v1) >= 0.985 && (v2 / v1) <= 1.015))
                            {
                                hasChanged = true;
                                // radAngDist is the bigger centre height minus sqrt(R² - r²), the
                                // height where the bigger circle sits at a horizontal offset equal
                                // to the tinyer radius. Example: radii 10 and 6 with centre height
                                // 30 give 30 - 8 = 22, and the new top is 40.
                                double radAng = Math.Asin((tinyer[3] / bigger[3]));
                                double radAngDist = (tinyer[3] / Math.Tan(radAng));

                                radAngDist = bigger[2] - radAngDist;
                                double maxHeight = Math.Round((bigger[2] + bigger[3]), 6);
                                bool oppDone0 = false;
                                string[] firstPosValue = orig_revolveProfile[1, 1].Split(',');

                                int curPos = 1;
                                n = 1;
                                revolveProfile[n, 1] = orig_revolveProfile[1, 1];
                                string lastLine = revolveProfile[n, 1];

                                bool oppDone = false;

                                // Copies the input, arcs with all five columns, and at the first
                                // row ending at revolvePreValsMaxHeight splices in a climb to the
                                // bigger circle's top. The splice continues with an arc along that
                                // circle down to radAngDist, at the tinyer centre radius plus its
                                // radius, then a vertical row to revolvePreValsMaxHeight.
                                do
                                {
                                    if (orig_revolveProfile[curPos + 1, 1] == null || orig_revolveProfile[curPos + 1, 2] == null)
                                    {
                                        oppDone = true;
                                        revolveProfile[n, 2] = orig_revolveProfile[curPos, 2];
                                    }
                                    else if (orig_revolveProfile[curPos, 0] == "4")
                                    {
                                        revolveProfile[n, 0] = orig_revolveProfile[curPos, 0];
                                        revolveProfile[n, 1] = orig_revolveProfile[curPos, 1];
                                        revolveProfile[n, 2] = orig_revolveProfile[curPos, 2];
                                        revolveProfile[n, 3] = orig_revolveProfile[curPos, 3];
                                        revolveProfile[n, 4] = orig_revolveProfile[curPos, 4];

                                        curPos = curPos + 1;
                                        n = n + 1;
                                        revolveProfile[n, 1] = orig_revolveProfile[curPos, 1];
                                        lastLine = revolveProfile[n, 1];
                                    }
                                    else
                                    {
                                        string[] someValues = orig_revolveProfile[curPos, 2].Split(',');
                                        double value1 = Common.Functions.convertToDouble(someValues[0]);
                                        double value2 = Common.Functions.convertToDouble(someValues[1]);

                                        bool freePass = false;

                                        if (value2 == XML.XMLObjects.Main.curFile_XML.revolvePreValsMaxHeight && oppDone0 == false)
                                        {
                                            freePass = true;

                                            // When the very first row is the top row, its start
                                            // replaces its end if it is level and further in.
                                            // curPos is set to 0 so the steps after the splice
                                            // read row 1 again.
                                            if (curPos == 1)
                                            {
                                                string[] secondLine_str = orig_revolveProfile[curPos, 1].Split(',');
                                                double fLine_value1 = Common.Functions.convertToDouble(secondLine_str[0]);
                                                double fLine_value2 = Common.Functions.convertToDouble(secondLine_str[1]);

                                                if (fLine_value2 == value2 && fLine_value1 < value1)
                                                {
                                                    value2 = fLine_value2;
                                                    value1 = fLine_value1;
                                                }

                                                curPos = 0;
                                            }

                                            revolveProfile[n, 2] = Common.Functions.convertDoubleToString(value1) + "," + Convert.ToString(maxHeight);
                                            lastLine = revolveProfile[n, 2];

                                            double[] arc1_P0 = new double[3];
                                            arc1_P0[1] = Math.Round((tinyer[1] + tinyer[3]), 6);
                                            arc1_P0[2] = Math.Round((radAngDist), 6);

                                            double[] arc1_P1 = new double[3];
                                            arc1_P1[1] = value1;
                                            arc1_P1[2] = maxHeight;

                                            double[] anglesVar = Common.Calcs.Arcs.calculateArcAngles(arc1_P0, arc1_P1, bigger, 0, 0, 0, false);

                                            // A joining row is added only when the text just
                                            // written differs from the arc start text, which can
                                            // happen because the two are formatted by different
                                            // routes.
                                            if (revolveProfile[n, 2] != (arc1_P1[1] + "," + arc1_P1[2]))
                                            {
                                                n = n + 1;
                                                revolveProfile[n, 1] = lastLine;
                                                revolveProfile[n, 2] = arc1_P1[1] + "," + arc1_P1[2];
                                                lastLine = revolveProfile[n, 2];
                                            }

                                            n = n + 1;
                                            revolveProfile[n, 0] = "4";
                                            revolveProfile[n, 1] = bigger[1] + "," + bigger[2];
                                            revolveProfile[n, 2] = Convert.ToString(bigger[3]);
                                            revolveProfile[n, 3] = Convert.ToString(anglesVar[1]);
                                            revolveProfile[n, 4] = Convert.ToString(anglesVar[2]);

                                            n = n + 1;
                                            revolveProfile[n, 1] = arc1_P0[1] + "," + arc1_P0[2];
                                            revolveProfile[n, 2] = arc1_P0[1] + "," + XML.XMLObjects.Main.curFile_XML.revolvePreValsMaxHeight;
                                            lastLine = revolveProfile[n, 2];

                                            n = n + 1;
                                            revolveProfile[n, 1] = lastLine;

                                            // After the splice, the next input row is joined from
                                            // the vertical row's end; if its end equals that
                                            // point, the row is skipped.
                                            curPos = curPos + 1;

                                            if (orig_revolveProfile[curPos, 2] != revolveProfile[n, 1])
                                            {
                                                revolveProfile[n, 2] = orig_revolveProfile[curPos, 2];
                                                lastLine = orig_revolveProfile[curPos, 2];
                                                curPos = curPos + 1;

                                                n = n + 1;
                                                revolveProfile[n, 1] = lastLine;
                                            }
                                            else
                                            {
                                                curPos = curPos + 1;
                                            }

                                            // Records the new top and keeps the largest bigger
                                            // radius seen so far.
                                            higherHeight00 = maxHeight;

                                            if (bigger[3] > biggerRadius00)
                                            {
                                                biggerRadius00 = bigger[3];
                                            }

                                            // Setting oppDone0 means only the first top row is
                                            // spliced; later rows are copied as they are.
                                            oppDone0 = true;

                                            if (justUpdatingMax == false)
                                            {
                                                // biggerMainPos and tinyerMainPos hold the region
                                                // numbers stored for the two circles; they are
                                                // passed to deleteXMLObject while the loop is still
                                                // running.
                                                XML.XMLObjects.Functions.deleteXMLObject(biggerMainPos);
                                                XML.XMLObjects.Functions.deleteXMLObject(tinyerMainPos);
                                            }
                                        }

                                        if (freePass == false)
                                        {
                                            revolveProfile[n, 2] = orig_revolveProfile[curPos, 2];
                                            lastLine = revolveProfile[n, 2];
                                            curPos = curPos + 1;

                                            n = n + 1;
                                            revolveProfile[n, 1] = lastLine;
                                        }
                                    }
                                } while (!oppDone);
                            }
                        }
                    }
                }

                // hasChanged is set only by a completed rebuild or splice, so every other path
                // returns the input.
                if (hasChanged == false || revolveProfile[1, 1] == null)
                {
                    return orig_revolveProfile;
                }

                // Main.lastPos1 receives the last row that was written.
                Main.lastPos1 = n;
            }
            catch
            {
                return orig_revolveProfile;
            }

            return revolveProfile;
        }
        #endregion

        #region Third analysis - confirming possible important points
        /// <summary>
        /// Copies the profile, arcs with all columns. Before the first row ending at
        /// revolvePreValsMaxHeight, it replaces a steep up-and-out step with a 45-degree segment
        /// followed by a vertical one; the new point keeps the next radius and sits above the
        /// current end by the radial gap. This applies only between non-arc neighbours, when the
        /// step is more than twice the average variations, when the previous point was lower with a
        /// radius ratio of at most 0.6, and when the new height stays below
        /// revolvePreValsMinHeight.
        /// </summary>
        private static string[,] generalProfileEnhancements2(string[,] orig_revolveProfile)
        {
            string[,] revolveProfile = new string[500, 10];

            try
            {
                string[] curHeight_str = orig_revolveProfile[1, 1].Split(',');
                double curRadius0 = Common.Functions.convertToDouble(curHeight_str[0]);
                double curHeight0 = Common.Functions.convertToDouble(curHeight_str[1]);
                bool oppDone = false;
                int curPos = 0;
                bool curIsOut = true;
                int lastPos = 1;
                string curLine_prev = "";
                revolveProfile[lastPos, 1] = orig_revolveProfile[1, 1];

                do
                {
                    curPos++;
                    revolveProfile[lastPos, 2] = orig_revolveProfile[curPos, 2];
                    curLine_prev = revolveProfile[lastPos, 2];
                    string[] curLine_str = orig_revolveProfile[curPos, 2].Split(',');

                    // For an arc row the centre is parsed as the current point, and all five
                    // columns are copied.
                    if (orig_revolveProfile[curPos, 0] == "4")
                    {
                        curLine_str = orig_revolveProfile[curPos, 1].Split(',');
                        revolveProfile[lastPos, 0] = orig_revolveProfile[curPos, 0];
                        revolveProfile[lastPos, 1] = orig_revolveProfile[curPos, 1];
                        revolveProfile[lastPos, 2] = orig_revolveProfile[curPos, 2];
                        revolveProfile[lastPos, 3] = orig_revolveProfile[curPos, 3];
                        revolveProfile[lastPos, 4] = orig_revolveProfile[curPos, 4];
                    }

                    double curRadius1 = Common.Functions.convertToDouble(curLine_str[0]);
                    double curHeight1 = Common.Functions.convertToDouble(curLine_str[1]);

                    // The last row gets only the copy made above.
                    if (orig_revolveProfile[curPos + 1, 1] == null || orig_revolveProfile[curPos + 1, 2] == null)
                    {
                        oppDone = true;
                    }
                    else
                    {
                        if (curPos > 1)
                        {
                            if (curIsOut == true && orig_revolveProfile[curPos, 0] != "4" && orig_revolveProfile[curPos + 1, 0] != "4" && orig_revolveProfile[curPos - 1, 0] != "4")
                            {
                                string[] curLineMain_prev_str = orig_revolveProfile[curPos - 1, 2].Split(',');
                                double curRadiusMain_prev = Common.Functions.convertToDouble(curLineMain_prev_str[0]);
                                double curHeightMain_prev = Common.Functions.convertToDouble(curLineMain_prev_str[1]);

                                string[] curLineMain_next_str = orig_revolveProfile[curPos + 1, 2].Split(',');
                                double curRadiusMain_next = Common.Functions.convertToDouble(curLineMain_next_str[0]);
                                double curHeightMain_next = Common.Functions.convertToDouble(curLineMain_next_str[1]);

                                // The next row's end must be both higher and further out than this
                                // row's end, and both average variations must be positive.
                                if (curHeightMain_next > curHeight1 && curRadiusMain_next > curRadius1 && XML.XMLObjects.Main.curRevolve_XML.revolveCalcsAverRadiiVariation > 0 && XML.XMLObjects.Main.curRevolve_XML.revolveCalcsAverHeightsVariation > 0)
                                {
                                    double variationRadii = (curRadiusMain_next - curRadius1);
                                    double variationHeights = (curHeightMain_next - curHeight1);
                                    // Sum of both gaps over the sum of the two average variations.
                                    // Example: gaps 6 and 10 with averages 3 and 4 give 16/7 ≈
                                    // 2.29, which is above 2.
                                    double variationAverage = (variationRadii + variationHeights) / (XML.XMLObjects.Main.curRevolve_XML.revolveCalcsAverRadiiVariation + XML.XMLObjects.Main.curRevolve_XML.revolveCalcsAverHeightsVariation);

                                    if (variationAverage > 2)
                                    {
                                        double maxRadius = curRadius0;
                                        double minRadius = curRadius1;

                                        if (curRadius1 > curRadius0)
                                        {
                                            maxRadius = curRadius1;
                                            minRadius = curRadius0;
                                        }

                                        if (curHeight0 < curHeight1 && (minRadius / maxRadius) <= 0.6)
                                        {
                                            // Example: current end 4,2 and next end 10,12 give the
                                            // new point 10,8. The path runs 4,2 to 10,8, and the
                                            // next row then goes from 10,8 up to 10,12, provided
                                            // minHeight is above 8.
                                            double curHeightTemp = Math.Round((curRadiusMain_next - curRadius1), 6);
                                            curHeightTemp = curHeight1 + curHeightTemp;

                                            if (curHeightTemp < XML.XMLObjects.Main.curFile_XML.revolvePreValsMinHeight)
                                            {
                                                revolveProfile[lastPos, 2] = Common.Functions.convertDoubleToString(curRadius1) + "," + Common.Functions.convertDoubleToString(curHeight1);
                                                curLine_prev = revolveProfile[lastPos, 2];

                                                lastPos = lastPos + 1;

                                                revolveProfile[lastPos, 1] = curLine_prev;

                                                revolveProfile[lastPos, 2] = curRadiusMain_next + "," + curHeightTemp;
                                                curLine_prev = revolveProfile[lastPos, 2];

                                                lastPos = lastPos + 1;

                                                revolveProfile[lastPos, 1] = curLine_prev;

                                                // continue skips the plain copy and the update of
                                                // curRadius0 and curHeight0. The next iteration
                                                // writes the next row's end into the slot opened
                                                // here.
                                                continue;
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        revolveProfile[lastPos, 2] = orig_revolveProfile[curPos, 2];
                        curLine_prev = revolveProfile[lastPos, 2];

                        if (orig_revolveProfile[curPos + 1, 1] == null || orig_revolveProfile[curPos + 1, 2] == null)
                        {
                            oppDone = true;
                        }
                        else
                        {
                            lastPos = lastPos + 1;

                            // After an arc, the next row starts from its own stored start, because
                            // the arc's column 2 holds a radius, not a point.
                            if (orig_revolveProfile[curPos, 0] == "4")
                            {
                                revolveProfile[lastPos, 1] = orig_revolveProfile[curPos + 1, 1];
                            }
                            else
                            {
                                revolveProfile[lastPos, 1] = curLine_prev;
                            }

                            curRadius0 = curRadius1;
                            curHeight0 = curHeight1;

                            // Once the top has been passed, no step is changed.
                            if (curHeight1 == XML.XMLObjects.Main.curFile_XML.revolvePreValsMaxHeight)
                            {
                                curIsOut = false;
                            }
                        }
                    }
                } while (!oppDone);

                Main.lastPos1 = lastPos;
            }
            catch
            {
                return orig_revolveProfile;
            }

            return revolveProfile;
        }
        #endregion
        #region Fourth analysis - as some elements are wrong, fix them
        /// <summary>
        /// Works only after the first row ending at revolvePreValsMaxHeight, and only on non-arc
        /// rows followed by a non-arc row. A diagonal leaving the top point downward and outward by
        /// enough becomes a vertical drop followed by a level run, unless an earlier row already
        /// ends at that corner. A row whose next end returns to the row's own start radius, well
        /// below it, is merged so that its end point is dropped.
        /// </summary>
        private static string[,] removingWrongElements(string[,] orig_revolveProfile)
        {
            string[,] revolveProfile = new string[500, 10];

            try
            {
                //first point
                string[] curHeight_str = orig_revolveProfile[1, 1].Split(',');
                double curRadius0 = Common.Functions.convertToDouble(curHeight_str[0]);
                double curHeight0 = Common.Functions.convertToDouble(curHeight_str[1]);

                bool oppDone = false;
                int curPos = 0;

                bool curIsOut = true;

                int lastPos = 1;

                string curLine_prev = "";
                revolveProfile[lastPos, 1] = orig_revolveProfile[1, 1];

                do
                {
                    curPos++;

                    string[] curHeight0_str = orig_revolveProfile[curPos, 2].Split(',');

                    if (orig_revolveProfile[curPos, 0] == "4")
                    {
                        curHeight0_str = orig_revolveProfile[curPos, 1].Split(',');
                    }

                    double curRadius1 = Common.Functions.convertToDouble(curHeight0_str[0]);
                    double curHeight1 = Common.Functions.convertToDouble(curHeight0_str[1]);

                    // Here curRadius0 and curHeight0 are the row's own start point, not the
                    // previous tracked point.
                    if (curIsOut == false && orig_revolveProfile[curPos, 0] != "4" && orig_revolveProfile[curPos + 1, 1] != null && orig_revolveProfile[curPos + 1, 2] != null && orig_revolveProfile[curPos + 1, 0] != "4")
                    {
                        string[] curHeightM0_str = orig_revolveProfile[curPos, 1].Split(',');
                        curRadius0 = Common.Functions.convertToDouble(curHeightM0_str[0]);
                        curHeight0 = Common.Functions.convertToDouble(curHeightM0_str[1]);

                        string[] curHeightM1_str = orig_revolveProfile[curPos + 1, 2].Split(',');
                        double curRadiusR = Common.Functions.convertToDouble(curHeightM1_str[0]);
                        double curHeightR = Common.Functions.convertToDouble(curHeightM1_str[1]);

                        // The gaps are checked crosswise against the averages: radial against the
                        // height average, drop against the radius average. Example: top end 5,20
                        // and next end 12,14 with both averages 1 give gaps 7 and 6, so the path
                        // becomes 5,20 to 5,14 to 12,14.
                        if (curHeight1 == XML.XMLObjects.Main.curFile_XML.revolvePreValsMaxHeight && curHeightR < curHeight1 && curRadiusR > curRadius1 && XML.XMLObjects.Main.curRevolve_XML.revolveCalcsAverRadiiVariation > 0 && XML.XMLObjects.Main.curRevolve_XML.revolveCalcsAverHeightsVariation > 0 && (curRadiusR - curRadius1) >= XML.XMLObjects.Main.curRevolve_XML.revolveCalcsAverHeightsVariation && (curHeight1 - curHeightR) >= XML.XMLObjects.Main.curRevolve_XML.revolveCalcsAverRadiiVariation)
                        {
                            if ((curHeight1 - curHeightR) >= (3 * XML.XMLObjects.Main.curRevolve_XML.revolveCalcsAverRadiiVariation) || (curRadiusR - curRadius1) >= (3 * XML.XMLObjects.Main.curRevolve_XML.revolveCalcsAverHeightsVariation))
                            {
                                bool relevant = true;

                                // Walks backwards looking for a row ending at the proposed corner,
                                // compared at one decimal; if one is found, the diagonal is left
                                // alone.
                                if (orig_revolveProfile[curPos - 1, 2] != null)
                                {
                                    bool oppDoneInner = false;
                                    int curPos_2 = curPos;

                                    do
                                    {
                                        curPos_2 = curPos_2 - 1;
                                        string[] curHeight_x2 = orig_revolveProfile[curPos_2, 2].Split(',');

                                        double curRadius1_x2 = Common.Functions.convertToDouble(curHeight_x2[0].Trim());
                                        double curHeight1_x2 = Common.Functions.convertToDouble(curHeight_x2[1].Trim());

                                        if (Math.Round(curHeight1_x2, 1) == Math.Round(curHeightR, 1) && Math.Round(curRadius1_x2, 1) == Math.Round(curRadius1, 1))
                                        {
                                            relevant = false;
                                            oppDoneInner = true;
                                        }
                                        else if (curPos_2 == 1)
                                        {
                                            oppDoneInner = true;
                                        }
                                        else
                                        {
                                            if (orig_revolveProfile[curPos_2 - 1, 2] == null)
                                            {
                                                oppDoneInner = true;
                                            }
                                        }
                                    } while (!oppDoneInner);
                                }

                                if (relevant == true)
                                {
                                    revolveProfile[lastPos, 2] = Common.Functions.convertDoubleToString(curRadius1) + "," + Common.Functions.convertDoubleToString(curHeight1);
                                    curLine_prev = revolveProfile[lastPos, 2];

                                    lastPos = lastPos + 1;

                                    revolveProfile[lastPos, 1] = curLine_prev;

                                    revolveProfile[lastPos, 2] = Common.Functions.convertDoubleToString(curRadius1) + "," + curHeightR;
                                    curLine_prev = revolveProfile[lastPos, 2];

                                    lastPos = lastPos + 1;

                                    revolveProfile[lastPos, 1] = curLine_prev;

                                    revolveProfile[lastPos, 2] = curRadiusR + "," + curHeightR;
                                    curLine_prev = revolveProfile[lastPos, 2];

                                    // The next input row has been consumed by the two new rows;
                                    // its end is written once more, unchanged, by the plain copy
                                    // below.
                                    curPos = curPos + 1;
                                }
                            }
                        }

                        // Example: a row from 8,10 to 6,10 followed by an end at 8,4, with average
                        // height variation 3: (10 - 4)/3 = 2, so the output row runs 8,10 to 8,4
                        // and the point 6,10 is dropped.
                        if (curRadiusR == curRadius0 && curHeightR < curHeight1 && orig_revolveProfile[curPos + 1, 0] != "4" && orig_revolveProfile[curPos + 2, 0] != "4" && XML.XMLObjects.Main.curRevolve_XML.revolveCalcsAverHeightsVariation > 0 && ((curHeight0 - curHeightR) / XML.XMLObjects.Main.curRevolve_XML.revolveCalcsAverHeightsVariation) >= 2)
                        {
                            revolveProfile[lastPos, 2] = curRadiusR + "," + curHeightR;
                            curLine_prev = revolveProfile[lastPos, 2];

                            if (orig_revolveProfile[curPos + 1, 1] != null && orig_revolveProfile[curPos + 1, 2] != null)
                            {

                                curPos = curPos + 1;

                                lastPos = lastPos + 1;

                                revolveProfile[lastPos, 1] = curLine_prev;
                            }
                            else
                            {
                                oppDone = true;
                            }

                            // continue skips the plain copy; the next row read is the one after
                            // the merged row.
                            continue;
                        }
                    }

                    revolveProfile[lastPos, 2] = orig_revolveProfile[curPos, 2];
                    curLine_prev = revolveProfile[lastPos, 2];

                    if (orig_revolveProfile[curPos + 1, 1] == null || orig_revolveProfile[curPos + 1, 2] == null)
                    {
                        oppDone = true;
                    }
                    else
                    {
                        lastPos = lastPos + 1;

                        revolveProfile[lastPos, 1] = curLine_prev;

                        curRadius0 = curRadius1;
                        curHeight0 = curHeight1;

                        // Analysis starts on the row after the one that ends at the maximum
                        // height.
                        if (curHeight1 == XML.XMLObjects.Main.curFile_XML.revolvePreValsMaxHeight)
                        {
                            curIsOut = false;
                        }
                    }
                } while (!oppDone);

                Main.lastPos1 = lastPos;
            }
            catch
            {
                return orig_revolveProfile;
            }

            return revolveProfile;
        }
        #endregion
        #region Fifth analysis - Organize the result into a coherent form
        /// <summary>
        /// Tidying pass in several steps. It gathers the distinct end radii and heights, then
        /// either rebuilds a one-radius, two-height profile as a rectangle from the axis, adds an
        /// axis row when the profile starts at the origin, expands a single point row into a
        /// rectangle, or copies rows while dropping zero-length and repeated rows and collapsing a
        /// stepped notch near the bottom. With rightAtTheEnd true it may then restart the table at
        /// another point and turn one step at the minimum height into an arc row.
        /// </summary>
        private static string[,] generalProfileEnhancements(string[,] orig_revolveProfile, bool rightAtTheEnd)
        {
            if (orig_revolveProfile[1, 1] == null || orig_revolveProfile[1, 2] == null)
            {
                return orig_revolveProfile;
            }

            // This is an alias, not a copy: writes made before a new table is allocated land in
            // the caller's array.
            string[,] revolveProfile = orig_revolveProfile;

            try
            {
                //First of all, remove identical consecutive lines
                //to do that, it is necessary to know the objects count there are and know if problematic coordinates repeat themselves
                bool oppDone = false;        
                int curPos = 0;
                string[] valuesArray = null;
                double curRadius = 0;
                double curHeight = 0;
                valuesArray = orig_revolveProfile[1, 1].Split(',');
                curRadius = Convert.ToDouble(valuesArray[0].Trim());
                curHeight = Convert.ToDouble(valuesArray[1].Trim());

                // This method only ever sets revolveHasZeroRadius to true, so a true value left
                // from earlier is kept.
                if (curRadius == 0)
                {
                    XML.XMLObjects.Main.curRevolve_XML.revolveHasZeroRadius = true;
                }

                // Lists of distinct radii and heights from index 1, seeded with the first start
                // point; more than 499 distinct values throw.
                double[] radiusValues = new double[500];
                int radiusValuesCount = 1;
                radiusValues[radiusValuesCount] = curRadius;

                int heightValuesCount = 1;
                double[] heightValues = new double[500];
                heightValues[heightValuesCount] = curHeight;

                string firstLine = orig_revolveProfile[1, 1];
                string lastLine2 = orig_revolveProfile[1, 2];

                bool withArc = false;

                do
                {
                    curPos = curPos + 1;

                    // curPos is stepped back so that it ends on the last valid row.
                    if (orig_revolveProfile[curPos, 1] == null || orig_revolveProfile[curPos, 2] == null)
                    {
                        curPos--;
                        oppDone = true;
                    }
                    else if (orig_revolveProfile[curPos, 0] != "4")
                    {
                        valuesArray = orig_revolveProfile[curPos, 2].Split(',');
                        curRadius = Convert.ToDouble(valuesArray[0].Trim());
                        curHeight = Convert.ToDouble(valuesArray[1].Trim());

                        bool inThere = false;
                        int x = 0;

                        do
                        {
                            x++;

                            if (radiusValues[x] == curRadius)
                            {
                                inThere = true;
                                break;
                            }
                        } while (x < radiusValuesCount);

                        if (inThere == false)
                        {
                            radiusValuesCount = radiusValuesCount + 1;
                            radiusValues[radiusValuesCount] = curRadius;
                        }

                        x = 0;
                        bool inThere2 = false;

                        do
                        {
                            x++;
                            if (heightValues[x] == curHeight)
                            {
                                inThere2 = true;
                            }
                        } while (x < heightValuesCount);

                        if (inThere2 == false)
                        {
                            heightValuesCount = heightValuesCount + 1;
                            heightValues[heightValuesCount] = curHeight;
                        }

                        if (XML.XMLObjects.Main.curRevolve_XML.revolveHasZeroRadius == false)
                        {
                            valuesArray = orig_revolveProfile[curPos, 2].Split(',');
                            curRadius = Convert.ToDouble(valuesArray[0].Trim());

                            if (curRadius == 0)
                            {
                                XML.XMLObjects.Main.curRevolve_XML.revolveHasZeroRadius = true;
                            }
                        }
                    }
                    else
                    {
                        // Any arc row rules out the rectangle rebuild below.
                        withArc = true;
                    }
                } while (!oppDone);

                // lastPos is the last valid row, and curLine is that row's start point.
                int lastPos = curPos;

                string lastLine = "";
                string curLine = orig_revolveProfile[lastPos, 1];

                if (firstLine == null)
                {
                    return orig_revolveProfile;
                }

                // One radius and two heights with no arcs become a rectangle with one side on the
                // axis. Example: rows 6,0 to 6,10 and back give 0,a to 0,b to 6,b to 6,a to 0,a,
                // with a and b being the two heights in the order orderAscendently returns them.
                if (radiusValuesCount == 1 && heightValuesCount == 2 && withArc == false)
                {
                    double[] curHeight00 = Common.Functions.orderAscendently(heightValues, heightValuesCount, false);

                    // A new 10-row table is built and returned directly, so Main.lastPos1 is not
                    // set on this path.
                    revolveProfile = new string[10, 10];

                    curPos = 1;
                    revolveProfile[curPos, 1] = "0" + "," + Common.Functions.convertDoubleToString(curHeight00[1]);
                    revolveProfile[curPos, 2] = "0" + "," + Common.Functions.convertDoubleToString(curHeight00[2]);
                    lastLine = revolveProfile[curPos, 2];

                    curPos = curPos + 1;
                    revolveProfile[curPos, 1] = lastLine;
                    revolveProfile[curPos, 2] = Common.Functions.convertDoubleToString(radiusValues[1]) + "," + Common.Functions.convertDoubleToString(curHeight00[2]);
                    lastLine = revolveProfile[curPos, 2];

                    curPos = curPos + 1;
                    revolveProfile[curPos, 1] = lastLine;
                    revolveProfile[curPos, 2] = Common.Functions.convertDoubleToString(radiusValues[1]) + "," + Common.Functions.convertDoubleToString(curHeight00[1]);
                    lastLine = revolveProfile[curPos, 2];

                    curPos = curPos + 1;
                    revolveProfile[curPos, 1] = lastLine;
                    revolveProfile[curPos, 2] = revolveProfile[1, 1];

                    return revolveProfile;
                }
                else
                {
                    valuesArray = firstLine.Split(',');

                    // When the first point is the origin, the first row's end and the last row's
                    // start differ in both coordinates, and the last row starts at height 0, row 1
                    // is moved onto the axis and a row from the origin is appended. Example: row 1
                    // from 0,0 to 5,4 and a last row from 8,0: row 1 becomes 0,4 to 5,4, and 0,0
                    // to 0,4 is added after the last row.
                    if (Convert.ToDouble(valuesArray[0].Trim()) == 0 && Convert.ToDouble(valuesArray[1].Trim()) == 0)
                    {
                        valuesArray = lastLine2.Split(',');

                        double curRadius2 = Convert.ToDouble(valuesArray[0].Trim());
                        double curHeight2 = Convert.ToDouble(valuesArray[1].Trim());

                        valuesArray = curLine.Split(',');

                        double curRadius3 = Convert.ToDouble(valuesArray[0].Trim());
                        double curHeight3 = Convert.ToDouble(valuesArray[1].Trim());

                        if (curRadius2 != curRadius3 && curHeight2 != curHeight3)
                        {
                            if (curHeight2 == 0 || curHeight3 == 0)
                            {
                                if (curHeight3 == 0)
                                {
                                    revolveProfile[1, 1] = "0" + "," + Convert.ToString(curHeight2);

                                    lastLine = revolveProfile[1, 1];

                                    lastPos = lastPos + 1;
                                    revolveProfile[lastPos, 1] = "0,0";
                                    revolveProfile[lastPos, 2] = lastLine;
                                }
                            }
                        }
                    }

                    // A single row whose start equals its end becomes a four-row rectangle between
                    // the axis, height 0, that radius and that height, written into the shared
                    // array; a point with radius 0 or height 0 is left as it is. Example: point
                    // 6,10 gives 0,0 to 0,10 to 6,10 to 6,0 to 0,0.
                    if (lastPos == 1 && orig_revolveProfile[1, 1] == orig_revolveProfile[1, 2])
                    {
                        valuesArray = orig_revolveProfile[1, 1].Split(',');
                        curRadius = Common.Functions.convertToDouble(valuesArray[0].Trim());
                        curHeight = Common.Functions.convertToDouble(valuesArray[1].Trim());

                        if (curRadius != 0 && curHeight != 0)
                        {
                            revolveProfile[1, 1] = "0,0";
                            revolveProfile[1, 2] = "0" + "," + curHeight;
                            revolveProfile[2, 1] = "0" + "," + curHeight;
                            revolveProfile[2, 2] = Common.Functions.convertDoubleToString(curRadius) + "," + Common.Functions.convertDoubleToString(curHeight);
                            revolveProfile[3, 1] = Common.Functions.convertDoubleToString(curRadius) + "," + Common.Functions.convertDoubleToString(curHeight);
                            revolveProfile[3, 2] = Common.Functions.convertDoubleToString(curRadius) + ",0";
                            revolveProfile[4, 1] = Common.Functions.convertDoubleToString(curRadius) + ",0";
                            revolveProfile[4, 2] = "0,0";
                        }
                    }
                    else
                    {
                        // lastLineValues maps each input row to the output row it was copied to;
                        // the notch rule uses it to rewrite rows already copied.
                        int[] lastLineValues = new int[lastPos + 1];

                        string[,] revolveProfile0 = revolveProfile;
                        revolveProfile = new string[500, 10];
                        int curPos2 = 0;
                        curPos = 0;

                        do
                        {
                            curPos++;

                            // Rows whose start equals their end, compared as text, are dropped.
                            if (revolveProfile0[curPos, 1] != revolveProfile0[curPos, 2])
                            {
                                //VERIFYING 4 POINTS RULE
                                if (lastPos >= 4 && revolveProfile0[curPos, 0] != "4" && curPos >= 5)
                                {
                                    // Notch rule, checked on the last row or on a row ending at
                                    // |minHeight|: p4 is this end, and p3 to p0 are the ends of
                                    // the four rows before it (radius first, height second).
                                    // Example with maximum radius 10 and maximum height 20: p0
                                    // 6,15, p1 4,15, p2 4,5, p3 10,5, p4 2,0 pass every test, so
                                    // the rows from p1 onward become 6,15 to 10,15 to 10,5 to 2,0,
                                    // removing the inward pocket.
                                    string[] curPos2_str = revolveProfile0[curPos, 2].Split(',');
                                    double point4_2 = Common.Functions.convertToDouble(curPos2_str[0]);
                                    double point4_1 = Common.Functions.convertToDouble(curPos2_str[1]);

                                    if (curPos == lastPos || point4_1 == Math.Abs(XML.XMLObjects.Main.curFile_XML.revolvePreValsMinHeight))
                                    {
                                        if (revolveProfile0[curPos - 1, 0] != "4")
                                        {
                                            curPos2_str = revolveProfile0[curPos - 1, 2].Split(',');
                                            double point3_2 = Common.Functions.convertToDouble(curPos2_str[0]);
                                            double point3_1 = Common.Functions.convertToDouble(curPos2_str[1]);

                                            // p3 must lie further out and higher than p4, by at
                                            // least 75% of maxRadius in radius and 10% of
                                            // |maxHeight| in height.
                                            if (point3_2 > point4_2 && point3_1 > point4_1)
                                            {
                                                double point21_2 = Math.Abs(point3_2 - point4_2);
                                                double point21_1 = Math.Abs(point3_1 - point4_1);

                                                if ((point21_2 / XML.XMLObjects.Main.curFile_XML.revolvePreValsMaxRadius) >= 0.75 && (point21_1 / Math.Abs(XML.XMLObjects.Main.curFile_XML.revolvePreValsMaxHeight)) >= 0.1)
                                                {
                                                    if (revolveProfile0[curPos - 2, 0] != "4")
                                                    {
                                                        curPos2_str = revolveProfile0[curPos - 2, 2].Split(',');
                                                        double point2_2 = Common.Functions.convertToDouble(curPos2_str[0]);
                                                        double point2_1 = Common.Functions.convertToDouble(curPos2_str[1]);

                                                        if (point2_1 == point3_1 && point2_2 < point3_2)
                                                        {
                                                            if (revolveProfile0[curPos - 3, 0] != "4")
                                                            {
                                                                curPos2_str = revolveProfile0[curPos - 3, 2].Split(',');
                                                                double point1_2 = Common.Functions.convertToDouble(curPos2_str[0]);
                                                                double point1_1 = Common.Functions.convertToDouble(curPos2_str[1]);

                                                                if (Common.Functions.comparingSimilarVals(point2_2, point1_2, 0.985) == true && point1_1 > point2_1)
                                                                {
                                                                    point21_1 = Math.Abs(point1_1 - point2_1);

                                                                    if ((point21_1 / Math.Abs(XML.XMLObjects.Main.curFile_XML.revolvePreValsMaxHeight)) >= 0.4)
                                                                    {
                                                                        if (revolveProfile0[curPos - 4, 0] != "4")
                                                                        {
                                                                            curPos2_str = revolveProfile0[curPos - 4, 2].Split(',');
                                                                            double point0_2 = Common.Functions.convertToDouble(curPos2_str[0]);
                                                                            double point0_1 = Common.Functions.convertToDouble(curPos2_str[1]);

                                                                            if (point0_2 > point1_2 && point0_2 < point3_2 && point1_1 == point0_1)
                                                                            {
                                                                                // Rewriting restarts at the output row that held p1,
                                                                                // which now ends at p3's radius and p1's height,
                                                                                // followed by rows down to p3 and on to p4.
                                                                                curPos2 = lastLineValues[curPos - 3];

                                                                                revolveProfile[curPos2, 2] = Common.Functions.convertDoubleToString(point3_2) +
                                                                                "," + Common.Functions.convertDoubleToString(point1_1);
                                                                                lastLine = revolveProfile[curPos2, 2];

                                                                                curPos2 = curPos2 + 1;
                                                                                revolveProfile[curPos2, 1] = lastLine;
                                                                                revolveProfile[curPos2, 2] = Common.Functions.convertDoubleToString(point3_2) +
                                                                                "," + Common.Functions.convertDoubleToString(point3_1);
                                                                                lastLine = revolveProfile[curPos2, 2];

                                                                                curPos2 = curPos2 + 1;
                                                                                revolveProfile[curPos2, 1] = lastLine;
                                                                                revolveProfile[curPos2, 2] = Common.Functions.convertDoubleToString(point4_2) +
                                                                                "," + Common.Functions.convertDoubleToString(point4_1);

                                                                                // continue skips the plain copy of this row, because
                                                                                // its end has just been written.
                                                                                continue;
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
                                }
                                //END OF VERIFYING 4 POINTS RULE

                                curPos2 = curPos2 + 1;
                                // The row's output slot is recorded for the notch rule, then
                                // columns 0 to 4 are copied.
                                lastLineValues[curPos] = curPos2;

                                revolveProfile[curPos2, 0] = revolveProfile0[curPos, 0];
                                revolveProfile[curPos2, 1] = revolveProfile0[curPos, 1];
                                revolveProfile[curPos2, 2] = revolveProfile0[curPos, 2];
                                revolveProfile[curPos2, 3] = revolveProfile0[curPos, 3];
                                revolveProfile[curPos2, 4] = revolveProfile0[curPos, 4];

                                // After a non-arc row, the next row is handled here too: an
                                // identical next row or a zero-length one is skipped, otherwise it
                                // is copied at once, without its own notch check, and the loop
                                // moves on by two rows.
                                if (revolveProfile0[curPos + 1, 1] != null && revolveProfile0[curPos + 1, 2] != null && revolveProfile0[curPos, 0] != "4")
                                {
                                    if (revolveProfile0[curPos, 1] == revolveProfile0[curPos + 1, 1] && revolveProfile0[curPos, 2] == revolveProfile0[curPos + 1, 2])
                                    {
                                        curPos = curPos + 1;
                                    }
                                    else if (revolveProfile0[curPos + 1, 1] == revolveProfile0[curPos + 1, 2])
                                    {
                                        curPos = curPos + 1;
                                    }
                                    else
                                    {
                                        curPos = curPos + 1;
                                        curPos2 = curPos2 + 1;
                                        lastLineValues[curPos] = curPos2;

                                        revolveProfile[curPos2, 0] = revolveProfile0[curPos, 0];
                                        revolveProfile[curPos2, 1] = revolveProfile0[curPos, 1];
                                        revolveProfile[curPos2, 2] = revolveProfile0[curPos, 2];
                                        revolveProfile[curPos2, 3] = revolveProfile0[curPos, 3];
                                        revolveProfile[curPos2, 4] = revolveProfile0[curPos, 4];
                                    }
                                }
                            }
                        } while (curPos < lastPos);
                    }

                    // End stage: may restart the contour at a different point and round one bottom
                    // step; it is skipped when the table starts with an arc.
                    if (rightAtTheEnd == true)
                    {
                        if (revolveProfile[1, 0] == "4")
                        {
                            return revolveProfile;
                        }

                        // lastLineMax is the current first point; the copy below stops at the row
                        // that ends there.
                        string lastLineMax = revolveProfile[1, 1];

                        string[] curLineMax_str = revolveProfile[1, 1].Split(',');
                        double curRadiusMax = Common.Functions.convertToDouble(curLineMax_str[0]);
                        double curHeightMax = Common.Functions.convertToDouble(curLineMax_str[1]);

                        string lastLineMax1 = "";
                        string lastLineMax2 = "";
                        double possibleHighestHeightValue = 0;

                        bool wasAlredyAllRight = false;

                        double lastPosValue0 = 0, lastPosValue1 = 0;
                        int lastPosPos = 0;
                        bool lastPoint = false;

                        // When row 1 starts at height 0 and runs level outward,
                        // possibleHighestHeightValue takes its end radius and the table is
                        // re-emitted below from that configuration; this needs curPos to have
                        // reached at least 2.
                        if (curHeightMax == 0 && curPos >= 2)
                        {
                            string[] oneLessValueLine_str = revolveProfile[1, 2].Split(',');
                            curRadius = Common.Functions.convertToDouble(oneLessValueLine_str[0]);
                            possibleHighestHeightValue = curRadius;

                            curHeight = Common.Functions.convertToDouble(oneLessValueLine_str[1]);

                            if (curHeight == curHeightMax && curRadius > curRadiusMax)
                            {
                                wasAlredyAllRight = true;
                            }
                        }

                        if (wasAlredyAllRight == false)
                        {
                            // Otherwise the input (not the deduplicated table) is scanned for a
                            // run of row starts moving inward and upward from the first point
                            // while staying within |maxHeight|.
                            string[] maximumLineValues_str = orig_revolveProfile[1, 1].Split(',');
                            double curRadius0 = Common.Functions.convertToDouble(maximumLineValues_str[0]);
                            double curHeight0 = Common.Functions.convertToDouble(maximumLineValues_str[1]);

                            lastPosValue1 = curRadius0;
                            double startRadius = curRadius0, startHeight = curHeight0;
                            double curRadius1 = 0, curHeight1 = 0;
                            int count0 = 0;

                            curPos = 1;
                            oppDone = false;

                            do
                            {
                                curPos = curPos + 1;

                                if (orig_revolveProfile[curPos, 1] == null || orig_revolveProfile[curPos, 2] == null)
                                {
                                    break;
                                }

                                string[] curLine_str = orig_revolveProfile[curPos, 1].Split(',');

                                if (Common.Functions.convertToDouble(curLine_str[0]) < curRadius0 && Common.Functions.convertToDouble(curLine_str[1]) <= Math.Abs(XML.XMLObjects.Main.curFile_XML.revolvePreValsMaxHeight) && Common.Functions.convertToDouble(curLine_str[1]) >= curHeight0)
                                {
                                    count0 = count0 + 1;
                                }
                                else
                                {
                                    curRadius1 = curRadius0;
                                    curHeight1 = curHeight0;

                                    double diffRadii = Math.Abs(startRadius - curRadius1);
                                    double diffHeights = Math.Abs(curHeight1 - startHeight);

                                    // A run qualifies with at least 3 steps that together climb at
                                    // least 85% of |maxHeight| and move in at least 35% of
                                    // maxRadius, or any amount when maxRadius is 0. Example:
                                    // maxHeight 20, maxRadius 10, starts 10,0, 8,6, 7,12, 6,18
                                    // then a breaking row give count 3, climb 0.9 and inset 0.4,
                                    // so the table restarts from 6,18.
                                    if (count0 >= 3 && (diffHeights / Math.Abs(XML.XMLObjects.Main.curFile_XML.revolvePreValsMaxHeight)) >= 0.85 && (XML.XMLObjects.Main.curFile_XML.revolvePreValsMaxRadius == 0 || (diffRadii / XML.XMLObjects.Main.curFile_XML.revolvePreValsMaxRadius) >= 0.35))
                                    {
                                        lastPosPos = curPos - 1;

                                        lastPosValue1 = curRadius1;
                                        lastPosValue0 = curHeight1;

                                        lastPoint = true;
                                    }

                                    // The scan ends at the first row that breaks the run, whether
                                    // or not the run qualified.
                                    break;
                                }

                                curRadius0 = Common.Functions.convertToDouble(curLine_str[0]);
                                curHeight0 = Common.Functions.convertToDouble(curLine_str[1]);
                            } while (curPos < lastPos);
                        }

                        if (wasAlredyAllRight == true || lastPoint == true)
                        {
                            string[,] orig_revolveProfile2 = null;
                            string curLineMax = "";
                            int count = 0;
                            curPos = 0;

                            bool note_1 = false;

                            // Level-start case: finds where the path first reaches |maxHeight|. If
                            // that point, or one of the next two rows at the top, has the start
                            // radius, note_1 makes the new table begin with a vertical row at the
                            // start radius up to |maxHeight| and resume after that row. A row at
                            // another radius before the top ends the search with note_1 false.
                            if (lastPoint == false)
                            {
                                curLineMax = Common.Functions.convertDoubleToString(possibleHighestHeightValue) + "," + Common.Functions.convertDoubleToString(curHeightMax);

                                oppDone = false;
                                curPos = 1;
                                int curPosToGo = 0;

                                do
                                {
                                    curPos = curPos + 1;

                                    string[] curHeight00_str = orig_revolveProfile[curPos, 2].Split(',');
                                    curRadius = Common.Functions.convertToDouble(curHeight00_str[0]);
                                    curHeight = Common.Functions.convertToDouble(curHeight00_str[1]);

                                    if (curHeight == Math.Abs(XML.XMLObjects.Main.curFile_XML.revolvePreValsMaxHeight))
                                    {
                                        if (curRadius == curRadiusMax)
                                        {
                                            oppDone = true;
                                            note_1 = true;
                                        }
                                        else if (orig_revolveProfile[curPos + 1, 2] != null)
                                        {
                                            curPos = curPos + 1;

                                            curHeight00_str = orig_revolveProfile[curPos, 2].Split(',');
                                            curRadius = Common.Functions.convertToDouble(curHeight00_str[0]);
                                            curHeight = Common.Functions.convertToDouble(curHeight00_str[1]);

                                            if (curHeight == Math.Abs(XML.XMLObjects.Main.curFile_XML.revolvePreValsMaxHeight))
                                            {
                                                if (curRadius == curRadiusMax)
                                                {
                                                    oppDone = true;
                                                    note_1 = true;
                                                }
                                                else if (orig_revolveProfile[curPos + 1, 2] != null)
                                                {
                                                    curPos = curPos + 1;

                                                    curHeight00_str = orig_revolveProfile[curPos, 2].Split(',');
                                                    curRadius = Common.Functions.convertToDouble(curHeight00_str[0]);
                                                    curHeight = Common.Functions.convertToDouble(curHeight00_str[1]);

                                                    if (curHeight == Math.Abs(XML.XMLObjects.Main.curFile_XML.revolvePreValsMaxHeight) && curRadius == curRadiusMax)
                                                    {
                                                        oppDone = true;
                                                        note_1 = true;
                                                    }
                                                }
                                            }
                                        }

                                        curPosToGo = curPos + 1;
                                        oppDone = true;
                                    }
                                    else if (curRadius != curRadiusMax && curRadius != possibleHighestHeightValue)
                                    {
                                        note_1 = false;
                                        oppDone = true;
                                    }

                                    if (orig_revolveProfile[curPos, 1] == null || orig_revolveProfile[curPos, 2] == null)
                                    {
                                        oppDone = true;
                                    }
                                } while (!oppDone);

                                // With note_1 the closing row returns to the original first point;
                                // otherwise it returns to row 1's end point.
                                if (note_1 == true)
                                {
                                    curLineMax = lastLineMax;
                                }

                                orig_revolveProfile2 = revolveProfile;

                                revolveProfile = new string[500, 10];

                                oppDone = false;
                                count = 0;
                                curPos = 1;

                                // Without note_1, copying starts at row 2, so the closing row
                                // replaces both rows that met at the first point.
                                if (note_1 == true)
                                {
                                    count++;

                                    curPos++;

                                    revolveProfile[count, 1] = Common.Functions.convertDoubleToString(curRadiusMax) +
                                        "," + Common.Functions.convertDoubleToString(curHeightMax);

                                    revolveProfile[count, 2] =
                                        Common.Functions.convertDoubleToString(curRadiusMax) + "," + Common.Functions.convertDoubleToString(Math.Abs(XML.XMLObjects.Main.curFile_XML.revolvePreValsMaxHeight));
                                    
                                    curPos = curPosToGo - 1;
                                }
                            }
                            else
                            {
                                // Rising-run case: the new first row goes vertically at the run's
                                // end radius, from the first point's height up to the run's end,
                                // and copying resumes at the row that starts there. In the example
                                // above the table becomes 6,0 to 6,18, then the rows from 6,18
                                // onward, then a row back to 6,0.
                                orig_revolveProfile2 = revolveProfile;

                                revolveProfile = new string[500, 10];

                                oppDone = false;
                                count = 1;
                                revolveProfile[count, 1] = Common.Functions.convertDoubleToString(lastPosValue1) +
                                    "," + Common.Functions.convertDoubleToString(curHeightMax);

                                revolveProfile[count, 2] = Common.Functions.convertDoubleToString(lastPosValue1) +
                                        "," + Common.Functions.convertDoubleToString(lastPosValue0);

                                curLineMax = revolveProfile[count, 1];

                                curPos = lastPosPos - 1;
                            }

                            // Copies from orig_revolveProfile2 until a row ends at the original
                            // first point or the table runs out.
                            do
                            {
                                curPos++;
                                count++;


                                bool doIt = false;

                                // The first output slot, reached only without note_1, is copied
                                // without the repeat check.
                                if (count > 1)
                                {
                                    if (orig_revolveProfile2[curPos, 0] != "4")
                                    {
                                        // Repeated identical line rows are skipped, and their
                                        // output slot is used by the next row.
                                        if (orig_revolveProfile2[curPos, 1] == lastLineMax1 && orig_revolveProfile2[curPos, 2] == lastLineMax2)
                                        {
                                            count--;
                                            continue;
                                        }
                                        else
                                        {
                                            lastLineMax1 = orig_revolveProfile2[curPos, 1];
                                            lastLineMax2 = orig_revolveProfile2[curPos, 2];
                                            doIt = true;
                                        }
                                    }
                                    else
                                    {
                                        doIt = true;
                                    }
                                }
                                else
                                {
                                    doIt = true;
                                }

                                if (doIt == true)
                                {
                                    // Stopping here leaves the slot at count empty; the check
                                    // after the loop steps back over it.
                                    if (orig_revolveProfile2[curPos, 2] == lastLineMax && curPos > 1)
                                    {
                                        oppDone = true;
                                    }
                                    else
                                    {
                                        revolveProfile[count, 0] = orig_revolveProfile2[curPos, 0];
                                        revolveProfile[count, 1] = orig_revolveProfile2[curPos, 1];
                                        revolveProfile[count, 2] = orig_revolveProfile2[curPos, 2];
                                        revolveProfile[count, 3] = orig_revolveProfile2[curPos, 3];
                                        revolveProfile[count, 4] = orig_revolveProfile2[curPos, 4];
                                    }
                                }

                                if (orig_revolveProfile2[curPos + 1, 1] == null || orig_revolveProfile2[curPos + 1, 2] == null)
                                {
                                    oppDone = true;
                                }
                            } while (!oppDone);

                            // The slot at count is empty when the copy stopped at the row ending
                            // at the new start; it is kept when the table ran out.
                            if (revolveProfile[count, 1] == null)
                            {
                                count = count - 1;
                            }

                            // The closing row runs from the last copied end to the chosen start
                            // point.
                            revolveProfile[count + 1, 1] = revolveProfile[count, 2];
                            revolveProfile[count + 1, 2] = curLineMax;
                        }

                        //fix the (2,6) situation
                        curPos = 0;

                        // Looks for a step at |minHeight| with ends p2 = r2,~h, then p1 = r1,h1,
                        // then p0 = ~r1,h, where r2 > r1 and the drop h1 - h is close to the inset
                        // r2 - r1. Example with minHeight 2, if comparingSimilarVals accepts the
                        // pairs: ends 8,2, 5,5, 5,2 give drop 3 and inset 3, so the row ending at
                        // 8,2 becomes an arc row stored with "3,3", radius 5, and angles from
                        // calculateArcAngles on 3,3 and 8,3.
                        do
                        {
                            curPos++;

                            if (revolveProfile[curPos, 1] == null || revolveProfile[curPos, 2] == null)
                            {
                                break;
                            }

                            // Arc rows are skipped, so an arc written here stops the same rows
                            // from matching again when the loop revisits them after curPos is
                            // moved back.
                            if (revolveProfile[curPos, 0] != "4")
                            {
                                string[] finalCheckerRevolveRadius_str = revolveProfile[curPos, 2].Split(',');
                                double finalCheckerRevolveRadius0 = Common.Functions.convertToDouble(finalCheckerRevolveRadius_str[0]);
                                double finalCheckerRevolveRadius1 = Common.Functions.convertToDouble(finalCheckerRevolveRadius_str[1]);

                                if (finalCheckerRevolveRadius1 == Math.Abs(XML.XMLObjects.Main.curFile_XML.revolvePreValsMinHeight) && curPos >= 3 && revolveProfile[curPos - 1, 2] != null && revolveProfile[curPos - 2, 2] != null)
                                {
                                    if (revolveProfile[curPos - 1, 0] != "4" && revolveProfile[curPos - 2, 0] != "4")
                                    {
                                        //radius is the same but not height
                                        string[] finalCheckerRevolveRadiusOne_str = revolveProfile[curPos - 1, 2].Split(',');
                                        double finalCheckerRevolveRadius0_1 = Common.Functions.convertToDouble(finalCheckerRevolveRadiusOne_str[0]);
                                        double finalCheckerRevolveRadius1_1 = Common.Functions.convertToDouble(finalCheckerRevolveRadiusOne_str[1]);

                                        if (finalCheckerRevolveRadius1_1 > finalCheckerRevolveRadius1 && Common.Functions.comparingSimilarVals(finalCheckerRevolveRadius0_1, finalCheckerRevolveRadius0, 0.99) == true)
                                        {
                                            //new point is bigger and smaller in relation to what comes before and after

                                            string[] finalCheckerRevolveRadiusTwo_str = revolveProfile[curPos - 2, 2].Split(',');
                                            double finalCheckerRevolveRadius0_2 = Common.Functions.convertToDouble(finalCheckerRevolveRadiusTwo_str[0]);
                                            double finalCheckerRevolveRadius1_2 = Common.Functions.convertToDouble(finalCheckerRevolveRadiusTwo_str[1]);

                                            if (finalCheckerRevolveRadius0_2 > finalCheckerRevolveRadius0_1 && Common.Functions.comparingSimilarVals(finalCheckerRevolveRadius1_2, finalCheckerRevolveRadius1, 0.99) == true)
                                            {
                                                double diffRadii = Math.Abs(finalCheckerRevolveRadius1_1 - finalCheckerRevolveRadius1);
                                                double diffHeights = Math.Abs(finalCheckerRevolveRadius0_2 - finalCheckerRevolveRadius0_1);

                                                if (Common.Functions.comparingSimilarVals(diffRadii, diffHeights, 0.99) == true)
                                                {
                                                    // curPos moves back two so the row ending at p2 is
                                                    // overwritten in place; the loop then walks forward
                                                    // again from the row after it.
                                                    curPos = curPos - 2;

                                                    double[] radiusPoint3 = new double[3];
                                                    radiusPoint3[1] = Math.Round((finalCheckerRevolveRadius0_2 - finalCheckerRevolveRadius0_1), 6);
                                                    radiusPoint3[2] = Math.Round((finalCheckerRevolveRadius1_1 - finalCheckerRevolveRadius1), 6);

                                                    double[] radiusPoint2 = new double[3];
                                                    radiusPoint2[1] = finalCheckerRevolveRadius0_2;
                                                    radiusPoint2[2] = Math.Round((finalCheckerRevolveRadius1_1 - finalCheckerRevolveRadius1), 6);

                                                    double[] arcData = new double[4];
                                                    arcData[1] = radiusPoint3[1];
                                                    arcData[2] = radiusPoint2[2];
                                                    arcData[3] = finalCheckerRevolveRadius1_1;

                                                    double[] arcCoords = Common.Calcs.Arcs.calculateArcAngles(radiusPoint3, radiusPoint2, arcData, 0, 0, 0, false);

                                                    revolveProfile[curPos, 0] = "4";
                                                    revolveProfile[curPos, 1] = arcData[1] + "," + arcData[2];
                                                    revolveProfile[curPos, 2] = Convert.ToString(arcData[3]);
                                                    revolveProfile[curPos, 3] = Convert.ToString(arcCoords[1]);
                                                    revolveProfile[curPos, 4] = Convert.ToString(arcCoords[2]);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        } while (curPos < lastPos);
                    }

                    // Main.lastPos1 receives curPos as it stands after whichever branch ran.
                    Main.lastPos1 = curPos;
                }
            }
            catch
            {
                // Any parse or index error returns the input, but writes already made into the
                // aliased input remain in place.
                return orig_revolveProfile;
            }

            return revolveProfile;
        }
        #endregion
    }
}
