/*
 * Decides whether the parsed drawing describes a part of revolution and, if so, whether it is pure
 * or non-concentric; otherwise it hands the file to normal-case corrections. start first turns
 * accumulated sums into averages. It then tries the revolve path only when there are fewer than
 * 250 revolve pre-values and no circles came from pcurves. startRevolve relies on
 * minimumConditionsForRevolve, which calls quickRevolvePreCheck to compare view areas, groups the
 * pre-values by view and shared X-Y, and checks heights and surrounding objects. The two static
 * fields carry the chosen view and central circle from that check into startRevolve, so the check
 * must run first; all methods share curFile_XML and the tempObject slot tempVar.
 */
using System;
using System.IO;
using System.Linq;

namespace GartaTia
{
    class Main
    {
        /// <summary>
        /// View type of the winning pre-value group. minimumConditionsForRevolve assigns it when it
        /// accepts and resets it to undefined when its top-view control check rejects; startRevolve
        /// compares every valid object against it and copies it into curFile_XML.revolveViewType.
        /// </summary>
        static Common.Variables.viewType revolveViewType;

        /// <summary>
        /// object2 index of the circle found at the winning group's largest-Z coordinates, assigned
        /// only when at least two height differences exist; startRevolve loads it to take the
        /// common X-Y-Z centre.
        /// </summary>
        static int revolveMaxCircleIndex;

        /// <summary>
        /// Runs the stage in order: averages, an optional revolve attempt in tempObject slot 1,
        /// then normal-case corrections (subtype 2) whenever neither revolve flag is set, including
        /// when the attempt was skipped or rejected.
        /// </summary>
        public static void start()
        {
            //-----------------preliminary calculations----------------------
            preCalculations();
            //---------------------------------------------------------------
            if (Common.Start.curFile_Global.getOut) return;
            //process for REVOLVE
            if (XML.XMLObjects.Main.curFile_XML.revolvePreValsCount < 250 && !Common.Start.curFile_Global.hasCirclesFromPcurves)
                startRevolve(1);
            if (!XML.XMLObjects.Main.curFile_XML.revolveNonConcentric &&
                !XML.XMLObjects.Main.curFile_XML.revolvePure)
                startTELLERAPostActions(2);
            if (Common.Start.curFile_Global.getOut) return;
        }

        /// <summary>
        /// Converts running sums into means in place, e.g. a radius sum of 30 over
        /// validCirclesCount 3 becomes 10; because the fields are overwritten, a second call would
        /// divide again, so it must run once.
        /// </summary>
        static void preCalculations()
        {
            //average of valid circles average radius
            XML.XMLObjects.Main.curFile_XML.validCirclesAverRadius = XML.XMLObjects.Main.curFile_XML.validCirclesAverRadius /
                         XML.XMLObjects.Main.curFile_XML.validCirclesCount;
            //final calculation of summation of found heights
            XML.XMLObjects.Main.curFile_XML.revolvePreValsAverHeight = XML.XMLObjects.Main.curFile_XML.revolvePreValsAverHeight /
                XML.XMLObjects.Main.curFile_XML.revolvePreValsAverHeightCount;
        }

        /// <summary>
        /// Dispatches post actions: 1 runs revolve corrections, 2 runs normal-case corrections, and
        /// any other value does nothing.
        /// </summary>
        static void startTELLERAPostActions(int subType)
        {
            if (subType == 1)
                FinalCorrections.Main.startRevolveCorrections();
            else if (subType == 2)
                FinalCorrections.Main.startNormalCaseCorrections();
        }

        /// <summary>
        /// Attempts the revolve classification in tempObject slot tempVar; on acceptance it runs
        /// revolve corrections, stores the centre, removes imperfect STEP bundles, classifies the
        /// part as concentric or not, runs Revolve.Main.start and sets STEP mainType.
        /// </summary>
        static void startRevolve(int tempVar)
        {
            try
            {
                // The slot must exist before fromObjectToValues writes into it below.
                if (XML.XMLObjects.Main.tempObject[tempVar] == null)
                    XML.Running.Current_OBJECT.restart(tempVar);

                //quick pre check
                if (XML.XMLObjects.Main.curFile_XML.validCirclesCount < 2)
                    return;

                // A false result ends the attempt with no flag set, leaving start to run
                // normal-case corrections.
                bool goOn = minimumConditionsForRevolve(tempVar);
                if (goOn)
                {
                    // Revolve corrections run before the centre circle is loaded and before
                    // imperfect bundles are removed.
                    startTELLERAPostActions(1);
                    // Loads the centre circle chosen by minimumConditionsForRevolve; its first
                    // three coordinates become the common centre that every other circle is
                    // compared against.
                    XML.XMLObjects.Functions.fromObjectToValues(revolveMaxCircleIndex, false, tempVar);
                    for (int i = 1; i <= 3; i++)
                        XML.XMLObjects.Main.curFile_XML.revolvePreValsCommonCoods[i] = XML.XMLObjects.Main.tempObject[tempVar].coords[i];

                    XML.XMLObjects.Main.curFile_XML.revolveViewType = revolveViewType;

                    // Imperfect STEP bundles are removed before the concentricity scan so they
                    // cannot mark the part non-concentric.
                    if (Common.Start.curFile_Global.inputType == Common.Variables.inputType.STEP && STEP.Main.curFile_STEP.imperfectBundleCount > 0)
                    {
                        for (int i = 1; i <= STEP.Main.curFile_STEP.imperfectBundleCount; i++)
                        {
                            // imperfectBundles holds 1-based object2 indices; each is mapped
                            // through object2Region and that region is deleted.
                            int data = STEP.Main.curFile_STEP.imperfectBundles[i];
                            int reg = XML.XMLObjects.Main.curFile_XML.object2Region[data];
                            XML.XMLObjects.Functions.deleteXMLObject(reg);
                        }
                    }

                    // The scan marks the part non-concentric on the first valid object that is not
                    // a circle, lies in another view, or has X or Y not similar (0.985) to the
                    // centre; Z is not compared, so circles stacked along the axis at one X-Y stay
                    // concentric.
                    bool nonConcentric = false;

                    for (int k = 1; k <= XML.XMLObjects.Main.curFile_XML.object2Count; k++)
                    {
                        int kReg = XML.XMLObjects.Main.curFile_XML.object2Region[k];
                        // Objects without a region (below 1) or in a wrong region are ignored.
                        if (kReg >= 1 && !XML.XMLObjects.Main.curFile_XML.regionWrong[kReg])
                        {
                            if (XML.XMLObjects.Main.curFile_XML.objectType2[k] != Common.Variables.XMLObjectType2.circle)
                            {
                                nonConcentric = true;
                                break;
                            }
                            XML.XMLObjects.Functions.fromObjectToValues(k, false, tempVar);
                            if (XML.XMLObjects.Main.tempObject[tempVar].viewType != revolveViewType)
                            {
                                nonConcentric = true;
                                break;
                            }
                            if (!Common.Functions.comparingSimilarVals(XML.XMLObjects.Main.tempObject[tempVar].coords[1], XML.XMLObjects.Main.curFile_XML.revolvePreValsCommonCoods[1], 0.985) ||
                                !Common.Functions.comparingSimilarVals(XML.XMLObjects.Main.tempObject[tempVar].coords[2], XML.XMLObjects.Main.curFile_XML.revolvePreValsCommonCoods[2], 0.985))
                            {
                                nonConcentric = true;
                                break;
                            }
                        }
                    }

                    // Exactly one of the two flags is set before Revolve.Main.start runs, and
                    // start uses either flag to skip normal-case corrections.
                    if (nonConcentric)
                    {
                        XML.XMLObjects.Main.curFile_XML.revolveNonConcentric = true;
                        Revolve.Main.start();
                        STEP.Main.curFile_STEP.mainType = 5;
                    }
                    else
                    {
                        XML.XMLObjects.Main.curFile_XML.revolvePure = true;
                        Revolve.Main.start();
                        STEP.Main.curFile_STEP.mainType = 4; //cylinder
                    }
                    // An empty file is created at XMLFullPath when none exists; an existing file
                    // is left untouched.
                    if (!File.Exists(Common.Start.curFile_Global.XMLFullPath))
                    {
                        Stream tempStream = new FileStream(Common.Start.curFile_Global.XMLFullPath, FileMode.Create);
                        tempStream.Close();
                    }
                }
            }
            catch
            {
                // Any exception in this path is swallowed; flags set before it stay set and start
                // carries on.
                ;//do nothing
            }
        }

        /// <summary>
        /// Accepts a revolve only when the quick area check passes, the largest same-view group of
        /// pre-values sharing X-Y has at least six members and at least two height differences, a
        /// circle with surrounding objects exists at its largest-Z coordinates, and the other valid
        /// objects mostly agree with that centre; a final top-view check can still reject.
        /// </summary>
        static bool minimumConditionsForRevolve(int tempVar)
        {
            bool decision = false;

            if (!quickRevolvePreCheck(tempVar))
                return false;
            //searching for circles with the same valid height
            double[,] outputCoords = new double[XML.XMLObjects.Main.curFile_XML.revolvePreValsCount + 1, 5];
            double[] outputHeights = new double[XML.XMLObjects.Main.curFile_XML.revolvePreValsCount + 1];
            int biggestOutput = 0;
            //finding the coincidences
            double maxCommonVal = 0;
            double maxHeight_Global = 0;
            Common.Variables.viewType viewTypeMaxCommonVal = Common.Variables.viewType.undefined;
            int tempVarToCheck = tempVar;
            // Marks pre-values whose coordinates fall in a valid region of their own view; entries
            // are only set to true here, never cleared.
            for (int i = 1; i <= XML.XMLObjects.Main.curFile_XML.revolvePreValsCount; i++)
            {
                Common.Variables.viewType iViewType = Common.Functions.viewTypeFromText(XML.XMLObjects.Main.curFile_XML.revolvePreValsFurther[i, 1]);
                double[] coords = new double[4];
                coords[1] = XML.XMLObjects.Main.curFile_XML.revolvePreValsCoords[i, 1];
                coords[2] = XML.XMLObjects.Main.curFile_XML.revolvePreValsCoords[i, 2];
                coords[3] = XML.XMLObjects.Main.curFile_XML.revolvePreValsCoords[i, 3];
                bool valid = Common.Functions.coordsAssociatedToValidRegion(coords, iViewType, tempVar);
                if (valid)
                    XML.XMLObjects.Main.curFile_XML.revolvePreValsAreValid[i] = true;
            }
            // Greedy grouping: each unused valid pre-value j seeds a group of every other unused
            // valid entry with the same view and X and Y similar at 0.985; members are marked used
            // so each joins one group, and j itself is marked only once a partner is found.
            bool[] arrayUsed = new bool[XML.XMLObjects.Main.curFile_XML.revolvePreValsCount + 1];
            for (int j = 1; j <= XML.XMLObjects.Main.curFile_XML.revolvePreValsCount; j++)
            {
                if (!arrayUsed[j] && XML.XMLObjects.Main.curFile_XML.revolvePreValsAreValid[j])
                {
                    Common.Variables.viewType j_ViewType =
                        Common.Functions.viewTypeFromText(XML.XMLObjects.Main.curFile_XML.revolvePreValsFurther[j, 1]);
                    double[,] tempCoords = new double[XML.XMLObjects.Main.curFile_XML.revolvePreValsCount + 1, 5];
                    double[] tempHeights = new double[XML.XMLObjects.Main.curFile_XML.revolvePreValsCount + 1];
                    int noCommon = 0;
                    for (int k = 1; k <= XML.XMLObjects.Main.curFile_XML.revolvePreValsCount; k++)
                    {
                        if (!arrayUsed[k] && j != k && XML.XMLObjects.Main.curFile_XML.revolvePreValsAreValid[k])
                        {
                            Common.Variables.viewType k_ViewType = Common.Functions.viewTypeFromText(XML.XMLObjects.Main.curFile_XML.revolvePreValsFurther[k, 1]);
                            if (k_ViewType == j_ViewType)
                            {
                                //finding a common X-Y where it could be a straight slot circle
                                if ((Common.Functions.comparingSimilarVals(
                                         XML.XMLObjects.Main.curFile_XML.revolvePreValsCoords[j, 1],
                                         XML.XMLObjects.Main.curFile_XML.revolvePreValsCoords[k, 1], //same X
                                         0.985)) &&
                                    (Common.Functions.comparingSimilarVals(
                                         XML.XMLObjects.Main.curFile_XML.revolvePreValsCoords[j, 2],
                                         XML.XMLObjects.Main.curFile_XML.revolvePreValsCoords[k, 2], //same Y
                                         0.985)))
                                {
                                    // These maxima cover matched partners of every group, not only
                                    // the winning one, and exclude each seed's own Z and height.
                                    if (XML.XMLObjects.Main.curFile_XML.revolvePreValsCoords[k, 3] > maxCommonVal)
                                        maxCommonVal = XML.XMLObjects.Main.curFile_XML.revolvePreValsCoords[k, 3];
                                    if (XML.XMLObjects.Main.curFile_XML.revolvePreValsHeight[k] > maxHeight_Global)
                                        maxHeight_Global = XML.XMLObjects.Main.curFile_XML.revolvePreValsHeight[k];

                                    noCommon++;
                                    // The first match writes the seed into slot 1 and the partner
                                    // into slot 2, so a seed with three partners ends with
                                    // noCommon 4, the group size.
                                    if (noCommon == 1)
                                    {
                                        for (int z = 1; z <= 3; z++)
                                            tempCoords[noCommon, z] = XML.XMLObjects.Main.curFile_XML.revolvePreValsCoords[j, z];
                                        tempHeights[noCommon] = XML.XMLObjects.Main.curFile_XML.revolvePreValsHeight[j];
                                        noCommon++;
                                        arrayUsed[j] = true;
                                    }
                                    for (int zz = 1; zz <= 3; zz++)
                                        tempCoords[noCommon, zz] = XML.XMLObjects.Main.curFile_XML.revolvePreValsCoords[k, zz];
                                    tempHeights[noCommon] = XML.XMLObjects.Main.curFile_XML.revolvePreValsHeight[k];
                                    arrayUsed[k] = true;
                                }
                            }
                        }
                    }
                    // The comparison is strictly greater, so among equal sizes the group seeded
                    // earliest wins.
                    if (noCommon > biggestOutput)
                    {
                        biggestOutput = noCommon;
                        outputCoords = tempCoords;
                        viewTypeMaxCommonVal = j_ViewType;
                        outputHeights = tempHeights;
                    }
                }
            }

            // No group of two or more means no revolve. Rule no1 then rejects when the tallest
            // matched height is at least 5 and at most a quarter of the largest matched Z, e.g.
            // height 5 against Z 20 gives 0.25 and rejects.
            if (biggestOutput == 0)
                return false;

            //rule no1
            if (maxCommonVal > 0)
                if (maxHeight_Global >= 5 && maxHeight_Global / maxCommonVal <= 0.25)
                    return false;

            // Counts pairs in the winning group with similar coordinates (0.985) but absolute
            // heights that are not similar (0.99); each member can be marked used only once as
            // partner j.
            arrayUsed = new bool[XML.XMLObjects.Main.curFile_XML.revolvePreValsCount + 1];
            int diffHeightsCount = 0;
            double[] diffHeights = new double[XML.XMLObjects.Main.curFile_XML.revolvePreValsCount + 1];
            for (int i = 1; i <= biggestOutput; i++)
            {
                for (int j = 1; j <= biggestOutput; j++)
                {
                    if (i != j && !arrayUsed[j])
                    {
                        if (!Common.Functions.comparingSimilarVals(Math.Abs(outputHeights[i]), Math.Abs(outputHeights[j]), 0.99))
                        {
                            bool areSame = true;
                            for (int x = 1; x <= 3; x++)
                            {
                                if (!(Common.Functions.comparingSimilarVals(outputCoords[i, x], outputCoords[j, x], 0.985)))
                                    areSame = false;
                            }
                            if (areSame)
                            {
                                diffHeightsCount++;
                                diffHeights[diffHeightsCount] = outputHeights[i];
                                arrayUsed[j] = true;
                            }
                        }
                    }
                }
            }

            //check differences
            if (diffHeightsCount >= 2) //assuming the center circle at first hand
            {
                // Takes the coordinates of the member with the largest positive Z, comparing
                // strictly against the running maximum.
                double[] symmetricalCircleCoords = new double[4];
                for (int j = 1; j <= biggestOutput; j++)
                {
                    if (outputCoords[j, 3] > symmetricalCircleCoords[3])
                    {
                        for (int i = 1; i <= 3; i++)
                            symmetricalCircleCoords[i] = outputCoords[j, i];
                    }
                }

                //check if there is an object in the same view regarding the centralCoords
                revolveMaxCircleIndex = Common.Functions.returnObject2IndexFromCoords(symmetricalCircleCoords,
                    Common.Variables.XMLObjectType2.circle, tempVar, 0.95);
                // Element 0 is tested as a count, and the entries from index 1 on are copied out
                // as object2 indices for membership tests.
                int[] surroundedObjects = XML.ObjectImprovements.Functions.surroundedObjects(revolveMaxCircleIndex, tempVar);
                int numberDifferent = 0;
                // Requires a found circle, a group of at least six, and at least one surrounding
                // object; otherwise decision stays false.
                if (revolveMaxCircleIndex > 0 && biggestOutput >= 6 && surroundedObjects[0] > 0)
                {
                    int numRegs = 0;
                    decision = true;
                    int[] realSurroundedObject = new int[surroundedObjects.GetLength(0) - 1];
                    Array.Copy(surroundedObjects, 1, realSurroundedObject, 0, surroundedObjects.GetLength(0) - 1);
                    //check for decision
                    for (int i = 1; i <= XML.XMLObjects.Main.curFile_XML.object2Count; i++)
                    {
                        // For every valid object except the centre, another view or a surrounding
                        // object adds to numRegs. A non-surrounding circle is checked against the
                        // centre without adding to numRegs, and any other non-surrounding object
                        // rejects at once.
                        int iReg = XML.XMLObjects.Main.curFile_XML.object2Region[i];
                        if (i != revolveMaxCircleIndex)
                        {
                            if (iReg >= 1 && !XML.XMLObjects.Main.curFile_XML.regionWrong[iReg])
                            {
                                // tempVarToCheck equals tempVar, so the values read below are the
                                // ones just loaded.
                                XML.XMLObjects.Functions.fromObjectToValues(i, false, tempVarToCheck);
                                if (XML.XMLObjects.Main.tempObject[tempVar].viewType != viewTypeMaxCommonVal)
                                    numRegs++;
                                else
                                {
                                    if (!realSurroundedObject.Contains(i))
                                    {
                                        bool isCircle = false;
                                        bool issue = false;
                                        if (XML.XMLObjects.Main.curFile_XML.objectType2[i] ==
                                            Common.Variables.XMLObjectType2.circle)
                                        {
                                            isCircle = true;
                                            for (int j = 1; j <= 3; j++)
                                            {
                                                if (!Common.Functions.comparingSimilarVals(
                                                        XML.XMLObjects.Main.tempObject[tempVar].coords[j],
                                                        symmetricalCircleCoords[j], 0.985))
                                                {
                                                    // A centre coordinate near zero (absolute value
                                                    // below 1) whose absolute value matches, such as 0.4
                                                    // against -0.4, counts as matching; break ends the
                                                    // coordinate check at the first difference either
                                                    // way, so later coordinates are not compared.
                                                    if (Math.Abs(symmetricalCircleCoords[j]) < 1 && 
                                                        Common.Functions.comparingSimilarVals(Math.Abs(XML.XMLObjects.Main.tempObject[tempVar].coords[j]), Math.Abs(symmetricalCircleCoords[j]), 0.99))
                                                        break;
                                                    issue = true;
                                                    numberDifferent++;
                                                    break;
                                                }
                                            }
                                        }
                                        if (isCircle || issue) continue;
                                        decision = false;
                                        break;
                                    }
                                    numRegs++;
                                }
                            }
                        }
                    }
                    // With no counted objects the revolve is rejected; otherwise more than 35%
                    // differing circles, or three or more, reject. For example, 1 of 4 (0.25)
                    // passes, 2 of 5 (0.4) fails, and 3 of 10 (0.3) fails on the count.
                    if (numRegs == 0)
                        decision = false;
                    else if (numberDifferent > 0)
                    {
                        if (!(Convert.ToDouble(numberDifferent) / Convert.ToDouble(numRegs) <= 0.35) || numberDifferent >= 3)
                            decision = false;
                    }
                }
            }
            if (decision)
                revolveViewType = viewTypeMaxCommonVal;

            //control check
            //if the viewType found is front or left but there are more lines and curves in top view --> no revolve.
            if (decision && revolveViewType != Common.Variables.viewType.top)
            {
                //number of edges in top circle
                int topCirclesCount = Common.Functions.totValidObjects(new[] { revolveViewType, },
                        new[] { Common.Variables.XMLObjectType2.circle, }, tempVar);
                //number of vertical or horizontal lines in top view
                int topEdgesNotCircle = Common.Functions.totValidObjects(new[] { Common.Variables.viewType.top, },
                    new[]
                    {
                        Common.Variables.XMLObjectType2.arcsbundle,
                        Common.Variables.XMLObjectType2.straightsbundle,
                        Common.Variables.XMLObjectType2.polygon
                    }, tempVar);

                // topCirclesCount counts circles in the chosen revolve view; rejection is
                // considered when top-view bundles and polygons exceed 1.5 times that, e.g. 4
                // circles allow at most 6 such objects.
                if (Convert.ToDouble(topEdgesNotCircle) > 1.5 * Convert.ToDouble(topCirclesCount))
                {
                    //find where the min or max value is and see if it has an object there
                    int middlePosition = 1;
                    // The integer 1 is cast to viewType as the view argument; a positive result
                    // rejects the revolve and clears revolveViewType.
                    if (Common.Functions.object2ContainingMaxMinVals((Common.Variables.viewType) middlePosition,
                            new[]
                            {
                                Common.Variables.XMLObjectType2.straightsbundle,
                                Common.Variables.XMLObjectType2.polygon, Common.Variables.XMLObjectType2.arcsbundle
                            }, tempVar) > 0)
                    {
                        decision = false;
                        revolveViewType = Common.Variables.viewType.undefined;
                    }
                }
            }

            return decision;
        }

        /// <summary>
        /// Finds which of the top, front and left views has the biggest area among bundles,
        /// polygons and circles. It returns false when the object read for that view is not a
        /// circle, unless the conditions below keep the attempt going.
        /// </summary>
        static bool quickRevolvePreCheck(int tempVar)
        {
            bool goOn = true;
            //find the view with the highest amount of good cyinder shapes + circles
            double topArea = Common.Functions.biggestAreaPerViewType(new[] { Common.Variables.viewType.top },
                new[]
                {
                Common.Variables.XMLObjectType2.arcsbundle, Common.Variables.XMLObjectType2.straightsbundle,
                Common.Variables.XMLObjectType2.polygon, Common.Variables.XMLObjectType2.circle
                },tempVar);
            Common.Variables.XMLObjectType2 bottomTopType = Common.Variables.XMLObjectType2.undefined;
            if (Common.Start.curItem_Global.curTempIndex > 0)
            {
                // The object type is read from curItem_Global.curTempIndex right after each area
                // call, so each of the three types reflects the index current after its own call.
                bottomTopType = XML.XMLObjects.Main.curFile_XML.objectType2[Common.Start.curItem_Global.curTempIndex];
            }
            double frontArea = topArea;
            Common.Variables.viewType maximumViewType = Common.Variables.viewType.top;
            double frontArea1 = Common.Functions.biggestAreaPerViewType(new[] { Common.Variables.viewType.front },
                new[]
                {
                    Common.Variables.XMLObjectType2.arcsbundle, Common.Variables.XMLObjectType2.straightsbundle,
                    Common.Variables.XMLObjectType2.polygon, Common.Variables.XMLObjectType2.circle
                },tempVar);
            Common.Variables.XMLObjectType2 bottomF1Type = Common.Variables.XMLObjectType2.undefined;
            if (Common.Start.curItem_Global.curTempIndex > 0)
            {
                bottomF1Type = XML.XMLObjects.Main.curFile_XML.objectType2[Common.Start.curItem_Global.curTempIndex];
            }
            // The comparisons are strict, so on equal areas top is kept over front and front over
            // left.
            if (frontArea1 > frontArea)
            {
                frontArea = frontArea1;
                maximumViewType = Common.Variables.viewType.front;
            }
            double leftArea = Common.Functions.biggestAreaPerViewType(new[] { Common.Variables.viewType.left },
                new[]
                {
                    Common.Variables.XMLObjectType2.arcsbundle, Common.Variables.XMLObjectType2.straightsbundle,
                    Common.Variables.XMLObjectType2.polygon, Common.Variables.XMLObjectType2.circle
                },tempVar);
            Common.Variables.XMLObjectType2 bottomLeftType = Common.Variables.XMLObjectType2.undefined;
            if (Common.Start.curItem_Global.curTempIndex > 0)
            {
                bottomLeftType = XML.XMLObjects.Main.curFile_XML.objectType2[Common.Start.curItem_Global.curTempIndex];
            }
            if (leftArea > frontArea)
            {
                frontArea = leftArea;
                maximumViewType = Common.Variables.viewType.left;
            }
            //continue or not -----------------------------------------------
            if (maximumViewType == Common.Variables.viewType.top)
            {
                // With top largest and its object not a circle, the attempt continues only if
                // front or left meets four conditions. It must hold circles numbering at least 85%
                // of all valid top objects and at least 4, have an area at least a tenth of top's,
                // and have a circle as its object; e.g. 10 top objects need 9 such circles.
                if (bottomTopType != Common.Variables.XMLObjectType2.circle)
                {
                    bool success = true;
                    double totalCount = Common.Functions.noValidObjectsViewType(Common.Variables.viewType.top,
                        Common.Variables.XMLObjectType2.arcsbundle, tempVar);
                    totalCount += Common.Functions.noValidObjectsViewType(Common.Variables.viewType.top,
                        Common.Variables.XMLObjectType2.straightsbundle, tempVar);
                    totalCount += Common.Functions.noValidObjectsViewType(Common.Variables.viewType.top,
                        Common.Variables.XMLObjectType2.polygon, tempVar);
                    totalCount += Common.Functions.noValidObjectsViewType(Common.Variables.viewType.top,
                        Common.Variables.XMLObjectType2.circle, tempVar);

                    double numCircleFront = Common.Functions.noValidObjectsViewType(Common.Variables.viewType.front,
                        Common.Variables.XMLObjectType2.circle, tempVar);

                    double numCircleLeft = Common.Functions.noValidObjectsViewType(Common.Variables.viewType.left,
                        Common.Variables.XMLObjectType2.circle, tempVar);

                    if (frontArea1 > 0 && numCircleFront >= 0.85 * totalCount && numCircleFront >= 4 && frontArea1 / topArea >= 0.1 &&
                        bottomF1Type == Common.Variables.XMLObjectType2.circle)
                    {
                        double testBnum2 = Common.Functions.noValidObjectsViewType(Common.Variables.viewType.front,
                            Common.Variables.XMLObjectType2.circle, tempVar);
                        if (testBnum2 >= 3)
                            success = false;
                    }

                    if (leftArea > 0 && numCircleLeft >= 0.85 * totalCount && numCircleLeft >= 4 && (leftArea / topArea >= 0.1) && bottomLeftType == Common.Variables.XMLObjectType2.circle)
                    {
                        double testBnum3 = Common.Functions.noValidObjectsViewType(Common.Variables.viewType.left,
                            Common.Variables.XMLObjectType2.circle, tempVar);
                        if (testBnum3 >= 3)
                            success = false;
                    }
                    if (success)
                        goOn = false;
                }
            }
            else if (maximumViewType == Common.Variables.viewType.front && bottomF1Type != Common.Variables.XMLObjectType2.circle)
            {
                // With front largest and its object not a circle, the attempt stops if top's
                // object is not a circle either, or if front's area is at least twice both top's
                // and left's.
                if (bottomTopType != Common.Variables.XMLObjectType2.circle)
                    goOn = false;
                else if (frontArea1 >= 2 * topArea && frontArea1 >= 2 * leftArea)
                    goOn = false;
            }
            else if (maximumViewType == Common.Variables.viewType.left && bottomLeftType != Common.Variables.XMLObjectType2.circle)
            {
                // Same rule with the left view taking front's place.
                if (bottomTopType != Common.Variables.XMLObjectType2.circle)
                    goOn = false;
                else if (leftArea >= 2 * topArea && leftArea >= 2 * frontArea1)
                    goOn = false;
            }

            return goOn;
        }
    }
}
