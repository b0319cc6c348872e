/*
 * Moves flat STEP faces into their parallel view and copies edge pieces between objects, working
 * on the shared tempObject slots of XML.XMLObjects.Main. cuttingObjectsToParallelView checks a
 * pair of top-view faces and hands them to parallelConstantThickness. That method finds which face
 * lies at zero relative height, refuses the move if a same-size face already exists in the
 * parallel view, and looks for a third object that surrounds both faces. It then sets region
 * heights and deletes and recreates the zero-height object in the parallel view.
 * objectToParallelView moves one top-view face on its own. matchingSetPoints copies arc, straight
 * and spline pieces whose end points hit a set-point list. Each height read sets
 * STEP.Main.curFile_STEP.curAdvancedFace, calls a height routine and only then reads
 * Common.Start.curItem_Global, so those three steps must stay in that order.
 */
using System;
using System.Windows.Forms;
using XML.XMLObjects;
using Common;
using Common.Calcs;

namespace GartaTia.FinalCorrections
{
    /// <summary>
    /// Static helpers only; all state lives in the global file, item and tempObject tables, so
    /// calls are not independent of each other.
    /// </summary>
    class Secondary
    {
        /// <summary>
        /// Returns true only when parallelConstantThickness moved one of the two faces. It returns
        /// false without any change unless the first slot is a top view, the input is STEP and both
        /// faces have an advanced-face entry.
        /// </summary>
        public static bool cuttingObjectsToParallelView(int tempVar1, int tempVar2)
        {
            bool obtainedShape;
            obtainedShape=false;

            double heightOne, heightTwo;
            int countPic;

            // countPic is one past the larger of the two slot indexes, so it is a free tempObject
            // slot that the later loops can load other objects into without overwriting either
            // face. Example: slots 3 and 7 give countPic 8.
            countPic = tempVar1 + 1;

            if (tempVar2 > tempVar1)
            {
                countPic = tempVar2 + 1;
            }

            heightOne = Math.Abs(XML.XMLObjects.Main.tempObject[tempVar1].maxMin[2] - XML.XMLObjects.Main.tempObject[tempVar1].maxMin[1]);
            heightOne = Math.Abs(XML.XMLObjects.Main.tempObject[tempVar1].maxMin[4] - XML.XMLObjects.Main.tempObject[tempVar1].maxMin[3]);

            heightTwo = Math.Abs(XML.XMLObjects.Main.tempObject[tempVar2].maxMin[2] - XML.XMLObjects.Main.tempObject[tempVar2].maxMin[1]);
            heightTwo = Math.Abs(XML.XMLObjects.Main.tempObject[tempVar2].maxMin[4] - XML.XMLObjects.Main.tempObject[tempVar2].maxMin[3]);

            // Only the view type of the first slot is tested; the second face may be in any view.
            if ((XML.XMLObjects.Main.tempObject[tempVar1].viewType == Variables.viewType.top && Common.Start.curFile_Global.inputType==Variables.inputType.STEP))
            {
                int globIndex01, globIndex02;
                globIndex01=XML.XMLObjects.Main.tempObject[tempVar1].globalIndex;
                globIndex02=XML.XMLObjects.Main.tempObject[tempVar2].globalIndex;

                // Both advanced-face strings must be non-null and longer than one character after
                // trimming, because the height routine later reads these strings through
                // curAdvancedFace.
                if (STEP.Main.curFile_STEP.object2AdvancedFace[globIndex01] != null && STEP.Main.curFile_STEP.object2AdvancedFace[globIndex01].Trim().Length > 1 && STEP.Main.curFile_STEP.object2AdvancedFace[globIndex02] != null && STEP.Main.curFile_STEP.object2AdvancedFace[globIndex02].Trim().Length > 1)
                {
                    obtainedShape = parallelConstantThickness(tempVar1, tempVar2, countPic);
                }
            }

            return obtainedShape;
        }

        /// <summary>
        /// tempVar is the scratch slot from the caller. It is overwritten each time
        /// fromObjectToValues loads another object into it, so it must not be either face's slot.
        /// </summary>
        private static bool parallelConstantThickness(int tempVar1, int tempVar2, int tempVar)
        {
            int globIndex01, globIndex02, curIndex, pointIn3D;
            double maxHeight;

            int[] surroundingObjects;

            bool obtainedShape;

            obtainedShape = false;

            globIndex01 = XML.XMLObjects.Main.tempObject[tempVar1].globalIndex;
            globIndex02 = XML.XMLObjects.Main.tempObject[tempVar2].globalIndex;

            //Heights ---> different alternatives!

            maxHeight = XML.XMLObjects.Main.curFile_XML.maxStoredHeight_TOP;

            // The height limit follows the view of the first face: front and back use the FRONT
            // limit, left and right use the LEFT limit, and every other view keeps the TOP limit.
            if (XML.XMLObjects.Main.tempObject[tempVar1].viewType == Variables.viewType.front || XML.XMLObjects.Main.tempObject[tempVar1].viewType == Variables.viewType.back)
            {
                maxHeight = XML.XMLObjects.Main.curFile_XML.maxStoredHeight_FRONT;
            }
            else if (XML.XMLObjects.Main.tempObject[tempVar1].viewType == Variables.viewType.left || XML.XMLObjects.Main.tempObject[tempVar1].viewType == Variables.viewType.right)
            {
                maxHeight = XML.XMLObjects.Main.curFile_XML.maxStoredHeight_LEFT;
            }

            // curTempVal is reset here because the height routines called below work on the same
            // global item.
            Common.Start.curItem_Global.curTempVal = 0;

            // curTempVarFrom ends up as the slot of the face that sits at zero height; that object
            // is the one deleted and recreated in the parallel view.
            int curTempVarFrom = tempVar1;

            int globIndHighElem = 0;

            double maxHeightModified = 0;

            bool foundHighElem = false;

            // The face must be selected before heights_viewType runs, because the relHeight read
            // on the next lines comes from this face.
            STEP.Main.curFile_STEP.curAdvancedFace = STEP.Main.curFile_STEP.object2AdvancedFace[globIndex01];

            XML.Heights.heights_viewType();

            // The first face is at about zero height. The second face is
            // then checked. It becomes the high element only if it sits above 0.0001.
            if (Math.Abs(Common.Start.curItem_Global.relHeight) <= 0.0001)
            {
                STEP.Main.curFile_STEP.curAdvancedFace = STEP.Main.curFile_STEP.object2AdvancedFace[globIndex02];
                XML.Heights.heights_viewType();
                
                if (Math.Abs(Common.Start.curItem_Global.relHeight) <= 0.0001)
                { 
                }
                else
                {
                    // curTempVarFrom stays on the first slot, so the zero-height first face is the
                    // one moved, and maxHeightModified takes the second face's height.
                    globIndHighElem = globIndex02;
                    maxHeightModified = Math.Abs(Common.Start.curItem_Global.relHeight);
                    foundHighElem = true;
                }
            }
            else
            {
                // The first face is the high one, so its height is kept before relHeight is
                // overwritten by the call for the second face.
                maxHeightModified = Math.Abs(Common.Start.curItem_Global.relHeight);

                STEP.Main.curFile_STEP.curAdvancedFace = STEP.Main.curFile_STEP.object2AdvancedFace[globIndex02];

                XML.Heights.heights_viewType();

                if (Math.Abs(Common.Start.curItem_Global.relHeight) <= 0.0001)
                {
                    // Only when the second face is at zero height is a move possible. The first
                    // face becomes the high element and the second slot becomes the one to move.
                    // If both faces are raised, foundHighElem stays false.
                    globIndHighElem = globIndex01;
                    curTempVarFrom = tempVar2;
                    foundHighElem = true;
                }
            }

            // When both faces are at zero height, or both are raised, nothing changes and the
            // method returns false.
            if (foundHighElem == false)
            { }
            else
            {
                Variables.viewType newView;

                // newView is the view on the other side of the same axis from the face being
                // moved. The object is recreated in this view.
                newView = Common.Functions.getParallelViewType(XML.XMLObjects.Main.tempObject[curTempVarFrom].viewType);

                int counter = 0;

                int region;

                //CHECK IF SAME SIZE OF FACE EXISTS WITH DIFFERENT VIEWTYPE!
                bool foundACoplanarFace;

                // Object indexes run from 1 to object2Count. The do-while runs its body at least
                // once, so it reads object2Region[1] even when the count is zero.
                do
                {
                    counter = counter + 1;
                    region = XML.XMLObjects.Main.curFile_XML.object2Region[counter];

                    if (region >= 1)
                    {
                        if (XML.XMLObjects.Main.curFile_XML.regionWrong[region] == true)
                        {
                        }
                        else
                        {
                            // Each valid object is loaded into the scratch slot so its view type
                            // and bounds can be compared with the face to be moved.
                            XML.XMLObjects.Functions.fromObjectToValues(counter, false, tempVar);
                            //REGIONS CHECKING PROTOCOL!!
                            if (XML.XMLObjects.Main.tempObject[tempVar].viewType == newView)
                            {
                                foundACoplanarFace = true;
                                pointIn3D = 0;

                                // The bounds maxMin[1] to maxMin[4] are compared with the 0.99
                                // setting of comparingSimilarVals. One mismatch is enough to break
                                // out and treat the face as a different size.
                                do
                                {
                                    pointIn3D = pointIn3D + 1;

                                    if (Common.Functions.comparingSimilarVals(XML.XMLObjects.Main.tempObject[tempVar].maxMin[pointIn3D], XML.XMLObjects.Main.tempObject[curTempVarFrom].maxMin[pointIn3D], 0.99) == false)
                                    {
                                        foundACoplanarFace = false;
                                        break;
                                    }
                                }
                                while (pointIn3D < 4);

                                if (foundACoplanarFace == true)
                                {
                                    // A face of the same size already lies in the parallel view,
                                    // so moving this one would duplicate it. The method stops
                                    // before any height or object is changed.
                                    return false;
                                }
                            }
                        }
                    }
                }
                while (counter < XML.XMLObjects.Main.curFile_XML.object2Count);


                //END OF CHECKING PROTOCOL

                Common.Start.curItem_Global.curTempIndex = 0;
                counter = 0;
                
                // Searches for the first valid object, other than the two faces, whose surrounding
                // list contains both faces. Its index is kept in curTempIndex, which stays 0 when
                // no such object is found.
                do
                {
                    counter = counter + 1;
                    region = XML.XMLObjects.Main.curFile_XML.object2Region[counter];

                    if (counter != globIndex01 && counter != globIndex02 && region >= 1)
                    {
                        if (XML.XMLObjects.Main.curFile_XML.regionWrong[region] == true)
                        {
                        }
                        else
                        {
                            // surroundedObjects returns a count in element 0 and global indexes
                            // from element 1 on; it also uses the scratch slot.
                            surroundingObjects = XML.ObjectImprovements.Functions.surroundedObjects(counter, tempVar);

                            bool found01;
                            bool found02;
                            found01 = false;
                            found02 = false;
                            curIndex = 0;

                            // The scan stops as soon as both faces have been seen. The do-while
                            // reads element 1 even when the list is empty.
                            do
                            {
                                curIndex = curIndex + 1;

                                if (surroundingObjects[curIndex] == globIndex01)
                                {
                                    found01 = true;
                                }

                                if (surroundingObjects[curIndex] == globIndex02)
                                {
                                    found02 = true;
                                }

                                if (found01 == true && found02 == true)
                                {
                                    break;
                                }
                            }
                            while (curIndex < surroundingObjects[0]);

                            if (found01 == true && found02 == true)
                            {
                                Common.Start.curItem_Global.curTempIndex = counter;
                                // This break leaves the outer object loop, so the lowest-numbered
                                // surrounding object wins.
                                break;
                            }
                        }
                    }
                }
                while (counter < XML.XMLObjects.Main.curFile_XML.object2Count);

                

                // Without a surrounding object nothing is deleted or recreated, and obtainedShape
                // stays false.
                if (Common.Start.curItem_Global.curTempIndex > 0)
                {
                    int globLowElem;

                    globLowElem =Common.Start.curItem_Global.curTempIndex;
                    STEP.Main.curFile_STEP.curAdvancedFace = STEP.Main.curFile_STEP.object2AdvancedFace[globLowElem];

                    XML.Heights.heights_viewType();

                    double absHeight;
                    // The base height of the recreated object comes from the new view, except that
                    // a bottom view always starts at 0.
                    absHeight = Common.Functions.calculateAbsHeight(newView);
                    if (newView == Variables.viewType.bottom)
                    {
                        absHeight = 0;
                    }

                    double heightToSubstract=0;

                    // A surrounding object at zero height gets a new height taken from the high
                    // element's contained regions. A raised surrounding object instead sets the
                    // cut depth from its own height.
                    if (Math.Abs(Common.Start.curItem_Global.relHeight) <= 0.0001)
                    {
                        double heightFromAlreadyWorked = 0;

                        // containedElements00 holds, for each global index, a count in column 0
                        // and contained global indexes from column 1 on.
                        if (Main.containedElements00[globIndHighElem,0] >0)
                        {
                            int tempVarfour;
                            int globInHigh;
                            int regionInHigh;
                            string[] containedHeights;

                            tempVarfour = 0;

                            do
                            {
                                tempVarfour = tempVarfour + 1;
                                globInHigh = Main.containedElements00[globIndHighElem, tempVarfour];
                                regionInHigh = XML.XMLObjects.Main.curFile_XML.object2Region[globInHigh];

                                if (globInHigh == globIndex01 || globInHigh == globIndex02 || regionInHigh < 1 || XML.XMLObjects.Main.curFile_XML.regionWrong[regionInHigh] == true)
                                {
                                    
                                }
                                else
                                {
                                    containedHeights = Common.Functions.heightsForARegion(regionInHigh);

                                    // Takes the first contained region whose height is at least 1
                                    // and below the high face's height. Example: high face 9 with
                                    // contained regions at 0.5 and 4 gives 4.
                                    if (Math.Abs(Common.Functions.convertToDouble(containedHeights[1]))>= 1d && Math.Abs(Common.Functions.convertToDouble(containedHeights[1]))< Math.Abs(maxHeightModified))
                                    {
                                        heightFromAlreadyWorked = Math.Abs(Common.Functions.convertToDouble(containedHeights[1]));

                                        //BREAK IF EXISTING
                                        break;
                                    }
                                }

                            }
                            while (tempVarfour < Main.containedElements00[globIndHighElem, 0]);

                        }

                        // When no contained height qualifies, 75% of a height is used. If
                        // maxHeightModified is at least 80% of the view limit, that height is
                        // maxHeightModified; otherwise it is the limit. Example: limit 10 and high
                        // face 9 give 6.75, while high face 5 gives 7.5.
                        if (heightFromAlreadyWorked == 0)
                        {
                            if (maxHeightModified >= 0.8 * maxHeight)
                            {
                                heightFromAlreadyWorked = Math.Round(0.75 * maxHeightModified, 6);
                            }
                            else
                            {
                                heightFromAlreadyWorked = Math.Round(0.75 * maxHeight, 6);
                            }
                        }
                        else
                        { 
                            int t;
                            int globInHigh;
                            int regionInHigh;
                            string[] containedHeights;

                            t = 0;

                            // This branch runs only after a height was taken from the contained
                            // list, so the count in column 0 is at least 1 here.
                            do
                            {
                                t = t + 1;
                                globInHigh = Main.containedElements00[globIndHighElem, t];
                                regionInHigh = XML.XMLObjects.Main.curFile_XML.object2Region[globInHigh];

                                if (globInHigh == globIndex01 || globInHigh == globIndex02 || regionInHigh < 1 || XML.XMLObjects.Main.curFile_XML.regionWrong[regionInHigh] == true)
                                {

                                }
                                else
                                {
                                    containedHeights = Common.Functions.heightsForARegion(regionInHigh);

                                    if (Common.Functions.comparingSimilarVals(Math.Abs(Common.Functions.convertToDouble(containedHeights[1])), heightFromAlreadyWorked, 0.99) == true)
                                    {
                                        // Contained regions whose height matches the chosen height
                                        // have that height set to 0, so the value now passes to
                                        // the surrounding object.
                                        Common.Functions.modifyXMLHeight(regionInHigh, 0, 0, true, Variables.viewType.undefined);
                                    }

                                }

                            }
                            while (t < Main.containedElements00[globIndHighElem, 0]);
                        }

                        // The surrounding object's region receives the chosen height.
                        Common.Functions.modifyXMLHeight(XML.XMLObjects.Main.curFile_XML.object2Region[globLowElem], 0, heightFromAlreadyWorked, true, Variables.viewType.undefined);

                        // The cut depth is a negative 75% of the chosen height, rounded to 6
                        // places. Example: 6.75 gives -5.0625.
                        heightToSubstract = -1 * Math.Abs(Math.Round(0.75 * heightFromAlreadyWorked, 6));
                    }
                    else
                    {
                        // The surrounding object's own relative height sets the depth. The sign is
                        // dropped before negating, so the depth is always zero or below. Example:
                        // relHeight 4 gives -3.
                        heightToSubstract = -1 * Math.Abs(Math.Round(0.75 * Common.Start.curItem_Global.relHeight, 6));
                    }

                    string[] temStr;

                    temStr = new string[2];

                    // The two strings are the base height and the depth that quickObjectCreation
                    // receives with the new view.
                    temStr[0] = Common.Functions.convertDoubleToString(absHeight);
                    temStr[1] = Common.Functions.convertDoubleToString(heightToSubstract);

                    // The old XML object is removed before recreation; the tempObject slot still
                    // holds its type and values for the next call.
                    XML.XMLObjects.Functions.deleteXMLObject(XML.XMLObjects.Main.tempObject[curTempVarFrom].region);

                    // The moved face is rebuilt with its original objectType2 in newView, from its
                    // own slot.
                    XML.XMLObjects.Main.quickObjectCreation(XML.XMLObjects.Main.tempObject[curTempVarFrom].objectType2, newView, temStr, curTempVarFrom);

                    // When the high face is lower than the view limit, contained regions whose
                    // height matches the limit have that height set to 0.
                    if (Math.Abs(maxHeight) > Math.Abs(maxHeightModified) && Main.containedElements00[globIndHighElem, 0] >0)
                    {

                        int tally;
                        int globIND;
                        int regionIND;
                        string[] contHeights;

                        tally = 0;

                        do
                        {
                            tally = tally + 1;
                            globIND = Main.containedElements00[globIndHighElem, tally];
                            regionIND = XML.XMLObjects.Main.curFile_XML.object2Region[globIND];

                            if (globIND == globIndex01 || globIND == globIndex02 || regionIND < 1 || XML.XMLObjects.Main.curFile_XML.regionWrong[regionIND] == true)
                            {

                            }
                            else
                            {
                                contHeights = Common.Functions.heightsForARegion(regionIND);

                                if (Common.Functions.comparingSimilarVals(Math.Abs(Common.Functions.convertToDouble(contHeights[1])), Math.Abs(maxHeight), 0.99) == true)
                                {
                                    Common.Functions.modifyXMLHeight(regionIND, 0, 0, true, Variables.viewType.undefined);
                                }
                            }

                        }
                        while (tally < Main.containedElements00[globIndHighElem, 0]);
                    }
                    

                    // Reached only after the object has been recreated, so true means the model
                    // was changed.
                    obtainedShape = true;
                }
            }

            return obtainedShape;

        }

        /// <summary>
        /// Moves one object to its parallel view. checkBeforeMovingToParallel must pass first, and
        /// only STEP input can succeed; any other input type returns false.
        /// </summary>
        public static bool objectToParallelView(int curTempVar, int lastTempVar)
        {
            bool obtained;
            Variables.viewType newView;

            obtained = false;

            newView = Common.Functions.getParallelViewType(XML.XMLObjects.Main.tempObject[curTempVar].viewType);

            if (Common.Functions.checkBeforeMovingToParallel(curTempVar, newView ,lastTempVar) == false)
            {
                return false;
            }

            if (Common.Start.curFile_Global.inputType == Variables.inputType.STEP)
            {
                obtained = objectToParallelView_STEP(curTempVar, lastTempVar, newView);
            }

            return obtained;
        }

        /// <summary>
        /// Only a top-view face whose height values read as -0, -0 and -1 is moved. Any other face
        /// returns false and is left unchanged.
        /// </summary>
        private static bool objectToParallelView_STEP(int curTempVar, int lastTempVar, Variables.viewType parallelView)
        {
            bool obtainedShape;

            obtainedShape = false;

            int globInd;

            globInd = XML.XMLObjects.Main.tempObject[curTempVar].globalIndex;

            // The face must be selected before heights_viewType_main, which supplies the view
            // type, relHeight and the heights_vals2 and heights_vals3 strings read below.
            STEP.Main.curFile_STEP.curAdvancedFace = STEP.Main.curFile_STEP.object2AdvancedFace[globInd];

            STEP.Heights.heights_viewType_main();

            string[] strongArray;

            strongArray = new string[2];

            // Only a face that the height routine reports as top view can be moved.
            if (Common.Start.curItem_Global.viewType == Variables.viewType.top)
            {
                // If heights_vals3 has magnitudes 1, 0 and 0, the method returns false without
                // checking heights_vals2.
                if (Math.Abs(Common.Functions.convertToDouble(STEP.Main.curFile_STEP.heights_vals3[1])) == 1 && Math.Abs(Common.Functions.convertToDouble(STEP.Main.curFile_STEP.heights_vals3[2])) ==0 && Math.Abs(Common.Functions.convertToDouble(STEP.Main.curFile_STEP.heights_vals3[3])) == 0)
                {
                    return false;
                }
                else
                {
                    // The sign is tested on the strings because Math.Abs cannot tell -0 from 0.
                    // All three strings must start with "-", and their magnitudes must be 0, 0 and
                    // 1.
                    if (STEP.Main.curFile_STEP.heights_vals2[1].Substring(0, 1) == "-" && STEP.Main.curFile_STEP.heights_vals2[2].Substring(0, 1) == "-" && STEP.Main.curFile_STEP.heights_vals2[3].Substring(0, 1) == "-" && Math.Abs(Common.Functions.convertToDouble(STEP.Main.curFile_STEP.heights_vals2[1])) == 0 && Math.Abs(Common.Functions.convertToDouble(STEP.Main.curFile_STEP.heights_vals2[2])) ==0 && Math.Abs(Common.Functions.convertToDouble(STEP.Main.curFile_STEP.heights_vals2[3])) ==1)
                    {
                        obtainedShape = true;

                        // The view type in the slot is changed before the delete and the
                        // recreation.
                        XML.XMLObjects.Main.tempObject[curTempVar].viewType = parallelView;

                        strongArray[0] = "0";
                        // The recreated object starts at base height "0" with a depth equal to the
                        // negative face height. Example: relHeight 2.5 gives "-2.5".
                        strongArray[1] = Common.Functions.convertDoubleToString(-1 * Math.Abs(Common.Start.curItem_Global.relHeight));

                        // The existing XML object is deleted first so the rebuilt one does not sit
                        // beside it.
                        XML.XMLObjects.Functions.deleteXMLObject(XML.XMLObjects.Main.tempObject[curTempVar].region);

                        XML.XMLObjects.Main.quickObjectCreation(XML.XMLObjects.Main.tempObject[curTempVar].objectType2, parallelView, strongArray, curTempVar);
                    }
                    
                }
            }

            return obtainedShape;
        }

        /// <summary>
        /// setPoints holds the point count in [0,0] and x and y from row 1 on. Pieces of
        /// tempVarFrom whose two end points both hit unmatched set points are appended to
        /// tempVarTo. Returns true only if every set point was matched.
        /// </summary>
        public static bool matchingSetPoints(int tempVarFrom, int tempVarTo, double[,] setPoints)
        {
            bool obtained;
            int pointIn3D, counter;

            obtained = false;
            // The count is stored as a double and truncated to an int.
            pointIn3D = (int)setPoints[0, 0];

            counter = 0;

            // Fewer than two set points cannot hold both ends of a piece, so the method returns
            // false at once.
            if (pointIn3D < 2)
            {
                return false;
            }
            else
            { 
                //Creation of the list
                bool[] pointInfoMatched;

                // The flags are indexed from 1 to the count, matching the rows of setPoints; index
                // 0 is unused.
                pointInfoMatched = new bool[pointIn3D + 1];

                // Pieces are copied only when both slots are arcsbundle objects. Otherwise no flag
                // is set, so with at least two points the final check returns false.
                if (XML.XMLObjects.Main.tempObject[tempVarFrom].objectType2 != XML.XMLObjects.Main.tempObject[tempVarTo].objectType2 || XML.XMLObjects.Main.tempObject[tempVarFrom].objectType2 != Variables.XMLObjectType2.arcsbundle)
                {
                }
                else
                {
                    double[] curVals;
                    double[,] curValsAll;
                    double[] curVal01, curVal02;
                    string[] curStraight;
                    double[] curStVal01, curStVal02;
                    string[] curSpline;
                    double[] curSplVal01, curSplVal02;

                    // Unlike the straight and spline loops, this loop has no count guard, so it
                    // reads arc row 1 even when arcCircle_count is zero.
                    do
                    {
                        counter = counter + 1;

                        curVals = new double[6];

                        curVals[1] = XML.XMLObjects.Main.tempObject[tempVarFrom].arcCircle_vals[counter, 1];
                        curVals[2] = XML.XMLObjects.Main.tempObject[tempVarFrom].arcCircle_vals[counter, 2];
                        curVals[3] = XML.XMLObjects.Main.tempObject[tempVarFrom].arcCircle_vals[counter, 3];
                        curVals[4] = XML.XMLObjects.Main.tempObject[tempVarFrom].arcCircle_vals[counter, 4];
                        curVals[5] = XML.XMLObjects.Main.tempObject[tempVarFrom].arcCircle_vals[counter, 5];

                        // An arc whose third or fifth value is 0 is skipped and gets no end
                        // points.
                        if (curVals[3] == 0 || curVals[5] == 0)
                        {

                        }
                        else
                        { 
                            // threePointsArc returns the arc's two end points in rows 1 and 2,
                            // with x in column 1 and y in column 2.
                            curValsAll = Common.Calcs.Arcs.threePointsArc(tempVarFrom, counter);
                            curVal01 = new double[3];

                            curVal01[1] = curValsAll[1, 1];
                            curVal01[2] = curValsAll[1, 2];

                            curVal02 = new double[3];

                            curVal02[1] = curValsAll[2, 1];
                            curVal02[2] = curValsAll[2, 2];

                            pointInfoMatched = compareTwoCurrentPoints(Variables.XMLObjectType1.arc, counter, pointInfoMatched, setPoints, curVal01, curVal02, pointIn3D, tempVarFrom, tempVarTo);
                        }
                    }
                    while (counter < XML.XMLObjects.Main.tempObject[tempVarFrom].arcCircle_count);

                    // Straight pieces are held as two strings, one per end point, and are parsed
                    // into x and y values only after straightIsValid passes.
                    if (XML.XMLObjects.Main.tempObject[tempVarFrom].arcStraight_count > 0)
                    {
                        counter = 0;
                        do
                        {
                            counter = counter + 1;

                            curStraight = new string[3];

                            curStraight[0] = "";
                            curStraight[1] = XML.XMLObjects.Main.tempObject[tempVarFrom].arcStraight_vals[counter, 1];
                            curStraight[2] = XML.XMLObjects.Main.tempObject[tempVarFrom].arcStraight_vals[counter, 2];

                            if (Common.Calcs.Straights.straightIsValid(curStraight) == false)
                            {
                            }
                            else
                            {
                                curStVal01 = Common.Functions.valsInStraightString(curStraight[1]);
                                curStVal02 = Common.Functions.valsInStraightString(curStraight[2]);

                                pointInfoMatched = compareTwoCurrentPoints(Variables.XMLObjectType1.straight, counter, pointInfoMatched, setPoints, curStVal01, curStVal02, pointIn3D, tempVarFrom, tempVarTo);
                            }
                        }
                        while (counter < XML.XMLObjects.Main.tempObject[tempVarFrom].arcStraight_count);
                    }

                    if (XML.XMLObjects.Main.tempObject[tempVarFrom].arcSpline_count > 0)
                    {
                        counter = 0;
                        do
                        {
                            counter = counter + 1;

                            // A spline has four strings, and only the first and the fourth are
                            // used as its end points.
                            curSpline= new string[5];

                            curSpline[0] = "";
                            curSpline[1] = XML.XMLObjects.Main.tempObject[tempVarFrom].arcSpline_vals[counter, 1];
                            curSpline[2] = XML.XMLObjects.Main.tempObject[tempVarFrom].arcSpline_vals[counter, 2];
                            curSpline[3] = XML.XMLObjects.Main.tempObject[tempVarFrom].arcSpline_vals[counter, 3];
                            curSpline[4] = XML.XMLObjects.Main.tempObject[tempVarFrom].arcSpline_vals[counter, 4];

                            if (Common.Calcs.Splines.splineIsValid(curSpline) == false)
                            {
                            }
                            else
                            {
                                curSplVal01 = Common.Functions.valsInStraightString(curSpline[1]);
                                curSplVal02 = Common.Functions.valsInStraightString(curSpline[4]);

                                pointInfoMatched = compareTwoCurrentPoints(Variables.XMLObjectType1.spline, counter, pointInfoMatched, setPoints, curSplVal01, curSplVal02, pointIn3D, tempVarFrom, tempVarTo);
                            }
                        }
                        while (counter < XML.XMLObjects.Main.tempObject[tempVarFrom].arcSpline_count);
                    }
                }

                // Every flag from 1 to the count must be true. One unmatched set point makes the
                // result false.
                obtained = true;

                counter = 0;

                do
                {
                    counter = counter + 1;

                    if (pointInfoMatched[counter] == false)
                    {
                        obtained = false;
                        break;
                    }
                }
                while (counter < pointIn3D);
            }

            return obtained;
        }

        /// <summary>
        /// Looks for two different unmatched set points, one near each end of the piece. Only when
        /// both are found does it mark them and append the piece's values from the count1 row of
        /// tempVarFrom to tempVarTo. Otherwise the flags are returned unchanged.
        /// </summary>
        private static bool[] compareTwoCurrentPoints(Variables.XMLObjectType1 curObject1, int count1, bool[] pointMatched, double[,] setPoints, double[] point01, double[] point02, int totPoints, int tempVarFrom, int tempVarTo)
        {
            double[] setPoint;
            int closestPointIndex01, closetPointIndex02, counter;

            closestPointIndex01 = 0;
            closetPointIndex02 = 0;
            counter = 0;

            // Already matched set points are skipped, so each set point is used by at most one
            // piece.
            do
            {
                counter = counter + 1;

                if (pointMatched[counter] == false)
                {
                    setPoint = new double[3];

                    setPoint[1] = setPoints[counter, 1];
                    setPoint[2] = setPoints[counter, 2];

                    // The first end point is tried before the second. The else keeps one set point
                    // from being taken for both ends, even when the piece starts and ends at the
                    // same place.
                    if (closestPointIndex01 == 0 && Common.Functions.comparingSimilarVals(point01[1], setPoint[1], 0.99) == true && Common.Functions.comparingSimilarVals(point01[2], setPoint[2], 0.99) == true)
                    {
                        closestPointIndex01 = counter;
                    }
                    else if (closetPointIndex02 == 0 && Common.Functions.comparingSimilarVals(point02[1], setPoint[1], 0.99) == true && Common.Functions.comparingSimilarVals(point02[2], setPoint[2], 0.99) == true)
                    {
                        closetPointIndex02 = counter;
                    }

                    // The scan stops once both ends have a set point; later duplicates are not
                    // looked at.
                    if (closestPointIndex01 != 0 && closetPointIndex02 != 0)
                    {
                        break;
                    }
                }
            }
            while (counter < totPoints);

            // A piece with only one end matched marks nothing, so its matched point stays free for
            // another piece.
            if (closestPointIndex01 != 0 && closetPointIndex02 != 0)
            {
                pointMatched[closestPointIndex01] = true;
                pointMatched[closetPointIndex02] = true;

                // Arcs and circles share the arcCircle tables. The count is raised before the
                // copy, so rows in tempVarTo are filled from 1 on.
                if (curObject1 == Variables.XMLObjectType1.arc || curObject1 == Variables.XMLObjectType1.circle)
                {
                    XML.XMLObjects.Main.tempObject[tempVarTo].arcCircle_count = XML.XMLObjects.Main.tempObject[tempVarTo].arcCircle_count + 1;

                    counter = 0;

                    do
                    {
                        counter = counter + 1;

                        // All five arc values are copied, in the same order as the source row.
                        XML.XMLObjects.Main.tempObject[tempVarTo].arcCircle_vals[XML.XMLObjects.Main.tempObject[tempVarTo].arcCircle_count, counter] = XML.XMLObjects.Main.tempObject[tempVarFrom].arcCircle_vals[count1, counter];
                    }
                    while (counter < 5);
                }
                else if (curObject1 == Variables.XMLObjectType1.straight)
                {

                    XML.XMLObjects.Main.tempObject[tempVarTo].arcStraight_count = XML.XMLObjects.Main.tempObject[tempVarTo].arcStraight_count + 1;

                    counter = 0;

                    do
                    {
                        counter = counter + 1;

                        // A straight copies its two end-point strings.
                        XML.XMLObjects.Main.tempObject[tempVarTo].arcStraight_vals[XML.XMLObjects.Main.tempObject[tempVarTo].arcStraight_count, counter] = XML.XMLObjects.Main.tempObject[tempVarFrom].arcStraight_vals[count1, counter];
                    }
                    while (counter < 2);
                }
                else if (curObject1 == Variables.XMLObjectType1.spline)
                {
                    XML.XMLObjects.Main.tempObject[tempVarTo].arcSpline_count = XML.XMLObjects.Main.tempObject[tempVarTo].arcSpline_count + 1;

                    counter = 0;

                    do
                    {
                        counter = counter + 1;

                        // A spline copies all four of its strings.
                        XML.XMLObjects.Main.tempObject[tempVarTo].arcSpline_vals[XML.XMLObjects.Main.tempObject[tempVarTo].arcSpline_count, counter] = XML.XMLObjects.Main.tempObject[tempVarFrom].arcSpline_vals[count1, counter];
                    }
                    while (counter < 4);
                }
            }

            // The array is changed in place, and this returns the same object that was passed in.
            return pointMatched;
        }
    }
}
