/*
 * Holds the state of the item currently being read: its view, heights, XML object kinds,
 * coordinates as text and as numbers, and scratch values. One instance lives in
 * Start.curItem_Global, and each static method swaps in a new default object, so after a reset
 * every array is null, every number is zero and every flag is false.
 */
namespace Common
{
    class Current_ITEM
    {
        public Variables.viewType viewType { get; set; }
        public double absHeight { get; set; }
        public double relHeight { get; set; }
        public Variables.XMLObjectType1 XMLObjectType1 { get; set; }
        public Variables.XMLObjectType2 XMLObjectType2 { get; set; }
        public int lastRegion { get; set; }
        public bool dontCorrectHeights { get; set; }
        public bool ignoreItem { get; set; }
        public string lastReference { get; set; }
        /// <summary>
        /// These coordinate arrays stay null after a reset until a caller assigns them.
        /// </summary>
        public string[] stringCoords { get; set; }
        public double[] doubleCoords { get; set; }
        public bool dontRoundValue { get; set; }
        public bool height_Bounded_Surface { get; set; }
        public string lastCoordsLine { get; set; }
        public string last_edge_loop { get; set; }
        /// <summary>
        /// The curTemp members are general scratch slots whose meaning is set by the callers, not
        /// by this class.
        /// </summary>
        public int curTempIndex { get; set; }
        public double curTempVal { get; set; }
        public bool curTempBool { get; set; }
        public bool dontUpdate { get; set; }
        public bool newObjectFromSplines { get; set; }
        public int[] curTempInts { get; set; }
        public double[] curTempVals { get; set; }

        public static void restartEverything()
        {
            Start.curItem_Global = new Current_ITEM();
        }

        public static void deleteEverything()
        {
            Start.curItem_Global = new Current_ITEM();
        }
    }
}
