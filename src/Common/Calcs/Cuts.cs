using System;

namespace Common.Calcs
{
    /// <summary>
    /// Tells whether two elements cut each other. Arrays are 1-based with slot 0 unused: a
    /// straight is "x,y" strings in [1] and [2], or {_, x1, y1, x2, y2} as doubles; a circle is
    /// {_, x, y, r}; an arc is {_, x, y, r, start angle, signed sweep} in degrees; a spline is its
    /// four control points in [1] to [8]. A crossing counts as a cut, and so does one element
    /// ending on the inside of the other. Two elements that only meet at an end of each, touch
    /// tangentially or lie parallel do not cut. The scratch slots that callers pass (tempVar,
    /// lastTempVar) are not needed, except by straightCutsObject.
    /// </summary>
    class Cuts
    {
        // A position along an element (0 at its start, 1 at its end) this close to 0 or 1 is taken
        // as that end.
        private const double endRatio = 0.99;
        // Ratio at which a straight or circle only touches a circle, and at which the sine of the
        // angle between two straights counts as 0 (parallel).
        private const double touchRatio = 0.9999;

        /// <summary>
        /// Returns -1 when the straights do not cut, are parallel or only share an end. Otherwise
        /// it returns where the cut is: 0 inside both, 1 at an end of line1, 2 at an end of line2.
        /// </summary>
        public static int lineCutByLine(string[] line1, string[] line2, int tempVar)
        {
            return piecesCut(straightVals(line1), true, straightVals(line2), true, false);
        }

        /// <summary>
        /// True when the infinite line through line crosses the segment point[1]-point[2], its
        /// ends included.
        /// </summary>
        public static bool projectionCutbyLineProjection(string[] point, string[] line)
        {
            double[] positions = crossingPositions(straightVals(point), straightVals(line));
            if (positions == null)
            {
                return false;
            }

            // 0.5 stands for the position on the projection, which has no ends.
            return cutPosition(positions[1], 0.5) >= 0;
        }

        public static bool circleCutByLine(string[] line, double[] circle, int tempVar)
        {
            return piecesCut(straightVals(line), true, circleAsArc(circle), false, false) >= 0;
        }

        public static bool circleCutByCircle(double[] circle1, double[] circle2)
        {
            return piecesCut(circleAsArc(circle1), false, circleAsArc(circle2), false, false) >= 0;
        }

        /// <summary>
        /// The arc comes first. With tangentCounts set, touching the circle without crossing it
        /// also counts.
        /// </summary>
        public static bool circleCutByArc(double[] arc, double[] circle, int tempVar, bool tangentCounts)
        {
            return piecesCut(arc, false, circleAsArc(circle), false, tangentCounts) >= 0;
        }

        public static bool arcCutByArc(double[] arc1, double[] arc2, int tempVar)
        {
            return piecesCut(arc1, false, arc2, false, false) >= 0;
        }

        /// <summary>
        /// Where the infinite line through the straight meets the full circle of the arc. [0,0]
        /// holds 0, 1 (touching) or 2, and rows 1 and 2 the points with [r,1]=X and [r,2]=Y. When
        /// touching, both rows hold the touch point.
        /// </summary>
        public static double[,] circleLineIntersection(string[] line, double[] arc)
        {
            return lineCircleIntersection(straightVals(line), arc);
        }

        /// <summary>
        /// [1],[2] start point and [3],[4] end point, rounded to 6 decimals; [5] start and [6] end
        /// angle in 0..360; [0] is 1 for a negative (clockwise) sweep and 0 otherwise.
        /// </summary>
        public static double[] arcInfo(double[] arc)
        {
            double[] info = new double[7];

            if (arc[5] < 0)
            {
                info[0] = 1;
            }

            double startAngle = arc[4] * Math.PI / 180;
            double endAngle = (arc[4] + arc[5]) * Math.PI / 180;

            info[1] = Math.Round(arc[1] + arc[3] * Math.Cos(startAngle), 6);
            info[2] = Math.Round(arc[2] + arc[3] * Math.Sin(startAngle), 6);
            info[3] = Math.Round(arc[1] + arc[3] * Math.Cos(endAngle), 6);
            info[4] = Math.Round(arc[2] + arc[3] * Math.Sin(endAngle), 6);
            info[5] = ((arc[4] % 360) + 360) % 360;
            info[6] = ((arc[4] + arc[5]) % 360 + 360) % 360;

            return info;
        }

        /// <summary>
        /// Box of the arc as {_, minX, maxX, minY, maxY}: its two ends plus every 0, 90, 180 or 270
        /// degree point that the sweep passes. The shared Max_Min state is not touched.
        /// </summary>
        public static double[] maxMinArc(double[] arc)
        {
            double[] info = arcInfo(arc);
            double[] maxMin = new double[5];
            maxMin[1] = Math.Min(info[1], info[3]);
            maxMin[2] = Math.Max(info[1], info[3]);
            maxMin[3] = Math.Min(info[2], info[4]);
            maxMin[4] = Math.Max(info[2], info[4]);

            int i = 0;
            do
            {
                double position = anglePosition(arc, i * 90);
                if (position >= 0 && position <= 1)
                {
                    double x = Math.Round(arc[1] + arc[3] * Math.Cos(i * Math.PI / 2), 6);
                    double y = Math.Round(arc[2] + arc[3] * Math.Sin(i * Math.PI / 2), 6);
                    maxMin[1] = Math.Min(maxMin[1], x);
                    maxMin[2] = Math.Max(maxMin[2], x);
                    maxMin[3] = Math.Min(maxMin[3], y);
                    maxMin[4] = Math.Max(maxMin[4], y);
                }
                i++;
            } while (i < 4);

            return maxMin;
        }

        /// <summary>
        /// Slope of the straight {_, x1, y1, x2, y2}, or -1111 when it is vertical.
        /// </summary>
        public static double lineSlope(double[] line)
        {
            if (line[3] == line[1])
            {
                return -1111;
            }

            return (line[4] - line[2]) / (line[3] - line[1]);
        }

        /// <summary>
        /// Cut test for two elements given as double arrays of the kinds in type1 and type2. A
        /// spline is followed as the chain of straights between the points that
        /// Splines.ComputeBezier_points gives for it. Other kinds never cut.
        /// </summary>
        public static bool cutMethod(Variables.XMLObjectType1 type1, double[] vals1, Variables.XMLObjectType1 type2, double[] vals2)
        {
            if (type1 == Variables.XMLObjectType1.spline || type2 == Variables.XMLObjectType1.spline)
            {
                bool firstIsSpline = type1 == Variables.XMLObjectType1.spline;
                double[,] points = Splines.ComputeBezier_points(firstIsSpline ? vals1 : vals2);
                if (points == null)
                {
                    return false;
                }

                for (int i = 1; i < points.GetLength(0) - 1; i++)
                {
                    double[] chunk = new double[5] { 0, points[i, 1], points[i, 2], points[i + 1, 1], points[i + 1, 2] };
                    if (firstIsSpline && cutMethod(Variables.XMLObjectType1.straight, chunk, type2, vals2))
                    {
                        return true;
                    }
                    if (!firstIsSpline && cutMethod(type1, vals1, Variables.XMLObjectType1.straight, chunk))
                    {
                        return true;
                    }
                }

                return false;
            }

            double[] piece1 = asPiece(type1, vals1);
            double[] piece2 = asPiece(type2, vals2);
            if (piece1 == null || piece2 == null)
            {
                return false;
            }

            return piecesCut(piece1, type1 == Variables.XMLObjectType1.straight, piece2, type2 == Variables.XMLObjectType1.straight, false) >= 0;
        }

        /// <summary>
        /// Same as cutMethod for element index1 of tempObject[tempVar1] and element index2 of
        /// tempObject[tempVar2]. Each index counts within its own kind, from 1.
        /// </summary>
        public static bool cutMethod_tempVar(int tempVar1, Variables.XMLObjectType1 type1, int index1, int tempVar2, Variables.XMLObjectType1 type2, int index2, int lastTempVar)
        {
            double[] vals1 = elementVals(tempVar1, type1, index1);
            double[] vals2 = elementVals(tempVar2, type2, index2);
            if (vals1 == null || vals2 == null)
            {
                return false;
            }

            return cutMethod(type1, vals1, type2, vals2);
        }

        /// <summary>
        /// True when the straight cuts any element of the object in tempObject[curTempVar].
        /// </summary>
        public static bool straightCutsBundle(string[] straight, int curTempVar, int lastTempVar)
        {
            double[] vals = straightVals(straight);

            int count = XML.ObjectImprovements.ElementsInside.returnNumberObjects1(curTempVar);
            for (int i = 1; i <= count; i++)
            {
                double[] element = XML.ObjectImprovements.ElementsInside.convertObjectToDoubleArray(curTempVar, i);
                string[] typeAndIndex = XML.ObjectImprovements.ElementsInside.returnTypeAndIndexObject1(curTempVar, i);
                if (element != null && typeAndIndex != null &&
                    cutMethod(Variables.XMLObjectType1.straight, vals, XML.ObjectImprovements.ElementsInside.convertStringToXMLObjectType1(typeAndIndex[1]), element))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// True when the straight cuts any stored object of a valid region, in any view. Each
        /// object is loaded into the scratch slot lastTempVar, which is overwritten.
        /// </summary>
        public static bool straightCutsObject(string[] straight, int lastTempVar)
        {
            for (int i = 1; i <= XML.XMLObjects.Main.curFile_XML.object2Count; i++)
            {
                int curRegion = XML.XMLObjects.Main.curFile_XML.object2Region[i];
                if (curRegion >= 1 && !XML.XMLObjects.Main.curFile_XML.regionWrong[curRegion])
                {
                    XML.XMLObjects.Functions.fromObjectToValues(i, false, lastTempVar);
                    if (straightCutsBundle(straight, lastTempVar, lastTempVar))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Cut between two pieces, each a straight {_, x1, y1, x2, y2} or an arc; a circle is an
        /// arc with a 360 sweep. The result is coded as in lineCutByLine.
        /// </summary>
        private static int piecesCut(double[] piece1, bool isStraight1, double[] piece2, bool isStraight2, bool tangentCounts)
        {
            if (isStraight1 && isStraight2)
            {
                double[] positions = crossingPositions(piece1, piece2);
                if (positions == null)
                {
                    return -1;
                }

                return cutPosition(positions[1], positions[2]);
            }

            // The straight always goes first below, so the code for which end was hit is swapped
            // back here.
            if (isStraight2)
            {
                int swapped = piecesCut(piece2, true, piece1, false, tangentCounts);
                if (swapped > 0)
                {
                    swapped = 3 - swapped;
                }
                return swapped;
            }

            double[,] points;
            if (isStraight1)
            {
                points = lineCircleIntersection(piece1, piece2);
            }
            else
            {
                points = circleCircleIntersection(piece1, piece2);
            }

            if (points[0, 0] == 1 && !tangentCounts)
            {
                return -1;
            }

            for (int i = 1; i <= points[0, 0]; i++)
            {
                double[] point = new double[3] { 0, points[i, 1], points[i, 2] };
                double position1 = isStraight1 ? linePosition(piece1, point) : anglePosition(piece1, pointAngle(piece1, point));
                int curPosition = cutPosition(position1, anglePosition(piece2, pointAngle(piece2, point)));
                if (curPosition >= 0)
                {
                    return curPosition;
                }
            }

            return -1;
        }

        /// <summary>
        /// Decides from the positions of the meeting point along both elements: -1 when it is off
        /// either element or at an end of both, else 0 inside both, 1 at an end of the first, 2
        /// at an end of the second.
        /// </summary>
        private static int cutPosition(double position1, double position2)
        {
            bool end1 = Functions.comparingSimilarVals(position1, 0, endRatio) || Functions.comparingSimilarVals(position1, 1, endRatio);
            bool end2 = Functions.comparingSimilarVals(position2, 0, endRatio) || Functions.comparingSimilarVals(position2, 1, endRatio);
            bool on1 = end1 || (position1 > 0 && position1 < 1);
            bool on2 = end2 || (position2 > 0 && position2 < 1);

            if (!on1 || !on2 || (end1 && end2))
            {
                return -1;
            }
            if (end1)
            {
                return 1;
            }
            if (end2)
            {
                return 2;
            }
            return 0;
        }

        /// <summary>
        /// Positions of the crossing of the two infinite lines along each straight ([1] for
        /// line1, [2] for line2), or null when they are parallel or a straight has no length.
        /// </summary>
        private static double[] crossingPositions(double[] line1, double[] line2)
        {
            double rX = line1[3] - line1[1];
            double rY = line1[4] - line1[2];
            double sX = line2[3] - line2[1];
            double sY = line2[4] - line2[2];

            double lengths = Math.Sqrt(rX * rX + rY * rY) * Math.Sqrt(sX * sX + sY * sY);
            double denominator = rX * sY - rY * sX;
            if (lengths == 0 || Functions.comparingSimilarVals(denominator / lengths, 0, touchRatio))
            {
                return null;
            }

            // Solving line1[start] + t*r = line2[start] + u*s with cross products.
            double qX = line2[1] - line1[1];
            double qY = line2[2] - line1[2];

            return new double[3] { 0, (qX * sY - qY * sX) / denominator, (qX * rY - qY * rX) / denominator };
        }

        /// <summary>
        /// Position of the point's projection along the straight: 0 at its start, 1 at its end.
        /// </summary>
        private static double linePosition(double[] line, double[] point)
        {
            double dX = line[3] - line[1];
            double dY = line[4] - line[2];

            return ((point[1] - line[1]) * dX + (point[2] - line[2]) * dY) / (dX * dX + dY * dY);
        }

        private static double pointAngle(double[] arc, double[] point)
        {
            return Math.Atan2(point[2] - arc[2], point[1] - arc[1]) * 180 / Math.PI;
        }

        /// <summary>
        /// Position of a direction (degrees) along the arc's sweep: 0 at the start, 1 at the end,
        /// small negatives just before the start. A sweep of 360 or more has no ends and gives
        /// 0.5; a sweep of 0 gives -1.
        /// </summary>
        private static double anglePosition(double[] arc, double angle)
        {
            double sweep = Math.Abs(arc[5]);
            if (sweep >= 360)
            {
                return 0.5;
            }
            if (sweep == 0)
            {
                return -1;
            }

            double offset = (angle - arc[4]) * Math.Sign(arc[5]);
            offset = ((offset % 360) + 360) % 360;
            if (offset > 180 + sweep / 2)
            {
                offset = offset - 360;
            }

            return offset / sweep;
        }

        private static double[,] lineCircleIntersection(double[] line, double[] circle)
        {
            double[,] points = new double[3, 3];

            double dX = line[3] - line[1];
            double dY = line[4] - line[2];
            double length = Math.Sqrt(dX * dX + dY * dY);
            if (length == 0)
            {
                return points;
            }

            // The foot of the perpendicular from the centre, and its distance h to the centre.
            double t = ((circle[1] - line[1]) * dX + (circle[2] - line[2]) * dY) / (length * length);
            double footX = line[1] + t * dX;
            double footY = line[2] + t * dY;
            double h = Math.Sqrt(Math.Pow(circle[1] - footX, 2) + Math.Pow(circle[2] - footY, 2));

            if (Functions.comparingSimilarVals(h, circle[3], touchRatio))
            {
                points[0, 0] = 1;
                points[1, 1] = footX;
                points[1, 2] = footY;
                points[2, 1] = footX;
                points[2, 2] = footY;
            }
            else if (h < circle[3])
            {
                double half = Math.Sqrt(circle[3] * circle[3] - h * h) / length;
                points[0, 0] = 2;
                points[1, 1] = footX - half * dX;
                points[1, 2] = footY - half * dY;
                points[2, 1] = footX + half * dX;
                points[2, 2] = footY + half * dY;
            }

            return points;
        }

        /// <summary>
        /// Same layout as circleLineIntersection, for the full circles of two arcs or circles.
        /// Concentric circles give none.
        /// </summary>
        private static double[,] circleCircleIntersection(double[] circle1, double[] circle2)
        {
            double[,] points = new double[3, 3];

            double dX = circle2[1] - circle1[1];
            double dY = circle2[2] - circle1[2];
            double distance = Math.Sqrt(dX * dX + dY * dY);
            if (distance == 0)
            {
                return points;
            }

            double sum = circle1[3] + circle2[3];
            double difference = Math.Abs(circle1[3] - circle2[3]);
            bool outerTouch = Functions.comparingSimilarVals(distance, sum, touchRatio);

            if (outerTouch || Functions.comparingSimilarVals(distance, difference, touchRatio))
            {
                // The touch point lies on circle 1 towards circle 2's centre, or away from it when
                // circle 1 is the inner one.
                double side = 1;
                if (!outerTouch && circle1[3] < circle2[3])
                {
                    side = -1;
                }
                points[0, 0] = 1;
                points[1, 1] = circle1[1] + side * circle1[3] * dX / distance;
                points[1, 2] = circle1[2] + side * circle1[3] * dY / distance;
                points[2, 1] = points[1, 1];
                points[2, 2] = points[1, 2];
            }
            else if (distance < sum && distance > difference)
            {
                // a is the distance from circle 1's centre to the chord joining both points.
                double a = (distance * distance + circle1[3] * circle1[3] - circle2[3] * circle2[3]) / (2 * distance);
                double half = Math.Sqrt(Math.Max(0, circle1[3] * circle1[3] - a * a));
                double midX = circle1[1] + a * dX / distance;
                double midY = circle1[2] + a * dY / distance;
                points[0, 0] = 2;
                points[1, 1] = midX - half * dY / distance;
                points[1, 2] = midY + half * dX / distance;
                points[2, 1] = midX + half * dY / distance;
                points[2, 2] = midY - half * dX / distance;
            }

            return points;
        }

        private static double[] straightVals(string[] straight)
        {
            double[] end1 = Functions.valsInStraightString(straight[1]);
            double[] end2 = Functions.valsInStraightString(straight[2]);

            return new double[5] { 0, end1[1], end1[2], end2[1], end2[2] };
        }

        private static double[] circleAsArc(double[] circle)
        {
            return new double[6] { 0, circle[1], circle[2], circle[3], 0, 360 };
        }

        private static double[] asPiece(Variables.XMLObjectType1 type, double[] vals)
        {
            if (type == Variables.XMLObjectType1.circle)
            {
                return circleAsArc(vals);
            }
            if (type == Variables.XMLObjectType1.arc || type == Variables.XMLObjectType1.straight)
            {
                return vals;
            }
            return null;
        }

        /// <summary>
        /// Element index (within its kind) of a tempObject as ElementsInside reads it, where an
        /// arcs bundle lists its arcs, then straights, then splines, and the other objects list
        /// straights, then splines.
        /// </summary>
        private static double[] elementVals(int tempVar, Variables.XMLObjectType1 type, int index)
        {
            XML.Running.Current_OBJECT curObject = XML.XMLObjects.Main.tempObject[tempVar];

            int position = index;
            if (curObject.objectType2 == Variables.XMLObjectType2.arcsbundle)
            {
                if (type == Variables.XMLObjectType1.straight)
                {
                    position = position + curObject.arcCircle_count;
                }
                else if (type == Variables.XMLObjectType1.spline)
                {
                    position = position + curObject.arcCircle_count + curObject.arcStraight_count;
                }
            }
            else if (type == Variables.XMLObjectType1.spline)
            {
                position = position + curObject.straightsCount;
            }

            return XML.ObjectImprovements.ElementsInside.convertObjectToDoubleArray(tempVar, position);
        }
    }
}
