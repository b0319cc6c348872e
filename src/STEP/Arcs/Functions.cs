/*
 * Geometry helpers for arc bundles: one picks the two height values for an arc from the region of
 * the current XML object, and the other places a point, as an "x,y" string, at an angle on a
 * circle.
 */
using System;

using STEP;
using STEP.Arcs;
using STEP.Reading;
using STEP.Running;

namespace STEP.Arcs
{
    class Functions
    {
        public static double[] updateArcHeights(double[] inHeights, int globalIndex, int tempVar)
        {
            if (XML.XMLObjects.Main.tempObject[tempVar] == null)
            {
                XML.Running.Current_OBJECT.restart(tempVar);
            }

            XML.XMLObjects.Functions.fromObjectToValues(globalIndex, false, tempVar);

            // z is the caller's array, not a copy, so the heights are written back into inHeights,
            // which needs at least two elements. z[0] is always 0. z[1] falls back to
            // arcsMainHeight when the region matches arcsMainXML[1] or when no height was given.
            double[] z = inHeights;
            
            if (XML.XMLObjects.Main.tempObject[tempVar].region == XML.XMLObjects.Main.curFile_XML.arcsMainXML[1])
            {
                z[0] = 0;
                z[1] = XML.XMLObjects.Main.curFile_XML.arcsMainHeight;
            }
            else if (inHeights[1] == 0)
            {
                z[0] = 0;
                z[1] = XML.XMLObjects.Main.curFile_XML.arcsMainHeight;
            }
            else
            {
                z[0] = 0;
                z[1] = inHeights[1];
            }

            return z;
        }

        public static string[] convertSideArcToStraight(int arcsBundleIndex, double[] curCircle, string cutPoint)
        {
            string[] result = new string[3];
            double pitk2;
            double newX;
            double newY;
            
            pitk2 = curCircle[5];
            
            // Offsets beyond 45 degrees either way are replaced by 75 with the same sign, so -60
            // becomes -75 and 30 stays 30. With curCircle[1..3] = 0, 0, 10, curCircle[4] = 0 and
            // offset 30, the point is (8.660254, 5). result[0] is left null.
            if (Math.Abs(curCircle[5]) > 45)
            {
                pitk2 = 75;
                if (curCircle[5] < 0)
                {
                    pitk2 = -1 * pitk2;
                }
            }

            pitk2 = pitk2 + curCircle[4];
            result[1] = cutPoint;

            newX = curCircle[1] + curCircle[3] * (Math.Cos(pitk2 * Math.PI / 180));
            newY = curCircle[2] + curCircle[3] * (Math.Sin(pitk2 * Math.PI / 180));

            result[2] = Common.Functions.convertDoubleToString(newX) + "," + Common.Functions.convertDoubleToString(newY);

            return result;
        }
    }
}
