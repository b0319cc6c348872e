/*
 * Walks the BREP entries listed in Main.curFile_STEP, follows each one to its closed_shell, and
 * then turns every advanced_face of that shell into objects through the XML.XMLObjects code. For
 * each entry, startingType2 calls mainType2. mainType2 fills temporary object slot 1 with a face's
 * straights, circles and splines and copies that slot into slot 4. It then uses those counts to
 * choose a circle for cylindrical faces, arc or straight bundles, or grouped multi-line polygons.
 * Faces taken by bundling are recorded in linesAccountedByBundles, and a second pass through
 * advanced_surface_Analysis2 handles the remaining faces in slots 2 and 3. edge_loop_PreAnalysis
 * and edge_loop_PostAnalysis instead scan the raw file text and send every advanced_face line
 * through that same per-face analysis at stage 0 or stage 2.
 */
using System;
using System.IO;
using System.Linq;

namespace STEP
{
    class Type2
    {
        static int edge_loop_count = 0;
        static string[] edge_loop_lines;
        static Common.Variables.viewType[] edge_loop_viewTypes;
        static double[] edge_loop_heights;

        /// <summary>
        /// Visits brepArray entries 1 through brepCount in order; index 0 is never read because aaa
        /// is raised before each use. A zero entry is passed over. Each entry whose line can be
        /// read goes to mainType2, followed by releaseMemory. The loop is a do-while, so entry 1 is
        /// examined even when brepCount is 0.
        /// </summary>
        public static void startingType2 ()
        {
            string brepLine = "";
            int aaa;
            int brepCount = Main.curFile_STEP.brepCount;
            int[] brepArray = new int[5];

            int brepArray_single = 0;
            brepArray = Main.curFile_STEP.brepArray;
            brepCount = Main.curFile_STEP.brepCount;
            // Memory is released once before the first entry and again after each entry that was
            // analysed.
            Common.Functions.releaseMemory(false);

            aaa = (int)(0);
            do
            {
                aaa = aaa + 1;
                if (brepArray[aaa] != 0)
                {
                    brepArray_single = brepArray[aaa];
                    // A null line leaves the entry unanalysed, and the loop moves on.
                    brepLine = Functions.readLine(brepArray_single, true);
                    if ((brepLine != null))
                    {
                        mainType2(brepArray_single);
                        Common.Functions.releaseMemory(false);
                    }
                }

                // Checked after every entry, including skipped ones, so a cancellation takes
                // effect before the next BREP line is read.
                if (Common.Start.curFile_Global.getOut)
                {
                    return;
                }
            } while (aaa < brepCount);
        }

        /// <summary>
        /// Handles one BREP entry in two passes. The first pass runs over the faces of the shell in
        /// slot 1 and may bundle each face. The second pass runs unless too many objects already
        /// exist, and it re-analyses only the faces not recorded in linesAccountedByBundles. Any
        /// exception is reported through errorManagement with the file name and ends the work on
        /// this entry.
        /// </summary>
        private static void mainType2(int lineNumber)
        {
            try
            {
                // Num is the working slot index in tempObject. During the first pass it is 1, and
                // slots Num+1, Num+3 and Num+3+1 are derived from it. The second pass raises it to
                // 2.
                int Num = 1;
                if ((XML.XMLObjects.Main.tempObject[Num] == null))
                {
                    XML.Running.Current_OBJECT.restart(Num);
                }

                // Stays false for the whole first pass; it is set true only around the second pass
                // near the end.
                Main.curFile_STEP.afterAnalysis = false;
                string lineType = Functions.readLine(lineNumber, true);
                // The BREP line's references are searched for the first one whose line contains
                // closed_shell, and the break keeps that line in closed_shell_line. Values of 0 or
                // less are passed over. A positive reference to anything else is reported, but the
                // search continues. If nothing matches, closed_shell_line holds the last line
                // read, or stays empty when no reference was positive.
                double[] types = STEP.Reading.Parsing.analyseLine(lineType, 1);
                string closed_shell_line = "";

                foreach (double closed_shell_ptr in types)
                {
                    var closed_shell = (double)closed_shell_ptr;
                    if ((closed_shell > 0))
                    {
                        closed_shell_line = Functions.readLine(System.Convert.ToInt32(closed_shell), true);
                        if ((closed_shell_line.ToLower().Contains("closed_shell")))
                        {
                            break; 
                        }
                        else
                        { 
                            Common.Functions.errorManagement("There was a problem in mainType2 while analysing the file " + Common.Start.curFile_Global.fileName);
                        }
                    }

                    if (Common.Start.curFile_Global.getOut)
                    {
                        break;
                    }
                }

                // Cleared for each BREP entry. The first pass appends a "#face#loop" pair here for
                // each edge loop sent to bundling, and the second pass reads the string to skip
                // those faces.
                Main.curFile_STEP.linesAccountedByBundles = "";

                string advanced_surface_lines = "";
                // The closed shell's references are its faces. The same array drives both passes,
                // and its length also decides whether the second pass runs.
                double[] definition_AdvancedSurface = STEP.Reading.Parsing.analyseLine(closed_shell_line);
                 bool _FirstCheck = false;
                if (!(_FirstCheck))
                {
                    try
                    {
                        int aa = 0;
                        foreach (double advanced_surface_ptr in definition_AdvancedSurface)
                        {
                            double advanced_surface = (double)advanced_surface_ptr;
                            if ((advanced_surface > 0))
                            {
                                aa = aa + 1;
                                // Reset for each face so that the flag reflects only the current
                                // face's single-bound test below.
                                Main.curFile_STEP.isImperfectBundle = false;
                                advanced_surface_lines = Functions.readLine(System.Convert.ToInt32(advanced_surface), true);
                                advanced_surface_lines = advanced_surface_lines.Trim();
                                if ((advanced_surface_lines.ToLower().Contains("advanced_face")))
                                {
                                    // Slot 1 is restarted for every face, so counts never carry
                                    // over from one face to the next. curAdvancedFace keeps the
                                    // raw face line, which is parsed again in the single-bound
                                    // test.
                                    Common.Functions.releaseMemory(false);
                                    XML.Running.Current_OBJECT.restart(Num);
                                    Main.curFile_STEP.curAdvancedFace = advanced_surface_lines;
                                    // pointers holds the face's references, starting at index 1.
                                    // The loops below read indices 1 to Length-1 and follow each
                                    // one to an edge_loop. surfacePointers comes from the same
                                    // line parsed in mode 2, and its entry 1 is read as the face's
                                    // surface.
                                    double[] pointers = STEP.Reading.Parsing.analyseLine(advanced_surface_lines);
                                    double[] surfacePointers = STEP.Reading.Parsing.analyseLine(advanced_surface_lines, 2);
                                    // chk_ta decides whether the face goes to bundling. It starts
                                    // true, so a face with three or more pointer entries keeps it.
                                    // A face with fewer entries has a single reference at index 1
                                    // and must earn chk_ta in the branch below.
                                    bool chk_ta = true;
                                    if (pointers.GetLength(0) < 3)
                                    {
                                        string aSur2 = Functions.readLine(System.Convert.ToInt32(surfacePointers[1]), true);
                                        // A surface that is both bounded_surface and
                                        // b_spline_surface goes to analyse_Bounded_Surface
                                        // together with the number of non-null cells in its
                                        // reference table. For example, rows with 3, 2 and 0
                                        // filled cells give cnt 5.
                                        if (aSur2.ToLower().Contains("bounded_surface") && aSur2.ToLower().Contains("b_spline_surface"))
                                        {
                                            aSur2 = STEP.Reading.ParsingCommon.makeLineShorter(aSur2, false, true);
                                            string[,] aSurEvaluated2 = STEP.Reading.ParsingCommon.extractReferences(aSur2);
                                            int cnt = 0;
                                            int au = 0;
                                            var _with12 = aSurEvaluated2;
                                            int loopTo = _with12.GetUpperBound(0);
                                            for (au = _with12.GetLowerBound(0); au <= loopTo; au++)
                                            {
                                                int av = 0;
                                                var loopTo1 = _with12.GetUpperBound(1);
                                                for (av = _with12.GetLowerBound(1); av <= loopTo1; av++)
                                                {
                                                    string bb = _with12[au, av];
                                                    if ((bb != null))
                                                    {
                                                        cnt = cnt + 1;
                                                    }
                                                }
                                            }

                                            STEP.Bounded_Surfaces.analyse_Bounded_Surface(aSurEvaluated2, cnt, "b_spline_surface", 1);
                                            chk_ta = false;
                                        }

                                        chk_ta = false;

                                        // The face line is parsed again and its first reference is
                                        // followed through skipLine. The single-bound test
                                        // continues only when that line is an edge_loop.
                                        double[] definition_BedEntity = STEP.Reading.Parsing.analyseLine(Main.curFile_STEP.curAdvancedFace);
                                        string strLine = Functions.readLine(System.Convert.ToInt32(definition_BedEntity[1]), true);
                                        strLine = STEP.Reading.Parsing.skipLine(strLine);
                                        if ((strLine.ToLower().Contains("edge_loop")))
                                        {
                                            definition_BedEntity = STEP.Reading.Parsing.analyseLine(strLine);
                                            // An edge loop whose parsed array is longer than 5 is
                                            // marked for bundling without extracting its edges
                                            // here.
                                            if (definition_BedEntity.GetLength(0) > 5)
                                            {
                                                chk_ta = true;
                                            }
                                            else
                                            {
                                                // Slot Num+1 is created if it is missing.
                                                // containedBoundedCount is zeroed so that the count
                                                // read below comes only from this loop.
                                                int tempVar = Num + 1;
                                                if ((XML.XMLObjects.Main.tempObject[tempVar] == null))
                                                {
                                                    XML.Running.Current_OBJECT.restart(tempVar);
                                                }

                                                Common.Start.tempArcs_STEP.containedBoundedCount = 0;
                                                // Fills slot Num with this loop's straights, circles
                                                // and splines, which the tests below read.
                                                Edges.extractInfo_edge_loop(strLine, false, Num, false);

                                                // Two kinds of single-bound loop qualify. The first
                                                // has more than one circle and no bounded curves,
                                                // splines or straights, for example 3 circles alone.
                                                // The second has no circles, no bounded curves, and
                                                // at least 4 straights and splines together, for
                                                // example 2 straights and 2 splines. A loop with
                                                // exactly one circle never qualifies here.
                                                if (XML.XMLObjects.Main.tempObject[Num].circlesCount > 1)
                                                {
                                                    if (Common.Start.tempArcs_STEP.containedBoundedCount == 0 && (XML.XMLObjects.Main.tempObject[Num].splinesCount + XML.XMLObjects.Main.tempObject[Num].straightsCount) == 0)
                                                    {
                                                        chk_ta = true;
                                                    }
                                                }
                                                else if (XML.XMLObjects.Main.tempObject[Num].circlesCount == 0 && Common.Start.tempArcs_STEP.containedBoundedCount == 0 && (XML.XMLObjects.Main.tempObject[Num].splinesCount + XML.XMLObjects.Main.tempObject[Num].straightsCount) >= 4)
                                                {
                                                    chk_ta = true;
                                                }
                                            }

                                            // A qualifying face is flagged as an imperfect bundle
                                            // in curFile_STEP.
                                            if ((chk_ta))
                                            {
                                                Main.curFile_STEP.isImperfectBundle = true;
                                            }
                                        }
                                    }
                                    // Reset before the face's loops are extracted, so the pcurve
                                    // test that follows sees only this face.
                                    Main.curFile_STEP.pcurveSplinesPresent = false;

                                    if ((chk_ta))
                                    {
                                        string[] faceBounds = null;

                                        // Slot Num is restarted again. This drops the counts from
                                        // the single-bound test so that the slot can be refilled
                                        // from all of the face's loops.
                                        XML.Running.Current_OBJECT.restart(Num);

                                        int i = 0;
                                        if ((pointers.GetLength(0) >= 2))
                                        {
                                            // doSplineNoMatterWhat is true only while the loops
                                            // are extracted. faceBounds is indexed from 1 and gets
                                            // one entry per edge_loop found, and bounded_surface
                                            // references are passed over. For example, pointers of
                                            // length 4 reads entries 1, 2 and 3.
                                            Main.curTemp_STEP.doSplineNoMatterWhat = true;
                                            int j = 0;
                                            faceBounds = new string[pointers.GetLength(0) + 1];

                                            do
                                            {
                                                i = i + 1;
                                                advanced_surface_lines = Functions.readLine(System.Convert.ToInt32(pointers[i]), true);
                                                if ((!advanced_surface_lines.ToLower().Contains("bounded_surface")))
                                                {
                                                    advanced_surface_lines = STEP.Reading.Parsing.skipLine(advanced_surface_lines);
                                                    if ((advanced_surface_lines.ToLower().Contains("edge_loop")))
                                                    {
                                                        j = j + 1;
                                                        faceBounds[j] = advanced_surface_lines;
                                                        Edges.extractInfo_edge_loop(advanced_surface_lines, false, Num, false);
                                                    }
                                                }
                                            } while (!(i >= (pointers.GetLength(0) - 1)));
                                            Main.curTemp_STEP.doSplineNoMatterWhat = false;
                                        }

                                        // pcurve conversion runs only for top views where splines
                                        // dominate the extracted loops: at least 4 straights, no
                                        // circles, at least 50 splines, and pcurve splines
                                        // present. pCurveConversion is called only after every
                                        // other term holds, because && stops at the first false
                                        // term.
                                        if (Main.curFile_STEP.pcurveSplinesPresent && Common.Start.curItem_Global.viewType == Common.Variables.viewType.top && XML.XMLObjects.Main.tempObject[Num].straightsCount >= 4 && XML.XMLObjects.Main.tempObject[Num].circlesCount == 0 && XML.XMLObjects.Main.tempObject[Num].splinesCount >= 50 && (Type2_ADDITIONAL.pCurveConversion(Num)))
                                        {
                                            STEP.SplinesConversion.generatingObjectsFromPcurve(Num);
                                        }

                                        // Slot Num+3 (slot 4) is restarted and then assigned slot
                                        // Num's object. Later tests on tempVar2 use the counts
                                        // from the full loop extraction.
                                        int tempVar2 = Num + 3;
                                        XML.Running.Current_OBJECT.restart(tempVar2);
                                        XML.XMLObjects.Main.tempObject[tempVar2] = XML.XMLObjects.Main.tempObject[Num];
                                        bool doingBundle1 = false;
                                        bool doingBundle2 = false;
                                        // A bundle kind is chosen only when no bounded curves were
                                        // found. doingBundle1 needs at least 4 straights and
                                        // splines together, and either no circles or one circle
                                        // with at least 15 of them. doingBundle2 takes any other
                                        // case that has circles. Examples: 0 circles and 4
                                        // straights give bundle 1; 1 circle and 10 straights give
                                        // bundle 2; 1 circle and 15 straights give bundle 1.
                                        if ((XML.XMLObjects.Main.tempObject[Num].bounded_curve_count == 0))
                                        {
                                            if ((XML.XMLObjects.Main.tempObject[Num].splinesCount + XML.XMLObjects.Main.tempObject[Num].straightsCount) >= 4)
                                            {
                                                if ((XML.XMLObjects.Main.tempObject[Num].circlesCount == 0 || XML.XMLObjects.Main.tempObject[Num].circlesCount == 1 && (XML.XMLObjects.Main.tempObject[Num].splinesCount + XML.XMLObjects.Main.tempObject[Num].straightsCount) >= 15))
                                                {
                                                    doingBundle1 = true;
                                                }
                                            }
                                            if ((doingBundle1 == false && XML.XMLObjects.Main.tempObject[Num].circlesCount > 0 && (XML.XMLObjects.Main.tempObject[Num].splinesCount + XML.XMLObjects.Main.tempObject[Num].straightsCount) >= 0))
                                            {
                                                doingBundle2 = true;
                                            }
                                        }

                                        // The counts are published to Bundles.Main for the
                                        // bundling code. Local copies are kept for the arc
                                        // fallback test further down.
                                        STEP.Bundles.Main.totLines_orig = XML.XMLObjects.Main.tempObject[Num].straightsCount;
                                        STEP.Bundles.Main.totSplines_orig = XML.XMLObjects.Main.tempObject[Num].splinesCount;
                                        STEP.Bundles.Main.totCircles_orig = XML.XMLObjects.Main.tempObject[Num].circlesCount;  

                                        int totLines = STEP.Bundles.Main.totLines_orig;
                                        int totSplines = STEP.Bundles.Main.totSplines_orig;
                                        int totCircles = STEP.Bundles.Main.totCircles_orig;

                                        // The cylinder branch is tried for a single reference with
                                        // no circles, or for several references with fewer than 5
                                        // circles. For example, three pointer entries with 2
                                        // circles qualify, but two entries with 1 circle do not.
                                        if ((pointers.GetLength(0) == 2 && STEP.Bundles.Main.totCircles_orig == 0 || pointers.GetLength(0) > 2 && STEP.Bundles.Main.totCircles_orig < 5))
                                        {
                                            string cylin = Functions.readLine(System.Convert.ToInt32(surfacePointers[1]), true);
                                            // For a cylindrical surface, slot Num is restarted and
                                            // filled from the surface entity as a circle. The
                                            // branch always ends with continue, so the face never
                                            // reaches bundling or the getOut check, and the next
                                            // face follows.
                                            if ((cylin.ToLower().Contains("cylindrical_surface")))
                                            {
                                                XML.Running.Current_OBJECT.restart(Num);

                                                ExtractFinalVals.extractFromEntity(cylin, STEP.Running.Current_FILE.object1Entities.circle, Num);
                                                bool chk_arx = true;
                                                // No circle is stored in three cases: at most one
                                                // circle was found originally, the face has several
                                                // references outside the top view, or the third
                                                // value in the first circle row is 3 or less.
                                                if (STEP.Bundles.Main.totCircles_orig <= 1)
                                                {
                                                    chk_arx = false;
                                                }
                                                else if (pointers.GetLength(0) > 2 && Common.Start.curItem_Global.viewType != Common.Variables.viewType.top)
                                                {
                                                    chk_arx = false;
                                                }
                                                else if (XML.XMLObjects.Main.tempObject[Num].circles[1, 3] <= 3)
                                                {
                                                    chk_arx = false;
                                                }

                                                if ((chk_arx))
                                                {
                                                    double[] _row2;
                                                    double[] _row1;
                                                    // The first row carries the three circle values at
                                                    // indices 1 to 3 after a leading 0. The second row
                                                    // holds the item's absolute and relative heights.
                                                    // storingValues_CIRCLE works on slot Num+1, and its
                                                    // result decides whether slot Num becomes a circle
                                                    // object.
                                                    _row1 = new double[] {0, XML.XMLObjects.Main.tempObject[Num].circles[1, 1], XML.XMLObjects.Main.tempObject[Num].circles[1, 2], XML.XMLObjects.Main.tempObject[Num].circles[1, 3]};

                                                    _row2 = new double[] { Common.Start.curItem_Global.absHeight, Common.Start.curItem_Global.relHeight };

                                                    bool isRight = XML.ObjectsType1.Storing.storingValues_CIRCLE(_row1, _row2, true, (Num + 1));
                                                    if (isRight)
                                                    {
                                                        XML.XMLObjects.Main.tempObject[Num].circles = XML.XMLObjects.Main.tempObject[Num].circles;
                                                        // On success, the circle values become slot Num's
                                                        // coordinates, the item's heights and view type are
                                                        // copied in, and createNewXMLObject emits a circle
                                                        // from slot Num.
                                                        XML.XMLObjects.Main.tempObject[Num].coords[1] = XML.XMLObjects.Main.tempObject[Num].circles[1, 1];
                                                        XML.XMLObjects.Main.tempObject[Num].coords[2] = XML.XMLObjects.Main.tempObject[Num].circles[1, 2];
                                                        XML.XMLObjects.Main.tempObject[Num].coords[3] = XML.XMLObjects.Main.tempObject[Num].circles[1, 3];
                                                        XML.XMLObjects.Main.tempObject[Num].absHeight = Common.Start.curItem_Global.absHeight;
                                                        XML.XMLObjects.Main.tempObject[Num].relHeight = Common.Start.curItem_Global.relHeight;
                                                        XML.XMLObjects.Main.tempObject[Num].viewType = Common.Start.curItem_Global.viewType;
                                                        XML.XMLObjects.Main.createNewXMLObject(Common.Variables.XMLObjectType2.circle, false, false, Num);
                                                    }
                                                }
                                                continue;
                                            }
                                        }

                                        // chk_mll marks faces made only of straights that join a
                                        // multi-line group. Groups persist across faces in
                                        // curFile_STEP.multiLines, indexed as [face in group 1-4,
                                        // straight 1-n, value 1-2].
                                        bool chk_mll = false;
                                        if ((STEP.Bundles.Main.totSplines_orig + STEP.Bundles.Main.totCircles_orig) == 0)
                                        {
                                            if (STEP.Bundles.Main.totLines_orig == 4)
                                            {
                                                // With 4 lines per face, the group restarts after 4
                                                // faces. So the fifth face of this kind opens a
                                                // fresh group, as does a face after a group of
                                                // faces with another number of lines.
                                                if (Main.curFile_STEP.multiLinesCount >= 4 || Main.curFile_STEP.multiLinesNoLines != STEP.Bundles.Main.totLines_orig)
                                                {
                                                    Main.curFile_STEP.multiLinesCount = 0;
                                                }
                                                if ((Main.curFile_STEP.multiLinesCount == 0))
                                                {
                                                    Main.curFile_STEP.multiLinesNoLines = STEP.Bundles.Main.totLines_orig;
                                                    // A new group array holds up to 4 faces of
                                                    // multiLinesNoLines straights each. The reset above
                                                    // keeps multiLinesCount from going past 4.
                                                    Main.curFile_STEP.multiLines = new string[5, Main.curFile_STEP.multiLinesNoLines + 1, 3];
                                                }
                                                Main.curFile_STEP.multiLinesCount = Main.curFile_STEP.multiLinesCount + 1;
                                                // Copies both stored values of straights 1 to 4 into
                                                // the current face's row of the group.
                                                int ab = 0;
                                                do
                                                {
                                                    ab = ab + 1;
                                                    Main.curFile_STEP.multiLines[Main.curFile_STEP.multiLinesCount, ab, 1] = XML.XMLObjects.Main.tempObject[Num].straights[ab, 1];
                                                    Main.curFile_STEP.multiLines[Main.curFile_STEP.multiLinesCount, ab, 2] = XML.XMLObjects.Main.tempObject[Num].straights[ab, 2];
                                                } while (!(ab >= 4));
                                                chk_mll = true;
                                            }
                                            else if ((STEP.Bundles.Main.totLines_orig % 2) == 0 && STEP.Bundles.Main.totLines_orig == 6)
                                            {
                                                // Six-line faces are grouped in pairs, so a third
                                                // such face resets the count and reallocates the
                                                // array. A face joins only when the current group is
                                                // a six-line group or no group has begun; otherwise
                                                // chk_mll stays false. For example, after a
                                                // four-line group, multiLinesNoLines is 4, so a
                                                // six-line face is not grouped.
                                                if ((Main.curFile_STEP.multiLinesNoLines == STEP.Bundles.Main.totLines_orig || Main.curFile_STEP.multiLinesNoLines == 0))
                                                {
                                                    if (Main.curFile_STEP.multiLinesCount >= 2)
                                                    {
                                                        Main.curFile_STEP.multiLinesCount = 0;
                                                    }
                                                    if ((Main.curFile_STEP.multiLinesCount == 0))
                                                    {
                                                        Main.curFile_STEP.multiLinesNoLines = STEP.Bundles.Main.totLines_orig;
                                                        Main.curFile_STEP.multiLines = new string[5, Main.curFile_STEP.multiLinesNoLines + 1, 3];
                                                    }
                                                    Main.curFile_STEP.multiLinesCount = Main.curFile_STEP.multiLinesCount + 1;
                                                    int ac = 0;
                                                    do
                                                    {
                                                        ac = ac + 1;
                                                        Main.curFile_STEP.multiLines[Main.curFile_STEP.multiLinesCount, ac, 1] = XML.XMLObjects.Main.tempObject[Num].straights[ac, 1];
                                                        Main.curFile_STEP.multiLines[Main.curFile_STEP.multiLinesCount, ac, 2] = XML.XMLObjects.Main.tempObject[Num].straights[ac, 2];
                                                    } while (!(ac >= STEP.Bundles.Main.totLines_orig));
                                                    chk_mll = true;
                                                }
                                            }
                                        }

                                        // Extra filters apply to single-reference faces. Many
                                        // circles with no straights end bundling. A circle bundle
                                        // whose splines number at least three times its straights
                                        // is also dropped, for example 2 circles, 2 straights and
                                        // 6 splines.
                                        if ((pointers.GetLength(0) == 2))
                                        {
                                            if ((chk_ta && XML.XMLObjects.Main.tempObject[Num].circlesCount > 4 && XML.XMLObjects.Main.tempObject[Num].straightsCount == 0))
                                            {
                                                chk_ta = false;
                                            }
                                            if ((doingBundle2 && XML.XMLObjects.Main.tempObject[Num].circlesCount < 4 && XML.XMLObjects.Main.tempObject[Num].straightsCount <= 8 && XML.XMLObjects.Main.tempObject[Num].splinesCount >= 3 * XML.XMLObjects.Main.tempObject[Num].straightsCount))
                                            {
                                                doingBundle2 = false;
                                                chk_ta = false;
                                            }
                                            // A straight bundle without splines needs at least 10
                                            // straights or a multiple of 4: 8 and 12 pass, but 6
                                            // is dropped. With splines present, a face with at
                                            // most 10 straights and splines together and fewer
                                            // than 4 straights is dropped, for example 3 straights
                                            // and 5 splines.
                                            if ((doingBundle1))
                                            {
                                                if ((XML.XMLObjects.Main.tempObject[Num].splinesCount == 0))
                                                {
                                                    if (XML.XMLObjects.Main.tempObject[Num].straightsCount < 10 && XML.XMLObjects.Main.tempObject[Num].straightsCount % 4 != 0)
                                                    {
                                                        doingBundle1 = false;
                                                        chk_ta = false;
                                                    }
                                                }
                                                else if (XML.XMLObjects.Main.tempObject[Num].splinesCount + XML.XMLObjects.Main.tempObject[Num].straightsCount <= 10 && XML.XMLObjects.Main.tempObject[Num].straightsCount < 4)
                                                {
                                                    doingBundle1 = false;
                                                    chk_ta = false;
                                                }
                                            }
                                        }

                                        // When no bundle kind was chosen but chk_ta holds, a loop
                                        // of at least 15 straights, no splines, no bounded curves
                                        // and at most 4 circles is still sent to straight
                                        // bundling.
                                        if (doingBundle2 == false && doingBundle1 == false)
                                        {
                                            if ((chk_ta || doingBundle2))
                                            {
                                                if (XML.XMLObjects.Main.tempObject[Num].circlesCount <= 4 && XML.XMLObjects.Main.tempObject[Num].bounded_curve_count == 0 && XML.XMLObjects.Main.tempObject[Num].splinesCount == 0 && XML.XMLObjects.Main.tempObject[Num].straightsCount >= 15)
                                                {
                                                    doingBundle1 = true;
                                                }
                                            }
                                        }
                                         
                                        // Faces with 1 to 4 circles whose splines number at least
                                        // five times the lines plus circles are kept out of
                                        // bundling. For example, 2 lines, 1 circle and 15 splines
                                        // give 15 >= 15, so chk_ta is cleared.
                                        if (((chk_ta && STEP.Bundles.Main.totCircles_orig <= 4 && STEP.Bundles.Main.totCircles_orig >= 1) && STEP.Bundles.Main.totSplines_orig >= 5 * (STEP.Bundles.Main.totLines_orig + STEP.Bundles.Main.totCircles_orig)))
                                        {
                                            chk_ta = false;
                                        }

                                        if ((XML.XMLObjects.Main.tempObject[tempVar2].circlesCount >= 2))
                                        {
                                            // arcs
                                            XML.XMLObjects.Main.tempObject[tempVar2].splinesCount = XML.XMLObjects.Main.tempObject[tempVar2].splinesCount;
                                        }

                                        // Cleared here so that each later validXMLObjectCreated
                                        // test reports only objects made for this face.
                                        XML.XMLObjects.Main.curFile_XML.validXMLObjectCreated = false;

                                        // faceBounds is passed on only for circle bundles; for any
                                        // other face, manageBundle and the arc fallback receive
                                        // null.
                                        if (!doingBundle2)
                                        {
                                            faceBounds = null;
                                        }

                                        // A face with at least 6 splines in slot 4, two or more
                                        // bounded curves, and no straights or circles skips all
                                        // remaining steps, and the next face follows.
                                        if ((XML.XMLObjects.Main.tempObject[tempVar2].splinesCount >= 6 && XML.XMLObjects.Main.tempObject[Num].bounded_curve_count >= 2 && XML.XMLObjects.Main.tempObject[Num].straightsCount == 0 && XML.XMLObjects.Main.tempObject[Num].circlesCount == 0))
                                        {
                                            continue;
                                        }

                                        if ((chk_ta))
                                        {
                                            string edgeLoop_single = Functions.readLine(System.Convert.ToInt32(surfacePointers[1]), true);
                                            int numofbundles = 0;
                                            // Each reference that resolves to an edge_loop goes
                                            // through manageBundle in turn. totObjects_start
                                            // records the object count before bundling starts.
                                            // noEdgeLoops holds the number of references during
                                            // the loop and returns to 0 afterwards.
                                            STEP.Bundles.Main.totObjects_start = XML.XMLObjects.Main.curFile_XML.object2Count;

                                            i = 0;
                                            STEP.Bundles.Main.noEdgeLoops = pointers.GetLength(0) - 1;
                                            do
                                            {
                                                i = i + 1;
                                                // rightArc and atLeastOneArc are cleared for each
                                                // loop, so the values read after manageBundle belong
                                                // to that loop alone.
                                                Common.Start.tempArcs_STEP.rightArc = false;
                                                advanced_surface_lines = Functions.readLine(System.Convert.ToInt32(pointers[i]), true);
                                                if ((!advanced_surface_lines.ToLower().Contains("bounded_surface")))
                                                {
                                                    advanced_surface_lines = STEP.Reading.Parsing.skipLine(advanced_surface_lines);
                                                    if ((advanced_surface_lines.ToLower().Contains("edge_loop")))
                                                    {
                                                        Main.curFile_STEP.atLeastOneArc = false;
                                                        // Records the face and loop ids as a "#face#loop"
                                                        // pair. For example, face 120 with loop 125 appends
                                                        // "#120#125", which the second pass matches through
                                                        // "#120#".
                                                        Main.curFile_STEP.linesAccountedByBundles = Main.curFile_STEP.linesAccountedByBundles + "#" + advanced_surface + "#" + pointers[i];
                                                        Main.curFile_STEP.totArgsMainEntity = pointers.GetLength(0) - 1;
                                                        STEP.Bundles.Main.manageBundle(advanced_surface_lines, Num, faceBounds);
                                                        if ((Common.Start.tempArcs_STEP.rightArc))
                                                        {
                                                            numofbundles = numofbundles + 1;
                                                        }
                                                        // When manageBundle flags an arc, the face id is
                                                        // added to lineAlreadyDone. The counter is raised
                                                        // first, so entries start at index 1.
                                                        if ((Main.curFile_STEP.atLeastOneArc))
                                                        {
                                                            Main.curFile_STEP.lineAlreadyDoneCount = Main.curFile_STEP.lineAlreadyDoneCount + 1;
                                                            Main.curFile_STEP.lineAlreadyDone[Main.curFile_STEP.lineAlreadyDoneCount] = System.Convert.ToInt32(advanced_surface);
                                                        }
                                                    }
                                                }
                                            } while (!(i >= (pointers.GetLength(0) - 1)));
                                            STEP.Bundles.Main.noEdgeLoops = 0;

                                            // If manageBundle produced no object and slot 4 has
                                            // circles, arc bundling from the stored bounds is
                                            // tried on slot tempVar2+1 (slot 5). This fallback is
                                            // skipped when the face has at least 15 circles
                                            // together with straights.
                                            if ((!XML.XMLObjects.Main.curFile_XML.validXMLObjectCreated))
                                            {
                                                chk_ta = true;
                                                if ((totCircles >= 15 && totLines > 0 && totCircles > 0))
                                                {
                                                    chk_ta = false;
                                                }

                                                if (chk_ta)
                                                {
                                                    if (XML.XMLObjects.Main.tempObject[tempVar2].circlesCount > 0)
                                                    {
                                                        STEP.Bundles.ArcsBundlesNew.Main.arcsBundlesFromArrays(faceBounds, tempVar2 + 1);
                                                    }
                                                }
                                            }
                                        }

                                        // A face with circles, at least 4 straights and no splines
                                        // is checked as a polygon. With exactly 4 straights, they
                                        // are loaded as group face 1 and multiLineAnalysis runs in
                                        // mode 2. If still nothing was created, doingBundle1 is
                                        // forced so that straight bundling below gets its turn.
                                        if ((XML.XMLObjects.Main.tempObject[tempVar2].circlesCount > 0 && XML.XMLObjects.Main.tempObject[tempVar2].straightsCount >= 4 && XML.XMLObjects.Main.tempObject[tempVar2].splinesCount == 0))
                                        {
                                            if ((XML.XMLObjects.Main.tempObject[tempVar2].straightsCount == 4))
                                            {
                                                Main.curFile_STEP.multiLinesCount = 0;
                                                Main.curFile_STEP.multiLinesNoLines = 4;
                                                Main.curFile_STEP.multiLines = new string[5, Main.curFile_STEP.multiLinesNoLines + 1, 3];
                                                int ae = 0;
                                                do
                                                {
                                                    ae = ae + 1;
                                                    Main.curFile_STEP.multiLines[1, ae, 1] = XML.XMLObjects.Main.tempObject[tempVar2].straights[ae, 1];
                                                    Main.curFile_STEP.multiLines[1, ae, 2] = XML.XMLObjects.Main.tempObject[tempVar2].straights[ae, 2];
                                                } while (!(ae >= 4));
                                                STEP.Polygons.Multiline.Main.multiLineAnalysis(Num, 2);
                                            }
                                             
                                            if (!(XML.XMLObjects.Main.curFile_XML.validXMLObjectCreated))
                                            {
                                                if ((doingBundle1 == false))
                                                {
                                                    doingBundle1 = true;
                                                }
                                            }
                                        }

                                        // Straight bundling runs only when nothing has been
                                        // created yet. It is skipped for at most 2 straights with
                                        // either at most 4 or at least 15 splines, for no
                                        // straights with circles, and for at most 5 straights with
                                        // circles and at least 40 splines. For example, 6
                                        // straights and 2 splines pass, and the bundles are built
                                        // from slot 4.
                                        if ((XML.XMLObjects.Main.tempObject[tempVar2].straightsCount + XML.XMLObjects.Main.tempObject[tempVar2].splinesCount > 0) || doingBundle1)
                                        {
                                            if ((!XML.XMLObjects.Main.curFile_XML.validXMLObjectCreated))
                                            {
                                                chk_ta = true;
                                                if ((XML.XMLObjects.Main.tempObject[tempVar2].straightsCount <= 2 && XML.XMLObjects.Main.tempObject[tempVar2].splinesCount <= 4))
                                                {
                                                    chk_ta = false;
                                                }
                                                else if ((XML.XMLObjects.Main.tempObject[tempVar2].straightsCount <= 2 && XML.XMLObjects.Main.tempObject[tempVar2].splinesCount >= 15))
                                                {
                                                    chk_ta = false;
                                                }
                                                else if ((XML.XMLObjects.Main.tempObject[tempVar2].straightsCount == 0 && XML.XMLObjects.Main.tempObject[tempVar2].circlesCount > 0))
                                                {
                                                    chk_ta = false;
                                                }
                                                else if ((XML.XMLObjects.Main.tempObject[tempVar2].straightsCount <= 5 && XML.XMLObjects.Main.tempObject[tempVar2].circlesCount > 0 && XML.XMLObjects.Main.tempObject[tempVar2].splinesCount >= 40))
                                                {
                                                    chk_ta = false;
                                                }

                                                if ((chk_ta))
                                                {
                                                    STEP.Bundles.StraightsBundles.straightsBundlesFromArrays(tempVar2, 1);
                                                }
                                            }
                                        }

                                        // A grouped face's group is analysed only if nothing was
                                        // created for the face. When something was created, the
                                        // count is reset so that the next face starts a fresh
                                        // group.
                                        if ((chk_mll))
                                        {
                                            if ((!XML.XMLObjects.Main.curFile_XML.validXMLObjectCreated))
                                            {
                                                STEP.Polygons.Multiline.Main.multiLineAnalysis(Num, 1);
                                            }
                                            else
                                            {
                                                Main.curFile_STEP.multiLinesCount = 0;
                                            }
                                        }
                                    }
                                }

                                // Checked after each face of the first pass, except faces left
                                // early through continue.
                                if (Common.Start.curFile_Global.getOut)
                                {
                                    break;
                                }
                            }
                        }
                    }
                    catch
                    {
                        Common.Functions.errorManagement("There was a problem in mainType2 while analysing the file " + Common.Start.curFile_Global.fileName);
                    }
                }

                // A cancellation here also skips the second pass.
                if (Common.Start.curFile_Global.getOut)
                {
                    return;
                }
                Common.Functions.releaseMemory(false);

                bool doAdvancedSurfaceAnalysis = true;

               // The second pass is skipped once the file already holds 75 or more circles, arc
               // bundles, straight bundles and polygons in total, or when the shell has 100 or
               // more parsed face entries.
               int sumOfObjects = XML.XMLObjects.Main.curFile_XML.circleCount + XML.XMLObjects.Main.curFile_XML.arcsBundleCount + XML.XMLObjects.Main.curFile_XML.straightsBundleCount + XML.XMLObjects.Main.curFile_XML.polygonCount;

                if (sumOfObjects >= 75 || definition_AdvancedSurface.GetLength(0) >= 100)
                {
                    doAdvancedSurfaceAnalysis = false;
                }

                if ((doAdvancedSurfaceAnalysis))
                {
                    // The second pass works in slot 2, and its loops land in slot 3. It flags
                    // afterAnalysis and tags the source as post-analysis. afterAnalysis is cleared
                    // again only when the loop finishes without a cancellation.
                    Num = Num + 1;
                    Main.curFile_STEP.afterAnalysis = true;
                    Main.curFile_STEP.mainSource = STEP.Running.Current_FILE.generationSource.advanced_surface_postAnalysis;
                    foreach (double advanced_surface_ptr in definition_AdvancedSurface)
                    {
                        var advanced_surface = (double)advanced_surface_ptr;
                        if ((advanced_surface > 0))
                        {
                            // A face is skipped when its id appears as "#id#" or at the very end
                            // of linesAccountedByBundles. Every other advanced_face line goes to
                            // advanced_surface_Analysis2 at stage 1. When the string is null, no
                            // face is skipped.
                            if (Main.curFile_STEP.linesAccountedByBundles == null)
                            {
                                advanced_surface_lines = Functions.readLine(System.Convert.ToInt32(advanced_surface), true);
                                advanced_surface_lines = advanced_surface_lines.Trim();
                                if ((advanced_surface_lines.ToLower().Contains("advanced_face")))
                                {
                                    advanced_surface_Analysis2(advanced_surface_lines, 1, Num);
                                }
                            }
                            else  if (Main.curFile_STEP.linesAccountedByBundles.Contains("#" + Convert.ToString(advanced_surface) + "#"))
                            {
                            }
                            else if (Main.curFile_STEP.linesAccountedByBundles.EndsWith("#" + Convert.ToString(advanced_surface)))
                            {
                            }
                            else
                            {
                                advanced_surface_lines = Functions.readLine(System.Convert.ToInt32(advanced_surface), true);
                                advanced_surface_lines = advanced_surface_lines.Trim();
                                if ((advanced_surface_lines.ToLower().Contains("advanced_face")))
                                {
                                    advanced_surface_Analysis2(advanced_surface_lines, 1, Num);
                                }
                            }
                        }
                        if (Common.Start.curFile_Global.getOut)
                        {
                            return;
                        }
                    }
                    Main.curFile_STEP.afterAnalysis = false;
                }
            }
            catch
            {
                Common.Functions.errorManagement("There was a problem in mainType2 while analysing the file " + Common.Start.curFile_Global.fileName);
            } 
        }
         
        /// <summary>
        /// Analyses one advanced_face line. It restarts slot tempVar, records the face, follows the
        /// face's first reference, and extracts the edge loop found there into slot tempVar+1.
        /// curStage sets how strict the final step is: below 2, any loop with geometry reaches
        /// afterActions_edge_loop, while stage 2 requires a larger loop.
        /// </summary>
        static void advanced_surface_Analysis2(string curLine, int curStage, int tempVar)
        {
            XML.Running.Current_OBJECT.restart(tempVar);
            string nextLine = "";
            if ((curLine.ToLower().Contains("advanced_face")))
            {
                Main.curFile_STEP.curAdvancedFace = curLine;

                // Heights and the view type are computed after curAdvancedFace has been set to
                // this face.
                Heights.heights_viewType_main();

                curLine = STEP.Reading.ParsingCommon.makeLineShorter(curLine, true, false);
                // A shortened line that opens with "(" and has no ")" ends the analysis with
                // nothing extracted.
                if (!curLine.Contains(")") && curLine.Substring(0, 1) == "(")
                {
                    return;
                }

                string[,] AdvancedSurfaceLine = STEP.Reading.ParsingCommon.extractReferences(curLine);
                int noArgIndex = 0;
                int i = 0;
                do
                {
                    i = i + 1;
                    if (AdvancedSurfaceLine[1, i] == null)
                    {
                        break;
                    }

                    noArgIndex = noArgIndex + 1;
                } while (!(i >= (AdvancedSurfaceLine.GetLength(1) - 1)));

                // Follows the reference in row 1, column 1. Its line passes through
                // checkIfSkipLine twice, and only the result of the second call is tested for
                // edge_loop.
                nextLine = Functions.readLine(System.Convert.ToInt32(AdvancedSurfaceLine[1, 1]), true);
                nextLine = STEP.Reading.ParsingCommon.checkIfSkipLine(nextLine);
                nextLine = STEP.Reading.ParsingCommon.checkIfSkipLine(nextLine); // 2nd
                if ((nextLine.ToLower().Contains("edge_loop")))
                {
                    // curItem_Global keeps this loop's text as the last edge loop seen.
                    Common.Start.curItem_Global.last_edge_loop = nextLine;

                    // Slot tempVar+1 is restarted before extraction so that its counts come from
                    // this loop alone.
                    int tempVar1 = tempVar + 1;
                    XML.Running.Current_OBJECT.restart(tempVar1);

                    Edges.extractInfo_edge_loop(nextLine, false, tempVar1, false);
                    if (Common.Start.curFile_Global.getOut)
                    {
                        return;
                    }
                    //LIMIT EXCESSIVE
                    if ((XML.XMLObjects.Main.tempObject[tempVar1].splinesCount > 0 || XML.XMLObjects.Main.tempObject[tempVar1].straightsCount > 0 || XML.XMLObjects.Main.tempObject[tempVar1].circlesCount > 0))
                    {
                        // Reached only when the loop holds at least one straight, circle or
                        // spline. Stages 0 and 1 always pass. Stage 2 needs at least 2 straights
                        // and 2 circles, or at least 20 splines. For example, 3 straights, 1
                        // circle and 10 splines pass at stage 1 but not at stage 2.
                        if ((curStage < 2 || (XML.XMLObjects.Main.tempObject[tempVar1].straightsCount >= 2 && XML.XMLObjects.Main.tempObject[tempVar1].circlesCount >= 2 || XML.XMLObjects.Main.tempObject[tempVar1].splinesCount >= 20)))
                        {
                            Type2_ADDITIONAL.afterActions_edge_loop(curStage, tempVar1);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads the file at fileFullPath line by line and analyses every advanced_face entity line
        /// at stage 0 in slot 1. Only lines that start with "#" and contain "=" are considered. The
        /// scan stops once getOut is set, and any exception is reported through errorManagement.
        /// </summary>
        static void edge_loop_PreAnalysis()
        {
            try
            {
                string currentAdvancedFace = Common.Start.curFile_Global.fileFullPath;
                using (System.IO.StreamReader reader = new System.IO.StreamReader(currentAdvancedFace))
                {
                    string line = "";
                    string[] temp;
                    while ((line = reader.ReadLine()) != null)
                    {
                        // Lines that are empty after trimming are skipped, which also keeps
                        // Substring(0, 1) off an empty line.
                        if (line.Trim().Length > 0)
                        {
                            if ((line.Substring(0, 1) == "#") && line.Contains("=") && line.ToLower().Contains("advanced_face"))
                            {
                                // Keeps the text between the first and second "=". For example,
                                // "#12=ADVANCED_FACE(...)" yields "ADVANCED_FACE(...)".
                                temp = line.Split('=');
                                line = temp[1].Trim();
                                advanced_surface_Analysis2(line, 0, 1);
                            }
                        }
                        if (Common.Start.curFile_Global.getOut)
                        {
                            break;
                        }
                    }
                    if (Common.Start.curFile_Global.getOut)
                    {
                        reader.Close();
                    }
                }
            }
            catch
            {
                Common.Functions.errorManagement("There was a problem while pre-analysing edge_loops in the file " + Common.Start.curFile_Global.fileName);
            }
        }

        /// <summary>
        /// Runs the same scan at stage 2, so only larger loops reach afterActions_edge_loop. It has
        /// no getOut check, and an exception ends the scan without any report.
        /// </summary>
        public static void edge_loop_PostAnalysis()
        {
            try
            {
                string currentAdvancedFace = Common.Start.curFile_Global.fileFullPath;
                using (System.IO.StreamReader reader = new System.IO.StreamReader(currentAdvancedFace))
                {
                    string line = "";
                    string[] temp;
                    while ((line = reader.ReadLine()) != null)
                    {
                        if (line.Trim().Length > 0)
                        {
                            // The same filter as the pre-analysis applies: a non-blank line that
                            // starts with "#", contains "=" and mentions advanced_face in any
                            // letter case.
                            if ((line.Substring(0, 1) == "#") && line.Contains("=") && line.ToLower().Contains("advanced_face"))
                            {
                                temp = line.Split('=');
                                line = temp[1].Trim();
                                advanced_surface_Analysis2(line, 2, 1);
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }
    }
}
