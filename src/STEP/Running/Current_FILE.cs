/*
 * Holds the state of one STEP file during conversion in a single shared instance,
 * Main.curFile_STEP. That state covers the lines read, the brep and manifold indices, units,
 * analysis flags, and bundle, height and multiline data. restartEverything replaces that instance
 * and allocates its fixed-size arrays, so it has to run before any of them is used. deleteArrays
 * later sets the same arrays to null, while the instance and its scalar fields stay.
 */
namespace STEP.Running
{
    //1. The current_FILE class: the state of the STEP file being converted
    class Current_FILE
    {
        public enum object1Entities
        {
            bounded_curve,
            circle,
            b_spline_curve_with_knots,
            line,
            ellipse
        }

        /// <summary>
        /// undefined is the first member and so the value 0, which makes it the mainSource of a new
        /// instance until something assigns another source.
        /// </summary>
        public enum generationSource
        {
            undefined,
            advanced_surface_postAnalysis,
            analyse_Bounded_Surface,
            arcFromBundles,
            circleFromSplinesBundle,
            circlesFromBundles,
            manageBundle,
            simplisticStraightsBundle,
            straightsBundlesFromArrays
        }

        // 1.1. The file as read: [block, local entity number]
        public string[,] linesArray { get; set; }
        public int linesArrayMaxVal { get; set; }
        public string generatingCADProgram { get; set; }
        public bool wrongSchema { get; set; }
        public Common.Variables.inputFileCode inputFileCode { get; set; }
        public bool circlesLinesPresent { get; set; }
        public string advanced_brep_shape_line { get; set; }
        public int[] brepArray { get; set; }
        public int brepCount { get; set; }
        public bool multipleBrep { get; set; }
        public int[] manifoldArray { get; set; }
        public int manifoldCount { get; set; }
        /// <summary>
        /// Starts at 0 in a new instance, as every numeric field here does, until it is set.
        /// </summary>
        public double unitsConversionFactor { get; set; }
        public string unitsName { get; set; }

        // 1.2. The analysis
        public int mainType { get; set; }
        public generationSource mainSource { get; set; }
        public bool preAnalysing { get; set; }
        public bool afterAnalysis { get; set; }
        public string curAdvancedFace { get; set; }
        public string curAdvancedFaceType { get; set; }
        public string[] object2AdvancedFace { get; set; }
        public int totArgsMainEntity { get; set; }
        public bool atLeastOneArc { get; set; }
        /// <summary>
        /// Allocated with 2000 slots by restartEverything and read with lineAlreadyDoneCount.
        /// </summary>
        public int[] lineAlreadyDone { get; set; }
        public int lineAlreadyDoneCount { get; set; }
        public string linesAccountedByBundles { get; set; }
        public bool pcurveSplinesPresent { get; set; }
        public int[] fromPCurveIndices { get; set; }
        public int fromPCurveCount { get; set; }
        public bool[] deletableCircle { get; set; }

        // 1.3. Bundles
        public bool isImperfectBundle { get; set; }
        public int[] imperfectBundles { get; set; }
        public int imperfectBundleCount { get; set; }

        // 1.4. Heights
        public double[] heights_vals1 { get; set; }
        public string[] heights_vals2 { get; set; }
        public string[] heights_vals3 { get; set; }
        public int[] heightsMultiLine { get; set; }
        public int heightsMultiLineCount { get; set; }

        // 1.5. Multilines: [group, line, 1|2]
        public string[,,] multiLines { get; set; }
        public int multiLinesCount { get; set; }
        public int multiLinesNoLines { get; set; }
        public int multiLineCurSubType { get; set; }

        #region start and delete class

        //Start
        public static void restartEverything()
        {
            // Replaces the shared Current_FILE instance, so any state from an earlier file is
            // discarded.
            Main.curFile_STEP = new Current_FILE();
            // Up to 220 blocks of 1000 entities, both indexed from 1 (LinesStorage).
            Main.curFile_STEP.linesArray = new string[221, 1001];
            // The sizes are fixed: brepArray has 21 slots and the next four arrays have 100 each.
            // An index past the end throws IndexOutOfRangeException.
            Main.curFile_STEP.brepArray = new int[21];
            Main.curFile_STEP.manifoldArray = new int[100];
            Main.curFile_STEP.fromPCurveIndices = new int[100];
            Main.curFile_STEP.imperfectBundles = new int[100];
            Main.curFile_STEP.heightsMultiLine = new int[100];
            // Indexed by object2, as the object2 arrays of Current_FILE_XML.
            Main.curFile_STEP.object2AdvancedFace = new string[2000];
            Main.curFile_STEP.deletableCircle = new bool[2000];
            Main.curFile_STEP.lineAlreadyDone = new int[2000];
        }

        //Delete
        public static void deleteArrays()
        {
            // Nulls exactly the nine arrays restartEverything allocates and keeps the instance and
            // its scalar fields. Main.curFile_STEP must already exist. Any use of these arrays
            // before the next restartEverything throws NullReferenceException.
            Main.curFile_STEP.linesArray = null;
            Main.curFile_STEP.brepArray = null;
            Main.curFile_STEP.manifoldArray = null;
            Main.curFile_STEP.fromPCurveIndices = null;
            Main.curFile_STEP.imperfectBundles = null;
            Main.curFile_STEP.heightsMultiLine = null;
            Main.curFile_STEP.object2AdvancedFace = null;
            Main.curFile_STEP.deletableCircle = null;
            Main.curFile_STEP.lineAlreadyDone = null;
        }
        #endregion
    }
}
