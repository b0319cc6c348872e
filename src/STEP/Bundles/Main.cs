/*
 * Turns a STEP edge loop into a straights-bundle or arcs-bundle object held in the shared XML
 * temp-object slots. manageBundle is the entry point: it parses the loop into slot tempVar, then
 * sends loops without circles to simplisticStraightsBundle, which filters by element counts and
 * shape, and sends loops with circles to the circle or arcs-bundle builders.
 * extractEntities_EDGE_LOOP follows a loop's references and appends each circle, b-spline and line
 * it finds to the Start.tempArcs_STEP collections. straightsBundlesFromBundles and
 * generatingStraightsBundles turn those collections into straights and splines in slot
 * curFile_XML.straightsBundleTempVarUsed, using the next slots as scratch.
 * lastActionsBeforeStoringStraightsBundle is the shared last step: it removes failed or repeated
 * elements, measures the extent, and may create the XML object or instead change an existing
 * object's height. All methods communicate through static state, so call order matters and calls
 * must not overlap.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using STEP.Reading;
using Common;
using XML;
using GartaTia.FinalCorrections;
using XML.ObjectImprovements;
using XML.XMLObjects;
using XML.ObjectsType1;

namespace STEP.Bundles
{
    /// <summary>
    /// The methods and fields declared directly in this class are static; the fields carry state
    /// from one call to the next while a file is processed.
    /// </summary>
    class Main
    {
        /// <summary>
        /// The references of a bounded surface and how many of them there are.
        /// </summary>
        public class refsReference_bundles
        {
            public string[,] refsArray { get; set; }
            public int refsNo { get; set; }

            /// <summary>
            /// Stores both values as given; nothing ties refsNo to the array's size, so a caller
            /// must pass the number of filled rows itself.
            /// </summary>
            public refsReference_bundles(string[,] refsArray, int refsNo)
            {
                this.refsArray = refsArray;
                this.refsNo = refsNo;
            }
        }


        /// <summary>
        /// Per-line reference pair filled by extractEntities_EDGE_LOOP: row n, where n is
        /// Start.tempArcs_STEP.totLines after its increment, gets the first and second references
        /// of the n-th line entity in columns 1 and 2. Row 0 and column 0 are not written. With
        /// 1000 rows, a line count of 1000 or more would index past the end and throw.
        /// </summary>
        public static int[,] tempStraightsUsed = new int[1000, 3];
        /// <summary>
        /// Raw text of the n-th line entity, in step with Start.tempArcs_STEP.linesArray, which
        /// holds the parent edge_curve text for the same n. straightsBundlesFromBundles and
        /// generatingStraightsBundles take a parameter of the same name that hides this field
        /// inside them.
        /// </summary>
        public static string[] linesArray2 = new string[1000];
        /// <summary>
        /// Counts of circles, lines and b-splines in Start.tempArcs_STEP, captured by manageBundle
        /// at the start of each edge loop before any builder runs.
        /// </summary>
        public static int totCircles_orig;
        public static int totLines_orig;
        public static int totSplines_orig;

        /// <summary>
        /// Reset to empty by manageBundle; extractEntities_EDGE_LOOP overwrites it with each
        /// b_spline_curve_with_knots line it meets, so it ends up holding the last one.
        /// </summary>
        public static string b_spline_line;
        public static int totObjects_start;
        /// <summary>
        /// Read by postCorrectionsSimplisticStraightsBundle, which does nothing when this is 3 or
        /// more.
        /// </summary>
        public static int noEdgeLoops;




        /// <summary>
        /// Only lines containing edge_loop, in any letter case, are handled; anything else returns
        /// at once. The loop is parsed once into slot tempVar with all flags off, and the resulting
        /// counts choose the route. No circles but some straights or splines goes to
        /// simplisticStraightsBundle. One or two circles with no straights and no bounded curves
        /// goes to Circles2.circlesFromBundles. Any other circle case, or a circle attempt that
        /// returns false, builds an arcs bundle. Exceptions are reported through errorManagement
        /// with the current file name.
        /// </summary>
        public static void manageBundle(string startLine, int tempVar, string[] edge_loops)
        {
            try
            {
                if (!startLine.ToLower().Contains("edge_loop")) { return; }

                // Clears slot tempVar first so that counts left by a previous loop cannot affect
                // the branch tests below.
                XML.Running.Current_OBJECT.restart(tempVar);

                Edges.extractInfo_edge_loop(startLine, false, tempVar, false, false);

                // The count and the array reference are taken after the first extraction pass and
                // are used later, after another pass, for the ellipse test. A count of 0 leaves
                // the array null, and the ellipse scan is then skipped.
                int noNotAnalysedObjects = 0;
                string[,] notAnalysedObjects = null;
                if (XML.XMLObjects.Main.tempObject[tempVar].notAnalysedEntitiesCount > 0)
                {
                    noNotAnalysedObjects = XML.XMLObjects.Main.tempObject[tempVar].notAnalysedEntitiesCount;
                    notAnalysedObjects = XML.XMLObjects.Main.tempObject[tempVar].notAnalysedEntities;

                }

                b_spline_line = "";
                // Tags the generation source; simplisticStraightsBundle replaces it with its own
                // tag, and lastActionsBeforeStoringStraightsBundle checks for that tag before
                // creating the object.
                STEP.Main.curFile_STEP.mainSource = STEP.Running.Current_FILE.generationSource.manageBundle;

                totCircles_orig = Start.tempArcs_STEP.totCircles;
                totLines_orig = Start.tempArcs_STEP.totLines;
                totSplines_orig = Start.tempArcs_STEP.tot_b_splines;

                // Also acts as a skip flag for the arcs-bundle block: it is true on the straights
                // path and, on the circles path, holds the result of Circles2.circlesFromBundles.
                // Example: circles 0, straights 4, splines 0 takes the first branch; circles 2,
                // straights 0, bounded curves 0 takes the second; circles 3 goes directly to the
                // arcs block. With circles, straights and splines all 0, no branch and no block
                // runs.
                Boolean areSimpleStraights = false;
                if (XML.XMLObjects.Main.tempObject[tempVar].circlesCount == 0 &&
                    (XML.XMLObjects.Main.tempObject[tempVar].straightsCount + XML.XMLObjects.Main.tempObject[tempVar].splinesCount > 0))
                {
                    areSimpleStraights = true;
                    simplisticStraightsBundle(tempVar);
                }
                else if (XML.XMLObjects.Main.tempObject[tempVar].circlesCount >= 1 && XML.XMLObjects.Main.tempObject[tempVar].circlesCount < 3
                    && XML.XMLObjects.Main.tempObject[tempVar].straightsCount < 1 && XML.XMLObjects.Main.tempObject[tempVar].bounded_curve_count < 1)
                {
                    
                    // Parses the loop again with the second and fourth flags set to true before
                    // asking Circles2.circlesFromBundles for a result; a true return means the
                    // arcs-bundle block below is skipped.
                    Edges.extractInfo_edge_loop(startLine, true, tempVar, true, false);
                    areSimpleStraights = Circles2.circlesFromBundles(tempVar);
                    

                }

                
                // Runs only when the first pass saw at least one circle and neither earlier branch
                // took the loop. The object type is set to arcsbundle before
                // Heights.heights_viewType_main runs. The loop is then parsed again with the same
                // flags as the circle branch, and ArcsBundlesNew.Main.arcFromBundles builds the
                // object.
                if (XML.XMLObjects.Main.tempObject[tempVar].circlesCount > 0 && !areSimpleStraights)
                {
                    
                    Start.tempArcs_STEP.rightArc = false;
                    Start.curItem_Global.XMLObjectType2 = Common.Variables.XMLObjectType2.arcsbundle;
                    Heights.heights_viewType_main();
                    Edges.extractInfo_edge_loop(startLine, true, tempVar, true, false);
                    ArcsBundlesNew.Main.arcFromBundles(tempVar);
                    // Post-step for loops that also held entities the first pass could not
                    // analyse. Only when an XML object was actually created is the object at index
                    // object2Count loaded back into slot tempVar and the unanalysed list scanned.
                    if (noNotAnalysedObjects > 0 && XML.XMLObjects.Main.curFile_XML.validXMLObjectCreated)
                    {
                        XML.XMLObjects.Functions.fromObjectToValues(XML.XMLObjects.Main.curFile_XML.object2Count, false, tempVar);
                        Boolean hasEllipse = false;
                        int r = 0;
                        // The list is 1-based: r is incremented before use, so rows 1 to
                        // noNotAnalysedObjects are checked in column 1. Example: with a count of
                        // 2, rows 1 and 2 are tested, and the scan stops at the first text
                        // containing ellipse. A null entry there throws, and the outer catch
                        // reports it.
                        do
                        {
                            r++;
                            if (notAnalysedObjects[r, 1].ToLower().Contains("ellipse"))
                            {
                                hasEllipse = true;
                                break;
                            }
                        } while (r < noNotAnalysedObjects);
                        if (hasEllipse)
                        {
                            // An ellipse among the unanalysed entities sends the arcs bundle to
                            // closeOpenArcsBundle, with 1 as the second argument.
                            Common.Functions.closeOpenArcsBundle(tempVar, 1);
                        }
                        
                    }

                }


                


            }
            catch { Common.Functions.errorManagement("There was a problem while analysing manageBundle for the file " + Start.curFile_Global.fileName, "", 3000, true, true); }

        }



        /// <summary>
        /// Validates a loop that has straights or splines but no circles, and stores it as a
        /// straights bundle. It checks the counts of valid elements, rejects small or lopsided
        /// mixes, requires enough spline variation when straights are few, and then checks the
        /// shape. The object is stored only through lastActionsBeforeStoringStraightsBundle, after
        /// which postCorrectionsSimplisticStraightsBundle may delete it again if it is a thin
        /// sliver. Exceptions are reported through errorManagement.
        /// </summary>
        public static void simplisticStraightsBundle(int curTempVar)
        {
            try
            {
                Boolean validObject = true;
                // Must be set before lastActionsBeforeStoringStraightsBundle runs, because that
                // method applies its left/right rejection of four-straight bundles only for this
                // source.
                STEP.Main.curFile_STEP.mainSource = STEP.Running.Current_FILE.generationSource.simplisticStraightsBundle;
                // Index 1 holds the valid straight count and index 2 the valid spline count for
                // slot curTempVar; index 0 is not read here.
                int[] validCounts = XML.XMLObjects.Functions.validElementsInObject2(curTempVar, Variables.XMLObjectType2.straightsbundle);
                
               
                // A plain four-straight outline with no splines is rejected when the current view
                // is left, right, front or back, so such a bundle survives only for any other view
                // type.
                if (validCounts[1] == 4 && validCounts[2] == 0)
                {
                    if (Start.curItem_Global.viewType == Variables.viewType.left || Start.curItem_Global.viewType == Variables.viewType.right)
                    {
                        validObject = false;
                    }
                    else if (Start.curItem_Global.viewType == Variables.viewType.front || Start.curItem_Global.viewType == Variables.viewType.back)
                    {
                        validObject = false;
                    }

                }
 
                if (validObject)
                {
                    // Count rules, tried in order. Examples: 3 straights and 0 splines fails the
                    // first rule; 0 straights and 4 splines fails the second; 2 straights and 3
                    // splines, 5 in total, fails the third. 3 straights and 10 splines fails the
                    // fourth because 3/10 = 0.30 is at most 0.33, while 3 straights and 9 splines
                    // passes because 3/9 is about 0.333.
                    if  (validCounts[2] == 0 && validCounts[1] < 4) { validObject = false; }
                    else if ((validCounts[1]) == 0 && (validCounts[2]) < 5) { validObject = false; }
                    else if (validCounts[1] <= 2 && (validCounts[1] + validCounts[2]) <= 5) { validObject = false; }
                    else if (validCounts[1] <= 3 && validCounts[2] <= 10 && validCounts[1] > 0 && validCounts[2] > 0
                        && Convert.ToDouble(validCounts[1]) / Convert.ToDouble(validCounts[2]) <= 0.33)
                    { validObject = false; }
                }

                // Bundles with at most 2 straights and at most 15 splines must also pass
                // Common.Calcs.Splines.splinesAreVariableEnough; larger ones skip that test.
                if (validObject && validCounts[1] <= 2 && validCounts[2] <= 15)
                {
                    validObject = Common.Calcs.Splines.splinesAreVariableEnough(curTempVar, Variables.XMLObjectType2.straightsbundle);
                }


                if (validObject)
                {
                    // The shape test runs last, so it only sees bundles that passed every count
                    // rule.
                    validObject = Common.Calcs.StraightsBundles.isValidStraightsBundleShape(curTempVar);
                    
                    if (validObject)
                    {
                        // The slot number is published in curFile_XML.straightsBundleTempVarUsed
                        // before storing, and the same value is passed on as the argument.
                        XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed = curTempVar;
                       
                        // lastActionsBeforeStoringStraightsBundle returns false only when
                        // StraightsBundles.circleFromSplinesBundle accepted the splines. In every
                        // other case, including a swallowed exception, it returns true, and the
                        // object type is then reset here.
                        if (lastActionsBeforeStoringStraightsBundle(XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed, false))
                        {
                            Start.curItem_Global.XMLObjectType2 = Variables.XMLObjectType2.undefined;

                            // The post-correction runs only when storing actually produced an XML
                            // object, since it may delete that object by region.
                            if (XML.XMLObjects.Main.curFile_XML.validXMLObjectCreated)
                            {
                                postCorrectionsSimplisticStraightsBundle(curTempVar);
                            }


                        }
                        
                    }

                }

            }
            catch
            {
                Common.Functions.errorManagement("There was an error in the simplisticStraightsBundle method in file " + Start.curFile_Global.fileName, "", 3000, true, true);
            }

        }


        /// <summary>
        /// Deletes a just-stored bundle that forms a thin strip. All of these must hold:
        /// noEdgeLoops below 3; exactly four straights and no splines in the slot; at least ten
        /// objects in the file; a bounding box under 4000 in area; one side at most 1.75 and
        /// neither side over 75; and one side at most a tenth of the other. Example: sides 1.5 and
        /// 20 give area 30 and pass the side limits, and 1.5/20 = 0.075 is at most 0.1, so the
        /// object is deleted. Sides 1.5 and 10 give ratios 0.15 and 6.7, so it stays.
        /// </summary>
        private static void postCorrectionsSimplisticStraightsBundle(int curTempVar)
        {

            if (noEdgeLoops >= 3) { return; }

            if (XML.XMLObjects.Main.tempObject[curTempVar].straightsCount != 4 || XML.XMLObjects.Main.tempObject[curTempVar].splinesCount != 0) { return; }

            if (XML.XMLObjects.Main.curFile_XML.object2Count < 10) { return; }

            // maxMin indices 1 and 2 bound one axis and indices 3 and 4 the other, so this is the
            // width times the height of the slot's bounding box.
            double minArea = Math.Abs(XML.XMLObjects.Main.tempObject[curTempVar].maxMin[2] - XML.XMLObjects.Main.tempObject[curTempVar].maxMin[1]) * Math.Abs(XML.XMLObjects.Main.tempObject[curTempVar].maxMin[4] - XML.XMLObjects.Main.tempObject[curTempVar].maxMin[3]);

            
            if (minArea < 4000)
            {
                Boolean canEliminate = false;          
                
                //If a mostly line
                if (Math.Abs(XML.XMLObjects.Main.tempObject[curTempVar].maxMin[2] - XML.XMLObjects.Main.tempObject[curTempVar].maxMin[1]) <= 1.75
                    || Math.Abs(XML.XMLObjects.Main.tempObject[curTempVar].maxMin[4] - XML.XMLObjects.Main.tempObject[curTempVar].maxMin[3]) <= 1.75)
                {
                    // Both sides must be at most 75, so a long thin strip such as 1.0 by 80 is not
                    // a candidate.
                    if (!(Math.Abs(XML.XMLObjects.Main.tempObject[curTempVar].maxMin[2] - XML.XMLObjects.Main.tempObject[curTempVar].maxMin[1]) > 75)
                        && !(Math.Abs(XML.XMLObjects.Main.tempObject[curTempVar].maxMin[4] - XML.XMLObjects.Main.tempObject[curTempVar].maxMin[3]) > 75))
                    { 
                        canEliminate = true; 
                    }
                }

                if (canEliminate)
                {
                    
                    canEliminate = false;

                    // These are plain double divisions. One zero side yields a ratio of 0 in one
                    // of the two tests, so the strip is accepted. Two zero sides give NaN in both
                    // tests, which fails both comparisons and keeps the object.
                    if (Math.Abs(XML.XMLObjects.Main.tempObject[curTempVar].maxMin[2] - XML.XMLObjects.Main.tempObject[curTempVar].maxMin[1])/ Math.Abs(XML.XMLObjects.Main.tempObject[curTempVar].maxMin[4] - XML.XMLObjects.Main.tempObject[curTempVar].maxMin[3]) <= 0.1)
                    { 
                        canEliminate = true; 
                    }
                    else if (Math.Abs(XML.XMLObjects.Main.tempObject[curTempVar].maxMin[4] - XML.XMLObjects.Main.tempObject[curTempVar].maxMin[3]) / Math.Abs(XML.XMLObjects.Main.tempObject[curTempVar].maxMin[2] - XML.XMLObjects.Main.tempObject[curTempVar].maxMin[1]) <= 0.1)
                    { 
                        canEliminate = true; 
                    }
                }
                
                
                if (canEliminate)
                {
                    // The object is removed through the region stored in the slot.
                    XML.XMLObjects.Functions.deleteXMLObject(XML.XMLObjects.Main.tempObject[curTempVar].region);
                }
 
            }




        }


        /// <summary>
        /// Walks an edge loop's references and appends each curve it finds to the
        /// Start.tempArcs_STEP collections, optionally after clearing them. An oriented_edge is
        /// followed through its first reference to the edge_curve, and each reference of the
        /// edge_curve is read and classified. Every append increments the type counter first, so
        /// the arrays are 1-based. Each append also adds a totGlobalIndex row holding a type code
        /// in column 0 (1 circle, 2 line, 3 b-spline) and the position in that type's array in
        /// column 1.
        /// </summary>
        public static void extractEntities_EDGE_LOOP(string startLine, Boolean restart_TempArcs)
        {
            // With restart_TempArcs false, new entries are appended after whatever the collections
            // already hold, so the counters keep growing across loops.
            if (restart_TempArcs) { Common.Current_TEMP_ARCS.STEP.restartEverything(); }
            XML.Heights.heights_viewType();
            // Heights are recomputed first so that the relHeight copied into tempArcs_STEP belongs
            // to the current item.
            Start.tempArcs_STEP.relHeight = Start.curItem_Global.relHeight;
            string result = "";

            string startLine2 = Reading.ParsingCommon.makeLineShorter(startLine, true, false);

            // extractReferences returns a 2D array, and the foreach below visits every cell in
            // row-major order, which is why null cells are skipped. Each non-null cell is parsed
            // with Convert.ToInt32, and this method has no catch, so non-numeric text throws to
            // the caller.
            string[,] initRefs = Reading.ParsingCommon.extractReferences(startLine2, 0);


            foreach (string item in initRefs)//inicial
            {
                if (item != null)
                {
                    result = STEP.Functions.readLine(Convert.ToInt32(item), true);
                    // Only the cell at row 1, column 1 of the oriented_edge references is
                    // followed, and the text read there replaces the line being examined.
                    if (result.ToLower().Contains("oriented_edge"))
                    {
                        string[,] oriented_edge_refs = Reading.ParsingCommon.extractReferences(result, 0); //oriented_edge
                        result = STEP.Functions.readLine(Convert.ToInt32(oriented_edge_refs[1, 1]), true);
                    }


                    // The unshortened edge_curve text is kept for linesArray, while its shortened
                    // form supplies the references to inspect.
                    if (result.ToLower().Contains("edge_curve"))
                    {
                        string edge_curve = result;
                        string edge_curve1 = Reading.ParsingCommon.makeLineShorter(result, true, false);

                        string[,] edge_curve_refs = Reading.ParsingCommon.extractReferences(edge_curve1, 0);

                        foreach (string item2 in edge_curve_refs)
                        {
                            if (item2 != null)
                            {
                                string edge_curve_sub = STEP.Functions.readLine(Convert.ToInt32(item2), true);

                                // The circle test is a case-insensitive substring match anywhere
                                // in the text, and cylindrical_surface counts as a circle too. It
                                // is a separate if, so the prefix tests below still run on the
                                // same text.
                                if (edge_curve_sub.ToLower().Contains("circle") || edge_curve_sub.ToLower().Contains("cylindrical_surface")) //cylindrical_surface
                                {
                                    Start.tempArcs_STEP.totCircles++;
                                    Start.tempArcs_STEP.circlesArray[Start.tempArcs_STEP.totCircles] = edge_curve_sub;
                                    Start.tempArcs_STEP.totGlobal++;
                                    Start.tempArcs_STEP.totGlobalIndex[Start.tempArcs_STEP.totGlobal, 0] = 1;
                                    Start.tempArcs_STEP.totGlobalIndex[Start.tempArcs_STEP.totGlobal, 1] = Start.tempArcs_STEP.totCircles;
                                }

                                // The length guard lets Substring take the 25-character prefix
                                // without throwing. Texts of that length or shorter go to the else
                                // branch, which needs more than 4 characters for its own
                                // line-prefix test. Example: a 20-character line(...) text is
                                // handled by the else branch.
                                if (edge_curve_sub.Length > "b_spline_curve_with_knots".Length)
                                {
                                    if (edge_curve_sub.ToLower().Substring(0, "b_spline_curve_with_knots".Length) == "b_spline_curve_with_knots") //b_spline_curve_with_knots
                                    {
                                        b_spline_line = edge_curve_sub;
                                        Start.tempArcs_STEP.tot_b_splines++;
                                        Start.tempArcs_STEP.b_splines_Array[Start.tempArcs_STEP.tot_b_splines] = edge_curve_sub;
                                        Start.tempArcs_STEP.totGlobal++;
                                        Start.tempArcs_STEP.totGlobalIndex[Start.tempArcs_STEP.totGlobal, 0] = 3;
                                        Start.tempArcs_STEP.totGlobalIndex[Start.tempArcs_STEP.totGlobal, 1] = Start.tempArcs_STEP.tot_b_splines;
                                    
                                    }
                                    else if (edge_curve_sub.ToLower().Substring(0, 4) == "line")
                                    {
                                        // A line entity's first two references go into
                                        // tempStraightsUsed, and both must parse as integers or
                                        // the call throws. linesArray keeps the parent edge_curve
                                        // and linesArray2 keeps the line itself, both at the new
                                        // line count.
                                        string edge_line1 = Reading.ParsingCommon.makeLineShorter(edge_curve_sub, true, false);
                                        string[,] edge_lines_refs = Reading.ParsingCommon.extractReferences(edge_line1, 0);

                                        Start.tempArcs_STEP.totLines++;
                                        tempStraightsUsed[Start.tempArcs_STEP.totLines, 1] = Convert.ToInt32(edge_lines_refs[1, 1]);
                                        tempStraightsUsed[Start.tempArcs_STEP.totLines, 2] = Convert.ToInt32(edge_lines_refs[2, 1]);

                                        Start.tempArcs_STEP.linesArray[Start.tempArcs_STEP.totLines] = edge_curve;
                                        linesArray2[Start.tempArcs_STEP.totLines] = edge_curve_sub;
                                        Start.tempArcs_STEP.totGlobal++;
                                        Start.tempArcs_STEP.totGlobalIndex[Start.tempArcs_STEP.totGlobal, 0] = 2;
                                        Start.tempArcs_STEP.totGlobalIndex[Start.tempArcs_STEP.totGlobal, 1] = Start.tempArcs_STEP.totLines;
                                    }
                                }
                                else if (edge_curve_sub.Length > 4 && edge_curve_sub.ToLower().Substring(0, 4) == "line")
                                {
                                    // Same recording as above, for line texts too short to reach
                                    // the b-spline length guard.
                                    string edge_line1 = Reading.ParsingCommon.makeLineShorter(edge_curve_sub, true, false);
                                    string[,] edge_lines_refs = Reading.ParsingCommon.extractReferences(edge_line1, 0);

                                    Start.tempArcs_STEP.totLines++;
                                    tempStraightsUsed[Start.tempArcs_STEP.totLines, 1] = Convert.ToInt32(edge_lines_refs[1, 1]);
                                    tempStraightsUsed[Start.tempArcs_STEP.totLines, 2] = Convert.ToInt32(edge_lines_refs[2, 1]);

                                    Start.tempArcs_STEP.linesArray[Start.tempArcs_STEP.totLines] = edge_curve;
                                    linesArray2[Start.tempArcs_STEP.totLines] = edge_curve_sub;
                                    Start.tempArcs_STEP.totGlobal++;
                                    Start.tempArcs_STEP.totGlobalIndex[Start.tempArcs_STEP.totGlobal, 0] = 2;
                                    Start.tempArcs_STEP.totGlobalIndex[Start.tempArcs_STEP.totGlobal, 1] = Start.tempArcs_STEP.totLines;
                                }
                                
                            }


                        }

                    }
                }

            }//final de inicial

        }
        

        //Create object data
        public static string[,] manageObjectsBundle(Variables.XMLObjectType1 objectType, string[] origArray, int tempVar)
        {
            
            // Builds a table of per-element values for a list of circles, straights or splines.
            // Row 0 is unused, and each processed element fills the next row from 1. A null slot
            // is created before the try, and the restart inside the try clears the slot again in
            // every case. Any exception is reported, and the rows filled so far are still
            // returned.
            if (XML.XMLObjects.Main.tempObject[tempVar] == null) { XML.Running.Current_OBJECT.restart(tempVar); }
            // 5000 rows by 15 columns; the branches below write only columns 1 to 7.
            string[,] objectDetails = new string[5000, 15];

            
            try
            {
                XML.Running.Current_OBJECT.restart(tempVar);
                    

                int v = 0;
                if (objectType == Variables.XMLObjectType1.circle)
                {
                    foreach (string item in origArray)
                    {
                        if (item != null)
                        {
                            XML.Running.Current_TEMP.restartTemp();
                            ExtractFinalVals.extractFromEntity(item, STEP.Running.Current_FILE.object1Entities.circle, tempVar, 1, false);
                            v++;

                            // Each non-null circle text is extracted into slot tempVar, and its
                            // row gets the three coordinates, a zero, the current relHeight and
                            // the lower-case view type. Column 7 takes the v-th entry of
                            // Start.tempArcs_STEP.circlesArray by position, not item itself, so
                            // the two match only when origArray lists the circles in that array's
                            // order. Null items do not advance v.
                            objectDetails[v, 1] = Common.Functions.convertDoubleToString(XML.XMLObjects.Main.tempObject[tempVar].coords[1]);
                            objectDetails[v, 2] = Common.Functions.convertDoubleToString(XML.XMLObjects.Main.tempObject[tempVar].coords[2]);
                            objectDetails[v, 3] = Common.Functions.convertDoubleToString(XML.XMLObjects.Main.tempObject[tempVar].coords[3]);
                            objectDetails[v, 4] = Common.Functions.convertDoubleToString(0);
                            objectDetails[v, 5] = Common.Functions.convertDoubleToString(Start.curItem_Global.relHeight);
                            objectDetails[v, 6] = Start.curItem_Global.viewType.ToString().ToLower();
                            objectDetails[v, 7] = Start.tempArcs_STEP.circlesArray[v];
                        }
                    }
                }
                else if (objectType == Variables.XMLObjectType1.straight)
                {
                    foreach (string item in origArray)
                    {
                        if (item != null)
                        {
                            XML.Running.Current_TEMP.restartTemp();
                            // Straights are read by Straights.extractValues_line_edge_loop into
                            // Start.tempItem.straightCoords_edge_loop, whose row 1 supplies the
                            // two end texts. Columns 3 and 4 are zero and column 5 is empty.
                            // Column 7 is matched by position against
                            // Start.tempArcs_STEP.linesArray, as for circles.
                            Straights.extractValues_line_edge_loop(item, true);
                            v++;
                            objectDetails[v, 1] = Start.tempItem.straightCoords_edge_loop[1, 1];
                            objectDetails[v, 2] = Start.tempItem.straightCoords_edge_loop[1, 2];
                            objectDetails[v, 3] = Common.Functions.convertDoubleToString(0);
                            objectDetails[v, 4] = Common.Functions.convertDoubleToString(0);
                            objectDetails[v, 5] = ""; //For extra height
                            objectDetails[v, 7] = Start.tempArcs_STEP.linesArray[v];
                        }

                    }
                }
                else if (objectType == Variables.XMLObjectType1.spline)
                {
                    foreach (string item in origArray)
                    {
                        if (item != null)
                        {
                            XML.Running.Current_TEMP.restartTemp();
                            // The slot is restarted before each spline, so its splines list holds
                            // only the current item's pieces. doSplineNoMatterWhat is switched on
                            // just for this extraction and off again afterwards. One item can add
                            // several rows, one per piece, each holding four point texts and the
                            // item itself in column 7.
                            XML.Running.Current_OBJECT.restart(tempVar);
                            STEP.Main.curTemp_STEP.doSplineNoMatterWhat = true;
                            ExtractFinalVals.extractFromEntity(item, STEP.Running.Current_FILE.object1Entities.b_spline_curve_with_knots, tempVar, 1, true);
                            STEP.Main.curTemp_STEP.doSplineNoMatterWhat = false;

                            if (XML.XMLObjects.Main.tempObject[tempVar].splinesCount > 0)
                            {
                                int splineIndex = 0;
                                do
                                {
                                    splineIndex++;
                                    v++;
                                    objectDetails[v, 1] = XML.XMLObjects.Main.tempObject[tempVar].splines[splineIndex, 1];
                                    objectDetails[v, 2] = XML.XMLObjects.Main.tempObject[tempVar].splines[splineIndex, 2];
                                    objectDetails[v, 3] = XML.XMLObjects.Main.tempObject[tempVar].splines[splineIndex, 3];
                                    objectDetails[v, 4] = XML.XMLObjects.Main.tempObject[tempVar].splines[splineIndex, 4];
                                    objectDetails[v, 7] = item;
                                } while (splineIndex < XML.XMLObjects.Main.tempObject[tempVar].splinesCount);
                            }

                        }

                    }
                }

            }
            catch{Common.Functions.errorManagement("There was an error while managing objects in arcsbundle for the file " + Start.curFile_Global.fileName, "", 3000, true, true); }

            return objectDetails;
        }

   



        //CREATE STRAIGHTS BUNDLES

        public static void straightsBundlesFromBundles(string[] linesArray2, int curTempVar)
        {
            // Builds a bundle's straights and splines into slot curTempVar from the lines and
            // b-splines gathered in Start.tempArcs_STEP. Three cases are handled. If eight or more
            // generated straights match the accepted spline count, lines are joined to splines. If
            // there are seven lines and two stacked splines, six constructed straights close the
            // outline. If no straights were generated and at least two splines were accepted,
            // straights bridge the gaps between consecutive splines.
            // lastActionsBeforeStoringStraightsBundle then stores the result, and exceptions are
            // swallowed.
            try
            {
                // The type is set before Heights.heights_viewType_main so that heights are
                // computed for a straights bundle. It is reset to undefined at the end, but an
                // early return or a swallowed exception skips that reset.
                Start.curItem_Global.XMLObjectType2 = Variables.XMLObjectType2.straightsbundle;

                Heights.heights_viewType_main();

                var tempVar = curTempVar;
                XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed = curTempVar;

                // tempVar2 is the scratch slot, and Storing.storingValues_SPLINE below is checked
                // against tempVar2+1, so three consecutive slots starting at curTempVar are in
                // use.
                int tempVar2 = tempVar + 1;
                XML.Running.Current_OBJECT.restart(XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed);
                XML.Running.Current_OBJECT.restart(tempVar2);
                // Two points per straight and four per spline, matching the layout used below,
                // where splines fill columns 1 to 4.
                XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straightPoints = 2;
                XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].splinePoints = 4;

                // The row count follows the target slot's splines array, and row 0 is unused, so
                // it can hold at most that length minus one accepted pieces. Only columns 1 to 4
                // of the 10 are written.
                string[,] splinesBundle = new string[XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].splines.GetLength(0), 10];
                // Replaced by the result of generatingStraightsBundles when that runs; otherwise
                // it keeps totLines+1 empty rows, which the seven-line case below fills.
                string[,] linesBundle = new string[Start.tempArcs_STEP.totLines + 1, 3];


                // Passed as the third argument to the storing checks; the constructed straights in
                // the seven-line case pass the item's absHeight and relHeight instead.
                double[] curAbs = new double[2];
                curAbs[0] = -1111.0;
                curAbs[1] = -1111.0;
                var areSplines = false;
                int realNoSplines = 0;
                int straightCounter = 0;
                Start.tempArcs_STEP.relHeight = Start.curItem_Global.relHeight;
                double[] restricts = new double[5];
                restricts[0] = 0;
                restricts[1] = -1111.0;
                restricts[2] = -1111.0;
                restricts[3] = -1111.0;
                restricts[4] = -1111.0;

                double[] straightCompound = new double[5];



                // Line entities become straights only when their count is even and at least 8,
                // e.g. 8 or 10 but not 7 or 9; otherwise straightCounter stays 0.
                if (Start.tempArcs_STEP.totLines % 2 == 0 && Start.tempArcs_STEP.totLines >= 8)
                {
                    linesBundle = generatingStraightsBundles(linesArray2, Start.tempArcs_STEP.totLines, curTempVar +1);
                    // straightCounter comes from Start.tempItem.straightCount, which
                    // generatingStraightsBundles sets to its accepted count, not from the size of
                    // linesBundle.
                    straightCounter = Start.tempItem.straightCount;
                }


                // With two or more b-splines, each one is extracted into scratch slot tempVar2,
                // and each resulting piece is offered to Storing.storingValues_SPLINE against slot
                // tempVar2+1. Accepted pieces are appended to the target slot's splines and to
                // splinesBundle row l. l therefore counts accepted pieces across all b-splines,
                // not b-splines.
                if (Start.tempArcs_STEP.tot_b_splines >= 2)
                {
                    int f = 0;
                    int l = 0;
                    XML.Running.Current_TEMP.restartTemp();
                    do
                    {
                        f++;
                        ExtractFinalVals.extractFromEntity(Start.tempArcs_STEP.b_splines_Array[f], STEP.Running.Current_FILE.object1Entities.b_spline_curve_with_knots, tempVar2, 1, true);
                        if (XML.XMLObjects.Main.tempObject[tempVar2].splinesCount > 0)
                        {
                            int i = 0;
                            do
                            {
                                i++;
                                string[] splinesArray1 = new string[5];
                                splinesArray1[0] = "";
                                splinesArray1[1] = XML.XMLObjects.Main.tempObject[tempVar2].splines[i, 1];
                                splinesArray1[2] = XML.XMLObjects.Main.tempObject[tempVar2].splines[i, 2];
                                splinesArray1[3] = XML.XMLObjects.Main.tempObject[tempVar2].splines[i, 3];
                                splinesArray1[4] = XML.XMLObjects.Main.tempObject[tempVar2].splines[i, 4];
                                Boolean okStorage = XML.ObjectsType1.Storing.storingValues_SPLINE(splinesArray1, Start.curItem_Global.viewType, curAbs, tempVar2 + 1);
                                if (okStorage)
                                {
                                    XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].splinesCount++;
                                    l++;
                                    int j = 0;
                                    do
                                    {
                                        j++;
                                        XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].splines[XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].splinesCount, j] = XML.XMLObjects.Main.tempObject[tempVar2].splines[i, j];
                                        splinesBundle[l, j] = XML.XMLObjects.Main.tempObject[tempVar2].splines[i, j];
                                    } while (j < 4);
                                    


                                }
                            } while (i < XML.XMLObjects.Main.tempObject[tempVar2].splinesCount);
                        }
                    } while (f < Start.tempArcs_STEP.tot_b_splines);
                    // If the accepted pieces fail Splines.checkSplinesAreRight, the method leaves
                    // here, before lastActionsBeforeStoringStraightsBundle and before the type
                    // reset. Pieces already appended to the target slot stay there.
                    realNoSplines = l;
                    if (realNoSplines > 0)
                    {
                        Boolean checkSplines = Splines.checkSplinesAreRight(splinesBundle, realNoSplines);
                        if (!checkSplines)
                        {
                            return;
                        }
                    }

                }



                // Line-to-spline joining for f from 2 to straightCounter: column 1 of linesBundle
                // row f must equal the last point of spline f as text, so any difference in
                // formatting blocks the match. The new straight then runs from column 2 of
                // linesBundle row f to the first point of spline f-1. Example: 8 lines and 8
                // pieces give up to 7 straights, and the row-1 check below may add an eighth.
                if (straightCounter >= 8 && straightCounter == realNoSplines)
                {
                    int j = 0;
                    string[,] straightsBundle = new string[straightCounter + 1, 3];
                    string[] straightCurLine = new string[3];
                    int f = 1;
                    do
                    {
                        f++;
                        if (linesBundle[f, 1] == splinesBundle[f, 4])
                        {
                            straightCurLine[1] = linesBundle[f, 2];
                            straightCurLine[2] = splinesBundle[f - 1, 1];
                            Boolean okBundle = XML.ObjectsType1.Storing.storingValues_STRAIGHT(straightCurLine, Start.curItem_Global.viewType, curAbs, tempVar2);
                            if (okBundle)
                            {
                                j++;
                                straightsBundle[j, 1] = linesBundle[f, 2];
                                straightsBundle[j, 2] = splinesBundle[f - 1, 1];
                                XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straightsCount++;
                                XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straights[XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straightsCount, 1] = linesBundle[f, 2];
                                XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straights[XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straightsCount, 2] = splinesBundle[f - 1, 1];
                            }


                        }
                    } while (f < straightCounter);

                    // The row-1 closing straight is added only if an earlier join succeeded. It is
                    // not offered to storingValues_STRAIGHT, and its second end is read from
                    // splinesBundle row j, the count that was just incremented.
                    if (j > 0)
                    {
                        if (linesBundle[1, 1] == splinesBundle[1, 4])
                        {
                            j++;
                            straightsBundle[j, 1] = linesBundle[1, 2];
                            straightsBundle[j, 2] = splinesBundle[j, 1];
                            XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straightsCount++;
                            XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straights[XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straightsCount, 1] = straightsBundle[j, 1];
                            XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straights[XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straightsCount, 2] = straightsBundle[j, 2];


                        }
                        areSplines = true;
                    }

                }
                else if(realNoSplines >= 2 && straightCounter == 0)
                {
                    Boolean isToCorrect = false;

                    // Special case for exactly 7 lines and exactly 2 accepted splines. The outline
                    // is rebuilt from six straights only when one spline lies entirely at or below
                    // the other. Any parse failure is swallowed by the inner catch. isToCorrect
                    // keeps whatever value it had reached, so a failure before the test falls
                    // through to the general path below.
                    if (Start.tempArcs_STEP.totLines == 7 && realNoSplines == 2 && !areSplines)
                    {
                        try
                        {
                            //Fix problems 
                            var val1 = splinesBundle[1, 1].Split(',');
                            // Each point text is split on commas, and the first two parts are
                            // parsed as numbers; a text without a comma throws inside the inner
                            // try.
                            var valA1 = Common.Functions.convertToDouble(val1[0]);
                            var valB1 = Common.Functions.convertToDouble(val1[1]);

                            val1 = splinesBundle[1, 4].Split(',');
                            var valA2 = Common.Functions.convertToDouble(val1[0]);
                            var valB2 = Common.Functions.convertToDouble(val1[1]);

                            val1 = splinesBundle[2, 1].Split(',');
                            var valA3 = Common.Functions.convertToDouble(val1[0]);
                            var valB3 = Common.Functions.convertToDouble(val1[1]);

                            val1 = splinesBundle[2, 4].Split(',');
                            var valA4 = Common.Functions.convertToDouble(val1[0]);
                            var valB4 = Common.Functions.convertToDouble(val1[1]);
                            
                            int order1 = 1;
                            int order2 = 2;

                            // order1 is the lower spline: both of its end points are at or below
                            // both ends of the other in both values. If spline 1 is instead at or
                            // above, the order is swapped. Example: spline 1 from (0,0) to (5,2)
                            // and spline 2 from (6,10) to (10,12) pass the first test, so order1
                            // is 1.
                            if (valA1 <= valA3 && valA1 <= valA4 && valB1 <= valB3 && valB1 <= valB4)
                            {
                                if (valA2 <= valA3 && valA2 <= valA4 && valB2 <= valB3 && valB2 <= valB4)
                                {
                                    isToCorrect = true;
                                }

                            }
                            else if (valA1 >= valA3 && valA1 >= valA4 && valB1 >= valB3 && valB1 >= valB4
                                && valA2 >= valA3 && valA2 >= valA4 && valB2 >= valB3 && valB2 >= valB4)
                            {
                                order1 = 2;
                                order2 = 1;
                                isToCorrect = true;
                            }
                            if (isToCorrect)
                            {
                                val1 = splinesBundle[order1, 1].Split(',');
                                valA1 = Common.Functions.convertToDouble(val1[0]);
                                valB1 = Common.Functions.convertToDouble(val1[1]);

                                val1 = splinesBundle[order1, 4].Split(',');
                                valA2 = Common.Functions.convertToDouble(val1[0]);
                                valB2 = Common.Functions.convertToDouble(val1[1]);

                                // min and max are the first and last points of the lower spline,
                                // swapped only when the first point is at or above the last in
                                // both values; a point that is lower in one value and higher in
                                // the other stays as read. Example: first (5,2) and last (0,0)
                                // give min (0,0) and max (5,2).
                                double min1 = valA1;
                                double min2 = valB1;
                                double max1 = valA2;
                                double max2 = valB2;

                                if (valA1 >= valA2 && valB1 >= valB2)
                                {
                                    min1 = valA2;
                                    min2 = valB2;
                                    max1 = valA1;
                                    max2 = valB1;
                                }

                                val1 = splinesBundle[order2, 1].Split(',');
                                valA1 = Common.Functions.convertToDouble(val1[0]);
                                valB1 = Common.Functions.convertToDouble(val1[1]);

                                val1 = splinesBundle[order2, 4].Split(',');
                                valA2 = Common.Functions.convertToDouble(val1[0]);
                                valB2 = Common.Functions.convertToDouble(val1[1]);

                                // The same ordering for the upper spline gives min3/min4 and
                                // max3/max4.
                                double min3 = valA1;
                                double min4 = valB1;
                                double max3 = valA2;
                                double max4 = valB2;

                                if (valA1 >= valA2 && valB1 >= valB2)
                                {
                                    min3 = valA2;
                                    min4 = valB2;
                                    max3 = valA1;
                                    max4 = valB1;
                                }

                                //Top closing line
                                straightCounter++;
                                // Six straights are chained: the lower spline's max to the upper
                                // spline's min, the upper spline's max to tempVals row 2, then
                                // through points built from tempVals rows 3, 4 and 6 and min2,
                                // ending at the lower spline's min. Each straight enters the
                                // target slot only if storingValues_STRAIGHT accepts it against
                                // scratch slot tempVar2. linesBundle has 8 rows here (7 lines +
                                // 1), enough for the six new rows.
                                linesBundle[straightCounter, 1] = Common.Functions.convertDoubleToString(max1) + "," + Common.Functions.convertDoubleToString(max2);
                                linesBundle[straightCounter, 2] = Common.Functions.convertDoubleToString(min3) + "," + Common.Functions.convertDoubleToString(min4);

                                string[] straightCurLine = new string[3];
                                straightCurLine[0] = "";
                                straightCurLine[1] = linesBundle[straightCounter, 1];
                                straightCurLine[2] = linesBundle[straightCounter, 2];
                                Boolean isOK = Storing.storingValues_STRAIGHT(straightCurLine, Start.curItem_Global.viewType, new double[] { Start.curItem_Global.absHeight, Start.curItem_Global.relHeight }, tempVar2);
                                if (isOK)
                                {
                                    XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straightsCount++;
                                    XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straights[XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straightsCount, 1] = linesBundle[straightCounter, 1];
                                    XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straights[XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straightsCount, 2] = linesBundle[straightCounter, 2];
                                }

                                //2. Opening line 1
                                straightCounter++;
                                linesBundle[straightCounter, 1] = Common.Functions.convertDoubleToString(max3) + "," + Common.Functions.convertDoubleToString(max4);
                                // Start.tempItem.tempVals is read as it stands.
                                // generatingStraightsBundles, which fills it with one scaled point
                                // per line, does not run on this 7-line path, so its rows 2, 3, 4
                                // and 6 must already exist from whatever set them.
                                linesBundle[straightCounter, 2] = Common.Functions.convertDoubleToString(Common.Start.tempItem.tempVals[2, 1]) + "," + Common.Functions.convertDoubleToString(Common.Start.tempItem.tempVals[2, 2]);

                                straightCurLine = new string[3];
                                straightCurLine[0] = "";
                                straightCurLine[1] = linesBundle[straightCounter, 1];
                                straightCurLine[2] = linesBundle[straightCounter, 2];
                                isOK = Storing.storingValues_STRAIGHT(straightCurLine, Start.curItem_Global.viewType, new double[] { Start.curItem_Global.absHeight, Start.curItem_Global.relHeight }, tempVar2);
                                if (isOK)
                                {
                                    XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straightsCount++;
                                    XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straights[XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straightsCount, 1] = linesBundle[straightCounter, 1];
                                    XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straights[XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straightsCount, 2] = linesBundle[straightCounter, 2];
                                }

                                //3. Linking line 1
                                straightCounter++;
                                // Each linking line starts at the end of the previous linesBundle
                                // row, so the chain stays connected even when the storing check
                                // rejected the previous piece.
                                linesBundle[straightCounter, 1] = linesBundle[straightCounter - 1, 2];
                                linesBundle[straightCounter, 2] = Common.Functions.convertDoubleToString(Common.Start.tempItem.tempVals[3, 1]) + "," + Common.Functions.convertDoubleToString(Common.Start.tempItem.tempVals[4, 2]);
                                straightCurLine = new string[3];
                                straightCurLine[0] = "";
                                straightCurLine[1] = linesBundle[straightCounter, 1];
                                straightCurLine[2] = linesBundle[straightCounter, 2];
                                isOK = Storing.storingValues_STRAIGHT(straightCurLine, Start.curItem_Global.viewType, new double[] { Start.curItem_Global.absHeight, Start.curItem_Global.relHeight }, tempVar2);
                                if (isOK)
                                {
                                    XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straightsCount++;
                                    XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straights[XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straightsCount, 1] = linesBundle[straightCounter, 1];
                                    XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straights[XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straightsCount, 2] = linesBundle[straightCounter, 2];
                                }

                                //4. Linking line 2
                                straightCounter++;
                                linesBundle[straightCounter, 1] = linesBundle[straightCounter - 1, 2];
                                linesBundle[straightCounter, 2] = Common.Functions.convertDoubleToString(Common.Start.tempItem.tempVals[6, 1]) + "," + Common.Functions.convertDoubleToString(Common.Start.tempItem.tempVals[4, 2]);
                                straightCurLine = new string[3];
                                straightCurLine[0] = "";
                                straightCurLine[1] = linesBundle[straightCounter, 1];
                                straightCurLine[2] = linesBundle[straightCounter, 2];
                                isOK = Storing.storingValues_STRAIGHT(straightCurLine, Start.curItem_Global.viewType, new double[] { Start.curItem_Global.absHeight, Start.curItem_Global.relHeight }, tempVar2);
                                if (isOK)
                                {
                                    XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straightsCount++;
                                    XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straights[XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straightsCount, 1] = linesBundle[straightCounter, 1];
                                    XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straights[XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straightsCount, 2] = linesBundle[straightCounter, 2];
                                }

                                //5. Linking line 3
                                straightCounter++;
                                linesBundle[straightCounter, 1] = linesBundle[straightCounter - 1, 2];
                                linesBundle[straightCounter, 2] = Common.Functions.convertDoubleToString(Common.Start.tempItem.tempVals[6, 1]) + "," + Common.Functions.convertDoubleToString(min2);
                                straightCurLine = new string[3];
                                straightCurLine[0] = "";
                                straightCurLine[1] = linesBundle[straightCounter, 1];
                                straightCurLine[2] = linesBundle[straightCounter, 2];
                                isOK = Storing.storingValues_STRAIGHT(straightCurLine, Start.curItem_Global.viewType, new double[] { Start.curItem_Global.absHeight, Start.curItem_Global.relHeight }, tempVar2);
                                if (isOK)
                                {
                                    XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straightsCount++;
                                    XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straights[XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straightsCount, 1] = linesBundle[straightCounter, 1];
                                    XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straights[XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straightsCount, 2] = linesBundle[straightCounter, 2];
                                }


                                //6. Linking line 4

                                straightCounter++;
                                linesBundle[straightCounter, 1] = linesBundle[straightCounter - 1, 2];
                                linesBundle[straightCounter, 2] = Common.Functions.convertDoubleToString(min1) + "," + Common.Functions.convertDoubleToString(min2);
                                straightCurLine = new string[3];
                                straightCurLine[0] = "";
                                straightCurLine[1] = linesBundle[straightCounter, 1];
                                straightCurLine[2] = linesBundle[straightCounter, 2];
                                isOK = Storing.storingValues_STRAIGHT(straightCurLine, Start.curItem_Global.viewType, new double[] { Start.curItem_Global.absHeight, Start.curItem_Global.relHeight }, tempVar2);
                                if (isOK)
                                {
                                    XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straightsCount++;
                                    XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straights[XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straightsCount, 1] = linesBundle[straightCounter, 1];
                                    XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straights[XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straightsCount, 2] = linesBundle[straightCounter, 2];
                                }


                            }
                        }
                        catch
                        {

                        }

                    }
                    // General gap-closing path, also reached when the seven-line case did not
                    // confirm the stacked layout. isInverted decides which end points of
                    // neighbouring splines the closing straights join.
                    if (!isToCorrect)
                    {
                        Boolean isInverted = false;

                        var val1 = splinesBundle[1, 1].Split(',');
                        var spline1 = new double[3];
                        spline1[1] = Common.Functions.convertToDouble(val1[0].Trim());
                        spline1[2] = Common.Functions.convertToDouble(val1[1].Trim());

                        var splinev2 = splinesBundle[1, 2].Split(',');
                        var spline2 = new double[3];
                        spline2[1] = Common.Functions.convertToDouble(splinev2[0].Trim());
                        spline2[2] = Common.Functions.convertToDouble(splinev2[1].Trim());


                        var splinev3 = splinesBundle[1, 3].Split(',');
                        var spline3 = new double[3];
                        spline3[1] = Common.Functions.convertToDouble(splinev3[0].Trim());
                        spline3[2] = Common.Functions.convertToDouble(splinev3[1].Trim());


                        var splinev4 = splinesBundle[1, 4].Split(',');
                        var spline4 = new double[3];
                        spline4[1] = Common.Functions.convertToDouble(splinev4[0].Trim());
                        spline4[2] = Common.Functions.convertToDouble(splinev4[1].Trim());


                        // With exactly 4 splines, the first spline counts as inverted when the
                        // absolute first values of its points 1 and 2 agree within 0.1% while
                        // their absolute second values differ; with more than 4 the tolerance is
                        // 0.001%. Example: 10.000 against 10.005 passes the 4-spline test, since
                        // 10.005 × 0.999 ≈ 9.995 and 10.005 × 1.001 ≈ 10.015. It fails the
                        // stricter test, since 10.005 × 0.99999 ≈ 10.0049 is above 10.000.
                        if (realNoSplines==4 && (Math.Abs(spline1[1]) <= Math.Abs(spline2[1]) * 1.001 && Math.Abs(spline1[1]) >= Math.Abs(spline2[1]) * 0.999 && Math.Abs(spline1[2]) != Math.Abs(spline2[2])))
                        {
                            isInverted = true;
                        }
                        else if (realNoSplines > 4 && (Math.Abs(spline1[1]) <= Math.Abs(spline2[1]) * 1.00001 && Math.Abs(spline1[1]) >= Math.Abs(spline2[1]) * 0.99999 && Math.Abs(spline1[2]) != Math.Abs(spline2[2])))
                        {
                            isInverted = true;
                        }
                        else if (splinesBundle.GetLength(0) >= 5 && splinesBundle[3, 1] != null && splinesBundle[4, 1] != null)
                        {
                            //In case rectangular with half etc
                            var xval1 = splinesBundle[2, 1].Split(',');
                            // Fallback test, tried when neither tolerance test matched and rows 3
                            // and 4 of splinesBundle are filled. It compares exact values taken
                            // from splines 1 to 4, so only exactly matching coordinates trigger
                            // it.
                            var x1 = Common.Functions.convertToDouble(xval1[0].Trim());
                            var y1 = Common.Functions.convertToDouble(xval1[1].Trim());

                            var xval2 = splinesBundle[2, 2].Split(',');
                            var x2 = Common.Functions.convertToDouble(xval2[0].Trim());
                            var y2 = Common.Functions.convertToDouble(xval2[1].Trim());

                            var xval3 = splinesBundle[2, 3].Split(',');
                            var x3 = Common.Functions.convertToDouble(xval3[0].Trim());
                            var y3 = Common.Functions.convertToDouble(xval3[1].Trim());


                            var xval1b = splinesBundle[3, 1].Split(',');
                            var y1b = Common.Functions.convertToDouble(xval1b[1].Trim());

                            var xval4b = splinesBundle[3, 4].Split(',');
                            var x4b = Common.Functions.convertToDouble(xval4b[0].Trim());
                            var y4b = Common.Functions.convertToDouble(xval4b[1].Trim());


                            var xval1c = splinesBundle[4, 1].Split(',');
                            var x1c = Common.Functions.convertToDouble(xval1c[0].Trim());
                            var y1c = Common.Functions.convertToDouble(xval1c[1].Trim());


                            var xval4c = splinesBundle[4, 4].Split(',');
                            var x4c = Common.Functions.convertToDouble(xval4c[0].Trim());
                            var y4c = Common.Functions.convertToDouble(xval4c[1].Trim());

                            // Inverted when spline 3's first point and spline 4's last point share
                            // their second value, spline 3's last and spline 4's first do too,
                            // spline 1's second point has the same second value as spline 2's
                            // third point (y3), and x1 and x2 are below y3 while x3 is above it.
                            if (y1b == y4c && y4b == y1c && spline2[2] == y3 && x1 < y3 && x2 < y3 && x3 > y3)
                            { //Inverted case
                                isInverted = true;
                            }

                        }


                        // Gap closing: for each neighbouring pair j-1, j, with j from 2 to
                        // realNoSplines, whose joint texts differ, a straight is proposed from the
                        // last point of spline j-1 to the first point of spline j. When inverted,
                        // it runs from the first point of j-1 to the last point of j instead.
                        // Accepted straights go to the local 100-row list and to the target slot.
                        // Example: 4 splines with a gap at every joint give 3 candidates, plus the
                        // wrap-around below.
                        string[,] straightsBundle = new string[100, 3];
                        string[] straightCurLine = new string[3];
                        var futureStraight = 0;
                        int j = 1;
                        do
                        {
                            j++;
                            if (splinesBundle[j - 1, 4] != splinesBundle[j, 1])
                            {
                                if (isInverted)
                                {
                                    straightCurLine[1] = splinesBundle[j - 1, 1];
                                    straightCurLine[2] = splinesBundle[j, 4];
                                }
                                else
                                {
                                    straightCurLine[1] = splinesBundle[j - 1, 4];
                                    straightCurLine[2] = splinesBundle[j, 1];
                                }
                                Boolean okBundle = Storing.storingValues_STRAIGHT(straightCurLine, Start.curItem_Global.viewType, curAbs, tempVar2);
                                if (okBundle)
                                {
                                    futureStraight++;
                                    straightsBundle[futureStraight, 1] = straightCurLine[1];
                                    straightsBundle[futureStraight, 2] = straightCurLine[2];
                                    XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straightsCount++;
                                    XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straights[XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straightsCount, 1] = straightsBundle[futureStraight, 1];
                                    XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straights[XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straightsCount, 2] = straightsBundle[futureStraight, 2];

                                }

                            }
                        } while (j < realNoSplines);

                        // The wrap-around straight from the last spline back to the first is
                        // proposed only if at least one gap straight was accepted and the last and
                        // first joint texts differ.
                        if (futureStraight > 0 && splinesBundle[realNoSplines, 4] != splinesBundle[1, 1])
                        {
                            if (isInverted)
                            {
                                straightCurLine[1] = splinesBundle[realNoSplines, 1];
                                straightCurLine[2] = splinesBundle[1, 4];
                            }
                            else
                            {
                                straightCurLine[1] = splinesBundle[realNoSplines, 4];
                                straightCurLine[2] = splinesBundle[1, 1];
                            }
                            Boolean okBundle = Storing.storingValues_STRAIGHT(straightCurLine, Start.curItem_Global.viewType, curAbs, tempVar2);
                            if (okBundle)
                            {
                                futureStraight++;
                                straightsBundle[futureStraight, 1] = straightCurLine[1];
                                straightsBundle[futureStraight, 2] = straightCurLine[2];
                                XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straightsCount++;
                                XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straights[XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straightsCount, 1] = straightsBundle[futureStraight, 1];
                                XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straights[XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straightsCount, 2] = straightsBundle[futureStraight, 2];

                            }
                        }

                        //Check if there are similar objects repeated
                        if (futureStraight > 1)
                        {
                            // Local de-duplication: row 1 is kept, and each later row is dropped
                            // if twoStraightsAreSimilar at 0.985 matches it with any other row,
                            // earlier or later. Example: if rows 2 and 3 match each other, both
                            // are dropped; a row that matches only row 1 is dropped and row 1
                            // stays. Only the local list used for the extent is rebuilt; straights
                            // already appended to the target slot are not removed here.
                            var noAccepted = 0;
                            var straightsBundle2 = new string[futureStraight + 1, 3];

                            j = 1;

                            noAccepted = 1;
                            straightsBundle2[noAccepted, 1] = straightsBundle[j, 1];
                            straightsBundle2[noAccepted, 2] = straightsBundle[j, 2];

                            do
                            {
                                j++;
                                Boolean accepted = true;
                                var k = 0;
                                do
                                {
                                    k++;
                                    if (j != k)
                                    {
                                        straightCurLine = new string[3];

                                        straightCurLine[0] = "";
                                        straightCurLine[1] = straightsBundle[j, 1];
                                        straightCurLine[2] = straightsBundle[j, 2];

                                        string[] straight_1 = straightCurLine;

                                        straightCurLine = new string[3];
                                        straightCurLine[0] = "";
                                        straightCurLine[1] = straightsBundle[k, 1];
                                        straightCurLine[2] = straightsBundle[k, 2];

                                        string[] straight_2 = straightCurLine;

                                        if (XML.ObjectsType1.Similarity.twoStraightsAreSimilar(straight_1, straight_2, 0.985))
                                        {
                                            accepted = false;
                                            break;
                                        }
                                    }
                                } while (k < futureStraight);
                                if (accepted)
                                {
                                    noAccepted++;
                                    straightsBundle2[noAccepted, 1] = straightsBundle[j, 1];
                                    straightsBundle2[noAccepted, 2] = straightsBundle[j, 2];
                                }

                            } while (j < futureStraight);
                            futureStraight = noAccepted;
                            // Rebuilt with noAccepted+1 rows and 5 columns, then refilled from
                            // straightsBundle2.
                            straightsBundle = new string[(noAccepted) + 1, 5];

                            if (noAccepted > 0)
                            {
                                j = 0;
                                do
                                {
                                    j++;
                                    straightsBundle[j, 1] = straightsBundle2[j, 1];
                                    straightsBundle[j, 2] = straightsBundle2[j, 2];
                                } while (j < noAccepted);
                            }

                        }

                        //In the case of rectangular ones, double check
                        Boolean isRectangular = false;
                        // Rectangular retry: with exactly 4 splines and fewer than 2 straights
                        // left after de-duplication, the joins are redone with isInverted flipped.
                        if (realNoSplines == 4 && futureStraight < 2)
                        {
                            isRectangular = true;
                        }


                        if (isRectangular)
                        {
                            if (futureStraight == 1)
                            {
                                // With exactly one straight found, straightsCount is lowered by
                                // one and the row at the new count is set to null before the
                                // retry; with none found, nothing is removed.
                                XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straightsCount--;
                                XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straights[XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straightsCount, 1] = null;
                                XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straights[XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straightsCount, 2] = null;

                            }

                            if (isInverted)
                            {
                                isInverted = false;
                            }
                            else { isInverted = true; }

                            // Same join loop and wrap-around as above, run again with the flipped
                            // orientation; its straights are appended to the target slot after the
                            // rows already there.
                            straightsBundle = new string[100, 3];
                            straightCurLine = new string[3];
                            futureStraight = 0;
                            j = 1;
                            do
                            {
                                j++;
                                if (splinesBundle[j - 1, 4] != splinesBundle[j, 1])
                                {
                                    if (isInverted)
                                    {
                                        straightCurLine[1] = splinesBundle[j - 1, 1];
                                        straightCurLine[2] = splinesBundle[j, 4];
                                    }
                                    else
                                    {
                                        straightCurLine[1] = splinesBundle[j - 1, 4];
                                        straightCurLine[2] = splinesBundle[j, 1];
                                    }
                                    Boolean okBundle = Storing.storingValues_STRAIGHT(straightCurLine, Start.curItem_Global.viewType, curAbs, tempVar2);
                                    if (okBundle)
                                    {
                                        futureStraight++;
                                        straightsBundle[futureStraight, 1] = straightCurLine[1];
                                        straightsBundle[futureStraight, 2] = straightCurLine[2];
                                        XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straightsCount++;
                                        XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straights[XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straightsCount, 1] = straightsBundle[futureStraight, 1];
                                        XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straights[XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straightsCount, 2] = straightsBundle[futureStraight, 2];

                                    }

                                }
                            } while (j < realNoSplines);

                            if (futureStraight > 0 && splinesBundle[realNoSplines, 4] != splinesBundle[1, 1])
                            {
                                if (isInverted)
                                {
                                    straightCurLine[1] = splinesBundle[realNoSplines, 1];
                                    straightCurLine[2] = splinesBundle[1, 4];
                                }
                                else
                                {
                                    straightCurLine[1] = splinesBundle[realNoSplines, 4];
                                    straightCurLine[2] = splinesBundle[1, 1];
                                }
                                Boolean okBundle = Storing.storingValues_STRAIGHT(straightCurLine, Start.curItem_Global.viewType, curAbs, tempVar2);
                                if (okBundle)
                                {
                                    futureStraight++;
                                    straightsBundle[futureStraight, 1] = straightCurLine[1];
                                    straightsBundle[futureStraight, 2] = straightCurLine[2];
                                    XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straightsCount++;
                                    XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straights[XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straightsCount, 1] = straightsBundle[futureStraight, 1];
                                    XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straights[XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straightsCount, 2] = straightsBundle[futureStraight, 2];

                                }


                            }
                        }

                        // Each local straight's end texts are parsed by valsInStraightString, and
                        // elements 1 and 2 of each end go to straightCompound 1/3 and 2/4. The
                        // pairs are sorted so that 1 ≤ 2 and 3 ≤ 4, and updatingMaxMin folds them
                        // into restricts. Example: ends (5,1) and (2,4) give 2, 5, 1, 4.
                        if (futureStraight > 0)
                        {
                            var cc = 0;
                            do
                            {
                                cc++;

                                var xvs = Common.Functions.valsInStraightString(straightsBundle[cc, 1]);
                                straightCompound[1] = xvs[1];
                                straightCompound[3] = xvs[2];
                                xvs = Common.Functions.valsInStraightString(straightsBundle[cc, 2]);
                                straightCompound[2] = xvs[1];
                                straightCompound[4] = xvs[2];

                                //make the min values first
                                double quickVar = 0;
                                if (straightCompound[1] > straightCompound[2])
                                {
                                    quickVar = straightCompound[1];
                                    straightCompound[1] = straightCompound[2];
                                    straightCompound[2] = quickVar;
                                }
                                if (straightCompound[3] > straightCompound[4])
                                {
                                    quickVar = straightCompound[3];
                                    straightCompound[3] = straightCompound[4];
                                    straightCompound[4] = quickVar;
                                }

                                restricts = Common.Functions.updatingMaxMin(straightCompound, restricts);


                            } while (cc < futureStraight);
                        }
                    }

                }

                // Storing runs on every path that reaches this point, including when none of the
                // cases above applied; its return value is ignored.
                lastActionsBeforeStoringStraightsBundle(XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed, false);

                //Reset XMLObjectType2
                Start.curItem_Global.XMLObjectType2 = Variables.XMLObjectType2.undefined;

            }
            catch { }
        }


        /// <summary>
        /// Turns the line entities listed in linesArray2 into straights. Each line's first
        /// referenced point, scaled by unitsConversionFactor and rounded to 6 decimals, becomes one
        /// point. Pairs of points form straights that are offered to storingValues_STRAIGHT against
        /// slot tempVar, and accepted ones are appended to slot
        /// curFile_XML.straightsBundleTempVarUsed. The points are left in Start.tempItem.tempVals
        /// and the count in Start.tempItem.straightCount, and the returned array holds the accepted
        /// straights in rows 1 to that count.
        /// </summary>
        public static string[,] generatingStraightsBundles(string[] linesArray2, int totLines, int tempVar)
        {
            // Slot tempVar is cleared and set to two points per straight and four per spline
            // before it is used as the check slot.
            XML.Running.Current_OBJECT.restart(tempVar);
            XML.XMLObjects.Main.tempObject[tempVar].straightPoints = 2;
            XML.XMLObjects.Main.tempObject[tempVar].splinePoints = 4;
            Start.tempItem.tempVals = new double[totLines+1, 3];

            string[] curLineSplit2 = new string[10];

            double[,] tempStraightCoords = new double[totLines + 1, 3];
            string[,] straightsBundle = new string[totLines + 1, 8];
            double[] curAbs = new double[2];
            curAbs[0] = -1111.0;
            curAbs[1] = -1111.0;

            // Sized from Start.tempArcs_STEP.totLines rather than the totLines argument, so the
            // two must agree or rows may run out.
            string[,] buildingStraightsBundle = new string[Start.tempArcs_STEP.totLines + 1, 3];
            int straightCounter = 0;
            int j = 0;

            string curInLine = "";
            string[,] curLine3;
            string curLine;
            string[,] curLine4;
            // Runs once per line from 1 to totLines; being a do-while, it reads row 1 even when
            // totLines is 0. Each line's references give a point entity at row 1, column 1 and a
            // second entity at row 1, column 2, whose own first reference is read as well.
            do
            {
                j++;

                curInLine = linesArray2[j];
                curLine3 = STEP.Reading.ParsingCommon.extractReferences(curInLine, 0);

                curLine = STEP.Functions.readLine(Convert.ToInt32(curLine3[1, 1]), true);
                curLine4 = STEP.Reading.ParsingCommon.extractValues(curLine, 0);

                // Coordinates are multiplied by the file's unitsConversionFactor and rounded to 6
                // decimals; for example, 12.5 with a factor of 10 gives 125.0.
                tempStraightCoords[j, 1] = Math.Round(Common.Functions.convertToDouble(curLine4[1, 1]) * STEP.Main.curFile_STEP.unitsConversionFactor, 6);
                tempStraightCoords[j, 2] = Math.Round(Common.Functions.convertToDouble(curLine4[1, 2]) * STEP.Main.curFile_STEP.unitsConversionFactor, 6);

                curLineSplit2[1] = Common.Functions.convertDoubleToString(tempStraightCoords[j, 1]) + "," + Common.Functions.convertDoubleToString(tempStraightCoords[j, 2]);
                // The third coordinate and the values reached through the second reference go only
                // to the local straightsBundle, which is not returned, and to curLineSplit2, which
                // the pairing loop below overwrites.
                straightsBundle[j, 3] = Common.Functions.convertDoubleToString(Math.Round(Common.Functions.convertToDouble(curLine4[1, 3]) * STEP.Main.curFile_STEP.unitsConversionFactor, 6));


                curLine = STEP.Functions.readLine(Convert.ToInt32(curLine3[1, 2]), true);
                curLine3 = STEP.Reading.ParsingCommon.extractReferences(curLine, 0);

                curLine = STEP.Functions.readLine(Convert.ToInt32(curLine3[1, 1]), true);
                curLine4 = STEP.Reading.ParsingCommon.extractValues(curLine, 0);

                straightsBundle[j, 4] = Common.Functions.convertDoubleToString(Math.Round(Common.Functions.convertToDouble(curLine4[1, 1]) * STEP.Main.curFile_STEP.unitsConversionFactor, 6));
                straightsBundle[j, 5] = Common.Functions.convertDoubleToString(Math.Round(Common.Functions.convertToDouble(curLine4[1, 2]) * STEP.Main.curFile_STEP.unitsConversionFactor, 6));

                curLineSplit2[2] = straightsBundle[j, 4] + "," + straightsBundle[j, 5];
                straightsBundle[j, 6] = Common.Functions.convertDoubleToString(Math.Round(Common.Functions.convertToDouble(curLine4[1, 3]) * STEP.Main.curFile_STEP.unitsConversionFactor, 6));

            } while (j < totLines);
            
            // The array allocated for tempVals at the start is replaced by tempStraightCoords,
            // with rows 1 to totLines and columns 1 and 2.
            Start.tempItem.tempVals = tempStraightCoords;


            string firstStraight = "";
            // With 4 or more lines, points are taken two at a time: point j becomes end 2 and
            // point j+1 end 1, and j then moves on by 2. Example: 8 lines give the pairs (2,1),
            // (4,3), (6,5) and (8,7) as (end 1, end 2), i.e. four candidates. With an odd count,
            // the last point is paired with firstStraight.
            if (Start.tempArcs_STEP.totLines >= 4)
            {
                j = 0;
                do
                {
                    j++;
                    curLineSplit2[2] = Common.Functions.convertDoubleToString(tempStraightCoords[j, 1]) + "," + Common.Functions.convertDoubleToString(tempStraightCoords[j, 2]);
                    if (j < Start.tempArcs_STEP.totLines)
                    {
                        j++;
                        curLineSplit2[1] = Common.Functions.convertDoubleToString(tempStraightCoords[j, 1]) + "," + Common.Functions.convertDoubleToString(tempStraightCoords[j, 2]);
                    }
                    else
                    {
                        curLineSplit2[1] = firstStraight;
                    }

                    // The check runs against slot tempVar, but accepted straights are appended to
                    // the slot named in curFile_XML.straightsBundleTempVarUsed, which the caller
                    // sets beforehand.
                    Boolean okBundle = Storing.storingValues_STRAIGHT(curLineSplit2, Start.curItem_Global.viewType, curAbs, tempVar);
                    if (okBundle)
                    {
                        straightCounter++;
                        buildingStraightsBundle[straightCounter, 1] = curLineSplit2[1];
                        buildingStraightsBundle[straightCounter, 2] = curLineSplit2[2];
                        XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straightsCount++;
                        XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straights[XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straightsCount, 1] = buildingStraightsBundle[straightCounter, 1];
                        XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straights[XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straightsCount, 2] = buildingStraightsBundle[straightCounter, 2];
                    }
                    // firstStraight is assigned only when j is still 1 after the pairing step,
                    // that is, only when that step did not advance j.
                    if (j == 1)
                    {
                        firstStraight = curLineSplit2[1];
                    }


                } while (j < Start.tempArcs_STEP.totLines);
            }
            else if (Start.tempArcs_STEP.totLines == 3)
            {
                // Three lines form a closed triangle: points 1→2, 2→3, then 3→1. These point texts
                // are built by concatenating doubles directly, so they use the default double
                // formatting rather than convertDoubleToString.
                Boolean okBundle = false;
                string[] OKPoints = new string[4];
                OKPoints[1] = tempStraightCoords[1, 1] + "," + tempStraightCoords[1, 2];
                OKPoints[2] = tempStraightCoords[2, 1] + "," + tempStraightCoords[2, 2];
                OKPoints[3] = tempStraightCoords[3, 1] + "," + tempStraightCoords[3, 2];
                int straightCount = 0;
                do
                {
                    straightCount++;
                    curLineSplit2[1] = OKPoints[straightCount];
                    curLineSplit2[2] = OKPoints[straightCount + 1];
                    okBundle = Storing.storingValues_STRAIGHT(curLineSplit2, Start.curItem_Global.viewType, curAbs, tempVar);
                    if (okBundle)
                    {
                        straightCounter++;
                        buildingStraightsBundle[straightCounter, 1] = curLineSplit2[1];
                        buildingStraightsBundle[straightCounter, 2] = curLineSplit2[2];
                        XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straightsCount++;
                        XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straights[XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straightsCount, 1] = buildingStraightsBundle[straightCounter, 1];
                        XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straights[XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straightsCount, 2] = buildingStraightsBundle[straightCounter, 2];
                    }

                } while (straightCount < 2);

                curLineSplit2[1] = OKPoints[3];
                curLineSplit2[2] = OKPoints[1];

                okBundle = Storing.storingValues_STRAIGHT(curLineSplit2, Start.curItem_Global.viewType, curAbs, tempVar);
                if (okBundle)
                {
                    straightCounter++;
                    buildingStraightsBundle[straightCounter, 1] = curLineSplit2[1];
                    buildingStraightsBundle[straightCounter, 2] = curLineSplit2[2];
                    XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straightsCount++;
                    XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straights[XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straightsCount, 1] = buildingStraightsBundle[straightCounter, 1];
                    XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straights[XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed].straightsCount, 2] = buildingStraightsBundle[straightCounter, 2];
                }
            }

            // Callers read the accepted count from here; straightsBundlesFromBundles compares it
            // with its accepted spline count.
            Start.tempItem.straightCount = straightCounter;
            return buildingStraightsBundle;
        }

        //Miscelaneous helper related methods

        public static Boolean lastActionsBeforeStoringStraightsBundle(int curTempVar, Boolean doItNoMatterWhat)
        {

            // Last step before the straights bundle in slot curTempVar becomes an XML object. It
            // clears a lone straight in spline-heavy bundles, may hand a straight-free spline
            // bundle to StraightsBundles.circleFromSplinesBundle, and nulls straights and splines
            // that fail their basic check or repeat another. It collects the extent into maxMin
            // and then stores through StraightsBundles.storingValues_STRAIGHTSBUNDLE. When that
            // reports changes and names an existing object, the existing object's height may be
            // changed instead. The result is false only when the circle conversion succeeds.
            var result = true;

            try
            {
                //Define maxMin, etc
                double[] maxMin = new double[5];
                // Indices 1 to 4 are seeded with -1111.0 and widened by maxMinFromString for each
                // kept element; the array becomes the slot's maxMin when the object is created.
                maxMin[1] = -1111.0;
                maxMin[2] = -1111.0;
                maxMin[3] = -1111.0;
                maxMin[4] = -1111.0;

                int straightCount = 0;
                int splineCount = 0;


                int[] validCounts = XML.XMLObjects.Functions.validElementsInObject2(curTempVar, Variables.XMLObjectType2.straightsbundle);
                // One straight with 20 or more splines: every straight row from 1 to
                // straightsCount is nulled, and straightsCount itself is left unchanged. The
                // do-while nulls row 1 even when straightsCount is 0.
                if (validCounts[1] == 1 && validCounts[2] >= 20)
                {
                    int i = 0;
                    do
                    {
                        i++;
                        XML.XMLObjects.Main.tempObject[curTempVar].straights[i, 1] = null;
                        XML.XMLObjects.Main.tempObject[curTempVar].straights[i, 2] = null;
                    } while (i < XML.XMLObjects.Main.tempObject[curTempVar].straightsCount);

                }

                // No straights and 20 or more splines: if StraightsBundles.circleFromSplinesBundle
                // accepts the slot, nothing is stored here and false is returned.
                if (validCounts[1] == 0 && validCounts[2] >= 20)
                {
                    if (StraightsBundles.circleFromSplinesBundle(curTempVar))
                    {
                        return false;
                    }
                }

                // Straights are filtered and measured only when there are at least two; a single
                // straight is left as is and adds nothing to maxMin or straightCount. A straight
                // failing Straights.basicCheck_STRAIGHTS is nulled, and continue in a do-while
                // jumps to the loop test, so i still advances.
                if (XML.XMLObjects.Main.tempObject[curTempVar].straightsCount > 1) //No repeat 
                {
                    var i = 0;
                    do
                    {
                        i++;
                        Boolean noChange = Straights.basicCheck_STRAIGHTS(curTempVar, i);
                        if (!noChange)
                        {
                            XML.XMLObjects.Main.tempObject[curTempVar].straights[i, 1] = null;
                            XML.XMLObjects.Main.tempObject[curTempVar].straights[i, 2] = null;
                            continue;
                        }
                        else if (XML.XMLObjects.Main.tempObject[curTempVar].straights[i, 1] != null && XML.XMLObjects.Main.tempObject[curTempVar].straights[i, 2] != null)
                        {
                            var ii = 0;
                            do
                            {
                                ii++;
                                // For each kept straight i, the first other non-null straight that
                                // is similar at 0.985 is nulled and the search stops; null rows
                                // are skipped. Straight i itself is kept, counted and added to
                                // maxMin.
                                if (i != ii)
                                {
                                    if (XML.XMLObjects.Main.tempObject[curTempVar].straights[ii, 1] == null
                                        || XML.XMLObjects.Main.tempObject[curTempVar].straights[ii, 2] == null)
                                    {
                                        noChange = false;
                                        continue;
                                    }

                                    Boolean accepted = (XML.ObjectsType1.Similarity.twoStraightsAreSimilar(new string[] { "", XML.XMLObjects.Main.tempObject[curTempVar].straights[i, 1], XML.XMLObjects.Main.tempObject[curTempVar].straights[i, 2] },
                                        new string[] { "", XML.XMLObjects.Main.tempObject[curTempVar].straights[ii, 1], XML.XMLObjects.Main.tempObject[curTempVar].straights[ii, 2] }, 0.985));

                                    if (accepted)
                                    {
                                        noChange = false;
                                        XML.XMLObjects.Main.tempObject[curTempVar].straights[ii, 1] = null;
                                        XML.XMLObjects.Main.tempObject[curTempVar].straights[ii, 2] = null;
                                        break;
                                    }
                                }
                            } while (ii < XML.XMLObjects.Main.tempObject[curTempVar].straightsCount);
                            straightCount++;
                            maxMin = Common.Functions.maxMinFromString(XML.XMLObjects.Main.tempObject[curTempVar].straights[i, 1], maxMin);
                            maxMin = Common.Functions.maxMinFromString(XML.XMLObjects.Main.tempObject[curTempVar].straights[i, 2], maxMin);
                        }

                    } while (i < XML.XMLObjects.Main.tempObject[curTempVar].straightsCount);
                }




                if (XML.XMLObjects.Main.tempObject[curTempVar].splinesCount > 1) //No repetition 
                {
                    var i = 0;
                    do
                    {

                        i++;

                        // Splines follow the same pattern with basicCheck_SPLINES and
                        // twoSplinesAreSimilar at 0.99999, again only when there are at least two.
                        // A spline needs all four points non-null, and each kept spline adds all
                        // four points to maxMin.
                        Boolean noChange = Splines.basicCheck_SPLINES(curTempVar, i, 0.99999);
                        if (!noChange)
                        {
                            XML.XMLObjects.Main.tempObject[curTempVar].splines[i, 1] = null;
                            XML.XMLObjects.Main.tempObject[curTempVar].splines[i, 2] = null;
                            XML.XMLObjects.Main.tempObject[curTempVar].splines[i, 3] = null;
                            XML.XMLObjects.Main.tempObject[curTempVar].splines[i, 4] = null;
                            continue;
                        }

                        else if (XML.XMLObjects.Main.tempObject[curTempVar].splines[i, 1] != null && XML.XMLObjects.Main.tempObject[curTempVar].splines[i, 2] != null
                            && XML.XMLObjects.Main.tempObject[curTempVar].splines[i, 3] != null && XML.XMLObjects.Main.tempObject[curTempVar].splines[i, 4] != null)
                        {
                            string[] splineCurLog = new string[5];
                            int j = 0;
                            do
                            {
                                j++;
                                splineCurLog[j] = XML.XMLObjects.Main.tempObject[curTempVar].splines[i, j];
                            } while (j < 4);

                            var ii = 0;
                            do
                            {
                                ii++;
                                if (i != ii && XML.XMLObjects.Main.tempObject[curTempVar].splines[ii, 1] != null && XML.XMLObjects.Main.tempObject[curTempVar].splines[ii, 2] != null
                                    && XML.XMLObjects.Main.tempObject[curTempVar].splines[ii, 3] != null && XML.XMLObjects.Main.tempObject[curTempVar].splines[ii, 4] != null)
                                {
                                    string[] splineCurLog2 = new string[5];
                                    j = 0;
                                    do
                                    {
                                        j++;
                                        splineCurLog2[j] = XML.XMLObjects.Main.tempObject[curTempVar].splines[ii, j];
                                    } while (j < 4);

                                    if (XML.ObjectsType1.Similarity.twoSplinesAreSimilar(splineCurLog, splineCurLog2, 0.99999))
                                    {
                                        XML.XMLObjects.Main.tempObject[curTempVar].splines[ii, 1] = null;
                                        XML.XMLObjects.Main.tempObject[curTempVar].splines[ii, 2] = null;
                                        XML.XMLObjects.Main.tempObject[curTempVar].splines[ii, 3] = null;
                                        XML.XMLObjects.Main.tempObject[curTempVar].splines[ii, 4] = null;
                                        break;
                                    }
                                }

                            } while (ii < XML.XMLObjects.Main.tempObject[curTempVar].splinesCount);

                            maxMin = Common.Functions.maxMinFromString(XML.XMLObjects.Main.tempObject[curTempVar].splines[i, 1], maxMin);
                            maxMin = Common.Functions.maxMinFromString(XML.XMLObjects.Main.tempObject[curTempVar].splines[i, 2], maxMin);
                            maxMin = Common.Functions.maxMinFromString(XML.XMLObjects.Main.tempObject[curTempVar].splines[i, 3], maxMin);
                            maxMin = Common.Functions.maxMinFromString(XML.XMLObjects.Main.tempObject[curTempVar].splines[i, 4], maxMin);

                            splineCount++;

                        }

                    } while (i < XML.XMLObjects.Main.tempObject[curTempVar].splinesCount);
                }


                // The two recount blocks below lower straightCount and splineCount to the number
                // of rows that are still fully non-null after the removals above.
                Boolean hasItBeenCreated = true;

                if (straightCount > 0)
                {
                    var realNoStraights = 0;
                    var ii = 0;
                    do
                    {
                        ii++;
                        if (XML.XMLObjects.Main.tempObject[curTempVar].straights[ii, 1] != null
                            && XML.XMLObjects.Main.tempObject[curTempVar].straights[ii, 2] != null)
                        {
                            realNoStraights++;
                        }
                    } while (ii < XML.XMLObjects.Main.tempObject[curTempVar].straightsCount);

                    if (realNoStraights < straightCount)
                    {
                        straightCount = realNoStraights;
                    }

                   
                }
                if (splineCount > 0)
                {
                    var realNoSplines = 0;
                    var ii = 0;
                    do
                    {
                        ii++;
                        if (XML.XMLObjects.Main.tempObject[curTempVar].splines[ii, 1] != null && XML.XMLObjects.Main.tempObject[curTempVar].splines[ii, 2] != null
                            && XML.XMLObjects.Main.tempObject[curTempVar].splines[ii, 3] != null && XML.XMLObjects.Main.tempObject[curTempVar].splines[ii, 4] != null)
                        {
                            realNoSplines++;
                        }
                    } while (ii < XML.XMLObjects.Main.tempObject[curTempVar].splinesCount);

                    if (realNoSplines < splineCount)
                    {
                        splineCount = realNoSplines;
                    }

                    


                }
                
                // hasItBeenCreated is still true here on every path; only the count rules further
                // down can turn it off.
                if (hasItBeenCreated)
                {
                    //3. Fo every straightsbundle
                    Start.curItem_Global.curTempIndex = 0;
                    // curTempIndex is zeroed just before the call, so any value above 0 afterwards
                    // was set during it; the else branch uses that value as an object index into
                    // object2Region.
                    var noChanges = StraightsBundles.storingValues_STRAIGHTSBUNDLE(curTempVar, 0.7);
                    if (noChanges)
                    {
                        // On the simplistic path, a bundle of exactly four straights and no
                        // splines is not created in left or right views; unlike the test in
                        // simplisticStraightsBundle, front and back are not checked here.
                        if (STEP.Main.curFile_STEP.mainSource == STEP.Running.Current_FILE.generationSource.simplisticStraightsBundle)
                        {
                            int[] validCountsA = XML.XMLObjects.Functions.validElementsInObject2(curTempVar, Variables.XMLObjectType2.straightsbundle);
                            if (validCountsA[1] == 4 && validCountsA[2] == 0)
                            {
                                if (Start.curItem_Global.viewType == Variables.viewType.left || Start.curItem_Global.viewType == Variables.viewType.right)
                                {
                                    noChanges = false;
                                }
                            }
                        }

                        if (noChanges)
                        {
                            int[] validCounts2 = XML.XMLObjects.Functions.validElementsInObject2(curTempVar, Variables.XMLObjectType2.straightsbundle);
                            // Same count rules as simplisticStraightsBundle, except the rule on at
                            // most two straights with at most five elements in total. So 2
                            // straights and 3 splines are created here, since 2/3 ≈ 0.67 is above
                            // 0.33, although that mix fails in simplisticStraightsBundle.
                            if ((validCounts2[2] == 0 && validCounts2[1] < 4)) { hasItBeenCreated = false; }
                            else if ((validCounts2[1]) == 0 && (validCounts2[2]) < 5) { hasItBeenCreated = false; }
                            else if (validCounts2[1] <= 3 && (validCounts2[2]) <= 10 && validCounts2[1] > 0 && validCounts2[2] > 0
                                && Convert.ToDouble(validCounts2[1]) / Convert.ToDouble(validCounts2[2]) <= 0.33)
                            { hasItBeenCreated = false; }
                            


                            if (hasItBeenCreated)
                            {
                                // maxMin is assigned as a reference, and the object is created
                                // from slot curTempVar.
                                XML.XMLObjects.Main.curFile_XML.straightsBundleTempVarUsed = curTempVar;
                                XML.XMLObjects.Main.tempObject[curTempVar].maxMin = maxMin;
                                XML.XMLObjects.Main.createNewXMLObject(Variables.XMLObjectType2.straightsbundle, true, false, curTempVar); //CREATE OBJECT
                               

                            }
                        }
                    }
                    else if (Start.curItem_Global.curTempIndex > 0)
                    {
                        // Correction path: the new bundle's valid element total is compared with
                        // that of the existing object curTempIndex, which is loaded into slot
                        // curTempVar+1. The correction qualifies if the new total is larger, or at
                        // least 55% of the old one. Example: 6 against 10 gives 0.6 and qualifies;
                        // 5 against 10 gives 0.5 and does not. An old total of 0 blocks it, which
                        // also avoids dividing by zero.
                        int[] validCountsB = XML.XMLObjects.Functions.validElementsInObject2(curTempVar, Variables.XMLObjectType2.straightsbundle);
                        int totalA = validCountsB[1] + validCountsB[2];
                        if (totalA > 0)
                        {
                            int tempVar = curTempVar + 1;
                            XML.XMLObjects.Functions.fromObjectToValues(Start.curItem_Global.curTempIndex, false, tempVar);
                            int[] validCounts2 = XML.XMLObjects.Functions.validElementsInObject2(tempVar, Variables.XMLObjectType2.straightsbundle);
                            int totalB = validCounts2[1] + validCounts2[2];
                            Boolean okCorrection = false;
                            if (totalB > 0)
                            {
                                if (totalA > totalB)
                                {
                                    okCorrection = true;
                                }
                                else if (((double)totalA / totalB) >= 0.55)
                                {
                                    okCorrection = true;
                                }
                                
                            }


                            // Sparse new bundles, with at most 2 straights and at most 15 splines,
                            // must also pass splinesAreVariableEnough.
                            if (okCorrection && validCountsB[1] <= 2 && validCountsB[2] <= 15)
                            {
                                okCorrection = Common.Calcs.Splines.splinesAreVariableEnough(curTempVar, Variables.XMLObjectType2.straightsbundle);

                            }


                            if (okCorrection)
                            {
                                //Check the object is in an appropriate place
                                //1. Find the old object and its region
                                var curRegion = XML.XMLObjects.Main.curFile_XML.object2Region[Start.curItem_Global.curTempIndex];
                                var curRegion2 = Common.Functions.heightsForARegion(curRegion);
                                var absHeight = Common.Functions.convertToDouble(curRegion2[0]);
                                var relHeight = Common.Functions.convertToDouble(curRegion2[1]);

                                var minValueToUseNew = 0.0; //Highest

                                if (!Common.Functions.comparingSimilarVals((absHeight + relHeight), Start.curItem_Global.absHeight + Start.curItem_Global.relHeight, 0.99))
                                {

                                    // If objects contain the existing one, the closest is found,
                                    // and its height sum becomes minValueToUseNew. The correction
                                    // is cancelled when the current item's height matches that
                                    // sum. Without a containing object, minValueToUseNew stays 0.
                                    int[] containedObjects = XML.ObjectImprovements.Functions.objectsContainingInput(Start.curItem_Global.curTempIndex, curTempVar, 0);
                                    Boolean okToCorrect = true;
                                    if (containedObjects[0] > 0)
                                    {
                                        var containingObject = XML.ObjectImprovements.Functions.closestContainingObject(containedObjects, Start.curItem_Global.curTempIndex, curTempVar);


                                        if (containingObject > 0)
                                        {

                                            var curRegion3 = XML.XMLObjects.Main.curFile_XML.object2Region[containingObject];
                                            var curRegion4 = Common.Functions.heightsForARegion(curRegion3);
                                            var absHeight3 = Common.Functions.convertToDouble(curRegion4[0]);
                                            var relHeight3 = Common.Functions.convertToDouble(curRegion4[1]);
                                            minValueToUseNew = absHeight3 + relHeight3;

                                            if (Common.Functions.comparingSimilarVals((Start.curItem_Global.absHeight + Start.curItem_Global.relHeight), (absHeight3 + relHeight3), 0.99))
                                            {
                                                okToCorrect = false;
                                            }

                                        }
                                    }

                                    if (okToCorrect)
                                    {
                                        // refHeight is the height the existing object would be
                                        // moved to. If minValueToUseNew is similar to the old
                                        // height, the correction stays on. Otherwise, when
                                        // refHeight is near 0, it is cancelled if minValueToUseNew
                                        // equals refHeight exactly, or if surroundedObjects
                                        // returns a non-zero first count.
                                        var refHeight = Start.curItem_Global.absHeight + Start.curItem_Global.relHeight;

                                        if (Common.Functions.comparingSimilarVals(minValueToUseNew, absHeight + relHeight, 0.99))
                                        {
                                            okToCorrect = true;
                                        }
                                        else if (Common.Functions.comparingSimilarVals((Start.curItem_Global.absHeight + Start.curItem_Global.relHeight), 0, 0.99))
                                        {
                                            if (minValueToUseNew == (Start.curItem_Global.absHeight + Start.curItem_Global.relHeight)) { okToCorrect = false; }

                                            else
                                            {
                                                var objectsSurr = XML.ObjectImprovements.Functions.surroundedObjects(Start.curItem_Global.curTempIndex, curTempVar + 1);
                                                if (objectsSurr[0] > 0) { okToCorrect = false; }
                                            }

                                        }

                                        // With no containing object and non-zero heights, moving
                                        // to a smaller absolute height also requires
                                        // surroundedObjects to return a first count of 0. Example:
                                        // an old height of 20 with refHeight 10 triggers this
                                        // check; refHeight 30 does not.
                                        if (okToCorrect && (containedObjects[0] == 0)
                                            && Math.Abs(refHeight) > 0 && Math.Abs(absHeight + relHeight) > 0 && Math.Abs(refHeight) < Math.Abs(absHeight + relHeight))
                                        {
                                            var objectsSurr = XML.ObjectImprovements.Functions.surroundedObjects(Start.curItem_Global.curTempIndex, curTempVar + 1);
                                            if (objectsSurr[0] > 0) { okToCorrect = false; }
                                        }

                                        //Extra correction

                                        if (relHeight > 0 && containedObjects[0] > 0)
                                        {
                                            // When the old object has a positive relative height
                                            // and a container, the correction is also cancelled if
                                            // refHeight matches element 1 of highestHeightInUse,
                                            // computed for slot curTempVar+1's view type, and the
                                            // container's height is below refHeight.
                                            var arrii = GartaTia.FinalCorrections.Functions.highestHeightInUse(XML.XMLObjects.Main.tempObject[tempVar].viewType, tempVar + 1, 1, true);
                                            if (Common.Functions.comparingSimilarVals(refHeight, arrii[1], 0.99) && minValueToUseNew < refHeight)
                                            {
                                                okToCorrect = false;
                                            }

                                        }

                                        if (okToCorrect)
                                        {
                                            // The existing object's region is rewritten with
                                            // refHeight through modifyXMLHeight; no new object is
                                            // created on this branch.
                                            Common.Functions.modifyXMLHeight(curRegion, 0, refHeight, false, Common.Variables.viewType.undefined);
                                        }



                                    }
                                }

                            }
                        }
                    }


                }

            }
            catch { }
            // An exception anywhere above is swallowed and still returns true.
            return result;

        }







    }



}
