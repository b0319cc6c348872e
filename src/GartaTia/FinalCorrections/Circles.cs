/*
 * Prunes circle objects from the current XML file's object list, deleting circles or arcs bundles
 * that duplicate, cross, dominate or are crossed by other shapes in the same view. Start runs five
 * passes in a fixed order, each gated by counts in curFile_XML. Every pass walks the 1-based
 * arrays object2Region, objectType2 and regionWrong with nested do-while loops and loads objects
 * into numbered tempObject slots through fromObjectToValues: the outer object goes in slot tempVar
 * and the one it is compared with in tempVar + 1, and the last pass also uses a third slot as
 * workspace. Deletions go through deleteXMLObject by region number, so each later pass works on
 * what earlier ones left, and every pass ends with Main.checkIfUpdateGlobal.
 */
using System;
using static Common.Variables;
using PlaneSimilarity = XML.ObjectsType1.Similarity;
using Common.Calcs;

namespace GartaTia.FinalCorrections
{
    class Circles
    {
        /// <summary>
        /// All passes get slot 1 as their outer slot, so the slots they use for the object being
        /// compared start at 2.
        /// </summary>
        public static void Start()
        {
            // The arc-circle comparison only acts on arcs bundles, so it is skipped when the file
            // has none.
            if (XML.XMLObjects.Main.curFile_XML.arcsBundleCount > 0)
                roundingsInCircles(1);
            // Both cutting-circle passes compare a circle with a different circle, so they need at
            // least two.
            if (XML.XMLObjects.Main.curFile_XML.circleCount > 1)
            {
                // removingCuttingCircles runs first, so removingCuttingCircles2 works on whatever
                // circles it deleted or merged.
                removingCuttingCircles(1);
                removingCuttingCircles2(1);
            }

            // This pass has no count gate, and its loop reads object2Count again on every
            // iteration.
            removeBigCircles(1);

            // The straights pass needs at least one object that can hold straight lines: an arcs
            // bundle, straights bundle or polygon.
            if (XML.XMLObjects.Main.curFile_XML.arcsBundleCount + XML.XMLObjects.Main.curFile_XML.straightsBundleCount + XML.XMLObjects.Main.curFile_XML.polygonCount > 0)
                removingCirclesCutByStraights(1);
        }
        /// <summary>
        /// Deletes an arcs bundle when a circle matches one of the bundle's arc circles, another
        /// arc circle shares that circle's centre with a different coords[3], and the circle's
        /// bounding box is at least 1.25 times the bundle's. Each live circle a is held in slot
        /// tempVar while each live arcs bundle b is reloaded into slot tempVar + 1.
        /// </summary>
        static void roundingsInCircles(int tempVar)
        {
            // A separate slot for b means reloading it for every bundle never overwrites the
            // circle held in tempVar.
            int tempVar2 = tempVar + 1;
            // The count is read once. Each loop increments its index before reading it, so indices
            // run from 1 to obj2Count and index 0 is never read.
            int obj2Count = XML.XMLObjects.Main.curFile_XML.object2Count;
            int a = 0;
            do
            {
                ++a;
                int curRegion = XML.XMLObjects.Main.curFile_XML.object2Region[a];
                // Only live objects count: a region number of at least 1, a clear regionWrong
                // flag, and the circle type.
                if (curRegion >= 1 && !XML.XMLObjects.Main.curFile_XML.regionWrong[curRegion] && XML.XMLObjects.Main.curFile_XML.objectType2[a] == XMLObjectType2.circle)
                {
                    // After this call the circle's coords, maxMin and view type are read from
                    // tempObject[tempVar].
                    XML.XMLObjects.Functions.fromObjectToValues(a, false, tempVar);
                    // tempCoords keeps a reference to the circle's coords while the other slot is
                    // reloaded for each bundle.
                    double[] tempCoords = XML.XMLObjects.Main.tempObject[tempVar].coords;
                    int b = 0;
                    do
                    {
                        ++b;
                        int curRegion2 = XML.XMLObjects.Main.curFile_XML.object2Region[b];
                        if (curRegion2 >= 1 && !XML.XMLObjects.Main.curFile_XML.regionWrong[curRegion2] && XML.XMLObjects.Main.curFile_XML.objectType2[b] == XMLObjectType2.arcsbundle)
                        {
                            XML.XMLObjects.Functions.fromObjectToValues(b, false, tempVar2);
                            // Element 3 of the returned counts must be at least 2 before the
                            // bundle's arc circles are examined.
                            int[] validArcs_workSpace2 = XML.XMLObjects.Functions.validElementsInObject2(tempVar2, XML.XMLObjects.Main.curFile_XML.objectType2[b]);
                            if (validArcs_workSpace2[3] >= 2)
                            {
                                bool thereIs = false;
                                bool circleSimilar = false;
                                bool rayIsDifferent = false;
                                double rayDif = 0;
                                int c = 0;
                                double[] temp;
                                do
                                {
                                    ++c;
                                    // Index 0 stays 0 so temp has the same 1-based layout as
                                    // coords when the two are compared.
                                    temp = new double[6]
                                    {
                                        0,
                                        XML.XMLObjects.Main.tempObject[tempVar2].arcCircle_vals[c,1],
                                        XML.XMLObjects.Main.tempObject[tempVar2].arcCircle_vals[c,2],
                                        XML.XMLObjects.Main.tempObject[tempVar2].arcCircle_vals[c,3],
                                        XML.XMLObjects.Main.tempObject[tempVar2].arcCircle_vals[c,4],
                                        XML.XMLObjects.Main.tempObject[tempVar2].arcCircle_vals[c,5]
                                    };
                                    // Entries with a zero at position 3 or 5 are skipped entirely.
                                    if (temp[3] != 0 && temp[5] != 0)
                                    {
                                        // Both flags stay set once set, and they may come from
                                        // different arc circles in the same bundle. One entry must
                                        // match the circle at 0.9999; another must match its
                                        // centre at 0.99 while coords[3] does not match at 0.9999.
                                        if (circleSimilar == false && PlaneSimilarity.twoCirclesAreSimilar(tempCoords, temp, 0.9999))
                                            circleSimilar = true;
                                        if (rayIsDifferent == false && (Common.Functions.comparingSimilarVals(temp[1], tempCoords[1], 0.99) && Common.Functions.comparingSimilarVals(temp[2], tempCoords[2], 0.99)) && !Common.Functions.comparingSimilarVals(temp[3], tempCoords[3], 0.9999))
                                        {
                                            rayIsDifferent = true;
                                            // Records the gap from the first differing entry; for
                                            // example, a circle coords[3] of 20 against an entry
                                            // of 18 gives 2.
                                            rayDif = Math.Abs(tempCoords[3] - temp[3]);
                                        }
                                        if (circleSimilar && rayIsDifferent)
                                        {
                                            thereIs = true;
                                            break;
                                        }
                                    }
                                }
                                while (c < XML.XMLObjects.Main.tempObject[tempVar2].arcCircle_count);
                                // Areas are bounding-box width times height from maxMin[1..4]. A
                                // circle box of 20 by 25 gives 500, and a bundle box of 400 gives
                                // 1.25 × 400 = 500, so 500 >= 500 deletes the bundle; a circle
                                // area of 480 would keep it.
                                if (thereIs && rayDif > 0)
                                {
                                    double area1 = Math.Abs(XML.XMLObjects.Main.tempObject[tempVar].maxMin[2] - XML.XMLObjects.Main.tempObject[tempVar].maxMin[1]) * Math.Abs(XML.XMLObjects.Main.tempObject[tempVar].maxMin[4] - XML.XMLObjects.Main.tempObject[tempVar].maxMin[3]);
                                    double area2 = Math.Abs(XML.XMLObjects.Main.tempObject[tempVar2].maxMin[2] - XML.XMLObjects.Main.tempObject[tempVar2].maxMin[1]) * Math.Abs(XML.XMLObjects.Main.tempObject[tempVar2].maxMin[4] - XML.XMLObjects.Main.tempObject[tempVar2].maxMin[3]);
                                    if (area1 >= 1.25 * area2)
                                    {
                                        XML.XMLObjects.Functions.deleteXMLObject(curRegion2);
                                        // Leaving the bundle loop means a circle deletes at most
                                        // one bundle.
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    while (b < obj2Count);
                }
            }
            while (a < obj2Count);

            // Slot tempVar is handed on once the whole scan is done.
            Main.checkIfUpdateGlobal(tempVar);
        }
        /// <summary>
        /// Deletes one of two crossing circles in the same view, based on how far apart their
        /// bounding-box areas are. Every ordered pair of distinct live circles is tested with
        /// Cuts.circleCutByCircle, so each pair can be seen from both sides.
        /// </summary>
        static void removingCuttingCircles2(int tempVar)
        {
            int tempVar2 = tempVar + 1;
            int obj2Count = XML.XMLObjects.Main.curFile_XML.object2Count;
            int a = 0;
            do
            {
                ++a;
                int curRegion = XML.XMLObjects.Main.curFile_XML.object2Region[a];
                if (curRegion >= 1 && !XML.XMLObjects.Main.curFile_XML.regionWrong[curRegion] && XML.XMLObjects.Main.curFile_XML.objectType2[a] == XMLObjectType2.circle)
                {
                    XML.XMLObjects.Functions.fromObjectToValues(a, false, tempVar);
                    // area1 is computed once per outer circle and reused for every b.
                    double area1 = Math.Abs(XML.XMLObjects.Main.tempObject[tempVar].maxMin[2] - XML.XMLObjects.Main.tempObject[tempVar].maxMin[1]) * Math.Abs(XML.XMLObjects.Main.tempObject[tempVar].maxMin[4] - XML.XMLObjects.Main.tempObject[tempVar].maxMin[3]);
                    int b = 0;
                    do
                    {
                        ++b;
                        int curRegion2 = XML.XMLObjects.Main.curFile_XML.object2Region[b];
                        // b must be a different object in a different region, live, and a circle.
                        if (b != a && curRegion2 != curRegion && curRegion2 >= 1 && !XML.XMLObjects.Main.curFile_XML.regionWrong[curRegion2] && XML.XMLObjects.Main.curFile_XML.objectType2[b] == XMLObjectType2.circle)
                        {
                            XML.XMLObjects.Functions.fromObjectToValues(b, false, tempVar2);
                            // Circles in different views are never compared.
                            if (XML.XMLObjects.Main.tempObject[tempVar].viewType == XML.XMLObjects.Main.tempObject[tempVar2].viewType)
                            {
                                double area2 = Math.Abs(XML.XMLObjects.Main.tempObject[tempVar2].maxMin[2] - XML.XMLObjects.Main.tempObject[tempVar2].maxMin[1]) * Math.Abs(XML.XMLObjects.Main.tempObject[tempVar2].maxMin[4] - XML.XMLObjects.Main.tempObject[tempVar2].maxMin[3]);
                                if (Cuts.circleCutByCircle(XML.XMLObjects.Main.tempObject[tempVar].coords, XML.XMLObjects.Main.tempObject[tempVar2].coords))
                                {
                                    // curRegion3 starts as a's region and is switched to b's when
                                    // b is the smaller, so the smaller circle is the one removed.
                                    int curRegion3 = curRegion;
                                    // When the areas are not similar at 0.1, the smaller circle is
                                    // deleted without further checks.
                                    if (!Common.Functions.comparingSimilarVals(area1, area2, 0.1))
                                    {
                                        if (area2 < area1)
                                            curRegion3 = curRegion2;
                                        XML.XMLObjects.Functions.deleteXMLObject(curRegion3);
                                    }
                                    else if (!Common.Functions.comparingSimilarVals(area1, area2, 0.35))
                                    {
                                        // In the middle band the smaller circle is deleted only
                                        // when the larger one has containedElements00[index, 0] of
                                        // at least 2; otherwise curRegion3 stays 0 and nothing is
                                        // deleted.
                                        curRegion3 = 0;
                                        if (area2 < area1)
                                        {
                                            if (Main.containedElements00[a, 0] >= 2)
                                                curRegion3 = curRegion2;
                                        }
                                        else if (area1 < area2 && Main.containedElements00[b, 0] >= 2)
                                            curRegion3 = curRegion;
                                        if (curRegion3 > 0)
                                            XML.XMLObjects.Functions.deleteXMLObject(curRegion3);
                                    }
                                }
                            }
                        }
                    }
                    while (b < obj2Count);
                }
            }
            while (a < obj2Count);

            Main.checkIfUpdateGlobal(tempVar);
        }
        /// <summary>
        /// Handles crossing circles in one of three ways, chosen by coords[3] and bounding-box
        /// area. A circle with coords[3] up to 15 that has two or more look-alike circles in its
        /// view is skipped. Otherwise a circle with area above 1000 is deleted when it lies off the
        /// view centre on both axes, is not comparable to the view's biggest area, and some other
        /// circle crosses it. A circle of area 1000 or less is merged with a similar crossing
        /// circle or loses the smaller of the two, and is deleted when at least two counted objects
        /// cut it.
        /// </summary>
        static void removingCuttingCircles(int tempVar)
        {
            int tempVar2 = tempVar + 1;
            int obj2Count = XML.XMLObjects.Main.curFile_XML.object2Count;
            int a = 0;
            do
            {
                ++a;
                int num = XML.XMLObjects.Main.curFile_XML.object2Region[a];
                if (num >= 1 && !XML.XMLObjects.Main.curFile_XML.regionWrong[num] && XML.XMLObjects.Main.curFile_XML.objectType2[a] == XMLObjectType2.circle)
                {
                    XML.XMLObjects.Functions.fromObjectToValues(a, false, tempVar);
                    double area1 = Math.Abs(XML.XMLObjects.Main.tempObject[tempVar].maxMin[2] - XML.XMLObjects.Main.tempObject[tempVar].maxMin[1]) * Math.Abs(XML.XMLObjects.Main.tempObject[tempVar].maxMin[4] - XML.XMLObjects.Main.tempObject[tempVar].maxMin[3]);
                    // Only circles with coords[3] of 15 or less are checked for a cluster of
                    // look-alikes.
                    if (XML.XMLObjects.Main.tempObject[tempVar].coords[3] <= 15)
                    {
                        // num2 starts at 1 to count the circle itself. Each other live circle in
                        // the same view whose centre is similar at 0.985 and whose coords[3] is
                        // similar at 0.5 adds one.
                        int num2 = 1;
                        int b = 0;
                        do
                        {
                            ++b;
                            int num3 = XML.XMLObjects.Main.curFile_XML.object2Region[b];
                            if (b != a && num3 != num && num3 >= 1 && !XML.XMLObjects.Main.curFile_XML.regionWrong[num3] && XML.XMLObjects.Main.curFile_XML.objectType2[b] == XMLObjectType2.circle)
                            {
                                XML.XMLObjects.Functions.fromObjectToValues(b, false, tempVar2);
                                if (XML.XMLObjects.Main.tempObject[tempVar2].viewType == XML.XMLObjects.Main.tempObject[tempVar].viewType && Common.Functions.comparingSimilarVals(XML.XMLObjects.Main.tempObject[tempVar].coords[1], XML.XMLObjects.Main.tempObject[tempVar2].coords[1], 0.985) && Common.Functions.comparingSimilarVals(XML.XMLObjects.Main.tempObject[tempVar].coords[2], XML.XMLObjects.Main.tempObject[tempVar2].coords[2], 0.985) && Common.Functions.comparingSimilarVals(XML.XMLObjects.Main.tempObject[tempVar].coords[3], XML.XMLObjects.Main.tempObject[tempVar2].coords[3], 0.5))
                                    ++num2;
                            }
                        }
                        while (b < obj2Count);
                        // Two or more look-alikes make the pass skip this circle; continue jumps
                        // to the do-while condition and so on to the next a.
                        if (num2 >= 3)
                            continue;
                    }
                    // Boxes above 1000 are tested only against other circles. Smaller ones go to
                    // the else branch, which also tests arcs bundles, polygons and straights
                    // bundles.
                    if (area1 > 1000)
                    {
                        double[] array3 = Common.Functions.maxMinViewType(XML.XMLObjects.Main.tempObject[tempVar].viewType);
                        // Centre of the view's extent: lower bound plus half the span on each
                        // axis. For example, x from 0 to 400 gives 200. Index 0 is a placeholder.
                        double[] temp = new double[3]
                        {
                            0,
                            array3[1]+Math.Abs(array3[2]-array3[1])/2,
                            array3[3]+Math.Abs(array3[4]-array3[3])/2
                        };
                        if (!Common.Functions.comparingSimilarVals(XML.XMLObjects.Main.tempObject[tempVar].coords[1], temp[1], 0.6) && !Common.Functions.comparingSimilarVals(XML.XMLObjects.Main.tempObject[tempVar].coords[2], temp[2], 0.6))
                        {
                            // Gets the largest bounding-box area of the four shape types in this
                            // view, with slot tempVar2 as the working slot; the loop below reloads
                            // that slot for each b.
                            double maxArea = Common.Functions.biggestAreaPerViewType(new Common.Variables.viewType[1] { XML.XMLObjects.Main.tempObject[tempVar].viewType }, new XMLObjectType2[4]
                            {
                        XMLObjectType2.arcsbundle,
                        XMLObjectType2.circle,
                        XMLObjectType2.polygon,
                        XMLObjectType2.straightsbundle
                            }, tempVar2);
                            double area2 = Math.Abs(XML.XMLObjects.Main.tempObject[tempVar].maxMin[2] - XML.XMLObjects.Main.tempObject[tempVar].maxMin[1]) * Math.Abs(XML.XMLObjects.Main.tempObject[tempVar].maxMin[4] - XML.XMLObjects.Main.tempObject[tempVar].maxMin[3]);
                            // A circle whose area is comparable to the biggest one at 0.7 is left
                            // alone.
                            if (!Common.Functions.comparingSimilarVals(area2, maxArea, 0.7))
                            {
                                int b = 0;
                                do
                                {
                                    ++b;
                                    int num3 = XML.XMLObjects.Main.curFile_XML.object2Region[b];
                                    if (b != a && num3 != num && num3 >= 1 && !XML.XMLObjects.Main.curFile_XML.regionWrong[num3] && XML.XMLObjects.Main.curFile_XML.objectType2[b] == XMLObjectType2.circle)
                                    {
                                        XML.XMLObjects.Functions.fromObjectToValues(b, false, tempVar2);
                                        if (XML.XMLObjects.Main.tempObject[tempVar2].viewType == XML.XMLObjects.Main.tempObject[tempVar].viewType && Cuts.circleCutByCircle(XML.XMLObjects.Main.tempObject[tempVar].coords, XML.XMLObjects.Main.tempObject[tempVar2].coords))
                                        {
                                            // The first crossing circle found deletes a, and break
                                            // ends the search.
                                            XML.XMLObjects.Functions.deleteXMLObject(num);
                                            break;
                                        }
                                    }
                                }
                                while (b < obj2Count);
                            }
                        }
                    }
                    else
                    {
                        // num4 counts cutting objects that weigh toward deleting the circle, while
                        // num5 counts cutting arcs bundles, of which only the first adds to num4.
                        int num4 = 0;
                        int num5 = 0;
                        int b = 0;
                        do
                        {
                            ++b;
                            int num3 = XML.XMLObjects.Main.curFile_XML.object2Region[b];
                            // Unlike the other loops, this one accepts every live object type, not
                            // only circles.
                            if (b != a && num3 != num && num3 >= 1 && !XML.XMLObjects.Main.curFile_XML.regionWrong[num3])
                            {
                                XML.XMLObjects.Functions.fromObjectToValues(b, false, tempVar2);
                                if (XML.XMLObjects.Main.tempObject[tempVar2].viewType == XML.XMLObjects.Main.tempObject[tempVar].viewType)
                                {
                                    bool flag = false;
                                    if (XML.XMLObjects.Main.curFile_XML.objectType2[b] == XMLObjectType2.circle)
                                    {
                                        flag = Cuts.circleCutByCircle(XML.XMLObjects.Main.tempObject[tempVar].coords, XML.XMLObjects.Main.tempObject[tempVar2].coords);
                                        // Merging or removing the smaller circle is tried only
                                        // while num4 is still 0.
                                        if (flag && num4 == 0)
                                        {
                                            double area2 = Math.Abs(XML.XMLObjects.Main.tempObject[tempVar2].maxMin[2] - XML.XMLObjects.Main.tempObject[tempVar2].maxMin[1]) * Math.Abs(XML.XMLObjects.Main.tempObject[tempVar2].maxMin[4] - XML.XMLObjects.Main.tempObject[tempVar2].maxMin[3]);
                                            // Two crossing circles with areas similar at 0.95 are
                                            // replaced by one new circle.
                                            if (Common.Functions.comparingSimilarVals(area1, area2, 0.95))
                                            {
                                                string[] array4 = Common.Functions.heightsForARegion(num);
                                                string[] array5 = Common.Functions.heightsForARegion(num3);
                                                // Element 1 of each region's height strings is
                                                // converted to double. b's height is used when it is
                                                // higher than a's or is zero; otherwise a's height
                                                // is kept.
                                                double num6 = Common.Functions.convertToDouble(array4[1]);
                                                double num7 = Common.Functions.convertToDouble(array5[1]);
                                                string num8 = array4[1];
                                                if (num7 > num6 || num7 == 0)
                                                    num8 = array5[1];
                                                // The value list passed to quickObjectCreation, with
                                                // a placeholder at index 0.
                                                string[] array6 = new string[2]
                                                {
                                            "0",
                                            num8
                                                };
                                                // Both originals are deleted before the new circle
                                                // is built from slot tempVar2.
                                                XML.XMLObjects.Functions.deleteXMLObject(num);
                                                XML.XMLObjects.Functions.deleteXMLObject(num3);
                                                double[] coords = XML.XMLObjects.Main.tempObject[tempVar].coords;
                                                double[] coords2 = XML.XMLObjects.Main.tempObject[tempVar2].coords;
                                                // The slot's centre is set to the rounded midpoint
                                                // of the two centres, for example (10, 20) and (12,
                                                // 24) give (11, 22), while its coords[3] stays b's.
                                                XML.XMLObjects.Main.tempObject[tempVar2].coords[1] = Math.Round((coords[1] + coords2[1]) / 2, 6);
                                                XML.XMLObjects.Main.tempObject[tempVar2].coords[2] = Math.Round((coords[2] + coords2[2]) / 2, 6);
                                                XML.XMLObjects.Main.quickObjectCreation(XMLObjectType2.circle, XML.XMLObjects.Main.tempObject[tempVar].viewType, array6, tempVar2);
                                            }
                                            else
                                            {
                                                // Otherwise the smaller of the two is chosen through
                                                // area3, num9 and num10, with a kept on a tie.
                                                double area3 = area1;
                                                int num9 = num;
                                                int num10 = a;
                                                if (area2 < area3)
                                                {
                                                    area3 = area2;
                                                    num9 = num3;
                                                    num10 = b;
                                                }
                                                // The smaller circle is deleted only if
                                                // containedElements00 shows it contains nothing and
                                                // the areas are not similar at 0.5; break then ends
                                                // the b loop for this circle.
                                                if (Main.containedElements00[num10, 0] == 0 && !Common.Functions.comparingSimilarVals(area1, area2, 0.5))
                                                {
                                                    Cuts.circleCutByCircle(XML.XMLObjects.Main.tempObject[tempVar].coords, XML.XMLObjects.Main.tempObject[tempVar2].coords);
                                                    XML.XMLObjects.Functions.deleteXMLObject(num9);
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    else
                                        flag = Functions.circleCutsBundle(tempVar, tempVar2, false);
                                    // Objects other than circles are tested with circleCutsBundle
                                    // on the two slots.
                                    if (flag && XML.XMLObjects.Main.curFile_XML.objectType2[b] == XMLObjectType2.arcsbundle)
                                        ++num5;
                                    // For example, a circle cut by one polygon and two arcs
                                    // bundles reaches num4 = 2 (the polygon plus the first bundle)
                                    // and is deleted below, while one cut by three arcs bundles
                                    // only reaches 1 and stays.
                                    if (flag)
                                    {
                                        bool flag2 = false;
                                        if (XML.XMLObjects.Main.curFile_XML.objectType2[b] == XMLObjectType2.arcsbundle)
                                        {
                                            if (num5 < 2)
                                                flag2 = true;
                                        }
                                        else
                                            flag2 = true;
                                        if (flag2)
                                            ++num4;
                                    }
                                }
                            }
                        }
                        while (b < obj2Count);
                        // Two or more counted cutters delete the circle itself.
                        if (num4 >= 2)
                            XML.XMLObjects.Functions.deleteXMLObject(num);
                    }
                }
            }
            while (a < obj2Count);

            Main.checkIfUpdateGlobal(tempVar);
        }
        /// <summary>
        /// Deletes circles that are large relative to their view. A circle whose area is below the
        /// view's biggest area, with that biggest area at least 2000 and the ratio between them at
        /// least 0.75, is deleted when it lies off the view centre on both axes. The remaining
        /// rules can delete only the object whose index equals
        /// Common.Start.curItem_Global.curTempIndex. They spare it when it contains elements (with
        /// one exception), when its view has five or more circles, or when circles are numerous and
        /// surround it. Otherwise they delete it when the biggest area without circles is at most
        /// 70% of the biggest area.
        /// </summary>
        static void removeBigCircles(int tempVar)
        {
            int a = 0;
            double[] array = new double[5];
            do
            {
                a++;
                int curRegion = XML.XMLObjects.Main.curFile_XML.object2Region[a];
                if (curRegion >= 1 && !XML.XMLObjects.Main.curFile_XML.regionWrong[curRegion] && XML.XMLObjects.Main.curFile_XML.objectType2[a] == XMLObjectType2.circle)
                {
                    XML.XMLObjects.Functions.fromObjectToValues(a, false, tempVar);
                    // array holds the view's bounds for the current circle and is replaced for
                    // each circle.
                    array = Common.Functions.maxMinViewType(XML.XMLObjects.Main.tempObject[tempVar].viewType);
                    double area1 = Math.Abs(XML.XMLObjects.Main.tempObject[tempVar].maxMin[2] - XML.XMLObjects.Main.tempObject[tempVar].maxMin[1]) * Math.Abs(XML.XMLObjects.Main.tempObject[tempVar].maxMin[4] - XML.XMLObjects.Main.tempObject[tempVar].maxMin[3]);
                    double maxArea = Common.Functions.biggestAreaPerViewType(new Common.Variables.viewType[1] { XML.XMLObjects.Main.tempObject[tempVar].viewType }, new XMLObjectType2[4]
                    {
                        XMLObjectType2.arcsbundle,
                        XMLObjectType2.circle,
                        XMLObjectType2.polygon,
                        XMLObjectType2.straightsbundle
                    }, tempVar + 1);
                    // num is an object index taken from Common.Start.curItem_Global; the later
                    // rules compare it with a.
                    long num = Common.Start.curItem_Global.curTempIndex;
                    // Biggest area in the view with circles left out, used below in ratios against
                    // maxArea.
                    double maxArea2 = Common.Functions.biggestAreaPerViewType(new Common.Variables.viewType[1] { XML.XMLObjects.Main.tempObject[tempVar].viewType }, new XMLObjectType2[3]
                    {
                        XMLObjectType2.arcsbundle,
                        XMLObjectType2.polygon,
                        XMLObjectType2.straightsbundle
                    }, tempVar + 1);
                    // For example, a circle area of 1800 against a biggest area of 2200 gives
                    // about 0.82, so the circle is a candidate; against 3000 the ratio is 0.6 and
                    // it is not.
                    if (area1 < maxArea && maxArea >= 2000 && (double)(Convert.ToDouble(area1) / Convert.ToDouble(maxArea)) >= 0.75)
                    {
                        // This is the view's centre, as in removingCuttingCircles.
                        double[] array2 = new double[3]
                        {
                            0,
                            array[1]+Math.Abs(array[2]-array[1])/2,
                            array[3]+Math.Abs(array[4]-array[3])/2
                        };
                        // The candidate is deleted only when its centre is away from that
                        // centre on both axes; continue then moves to the next object.
                        if (!Common.Functions.comparingSimilarVals(array2[1], XML.XMLObjects.Main.tempObject[tempVar].coords[1], 0.8) && !Common.Functions.comparingSimilarVals(array2[2], XML.XMLObjects.Main.tempObject[tempVar].coords[2], 0.8))
                        {
                            XML.XMLObjects.Functions.deleteXMLObject(curRegion);
                            continue;
                        }
                    }
                    // flag starts true, the protections below clear it, and it then only enables
                    // the final check.
                    bool flag = true;
                    int totCircles = Common.Functions.totValidObjects(new Common.Variables.viewType[1] { XML.XMLObjects.Main.tempObject[tempVar].viewType }, new XMLObjectType2[1] { XMLObjectType2.circle }, tempVar + 1);
                    int totRegions = Common.Functions.totValidObjects(new Common.Variables.viewType[1] { XML.XMLObjects.Main.tempObject[tempVar].viewType }, new XMLObjectType2[4]
                    {
                        XMLObjectType2.circle,
                        XMLObjectType2.arcsbundle,
                        XMLObjectType2.polygon,
                        XMLObjectType2.straightsbundle
                    }, tempVar + 1);
                    // When a is the current item and contains elements, it is skipped unless the
                    // view has at least 3 regions and only this one circle, the biggest area
                    // without circles is at most a quarter of the biggest area, and coords[3] is
                    // at least 75.
                    if (a == num && Main.containedElements00[a, 0] > 0)
                    {
                        bool flag2 = false;
                        if (totRegions >= 3 && totCircles == 1 && maxArea2 <= 0.25 * maxArea && XML.XMLObjects.Main.tempObject[tempVar].coords[3] >= 75.0)
                            flag2 = true;
                        if (!flag2)
                            continue;
                    }
                    // Five or more circles in the view protect it. Otherwise, if circles make up
                    // at least 40% of a larger number of regions (for example 2 of 5), it is
                    // protected when surroundedObjects reports at least 3 at index 0.
                    if (totCircles >= 5)
                        flag = false;
                    else if (totCircles > 0 && totRegions > totCircles && (double)(Convert.ToDouble(totCircles) / Convert.ToDouble(totRegions)) >= 0.4)
                    {
                        int[] array3 = XML.ObjectImprovements.Functions.surroundedObjects(a, tempVar + 1);
                        if (array3[0] >= 3)
                            flag = false;
                    }
                    if (flag)
                    {
                        flag = false;
                        // Only the current item can be deleted here, and only when both areas are
                        // positive and maxArea2 / maxArea is at most 0.7; for example, 600 / 1000
                        // = 0.6 deletes it.
                        if (num == a && maxArea > 0 && maxArea2 > 0 && maxArea2 / maxArea <= 0.7)
                            flag = true;
                        if (flag)
                            XML.XMLObjects.Functions.deleteXMLObject(curRegion);
                    }
                }
            }
            while (a < XML.XMLObjects.Main.curFile_XML.object2Count);

            Main.checkIfUpdateGlobal(tempVar);
        }
        /// <summary>
        /// Deletes a circle that a straight line of a larger object in the same view crosses,
        /// unless that object already has an arc circle matching the circle. Only live circles with
        /// containedElements00[a, 0] &lt;= 0 and an area not comparable to the view's biggest at
        /// 0.7 are checked.
        /// </summary>
        static void removingCirclesCutByStraights(int tempVar)
        {
            int tempVar2 = tempVar + 1;

            // Slot tempVar2 is restarted when empty so that fromObjectToValues and
            // biggestAreaPerViewType have a slot to fill.
            if (XML.XMLObjects.Main.tempObject[tempVar2] == null)
                XML.Running.Current_OBJECT.restart(tempVar2);

            bool creationWas = false;
            int tempVar3 = tempVar2 + 1;

            // Slot tempVar3 serves only as workspace for circleCutByLine; creationWas records
            // whether this call created it.
            if (XML.XMLObjects.Main.tempObject[tempVar3] == null)
            {
                creationWas = true;
                XML.Running.Current_OBJECT.restart(tempVar3);
            }

            int object2Count = XML.XMLObjects.Main.curFile_XML.object2Count;
            int a = 0;
            do
            {
                a++;
                int curRegion = XML.XMLObjects.Main.curFile_XML.object2Region[a];
                if (curRegion >= 1 && !XML.XMLObjects.Main.curFile_XML.regionWrong[curRegion] && XML.XMLObjects.Main.curFile_XML.objectType2[a] == XMLObjectType2.circle && Main.containedElements00[a, 0] <= 0)
                {
                    XML.XMLObjects.Functions.fromObjectToValues(a, false, tempVar);
                    double[] coords = XML.XMLObjects.Main.tempObject[tempVar].coords;
                    double area1 = Math.Abs(XML.XMLObjects.Main.tempObject[tempVar].maxMin[2] - XML.XMLObjects.Main.tempObject[tempVar].maxMin[1]) * Math.Abs(XML.XMLObjects.Main.tempObject[tempVar].maxMin[4] - XML.XMLObjects.Main.tempObject[tempVar].maxMin[3]);
                    double maxArea = Common.Functions.biggestAreaPerViewType(new Common.Variables.viewType[1] { XML.XMLObjects.Main.tempObject[tempVar].viewType }, new XMLObjectType2[4]
                    {
                XMLObjectType2.arcsbundle,
                XMLObjectType2.circle,
                XMLObjectType2.polygon,
                XMLObjectType2.straightsbundle
                    }, tempVar2);
                    if (!Common.Functions.comparingSimilarVals(area1, maxArea, 0.7))
                    {
                        bool isValid = false;
                        int b = 0;
                        do
                        {
                            b++;
                            int curRegion2 = XML.XMLObjects.Main.curFile_XML.object2Region[b];
                            // The partner must be a live object of any type except circle.
                            if (curRegion2 >= 1 && !XML.XMLObjects.Main.curFile_XML.regionWrong[curRegion2] && XML.XMLObjects.Main.curFile_XML.objectType2[b] != XMLObjectType2.circle)
                            {
                                XML.XMLObjects.Functions.fromObjectToValues(b, false, tempVar2);
                                if (XML.XMLObjects.Main.tempObject[tempVar2].viewType == XML.XMLObjects.Main.tempObject[tempVar].viewType)
                                {
                                    int[] validStraights_2 = XML.XMLObjects.Functions.validElementsInObject2(tempVar2, XML.XMLObjects.Main.curFile_XML.objectType2[b]);
                                    // Partners with 0 at index 1 of the validElementsInObject2
                                    // result are skipped.
                                    if (validStraights_2[1] != 0)
                                    {
                                        double area2 = Math.Abs(XML.XMLObjects.Main.tempObject[tempVar2].maxMin[2] - XML.XMLObjects.Main.tempObject[tempVar2].maxMin[1]) * Math.Abs(XML.XMLObjects.Main.tempObject[tempVar2].maxMin[4] - XML.XMLObjects.Main.tempObject[tempVar2].maxMin[3]);
                                        // The circle's box must be no larger than the partner's
                                        // and not similar to it at 0.8.
                                        if (area1 <= area2 && !Common.Functions.comparingSimilarVals(area1, area2, 0.8))
                                        {
                                            bool similarCircle = false;
                                            int c = 0;
                                            double[] array;
                                            do
                                            {
                                                c++;
                                                array = new double[4]
                                                {
                                            0,
                                            XML.XMLObjects.Main.tempObject[tempVar2].arcCircle_vals[c,1],
                                            XML.XMLObjects.Main.tempObject[tempVar2].arcCircle_vals[c,2],
                                            XML.XMLObjects.Main.tempObject[tempVar2].arcCircle_vals[c,3]
                                                };
                                                // If any of the partner's arc circles matches the
                                                // circle at 0.99, the partner's lines are not
                                                // tested.
                                                if (PlaneSimilarity.twoCirclesAreSimilar(coords, array, 0.99))
                                                {
                                                    similarCircle = true;
                                                    break;
                                                }
                                            }
                                            while (c < XML.XMLObjects.Main.tempObject[tempVar2].arcCircle_count);
                                            if (!similarCircle)
                                            {
                                                // Arcs bundles keep their lines in arcStraight_vals
                                                // and arcStraight_count; other types keep them in
                                                // straights and straightsCount.
                                                int straightsCount3 = XML.XMLObjects.Main.tempObject[tempVar2].straightsCount;
                                                string[,] array2 = XML.XMLObjects.Main.tempObject[tempVar2].straights;
                                                if (XML.XMLObjects.Main.tempObject[tempVar2].objectType2 == XMLObjectType2.arcsbundle)
                                                {
                                                    straightsCount3 = XML.XMLObjects.Main.tempObject[tempVar2].arcStraight_count;
                                                    array2 = XML.XMLObjects.Main.tempObject[tempVar2].arcStraight_vals;
                                                }
                                                c = 0;
                                                do
                                                {
                                                    c++;
                                                    // Each line is rebuilt as a 1-based string array
                                                    // with an empty index 0 before straightIsValid and
                                                    // circleCutByLine read it.
                                                    string[] tempLine = new string[3]
                                                    {
                                                "",
                                                array2[c,1],
                                                array2[c,2]
                                                    };
                                                    // The first valid line that cuts the circle deletes
                                                    // the circle's region. break leaves the line loop,
                                                    // and the isValid check below leaves the partner
                                                    // loop, so a circle is deleted at most once.
                                                    if (Straights.straightIsValid(tempLine) && Cuts.circleCutByLine(tempLine, coords, tempVar3))
                                                    {
                                                        isValid = true;
                                                        if (isValid)
                                                        {
                                                            XML.XMLObjects.Functions.deleteXMLObject(curRegion);
                                                            isValid = true;
                                                            break;
                                                        }
                                                    }
                                                }
                                                while (c < straightsCount3);
                                                if (isValid)
                                                    break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        while (b < object2Count);
                    }
                }
            }
            while (a < object2Count);

            // Slot tempVar3 is freed only if this call created it, so a slot that already existed
            // is kept.
            if (creationWas)
                XML.Running.Current_OBJECT.deleteArrays(tempVar3);

            Main.checkIfUpdateGlobal(tempVar);
        }
    }
}
