/*
 * Polygon helpers that treat each line segment as a start and end point string of the form "a,b".
 * storingValues_POLYGON validates new segments with checkValidity_POLYGON, fills placeholder
 * heights, and scans same-view straights bundles and polygons for similar segments.
 * checkPreviousCirclesPolygonValidity and checkExistingCommon_Polygon test a candidate rectangle
 * against existing circles and polygons. buildPolygonFromVals writes a four-line rectangle into a
 * tempObject slot. The methods share curFile_XML, tempObject slots that are restarted when null,
 * and 1-based arrays.
 */
using System;

namespace STEP.Polygons
{
    class Functions
    {
        /// <summary>
        /// Validates the segment array, fills placeholder heights, and scans existing straights
        /// bundles and polygons in the same view for segments similar to the new ones, storing the
        /// last matching object index in curItem_Global.curTempIndex.
        /// </summary>
        public static bool storingValues_POLYGON(string[,] XMLArray, double[] heights, Common.Variables.viewType viewType,
                                                bool storePolygon, bool checkAll, int tempVar)
        {
            // The slot is created before fromObjectToValues loads existing objects into it.
            if (XML.XMLObjects.Main.tempObject[tempVar] == null)
                XML.Running.Current_OBJECT.restart(tempVar);

            //correcting imperfect data
            bool storebool = checkValidity_POLYGON(XMLArray);
            if (!storebool) return false;

            int i = 0;

            try
            {
                // When both heights equal -1111, heights_viewType runs first; the heights then
                // become 0 and relHeight, and the view type is taken from curItem_Global.
                if (heights[0] == -1111 && heights[1] == -1111)
                {
                    XML.Heights.heights_viewType();
                    heights[0] = 0;
                    heights[1] = Common.Start.curItem_Global.relHeight;
                    viewType = Common.Start.curItem_Global.viewType;
                }

                // The scan runs only when at least one polygon or straights bundle exists.
                if (XML.XMLObjects.Main.curFile_XML.polygonCount + XML.XMLObjects.Main.curFile_XML.straightsBundleCount > 0)
                {
                    //storing the new object
                    int normalLines = 2;
                    // Matches needed to flag a repeat: 2, or 3 when the array has more than five
                    // rows after row 0, or every row when checkAll; e.g. 7 rows give 6 segments
                    // and a threshold of 3.
                    if (XMLArray.GetLength(0) - 1 > 5) normalLines = 3;
                    if (checkAll)
                        normalLines = XMLArray.GetLength(0) - 1;

                    int repeated = 0;
                    i = 0;
                    do
                    {
                        i++;
                        // Rows are 1-based, and the first null start point ends the scan early.
                        if (XMLArray[i, 1] == null) break;
                        for (int j = 1; j <= XML.XMLObjects.Main.curFile_XML.object2Count; j++)
                        {
                            int reg = XML.XMLObjects.Main.curFile_XML.object2Region[j];
                            if (reg >= 1 && !XML.XMLObjects.Main.curFile_XML.regionWrong[reg] &&
                                (XML.XMLObjects.Main.curFile_XML.objectType2[j] == Common.Variables.XMLObjectType2.straightsbundle ||
                                XML.XMLObjects.Main.curFile_XML.objectType2[j] == Common.Variables.XMLObjectType2.polygon))
                            {
                                XML.XMLObjects.Functions.fromObjectToValues(j, false, tempVar);
                                // Straights bundles containing splines, and objects with no
                                // straights, are skipped.
                                if ((XML.XMLObjects.Main.curFile_XML.objectType2[j] != Common.Variables.XMLObjectType2.straightsbundle || 
                                    XML.XMLObjects.Main.tempObject[tempVar].splinesCount <= 0) &&
                                    XML.XMLObjects.Main.tempObject[tempVar].straightsCount != 0)
                                {
                                    if (XML.XMLObjects.Main.tempObject[tempVar].viewType != viewType)
                                        continue;
                                    for (int k = 1; k <= XML.XMLObjects.Main.tempObject[tempVar].straightsCount; k++)
                                    {
                                        // The leading empty strings keep both segments 1-based for
                                        // the similarity test at 0.975.
                                        if (XML.ObjectsType1.Similarity.twoStraightsAreSimilar(new[] { "", XMLArray[i, 1], XMLArray[i, 2] },
                                            new[] { "", XML.XMLObjects.Main.tempObject[tempVar].straights[k, 1], 
                                                XML.XMLObjects.Main.tempObject[tempVar].straights[k, 2] }, 0.975))
                                        {
                                            // Only the first similar segment per object counts,
                                            // but one new segment can count once for each matching
                                            // object, so repeated tallies object matches across
                                            // all rows.
                                            Common.Start.curItem_Global.curTempIndex = j;
                                            repeated++;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        // Reaching the threshold sets storebool false and ends the scan.
                        if (repeated >= normalLines)
                        {
                            storebool = false;
                            break;
                        }
                    }
                    while (i < XMLArray.GetLength(0) - 1);
                }
            }
            catch
            {
                // Exceptions are reported through errorManagement rather than rethrown.
                Common.Functions.errorManagement("There was an error while storing a POLYGON in file " + Common.Start.curFile_Global.fileName, "", 3000, true, true);
            }

            storebool = true;
            return storebool;
        }

        /// <summary>
        /// Rejects the polygon when any of rows 1 to 4 has identical start and end strings; only
        /// those four rows are checked, so the array needs at least five rows.
        /// </summary>
        public static bool checkValidity_POLYGON(string[,] polygonCoords)
        {
            bool auxDecision = true;
            //checking imperfect polygon values
            for (int i = 1; i <= 4; i++)
            {
                if (polygonCoords[i, 1] == polygonCoords[i, 2])
                {
                    auxDecision = false;
                    break;
                }
            }
            return auxDecision;
        }

        /// <summary>
        /// For a four-line candidate, builds corner strings from polygonPrevCoords 1 to 3 and
        /// inputCoords[2, 2], repeated so consecutive entries share endpoints. It returns false if
        /// checkCircleSurrounded_POLYGON reports any valid circle inside; other line counts return
        /// true.
        /// </summary>
        public static bool checkPreviousCirclesPolygonValidity(double[,] inputCoords, int linesCount, int tempVar)
        {
            bool result = true;
            if (XML.XMLObjects.Main.tempObject[tempVar] == null)
                XML.Running.Current_OBJECT.restart(tempVar);
            if (linesCount == 4)
            {
                string[] string2Test = new string[9];
                string2Test[1] = Common.Functions.convertDoubleToString(Math.Round(XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[3], 6)) + "," + Common.Functions.convertDoubleToString(Math.Round(inputCoords[2, 2], 6));
                string2Test[2] = Common.Functions.convertDoubleToString(Math.Round(XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[2], 6)) + "," + Common.Functions.convertDoubleToString(Math.Round(inputCoords[2, 2], 6));
                string2Test[3] = string2Test[2];
                string2Test[4] = Common.Functions.convertDoubleToString(Math.Round(XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[2], 6)) + "," + Common.Functions.convertDoubleToString(Math.Round(XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[1], 6));
                string2Test[5] = string2Test[4];
                string2Test[6] = Common.Functions.convertDoubleToString(Math.Round(XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[3], 6)) + "," + Common.Functions.convertDoubleToString(Math.Round(XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[1], 6));
                string2Test[7] = string2Test[6];
                string2Test[8] = string2Test[7];
                bool auxBool = false;
                for (int i = 1; i <= XML.XMLObjects.Main.curFile_XML.object2Count; i++)
                {
                    int iReg = XML.XMLObjects.Main.curFile_XML.object2Region[i];
                    int tempVarToCheck = tempVar;
                    if (XML.XMLObjects.Main.tempObject[tempVarToCheck] == null)
                        XML.Running.Current_OBJECT.restart(tempVarToCheck);
                    if (iReg != 0 && !XML.XMLObjects.Main.curFile_XML.regionWrong[iReg] && XML.XMLObjects.Main.curFile_XML.objectType2[i] == Common.Variables.XMLObjectType2.circle)
                    {
                        XML.XMLObjects.Functions.fromObjectToValues(i, false, tempVarToCheck);
                        auxBool = XML.ObjectImprovements.Functions.checkCircleSurrounded_POLYGON(XML.XMLObjects.Main.tempObject[tempVarToCheck].coords, string2Test);
                        if (auxBool)
                        {
                            result = false;
                            break;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns false when some valid polygon shares at least maxCommonVals of its four extremes
        /// (similar at 0.99) with the candidate in slot tempVarToCheck; e.g. with maxCommonVals 3,
        /// a polygon matching three of four extremes rejects.
        /// </summary>
        public static bool checkExistingCommon_Polygon(int tempVarToCheck, int maxCommonVals)
        {
            if (XML.XMLObjects.Main.tempObject[tempVarToCheck] == null)
                XML.Running.Current_OBJECT.restart(tempVarToCheck);
            // Each straight becomes a "start_end" string at the same 1-based index; the 50-entry
            // array holds at most 49 straights.
            string[] polygonLine = new string[50];
            for (int i = 1; i <= XML.XMLObjects.Main.tempObject[tempVarToCheck].straightsCount; i++)
            {
                if (XML.XMLObjects.Main.tempObject[tempVarToCheck].straights[i, 1] != null && XML.XMLObjects.Main.tempObject[tempVarToCheck].straights[i, 2] != null)
                    polygonLine[i] = XML.XMLObjects.Main.tempObject[tempVarToCheck].straights[i, 1] + "_" + XML.XMLObjects.Main.tempObject[tempVarToCheck].straights[i, 2];
            }

            double[] maxMinOri = Common.Functions.maxMinArray_POLYGON(polygonLine);
            bool ok = true;
            //check if there is a polygon a maximum of maxCommonVals common points
            for (int i = 1; i <= XML.XMLObjects.Main.curFile_XML.object2Count; i++)
            {
                int iReg = XML.XMLObjects.Main.curFile_XML.object2Region[i];
                // Existing polygons are loaded into the next slot so the candidate held in
                // tempVarToCheck is not overwritten.
                int tempVarToRead = tempVarToCheck + 1;
                if (XML.XMLObjects.Main.tempObject[tempVarToRead] == null)
                    XML.Running.Current_OBJECT.restart(tempVarToRead);
                if (iReg >= 1 && !XML.XMLObjects.Main.curFile_XML.regionWrong[iReg] &&
                    XML.XMLObjects.Main.curFile_XML.objectType2[i] == Common.Variables.XMLObjectType2.polygon)
                {
                    XML.XMLObjects.Functions.fromObjectToValues(i, false, tempVarToRead);
                    double[] maxMinReg = XML.XMLObjects.Main.tempObject[tempVarToRead].maxMin;
                    int sumCorrect = 0;
                    for (int j = 1; j <= 4; j++)
                    {
                        if (Common.Functions.comparingSimilarVals(maxMinOri[j], maxMinReg[j], 0.99))
                            sumCorrect++;
                    }
                    if (sumCorrect >= maxCommonVals)
                    {
                        ok = false;
                        break;
                    }
                }
            }
            return ok;
        }

        /// <summary>
        /// Writes a closed rectangle into slot curTempVar, reading vals 1 and 2 as first
        /// coordinates and vals 3 and 4 as second, with each segment starting where the previous
        /// ends. For example, vals 0, 10, 0, 5 give 0,5 to 0,0 to 10,0 to 10,5 and back to 0,5. The
        /// slot is not restarted here, so it must already exist, and other line counts are reported
        /// as errors.
        /// </summary>
        public static void buildPolygonFromVals(double[] vals, int noLines, int curTempVar)
        {
            if (noLines == 4)
            {
                XML.XMLObjects.Main.tempObject[curTempVar].straights[1, 1] = Common.Functions.convertDoubleToString(vals[1]) + "," +
                                                                   Common.Functions.convertDoubleToString(vals[4]);
                XML.XMLObjects.Main.tempObject[curTempVar].straights[1, 2] = Common.Functions.convertDoubleToString(vals[1]) + "," +
                                                                   Common.Functions.convertDoubleToString(vals[3]);
                XML.XMLObjects.Main.tempObject[curTempVar].straights[2, 1] = XML.XMLObjects.Main.tempObject[curTempVar].straights[1, 2];
                XML.XMLObjects.Main.tempObject[curTempVar].straights[2, 2] = Common.Functions.convertDoubleToString(vals[2]) + "," +
                                                                   Common.Functions.convertDoubleToString(vals[3]);
                XML.XMLObjects.Main.tempObject[curTempVar].straights[3, 1] = XML.XMLObjects.Main.tempObject[curTempVar].straights[2, 2];
                XML.XMLObjects.Main.tempObject[curTempVar].straights[3, 2] = Common.Functions.convertDoubleToString(vals[2]) + "," +
                                                                   Common.Functions.convertDoubleToString(vals[4]);
                XML.XMLObjects.Main.tempObject[curTempVar].straights[4, 1] = XML.XMLObjects.Main.tempObject[curTempVar].straights[3, 2];
                XML.XMLObjects.Main.tempObject[curTempVar].straights[4, 2] = XML.XMLObjects.Main.tempObject[curTempVar].straights[1, 1];
            }
            else
                Common.Functions.errorManagement(
                    "A polygon consisting in more than 4-lines cannot be built by using this function. File: " +
                    Common.Start.curFile_Global.fileName, "", 3000, true, true);
        }
    }
}
