/*
 * Extracts a circle entity from a STEP string into the temporary XML object at tempVar, tagging
 * the shared global item as a circle only while extraction runs.
 */
using Common;
using XML;
using XMLObjects = XML.XMLObjects;
namespace STEP
{
    class Circles1
    {
        public static void extractValues_CIRCLE(string startingString, int tempVar)
        {
            if (XMLObjects.Main.tempObject[tempVar] == null)
            {
                XML.Running.Current_OBJECT.restart(tempVar);
            }

            Start.curItem_Global.XMLObjectType1 = Variables.XMLObjectType1.circle;
            Start.curItem_Global.XMLObjectType2 = Variables.XMLObjectType2.undefined;

            ExtractFinalVals.extractFromEntity(startingString, Running.Current_FILE.object1Entities.circle, tempVar, 1, true);

            // Both type fields are reset afterwards so later extractions don't see the circle tag.
            Start.curItem_Global.XMLObjectType1 = Variables.XMLObjectType1.undefined;
            Start.curItem_Global.XMLObjectType2 = Variables.XMLObjectType2.undefined;
        }
    }
}
