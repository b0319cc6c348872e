namespace XML.ObjectsType1
{
    class Similarity
    {
        /// <summary>
        /// Straights are 1-based "x,y" strings: [1] and [2] are the two ends. They are the same
        /// straight when both ends match within the ratio, in the same order or swapped.
        /// </summary>
        public static bool twoStraightsAreSimilar(string[] straight1, string[] straight2, double comparisonRatio)
        {
            double[] coords1 = coordsFromPoints(straight1, 2, false);

            return Common.Functions.comparing1DDoubleArrays(coords1, coordsFromPoints(straight2, 2, false), 1, 4, comparisonRatio)
                || Common.Functions.comparing1DDoubleArrays(coords1, coordsFromPoints(straight2, 2, true), 1, 4, comparisonRatio);
        }

        /// <summary>
        /// Circles are 1-based: [1] centre x, [2] centre y, [3] radius. Anything after index 3 (the
        /// angles of an arc) is ignored, so an arc matches the circle it lies on.
        /// </summary>
        public static bool twoCirclesAreSimilar(double[] circle1, double[] circle2, double comparisonRatio)
        {
            return Common.Functions.comparing1DDoubleArrays(circle1, circle2, 1, 3, comparisonRatio);
        }

        /// <summary>
        /// Splines are 1-based "x,y" strings: [1] to [4] are the four Bezier control points. They
        /// are the same spline when all points match within the ratio, in the same order or
        /// reversed (the same curve drawn the other way).
        /// </summary>
        public static bool twoSplinesAreSimilar(string[] spline1, string[] spline2, double comparisonRatio)
        {
            double[] coords1 = coordsFromPoints(spline1, 4, false);

            return Common.Functions.comparing1DDoubleArrays(coords1, coordsFromPoints(spline2, 4, false), 1, 8, comparisonRatio)
                || Common.Functions.comparing1DDoubleArrays(coords1, coordsFromPoints(spline2, 4, true), 1, 8, comparisonRatio);
        }

        /// <summary>
        /// Arcs are 1-based: [1] centre x, [2] centre y, [3] radius, [4] start angle and [5] signed
        /// sweep, both in degrees. They must lie on the same circle and cover the same angles. A
        /// circle (angles 0 and 0) matches only another circle.
        /// </summary>
        public static bool twoArcsAreSimilar(double[] arc1, double[] arc2, double comparisonRatio)
        {
            return twoCirclesAreSimilar(arc1, arc2, comparisonRatio) && sameAngles(arc1[4], arc1[5], arc2[4], arc2[5], comparisonRatio);
        }

        /// <summary>
        /// Start angle and signed sweep of two arcs on one circle. True when the second arc covers
        /// the same angles as the first, drawn either way.
        /// </summary>
        public static bool determineAnglesAlreadyThere(double startAngle1, double incAngle1, double startAngle2, double incAngle2)
        {
            return sameAngles(startAngle1, incAngle1, startAngle2, incAngle2, 0.99);
        }

        private static bool sameAngles(double startAngle1, double incAngle1, double startAngle2, double incAngle2, double comparisonRatio)
        {
            double start1 = Common.Calcs.Arcs.normalisingAngle(startAngle1);

            // Same start and same sweep.
            if (Common.Functions.comparingSimilarVals(start1, Common.Calcs.Arcs.normalisingAngle(startAngle2), comparisonRatio) && Common.Functions.comparingSimilarVals(incAngle1, incAngle2, comparisonRatio))
            {
                return true;
            }

            // The same arc drawn the other way: it starts where the other ends and sweeps back.
            return Common.Functions.comparingSimilarVals(start1, Common.Calcs.Arcs.normalisingAngle(startAngle2 + incAngle2), comparisonRatio) && Common.Functions.comparingSimilarVals(incAngle1, -incAngle2, comparisonRatio);
        }

        /// <summary>
        /// Reads points [1]..[noPoints] of "x,y" strings into x at odd and y at even indexes from 1,
        /// last point first when reversed.
        /// </summary>
        private static double[] coordsFromPoints(string[] points, int noPoints, bool reversed)
        {
            double[] coords = new double[2 * noPoints + 1];

            int i = 0;
            do
            {
                i++;
                int curIndex = i;
                if (reversed)
                {
                    curIndex = noPoints + 1 - i;
                }
                double[] curPoint = Common.Functions.valsInStraightString(points[curIndex]);
                coords[2 * i - 1] = curPoint[1];
                coords[2 * i] = curPoint[2];
            } while (i < noPoints);

            return coords;
        }
    }
}
