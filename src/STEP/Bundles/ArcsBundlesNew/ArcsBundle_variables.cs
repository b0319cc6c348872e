/*
 * Keeps the arc-bundling state in static fields, so every caller shares the same arrays and
 * counters. reset_global allocates the buffers for a whole run, and reset_local clears the scratch
 * state for one item. destroy drops the array references, so each array is null until its reset
 * method runs again.
 */
using System.Windows.Forms;
using STEP.Bundles;

namespace STEP.Bundles.ArcsBundlesNew
{
	class ArcsBundle_variables
	{
        public static int totArcs;
        public static bool first_time;
        public static bool first_straight;
        public static bool substract;
        public static int finalVal;
        public static bool[] alreadyUsed;
        public static int[] pos;
        public static double[,] firstCoords_WHOLE;
        public static double[,] lastCoords_WHOLE;
        public static double[] firstNotCutting;
        public static double[] lastNotCutting;
        public static double[] curLine1Coords;
        public static double[] curLine2Coords;
        public static double[,] anglesCircles;
        public static string[,,] cutPoints;
        public static int[] associated_totGlobalIndex;
        /// <summary>
        /// No method here allocates minMaxArray or minMaxArrayNotCircles.
        /// </summary>
        public static double[] minMaxArray;
        public static double[] minMaxArrayNotCircles;
        public static int[,] surroundingArcIndices;


        /// <summary>
        /// No reset method changes coordNo or totItems, so they keep their values across runs.
        /// </summary>
        public static int coordNo = 0;
        public static int firstCoordsIndex = 0;
        public static int lastCoordsIndex = 0;


        public static int totItems = 0;
        public static int firstEnd_OneItem = 0;


        /// <summary>
        /// Capacities are fixed, for example 2000 rows in anglesCircles, so a larger index throws
        /// IndexOutOfRangeException.
        /// </summary>
        public static void reset_global(int totObjects1)
        {
            curLine1Coords = new double[3];
            curLine2Coords = new double[3];
            anglesCircles = new double[2000, 3];
            // One slot more than the object count: 5 objects give first indices 0 to 5.
            cutPoints = new string[totObjects1+1 , 3, 2];
            associated_totGlobalIndex = new int[1000];
            totArcs = 0;
            first_time = true;
            first_straight = false;
            surroundingArcIndices = new int[2000, 3];
        }

        /// <summary>
        /// Leaves the arrays from reset_global and totArcs unchanged.
        /// </summary>
        public static void reset_local()
        {
            pos = new int[3];
            firstEnd_OneItem = 0;
            firstCoordsIndex = 0;
            lastCoordsIndex = 0;
            alreadyUsed = new bool[1000];
            firstCoords_WHOLE = new double[3, 10];
            lastCoords_WHOLE = new double[3, 10];
            firstNotCutting = new double[10];
            lastNotCutting = new double[10];
            finalVal = 0;
            substract = false;
        }

        /// <summary>
        /// Nulls only the arrays; scalars such as totArcs and finalVal keep their values.
        /// </summary>
        public static void destroy()
        {
            pos = null;
			firstCoords_WHOLE = null;
			lastCoords_WHOLE = null;
			alreadyUsed = null;
            firstNotCutting = null;
            lastNotCutting = null;
            curLine1Coords = null;
            curLine2Coords = null;
            anglesCircles = null;
            cutPoints = null;
            associated_totGlobalIndex = null;
            surroundingArcIndices = null;
        }
    }
}
