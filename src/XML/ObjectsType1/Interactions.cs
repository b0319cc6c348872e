/*
 * Tests whether two temporary objects, indexed into XML.XMLObjects.Main.tempObject, cut each
 * other; only a pair of circles is handled, and any other pair gives false.
 */
using System;
using System.Windows.Forms;

namespace XML.ObjectsType1
{
    class Interactions
    {
        /// <summary>
        /// Two circles cut when neither surrounds the other, as checkCircleSurrounded_CIRCLE judges
        /// both ways. Their centres (coords 1 and 2) must also lie within 98.5% of the sum of the
        /// coords[3] radii. Example: radii 5 and 5 cut at distance 9.8 (limit 9.85) but not at 9.9.
        /// </summary>
        public static bool twoElementsCut(int tempVar1, Common.Variables.XMLObjectType1 type1, int tempVar2, Common.Variables.XMLObjectType1 type2)
        {
            bool checkVal = false;

            if ((type1 == Common.Variables.XMLObjectType1.circle) && (type2 == Common.Variables.XMLObjectType1.circle))
            {               
                bool result = XML.ObjectImprovements.Functions.checkCircleSurrounded_CIRCLE(XML.XMLObjects.Main.tempObject[tempVar1].coords, XML.XMLObjects.Main.tempObject[tempVar2].coords, true);

                if (result == false)
                {                    
                    result = XML.ObjectImprovements.Functions.checkCircleSurrounded_CIRCLE(XML.XMLObjects.Main.tempObject[tempVar2].coords, XML.XMLObjects.Main.tempObject[tempVar1].coords, true);
                    if (result == false)
                    {
                        // check diameters are not cut at any side as factors regarding open/close and similar
                        double yDist = Math.Abs(XML.XMLObjects.Main.tempObject[tempVar1].coords[1] - XML.XMLObjects.Main.tempObject[tempVar2].coords[1]);
                        double zDist = Math.Abs(XML.XMLObjects.Main.tempObject[tempVar1].coords[2] - XML.XMLObjects.Main.tempObject[tempVar2].coords[2]);

                        double abs = Math.Pow((Math.Pow(yDist, 2) + Math.Pow(zDist, 2)), 0.5);

                        if (abs <= (0.985)*(XML.XMLObjects.Main.tempObject[tempVar1].coords[3] + XML.XMLObjects.Main.tempObject[tempVar2].coords[3]))
                        {
                            checkVal = true;
                        }
                    }
                }
            }

            return checkVal;
        }
    }
}
