using System;

namespace GartaTia.FinalCorrections
{
    /// <summary>
    /// Arc information kept for the arcs bundles of the file.
    /// </summary>
    class Arcs
    {
        /// <summary>
        /// Rebuilds circlesInArcsBundle from the arcs bundles that are still valid, so rows of
        /// bundles deleted or recreated by earlier corrections are dropped. Rows use the layout of
        /// XML.XMLObjects.Main.newArc2: 0 is the object index, 1-3 the centre and radius, 4 the
        /// arc's slot in the bundle and 5 the view as a number. At most 1999 rows are kept.
        /// </summary>
        public static void start(int tempVar)
        {
            XML.XMLObjects.Main.curFile_XML.circlesInArcsBundleCount = 0;
            int objectLimit = XML.XMLObjects.Main.curFile_XML.object2Count;
            for (int i = 1; i <= objectLimit; i++)
            {
                int reg = XML.XMLObjects.Main.curFile_XML.object2Region[i];
                if (reg < 1 || XML.XMLObjects.Main.curFile_XML.regionWrong[reg] || XML.XMLObjects.Main.curFile_XML.objectType2[i] != Common.Variables.XMLObjectType2.arcsbundle)
                {
                    continue;
                }

                XML.XMLObjects.Functions.fromObjectToValues(i, false, tempVar);
                double viewTypeAsDouble = Common.Functions.fromViewTypeToDouble(XML.XMLObjects.Main.tempObject[tempVar].viewType);
                double[,] arcs = XML.XMLObjects.Main.tempObject[tempVar].arcCircle_vals;
                for (int k = 1; k <= XML.XMLObjects.Main.tempObject[tempVar].arcCircle_count; k++)
                {
                    // The same arcs newArc2 records: positive radius, nonzero span, no NaN angles.
                    if (arcs[k, 3] > 0 && arcs[k, 5] != 0 && !Double.IsNaN(arcs[k, 4]) && !Double.IsNaN(arcs[k, 5]))
                    {
                        if (XML.XMLObjects.Main.curFile_XML.circlesInArcsBundleCount >= 1999)
                        {
                            return;
                        }

                        int row = XML.XMLObjects.Main.curFile_XML.circlesInArcsBundleCount + 1;
                        XML.XMLObjects.Main.curFile_XML.circlesInArcsBundleCount = row;
                        XML.XMLObjects.Main.curFile_XML.circlesInArcsBundle[row, 0] = i;
                        XML.XMLObjects.Main.curFile_XML.circlesInArcsBundle[row, 1] = arcs[k, 1];
                        XML.XMLObjects.Main.curFile_XML.circlesInArcsBundle[row, 2] = arcs[k, 2];
                        XML.XMLObjects.Main.curFile_XML.circlesInArcsBundle[row, 3] = arcs[k, 3];
                        XML.XMLObjects.Main.curFile_XML.circlesInArcsBundle[row, 4] = k;
                        XML.XMLObjects.Main.curFile_XML.circlesInArcsBundle[row, 5] = viewTypeAsDouble;
                    }
                }
            }
        }
    }
}
