namespace XML.ObjectsType1
{
    /// <summary>
    /// Checks the single elements read from a file (straights, splines, circles and arcs) and
    /// stores them as object1 records. An element is refused when it is not valid or when an
    /// equal one of the same type is already stored in the same view. The slot tempVar is used
    /// as scratch and is overwritten. Index 0 of every array is unused.
    /// </summary>
    class Storing
    {
        /// <summary>
        /// straight[1] and straight[2] are the "x,y" ends. With storeStraight false the straight
        /// is only checked, and nothing is stored.
        /// </summary>
        public static bool storingValues_STRAIGHT(string[] straight, Common.Variables.viewType viewType, double[] heights, int tempVar, bool storeStraight = true)
        {
            bool storebool = false;
            try
            {
                if (!Common.Calcs.Straights.straightIsValid(straight)) return false;

                viewType = storingHeights(heights, viewType);
                if (elementRepeated(Common.Variables.XMLObjectType1.straight, viewType, null, straight, tempVar)) return false;

                storebool = true;
                if (storeStraight)
                {
                    XML.Running.Current_OBJECT.restart(tempVar);
                    XML.XMLObjects.Main.tempObject[tempVar].straights[1, 1] = straight[1];
                    XML.XMLObjects.Main.tempObject[tempVar].straights[1, 2] = straight[2];
                    XML.XMLObjects.Main.tempObject[tempVar].straightsCount = 1;
                    XML.XMLObjects.Main.tempObject[tempVar].straightPoints = 2;
                    storebool = storingRecord(Common.Variables.XMLObjectType1.straight, viewType, tempVar);
                }
            }
            catch
            {
                storebool = false;
                Common.Functions.errorManagement("There was an error while storing a STRAIGHT in file " + Common.Start.curFile_Global.fileName, "", 3000, true, true);
            }
            return storebool;
        }

        /// <summary>
        /// spline[1] to spline[4] are the "x,y" control points. The spline is always stored when
        /// it passes the checks.
        /// </summary>
        public static bool storingValues_SPLINE(string[] spline, Common.Variables.viewType viewType, double[] heights, int tempVar)
        {
            bool storebool = false;
            try
            {
                if (!Common.Calcs.Splines.splineIsValid(spline)) return false;

                viewType = storingHeights(heights, viewType);
                if (elementRepeated(Common.Variables.XMLObjectType1.spline, viewType, null, spline, tempVar)) return false;

                XML.Running.Current_OBJECT.restart(tempVar);
                int i = 0;
                do
                {
                    i++;
                    XML.XMLObjects.Main.tempObject[tempVar].splines[1, i] = spline[i];
                } while (i < 4);
                XML.XMLObjects.Main.tempObject[tempVar].splinesCount = 1;
                XML.XMLObjects.Main.tempObject[tempVar].splinePoints = 4;
                storebool = storingRecord(Common.Variables.XMLObjectType1.spline, viewType, tempVar);
            }
            catch
            {
                storebool = false;
                Common.Functions.errorManagement("There was an error while storing a SPLINE in file " + Common.Start.curFile_Global.fileName, "", 3000, true, true);
            }
            return storebool;
        }

        /// <summary>
        /// circle[1] and circle[2] are the centre and circle[3] the radius. The view is the one of
        /// the current item. With storeCircle false the circle is only checked. A stored circle
        /// raises circleCount, which newCircle then uses for the circle object it creates.
        /// sameCirclesCount is the callers' count of circles equal to the one before them: the
        /// readers of the file's edge loops pass 1 or more, every other caller 0. Those circles
        /// are recorded as revolve pre-values, repeated ones too, before the checks.
        /// </summary>
        public static bool storingValues_CIRCLE(double[] circle, double[] heights, bool storeCircle, int tempVar, int sameCirclesCount = 0)
        {
            bool storebool = false;
            try
            {
                if (circle[3] <= 0) return false;

                Common.Variables.viewType viewType = storingHeights(heights, Common.Start.curItem_Global.viewType);
                if (sameCirclesCount > 0) storingRevolvePreVals(circle, viewType);
                if (elementRepeated(Common.Variables.XMLObjectType1.circle, viewType, circle, null, tempVar)) return false;

                storebool = true;
                if (storeCircle)
                {
                    XML.Running.Current_OBJECT.restart(tempVar);
                    XML.XMLObjects.Main.tempObject[tempVar].coords[1] = circle[1];
                    XML.XMLObjects.Main.tempObject[tempVar].coords[2] = circle[2];
                    XML.XMLObjects.Main.tempObject[tempVar].coords[3] = circle[3];
                    storebool = storingRecord(Common.Variables.XMLObjectType1.circle, viewType, tempVar);
                }
            }
            catch
            {
                storebool = false;
                Common.Functions.errorManagement("There was an error while storing a CIRCLE in file " + Common.Start.curFile_Global.fileName, "", 3000, true, true);
            }
            return storebool;
        }

        /// <summary>
        /// arc[1] and arc[2] are the centre, arc[3] the radius, arc[4] the start angle and arc[5]
        /// the sweep, which must not be 0. The heights are those of the current item. With
        /// storeArc false the arc is only checked.
        /// </summary>
        public static bool storingValues_ARC(double[] arc, Common.Variables.viewType viewType, bool storeArc, int tempVar)
        {
            bool storebool = false;
            try
            {
                if (arc[3] <= 0 || arc[5] == 0) return false;

                if (elementRepeated(Common.Variables.XMLObjectType1.arc, viewType, arc, null, tempVar)) return false;

                storebool = true;
                if (storeArc)
                {
                    XML.Running.Current_OBJECT.restart(tempVar);
                    int i = 0;
                    do
                    {
                        i++;
                        XML.XMLObjects.Main.tempObject[tempVar].arcCircle_vals[1, i] = arc[i];
                    } while (i < 5);
                    XML.XMLObjects.Main.tempObject[tempVar].arcCircle_count = 1;
                    storebool = storingRecord(Common.Variables.XMLObjectType1.arc, viewType, tempVar);
                }
            }
            catch
            {
                storebool = false;
                Common.Functions.errorManagement("There was an error while storing an ARC in file " + Common.Start.curFile_Global.fileName, "", 3000, true, true);
            }
            return storebool;
        }

        /// <summary>
        /// heights[0] is the base and heights[1] the relative height, and both go to the current
        /// item. Two heights of -1111 mean no heights were given: as in storingValues_POLYGON they
        /// are worked out for the current face, and the view is then taken from the current item.
        /// </summary>
        private static Common.Variables.viewType storingHeights(double[] heights, Common.Variables.viewType viewType)
        {
            if (heights[0] == -1111 && heights[1] == -1111)
            {
                XML.Heights.heights_viewType();
                return Common.Start.curItem_Global.viewType;
            }
            Common.Start.curItem_Global.absHeight = heights[0];
            Common.Start.curItem_Global.relHeight = heights[1];
            return viewType;
        }

        /// <summary>
        /// Appends the circle as revolve pre-value i, as GartaTia.Main and GartaTia.Revolve read
        /// it: revolvePreValsCoords[i, 1..3] centre x, y and radius, revolvePreValsHeight[i] the
        /// relative height of the current item, revolvePreValsFurther[i, 1] the view name. The
        /// height sum and count (averaged in preCalculations), the extreme heights and radii, and
        /// in revolvePreValsMainCoords the centre of the biggest circle, follow it. The arrays
        /// hold 349 pre-values; later circles are not recorded.
        /// </summary>
        private static void storingRevolvePreVals(double[] circle, Common.Variables.viewType viewType)
        {
            Running.Current_FILE_XML curFile = XML.XMLObjects.Main.curFile_XML;
            if (curFile.revolvePreValsCount >= curFile.revolvePreValsHeight.GetLength(0) - 1) return;

            int i = curFile.revolvePreValsCount + 1;
            double height = Common.Start.curItem_Global.relHeight;
            curFile.revolvePreValsCount = i;
            curFile.revolvePreValsCoords[i, 1] = circle[1];
            curFile.revolvePreValsCoords[i, 2] = circle[2];
            curFile.revolvePreValsCoords[i, 3] = circle[3];
            curFile.revolvePreValsHeight[i] = height;
            curFile.revolvePreValsFurther[i, 1] = viewType.ToString();
            curFile.revolvePreValsAverHeight = curFile.revolvePreValsAverHeight + height;
            curFile.revolvePreValsAverHeightCount = curFile.revolvePreValsAverHeightCount + 1;
            if (i == 1 || height > curFile.revolvePreValsMaxHeight) curFile.revolvePreValsMaxHeight = height;
            if (i == 1 || height < curFile.revolvePreValsMinHeight) curFile.revolvePreValsMinHeight = height;
            if (i == 1 || circle[3] < curFile.revolvePreValsMinRadius) curFile.revolvePreValsMinRadius = circle[3];
            if (i == 1 || circle[3] > curFile.revolvePreValsMaxRadius)
            {
                curFile.revolvePreValsMaxRadius = circle[3];
                curFile.revolvePreValsMainCoords[1] = circle[1];
                curFile.revolvePreValsMainCoords[2] = circle[2];
            }
        }

        /// <summary>
        /// True when an object1 record of the same type and view holds an equal element: 0.975
        /// for straights and splines, as the other storing methods use, and 0.99 for circles and
        /// arcs. Each record is read into tempVar.
        /// </summary>
        private static bool elementRepeated(Common.Variables.XMLObjectType1 type1, Common.Variables.viewType viewType, double[] vals, string[] points, int tempVar)
        {
            for (int i = 1; i <= XML.XMLObjects.Main.curFile_XML.object1Count; i++)
            {
                if (XML.XMLObjects.Main.curFile_XML.objectType1[i] != type1) continue;

                XML.XMLObjects.Functions.fromObjectToValues(i, true, tempVar);
                Running.Current_OBJECT stored = XML.XMLObjects.Main.tempObject[tempVar];
                if (!stored.processOK || stored.viewType != viewType) continue;

                bool similar = false;
                if (type1 == Common.Variables.XMLObjectType1.circle)
                {
                    similar = Similarity.twoCirclesAreSimilar(vals, stored.coords, 0.99);
                }
                else if (type1 == Common.Variables.XMLObjectType1.arc)
                {
                    double[] storedArc = { 0, stored.arcCircle_vals[1, 1], stored.arcCircle_vals[1, 2], stored.arcCircle_vals[1, 3], stored.arcCircle_vals[1, 4], stored.arcCircle_vals[1, 5] };
                    similar = Similarity.twoArcsAreSimilar(vals, storedArc, 0.99);
                }
                else if (type1 == Common.Variables.XMLObjectType1.straight)
                {
                    similar = Similarity.twoStraightsAreSimilar(points, new[] { "", stored.straights[1, 1], stored.straights[1, 2] }, 0.975);
                }
                else
                {
                    similar = Similarity.twoSplinesAreSimilar(points, new[] { "", stored.splines[1, 1], stored.splines[1, 2], stored.splines[1, 3], stored.splines[1, 4] }, 0.975);
                }
                if (similar) return true;
            }
            return false;
        }

        /// <summary>
        /// Completes the element already written into tempVar with its type, the heights of the
        /// current item and the view, and appends it as an object1 record. Returns whether the
        /// record was written.
        /// </summary>
        private static bool storingRecord(Common.Variables.XMLObjectType1 type1, Common.Variables.viewType viewType, int tempVar)
        {
            XML.XMLObjects.Main.tempObject[tempVar].isObject1 = true;
            XML.XMLObjects.Main.tempObject[tempVar].objectType1 = type1;
            XML.XMLObjects.Main.tempObject[tempVar].absHeight = Common.Start.curItem_Global.absHeight;
            XML.XMLObjects.Main.tempObject[tempVar].relHeight = Common.Start.curItem_Global.relHeight;
            XML.XMLObjects.Main.tempObject[tempVar].viewType = viewType;
            XML.XMLObjects.Functions.fromValuesToObject(tempVar, 0);
            return XML.XMLObjects.Main.tempObject[tempVar].processOK;
        }
    }
}
