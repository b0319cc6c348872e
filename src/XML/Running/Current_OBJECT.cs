/*
 * Holds the working state used while one XML object is analysed, plus one surrounding and one
 * surrounded record, all kept in static slots of XML.XMLObjects.Main. Current_OBJECT.restart puts
 * a fresh instance with fixed-size arrays into tempObject at a given index, and deleteArrays
 * clears that slot. The two other classes do the same for the single slots tempBig and tempSmall.
 * A slot must be restarted before its arrays are used, because a deleted or never-restarted slot
 * is null. Nothing here grows an array, so the sizes set in the restart methods are hard capacity
 * limits.
 */
using System.Reflection.Emit;
using System.Xml.Serialization;

namespace XML.Running
{
    class Current_OBJECT
    {
        public bool processOK { get; set; }

        public Common.Variables.viewType viewType { get; set; }

        public double absHeight { get; set; }

        public double relHeight { get; set; }

        public bool isObject1 { get; set; }

        public Common.Variables.XMLObjectType1 objectType1 { get; set; }

        public Common.Variables.XMLObjectType2 objectType2 { get; set; }

        public bool contains { get; set; }

        public bool isContained { get; set; }

        public double[] maxMin { get; set; }

        public int globalIndex { get; set; }

        public int region { get; set; }

        public bool isInverse { get; set; }

        public bool isSurrounded { get; set; }

        public Common.Variables.XMLObjectType2[] containedTypes { get; set; }

        public int[] containedGlobalIndices { get; set; }

        public int[] sortIndexArray { get; set; }

        public int[] listObject2Indices { get; set; }

        public int listObject2IndicesCount { get; set; }
        

        public double pCurve_length { get; set; }

        public double pCurve_angle { get; set; }
        

        public bool newObjectFromSplines { get; set; }

        public string[,] notAnalysedEntities { get; set; }

        public int notAnalysedEntitiesCount { get; set; }

        public double[] coords { get; set; }

        public double[,] circles { get; set; }

        public int circlesCount { get; set; }

        public double[] circlesRelHeight { get; set; }

        public Common.Variables.viewType[] circlesViewType { get; set; }

        public int arcCircle_count { get; set; }

        public double[,] arcCircle_vals { get; set; }

        public string[] arcCircle_orig { get; set; }

        public int arcStraight_count { get; set; }

        public string[,] arcStraight_vals { get; set; }

        public int arcSpline_count { get; set; }

        public string[,] arcSpline_vals { get; set; }

        public double bigArcRadius { get; set; }

        public double smallArcRadius { get; set; }

        public int[] sortedListObject1Indices { get; set; }

        public Common.Variables.XMLObjectType1[] sortedListObject1Types { get; set; }

        public int straightsCount { get; set; }

        public int splinesCount { get; set; }

        public int straightPoints { get; set; }

        public int splinePoints { get; set; }

        public string[,] straights { get; set; }

        public string[,] splines { get; set; }
        

        public double[] straights_tempCoords { get; set; }

        public int bounded_curve_count { get; set; }

        /// <summary>
        /// Storing a new instance first resets every scalar property to its default value, such as
        /// false, 0 or the enum's zero value, before the arrays are attached to the object now in
        /// the slot. Any exception is caught and ignored, so an out-of-range curIndex stores
        /// nothing and reports nothing.
        /// </summary>
        public static void restart(int curIndex)
        {
            try
            {
                XML.XMLObjects.Main.tempObject[curIndex] = new Current_OBJECT();
                
                XML.XMLObjects.Main.tempObject[curIndex].coords                 = new double[100];
                // circles and arcCircle_vals are 2000 rows by 10 columns, and circlesRelHeight and
                // circlesViewType hold 2000 entries to match the circles rows. The count
                // properties start at 0 on the new instance and are kept separately from these
                // lengths.
                XML.XMLObjects.Main.tempObject[curIndex].circles                = new double[2000, 10];
                XML.XMLObjects.Main.tempObject[curIndex].circlesRelHeight       = new double[2000];
                XML.XMLObjects.Main.tempObject[curIndex].circlesViewType        = new Common.Variables.viewType[2000];
                XML.XMLObjects.Main.tempObject[curIndex].arcCircle_vals         = new double[2000, 10];
                XML.XMLObjects.Main.tempObject[curIndex].arcCircle_orig         = new string[2000];
                // The string tables have different row capacities: arcStraight_vals 500,
                // arcSpline_vals and straights 1000, and splines 5000, all with 10 columns.
                XML.XMLObjects.Main.tempObject[curIndex].arcStraight_vals       = new string[500, 10];
                XML.XMLObjects.Main.tempObject[curIndex].arcSpline_vals         = new string[1000, 10];
                XML.XMLObjects.Main.tempObject[curIndex].straights              = new string[1000, 10];
                XML.XMLObjects.Main.tempObject[curIndex].straights_tempCoords   = new double[100];
                XML.XMLObjects.Main.tempObject[curIndex].splines                = new string[5000, 10];
                XML.XMLObjects.Main.tempObject[curIndex].maxMin                 = new double[10];
                // containedTypes, sortIndexArray and containedGlobalIndices share the 2000 length,
                // while listObject2Indices holds 500 entries and notAnalysedEntities holds 20 rows
                // of 3 strings.
                XML.XMLObjects.Main.tempObject[curIndex].containedTypes         = new Common.Variables.XMLObjectType2[2000];
                XML.XMLObjects.Main.tempObject[curIndex].sortIndexArray         = new int[2000];
                XML.XMLObjects.Main.tempObject[curIndex].containedGlobalIndices = new int[2000];
                XML.XMLObjects.Main.tempObject[curIndex].listObject2Indices     = new int[500];
                XML.XMLObjects.Main.tempObject[curIndex].notAnalysedEntities    = new string[20, 3];

                XML.XMLObjects.Main.tempObject[curIndex].sortedListObject1Indices = new int[2000];
                XML.XMLObjects.Main.tempObject[curIndex].sortedListObject1Types = new Common.Variables.XMLObjectType1[2000];
            }
            catch
            { }
        }

        /// <summary>
        /// Setting the slot to null drops the whole instance with its arrays, so reading a property
        /// through that slot throws until restart runs again. An out-of-range curIndex is swallowed
        /// by the empty catch.
        /// </summary>
        public static void deleteArrays(int curIndex)
        {
            try
            {
                XML.XMLObjects.Main.tempObject[curIndex] = null;
            }
            catch 
            {}
        }
    }

    /// <summary>
    /// Stored in XML.XMLObjects.Main.tempBig, a single slot rather than an indexed array, so only
    /// one such record exists at a time.
    /// </summary>
    class Current_SURROUNDING
    {
        public int region { get; set; }

        public Common.Variables.viewType viewType { get; set; }

        public int tempVarNo { get; set; }

        public double absHeight { get; set; }

        public double relHeight { get; set; }

        public Common.Variables.XMLObjectType2 type2 { get; set; }

        public double[] maxMin { get; set; }

        public int globalIndex { get; set; }

        /// <summary>
        /// Unlike Current_OBJECT.restart, this has no catch. Only maxMin is allocated, with 10
        /// entries, and every other property starts at its default.
        /// </summary>
        public static void restartEverything()
        {
            XML.XMLObjects.Main.tempBig = new Current_SURROUNDING();

            XML.XMLObjects.Main.tempBig.maxMin = new double[10];
        }

        /// <summary>
        /// After this, tempBig is null, so code reading tempBig.maxMin must wait for
        /// restartEverything.
        /// </summary>
        public static void deleteArrays()
        {
            XML.XMLObjects.Main.tempBig = null;
        }
    }

    /// <summary>
    /// Has the same properties as Current_SURROUNDING but is stored in tempSmall, so the two
    /// records are filled and cleared independently.
    /// </summary>
    class Current_SURROUNDED
    {
        public int region { get; set; }

        public Common.Variables.viewType viewType { get; set; }

        public int tempVarNo { get; set; }

        public double absHeight { get; set; }

        public double relHeight { get; set; }

        public Common.Variables.XMLObjectType2 type2 { get; set; }

        public double[] maxMin { get; set; }

        public int globalIndex { get; set; }

        /// <summary>
        /// Replaces tempSmall outright, discarding any earlier maxMin values instead of clearing
        /// them in place.
        /// </summary>
        public static void restartEverything()
        {
            XML.XMLObjects.Main.tempSmall = new Current_SURROUNDED();

            XML.XMLObjects.Main.tempSmall.maxMin = new double[10];
        }

        public static void deleteArrays()
        {
            XML.XMLObjects.Main.tempSmall = null;
        }
    }
}
