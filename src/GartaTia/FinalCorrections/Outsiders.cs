/*
 * Deletes objects judged to be outsiders from the loaded XML drawing, always through
 * deleteXMLObject with a region number. The top-view pass takes a reference object from
 * curItem_Global.curTempIndex after a largest-area search and decides whether the top view
 * qualifies. If it does, it removes small top objects whose bounds reach past that reference,
 * unless they share points with a polygon or straight bundle in another region. Round 2 instead
 * checks front and left projections and deletes those whose bounds, and the bounds rebuilt from
 * their neighbours, both carry the 1111 marker. Both passes share curFile_XML arrays, which are
 * indexed from 1, and the scratch slots tempObject[tempVar], [tempVar+1] and [tempVar+2].
 */
using System;

namespace GartaTia.FinalCorrections
{
    /// <summary>
    /// Holds only static methods, so both passes work on shared static state rather than on
    /// instance fields.
    /// </summary>
    class Outsiders
    {
        //when there is an outsider object
        public static void deleteOutsiders(int tempVar, int roundCount)
        {
           // Called first, so both passes go through it, including the early return for round 2.
           Main.updateGlobalVariables(tempVar, 2);

            // Round 2 skips the top-view pass and handles front and left projections instead,
            // returning straight after them.
            if (roundCount == 2)
            {
                deleteOutsidersNonTop(tempVar);
                return;
            }

            //this region's biggest area (of top objects) -1
            double maxArea = Math.Abs(XML.XMLObjects.Main.curFile_XML.maxY_TOP - XML.XMLObjects.Main.curFile_XML.minY_TOP) * Math.Abs(XML.XMLObjects.Main.curFile_XML.maxX_TOP - XML.XMLObjects.Main.curFile_XML.minX_TOP);
            // maxArea above is the area of the whole top-view bounding box from the file's TOP
            // extents, e.g. X 0..100 and Y 0..50 give 5000; biggestTopArea is the largest area
            // among top-view circles, arcs bundles, polygons and straight bundles, worked out in
            // slot tempVar.
            double biggestTopArea;
            biggestTopArea = Common.Functions.biggestAreaPerViewType(new Common.Variables.viewType[] { Common.Variables.viewType.top }, new Common.Variables.XMLObjectType2[] { Common.Variables.XMLObjectType2.arcsbundle, Common.Variables.XMLObjectType2.circle, Common.Variables.XMLObjectType2.polygon, Common.Variables.XMLObjectType2.straightsbundle }, tempVar);

            // tempOutsider is read from curTempIndex right after the area search, so that search
            // must stay before this line; object2Count is the upper bound of every 1-based scan
            // below.
            int object2Count = XML.XMLObjects.Main.curFile_XML.object2Count, tempOutsider = Common.Start.curItem_Global.curTempIndex;
            Common.Variables.XMLObjectType2 object2Type = XML.XMLObjects.Main.curFile_XML.objectType2[Common.Start.curItem_Global.curTempIndex];
            // tempVar1 is a second scratch slot, so the reference object's values and a compared
            // object's values can be held at the same time.
            int tempVar1 = tempVar + 1;

            // A circle as reference object skips the whole top-view pass and goes straight to
            // checkIfUpdateGlobal.
            if (XML.XMLObjects.Main.curFile_XML.objectType2[tempOutsider] != Common.Variables.XMLObjectType2.circle)
            {
                int noOfObjectsFilled;
                //check if there is only one object per view, that could be the outsider
                noOfObjectsFilled = Common.Functions.totValidObjects(new Common.Variables.viewType[] { Common.Variables.viewType.top }, new Common.Variables.XMLObjectType2[] { Common.Variables.XMLObjectType2.circle, Common.Variables.XMLObjectType2.arcsbundle, Common.Variables.XMLObjectType2.polygon, Common.Variables.XMLObjectType2.straightsbundle }, tempVar);
                bool nextStep = false;
                int type = 1;

                // Type 1 applies when the biggest top object covers at least 85% of the top box,
                // e.g. 4300 / 5000 = 0.86; type 2 applies when there are five or fewer top
                // objects, and type only matters later for arcs bundles.
                if (biggestTopArea / maxArea >= 0.85)
                {
                    nextStep = true;
                }
                else if (noOfObjectsFilled <= 5)
                {
                    type = 2;
                    nextStep = true;
                }

                // With 6 to 15 objects and no dominant one, a weighted mean of the 2nd and 3rd
                // biggest areas is tested against the whole box; with more than 15 objects and no
                // dominant one, nothing is removed.
                if (!nextStep && noOfObjectsFilled <= 15)
                {
                    //find the 2nd and 3rd biggest areas, and compare it with the region's area
                    double secondBig, thirdBig;
                    secondBig = Common.Functions.nthAreaPerViewType(new Common.Variables.viewType[] { Common.Variables.viewType.top }, new Common.Variables.XMLObjectType2[] { Common.Variables.XMLObjectType2.arcsbundle, Common.Variables.XMLObjectType2.circle, Common.Variables.XMLObjectType2.polygon, Common.Variables.XMLObjectType2.straightsbundle }, tempVar, 2);
                    thirdBig = Common.Functions.nthAreaPerViewType(new Common.Variables.viewType[] { Common.Variables.viewType.top }, new Common.Variables.XMLObjectType2[] { Common.Variables.XMLObjectType2.arcsbundle, Common.Variables.XMLObjectType2.circle, Common.Variables.XMLObjectType2.polygon, Common.Variables.XMLObjectType2.straightsbundle }, tempVar, 3);

                    // The 2nd area weighs 1.5 and the 3rd 1.0, e.g. 2000 and 1000 give (3000 +
                    // 1000) / 2.5 = 1600, which is compared with maxArea at tolerance 0.4; only
                    // when they are not similar does the pass go on as type 2.
                    if (!Common.Functions.comparingSimilarVals((1.5 * secondBig + thirdBig) / 2.5, maxArea, 0.4))
                    {
                        type = 2;
                        nextStep = true;
                    }
                }

                if (nextStep)
                {
                    double[] currRegionBorders;
                    //the current region borders
                    //determine tempOutsider's regionality
                    XML.XMLObjects.Functions.fromObjectToValues(tempOutsider, false, tempVar1);
                    // The reference object is loaded into slot tempVar1 and its maxMin gives the
                    // reference bounds; entries 1-2 and 3-4 hold one axis each, matching the area
                    // formula used for candidates.
                    currRegionBorders = XML.XMLObjects.Main.tempObject[tempVar1].maxMin;

                    int tempObject2, object2Region, blockCounter;

                    //check in other TOP objects position
                    tempObject2 = 0;

                    // Scans objects 1 to object2Count, since the increment comes before the first
                    // read, skipping the reference object, objects with no region and regions
                    // flagged wrong.
                    do
                    {
                        tempObject2++;
                        object2Region = XML.XMLObjects.Main.curFile_XML.object2Region[tempObject2];

                        if (tempObject2 != tempOutsider && object2Region >= 1 && !XML.XMLObjects.Main.curFile_XML.regionWrong[object2Region])
                        {
                            //convert outsider and currested object's borders into double for better understanding
                            XML.XMLObjects.Functions.fromObjectToValues(tempObject2, false, tempVar);

                            // Only top-view objects are candidates; each one is loaded into slot
                            // tempVar while the reference stays in tempVar1.
                            if (XML.XMLObjects.Main.tempObject[tempVar].viewType == Common.Variables.viewType.top)
                            {
                                double object2Area;
                                object2Area = Math.Abs(XML.XMLObjects.Main.tempObject[tempVar].maxMin[2] - XML.XMLObjects.Main.tempObject[tempVar].maxMin[1]) * Math.Abs(XML.XMLObjects.Main.tempObject[tempVar].maxMin[4] - XML.XMLObjects.Main.tempObject[tempVar].maxMin[3]);
                                bool inside = false;

                                // Small means under 250 square units or at most 10% of
                                // biggestTopArea, e.g. 400 / 5000 = 0.08 qualifies even though 400
                                // is above 250.
                                if (object2Area < 250 || object2Area / biggestTopArea <= 0.10)
                                {
                                    // Arcs bundles qualify only in a type 2 case and at no more
                                    // than 9% of the biggest area; every other object type passes
                                    // this test.
                                    if (XML.XMLObjects.Main.tempObject[tempVar].objectType2 != Common.Variables.XMLObjectType2.arcsbundle || ((type == 2) && object2Area / biggestTopArea <= 0.09))
                                    {
                                        // inside is set when any bound of the candidate lies
                                        // beyond the matching reference bound on either axis, e.g.
                                        // a candidate maxMin[1] of 5 against a reference maxMin[1]
                                        // of 10.
                                        if (XML.XMLObjects.Main.tempObject[tempVar].maxMin[1] < currRegionBorders[1] || XML.XMLObjects.Main.tempObject[tempVar].maxMin[2] > currRegionBorders[2])
                                        {
                                            inside = true;
                                        }
                                        else if (XML.XMLObjects.Main.tempObject[tempVar].maxMin[3] < currRegionBorders[3] || XML.XMLObjects.Main.tempObject[tempVar].maxMin[4] > currRegionBorders[4])
                                        {
                                            inside = true;
                                        }
                                    }

                                    if (inside)
                                    {
                                        //count the number of other objects
                                        bool makeOutsider = true;
                                        // The count uses slot tempVar1 + 1, so neither loaded
                                        // object is overwritten; with 10 or more objects in the
                                        // candidate's view, the candidate is deleted without
                                        // further checks.
                                        int noOfObjects = Common.Functions.totValidObjects(new Common.Variables.viewType[] { XML.XMLObjects.Main.tempObject[tempVar].viewType }, new Common.Variables.XMLObjectType2[] { Common.Variables.XMLObjectType2.arcsbundle, Common.Variables.XMLObjectType2.circle, Common.Variables.XMLObjectType2.polygon, Common.Variables.XMLObjectType2.straightsbundle }, tempVar1 + 1);

                                        if (noOfObjects < 10)
                                        {
                                            //check if that particular object has common points with other objects
                                            int[] arrayStatus;
                                            // Entry 1 of the status is read as the number of valid
                                            // elements; a candidate with none, or one that is not
                                            // a polygon or straight bundle, keeps makeOutsider
                                            // true and is deleted.
                                            arrayStatus = XML.XMLObjects.Functions.validElementsInObject2(tempVar, XML.XMLObjects.Main.tempObject[tempVar].objectType2);

                                            //if the outsider has valid elements
                                            if (arrayStatus[1] > 0)
                                            {
                                                //if the outsider is a polygon or a straight bundle
                                                if (XML.XMLObjects.Main.tempObject[tempVar].objectType2 == Common.Variables.XMLObjectType2.polygon || XML.XMLObjects.Main.tempObject[tempVar].objectType2 == Common.Variables.XMLObjectType2.straightsbundle)
                                                {
                                                    //check which objects better fit the outsider
                                                    blockCounter = 0;

                                                    // Looks through every other object in a different
                                                    // valid region for a polygon or straight bundle in
                                                    // the same view that has valid elements and shares
                                                    // points with the candidate; the first match spares
                                                    // the candidate.
                                                    do
                                                    {
                                                        blockCounter++;

                                                        //common data
                                                        int object2Region2;
                                                        object2Region2 = XML.XMLObjects.Main.curFile_XML.object2Region[blockCounter];

                                                        if (blockCounter != tempObject2 && object2Region2 != object2Region && object2Region2 >= 1 && !XML.XMLObjects.Main.curFile_XML.regionWrong[object2Region2])
                                                        {
                                                            if (XML.XMLObjects.Main.curFile_XML.objectType2[blockCounter] == Common.Variables.XMLObjectType2.straightsbundle || XML.XMLObjects.Main.curFile_XML.objectType2[blockCounter] == Common.Variables.XMLObjectType2.polygon)
                                                            {
                                                                // Reuses slot tempVar1 for the comparison object
                                                                // while the candidate stays in tempVar.
                                                                XML.XMLObjects.Functions.fromObjectToValues(blockCounter, false, tempVar1);
                                                                if (XML.XMLObjects.Main.tempObject[tempVar1].viewType == XML.XMLObjects.Main.tempObject[tempVar].viewType)
                                                                {
                                                                    int[] object2Status;
                                                                    object2Status = XML.XMLObjects.Functions.validElementsInObject2(tempVar1, XML.XMLObjects.Main.tempObject[tempVar1].objectType2);

                                                                    if (object2Status[1] >= 1)
                                                                    {
                                                                        int[] commonPoints;
                                                                        // Entry 1 of the result is read as the number of
                                                                        // points the candidate in tempVar shares with the
                                                                        // comparison object in tempVar1.
                                                                        commonPoints = Common.Functions.commonItemsBundle(tempVar, tempVar1, false, false, false);

                                                                        //and if they have common points
                                                                        if (commonPoints[1] > 0)
                                                                        {
                                                                            //both objects are validated so that outsider must not start its deletion - 17 oct '19
                                                                            makeOutsider = false;
                                                                            // break leaves only this inner scan; the outer scan
                                                                            // goes on with the next candidate.
                                                                            break;
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                    while (blockCounter < object2Count);
                                                }
                                            }
                                        }

                                        if (makeOutsider)
                                        {
                                            // The deletion is keyed by the candidate's region
                                            // number, not by its object index.
                                            XML.XMLObjects.Functions.deleteXMLObject(object2Region);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    while (tempObject2 < object2Count);
                }
            }

            // Reached at the end of the top-view pass in every case, including a circle reference
            // or no case chosen; the round-2 path returns before this line.
            Main.checkIfUpdateGlobal(tempVar);
        }

        //continues Outsiders.deleteOutsiders()
        private static void deleteOutsidersNonTop(int tempVar)
        {
            int tempVar1 = tempVar + 1;
            // Slot tempVar1 is restarted before the bound searches and polygon building below fill
            // it.
            XML.Running.Current_OBJECT.restart(tempVar1);

            int biggestObjectRef, researchedObjectRegion, researchedObjectDim;
            string[] borders;

            double[] oppositeObject;
            Common.Variables.viewType currView;

            // The returned area is discarded; only the index read from curTempIndex on the next
            // line is used, so these two lines must stay in this order.
            Common.Functions.biggestAreaPerViewType(new Common.Variables.viewType[] { Common.Variables.viewType.top }, new Common.Variables.XMLObjectType2[] { Common.Variables.XMLObjectType2.arcsbundle, Common.Variables.XMLObjectType2.circle, Common.Variables.XMLObjectType2.polygon, Common.Variables.XMLObjectType2.straightsbundle }, tempVar);
            biggestObjectRef = Common.Start.curItem_Global.curTempIndex;

            researchedObjectRegion = XML.XMLObjects.Main.curFile_XML.object2Region[biggestObjectRef];

            // If the largest top object's region is flagged wrong, no front or left projection is
            // checked at all.
            if (XML.XMLObjects.Main.curFile_XML.regionWrong[researchedObjectRegion])
            {
                return;
            }

            borders = Common.Functions.heightsForARegion(researchedObjectRegion);
            double researchedObjectHeight = Math.Abs(Common.Functions.convertToDouble(borders[1]));

            //common data
            int object2Count, object2Region;
            object2Count = XML.XMLObjects.Main.curFile_XML.object2Count;

            //check in other FRONT and LEFT objects position
            object2Region = 0;
            // Scans objects 1 to object2Count; object2Region here is the object index and
            // researchedObjectDim is that object's region.
            do
            {
                object2Region++;
                researchedObjectDim = XML.XMLObjects.Main.curFile_XML.object2Region[object2Region];

                if (researchedObjectDim >= 1 && !XML.XMLObjects.Main.curFile_XML.regionWrong[researchedObjectDim])
                {
                    XML.XMLObjects.Functions.fromObjectToValues(object2Region, false, tempVar);
                    //if the actual object position isn't TOP nor BOTTOM
                    if (XML.XMLObjects.Main.tempObject[tempVar].viewType != Common.Variables.viewType.top && XML.XMLObjects.Main.tempObject[tempVar].viewType != Common.Variables.viewType.bottom)
                    {
                        // Bounds opposite the projection are derived into an array whose entries 1
                        // to 4 are checked; any entry of 1111 or -1111 marks them unusable, e.g.
                        // {_, 12, -1111, 3, 8} is flagged.
                        oppositeObject = Functions.maxMinAdaptedToNonTopObject(tempVar, tempVar1, 0);

                        //if currView doesn't have the astronomical values of the maxMin function graphObj
                        bool needToBeDeleted = false;
                        for (int blockCounter = 1; blockCounter <= 4; blockCounter++)
                        {
                            if (Math.Abs(oppositeObject[blockCounter]) == 1111) //i use the astronomical value (1111) to invalidate a certain graphObj in a previous function
                            {
                                needToBeDeleted = true;
                                break;
                            }
                        }

                        // A projection with clean first bounds is left as it is; a flagged one
                        // gets a second chance with bounds taken from its neighbouring
                        // projections, and it is deleted only if those are also flagged.
                        if (needToBeDeleted)
                        {
                            //lets see if we can build our own object with its own region's neighbour objects (other neighbour FRONT / LEFT projections)
                            needToBeDeleted = false;
                            oppositeObject = Functions.maxMinCloserToNonTopObject(tempVar, tempVar1);
                            for (int blockCounter = 1; blockCounter <= 4; blockCounter++)
                            {
                                if (Math.Abs(oppositeObject[blockCounter]) == 1111)
                                {
                                    needToBeDeleted = true;
                                    break;
                                }
                            }

                            if (!needToBeDeleted)
                            {
                                double[] maxMinValue = oppositeObject;
                                double[] noAttachedPolyPoints = new double[] { 0, 0 };
                                currView = XML.XMLObjects.Main.tempObject[tempVar].viewType;

                                // Builds a polygon in slot tempVar1 from the clean bounds with no
                                // attached points, then runs newObjectFromOthersIntersection on
                                // slots tempVar and tempVar1.
                                Common.Functions.newPolygonFromMaxMin(maxMinValue, currView, noAttachedPolyPoints, tempVar1);

                                Functions.newObjectFromOthersIntersection(tempVar, tempVar1);
                            }
                        }

                        //if still needed to be deleted
                        if (needToBeDeleted)
                        {
                            //then proceed to deletion
                            XML.XMLObjects.Functions.deleteXMLObject(researchedObjectDim);
                        }
                    }
                }
            } while (object2Region < object2Count);
        }
    }
}
