/*
 * Turns the four stored control points of each spline in a temporary object into sampled cubic
 * Bezier points, and judges how valid and how varied those splines are. ComputeBezier_tempVar
 * reads one spline's point strings into a flat 1-based coordinate array and hands it to
 * ComputeBezier_points, which samples the curve as many times as the static numberOfPoints says.
 * That count is shared state: ComputeBezier_tempVar, calculateNumberOfPoints and setNumberOfPoints
 * write it, so whichever ran last sets the sample count of the next ComputeBezier_points call.
 * splineIsValid screens each spline before splinesAreVariableEnough and XYVariabilitySplines
 * average relative coordinate spreads over all splines of the object.
 */
using System;

namespace Common.Calcs
{
    internal class Splines
    {
        /// <summary>
        /// Sample count read by ComputeBezier_points. It starts at 10, and every writer overwrites
        /// it, so the value carries over between calls for different objects.
        /// </summary>
        private static int numberOfPoints = 10;

        /// <summary>
        /// Returns null when the object is neither an arcsbundle nor a straightsbundle, when
        /// index_spline exceeds that bundle's count, or when the count is zero. index_spline is
        /// 1-based like the stored tables. A noPoints of 0 derives the sample count from the
        /// object's spline totals; any other value is stored as it is.
        /// </summary>
        public static double[,] ComputeBezier_tempVar(int curTempVar, int index_spline, int noPoints)
        {
            Variables.XMLObjectType2 XMLObjectType2_2 = XML.XMLObjects.Main.tempObject[curTempVar].objectType2;
            // Slots 1 to 8 receive elements 1 and 2 of each of the four parsed control points in
            // turn: odd slots get the first coordinate and even slots the second. Slots 0 and 9
            // stay 0.
            double[] array = new double[10];
            if (noPoints == 0) { calculateNumberOfPoints(curTempVar); }
            else { numberOfPoints = noPoints; }
            if (XMLObjectType2_2 == Variables.XMLObjectType2.arcsbundle && index_spline <= XML.XMLObjects.Main.tempObject[curTempVar].arcSpline_count && 0 < XML.XMLObjects.Main.tempObject[curTempVar].arcSpline_count)
            {
                int num5 = 0;
                int num6 = 0;
                // Runs four times. num5 goes 1 to 4 to pick the control point column, while num6
                // advances by two per point, so point 3 lands in slots 5 and 6.
                do
                {
                    num5++;
                    num6++;
                    double[] array2 = Functions.valsInStraightString(XML.XMLObjects.Main.tempObject[curTempVar].arcSpline_vals[index_spline, num5]);
                    array[num6] = array2[1];
                    num6++;
                    array[num6] = array2[2];
                }
                while (num5 < 4);
            }
            else { if (XMLObjectType2_2 == Variables.XMLObjectType2.straightsbundle && index_spline <= XML.XMLObjects.Main.tempObject[curTempVar].splinesCount && 0 < XML.XMLObjects.Main.tempObject[curTempVar].splinesCount) { 
                int num7 = 0;
                int num8 = 0; 
                // Fills the array the same way as the arc branch, but reads the splines table
                // instead of arcSpline_vals.
                do
                {
                    num7++;
                    double[] array3 = Functions.valsInStraightString(XML.XMLObjects.Main.tempObject[curTempVar].splines[index_spline, num7]);
                    num8++;
                    array[num8] = array3[1];
                    num8++;
                    array[num8] = array3[2];
                }
                while (num7 < 4);
            }
                else
                {
                    return null; 
                }
            }
            return ComputeBezier_points(array);
        }

        /// <summary>
        /// Samples the cubic in polynomial form. With P0 to P3 taken from slots 1-2, 3-4, 5-6 and
        /// 7-8: c = 3(P1 - P0), b = 3(P2 - P1) - c, a = P3 - P0 - c - b, and the point at t is a
        /// t^3 + b t^2 + c t + P0. Any exception, such as an array shorter than nine slots, is
        /// reported through errorManagement and yields null.
        /// </summary>
        public static double[,] ComputeBezier_points(double[] spline)
        {
            try
            {
                if (spline != null)
                {
                    // The step makes t run from 0 to 1 inclusive: with numberOfPoints 3 the step
                    // is 0.5, giving t = 0, 0.5 and 1.
                    double num2 = 1.0 / (double)(numberOfPoints - 1);
                    // Rows 1 to numberOfPoints hold the samples, with the first coordinate in
                    // column 1 and the second in column 2; row 0 and column 0 stay 0. Row 1 equals
                    // the start point and the last row equals the end point.
                    double[,] array3 = new double[numberOfPoints + 1, 3];
                    for (int j = 0; j < numberOfPoints; j++)
                    {
                        double num4 = (double)j * num2;
                        // Example on one axis with control values 0, 3, 6, 9: c = 9, b = 9 - 9 =
                        // 0, a = 9 - 0 - 9 - 0 = 0, so the axis moves linearly and t = 0.5 gives
                        // 4.5.
                        double num5 = 3.0 * (spline[3] - spline[1]);
                        double num6 = 3.0 * (spline[5] - spline[3]) - num5;
                        double num7 = spline[7] - spline[1] - num5 - num6;
                        double num8 = 3.0 * (spline[4] - spline[2]);
                        double num9 = 3.0 * (spline[6] - spline[4]) - num8;
                        double num10 = spline[8] - spline[2] - num8 - num9;
                        double num11 = Math.Pow(num4, 2.0);
                        double num12 = Math.Pow(num4, 3.0);
                        array3[j + 1, 1] = num7 * num12 + num6 * num11 + num5 * num4 + spline[1];
                        array3[j + 1, 2] = num10 * num12 + num9 * num11 + num8 * num4 + spline[2];
                    }
                    return array3;
                }
                return null;
            }
            catch
            {
                Functions.errorManagement("There was an error in computeBezier " + Start.curFile_Global.fileName, "", 3000, true, true);
                return null;
            }
        }

        /// <summary>
        /// Picks fewer samples as the object holds more splines: a total of 1 to 5 gives 10, 6 to
        /// 10 gives 4, and more gives 2. For example, 7 splines give 4. A total of zero or less
        /// leaves the previous value in place.
        /// </summary>
        public static void calculateNumberOfPoints(int curTempVar)
        {
            int num = XML.XMLObjects.Main.tempObject[curTempVar].arcSpline_count + XML.XMLObjects.Main.tempObject[curTempVar].splinesCount;
            if (num > 0) { if (num <= 5) { numberOfPoints = 10; } else { if (num <= 10) { numberOfPoints = 4; } else { numberOfPoints = 2; } } }
        }

        public static int getNumberOfPoints()
        {
            return numberOfPoints;
        }

        public static void setNumberOfPoints(int number)
        {
            numberOfPoints = number;
        }

        /// <summary>
        /// Expects the four control point strings in slots 1 to 4 and ignores slot 0, so the array
        /// needs at least five elements. Returns false as soon as any two strings are equal, any
        /// string is null or lacks a comma, or any two points parse to the same elements 1 and 2;
        /// otherwise returns true.
        /// </summary>
        public static bool splineIsValid(string[] inputSpline)
        {
            bool result = true;
            int num = 0;
            // The nested loops visit each of the six pairs (1,2), (1,3), (1,4), (2,3), (2,4) and
            // (3,4) once, because the inner index always starts one past the outer.
            do
            {
                num++;
                int num2 = num;
                do
                {
                    num2++;
                    // This text comparison runs before the null check, so two null slots already
                    // return false here.
                    if (inputSpline[num] == inputSpline[num2]) { return false; }
                }
                while (num2 < 4);
            }
            while (num < 3);
            num = 0;
            do
            {
                num++;
                if (inputSpline[num] == null) { return false; }
                if (!inputSpline[num].Contains(",")) { return false; }
            }
            while (num < 4);
            // This numeric pass catches points that are written differently but equal in value,
            // which the text comparison above misses.
            num = 0;
            do
            {
                num++;
                double[] array5 = Functions.valsInStraightString(inputSpline[num]);
                int num3 = num;
                do
                {
                    num3++;
                    double[] array6 = Functions.valsInStraightString(inputSpline[num3]);
                    if (array5[1] == array6[1] && array5[2] == array6[2]) { return false; }
                }
                while (num3 < 4);
            }
            while (num < 3);
            return result;
        }

        /// <summary>
        /// Returns false at once when the third element returned by validElementsInObject2 is zero.
        /// Otherwise it averages a per-curve spread score over the bundle's splines, combines the
        /// two axes into one length and compares that length with a threshold that rises with the
        /// number of splines.
        /// </summary>
        public static bool splinesAreVariableEnough(int curTempVar, Variables.XMLObjectType2 curObject)
        {
            bool result = false;  int[] array3 = XML.XMLObjects.Functions.validElementsInObject2(curTempVar, curObject); 
            if (array3[2] == 0) { return false; } int splinesCount = XML.XMLObjects.Main.tempObject[curTempVar].splinesCount; 
            if (curObject == Variables.XMLObjectType2.arcsbundle) { splinesCount = XML.XMLObjects.Main.tempObject[curTempVar].arcSpline_count; }
            // num and num2 collect the per-curve scores of the first and second coordinate.
            // Splines that fail splineIsValid add nothing but still count in the later division.
            double num = 0.0; double num2 = 0.0; int number = 0; do
            {
                // Copies the four point strings of the current spline into slots 1 to 4, the
                // layout splineIsValid expects.
                number++; string[] array4; if (curObject == Variables.XMLObjectType2.arcsbundle) { string[] array = new string[5]; array[0] = ""; array[1] = XML.XMLObjects.Main.tempObject[curTempVar].arcSpline_vals[number, 1]; array[2] = XML.XMLObjects.Main.tempObject[curTempVar].arcSpline_vals[number, 2]; array[3] = XML.XMLObjects.Main.tempObject[curTempVar].arcSpline_vals[number, 3]; array[4] = XML.XMLObjects.Main.tempObject[curTempVar].arcSpline_vals[number, 4]; array4 = array; }
else
                {
                    string[] array2 = new string[5];
                    array2[0] = "";
                    array2[1] = XML.XMLObjects.Main.tempObject[curTempVar].splines[number, 1];
                    array2[2] = XML.XMLObjects.Main.tempObject[curTempVar].splines[number, 2];
                    array2[3] = XML.XMLObjects.Main.tempObject[curTempVar].splines[number, 3];
                    array2[4] = XML.XMLObjects.Main.tempObject[curTempVar].splines[number, 4];
                    array4 = array2;
                }
                if (splineIsValid(array4))
                {
                    double[] array5 = new double[5];
                    double[] array6 = new double[5];
                    int l = 0;
                    do
                    {
                        l++;
                        double[] array7 = Functions.valsInStraightString(array4[l]);
                        array5[l] = array7[1];
                        array6[l] = array7[2];
                    }
                    while (l < 4);
                    double num3 = 0.0;
                    double num4 = 0.0;
                    l = 0;
                    // For each point l, the inner loop adds its relative difference to the other
                    // three points, so each of the six pairs is counted twice. Dividing by four
                    // afterwards therefore yields half the sum over the six distinct pairs.
                    do
                    {
                        l++;
                        double num5 = 0.0;
                        double num6 = 0.0;
                        int num7 = 0;
                        do
                        {
                            num7++;
                            if (num7 != l)
                            {
                                // This is the relative difference between two control points on
                                // one axis, scaled by the larger magnitude. If both values are 0, the
                                // result is NaN and spoils the sum for this curve.
                                double num8 = Math.Abs(array5[l] - array5[num7]) / Functions.smallBigTwoVals(Math.Abs(array5[l]), Math.Abs(array5[num7]), Variables.smallOrbig.big);
                                num5 += num8;
                                num8 = Math.Abs(array6[l] - array6[num7]) / Functions.smallBigTwoVals(Math.Abs(array6[l]), Math.Abs(array6[num7]), Variables.smallOrbig.big);
                                num6 += num8;
                            }
                        }
                        while (num7 < 4);
                        num3 += num5;
                        num4 += num6;
                    }
                    while (l < 4);
                    num3 /= 4.0;
                    num4 /= 4.0;
                    num += num3;
                    num2 += num4;
                }
            }
            while (number < splinesCount);
            num /= Convert.ToDouble(splinesCount);
            num2 /= Convert.ToDouble(splinesCount);
            // Euclidean length of the two axis averages; for example, 0.03 and 0.04 give 0.05.
            double num9 = Math.Pow(Math.Pow(num, 2.0) + Math.Pow(num2, 2.0), 0.5);
            // Arc bundles get every threshold scaled by 0.75.
            double num10 = 1.0;
            if (curObject == Variables.XMLObjectType2.arcsbundle) { num10 = 0.75; }
            // Up to 10 splines need at least 0.03, up to 20 need 0.06, and more need 0.1, each
            // times the factor. A small bundle that misses its threshold also misses the higher
            // ones in the else branch. Example: 15 straight splines with length 0.05 stay below
            // 0.06 and give false, while an arc bundle of 15 needs only 0.045 and gives true.
            if (splinesCount <= 10 && num9 >= 0.03 * num10) {
                result = true;
            }      else {  if (splinesCount <= 20 && num9 >= 0.06 * num10) {    result = true;  }     else {      if (num9 >= 0.1 * num10) {        result = true;   }    }  }
            return result;
        }

        /// <summary>
        /// Returns a three-slot array with the average relative change of the first coordinate in
        /// slot 1 and of the second in slot 2; slot 0 stays 0. Each valid spline is sampled at
        /// start, middle and end, and the two consecutive relative changes per axis are averaged.
        /// </summary>
        public static double[] XYVariabilitySplines(int curTempVar)
        {
            double[] array = new double[3];
            string[,] array2 = XML.XMLObjects.Main.tempObject[curTempVar].splines;
            int num = XML.XMLObjects.Main.tempObject[curTempVar].splinesCount;
            if (XML.XMLObjects.Main.tempObject[curTempVar].objectType2 == Variables.XMLObjectType2.arcsbundle)
            {
                array2 = XML.XMLObjects.Main.tempObject[curTempVar].arcSpline_vals;
                num = XML.XMLObjects.Main.tempObject[curTempVar].arcSpline_count;
            }
            double num2 = 0.0;
            double num3 = 0.0;
            int number = 0;
            do
            {
                number++;
                string[] array3 = new string[5];
                array3[0] = "";
                array3[1] = array2[number, 1];
                array3[2] = array2[number, 2];
                array3[3] = array2[number, 3];
                array3[4] = array2[number, 4];
                if (splineIsValid(array3))
                {
                    // Passing 3 samples t = 0, 0.5 and 1 into rows 1 to 3, and leaves the shared
                    // numberOfPoints at 3 for later ComputeBezier_points calls.
                    double[,] computeBezier_ = ComputeBezier_tempVar(curTempVar, number, 3);
                    double num4 = Math.Abs(computeBezier_[1, 1] - computeBezier_[2, 1]);
                    // The division runs only for a nonzero difference, so two equal samples give 0
                    // rather than dividing zero by zero.
                    if (num4 > 0.0)
                    {
                        num4 /= Functions.smallBigTwoVals(Math.Abs(computeBezier_[1, 1]), Math.Abs(computeBezier_[2, 1]), Variables.smallOrbig.big);
                    }
                    double num5 = Math.Abs(computeBezier_[3, 1] - computeBezier_[2, 1]);
                    if (num5 > 0.0)
                    {
                        num5 /= Functions.smallBigTwoVals(Math.Abs(computeBezier_[3, 1]), Math.Abs(computeBezier_[2, 1]), Variables.smallOrbig.big);
                    }
                    double num6 = Math.Abs(computeBezier_[1, 2] - computeBezier_[2, 2]);
                    if (num6 > 0.0)
                    {
                        num6 /= Functions.smallBigTwoVals(Math.Abs(computeBezier_[1, 2]), Math.Abs(computeBezier_[2, 2]), Variables.smallOrbig.big);
                    }
                    double num7 = Math.Abs(computeBezier_[3, 2] - computeBezier_[2, 2]);
                    if (num7 > 0.0)
                    {
                        num7 /= Functions.smallBigTwoVals(Math.Abs(computeBezier_[3, 2]), Math.Abs(computeBezier_[2, 2]), Variables.smallOrbig.big);
                    }
                    // Example on one axis, taking the scale as the larger magnitude: samples 10,
                    // 12, 12 give 2/12 and 0, which average to about 0.083.
                    double num8 = (num4 + num5) / 2.0;
                    double num9 = (num6 + num7) / 2.0;
                    num2 += num8;
                    num3 += num9;
                }
            }
            while (number < num);
            // The division uses the full count, so splines that failed splineIsValid lower the
            // average.
            array[1] = num2 / Convert.ToDouble(num);
            array[2] = num3 / Convert.ToDouble(num);
            return array;
        }
    }
}
