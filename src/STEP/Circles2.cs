/*
 * Converts the circle lines collected in tempArcs_STEP.circlesArray into XML circle objects. The
 * bundle manager returns a string table whose rows 1 to totCircles hold three numbers in columns 1
 * to 3 and, in column 7, a line kept as lastCoordsLine. Each row is passed to
 * storingValues_CIRCLE. When that succeeds, the row is written into a freshly restarted temp
 * object and created as an XML circle. XMLObjectType2 is reset to undefined before the loop, after
 * it, and in the catch block.
 */
using System;
namespace STEP
{
    class Circles2
    {
        /// <summary>
        /// Turns the bundled circles into XML circle objects. It returns false when an exception
        /// occurs.
        /// </summary>
        public static bool circlesFromBundles(int tempVar)
        {
            bool result = true;

            try
            {
                if (XML.XMLObjects.Main.tempObject[tempVar] == null)
                {
                    XML.Running.Current_OBJECT.restart(tempVar);
                }
                
                Common.Start.curItem_Global.XMLObjectType2 = Common.Variables.XMLObjectType2.undefined;
                Heights.heights_viewType_main();
                
                string[,] circlesOK = STEP.Bundles.Main.manageObjectsBundle(Common.Variables.XMLObjectType1.circle,
                    Common.Start.tempArcs_STEP.circlesArray, tempVar);
                
                double[] curNumbers1234 = new double[10];

                int curTempIndex = 0;
                int circleIndex = 0;

                double[] oldNumbers1 = new double[4];

                // The do-while runs its body at least once and reads rows from 1 upward, so row 0
                // is never used.
                do
                {
                    curTempIndex = curTempIndex + 1;

                    curNumbers1234[1] = Math.Round(Common.Functions.convertToDouble(circlesOK[curTempIndex, 1]), 6);
                    curNumbers1234[2] = Math.Round(Common.Functions.convertToDouble(circlesOK[curTempIndex, 2]), 6);
                    curNumbers1234[3] = Math.Round(Common.Functions.convertToDouble(circlesOK[curTempIndex, 3]), 6);

                    double[] rubbish = {-1111, -1111};

                    Main.curFile_STEP.mainSource = STEP.Running.Current_FILE.generationSource.circlesFromBundles;
                    // circleIndex goes back to 1 on the first row, or whenever the previous row's
                    // third value was 0. It rises by one when comparing elements 1 to 3 with the
                    // previous row returns true, and otherwise stays the same.
                    if (oldNumbers1[3] == 0)
                    {
                        circleIndex = 1;
                    }
                    else if (Common.Functions.comparing1DDoubleArrays(oldNumbers1, curNumbers1234, 1, 3, 0.99))
                    {
                        circleIndex = circleIndex + 1;
                    }

                    Common.Start.curItem_Global.lastCoordsLine = circlesOK[curTempIndex, 7];

                    bool stored = XML.ObjectsType1.Storing.storingValues_CIRCLE(curNumbers1234, rubbish, true, tempVar, circleIndex);
                
                    if (stored)
                    {
                        // The coordinates are assigned after restart, so the reset object carries
                        // this row's values into createNewXMLObject.
                        XML.Running.Current_OBJECT.restart(tempVar);

                        XML.XMLObjects.Main.tempObject[tempVar].coords[1] = curNumbers1234[1];
                        XML.XMLObjects.Main.tempObject[tempVar].coords[2] = curNumbers1234[2];
                        XML.XMLObjects.Main.tempObject[tempVar].coords[3] = curNumbers1234[3];

                        XML.XMLObjects.Main.createNewXMLObject(Common.Variables.XMLObjectType2.circle, true, false, tempVar);
                    }

                    // The previous row is updated whether or not storing succeeded.
                    oldNumbers1[1] = curNumbers1234[1];
                    oldNumbers1[2] = curNumbers1234[2];
                    oldNumbers1[3] = curNumbers1234[3];
                } while (curTempIndex < Common.Start.tempArcs_STEP.totCircles);

                Common.Start.curItem_Global.XMLObjectType2 = Common.Variables.XMLObjectType2.undefined;
            }
            catch
            {
                result = false;
                Common.Start.curItem_Global.XMLObjectType2 = Common.Variables.XMLObjectType2.undefined;
            }

            return result;
        }

    }
}
