/*
 * Keeps the working buffers for gathering circle, line and B-spline entities from STEP input: a
 * string table per entity kind, matching used flags, global index tables and running counters. The
 * nested STEP instance lives in Start.tempArcs_STEP. restartEverything has to run before the
 * arrays are touched, because a plain new STEP leaves them null, and deleteTempArcs drops the
 * instance entirely.
 */
namespace Common
{
    class Current_TEMP_ARCS
    {
        public class STEP
        {
            /// <summary>
            /// Each of these 2000-by-3 tables holds three integers per row, and 2000 rows is twice
            /// the 1000 slots given to each entity kind.
            /// </summary>
            public int[,] totGlobalIndex { get; set; }
            public int[,] totGlobalIndexLocal { get; set; }

            public string[] circlesArray { get; set; }
            public string[] linesArray { get; set; }
            public string[] b_splines_Array { get; set; }
            public int totGlobal { get; set; }
            public int totCircles { get; set; }
            public int totLines { get; set; }
            public int tot_b_splines { get; set; }
            /// <summary>
            /// Each used-flag array runs parallel to the string array of the same kind, so index i
            /// flags entry i. The matching tot counters start at zero after a reset.
            /// </summary>
            public bool[] circles_used { get; set; }
            public bool[] lines_used { get; set; }
            public bool[] splines_used { get; set; }
            public bool curProvokedInversion { get; set; }
            public bool curProvokedInversion2 { get; set; }
            public bool curProvokedInversion3 { get; set; }
            public bool curProvokedInversion4 { get; set; }
            public bool allNegative { get; set; }
            public double allNegativeAnglesAddition { get; set; }
            public bool rightArc { get; set; }
            public bool rightArc2 { get; set; }
            public double absHeight { get; set; }
            public double relHeight { get; set; }
            public double[] curLine1Coords { get; set; }
            public double[] curLine2Coords { get; set; }
            public bool stepBackCase { get; set; }
            public int validCirclesCount { get; set; }
            public double validIncAnglesAdd { get; set; }
            public int validStraightsCount { get; set; }
            public int validSplinesCount { get; set; }
            public bool allStraightsWrong { get; set; }
            public bool allSplinesWrong { get; set; }
            public int containedBoundedCount { get; set; }

            public static void restartEverything()
            {
                Start.tempArcs_STEP = new STEP();
                // Capacities are fixed. Writing more than 1000 entries of one kind, or more than
                // 2000 index rows, throws IndexOutOfRangeException instead of growing the array.
                Start.tempArcs_STEP.totGlobalIndex = new int[2000, 3];
                Start.tempArcs_STEP.totGlobalIndexLocal = new int[2000, 3];
                Start.tempArcs_STEP.circlesArray = new string[1000];
                Start.tempArcs_STEP.linesArray = new string[1000];
                Start.tempArcs_STEP.b_splines_Array = new string[1000];
                Start.tempArcs_STEP.circles_used = new bool[1000];
                Start.tempArcs_STEP.lines_used = new bool[1000];
                Start.tempArcs_STEP.splines_used = new bool[1000];
                Start.tempArcs_STEP.curLine1Coords = new double[3];
                Start.tempArcs_STEP.curLine2Coords = new double[3];
            }

            public static void deleteTempArcs()
            {
                // From here on, any member access through Start.tempArcs_STEP throws
                // NullReferenceException until restartEverything runs again.
                Start.tempArcs_STEP = null;
            }
        }
    }
}
