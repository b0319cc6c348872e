/*
 * Builds the two-dimensional boundary profile of a revolved part, as a chain of "radius,height"
 * points, and passes it to XML file generation. start resets the shared revolve state, sets
 * curFile_XML.doingRevolve, and picks the pure or non-concentric path. Both paths call
 * commonRevolveActions, which calls profileGeneration; that runs the sorting passes over the
 * shared height and radius tables and then createRevolveProfile. The resulting string grid and its
 * row-0 values drive the XML step. Each stage catches its own exceptions and reports them through
 * Common.Functions.errorManagement, and the global getOut flag can stop the later steps.
 */
using System;
using System.Linq;

using GartaTia.Revolve.Old;
using GartaTia.Revolve.Running;
using static GartaTia.Revolve.Generation.Main;
using static GartaTia.Revolve.Old.Main;
using XMLMain = XML.XMLObjects.Main;

namespace GartaTia.Revolve
{
    internal class Main
    {
        /// <summary>
        /// Holds the row index that createRevolveProfile reached just before
        /// Enhancements.profilePostAnalysis runs. It is public and static, so code outside this
        /// method can read it, and each new profile overwrites it.
        /// </summary>
        public static int lastPos1;

        /// <summary>
        /// State is reset before either path runs because the sorting and profile steps read and
        /// write the shared curRevolve_XML tables. If neither revolvePure nor revolveNonConcentric
        /// is set, only the reset happens and doingRevolve is left true.
        /// </summary>
        public static void start()
        {
            //Preliminary actions
            Current_REVOLVE_XML.restartEverything();
            // This flag is cleared only at the end of a path whose try body completes. A path that
            // never runs, or one that ends in its catch, leaves the flag set.
            XMLMain.curFile_XML.doingRevolve = true;

            //Start the whole REVOLVE PURE / NON-CONCENTRIC analysis
            if (XMLMain.curFile_XML.revolvePure)
                starting_REVOLVE_PURE();
            else if (XMLMain.curFile_XML.revolveNonConcentric)
                starting_REVOLVE_NON_CONCENTRIC();
        }

        /// <summary>
        /// The pure path clears the XML part first and then runs the shared profile and XML step.
        /// commonRevolveActions has its own catch, so this handler covers the reset call and
        /// anything thrown by that inner handler.
        /// </summary>
        private static void starting_REVOLVE_PURE()
        {
            //Main try-catch
            try
            {
                //Restart XML part
                XML.Running.Current_FILE_XML.restartXMLPart();

                //Common REVOLVE PURE / REVOLVE NON-CONCENTRIC actions
                commonRevolveActions();

                //End of REVOLVE
                XMLMain.curFile_XML.doingRevolve = false;
            }
            catch
            {
                // This runs instead of the doingRevolve reset, so after a failure here the flag
                // stays true.
                Common.Functions.errorManagement("There was an error while analysing REVOLVE PURE in file " + Common.Start.curFile_Global.fileName, "", 3000, true, true);
            }
        }

        /// <summary>
        /// The non-concentric path replaces the XML reset with
        /// Functions.preliminaryActionsUnconcentricElements, called with the same literal 1 that
        /// the other Functions helpers in this class receive. After that it follows the same route
        /// as the pure path.
        /// </summary>
        private static void starting_REVOLVE_NON_CONCENTRIC()
        {
            //Main try-catch
            try
            {
                //Preliminary actions
                Functions.preliminaryActionsUnconcentricElements(1);

                //Common REVOLVE PURE / REVOLVE NON-CONCENTRIC actions
                commonRevolveActions();

                //End of REVOLVE
                XMLMain.curFile_XML.doingRevolve = false;
            }
            catch
            {
                // As in the pure path, a failure here skips clearing doingRevolve.
                Common.Functions.errorManagement("There was an error while analysing REVOLVE NON-CONCENTRIC in file " + Common.Start.curFile_Global.fileName, "", 3000, true, true);
            }
        }

        /// <summary>
        /// Sets revolveCalcsFinalRadius back to 0 so that a failed run does not leave the previous
        /// part's radius in place. It then builds the profile and, unless getOut is set, reads the
        /// top height and outer radius from row 0 of the grid. createRevolveProfile writes that row
        /// last: [0,0] comes from Enhancements.biggerRadius00 and [0,1] from
        /// Enhancements.higherHeight00. It finishes with the XML generation that matches the
        /// revolve type.
        /// </summary>
        private static void commonRevolveActions()
        {
            //Main try-catch
            try
            {
                //Initial vals
                XMLMain.curRevolve_XML.revolveCalcsFinalRadius = 0.0;

                //Profile
                string[,] revolveBoundaryProfileAttributes = profileGeneration();
                // profileGeneration returns null if it failed before assigning the grid. If getOut
                // is still clear in that case, the indexing below throws, and this method's catch
                // reports the error.
                if (!Common.Start.curFile_Global.getOut)
                {
                    // Index 0 is the bottom level (0.0) and index 1 the top level. This pair is
                    // passed as-is to both XML generators.
                    double[] maxHeightVals = new double[2];
                    maxHeightVals[0] = 0.0;
                    // Row 0, column 1 holds the highest profile height as text. Its absolute value
                    // is used, so a stored "-35.5" becomes 35.5.
                    maxHeightVals[1] = Math.Abs(Convert.ToDouble(revolveBoundaryProfileAttributes[0, 1]));

                    // The new array is replaced by the stored reference on the next line. The
                    // write to index 3 therefore lands in curFile_XML.revolvePreValsMainCoords
                    // itself.
                    double[] revolveBorderMainCoords = new double[4];
                    revolveBorderMainCoords = XMLMain.curFile_XML.revolvePreValsMainCoords;
                    // Index 3 takes the largest profile radius from row 0, column 0. Indices 0 to
                    // 2 keep the values already stored in revolvePreValsMainCoords.
                    revolveBorderMainCoords[3] = Convert.ToDouble(revolveBoundaryProfileAttributes[0, 0]);

                    // Publishes the top height and the outer radius to the shared file and revolve
                    // objects before the helper functions run, so those helpers can read them.
                    XMLMain.curFile_XML.maxStoredHeight_TOP = maxHeightVals[1];
                    XMLMain.curRevolve_XML.revolveCalcsFinalRadius = revolveBorderMainCoords[3];

                    //Initial auxiliary functions
                    Functions.fixingNonConcentricBadViewType(1);
                    // These two clean-ups run for both revolve types, and they run before the
                    // type-specific branch and before XML generation.
                    Functions.removingWrongCircles(1);

                    //Creation of the XML file => Revolve type
                    if (XMLMain.curFile_XML.revolvePure)  //REVOLVE PURE
                    {
                        //Assessment
                        XML.XMLFile.FileGenerationAdditional.createXMLFile_REVOLVE(revolveBorderMainCoords, maxHeightVals, revolveBoundaryProfileAttributes);
                    }
                    else  //REVOLVE NON-CONCENTRIC
                    {
                        //Extra auxiliary functions
                        double noStraights = Common.Functions.noValidObjectsViewType(Common.Variables.viewType.top, Common.Variables.XMLObjectType2.straightsbundle, 1);
                        // The two counts are added and the result is used only to decide whether
                        // it is above zero. One straights bundle on the top view is enough to
                        // trigger the relocation.
                        noStraights = noStraights + Common.Functions.noValidObjectsViewType(Common.Variables.viewType.top, Common.Variables.XMLObjectType2.straightsbundle, 1);
                        if (noStraights > 0)
                        {
                            // Moves straights bundles using the finished profile and the top
                            // height, so that it happens before deleteOutsiders and XML creation
                            // read them.
                            Functions.relocateStraightsBundles(1, revolveBoundaryProfileAttributes, maxHeightVals[1]);
                        }

                        //Special case where there were elements at a higher elevation than the main one
                        Functions.deleteOutsiders(revolveBorderMainCoords, 1, maxHeightVals[1]);

                        //Assessment
                        XML.XMLFile.FileGenerationMain.createXMLFile(revolveBorderMainCoords, maxHeightVals, revolveBoundaryProfileAttributes);
                    }
                }
            }
            catch
            {
                // Any failure while deriving coordinates, running the helpers, or writing XML ends
                // here, and the XML file is not produced.
                Common.Functions.errorManagement("There was an error while performing the required actions to generate the REVOLVE profile for file " + Common.Start.curFile_Global.fileName, "", 3000, true, true);
            }
        }

        /// <summary>
        /// Runs up to three sorting strategies that fill revolveCalcsSortComplex and
        /// revolveCalcsSortComplexTot. It then computes average height variation, builds the
        /// profile with createRevolveProfile, and runs two follow-up passes over it. The returned
        /// grid is null only if an exception occurs before createRevolveProfile returns.
        /// </summary>
        private static string[,] profileGeneration()
        {
            // Stays null if any step before createRevolveProfile throws. That null is then what
            // reaches commonRevolveActions.
            string[,] revolveBoundaryProfileAttributes = null;

            //Main try-catch
            try
            {
                //First method for generating REVOLVE profile
                sortingRevolveArrays();
                // Negative heights are marked after the first sort, so later passes see the marks
                // on the sorted data.
                markValidNegativeHeights();

                // The grid variable has not been assigned since its null initialisation, so the
                // simple and complex sorts are tried at this point.
                if (revolveBoundaryProfileAttributes == null)
                {
                    //Second method for generating REVOLVE profile
                    bool typeGeneration = sortingRevolveArraysSimple();
                    // The simple sort can report success yet leave no sorted heights. A total
                    // below 1 is treated as failure, because createRevolveProfile reads heights
                    // from index 1 up to that total.
                    if (typeGeneration && XMLMain.curRevolve_XML.revolveCalcsSortComplexTot < 1)
                    {
                        typeGeneration = false;
                    }

                    //Third method for generating REVOLVE profile
                    if (!typeGeneration)
                    {
                        // The complex sort is the fallback whenever the simple sort fails or
                        // leaves an empty total.
                        sortingRevolveArraysComplex();
                    }
                }

                //Additional auxiliary functions
                Functions.calculateAverHeightsVariation();

                //Final REVOLVE profile 
                revolveBoundaryProfileAttributes = createRevolveProfile();

                //Profile extra actions
                Functions.retrievingAllRadiiProfile(revolveBoundaryProfileAttributes);
                // getOut may be set by retrievingAllRadiiProfile or an earlier step. The
                // per-radius maximum heights are then skipped, while the grid is still returned.
                if (!Common.Start.curFile_Global.getOut)
                {
                    Functions.determineMaxHeightToEachRadius(revolveBoundaryProfileAttributes);
                }
            }
            catch
            {
                // On failure the grid is returned in whatever state it reached: null before
                // createRevolveProfile returns, or fully built if a later helper threw.
                Common.Functions.errorManagement("There was an error while generating the REVOLVE profile for file " + Common.Start.curFile_Global.fileName, "", 3000, true, true);
            }

            //Output
            return revolveBoundaryProfileAttributes;
        }

        /// <summary>
        /// Walks the sorted heights in revolveCalcsSortComplex from index 1 to
        /// revolveCalcsSortComplexTot and links the radii found at each height into segments. Row r
        /// holds one segment: column 1 is its start point and column 2 its end point, both as
        /// "radius,height". Each new row's column 1 repeats the previous row's column 2, so the
        /// rows form a polyline. firstRound stays true while the walk climbs and turns false once a
        /// pass at the maximum height switches to the descending side. Most special cases append
        /// fixed points and continue to the next height.
        /// </summary>
        public static string[,] createRevolveProfile()
        {
            //Vars
            double previousHeight = -1111;
            // The value -1111 marks both previous values as not yet read. They are filled once
            // from row 1, column 1 when that cell first holds a comma-separated point.
            double previousRadius = -1111;
            // Up to 500 rows and 10 columns. Row 0 carries values passed between calls: [0,0] is
            // the point to chain next, [0,1] the last row written, and [0,2] a frustum height, as
            // read back after updatingBitInformation. Writing past row 499 throws and ends the
            // walk in the catch.
            string[,] revolveBoundaryProfileAttributes = new string[500, 10];
            string coordsToAdd = "";
            // Replaced by arrays from getComplexRadiiFromHeight. In these arrays index 0 is read
            // as the number of radii and the radii follow from index 1.
            double[] sortedRadiusArray = new double[100];
            // Starts as 100 zeros. Until the first real set of radii is stored, any length check
            // on it, such as GetLength(0) >= 3, passes.
            double[] lastSortedRadiusArray = new double[100];
            int heightIndex = 0;
            double currentHeight = 0;
            // Rows start at 1 because row 0 is reserved. gridColumn records whether the last write
            // was a start point (1) or an end point (2), and the closing step after the loop only
            // runs when it is 1.
            int gridRow = 1;
            int gridColumn = 1;
            double lastHeightFound = 0;
            double lastRadiusFound = 0;
            string[] split = new string[3];
            bool firstRound = true;
            // Set at most once, by the one-time check further down, and then passed to every
            // updatingBitInformation call after that.
            bool negativeAreaChecker = false;
            // skipMaxHeightString, previousSkipRadii and lastSimilarRadius together drive the
            // one-time comparison made after the walk leaves the maximum height.
            bool skipMaxHeightString = false;
            double previousSkipRadii = 0;
            double lastSimilarRadius = 0;
            // Ten times the largest radius gap found by the complex sort. For example, a gap of
            // 0.5 gives 5. It is passed to updatingBitInformation on every call.
            double auxAverRadius = 10 * XMLMain.curRevolve_XML.revolveCalcsSortComplexMaxRadiusGap;  //10x the main gap in radius!
            double maxProfileHeight = 0;
            double maxProfileRadius = 0;
            // Reset to 0 after each completed height. It also takes the value in row 0, column 2
            // after the general updatingBitInformation call.
            double lastFrustrumRadiusBelow = 0;  //Preliminary value but not real (needed for more complicated profiles)
            double lastFrustrumHeightBelow = 0;  //Preliminary value but not real (needed for more complicated profiles)
            // Clears this shared value before the walk so nothing from a previous part reaches
            // updatingBitInformation.
            XMLMain.curRevolve_XML.revolveCommonUpDownRadius = 0;
            // Set once in the climbing phase. newHigherHeight receives a radius value and
            // newHigherHeightLevel the height at which it was seen. Later heights below that level
            // are compared against both.
            bool newHigherHeightFound = false;
            double newHigherHeight = 0;
            double newHigherHeightLevel = 0;
            // auxHeightBelow keeps a height and heightVariableDownstair keeps the larger of two
            // radii seen at that height. skipCurrentValues stays true until the descending walk
            // reaches or passes that height.
            double auxHeightBelow = 0;
            double heightVariableDownstair = 0;
            bool skipCurrentValues = false;
            // Becomes true after the downstair point is inserted. It is then passed to every
            // updatingBitInformation call that follows.
            bool downstairStepAdded = false;
            // Both are parsed from a row's column 1: radiusToCheck takes the radius part and
            // radiusToUpdate the height part.
            double radiusToCheck = 0;
            double radiusToUpdate = 0;
            int noRadii;
            double[] orderedRadii;
            int radiusPos;
            double currentRadius;

            //Main try-catch
            try
            {
                // The body runs at least once, so height index 1 is read even when the sorted
                // total is 0. Every continue in this loop jumps to the while test, moving on to
                // the next height only while heightIndex is below the total.
                do
                {
                    //Initial reference values from the first profile point
                    if (previousRadius == -1111 && previousHeight == -1111 && gridRow >= 1 && revolveBoundaryProfileAttributes[1, 1] != null && revolveBoundaryProfileAttributes[1, 1].Contains(','))
                    {
                        // This reference point is read only once, the first time row 1 holds a
                        // point, because both values then stop being -1111.
                        split = revolveBoundaryProfileAttributes[1, 1].Split(',');
                        previousRadius = Common.Functions.convertToDouble(split[0]);
                        previousHeight = Common.Functions.convertToDouble(split[1]);
                    }

                    //Main loop
                    heightIndex++;
                    // Heights are compared as absolute values throughout, so the sign of the
                    // stored height has no effect on this walk.
                    currentHeight = Math.Abs(XMLMain.curRevolve_XML.revolveCalcsSortComplex[heightIndex, 0]);
                    if (currentHeight > maxProfileHeight)
                    {
                        // Tracks the largest absolute height met. It is passed to
                        // profilePostAnalysis after the walk.
                        maxProfileHeight = currentHeight;
                    }

                    //Special case when wrong profiles appear => Solution: eliminate common profile and generate again
                    if (Math.Abs(currentHeight) == Math.Abs(XMLMain.curFile_XML.revolvePreValsMaxHeight) && Math.Abs(lastHeightFound) == Math.Abs(XMLMain.curFile_XML.revolvePreValsMaxHeight) &&
                        revolveBoundaryProfileAttributes[gridRow, 1] != null)
                    {
                        // Handles two successive heights at the maximum where the current row
                        // starts at radius 0. When more than one radius is present and the largest
                        // is above 0, the walk switches to the descending side, and a segment to
                        // (largest radius, current height) is appended.
                        split = revolveBoundaryProfileAttributes[gridRow, 1].Split(',');
                        if (Common.Functions.convertToDouble(split[0]) == 0)
                        {
                            //Check for radii
                            sortedRadiusArray = Functions.getComplexRadiiFromHeight(heightIndex);
                            // Index 0 holds the number of radii at this height, so this reads the
                            // count and not a radius.
                            int noSortedHeights = (int)sortedRadiusArray[0];
                            if (noSortedHeights > 1)
                            {
                                // After the descending sort, index 1 holds the largest radius,
                                // which becomes the new end point.
                                sortedRadiusArray = Common.Functions.orderDescendently(sortedRadiusArray, noSortedHeights, false);
                                if (sortedRadiusArray[1] > 0)
                                {
                                    firstRound = false;
                                    // The grid is handed to updateGoingUpVals exactly when
                                    // firstRound turns false. The same call is made where the walk
                                    // first drops below the maximum height.
                                    Functions.updateGoingUpVals(revolveBoundaryProfileAttributes);
                                    lastRadiusFound = sortedRadiusArray[1];
                                    lastHeightFound = currentHeight;
                                    revolveBoundaryProfileAttributes[gridRow, 2] = Common.Functions.convertDoubleToString(lastRadiusFound) + "," + Common.Functions.convertDoubleToString(lastHeightFound);
                                    coordsToAdd = revolveBoundaryProfileAttributes[gridRow, 2];
                                    gridRow = gridRow + 1;
                                    revolveBoundaryProfileAttributes[gridRow, 1] = coordsToAdd;
                                    // Ends this height. Row gridRow now holds only its start
                                    // point, which the next appended segment completes.
                                    continue;
                                }
                            }
                        }
                    }

                    //Middle pass between stuff
                    if (lastHeightFound == XMLMain.curFile_XML.revolvePreValsMaxHeight)
                    {
                        // The previous point sits at the maximum height and the current height is
                        // lower, so the climbing phase ends here if it has not already.
                        if (Math.Abs(currentHeight) < XMLMain.curFile_XML.revolvePreValsMaxHeight)
                        {
                            if (firstRound)
                            {
                                firstRound = false;
                                Functions.updateGoingUpVals(revolveBoundaryProfileAttributes);
                            }
                        }
                    }

                    //Normal radius analysis
                    sortedRadiusArray = Functions.getComplexRadiiFromHeight(heightIndex);

                    //Special drastic cases
                    if (currentHeight < lastHeightFound && lastHeightFound == Math.Abs(XMLMain.curFile_XML.revolvePreValsMaxHeight))
                    {
                        // A single radius that is smaller than the previous one, with the previous
                        // point at the maximum height and maximum radius, is tested as a shallow
                        // drop.
                        if (sortedRadiusArray[0] == 1 && sortedRadiusArray[1] < lastRadiusFound && lastRadiusFound == XMLMain.curFile_XML.revolvePreValsMaxRadius)
                        {
                            // The angle in degrees between the two points. For example, with the
                            // last point at (50, 20) and the current one at (40, 18), atan(2 / 10)
                            // is about 11.3 degrees, so the height is skipped.
                            double dropAngle = Math.Atan((lastHeightFound - currentHeight) / (lastRadiusFound - sortedRadiusArray[1])) * 180 / Math.PI;
                            if (dropAngle <= 15)
                            {
                                // Slopes of 15 degrees or less are treated as part of the top
                                // surface and add no point.
                                continue;
                            }
                        }
                    }

                    //Main conditions : common positions
                    if (!firstRound && previousRadius != -1111 && previousHeight != -1111 && sortedRadiusArray[1] > lastRadiusFound &&
                        Common.Functions.comparingSimilarVals(lastRadiusFound, previousRadius, 0.985) && sortedRadiusArray[1] > previousRadius &&
                         currentHeight == previousHeight && lastHeightFound != Math.Abs(XMLMain.curFile_XML.revolvePreValsMaxHeight))
                    {
                        // Skips a height that repeats the reference height of row 1 with a radius
                        // that grows past both the last radius and the reference radius, while the
                        // last radius is close to the reference radius (0.985 tolerance) and the
                        // walk is not at the maximum.
                        continue;
                    }

                    //First if statement
                    if (firstRound && currentHeight == Math.Abs(XMLMain.curFile_XML.revolvePreValsMaxHeight) && lastHeightFound < currentHeight && sortedRadiusArray.GetLength(0) == 2 &&
                        sortedRadiusArray[1] > lastRadiusFound && XMLMain.curFile_XML.revolvePreValsMaxRadius > 0 &&
                        sortedRadiusArray[1] / XMLMain.curFile_XML.revolvePreValsMaxRadius >= 0.9 && (currentHeight - lastHeightFound) / Math.Abs(XMLMain.curFile_XML.revolvePreValsMaxHeight) >= 0.6 &&
                        Math.Abs(XMLMain.curFile_XML.revolvePreValsMaxHeight) <= 20)
                    {
                        //Add first valid position
                        revolveBoundaryProfileAttributes[gridRow, 2] = Common.Functions.convertDoubleToString(lastRadiusFound) + "," + Common.Functions.convertDoubleToString(currentHeight);
                        // In the climbing phase, when the maximum height of at most 20 is first
                        // reached with a single radius of at least 90% of the maximum radius,
                        // after a rise of at least 60%, two points are emitted. The first is the
                        // old radius at the new height, the second the new radius at that height.
                        // Example: last (10, 4), maximum height 12, new radius 46 of 50 gives (10,
                        // 12) then (46, 12).
                        coordsToAdd = revolveBoundaryProfileAttributes[gridRow, 2];
                        gridRow++;
                        revolveBoundaryProfileAttributes[gridRow, 1] = coordsToAdd;

                        //Addd extra valid position in case it is needed (MAIN CONCEPT FOR ADDITIONAL STEP SKIPPING)
                        revolveBoundaryProfileAttributes[gridRow, 2] = Common.Functions.convertDoubleToString(sortedRadiusArray[1]) + "," + Common.Functions.convertDoubleToString(currentHeight);
                        coordsToAdd = revolveBoundaryProfileAttributes[gridRow, 2];
                        gridRow++;
                        revolveBoundaryProfileAttributes[gridRow, 1] = coordsToAdd;

                        //Update vals
                        lastRadiusFound = sortedRadiusArray[1];
                        // The point kept is the outer end of the new step, so the next segment
                        // starts from the larger radius.
                        lastHeightFound = currentHeight;

                        //End of main if-then-else
                        continue;
                    }

                    //Another set of ifs
                    if (firstRound && !newHigherHeightFound && currentHeight == Math.Abs(XMLMain.curFile_XML.revolvePreValsMaxHeight) && lastHeightFound < currentHeight && 
                        Math.Abs(XMLMain.curFile_XML.revolvePreValsMaxHeight) > 0 && XMLMain.curFile_XML.revolvePreValsMaxRadius > 0)
                    {
                        // After the ascending sort, index 1 holds the smallest radius at this
                        // height, and that is the one compared with the last radius.
                        double[] higherRadii = Common.Functions.orderAscendently(sortedRadiusArray, sortedRadiusArray.GetLength(0) - 1, false);
                        if (higherRadii[1] > lastRadiusFound)
                        {
                            double heightGap = currentHeight - lastHeightFound;
                            double radiusGap = higherRadii[1] - lastRadiusFound;
                            // Flags a large jump when the rise is at least half the maximum height
                            // and the radius grows by at least 60% of the maximum radius. Example:
                            // last (5, 10), height 30 of 30, smallest radius 30 of maximum 40. 20
                            // / 30 = 0.67 and 25 / 40 = 0.625, so the flag is set with radius 30
                            // at height 30.
                            if ((heightGap / Math.Abs(XMLMain.curFile_XML.revolvePreValsMaxHeight)) >= 0.5 && (radiusGap / XMLMain.curFile_XML.revolvePreValsMaxRadius) >= 0.6)
                            {
                                newHigherHeightFound = true;
                                newHigherHeight = higherRadii[1];
                                newHigherHeightLevel = currentHeight;
                            }
                        }
                    }

                    //LAST IF STATEMENT :)
                    if (lastHeightFound == Math.Abs(XMLMain.curFile_XML.revolvePreValsMaxHeight) && Math.Abs(XMLMain.curFile_XML.revolvePreValsMaxHeight) > 0 &&
                        currentHeight < lastHeightFound && currentHeight / lastHeightFound >= 0.9 && lastHeightFound >= 15 && lastHeightFound <= 40 && XMLMain.curFile_XML.revolvePreValsMaxRadius > 10)
                    {
                        // Only for a maximum height between 15 and 40 and a maximum radius above
                        // 10. It applies when a height within 10% below the maximum carries a
                        // smallest radius at most 90% of the last one.
                        sortedRadiusArray = Common.Functions.orderAscendently(sortedRadiusArray, sortedRadiusArray.GetLength(0) - 1, false);
                        if (sortedRadiusArray[1] < lastRadiusFound && (sortedRadiusArray[1] / lastRadiusFound) <= 0.9)
                        {
                            // The small drop just below the top is ignored, so no point is added
                            // for this height.
                            continue;
                        }
                    }

                    //Catch negative value when downstair
                    if (!firstRound && sortedRadiusArray.GetLength(0) >= 4 && currentHeight < lastHeightFound)
                    {
                        // Needs at least three radii, since the array length includes the count
                        // slot. After the descending sort, index 1 is the largest radius and the
                        // last index the smallest.
                        sortedRadiusArray = Common.Functions.orderDescendently(sortedRadiusArray, sortedRadiusArray.GetLength(0) - 1, false);
                        bool doEvenFurther = true;
                        if (lastHeightFound == Math.Abs(XMLMain.curFile_XML.revolvePreValsMaxHeight) && Math.Abs(XMLMain.curFile_XML.revolvePreValsMaxHeight) > 0 && currentHeight / lastHeightFound >= 0.9 && lastHeightFound >= 15)
                        {
                            doEvenFurther = false;
                            // Close under the maximum height, when all radii lie within 10% of the
                            // maximum radius, the height is skipped. In that same close case, a
                            // wider spread of radii skips the next check and falls through to the
                            // later cases.
                            if (XMLMain.curFile_XML.revolvePreValsMaxRadius > 10 && ((sortedRadiusArray[1] - sortedRadiusArray[sortedRadiusArray.GetLength(0) - 1]) / XMLMain.curFile_XML.revolvePreValsMaxRadius) <= 0.1)
                            {
                                continue;
                            }
                        }

                        if (doEvenFurther && sortedRadiusArray[1] <= lastRadiusFound)
                        {
                            // When the next height has a single radius close to this height's
                            // smallest one (0.95 tolerance), this height's largest radius is taken
                            // as a downward step.
                            double[] sortedRadiusArray2 = Functions.getComplexRadiiFromHeight(heightIndex + 1);
                            if (sortedRadiusArray2[0] == 1 && Common.Functions.comparingSimilarVals(sortedRadiusArray2[1], sortedRadiusArray[sortedRadiusArray.GetLength(0) - 1], 0.95))
                            {
                                revolveBoundaryProfileAttributes[gridRow, 2] = Common.Functions.convertDoubleToString(sortedRadiusArray[1]) + "," + Common.Functions.convertDoubleToString(currentHeight);
                                coordsToAdd = revolveBoundaryProfileAttributes[gridRow, 2];
                                gridRow++;
                                revolveBoundaryProfileAttributes[gridRow, 1] = coordsToAdd;
                                lastRadiusFound = sortedRadiusArray[1];
                                lastHeightFound = currentHeight;
                                // The largest radius at the current height becomes the new last
                                // point, and the remaining radii here are not used.
                                continue;
                            }
                        }
                    }

                    //Catch particular steps
                    if (currentHeight == Math.Abs(XMLMain.curFile_XML.revolvePreValsMaxHeight) && sortedRadiusArray[0] == 1 && lastRadiusFound > sortedRadiusArray[1])
                    {
                        // Only for a maximum height of at least 25, reached by a rise of at least
                        // 80% of it with a single radius smaller than the last one. The next
                        // height must lie within 10% below and carry a single radius close to the
                        // last one.
                        double heightDifferential = Math.Abs(currentHeight - lastHeightFound);
                        if (heightDifferential / Math.Abs(XMLMain.curFile_XML.revolvePreValsMaxHeight) >= 0.8 && Math.Abs(XMLMain.curFile_XML.revolvePreValsMaxHeight) >= 25)
                        {
                            double nextAnalisedHeight = Math.Abs(XMLMain.curRevolve_XML.revolveCalcsSortComplex[heightIndex + 1, 0]);
                            if (nextAnalisedHeight < currentHeight)
                            {
                                double variationDifHeights = Math.Abs(currentHeight - nextAnalisedHeight);
                                if (variationDifHeights / Math.Abs(XMLMain.curFile_XML.revolvePreValsMaxHeight) <= 0.1)
                                {
                                    //Additional checking on next height
                                    double[] nextHeightSortedRadiiArray = Functions.getComplexRadiiFromHeight(heightIndex + 1);
                                    if (nextHeightSortedRadiiArray[0] == 1 && Common.Functions.comparingSimilarVals(nextHeightSortedRadiiArray[1], lastRadiusFound, 0.985))
                                    {
                                        // Scans end points from row 2 up to the current row until
                                        // one has the last radius, or until an empty cell ends the
                                        // scan. Writing resumes at that row, so any later rows are
                                        // overwritten.
                                        int backtrackRow = 1;
                                        double backtrackedRadius;
                                        string[] backtrackedSplit;
                                        do
                                        {
                                            backtrackRow = backtrackRow + 1;
                                            if (revolveBoundaryProfileAttributes[backtrackRow, 2] == null)
                                            {
                                                break;
                                            }
                                            backtrackedSplit = revolveBoundaryProfileAttributes[backtrackRow, 2].Split(',');
                                            backtrackedRadius = Common.Functions.convertToDouble(backtrackedSplit[0]);
                                            _ = Common.Functions.convertToDouble(backtrackedSplit[1]);
                                        }
                                        while (backtrackedRadius != lastRadiusFound && backtrackRow < gridRow);

                                        // Two points replace what followed the matched row: the
                                        // current radius at this height, then the last radius at
                                        // this height.
                                        gridRow = backtrackRow;
                                        revolveBoundaryProfileAttributes[gridRow, 2] = Common.Functions.convertDoubleToString(sortedRadiusArray[1]) + "," + Common.Functions.convertDoubleToString(currentHeight);
                                        coordsToAdd = revolveBoundaryProfileAttributes[gridRow, 2];
                                        gridRow = gridRow + 1;
                                        revolveBoundaryProfileAttributes[gridRow, 1] = coordsToAdd;
                                        revolveBoundaryProfileAttributes[gridRow, 2] = Common.Functions.convertDoubleToString(lastRadiusFound) + "," + Common.Functions.convertDoubleToString(currentHeight);
                                        coordsToAdd = revolveBoundaryProfileAttributes[gridRow, 2];
                                        gridRow = gridRow + 1;
                                        revolveBoundaryProfileAttributes[gridRow, 1] = coordsToAdd;
                                        lastHeightFound = currentHeight;
                                        continue;
                                    }
                                }
                            }
                        }

                        //Rearranging data via intermediate step catch => Should be done on an additional row...
                        if (revolveBoundaryProfileAttributes[gridRow - 1, 1] != null)
                        {
                            split = revolveBoundaryProfileAttributes[gridRow - 1, 1].Split(',');
                            radiusToCheck = Common.Functions.convertToDouble(split[0]);
                            radiusToUpdate = Common.Functions.convertToDouble(split[1]);
                            if (Common.Functions.comparingSimilarVals(radiusToUpdate, lastHeightFound, 0.985) && radiusToCheck < lastRadiusFound)
                            {
                                // Stepping back one row overwrites the segment that led to the
                                // last point, so that point is replaced by the three new ones.
                                gridRow -= 1;
                                revolveBoundaryProfileAttributes[gridRow, 2] = Common.Functions.convertDoubleToString(sortedRadiusArray[1]) + "," + Common.Functions.convertDoubleToString(lastHeightFound);
                                coordsToAdd = revolveBoundaryProfileAttributes[gridRow, 2];
                                gridRow = gridRow + 1;
                                revolveBoundaryProfileAttributes[gridRow, 1] = coordsToAdd;
                                revolveBoundaryProfileAttributes[gridRow, 2] = Common.Functions.convertDoubleToString(sortedRadiusArray[1]) + "," + Common.Functions.convertDoubleToString(currentHeight);
                                coordsToAdd = revolveBoundaryProfileAttributes[gridRow, 2];
                                gridRow = gridRow + 1;
                                revolveBoundaryProfileAttributes[gridRow, 1] = coordsToAdd;
                                revolveBoundaryProfileAttributes[gridRow, 2] = Common.Functions.convertDoubleToString(lastRadiusFound) + "," + Common.Functions.convertDoubleToString(currentHeight);
                                coordsToAdd = revolveBoundaryProfileAttributes[gridRow, 2];
                                gridRow = gridRow + 1;
                                revolveBoundaryProfileAttributes[gridRow, 1] = coordsToAdd;
                                lastHeightFound = currentHeight;
                                continue;
                            }
                        }
                    }

                    //Going up with a small radius shift right after a flat step
                    if (gridRow > 1 && sortedRadiusArray[0] == 1)
                    {
                        // A climb with a single, slightly smaller radius right after a flat step.
                        // For example, a rise of 20 against a shift of 1 on a maximum height of
                        // 100 meets the 15% rise, 0.1 shift-to-rise and 0.85 similarity limits.
                        if (firstRound && currentHeight > lastHeightFound && sortedRadiusArray[1] < lastRadiusFound)
                        {
                            double heightRise = Math.Abs(currentHeight - lastHeightFound);
                            double radiusShift = Math.Abs(sortedRadiusArray[1] - lastRadiusFound);
                            split = revolveBoundaryProfileAttributes[gridRow - 1, 1].Split(',');
                            radiusToCheck = Common.Functions.convertToDouble(split[0]);
                            radiusToUpdate = Common.Functions.convertToDouble(split[1]);
                            if (radiusToUpdate == lastHeightFound && radiusToCheck < lastRadiusFound && Common.Functions.comparingSimilarVals(radiusToCheck, sortedRadiusArray[1], 0.85) &&
                                heightRise > radiusShift && heightRise > 0 && radiusShift > 0 && heightRise / Math.Abs(XMLMain.curFile_XML.revolvePreValsMaxHeight) >= 0.15 &&
                                Math.Abs(XMLMain.curFile_XML.revolvePreValsMaxHeight) >= 25 && radiusShift / heightRise <= 0.1)
                            {
                                // Moves back two rows and ends that row at the earlier radius on
                                // the last height, dropping the flat step. The current radius is
                                // then dealt with by a later height.
                                gridRow -= 2;
                                revolveBoundaryProfileAttributes[gridRow, 2] = Common.Functions.convertDoubleToString(radiusToCheck) + "," + Common.Functions.convertDoubleToString(lastHeightFound);
                                coordsToAdd = revolveBoundaryProfileAttributes[gridRow, 2];
                                gridRow = gridRow + 1;
                                revolveBoundaryProfileAttributes[gridRow, 1] = coordsToAdd;
                                continue;
                            }
                        }
                    }

                    //OPTIONAL special case when there is an unnecessary second circle at the top... (radii equal)
                    if (firstRound && sortedRadiusArray[0] == 2 && !skipCurrentValues)
                    {
                        // Two radii in the climbing phase: when they differ by at least 30% of the
                        // maximum radius and the larger is at least half of it, the height and the
                        // larger radius are remembered for the descent.
                        double[] descendingRadii = Common.Functions.orderDescendently(sortedRadiusArray, (int)sortedRadiusArray[0], false);
                        if (descendingRadii[2] > 0)
                        {
                            if ((descendingRadii[1] - descendingRadii[2]) / XMLMain.curFile_XML.revolvePreValsMaxRadius >= 0.3)  //At least 1/3 of major radius...
                            {
                                if ((descendingRadii[1] / XMLMain.curFile_XML.revolvePreValsMaxRadius) >= 0.5)
                                {
                                    //First valid height
                                    skipCurrentValues = true;
                                    auxHeightBelow = currentHeight;
                                    heightVariableDownstair = descendingRadii[1];
                                }
                            }
                        }
                    }
                    else if (!firstRound)
                    {
                        // During the descent, the remembered height is cleared when the walk
                        // reaches it after rounding, or when it is passed between the last and
                        // current heights.
                        if (skipCurrentValues)
                        {
                            //Initial steps
                            if (Math.Round(Math.Abs(currentHeight),0) == Math.Round(Math.Abs(auxHeightBelow),0))
                            {
                                skipCurrentValues = false;
                            }
                            else if (Math.Abs(currentHeight) < Math.Abs(auxHeightBelow) && Math.Abs(lastHeightFound) > Math.Abs(auxHeightBelow))
                            {
                                skipCurrentValues = false;
                                double[] downstairRadii = Common.Functions.orderDescendently(sortedRadiusArray, (int)sortedRadiusArray[0], false);
                                if (lastRadiusFound > heightVariableDownstair && downstairRadii[1] < heightVariableDownstair)
                                {
                                    // The slope of the descent is rebuilt from the last point and
                                    // the largest current radius. Since tan(atan(x)) is x, the
                                    // projected radius is auxHeightBelow × radiusDiff /
                                    // heightDiff.
                                    double heightDiffDownstair = Math.Abs(lastHeightFound) - Math.Abs(currentHeight);
                                    double radiusDiffDownstair = lastRadiusFound - downstairRadii[1];

                                    //Trigonometrical STUFF WOW
                                    double outGoingAngle = Math.Atan(radiusDiffDownstair / heightDiffDownstair);
                                    // Example: last (55, 40), current (40, 30), remembered height
                                    // 35 and radius 45, maximum radius 60. 35 × 15 / 10 = 52.5,
                                    // which is above 45; 45 / 52.5 = 0.857 and 52.5 / 60 = 0.875,
                                    // so the point (55, 35) is inserted.
                                    double calculatedRadiusDownstair = auxHeightBelow * Math.Tan(outGoingAngle);
                                    if (calculatedRadiusDownstair > heightVariableDownstair)
                                    {
                                        double angleAdjustment = heightVariableDownstair / calculatedRadiusDownstair;
                                        if (angleAdjustment >= 0.8 && (calculatedRadiusDownstair/XMLMain.curFile_XML.revolvePreValsMaxRadius) >= 0.75)
                                        {
                                            revolveBoundaryProfileAttributes[gridRow, 2] = Common.Functions.convertDoubleToString(lastRadiusFound) + "," + Common.Functions.convertDoubleToString(auxHeightBelow);
                                            coordsToAdd = revolveBoundaryProfileAttributes[gridRow, 2];
                                            lastHeightFound = auxHeightBelow;
                                            
                                            //Also update last frustrum info
                                            lastSortedRadiusArray = new double[2];
                                            lastSortedRadiusArray[1] = lastRadiusFound;
                                            gridRow++;
                                            revolveBoundaryProfileAttributes[gridRow, 1] = coordsToAdd;
                                            downstairStepAdded = true;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    //Vertical step catch
                    if (firstRound && sortedRadiusArray[0] == 1 && gridRow >= 2 && revolveBoundaryProfileAttributes[gridRow - 1, 1] != null &&
                        sortedRadiusArray[1] > lastRadiusFound)
                    {
                        // The previous row's start point is read here: radiusToCheck is its radius
                        // and radiusToUpdate its height.
                        split = revolveBoundaryProfileAttributes[gridRow - 1, 1].Split(',');
                        radiusToCheck = Common.Functions.convertToDouble(split[0]);
                        radiusToUpdate = Common.Functions.convertToDouble(split[1]);
                        if (Math.Abs(lastHeightFound) > Math.Abs(radiusToUpdate) && lastRadiusFound < radiusToCheck && sortedRadiusArray[1] > lastRadiusFound)
                        {
                            double heightStepDiff = Math.Abs(lastHeightFound) - Math.Abs(radiusToUpdate);
                            double radiusDiff2 = radiusToCheck - lastRadiusFound;
                            double radiusDiff3 = sortedRadiusArray[1] - lastRadiusFound;
                            // A vertical step while climbing: the previous start point must be at
                            // least half the maximum height lower, at least 5% of the maximum
                            // radius wider, and the new radius at least 10% of it wider than the
                            // last.
                            if (heightStepDiff / XMLMain.curFile_XML.revolvePreValsMaxHeight >= 0.5 && XMLMain.curFile_XML.revolvePreValsMaxRadius > 0 &&
                                (radiusDiff2 / XMLMain.curFile_XML.revolvePreValsMaxRadius) >= 0.05 && (radiusDiff3 / XMLMain.curFile_XML.revolvePreValsMaxRadius) >= 0.1)
                            {
                                // Three points are laid down: the earlier radius lifted to the
                                // last height, the new radius at the last height, and the new
                                // radius at the current height. The segment ends on the new radius
                                // at the current height.
                                revolveBoundaryProfileAttributes[gridRow - 1, 2] = Common.Functions.convertDoubleToString(radiusToCheck) + "," + Common.Functions.convertDoubleToString(lastHeightFound);
                                coordsToAdd = revolveBoundaryProfileAttributes[gridRow - 1, 2];
                                revolveBoundaryProfileAttributes[gridRow, 1] = coordsToAdd;
                                revolveBoundaryProfileAttributes[gridRow, 2] = Common.Functions.convertDoubleToString(sortedRadiusArray[1]) + "," + Common.Functions.convertDoubleToString(lastHeightFound);
                                coordsToAdd = revolveBoundaryProfileAttributes[gridRow, 2];
                                gridRow = gridRow + 1;
                                revolveBoundaryProfileAttributes[gridRow, 1] = coordsToAdd;
                                revolveBoundaryProfileAttributes[gridRow, 2] = Common.Functions.convertDoubleToString(sortedRadiusArray[1]) + "," + Common.Functions.convertDoubleToString(currentHeight);
                                coordsToAdd = revolveBoundaryProfileAttributes[gridRow, 2];
                                gridRow = gridRow + 1;
                                revolveBoundaryProfileAttributes[gridRow, 1] = coordsToAdd;
                                lastRadiusFound = sortedRadiusArray[1];
                                lastHeightFound = currentHeight;
                                continue;
                            }
                        }
                    }

                    //Checking when highest section (it can enter several times...)
                    if (heightIndex > 1 && Math.Abs(XMLMain.curRevolve_XML.revolveCalcsSortComplex[heightIndex - 1, 0]) == XMLMain.curFile_XML.revolvePreValsMaxHeight)
                    {
                        // This branch runs for a height that follows a maximum-height entry, and
                        // may run more than once. It reads the height of the current row's start
                        // point.
                        split = revolveBoundaryProfileAttributes[gridRow, 1].Split(',');
                        double auxCurrentHeight = Common.Functions.convertToDouble(split[1].Trim());
                        if (auxCurrentHeight == XMLMain.curFile_XML.revolvePreValsMaxHeight && sortedRadiusArray.GetLength(0) == 2)
                        {
                            double[] lastAscendingRadii = Common.Functions.orderAscendently(lastSortedRadiusArray, lastSortedRadiusArray.GetLength(0) - 1, false);
                            // A single radius smaller than the smallest radius stored from the
                            // previous height is skipped. Its height is kept as the frustum height
                            // passed to later calls.
                            if (sortedRadiusArray[1] < lastAscendingRadii[1])
                            {
                                lastFrustrumHeightBelow = currentHeight;
                                continue;
                            }
                        }
                    }

                    //Catching max radius
                    if (currentHeight == XMLMain.curFile_XML.revolvePreValsMaxHeight)
                    {
                        // At the maximum height, the smallest radius becomes the frustum radius
                        // passed to updatingBitInformation. If that radius is 0 and a second one
                        // exists, the second is used.
                        double[] maxHeightRadii = Common.Functions.orderAscendently(sortedRadiusArray, sortedRadiusArray.GetLength(0) - 1, false);
                        lastFrustrumRadiusBelow = maxHeightRadii[1];
                        if (lastFrustrumRadiusBelow == 0 && maxHeightRadii.GetLength(0) >= 3)
                        {
                            lastFrustrumRadiusBelow = maxHeightRadii[2];
                        }
                    }

                    //Deep checking of the different values
                    noRadii = (int)sortedRadiusArray[0];
                    // The length check lets arrays with at least one radius slot through even when
                    // the count in index 0 is 0 or negative.
                    if (noRadii >= 1 || sortedRadiusArray.GetLength(0) >= 2)
                    {
                        //Special case : 2 radii at the highest point
                        if (heightIndex == 1 && noRadii == 2 && XMLMain.curRevolve_XML.revolveCalcsSortComplexTot > 1)
                        {
                            //First array order
                            double[] orderedTopRadii = Common.Functions.orderAscendently(sortedRadiusArray, sortedRadiusArray.GetLength(0) - 1, false);

                            //New array check
                            double nextHeight = Math.Abs(XMLMain.curRevolve_XML.revolveCalcsSortComplex[heightIndex + 1, 0]);
                            double[] nextNoRadii = Functions.getComplexRadiiFromHeight(heightIndex + 1);
                            nextNoRadii = Common.Functions.orderAscendently(nextNoRadii, nextNoRadii.GetLength(0) - 1, false);
                            // When the next height is lower and holds the same smallest radius as
                            // its only radius, rows 1 and 2 are overwritten. Example: radii 10 and
                            // 20 at height 30 with radius 10 alone at 28 give
                            // (10,30)→(10,28)→(20,28).
                            if (nextNoRadii[1] == orderedTopRadii[1] && nextNoRadii.GetLength(0) == 2 && nextHeight < XMLMain.curFile_XML.revolvePreValsMaxHeight)
                            {
                                //Add the values
                                gridRow = 1;
                                revolveBoundaryProfileAttributes[gridRow, 1] = Common.Functions.convertDoubleToString(orderedTopRadii[1]) + "," + Common.Functions.convertDoubleToString(currentHeight);
                                revolveBoundaryProfileAttributes[gridRow, 2] = Common.Functions.convertDoubleToString(orderedTopRadii[1]) + "," + Common.Functions.convertDoubleToString(nextHeight);
                                coordsToAdd = revolveBoundaryProfileAttributes[gridRow, 2];
                                gridRow = gridRow + 1;
                                revolveBoundaryProfileAttributes[gridRow, 1] = coordsToAdd;
                                revolveBoundaryProfileAttributes[gridRow, 2] = Common.Functions.convertDoubleToString(orderedTopRadii[2]) + "," + Common.Functions.convertDoubleToString(nextHeight);
                                coordsToAdd = revolveBoundaryProfileAttributes[gridRow, 2];
                                gridRow = gridRow + 1;
                                revolveBoundaryProfileAttributes[gridRow, 1] = coordsToAdd;

                                //Index to next height
                                heightIndex++;
                                if (Math.Abs(XMLMain.curRevolve_XML.revolveCalcsSortComplex[heightIndex + 1, 0]) == XMLMain.curFile_XML.revolvePreValsMaxHeight)
                                {
                                    // If the height after that is the maximum again, two more
                                    // points are added at height maximum minus next height, first
                                    // at the larger radius and then at the smaller.
                                    double additionalHeight = XMLMain.curFile_XML.revolvePreValsMaxHeight - nextHeight;
                                    revolveBoundaryProfileAttributes[gridRow, 2] = Common.Functions.convertDoubleToString(orderedTopRadii[2]) + "," + Common.Functions.convertDoubleToString(additionalHeight);
                                    coordsToAdd = revolveBoundaryProfileAttributes[gridRow, 2];
                                    gridRow = gridRow + 1;
                                    revolveBoundaryProfileAttributes[gridRow, 1] = coordsToAdd;
                                    revolveBoundaryProfileAttributes[gridRow, 2] = Common.Functions.convertDoubleToString(orderedTopRadii[1]) + "," + Common.Functions.convertDoubleToString(additionalHeight);
                                    coordsToAdd = revolveBoundaryProfileAttributes[gridRow, 2];
                                    gridRow = gridRow + 1;
                                    revolveBoundaryProfileAttributes[gridRow, 1] = coordsToAdd;
                                }
                                continue;
                            }
                        }

                        //Equal radii cases...
                        if (!firstRound && sortedRadiusArray[0] == 1 && sortedRadiusArray[1] > lastRadiusFound
                            && XMLMain.curFile_XML.revolvePreValsMaxRadius > 0 && (sortedRadiusArray[1] - lastRadiusFound) / XMLMain.curFile_XML.revolvePreValsMaxRadius >= 0.15
                            && revolveBoundaryProfileAttributes[gridRow - 1, 1] != null)
                        {
                            split = revolveBoundaryProfileAttributes[gridRow - 1, 1].Split(',');
                            radiusToCheck = Common.Functions.convertToDouble(split[0]);
                            radiusToUpdate = Common.Functions.convertToDouble(split[1]);
                            if (radiusToUpdate == lastHeightFound && radiusToCheck > lastRadiusFound)
                            {
                                //Update values
                                revolveBoundaryProfileAttributes[gridRow, 2] = Common.Functions.convertDoubleToString(lastRadiusFound) + "," + Common.Functions.convertDoubleToString(currentHeight);
                                coordsToAdd = revolveBoundaryProfileAttributes[gridRow, 2];
                                gridRow = gridRow + 1;
                                revolveBoundaryProfileAttributes[gridRow, 1] = coordsToAdd;
                                revolveBoundaryProfileAttributes[gridRow, 2] = Common.Functions.convertDoubleToString(sortedRadiusArray[1]) + "," + Common.Functions.convertDoubleToString(currentHeight);
                                coordsToAdd = revolveBoundaryProfileAttributes[gridRow, 2];
                                gridRow = gridRow + 1;
                                revolveBoundaryProfileAttributes[gridRow, 1] = coordsToAdd;
                                lastRadiusFound = sortedRadiusArray[1];
                                lastHeightFound = currentHeight;
                                continue;
                            }
                        }

                        //catch crazy full going up stuff
                        if (firstRound && currentHeight > lastHeightFound && sortedRadiusArray[0] == 1 && sortedRadiusArray[1] < lastRadiusFound && lastSortedRadiusArray.GetLength(0) >= 3 && gridRow>1)
                        {
                            lastSortedRadiusArray = Common.Functions.orderAscendently(lastSortedRadiusArray, lastSortedRadiusArray.GetLength(0) - 1, false);
                            if (lastSortedRadiusArray[1] > sortedRadiusArray[1] && XMLMain.curFile_XML.revolvePreValsMinRadius > 0 &&
                                ((lastSortedRadiusArray[2] - lastSortedRadiusArray[1]) / XMLMain.curFile_XML.revolvePreValsMinRadius >= 0.2))
                            {
                                // The previous row is rewritten to end on the new radius at the
                                // last height, and a vertical segment to the current height
                                // follows.
                                gridRow -= 1;
                                //Update values
                                revolveBoundaryProfileAttributes[gridRow, 2] = Common.Functions.convertDoubleToString(sortedRadiusArray[1]) + "," + Common.Functions.convertDoubleToString(lastHeightFound);
                                coordsToAdd = revolveBoundaryProfileAttributes[gridRow, 2];
                                gridRow = gridRow + 1;
                                revolveBoundaryProfileAttributes[gridRow, 1] = coordsToAdd;
                                revolveBoundaryProfileAttributes[gridRow, 2] = Common.Functions.convertDoubleToString(sortedRadiusArray[1]) + "," + Common.Functions.convertDoubleToString(currentHeight);
                                coordsToAdd = revolveBoundaryProfileAttributes[gridRow, 2];
                                gridRow = gridRow + 1;
                                revolveBoundaryProfileAttributes[gridRow, 1] = coordsToAdd;
                                lastRadiusFound = sortedRadiusArray[1];
                                lastHeightFound = currentHeight;
                                continue;
                            }
                        }

                        //skipping profile when different from main one based on trigonometric criteria
                        if (!firstRound)
                        {
                            //Check that it complies with straight-line on failure...
                            double[] newValidators = Functions.checkValidityGoingDown(sortedRadiusArray, sortedRadiusArray.GetLength(0) - 1, currentHeight);
                            if (newValidators[0] > 0)
                            {
                                //Update to new number of valid radii (removing bad ones)
                                noRadii = (int)newValidators[0];
                                sortedRadiusArray = newValidators;

                                //Special case when main difference happens between highest radius and subsequent...
                                if (noRadii == 1 && sortedRadiusArray[1] < lastRadiusFound && lastHeightFound == Math.Abs(XMLMain.curFile_XML.revolvePreValsMaxHeight) && gridRow >= 2)
                                {
                                    split = revolveBoundaryProfileAttributes[gridRow - 1, 1].Split(',');
                                    radiusToCheck = Common.Functions.convertToDouble(split[0]);
                                    radiusToUpdate = Common.Functions.convertToDouble(split[1]);
                                    if (radiusToCheck == sortedRadiusArray[1])
                                    {
                                        bool definiteSkip = false;
                                        // Skips when that start point's height is close to this
                                        // height (0.985 tolerance) and between 85% and 100% of the
                                        // maximum. When it sits exactly at the maximum, the row
                                        // before it is checked with a looser 0.7 tolerance and a
                                        // 70% minimum.
                                        if (Common.Functions.comparingSimilarVals(radiusToUpdate, currentHeight, 0.985) && radiusToUpdate < Math.Abs(XMLMain.curFile_XML.revolvePreValsMaxHeight) &&
                                            (radiusToUpdate / Math.Abs(XMLMain.curFile_XML.revolvePreValsMaxHeight) >= 0.85))
                                        {
                                            definiteSkip = true;
                                        }
                                        else if (radiusToUpdate == Math.Abs(XMLMain.curFile_XML.revolvePreValsMaxHeight) && gridRow >= 3)
                                        {
                                            split = revolveBoundaryProfileAttributes[gridRow - 2, 1].Split(',');
                                            radiusToCheck = Common.Functions.convertToDouble(split[0]);
                                            radiusToUpdate = Common.Functions.convertToDouble(split[1]);
                                            if (Common.Functions.comparingSimilarVals(radiusToUpdate, currentHeight, 0.7) && radiusToUpdate < Math.Abs(XMLMain.curFile_XML.revolvePreValsMaxHeight) &&
                                                (radiusToUpdate / Math.Abs(XMLMain.curFile_XML.revolvePreValsMaxHeight) >= 0.7))
                                            {
                                                definiteSkip = true;
                                            }
                                        }
                                        if (definiteSkip)
                                        {
                                            continue;
                                        }
                                    }
                                }

                                //In the case of skipping...
                                if (newHigherHeightFound && currentHeight < newHigherHeightLevel)
                                {
                                    //Check if really wanted to apply (cons: will be wrong when elements present light arcs that starts early)
                                    double[] auxAuxArray = sortedRadiusArray;

                                    //When 2+ radii...
                                    if (sortedRadiusArray.GetLength(0) >= 3)
                                    {
                                        auxAuxArray = Common.Functions.orderAscendently(sortedRadiusArray, noRadii, false);
                                    }

                                    //Do the skip when needed...
                                    if (auxAuxArray[1] < newHigherHeight && (currentHeight / newHigherHeightLevel) >= 0.65 && (auxAuxArray[1] / newHigherHeight) >= 0.75)
                                    {
                                        // A single radius is dropped. With several radii, only the
                                        // second smallest is kept, and the walk moves to it.
                                        if (noRadii <= 1)
                                        {
                                            continue;
                                        }
                                        else
                                        {
                                            noRadii = 1;
                                            sortedRadiusArray[1] = auxAuxArray[2];
                                            revolveBoundaryProfileAttributes[gridRow, 2] = Common.Functions.convertDoubleToString(sortedRadiusArray[1]) + "," + Common.Functions.convertDoubleToString(currentHeight);
                                            coordsToAdd = revolveBoundaryProfileAttributes[gridRow, 2];
                                            gridRow = gridRow + 1;
                                            revolveBoundaryProfileAttributes[gridRow, 1] = coordsToAdd;
                                            lastRadiusFound = sortedRadiusArray[1];
                                            lastHeightFound = currentHeight;
                                            continue;
                                        }
                                    }
                                }

                                //SPECIAL CASE (fast implementation)
                                //when there is no equaliy between previous heights and there is no new valid height set of circles, BUT, low on
                                //gap steps needed (e.g. small circle which raids through the profile...)
                                if (noRadii == 1 && sortedRadiusArray[1] < lastRadiusFound)
                                {
                                    // A lone smaller radius is dropped when it lies much nearer
                                    // the climbing-phase average radius than the last radius.
                                    // Example: last 40, current 20, average 22: 2 / 20 = 0.1,
                                    // which is below 0.45, so the height is skipped.
                                    double firstRadius = Math.Abs(lastRadiusFound - sortedRadiusArray[1]);
                                    double secondRadius = Math.Abs(XMLMain.curRevolve_XML.revolveCalcsSortComplexGoingUpAverRadii - sortedRadiusArray[1]);
                                    if (secondRadius / firstRadius < 0.45)
                                    {
                                        continue;
                                    }
                                }
                            }
                            else
                            {
                                // When no radius passes the check, this height is stored for
                                // frustum use. The walk then tries the smallest radius of the next
                                // height, if it is below the largest radius stored from the
                                // previous height.
                                lastFrustrumHeightBelow = currentHeight;

                                //Advanced checking for wrong radii points (enough height difference...)
                                if (heightIndex < XMLMain.curRevolve_XML.revolveCalcsSortComplexTot)
                                {
                                    double[] nextHeightRadii = Functions.getComplexRadiiFromHeight(heightIndex + 1);
                                    nextHeightRadii = Common.Functions.orderAscendently(nextHeightRadii, (int)nextHeightRadii[0], false);
                                    double[] lastDescendingRadii = Common.Functions.orderDescendently(lastSortedRadiusArray, lastSortedRadiusArray.GetLength(0) - 1, false);
                                    if (lastDescendingRadii[1] > nextHeightRadii[1])
                                    {
                                        double[] singleRadiusArray = new double[2];
                                        singleRadiusArray[1] = nextHeightRadii[1];
                                        double[] checkedRadius = Functions.checkValidityGoingDown(singleRadiusArray, 1, currentHeight);
                                        // The next height's radius is written against the current
                                        // height, and only once checkValidityGoingDown accepts it.
                                        if (checkedRadius[0] > 0)
                                        {
                                            revolveBoundaryProfileAttributes[gridRow, 2] = Common.Functions.convertDoubleToString(nextHeightRadii[1]) + "," + Common.Functions.convertDoubleToString(currentHeight);
                                            coordsToAdd = revolveBoundaryProfileAttributes[gridRow, 2];
                                            gridRow = gridRow + 1;
                                            revolveBoundaryProfileAttributes[gridRow, 1] = coordsToAdd;
                                            lastRadiusFound = nextHeightRadii[1];
                                            lastFrustrumHeightBelow = 0;
                                        }
                                    }
                                }
                                // This branch always ends the current height, so invalid heights
                                // never reach the general point handling below.
                                continue;
                            }
                        }

                        //Sort sorted radii array
                        orderedRadii = Common.Functions.orderAscendently(sortedRadiusArray, noRadii, false);

                        //Hole check
                        if (XMLMain.curRevolve_XML.revolveHasHoleExternalHeightsCount > 0 && gridRow > 1)
                        {
                            bool hasHole = false;
                            int holeRow = 0;
                            do
                            {
                                holeRow++;
                                if (currentHeight >= XMLMain.curRevolve_XML.revolveHasHoleExternalHeights[holeRow, 2])
                                {
                                    split = revolveBoundaryProfileAttributes[gridRow, 1].Split(',');
                                    double auxLowestHeight = Common.Functions.convertToDouble(split[1].Trim());
                                    // A hole applies when the current row starts below its first
                                    // height and the hole has exactly two radii. Those radii are
                                    // swapped if needed so that index 1 holds the smaller one.
                                    if (auxLowestHeight < XMLMain.curRevolve_XML.revolveHasHoleExternalHeights[holeRow, 1] && XMLMain.curRevolve_XML.revolveHasHoleExternalRadiiCount[holeRow] == 2)
                                    {
                                        if (XMLMain.curRevolve_XML.revolveHasHoleExternalRadii[holeRow, 1] > XMLMain.curRevolve_XML.revolveHasHoleExternalRadii[holeRow, 2])
                                        {
                                            double swapRadius = XMLMain.curRevolve_XML.revolveHasHoleExternalRadii[holeRow, 1];
                                            XMLMain.curRevolve_XML.revolveHasHoleExternalRadii[holeRow, 1] = XMLMain.curRevolve_XML.revolveHasHoleExternalRadii[holeRow, 2];
                                            XMLMain.curRevolve_XML.revolveHasHoleExternalRadii[holeRow, 2] = swapRadius;
                                        }

                                        //Main checking part
                                        bool skipMainHoleChecking = false;
                                        double radiusToAdd = 0;
                                        double newCheckRadius = 0;
                                        if (noRadii == 1)
                                        {
                                            if (orderedRadii[noRadii] < XMLMain.curRevolve_XML.revolveHasHoleExternalRadii[holeRow, 1])
                                            {
                                                // With a single radius inside the hole's smaller
                                                // radius, the radius on the far side comes from the
                                                // next height. Its smallest radius is used, or its
                                                // largest when the smallest is still inside the
                                                // hole's larger radius.
                                                radiusToAdd = orderedRadii[noRadii];
                                                double[] invertedLastSortedRadiusArray = Functions.getComplexRadiiFromHeight(heightIndex + 1);
                                                invertedLastSortedRadiusArray = Common.Functions.orderAscendently(invertedLastSortedRadiusArray, invertedLastSortedRadiusArray.GetLength(0) - 1, false);
                                                newCheckRadius = invertedLastSortedRadiusArray[1];
                                                if (newCheckRadius < XMLMain.curRevolve_XML.revolveHasHoleExternalRadii[holeRow, 2])
                                                {
                                                    invertedLastSortedRadiusArray = Common.Functions.orderDescendently(invertedLastSortedRadiusArray, invertedLastSortedRadiusArray.GetLength(0) - 1, false);
                                                    newCheckRadius = invertedLastSortedRadiusArray[1];
                                                }
                                                skipMainHoleChecking = true;
                                                double previousRadiusCalcsSortComplex = Math.Abs(XMLMain.curRevolve_XML.revolveCalcsSortComplex[heightIndex - 1, 0]);
                                                double[] oldGoingUpRadiiArray = Functions.getComplexRadiiFromHeight(heightIndex - 1);
                                                if (oldGoingUpRadiiArray.GetLength(0) == 2)
                                                {
                                                    split = revolveBoundaryProfileAttributes[gridRow, 1].Split(',');
                                                    double holeRowRadius = Common.Functions.convertToDouble(split[0]);
                                                    if (radiusToAdd != holeRowRadius && currentHeight > previousRadiusCalcsSortComplex)
                                                    {
                                                        double biggerValForHoleSkipping = radiusToAdd;
                                                        double smallerValForHoleSkipping = holeRowRadius;
                                                        if (holeRowRadius > radiusToAdd)
                                                        {
                                                            biggerValForHoleSkipping = holeRowRadius;
                                                            smallerValForHoleSkipping = radiusToAdd;
                                                        }
                                                        bool newSkipHoleChecking = false;
                                                        // Adds an extra point at the previous height when
                                                        // the previous height has one radius and the walk is
                                                        // rising. The radii ratio must be at least 0.1 with
                                                        // a height ratio of at least 0.4, or both ratios at
                                                        // most 0.35. The current radius must also be the
                                                        // larger one.
                                                        if ((smallerValForHoleSkipping / biggerValForHoleSkipping) >= 0.1 && previousRadiusCalcsSortComplex / currentHeight >= 0.4)
                                                        {
                                                            newSkipHoleChecking = true;
                                                        }
                                                        if (!newSkipHoleChecking && (smallerValForHoleSkipping / biggerValForHoleSkipping) <= 0.35 && previousRadiusCalcsSortComplex / currentHeight <= 0.35)
                                                        {
                                                            newSkipHoleChecking = true;
                                                        }
                                                        if (newSkipHoleChecking && radiusToAdd > holeRowRadius)
                                                        {
                                                            if (revolveBoundaryProfileAttributes[gridRow, 1] != (Common.Functions.convertDoubleToString(radiusToAdd) + "," + Common.Functions.convertDoubleToString(previousRadiusCalcsSortComplex)))
                                                            {
                                                                gridColumn = 2;
                                                                revolveBoundaryProfileAttributes[gridRow, gridColumn] = Common.Functions.convertDoubleToString(radiusToAdd) + "," + Common.Functions.convertDoubleToString(previousRadiusCalcsSortComplex);
                                                                coordsToAdd = revolveBoundaryProfileAttributes[gridRow, gridColumn];
                                                                gridRow = gridRow + 1;
                                                                gridColumn = 1;
                                                                revolveBoundaryProfileAttributes[gridRow, gridColumn] = coordsToAdd;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        else if (orderedRadii[noRadii] < XMLMain.curRevolve_XML.revolveHasHoleExternalRadii[holeRow, 1] && orderedRadii[1] > XMLMain.curRevolve_XML.revolveHasHoleExternalRadii[holeRow, 2])
                                        {
                                            skipMainHoleChecking = true;
                                            radiusToAdd = orderedRadii[noRadii];
                                            newCheckRadius = orderedRadii[1];
                                        }
                                        // A rectangular notch of six points is written: (radius,
                                        // h), (hole r1, h), (hole r1, hole h1), (hole r2, hole
                                        // h1), (hole r2, h) and (far radius, h), where h is the
                                        // current height.
                                        if (skipMainHoleChecking && radiusToAdd < XMLMain.curRevolve_XML.revolveHasHoleExternalRadii[holeRow, 1] && newCheckRadius > XMLMain.curRevolve_XML.revolveHasHoleExternalRadii[holeRow, 2])
                                        {
                                            gridColumn = 2;
                                            revolveBoundaryProfileAttributes[gridRow, gridColumn] = Common.Functions.convertDoubleToString(radiusToAdd) + "," + Common.Functions.convertDoubleToString(currentHeight);
                                            coordsToAdd = revolveBoundaryProfileAttributes[gridRow, gridColumn];
                                            gridRow = gridRow + 1;
                                            gridColumn = 1;
                                            revolveBoundaryProfileAttributes[gridRow, gridColumn] = coordsToAdd;
                                            gridColumn = 2;
                                            revolveBoundaryProfileAttributes[gridRow, gridColumn] = Common.Functions.convertDoubleToString(XMLMain.curRevolve_XML.revolveHasHoleExternalRadii[holeRow, 1]) + "," + Common.Functions.convertDoubleToString(currentHeight);
                                            coordsToAdd = revolveBoundaryProfileAttributes[gridRow, gridColumn];
                                            gridRow = gridRow + 1;
                                            gridColumn = 1;
                                            revolveBoundaryProfileAttributes[gridRow, gridColumn] = coordsToAdd;
                                            gridColumn = 2;
                                            revolveBoundaryProfileAttributes[gridRow, gridColumn] = Common.Functions.convertDoubleToString(XMLMain.curRevolve_XML.revolveHasHoleExternalRadii[holeRow, 1]) + "," + Common.Functions.convertDoubleToString(XMLMain.curRevolve_XML.revolveHasHoleExternalHeights[holeRow, 1]);
                                            coordsToAdd = revolveBoundaryProfileAttributes[gridRow, gridColumn];
                                            gridRow = gridRow + 1;
                                            gridColumn = 1;
                                            revolveBoundaryProfileAttributes[gridRow, gridColumn] = coordsToAdd;
                                            gridColumn = 2;
                                            revolveBoundaryProfileAttributes[gridRow, gridColumn] = Common.Functions.convertDoubleToString(XMLMain.curRevolve_XML.revolveHasHoleExternalRadii[holeRow, 2]) + "," + Common.Functions.convertDoubleToString(XMLMain.curRevolve_XML.revolveHasHoleExternalHeights[holeRow, 1]);
                                            coordsToAdd = revolveBoundaryProfileAttributes[gridRow, gridColumn];
                                            gridRow = gridRow + 1;
                                            gridColumn = 1;
                                            revolveBoundaryProfileAttributes[gridRow, gridColumn] = coordsToAdd;
                                            gridColumn = 2;
                                            revolveBoundaryProfileAttributes[gridRow, gridColumn] = Common.Functions.convertDoubleToString(XMLMain.curRevolve_XML.revolveHasHoleExternalRadii[holeRow, 2]) + "," + Common.Functions.convertDoubleToString(currentHeight);
                                            coordsToAdd = revolveBoundaryProfileAttributes[gridRow, gridColumn];
                                            gridRow = gridRow + 1;
                                            gridColumn = 1;
                                            revolveBoundaryProfileAttributes[gridRow, gridColumn] = coordsToAdd;
                                            gridColumn = 2;
                                            revolveBoundaryProfileAttributes[gridRow, gridColumn] = Common.Functions.convertDoubleToString(newCheckRadius) + "," + Common.Functions.convertDoubleToString(currentHeight);
                                            coordsToAdd = revolveBoundaryProfileAttributes[gridRow, gridColumn];
                                            gridRow = gridRow + 1;
                                            gridColumn = 1;
                                            revolveBoundaryProfileAttributes[gridRow, gridColumn] = coordsToAdd;
                                            hasHole = true;
                                            break;
                                        }
                                    }
                                }
                            }
                            while (holeRow < XMLMain.curRevolve_XML.revolveHasHoleExternalHeightsCount);
                            if (hasHole)
                            {
                                // After a notch, the last point is read from the chained value,
                                // which is the far radius at the current height.
                                split = coordsToAdd.Split(',');
                                lastRadiusFound = Convert.ToDouble(split[0].Trim());
                                lastHeightFound = Convert.ToDouble(split[1].Trim());
                                continue;
                            }
                        }

                        //Not a repeated height with a smaller radius than the last one found
                        if (Math.Round(Math.Abs(currentHeight), 0) != Math.Round(Math.Abs(lastHeightFound), 0) || !(lastRadiusFound > Math.Abs(orderedRadii[noRadii])))
                        {
                            //For mirrored stuff!
                            if (Math.Round(orderedRadii[noRadii], 3) == Math.Round(lastRadiusFound, 3))
                            {
                                bool dontUseHoleStuff = true;
                                if (firstRound)
                                {
                                    if (currentHeight == XMLMain.curFile_XML.revolvePreValsMaxHeight)
                                    {
                                        dontUseHoleStuff = false;
                                    }
                                }
                                else 
                                {
                                    dontUseHoleStuff = true;
                                }
                                if (dontUseHoleStuff)
                                {
                                    orderedRadii = Common.Functions.orderDescendently(sortedRadiusArray, noRadii, false);
                                }
                            }
                            else if (!firstRound && noRadii == 2)
                            {
                                bool definitelySkip = false;
                                //Really specific cases were the height is apparently lower in height (should not be skipped)
                                double[] nextHeightSortedRadiiArray2 = Functions.getComplexRadiiFromHeight(heightIndex + 1);
                                if (nextHeightSortedRadiiArray2.GetLength(0) > 1)
                                {
                                    nextHeightSortedRadiiArray2 = Common.Functions.orderAscendently(nextHeightSortedRadiiArray2, nextHeightSortedRadiiArray2.GetLength(0) - 1, false);
                                    // During the descent with two radii both below the last one,
                                    // the order flips to descending unless the next height's
                                    // smallest radius reaches at least the larger of the two.
                                    if (orderedRadii[1] < lastRadiusFound && orderedRadii[2] < lastRadiusFound && !(nextHeightSortedRadiiArray2[1] >= orderedRadii[2]))
                                    {
                                        definitelySkip = true;
                                        orderedRadii = Common.Functions.orderDescendently(orderedRadii, noRadii, false);
                                    }
                                }
                                if (!definitelySkip)
                                {
                                    split = revolveBoundaryProfileAttributes[gridRow, 1].Split(',');
                                    double auxOldNewRadius = Common.Functions.convertToDouble(split[0]);
                                    _ = Common.Functions.convertToDouble(split[1]);
                                    double[] descendingCheckRadii = Common.Functions.orderDescendently(orderedRadii, noRadii, false);
                                    if (auxOldNewRadius > descendingCheckRadii[2])
                                    {
                                        double numerator = auxOldNewRadius;
                                        double denominaror = descendingCheckRadii[1];
                                        if (descendingCheckRadii[1] > auxOldNewRadius)
                                        {
                                            numerator = descendingCheckRadii[1];
                                            denominaror = auxOldNewRadius;
                                        }
                                        // Compares the current row's start radius with the larger
                                        // radius here. When they match to 0.999 and the smaller
                                        // radius is clearly smaller, the radii are walked largest
                                        // first.
                                        double both3OldAnd3New = denominaror / numerator;
                                        if (both3OldAnd3New >= 0.999 && descendingCheckRadii[2] / descendingCheckRadii[1] < (0.99 * both3OldAnd3New))
                                        {
                                            orderedRadii = Common.Functions.orderDescendently(orderedRadii, noRadii, false);
                                        }
                                    }
                                }
                            }

                            //FUNCTION MOST IMPORTANT MOMENT!
                            if (!firstRound && previousSkipRadii == 0 && Math.Round(Math.Abs(currentHeight), 3) != Math.Round(Math.Abs(XMLMain.curFile_XML.revolvePreValsMaxHeight), 3))
                            {
                                previousSkipRadii = currentHeight;
                            }
                            // Runs once, at the next different height, and sets
                            // negativeAreaChecker when the largest radius equals the one recorded
                            // at the maximum height and the recorded height is at least 30% of the
                            // maximum.
                            if (!skipMaxHeightString && currentHeight != previousSkipRadii && previousSkipRadii != 0)
                            {
                                skipMaxHeightString = true;
                                double[] skipRadiiArray = Common.Functions.orderDescendently(orderedRadii, noRadii, false);
                                if (skipRadiiArray[1] == lastSimilarRadius && previousSkipRadii / XMLMain.curFile_XML.revolvePreValsMaxHeight >= 0.30)
                                {
                                    negativeAreaChecker = true;
                                }
                            }
                            // Updated after the check, so the radius recorded at the maximum
                            // height is the one compared later.
                            if (Math.Round(Math.Abs(currentHeight), 3) == Math.Round(Math.Abs(XMLMain.curFile_XML.revolvePreValsMaxHeight), 3))
                            {
                                double[] maxHeightDescending = Common.Functions.orderDescendently(orderedRadii, noRadii, false);
                                lastSimilarRadius = maxHeightDescending[1];
                            }

                            radiusPos = 0;
                            // Emits one segment per radius at this height, in the order chosen
                            // above, each from the last point to the current radius.
                            do
                            {
                                //Get current checking radius
                                radiusPos++;
                                currentRadius = orderedRadii[radiusPos];

                                //Add max profile radius
                                if (currentRadius > maxProfileRadius)
                                {
                                    maxProfileRadius = currentRadius;
                                }

                                //Impossible case
                                if (currentRadius == -1111)
                                {
                                    if (heightIndex < XMLMain.curRevolve_XML.revolveCalcsSortComplexTot)
                                    {
                                        double[] nextHeightRadiiArray = Functions.getComplexRadiiFromHeight(heightIndex + 1);
                                        double[] sortedNextHeightSortedRadiiArray = Common.Functions.orderAscendently(nextHeightRadiiArray, (int)nextHeightRadiiArray[0], false);
                                        if (Math.Round(sortedNextHeightSortedRadiiArray[(int)nextHeightRadiiArray[0]], 3) == Math.Round(lastRadiusFound, 3))
                                        {
                                            bool useHoleStuff = true;
                                            if (firstRound && heightIndex == XMLMain.curRevolve_XML.revolveCalcsSortComplexTot)
                                            {
                                                useHoleStuff = false;
                                            }
                                            if (useHoleStuff)
                                            {
                                                orderedRadii = Common.Functions.orderDescendently(sortedRadiusArray, noRadii, false);
                                            }
                                        }
                                        currentRadius = sortedNextHeightSortedRadiiArray[1];
                                    }
                                    else
                                    {
                                        currentRadius = lastRadiusFound;
                                    }
                                    if (currentRadius > maxProfileRadius)
                                    {
                                        maxProfileRadius = currentRadius;
                                    }
                                }
                                // The first segment has no start point yet. Row 1 column 1 takes
                                // the first radius, and the following radius, or if none remain
                                // the next height, supplies its end.
                                if (gridRow == 1)
                                {
                                    gridColumn = 1;
                                    revolveBoundaryProfileAttributes[gridRow, gridColumn] = Common.Functions.convertDoubleToString(currentRadius) + "," + Common.Functions.convertDoubleToString(currentHeight);
                                    split = revolveBoundaryProfileAttributes[gridRow, gridColumn].Split(',');
                                    lastRadiusFound = Convert.ToDouble(split[0].Trim());
                                    if (noRadii > radiusPos)
                                    {
                                        radiusPos++;
                                        currentRadius = orderedRadii[radiusPos];
                                    }
                                    else
                                    {
                                        // Reading the next height here consumes it inside the
                                        // inner loop. The outer loop then starts from the height
                                        // after it.
                                        heightIndex++;
                                        currentHeight = Math.Abs(XMLMain.curRevolve_XML.revolveCalcsSortComplex[heightIndex, 0]);

                                        //Check for maximum height
                                        if (currentHeight > maxProfileHeight)
                                        {
                                            maxProfileHeight = currentHeight;
                                        }

                                        //Special case when mirrored wrong profiles appear...
                                        sortedRadiusArray = Functions.getComplexRadiiFromHeight(heightIndex);
                                        noRadii = (int)sortedRadiusArray[0];
                                        if (noRadii < 1)
                                        {
                                            // This continue belongs to the inner loop. With a
                                            // count below 1 the radiusPos test fails, so it leaves
                                            // the inner loop as well.
                                            continue;
                                        }
                                        orderedRadii = Common.Functions.orderAscendently(sortedRadiusArray, noRadii, false);
                                        radiusPos = 1;
                                        currentRadius = orderedRadii[radiusPos];
                                    }
                                    if (firstRound && sortedRadiusArray[0] == 2 && !skipCurrentValues)
                                    {
                                        double[] firstRowDescending = Common.Functions.orderDescendently(sortedRadiusArray, (int)sortedRadiusArray[0], false);
                                        if (firstRowDescending[2] > 0 && (firstRowDescending[1] - firstRowDescending[2]) / XMLMain.curFile_XML.revolvePreValsMaxRadius >= 0.3 &&  //At least 1/3 of major radius...
                                            (firstRowDescending[1] / XMLMain.curFile_XML.revolvePreValsMaxRadius) >= 0.5)
                                        {
                                            //First valid height
                                            skipCurrentValues = true;
                                            auxHeightBelow = currentHeight;
                                            heightVariableDownstair = firstRowDescending[1];
                                        }
                                    }
                                    if (currentRadius > maxProfileRadius)
                                    {
                                        maxProfileRadius = currentRadius;
                                    }
                                    double biggerRadius = currentRadius;
                                    double smallerRadius = lastRadiusFound;
                                    if (lastRadiusFound > biggerRadius)
                                    {
                                        biggerRadius = lastRadiusFound;
                                        smallerRadius = currentRadius;
                                    }
                                    gridColumn = 2;
                                    // updatingBitInformation returns the grid with the segment
                                    // written. Its row 0 carries the point to chain in [0,0] and
                                    // the last written row in [0,1].
                                    revolveBoundaryProfileAttributes = Functions.updatingBitInformation(revolveBoundaryProfileAttributes, firstRound, auxAverRadius, currentRadius, lastRadiusFound, currentHeight, lastHeightFound,
                                        biggerRadius, smallerRadius, coordsToAdd, gridRow, gridColumn, negativeAreaChecker, noRadii, lastSortedRadiusArray, heightIndex, maxProfileRadius, sortedRadiusArray,
                                        lastFrustrumRadiusBelow, lastFrustrumHeightBelow, downstairStepAdded);
                                    // If the returned row has no end point and its start differs
                                    // from the current point, the current point is written as its
                                    // end.
                                    if (revolveBoundaryProfileAttributes[Convert.ToInt32(revolveBoundaryProfileAttributes[0, 1]), 2] == null &&
                                        revolveBoundaryProfileAttributes[Convert.ToInt32(revolveBoundaryProfileAttributes[0, 1]), 1] != Common.Functions.convertDoubleToString(currentRadius) + "," + Common.Functions.convertDoubleToString(currentHeight))
                                    {
                                        revolveBoundaryProfileAttributes[Convert.ToInt32(revolveBoundaryProfileAttributes[0, 1]), 2] = Common.Functions.convertDoubleToString(currentRadius) + "," + Common.Functions.convertDoubleToString(currentHeight);
                                    }
                                    coordsToAdd = revolveBoundaryProfileAttributes[0, 0];
                                    // Writing resumes one row after the row reported in [0,1], and
                                    // that row's start point is the chained point.
                                    gridRow = Convert.ToInt32(revolveBoundaryProfileAttributes[0, 1]);
                                    gridRow = gridRow + 1;
                                    gridColumn = 1;
                                    revolveBoundaryProfileAttributes[gridRow, gridColumn] = coordsToAdd;
                                }
                                else
                                {
                                    double biggerRadius = currentRadius;
                                    double smallerRadius = lastRadiusFound;
                                    if (lastRadiusFound > biggerRadius)
                                    {
                                        biggerRadius = lastRadiusFound;
                                        smallerRadius = currentRadius;
                                    }
                                    // At the maximum height the first segment always targets the
                                    // smallest radius, whatever order was chosen for this height.
                                    if (radiusPos == 1 && Math.Abs(currentHeight) == Math.Abs(XMLMain.curFile_XML.revolvePreValsMaxHeight))
                                    {
                                        orderedRadii = Common.Functions.orderAscendently(sortedRadiusArray, noRadii, false);
                                        currentRadius = orderedRadii[1];
                                    }
                                    gridColumn = 2;
                                    revolveBoundaryProfileAttributes = Functions.updatingBitInformation(revolveBoundaryProfileAttributes, firstRound, auxAverRadius, currentRadius, lastRadiusFound, currentHeight, lastHeightFound,
                                        biggerRadius, smallerRadius, coordsToAdd, gridRow, gridColumn, negativeAreaChecker, noRadii, lastSortedRadiusArray, heightIndex, maxProfileRadius, sortedRadiusArray,
                                        lastFrustrumRadiusBelow, lastFrustrumHeightBelow, downstairStepAdded);
                                    coordsToAdd = revolveBoundaryProfileAttributes[0, 0];
                                    gridRow = Convert.ToInt32(revolveBoundaryProfileAttributes[0, 1]);
                                    // Row 0 column 2 passes back a frustum height for the next
                                    // call.
                                    lastFrustrumHeightBelow = Common.Functions.convertToDouble(revolveBoundaryProfileAttributes[0, 2]);
                                    gridRow = gridRow + 1;
                                    gridColumn = 1;
                                    revolveBoundaryProfileAttributes[gridRow, gridColumn] = coordsToAdd;
                                }
                                // The radii used here become the previous height's radii for the
                                // frustum and hole checks.
                                lastSortedRadiusArray = orderedRadii;
                                if (coordsToAdd != null && coordsToAdd.Contains(","))
                                {
                                    // The last point is always taken from the chained value, not
                                    // from currentRadius, because the helper can adjust the point.
                                    split = coordsToAdd.Split(',');
                                    lastRadiusFound = Convert.ToDouble(split[0].Trim());
                                    lastHeightFound = Convert.ToDouble(split[1].Trim());
                                }
                            }
                            while (radiusPos < noRadii);
                            // The frustum height applies only to the height just processed.
                            lastFrustrumHeightBelow = 0;
                        }
                    }
                }
                while (heightIndex < XMLMain.curRevolve_XML.revolveCalcsSortComplexTot);

                //Last part of the function
                if (gridColumn == 1)
                {
                    split = revolveBoundaryProfileAttributes[gridRow, gridColumn].Split(',');
                    double lastRowRadius = Common.Functions.convertToDouble(split[0].Trim());
                    double lastRowHeight = Common.Functions.convertToDouble(split[1].Trim());
                    split = revolveBoundaryProfileAttributes[1, 1].Split(',');
                    double firstRowRadius = Common.Functions.convertToDouble(split[0].Trim());
                    double firstRowHeight = Common.Functions.convertToDouble(split[1].Trim());

                    double previousRowRadius = 0.0;
                    double previousRowHeight = 0.0;
                    if (gridRow > 1)
                    {
                        split = revolveBoundaryProfileAttributes[gridRow - 1, gridColumn].Split(',');
                        previousRowRadius = Common.Functions.convertToDouble(split[0].Trim());
                        previousRowHeight = Common.Functions.convertToDouble(split[1].Trim());
                    }

                    //Case with 1 level
                    bool normalAnalysis = true;
                    // When the last two points share a height and the radius grew, the final row
                    // is dropped and the previous row's end closes the chain.
                    if (previousRowRadius > 0 && previousRowHeight == lastRowHeight && previousRowRadius < lastRowRadius)
                    {
                        gridRow--;
                    }
                    else if (previousRowHeight > lastRowHeight && previousRowHeight == firstRowHeight && lastRowRadius == previousRowRadius)
                    {
                        if (firstRowRadius < lastRowRadius && lastRowHeight < firstRowHeight)
                        {
                            gridColumn = 2;
                            revolveBoundaryProfileAttributes[gridRow, 2] = Common.Functions.convertDoubleToString(firstRowRadius) + "," + Common.Functions.convertDoubleToString(lastRowHeight);
                            coordsToAdd = revolveBoundaryProfileAttributes[gridRow, 2];
                            gridRow = gridRow + 1;
                            revolveBoundaryProfileAttributes[gridRow, 1] = coordsToAdd;
                            revolveBoundaryProfileAttributes[gridRow, 2] = Common.Functions.convertDoubleToString(firstRowRadius) + "," + Common.Functions.convertDoubleToString(firstRowHeight);
                        }
                        else
                        {
                            revolveBoundaryProfileAttributes[gridRow, 1] = null;
                            gridRow -= 1;
                            revolveBoundaryProfileAttributes[gridRow, 1] = null;
                            revolveBoundaryProfileAttributes[gridRow, 2] = null;
                            gridRow -= 1;
                            gridColumn = 2;
                        }
                        normalAnalysis = false;
                    }

                    if (normalAnalysis)
                    {
                        // A profile ending below its start, at or under the minimum height, is
                        // closed by a horizontal segment to the first radius and then back up to
                        // the first point.
                        if (firstRowHeight > lastRowHeight && firstRowHeight > XMLMain.curFile_XML.revolvePreValsMinHeight && lastHeightFound <= XMLMain.curFile_XML.revolvePreValsMinHeight)
                        {
                            gridColumn = 2;
                            revolveBoundaryProfileAttributes[gridRow, gridColumn] = Common.Functions.convertDoubleToString(firstRowRadius) + "," + Common.Functions.convertDoubleToString(lastHeightFound);
                            coordsToAdd = revolveBoundaryProfileAttributes[gridRow, gridColumn];
                            gridRow = gridRow + 1;
                            revolveBoundaryProfileAttributes[gridRow, 1] = coordsToAdd;
                            revolveBoundaryProfileAttributes[gridRow, 2] = revolveBoundaryProfileAttributes[1, 1];
                        }
                        else if (firstRowHeight < lastHeightFound && Math.Abs(lastHeightFound - firstRowHeight) / XMLMain.curFile_XML.revolvePreValsMaxHeight >= 0.8 && lastRadiusFound > firstRowRadius)
                        {
                            gridColumn = 2;
                            revolveBoundaryProfileAttributes[gridRow, gridColumn] = Common.Functions.convertDoubleToString(lastRadiusFound) + "," + Common.Functions.convertDoubleToString(firstRowHeight);
                            coordsToAdd = revolveBoundaryProfileAttributes[gridRow, gridColumn];
                            gridRow = gridRow + 1;
                            revolveBoundaryProfileAttributes[gridRow, 1] = coordsToAdd;
                            revolveBoundaryProfileAttributes[gridRow, 2] = revolveBoundaryProfileAttributes[1, 1];
                        }
                        else
                        {
                            // Otherwise the final row ends directly on the first point, closing
                            // the loop.
                            gridColumn = 2;
                            revolveBoundaryProfileAttributes[gridRow, gridColumn] = revolveBoundaryProfileAttributes[1, 1];
                        }
                    }
                }
            }
            catch
            {
                Common.Functions.errorManagement("There was an error while generating the revolve profile in file " + Common.Start.curFile_Global.fileName, "", 3000, true, true);
            }

            // A profile without a complete first segment is reported as failed, and the grid is
            // returned without post-analysis.
            if (revolveBoundaryProfileAttributes[1, 1] == null || revolveBoundaryProfileAttributes[1, 2] == null)
            {
                Common.Functions.errorManagement("There was an error while analysing the revolve profile in file " + Common.Start.curFile_Global.fileName, "", 3000, true, true);
            }
            else
            {
                //Profile post-analysis
                Functions.calculateAverRadiiVariation(revolveBoundaryProfileAttributes);
                lastPos1 = gridRow;
                // Post-analysis can rewrite the grid, so the smallest-radius scan below reads its
                // result.
                revolveBoundaryProfileAttributes = Enhancements.profilePostAnalysis(revolveBoundaryProfileAttributes, maxProfileHeight, maxProfileRadius);

                //Second post-analysis
                double maxSmallestRadius = 9999;
                bool stopAutomatic = false;
                gridRow = 1;
                // Scans end points from row 2 until a row is incomplete, skipping rows whose
                // column 0 is "4". If no row qualifies, 9999 is stored.
                do
                {
                    gridRow++;
                    if (revolveBoundaryProfileAttributes[gridRow, 1] == null || revolveBoundaryProfileAttributes[gridRow, 2] == null)
                    {
                        stopAutomatic = true;
                    }
                    else if (revolveBoundaryProfileAttributes[gridRow, 0] != "4")
                    {
                        split = revolveBoundaryProfileAttributes[gridRow, 2].Split(',');
                        if (Common.Functions.convertToDouble(split[0]) < maxSmallestRadius)
                        {
                            maxSmallestRadius = Common.Functions.convertToDouble(split[0]);
                        }
                    }
                }
                while (!stopAutomatic);
                XMLMain.curRevolve_XML.revolveProfileSmallestRadius = maxSmallestRadius;

                //Final adjustment for coordinates...
                revolveBoundaryProfileAttributes[0, 0] = Common.Functions.convertDoubleToString(Enhancements.biggerRadius00);
                revolveBoundaryProfileAttributes[0, 1] = Common.Functions.convertDoubleToString(Enhancements.higherHeight00);
            }

            //Output
            return revolveBoundaryProfileAttributes;
        }
    }
}
