/*
 * Tracks a running 2D bounding box in static fields shared by the whole program, with -1111
 * marking a bound that is not yet set. Callers reset it, widen it with segment endpoints or with
 * other boxes, and read it back as an array in which slot 0 is unused.
 */
namespace Common
{
    class Max_Min
    {
        public static double min_X { get; set; }
        public static double max_X { get; set; }
        public static double min_Y { get; set; }
        public static double max_Y { get; set; }

        public static void restart_max_min_attributes()
        {
            min_X = -1111;
            max_X = -1111;
            min_Y = -1111;
            max_Y = -1111;
        }

        /// <summary>
        /// The layout is [unused, min X, max X, min Y, max Y], which is the same layout
        /// UpdateMaxMin reads.
        /// </summary>
        public static double[] returnMaxMinArray()
        {
            double[] Max_Mins = new double[5];
            Max_Mins[1] = min_X;
            Max_Mins[2] = max_X;
            Max_Mins[3] = min_Y;
            Max_Mins[4] = max_Y;
            return Max_Mins;
        }

        /// <summary>
        /// coords holds two points, at indices 1-2 and 3-4. Starting from the reset state,
        /// (5,2)-(1,7) gives X 1..5 and Y 2..7. Only the first point's test checks the marker, so
        /// that point seeds each unset bound before the second point is compared.
        /// </summary>
        public static void UpdateMaxMinWithCoords(double[] coords)
        {
            if (min_X == -1111 || (coords[1] < min_X)) { min_X = coords[1]; }
            if ((coords[3] < min_X)) { min_X = coords[3]; }
            if (max_X == -1111 || (coords[1] > max_X)) { max_X = coords[1]; }
            if ((coords[3] > max_X)) { max_X = coords[3]; }
            if (max_Y == -1111 || (coords[2] > max_Y)) { max_Y = coords[2]; }
            if ((coords[4] > max_Y)) { max_Y = coords[4]; }
            if (min_Y == -1111 || (coords[2] < min_Y)) { min_Y = coords[2]; }
            if ((coords[4] < min_Y)) { min_Y = coords[4]; }
        }
        public static void UpdateMaxMin(double[] max_min)
        {
            // Merges another box in the returnMaxMinArray layout, widening each bound
            // independently.
            if (min_X == -1111 || (max_min[1] < min_X)) { min_X = max_min[1]; }
            if (max_X == -1111 || (max_min[2] > max_X)) { max_X = max_min[2]; }
            if (max_Y == -1111 || (max_min[4] > max_Y)) { max_Y = max_min[4]; }
            if (min_Y == -1111 || (max_min[3] < min_Y)) { min_Y = max_min[3]; }
        }
    }
}
