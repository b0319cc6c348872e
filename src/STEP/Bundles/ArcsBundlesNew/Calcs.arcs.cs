/*
 * Decides which way circular arcs turn, as a signed sweep in degrees (negative clockwise, positive
 * counter-clockwise), from the geometry where their ends meet neighbouring lines or arcs.
 * calculateArcAnglesTwoLines and calculateArcAnglesTwoLines00 collect the end angles, one-degree
 * probe points and the neighbours' far points, then pass them to calculateArcAnglesTwoLines_calcs,
 * which scores both directions. correctionArcs visits arcs 1 to totArcs and routes each to
 * correctionThreeArcs or correctionArcStraightArc, which overwrite sweeps in arcCircle_vals of the
 * current tempObject slot. Arrays are used from index 1, and angles run counter-clockwise from the
 * +x axis.
 */
using System;
using System.Windows.Forms;

namespace STEP.Bundles.ArcsBundlesNew
{
    /// <summary>
    /// Holds no fields; every input and result passes through parameters or the shared tempObject
    /// and ArcsBundle_variables tables.
    /// </summary>
    internal class Calcs_arcs_STEP
    {
        /// <summary>
        /// calculates the angles that goes between the surrounding lines N-1, N+1 of a given arc at the given temp index tempVar
        /// </summary>
        /// <param name="cur_tempVar"></param>
        /// <param name="globalIndex_circle"></param>
        /// <param name="globalIndex_first_line"></param>
        /// <param name="globalIndex_last_line"></param>
        /// <param name="firstCoords"></param>
        /// <param name="lastCoords"></param>
        /// <returns></returns>
        public static double[] calculateArcAnglesTwoLines(int cur_tempVar, int globalIndex_circle, int globalIndex_first_line, int globalIndex_last_line, string[] firstCoords, string[] lastCoords)
        {
            // Only slots 1 and 2 are filled: the start angle, then the end angle, which
            // calculateArcAnglesTwoLines_calcs turns into the signed sweep. If anything throws,
            // the error is reported and whatever was filled so far is returned.
            double[] values = new double[5];
            try
            {
                double[] point_start = new double[3];
                double[] point_end = new double[3];
                int localIndex_circle;
                double[] center;
                double[] left_arc;
                double[] right_arc;
                double[] point_first_line;
                double[] point_last_line;

                // Coordinates sit at positions 1 and 2 of the split strings. Slot 0 of each point
                // stays 0; the angle helpers read only slots 1 and 2.
                point_start[1] = Common.Functions.convertToDouble(firstCoords[1]);
                point_start[2] = Common.Functions.convertToDouble(firstCoords[2]);
                point_end[1] = Common.Functions.convertToDouble(lastCoords[1]);
                point_end[2] = Common.Functions.convertToDouble(lastCoords[2]);

                // The circle is named by its global index in the sorted object list, which is
                // translated to its row in the circles table before x, y and radius are read.
                localIndex_circle = XML.XMLObjects.Main.tempObject[cur_tempVar].sortedListObject1Indices[globalIndex_circle];

                // center also serves as the circle descriptor for returnPointOfCircle, so slot 3
                // must hold the radius.
                center = new double[4];
                center[1] = XML.XMLObjects.Main.tempObject[cur_tempVar].circles[localIndex_circle, 1];
                center[2] = XML.XMLObjects.Main.tempObject[cur_tempVar].circles[localIndex_circle, 2];
                center[3] = XML.XMLObjects.Main.tempObject[cur_tempVar].circles[localIndex_circle, 3];

                // Angles are taken from the circle centre. For example, with centre (0,0), a start
                // at (0,5) gives 90 and an end at (5,0) gives 0.
                values[1] = returnAngle(center, point_start);
                values[2] = returnAngle(center, point_end);

                // Probes one degree either side of the start. start − 1 lies on the clockwise side
                // and start + 1 on the counter-clockwise side, and they are passed in that order
                // as clockwise_arc and counter_clockwise_arc.
                left_arc = returnPointOfCircle(values[1] - 1, center);
                right_arc = returnPointOfCircle(values[1] + 1, center);

                //This is made to see better which arc direction is the better
                //if theres no arc surrounded by lines, we still need to know which arc direction to choose if theres any
                point_first_line = returnDifferentPoint(cur_tempVar, point_start, globalIndex_first_line);
                // The far ends are used, not the touching ends, so the ray from the arc end toward
                // the neighbour points along it. returnDifferentPoint gives null for a neighbour
                // that is neither straight nor spline. That null then fails inside
                // calculateArcAnglesTwoLines_calcs and is caught there, leaving values[2] as the
                // raw end angle.
                point_last_line = returnDifferentPoint(cur_tempVar, point_end, globalIndex_last_line);
                //this is for those cases where it can be both or neither of the two now
                values = calculateArcAnglesTwoLines_calcs(point_start, left_arc, point_first_line, values, center, point_end, point_last_line, right_arc);
            }
            catch
            {
                Common.Functions.errorManagement("There was a problem while calculating an arc surrounded by lines " + Common.Start.curFile_Global.fileName, "", 3000, true, true);
            }
            return values;
        }

        /// <summary>
        /// Evaluates if theres an arc surrounded by lines, and if so calculates the appropiate angle that goes from the arc start point to its end point
        /// </summary>
        /// <param name="start_point"></param>
        /// <param name="clockwise_arc"></param>
        /// <param name="point_first_line"></param>
        /// <param name="angles"></param>
        /// <param name="circle"></param>
        /// <param name="end_point"></param>
        /// <param name="point_last_line"></param>
        /// <param name="counter_clockwise_arc"></param>
        /// <returns></returns>
        public static double[] calculateArcAnglesTwoLines_calcs(double[] start_point, double[] clockwise_arc, double[] point_first_line, double[] angles, double[] circle, double[] end_point, double[] point_last_line, double[] counter_clockwise_arc)
        {
            try
            {
                // The window is applied to the folded angle between an arc probe and the
                // neighbour's far point. isValid answers 0 outside it, so 0 in valuesAngles means
                // that end rejects that direction.
                double minAngleAllowed = 50;
                double maxAngleAllowed = 180;
                bool valid = false;
                // Row 1 scores the clockwise direction and row 2 the counter-clockwise one. Column
                // 1 is the start checked against the first neighbour, column 2 the end checked
                // against the last neighbour.
                double[,] valuesAngles = new double[3, 3];
                valuesAngles[1, 1] = isValid(start_point, clockwise_arc, point_first_line, minAngleAllowed, maxAngleAllowed);
                // At the end the probe sides swap. An arc arriving clockwise lies at end + 1, one
                // arriving counter-clockwise at end − 1. Only the local references are replaced;
                // the caller's arrays keep their contents.
                clockwise_arc = returnPointOfCircle(angles[2] + 1, circle);
                valuesAngles[1, 2] = isValid(end_point, clockwise_arc, point_last_line, minAngleAllowed, maxAngleAllowed);
                valuesAngles[2, 1] = isValid(start_point, counter_clockwise_arc, point_first_line, minAngleAllowed, maxAngleAllowed);
                counter_clockwise_arc = returnPointOfCircle(angles[2] - 1, circle);
                valuesAngles[2, 2] = isValid(end_point, counter_clockwise_arc, point_last_line, minAngleAllowed, maxAngleAllowed);
                bool clockwise = false;

                // A direction wins outright when both of its ends pass and at least one end of the
                // other direction fails.
                if ((valuesAngles[1, 1] != 0 && valuesAngles[1, 2] != 0) && (valuesAngles[2, 1] == 0 || valuesAngles[2, 2] == 0))
                {
                    clockwise = true;
                    valid = true;
                }
                else if ((valuesAngles[2, 1] != 0 && valuesAngles[2, 2] != 0) && (valuesAngles[1, 1] == 0 || valuesAngles[1, 2] == 0))
                {
                    // Counter-clockwise wins outright: valid is set and clockwise stays false.
                    valid = true;
                }
                else if ((valuesAngles[2, 1] != 0 && valuesAngles[2, 2] != 0) && (valuesAngles[1, 1] != 0 && valuesAngles[1, 2] != 0))
                {
                    // All four checks pass, so a tie-break follows. A direction is always chosen
                    // in this branch, counter-clockwise unless a test below sets clockwise.
                    valid = true;
                    // When comparingSimilarVals at 0.99 judges the two score sums alike, only the
                    // end angles decide.
                    if (Common.Functions.comparingSimilarVals((valuesAngles[1, 1] + valuesAngles[1, 2]), (valuesAngles[2, 1] + valuesAngles[2, 2]), .99))
                    {
                        double inc_angle;

                        // inc_angle is start minus end. With start 10 and end 100 it is −90, and
                        // 270 > 90, so clockwise is taken and the sweep becomes −270. With start
                        // 100 and end 10 it is 90, and 270 < 90 fails, so counter-clockwise gives
                        // +270. Either way the longer way round is chosen. Equal angles give 0 and
                        // end as +360.
                        inc_angle = angles[1] - angles[2];

                        if (inc_angle < 0)
                        {
                            if (inc_angle + 360 > -inc_angle)
                            {
                                clockwise = true;
                            }
                        }
                        else if (360 - inc_angle < inc_angle)
                        {
                            clockwise = true;
                        }
                    }
                    else if (((valuesAngles[1, 1] + valuesAngles[1, 2]) > 120 && (valuesAngles[1, 1] + valuesAngles[1, 2]) < (valuesAngles[2, 1] + valuesAngles[2, 2]) && (
                             valuesAngles[1, 1] > 77 || valuesAngles[1, 2] > 77)) || ((valuesAngles[1, 1] > 61 || valuesAngles[1, 2] > 61) &&
                             (valuesAngles[2, 1] > 120 || valuesAngles[2, 2] > 120)) || ((valuesAngles[2, 1] < 61 && valuesAngles[2, 2] < 61)
                             && (valuesAngles[1, 1] > 120 && valuesAngles[1, 2] > 120)) || ((valuesAngles[2, 1] > 61 && valuesAngles[2, 2] > 61)
                             && (valuesAngles[1, 1] > 100 && valuesAngles[1, 2] > 100)))
                    {
                        // Clockwise needs one of the four threshold patterns above to favour row
                        // 1. For example, clockwise scores 80 and 60 (sum 140) against
                        // counter-clockwise 150 and 150 (sum 300) meet the first pattern: 140 >
                        // 120, 140 < 300 and 80 > 77.
                        clockwise = true;
                    }
                }
                else
                {
                    // Neither direction passes at both ends. Slot 2 is zeroed and valid stays
                    // false, so callers read 0 as the result for no decision.
                    angles[2] = 0;
                }

                // The chosen direction turns slot 2 from an end angle into a signed sweep of at
                // most one turn: −360 up to just below 0 for clockwise, just above 0 up to +360
                // for counter-clockwise.
                if (valid)
                {
                    if (clockwise)
                    {
                        if (angles[1] > angles[2])
                        {
                            // Clockwise without passing 0, e.g. start 100 and end 10 gives 10 −
                            // 100 = −90.
                            angles[2] = angles[2] - angles[1];
                        }
                        else
                        {
                            // Clockwise passing through 0, e.g. start 10 and end 100 gives 100 −
                            // 360 − 10 = −270. Equal angles give −360.
                            angles[2] = angles[2] - 360 - angles[1];
                        }
                    }
                    else
                    {
                        if (angles[1] < angles[2])
                        {
                            // Counter-clockwise without passing 0, e.g. start 10 and end 100 gives
                            // 90.
                            angles[2] = angles[2] - angles[1];
                        }
                        else
                        {
                            // Counter-clockwise through 0, e.g. start 100 and end 10 gives 10 +
                            // 360 − 100 = 270. Equal angles give +360.
                            angles[2] = angles[2] + 360 - angles[1];
                        }
                    }
                }
            }
            catch
            {
                // After a failure the angles come back as they stood when the exception hit, so
                // slot 2 may still hold a raw end angle.
                Common.Functions.errorManagement("There was a problem while calculating an arc surrounded by lines " + Common.Start.curFile_Global.fileName, "", 3000, true, true);
            }
            return angles;
        }

        public static double[] calculateArcAnglesTwoLines00(double[] circle, double[] firstCoords, double[] lastCoords, string[] firstLine, string[] secondLine)
        {
            // Makes the same decision as calculateArcAnglesTwoLines but from explicit data. circle
            // carries centre and radius in slots 1–3, and each neighbour comes as two point
            // strings in slots 1 and 2, parsed by valsInStraightString. No tempObject slot is read
            // here.
            double[] values = new double[5];
            try
            {
                values[1] = returnAngle(circle, firstCoords);
                values[2] = returnAngle(circle, lastCoords);

                double[] left_arc = returnPointOfCircle(values[1] - 1, circle);
                double[] right_arc = returnPointOfCircle(values[1] + 1, circle);

                //This is made to see better which arc direction is the better
                //if theres no arc surrounded by lines, we still need to know which arc direction to choose if theres any
                double[] point_first_line = Common.Functions.valsInStraightString(firstLine[1]), point_first_line2 = Common.Functions.valsInStraightString(firstLine[2]), point_first_line1 = point_first_line;
                // If the neighbour's first end matches the arc start on both x and y
                // (comparingSimilarVals at 0.999), its second end becomes the far point; otherwise
                // the first end is used. Only the first end is tested.
                if (Common.Functions.comparingSimilarVals(point_first_line[1], firstCoords[1], .999) && Common.Functions.comparingSimilarVals(point_first_line[2], firstCoords[2], .999))
                    point_first_line1 = point_first_line2;

                double[] point_last_line = Common.Functions.valsInStraightString(secondLine[1]), point_last_line2 = Common.Functions.valsInStraightString(secondLine[2]), point_last_line1 = point_last_line;
                // The same far-end choice for the neighbour at the arc's end.
                if (Common.Functions.comparingSimilarVals(point_last_line[1], lastCoords[1], .999) && Common.Functions.comparingSimilarVals(point_last_line[2], lastCoords[2], .999))
                    point_last_line1 = point_last_line2;

                // left_arc (start − 1) and right_arc (start + 1) fill the clockwise and
                // counter-clockwise probe parameters respectively.
                values = calculateArcAnglesTwoLines_calcs(firstCoords, left_arc, point_first_line1, values, circle, lastCoords, point_last_line1, right_arc);
            }
            catch
            {
                Common.Functions.errorManagement("There was a problem while calculating an arc surrounded by lines " + Common.Start.curFile_Global.fileName, "", 3000, true, true);
            }
            return values;
        }

        private static double isValid(double[] Coords, double[] arc_point, double[] line_point, double min_angle_allowed, double max_angle_allowed)
        {
            // Folds the angle at Coords between the rays to line_point and arc_point into 0–180,
            // and returns it only inside [min_angle_allowed, max_angle_allowed], otherwise 0. With
            // the minimum of 50 used by the callers, a real angle of 0 never passes, so 0 works as
            // the rejection mark. Example: line ray at 10° and probe ray at 350° give 340, which
            // folds to 20; that is below 50, so the result is 0.
            double[] arc_line_angles = new double[3];
            arc_line_angles[1] = returnAngle(Coords, line_point);
            arc_line_angles[2] = returnAngle(Coords, arc_point);

            double point_angle;
            point_angle = (Math.Abs(arc_line_angles[2] - arc_line_angles[1]));
            if (point_angle > 180)
            {
                point_angle = 360 - point_angle;
            }
            //Restriction 1:
            //Angle between the lines needs to be more than a certain amount, because a lot of them are more than 180; this reduces efectiveness
            //and angle has to be excesively big when its around 90 so it doesnt catch a lot of tangent lines; it has been tested that the angle 
            //that goes between the first line and the arc doesnt have to be less than 72 when its around 90 so it works
            //Restriction 2:
            //angle has to be less than certain amount because if the arc would be drawn it would cut the line before it it should draw
            if (point_angle < min_angle_allowed || point_angle > max_angle_allowed)
            {
                return 0;
            }
            else
            {
                return point_angle;
            }
        }

        private static double returnAngle(double[] center, double[] point)
        {
            // Gives the direction of point as seen from center, counter-clockwise from +x, moved
            // from Atan2's −180..180 range into 0..360. A point straight below the centre gives
            // −90, stored as 270. A point equal to the centre gives 0, because Atan2(0, 0) is 0.
            double angle;
            angle = (Math.Atan2(point[2] - center[2], point[1] - center[1]) * 180) / Math.PI;
            //returned angle from function atan is between -180 and 180
            //in .arc format angles go between 0 and 360; one we have one we need to adjust it to the other terms
            if (angle < 0)
            {
                angle = 360 + angle;
            }
            return angle;
        }

        private static double[] returnPointOfCircle(double angle, double[] circle)
        {
            // Gives the point on the circle at angle degrees, with circle[1] and circle[2] as the
            // centre and circle[3] as the radius. Angles such as −1 or 361 work because sine and
            // cosine repeat every turn. Example: centre (2,3), radius 4, angle 90 gives about
            // (2,7).
            double[] point = new double[3];
            point[1] = (Math.Cos((angle) * Math.PI / 180) * circle[3]) + circle[1];
            point[2] = (Math.Sin((angle) * Math.PI / 180) * circle[3]) + circle[2];
            return point;
        }

        private static double returnArcBetweenTwoPoints(double[] Coords, double[] arc_point, double[] line_point)
        {
            // Gives the same folded 0–180 angle as isValid but with no window, so small angles
            // pass through unchanged. correctionArcStraightArc compares the two probe directions
            // by these raw sizes.
            double[] arc_line_angles = new double[3];
            arc_line_angles[1] = returnAngle(Coords, line_point);
            arc_line_angles[2] = returnAngle(Coords, arc_point);
            double point_angle;
            point_angle = (Math.Abs(arc_line_angles[2] - arc_line_angles[1]));
            if (point_angle > 180)
            {
                point_angle = 360 - point_angle;
            }
            return point_angle;
        }

        private static double[] returnDifferentPoint(int cur_tempVar, double[] point, int globalIndex_line)
        {
            //returns the end of the given line which is not the one next to the given point
            double[] returnPoints = new double[3];
            // Finds the neighbour by its global index in the sorted list and takes its two ends:
            // rows 1 and 2 of straights, or rows 1 and 4 of splines, each an "x,y" string. The far
            // end goes into slots 1–2 and the closeness measure of the near end into slot 0.
            // correctionArcStraightArc compares that slot 0 to learn which arc end the line
            // touches.
            string[] stPoints = null, endPoints = null;
            double[] return_final;
            int localIndex_line;

            localIndex_line = XML.XMLObjects.Main.tempObject[cur_tempVar].sortedListObject1Indices[globalIndex_line];

            if (XML.XMLObjects.Main.tempObject[cur_tempVar].sortedListObject1Types[globalIndex_line] == Common.Variables.XMLObjectType1.straight)
            {
                // The split strings are read at positions 0 and 1, unlike the 1-based arrays
                // around them.
                stPoints = XML.XMLObjects.Main.tempObject[cur_tempVar].straights[localIndex_line, 1].Split(new char[] { ',' });
                endPoints = XML.XMLObjects.Main.tempObject[cur_tempVar].straights[localIndex_line, 2].Split(new char[] { ',' });
            }
            else if (XML.XMLObjects.Main.tempObject[cur_tempVar].sortedListObject1Types[globalIndex_line] == Common.Variables.XMLObjectType1.spline)
            {
                stPoints = XML.XMLObjects.Main.tempObject[cur_tempVar].splines[localIndex_line, 1].Split(new char[] { ',' });
                endPoints = XML.XMLObjects.Main.tempObject[cur_tempVar].splines[localIndex_line, 4].Split(new char[] { ',' });
            }

            if ((stPoints != null) && (endPoints != null))
            {
                double[] lineCoords = new double[5];

                lineCoords[1] = Common.Functions.convertToDouble(stPoints[0]);
                lineCoords[2] = Common.Functions.convertToDouble(stPoints[1]);
                lineCoords[3] = Common.Functions.convertToDouble(endPoints[0]);
                lineCoords[4] = Common.Functions.convertToDouble(endPoints[1]);

                return_final = lineCoords;

                // calculate which line end is closest to the given point and return the other one
                returnPoints[0] = Math.Abs(return_final[1] - point[1] + return_final[2] - point[2]);
                // Closeness is the absolute value of the x difference plus the y difference. For
                // example, end (4,1) against point (1,1) gives |3 + 0| = 3. A tie goes to the else
                // branch, which returns the first end as the far one.
                if (returnPoints[0] < Math.Abs(return_final[3] - point[1] + return_final[4] - point[2]))
                {
                    returnPoints[1] = return_final[3];
                    returnPoints[2] = return_final[4];
                }
                else
                {
                    // The second end is the nearer one here, so its measure replaces slot 0 and
                    // the first end is returned as the far point.
                    returnPoints[0] = Math.Abs(return_final[3] - point[1] + return_final[4] - point[2]);
                    returnPoints[1] = return_final[1];
                    returnPoints[2] = return_final[2];
                }
            }
            else

                returnPoints = null;

            return returnPoints;
        }

        //Corrections:
        /// <summary>
        /// performs possible corrections for the identified wrongly calculated arcs
        /// </summary>
        /// <param name="cur_tempVar"></param>
        /// <param name="old_tempVar"></param>
        /// <param name="surroundingArcsIndices"></param>
        public static void correctionArcs(int cur_tempVar, int old_tempVar, int[,] surroundingArcsIndices)
        {
            // Nothing happens without arcs. surroundingArcsIndices[mm, 1] and [mm, 2] are the
            // global indices, in old_tempVar's sorted list, of the pieces at either end of arc mm.
            // The sweeps themselves are read and written in cur_tempVar.
            if (ArcsBundle_variables.totArcs > 0)
            {
                int mm = 0;
                //wrongly calculated arcs can either be determined between three arcs or between two arcs and a line
                do
                {
                    // Arcs are numbered from 1, so mm is raised before use and runs 1..totArcs.
                    mm++;
                    //Adjust for those arcs whos surounded by 3 arcs
                    //There was a limitation because sometimes a line could have an index that was coincident with an arc
                    int index_for_origTempVar, index_for_oldTempVar;
                    // returnArcIndex gives an arc number 1..totArcs for a neighbour that is a
                    // circle found among the arcs, and −1 otherwise, so > 0 below means a known
                    // arc.
                    index_for_origTempVar = returnArcIndex(surroundingArcsIndices[mm, 1], old_tempVar);
                    index_for_oldTempVar = returnArcIndex(surroundingArcsIndices[mm, 2], old_tempVar);
                    if (index_for_origTempVar > 0 && index_for_oldTempVar > 0)
                    {
                        correctionThreeArcs(cur_tempVar, old_tempVar, mm, index_for_origTempVar, index_for_oldTempVar);
                    }
                    else if (index_for_origTempVar > 0 || index_for_oldTempVar > 0)
                    {
                        // Exactly one neighbour resolved to an arc. The correction is skipped when
                        // both neighbours are circles by type, which here means one of them was
                        // not found among the arcs.
                        if (!(XML.XMLObjects.Main.tempObject[old_tempVar].sortedListObject1Types[surroundingArcsIndices[mm, 1]] == Common.Variables.XMLObjectType1.circle &&
                             XML.XMLObjects.Main.tempObject[old_tempVar].sortedListObject1Types[surroundingArcsIndices[mm, 2]] == Common.Variables.XMLObjectType1.circle))
                        {
                            //Correction for those arcs that are surrounded by a straight line/polyline/spline
                            int index_arc_surr = surroundingArcsIndices[mm, 1];
                            int index_line_surr = surroundingArcsIndices[mm, 2];
                            // Makes index_arc_surr the neighbour that resolved to an arc and
                            // index_line_surr the other one.
                            if (index_for_oldTempVar > 0)
                            {
                                index_arc_surr = surroundingArcsIndices[mm, 2];
                                index_line_surr = surroundingArcsIndices[mm, 1];
                            }
                            // Saves the current sweep. If the correction yields a magnitude of 275
                            // or more, the saved value is put back and the correction runs again
                            // from it.
                            double incAngle = XML.XMLObjects.Main.tempObject[cur_tempVar].arcCircle_vals[mm, 5];
                            correctionArcStraightArc(cur_tempVar, old_tempVar, mm, index_arc_surr, index_line_surr, surroundingArcsIndices);
                            if (Math.Abs(XML.XMLObjects.Main.tempObject[cur_tempVar].arcCircle_vals[mm, 5]) >= 275)
                            {
                                XML.XMLObjects.Main.tempObject[cur_tempVar].arcCircle_vals[mm, 5] = incAngle;
                                correctionArcStraightArc(cur_tempVar, old_tempVar, mm, index_arc_surr, index_line_surr, surroundingArcsIndices);
                            }
                        }
                    }
                }
                while (mm < ArcsBundle_variables.totArcs);
            }
        }

        private static int returnArcIndex(int targetIndex, int curTempVar)
        {
            // A linear search for the first arc number whose associated_totGlobalIndex entry
            // equals the sorted-list entry of targetIndex in curTempVar; the target must also be
            // of type circle. Otherwise the loop runs to the end and −1 comes back, as it does
            // when totArcs is 0. Example: if the entry is 4 and associated_totGlobalIndex[3] is
            // the first 4, the result is 3.
            int index = -1;
            if (ArcsBundle_variables.totArcs > 0)
            {
                int arcCounter = 0;
                do
                {
                    arcCounter++;
                    if (ArcsBundle_variables.associated_totGlobalIndex[arcCounter] ==
                        XML.XMLObjects.Main.tempObject[curTempVar].sortedListObject1Indices[targetIndex] &&
                        XML.XMLObjects.Main.tempObject[curTempVar].sortedListObject1Types[targetIndex] == Common.Variables.XMLObjectType1.circle)
                    {
                        index = arcCounter;
                        break;
                    }
                }
                while (arcCounter < ArcsBundle_variables.totArcs);
            }
            //it could be that was located twice in case of a combining polyline. thats why theres a break
            return index;
        }

        private static void correctionArcStraightArc(int cur_tempVar, int old_tempVar, int arc_index, int index_circle_surrounding, int globalIndex_line, int[,] surrounding_arcs_indices)
        {
            //retuns the appropiate angle that goes from the start to the end point of the arc when theres a straight line surrounding it
            double[] arcData = returnArc(cur_tempVar, arc_index), surr_arc = returnArc(cur_tempVar, returnArcIndex(index_circle_surrounding, old_tempVar));
            // returnArc gives centre x, centre y, radius, start angle and signed sweep in slots
            // 1–5. The end angle is start plus sweep; for example, start 300 and sweep 90 give
            // 390, wrapped to 30.
            double endAngle_arcData = returnEndAngle(arcData[4], arcData[5]);
            double[] startPoint_arcData = returnPointOfCircle(arcData[4], arcData), endPoint_arcData = returnPointOfCircle(endAngle_arcData, arcData);

            double endAngle_arcSurr = returnEndAngle(surr_arc[4], surr_arc[5]);
            double[] startPoint_arcSurr = returnPointOfCircle(surr_arc[4], surr_arc), endPoint_arcSurr = returnPointOfCircle(endAngle_arcSurr, surr_arc);

            // Re-decides arc arc_index when one end meets the arc index_circle_surrounding and the
            // other meets the straight or spline globalIndex_line. The line end is judged against
            // the line's far point, and the arc end against a point a tenth of the way into the
            // neighbouring arc. globalIndex_line must be a straight or spline, since the result of
            // returnDifferentPoint is dereferenced without a null check.
            bool left_side = true;

            // The line's far point is taken once from each arc end. Slot 0 of each result tells
            // how close the line's near end is to that arc end, and the smaller value marks the
            // end the line touches.
            double[] point_line = returnDifferentPoint(old_tempVar, startPoint_arcData, globalIndex_line);

            double[] second_point_line = returnDifferentPoint(old_tempVar, endPoint_arcData, globalIndex_line);

            int similarPoint_toRefPoint;

            // The line touches the arc's end, not its start. left_side becomes false, the far
            // point measured from the end is kept, and the neighbouring arc is matched against the
            // arc start.
            if (point_line[0] > second_point_line[0])
            {
                left_side = false;
                point_line = second_point_line;
                similarPoint_toRefPoint = returnSimilarPoint(startPoint_arcData, startPoint_arcSurr, endPoint_arcSurr);
            }
            else
            {
                // The line is at the arc start, so the neighbouring arc is matched against the
                // arc's end.
                similarPoint_toRefPoint = returnSimilarPoint(endPoint_arcData, startPoint_arcSurr, endPoint_arcSurr);
            }

            double error_angle;
            // A step of 10% of the neighbour's sweep, signed to move from the shared end into the
            // neighbour. Example: a neighbour from 0 with sweep 90, shared at its end (90), gets
            // −9, giving 81°. With sweep −90 its end is 270 and the step stays +9, giving 279°.
            error_angle = Math.Abs(surr_arc[5] * .1);

            if (similarPoint_toRefPoint == 2 && surr_arc[5] > 0)
            {
                error_angle = -error_angle;
            }
            else if (similarPoint_toRefPoint == 1 && surr_arc[5] < 0)
            {
                error_angle = -error_angle;
            }

            double[] second_point_arcSurr;

            // Steps from the neighbour's start when that is the shared end, otherwise from its end
            // angle.
            if (similarPoint_toRefPoint == 1)
                second_point_arcSurr = returnPointOfCircle(surr_arc[4] + error_angle, surr_arc);//right_point
            else
            {
                second_point_arcSurr = returnPointOfCircle(endAngle_arcSurr + error_angle, surr_arc);//right_point
            }

            double[] left_arc, right_arc;
            double[,] refAngles = new double[3, 3];

            // Row 1 holds the clockwise probes (start − 1 and end + 1) and row 2 the
            // counter-clockwise ones (start + 1 and end − 1), as in
            // calculateArcAnglesTwoLines_calcs. Column 1 is the end touching the line and column 2
            // the end touching the neighbouring arc.
            if (left_side)
            {
                left_arc = returnPointOfCircle(arcData[4] - 1, arcData);
                right_arc = returnPointOfCircle(arcData[4] + 1, arcData);
                refAngles[1, 1] = returnArcBetweenTwoPoints(startPoint_arcData, left_arc, point_line);
                refAngles[2, 1] = returnArcBetweenTwoPoints(startPoint_arcData, right_arc, point_line);
                left_arc = returnPointOfCircle(endAngle_arcData + 1, arcData);
                right_arc = returnPointOfCircle(endAngle_arcData - 1, arcData);
                refAngles[1, 2] = returnArcBetweenTwoPoints(endPoint_arcData, left_arc, second_point_arcSurr);
                refAngles[2, 2] = returnArcBetweenTwoPoints(endPoint_arcData, right_arc, second_point_arcSurr);
            }
            else
            {
                // Uses the same probes with the two ends' roles swapped, so the columns keep their
                // meaning.
                left_arc = returnPointOfCircle(arcData[4] - 1, arcData);
                right_arc = returnPointOfCircle(arcData[4] + 1, arcData);
                refAngles[1, 2] = returnArcBetweenTwoPoints(startPoint_arcData, left_arc, second_point_arcSurr);
                refAngles[2, 2] = returnArcBetweenTwoPoints(startPoint_arcData, right_arc, second_point_arcSurr);
                left_arc = returnPointOfCircle(endAngle_arcData + 1, arcData);
                right_arc = returnPointOfCircle(endAngle_arcData - 1, arcData);
                refAngles[1, 1] = returnArcBetweenTwoPoints(endPoint_arcData, left_arc, point_line);
                refAngles[2, 1] = returnArcBetweenTwoPoints(endPoint_arcData, right_arc, point_line);
            }


            bool isClockwise;
            double incAngle, calcAngle;
            bool generate_value;
            int target;
            double[] angle_circleSurrounding;

            // Regroups column 1 (line) and column 2 (neighbouring arc) into the two pairs that
            // returnIsClockwise expects.
            double[] line_angles = new double[3];
            line_angles[1] = refAngles[1, 1];
            line_angles[2] = refAngles[2, 1];
            double[] arcSurr_angles = new double[3];
            arcSurr_angles[1] = refAngles[1, 2];
            arcSurr_angles[2] = refAngles[2, 2];

            // The neighbour's radius is passed so that a radius of 0 makes the neighbouring-arc
            // vote follow the line vote.
            isClockwise = returnIsClockwise(line_angles, arcSurr_angles, surr_arc[3]);

            // Gets the signed sweep for the chosen direction from the stored start and derived
            // end. For example, clockwise from 30 to 300 gives 300 − 360 − 30 = −90. A sweep of 0
            // leaves the stored value untouched.
            incAngle = returnIncAngle(isClockwise, arcData[4], endAngle_arcData);
            if (incAngle != 0)
            {
                generate_value = true;
                // A new sweep larger than the stored one and over half a turn is cross-checked
                // first. When the neighbour's arc number is above 1, correctionArcStraightArc2
                // recomputes the sweep from the cut points. If that result matches the stored
                // sweep to two decimals, the stored value is kept.
                if (Math.Abs(incAngle) > Math.Abs(arcData[5]) && (Math.Abs(incAngle) > 180))
                {
                    target = returnArcIndex(index_circle_surrounding, old_tempVar);
                    if (target > 1)
                    {
                        angle_circleSurrounding = correctionArcStraightArc2(cur_tempVar, old_tempVar, arc_index, target, point_line);
                        if (Math.Round(Math.Abs(angle_circleSurrounding[2]), 2) == Math.Round(Math.Abs(arcData[5]), 2))
                        {
                            generate_value = false;
                        }
                    }
                }
                if (generate_value)
                {
                    // Written into the current slot, so later arcs in the same correctionArcs pass
                    // read this updated sweep through returnArc when they use this arc as a
                    // neighbour.
                    XML.XMLObjects.Main.tempObject[cur_tempVar].arcCircle_vals[arc_index, 5] = incAngle;
                }
            }
        }

        private static double[] correctionArcStraightArc2(int cur_tempVar, int old_tempVar, int arc_index, int surrArc1Index, double[] otherPointLine)
        {
            // Recomputes the sweep of arc_index by treating the neighbouring arc as the straight
            // chord between its ends, and the line as running from otherPointLine to the arc's
            // other cut point. The sweep comes back in slot 2, which stays 0 when no end of the
            // neighbour meets the arc's cut points.
            double[] angle_arc = new double[3];

            double[] arcData, surr_arc;
            int spareTempVar;
            int globalIndex_line;
            double[,] cutPoints = new double[3, 3];
            double[] point_line;
            string[] linePoints;

            double[,] refAngles = new double[3, 3];
            int x = 1;
            double[] point_used;
            double[] arcPoints, second_point_used;
            string[] raPoints_string;

            arcData = returnArc(cur_tempVar, arc_index);

            surr_arc = returnArc(cur_tempVar, surrArc1Index);

            // spareTempVar is a slot past both working slots, so returnArcEnds00 has room that overlaps
            // neither of them.
            spareTempVar = cur_tempVar + 1;
            // For example, cur_tempVar 2 and old_tempVar 5 give 6; cur 5 and old 2 also give 6.
            if (old_tempVar > cur_tempVar)
            {
                spareTempVar = old_tempVar + 1;
            }
            // Reads the arc's first and second cut points from ArcsBundle_variables.cutPoints at
            // the arc's associated index, each parsed from its string into x and y.
            globalIndex_line = ArcsBundle_variables.associated_totGlobalIndex[arc_index];
            point_line = Common.Functions.valsInStraightString(ArcsBundle_variables.cutPoints[globalIndex_line, 1, 1]);
            cutPoints[1, 1] = point_line[1];
            cutPoints[1, 2] = point_line[2];
            point_line = Common.Functions.valsInStraightString(ArcsBundle_variables.cutPoints[globalIndex_line, 2, 1]);
            cutPoints[2, 1] = point_line[1];
            cutPoints[2, 2] = point_line[2];

            //The new ends are pretended, the original ones are the ones from the ArcsBundle_variables.cutPoints, the others are the ones which we artificially create
            //in this way we will perform aginst the inconveniences of having the reference angle in subprocedures
            linePoints = Common.Calcs.Arcs.returnArcEnds00(surr_arc, spareTempVar);

            // Despite its name, refAngles holds the neighbour's end coordinates, not angles: row 1
            // is the first end and row 2 the second.
            refAngles = new double[3, 3];
            point_line = Common.Functions.valsInStraightString(linePoints[1]);
            refAngles[1, 1] = point_line[1];
            refAngles[1, 2] = point_line[2];
            point_line = Common.Functions.valsInStraightString(linePoints[2]);
            refAngles[2, 1] = point_line[1];
            refAngles[2, 2] = point_line[2];

            bool right_cutPoint = false;
            point_used = new double[3];

            //Test for cut points and ends
            point_used[1] = refAngles[1, 1];
            // Matching order: first, either neighbour end against the first cut point, which makes
            // the second cut point the far one (x = 2). Failing that, only the neighbour's second
            // end against the second cut point, which makes the first cut point the far one (x =
            // 1). On a match, point_used holds the matching end.
            point_used[2] = refAngles[1, 2];
            if (Common.Functions.comparingSimilarVals(point_used[1], cutPoints[1, 1], .99) && Common.Functions.comparingSimilarVals(point_used[2], cutPoints[1, 2], .99))
            {
                right_cutPoint = true;
            }
            else
            {
                point_used[1] = refAngles[2, 1];
                point_used[2] = refAngles[2, 2];
                if (Common.Functions.comparingSimilarVals(point_used[1], cutPoints[1, 1], .99) && Common.Functions.comparingSimilarVals(point_used[2], cutPoints[1, 2], .99))
                {
                    right_cutPoint = true;
                }
            }
            x = 1;
            if (right_cutPoint)
            {
                x = 2;
            }
            else
            {
                point_used[1] = refAngles[2, 1];
                point_used[2] = refAngles[2, 2];
                if (Common.Functions.comparingSimilarVals(point_used[1], cutPoints[2, 1], .99) && Common.Functions.comparingSimilarVals(point_used[2], cutPoints[2, 2], .99))
                {
                    right_cutPoint = true;
                }
                x = 1;
            }

            //exception
            if (!right_cutPoint)
            {
                // No neighbour end sits on a cut point, so the method gives up with a sweep of 0.
                // The caller treats that as agreement only when the stored sweep also rounds to 0.
                return angle_arc;
            }

            //the angle has to be calculated with the cut point and NOT the end point
            second_point_used = new double[3];
            // The sweep is measured to the other cut point, not to the neighbour's other end.
            second_point_used[1] = cutPoints[x, 1];
            second_point_used[2] = cutPoints[x, 2];
            arcPoints = second_point_used;

            //build a new straight tpe (polyline or line) input							
            raPoints_string = new string[3];
            // Rebuilds the line as two "x,y" strings, otherPointLine and the far cut point.
            // calculateArcAnglesTwoLines00 then takes otherPointLine as the line's far end, unless
            // it coincides with the cut point.
            raPoints_string[1] = Common.Functions.convertDoubleToString(otherPointLine[1]) + ',' + Common.Functions.convertDoubleToString(otherPointLine[2]);
            raPoints_string[2] = Common.Functions.convertDoubleToString(arcPoints[1]) + ',' + Common.Functions.convertDoubleToString(arcPoints[2]);
            // The arc enters at the shared neighbour end and leaves at the far cut point; the
            // neighbour's two ends act as its first line.
            angle_arc = calculateArcAnglesTwoLines00(arcData, point_used, arcPoints, linePoints, raPoints_string);

            return angle_arc;
        }

        private static void correctionThreeArcs(int cur_tempVar, int old_tempVar, int arc_index, int surrArc1Index, int surrArc2Index)
        {
            // Re-decides arc arc_index when both its ends meet arcs, treating each neighbour as
            // the straight chord between its ends. A new sweep is written to
            // arcCircle_vals[arc_index, 5] only after several gates pass, and only when it is
            // nonzero and differs from the stored one.
            double[] arcData, surr_arc, surr_arc2;

            arcData = returnArc(cur_tempVar, arc_index);
            surr_arc = returnArc(cur_tempVar, surrArc1Index);
            surr_arc2 = returnArc(cur_tempVar, surrArc2Index);

            int spareTempVar = cur_tempVar + 1;
            if (old_tempVar > cur_tempVar)
            {
                spareTempVar = old_tempVar + 1;
            }

            // Three half circles in a row are left as they are, whichever way they turn.
            if (Common.Functions.comparingSimilarVals(Math.Abs(arcData[5]), 180, .985) && Common.Functions.comparingSimilarVals(Math.Abs(surr_arc[5]), 180, .985)
                && Common.Functions.comparingSimilarVals(Math.Abs(surr_arc2[5]), 180, .985))
            {
                return;
            }

            // Only an arc whose sweep is strictly larger than both neighbours' and not close to
            // either (comparingSimilarVals at 0.75) is reworked; for example, 300 against 90 and
            // 80 passes the size test.
            if ((Math.Abs(arcData[5]) > Math.Abs(surr_arc[5])) && (Math.Abs(arcData[5]) > Math.Abs(surr_arc2[5])))
            {
                if (!(Common.Functions.comparingSimilarVals(Math.Abs(arcData[5]), Math.Abs(surr_arc[5]), .75) ||
                     Common.Functions.comparingSimilarVals(Math.Abs(arcData[5]), Math.Abs(surr_arc2[5]), .75)))
                {
                    //ADDED THING TO GET ALSO THE LINES INDICES INTO ACCOUNT
                    int globalIndex_line;
                    double[,] cutPoints = new double[3, 3];
                    double[] point_line;
                    string[] linePoints, linePoints2;

                    // Reads the arc's cut points, first and second, parsed as in
                    // correctionArcStraightArc2.
                    globalIndex_line = ArcsBundle_variables.associated_totGlobalIndex[arc_index];
                    point_line = Common.Functions.valsInStraightString(ArcsBundle_variables.cutPoints[globalIndex_line, 1, 1]);
                    cutPoints[1, 1] = point_line[1];
                    cutPoints[1, 2] = point_line[2];
                    point_line = Common.Functions.valsInStraightString(ArcsBundle_variables.cutPoints[globalIndex_line, 2, 1]);
                    cutPoints[2, 1] = point_line[1];
                    cutPoints[2, 2] = point_line[2];

                    //The new ends are pretended, the original ones are the ones from the ArcsBundle_variables.cutPoints, the others are the ones which we artificially create
                    //in this way we will preform aginst the inconveniences of having the reference angle in subprocedures
                    linePoints = Common.Calcs.Arcs.returnArcEnds00(surr_arc, spareTempVar);
                    linePoints2 = Common.Calcs.Arcs.returnArcEnds00(surr_arc2, spareTempVar);

                    double[,] refAngles = new double[3, 3];
                    double[,] refAngles2 = new double[3, 3];

                    // refAngles and refAngles2 hold the end coordinates of the first and second
                    // neighbour, one row per end, not angles.
                    point_line = Common.Functions.valsInStraightString(linePoints[1]);
                    refAngles[1, 1] = point_line[1];
                    refAngles[1, 2] = point_line[2];
                    point_line = Common.Functions.valsInStraightString(linePoints[2]);
                    refAngles[2, 1] = point_line[1];
                    refAngles[2, 2] = point_line[2];

                    point_line = Common.Functions.valsInStraightString(linePoints2[1]);
                    refAngles2[1, 1] = point_line[1];
                    refAngles2[1, 2] = point_line[2];
                    point_line = Common.Functions.valsInStraightString(linePoints2[2]);
                    refAngles2[2, 1] = point_line[1];
                    refAngles2[2, 2] = point_line[2];

                    bool right_cutPoint = false;
                    int why = 1;
                    double[] point_used = new double[3];

                    // The first neighbour must touch a cut point, found in the same order as in
                    // correctionArcStraightArc2. why then names the other cut point: 2 after a
                    // match with the first cut point, 1 after a match with the second.
                    point_used[1] = refAngles[1, 1];
                    point_used[2] = refAngles[1, 2];
                    if (Common.Functions.comparingSimilarVals(point_used[1], cutPoints[1, 1], .99) && Common.Functions.comparingSimilarVals(point_used[2], cutPoints[1, 2], .99))
                    {
                        right_cutPoint = true;
                    }
                    else
                    {
                        point_used[1] = refAngles[2, 1];
                        point_used[2] = refAngles[2, 2];
                        if (Common.Functions.comparingSimilarVals(point_used[1], cutPoints[1, 1], .99) && Common.Functions.comparingSimilarVals(point_used[2], cutPoints[1, 2], .99))
                        {
                            right_cutPoint = true;
                        }
                    }
                    why = 1;
                    if (right_cutPoint)
                    {
                        why = 2;
                    }
                    else
                    {
                        point_used[1] = refAngles[2, 1];
                        point_used[2] = refAngles[2, 2];
                        if (Common.Functions.comparingSimilarVals(point_used[1], cutPoints[2, 1], .99) && Common.Functions.comparingSimilarVals(point_used[2], cutPoints[2, 2], .99))
                        {
                            right_cutPoint = true;
                        }
                        why = 1;
                    }
                    //exception
                    if (!right_cutPoint)
                    {
                        return;
                    }
                    // The second neighbour must touch the other cut point, cutPoints[why], at
                    // either of its ends; on success point_used2 holds that end.
                    right_cutPoint = false;
                    double[] point_used2;
                    point_used2 = new double[3];
                    point_used2[1] = refAngles2[1, 1];
                    point_used2[2] = refAngles2[1, 2];
                    if (Common.Functions.comparingSimilarVals(point_used2[1], cutPoints[why, 1], .99) && Common.Functions.comparingSimilarVals(point_used2[2], cutPoints[why, 2], .99))
                        right_cutPoint = true;
                    else
                    {
                        point_used2[1] = refAngles2[2, 1];
                        point_used2[2] = refAngles2[2, 2];
                        if (Common.Functions.comparingSimilarVals(point_used2[1], cutPoints[why, 1], .99) && Common.Functions.comparingSimilarVals(point_used2[2], cutPoints[why, 2], .99))
                            right_cutPoint = true;
                    }
                    //exception
                    if (!right_cutPoint)
                    {
                        return;
                    }


                    //assigning to original temp the appropiate values of arcData
                    XML.Running.Current_OBJECT.restart(spareTempVar);
                    // The spare slot, just restarted, is filled with this arc as circle 1 and the
                    // two neighbour chords as straights 1 and 2, and sortedListObject1Indices[1]
                    // points to row 1.
                    XML.XMLObjects.Main.tempObject[spareTempVar].circles[1, 1] = arcData[1];
                    XML.XMLObjects.Main.tempObject[spareTempVar].circles[1, 2] = arcData[2];
                    XML.XMLObjects.Main.tempObject[spareTempVar].circles[1, 3] = arcData[3];
                    //assigning to original temp the appropiate values of the lines surrounding arcData
                    XML.XMLObjects.Main.tempObject[spareTempVar].straights[1, 1] = linePoints[1];
                    XML.XMLObjects.Main.tempObject[spareTempVar].straights[1, 2] = linePoints[2];
                    XML.XMLObjects.Main.tempObject[spareTempVar].straights[2, 1] = linePoints2[1];
                    XML.XMLObjects.Main.tempObject[spareTempVar].straights[2, 2] = linePoints2[2];
                    XML.XMLObjects.Main.tempObject[spareTempVar].sortedListObject1Indices[1] = 1;
                    // The arc runs from the first neighbour's touching end to the second's, and
                    // each neighbour's chord supplies the far point on its side.
                    double[] angle_circle = calculateArcAnglesTwoLines00(arcData, point_used, point_used2, linePoints, linePoints2);
                    // A result of 0 means no direction passed at both ends, so the stored sweep is
                    // kept; an identical value needs no write.
                    if (angle_circle[2] != 0 && angle_circle[2] != arcData[5])
                    {
                        XML.XMLObjects.Main.tempObject[cur_tempVar].arcCircle_vals[arc_index, 5] = angle_circle[2];
                    }
                }
            }
        }

        private static bool returnIsClockwise(double[] return_angles1, double[] return_angles2, double radio_circle)
        {
            // Each pair holds the clockwise probe's angle in slot 1 and the counter-clockwise
            // probe's angle in slot 2. Within a pair, a probe below 30% of the pair's sum loses;
            // failing that, clockwise needs the larger score above half the sum, and
            // counter-clockwise is the default. Example: 20 and 160 sum to 180, and 20 < 54, so
            // counter-clockwise.
            bool clockwise = false;

            bool aux_clockwise = false;

            if (return_angles1[1] < ((return_angles1[1] + return_angles1[2]) * .3))
            {
                clockwise = false;
            }
            else if (return_angles1[2] < ((return_angles1[1] + return_angles1[2]) * .3))
            {
                clockwise = true;
            }
            else if (return_angles1[1] > return_angles1[2] && return_angles1[1] > ((return_angles1[1] + return_angles1[2]) * .5))
            {
                clockwise = true;
            }

            // With radius 0 the second pair is ignored; otherwise it casts its own vote by the
            // same rules.
            if (radio_circle == 0)
            {
                aux_clockwise = clockwise;
            }
            else if (return_angles2[1] < ((return_angles2[1] + return_angles2[2]) * .3))
            {
                aux_clockwise = false;
            }
            else if (return_angles2[2] < ((return_angles2[1] + return_angles2[2]) * .3))
            {
                aux_clockwise = true;
            }
            else if (return_angles2[1] > return_angles2[2] && return_angles2[1] > ((return_angles2[1] + return_angles2[2]) * .5))
            {
                aux_clockwise = true;
            }

            // On disagreement, the pair with the lower smaller score decides. Example: line pair
            // 70/110 votes counter-clockwise and arc pair 170/10 votes clockwise; 70 > 10, so
            // clockwise.
            if ((aux_clockwise != clockwise) && (Math.Min(return_angles1[1], return_angles1[2]) > Math.Min(return_angles2[1], return_angles2[2])))
            {
                clockwise = aux_clockwise;
            }

            return clockwise;
        }

        private static double returnEndAngle(double start_angle, double inc_angle)
        {
            // Adds the signed sweep to the start and wraps once by 360: 300 + 90 gives 30, and 20
            // − 90 gives 290. Exactly 360 is not wrapped, and at most one turn is added or
            // removed.
            double end_angle = start_angle + inc_angle;
            if (end_angle > 360)
            {
                end_angle = end_angle - 360;

            }
            else if (end_angle < 0)
            {
                end_angle = end_angle + 360;
            }
            return end_angle;
        }

        private static double returnIncAngle(bool clockwise, double start_angle, double end_angle)
        {
            //returns the angle that goes between the ends of the arc depending on the clockwise
            double incAngle = 0;
            //They all start and end at 0; it is important to see that inc angle returned can be negative
            if (clockwise)
            {
                // Uses the same arithmetic as the end of calculateArcAnglesTwoLines_calcs.
                // Clockwise from 30 to 300 gives −90, counter-clockwise from 300 to 30 gives 90,
                // and equal angles give −360 or +360.
                if (start_angle > end_angle)
                {
                    incAngle = end_angle - start_angle;
                }
                else
                {
                    incAngle = end_angle - 360 - start_angle;
                }
            }
            else
            {
                if (start_angle < end_angle)
                {
                    incAngle = end_angle - start_angle;
                }
                else
                {
                    incAngle = end_angle + 360 - start_angle;
                }
            }
            return incAngle;
        }

        private static double[] returnArc(int cur_tempVar, int index)
        {
            // Copies row index of arcCircle_vals into slots 1–5: centre x, centre y, radius, start
            // angle and signed sweep. The copy can be passed to returnPointOfCircle as a circle,
            // and slots 4 and 5 are read by the callers.
            double[] return_arc = new double[6];
            return_arc[1] = XML.XMLObjects.Main.tempObject[cur_tempVar].arcCircle_vals[index, 1];
            return_arc[2] = XML.XMLObjects.Main.tempObject[cur_tempVar].arcCircle_vals[index, 2];
            return_arc[3] = XML.XMLObjects.Main.tempObject[cur_tempVar].arcCircle_vals[index, 3];
            return_arc[4] = XML.XMLObjects.Main.tempObject[cur_tempVar].arcCircle_vals[index, 4];
            return_arc[5] = XML.XMLObjects.Main.tempObject[cur_tempVar].arcCircle_vals[index, 5];
            return return_arc;
        }

        private static int returnSimilarPoint(double[] ref_point, double[] point1, double[] point2)
        {
            // Returns 1 when point1 is nearer ref_point than point2 by the same |dx + dy| measure
            // as returnDifferentPoint, and 2 otherwise, so ties go to point2.
            double value_returned = Math.Abs((ref_point[1] - point1[1] + ref_point[2] - point1[2]));
            double value_returned2 = Math.Abs((ref_point[1] - point2[1] + ref_point[2] - point2[2]));
            if (value_returned < value_returned2)
            {
                return 1;
            }
            else
            {
                return 2;
            }
        }
    }
}
