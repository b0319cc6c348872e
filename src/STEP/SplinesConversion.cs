/*
 * Turns a temporary object that holds exactly one circle into output objects: the circle itself,
 * stored through ObjectsType1.Storing and XMLObjects.Main, then one arcs-bundle object per valid
 * straight, provided no two of those straights share an endpoint. Slot curTempVar of
 * XMLObjects.Main.tempObject is the input, and the next slot is scratch space for each arc. The
 * view and height fields of Start.curItem_Global are written along the way. Unless storing the
 * circle fails, the input slot's circle and straights are cleared at the end.
 */
using Common;
using XML;
using XMLObjects = XML.XMLObjects;
using ObjectsType1 = XML.ObjectsType1;

namespace STEP
{
    class SplinesConversion
    {
        #region "Manage further conversion of the object"

        /// <summary>
        /// Acts only when subType is 1 and the input slot holds exactly one circle; otherwise it
        /// does nothing. Slot curTempVar + 1 is the target for circle storing and for every arc
        /// built below.
        /// </summary>
        public static void generatingObjectsFromPcurve(int curTempVar, int subType = 1)
        {
            if (subType == 1 && XMLObjects.Main.tempObject[curTempVar].circlesCount == 1)
            {
                // Circle values 1-3 are copied into the object's coords and into a 1-based array
                // (slot 0 unused), which is also passed to calculateArcAngles.
                double[] tempRef0 = new double[4];
                int count4 = 0;
                do
                {
                    count4++;
                    XMLObjects.Main.tempObject[curTempVar].coords[count4] = XMLObjects.Main.tempObject[curTempVar].circles[1, count4];
                    tempRef0[count4] = XMLObjects.Main.tempObject[curTempVar].circles[1, count4];
                } while (count4 < 3);                

                Start.curItem_Global.newObjectFromSplines = true;
                Start.curFile_Global.hasCirclesFromPcurves = true;
                double[] tempRef = tempRef0;
                // If storing the circle fails, the method returns at once, before the input slot
                // is cleared.
                if (!ObjectsType1.Storing.storingValues_CIRCLE(tempRef, new double[2] { Start.curItem_Global.absHeight, Start.curItem_Global.relHeight }, false, curTempVar + 1, 0))
                    return;
                
                XMLObjects.Main.tempObject[curTempVar].objectType2 = Variables.XMLObjectType2.circle;
                XMLObjects.Main.tempObject[curTempVar].viewType = XMLObjects.Main.tempObject[curTempVar].viewType;
                XMLObjects.Main.tempObject[curTempVar].absHeight = XMLObjects.Main.tempObject[curTempVar].absHeight;
                XMLObjects.Main.tempObject[curTempVar].relHeight = XMLObjects.Main.tempObject[curTempVar].relHeight;
                XMLObjects.Main.createNewXMLObject(Variables.XMLObjectType2.circle, true, false, curTempVar);
                // At most 99 indices are recorded, in slots 1-99; further circles are still
                // created but not listed.
                if (Main.curFile_STEP.fromPCurveCount < 99)
                {
                    Main.curFile_STEP.fromPCurveCount++;
                    Main.curFile_STEP.fromPCurveIndices[Main.curFile_STEP.fromPCurveCount] = XMLObjects.Main.curFile_XML.object2Count;
                }

                // Straights are processed only when the first entry that validElementsInObject2
                // returns is positive.
                int[] validElements = XMLObjects.Functions.validElementsInObject2(curTempVar, Variables.XMLObjectType2.straightsbundle);
                if (validElements[1] > 0)
                {
                    int straightsCount2 = 0;
                    // Valid straights are compacted into a 1-based table, with the endpoint text
                    // in columns 1 and 2.
                    string[,] valuesForStraights = new string[XMLObjects.Main.tempObject[curTempVar].straightsCount + 1, 3];
                    int count2 = 0;
                    do
                    {
                        count2++;
                        string[] tempStrBase = new string[3] { "", XMLObjects.Main.tempObject[curTempVar].straights[count2, 1], XMLObjects.Main.tempObject[curTempVar].straights[count2, 2] };
                        string[] tempStr = tempStrBase;
                        if (Common.Calcs.Straights.straightIsValid(tempStr))
                        {
                            straightsCount2++;
                            valuesForStraights[straightsCount2, 1] = XMLObjects.Main.tempObject[curTempVar].straights[count2, 1];
                            valuesForStraights[straightsCount2, 2] = XMLObjects.Main.tempObject[curTempVar].straights[count2, 2];
                        }
                    } while (count2 < XMLObjects.Main.tempObject[curTempVar].straightsCount);

                    bool validResult = true;
                    // Compares each endpoint of every straight with both endpoints of every later
                    // straight, using the first two parsed values and comparingSimilarVals with
                    // 0.99. Any match sets validResult to false, which ends all the loops and
                    // suppresses arc creation entirely. Example: with three straights, the pairs
                    // (1,2), (1,3) and (2,3) are checked, with four endpoint pairs each.
                    if (straightsCount2 > 1)
                    {
                        count2 = 0;
                        do
                        {
                            count2++;
                            int count5 = 0;
                            do
                            {
                                count5++;
                                double[] origVal = Common.Functions.valsInStraightString(valuesForStraights[count2, count5]);

                                int count2b = count2;
                                do
                                {
                                    count2b++;
                                    int count5b = 0;
                                    do
                                    {
                                        count5b++;
                                        double[] curVal = Common.Functions.valsInStraightString(valuesForStraights[count2b, count5b]);
                                        if (Common.Functions.comparingSimilarVals(origVal[1], curVal[1], 0.99) && Common.Functions.comparingSimilarVals(origVal[2], curVal[2], 0.99))
                                        {
                                            validResult = false;
                                            break;
                                        }
                                    } while (count5b < 2 && validResult);
                                } while (count2b < straightsCount2 && validResult);
                            } while (count5 < 2 && validResult);
                        } while (count2 < straightsCount2 - 1 && validResult);
                    }
                    if (validResult)
                    {
                        int targetTem = curTempVar + 1;
                        // These globals are changed before the loop and not restored, so code that
                        // runs later sees a top view and zero heights.
                        Start.curItem_Global.absHeight = 0;
                        Start.curItem_Global.relHeight = 0;
                        Start.curItem_Global.viewType = Variables.viewType.top;
                        count2 = 0;
                        // Builds one arcs-bundle per valid straight. The scratch slot is restarted
                        // and given the circle's three values, the two angles that
                        // calculateArcAngles derives from the straight's endpoints (columns 4 and
                        // 5), and the straight itself. It is then created through
                        // quickObjectCreation.
                        do
                        {
                            count2++;
                            XML.Running.Current_OBJECT.restart(targetTem);
                            XMLObjects.Main.tempObject[targetTem].arcCircle_count = 1;
                            int count4b = 0;
                            do
                            {
                                count4b++;
                                XMLObjects.Main.tempObject[targetTem].arcCircle_vals[1, count4b] = XMLObjects.Main.tempObject[curTempVar].circles[1, count4b];
                            } while (count4b < 3);

                            double[] straightCoords1 = Common.Functions.valsInStraightString(valuesForStraights[count2, 1]);
                            double[] straightCoords2 = Common.Functions.valsInStraightString(valuesForStraights[count2, 2]);
                            double[] arcCoords = Common.Calcs.Arcs.calculateArcAngles(straightCoords1, straightCoords2, tempRef, 0, 0, 0, false);
                            XMLObjects.Main.tempObject[targetTem].arcCircle_vals[1, 4] = arcCoords[1];
                            XMLObjects.Main.tempObject[targetTem].arcCircle_vals[1, 5] = arcCoords[2];

                            XMLObjects.Main.tempObject[targetTem].arcStraight_count = 1;
                            XMLObjects.Main.tempObject[targetTem].arcStraight_vals[1, 1] = valuesForStraights[count2, 1];
                            XMLObjects.Main.tempObject[targetTem].arcStraight_vals[1, 2] = valuesForStraights[count2, 2];

                            XMLObjects.Main.tempObject[targetTem].viewType = Start.curItem_Global.viewType;
                            XMLObjects.Main.tempObject[targetTem].absHeight = Start.curItem_Global.absHeight;
                            XMLObjects.Main.tempObject[targetTem].relHeight = Start.curItem_Global.relHeight;

                            XMLObjects.Main.tempObject[targetTem].objectType2 = Variables.XMLObjectType2.arcsbundle;
                            XMLObjects.Main.quickObjectCreation(Variables.XMLObjectType2.arcsbundle, XMLObjects.Main.tempObject[targetTem].viewType, new string[2] { "0", "0" }, targetTem);

                        } while (count2 < straightsCount2);
                    }
                }

                // Clears the input slot's straights and circle, so a later call on this slot finds
                // circlesCount 0 and does nothing. The do-while touches index 1 even when
                // straightsCount is 0.
                count4 = 0;
                do
                {
                    count4++;
                    XMLObjects.Main.tempObject[curTempVar].straights[count4, 1] = null;
                    XMLObjects.Main.tempObject[curTempVar].straights[count4, 2] = null;
                } while (count4 < XMLObjects.Main.tempObject[curTempVar].straightsCount);
                XMLObjects.Main.tempObject[curTempVar].straightsCount = 0;
                count4 = 0;
                do
                {
                    count4++;
                    XMLObjects.Main.tempObject[curTempVar].coords[count4] = 0;
                    XMLObjects.Main.tempObject[curTempVar].circles[1, count4] = 0;
                } while (count4 < 3);
                XMLObjects.Main.tempObject[curTempVar].circlesCount = 0;
            }
        }
        #endregion
    }
}
