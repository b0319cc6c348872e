/*
 * Converts geometric objects between their stored text form and a working form, and cleans up the
 * working form. Stored records live in Main.curFile_XML as '*'-separated strings indexed from 1.
 * They are either single elements (object1: circle, arc, straight, spline) or grouped objects tied
 * to a region (object2: circle, straightsbundle, polygon, arcsbundle). The working form is a slot
 * of Main.tempObject chosen by an integer tempVar: fromObjectToValues parses a record into a slot,
 * and fromValuesToObject writes a slot back, appending a new record when given index 0. The other
 * methods load records into slots, compare them, merge or blank their elements, and retire regions
 * through deleteXMLObject, which only sets flags. Many of them use the slot after the one they are
 * given, and sometimes the one after that, as scratch, so callers must not keep data there.
 */
using System;

namespace XML.XMLObjects
{
    /// <summary>
    /// Static helpers only; all the state they work on is the shared Main.curFile_XML store, the
    /// Main.tempObject slots and the one field below.
    /// </summary>
    class Functions
    {
        /// <summary>
        /// Threshold read by both elementInBundleInMaxMinPos variants. When position 1 is the
        /// target and the target value is below this, an element whose value at that position is
        /// exactly 0 also counts as a match if nonTopGlobalVals is set. Nothing in this class
        /// assigns it, so it keeps whatever the caller last set, or 0 if never set.
        /// </summary>
        public static double minX_curView;

        /// <summary>
        /// Retires a region by setting flags, not by removing its record: the strings in
        /// object1Vals and object2Vals stay in place, and the scans in this class pass over them
        /// because they test regionWrong first. Region 3, for example, sets regionWrong[3] and
        /// regionWrong[4], so the array must have room for region + 1.
        /// </summary>
        public static void deleteXMLObject(int region)
        {
            // Region 0 and negative values mean no region, the same convention the curRegion >= 1
            // tests elsewhere rely on, so nothing is flagged.
            if (region < 1) { return; }
            // The given region and the one after it are both flagged, whatever kind of object the
            // next region holds.
            Main.curFile_XML.regionWrong[region] = true;
            Main.curFile_XML.regionWrong[region + 1] = true;
            // Only circle regions keep a live counter. Nothing here checks whether the region was
            // already flagged, so deleting the same circle region twice lowers validCirclesCount
            // twice.
            if (Main.curFile_XML.regionIsObject2[region] == Common.Variables.XMLObjectType2.circle) { Main.curFile_XML.validCirclesCount--; }
        }
        /// <summary>
        /// Parses stored record curIndex into slot tempVarIndex; isObject1 picks which store is
        /// read. Object1 records carry one element in fixed fields, and object2 records carry three
        /// header fields followed by any number of '#'-tagged elements. Every record starts
        /// absHeight*relHeight*viewType; for a circle the rest is x*y*radius, so "0*5*top*10*20*3"
        /// yields coords 10, 20 and 3. processOK ends true only when a branch finishes; only then
        /// are globalIndex, the type and, for object2, maxMin set. Any exception, such as too few
        /// fields, restarts the slot through the catch at the end.
        /// </summary>
        public static void fromObjectToValues(int curIndex, bool isObject1, int tempVarIndex)
        {
            // The try covers the whole parse, so an IndexOutOfRangeException from a short record
            // or a FormatException from Convert.ToInt32 never reaches the caller; both end in
            // restart.
            try
            {
                // An index with no record of its kind goes straight to restart.
                if ((isObject1 ? Main.curFile_XML.object1Vals : Main.curFile_XML.object2Vals)[curIndex] != null)
                {
                    // Counts the non-blank '*' tokens of a bundle record: positions 1 to 3 are
                    // header fields, and later tokens are elements.
                    int e = 0;
                    // The slot is restarted before any field is written, so the element counters
                    // raised below start from whatever restart leaves, not from the previously
                    // loaded record.
                    XML.Running.Current_OBJECT.restart(tempVarIndex);
                    // If the index is above object1Count, or the object1 type is none of the four
                    // below, nothing is parsed.
                    if (isObject1 && curIndex <= Main.curFile_XML.object1Count)
                    {
                        if (Main.curFile_XML.objectType1[curIndex] == Common.Variables.XMLObjectType1.circle)
                        {
                            // Circle layout: fields 3 to 5 go to coords[1..3]. fromValuesToObject
                            // writes the same order and will not write back a circle whose radius
                            // coords[3] is 0 or less.
                            string[] aa = Main.curFile_XML.object1Vals[curIndex].Split(new char[] { '*' });
                            Main.tempObject[tempVarIndex].absHeight = Common.Functions.convertToDouble(aa[0].Trim());
                            Main.tempObject[tempVarIndex].relHeight = Common.Functions.convertToDouble(aa[1].Trim());
                            Main.tempObject[tempVarIndex].viewType = Common.Functions.viewTypeFromText(aa[2].Trim());
                            Main.tempObject[tempVarIndex].coords[1] = Common.Functions.convertToDouble(aa[3].Trim());
                            Main.tempObject[tempVarIndex].coords[2] = Common.Functions.convertToDouble(aa[4].Trim());
                            Main.tempObject[tempVarIndex].coords[3] = Common.Functions.convertToDouble(aa[5].Trim());
                            Main.tempObject[tempVarIndex].processOK = true;
                        }
                        else if (Main.curFile_XML.objectType1[curIndex] == Common.Variables.XMLObjectType1.arc)
                        {
                            // Arc layout: fields 3 to 7 go to row 1 of arcCircle_vals, columns 1
                            // to 5. Column 3 is used as the radius in this class (smallArcRadius,
                            // the radius > 0 tests). removingUselessArcs treats column 4 as a
                            // start and column 5 as a signed extent added to it.
                            string[] ab = Main.curFile_XML.object1Vals[curIndex].Split(new char[] { '*' });
                            Main.tempObject[tempVarIndex].absHeight = Common.Functions.convertToDouble(ab[0].Trim());
                            Main.tempObject[tempVarIndex].relHeight = Common.Functions.convertToDouble(ab[1].Trim());
                            Main.tempObject[tempVarIndex].viewType = Common.Functions.viewTypeFromText(ab[2].Trim());
                            Main.tempObject[tempVarIndex].arcCircle_vals[1, 1] = Common.Functions.convertToDouble(ab[3].Trim());
                            Main.tempObject[tempVarIndex].arcCircle_vals[1, 2] = Common.Functions.convertToDouble(ab[4].Trim());
                            Main.tempObject[tempVarIndex].arcCircle_vals[1, 3] = Common.Functions.convertToDouble(ab[5].Trim());
                            Main.tempObject[tempVarIndex].arcCircle_vals[1, 4] = Common.Functions.convertToDouble(ab[6].Trim());
                            Main.tempObject[tempVarIndex].arcCircle_vals[1, 5] = Common.Functions.convertToDouble(ab[7].Trim());
                            Main.tempObject[tempVarIndex].processOK = true;
                        }
                        else if (Main.curFile_XML.objectType1[curIndex] == Common.Variables.XMLObjectType1.straight)
                        {
                            // Straight layout: two point strings kept as text, not parsed.
                            // straightsCount 1 and straightPoints 2 are the values
                            // fromValuesToObject requires before it writes a straight back.
                            string[] ac = Main.curFile_XML.object1Vals[curIndex].Split(new char[] { '*' });
                            Main.tempObject[tempVarIndex].absHeight = Common.Functions.convertToDouble(ac[0].Trim());
                            Main.tempObject[tempVarIndex].relHeight = Common.Functions.convertToDouble(ac[1].Trim());
                            Main.tempObject[tempVarIndex].viewType = Common.Functions.viewTypeFromText(ac[2].Trim());
                            Main.tempObject[tempVarIndex].straights[1, 1] = ac[3].Trim();
                            Main.tempObject[tempVarIndex].straights[1, 2] = ac[4].Trim();
                            Main.tempObject[tempVarIndex].straightsCount = 1;
                            Main.tempObject[tempVarIndex].straightPoints = 2;
                            Main.tempObject[tempVarIndex].processOK = true;
                        }
                        else if (Main.curFile_XML.objectType1[curIndex] == Common.Variables.XMLObjectType1.spline)
                        {
                            // Spline layout: four point strings kept as text. splinePoints 4 is
                            // the value fromValuesToObject checks before it writes a spline back.
                            string[] ad = Main.curFile_XML.object1Vals[curIndex].Split(new char[] { '*' });
                            Main.tempObject[tempVarIndex].absHeight = Common.Functions.convertToDouble(ad[0].Trim());
                            Main.tempObject[tempVarIndex].relHeight = Common.Functions.convertToDouble(ad[1].Trim());
                            Main.tempObject[tempVarIndex].viewType = Common.Functions.viewTypeFromText(ad[2].Trim());
                            Main.tempObject[tempVarIndex].splines[1, 1] = ad[3].Trim();
                            Main.tempObject[tempVarIndex].splines[1, 2] = ad[4].Trim();
                            Main.tempObject[tempVarIndex].splines[1, 3] = ad[5].Trim();
                            Main.tempObject[tempVarIndex].splines[1, 4] = ad[6].Trim();
                            Main.tempObject[tempVarIndex].splinesCount = 1;
                            Main.tempObject[tempVarIndex].splinePoints = 4;
                            Main.tempObject[tempVarIndex].processOK = true;
                        }
                    }
                    else if (!isObject1 && curIndex <= Main.curFile_XML.object2Count)
                    {
                        // Region and newObjectFromSplines are copied for every object2 record
                        // before its type is checked, so even an unlisted type leaves them in the
                        // slot.
                        Main.tempObject[tempVarIndex].region = Main.curFile_XML.object2Region[curIndex];
                        Main.tempObject[tempVarIndex].newObjectFromSplines = Main.curFile_XML.newObjectFromSplines[curIndex];
                        if (Main.curFile_XML.objectType2[curIndex] == Common.Variables.XMLObjectType2.circle)
                        {
                            // Same layout and field order as an object1 circle.
                            string[] ae = Main.curFile_XML.object2Vals[curIndex].Split(new char[] { '*' });
                            Main.tempObject[tempVarIndex].absHeight = Common.Functions.convertToDouble(ae[0].Trim());
                            Main.tempObject[tempVarIndex].relHeight = Common.Functions.convertToDouble(ae[1].Trim());
                            Main.tempObject[tempVarIndex].viewType = Common.Functions.viewTypeFromText(ae[2].Trim());
                            Main.tempObject[tempVarIndex].coords[1] = Common.Functions.convertToDouble(ae[3].Trim());
                            Main.tempObject[tempVarIndex].coords[2] = Common.Functions.convertToDouble(ae[4].Trim());
                            Main.tempObject[tempVarIndex].coords[3] = Common.Functions.convertToDouble(ae[5].Trim());
                            Main.tempObject[tempVarIndex].processOK = true;
                        }
                        else if (Main.curFile_XML.objectType2[curIndex] == Common.Variables.XMLObjectType2.straightsbundle || Main.curFile_XML.objectType2[curIndex] == Common.Variables.XMLObjectType2.polygon)
                        {
                            // Bundle layout: header tokens, then elements such as straight#2#p1#p2
                            // or spline#4#p1#p2#p3#p4. Blank tokens are skipped, which makes the
                            // trailing '*' written by fromValuesToObject harmless on reading.
                            string[] af = Main.curFile_XML.object2Vals[curIndex].Split(new char[] { '*' });
                            foreach (string ag in af)
                            {
                                // A token made only of whitespace is not counted by e, so empty
                                // fields between '*' signs do not shift the header positions.
                                if (ag.Trim().Length >= 1)
                                {
                                    e += 1;
                                    // A token without '#' is read as a header field only at
                                    // positions 1 to 3; any later one is ignored.
                                    if (!ag.Contains("#"))
                                    {
                                        if (e == 1) { Main.tempObject[tempVarIndex].absHeight = Common.Functions.convertToDouble(ag.Trim()); }
                                        else if (e == 2) { Main.tempObject[tempVarIndex].relHeight = Common.Functions.convertToDouble(ag.Trim()); }
                                        else if (e == 3) { Main.tempObject[tempVarIndex].viewType = Common.Functions.viewTypeFromText(ag.Trim()); }
                                    }
                                    else
                                    {
                                        // A straight token is kept only when its count part parses
                                        // to 2. A token with fewer than four '#'-parts throws on
                                        // ah[2] or ah[3], and a count part that is not a number
                                        // throws in Convert.ToInt32; in both cases the catch
                                        // discards the whole record, not just that element.
                                        string[] ah = ag.Split(new char[] { '#' });
                                        if (ah[0].ToLower() == "straight" && Convert.ToInt32(ah[1]) == 2)
                                        {
                                            if (ah[2] != null && ah[3] != null)
                                            {
                                                Main.tempObject[tempVarIndex].straightsCount += 1;
                                                Main.tempObject[tempVarIndex].straights[Main.tempObject[tempVarIndex].straightsCount, 1] = ah[2];
                                                Main.tempObject[tempVarIndex].straights[Main.tempObject[tempVarIndex].straightsCount, 2] = ah[3];
                                            }
                                        }
                                        else if (ah[0].ToLower() == "spline" && Convert.ToInt32(ah[1]) == 4 && ah[1] != null && ah[2] != null && ah[3] != null && ah[4] != null)
                                        {
                                            // Spline tokens need a count part of exactly 4. The
                                            // loop copies ah[2..5] into columns 1..4: ai runs 2,
                                            // 3, 4, 5, and each part lands in column ai - 1.
                                            Main.tempObject[tempVarIndex].splinesCount += 1;
                                            int ai = 1;
                                            do { 
                                                ai += 1;
                                                Main.tempObject[tempVarIndex].splines[Main.tempObject[tempVarIndex].splinesCount, ai - 1] = ah[ai];
                                            } while (ai < 5);
                                        }
                                    }
                                }
                            }
                            Main.tempObject[tempVarIndex].processOK = true;
                        }
                        else if (Main.curFile_XML.objectType2[curIndex] == Common.Variables.XMLObjectType2.arcsbundle)
                        {
                            // Arcsbundle layout: header tokens, then circle#c1#c2#c3#c4#c5,
                            // straight#n#p1#p2 and spline#n#p1#p2#p3#p4 tokens in any order. Each
                            // kind fills its own list and counter, so their relative order in the
                            // text is not kept.
                            string[] aj = Main.curFile_XML.object2Vals[curIndex].Split(new char[] { '*' });
                            foreach (string ak in aj)
                            {
                                if (ak.Trim().Length >= 1)
                                {
                                    e += 1;
                                    if (!ak.Contains("#"))
                                    {
                                        if (e == 1) { Main.tempObject[tempVarIndex].absHeight = Common.Functions.convertToDouble(ak.Trim()); }
                                        else if (e == 2) { Main.tempObject[tempVarIndex].relHeight = Common.Functions.convertToDouble(ak.Trim()); }
                                        else if (e == 3) { Main.tempObject[tempVarIndex].viewType = Common.Functions.viewTypeFromText(ak.Trim()); }
                                    }
                                    else
                                    {
                                        string[] al = ak.Split(new char[] { '#' });
                                        // The tag is compared in lower case, so "Circle" and
                                        // "circle" are read alike; parts 1 to 5 become columns 1
                                        // to 5 of the next arcCircle_vals row.
                                        if (al[0].ToLower() == "circle")
                                        {
                                            Main.tempObject[tempVarIndex].arcCircle_count += 1;
                                            Main.tempObject[tempVarIndex].arcCircle_vals[Main.tempObject[tempVarIndex].arcCircle_count, 1] = Common.Functions.convertToDouble(al[1].Trim());
                                            Main.tempObject[tempVarIndex].arcCircle_vals[Main.tempObject[tempVarIndex].arcCircle_count, 2] = Common.Functions.convertToDouble(al[2].Trim());
                                            Main.tempObject[tempVarIndex].arcCircle_vals[Main.tempObject[tempVarIndex].arcCircle_count, 3] = Common.Functions.convertToDouble(al[3].Trim());
                                            Main.tempObject[tempVarIndex].arcCircle_vals[Main.tempObject[tempVarIndex].arcCircle_count, 4] = Common.Functions.convertToDouble(al[4].Trim());
                                            Main.tempObject[tempVarIndex].arcCircle_vals[Main.tempObject[tempVarIndex].arcCircle_count, 5] = Common.Functions.convertToDouble(al[5].Trim());
                                        }
                                        else if (al[0].ToLower() == "straight")
                                        {
                                            // Part 1, the point count, is not read here; parts 2
                                            // and 3 are the endpoints.
                                            Main.tempObject[tempVarIndex].arcStraight_count += 1;
                                            Main.tempObject[tempVarIndex].arcStraight_vals[Main.tempObject[tempVarIndex].arcStraight_count, 1] = al[2];
                                            Main.tempObject[tempVarIndex].arcStraight_vals[Main.tempObject[tempVarIndex].arcStraight_count, 2] = al[3];
                                        }
                                        else if (al[0].ToLower() == "spline")
                                        {
                                            // Parts 2 to 5 go to columns 1 to 4 with the same ai -
                                            // 1 mapping as bundle splines; unlike there, the count
                                            // part is not checked.
                                            Main.tempObject[tempVarIndex].arcSpline_count += 1;
                                            int am = 1;
                                            do
                                            {
                                                am += 1;
                                                Main.tempObject[tempVarIndex].arcSpline_vals[Main.tempObject[tempVarIndex].arcSpline_count, am - 1] = al[am];
                                            } while (am < 5);
                                        }
                                    }
                                }
                            }

                            Main.tempObject[tempVarIndex].processOK = true;
                            // Smallest and biggest radius over the arc rows, both seeded from row
                            // 1. With radii 3, 7 and 5, the loop leaves smallArcRadius 3 and
                            // bigArcRadius 7; with a single row, both equal that row's radius.
                            Main.tempObject[tempVarIndex].smallArcRadius = Main.tempObject[tempVarIndex].arcCircle_vals[1, 3];
                            Main.tempObject[tempVarIndex].bigArcRadius = Main.tempObject[tempVarIndex].arcCircle_vals[1, 3];
                            if (Main.tempObject[tempVarIndex].arcCircle_count > 1)
                            {
                                int an = 1;
                                do
                                {
                                    an += 1;
                                    if (Main.tempObject[tempVarIndex].arcCircle_vals[an, 3] > Main.tempObject[tempVarIndex].bigArcRadius) { Main.tempObject[tempVarIndex].bigArcRadius = Main.tempObject[tempVarIndex].arcCircle_vals[an, 3]; }
                                    if (Main.tempObject[tempVarIndex].arcCircle_vals[an, 3] < Main.tempObject[tempVarIndex].smallArcRadius) { Main.tempObject[tempVarIndex].smallArcRadius = Main.tempObject[tempVarIndex].arcCircle_vals[an, 3]; }
                                } while (an < Main.tempObject[tempVarIndex].arcCircle_count);
                            }
                        }
                    }
                    // Only a fully parsed record gets an identity. globalIndex is set to curIndex
                    // so that later code can map the slot back to its stored record.
                    if (Main.tempObject[tempVarIndex].processOK)
                    {
                        Main.tempObject[tempVarIndex].globalIndex = curIndex;
                        if (isObject1) { Main.tempObject[tempVarIndex].objectType1 = Main.curFile_XML.objectType1[curIndex]; }
                        else
                        {
                            Main.tempObject[tempVarIndex].objectType2 = Main.curFile_XML.objectType2[curIndex];
                            // maxMin is recomputed by maxMinArray_OBJECT, not read from the stored
                            // object2MaxMin string. In this class its entries are used as two
                            // pairs, [1]/[2] and [3]/[4], when areas are computed.
                            Main.tempObject[tempVarIndex].maxMin = Common.Functions.maxMinArray_OBJECT(curIndex);
                        }
                    }
                }
                else { XML.Running.Current_OBJECT.restart(tempVarIndex); }
            }
            catch { XML.Running.Current_OBJECT.restart(tempVarIndex); }
        }
        /// <summary>
        /// Writes slot tempVarIndex to the store, the reverse of fromObjectToValues, with the same
        /// field order. curIndex 0 appends: object1Count or object2Count is raised and its new
        /// value becomes the index; any other curIndex overwrites that record. Single elements and
        /// object2 circles have a precondition, and when it fails nothing is stored. Bundles are
        /// stored regardless. Besides the record text, each save appends to per-kind lists
        /// (circleVals, arcVals and so on) and, for object2, fills region maps. An exception
        /// restarts the slot, but writes made before it remain in Main.curFile_XML.
        /// </summary>
        public static void fromValuesToObject(int tempVarIndex, int curIndex)
        {
            // Keeps the index as passed, because curIndex is replaced when a record is appended.
            // The arcsbundle second pass needs to know whether the caller named an existing
            // record.
            int tempPos = curIndex;
            string tempString = "";
            try
            {
                // The slot's isObject1 flag, not a parameter, chooses between the object1 and
                // object2 paths.
                if (Main.tempObject[tempVarIndex].isObject1)
                {
                    //Circle;
                    if (Main.tempObject[tempVarIndex].objectType1 == Common.Variables.XMLObjectType1.circle)
                    {
                        // A circle needs a positive radius; with coords[3] at 0 or less, nothing
                        // is written and processOK is left as it was.
                        if (Main.tempObject[tempVarIndex].coords[3] > 0)
                        {
                            tempString = Common.Functions.convertDoubleToString(Main.tempObject[tempVarIndex].absHeight) + "*";
                            tempString = tempString + Common.Functions.convertDoubleToString(Main.tempObject[tempVarIndex].relHeight) + "*";
                            // The view type is stored as its enum name in lower case, which
                            // viewTypeFromText reads back when the record is parsed.
                            tempString = tempString + Main.tempObject[tempVarIndex].viewType.ToString().ToLower() + "*";
                            tempString = tempString + Common.Functions.convertDoubleToString(Main.tempObject[tempVarIndex].coords[1]) + "*";
                            tempString = tempString + Common.Functions.convertDoubleToString(Main.tempObject[tempVarIndex].coords[2]) + "*";
                            tempString = tempString + Common.Functions.convertDoubleToString(Main.tempObject[tempVarIndex].coords[3]);
                            // Appending: with object1Count 4, the circle becomes record 5.
                            if (curIndex == 0) { Main.curFile_XML.object1Count += 1; curIndex = Main.curFile_XML.object1Count; }
                            //Saving the global variables;
                            Main.curFile_XML.objectType1[curIndex] = Common.Variables.XMLObjectType1.circle;
                            Main.curFile_XML.object1Vals[curIndex] = tempString.Trim();
                            // The per-kind list grows on every save, including overwrites of an
                            // existing index, so saving the same record twice adds two circleVals
                            // entries.
                            Main.curFile_XML.circleCount += 1;
                            Main.curFile_XML.circleGlobalIndex1[Main.curFile_XML.circleCount] = curIndex;
                            Main.curFile_XML.circleVals[Main.curFile_XML.circleCount] = tempString.Trim();
                            Main.tempObject[tempVarIndex].processOK = true;
                            // startObject1Index keeps the first object1 index ever written; later
                            // saves do not move it.
                            if (Main.curFile_XML.startObject1Index == 0) { Main.curFile_XML.startObject1Index = curIndex; }
                        }
                    }
                    //Arc;
                    else if (Main.tempObject[tempVarIndex].objectType1 == Common.Variables.XMLObjectType1.arc)
                    {
                        // An arc needs a radius (column 3) above 0 and a non-zero extent (column
                        // 5).
                        if (Main.tempObject[tempVarIndex].arcCircle_vals[1, 3] > 0 && Main.tempObject[tempVarIndex].arcCircle_vals[1, 5] != 0)
                        {
                            tempString = Common.Functions.convertDoubleToString(Main.tempObject[tempVarIndex].absHeight) + "*";
                            tempString = tempString + Common.Functions.convertDoubleToString(Main.tempObject[tempVarIndex].relHeight) + "*";
                            tempString = tempString + Main.tempObject[tempVarIndex].viewType.ToString().ToLower() + "*";
                            tempString = tempString + Common.Functions.convertDoubleToString(Main.tempObject[tempVarIndex].arcCircle_vals[1, 1]) + "*";
                            tempString = tempString + Common.Functions.convertDoubleToString(Main.tempObject[tempVarIndex].arcCircle_vals[1, 2]) + "*";
                            tempString = tempString + Common.Functions.convertDoubleToString(Main.tempObject[tempVarIndex].arcCircle_vals[1, 3]) + "*";
                            tempString = tempString + Common.Functions.convertDoubleToString(Main.tempObject[tempVarIndex].arcCircle_vals[1, 4]) + "*";
                            tempString = tempString + Common.Functions.convertDoubleToString(Main.tempObject[tempVarIndex].arcCircle_vals[1, 5]);
                            // Same append rule as for circles: index 0 takes the next object1
                            // number.
                            if (curIndex == 0) { Main.curFile_XML.object1Count += 1; curIndex = Main.curFile_XML.object1Count; }
                            //Saving the global variables;
                            Main.curFile_XML.objectType1[curIndex] = Common.Variables.XMLObjectType1.arc;
                            Main.curFile_XML.object1Vals[curIndex] = tempString.Trim();
                            Main.curFile_XML.arcCount += 1;
                            Main.curFile_XML.arcGlobalIndex[Main.curFile_XML.arcCount] = curIndex;
                            // arcVals and arcGlobalIndex share the position arcCount, so entry n
                            // of one belongs to entry n of the other.
                            Main.curFile_XML.arcVals[Main.curFile_XML.arcCount] = tempString.Trim();
                            Main.tempObject[tempVarIndex].processOK = true;
                            if (Main.curFile_XML.startObject1Index == 0) { Main.curFile_XML.startObject1Index = curIndex; }
                        }
                    }
                    //Straight;
                    else if (Main.tempObject[tempVarIndex].objectType1 == Common.Variables.XMLObjectType1.straight)
                    {
                        // A straight needs straightPoints 2 and both endpoints. Only row 1 is
                        // written, so a slot that holds several straights stores just the first.
                        if (Main.tempObject[tempVarIndex].straightPoints == 2 && Main.tempObject[tempVarIndex].straights[1, 1] != null && Main.tempObject[tempVarIndex].straights[1, 2] != null)
                        {
                            tempString = Common.Functions.convertDoubleToString(Main.tempObject[tempVarIndex].absHeight) + "*";
                            tempString = tempString + Common.Functions.convertDoubleToString(Main.tempObject[tempVarIndex].relHeight) + "*";
                            tempString = tempString + Main.tempObject[tempVarIndex].viewType.ToString().ToLower() + "*";
                            tempString = tempString + Main.tempObject[tempVarIndex].straights[1, 1] + "*";
                            tempString = tempString + Main.tempObject[tempVarIndex].straights[1, 2];
                            if (curIndex == 0) { Main.curFile_XML.object1Count += 1; curIndex = Main.curFile_XML.object1Count; }
                            //Saving the global variables;
                            Main.curFile_XML.objectType1[curIndex] = Common.Variables.XMLObjectType1.straight;
                            Main.curFile_XML.object1Vals[curIndex] = tempString.Trim();
                            // straightPoints is stored per record index as well as being implied
                            // by the text.
                            Main.curFile_XML.straightPoints[curIndex] = Main.tempObject[tempVarIndex].straightPoints;
                            Main.curFile_XML.straightCount += 1;
                            Main.curFile_XML.straightGlobalIndex[Main.curFile_XML.straightCount] = curIndex;
                            Main.curFile_XML.straightVals[Main.curFile_XML.straightCount] = tempString.Trim();
                            Main.tempObject[tempVarIndex].processOK = true;
                            if (Main.curFile_XML.startObject1Index == 0) { Main.curFile_XML.startObject1Index = curIndex; }
                        }
                    }
                    //Spline;
                    else if (Main.tempObject[tempVarIndex].objectType1 == Common.Variables.XMLObjectType1.spline)
                    {
                        // A spline needs splinePoints 4 and all four points of row 1.
                        if (Main.tempObject[tempVarIndex].splinePoints == 4 && Main.tempObject[tempVarIndex].splines[1, 1] != null && Main.tempObject[tempVarIndex].splines[1, 2] != null && Main.tempObject[tempVarIndex].splines[1, 3] != null && Main.tempObject[tempVarIndex].splines[1, 4] != null)
                        {
                            tempString = Common.Functions.convertDoubleToString(Main.tempObject[tempVarIndex].absHeight) + "*";
                            tempString = tempString + Common.Functions.convertDoubleToString(Main.tempObject[tempVarIndex].relHeight) + "*";
                            tempString = tempString + Main.tempObject[tempVarIndex].viewType.ToString().ToLower() + "*";
                            tempString = tempString + Main.tempObject[tempVarIndex].splines[1, 1] + "*";
                            tempString = tempString + Main.tempObject[tempVarIndex].splines[1, 2] + "*";
                            tempString = tempString + Main.tempObject[tempVarIndex].splines[1, 3] + "*";
                            tempString = tempString + Main.tempObject[tempVarIndex].splines[1, 4];
                            if (curIndex == 0) { Main.curFile_XML.object1Count += 1; curIndex = Main.curFile_XML.object1Count; }
                            //Saving the global variables;
                            Main.curFile_XML.objectType1[curIndex] = Common.Variables.XMLObjectType1.spline;
                            Main.curFile_XML.object1Vals[curIndex] = tempString.Trim();
                            // splinePoints is stored per record index, as straightPoints is for
                            // straights.
                            Main.curFile_XML.splinePoints[curIndex] = Main.tempObject[tempVarIndex].splinePoints;
                            Main.curFile_XML.splineCount += 1;
                            Main.curFile_XML.splineGlobalIndex[Main.curFile_XML.splineCount] = curIndex;
                            Main.curFile_XML.splineVals[Main.curFile_XML.splineCount] = tempString.Trim();
                            Main.tempObject[tempVarIndex].processOK = true;
                            if (Main.curFile_XML.startObject1Index == 0) { Main.curFile_XML.startObject1Index = curIndex; }
                        }
                    }
                }
                else
                {
                    // Circle.
                    if (Main.tempObject[tempVarIndex].objectType2 == Common.Variables.XMLObjectType2.circle)
                    {
                        // Object2 circle: the same text as an object1 circle, plus region links,
                        // the maxMin string and the biggest top radius.
                        if (Main.tempObject[tempVarIndex].coords[3] > 0)
                        {
                            tempString = Common.Functions.convertDoubleToString(Main.tempObject[tempVarIndex].absHeight) + "*";
                            tempString = tempString + Common.Functions.convertDoubleToString(Main.tempObject[tempVarIndex].relHeight) + "*";
                            tempString = tempString + Main.tempObject[tempVarIndex].viewType.ToString().ToLower() + "*";
                            tempString = tempString + Common.Functions.convertDoubleToString(Main.tempObject[tempVarIndex].coords[1]) + "*";
                            tempString = tempString + Common.Functions.convertDoubleToString(Main.tempObject[tempVarIndex].coords[2]) + "*";
                            tempString = tempString + Common.Functions.convertDoubleToString(Main.tempObject[tempVarIndex].coords[3]);

                            // Append for object2 uses object2Count, a numbering separate from
                            // object1Count.
                            if (curIndex == 0) { Main.curFile_XML.object2Count += 1; curIndex = Main.curFile_XML.object2Count; }
                            Main.curFile_XML.newObjectFromSplines[curIndex] = Main.tempObject[tempVarIndex].newObjectFromSplines;
                            // For STEP input, outside the post-generation pass, the record is tied
                            // to the advanced face currently being processed.
                            if (!Main.curFile_XML.xmlObjectsPostGeneration && Common.Start.curFile_Global.inputType == Common.Variables.inputType.STEP) { STEP.Main.curFile_STEP.object2AdvancedFace[curIndex] = STEP.Main.curFile_STEP.curAdvancedFace; }
                            Main.curFile_XML.object2Region[curIndex] = Main.tempObject[tempVarIndex].region;
                            Main.curFile_XML.objectType2[curIndex] = Common.Variables.XMLObjectType2.circle;
                            Main.curFile_XML.object2Vals[curIndex] = tempString.Trim();
                            // maxMin is stored as its four entries joined by '*', separately from
                            // the record text.
                            string tempString2 = Common.Functions.convertDoubleToString(Main.tempObject[tempVarIndex].maxMin[1]) + "*";
                            tempString2 = tempString2 + Common.Functions.convertDoubleToString(Main.tempObject[tempVarIndex].maxMin[2]) + "*";
                            tempString2 = tempString2 + Common.Functions.convertDoubleToString(Main.tempObject[tempVarIndex].maxMin[3]) + "*";
                            tempString2 = tempString2 + Common.Functions.convertDoubleToString(Main.tempObject[tempVarIndex].maxMin[4]);
                            Main.curFile_XML.object2MaxMin[curIndex] = tempString2;
                            Main.curFile_XML.circleGlobalIndex2[Main.curFile_XML.circleCount] = curIndex;
                            Main.curFile_XML.circleVals[Main.curFile_XML.circleCount] = tempString.Trim();
                            Main.curFile_XML.circleRegion[Main.curFile_XML.circleCount] = Main.tempObject[tempVarIndex].region;
                            // The two region maps let other code go from a region to its object2
                            // type and to its record index.
                            Main.curFile_XML.regionIsObject2[Main.tempObject[tempVarIndex].region] = Main.tempObject[tempVarIndex].objectType2;
                            Main.curFile_XML.object2FromRegion[Main.tempObject[tempVarIndex].region] = curIndex;
                            // Only top-view circles compete for biggestTopRadius. A circle of
                            // equal radius does not replace the current holder, because the
                            // comparison is strict.
                            if (Main.tempObject[tempVarIndex].coords[3] > Main.curFile_XML.biggestTopRadius && Main.tempObject[tempVarIndex].viewType == Common.Variables.viewType.top)
                            {
                                Main.curFile_XML.biggestTopRadius = Main.tempObject[tempVarIndex].coords[3];
                                Main.curFile_XML.biggestTopRadiusIndex = curIndex;
                            }
                            Main.tempObject[tempVarIndex].processOK = true;
                        }
                    }
                    // Straightsbundle or Polygon;
                    else if (Main.tempObject[tempVarIndex].objectType2 == Common.Variables.XMLObjectType2.straightsbundle || Main.tempObject[tempVarIndex].objectType2 == Common.Variables.XMLObjectType2.polygon)
                    {
                        // Bundles have no precondition: the index is taken, counters are raised
                        // and the record is written before any element is checked. processOK then
                        // depends only on how many elements were written.
                        if (curIndex == 0) { Main.curFile_XML.object2Count += 1; curIndex = Main.curFile_XML.object2Count; }
                        Main.curFile_XML.newObjectFromSplines[curIndex] = Main.tempObject[tempVarIndex].newObjectFromSplines;
                        int numOfElements = 0;
                        // numOfElements takes the new straightsBundleCount or polygonCount, and
                        // for both kinds it indexes straightsBundleRegion below.
                        if (Main.tempObject[tempVarIndex].objectType2 == Common.Variables.XMLObjectType2.straightsbundle)
                        {
                            Main.curFile_XML.straightsBundleCount += 1;
                            Main.curFile_XML.objectType2[curIndex] = Common.Variables.XMLObjectType2.straightsbundle;
                            numOfElements = Main.curFile_XML.straightsBundleCount;
                        }
                        else
                        {
                            Main.curFile_XML.polygonCount += 1;
                            Main.curFile_XML.objectType2[curIndex] = Common.Variables.XMLObjectType2.polygon;
                            numOfElements = Main.curFile_XML.polygonCount;
                        }
                        Main.curFile_XML.object2Region[curIndex] = Main.tempObject[tempVarIndex].region;
                        if (!Main.curFile_XML.xmlObjectsPostGeneration && Common.Start.curFile_Global.inputType == Common.Variables.inputType.STEP) { STEP.Main.curFile_STEP.object2AdvancedFace[curIndex] = STEP.Main.curFile_STEP.curAdvancedFace; }
                        // globalIndex is set here even if no element is later written, unlike the
                        // single-element paths, where it is set only by fromObjectToValues.
                        Main.tempObject[tempVarIndex].globalIndex = curIndex;
                        //Saving the global variables;
                        tempString = Common.Functions.convertDoubleToString(Main.tempObject[tempVarIndex].absHeight) + "*";
                        tempString = tempString + Common.Functions.convertDoubleToString(Main.tempObject[tempVarIndex].relHeight) + "*";
                        // The view type is written as ToString gives it, without the ToLower used
                        // for single elements; reading goes through viewTypeFromText either way.
                        tempString = tempString + Main.tempObject[tempVarIndex].viewType.ToString() + "*";
                        int numOfValidElements = 0;
                        int j = 0;
                        // Each straight becomes straight#<straightPoints>#p1#p2*. Rows with a
                        // missing endpoint are skipped and not counted. The slot-wide
                        // straightPoints value is written for every row.
                        if (Main.tempObject[tempVarIndex].straightsCount > 0)
                        {
                            do
                            {
                                j += 1;
                                if (Main.tempObject[tempVarIndex].straights[j, 1] != null && Main.tempObject[tempVarIndex].straights[j, 2] != null)
                                {
                                    numOfValidElements += 1;
                                    tempString += "straight";
                                    tempString = tempString + "#" + Main.tempObject[tempVarIndex].straightPoints;
                                    tempString = tempString + "#" + Main.tempObject[tempVarIndex].straights[j, 1];
                                    tempString = tempString + "#" + Main.tempObject[tempVarIndex].straights[j, 2] + "*";
                                }
                            } while (j < Main.tempObject[tempVarIndex].straightsCount);
                        }
                        // Splines follow as spline#<splinePoints>#p1#p2#p3#p4*. With one straight
                        // and one spline, the text is the header, then straight#2#a#b*, then
                        // spline#4#c#d#e#f*. It ends in '*', because Trim removes only whitespace.
                        if (Main.tempObject[tempVarIndex].splinesCount > 0)
                        {
                            j = 0;
                            do
                            {
                                j += 1;
                                if (Main.tempObject[tempVarIndex].splines[j, 1] != null && Main.tempObject[tempVarIndex].splines[j, 2] != null && Main.tempObject[tempVarIndex].splines[j, 3] != null && Main.tempObject[tempVarIndex].splines[j, 4] != null)
                                {
                                    numOfValidElements += 1;
                                    tempString += "spline";
                                    tempString = tempString + "#" + Main.tempObject[tempVarIndex].splinePoints;
                                    tempString = tempString + "#" + Main.tempObject[tempVarIndex].splines[j, 1];
                                    tempString = tempString + "#" + Main.tempObject[tempVarIndex].splines[j, 2];
                                    tempString = tempString + "#" + Main.tempObject[tempVarIndex].splines[j, 3];
                                    tempString = tempString + "#" + Main.tempObject[tempVarIndex].splines[j, 4] + "*";
                                }
                            } while (j < Main.tempObject[tempVarIndex].splinesCount);
                        }
                        // All straights come before all splines in the text, whatever order they
                        // had in the slot.
                        Main.curFile_XML.object2Vals[curIndex] = tempString.Trim();
                        string tempString2 = Common.Functions.convertDoubleToString(Main.tempObject[tempVarIndex].maxMin[1]) + "*";
                        tempString2 = tempString2 + Common.Functions.convertDoubleToString(Main.tempObject[tempVarIndex].maxMin[2]) + "*";
                        tempString2 = tempString2 + Common.Functions.convertDoubleToString(Main.tempObject[tempVarIndex].maxMin[3]) + "*";
                        tempString2 = tempString2 + Common.Functions.convertDoubleToString(Main.tempObject[tempVarIndex].maxMin[4]);
                        // The extent string has the same four-field form as for object2 circles.
                        Main.curFile_XML.object2MaxMin[curIndex] = tempString2;
                        Main.curFile_XML.straightsBundleRegion[numOfElements] = Main.tempObject[tempVarIndex].region;
                        Main.curFile_XML.regionIsObject2[Main.tempObject[tempVarIndex].region] = Main.tempObject[tempVarIndex].objectType2;
                        Main.curFile_XML.object2FromRegion[Main.tempObject[tempVarIndex].region] = curIndex;
                        // processOK is set only when at least one element was written, yet the
                        // record, its maxMin and the region maps are stored either way.
                        if (numOfValidElements > 0) { Main.tempObject[tempVarIndex].processOK = true; }
                    }
                    // Arcsbundle.
                    else if (Main.tempObject[tempVarIndex].objectType2 == Common.Variables.XMLObjectType2.arcsbundle)
                    {
                        // Arcsbundles are saved in two passes, chosen by arcsBundleAllDone. While
                        // it is false, a call with curIndex 0 creates only the record's identity:
                        // the index, region maps, counters and the header text kept in
                        // arcsBundleLastVals. No record text is written in this pass, and a call
                        // with a non-zero curIndex does nothing at all.
                        if (!Main.curFile_XML.arcsBundleAllDone)
                        {
                            if (curIndex == 0)
                            {
                                Main.curFile_XML.object2Count += 1; curIndex = Main.curFile_XML.object2Count;
                                if (Common.Start.curFile_Global.inputType == Common.Variables.inputType.STEP) { STEP.Main.curFile_STEP.object2AdvancedFace[curIndex] = STEP.Main.curFile_STEP.curAdvancedFace; }
                                Main.curFile_XML.newObjectFromSplines[curIndex] = Main.tempObject[tempVarIndex].newObjectFromSplines;
                                Main.curFile_XML.arcsBundleCount += 1;
                                Main.curFile_XML.object2Region[curIndex] = Main.tempObject[tempVarIndex].region;
                                Main.curFile_XML.objectType2[curIndex] = Common.Variables.XMLObjectType2.arcsbundle;
                                Main.curFile_XML.arcsBundleGlobalIndex[Main.curFile_XML.arcsBundleCount] = curIndex;
                                // arcsBundleLastObject2 and arcsBundleLastVals remember the bundle
                                // most recently opened, and the second pass falls back on
                                // arcsBundleLastVals for its header.
                                Main.curFile_XML.arcsBundleLastObject2 = curIndex;
                                tempString = Common.Functions.convertDoubleToString(Main.tempObject[tempVarIndex].absHeight) + "*";
                                tempString = tempString + Common.Functions.convertDoubleToString(Main.tempObject[tempVarIndex].relHeight) + "*";
                                tempString = tempString + Main.tempObject[tempVarIndex].viewType.ToString() + "*";
                                Main.curFile_XML.arcsBundleLastVals = tempString;
                                Main.curFile_XML.arcsBundleRegion[Main.curFile_XML.arcsBundleCount] = Main.tempObject[tempVarIndex].region;
                                Main.curFile_XML.regionIsObject2[Main.tempObject[tempVarIndex].region] = Main.tempObject[tempVarIndex].objectType2;
                                Main.tempObject[tempVarIndex].globalIndex = curIndex;
                                Main.tempObject[tempVarIndex].processOK = true;
                                Main.curFile_XML.object2FromRegion[Main.tempObject[tempVarIndex].region] = curIndex;
                                // Up to 99 imperfect bundles are remembered, at entries 1 to 99;
                                // further ones are not recorded.
                                if (Common.Start.curFile_Global.inputType == Common.Variables.inputType.STEP && STEP.Main.curFile_STEP.isImperfectBundle && STEP.Main.curFile_STEP.imperfectBundleCount < 99)
                                {
                                    STEP.Main.curFile_STEP.imperfectBundleCount += 1;
                                    STEP.Main.curFile_STEP.imperfectBundles[STEP.Main.curFile_STEP.imperfectBundleCount] = curIndex;
                                }
                            }
                        }
                        else
                        {
                            // Second pass. curIndex 0 means the record numbered object2Count. That
                            // is the index the first pass gave this bundle only if no other
                            // object2 was appended in between.
                            if (curIndex == 0) { curIndex = Main.curFile_XML.object2Count; }
                            Main.tempObject[tempVarIndex].globalIndex = curIndex;
                            //Saving the global variables;
                            tempString = "";
                            // The text starts from the record already stored at the index the
                            // caller named, or else from the header saved in the first pass. New
                            // elements are appended after it, so saving into a record that already
                            // holds elements keeps the old ones and adds the new ones.
                            if (tempPos != 0 && Main.curFile_XML.object2Vals[tempPos] != null) { tempString = Main.curFile_XML.object2Vals[tempPos]; }
                            else { tempString = Main.curFile_XML.arcsBundleLastVals; }
                            int numOfValidElements = 0;
                            int i = 0;
                            // Circles with radius above 0 are written as circle#c1#c2#c3#c4#c5*.
                            // This is a do-while, so row 1 is examined even when arcCircle_count
                            // is 0.
                            do
                            {
                                i += 1;
                                if (Main.tempObject[tempVarIndex].arcCircle_vals[i, 3] > 0)
                                {
                                    numOfValidElements += 1;
                                    tempString += "circle";
                                    tempString = tempString + "#" + Common.Functions.convertDoubleToString(Main.tempObject[tempVarIndex].arcCircle_vals[i, 1]);
                                    tempString = tempString + "#" + Common.Functions.convertDoubleToString(Main.tempObject[tempVarIndex].arcCircle_vals[i, 2]);
                                    tempString = tempString + "#" + Common.Functions.convertDoubleToString(Main.tempObject[tempVarIndex].arcCircle_vals[i, 3]);
                                    tempString = tempString + "#" + Common.Functions.convertDoubleToString(Main.tempObject[tempVarIndex].arcCircle_vals[i, 4]);
                                    tempString = tempString + "#" + Common.Functions.convertDoubleToString(Main.tempObject[tempVarIndex].arcCircle_vals[i, 5]) + "*";
                                }
                            } while (i < Main.tempObject[tempVarIndex].arcCircle_count);
                            // Arc straights are appended after all circles, and arc splines after
                            // all straights.
                            if (Main.tempObject[tempVarIndex].arcStraight_count > 0)
                            {
                                i = 0;
                                do
                                {
                                    i += 1;
                                    if (Main.tempObject[tempVarIndex].arcStraight_vals[i, 1] != null && Main.tempObject[tempVarIndex].arcStraight_vals[i, 2] != null)
                                    {
                                        numOfValidElements += 1;
                                        tempString += "straight";
                                        // Arc straights and splines take their count part from the
                                        // slot-wide straightPoints and splinePoints;
                                        // fromObjectToValues ignores that part for arcsbundle
                                        // elements.
                                        tempString = tempString + "#" + Main.tempObject[tempVarIndex].straightPoints;
                                        tempString = tempString + "#" + Main.tempObject[tempVarIndex].arcStraight_vals[i, 1];
                                        tempString = tempString + "#" + Main.tempObject[tempVarIndex].arcStraight_vals[i, 2] + "*";
                                    }
                                } while (i < Main.tempObject[tempVarIndex].arcStraight_count);
                            }
                            if (Main.tempObject[tempVarIndex].arcSpline_count > 0)
                            {
                                i = 0;
                                do
                                {
                                    i += 1;
                                    if (Main.tempObject[tempVarIndex].arcSpline_vals[i, 1] != null && Main.tempObject[tempVarIndex].arcSpline_vals[i, 2] != null && Main.tempObject[tempVarIndex].arcSpline_vals[i, 3] != null && Main.tempObject[tempVarIndex].arcSpline_vals[i, 4] != null)
                                    {
                                        numOfValidElements += 1;
                                        tempString += "spline";
                                        tempString = tempString + "#" + Main.tempObject[tempVarIndex].splinePoints;
                                        tempString = tempString + "#" + Main.tempObject[tempVarIndex].arcSpline_vals[i, 1];
                                        tempString = tempString + "#" + Main.tempObject[tempVarIndex].arcSpline_vals[i, 2];
                                        tempString = tempString + "#" + Main.tempObject[tempVarIndex].arcSpline_vals[i, 3];
                                        tempString = tempString + "#" + Main.tempObject[tempVarIndex].arcSpline_vals[i, 4] + "*";
                                    }
                                } while (i < Main.tempObject[tempVarIndex].arcSpline_count);
                            }
                            // The text is stored even when no element qualified; only processOK
                            // reports whether any did.
                            Main.curFile_XML.object2Vals[curIndex] = tempString.Trim();
                            if (numOfValidElements > 0) { Main.tempObject[tempVarIndex].processOK = true; }
                        }
                    }
                }
            }
            catch { XML.Running.Current_OBJECT.restart(tempVarIndex); }
        }
        /// <summary>
        /// Loads curIndex into slot tempVar. It is read as an object1 record only when the object2
        /// type stored at that index is circle, and as object2 otherwise. The returned string is
        /// the empty value set at the start.
        /// </summary>
        private static string retrievingPreviousInfo(int curIndex, int tempVar)
        {
            string tempString = "";
            bool yes = true;
            if (Main.curFile_XML.objectType2[curIndex] != Common.Variables.XMLObjectType2.circle) { yes = false; }
            fromObjectToValues(curIndex, yes, tempVar);
            return tempString;
        }
        /// <summary>
        /// Restarts slot tempVarNo and fills it from the region's attribute table. baseHeight reads
        /// attributes[region, 1, 1] into absHeight, and relHeight reads attributes[region, 2, 1]
        /// into relHeight. Other attribute kinds in the list are ignored, and a kind listed twice
        /// is simply read twice.
        /// </summary>
        public static void defXML_READING(int region, int tempVarNo, Main.OutputXMLGenericAttributes[] attributes)
        {
            XML.Running.Current_OBJECT.restart(tempVarNo);
            foreach (Main.OutputXMLGenericAttributes e in attributes)
            {
                if (e == Main.OutputXMLGenericAttributes.baseHeight)
                {
                    Main.tempObject[tempVarNo].absHeight = Common.Functions.convertToDouble(Main.curFile_XML.attributes[region, 1, 1]);
                }
                else if (e == Main.OutputXMLGenericAttributes.relHeight)
                {
                    Main.tempObject[tempVarNo].relHeight = Common.Functions.convertToDouble(Main.curFile_XML.attributes[region, 2, 1]);
                }
            }
        }
        /// <summary>
        /// Inverse of defXML_READING for the same two attributes: writes the slot's heights as text
        /// into attributes[region, 1, 1] and attributes[region, 2, 1]. The slot is not restarted
        /// here, so it must already hold the heights to be written.
        /// </summary>
        public static void defXML_EDITING(int region, int tempVarNo, Main.OutputXMLGenericAttributes[] attributes)
        {
            foreach (Main.OutputXMLGenericAttributes e in attributes)
            {
                if (e == Main.OutputXMLGenericAttributes.baseHeight)
                {
                    Main.curFile_XML.attributes[region, 1, 1] = Common.Functions.convertDoubleToString(Main.tempObject[tempVarNo].absHeight);
                }
                else if (e == Main.OutputXMLGenericAttributes.relHeight)
                {
                    Main.curFile_XML.attributes[region, 2, 1] = Common.Functions.convertDoubleToString(Main.tempObject[tempVarNo].relHeight);
                }
            }
        }
        /// <summary>
        /// Copies object2 record index0 into the view type that getParallelViewType gives for its
        /// current view. Slot tempVar receives the record, and slot tempVar + 1 is handed to
        /// idealAbsHeight, elementAlreadyThere and createNewObjectDiffViewType, so both slots are
        /// overwritten. Returns false when the duplicate check finds a match or when creation
        /// fails; otherwise it returns true. With removeOriginal, the source region, and the one
        /// after it, is deleted only after a successful creation.
        /// </summary>
        public static bool movingObjectToParallelViewType(int index0, double relHeight, bool isDefinitive, bool removeOriginal, int tempVar)
        {
            fromObjectToValues(index0, false, tempVar);
            bool yes = true;
            // The new view type depends only on the loaded record's current view type.
            Common.Variables.viewType parallel = Common.Functions.getParallelViewType(Main.tempObject[tempVar].viewType);
            double absHeight = Common.Functions.idealAbsHeight(Main.tempObject[tempVar].objectType2, Main.tempObject[tempVar].region, parallel, false, tempVar + 1);
            // A relative height of 0 forces the absolute height to 0, both in the local value and
            // in the text passed on.
            if (relHeight == 0) { absHeight = 0; }
            string[] tempNewObjectVals = new string[2];
            tempNewObjectVals[0] = Common.Functions.convertDoubleToString(absHeight);
            tempNewObjectVals[1] = Common.Functions.convertDoubleToString(relHeight);
            if (relHeight == 0) { tempNewObjectVals[0] = "0"; }
            // The global relHeight becomes the sum of both heights read back from their text form,
            // so it carries any rounding that convertDoubleToString applies. With absHeight 12 and
            // relHeight 3 it is 15; with relHeight 0 it is 0.
            Common.Start.curItem_Global.relHeight = Common.Functions.convertToDouble(tempNewObjectVals[0]) + Common.Functions.convertToDouble(tempNewObjectVals[1]);
            int tempVarToUse = tempVar + 1;

            // If elementAlreadyThere reports a match, nothing is created and the original is kept.
            bool yes_2 = elementAlreadyThere(Main.tempObject[tempVar].globalIndex, tempVarToUse);
            if (!yes_2)
            {
                int[] newObject = Main.createNewObjectDiffViewType(index0, parallel, tempNewObjectVals, false, tempVarToUse);
                // Entry 1 of the returned array at 0 or less counts as failure and leaves the
                // original untouched.
                if (newObject[1] <= 0) { yes = false; }
                else if (removeOriginal) { deleteXMLObject(Main.tempObject[tempVar].region); }
            }
            else { yes = false; }
            return yes;
        }
        /// <summary>
        /// Reports whether a stored object2 of the same kind and view type spans about the same
        /// extent as the object in slot tempVar. The reference extent comes from getMaxMinArray on
        /// the slot's globalIndex, with slot tempVar + 1 as scratch. Each record in the per-kind
        /// index list is loaded into lastTempVar, and its extent is taken with lastTempVar + 1. The
        /// first match ends the scan; types other than the four listed return false.
        /// </summary>
        public static bool elementAlreadyThere(int tempVar, int lastTempVar)
        {
            bool yes = false;
            double[] tempMaxMin = Common.Functions.getMaxMinArray(Main.tempObject[tempVar].globalIndex, tempVar + 1);
            int numOfObject2 = 0;
            // The per-kind count decides how many list entries are walked; circles use circleCount
            // with the circleGlobalIndex2 list.
            if (Main.tempObject[tempVar].objectType2 == Common.Variables.XMLObjectType2.circle) { numOfObject2 = Main.curFile_XML.circleCount; }
            else if (Main.tempObject[tempVar].objectType2 == Common.Variables.XMLObjectType2.arcsbundle) { numOfObject2 = Main.curFile_XML.arcsBundleCount; }
            else if (Main.tempObject[tempVar].objectType2 == Common.Variables.XMLObjectType2.polygon) { numOfObject2 = Main.curFile_XML.polygonCount; }
            else if (Main.tempObject[tempVar].objectType2 == Common.Variables.XMLObjectType2.straightsbundle) { numOfObject2 = Main.curFile_XML.straightsBundleCount; }
            if (numOfObject2 > 0)
            {
                int curIndex2 = 0;
                int j = 0;
                do
                {
                    j += 1;
                    if (Main.tempObject[tempVar].objectType2 == Common.Variables.XMLObjectType2.circle) { curIndex2 = Main.curFile_XML.circleGlobalIndex2[j]; }
                    else if (Main.tempObject[tempVar].objectType2 == Common.Variables.XMLObjectType2.arcsbundle) { curIndex2 = Main.curFile_XML.arcsBundleGlobalIndex[j]; }
                    else if (Main.tempObject[tempVar].objectType2 == Common.Variables.XMLObjectType2.straightsbundle) { curIndex2 = Main.curFile_XML.straightsBundleGlobalIndex[j]; }
                    else if (Main.tempObject[tempVar].objectType2 == Common.Variables.XMLObjectType2.polygon) { curIndex2 = Main.curFile_XML.polygonGlobalIndex[j]; }
                    fromObjectToValues(curIndex2, false, lastTempVar);
                    // Records without a region or with a retired region are passed over, and so
                    // are those in a different view type.
                    if (Main.tempObject[lastTempVar].region > 0 && Main.curFile_XML.regionWrong[Main.tempObject[lastTempVar].region] == false && Main.tempObject[lastTempVar].viewType == Main.tempObject[tempVar].viewType)
                    {
                        double[] tempMaxMin2 = Common.Functions.getMaxMinArray(curIndex2, lastTempVar + 1);
                        // All four extent entries must be similar at 0.99; three close values and
                        // one far value do not match.
                        if (Common.Functions.comparingSimilarVals(tempMaxMin[1], tempMaxMin2[1], 0.99) && Common.Functions.comparingSimilarVals(tempMaxMin[2], tempMaxMin2[2], 0.99)
                        && Common.Functions.comparingSimilarVals(tempMaxMin[3], tempMaxMin2[3], 0.99) && Common.Functions.comparingSimilarVals(tempMaxMin[4], tempMaxMin2[4], 0.99))
                        {
                            yes = true;
                            break;
                        }
                    }
                } while (j < numOfObject2);
            }
            return yes;
        }
        /// <summary>
        /// Restarts slot curTempVar and, for straightsbundle only, appends rows of the string
        /// tables to its straights list. Other kinds only restart the slot, and doubleVals is not
        /// read. Rows and columns start at 1: a stringVals1 of size [3, 3] contributes rows 1 and
        /// 2, columns 1 and 2, and each row only when both columns are non-null.
        /// </summary>
        public static void valsToGlobalArrays(int curTempVar, Common.Variables.XMLObjectType2 curObject2Type, double[,] doubleVals, string[,] stringVals1, string[,] stringVals2)
        {
            XML.Running.Current_OBJECT.restart(curTempVar);
            if (curObject2Type == Common.Variables.XMLObjectType2.straightsbundle)
            {
                int i;
                //STRINGVALS1;
                if (stringVals1 != null && stringVals1.GetLength(0) > 0 && stringVals1.GetLength(1) > 2)
                {
                    i = 0;
                    do
                    {
                        i += 1;
                        // A row with a null endpoint is skipped without using up a straights row.
                        if (stringVals1[i, 1] != null && stringVals1[i, 2] != null)
                        {
                            Main.tempObject[curTempVar].straightsCount += 1;
                            int j = 0;
                            do
                            {
                                j += 1;
                                Main.tempObject[curTempVar].straights[Main.tempObject[curTempVar].straightsCount, j] = stringVals1[i, j];
                            } while (j < 2);
                        }
                    } while (i < stringVals1.GetLength(0) - 1);
                }
                //STRINGVALS2;
                if (stringVals2 != null)
                {
                    i = 0;
                    // stringVals2 needs at least five columns, and its rows 1 to GetLength(0) - 1
                    // are read.
                    if (stringVals2.GetLength(0) > 0 && stringVals2.GetLength(1) > 4)
                    {
                        do
                        {
                            i += 1;
                            if (stringVals2[i, 1] != null && stringVals2[i, 2] != null && stringVals2[i, 3] != null && stringVals2[i, 4] != null)
                            {
                                Main.tempObject[curTempVar].straightsCount += 1;
                                int j = 0;
                                do
                                {
                                    j += 1;
                                    Main.tempObject[curTempVar].straights[Main.tempObject[curTempVar].straightsCount, j] = stringVals2[i, j];
                                } while (j < 4);
                            }
                        } while (i < stringVals2.GetLength(0) - 1);
                    }
                }
            }
        }
        /// <summary>
        /// Counts the elements of slot curTempVar that pass the validity checks. It returns [1]
        /// straights, [2] splines and, for arcsbundles, [3] circles with radius above 0. Entries 0
        /// and 4 stay 0, and every entry stays 0 for circles and for any other kind. Straights are
        /// checked through straightIsValid and splines through splineIsValid; each receives an
        /// array whose entry 0 is blank and whose later entries are the points.
        /// </summary>
        public static int[] validElementsInObject2(int curTempVar, Common.Variables.XMLObjectType2 curObjectType2)
        {
            int[] validElementsVec = new int[5];
            int i = 0;
            if (curObjectType2 == Common.Variables.XMLObjectType2.straightsbundle || curObjectType2 == Common.Variables.XMLObjectType2.polygon)
            {
                int tempVal_1 = 0;
                int tempVal_2 = 0;
                if (Main.tempObject[curTempVar].straightsCount > 0)
                {
                    // Rows 1 to straightsCount are visited, including rows blanked by
                    // repeatedStraights or removingRepeatedStraights; whether those count is up to
                    // straightIsValid.
                    do
                    {
                        i += 1;
                        string[] tempStraightVal = new string[3];
                        tempStraightVal[0] = "";
                        tempStraightVal[1] = Main.tempObject[curTempVar].straights[i, 1];
                        tempStraightVal[2] = Main.tempObject[curTempVar].straights[i, 2];
                        if (Common.Calcs.Straights.straightIsValid(tempStraightVal)) { tempVal_1 += 1; }
                    } while (i < Main.tempObject[curTempVar].straightsCount);
                }

                // Spline rows 1 to splinesCount are visited the same way, each given as a
                // five-entry array with a blank entry 0.
                if (Main.tempObject[curTempVar].splinesCount > 0)
                {
                    i = 0;
                    do
                    {
                        i += 1;
                        string[] splineVal = new string[5];
                        splineVal[0] = "";
                        splineVal[1] = Main.tempObject[curTempVar].splines[i, 1];
                        splineVal[2] = Main.tempObject[curTempVar].splines[i, 2];
                        splineVal[3] = Main.tempObject[curTempVar].splines[i, 3];
                        splineVal[4] = Main.tempObject[curTempVar].splines[i, 4];
                        string[] splineString = splineVal;
                        if (Common.Calcs.Splines.splineIsValid(splineString)) { tempVal_2 += 1; }
                    } while (i < Main.tempObject[curTempVar].splinesCount);
                }
                validElementsVec[1] = tempVal_1;
                validElementsVec[2] = tempVal_2;
            }
            else if (curObjectType2 == Common.Variables.XMLObjectType2.arcsbundle)
            {
                int tempVal_1 = 0;
                int tempVal_2 = 0;
                int tempVal_3 = 0;
                if (Main.tempObject[curTempVar].arcStraight_count > 0)
                {
                    do
                    {
                        i += 1;
                        string[] tempStraightVal = new string[3];
                        tempStraightVal[0] = "";
                        tempStraightVal[1] = Main.tempObject[curTempVar].arcStraight_vals[i, 1];
                        tempStraightVal[2] = Main.tempObject[curTempVar].arcStraight_vals[i, 2];
                        if (Common.Calcs.Straights.straightIsValid(tempStraightVal)) { tempVal_1 += 1; }
                    } while (i < Main.tempObject[curTempVar].arcStraight_count);
                }
                if (Main.tempObject[curTempVar].arcSpline_count > 0)
                {
                    i = 0;
                    do
                    {
                        i += 1;
                        string[] splineVal = new string[5];
                        splineVal[0] = "";
                        splineVal[1] = Main.tempObject[curTempVar].arcSpline_vals[i, 1];
                        splineVal[2] = Main.tempObject[curTempVar].arcSpline_vals[i, 2];
                        splineVal[3] = Main.tempObject[curTempVar].arcSpline_vals[i, 3];
                        splineVal[4] = Main.tempObject[curTempVar].arcSpline_vals[i, 4];
                        string[] splineString = splineVal;
                        if (Common.Calcs.Splines.splineIsValid(splineString)) { tempVal_2 += 1; }
                    } while (i < Main.tempObject[curTempVar].arcSpline_count);
                }
                if (Main.tempObject[curTempVar].arcCircle_count > 0)
                {
                    i = 0;
                    do
                    {
                        i += 1;
                        // A circle counts on its radius alone; its extent in column 5 is not
                        // looked at here, unlike in addCirclesToObject2 and
                        // removingCirclesLikeArcs.
                        if (Main.tempObject[curTempVar].arcCircle_vals[i, 3] > 0) { tempVal_3 += 1; }
                    } while (i < Main.tempObject[curTempVar].arcCircle_count);
                }
                validElementsVec[1] = tempVal_1;
                validElementsVec[2] = tempVal_2;
                validElementsVec[3] = tempVal_3;
            }
            return validElementsVec;
        }
        /// <summary>
        /// For an arcsbundle in curTempVar, drops each of its straights that another live
        /// arcsbundle of the same view type also has. A match must be collinear at 0.99 by
        /// twoLinesAreCollinear and of similar length at 0.5 by comparingSimilarVals. Dropped
        /// straights are set to null in the slot only; nothing is written to the store. The global
        /// index of a matching bundle is placed in curItem_Global.curTempIndex, which is reset to 0
        /// first, so a value of 0 afterwards means no match. Slot tempVar2 is overwritten by each
        /// candidate.
        /// </summary>
        public static void repeatedStraights(int curTempVar, Common.Variables.XMLObjectType2 curObject2, int tempVar2)
        {
            if (curObject2 == Common.Variables.XMLObjectType2.arcsbundle)
            {
                Common.Start.curItem_Global.curTempIndex = 0;
                int similarObject2Type_2 = 0;
                int similarObject2Type_2_old = 0;
                // Guard on the global bundle count; the scan itself runs over every object2 index
                // from 1 to object2Count and filters by type.
                if (Main.curFile_XML.arcsBundleCount > 0)
                {
                    int z = 0;
                    do
                    {
                        z += 1;
                        // oldStraight is a copy of the endpoints, so comparisons for this z
                        // continue with the original points after the slot's row has been set to
                        // null.
                        string[] oldStraight = new string[3];
                        oldStraight[0] = "";
                        oldStraight[1] = Main.tempObject[curTempVar].arcStraight_vals[z, 1];
                        oldStraight[2] = Main.tempObject[curTempVar].arcStraight_vals[z, 2];
                        if (Common.Calcs.Straights.straightIsValid(oldStraight))
                        {
                            int s = 0;
                            do
                            {
                                s += 1;
                                int curRegion = Main.curFile_XML.object2Region[s];
                                // Skips the bundle's own record, records with no region or a
                                // retired one, and every type other than arcsbundle.
                                if (s != Main.tempObject[curTempVar].globalIndex && curRegion >= 1 && Main.curFile_XML.regionWrong[curRegion] == false && Main.curFile_XML.objectType2[s] == Common.Variables.XMLObjectType2.arcsbundle)
                                {
                                    fromObjectToValues(s, false, tempVar2);
                                    if (Main.tempObject[tempVar2].viewType == Main.tempObject[curTempVar].viewType)
                                    {
                                        int[] tempValidElements_forStraights = validElementsInObject2(tempVar2, Common.Variables.XMLObjectType2.arcsbundle);
                                        // Only candidates with at least one valid straight are
                                        // walked; each of their rows 1 to arcStraight_count is
                                        // checked again with straightIsValid.
                                        if (tempValidElements_forStraights[1] > 0)
                                        {
                                            int j = 0;
                                            do
                                            {
                                                j += 1;
                                                string[] tempString = new string[3];
                                                tempString[0] = "";
                                                tempString[1] = Main.tempObject[tempVar2].arcStraight_vals[j, 1];
                                                tempString[2] = Main.tempObject[tempVar2].arcStraight_vals[j, 2];
                                                if (Common.Calcs.Straights.straightIsValid(tempString) && Common.Calcs.Straights.twoLinesAreCollinear(curTempVar, z, tempVar2, j, 0.99) >= 0)
                                                {
                                                    double oldLength = Common.Calcs.Straights.totalLengthStraight(oldStraight);
                                                    double currentLength = Common.Calcs.Straights.totalLengthStraight(tempString);
                                                    // Lengths count as the same at tolerance 0.5, much
                                                    // looser than the 0.99 used for collinearity.
                                                    if (Common.Functions.comparingSimilarVals(oldLength, currentLength, 0.5))
                                                    {
                                                        //Removing it from the original "min array";
                                                        //Ela nao serve para as rectas stand-alone, apenas as dos arcsbundles;
                                                        Main.tempObject[curTempVar].arcStraight_vals[z, 1] = null;
                                                        Main.tempObject[curTempVar].arcStraight_vals[z, 2] = null;
                                                        //Now find which object is the one with lower (region), so we allow it to be pre-selected;
                                                        if (similarObject2Type_2 == 0) { similarObject2Type_2 = Main.tempObject[tempVar2].globalIndex; }
                                                        else if (similarObject2Type_2_old == similarObject2Type_2 || similarObject2Type_2_old == 0) { similarObject2Type_2 = Main.tempObject[tempVar2].globalIndex; }
                                                    }
                                                }
                                            } while (j < Main.tempObject[tempVar2].arcStraight_count);
                                        }
                                    }
                                }
                            } while (s < Main.curFile_XML.object2Count);
                        }
                    } while (z < Main.tempObject[curTempVar].arcStraight_count);
                }
                //Then it starts;
                if (similarObject2Type_2 != 0) { if (similarObject2Type_2_old == similarObject2Type_2 || similarObject2Type_2_old == 0) { Common.Start.curItem_Global.curTempIndex = similarObject2Type_2; } }
            }
        }
        /// <summary>
        /// Runs the spline checks only when the validity vector from validElementsInObject2 reports
        /// at least one spline ([2] &gt; 0); otherwise it returns true. False means the bundle was
        /// judged unwanted, and in one branch of the spline checks its region has already been
        /// deleted.
        /// </summary>
        public static bool arcsBundlesPostChecks(int[] tempValidElements, int curTempVar, int curRegion)
        {
            bool yes = true;
            if (yes)
            {
                if (tempValidElements[2] > 0) { yes = arcsBundlesSplinesPostChecks(tempValidElements, curTempVar, curRegion); }
            }
            return yes;
        }
        /// <summary>
        /// Judges an arcsbundle in curTempVar that has splines, using the validity vector for its
        /// counts ([1] straights, [2] splines, [3] circles). Two cases are examined: splines that
        /// splinesAreVariableEnough rejects, and variable splines on a bundle with one circle and
        /// no straights. Every other bundle returns true.
        /// </summary>
        private static bool arcsBundlesSplinesPostChecks(int[] tempValidElements, int curTempVar, int curRegion)
        {
            bool yes = true;
            bool isVariable = Common.Calcs.Splines.splinesAreVariableEnough(curTempVar, Common.Variables.XMLObjectType2.arcsbundle);

            //It is an arcsbundle that doesn't have enough splines variability;
            if (!isVariable)
            {
                //It has too many splines compared with the arcs, but it is also 'mostly' composed by circles with the same project center;
                if (tempValidElements[3] + tempValidElements[1] <= 1.25 * tempValidElements[2] && tempValidElements[3] <= 2)
                {
                    // Reached when circles plus straights are at most 1.25 times the splines and
                    // there are 2 circles or fewer. With 1 circle, 0 straights and 2 splines, 1 <=
                    // 2.5 passes; with 2 circles, 1 straight and 2 splines, 3 <= 2.5 fails.
                    bool concentricedCircles = true;
                    int i = 0;
                    do
                    {
                        i += 1;
                        // With arcCircle_count 2 or less, the first pass breaks at once, because i
                        // = 1 is already >= count - 1. concentricedCircles then stays true and
                        // only the contour test below decides.
                        if (i >= Main.tempObject[curTempVar].arcCircle_count - 1) { break; }
                        int j = i;
                        do
                        {
                            j += 1;
                            int k = 0;
                            do
                            {
                                k += 1;
                                if (!Common.Functions.comparingSimilarVals(Main.tempObject[curTempVar].arcCircle_vals[i, k], Main.tempObject[curTempVar].arcCircle_vals[i, k], 0.99))
                                {
                                    concentricedCircles = false;
                                    break;
                                }
                            } while (k < 3);
                            if (concentricedCircles) { break; }
                        } while (j < Main.tempObject[curTempVar].arcCircle_count);
                        if (concentricedCircles) { break; }
                    } while (i < Main.tempObject[curTempVar].arcCircle_count - 1);
                    // When concentricedCircles is still true, an open contour deletes the region
                    // and returns false, while a closed one keeps the bundle and returns true.
                    if (concentricedCircles && !XML.ObjectImprovements.ClosedContour.contourIsClosed_arcsBundle(curTempVar, false, false))
                    {
                        yes = false;
                        deleteXMLObject(curRegion);
                    }
                }
            }
            //It is an arcsbundle that might have almost only variable splines, but also a dominant circle with (almost only) splines on it;
            else if (tempValidElements[1] == 0 && tempValidElements[3] == 1)
            {
                // With no straights and exactly one valid circle, dominantCircle takes entries 1
                // to 3 of the last row whose radius is above 0: two centre values and the radius.
                double[] dominantCircle = new double[4];
                int i = 0;
                do
                {
                    i += 1;
                    if (Main.tempObject[curTempVar].arcCircle_vals[i, 3] > 0)
                    {
                        dominantCircle[1] = Main.tempObject[curTempVar].arcCircle_vals[i, 1];
                        dominantCircle[2] = Main.tempObject[curTempVar].arcCircle_vals[i, 2];
                        dominantCircle[3] = Main.tempObject[curTempVar].arcCircle_vals[i, 3];
                    }
                } while (i < Main.tempObject[curTempVar].arcCircle_count);
                // Every point of every valid spline is tested on both axes. splines_X counts
                // points whose first value is close to the centre's first value plus or minus the
                // radius, and splines_Y does the same for the second value, both at 0.99.
                int splines_X = 0;
                int splines_Y = 0;
                i = 0;
                do
                {
                    i += 1;
                    string[] tempSpline = new string[5];
                    tempSpline[0] = "";
                    tempSpline[1] = Main.tempObject[curTempVar].arcSpline_vals[i, 1];
                    tempSpline[2] = Main.tempObject[curTempVar].arcSpline_vals[i, 2];
                    tempSpline[3] = Main.tempObject[curTempVar].arcSpline_vals[i, 3];
                    tempSpline[4] = Main.tempObject[curTempVar].arcSpline_vals[i, 4];
                    if (Common.Calcs.Splines.splineIsValid(tempSpline))
                    {
                        int j = 0;
                        do
                        {
                            j += 1;
                            double[] tempVal = Common.Functions.valsInStraightString(tempSpline[j]);

                            if (Common.Functions.comparingSimilarVals(tempVal[1], dominantCircle[1] + dominantCircle[3], 0.99) || Common.Functions.comparingSimilarVals(tempVal[1], dominantCircle[1] - dominantCircle[3], 0.99))
                            {
                                splines_X += 1;
                            }
                            if (Common.Functions.comparingSimilarVals(tempVal[2], dominantCircle[2] + dominantCircle[3], 0.99) || Common.Functions.comparingSimilarVals(tempVal[2], dominantCircle[2] - dominantCircle[3], 0.99))
                            {
                                splines_Y += 1;
                            }
                        } while (j < 4);
                    }
                } while (i < Main.tempObject[curTempVar].arcSpline_count);

                // Each valid spline supplies four points. With 3 valid splines, totalPoints is 12:
                // 11 points on the circle's first-axis extremes give 0.92 and the method returns
                // false, while 10 give 0.83 and the test moves on to the second axis. Unlike the
                // first case, this one returns false without deleting the region.
                int totalPoints = tempValidElements[2] * 4;
                if (splines_X > 0 && (Convert.ToDouble(splines_X) / Convert.ToDouble(totalPoints)) >= 0.85) { return false; }
                if (splines_Y > 0 && (Convert.ToDouble(splines_Y) / Convert.ToDouble(totalPoints)) >= 0.85) { return false; }
            }
            return yes;
        }
        /// <summary>
        /// Merges elements of slot tempVarToAdd into slot curTempVar for the given object2 kind,
        /// once per entry of objects1. Circle, straight and spline entries are handled, and arc
        /// entries are ignored. Each merge adds only elements not similar to one already present in
        /// the target. With updateMaxMin, the target's maxMin is combined with the added slot's
        /// through updatingMaxMin. Nothing is written to the store.
        /// </summary>
        public static void addNewElementsToObject2(int curTempVar, int tempVarToAdd, Common.Variables.XMLObjectType2 curObject2, Common.Variables.XMLObjectType1[] objects1, bool updateMaxMin)
        {
            foreach (Common.Variables.XMLObjectType1 e in objects1)
            {
                if (e == Common.Variables.XMLObjectType1.circle) { addCirclesToObject2(curTempVar, tempVarToAdd, curObject2); }
                else if (e == Common.Variables.XMLObjectType1.straight) { addStraightsToObject2(curTempVar, tempVarToAdd, curObject2); }
                else if (e == Common.Variables.XMLObjectType1.spline) { addSplinesToObject2(curTempVar, tempVarToAdd, curObject2); }
            }
            if (updateMaxMin) { Main.tempObject[curTempVar].maxMin = Common.Functions.updatingMaxMin(Main.tempObject[tempVarToAdd].maxMin, Main.tempObject[curTempVar].maxMin); }
        }
        /// <summary>
        /// Arcsbundle targets only. Rows of tempVarToAdd with non-zero radius and extent are
        /// compared with the target's rows as they were before this call; those matching none under
        /// twoArcsAreSimilar at 0.99 are buffered, then appended after the target's last row.
        /// Because the buffer is appended only at the end, two similar rows that both come from
        /// tempVarToAdd are both added.
        /// </summary>
        private static void addCirclesToObject2(int curTempVar, int tempVarToAdd, Common.Variables.XMLObjectType2 curObject2)
        {
            if (curObject2 == Common.Variables.XMLObjectType2.arcsbundle)
            {
                // One row more than the source count, because row 0 is not used; only columns 1 to
                // 5 are filled.
                double[,] newCirclesToAdd = new double[Main.tempObject[tempVarToAdd].arcCircle_count + 1, 10];
                int addedCircleCount = 0;
                int w = 0;
                do
                {
                    w += 1;
                    double[] arcVal = new double[6];
                    arcVal[1] = Main.tempObject[tempVarToAdd].arcCircle_vals[w, 1];
                    arcVal[2] = Main.tempObject[tempVarToAdd].arcCircle_vals[w, 2];
                    arcVal[3] = Main.tempObject[tempVarToAdd].arcCircle_vals[w, 3];
                    arcVal[4] = Main.tempObject[tempVarToAdd].arcCircle_vals[w, 4];
                    arcVal[5] = Main.tempObject[tempVarToAdd].arcCircle_vals[w, 5];
                    double[] newArc = arcVal;
                    if (newArc[3] != 0 && newArc[5] != 0)
                    {
                        bool isRepeated = false;
                        int z = 0;
                        do
                        {
                            z += 1;
                            double[] arcVal_2 = new double[6];
                            arcVal_2[1] = Main.tempObject[curTempVar].arcCircle_vals[z, 1];
                            arcVal_2[2] = Main.tempObject[curTempVar].arcCircle_vals[z, 2];
                            arcVal_2[3] = Main.tempObject[curTempVar].arcCircle_vals[z, 3];
                            arcVal_2[4] = Main.tempObject[curTempVar].arcCircle_vals[z, 4];
                            arcVal_2[5] = Main.tempObject[curTempVar].arcCircle_vals[z, 5];
                            double[] curArc = arcVal_2;
                            // Target rows with zero radius or extent, such as those cleared by
                            // removingUselessArcs, cannot count as repeats.
                            if (curArc[3] != 0 && curArc[5] != 0 && XML.ObjectsType1.Similarity.twoArcsAreSimilar(newArc, curArc, 0.99))
                            {
                                isRepeated = true;
                                break;
                            }
                        } while (z < Main.tempObject[curTempVar].arcCircle_count);
                        if (!isRepeated)
                        {
                            addedCircleCount += 1;
                            newCirclesToAdd[addedCircleCount, 1] = newArc[1];
                            newCirclesToAdd[addedCircleCount, 2] = newArc[2];
                            newCirclesToAdd[addedCircleCount, 3] = newArc[3];
                            newCirclesToAdd[addedCircleCount, 4] = newArc[4];
                            newCirclesToAdd[addedCircleCount, 5] = newArc[5];
                        }
                    }
                } while (w < Main.tempObject[tempVarToAdd].arcCircle_count);
                if (addedCircleCount > 0)
                {
                    //Now adding the new circles to the main MinArray;
                    w = 0;
                    // Appending: with 4 target rows and 2 buffered, rows 5 and 6 are written and
                    // arcCircle_count ends at 6.
                    int x = Main.tempObject[curTempVar].arcCircle_count; //Corresponds the total of arc circles present in the main MinArray;
                    do
                    {
                        w += 1;
                        x += 1;
                        Main.tempObject[curTempVar].arcCircle_count += 1;
                        Main.tempObject[curTempVar].arcCircle_vals[x, 1] = newCirclesToAdd[w, 1];
                        Main.tempObject[curTempVar].arcCircle_vals[x, 2] = newCirclesToAdd[w, 2];
                        Main.tempObject[curTempVar].arcCircle_vals[x, 3] = newCirclesToAdd[w, 3];
                        Main.tempObject[curTempVar].arcCircle_vals[x, 4] = newCirclesToAdd[w, 4];
                        Main.tempObject[curTempVar].arcCircle_vals[x, 5] = newCirclesToAdd[w, 5];
                    } while (w < addedCircleCount);
                }
            }
        }
        /// <summary>
        /// Same buffer-then-append merge for straights: arcStraight_vals for arcsbundle targets,
        /// and straights for straightsbundle and polygon targets. Both the new and the existing row
        /// must pass straightIsValid, and twoStraightsAreSimilar at 0.99 decides a repeat. Circle
        /// targets are left untouched.
        /// </summary>
        private static void addStraightsToObject2(int curTempVar, int tempVarToAdd, Common.Variables.XMLObjectType2 curObject2)
        {
            if (curObject2 == Common.Variables.XMLObjectType2.arcsbundle)
            {
                string[,] newStraightsToAdd = new string[Main.tempObject[tempVarToAdd].arcStraight_count + 1, 3];
                int addedStraightsCount = 0;
                int w = 0;
                do
                {
                    w += 1;
                    string[] tempStraightVal = new string[3];
                    tempStraightVal[0] = "";
                    tempStraightVal[1] = Main.tempObject[tempVarToAdd].arcStraight_vals[w, 1];
                    tempStraightVal[2] = Main.tempObject[tempVarToAdd].arcStraight_vals[w, 2];
                    string[] newStraight = tempStraightVal;
                    if (Common.Calcs.Straights.straightIsValid(newStraight))
                    {
                        bool isRepeated = false;
                        int z = 0;
                        do
                        {
                            z += 1;
                            string[] tempStraightVal_2 = new string[3];
                            tempStraightVal_2[0] = "";
                            tempStraightVal_2[1] = Main.tempObject[curTempVar].arcStraight_vals[z, 1];
                            tempStraightVal_2[2] = Main.tempObject[curTempVar].arcStraight_vals[z, 2];
                            string[] curStraight = tempStraightVal_2;
                            if (Common.Calcs.Straights.straightIsValid(curStraight) && XML.ObjectsType1.Similarity.twoStraightsAreSimilar(newStraight, curStraight, 0.99))
                            {
                                isRepeated = true;
                                break;
                            }
                        } while (z < Main.tempObject[curTempVar].arcStraight_count);
                        if (!isRepeated)
                        {
                            addedStraightsCount += 1;
                            newStraightsToAdd[addedStraightsCount, 1] = newStraight[1];
                            newStraightsToAdd[addedStraightsCount, 2] = newStraight[2];
                        }
                    }
                } while (w < Main.tempObject[tempVarToAdd].arcStraight_count);
                if (addedStraightsCount > 0)
                {
                    //Now adding the new straights to the main MinArray;
                    w = 0;
                    // Appending starts after the target's last straight, and the count grows by
                    // one per buffered row.
                    int x = Main.tempObject[curTempVar].arcStraight_count; //Corresponds the total of arc straights present in the main MinArray;
                    do
                    {
                        w += 1;
                        x += 1;
                        Main.tempObject[curTempVar].arcStraight_count += 1;
                        Main.tempObject[curTempVar].arcStraight_vals[x, 1] = newStraightsToAdd[w, 1];
                        Main.tempObject[curTempVar].arcStraight_vals[x, 2] = newStraightsToAdd[w, 2];
                    } while (w < addedStraightsCount);
                }
            }
            else if (curObject2 == Common.Variables.XMLObjectType2.straightsbundle || curObject2 == Common.Variables.XMLObjectType2.polygon)
            {
                // Polygon-like branch: the same steps on straights and straightsCount.
                string[,] newStraightsToAdd = new string[Main.tempObject[tempVarToAdd].straightsCount + 1, 3];
                int addedStraightsCount = 0;
                int w = 0;
                do
                {
                    w += 1;
                    string[] tempStraightVal = new string[3];
                    tempStraightVal[0] = "";
                    tempStraightVal[1] = Main.tempObject[tempVarToAdd].straights[w, 1];
                    tempStraightVal[2] = Main.tempObject[tempVarToAdd].straights[w, 2];
                    string[] newStraight = tempStraightVal;
                    if (Common.Calcs.Straights.straightIsValid(newStraight))
                    {
                        bool isRepeated = false;
                        int z = 0;
                        do
                        {
                            z += 1;
                            string[] tempStraightVal_2 = new string[3];
                            tempStraightVal_2[0] = "";
                            tempStraightVal_2[1] = Main.tempObject[curTempVar].straights[z, 1];
                            tempStraightVal_2[2] = Main.tempObject[curTempVar].straights[z, 2];
                            string[] curStraight = tempStraightVal_2;
                            if (Common.Calcs.Straights.straightIsValid(curStraight) && XML.ObjectsType1.Similarity.twoStraightsAreSimilar(newStraight, curStraight, 0.99))
                            {
                                isRepeated = true;
                                break;
                            }
                        } while (z < Main.tempObject[curTempVar].straightsCount);
                        if (!isRepeated)
                        {
                            addedStraightsCount += 1;
                            newStraightsToAdd[addedStraightsCount, 1] = newStraight[1];
                            newStraightsToAdd[addedStraightsCount, 2] = newStraight[2];
                        }
                    }
                } while (w < Main.tempObject[tempVarToAdd].straightsCount);
                if (addedStraightsCount > 0)
                {
                    //Now adding the new straights to the main MinArray;
                    w = 0;
                    int x = Main.tempObject[curTempVar].straightsCount; //Corresponds the total of straights present in the main MinArray;
                    do
                    {
                        w += 1;
                        x += 1;
                        Main.tempObject[curTempVar].straightsCount += 1;
                        Main.tempObject[curTempVar].straights[x, 1] = newStraightsToAdd[w, 1];
                        Main.tempObject[curTempVar].straights[x, 2] = newStraightsToAdd[w, 2];
                    } while (w < addedStraightsCount);
                }
            }
        }
        /// <summary>
        /// Same buffer-then-append merge for four-point splines: arcSpline_vals for arcsbundles,
        /// and splines for straightsbundle and polygon. A repeat is a valid existing spline that
        /// twoSplinesAreSimilar matches at 0.99.
        /// </summary>
        private static void addSplinesToObject2(int curTempVar, int tempVarToAdd, Common.Variables.XMLObjectType2 curObject2)
        {
            if (curObject2 == Common.Variables.XMLObjectType2.arcsbundle)
            {
                string[,] newSplinesToAdd = new string[Main.tempObject[tempVarToAdd].arcSpline_count + 1, 5];
                int addedSplinesCount = 0;
                int w = 0;
                do
                {
                    w += 1;
                    string[] tempSplineVal = new string[5];
                    tempSplineVal[0] = "";
                    tempSplineVal[1] = Main.tempObject[tempVarToAdd].arcSpline_vals[w, 1];
                    tempSplineVal[2] = Main.tempObject[tempVarToAdd].arcSpline_vals[w, 2];
                    tempSplineVal[3] = Main.tempObject[tempVarToAdd].arcSpline_vals[w, 3];
                    tempSplineVal[4] = Main.tempObject[tempVarToAdd].arcSpline_vals[w, 4];
                    string[] newSpline = tempSplineVal;
                    if (Common.Calcs.Straights.straightIsValid(newSpline))
                    {
                        bool isRepeated = false;
                        int z = 0;
                        do
                        {
                            z += 1;
                            string[] tempSplineVal_2 = new string[5];
                            tempSplineVal_2[0] = "";
                            tempSplineVal_2[1] = Main.tempObject[curTempVar].arcSpline_vals[z, 1];
                            tempSplineVal_2[2] = Main.tempObject[curTempVar].arcSpline_vals[z, 2];
                            tempSplineVal_2[3] = Main.tempObject[curTempVar].arcSpline_vals[z, 3];
                            tempSplineVal_2[4] = Main.tempObject[curTempVar].arcSpline_vals[z, 4];
                            string[] curSpline = tempSplineVal_2;
                            if (Common.Calcs.Splines.splineIsValid(curSpline) && XML.ObjectsType1.Similarity.twoSplinesAreSimilar(newSpline, curSpline, 0.99))
                            {
                                isRepeated = true;
                                break;
                            }
                        } while (z < Main.tempObject[curTempVar].arcSpline_count);
                        if (!isRepeated)
                        {
                            addedSplinesCount += 1;
                            newSplinesToAdd[addedSplinesCount, 1] = newSpline[1];
                            newSplinesToAdd[addedSplinesCount, 2] = newSpline[2];
                            newSplinesToAdd[addedSplinesCount, 3] = newSpline[3];
                            newSplinesToAdd[addedSplinesCount, 4] = newSpline[4];
                        }
                    }
                } while (w < Main.tempObject[tempVarToAdd].arcSpline_count);
                if (addedSplinesCount > 0)
                {
                    //Now adding the new splines to the main MinArray;
                    w = 0;
                    // Appending starts after the target's last arc spline; with 3 present and 1
                    // buffered, row 4 is written.
                    int x = Main.tempObject[curTempVar].arcSpline_count; //Corresponds the total of arc splines present in the main MinArray;
                    do
                    {
                        w += 1;
                        x += 1;
                        Main.tempObject[curTempVar].arcSpline_count += 1;
                        Main.tempObject[curTempVar].arcSpline_vals[x, 1] = newSplinesToAdd[w, 1];
                        Main.tempObject[curTempVar].arcSpline_vals[x, 2] = newSplinesToAdd[w, 2];
                        Main.tempObject[curTempVar].arcSpline_vals[x, 3] = newSplinesToAdd[w, 3];
                        Main.tempObject[curTempVar].arcSpline_vals[x, 4] = newSplinesToAdd[w, 4];
                    } while (w < addedSplinesCount);
                }
            }
            else if (curObject2 == Common.Variables.XMLObjectType2.straightsbundle || curObject2 == Common.Variables.XMLObjectType2.polygon)
            {
                // Polygon-like branch: the same steps on splines and splinesCount.
                string[,] newSplinesToAdd = new string[Main.tempObject[tempVarToAdd].splinesCount + 1, 5];
                int addedSplinesCount = 0;
                int w = 0;
                do
                {
                    w += 1;
                    string[] tempSplineVal = new string[5];
                    tempSplineVal[0] = "";
                    tempSplineVal[1] = Main.tempObject[tempVarToAdd].splines[w, 1];
                    tempSplineVal[2] = Main.tempObject[tempVarToAdd].splines[w, 2];
                    tempSplineVal[3] = Main.tempObject[tempVarToAdd].splines[w, 3];
                    tempSplineVal[4] = Main.tempObject[tempVarToAdd].splines[w, 4];
                    string[] newSpline = tempSplineVal;
                    if (Common.Calcs.Straights.straightIsValid(newSpline))
                    {
                        bool isRepeated = false;
                        int z = 0;
                        do
                        {
                            z += 1;
                            string[] tempSplineVal_2 = new string[5];
                            tempSplineVal_2[0] = "";
                            tempSplineVal_2[1] = Main.tempObject[curTempVar].splines[z, 1];
                            tempSplineVal_2[2] = Main.tempObject[curTempVar].splines[z, 2];
                            tempSplineVal_2[3] = Main.tempObject[curTempVar].splines[z, 3];
                            tempSplineVal_2[4] = Main.tempObject[curTempVar].splines[z, 4];
                            string[] curSpline = tempSplineVal_2;
                            if (Common.Calcs.Splines.splineIsValid(curSpline) && XML.ObjectsType1.Similarity.twoSplinesAreSimilar(newSpline, curSpline, 0.99))
                            {
                                isRepeated = true;
                                break;
                            }
                        } while (z < Main.tempObject[curTempVar].splinesCount);
                        if (!isRepeated)
                        {
                            addedSplinesCount += 1;
                            newSplinesToAdd[addedSplinesCount, 1] = newSpline[1];
                            newSplinesToAdd[addedSplinesCount, 2] = newSpline[2];
                            newSplinesToAdd[addedSplinesCount, 3] = newSpline[3];
                            newSplinesToAdd[addedSplinesCount, 4] = newSpline[4];
                        }
                    }
                } while (w < Main.tempObject[tempVarToAdd].splinesCount);
                if (addedSplinesCount > 0)
                {
                    //Now adding the new splines to the main MinArray;
                    w = 0;
                    int x = Main.tempObject[curTempVar].splinesCount; //Corresponds the total of splines present in the main MinArray;
                    do
                    {
                        w += 1;
                        x += 1;
                        Main.tempObject[curTempVar].splinesCount += 1;
                        Main.tempObject[curTempVar].splines[x, 1] = newSplinesToAdd[w, 1];
                        Main.tempObject[curTempVar].splines[x, 2] = newSplinesToAdd[w, 2];
                        Main.tempObject[curTempVar].splines[x, 3] = newSplinesToAdd[w, 3];
                        Main.tempObject[curTempVar].splines[x, 4] = newSplinesToAdd[w, 4];
                    } while (w < addedSplinesCount);
                }
            }
        }
        /// <summary>
        /// Dispatches on the slot's object2 type. A circle, or any other type, returns null, so
        /// callers must check for null before reading row 0.
        /// </summary>
        public static int[,] elementInBundleInMaxMinPos(int curTempVar, int targetMaxMinPos, double[] targetMaxMinArray, bool nonTopGlobalVals)
        {
            //Output: Vecx[0, 0] = number of elements found;
            //Output: Vecx[n, 1] == 1 means that it is straight index;
            //Output: Vecx[n, 1] == 2 means that it is spline index;
            //Output: Vecx[n, 1] == 3 means that it is circle index;
            //Output: Vecx[n, 2] == Index of the element in question;
            int[,] outputVec = null;
            if (Main.tempObject[curTempVar].objectType2 == Common.Variables.XMLObjectType2.arcsbundle) { outputVec = elementInBundleInMaxMinPos_arcsBundle(curTempVar, targetMaxMinPos, targetMaxMinArray, nonTopGlobalVals); }
            else if (Main.tempObject[curTempVar].objectType2 == Common.Variables.XMLObjectType2.straightsbundle || Main.tempObject[curTempVar].objectType2 == Common.Variables.XMLObjectType2.polygon) { outputVec = elementInBundleInMaxMinPos_polygonLike(curTempVar, targetMaxMinPos, targetMaxMinArray, nonTopGlobalVals); }
            return outputVec;
        }
        /// <summary>
        /// Lists the arcsbundle elements whose extent reaches the target value at targetMaxMinPos,
        /// within 0.99 by comparingSimilarVals. Each element's extent is built in tempArray from
        /// fresh -1111 seeds, so nothing carries over from the previous element. The output has row
        /// 0 plus one row per valid element, sized from validElementsInObject2, and circles are
        /// listed first, then straights, then splines.
        /// </summary>
        private static int[,] elementInBundleInMaxMinPos_arcsBundle(int curTempVar, int targetMaxMinPos, double[] targetMaxMinArray, bool nonTopGlobalVals)
        {
            int[] validElements = validElementsInObject2(curTempVar, Common.Variables.XMLObjectType2.arcsbundle);
            int[,] outputVec = new int[validElements[1] + validElements[2] + validElements[3] + 1, 3];
            int outputCheck = 0;
            double[] tempArray = new double[5];
            int u = 0;
            int v = 0;
            do
            {
                v += 1;
                u = 0;
                do
                {
                    u += 1;
                    // Seeds entries 1 to 4 with -1111 before each arc.
                    tempArray[u] = -1111;
                } while (u < 4);
                // The arc's own extent, from updateMaxMinFrom3PointsArc on row v of the slot.
                tempArray = Common.Calcs.Arcs.updateMaxMinFrom3PointsArc(curTempVar, v, tempArray, true);
                bool yes = false;
                // Fallback: if position 1 is the target and the target value is below
                // minX_curView, an element whose value there is exactly 0 matches when
                // nonTopGlobalVals is true. With minX_curView 5, target 2 and element value 0, the
                // element is listed.
                if (Common.Functions.comparingSimilarVals(tempArray[targetMaxMinPos], targetMaxMinArray[targetMaxMinPos], 0.99)) { yes = true; }
                else if (targetMaxMinPos == 1 && targetMaxMinArray[targetMaxMinPos] < minX_curView)
                {
                    if (nonTopGlobalVals && tempArray[targetMaxMinPos] == 0) { yes = true; }
                }
                if (yes) { outputCheck += 1; outputVec[outputCheck, 1] = 3; outputVec[outputCheck, 2] = v; }
            } while (v < Main.tempObject[curTempVar].arcCircle_count);

            if (Main.tempObject[curTempVar].arcStraight_count > 0)
            {
                v = 0;
                do
                {
                    v += 1;
                    string[] tempStraightVal = new string[3];
                    tempStraightVal[0] = "";
                    tempStraightVal[1] = Main.tempObject[curTempVar].arcStraight_vals[v, 1];
                    tempStraightVal[2] = Main.tempObject[curTempVar].arcStraight_vals[v, 2];
                    string[] tempStraight = tempStraightVal;
                    if (Common.Calcs.Straights.straightIsValid(tempStraight))
                    {
                        u = 0;
                        // Points are fed one at a time and the test runs after each one, so a
                        // match on the first endpoint alone lists the straight; the break keeps it
                        // to a single row.
                        do { u += 1; tempArray[u] = -1111; } while (u < 4);
                        u = 0;
                        do
                        {
                            u += 1;
                            //MAX COORD;
                            tempArray = Common.Functions.maxMinFromString(tempStraight[u], tempArray);
                            bool yes = false;
                            if (Common.Functions.comparingSimilarVals(tempArray[targetMaxMinPos], targetMaxMinArray[targetMaxMinPos], 0.99)) { yes = true; }
                            else if (targetMaxMinPos == 1 && targetMaxMinArray[targetMaxMinPos] < minX_curView)
                            {
                                if (nonTopGlobalVals && tempArray[targetMaxMinPos] == 0) { yes = true; }
                            }
                            if (yes) { outputCheck += 1; outputVec[outputCheck, 1] = 1; outputVec[outputCheck, 2] = v; break; } //No matter if it is the x or the y;
                        } while (u < 2);
                    }
                } while (v < Main.tempObject[curTempVar].arcStraight_count);
            }

            if (Main.tempObject[curTempVar].arcSpline_count > 0)
            {
                v = 0;
                do
                {
                    v += 1;
                    string[] tempSplineVal = new string[5];
                    tempSplineVal[0] = "";
                    tempSplineVal[1] = Main.tempObject[curTempVar].arcSpline_vals[v, 1];
                    tempSplineVal[2] = Main.tempObject[curTempVar].arcSpline_vals[v, 2];
                    tempSplineVal[3] = Main.tempObject[curTempVar].arcSpline_vals[v, 3];
                    tempSplineVal[4] = Main.tempObject[curTempVar].arcSpline_vals[v, 4];
                    string[] tempSpline = tempSplineVal;
                    if (Common.Calcs.Splines.splineIsValid(tempSpline))
                    {
                        u = 0;
                        do { u += 1; tempArray[u] = -1111; } while (u < 4);
                        u = 0;
                        do
                        {
                            u += 1;
                            //MAX COORD;
                            tempArray = Common.Functions.maxMinFromString(tempSpline[u], tempArray);
                            bool yes = false;
                            if (Common.Functions.comparingSimilarVals(tempArray[targetMaxMinPos], targetMaxMinArray[targetMaxMinPos], 0.99)) { yes = true; }
                            else if (targetMaxMinPos == 1 && targetMaxMinArray[targetMaxMinPos] < minX_curView)
                            {
                                if (nonTopGlobalVals && tempArray[targetMaxMinPos] == 0) { yes = true; }
                            }
                            if (yes) { outputCheck += 1; outputVec[outputCheck, 1] = 2; outputVec[outputCheck, 2] = v; break; }  //No matter if it is the x or the y;
                        } while (u < 4);
                    }
                } while (v < Main.tempObject[curTempVar].arcSpline_count);
            }
            // Row 0, column 0 receives the number of rows filled; the rows themselves start at 1.
            outputVec[0, 0] = outputCheck;
            return outputVec;
        }
        /// <summary>
        /// Straightsbundle and polygon version, listing straights (type 1) and splines (type 2).
        /// Here the target comparison is exact equality, not comparingSimilarVals, so a value that
        /// differs by rounding is not listed. The minX_curView fallback is the same.
        /// </summary>
        private static int[,] elementInBundleInMaxMinPos_polygonLike(int curTempVar, int targetMaxMinPos, double[] targetMaxMinArray, bool nonTopGlobalVals)
        {
            int[] validElements = validElementsInObject2(curTempVar, Main.tempObject[curTempVar].objectType2);
            int[,] outputVec = new int[validElements[1] + validElements[2] + 1, 3];
            int outputCheck = 0;
            double[] tempArray = new double[5];
            int u = 0;
            int v = 0;
            if (Main.tempObject[curTempVar].straightsCount > 0)
            {
                v = 0;
                do
                {
                    v += 1;
                    string[] tempStraightVal = new string[3];
                    tempStraightVal[0] = "";
                    tempStraightVal[1] = Main.tempObject[curTempVar].straights[v, 1];
                    tempStraightVal[2] = Main.tempObject[curTempVar].straights[v, 2];
                    string[] tempStraight = tempStraightVal;
                    if (Common.Calcs.Straights.straightIsValid(tempStraight))
                    {
                        u = 0;
                        do { u += 1; tempArray[u] = -1111; } while (u < 4);
                        // Point 1 is fed once before the loop and again on the loop's first pass.
                        tempArray = Common.Functions.maxMinFromString(tempStraight[1], tempArray);
                        u = 0;
                        do
                        {
                            u += 1;
                            tempArray = Common.Functions.maxMinFromString(tempStraight[u], tempArray);
                            bool yes = false;
                            //MAX COORD;
                            if (tempArray[targetMaxMinPos] == targetMaxMinArray[targetMaxMinPos]) { yes = true; }
                            else if (targetMaxMinPos == 1 && targetMaxMinArray[targetMaxMinPos] < minX_curView)
                            {
                                if (nonTopGlobalVals && tempArray[targetMaxMinPos] == 0) { yes = true; }
                            }
                            if (yes) { outputCheck += 1; outputVec[outputCheck, 1] = 1; outputVec[outputCheck, 2] = v; break; } //No matter if it is the x or the y;
                        } while (u < 2);
                    }
                } while (v < Main.tempObject[curTempVar].straightsCount);
            }

            if (Main.tempObject[curTempVar].splinesCount > 0)
            {
                v = 0;
                do
                {
                    v += 1;
                    string[] tempSplineVal = new string[5];
                    tempSplineVal[0] = "";
                    tempSplineVal[1] = Main.tempObject[curTempVar].splines[v, 1];
                    tempSplineVal[2] = Main.tempObject[curTempVar].splines[v, 2];
                    tempSplineVal[3] = Main.tempObject[curTempVar].splines[v, 3];
                    tempSplineVal[4] = Main.tempObject[curTempVar].splines[v, 4];
                    string[] tempSpline = tempSplineVal;
                    if (Common.Calcs.Splines.splineIsValid(tempSpline))
                    {
                        u = 0;
                        do { u += 1; tempArray[u] = -1111; } while (u < 4);
                        int w = 0;
                        do
                        {
                            w += 1;
                            tempArray = Common.Functions.maxMinFromString(tempSpline[w], tempArray);
                            bool yes = false;
                            //MAX COORD;
                            if (tempArray[targetMaxMinPos] == targetMaxMinArray[targetMaxMinPos]) { yes = true; }
                            else if (targetMaxMinPos == 1 && targetMaxMinArray[targetMaxMinPos] < minX_curView)
                            {
                                if (nonTopGlobalVals && tempArray[targetMaxMinPos] == 0) { yes = true; }
                            }
                            if (yes) { outputCheck += 1; outputVec[outputCheck, 1] = 2; outputVec[outputCheck, 2] = v; break; }
                        } while (w < 4);
                    }
                } while (v < Main.tempObject[curTempVar].splinesCount);
            }
            outputVec[0, 0] = outputCheck;
            return outputVec;
        }
        /// <summary>
        /// Slot tempVar0 holds an object2 circle. Returns true when a live arcsbundle of the same
        /// view type, with fewer than 15 valid circles, has an arc whose circle matches it. Slot
        /// tempVar0 + 1 receives each bundle, and tempVar0 + 2 is scratch for
        /// biggestAreaPerViewType. Areas here are bounding-box areas, |maxMin[2] - maxMin[1]| times
        /// |maxMin[4] - maxMin[3]|.
        /// </summary>
        public static bool checkCircleInArcBundle_CIRCLES(int tempVar0)
        {
            bool yes = false;
            double[] coords1 = Main.tempObject[tempVar0].coords;
            double maxArea1 = Math.Abs(Main.tempObject[tempVar0].maxMin[2] - Main.tempObject[tempVar0].maxMin[1]) * Math.Abs(Main.tempObject[tempVar0].maxMin[4] - Main.tempObject[tempVar0].maxMin[3]);
            int tempVar1 = tempVar0 + 1;
            int i = 0;
            do
            {
                i += 1;
                int curRegion = Main.curFile_XML.object2Region[i];
                if (curRegion >= 1 && !Main.curFile_XML.regionWrong[curRegion] && Main.curFile_XML.objectType2[i] == Common.Variables.XMLObjectType2.arcsbundle)
                {
                    fromObjectToValues(i, false, tempVar1);
                    int[] tempValidElements = validElementsInObject2(tempVar1, Common.Variables.XMLObjectType2.arcsbundle);
                    // Bundles with 15 or more valid circles, or in another view type, are passed
                    // over.
                    if (tempValidElements[3] < 15 && Main.tempObject[tempVar1].viewType == Main.tempObject[tempVar0].viewType)
                    {
                        int j = 0;
                        do
                        {
                            j += 1;
                            double[] arcVal = new double[6];
                            arcVal[1] = Main.tempObject[tempVar1].arcCircle_vals[j, 1];
                            arcVal[2] = Main.tempObject[tempVar1].arcCircle_vals[j, 2];
                            arcVal[3] = Main.tempObject[tempVar1].arcCircle_vals[j, 3];
                            arcVal[4] = Main.tempObject[tempVar1].arcCircle_vals[j, 4];
                            arcVal[5] = Main.tempObject[tempVar1].arcCircle_vals[j, 5];
                            double[] arc1 = arcVal;
                            // Arcs qualify when their absolute extent is between 40 and 180
                            // inclusive and not close to 180 at 0.9.
                            if (!Common.Functions.comparingSimilarVals(Math.Abs(arc1[5]), 180, 0.9) && Math.Abs(arc1[5]) <= 180 && Math.Abs(arc1[5]) >= 40)
                            {
                                //Calculating relative area of these arcsBundle's elements;
                                double maxArea2 = Math.Abs(Main.tempObject[tempVar1].maxMin[2] - Main.tempObject[tempVar1].maxMin[1]) * Math.Abs(Main.tempObject[tempVar1].maxMin[4] - Main.tempObject[tempVar1].maxMin[3]);
                                // Bundles much smaller than the circle are skipped: with a circle
                                // area of 100, a bundle area of 9 is skipped (10 > 9), and one of
                                // 10 goes on.
                                if (!(0.1 * maxArea1 > maxArea2))
                                {
                                    //Checking if there are other elements;
                                    Common.Variables.viewType[] checkedViewTypes = new Common.Variables.viewType[1];
                                    checkedViewTypes[0] = Main.tempObject[tempVar1].viewType;
                                    Common.Variables.XMLObjectType2[] checkedObjectsType2 = new Common.Variables.XMLObjectType2[4];
                                    checkedObjectsType2[0] = Common.Variables.XMLObjectType2.arcsbundle;
                                    checkedObjectsType2[1] = Common.Variables.XMLObjectType2.circle;
                                    checkedObjectsType2[2] = Common.Variables.XMLObjectType2.polygon;
                                    checkedObjectsType2[3] = Common.Variables.XMLObjectType2.straightsbundle;
                                    double otherArea = Common.Functions.biggestAreaPerViewType(checkedViewTypes, checkedObjectsType2, tempVar1 + 1);

                                    // Goes on only when the largest area in this view among the
                                    // four object2 kinds is not close, at 0.8, to the circle's own
                                    // area.
                                    if (!Common.Functions.comparingSimilarVals(otherArea, maxArea1, 0.8))
                                    {
                                        if (XML.ObjectsType1.Similarity.twoCirclesAreSimilar(arc1, coords1, 0.99))
                                        {
                                            yes = true;
                                            // The break leaves only the arc loop. The scan over
                                            // later records continues, but yes cannot return to
                                            // false.
                                            break;
                                        }
                                    }
                                }
                            }
                        } while (j < Main.tempObject[tempVar1].arcCircle_count);
                    }
                }
            } while (i < Main.curFile_XML.object2Count);
            return yes;
        }
        /// <summary>
        /// Mirror of checkCircleInArcBundle_CIRCLES. Slot tempVar0 holds an arcsbundle, and each
        /// live object2 circle that matches one of its arcs is deleted instead of reported. Bundles
        /// with 15 or more valid circles are skipped at once. Slot tempVar0 + 1 receives each
        /// circle, and tempVar0 + 2 is scratch for biggestAreaPerViewType.
        /// </summary>
        public static void checkCircleInArcBundle_BUNDLES(int tempVar0)
        {
            double maxArea1 = Math.Abs(Main.tempObject[tempVar0].maxMin[2] - Main.tempObject[tempVar0].maxMin[1]) * Math.Abs(Main.tempObject[tempVar0].maxMin[4] - Main.tempObject[tempVar0].maxMin[3]);
            int tempVar1 = tempVar0 + 1;
            int[] tempValidElements_1 = validElementsInObject2(tempVar0, Common.Variables.XMLObjectType2.arcsbundle);
            if (tempValidElements_1[3] >= 15) { return; }
            int j = 0;
            do
            {
                j += 1;
                double[] arcVal = new double[6];
                arcVal[1] = Main.tempObject[tempVar0].arcCircle_vals[j, 1];
                arcVal[2] = Main.tempObject[tempVar0].arcCircle_vals[j, 2];
                arcVal[3] = Main.tempObject[tempVar0].arcCircle_vals[j, 3];
                arcVal[4] = Main.tempObject[tempVar0].arcCircle_vals[j, 4];
                arcVal[5] = Main.tempObject[tempVar0].arcCircle_vals[j, 5];
                double[] circle1 = arcVal;
                // An arc goes on when its absolute extent is 40 or more, or close to 180 at 0.9.
                if (Common.Functions.comparingSimilarVals(Math.Abs(circle1[5]), 180, 0.9) || Math.Abs(circle1[5]) > 180 || Math.Abs(circle1[5]) >= 40)
                {
                    //Going through all the regions;
                    int i = 0;
                    do
                    {
                        i += 1;
                        int curRegion = Main.curFile_XML.object2Region[i];
                        // Circles deleted for an earlier arc are flagged in regionWrong and
                        // skipped here.
                        if (curRegion >= 1 && !Main.curFile_XML.regionWrong[curRegion] && Main.curFile_XML.objectType2[i] == Common.Variables.XMLObjectType2.circle)
                        {
                            fromObjectToValues(i, false, tempVar1);
                            double[] circle2 = Main.tempObject[tempVar1].coords;
                            //Calculating relative area of this circle;
                            double maxArea2 = Math.Abs(Main.tempObject[tempVar1].maxMin[2] - Main.tempObject[tempVar1].maxMin[1]) * Math.Abs(Main.tempObject[tempVar1].maxMin[4] - Main.tempObject[tempVar1].maxMin[3]);
                            // Here the circle must not be much larger than the bundle: with a
                            // bundle area of 100, a circle area of 1001 is skipped (100.1 > 100),
                            // and one of 1000 goes on.
                            if (!(0.1 * maxArea2 > maxArea1))
                            {
                                //Checking if there are other elements;
                                Common.Variables.viewType[] checkedViewTypes = new Common.Variables.viewType[1];
                                checkedViewTypes[0] = Main.tempObject[tempVar1].viewType;
                                Common.Variables.XMLObjectType2[] checkedObjectsType2 = new Common.Variables.XMLObjectType2[4];
                                checkedObjectsType2[0] = Common.Variables.XMLObjectType2.arcsbundle;
                                checkedObjectsType2[1] = Common.Variables.XMLObjectType2.circle;
                                checkedObjectsType2[2] = Common.Variables.XMLObjectType2.polygon;
                                checkedObjectsType2[3] = Common.Variables.XMLObjectType2.straightsbundle;
                                double otherArea = Common.Functions.biggestAreaPerViewType(checkedViewTypes, checkedObjectsType2, tempVar1 + 1);

                                if (!Common.Functions.comparingSimilarVals(otherArea, maxArea2, 0.8))
                                {
                                    if (XML.ObjectsType1.Similarity.twoCirclesAreSimilar(circle1, circle2, 0.99))
                                    {
                                        // Deletes the circle's region, and the next one, through
                                        // deleteXMLObject; scanning continues with the remaining
                                        // records.
                                        deleteXMLObject(curRegion);
                                    }
                                }
                            }
                        }
                    } while (i < Main.curFile_XML.object2Count);
                }
            } while (j < Main.tempObject[tempVar0].arcCircle_count);
        }
        /// <summary>
        /// Compares each straight of curTempVar with the straights of every stored object2 j, which
        /// is loaded into tempVar2. Matches are blanked in curTempVar with empty strings, not null.
        /// </summary>
        public static void removingRepeatedStraights(int curTempVar)
        {
            // tempVar2 is the next slot: it is restarted here and then loaded with each candidate
            // record.
            int tempVar2 = curTempVar + 1;
            XML.Running.Current_OBJECT.restart(tempVar2);
            int straightsCount1 = Main.tempObject[curTempVar].straightsCount;
            string[,] straights1 = Main.tempObject[curTempVar].straights;
            // Arcsbundles keep their straights in the arcStraight arrays, so both the list and its
            // count are switched.
            if (Main.tempObject[curTempVar].objectType2 == Common.Variables.XMLObjectType2.arcsbundle)
            {
                straightsCount1 = Main.tempObject[curTempVar].arcStraight_count;
                straights1 = Main.tempObject[curTempVar].arcStraight_vals;
            }
            int i = 0;
            // Straight rows 1 to straightsCount1; as a do-while, row 1 is compared even when the
            // count is 0.
            do
            {
                i += 1;
                int j = 0;
                do
                {
                    j += 1;
                    int curRegion = Main.curFile_XML.object2Region[j];
                    // Candidates are live records of any kind except circle.
                    if (curRegion >= 1 && !Main.curFile_XML.regionWrong[curRegion] && Main.curFile_XML.objectType2[j] != Common.Variables.XMLObjectType2.circle)
                    {
                        fromObjectToValues(j, false, tempVar2);
                        string[,] straights2 = Main.tempObject[tempVar2].straights;
                        int straightsCount2 = Main.tempObject[tempVar2].straightsCount;
                        // The candidate's list is switched the same way when it is an arcsbundle.
                        if (Main.tempObject[tempVar2].objectType2 == Common.Variables.XMLObjectType2.arcsbundle)
                        {
                            straights2 = Main.tempObject[tempVar2].arcStraight_vals;
                            straightsCount2 = Main.tempObject[tempVar2].arcStraight_count;
                        }
                        string[] tempVal = new string[3];
                        tempVal[0] = "";
                        tempVal[1] = straights1[i, 1];
                        tempVal[2] = straights1[i, 2];
                        string[] straight1 = tempVal;
                        for (int k = 1; k <= straightsCount2; k++)
                        {
                            string[] tempVal_2 = new string[3];
                            tempVal_2[0] = "";
                            tempVal_2[1] = straights2[k, 1];
                            tempVal_2[2] = straights2[k, 2];
                            if (XML.ObjectsType1.Similarity.twoStraightsAreSimilar(straight1, tempVal_2, 0.99))
                            {
                                if (Main.tempObject[curTempVar].objectType2 == Common.Variables.XMLObjectType2.arcsbundle)
                                {
                                    // The matched straight is blanked with empty strings in the
                                    // slot only; the store keeps it until the slot is saved.
                                    Main.tempObject[curTempVar].arcStraight_vals[i, 1] = "";
                                    Main.tempObject[curTempVar].arcStraight_vals[i, 2] = "";
                                }
                                else
                                {
                                    Main.tempObject[curTempVar].straights[i, 1] = "";
                                    Main.tempObject[curTempVar].straights[i, 2] = "";
                                }
                                // One match is enough for this straight within this record, and
                                // the scan moves on to the next record.
                                break;
                            }
                        }
                    }
                } while (j < Main.curFile_XML.object2Count);
            } while (i < straightsCount1);
        }
        /// <summary>
        /// For an arcsbundle in slot tempVar, deletes live object2 circles of the same view type
        /// that match one of the bundle's arcs (twoCirclesAreSimilar at 0.99) and that some other
        /// element of the bundle cuts. Slot tempVar + 1 receives each circle, and tempVar + 2 is
        /// scratch for the cut tests. Once any circle has been deleted, removedOne stays true for
        /// the rest of the call, and every later matching circle is deleted without a cut test.
        /// </summary>
        public static void removingCirclesLikeArcs(int tempVar)
        {
            int tempVar2 = tempVar + 1;
            int tempVar3 = tempVar2 + 1;
            if (Main.tempObject[tempVar3] == null) { XML.Running.Current_OBJECT.restart(tempVar3); }
            int tempBundleCount_old = Main.curFile_XML.object2Count; //To guarantee it does not change after removing another object;
            bool removedOne = false;
            int ii = 0;
            // Holds the record indexes, from entry 1, of matching circles that no element has cut
            // so far for the current arc; its size comes from circleCount.
            int[] previousToBeRemoved = new int[Main.curFile_XML.circleCount + 1];
            int j = 0;
            do
            {
                j += 1;
                double[] arcVal = new double[6];
                // The list restarts for each arc, so only circles matched by the same arc are
                // deleted together.
                ii = 0;
                arcVal[1] = Main.tempObject[tempVar].arcCircle_vals[j, 1];
                arcVal[2] = Main.tempObject[tempVar].arcCircle_vals[j, 2];
                arcVal[3] = Main.tempObject[tempVar].arcCircle_vals[j, 3];
                arcVal[4] = Main.tempObject[tempVar].arcCircle_vals[j, 4];
                arcVal[5] = Main.tempObject[tempVar].arcCircle_vals[j, 5];
                double[] arc1 = arcVal;
                // Rows with zero radius or zero extent, such as those cleared by
                // removingUselessArcs, are skipped.
                if (arc1[3] != 0 && arc1[5] != 0)
                {
                    int i = 0;
                    do
                    {
                        i += 1;
                        bool toRemove = false;
                        int curRegion = Main.curFile_XML.object2Region[i];
                        if (curRegion >= 1 && !Main.curFile_XML.regionWrong[curRegion] && Main.curFile_XML.objectType2[i] == Common.Variables.XMLObjectType2.circle)
                        {
                            fromObjectToValues(i, false, tempVar2);
                            if (Main.tempObject[tempVar2].viewType == Main.tempObject[tempVar].viewType)
                            {
                                double[] circle = Main.tempObject[tempVar2].coords;
                                if (XML.ObjectsType1.Similarity.twoCirclesAreSimilar(arc1, circle, 0.99))
                                {
                                    if (removedOne) { toRemove = true; }
                                    else
                                    {
                                        int k = 0;
                                        //From bundles;
                                        do
                                        {
                                            k += 1;
                                            double[] arcK = new double[6];
                                            arcK[1] = Main.tempObject[tempVar].arcCircle_vals[k, 1];
                                            arcK[2] = Main.tempObject[tempVar].arcCircle_vals[k, 2];
                                            arcK[3] = Main.tempObject[tempVar].arcCircle_vals[k, 3];
                                            arcK[4] = Main.tempObject[tempVar].arcCircle_vals[k, 4];
                                            arcK[5] = Main.tempObject[tempVar].arcCircle_vals[k, 5];
                                            // The other arcs of the bundle are tested for cutting
                                            // the circle; the matching arc itself is excluded by k
                                            // != j.
                                            if (k != j && Common.Calcs.Cuts.circleCutByArc(arcK, circle, tempVar3, false)) { toRemove = true; break; }
                                        } while (k < Main.tempObject[tempVar].arcCircle_count);
                                        if (Main.tempObject[tempVar].arcStraight_count > 0 && !toRemove)
                                        {
                                            k = 0;
                                            do
                                            {
                                                k += 1;
                                                string[] tempStraightString = new string[3];
                                                tempStraightString[0] = "";
                                                tempStraightString[1] = Main.tempObject[tempVar].arcStraight_vals[k, 1];
                                                tempStraightString[2] = Main.tempObject[tempVar].arcStraight_vals[k, 2];
                                                string[] straight1 = tempStraightString;
                                                //From straights;
                                                if (Common.Calcs.Straights.straightIsValid(straight1) && Common.Calcs.Cuts.circleCutByLine(straight1, circle, tempVar3)) { toRemove = true; break; }
                                            } while (k < Main.tempObject[tempVar].arcStraight_count);
                                        }
                                        //From splines;
                                        if (Main.tempObject[tempVar].arcSpline_count > 0 && !toRemove)
                                        {
                                            k = 0;
                                            do
                                            {
                                                k += 1;
                                                string[] splineString = new string[5];
                                                splineString[0] = "";
                                                splineString[1] = Main.tempObject[tempVar].arcSpline_vals[k, 1];
                                                splineString[2] = Main.tempObject[tempVar].arcSpline_vals[k, 2];
                                                splineString[3] = Main.tempObject[tempVar].arcSpline_vals[k, 3];
                                                splineString[4] = Main.tempObject[tempVar].arcSpline_vals[k, 4];
                                                string[] spline1 = splineString;
                                                string[] tempStraightString = new string[3];
                                                tempStraightString[0] = "";
                                                tempStraightString[1] = spline1[1];
                                                tempStraightString[2] = spline1[4];
                                                string[] straight1 = tempStraightString;
                                                // Each spline is tested as the straight line between
                                                // its first and fourth points.
                                                if (Common.Calcs.Straights.straightIsValid(spline1) && Common.Calcs.Cuts.circleCutByLine(straight1, circle, tempVar3)) { toRemove = true; break; }
                                            } while (k < Main.tempObject[tempVar].arcSpline_count);
                                        }
                                        //Adding the circle to previousToBeRemoved vector;
                                        if (!toRemove) { ii += 1; previousToBeRemoved[ii] = i; } //Al contrario que as retas, podem existir varios circulos destes neste arcsBundle, alguns dos quais sao removiveis, e de ser assim, nao se remove circulos que encontrar para tras;
                                    }
                                }
                                // Example: arc 1 matches circles at indexes 4 and 9. Circle 4 is
                                // not cut and is remembered, circle 9 is cut and deleted, and then
                                // circle 4 is deleted too.
                                if (toRemove)
                                {
                                    removedOne = true;
                                    deleteXMLObject(curRegion);
                                    //Removing the firsts;
                                    if (ii > 0)
                                    {
                                        int a = 0;
                                        do
                                        {
                                            a += 1;
                                            int circleRegion = previousToBeRemoved[a];
                                            // previousToBeRemoved holds record indexes, so each
                                            // region is looked up again and skipped if it has
                                            // already been retired.
                                            int curRegion2 = Main.curFile_XML.object2Region[circleRegion];
                                            if (curRegion2 >= 1 && !Main.curFile_XML.regionWrong[curRegion2]) { deleteXMLObject(curRegion2); }
                                        } while (a < ii);
                                    }
                                }
                            }
                        }
                    } while (i < tempBundleCount_old);
                }
            } while (j < Main.tempObject[tempVar].arcCircle_count);
        }
        /// <summary>
        /// Clears arcs of slot curTempVar in place by zeroing their radius and extent, so that
        /// validElementsInObject2, the merges and fromValuesToObject then leave them out. The store
        /// itself is not changed.
        /// </summary>
        public static void removingUselessArcs(int curTempVar)
        {
            //This script was created after an analysis on the variables arc0_coords[4, 5], which are always positive in circles with no interest (and with the same origin as an interesting element);
            //So, when these "C" coordinates are bigger than interesting ones, and an interesting element is present, i.e., origin of the others are the same, the circle is removed.
            if (Main.tempObject[curTempVar].arcCircle_count >= 15)
            {
                int tempCurIndex = 0;
                do
                {
                    tempCurIndex += 1;
                    double[] arc1 = new double[6];
                    arc1[1] = Main.tempObject[curTempVar].arcCircle_vals[tempCurIndex, 1];
                    arc1[2] = Main.tempObject[curTempVar].arcCircle_vals[tempCurIndex, 2];
                    arc1[3] = Main.tempObject[curTempVar].arcCircle_vals[tempCurIndex, 3];
                    arc1[4] = Main.tempObject[curTempVar].arcCircle_vals[tempCurIndex, 4];
                    arc1[5] = Main.tempObject[curTempVar].arcCircle_vals[tempCurIndex, 5];
                    double[] arc0_1 = arc1;
                    // Candidates have a non-zero radius and extent and a radius of 5 or less.
                    if (arc0_1[3] != 0 && arc0_1[5] != 0 && arc0_1[3] <= 5)
                    {
                        bool toRemove = false;
                        int res0 = 0;
                        int tempCurIndex_2 = 0;
                        do
                        {
                            tempCurIndex_2 += 1;
                            double[] arcVal = new double[6];
                            arcVal[1] = Main.tempObject[curTempVar].arcCircle_vals[tempCurIndex_2, 1];
                            arcVal[2] = Main.tempObject[curTempVar].arcCircle_vals[tempCurIndex_2, 2];
                            arcVal[3] = Main.tempObject[curTempVar].arcCircle_vals[tempCurIndex_2, 3];
                            arcVal[4] = Main.tempObject[curTempVar].arcCircle_vals[tempCurIndex_2, 4];
                            arcVal[5] = Main.tempObject[curTempVar].arcCircle_vals[tempCurIndex_2, 5];
                            double[] arc0_2 = arcVal;
                            if (arc0_2[3] != 0 && arc0_2[5] != 0 && XML.ObjectsType1.Similarity.twoCirclesAreSimilar(arc0_1, arc0_2, 0.99))
                            {
                                // The candidate must sweep at least 250 in absolute value and more
                                // than 1.1 times the other arc. Against itself, 1.1 times its own
                                // extent is larger, so a row never pairs with itself.
                                if (Math.Abs(arc0_1[5]) >= 250 && Math.Abs(arc0_1[5]) > 1.1 * Math.Abs(arc0_2[5]))
                                {
                                    // xi and xf are the candidate's start and end (start plus
                                    // signed extent), and xri is the other arc's start; both
                                    // starts must be positive.
                                    double xi = arc0_1[4];
                                    double xf = arc0_1[4] + arc0_1[5];
                                    double xri = arc0_2[4];
                                    if (xi > 0 && xri > 0)
                                    {
                                        // toRemove is reset for every qualifying pair, so after
                                        // the scan it reflects the last such pair.
                                        toRemove = false;
                                        // Same direction: with candidate start 10 and extent 300
                                        // (end 310) and other start 50, 10 < 50 < 310 holds and
                                        // the pair counts. Opposite directions use the else test
                                        // instead, start above xri and end below it.
                                        if ((arc0_1[5] > 0 && arc0_2[5] > 0) || (arc0_1[5] < 0 && arc0_2[5] < 0))
                                        {
                                            //The first must start before the second, and the second must finish within the first ones bounds;
                                            if (xi < xri && xf > xri) { res0 += 1; toRemove = true; }
                                        }
                                        else if (xi > xri && xf < xri) { res0 += 1; toRemove = true; }
                                    }
                                }
                            }
                        } while (tempCurIndex_2 < Main.tempObject[curTempVar].arcCircle_count);
                        // A row is cleared only when exactly one other arc qualified; with two or
                        // more qualifying arcs, the candidate is kept.
                        if (toRemove && res0 == 1)
                        {
                            // Zeroing radius and extent removes the row from every later check
                            // here, since each of those checks requires both to be non-zero.
                            Main.tempObject[curTempVar].arcCircle_vals[tempCurIndex, 3] = 0;
                            Main.tempObject[curTempVar].arcCircle_vals[tempCurIndex, 5] = 0;
                        }
                    }
                } while (tempCurIndex < Main.tempObject[curTempVar].arcCircle_count);
            }
        }
    }
}
