/*
 * Holds scratch values for item processing, shared through the single Start.tempItem instance.
 * restartTemp replaces that instance and allocates its coordinate, height and view-type arrays
 * with fixed capacities; deleteTemp drops it.
 */
using Common;
using System;
using System.Windows.Forms;

namespace XML.Running
{
    class Current_TEMP
    {
        public int argsCount { get; set; }
        public int circleCount { get; set; }
        public int straightCount { get; set; }
        public int curItemsTot { get; set; }
        public double[,] circleCoords { get; set; }
        public double[,] circleHeights { get; set; }
        public Variables.viewType[] circleViewType { get; set; }
        public String[,] straightCoords_edge_loop { get; set; }
        public double[,] straightCoords { get; set; }
        public String[,] straightCoords_string { get; set; }
        public Variables.viewType[] straightViewType { get; set; }
        public string startLine { get; set; }
        public int[] sortIndexArray { get; set; }
        public bool thisOneIsValid { get; set; }
        public double[,] tempVals { get; set; }
        public int pos1 { get; set; }
        public int pos2 { get; set; }
        public string lastBit { get; set; }
        public string prevBit { get; set; }

        public double[] prevHeights { get; set; }
        public int prevHeightsTot { get; set; }
        public double prevRadius { get; set; }

        public int curRegion { get; set; }
        public string curViewType { get; set; }
        public int curTotElements { get; set; }
        public bool curRegionWrong { get; set; }
        /// <summary>
        /// The Big and Small groups have matching names and types field for field and hold the same
        /// kinds of values for two separate entries.
        /// </summary>
        public int regionBig { get; set; }
        public int indexBig { get; set; }
        public string viewTypeBig { get; set; }
        public double[] maxMinBig { get; set; }
        public string entityTypeBig { get; set; }
        public int totElementsBig { get; set; }
        public bool regionWrongBig { get; set; }
        public string[] heightsBig { get; set; }
        public string typeBig { get; set; }
        public int regionSmall { get; set; }
        public int indexSmall { get; set; }
        public string viewTypeSmall { get; set; }
        public double[] maxMinSmall { get; set; }
        public string entityTypeSmall { get; set; }
        public int totElementsSmall { get; set; }
        public bool regionWrongSmall { get; set; }
        public string[] heightsSmall { get; set; }
        public string typeSmall { get; set; }
        public bool isSurrounded { get; set; }
        public bool isInverse { get; set; }

        /// <summary>
        /// Capacities are fixed at 1000 rows for circles and 100 for straights and previous
        /// heights, and an index past them throws IndexOutOfRangeException. Arrays not allocated
        /// here, such as sortIndexArray, tempVals and maxMinBig, stay null. A bare new
        /// Current_TEMP(), as startingSTEP creates, has every array null.
        /// </summary>
        public static void restartTemp()
        {
            Start.tempItem = new Current_TEMP();
            Start.tempItem.circleCoords = new double[1000, 4];
            Start.tempItem.circleHeights = new double[1000, 2];
            Start.tempItem.circleViewType = new Variables.viewType[1000];
            Start.tempItem.straightCoords_edge_loop = new String[100, 5];
            Start.tempItem.straightCoords = new double[100, 5];
            Start.tempItem.straightCoords_string = new String[100, 10];
            Start.tempItem.straightViewType = new Variables.viewType[100];
            Start.tempItem.prevHeights = new double[100];
        }

        public static void deleteTemp()
        {
            // After this, reading any member through Start.tempItem throws NullReferenceException
            // until restartTemp runs or a new instance is assigned.
            Start.tempItem = null;
        }
    }
}
