/*
 * Filters a temporary object's straights and splines into a straightsBundle, decides whether a
 * candidate bundle equals a bundle or polygon already registered in the current XML file, and
 * turns a ring of splines into a circle. straightsBundlesFromArrays screens a temporary slot by
 * element counts, view type and shape checks, then hands it to
 * Main.lastActionsBeforeStoringStraightsBundle. storingValues_STRAIGHTSBUNDLE loads each
 * registered bundle or polygon into the neighbouring temporary slot and compares it with the
 * candidate, first element by element, then by coordinate lists, then through
 * differentSizedMatches. circleFromSplinesBundle tests whether the splines share one centre
 * distance and stores a circle if they do. All methods work on shared static state:
 * XMLObjects.Main.tempObject slots, the current file and item globals, and result fields on
 * Calcs.StraightsBundles that are read right after each extraction call.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Common;
using XML;
using XMLObjects = XML.XMLObjects;
using Calcs = Common.Calcs;
using ObjectImprovements = XML.ObjectImprovements;

namespace STEP.Bundles
{
    /// <summary>
    /// Has only static methods, so all state sits in XMLObjects.Main.tempObject, the current-file
    /// and current-item globals and the Calcs result fields, and callers must fill the temporary
    /// slot before calling in.
    /// </summary>
    class StraightsBundles
    {
        /// <summary>
        /// Screens temporary slot curTempVar and, if it passes, passes it on for storing as a
        /// straightsBundle. It returns nothing, so success shows only through the state that the
        /// storing call changes. subType 1 first trims the straight slots. The decisions use counts
        /// from validElementsInObject2, where index 1 is treated as the valid straights and index 2
        /// as the valid splines, which is how every check below pairs them.
        /// </summary>
        public static void straightsBundlesFromArrays(int curTempVar, int subType)
        {
            try
            {
                // Records the generation source globally before any work; this method does not set
                // it back, so it keeps this value after return or after a caught error.
                STEP.Main.curFile_STEP.mainSource = Running.Current_FILE.generationSource.straightsBundlesFromArrays;

                // With no straight and no spline slots the method does nothing, not even the error
                // path.
                if (XMLObjects.Main.tempObject[curTempVar].straightsCount + XMLObjects.Main.tempObject[curTempVar].splinesCount > 0)
                {
                    if (subType == 1)
                    {
                        // The trim runs unless the slot has at least four straights and no
                        // splines. straightsCount itself is not lowered, so nulled slots are still
                        // counted and later code has to test each slot with straightIsValid
                        // instead of trusting the count.
                        if (XMLObjects.Main.tempObject[curTempVar].straightsCount < 4 ||
                            XMLObjects.Main.tempObject[curTempVar].splinesCount != 0)
                        {
                            //avoid the only 2 straights lines that do NOT encompass a geometric figure - being ONLY THE ARRAYS
                            //e.g. a straight normal + another straight normal in vertical - crossing defaults in an X!
                            if (XMLObjects.Main.tempObject[curTempVar].straightsCount > 2)
                            {
                                // Only the last two straight slots survive. Example: 5 straights
                                // and 1 spline give i from 1 to 3, so slots 1 to 3 are nulled and
                                // slots 4 and 5 remain; 3 straights and no splines null slot 1
                                // only.
                                for (int i = 1; i <= XMLObjects.Main.tempObject[curTempVar].straightsCount - 2; i++)
                                {
                                    XMLObjects.Main.tempObject[curTempVar].straights[i, 1] = null;
                                    XMLObjects.Main.tempObject[curTempVar].straights[i, 2] = null;
                                }
                            }
                        }
                    }

                    bool validGeometricFigure = true;

                    //ensures that too few straights (e.g. 4 neighbours and a X or O) cannot be storedTempVar as a straigtsBundle and permanently avoid eventual following defaults
                    int[] straightsInTempObject = XMLObjects.Functions.validElementsInObject2(curTempVar,
                        Variables.XMLObjectType2.straightsbundle);

                    // Count rules reject three sparse cases: straights only and fewer than 4,
                    // splines only and fewer than 5, and a mix of at most 3 straights and at most
                    // 10 splines whose ratio is 0.33 or less. Both counts zero fall into the first
                    // rule. Example: 3 straights and 10 splines give 0.30 and are rejected, while
                    // 3 straights and 9 splines give 0.333 and pass. The ratio is taken in
                    // doubles, so integer division cannot round it to zero.
                    if (straightsInTempObject[2] == 0 && straightsInTempObject[1] < 4)
                    {
                        validGeometricFigure = false;
                    }
                    else if (straightsInTempObject[1] == 0 && straightsInTempObject[2] < 5)
                    {
                        validGeometricFigure = false;
                    }
                    else if (straightsInTempObject[1] <= 3 && straightsInTempObject[2] <= 10 &&
                             straightsInTempObject[1] > 0 && straightsInTempObject[2] > 0 && 
                             Convert.ToDouble(straightsInTempObject[1]) / Convert.ToDouble(straightsInTempObject[2]) <= 0.33)
                    {
                        validGeometricFigure = false;
                    }

                    // The later checks run only if the count rules passed, and each one runs only
                    // while the flag is still true, so they can only narrow the result. Shapes
                    // with at most 2 straights and at most 15 splines, splines-only ones included,
                    // must also pass splinesAreVariableEnough.
                    if (validGeometricFigure)
                    {
                        //1st check
                        if (straightsInTempObject[1] <= 2 && straightsInTempObject[2] <= 15)
                        {
                            //additional check for splines bundles that are not to be transformed into a CIRCLE!
                            validGeometricFigure = Calcs.Splines.splinesAreVariableEnough(curTempVar,
                                Variables.XMLObjectType2.straightsbundle);
                        }

                        //2nd check
                        if (validGeometricFigure && straightsInTempObject[1] == 4 && straightsInTempObject[2] == 0)
                        {
                            // Exactly four straights and no splines are rejected in left, right,
                            // front and back views, so such a bundle can pass only in any other
                            // view type. Both branches give the same result and differ only in
                            // their comments.
                            if (Common.Start.curItem_Global.viewType == Variables.viewType.left ||
                                Common.Start.curItem_Global.viewType == Variables.viewType.right)
                            {
                                //Left or Right views do not accept squares in straightsBundles
                                validGeometricFigure = false;
                            }
                            else if (Common.Start.curItem_Global.viewType == Variables.viewType.front ||
                                     Common.Start.curItem_Global.viewType == Variables.viewType.back)
                            {
                                //Front or Back views do not accept squares in straightsBundles for some reason
                                validGeometricFigure = false;
                            }
                        }

                        if (validGeometricFigure)
                        {
                            //CREATE SAMPLE OBJECT ONLY for Similarity checking don't need to create an OBJECT in Main.XMLobject!
                            //ALSO: NEEDED BECAUSE EMS ONLY DEPAL NEW RECTANGLES SHAPES WITH A straightsBundle OBJECT!!!
                            XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed = curTempVar;
                            // straightsBundleTempVarUsed, set on the line above, stays at
                            // curTempVar even when this shape test fails, and the storing call
                            // below reads the slot index back from that field, not from the
                            // parameter.
                            validGeometricFigure = Calcs.StraightsBundles.isValidStraightsBundleShape(curTempVar);

                            if (validGeometricFigure)
                            {
                                Main.lastActionsBeforeStoringStraightsBundle(XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed, true);
                            }
                        }
                    }
                }
            }
            catch
            {
                // Any exception in the screening or storing steps is caught here and reported
                // through errorManagement with the file name. The method then returns normally,
                // and any shared state that the failed step had already changed stays changed.
                Common.Functions.errorManagement("There was a problem while building a straightsBundle from arrays in file " + Common.Start.curFile_Global.fileName, "", 3000);
            }
        }


        //POST- CHECKS............................

        private static void straightsBundlesFromArrays_postChecks(int index2, int tempVar)
        {
            // Post-check for the XML object at index2. validXMLObjectCreated is cleared first and
            // set back to true only at the end when every rule passes, so a caller can read it to
            // learn whether the object was kept. fromObjectToValues runs first so that tempVar
            // holds the object's elements before they are counted.
            XMLObjects.Main.curFile_XML.validXMLObjectCreated = false;
            XMLObjects.Functions.fromObjectToValues(index2, false, tempVar);

            bool isValidForStoring = true;

            int[] straightsInTempObjectPROVISIONAL = XMLObjects.Functions.validElementsInObject2(tempVar,
                Variables.XMLObjectType2.straightsbundle);

            // Rejection rules by count: straights only with 5 or more must form a closed contour,
            // no straights with at most 3 splines fail, and any total of at most 3 elements fails.
            // Example: 2 straights and 1 spline total 3 and are rejected by the third rule.
            if (straightsInTempObjectPROVISIONAL[2] == 0 && straightsInTempObjectPROVISIONAL[1] >= 5)
            {
                //STRAIGHTS ONLY AND MORE THAN 4
                if (!ObjectImprovements.ClosedContour.contourIsClosed_straightsBundle(tempVar, false))
                {
                    isValidForStoring = false; //ARRAYS ONLY POLYGONS AUTOMATICALLY GO TO STRAIGHTSBUNDLES!
                    //NO CLOSED CONTOUR => NO STRAIGHTSBUNDLES => DELETE OBJECT BELOW
                }
            }
            else if(straightsInTempObjectPROVISIONAL[2] <= 3 && straightsInTempObjectPROVISIONAL[1] == 0)
            {
                //only TOO FEW SPLINES (and NO STRAIGHTS) => DELETE OBJECT BELOW
                isValidForStoring = false;
            }
            else if(straightsInTempObjectPROVISIONAL[2] + straightsInTempObjectPROVISIONAL[1] <= 3)
            {
                //only TOO FEW SPLINES (and too few STRAIGHTS) => DELETE OBJECT BELOW
                isValidForStoring = false;
            }

            // Splines-only objects need at least 15 valid splines. With the rules above this
            // rejects every splines-only object with fewer than 15; for example 14 splines and no
            // straights fail here.
            if (isValidForStoring && straightsInTempObjectPROVISIONAL[2] < 15 && straightsInTempObjectPROVISIONAL[1] == 0)
            {
                //ALSO: SPLINES ONLY VIA TEXT "SPLINESBUNDLE" DIREECTLY WILL BE CONTROLLED for completeness and correctness
                //IF NOT ENOUGH VARIABLE SPLINES' SPACINGS => DELETE THIS!!!
                isValidForStoring = false;
            }


            //1st check
            if (isValidForStoring && straightsInTempObjectPROVISIONAL[1] == 4 && straightsInTempObjectPROVISIONAL[2] == 0 &&
                XMLObjects.Main.tempObject[tempVar].straightsCount == straightsInTempObjectPROVISIONAL[1] && 
                XMLObjects.Main.tempObject[tempVar].splinesCount == straightsInTempObjectPROVISIONAL[2])
            {
                //4 straights "straightsBundle" => test even more with Polygons (which also accepts TRIANGLES)
                isValidForStoring = Calcs.Polygons.isPolygonRegularSquare(tempVar);
            }

            //2nd check
            if (isValidForStoring && Common.Start.curItem_Global.viewType != Variables.viewType.top) //top
            {
                // Checks around this point: four straights and no splines, with raw counts equal
                // to the valid counts so that no slot is empty, must pass isPolygonRegularSquare.
                // Then any view other than top fails, so only top-view objects can be kept and the
                // two-straight check below runs only for them.
                isValidForStoring = false;
            }

            //3rd in 20150520: to avoid storingTempVar an INVALID 2-straight "bundle/polygon" = line-split-in-2-straights, which 
            //also permanently blocks future valid and likely ones - likely bug related to spacings?...
            if (isValidForStoring && straightsInTempObjectPROVISIONAL[1] == 2 && straightsInTempObjectPROVISIONAL[2] <= 15 && 
                !ObjectImprovements.ClosedContour.contourIsClosed_straightsBundle(tempVar, false))
            {
                // Two straights with at most 15 splines that do not form a closed contour are kept
                // only if every end of every valid straight touches an end of another straight or
                // spline.
                isValidForStoring = allStraightsEndOK(tempVar);
            }
        
            if (!isValidForStoring)
            {
                // Deletion goes through the region recorded for index2 in object2Region, not
                // through index2 itself.
                XMLObjects.Functions.deleteXMLObject(XMLObjects.Main.curFile_XML.object2Region[index2]);
            }
            else
            {
                // Only this branch sets the flag, so it stays false after any failed rule.
                XMLObjects.Main.curFile_XML.validXMLObjectCreated = true;
            }
        }

        /// <summary>
        /// Returns false as soon as one end of a valid straight has no partner, and true otherwise,
        /// including when no slot holds a valid straight. A partner is another straight whose first
        /// or second end, or a spline whose first or fourth point, is similar at 0.99 on both x and
        /// y. One partner per end is enough.
        /// </summary>
        private static bool allStraightsEndOK(int curTempVar)
        {
            //ALL STRAIGHTS ENDS MUST NEIGHBOUR AT LEAST 2 other straights at each end!
            bool endsAreOK = true;
            int countVal = 0;
            // The do-while reads slot 1 even when straightsCount is 0; straightIsValid then
            // decides whether that slot is examined. Slots are 1-based.
            do
            {
                countVal++;

                // Index 0 is left empty so that indexes 1 and 2 line up with the two end columns;
                // valsInStraightString results are read at [1] as x and [2] as y throughout this
                // file.
                string[] splitVals = { "", XMLObjects.Main.tempObject[curTempVar].straights[countVal, 1], XMLObjects.Main.tempObject[curTempVar].straights[countVal, 2] };

                if (Calcs.Straights.straightIsValid(splitVals))
                {
                    for (int ind = 1; ind <= 2;  ++ind)
                    {
                        // gXgY is the end under test: ind 1 is the first end and ind 2 the second.
                        double[] gXgY = Common.Functions.valsInStraightString(splitVals[ind]);

                        int innerCount = 0;
                        // Reset for each end, so both ends of each straight must find a partner on
                        // their own.
                        bool thisEndIsOK = false;
                        do
                        {
                            innerCount++;
                            if (innerCount != countVal) //avoid checking itself, which obviously always matches
                            {
                                string[] splitValsInner = { "", XMLObjects.Main.tempObject[curTempVar].straights[innerCount, 1], XMLObjects.Main.tempObject[curTempVar].straights[innerCount, 2] };

                                if (Calcs.Straights.straightIsValid(splitValsInner))
                                {
                                    double[] cXcY = Common.Functions.valsInStraightString(splitValsInner[1]);
                                    double[] dXdY = Common.Functions.valsInStraightString(splitValsInner[2]);

                                    // Both coordinates must be similar at once; a match on only x
                                    // or only y does not count.
                                    if (Common.Functions.comparingSimilarVals(gXgY[1], cXcY[1], 0.99D) && Common.Functions.comparingSimilarVals(gXgY[2], cXcY[2], 0.99D))
                                    {
                                        thisEndIsOK = true;
                                        break;
                                    }
                                    else if (Common.Functions.comparingSimilarVals(gXgY[1], dXdY[1], 0.99D) && Common.Functions.comparingSimilarVals(gXgY[2], dXdY[2], 0.99D))
                                    {
                                        thisEndIsOK = true;
                                        break;
                                    }
                                }
                            }
                        }
                        while (innerCount < XMLObjects.Main.tempObject[curTempVar].straightsCount);

                        // Splines are searched only when no straight gave a partner, and only
                        // their first and fourth points are compared, so a spline's inner points
                        // never close an end.
                        if (!thisEndIsOK)
                        {
                            //also check against splines
                            if (XMLObjects.Main.tempObject[curTempVar].splinesCount > 0)
                            {
                                // innerCount is reused from the straight search and restarted at
                                // 0.
                                innerCount = 0;
                                do
                                {
                                    innerCount++;
                                    string[] splitValsInner = { "", 
                                        XMLObjects.Main.tempObject[curTempVar].splines[innerCount, 1],
                                        XMLObjects.Main.tempObject[curTempVar].splines[innerCount, 2],
                                        XMLObjects.Main.tempObject[curTempVar].splines[innerCount, 3],
                                        XMLObjects.Main.tempObject[curTempVar].splines[innerCount, 4] };

                                    if (Calcs.Splines.splineIsValid(splitValsInner))
                                    {
                                        double[] cXcY = Common.Functions.valsInStraightString(splitValsInner[1]);
                                        double[] dXdY = Common.Functions.valsInStraightString(splitValsInner[4]);

                                        if (Common.Functions.comparingSimilarVals(gXgY[1], cXcY[1], 0.99D) && Common.Functions.comparingSimilarVals(gXgY[2], cXcY[2], 0.99D))
                                        {
                                            thisEndIsOK = true;
                                            break;
                                        }
                                        else if (Common.Functions.comparingSimilarVals(gXgY[1], dXdY[1], 0.99D) && Common.Functions.comparingSimilarVals(gXgY[2], dXdY[2], 0.99D))
                                        {
                                            thisEndIsOK = true;
                                            break;
                                        }
                                    }
                                }
                                while (innerCount < XMLObjects.Main.tempObject[curTempVar].splinesCount);
                            }

                            // One unmatched end is enough to reject the whole set; the remaining
                            // straights are not examined.
                            if (!thisEndIsOK)
                            {
                                return false; //the 2 straights DO NOT ESTABLISH A CLOSED CONTOUR/STRAIGHTSBUNDLE
                            }
                        }
                    }//for
                }//valid straight
            }
            while (countVal < XMLObjects.Main.tempObject[curTempVar].straightsCount);

            // endsAreOK is never changed, so reaching this line always returns true.
            return endsAreOK;
        }

        /// <summary>
        /// Compares candidate slot curTempVar with the straightsBundles and polygons in the current
        /// file and returns false when one is judged equal, true otherwise. Slot curTempVar + 1
        /// serves as scratch: each existing object is loaded into it. The method can null matched
        /// straights or splines in the candidate slot, and differentSizedMatches can null them in
        /// the scratch slot. propMatches is the fraction of candidate elements that must match for
        /// the element test.
        /// </summary>
        public static bool storingValues_STRAIGHTSBUNDLE(int curTempVar, double propMatches)
        {
            //CONVERT LINES COORDS INTO POINTS COORDS
            Calcs.StraightsBundles.extractingAllXsYsFromStraightsBundle(curTempVar);
            // The candidate's X and Y lists are read right after extraction, before the same Calcs
            // fields are filled for existing objects below; each count gives the 1-based filled
            // length.
            double[] curTempAllXs = Calcs.StraightsBundles.allXs;
            double[] curTempAllYs = Calcs.StraightsBundles.allYs;
            int curTempAllXsCount = Calcs.StraightsBundles.allXsCount;
            int curTempAllYsCount = Calcs.StraightsBundles.allYsCount;

            //CONVERT RECT POINT COORDS INTO DIFFERENCE OF COORDS
            Calcs.StraightsBundles.diffXsYxInStraightsBundle();
            double[] curTempDiffXs = Calcs.StraightsBundles.diffXs;
            double[] curTempDiffYs = Calcs.StraightsBundles.diffYs;
            int curTempDiffXsCount = Calcs.StraightsBundles.diffXsCount;
            int curTempDiffYsCount = Calcs.StraightsBundles.diffYsCount;

            // Valid-element counts of the candidate, index 1 straights and index 2 splines, used
            // by the half-size pre-check, the single-element shortcuts and the final
            // empty-candidate rule.
            int[] straightsInSquaresList = XMLObjects.Functions.validElementsInObject2(curTempVar, Variables.XMLObjectType2.straightsbundle);

            int straightsMatchesCount = 0;
            int splinesMatchesCount = 0;
            bool doesNotMatch = true;
            int tempVarCheckObject = curTempVar + 1;
            // The scratch slot is restarted only when it is null, so that its fields can be read
            // before the first load; a non-null slot keeps its content until fromObjectToValues
            // replaces it.
            if (XMLObjects.Main.tempObject[tempVarCheckObject] == null)
            {
                //avoid later comparison errors if tempVar object wasn't registered in Main.XMLObject - I know, it is not 100% safe
                XML.Running.Current_OBJECT.restart(tempVarCheckObject);
            }

            try
            {
                // With no polygons and no straightsBundles in the file the loop is skipped and
                // doesNotMatch stays true, unless the candidate has no valid elements.
                if (XMLObjects.Main.curFile_XML.polygonCount + XMLObjects.Main.curFile_XML.straightsBundleCount > 0)
                {
                    //boolean [Y,PolygonsPosition]
                    bool[] straightsMatched = new bool[XMLObjects.Main.tempObject[curTempVar].straightsCount + 1];
                    // Match flags are 1-based per candidate slot and sized from the raw slot
                    // counts. They are created once, before the object loop, so a slot flagged
                    // while comparing with one existing object stays flagged for the next.
                    bool[] splinesMatched = new bool[XMLObjects.Main.tempObject[curTempVar].splinesCount + 1];

                    // The match ratio's denominator counts raw slots, empty ones included, not the
                    // valid counts from validElementsInObject2.
                    int shapeElementsCount = XMLObjects.Main.tempObject[curTempVar].straightsCount + XMLObjects.Main.tempObject[curTempVar].splinesCount;

                    int countObject2 = 0;
                    // Walks object2 indexes from 1 to object2Count. break ends the search on a
                    // match, and continue in this do-while jumps to the while condition, moving on
                    // to the next object.
                    do
                    {
                        countObject2++;
                        int regionX = XMLObjects.Main.curFile_XML.object2Region[countObject2];
                        // Objects with a region below 1 or whose region is flagged wrong are
                        // skipped.
                        if (regionX >= 1)
                        {
                            if (!XMLObjects.Main.curFile_XML.regionWrong[regionX])
                            {
                                // Only straightsbundle and polygon objects are compared.
                                if (XMLObjects.Main.curFile_XML.objectType2[countObject2] ==
                                    Variables.XMLObjectType2.straightsbundle ||
                                    XMLObjects.Main.curFile_XML.objectType2[countObject2] ==
                                    Variables.XMLObjectType2.polygon)
                                {
                                    // Loads the existing object into the scratch slot, so every
                                    // comparison below reads tempVarCheckObject.
                                    XMLObjects.Functions.fromObjectToValues(countObject2, false, tempVarCheckObject);
                                    int[] straightsInSquaresEXISTING = XMLObjects.Functions.validElementsInObject2(tempVarCheckObject, XMLObjects.Main.curFile_XML.objectType2[countObject2]);

                                    // Counters restart for each existing object. Such an object is
                                    // compared only if it has valid elements, more than half as
                                    // many as the candidate, and the same view type as the current
                                    // item. Example: a candidate with 6 straights and 2 splines
                                    // needs an existing object with at least 5 valid elements.
                                    int similarLines = 0;
                                    straightsMatchesCount = 0;
                                    splinesMatchesCount = 0;

                                    //PREVIOUS checking!
                                    if (straightsInSquaresEXISTING[1] + straightsInSquaresEXISTING[2] != 0 &&
                                        straightsInSquaresEXISTING[1] + straightsInSquaresEXISTING[2] >
                                        0.5*(straightsInSquaresList[1] + straightsInSquaresList[2]) && //updated to 50%
                                        XMLObjects.Main.tempObject[tempVarCheckObject].viewType == Common.Start.curItem_Global.viewType)
                                    {
                                        //straight
                                        int countY = 0;
                                        // Straights are compared only when both sides have
                                        // straight slots. Each valid candidate straight is checked
                                        // with twoStraightsAreSimilar at 0.975 and counts once, at
                                        // its first hit.
                                        if (XMLObjects.Main.tempObject[curTempVar].straightsCount > 0 &&
                                            XMLObjects.Main.tempObject[tempVarCheckObject].straightsCount > 0)
                                        {
                                            do
                                            {
                                                countY++;

                                                string[] splitValsY = { "",
                                                    XMLObjects.Main.tempObject[curTempVar].straights[countY, 1],
                                                    XMLObjects.Main.tempObject[curTempVar].straights[countY, 2] };

                                                if (Calcs.Straights.straightIsValid(splitValsY))
                                                {
                                                    // The existing straights are scanned from slot 1
                                                    // each time, so one existing straight can match
                                                    // several candidate straights.
                                                    int countObjectExisting = 0;
                                                    do
                                                    {
                                                        countObjectExisting++;

                                                        string[] splitValsExisting = { "",
                                                            XMLObjects.Main.tempObject[tempVarCheckObject].straights[countObjectExisting, 1],
                                                            XMLObjects.Main.tempObject[tempVarCheckObject].straights[countObjectExisting, 2] };

                                                        if (Calcs.Straights.straightIsValid(splitValsExisting))
                                                        {
                                                            string[] splitValsStoredTempVar = { "",
                                                                XMLObjects.Main.tempObject[curTempVar]
                                                                    .straights[countY, 1],
                                                                XMLObjects.Main.tempObject[curTempVar]
                                                                    .straights[countY, 2]
                                                            };
                                                            string[] splitValsCheckObject = { "",
                                                                XMLObjects.Main.tempObject[tempVarCheckObject]
                                                                    .straights[countObjectExisting, 1],
                                                                XMLObjects.Main.tempObject[tempVarCheckObject]
                                                                    .straights[countObjectExisting, 2]
                                                            };
                                                            if (XML.ObjectsType1.Similarity.twoStraightsAreSimilar(
                                                                    splitValsStoredTempVar, splitValsCheckObject,
                                                                    0.975D))
                                                            {
                                                                straightsMatched[countY] = true;
                                                                similarLines++;
                                                                break;
                                                            }
                                                        }
                                                    }
                                                    while (countObjectExisting <
                                                           XMLObjects.Main.tempObject[tempVarCheckObject].straightsCount);
                                                }
                                            }
                                            while (countY < XMLObjects.Main.tempObject[curTempVar].straightsCount);
                                            // Set only in this branch; when it is skipped,
                                            // straightsMatchesCount keeps the 0 set for this
                                            // object, which the spline subtraction below depends
                                            // on.
                                            straightsMatchesCount = similarLines;
                                        }

                                        //spline
                                        if (XMLObjects.Main.tempObject[curTempVar].splinesCount > 0 &&
                                            XMLObjects.Main.tempObject[tempVarCheckObject].splinesCount > 0)
                                        {
                                            // countY is reset because the straight pass left it at
                                            // straightsCount.
                                            countY = 0;
                                            do
                                            {
                                                countY++;

                                                string[] splitValsY = { "",
                                                    XMLObjects.Main.tempObject[curTempVar].splines[countY, 1],
                                                    XMLObjects.Main.tempObject[curTempVar].splines[countY, 2],
                                                    XMLObjects.Main.tempObject[curTempVar].splines[countY, 3],
                                                    XMLObjects.Main.tempObject[curTempVar].splines[countY, 4] };

                                                if (Calcs.Splines.splineIsValid(splitValsY))
                                                {
                                                    int countObjectExisting = 0;
                                                    do
                                                    {
                                                        countObjectExisting++;

                                                        string[] splitValsExisting = { "",
                                                            XMLObjects.Main.tempObject[tempVarCheckObject].splines[countObjectExisting, 1],
                                                            XMLObjects.Main.tempObject[tempVarCheckObject].splines[countObjectExisting, 2],
                                                            XMLObjects.Main.tempObject[tempVarCheckObject].splines[countObjectExisting, 3],
                                                            XMLObjects.Main.tempObject[tempVarCheckObject].splines[countObjectExisting, 4] };

                                                        // Same scan for splines with twoSplinesAreSimilar at
                                                        // 0.975; one existing spline can also match several
                                                        // candidate splines.
                                                        if (Calcs.Splines.splineIsValid(splitValsExisting) && 
                                                            XML.ObjectsType1.Similarity.twoSplinesAreSimilar(splitValsY, splitValsExisting, 0.975D))
                                                        {
                                                            splinesMatched[countY] = true;
                                                            similarLines++;
                                                            break;
                                                        }
                                                    }
                                                    while (countObjectExisting <
                                                           XMLObjects.Main.tempObject[tempVarCheckObject].splinesCount);
                                                }
                                            }
                                            while (countY < XMLObjects.Main.tempObject[curTempVar].splinesCount);

                                            // similarLines already includes the straight hits, so
                                            // the spline hits are the difference. Example: 3
                                            // straight hits and then 2 spline hits give
                                            // similarLines 5 and splinesMatchesCount 2.
                                            splinesMatchesCount = similarLines - straightsMatchesCount;
                                        }

                                        // A single match is handled before the ratio test. If that
                                        // one match is the candidate's only valid straight, all
                                        // its straight slots are nulled; if it is its only valid
                                        // spline, all its spline slots are. Either way the method
                                        // returns true at once, reporting no match and ending the
                                        // search, and the candidate keeps only its other element
                                        // type.
                                        if (similarLines == 1)
                                        {
                                            if (straightsMatchesCount == 1 && straightsInSquaresList[1] == 1)
                                            {
                                                //ONLY the single straight matched => delete the straights
                                                for (int i = 1;
                                                     i <= XMLObjects.Main.tempObject[curTempVar].straightsCount; i++)
                                                {
                                                    XMLObjects.Main.tempObject[curTempVar].straights[i, 1] = null;
                                                    XMLObjects.Main.tempObject[curTempVar].straights[i, 2] = null;
                                                }

                                                return true;
                                            }

                                            if (splinesMatchesCount == 1 && straightsInSquaresList[2] == 1)
                                            {
                                                //ONLY the single spline matched => delete the splines
                                                for (int i = 1;
                                                     i <= XMLObjects.Main.tempObject[curTempVar].splinesCount; i++)
                                                {
                                                    XMLObjects.Main.tempObject[curTempVar].splines[i, 1] = null;
                                                    XMLObjects.Main.tempObject[curTempVar].splines[i, 2] = null;
                                                    XMLObjects.Main.tempObject[curTempVar].splines[i, 3] = null;
                                                    XMLObjects.Main.tempObject[curTempVar].splines[i, 4] = null;
                                                }

                                                return true;
                                            }
                                        }

                                        // Equality test: matched candidate elements over candidate
                                        // slots. Example: 9 of 10 slots matched gives 0.9, equal
                                        // if propMatches is 0.9 or less. With no slots the double
                                        // division is 0/0, NaN, so the test is false and the later
                                        // branches run.
                                        if (Convert.ToDouble(similarLines) /
                                            Convert.ToDouble(shapeElementsCount) >= propMatches)
                                        {
                                            //enough similarity => EQUAL => EXIT
                                            Common.Start.curItem_Global.curTempIndex = countObject2;
                                            doesNotMatch = false;
                                            // curTempIndex, set just above, points at this object
                                            // and no further objects are compared.
                                            break; //CAN BE USED on OBJECT-4
                                        }
                                        else if (similarLines >= 3 && Convert.ToDouble(shapeElementsCount) / Convert.ToDouble(similarLines) >= propMatches)
                                        {
                                            //CONTINUE comparing in the next Objects - object = L and NEW shape = T or C

                                            //clean the matched
                                            if (XMLObjects.Main.tempObject[curTempVar].straightsCount > 0)
                                            {
                                                // Partial-match branch: taken when at least 3
                                                // elements matched and slots divided by matches
                                                // reaches propMatches. similarLines never exceeds
                                                // shapeElementsCount, so that quotient is at least
                                                // 1; for example 12 slots with 4 matches give 3. The
                                                // matched candidate slots are nulled and the search
                                                // goes on with the next object, while
                                                // shapeElementsCount stays at the raw slot count.
                                                for (int i = 1;
                                                     i <= XMLObjects.Main.tempObject[curTempVar].straightsCount; i++)
                                                {
                                                    if (straightsMatched[i] == true)
                                                    {
                                                        XMLObjects.Main.tempObject[curTempVar].straights[i, 1] = null;
                                                        XMLObjects.Main.tempObject[curTempVar].straights[i, 2] = null;
                                                    }
                                                }
                                            }

                                            if (XMLObjects.Main.tempObject[curTempVar].splinesCount > 0)
                                            {
                                                for (int i = 1;
                                                     i <= XMLObjects.Main.tempObject[curTempVar].splinesCount; i++)
                                                {
                                                    if (splinesMatched[i] == true)
                                                    {
                                                        XMLObjects.Main.tempObject[curTempVar].splines[i, 1] = null;
                                                        XMLObjects.Main.tempObject[curTempVar].splines[i, 2] = null;
                                                        XMLObjects.Main.tempObject[curTempVar].splines[i, 3] = null;
                                                        XMLObjects.Main.tempObject[curTempVar].splines[i, 4] = null;
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            //IT MAY ALSO THE CASE THAT THE STORED HAS STRAIGHTS EQUALS TO THE NEW BUT SPLINE (round line) CAN BE MORE THAN CONTOUR OF LINES!!!
                                            //Check maxMinValues with extracted straight lines from bundle (which then rely on the splines points also)
                                            Calcs.StraightsBundles.extractingAllXsYsFromStraightsBundle(tempVarCheckObject);
                                            // Fallback for the remaining cases: the existing
                                            // object's X and Y lists are extracted and compared
                                            // with the candidate lists read at the top. When both
                                            // list lengths equal the candidate's, every candidate
                                            // X needs a similar X and every Y a similar Y at 0.99,
                                            // and full coverage counts as equal and ends the
                                            // search.
                                            if (Calcs.StraightsBundles.allXsCount == curTempAllXsCount && Calcs.StraightsBundles.allYsCount == curTempAllYsCount)
                                            {
                                                //Check if each X and Y contained in curTempAllXs is also included in curTemp2AllXs

                                                doesNotMatch = false; //avoid errors

                                                // doesNotMatch was set false just above so that only
                                                // a missing value turns it true again; the lists are
                                                // read from index 1, as the loops show.
                                                double[] allXs = Calcs.StraightsBundles.allXs;
                                                double[] allYs = Calcs.StraightsBundles.allYs;
                                                //allX
                                                for (int ind = 1; ind <= curTempAllXsCount; ind++)
                                                {
                                                    bool matchedX = false;
                                                    for (int ind2 = 1; ind2 <= Calcs.StraightsBundles.allXsCount; ind2++)
                                                    {
                                                        if (Common.Functions.comparingSimilarVals(curTempAllXs[ind], allXs[ind2], 0.99D))
                                                        {
                                                            matchedX = true;
                                                            break;
                                                        }
                                                    }

                                                    if (!matchedX)
                                                    {
                                                        doesNotMatch = true;
                                                        break;
                                                    }
                                                }

                                                // On a missing X the Y pass is skipped and continue
                                                // moves to the next object without calling
                                                // differentSizedMatches.
                                                if (doesNotMatch) {//CONTINUE with lines vs spline comparisons inside verified object-2s
                                                    continue; //faster with less iterations!
                                                }
                                            
                                                //allY
                                                for (int ind = 1; ind <= curTempAllYsCount; ind++)
                                                {
                                                    bool matchedY = false;
                                                    for (int ind2 = 1;
                                                         ind2 <= Calcs.StraightsBundles.allYsCount; ind2++)
                                                    {
                                                        if (Common.Functions.comparingSimilarVals(curTempAllYs[ind],
                                                            allYs[ind2], 0.99D))
                                                        {
                                                            matchedY = true;
                                                            break;
                                                        }
                                                    }

                                                    if (!matchedY)
                                                    {
                                                        doesNotMatch = true;
                                                        break;
                                                    }
                                                }

                                                if (doesNotMatch) {//CONTINUE with lines vs spline comparisons inside verified object-2s
                                                    continue; //faster with less iterations!
                                                }

                                                // All Xs and Ys covered: doesNotMatch is false and
                                                // the search stops, and curTempIndex is not set on
                                                // this path.
                                                break; //CAN BE USED on OBJECT-4 - FINAL  COMPARISON PROCEDURE!
                                            }
                                            
                                            //in case that number of XsYs DOES NOT MATCHES (permits this loop to continue!
                                            doesNotMatch = differentSizedMatches(curTempVar, tempVarCheckObject, propMatches);
                                            // Reached only when the list lengths differ;
                                            // differentSizedMatches returns false for equality,
                                            // which ends the search, and true to keep looking.
                                            if (doesNotMatch == false)
                                            {
                                                break; //WE ARE DONE!
                                            }

                                        }//EQUAL => EXIT
                                    }
                                }//POLYGON OR STRAIGHTSBUNDLE
                            }//(!XMLObjects.Main.curFile_XML.regionWrong[regionX])
                        }//(region >= 1)
                    }
                    while (countObject2 < XMLObjects.Main.curFile_XML.object2Count); //object2 (for statement)
                }

                // A candidate with no valid straights or splines is reported as matching here, so
                // it never leaves this point with true.
                if (doesNotMatch && straightsInSquaresList[1] + straightsInSquaresList[2] == 0)
                {
                    //this is necessary because of things like "spline 0 0 0 0"
                    doesNotMatch = false;
                }
            }
            catch
            {
                // Exceptions are reported and the current doesNotMatch is returned.
                Common.Functions.errorManagement("There was an error while storing a POLYGON in file " + Common.Start.curFile_Global.fileName, "", 3000);
            }

            // true means no equal object was found; false means one was found or the candidate is
            // empty.
            return doesNotMatch;
        }

        /// <summary>
        /// Compares two objects with different point counts by their difference lists from
        /// diffXsYxInStraightsBundle, returning false when judged equal and true to keep searching.
        /// storedTempVar is the candidate and checkTempVar the existing object in the scratch slot.
        /// The direction depends on size: when the existing object has fewer differences in total,
        /// all of them must appear in the candidate's; otherwise enough of the candidate's must
        /// appear in the existing object's, and the existing object's fully covered straights and
        /// splines are then nulled.
        /// </summary>
        private static bool differentSizedMatches(int storedTempVar, int checkTempVar, double propMatches)
        {
            //DIF-XsYs in 1st object
            bool canContinueStoredVsCheck = true;

            Calcs.StraightsBundles.extractingAllXsYsFromStraightsBundle(storedTempVar);
            Calcs.StraightsBundles.diffXsYxInStraightsBundle();
            // Skip(1).Take(count).ToArray() drops the unused index 0 and builds a new array of the
            // filled entries, so these values stay intact after the helpers run again for the
            // second object; the arrays from here on are 0-based.
            double[] curTempAllXsRef = Calcs.StraightsBundles.diffXs.Skip(1).Take(Calcs.StraightsBundles.diffXsCount).ToArray();
            double[] curTempAllYsRef = Calcs.StraightsBundles.diffYs.Skip(1).Take(Calcs.StraightsBundles.diffYsCount).ToArray();
            int curTempDiffXsCountRef = Calcs.StraightsBundles.diffXsCount;
            int curTempDiffYsCountRef = Calcs.StraightsBundles.diffYsCount;

            //DIF-XsYs in 2nd object
            Calcs.StraightsBundles.extractingAllXsYsFromStraightsBundle(checkTempVar);
            Calcs.StraightsBundles.diffXsYxInStraightsBundle();
            double[] curTempAllXs = Calcs.StraightsBundles.diffXs.Skip(1).Take(Calcs.StraightsBundles.diffXsCount).ToArray();
            double[] curTempAllYs = Calcs.StraightsBundles.diffYs.Skip(1).Take(Calcs.StraightsBundles.diffYsCount).ToArray();
            int curTempDiffXsCountCheck = Calcs.StraightsBundles.diffXsCount;
            int curTempDiffYsCountCheck = Calcs.StraightsBundles.diffYsCount;

            // This branch needs full coverage and ignores propMatches: every existing X difference
            // must have a similar candidate X at 0.99, then every Y likewise. Example: an existing
            // object with 2 X and 2 Y differences against a candidate with 3 and 3 takes this
            // branch, since 4 is less than 6.
            if (curTempDiffXsCountCheck + curTempDiffYsCountCheck < curTempDiffXsCountRef + curTempDiffYsCountRef)
            {
                //Increased Matched Elements

                canContinueStoredVsCheck = false;

                //allX
                foreach (double curAllX in curTempAllXs)
                {
                    bool matchedX = false;
                    foreach (double curTempAllXRef in curTempAllXsRef)
                    {
                        if (Common.Functions.comparingSimilarVals(curAllX, curTempAllXRef, 0.99D))
                        {
                            matchedX = true;
                            break;
                        }
                    }

                    if (!matchedX)
                    {
                        // One uncovered existing value means no match, and the Y pass is skipped.
                        canContinueStoredVsCheck = true;
                        break;
                    }
                }

                //allY
                if (!canContinueStoredVsCheck)
                {
                    foreach (double curAllY in curTempAllYs)
                    {
                        bool matchedY = false;
                        foreach (double curTempAllYRef in curTempAllYsRef)
                        {
                            if (Common.Functions.comparingSimilarVals(curAllY, curTempAllYRef, 0.99D))
                            {
                                matchedY = true;
                                break;
                            }
                        }

                        if (!matchedY)
                        {
                            canContinueStoredVsCheck = true;
                            break;
                        }
                    }
                }
            }
            else
            {
                //Have to check [Check X Stored] and [Check Y Stored] to see if it includes all [Check XX] and [Check YY]

                double[] storedXs = new double[curTempDiffXsCountRef + 1];
                // storedXs and storedYs collect, from index 1, the candidate differences that
                // found a partner; index 0 stays 0.
                double[] storedYs = new double[curTempDiffYsCountRef + 1];
                int matchedDiffXs = 0;
                //allX 
                foreach (double tempValStoredX in curTempAllXsRef)
                {
                    bool matchedX = false;

                    foreach (double curTempAllX in curTempAllXs)
                    {
                        if (Common.Functions.comparingSimilarVals(curTempAllX, tempValStoredX, 0.99D))
                        {
                            matchedX = true;
                            break;
                        }
                    }

                    if (matchedX)
                    {
                        matchedDiffXs++;
                        storedXs[matchedDiffXs] = tempValStoredX;
                    }
                }

                // X coverage is the share of the candidate's X differences that found a partner.
                // Example: 3 of 4 give 0.75, enough if propMatches is 0.75 or less. A candidate
                // with no X differences gives 0/0, NaN, so the test fails and true is returned.
                if (Convert.ToDouble(matchedDiffXs) / Convert.ToDouble(curTempDiffXsCountRef) >= propMatches)
                {
                    canContinueStoredVsCheck = false; //important! prevents a 2nd similarity analysis between the 2 objects
                }

                if (!canContinueStoredVsCheck)
                {
                    int matchedDiffYs = 0;
                    //allY
                    foreach (double tempValStoredY in curTempAllYsRef)
                    {
                        bool matchedY = false;

                        foreach (double curTempAllY in curTempAllYs)
                        {
                            if (Common.Functions.comparingSimilarVals(curTempAllY, tempValStoredY, 0.99D))
                            {
                                matchedY = true;
                                break;
                            }
                        }

                        if (matchedY)
                        {
                            matchedDiffYs++;
                            storedYs[matchedDiffYs] = tempValStoredY;
                        }
                    }

                    // Y coverage uses the same ratio. When it also passes, the existing object's
                    // straights and splines whose every point has its x among the matched X values
                    // and its y among the matched Y values are nulled in the scratch slot, and
                    // false is returned.
                    if (Convert.ToDouble(matchedDiffYs) / Convert.ToDouble(curTempDiffYsCountRef) >= propMatches)
                    {
                        //delete straights that matched Xs and Ys at the same time in Check temp Var. Delete not ALWAYS those indexes in Stored temp var!
                        int countTemp2 = 0;
                        if (XMLObjects.Main.tempObject[checkTempVar].straightsCount > 0)
                        {
                            do
                            {
                                countTemp2++;

                                string[] splitValsTemp2 = { "", XMLObjects.Main.tempObject[checkTempVar].straights[countTemp2, 1], XMLObjects.Main.tempObject[checkTempVar].straights[countTemp2, 2] };

                                if (Calcs.Straights.straightIsValid(splitValsTemp2))
                                {
                                    //check both GENERAL x and y coords - general e.g. rectangle = 3 x's and 2 y's → x' * y' * 2 = 6
                                    double[] xyA = Common.Functions.valsInStraightString(XMLObjects.Main.tempObject[checkTempVar].straights[countTemp2, 1]);
                                    double[] xyB = Common.Functions.valsInStraightString(XMLObjects.Main.tempObject[checkTempVar].straights[countTemp2, 2]);

                                    // All four coordinates must be found; valContainedInArray is
                                    // given 1 and the matched count, which span exactly the filled
                                    // entries of storedXs and storedYs.
                                    if (Common.Functions.valContainedInArray(xyA[1], storedXs, 1, matchedDiffXs, 0.99D) &&
                                        Common.Functions.valContainedInArray(xyA[2], storedYs, 1, matchedDiffYs, 0.99D) && 
                                        Common.Functions.valContainedInArray(xyB[1], storedXs, 1, matchedDiffXs , 0.99D) && 
                                        Common.Functions.valContainedInArray(xyB[2], storedYs, 1, matchedDiffYs, 0.99D))
                                    {
                                        XMLObjects.Main.tempObject[checkTempVar].straights[countTemp2, 1] = null;
                                        XMLObjects.Main.tempObject[checkTempVar].straights[countTemp2, 2] = null;
                                    }
                                }
                            }
                            while (countTemp2 < XMLObjects.Main.tempObject[checkTempVar].straightsCount);
                        }

                        //EXCLUDES DEFAULTS DUE TO POSSIBLE SPLINE BUNDLES
                        if (XMLObjects.Main.tempObject[checkTempVar].splinesCount > 0)
                        {
                            countTemp2 = 0;
                            do
                            {
                                countTemp2++;

                                string[] splitValsTemp2 = { "", 
                                    XMLObjects.Main.tempObject[checkTempVar].splines[countTemp2, 1],
                                    XMLObjects.Main.tempObject[checkTempVar].splines[countTemp2, 2],
                                    XMLObjects.Main.tempObject[checkTempVar].splines[countTemp2, 3],
                                    XMLObjects.Main.tempObject[checkTempVar].splines[countTemp2, 4] };

                                // For splines all four points must pass the same lookup before the
                                // slot is nulled.
                                if (Calcs.Splines.splineIsValid(splitValsTemp2))
                                {
                                    //check both GENERAL x and y coords - general e.g. rectangle = 3 x's and 2 y's → x' * y' * 2 = 6
                                    double[] xyA = Common.Functions.valsInStraightString(splitValsTemp2[1]);
                                    double[] xyB = Common.Functions.valsInStraightString(splitValsTemp2[2]);
                                    double[] xyC = Common.Functions.valsInStraightString(splitValsTemp2[3]);
                                    double[] xyD = Common.Functions.valsInStraightString(splitValsTemp2[4]);
                                    if (Common.Functions.valContainedInArray(xyA[1], storedXs, 1, matchedDiffXs, 0.99D) && 
                                        Common.Functions.valContainedInArray(xyA[2], storedYs, 1, matchedDiffYs , 0.99D) && 
                                        Common.Functions.valContainedInArray(xyB[1], storedXs, 1, matchedDiffXs, 0.99D) && 
                                        Common.Functions.valContainedInArray(xyB[2], storedYs, 1, matchedDiffYs, 0.99D) && 
                                        Common.Functions.valContainedInArray(xyC[1], storedXs, 1, matchedDiffXs, 0.99D) && 
                                        Common.Functions.valContainedInArray(xyC[2], storedYs, 1, matchedDiffYs, 0.99D) && 
                                        Common.Functions.valContainedInArray(xyD[1], storedXs, 1, matchedDiffXs, 0.99D) && 
                                        Common.Functions.valContainedInArray(xyD[2], storedYs, 1, matchedDiffYs, 0.99D))
                                    {
                                        XMLObjects.Main.tempObject[checkTempVar].splines[countTemp2, 1] = null;
                                        XMLObjects.Main.tempObject[checkTempVar].splines[countTemp2, 2] = null;
                                        XMLObjects.Main.tempObject[checkTempVar].splines[countTemp2, 3] = null;
                                        XMLObjects.Main.tempObject[checkTempVar].splines[countTemp2, 4] = null;
                                    }
                                }
                            }
                            while (countTemp2 < XMLObjects.Main.tempObject[checkTempVar].splinesCount);
                        }
                    }
                    else
                    {
                        // Y coverage too low: the objects are not equal and the search continues.
                        canContinueStoredVsCheck = true;
                    }
                }
            }


            // false only when the coverage rules above were met.
            return canContinueStoredVsCheck;
        }

        //COMPLETELY INDEPENDENT..........................................................

        public static bool circleFromSplinesBundle(int curTempVar)
        {
            // Tries to read the splines of slot curTempVar as one circle and returns true when
            // enough splines agree on a common centre distance, whether or not the circle was then
            // stored. The item's XMLObjectType2 is set to straightsbundle and left so, while
            // mainSource is reset to undefined at the end; nothing here catches exceptions, so an
            // exception skips that reset.
            bool actionHasBeenCompleted = false;

            Common.Start.curItem_Global.XMLObjectType2 = Variables.XMLObjectType2.straightsbundle;
            STEP.Main.curFile_STEP.mainSource = Running.Current_FILE.generationSource.circleFromSplinesBundle;
            Heights.heights_viewType_main();
            Common.Functions.tempMaxMinArray(curTempVar);
            double commonDistanceFromCenterX_CenterY_ofAllSplinePoints = 0D;
            // maxMin[1] and [2] act as the x range and [3] and [4] as the y range, since the
            // centre's x adds to maxMin[1]; so yDistance holds the spread of the first pair and
            // xDistance that of the second. Example: maxMin 2, 10, 4, 8 give yDistance 8,
            // xDistance 4 and centre (6, 6).
            double xDistance = Math.Abs(XMLObjects.Main.tempObject[curTempVar].maxMin[4] - XMLObjects.Main.tempObject[curTempVar].maxMin[3]);
            double yDistance = Math.Abs(XMLObjects.Main.tempObject[curTempVar].maxMin[2] - XMLObjects.Main.tempObject[curTempVar].maxMin[1]);
            double xCenter = XMLObjects.Main.tempObject[curTempVar].maxMin[1] + (yDistance / 2);
            double yCenter = XMLObjects.Main.tempObject[curTempVar].maxMin[3] + (xDistance / 2);
            int matchedSamples = 0;
            bool allCenterCoordsMatched = false;
            // Loops over all spline slots; invalid ones are skipped and never count, but the 0.75
            // ratio still divides by the full slot count.
            for (int i = 1; i <= XMLObjects.Main.tempObject[curTempVar].splinesCount; i++)
            {
                string[] splitValsPointsOnTempVar = { "", XMLObjects.Main.tempObject[curTempVar].splines[i, 1], XMLObjects.Main.tempObject[curTempVar].splines[i, 2], XMLObjects.Main.tempObject[curTempVar].splines[i, 3], XMLObjects.Main.tempObject[curTempVar].splines[i, 4] };

                if (Calcs.Splines.splineIsValid(splitValsPointsOnTempVar))
                {
                    //FIRST POINT
                    double[] xy = Common.Functions.valsInStraightString(splitValsPointsOnTempVar[1]);
                    double diffX = Math.Abs(xy[1] - xCenter);
                    double diffY = Math.Abs(xy[2] - yCenter);

                    // Distance of the first point from the centre, by Pythagoras.
                    double diffHippotenuse = Math.Pow(Math.Pow(diffX, 2D) + Math.Pow(diffY, 2D), 0.5D);

                    bool distanceFromCenterOK = true;
                    //CHECK REMAINING POINTS (e.g. 4 points for a spline)
                    for (int a = 2; a <= 4; a++)
                    {
                        xy = Common.Functions.valsInStraightString(splitValsPointsOnTempVar[a]);
                        diffX = Math.Abs(xy[1] - xCenter);
                        diffY = Math.Abs(xy[2] - yCenter);

                        double diffHippotenuse2 = Math.Pow(Math.Pow(diffX, 2D) + Math.Pow(diffY, 2D), 0.5D);
                        // Points 2 to 4 must each lie at a similar distance (0.99) to point 1, or
                        // this spline is not counted.
                        if (!Common.Functions.comparingSimilarVals(diffHippotenuse2, diffHippotenuse, 0.99D))
                        {
                            distanceFromCenterOK = false;
                            break;
                        }
                    }

                    if (distanceFromCenterOK)
                    {
                        // The first qualifying spline fixes the common radius; later ones count
                        // only if their radius is similar to it, so the result depends on which
                        // spline comes first.
                        if (matchedSamples == 0)
                        {
                            commonDistanceFromCenterX_CenterY_ofAllSplinePoints = diffHippotenuse;
                            matchedSamples++;
                        }
                        else if (Common.Functions.comparingSimilarVals(commonDistanceFromCenterX_CenterY_ofAllSplinePoints, diffHippotenuse, 0.99D))
                        {
                            matchedSamples++;
                        }
                    }

                    // Decided after each valid spline: 50 agreeing splines, or three quarters of
                    // all slots. Example: 8 slots need 6 agreeing, while with 200 slots 50 are
                    // enough. The loop stops at the first success.
                    if (matchedSamples >= 50 || Convert.ToDouble(matchedSamples) / Convert.ToDouble(XMLObjects.Main.tempObject[curTempVar].splinesCount) >= 0.75D)
                    {
                        allCenterCoordsMatched = true;
                        break;
                    }
                }
            }

            if (allCenterCoordsMatched)
            {
                // Index 0 is unused; 1 and 2 hold the centre and 3 the common radius, the layout
                // passed to storingValues_CIRCLE and copied into coords below.
                double[] gGXgGYChGCommonDistanceSpline = { 0D, XMLObjects.Main.tempObject[curTempVar].maxMin[1] + (yDistance / 2), XMLObjects.Main.tempObject[curTempVar].maxMin[3] + (xDistance / 2), commonDistanceFromCenterX_CenterY_ofAllSplinePoints };
                double[] absRelHeights = { Common.Start.curItem_Global.absHeight, Common.Start.curItem_Global.relHeight };

                // Only when storing reports success is the slot rewritten and a circle object
                // created.
                bool wasStored = XML.ObjectsType1.Storing.storingValues_CIRCLE(gGXgGYChGCommonDistanceSpline, absRelHeights, true, curTempVar);
                if (wasStored)
                {
                    // The slot is restarted and then given only the circle's centre, radius,
                    // heights and view type before createNewXMLObject is called with it.
                    XML.Running.Current_OBJECT.restart(curTempVar);

                    XMLObjects.Main.tempObject[curTempVar].coords[1] = gGXgGYChGCommonDistanceSpline[1];
                    XMLObjects.Main.tempObject[curTempVar].coords[2] = gGXgGYChGCommonDistanceSpline[2];
                    XMLObjects.Main.tempObject[curTempVar].coords[3] = gGXgGYChGCommonDistanceSpline[3];
                    XMLObjects.Main.tempObject[curTempVar].absHeight = Common.Start.curItem_Global.absHeight;
                    XMLObjects.Main.tempObject[curTempVar].relHeight = Common.Start.curItem_Global.relHeight;
                    XMLObjects.Main.tempObject[curTempVar].viewType = Common.Start.curItem_Global.viewType;

                    // newObjectFromSplines is true only around createNewXMLObject and is set back
                    // to false after it; an exception inside would leave it true.
                    Common.Start.curItem_Global.newObjectFromSplines = true;
                    XMLObjects.Main.createNewXMLObject(Variables.XMLObjectType2.circle, false, false, curTempVar);
                    Common.Start.curItem_Global.newObjectFromSplines = false;
                }

                // Set whenever the splines matched, even if storing refused.
                actionHasBeenCompleted = true;
            }


            // Reset on every normal return, whether or not a circle was found.
            STEP.Main.curFile_STEP.mainSource = Running.Current_FILE.generationSource.undefined;
            return actionHasBeenCompleted;
        }

    }
}
