/*
 * Links the STEP height detection to the XML side. heights_viewType runs the STEP analysis for
 * STEP input and guarantees a defined view afterwards. viewTypeFromVectorSimple maps an exact axis
 * vector to a view. populatingGlobalHeightVariables keeps, per view group, running maxima, second
 * maxima and minima of positive heights on XMLObjects.Main.curFile_XML.
 */
using System;

namespace XML
{
    class Heights
    {
        /// <summary>
        /// For non-STEP input nothing is computed and the item keeps its values. For STEP input, an
        /// undefined view left by the analysis becomes top.
        /// </summary>
        public static void heights_viewType()
        {
            if (Common.Start.curFile_Global.inputType == Common.Variables.inputType.STEP)
            {
                STEP.Heights.heights_viewType_main();
                if (Common.Start.curItem_Global.viewType == Common.Variables.viewType.undefined)
                    Common.Start.curItem_Global.viewType = Common.Variables.viewType.top;
            }
        }

        /// <summary>
        /// Reads indices 1..3 and compares exactly, so (0,0,±1) is top, (0,1,0) front and (1,0,0)
        /// left. Negative x or y, tilted vectors, arrays of length 3 or less, and any call with
        /// secondaryViews true all return undefined.
        /// </summary>
        public static Common.Variables.viewType viewTypeFromVectorSimple(double[] vector, bool secondaryViews)
        {
            Common.Variables.viewType curVector = Common.Variables.viewType.undefined;
            if (vector.GetLength(0) > 3)
                if (!secondaryViews)
                {
                    if (vector[1] == 0 && vector[2] == 0 && Math.Abs((vector[3])) == 1) //exit case if the surface made it is definitely parallel to XY axis
                        curVector = Common.Variables.viewType.top;
                    else if (vector[1] == 0 && vector[2] == 1 && Math.Abs((vector[3])) == 0)
                        curVector = Common.Variables.viewType.front;
                    else if (vector[1] == 1 && vector[2] == 0 && Math.Abs((vector[3])) == 0)
                        curVector = Common.Variables.viewType.left;
                }
            return curVector;
        }
        public static void populatingGlobalHeightVariables(double relHeight, Common.Variables.viewType viewType)
        {
            // Zero and negative heights are ignored, as are views outside the listed pairs. Top
            // and bottom share one set of counters, as do front and back, and left and right.
            if (relHeight > 0)
            {
                if (viewType == Common.Variables.viewType.top || viewType == Common.Variables.viewType.bottom)
                {
                    //finding our first and second largest heights
                    if (relHeight > XMLObjects.Main.curFile_XML.maxStoredHeight_TOP)
                    {
                        // Keeps the largest and second-largest distinct heights. With max 10 and
                        // second 5, a height of 12 gives 12 and 10, a height of 7 gives 10 and 7,
                        // and a repeated 10 changes nothing.
                        XMLObjects.Main.curFile_XML.maxStoredHeight2_TOP = XMLObjects.Main.curFile_XML.maxStoredHeight_TOP;
                        XMLObjects.Main.curFile_XML.maxStoredHeight_TOP = relHeight;
                    }
                    else if (relHeight > XMLObjects.Main.curFile_XML.maxStoredHeight2_TOP && relHeight != XMLObjects.Main.curFile_XML.maxStoredHeight_TOP)
                        XMLObjects.Main.curFile_XML.maxStoredHeight2_TOP = relHeight;
                    if (relHeight < XMLObjects.Main.curFile_XML.minStoredHeight_TOP)
                        XMLObjects.Main.curFile_XML.minStoredHeight_TOP = relHeight;
                }
                else if (viewType == Common.Variables.viewType.front || viewType == Common.Variables.viewType.back)
                {
                    //finding our first and second largest heights
                    if (relHeight > XMLObjects.Main.curFile_XML.maxStoredHeight_FRONT)
                    {
                        // Same largest, second-largest and minimum rule as the top counters,
                        // applied to front and back heights.
                        XMLObjects.Main.curFile_XML.maxStoredHeight2_FRONT = XMLObjects.Main.curFile_XML.maxStoredHeight_FRONT;
                        XMLObjects.Main.curFile_XML.maxStoredHeight_FRONT = relHeight;
                    }
                    else if (relHeight > XMLObjects.Main.curFile_XML.maxStoredHeight2_FRONT && relHeight != XMLObjects.Main.curFile_XML.maxStoredHeight_FRONT)
                        XMLObjects.Main.curFile_XML.maxStoredHeight2_FRONT = relHeight;
                    if (relHeight < XMLObjects.Main.curFile_XML.minStoredHeight_FRONT)
                        XMLObjects.Main.curFile_XML.minStoredHeight_FRONT = relHeight;
                }
                else if (viewType == Common.Variables.viewType.left || viewType == Common.Variables.viewType.right)
                {
                    //finding our first and second largest heights
                    if (relHeight > XMLObjects.Main.curFile_XML.maxStoredHeight_LEFT)
                    {
                        // Same rule again for left and right heights.
                        XMLObjects.Main.curFile_XML.maxStoredHeight2_LEFT = XMLObjects.Main.curFile_XML.maxStoredHeight_LEFT;
                        XMLObjects.Main.curFile_XML.maxStoredHeight_LEFT = relHeight;
                    }
                    else if (relHeight > XMLObjects.Main.curFile_XML.maxStoredHeight2_LEFT && relHeight != XMLObjects.Main.curFile_XML.maxStoredHeight_LEFT)
                        XMLObjects.Main.curFile_XML.maxStoredHeight2_LEFT = relHeight;
                    if (relHeight < XMLObjects.Main.curFile_XML.minStoredHeight_LEFT)
                        XMLObjects.Main.curFile_XML.minStoredHeight_LEFT = relHeight;
                }
            }
        }
    }
}
