using System;

namespace GartaTia.Revolve
{
    /// <summary>
    /// Helpers of the revolve analysis. The pre-values (curFile_XML.revolvePreVals*) hold one
    /// circle each: centre X and Y in coords columns 1 and 2, radius in column 3 and its height in
    /// revolvePreValsHeight. Radius and height lists are returned 1-based with the count in
    /// element 0. Profile rows are 1-based: column 0 "4" for an arc, else a straight whose columns
    /// 1 and 2 hold the "radius,height" start and end points.
    /// </summary>
    class Functions
    {
        #region Pre-values

        /// <summary>
        /// Distinct heights of the valid pre-values. Without rawHeights, a negative height is only
        /// kept when markValidNegativeHeights flagged it as right (no positive twin at another
        /// radius); with rawHeights every stored height is kept.
        /// </summary>
        public static double[] getAllValidHeights(bool rawHeights)
        {
            double[] heights = new double[XML.XMLObjects.Main.curFile_XML.revolvePreValsCount + 1];
            int count = 0;
            for (int i = 1; i <= XML.XMLObjects.Main.curFile_XML.revolvePreValsCount; i++)
            {
                if (preValIsValid(i, rawHeights))
                {
                    double height = XML.XMLObjects.Main.curFile_XML.revolvePreValsHeight[i];
                    if (!valueAlreadyStored(height, heights, count))
                    {
                        count++;
                        heights[count] = height;
                    }
                }
            }
            heights[0] = count;
            return heights;
        }

        /// <summary>
        /// Distinct radii of the valid pre-values.
        /// </summary>
        public static double[] getAllValidRadii()
        {
            double[] radii = new double[XML.XMLObjects.Main.curFile_XML.revolvePreValsCount + 1];
            int count = 0;
            for (int i = 1; i <= XML.XMLObjects.Main.curFile_XML.revolvePreValsCount; i++)
            {
                if (XML.XMLObjects.Main.curFile_XML.revolvePreValsAreValid[i])
                {
                    double radius = XML.XMLObjects.Main.curFile_XML.revolvePreValsCoords[i, 3];
                    if (!valueAlreadyStored(radius, radii, count))
                    {
                        count++;
                        radii[count] = radius;
                    }
                }
            }
            radii[0] = count;
            return radii;
        }

        /// <summary>
        /// Distinct radii, ascending, of the valid pre-values at this height (matched to 3
        /// decimals). negativeHeightsCase accepts the pre-values of the raw heights as well (see
        /// getAllValidHeights). The order is the same going up and going down (radiusIsExternal
        /// takes element 1 as the smaller radius either way); the callers sort where the
        /// direction matters.
        /// </summary>
        public static double[] getRadiiGivenHeight(double height, bool goingUp, bool negativeHeightsCase)
        {
            double[] radii = new double[XML.XMLObjects.Main.curFile_XML.revolvePreValsCount + 1];
            int count = 0;
            for (int i = 1; i <= XML.XMLObjects.Main.curFile_XML.revolvePreValsCount; i++)
            {
                if (preValIsValid(i, negativeHeightsCase) && Math.Round(XML.XMLObjects.Main.curFile_XML.revolvePreValsHeight[i], 3) == Math.Round(height, 3))
                {
                    double radius = XML.XMLObjects.Main.curFile_XML.revolvePreValsCoords[i, 3];
                    if (!valueAlreadyStored(radius, radii, count))
                    {
                        count++;
                        radii[count] = radius;
                    }
                }
            }

            // At least two slots: the callers read element 1 in do-while loops before comparing
            // with the count.
            double[] output = new double[2];
            if (count > 0)
            {
                output = Common.Functions.orderAscendently(radii, count, true);
            }
            output[0] = count;
            return output;
        }

        /// <summary>
        /// Index of the first pre-value with this radius and absolute height (3 decimals), as
        /// Old.Main.determineOriginalIndices matches them; 0 when there is none.
        /// </summary>
        public static int determineOriginalIndexFromVals(double radius, double height)
        {
            for (int i = 1; i <= XML.XMLObjects.Main.curFile_XML.revolvePreValsCount; i++)
            {
                if (Math.Round(XML.XMLObjects.Main.curFile_XML.revolvePreValsCoords[i, 3], 3) == Math.Round(radius, 3) &&
                    Math.Round(Math.Abs(XML.XMLObjects.Main.curFile_XML.revolvePreValsHeight[i]), 3) == Math.Round(Math.Abs(height), 3))
                {
                    return i;
                }
            }
            return 0;
        }

        private static bool preValIsValid(int index, bool rawHeights)
        {
            if (!XML.XMLObjects.Main.curFile_XML.revolvePreValsAreValid[index])
            {
                return false;
            }
            return rawHeights || XML.XMLObjects.Main.curFile_XML.revolvePreValsHeight[index] >= 0 || XML.XMLObjects.Main.curRevolve_XML.revolveCalcsRightNegativeHeight[index];
        }

        private static bool valueAlreadyStored(double value, double[] values, int count)
        {
            for (int i = 1; i <= count; i++)
            {
                if (Math.Round(values[i], 3) == Math.Round(value, 3))
                {
                    return true;
                }
            }
            return false;
        }

        #endregion

        #region Sorted heights

        /// <summary>
        /// Radii stored for row heightIndex of revolveCalcsSortComplex. The array is exactly count +
        /// 1 long, so a row without radii gives { 0 }.
        /// </summary>
        public static double[] getComplexRadiiFromHeight(int heightIndex)
        {
            int count = XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexLocal[heightIndex];
            double[] radii = new double[count + 1];
            radii[0] = count;
            for (int i = 1; i <= count; i++)
            {
                radii[i] = XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplex[heightIndex, i];
            }
            return radii;
        }

        /// <summary>
        /// Mean gap between consecutive distinct absolute heights of revolveCalcsSortComplex; 0
        /// with fewer than two heights.
        /// </summary>
        public static void calculateAverHeightsVariation()
        {
            XML.XMLObjects.Main.curRevolve_XML.revolveCalcsAverHeightsVariation = 0;
            int tot = XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexTot;
            double[] heights = new double[tot + 1];
            int count = 0;
            for (int i = 1; i <= tot; i++)
            {
                double height = Math.Abs(XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplex[i, 0]);
                if (!valueAlreadyStored(height, heights, count))
                {
                    count++;
                    heights[count] = height;
                }
            }

            if (count >= 2)
            {
                heights = Common.Functions.orderAscendently(heights, count, true);
                XML.XMLObjects.Main.curRevolve_XML.revolveCalcsAverHeightsVariation = (heights[count] - heights[1]) / (count - 1);
            }
        }

        #endregion

        #region Profile generation

        /// <summary>
        /// Turning point of the profile: the points traced so far (going up) give the going-up
        /// radii (distinct, without the axis radius 0) and the average radius and height of those
        /// points.
        /// </summary>
        public static void updateGoingUpVals(string[,] revolveProfile)
        {
            double[] radii = new double[2 * revolveProfile.GetLength(0) + 1];
            int count = 0;
            double sumRadii = 0;
            double sumHeights = 0;
            int points = 0;
            for (int row = 1; row < revolveProfile.GetLength(0); row++)
            {
                if (revolveProfile[row, 1] == null)
                {
                    break;
                }
                for (int col = 1; col <= 2; col++)
                {
                    double[] vals = radiusHeightFromRevolveProfile(revolveProfile, row, col);
                    if (vals[0] > 0)
                    {
                        sumRadii = sumRadii + vals[0];
                        sumHeights = sumHeights + vals[1];
                        points++;
                        if (!valueAlreadyStored(vals[0], radii, count))
                        {
                            count++;
                            radii[count] = vals[0];
                        }
                    }
                }
            }

            XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexGoingUpRadiiCount = count;
            for (int i = 1; i <= count; i++)
            {
                XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexGoingUpRadii[i] = radii[i];
            }
            if (points > 0)
            {
                XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexGoingUpAverRadii = sumRadii / points;
                XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexGoingUpAverHeights = sumHeights / points;
            }
        }

        /// <summary>
        /// Keeps, in the same order, the radii that are real circles at this height: a positive
        /// radius with a pre-value at the absolute height. Element 0 is the number kept and the
        /// array is that number + 1 long.
        /// </summary>
        public static double[] checkValidityGoingDown(double[] radii, int noRadii, double height)
        {
            double[] valid = new double[noRadii + 1];
            int count = 0;
            for (int i = 1; i <= noRadii; i++)
            {
                if (radii[i] > 0 && determineOriginalIndexFromVals(radii[i], height) > 0)
                {
                    count++;
                    valid[count] = radii[i];
                }
            }

            double[] output = new double[count + 1];
            Array.Copy(valid, output, count + 1);
            output[0] = count;
            return output;
        }

        /// <summary>
        /// Adds the next point of the profile: the current row, which starts at its column 1 (or at
        /// coordsToAdd when that is empty), ends at (currentRadius, currentHeight) and a new row is
        /// due. When the point equals the start, nothing is written and the previous row stays the
        /// last one. Row 0 hands back column 0 the last point, column 1 the last row written and
        /// column 2 the frustum height to reuse for this height.
        /// </summary>
        public static string[,] updatingBitInformation(string[,] revolveBoundaryProfileAttributes, bool firstRound, double auxAverRadius, double currentRadius, double lastRadiusFound,
            double currentHeight, double lastHeightFound, double biggerRadius, double smallerRadius, string coordsToAdd, int gridRow, int gridColumn, bool negativeAreaChecker, int noRadii,
            double[] lastSortedRadiusArray, int heightIndex, double maxProfileRadius, double[] sortedRadiusArray, double lastFrustrumRadiusBelow, double lastFrustrumHeightBelow,
            bool downstairStepAdded)
        {
            string startPoint = revolveBoundaryProfileAttributes[gridRow, 1];
            if (startPoint == null || !startPoint.Contains(","))
            {
                startPoint = coordsToAdd;
                revolveBoundaryProfileAttributes[gridRow, 1] = coordsToAdd;
            }
            string newPoint = Common.Functions.convertDoubleToString(currentRadius) + "," + Common.Functions.convertDoubleToString(currentHeight);

            int lastRow = gridRow;
            string lastPoint = newPoint;
            if (startPoint == newPoint)
            {
                lastRow = gridRow - 1;
                lastPoint = startPoint;
            }
            else
            {
                revolveBoundaryProfileAttributes[gridRow, gridColumn] = newPoint;
            }

            revolveBoundaryProfileAttributes[0, 0] = lastPoint;
            revolveBoundaryProfileAttributes[0, 1] = lastRow.ToString();
            revolveBoundaryProfileAttributes[0, 2] = Common.Functions.convertDoubleToString(lastFrustrumHeightBelow);

            return revolveBoundaryProfileAttributes;
        }

        #endregion

        #region Profile analysis

        /// <summary>
        /// { radius, height } of the start (kind 1) or end (kind 2) point of a row; { -1, -1 } when
        /// the row is an arc, out of range or has no such point.
        /// </summary>
        public static double[] radiusHeightFromRevolveProfile(string[,] revolveProfile, int pos, int kind)
        {
            double[] vals = new double[] { -1, -1 };
            if (pos >= 1 && pos < revolveProfile.GetLength(0) && revolveProfile[pos, 0] != "4" && revolveProfile[pos, kind] != null && revolveProfile[pos, kind].Contains(","))
            {
                string[] split = revolveProfile[pos, kind].Split(',');
                vals[0] = Common.Functions.convertToDouble(split[0].Trim());
                vals[1] = Common.Functions.convertToDouble(split[1].Trim());
            }
            return vals;
        }

        /// <summary>
        /// A row is part of the profile when both its columns 1 and 2 hold something; row 0 holds
        /// the extents, not a segment.
        /// </summary>
        public static bool curProfilePosIsValid(string[,] revolveProfile, int pos)
        {
            return pos >= 1 && pos < revolveProfile.GetLength(0) && !String.IsNullOrEmpty(revolveProfile[pos, 1]) && !String.IsNullOrEmpty(revolveProfile[pos, 2]);
        }

        /// <summary>
        /// Sets Main.lastPos1 to the last row of the profile (0 when row 1 is not valid).
        /// </summary>
        public static void calculateLastPos1(string[,] revolveProfile)
        {
            int pos = 0;
            while (curProfilePosIsValid(revolveProfile, pos + 1))
            {
                pos++;
            }
            Main.lastPos1 = pos;
        }

        /// <summary>
        /// The last row ends where the closing row starts (the base point). Going back from there
        /// noPoints points (arcs are not points), this returns the row ending at that point, or
        /// earlier the first row ending at the maximum height, where the way down begins; 9999
        /// therefore gives that top row. 0 when the profile runs out first. Main.lastPos1 is
        /// updated first.
        /// </summary>
        public static int pos1CountFromEnd(string[,] revolveProfile, int noPoints)
        {
            calculateLastPos1(revolveProfile);
            int pos = Main.lastPos1 - 1;
            int count = 0;
            while (pos >= 1)
            {
                if (revolveProfile[pos, 0] != "4")
                {
                    double[] vals = radiusHeightFromRevolveProfile(revolveProfile, pos, 2);
                    if (count == noPoints || Common.Functions.comparingSimilarVals(vals[1], Math.Abs(XML.XMLObjects.Main.curFile_XML.revolvePreValsMaxHeight), 0.99))
                    {
                        return pos;
                    }
                    count++;
                }
                pos--;
            }
            return 0;
        }

        /// <summary>
        /// The row ending at the base corner: among the rows before the closing one, the end point
        /// with the lowest height and, at that height, the biggest radius. 0 when there is none.
        /// </summary>
        public static int getPos1Base(string[,] revolveProfile)
        {
            calculateLastPos1(revolveProfile);
            int basePos = 0;
            double baseRadius = 0;
            double baseHeight = 0;
            for (int pos = Main.lastPos1 - 1; pos >= 1; pos--)
            {
                double[] vals = radiusHeightFromRevolveProfile(revolveProfile, pos, 2);
                if (vals[0] >= 0 && vals[1] >= 0)
                {
                    bool sameHeight = basePos > 0 && Common.Functions.comparingSimilarVals(vals[1], baseHeight, 0.99);
                    if (basePos == 0 || (!sameHeight && vals[1] < baseHeight) || (sameHeight && vals[0] > baseRadius))
                    {
                        basePos = pos;
                        baseRadius = vals[0];
                        baseHeight = vals[1];
                    }
                }
            }
            return basePos;
        }

        /// <summary>
        /// From the end point of row pos, the occurrence-th row (forwards or backwards, arcs
        /// skipped) whose end point has another height (diffHeight) or another radius, compared at
        /// 0.99 as the callers compare. 0 when the profile ends first.
        /// </summary>
        public static int diffRadiusHeightFromPoint(string[,] revolveProfile, int pos, bool diffHeight, int occurrence = 1, bool forwards = true)
        {
            double[] refVals = radiusHeightFromRevolveProfile(revolveProfile, pos, 2);
            int index = diffHeight ? 1 : 0;
            int step = forwards ? 1 : -1;
            int found = 0;
            int curPos = pos + step;
            while (curProfilePosIsValid(revolveProfile, curPos))
            {
                if (revolveProfile[curPos, 0] != "4")
                {
                    double[] vals = radiusHeightFromRevolveProfile(revolveProfile, curPos, 2);
                    if (!Common.Functions.comparingSimilarVals(vals[index], refVals[index], 0.99))
                    {
                        found++;
                        if (found == occurrence)
                        {
                            return curPos;
                        }
                    }
                }
                curPos = curPos + step;
            }
            return 0;
        }

        /// <summary>
        /// Mean radial change of the straight rows that change radius; 0 when none does.
        /// </summary>
        public static void calculateAverRadiiVariation(string[,] revolveProfile)
        {
            double sum = 0;
            int count = 0;
            int pos = 1;
            while (curProfilePosIsValid(revolveProfile, pos))
            {
                double[] start = radiusHeightFromRevolveProfile(revolveProfile, pos, 1);
                double[] end = radiusHeightFromRevolveProfile(revolveProfile, pos, 2);
                if (start[0] >= 0 && end[0] >= 0 && start[0] != end[0])
                {
                    sum = sum + Math.Abs(end[0] - start[0]);
                    count++;
                }
                pos++;
            }
            XML.XMLObjects.Main.curRevolve_XML.revolveCalcsAverRadiiVariation = 0;
            if (count > 0)
            {
                XML.XMLObjects.Main.curRevolve_XML.revolveCalcsAverRadiiVariation = sum / count;
            }
        }

        /// <summary>
        /// Distinct radii of the profile points into revolveCalcsRadiiInProfile (1-based) with
        /// their count, maximum and minimum. An unreadable profile abandons the file.
        /// </summary>
        public static void retrievingAllRadiiProfile(string[,] revolveProfile)
        {
            try
            {
                int count = 0;
                double maxVal = 0;
                double minVal = 0;
                int pos = 1;
                while (curProfilePosIsValid(revolveProfile, pos))
                {
                    for (int kind = 1; kind <= 2; kind++)
                    {
                        double[] vals = radiusHeightFromRevolveProfile(revolveProfile, pos, kind);
                        if (vals[0] >= 0 && !valueAlreadyStored(vals[0], XML.XMLObjects.Main.curRevolve_XML.revolveCalcsRadiiInProfile, count))
                        {
                            count++;
                            XML.XMLObjects.Main.curRevolve_XML.revolveCalcsRadiiInProfile[count] = vals[0];
                            if (count == 1 || vals[0] > maxVal)
                            {
                                maxVal = vals[0];
                            }
                            if (count == 1 || vals[0] < minVal)
                            {
                                minVal = vals[0];
                            }
                        }
                    }
                    pos++;
                }
                XML.XMLObjects.Main.curRevolve_XML.revolveCalcsRadiiInProfileCount = count;
                XML.XMLObjects.Main.curRevolve_XML.revolveCalcsRadiiInProfileMaxVal = maxVal;
                XML.XMLObjects.Main.curRevolve_XML.revolveCalcsRadiiInProfileMinVal = minVal;
            }
            catch
            {
                Common.Functions.errorManagement("There was an error while retrieving the radii of the REVOLVE profile in file " + Common.Start.curFile_Global.fileName, "", 3000, true, true);
            }
        }

        /// <summary>
        /// For each radius of revolveCalcsRadiiInProfile, the highest profile point with it:
        /// revolveCalcsAllRadiiPlusMaxHeight[i, 1] is the radius and [i, 2] that height.
        /// </summary>
        public static void determineMaxHeightToEachRadius(string[,] revolveProfile)
        {
            try
            {
                int count = XML.XMLObjects.Main.curRevolve_XML.revolveCalcsRadiiInProfileCount;
                for (int i = 1; i <= count; i++)
                {
                    double radius = XML.XMLObjects.Main.curRevolve_XML.revolveCalcsRadiiInProfile[i];
                    double maxHeight = 0;
                    int pos = 1;
                    while (curProfilePosIsValid(revolveProfile, pos))
                    {
                        for (int kind = 1; kind <= 2; kind++)
                        {
                            double[] vals = radiusHeightFromRevolveProfile(revolveProfile, pos, kind);
                            if (Math.Round(vals[0], 3) == Math.Round(radius, 3) && vals[1] > maxHeight)
                            {
                                maxHeight = vals[1];
                            }
                        }
                        pos++;
                    }
                    XML.XMLObjects.Main.curRevolve_XML.revolveCalcsAllRadiiPlusMaxHeight[i, 1] = radius;
                    XML.XMLObjects.Main.curRevolve_XML.revolveCalcsAllRadiiPlusMaxHeight[i, 2] = maxHeight;
                }
                XML.XMLObjects.Main.curRevolve_XML.revolveCalcsAllRadiiPlusMaxCount = count;
            }
            catch
            {
                Common.Functions.errorManagement("There was an error while calculating the heights of the REVOLVE profile radii in file " + Common.Start.curFile_Global.fileName, "", 3000, true, true);
            }
        }

        #endregion

        #region Objects around the revolve

        /// <summary>
        /// Non-concentric case: the pre-values whose centre is not the common centre found by
        /// GartaTia.Main (0.985, as that check) are taken out of the pre-values, so that every
        /// step of the profile sees the concentric circles only. Their XML objects stay.
        /// </summary>
        public static void preliminaryActionsUnconcentricElements(int tempVar)
        {
            XML.Running.Current_FILE_XML curFile = XML.XMLObjects.Main.curFile_XML;
            int count = 0;
            for (int i = 1; i <= curFile.revolvePreValsCount; i++)
            {
                if (isCentred(curFile.revolvePreValsCoords[i, 1], curFile.revolvePreValsCoords[i, 2]))
                {
                    count++;
                    for (int j = 0; j < curFile.revolvePreValsCoords.GetLength(1); j++)
                    {
                        curFile.revolvePreValsCoords[count, j] = curFile.revolvePreValsCoords[i, j];
                        curFile.revolvePreValsFurther[count, j] = curFile.revolvePreValsFurther[i, j];
                    }
                    curFile.revolvePreValsHeight[count] = curFile.revolvePreValsHeight[i];
                    curFile.revolvePreValsRadii[count] = curFile.revolvePreValsRadii[i];
                    curFile.revolvePreValsAreValid[count] = curFile.revolvePreValsAreValid[i];
                    curFile.revolvePreValsAverIsValidCircle[count] = curFile.revolvePreValsAverIsValidCircle[i];
                }
            }
            curFile.revolvePreValsCount = count;
        }

        /// <summary>
        /// Non-concentric case: objects drawn in the view opposite to the revolve view (e.g. bottom
        /// for top) are moved into the revolve view, where the revolve is written.
        /// </summary>
        public static void fixingNonConcentricBadViewType(int tempVar)
        {
            if (!XML.XMLObjects.Main.curFile_XML.revolveNonConcentric)
            {
                return;
            }
            Common.Variables.viewType badViewType = Common.Functions.getParallelViewType(XML.XMLObjects.Main.curFile_XML.revolveViewType);
            int object2Count = XML.XMLObjects.Main.curFile_XML.object2Count;
            for (int i = 1; i <= object2Count; i++)
            {
                if (objectIsValid(i))
                {
                    XML.XMLObjects.Functions.fromObjectToValues(i, false, tempVar);
                    if (XML.XMLObjects.Main.tempObject[tempVar].viewType == badViewType)
                    {
                        XML.XMLObjects.Functions.movingObjectToParallelViewType(i, XML.XMLObjects.Main.tempObject[tempVar].relHeight, true, true, tempVar);
                    }
                }
            }
        }

        /// <summary>
        /// Circles of the revolve view centred on the common centre and not bigger than the revolve
        /// radius are the revolve itself, so they are deleted.
        /// </summary>
        public static void removingWrongCircles(int tempVar)
        {
            for (int i = 1; i <= XML.XMLObjects.Main.curFile_XML.object2Count; i++)
            {
                if (objectIsValid(i) && XML.XMLObjects.Main.curFile_XML.objectType2[i] == Common.Variables.XMLObjectType2.circle)
                {
                    XML.XMLObjects.Functions.fromObjectToValues(i, false, tempVar);
                    double[] coords = XML.XMLObjects.Main.tempObject[tempVar].coords;
                    if (XML.XMLObjects.Main.tempObject[tempVar].viewType == XML.XMLObjects.Main.curFile_XML.revolveViewType && isCentred(coords[1], coords[2]) &&
                        coords[3] <= XML.XMLObjects.Main.curRevolve_XML.revolveCalcsFinalRadius)
                    {
                        XML.XMLObjects.Functions.deleteXMLObject(XML.XMLObjects.Main.curFile_XML.object2Region[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Top straight bundles lying within the profile's top face (the biggest radius of the
        /// profile at maxHeight, around the common centre) are based on that face.
        /// </summary>
        public static void relocateStraightsBundles(int tempVar, string[,] revolveProfile, double maxHeight)
        {
            double topRadius = 0;
            int pos = 1;
            while (curProfilePosIsValid(revolveProfile, pos))
            {
                for (int kind = 1; kind <= 2; kind++)
                {
                    double[] vals = radiusHeightFromRevolveProfile(revolveProfile, pos, kind);
                    if (Common.Functions.comparingSimilarVals(vals[1], maxHeight, 0.99) && vals[0] > topRadius)
                    {
                        topRadius = vals[0];
                    }
                }
                pos++;
            }

            for (int i = 1; i <= XML.XMLObjects.Main.curFile_XML.object2Count; i++)
            {
                if (objectIsValid(i) && XML.XMLObjects.Main.curFile_XML.objectType2[i] == Common.Variables.XMLObjectType2.straightsbundle)
                {
                    XML.XMLObjects.Functions.fromObjectToValues(i, false, tempVar);
                    if (XML.XMLObjects.Main.tempObject[tempVar].viewType == Common.Variables.viewType.top && insideCircle(XML.XMLObjects.Main.tempObject[tempVar].maxMin, topRadius) &&
                        !Common.Functions.comparingSimilarVals(XML.XMLObjects.Main.tempObject[tempVar].absHeight, maxHeight, 0.99))
                    {
                        Common.Functions.modifyXMLHeight(XML.XMLObjects.Main.curFile_XML.object2Region[i], maxHeight, XML.XMLObjects.Main.tempObject[tempVar].relHeight, true, Common.Variables.viewType.top);
                    }
                }
            }
        }

        /// <summary>
        /// Objects of the revolve view reaching above maxHeight while lying outside the main circle
        /// (mainCoords: centre [1], [2], radius [3]) are outsiders and are deleted.
        /// </summary>
        public static void deleteOutsiders(double[] mainCoords, int tempVar, double maxHeight)
        {
            for (int i = 1; i <= XML.XMLObjects.Main.curFile_XML.object2Count; i++)
            {
                if (objectIsValid(i))
                {
                    XML.XMLObjects.Functions.fromObjectToValues(i, false, tempVar);
                    XML.Running.Current_OBJECT curObject = XML.XMLObjects.Main.tempObject[tempVar];
                    double topHeight = Math.Max(curObject.absHeight, curObject.absHeight + curObject.relHeight);
                    if (curObject.viewType == XML.XMLObjects.Main.curFile_XML.revolveViewType && topHeight > maxHeight && !Common.Functions.comparingSimilarVals(topHeight, maxHeight, 0.99))
                    {
                        double[] maxMin = curObject.maxMin;
                        bool inside = maxMin[1] >= mainCoords[1] - mainCoords[3] && maxMin[2] <= mainCoords[1] + mainCoords[3] &&
                            maxMin[3] >= mainCoords[2] - mainCoords[3] && maxMin[4] <= mainCoords[2] + mainCoords[3];
                        if (!inside)
                        {
                            XML.XMLObjects.Functions.deleteXMLObject(XML.XMLObjects.Main.curFile_XML.object2Region[i]);
                        }
                    }
                }
            }
        }

        private static bool objectIsValid(int index)
        {
            int region = XML.XMLObjects.Main.curFile_XML.object2Region[index];
            return region >= 1 && !XML.XMLObjects.Main.curFile_XML.regionWrong[region];
        }

        private static bool isCentred(double x, double y)
        {
            return Common.Functions.comparingSimilarVals(x, XML.XMLObjects.Main.curFile_XML.revolvePreValsCommonCoods[1], 0.985) &&
                Common.Functions.comparingSimilarVals(y, XML.XMLObjects.Main.curFile_XML.revolvePreValsCommonCoods[2], 0.985);
        }

        /// <summary>
        /// maxMin ([1] minX, [2] maxX, [3] minY, [4] maxY) within radius of the common centre.
        /// </summary>
        private static bool insideCircle(double[] maxMin, double radius)
        {
            for (int i = 1; i <= 2; i++)
            {
                for (int j = 3; j <= 4; j++)
                {
                    double dx = maxMin[i] - XML.XMLObjects.Main.curFile_XML.revolvePreValsCommonCoods[1];
                    double dy = maxMin[j] - XML.XMLObjects.Main.curFile_XML.revolvePreValsCommonCoods[2];
                    if (Math.Sqrt(dx * dx + dy * dy) > radius)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        #endregion
    }
}
