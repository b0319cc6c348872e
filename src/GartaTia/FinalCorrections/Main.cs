/*
 * Runs the final correction stages on the current file's parsed objects and keeps a shared table
 * of which objects directly contain which others. allTheCorrections calls the stage classes in a
 * fixed order, several of them twice (pass 1, then pass 2), each gated by counts or view flags in
 * curFile_XML, and reports any exception through errorManagement instead of throwing.
 * populateVariables00 rebuilds containedElements00 and objectContainingIt00 from object2Region and
 * surroundedObjects. checkIfUpdateGlobal reruns that rebuild, together with the global extent
 * updates, only when object2Count has grown since its last run.
 */
using System.Windows.Forms;

using Common;
using STEP;

namespace GartaTia.FinalCorrections
{
    class Main
    {
        /// <summary>
        /// One row per object, indexed from 1; column 0 holds the number of entries and columns 1
        /// to 149 hold contained object numbers.
        /// </summary>
        public static int[,] containedElements00;
        /// <summary>
        /// Indexed by object number; the second pass of populateVariables00 treats each value as
        /// the object that directly contains that object.
        /// </summary>
        public static int[] objectContainingIt00;
        public static int prev_object2Count;
        public static double[] maxMin_FRONT;
        public static double[] maxMin_LEFT;
        public static double increaseX_FRONT, increaseY_FRONT;
        public static double increaseX_LEFT, increaseY_LEFT;
        public static bool correction_FRONT, correction_LEFT;
        public static bool moving_FRONT, moving_LEFT;
        /// <summary>
        /// Starts at 0, so the first checkIfUpdateGlobal call with any objects triggers a full
        /// update.
        /// </summary>
        public static int lastObject2Updated = new int();

        public static void startNormalCaseCorrections()
        {
            allTheCorrections(false);
        }
        public static void startRevolveCorrections()
        {
            allTheCorrections(true);
        }
        /// <summary>
        /// Order matters: nonTopCoordination, Polygons and Splines run their pass 1 before the
        /// height updates and outsider deletion, and their pass 2 after them.
        /// </summary>
        private static void allTheCorrections(bool caseIsRevolve)
        {
            try
            {
                Initial.Start();
                if (XML.XMLObjects.Main.curFile_XML.arcsBundleCount > 0) { ArcsBundles.Start(1); }
                if (XML.XMLObjects.Main.curFile_XML.polygonCount + XML.XMLObjects.Main.curFile_XML.straightsBundleCount > 0) { Polygons.Start(1); }
                if (XML.XMLObjects.Main.curFile_XML.hasFRONT || XML.XMLObjects.Main.curFile_XML.hasLEFT) { nonTopCoordination.Start(caseIsRevolve, 1); }
                if (XML.XMLObjects.Main.curFile_XML.arcsBundleCount > 0) { ArcsBundles.Start(2); }
                if (XML.XMLObjects.Main.curFile_XML.straightsBundleCount > 0) { Splines.Start(1); }
                if (XML.XMLObjects.Main.curFile_XML.circleCount > 0) { Circles.Start(); }
                if (XML.XMLObjects.Main.curFile_XML.arcsBundleCount + XML.XMLObjects.Main.curFile_XML.straightsBundleCount + XML.XMLObjects.Main.curFile_XML.polygonCount > 0) { Bundles.Start(); }

                // PCurve heights exist only for STEP input, so other input types skip this step.
                if (Common.Start.curFile_Global.inputType == Common.Variables.inputType.STEP && STEP.Main.curFile_STEP.fromPCurveCount > 0) { Heights.updatingPCurveHeights(1); }
                Heights.updateInternalElementsHeights(1, Common.Variables.viewType.undefined);

                if (XML.XMLObjects.Main.curFile_XML.straightsBundleCount > 0) { Polygons.Start(2); }
                Outsiders.deleteOutsiders(1, 1);

                if (XML.XMLObjects.Main.curFile_XML.hasFRONT || XML.XMLObjects.Main.curFile_XML.hasLEFT) { nonTopCoordination.Start(caseIsRevolve, 2); }
                // The second condition makes the first redundant, so this pass runs only when
                // there are at least two straight bundles.
                if (XML.XMLObjects.Main.curFile_XML.straightsBundleCount > 0 && XML.XMLObjects.Main.curFile_XML.straightsBundleCount >= 2) { Splines.Start(2); }
                After.Start(1);
            }
            catch { Common.Functions.errorManagement("There was an error while performing the final corrections in file " + Common.Start.curFile_Global.fileName, "", 3000, true, true); }
        }

        public static void populateVariables00(int tempVar)
        {
            containedElements00 = new int[XML.XMLObjects.Main.curFile_XML.object2Count + 1, 150];
            objectContainingIt00 = new int[XML.XMLObjects.Main.curFile_XML.object2Count + 1];
            int j = 0;
            do
            {
                j++;
                int object2Region_j = XML.XMLObjects.Main.curFile_XML.object2Region[j];
                if (object2Region_j >= 1 && XML.XMLObjects.Main.curFile_XML.regionWrong[object2Region_j] == false)
                {
                    // The loop below treats islands[0] as the count and islands[1] onward as
                    // object numbers.
                    int[] islands = XML.ObjectImprovements.Functions.surroundedObjects(j, tempVar);
                    if (islands[0] > 0)
                    {
                        int i = -1;
                        do
                        {
                            i++;
                            // Index 0 (the count) is always copied. An island that is at least
                            // 0.99 similar to j is skipped but keeps its column, which leaves a
                            // zero there, so column 0 can exceed the number of kept entries.
                            if (i <= 0 || !Common.Functions.twoObjectsAreSimilarEnough(j, islands[i], 0.99, tempVar))
                            {
                                containedElements00[j, i] = islands[i];
                                // Stops filling once column 149, the last one in the row, has been
                                // written.
                                if (i >= 149) { break; }
                            }
                        } while (i < islands[0]);
                    }
                }
            } while (j < XML.XMLObjects.Main.curFile_XML.object2Count);

            // The second pass reads objectContainingIt00, so this call has to come between the two
            // passes.
            Functions.quickContainintItPopulate(tempVar);

            // Keeps the first-pass table under a second name, then gives containedElements00 a
            // fresh zeroed array to hold the filtered result.
            int[,] containedElements02 = containedElements00;
            containedElements00 = new int[XML.XMLObjects.Main.curFile_XML.object2Count + 1, 150];
            j = 0;
            do
            {
                j++;
                int object2Region_j = XML.XMLObjects.Main.curFile_XML.object2Region[j];
                if (object2Region_j >= 1 && XML.XMLObjects.Main.curFile_XML.regionWrong[object2Region_j] == false && containedElements02[j, 0] > 0)
                {
                    int count = 0;
                    int i = 0;
                    do
                    {
                        i++;
                        // Keeps only objects whose recorded container is j and packs them from
                        // column 1. For example, row [2, 5, 8] with objectContainingIt00[5] = j
                        // and objectContainingIt00[8] = 4 becomes [1, 5].
                        if (j == objectContainingIt00[containedElements02[j, i]])
                        {
                            count++;
                            containedElements00[j, count] = containedElements02[j, i];
                        }
                    } while (count < 149 && (i < 149 && i < containedElements02[j, 0]));
                    containedElements00[j, 0] = count;
                }
            } while (j < XML.XMLObjects.Main.curFile_XML.object2Count);
        }
        public static void checkIfUpdateGlobal(int tempVar)
        {
            // Only growth triggers a rebuild: with 10 recorded and 12 now, it records 12 and
            // updates; an equal or smaller count does nothing.
            if (XML.XMLObjects.Main.curFile_XML.object2Count > Main.lastObject2Updated)
            {
                Main.lastObject2Updated = XML.XMLObjects.Main.curFile_XML.object2Count;
                Main.updateGlobalVariables(tempVar, 2);
            }
        }
        public static void updateGlobalVariables(int tempVar, int subType)
        {
            populateVariables00(tempVar);
            // subType 2 also recomputes the height and XY extents and the non-TOP limits; any
            // other value refreshes only the containment tables.
            if (subType == 2)
            {
                Common.Functions.updateGlobalMaxMinHeights(tempVar);
                Common.Functions.updateGlobalMaxMinXY(tempVar);
                FinalCorrections.Functions.calculateMaxMinAvailableNonTOP(tempVar);
            }
            prev_object2Count = XML.XMLObjects.Main.curFile_XML.object2Count;
        }
    }
}
