/*
 * Keeps the working state of one XML file being processed: counters, flags, bounds and many
 * fixed-size arrays, reached through the static reference XML.XMLObjects.Main.curFile_XML. The
 * static methods never act on their own instance; they always read and write whatever object that
 * reference currently holds. restartEverything builds a fresh object, then calls restartXMLPart to
 * allocate the parse arrays and clear the six view counters, and then allocates the remaining
 * arrays. deleteArrays drops most array references, and restartXMLPart can be called alone to
 * reset the parse state while keeping everything else.
 */
namespace XML.Running
{
	/// <summary>
	/// Made only of auto-properties plus static reset helpers, so any instance created outside
	/// restartEverything starts with every array null until one of those helpers runs on it.
	/// </summary>
	class Current_FILE_XML
	{
	/// <summary>
	/// viewIndex, nodesCount and globalCount are set back to 0 by restartXMLPart, and by the fresh
	/// instance that restartEverything creates.
	/// </summary>
	public int viewIndex
	{
		get;
		set;
	}
	public int nodesCount
	{
		get;
		set;
	}
	public int globalCount
	{
		get;
		set;
	}
	/// <summary>
	/// Allocated with length 4000 in restartXMLArrays. globalName, regionWrong, totItemsContour,
	/// regionIsValidObject and the first dimension of children and attributes have the same length,
	/// so one index fits all of them; index 4000 or above throws IndexOutOfRangeException.
	/// </summary>
	public int[] viewIndexArray
	{
		get;
		set;
	}

	/// <summary>
	/// Only 10 entries are allocated, so valid indices are 0 to 9.
	/// </summary>
	public int[] regionCount
	{
		get;
		set;
	}
	public string[] globalName
	{
		get;
		set;
	}
	/// <summary>
	/// Allocated as 15 rows of 2 columns, far smaller than the other parse arrays.
	/// </summary>
	public string[,] nodes
	{
		get;
		set;
	}
	/// <summary>
	/// Allocated as 4000 x 1000 x 2 = 8,000,000 string references. At 8 bytes per reference in a
	/// 64-bit process, that is about 64 MB before any string is stored, and it is allocated again
	/// on each restartXMLPart call.
	/// </summary>
	public string[,,] children
	{
		get;
		set;
	}
	/// <summary>
	/// Allocated as 4000 x 50 x 15 = 3,000,000 string references, about 24 MB in a 64-bit process,
	/// also allocated again on each restartXMLPart call.
	/// </summary>
	public string[,,] attributes
	{
		get;
		set;
	}
	public bool[] regionWrong
	{
		get;
		set;
	}               
	/// <summary>
	/// Each of the six Done flags has a matching GlobalCount value. restartXMLPart sets all twelve
	/// back to false and 0.
	/// </summary>
	public bool topViewDone
	{
		get;
		set;
	}
	public int topViewGlobalCount
	{
		get;
		set;
	}
	public bool bottomViewDone
	{
		get;
		set;
	}
	public int bottomViewGlobalCount
	{
		get;
		set;
	}
	public bool frontViewDone
	{
		get;
		set;
	}
	public int frontViewGlobalCount
	{
		get;
		set;
	}
	public bool backViewDone
	{
		get;
		set;
	}
	public int backViewGlobalCount
	{
		get;
		set;
	}
	public bool leftViewDone
	{
		get;
		set;
	}
	public int leftViewGlobalCount
	{
		get;
		set;
	}
	public bool rightViewDone
	{
		get;
		set;
	}
	public int rightViewGlobalCount
	{
		get;
		set;
	}

	/// <summary>
	/// Allocated in restartXMLArrays rather than in restartEverything, so it is replaced whenever
	/// the XML part alone is restarted.
	/// </summary>
	public int[] totItemsContour
	{
		get;
		set;
	}
	public bool[] regionIsValidObject
	{
		get;
		set;
	}
	public bool revolvePure
	{
		get;
		set;
	}
	public bool revolveNonConcentric
	{
		get;
		set;
	}
	public Common.Variables.viewType revolveViewType
	{
		get;
		set;
	}
	public double validCirclesAverRadius
	{
		get;
		set;
	}
	public double validCirclesAverRadiusCount
	{
		get;
		set;
	}
	public int lastValidRegion
	{
		get;
		set;
	}
	public int arcsBundlePrevSimilar
	{
		get;
		set;
	}
	public bool validSplinesAlreadyThere
	{
		get;
		set;
	}
	public double biggestTopRadius
	{
		get;
		set;
	}
	public int biggestTopRadiusIndex
	{
		get;
		set;
	}
	public bool validXMLObjectCreated
	{
		get;
		set;
	}
	public bool xmlObjectsPostGeneration
	{
		get;
		set;
	}
	/// <summary>
	/// Not touched by restartXMLPart. It returns to 0 only when restartEverything replaces the
	/// whole instance, and deleteArrays leaves it as it is.
	/// </summary>
	public int object1Count
	{
		get;
		set;
	}
	//on dims 2200+ (3500+)
	public string[] object1Vals
	{
		get;
		set;
	}
	//on dims 2200+ (3500+)
	public Common.Variables.XMLObjectType1[] objectType1
	{
		get;
		set;
	}
	/// <summary>
	/// Allocated with 2000 entries by restartEverything, the same as straightPoints and
	/// splinePoints.
	/// </summary>
	public int[] associatedObject2Index
	{
		get;
		set;
	}
	//on dims 2000+ (700+)
	public int[] straightPoints
	{
		get;
		set;
	}
	public int[] splinePoints
	{
		get;
		set;
	}
	public int startObject1Index
	{
		get;
		set;
	}
	public int circleCount
	{
		get;
		set;
	}
	//on dims 1750+ (1000+)
	public string[] circleVals
	{
		get;
		set;
	}
	//on dims 1750+ (1000+)
	public int[] circleGlobalIndex1
	{
		get;
		set;
	}
	public int straightCount
	{
		get;
		set;
	}
	//on dims 1000+ (800+)
	public string[] straightVals
	{
		get;
		set;
	}
	//on dims 1000+ (800+)
	public int[] straightGlobalIndex
	{
		get;
		set;
	}
	public int splineCount
	{
		get;
		set;
	}
	//on dims 2000+ (1000+)
	public string[] splineVals
	{
		get;
		set;
	}
	//on dims 2000+ (1000+)
	public int[] splineGlobalIndex
	{
		get;
		set;
	}
	public int arcCount
	{
		get;
		set;
	}
	//on dims 1000+ (800+)
	public string[] arcVals
	{
		get;
		set;
	}
	//on dims 1000+ (800+)
	public int[] arcGlobalIndex
	{
		get;
		set;
	}
	public int object2Count
	{
		get;
		set;
	}
	//on dims 2000+ (minimum 1500)
	public string[] object2Vals
	{
		get;
		set;
	}
	//on dims 2000+ (minimum 1500)
	public Common.Variables.XMLObjectType2[] objectType2
	{
		get;
		set;
	}
	//on dims 4000+ (minimum 2500)
	public int[] object2Region
	{
		get;
		set;
	}
	//on dims 4000+ (minimum 2500)
	public Common.Variables.XMLObjectType2[] regionIsObject2
	{
		get;
		set;
	}
	//on dims 2000+ (minimum 1500)
	public string[] object2MaxMin
	{
		get;
		set;
	}
	//on dims 2000+ (minimum 1500)
	public string[] object2MaxMin2
	{
		get;
		set;
	}
	/// <summary>
	/// restartEverything allocates 3500 entries for this array, not the 4000 used by object2Region
	/// and regionIsObject2.
	/// </summary>
	public int[] object2FromRegion
	{
		get;
		set;
	}
	//on dims 4000+ (minimum 2500)
	public double[] object2OrigHeight
	{
		get;
		set;
	}
	//on dims 2000+ (minimum 1500)
	public bool[] newObjectFromSplines
	{
		get;
		set;
	}
	public double biggestRadius_TOP
	{
		get;
		set;
	}
	public double biggestRadius_FRONT
	{
		get;
		set;
	}
	public double biggestRadius_LEFT
	{
		get;
		set;
	}
	public double averRadius_TOP
	{
		get;
		set;
	}
	public double averRadius_FRONT
	{
		get;
		set;
	}
	public double averRadius_LEFT
	{
		get;
		set;
	}
	//on dims 2000+ (minimum 1500)
	public bool[] circleHeightFromMaxToMin
	{
		get;
		set;
	}
	/// <summary>
	/// Allocated, with 3000 entries, only when the global input type is STEP. For any other input
	/// type it keeps the null it has on a fresh instance.
	/// </summary>
	public STEP.Running.Current_FILE.generationSource[] object2GenerationSource_STEP
	{
		get;
		set;
	}
	public int object2arcFromBundlesCount_STEP
	{
		get;
		set;
	}
	//on dims 2000+ (minimum 1500)
	public int[] circleRegion
	{
		get;
		set;
	}
	//on dims 2000+ (minimum 1500)
	public int[] circleGlobalIndex2
	{
		get;
		set;
	}
	/// <summary>
	/// straightsBundleRegion and straightsBundleGlobalIndex are allocated with 700 entries each,
	/// which bounds this count.
	/// </summary>
	public int straightsBundleCount
	{
		get;
		set;
	}
	//on dims 700+ (minimum 500)
	public int[] straightsBundleRegion
	{
		get;
		set;
	}
	//on dims 700+ (minimum 500)
	public int[] straightsBundleGlobalIndex
	{
		get;
		set;
	}
	public bool straightsBundleAllDone
	{
		get;
		set;
	}
	public int straightsBundleTempVarUsed
	{
		get;
		set;
	}
	public string straightsBundleLastVals
	{
		get;
		set;
	}
	/// <summary>
	/// arcsBundleRegion and arcsBundleGlobalIndex are allocated with 1000 entries each.
	/// </summary>
	public int arcsBundleCount
	{
		get;
		set;
	}
	//on dims 1000+ (minimum 500)
	public int[] arcsBundleRegion
	{
		get;
		set;
	}
	//on dims 1000+ (minimum 500)
	public int[] arcsBundleGlobalIndex
	{
		get;
		set;
	}
	//on dims 2000 x 6
	public double[,] circlesInArcsBundle
	{
		get;
		set;
	}
	/// <summary>
	/// circlesInArcsBundle is allocated as 2000 rows of 6 doubles, so this count can reach 2000
	/// before a row index overflows.
	/// </summary>
	public int circlesInArcsBundleCount
	{
		get;
		set;
	}
	public bool arcsBundleAllDone
	{
		get;
		set;
	}
	public int arcsBundleLastObject2
	{
		get;
		set;
	}
	public int arcsBundleTempVarUsed
	{
		get;
		set;
	}
	public int arcsBundleLastIndex
	{
		get;
		set;
	}
	public string arcsBundleLastVals
	{
		get;
		set;
	}
	/// <summary>
	/// polygonRegion and polygonGlobalIndex are allocated with 700 entries each.
	/// </summary>
	public int polygonCount
	{
		get;
		set;
	}
	//on dims 700+ (minimum 500)
	public int[] polygonRegion
	{
		get;
		set;
	}
	//on dims 700+ (minimum 500)
	public int[] polygonGlobalIndex
	{
		get;
		set;
	}
	public int maxArcsInBundle
	{
		get;
		set;
	}
	public bool hasTOP
	{
		get;
		set;
	}
	public bool hasFRONT
	{
		get;
		set;
	}
	public bool hasLEFT
	{
		get;
		set;
	}
	public int validCirclesCount
	{
		get;
		set;
	}
	public double maxStoredHeight_TOP
	{
		get;
		set;
	}
	public double maxStoredHeight2_TOP
	{
		get;
		set;
	}
	public double maxStoredHeight_LEFT
	{
		get;
		set;
	}
	public double maxStoredHeight2_LEFT
	{
		get;
		set;
	}
	public double maxStoredHeight_FRONT
	{
		get;
		set;
	}
	public double maxStoredHeight2_FRONT
	{
		get;
		set;
	}
	public double minStoredHeight_TOP
	{
		get;
		set;
	}
	public double minStoredHeight_LEFT
	{
		get;
		set;
	}
	public double minStoredHeight_FRONT
	{
		get;
		set;
	}
	public double maxX_TOP
	{
		get;
		set;
	}
	public double minX_TOP
	{
		get;
		set;
	}
	public double maxY_TOP
	{
		get;
		set;
	}
	public double minY_TOP
	{
		get;
		set;
	}
	public double maxX_LEFT
	{
		get;
		set;
	}
	public double minX_LEFT
	{
		get;
		set;
	}
	public double maxY_LEFT
	{
		get;
		set;
	}
	public double minY_LEFT
	{
		get;
		set;
	}
	public double maxX_FRONT
	{
		get;
		set;
	}
	public double minX_FRONT
	{
		get;
		set;
	}
	public double maxY_FRONT
	{
		get;
		set;
	}
	public double minY_FRONT
	{
		get;
		set;
	}
	public double averArea_TOP
	{
		get;
		set;
	}
	public double averArea_FRONT
	{
		get;
		set;
	}
	public double averArea_LEFT
	{
		get;
		set;
	}
	/// <summary>
	/// No method here allocates this array; deleteArrays sets it to null. It holds whatever array
	/// other code assigns to it.
	/// </summary>
	public int[] arcsIsAllHorizontal
	{
		get;
		set;
	}
	public bool arcsBundleNewCircleCase
	{
		get;
		set;
	}
	public double[] arcsBundleNewCircleCaseVals
	{
		get;
		set;
	}
	public int arcsBundleNewCircleCaseCirclesCount
	{
		get;
		set;
	}
	public bool arcsBundleFirstTime
	{
		get;
		set;
	}
	/// <summary>
	/// Allocated with 300 entries, the same length as arcsBundleHeight, so both can be indexed
	/// together.
	/// </summary>
	public int[] arcsBundlePrevArc
	{
		get;
		set;
	}
	public double[] arcsBundleHeight
	{
		get;
		set;
	}
	public int maxCirclesArcsBundles
	{
		get;
		set;
	}
	public int maxStraightsArcsBundles
	{
		get;
		set;
	}
	public int maxSplinesArcsBundles
	{
		get;
		set;
	}
	public int[] arcsBundleLastMachineVals
	{
		get;
		set;
	}
	public int arcCurRegionID
	{
		get;
		set;
	}
	public int arcCurContourID
	{
		get;
		set;
	}
	public int[] arcsMainXML
	{
		get;
		set;
	}
	public double arcsMainHeight
	{
		get;
		set;
	}                
	public int straightsBundleLastRegion
	{
		get;
		set;
	}
	/// <summary>
	/// allCirclesCoords is allocated as 350 x 4. allCirclesHeights is 350 x 350, which is 122,500
	/// doubles or about 980 KB. allCirclesHeightsCount has 350 entries.
	/// </summary>
	public int allCirclesCount
	{
		get;
		set;
	}
	public double[,] allCirclesCoords
	{
		get;
		set;
	}
	public double[,] allCirclesHeights
	{
		get;
		set;
	}
	public int[] allCirclesHeightsCount
	{
		get;
		set;
	}
	public int polygonsRound
	{
		get;
		set;
	}
	public bool inversePolygonCase
	{
		get;
		set;
	}
	/// <summary>
	/// Allocated as a 10 x 10 array by restartEverything.
	/// </summary>
	public double[,] inversePolygonFirstCoords
	{
		get;
		set;
	}
	public int polygonsPrevNoLines
	{
		get;
		set;
	}
	public double polygonPrevHeight
	{
		get;
		set;
	}
	public double[] polygonPrevCoords
	{
		get;
		set;
	}
	public bool polygonSpecialCase
	{
		get;
		set;
	}
	public bool polygonSpecialCase2
	{
		get;
		set;
	}
	public double polygonSpecialCasePrevHeight
	{
		get;
		set;
	}
	public double[,] polygonSpecialCasePrevCoords
	{
		get;
		set;
	}
	public double[,] polygonSpecialCaseSkipCoords
	{
		get;
		set;
	}
	/// <summary>
	/// prevPolygonVals_more4Into3Rects and prevPolygonVals_more4IntermMissing are each allocated as
	/// 30 x 10.
	/// </summary>
	public double[,] prevPolygonVals_more4Into3Rects
	{
		get;
		set;
	}
	public bool prevPolygonPresent_more4Into3Rects
	{
		get;
		set;
	}
	public int prevPolygonLinesCount_more4Into3Rects
	{
		get;
		set;
	}
	public bool prevPolygonPresent_more4IntermMissing
	{
		get;
		set;
	}
	public int prevPolygonLinesCount_more4IntermMissing
	{
		get;
		set;
	}
	public double prevPolygonMissingVal_more4IntermMissing
	{
		get;
		set;
	}
	public double[,] prevPolygonVals_more4IntermMissing
	{
		get;
		set;
	}
	/// <summary>
	/// Allocated as 20 rows of 3 columns.
	/// </summary>
	public double[,] prevPolygonVals_4linesNonRect
	{
		get;
		set;
	}
	public int prevPolygonCount_4linesNonRect
	{
		get;
		set;
	}
	public double[] polygon2Rects8Sides_prevVals
	{
		get;
		set;
	}
	public bool polygon2Rects8Sides_present
	{
		get;
		set;
	}
	public double[] polygon2Rects8Sidesb_prevVals
	{
		get;
		set;
	}
	public bool polygon2Rects8Sidesb_present
	{
		get;
		set;
	}
	public double polygon2Rects8Sides_prevHeight
	{
		get;
		set;
	}
	public bool polygonMultipleLineBig_present
	{
		get;
		set;
	}
	public int polygonMultipleLineBig_lines
	{
		get;
		set;
	}
	/// <summary>
	/// polygonMultipleLineBig_X and polygonMultipleLineBig_Y are each allocated with 100 entries.
	/// </summary>
	public double[] polygonMultipleLineBig_X
	{
		get;
		set;
	}
	public double[] polygonMultipleLineBig_Y
	{
		get;
		set;
	}
	public double polygonMultipleLineBig_height
	{
		get;
		set;
	}
	public bool polygonsType8IsPresent
	{
		get;
		set;
	}
	public double[] polygonsType8PrevVals
	{
		get;
		set;
	}
	public double polygonsType8PrevHeight
	{
		get;
		set;
	}
	public bool polygonsInverseRound1Present
	{
		get;
		set;
	}
	public double[,] polygonsInverseRound1PrevVals
	{
		get;
		set;
	}
	public double polygonsInverseRound1PrevHeight
	{
		get;
		set;
	}                
	/// <summary>
	/// revolvePreValsAreValid, revolvePreValsRadii, revolvePreValsHeight and
	/// revolvePreValsAverIsValidCircle are allocated with 350 entries each. revolvePreValsCoords
	/// and revolvePreValsFurther are allocated as 350 x 10.
	/// </summary>
	public int revolvePreValsCount
	{
		get;
		set;
	}
	public int revolvePreValsDiffHeightsCount
	{
		get;
		set;
	}
	public bool[] revolvePreValsAreValid
	{
		get;
		set;
	}
	public double[,] revolvePreValsCoords
	{
		get;
		set;
	}
	public double[] revolvePreValsHeight
	{
		get;
		set;
	}
	public string[,] revolvePreValsFurther
	{
		get;
		set;
	}
	public double[] revolvePreValsCommonCoods
	{
		get;
		set;
	}
	public double[] revolvePreValsRadii
	{
		get;
		set;
	}
	public int revolvePreValsConcentricItemsCount
	{
		get;
		set;
	}
	public bool[] revolvePreValsAverIsValidCircle
	{
		get;
		set;
	}
	public double revolvePreValsMaxHeight
	{
		get;
		set;
	}
	public double revolvePreValsMaxHeightNonConcentric
	{
		get;
		set;
	}
	public double revolvePreValsMinHeight
	{
		get;
		set;
	}
	public double revolvePreValsMaxRadius
	{
		get;
		set;
	}
	public double revolvePreValsMinRadius
	{
		get;
		set;
	}
	public double revolvePreValsMinRadiusAtMinHeight
	{
		get;
		set;
	}
	public double[] revolvePreValsMainCoords
	{
		get;
		set;
	}
	public int revolvePreValsMainIndex
	{
		get;
		set;
	}
	public Common.Variables.viewType revolvePreValsMainViewType
	{
		get;
		set;
	}
	public int revolvePreValsNonConcentricItemsCount
	{
		get;
		set;
	}
	public int revolvePreValsNonConcentricItemsValidCount
	{
		get;
		set;
	}
	public int revolvePreValsNonConcentricNonTopItemsCount
	{
		get;
		set;
	}
	public int revolveTOPCount
	{
		get;
		set;
	}
	public int revolveLEFTCount
	{
		get;
		set;
	}
	public int revolveFRONTCount
	{
		get;
		set;
	}
	public double revolvePreValsAverHeight
	{
		get;
		set;
	}
	public double revolvePreValsAverHeightCount
	{
		get;
		set;
	}
	public bool doingRevolve
	{
		get;
		set;
	}               

	/// <summary>
	/// Call this before any code indexes the arrays. It discards the previous object, so every
	/// counter, flag and stored value from the last file is lost, and every array listed below is
	/// newly allocated at its fixed capacity.
	/// </summary>
	public static void restartEverything()
	{
		// Replacing the object first resets every scalar property to its type default, such as 0,
		// false or null, without listing each one.
		XML.XMLObjects.Main.curFile_XML = new Current_FILE_XML();
		// restartXMLPart writes through the static reference, so it must run after the assignment
		// above. Run earlier, its arrays and counters would land on the object being discarded.
		restartXMLPart();

		// All four TOP bounds start at the same value, -1111, and the LEFT and FRONT groups below
		// do likewise, rather than keeping the default 0.
		XML.XMLObjects.Main.curFile_XML.maxX_TOP = -1111;
		XML.XMLObjects.Main.curFile_XML.minX_TOP = -1111;
		XML.XMLObjects.Main.curFile_XML.maxY_TOP = -1111;
		XML.XMLObjects.Main.curFile_XML.minY_TOP = -1111;

		XML.XMLObjects.Main.curFile_XML.maxX_LEFT = -1111;
		XML.XMLObjects.Main.curFile_XML.minX_LEFT = -1111;
		XML.XMLObjects.Main.curFile_XML.maxY_LEFT = -1111;
		XML.XMLObjects.Main.curFile_XML.minY_LEFT = -1111;

		XML.XMLObjects.Main.curFile_XML.maxX_FRONT = -1111;
		XML.XMLObjects.Main.curFile_XML.minX_FRONT = -1111;
		XML.XMLObjects.Main.curFile_XML.maxY_FRONT = -1111;
		XML.XMLObjects.Main.curFile_XML.minY_FRONT = -1111;

		// None of these arrays grow. For example, writing object1Vals[2200] throws
		// IndexOutOfRangeException, because indices run from 0 to 2199.
		XML.XMLObjects.Main.curFile_XML.object1Vals = new string[2200];
		XML.XMLObjects.Main.curFile_XML.objectType1 = new Common.Variables.XMLObjectType1[2200];
		XML.XMLObjects.Main.curFile_XML.circleVals = new string[1750];
		XML.XMLObjects.Main.curFile_XML.circleGlobalIndex1 = new int[1750];
		XML.XMLObjects.Main.curFile_XML.straightVals = new string[1000];
		XML.XMLObjects.Main.curFile_XML.straightGlobalIndex = new int[1000];
		XML.XMLObjects.Main.curFile_XML.splineVals = new string[2000];
		XML.XMLObjects.Main.curFile_XML.splineGlobalIndex = new int[2000];
		XML.XMLObjects.Main.curFile_XML.arcVals = new string[1000];
		XML.XMLObjects.Main.curFile_XML.arcGlobalIndex = new int[1000];
		XML.XMLObjects.Main.curFile_XML.object2Vals = new string[2000];
		XML.XMLObjects.Main.curFile_XML.newObjectFromSplines = new bool[2000];
		XML.XMLObjects.Main.curFile_XML.circleHeightFromMaxToMin = new bool[2000];
		// If reading Common.Start.curFile_Global.inputType throws, for instance because
		// curFile_Global is null, the empty catch swallows the exception.
		// object2GenerationSource_STEP then stays null and the rest of the reset goes on.
		try
		{
			if (Common.Start.curFile_Global.inputType == Common.Variables.inputType.STEP)
			{
				XML.XMLObjects.Main.curFile_XML.object2GenerationSource_STEP = new STEP.Running.Current_FILE.generationSource[3000];
			}
		}
		catch
		{ }

		// The region-indexed arrays object2Region and regionIsObject2 get 4000 entries, the same
		// length as the parse arrays from restartXMLArrays.
		XML.XMLObjects.Main.curFile_XML.objectType2 = new Common.Variables.XMLObjectType2[2000];
		XML.XMLObjects.Main.curFile_XML.object2Region = new int[4000];
		XML.XMLObjects.Main.curFile_XML.associatedObject2Index = new int[2000];
		XML.XMLObjects.Main.curFile_XML.straightPoints = new int[2000];
		XML.XMLObjects.Main.curFile_XML.splinePoints = new int[2000];
		XML.XMLObjects.Main.curFile_XML.regionIsObject2 = new Common.Variables.XMLObjectType2[4000];
		XML.XMLObjects.Main.curFile_XML.circleRegion = new int[2000];
		XML.XMLObjects.Main.curFile_XML.object2MaxMin = new string[2000];
		XML.XMLObjects.Main.curFile_XML.object2MaxMin2 = new string[2000];
		XML.XMLObjects.Main.curFile_XML.circleGlobalIndex2 = new int[2000];
		XML.XMLObjects.Main.curFile_XML.arcsBundleGlobalIndex = new int[1000];
		XML.XMLObjects.Main.curFile_XML.arcsBundleRegion = new int[1000];
		XML.XMLObjects.Main.curFile_XML.circlesInArcsBundle = new double[2000, 6];
		XML.XMLObjects.Main.curFile_XML.straightsBundleGlobalIndex = new int[700];
		XML.XMLObjects.Main.curFile_XML.straightsBundleRegion = new int[700];
		XML.XMLObjects.Main.curFile_XML.polygonGlobalIndex = new int[700];
		XML.XMLObjects.Main.curFile_XML.polygonRegion = new int[700];

		// object2OrigHeight also gets 4000 entries, although the object2 value arrays above hold
		// only 2000.
		XML.XMLObjects.Main.curFile_XML.object2OrigHeight = new double[4000];
		XML.XMLObjects.Main.curFile_XML.arcsMainXML = new int[5];
		XML.XMLObjects.Main.curFile_XML.arcsBundleNewCircleCaseVals = new double[10];
		XML.XMLObjects.Main.curFile_XML.arcsBundlePrevArc = new int[300];
		XML.XMLObjects.Main.curFile_XML.arcsBundleHeight = new double[300];
		XML.XMLObjects.Main.curFile_XML.arcsBundleLastMachineVals = new int[10];

		// The revolve buffers share a first dimension of 350, so an item index valid for one is
		// valid for all of them.
		XML.XMLObjects.Main.curFile_XML.revolvePreValsAreValid = new bool[350];
		XML.XMLObjects.Main.curFile_XML.revolvePreValsCoords = new double[350, 10];
		XML.XMLObjects.Main.curFile_XML.revolvePreValsRadii = new double[350];
		XML.XMLObjects.Main.curFile_XML.revolvePreValsHeight = new double[350];
		XML.XMLObjects.Main.curFile_XML.revolvePreValsFurther = new string[350, 10];
		XML.XMLObjects.Main.curFile_XML.revolvePreValsCommonCoods = new double[10];
		XML.XMLObjects.Main.curFile_XML.revolvePreValsAverIsValidCircle = new bool[350];
		XML.XMLObjects.Main.curFile_XML.revolvePreValsMainCoords = new double[10];
		XML.XMLObjects.Main.curFile_XML.polygonsType8PrevVals = new double[10];

		XML.XMLObjects.Main.curFile_XML.polygonsInverseRound1PrevVals = new double[10, 5];

		XML.XMLObjects.Main.curFile_XML.prevPolygonVals_more4Into3Rects = new double[30, 10];

		XML.XMLObjects.Main.curFile_XML.prevPolygonVals_more4IntermMissing = new double[30, 10];
		XML.XMLObjects.Main.curFile_XML.polygonPrevCoords = new double[20];

		XML.XMLObjects.Main.curFile_XML.prevPolygonVals_4linesNonRect = new double[20, 3];

		XML.XMLObjects.Main.curFile_XML.polygonSpecialCasePrevCoords = new double[10, 10];
		XML.XMLObjects.Main.curFile_XML.polygonSpecialCaseSkipCoords = new double[10, 10];
		XML.XMLObjects.Main.curFile_XML.polygon2Rects8Sides_prevVals = new double[50];
		XML.XMLObjects.Main.curFile_XML.polygon2Rects8Sidesb_prevVals = new double[50];
		XML.XMLObjects.Main.curFile_XML.inversePolygonFirstCoords = new double[10, 10];
		XML.XMLObjects.Main.curFile_XML.polygonMultipleLineBig_X = new double[100];
		XML.XMLObjects.Main.curFile_XML.polygonMultipleLineBig_Y = new double[100];

		XML.XMLObjects.Main.curFile_XML.object2FromRegion = new int[3500];

		
		// These three arrays are allocated together with 350 rows, so allCirclesCount must stay
		// below 350 to index them.
		XML.XMLObjects.Main.curFile_XML.allCirclesCoords = new double[350, 4];
		XML.XMLObjects.Main.curFile_XML.allCirclesHeights = new double[350, 350];
		XML.XMLObjects.Main.curFile_XML.allCirclesHeightsCount = new int[350];

	}

	/// <summary>
	/// Requires XML.XMLObjects.Main.curFile_XML to be non-null, or the first assignment throws
	/// NullReferenceException. Counters and flags keep their values, so any later indexing of a
	/// cleared array throws until restartEverything runs again.
	/// </summary>
	public static void deleteArrays()
	{
		// Clears the nine arrays that restartXMLArrays allocates, including the large children and
		// attributes arrays.
		deleteXMLArrays();

		// newObjectFromSplines, circleHeightFromMaxToMin, circlesInArcsBundle, object2OrigHeight
		// and the three allCircles arrays are not in this list, so they stay allocated after this
		// method returns.
		XML.XMLObjects.Main.curFile_XML.object1Vals = null;
		XML.XMLObjects.Main.curFile_XML.objectType1 = null;
		XML.XMLObjects.Main.curFile_XML.circleVals = null;
		XML.XMLObjects.Main.curFile_XML.circleGlobalIndex1 = null;
		XML.XMLObjects.Main.curFile_XML.straightVals = null;
		XML.XMLObjects.Main.curFile_XML.straightGlobalIndex = null;
		XML.XMLObjects.Main.curFile_XML.splineVals = null;
		XML.XMLObjects.Main.curFile_XML.splineGlobalIndex = null;
		XML.XMLObjects.Main.curFile_XML.straightPoints = null;
		XML.XMLObjects.Main.curFile_XML.splinePoints = null;
		XML.XMLObjects.Main.curFile_XML.arcVals = null;
		XML.XMLObjects.Main.curFile_XML.arcGlobalIndex = null;
		XML.XMLObjects.Main.curFile_XML.object2Vals = null;
		XML.XMLObjects.Main.curFile_XML.objectType2 = null;
		XML.XMLObjects.Main.curFile_XML.object2Region = null;
		XML.XMLObjects.Main.curFile_XML.associatedObject2Index = null;
		XML.XMLObjects.Main.curFile_XML.regionIsObject2 = null;
		XML.XMLObjects.Main.curFile_XML.circleRegion = null;
		XML.XMLObjects.Main.curFile_XML.object2MaxMin = null;
		XML.XMLObjects.Main.curFile_XML.object2MaxMin2 = null;
		XML.XMLObjects.Main.curFile_XML.circleGlobalIndex2 = null;
		XML.XMLObjects.Main.curFile_XML.arcsBundleGlobalIndex = null;
		XML.XMLObjects.Main.curFile_XML.arcsBundleRegion = null;

		XML.XMLObjects.Main.curFile_XML.straightsBundleGlobalIndex = null;
		XML.XMLObjects.Main.curFile_XML.straightsBundleRegion = null;
		XML.XMLObjects.Main.curFile_XML.polygonGlobalIndex = null;
		XML.XMLObjects.Main.curFile_XML.polygonRegion = null;
		XML.XMLObjects.Main.curFile_XML.arcsMainXML = null;
		XML.XMLObjects.Main.curFile_XML.arcsIsAllHorizontal = null;
		XML.XMLObjects.Main.curFile_XML.arcsBundleNewCircleCaseVals = null;
		XML.XMLObjects.Main.curFile_XML.arcsBundlePrevArc = null;
		XML.XMLObjects.Main.curFile_XML.arcsBundleHeight = null;
		XML.XMLObjects.Main.curFile_XML.arcsBundleLastMachineVals = null;
		// The same guarded check as in restartEverything. For non-STEP input the field is left as
		// it is, and an exception while reading the input type is swallowed.
		try
		{
			if (Common.Start.curFile_Global.inputType == Common.Variables.inputType.STEP)
			{
				XML.XMLObjects.Main.curFile_XML.object2GenerationSource_STEP = null; 
			}
		}
		catch
		{ }

		// The revolve and polygon buffers are cleared here as well, unlike the allCircles arrays
		// allocated next to them.
		XML.XMLObjects.Main.curFile_XML.revolvePreValsAreValid = null;
		XML.XMLObjects.Main.curFile_XML.revolvePreValsCoords = null;
		XML.XMLObjects.Main.curFile_XML.revolvePreValsRadii = null;
		XML.XMLObjects.Main.curFile_XML.revolvePreValsHeight = null;
		XML.XMLObjects.Main.curFile_XML.revolvePreValsFurther = null;
		XML.XMLObjects.Main.curFile_XML.revolvePreValsCommonCoods = null;
		XML.XMLObjects.Main.curFile_XML.revolvePreValsAverIsValidCircle = null;
		XML.XMLObjects.Main.curFile_XML.revolvePreValsMainCoords = null;
		XML.XMLObjects.Main.curFile_XML.polygonsType8PrevVals = null;
		XML.XMLObjects.Main.curFile_XML.polygonsInverseRound1PrevVals = null;
		XML.XMLObjects.Main.curFile_XML.prevPolygonVals_more4Into3Rects = null;
		XML.XMLObjects.Main.curFile_XML.prevPolygonVals_more4IntermMissing = null;
		XML.XMLObjects.Main.curFile_XML.polygonPrevCoords = null;
		XML.XMLObjects.Main.curFile_XML.prevPolygonVals_4linesNonRect = null;
		XML.XMLObjects.Main.curFile_XML.polygonSpecialCasePrevCoords = null;
		XML.XMLObjects.Main.curFile_XML.polygonSpecialCaseSkipCoords = null;
		XML.XMLObjects.Main.curFile_XML.polygon2Rects8Sides_prevVals = null;
		XML.XMLObjects.Main.curFile_XML.polygon2Rects8Sidesb_prevVals = null;
		XML.XMLObjects.Main.curFile_XML.inversePolygonFirstCoords = null;
		XML.XMLObjects.Main.curFile_XML.polygonMultipleLineBig_X = null;
		XML.XMLObjects.Main.curFile_XML.polygonMultipleLineBig_Y = null;
		XML.XMLObjects.Main.curFile_XML.object2FromRegion = null;
	}

	/// <summary>
	/// Allocates new parse arrays, then clears the view index, counters and the six view
	/// Done/GlobalCount pairs. Object arrays, bounds and object counts are left untouched, so it
	/// can restart reading views without losing data already gathered.
	/// </summary>
	public static void restartXMLPart()
	{
		// Each call allocates the roughly 88 MB of references in children and attributes again,
		// and the previous arrays are simply dropped.
		restartXMLArrays();
		XML.XMLObjects.Main.curFile_XML.viewIndex = 0;
		XML.XMLObjects.Main.curFile_XML.nodesCount = 0;
		XML.XMLObjects.Main.curFile_XML.globalCount = 0;
		XML.XMLObjects.Main.curFile_XML.topViewDone = false;
		XML.XMLObjects.Main.curFile_XML.topViewGlobalCount = 0;
		XML.XMLObjects.Main.curFile_XML.bottomViewDone = false;
		XML.XMLObjects.Main.curFile_XML.bottomViewGlobalCount = 0;
		XML.XMLObjects.Main.curFile_XML.frontViewDone = false;
		XML.XMLObjects.Main.curFile_XML.frontViewGlobalCount = 0;
		XML.XMLObjects.Main.curFile_XML.backViewDone = false;
		XML.XMLObjects.Main.curFile_XML.backViewGlobalCount = 0;
		XML.XMLObjects.Main.curFile_XML.leftViewDone = false;
		XML.XMLObjects.Main.curFile_XML.leftViewGlobalCount = 0;
		XML.XMLObjects.Main.curFile_XML.rightViewDone = false;
		XML.XMLObjects.Main.curFile_XML.rightViewGlobalCount = 0;
		
	}

	/// <summary>
	/// Called only from restartXMLPart in this class. It replaces all nine arrays, so any reference
	/// another part holds to an old array no longer reflects the current state.
	/// </summary>
	private static void restartXMLArrays()
	{
		XML.XMLObjects.Main.curFile_XML.regionCount = new int[10];
		XML.XMLObjects.Main.curFile_XML.viewIndexArray = new int[4000];
		XML.XMLObjects.Main.curFile_XML.globalName = new string[4000];
		XML.XMLObjects.Main.curFile_XML.nodes = new string[15, 2];
		XML.XMLObjects.Main.curFile_XML.children = new string[4000, 1000, 2];
		XML.XMLObjects.Main.curFile_XML.attributes = new string[4000, 50, 15];
		XML.XMLObjects.Main.curFile_XML.regionWrong = new bool[4000];
		XML.XMLObjects.Main.curFile_XML.totItemsContour = new int[4000];
		XML.XMLObjects.Main.curFile_XML.regionIsValidObject = new bool[4000];

	}
	/// <summary>
	/// Clears exactly the nine arrays that restartXMLArrays creates, and is called only from
	/// deleteArrays.
	/// </summary>
	private static void deleteXMLArrays()
	{
		XML.XMLObjects.Main.curFile_XML.regionCount = null;
		XML.XMLObjects.Main.curFile_XML.viewIndexArray = null; 
		XML.XMLObjects.Main.curFile_XML.globalName = null; 
		XML.XMLObjects.Main.curFile_XML.nodes = null;
		XML.XMLObjects.Main.curFile_XML.children = null; 		
		XML.XMLObjects.Main.curFile_XML.attributes = null;
		XML.XMLObjects.Main.curFile_XML.regionWrong = null; 
		XML.XMLObjects.Main.curFile_XML.totItemsContour = null; 
		XML.XMLObjects.Main.curFile_XML.regionIsValidObject = null;
	}
	}
}
