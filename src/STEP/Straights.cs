/*
 * Turns STEP line edges into 2D straight segments and checks sets of such segments.
 * extractValues_line_edge_loop follows the two point references in an entry, scales and rounds
 * each point, and projects it onto the plane of the current view. It then appends the pair as
 * "a,b" strings to the shared tempItem list and sets flags on the shared current item. The checks
 * work on the 1-based straights table of a tempObject slot: basicCheck_STRAIGHTS rejects a
 * straight whose ends coincide, and checkCloseContour_STRAIGHTS needs every end of every complete
 * straight to meet an end of another straight.
 */
using System;

using Common;
using static Common.Variables;


namespace STEP
{
    class Straights
	{
        /// <summary>
        /// Reads one edge entry and appends its projected start and end points as a new row of
        /// tempItem.straightCoords_edge_loop; any exception is swallowed and reported only through
        /// doubleCoords[0].
        /// </summary>
        public static void extractValues_line_edge_loop(string startingString, bool calculateHeights)
        {
            try
            {
                // Slots 1 to 3 get the first point's scaled 3D coordinates; slot 0 is set to -1
                // only by the catch, as the failure marker.
                Common.Start.curItem_Global.doubleCoords = new double[4];
                // Stays true if any later step throws, because it is set back to false only after
                // both points are stored.
                Common.Start.curItem_Global.dontCorrectHeights = true;               
                Common.Start.curItem_Global.XMLObjectType1 = XMLObjectType1.undefined;
                Common.Start.curItem_Global.XMLObjectType2 = XMLObjectType2.arcsbundle;
                

                // Runs before the view type is read, so the projection below uses whatever view
                // state it leaves.
                if (calculateHeights)
                { XML.Heights.heights_viewType(); }
                viewType localVT = Common.Start.curItem_Global.viewType;

                // Only indices 1 and 2 are used; for a view type outside the six handled below
                // they stay 0.
                double[] coordVal_1 = new double[3];
                double[] coordVal_2 = new double[3];


                // get start and end points
                string[,] tokensRefs = STEP.Reading.ParsingCommon.extractReferences(startingString, 0);

                // tokensRefs[1,1] and tokensRefs[1,2] hold the line numbers of the start and end
                // point entries, and tokenCoords[1,1..3] hold that point's x, y and z.
                string tempString = Functions.readLine(Convert.ToInt32(tokensRefs[1, 1]), true);
                tempString = STEP.Reading.ParsingCommon.checkIfSkipLine(tempString);
                string[,] tokenCoords = STEP.Reading.ParsingCommon.extractValues(tempString, 0);
                // Scales before rounding to 6 decimals, so a raw 2.5 with a factor of 1000 becomes
                // 2500.
                double x_coord = Math.Round(Common.Functions.convertToDouble(tokenCoords[1, 1]) * Main.curFile_STEP.unitsConversionFactor, 6);
                double y_coord = Math.Round(Common.Functions.convertToDouble(tokenCoords[1, 2]) * Main.curFile_STEP.unitsConversionFactor, 6);
                double z_coord = Math.Round(Common.Functions.convertToDouble(tokenCoords[1, 3]) * Main.curFile_STEP.unitsConversionFactor, 6);

                Common.Start.curItem_Global.doubleCoords[1] = x_coord;
                Common.Start.curItem_Global.doubleCoords[2] = y_coord;
                Common.Start.curItem_Global.doubleCoords[3] = z_coord;


                // The projection drops the axis the view looks along: top/bottom keep (x,y),
                // left/right keep (y,z), front/back keep (x,z); a point (1,2,3) in a left view
                // becomes (2,3).
                if ((localVT == viewType.bottom) || (localVT == viewType.top))
                {
                    coordVal_1[1] = Math.Round(x_coord, 6);
                    coordVal_1[2] = Math.Round(y_coord, 6);
                }
                else if ((localVT == viewType.left) || (localVT == viewType.right))
                {
                    coordVal_1[1] = Math.Round(y_coord, 6);
                    coordVal_1[2] = Math.Round(z_coord, 6);
                }
                else if ((localVT == viewType.front) || (localVT == viewType.back))
                {
                    coordVal_1[1] = Math.Round(x_coord, 6);
                    coordVal_1[2] = Math.Round(z_coord, 6);
                }

                // The end point is handled the same way, but it is not copied into doubleCoords.
                tempString = Functions.readLine(Convert.ToInt32(tokensRefs[1, 2]), true);
                tempString = STEP.Reading.ParsingCommon.checkIfSkipLine(tempString);
                tokenCoords = STEP.Reading.ParsingCommon.extractValues(tempString, 0);
                x_coord = Math.Round(Common.Functions.convertToDouble(tokenCoords[1, 1]) * Main.curFile_STEP.unitsConversionFactor, 6);
                y_coord = Math.Round(Common.Functions.convertToDouble(tokenCoords[1, 2]) * Main.curFile_STEP.unitsConversionFactor, 6);
                z_coord = Math.Round(Common.Functions.convertToDouble(tokenCoords[1, 3]) * Main.curFile_STEP.unitsConversionFactor, 6);

                if ((localVT == viewType.bottom) || (localVT == viewType.top))
                {
                    coordVal_2[1] = Math.Round(x_coord, 6);
                    coordVal_2[2] = Math.Round(y_coord, 6);
                }
                else if ((localVT == viewType.left) || (localVT == viewType.right))
                {
                    coordVal_2[1] = Math.Round(y_coord, 6);
                    coordVal_2[2] = Math.Round(z_coord, 6);
                }
                else if ((localVT == viewType.front) || (localVT == viewType.back))
                {                   
                    coordVal_2[1] = Math.Round(x_coord, 6);
                    coordVal_2[2] = Math.Round(z_coord, 6);
                }

                // The count is incremented before the write, so the first straight lands in row 1
                // and the count always equals the last row filled.
                Common.Start.tempItem.straightCount = Common.Start.tempItem.straightCount + 1;
                Common.Start.tempItem.straightCoords_edge_loop[Common.Start.tempItem.straightCount, 1] = Common.Functions.convertDoubleToString(coordVal_1[1]) + "," + Common.Functions.convertDoubleToString(coordVal_1[2]);
                Common.Start.tempItem.straightCoords_edge_loop[Common.Start.tempItem.straightCount, 2] = Common.Functions.convertDoubleToString(coordVal_2[1]) + "," + Common.Functions.convertDoubleToString(coordVal_2[2]);

                Common.Start.curItem_Global.dontCorrectHeights = false;
            }
            catch
            {
                // Callers can detect the failure only here; no row is added if the throw came
                // before the write above.
                Common.Start.curItem_Global.doubleCoords[0] = -1;
            }
        }
        /// <summary>
        /// Resets the slot and loads one straight from straightToCheck[1] and [2] (index 0 is
        /// ignored) as row 1, then applies the coincident-endpoint check to it; anything stored in
        /// the slot before is lost.
        /// </summary>
        public static bool basicCheck_STRAIGHTS2(string[] straightToCheck, int tempVar)
        {
            XML.Running.Current_OBJECT.restart(tempVar);

            XML.XMLObjects.Main.tempObject[tempVar].straightsCount = 1;
            XML.XMLObjects.Main.tempObject[tempVar].straights[1, 1] = straightToCheck[1];
            XML.XMLObjects.Main.tempObject[tempVar].straights[1, 2] = straightToCheck[2];

            bool checksOut = basicCheck_STRAIGHTS(tempVar, 1);

            return checksOut;
        }
        /// <summary>
        /// Returns false when both coordinates of the two endpoints in row curIndex are judged
        /// similar by comparingSimilarVals with 0.99, meaning the straight has no length.
        /// </summary>
        public static bool basicCheck_STRAIGHTS(int tempVar, int curIndex)
        {
            
            if (XML.XMLObjects.Main.tempObject[tempVar] == null)
            {
                XML.Running.Current_OBJECT.restart(tempVar);
            }

            bool checksOut = true;
          
            if (!checksOut)
            {
                return checksOut;
            }

            int cx = 0;
            do
            {
                cx = cx + 1;

                // Values at indices 1 and 2 of the parsed point are used as its two coordinates.
                double[] tempStraightArray = Common.Functions.valsInStraightString(XML.XMLObjects.Main.tempObject[tempVar].straights[curIndex, cx]);

                int cy = 0;
                do
                {
                    cy = cy + 1;

                    // Only the pair cx=1, cy=2 and its swap reach the comparison, and both compare
                    // coordinate 1 with 1 and 2 with 2, so the second outer pass repeats the first
                    // test.
                    if ((cx) != (cy))
                    {
                        double[] tempStraightArray2 = Common.Functions.valsInStraightString(XML.XMLObjects.Main.tempObject[tempVar].straights[curIndex, cy]);
                        if (Common.Functions.comparingSimilarVals(tempStraightArray[cx], tempStraightArray2[cx], 0.99) && Common.Functions.comparingSimilarVals(tempStraightArray[cy], tempStraightArray2[cy], 0.99))
                        {
                            checksOut = false;
                            break;
                        }
                    }
                }
                while (cy < 2);

            }
            while (checksOut && cx < 2);

            return checksOut;
        }

        /// <summary>
        /// Returns true only if each end of each straight that has both ends set matches an end of
        /// some other such straight; for example A-B, B-C, C-A passes, while the open chain A-B,
        /// B-C fails at A.
        /// </summary>
        public static bool checkCloseContour_STRAIGHTS(int tempVar)
        {            
            if (XML.XMLObjects.Main.tempObject[tempVar] == null)
            {
                XML.Running.Current_OBJECT.restart(tempVar);
            }

            bool checksOut = true;
           

            int qx = 0;
            // The do-while runs once even when straightsCount is 0, checking row 1; if that row is
            // empty the result stays true. With a single complete straight the only candidate is
            // itself, so the result is false.
            do
            {
                qx = qx + 1;
                // Rows with a missing end are skipped here and again as candidates below.
                if ((XML.XMLObjects.Main.tempObject[tempVar].straights[qx, 1] != null) && (XML.XMLObjects.Main.tempObject[tempVar].straights[qx, 2] != null))
                {

                    int cy = 0;
                    do
                    {
                        cy = cy + 1;

                        
                        // is either point in straight close to either point in another straight?
                        double[] tempStraightArray = Common.Functions.valsInStraightString(XML.XMLObjects.Main.tempObject[tempVar].straights[qx, cy]);

                        bool foundMatching = false;
                        int qy = 0;
                        do
                        {
                            qy = qy + 1;

                            if ((XML.XMLObjects.Main.tempObject[tempVar].straights[qy, 1] != null) && (XML.XMLObjects.Main.tempObject[tempVar].straights[qy, 2] != null))
                            {
                                if ((qx) != (qy))
                                {

                                    int cy2 = 0;
                                    do
                                    {
                                        cy2 = cy2 + 1;
                                        double[] tempStraightArray2 = Common.Functions.valsInStraightString(XML.XMLObjects.Main.tempObject[tempVar].straights[qy, cy2]);

                                        if (Common.Functions.comparingSimilarVals(tempStraightArray[1], tempStraightArray2[1], 0.99) && Common.Functions.comparingSimilarVals(tempStraightArray[2], tempStraightArray2[2], 0.99))
                                        {
                                            foundMatching = true;
                                            // This break leaves only the cy2 loop; the
                                            // foundMatching test below ends the search over qy.
                                            break;
                                        }
                                    }
                                    while (cy2 < 2);

                                }

                                if (foundMatching)
                                {
                                    break;
                                }
                            }
                        }

                        while (qy < XML.XMLObjects.Main.tempObject[tempVar].straightsCount);
                                               
                        // One unmatched end is enough to fail, and the break together with the
                        // checksOut test below stops all further scanning.
                        if (!foundMatching)
                        {
                            checksOut = false;
                            break;
                        }
                    }
                    while (cy < 2);


                    if (!checksOut)
                    {
                        break;
                    }
                }
            }
            while (qx < XML.XMLObjects.Main.tempObject[tempVar].straightsCount);

            
            return checksOut;

        }

    }
}
