/*
 * Picks the sign of an arc's included angle by testing the arc and its flipped copy
 * (Arcs.inversing_clockwise) against the two elements on either side of it. arcsInBundles is the
 * entry point. It reads the arc from the shared XML.XMLObjects.Main.tempObject store and first
 * keeps whichever orientation does not cross a surrounding element. It then hands off to
 * arcsInBundles_straights, which tries an in-line test, a parallel test, a perpendicular test and
 * a two-line fallback in that order. Most tests ask on which side of the arc's chord (the line
 * through its two end points) the arc's third point falls, compared with the surrounding lines'
 * far ends. State is shared through tempObject and Start.curItem_Global, which holds the
 * surrounding arc indices in curTempInts and the view type.
 */
using System;
namespace Common.Calcs
{
	/// <summary>
	/// Arrays are used from index 1. An arc is a double[6] whose [1],[2] are the centre, [3] the
	/// radius and [5] the signed included angle. A line is a string[3] whose [1] and [2] hold "x,y"
	/// end points and whose [0] may hold a type tag.
	/// </summary>
	internal class IncAngles
	{
		/// <summary>
		/// Handles surrounding lines that run roughly parallel. The returned triple has [0] = 1
		/// when an angle was decided, -1 when the distance pattern rejects the parallel reading,
		/// and 0 when the case does not apply. [1] holds the angle on every path, and it is the
		/// arc's own angle when nothing was flipped.
		/// </summary>
		public static double[] surrParallelCorrection(double[] curArc, string[] surrLine1, string[] surrLine2, double varAngle, int lastTempVar)
		{
			double[] result = new double[3];
			double num = curArc[5];
			// In threePointsArc00's result, rows 1 and 2 are the arc's end points and row 3 is its
			// third point. Rows 1 and 2 become the chord string below, with slot 0 left empty.
			double[,] array = Arcs.threePointsArc00(curArc, lastTempVar);
			string[] array2 = new string[3];
			array2[1] = Functions.convertDoubleToString(array[1, 1]) + "," + Functions.convertDoubleToString(array[1, 2]);
			array2[2] = Functions.convertDoubleToString(array[2, 1]) + "," + Functions.convertDoubleToString(array[2, 2]);
			double[] array3 = Functions.valsInStraightString(surrLine1[1]);
			double[] array4 = Functions.valsInStraightString(surrLine1[2]);
			double[] array5 = Functions.valsInStraightString(surrLine2[1]);
			double[] array6 = Functions.valsInStraightString(surrLine2[2]);
			// num2 is only ever compared with 0 and with the sentinel -1111 below, so it works as
			// a case selector rather than a measurement.
			double num2 = Straights.twoLinesAreParallel_simple(surrLine1, surrLine2, 0.985, 0.9, true);
			// When the two ends' directions barely differ, convergence overrides the parallel
			// measure: 1 if twoLinesConverge returns 0, otherwise the sentinel -1111 for lines
			// that meet.
			if (Functions.comparingSimilarVals(varAngle, 0.0, 0.99))
			{
				if (Straights.twoLinesConverge(array3, array5, array4, array6, 0.0, true) == 0)
				{
					num2 = 1.0;
				}
				else
				{
					num2 = -1111.0;
				}
			}
			// A zero parallel measure with varAngle of 1.5 or less also becomes the sentinel. Only
			// num2 == 0 with a wider varAngle leaves the method undecided.
			if (num2 == 0.0 && varAngle <= 1.5)
			{
				num2 = -1111.0;
			}
			// num3 is the convergence code. The values 1, -1 and 0 are the ones acted on below.
			int num3 = Straights.twoLinesConverge(array3, array5, array4, array6, 0.0, true);
			// If num2 is 0 or the lines point the same way at 0.95, result[0] stays 0 and the
			// caller moves on to the perpendicular test.
			if (num2 != 0.0 && !Straights.twoLinesInSameDirection(surrLine1, surrLine2, 0.95))
			{
				bool flag = true;
				if (num2 == -1111.0)
				{
					// For converging lines (code 1), the angle is flipped when the third point and
					// the centre lie on the same side of the chord. The method then returns
					// decided at once.
					if (num3 == 1)
					{
						double[] array7 = new double[3];
						array7[1] = array[3, 1];
						array7[2] = array[3, 2];
						double[] point = array7;
						double[] array8 = new double[3];
						array8[1] = curArc[1];
						array8[2] = curArc[2];
						if (Straights.twoPointsSameSideLine(point, array8, array2, lastTempVar))
						{
							num = Arcs.inversing_clockwise(num);
						}
						result[0] = 1.0;
						result[1] = num;
						return result;
					}
					// Otherwise it inspects the four distances between the lines, sorted
					// descending into indices 1..4.
					double[] array9 = Straights.distancesBetweenTwoLines(surrLine1, surrLine2);
					array9 = Functions.orderDescendently(array9, 4, false);
					int num4 = 0;
					flag = false;
					int num5 = 0;
					// This pairs index num5 (1..3) with each later index num6 up to 4. flag
					// records whether any pair is similar at 0.9. Because of the break, each num5
					// stops at its first similar partner and adds to num4 only if that partner is
					// also similar at 0.95, so num4 ranges from 0 to 3.
					do
					{
						num5++;
						int num6 = num5;
						do
						{
							num6++;
							if (Functions.comparingSimilarVals(array9[num5], array9[num6], 0.9))
							{
								flag = true;
								if (Functions.comparingSimilarVals(array9[num5], array9[num6], 0.95))
								{
									num4++;
								}
								break;
							}
						}
						while (num6 < 4);
					}
					while (num5 < 3);
					if (flag)
					{
						// num4 of 3 means every leading distance had a close partner, so the
						// parallel reading is rejected.
						if (num4 >= 3)
						{
							flag = false;
						}
						else if (num3 == -1 && varAngle >= 1.5 && num4 <= 1)
						{
							flag = false;
						}
					}
					if (!flag)
					{
						// The -1 makes arcsInBundles_straights try the looser in-line test, or
						// else fall through to the perpendicular test.
						result[0] = -1.0;
					}
				}
				if (flag)
				{
					double[] array10 = new double[3];
					array10[1] = array[3, 1];
					array10[2] = array[3, 2];
					double[] array11 = array10;
					double[] array12 = Functions.valsInStraightString(surrLine1[2]);
					double[] array13 = Functions.valsInStraightString(surrLine2[2]);
					// The angle is flipped only if the third point shares the chord side of both
					// lines' far ends (slot [2] of each line).
					if (Straights.twoPointsSameSideLine(array11, array12, array2, lastTempVar) && Straights.twoPointsSameSideLine(array11, array13, array2, lastTempVar))
					{
						// num7 is used only for the magnitude test. The next branch recomputes the
						// same inversion.
						double num7 = Arcs.inversing_clockwise(num);
						// The original is kept only when the flipped magnitude is 270 or more,
						// num3 is nonzero and varAngle is at least 1. For example, a flipped value
						// of 300 with num3 = 1 and varAngle = 2 keeps the original.
						if (!(Math.Abs(num7) >= 270.0) || num3 == 0 || !(varAngle >= 1.0))
						{
							num = Arcs.inversing_clockwise(num);
						}
					}
					result[0] = 1.0;
				}
			}
			result[1] = num;
			return result;
		}
		/// <summary>
		/// Returns the angle between the two surrounding segments. Each direction comes from
		/// angleFromTwoPoints on rows 1 and 2 of its point table, and the two are combined by
		/// diffBetweenTwoAngles. arcsInBundles_straights treats a result under 30 or near 180 as
		/// parallel.
		/// </summary>
		public static double varAngleEndsArc(string[] dividingLine, double[,] surr1Points, double[,] surr2Points, bool respectToDividing)
		{
			double result = 0.0;
			double[] array = Functions.middlePointLine(dividingLine);
			// The same freshly allocated reference point goes to both angle calls, so the two
			// directions are measured alike.
			double[] array2 = new double[3];
			double[] array3 = new double[3];
			array3[1] = surr1Points[1, 1];
			array3[2] = surr1Points[1, 2];
			double[] pointA = array3;
			double[] array4 = new double[3];
			array4[1] = surr1Points[2, 1];
			array4[2] = surr1Points[2, 2];
			double num = Arcs.angleFromTwoPoints(pointA, array4, true, array2);
			double[] array5 = new double[3];
			array5[1] = surr2Points[1, 1];
			array5[2] = surr2Points[1, 2];
			double[] pointA2 = array5;
			double[] array6 = new double[3];
			array6[1] = surr2Points[2, 1];
			array6[2] = surr2Points[2, 2];
			double num2 = Arcs.angleFromTwoPoints(pointA2, array6, true, array2);
			return Arcs.diffBetweenTwoAngles(num, num2);
		}
		/// <summary>
		/// Handles surrounding lines that cross at a marked angle, and returns the same [status,
		/// angle] triple as surrParallelCorrection. It tries the axis-aligned shortcut first, then
		/// a 20..160 band for the angle between the lines, and finally a second look at angles of
		/// 270 or more.
		/// </summary>
		public static double[] surrPerpendicularCorrection(double[] curArc, string[] surrLine1, string[] surrLine2, int lastTempVar)
		{
			double num = curArc[5];
			// clockwise_angle is the flipped angle. array3 is the original arc's third point, and
			// array7 (below) is the third point of the flipped copy.
			double clockwise_angle = Arcs.inversing_clockwise(num);
			double[,] array = Arcs.threePointsArc00(curArc, lastTempVar);
			double[] array2 = new double[3];
			array2[1] = array[3, 1];
			array2[2] = array[3, 2];
			double[] array3 = array2;
			double[] array4 = new double[6];
			array4[1] = curArc[1];
			array4[2] = curArc[2];
			array4[3] = curArc[3];
			array4[4] = curArc[4];
			array4[5] = clockwise_angle;
			double[] curArc2 = array4;
			double[,] array5 = Arcs.threePointsArc00(curArc2, lastTempVar);
			double[] array6 = new double[3];
			array6[1] = array5[3, 1];
			array6[2] = array5[3, 2];
			double[] array7 = array6;
			string[] array8 = new string[3];
			array8[1] = Functions.convertDoubleToString(array[1, 1]) + "," + Functions.convertDoubleToString(array[1, 2]);
			array8[2] = Functions.convertDoubleToString(array[2, 1]) + "," + Functions.convertDoubleToString(array[2, 2]);
			double[] array9 = Functions.valsInStraightString(surrLine1[1]);
			double[] array10 = Functions.valsInStraightString(surrLine1[2]);
			double[] array11 = Functions.valsInStraightString(surrLine2[1]);
			double[] array12 = Functions.valsInStraightString(surrLine2[2]);
			// Both line directions are measured from the chord's midpoint. Their difference num2
			// is only used through the ranges 20..160, 95 and up, and 65..115.
			double[] array13 = Functions.middlePointLine(array8);
			double a = Arcs.angleFromTwoPoints(array9, array10, true, array13);
			double a2 = Arcs.angleFromTwoPoints(array11, array12, true, array13);
			double num2 = Arcs.diffBetweenTwoAngles(a, a2);
			double num3 = 20.0;
			double num4 = 160.0;
			// A nonzero angle from the shortcut means it decided, and that result is returned
			// unchanged.
			double[] array14 = verticalHorizontalCorrection(curArc, array3, array9, array10, array11, array12, array8, lastTempVar);
			if (array14[1] != 0.0)
			{
				return array14;
			}
			// The band 20..160 leaves out near-parallel and near-opposite pairs, which
			// surrParallelCorrection covers.
			if (num2 >= num3 && num2 <= num4)
			{
				// This path runs when both lines' far ends lie on the same side of the chord.
				if (Straights.twoPointsSameSideLine(array10, array12, array8, lastTempVar))
				{
					// The original third point also lies on the far ends' side, which favours
					// flipping.
					if (Straights.twoPointsSameSideLine(array3, array10, array8, lastTempVar))
					{
						if (Math.Abs(clockwise_angle) >= 180.0)
						{
							string[] point = 
							{
								null,
								Functions.convertDoubleToString(array3[1]) + "," + Functions.convertDoubleToString(array3[2]),
								Functions.convertDoubleToString(array12[1]) + "," + Functions.convertDoubleToString(array12[2])
							};
							if (Straights.twoPointsSameSideLine(array3, array12, array8, lastTempVar) || Cuts.projectionCutbyLineProjection(point, array8))
							{
								point = new string[]
								{
									null,
									Functions.convertDoubleToString(array7[1]) + "," + Functions.convertDoubleToString(array7[2]),
									Functions.convertDoubleToString(array10[1]) + "," + Functions.convertDoubleToString(array10[2])
								};
								if (!Straights.twoPointsSameSideLine(array7, array10, array8, lastTempVar) || Cuts.projectionCutbyLineProjection(point, array8))
								{
									point = new string[]
									{
										null,
										Functions.convertDoubleToString(array7[1]) + "," + Functions.convertDoubleToString(array7[2]),
										Functions.convertDoubleToString(array12[1]) + "," + Functions.convertDoubleToString(array12[2])
									};
									if (!Straights.twoPointsSameSideLine(array7, array12, array8, lastTempVar) || Cuts.projectionCutbyLineProjection(point, array8))
									{
										num = clockwise_angle;
									}
								}
							}
						}
						else
						{
							// A flipped magnitude below 180 is accepted without further checks.
							num = clockwise_angle;
						}
					}
				}
				else if (Math.Abs(clockwise_angle) < Math.Abs(num))
				{
					num = clockwise_angle;
				}
				// Status 1 is set even when num stayed unchanged, so any pair inside the band
				// counts as decided.
				array14[0] = 1.0;
				array14[1] = num;
			}
			// This reconsiders a decided angle of 270 or more when the lines differ by 95 or more.
			if (array14[0] == 1.0 && Math.Abs(num2) >= 95.0 && Math.Abs(array14[1]) >= 270.0)
			{
				bool flag = false;
				// Since num2 is already at least 95, this band is really 95..115. For example,
				// num2 = 100 uses the convergence test with num2, while 130 goes to the radius
				// test.
				if (Math.Abs(num2) >= 65.0 && Math.Abs(num2) <= 115.0)
				{
					if (Straights.twoLinesConverge(array9, array11, array10, array12, num2, false) == 1)
					{
						flag = true;
					}
				}
				else
				{
					// The average radius depends on the current view: TOP by default, FRONT for
					// back or front, LEFT for left or right. arcsInBundles_straights sets the view
					// type before this point.
					double num5 = XML.XMLObjects.Main.curFile_XML.averRadius_TOP;
					if (Start.curItem_Global.viewType == Variables.viewType.back || Start.curItem_Global.viewType == Variables.viewType.front)
					{
						num5 = XML.XMLObjects.Main.curFile_XML.averRadius_FRONT;
					}
					else if (Start.curItem_Global.viewType == Variables.viewType.left || Start.curItem_Global.viewType == Variables.viewType.right)
					{
						num5 = XML.XMLObjects.Main.curFile_XML.averRadius_LEFT;
					}
					// The arc must be at least 1.3 times the average radius; with an average of 10
					// it needs a radius of 13 or more.
					if (curArc[3] >= 1.3 * num5 && Straights.twoLinesConverge(array9, array11, array10, array12, num2, true) == 1)
					{
						// This writes the decided angle into the caller's arc array, so the
						// recomputed points reflect it. The caller's array keeps this value.
						curArc[5] = num;
						array = Arcs.threePointsArc00(curArc, lastTempVar);
						double[] array15 = new double[3];
						array15[1] = array[3, 1];
						array15[2] = array[3, 2];
						double[] array16 = array15;
						double[] array17 = new double[3];
						array17[1] = curArc[1];
						array17[2] = curArc[2];
						// flag is set when the new third point lies on the centre's side of the
						// chord.
						if (Straights.twoPointsSameSideLine(array16, array17, array8, lastTempVar))
						{
							flag = true;
						}
					}
				}
				if (flag)
				{
					array14[0] = 1.0;
					// Flips the decided angle once more.
					array14[1] = Arcs.inversing_clockwise(array14[1]);
				}
			}
			return array14;
		}
		/// <summary>
		/// Returns [1, flipped angle] when exactly one surrounding line is axis-aligned and
		/// flipping moves the third point off that line's far-end side. Otherwise it returns all
		/// zeros, which surrPerpendicularCorrection reads as "continue".
		/// </summary>
		private static double[] verticalHorizontalCorrection(double[] curArc, double[] vertex, double[] cut1, double[] other1, double[] cut2, double[] other2, string[] dividingLine, int lastTempVar)
		{
			double[] result = new double[3];
			double[] array = new double[6];
			array[1] = curArc[1];
			array[2] = curArc[2];
			array[3] = curArc[3];
			array[4] = curArc[4];
			array[5] = Arcs.inversing_clockwise(curArc[5]);
			double[] invertedArc = array;
			double[,] invertedPoints = Arcs.threePointsArc00(invertedArc, lastTempVar);
			// num3 is the slope of the segment joining the two lines' start points, in degrees
			// from 0 to 90. It is set to 90 when dx is 0, which also avoids dividing by zero. For
			// example, (0,0) to (1,10) gives atan(10) ≈ 84.3, which takes the near-vertical
			// branch.
			double num = Math.Abs(cut1[1] - cut2[1]);
			double num2 = Math.Abs(cut1[2] - cut2[2]);
			double num3 = 90.0;
			if (num > 0.0)
			{
				num3 = Math.Abs(180.0 * Math.Atan(num2 / num) / 3.141592653589793);
			}
			double num4 = Math.Abs(cut1[1] - other1[1]);
			double num5 = Math.Abs(cut1[2] - other1[2]);
			double num6 = 90.0;
			if (num4 > 0.0)
			{
				num6 = Math.Abs(180.0 * Math.Atan(num5 / num4) / 3.141592653589793);
			}
			double num7 = Math.Abs(cut2[1] - other2[1]);
			double num8 = Math.Abs(cut2[2] - other2[2]);
			double num9 = 90.0;
			if (num7 > 0.0)
			{
				num9 = Math.Abs(180.0 * Math.Atan(num8 / num7) / 3.141592653589793);
			}
			// When the joining segment is near vertical, the method looks for exactly one
			// surrounding line near horizontal, as judged by comparingSimilarVals at 0.985.
			if (num3 >= 80.0)
			{
				if (Functions.comparingSimilarVals(num6, 0.0, 0.985) && !Functions.comparingSimilarVals(num9, 0.0, 0.985))
				{
					// The current third point must lie on the far end's side of the dividing line
					// while the flipped copy's third point does not.
					if (Straights.twoPointsSameSideLine(vertex, other1, dividingLine, lastTempVar))
					{
						double[] array2 = new double[3];
						array2[1] = invertedPoints[3, 1];
						array2[2] = invertedPoints[3, 2];
						double[] point = array2;
						if (!Straights.twoPointsSameSideLine(point, other1, dividingLine, lastTempVar))
						{
							result[0] = 1.0;
							result[1] = invertedArc[5];
						}
					}
				}
				else if (Functions.comparingSimilarVals(num9, 0.0, 0.985) && !Functions.comparingSimilarVals(num6, 0.0, 0.985) && Straights.twoPointsSameSideLine(vertex, other2, dividingLine, lastTempVar))
				{
					double[] array4 = new double[3];
					array4[1] = invertedPoints[3, 1];
					array4[2] = invertedPoints[3, 2];
					double[] point2 = array4;
					if (!Straights.twoPointsSameSideLine(point2, other2, dividingLine, lastTempVar))
					{
						result[0] = 1.0;
						result[1] = invertedArc[5];
					}
				}
			}
			else if (num3 <= 40.0)
			{
				if (Functions.comparingSimilarVals(num6, 90.0, 0.985) && !Functions.comparingSimilarVals(num9, 90.0, 0.985))
				{
					if (Straights.twoPointsSameSideLine(vertex, other1, dividingLine, lastTempVar))
					{
						double[] array5 = new double[3];
						array5[1] = invertedPoints[3, 1];
						array5[2] = invertedPoints[3, 2];
						double[] point3 = array5;
						if (!Straights.twoPointsSameSideLine(point3, other1, dividingLine, lastTempVar))
						{
							result[0] = 1.0;
							result[1] = invertedArc[5];
						}
					}
				}
				else if (Functions.comparingSimilarVals(num9, 90.0, 0.985) && !Functions.comparingSimilarVals(num6, 90.0, 0.985) && Straights.twoPointsSameSideLine(vertex, other2, dividingLine, lastTempVar))
				{
					double[] array8 = new double[3];
					array8[1] = invertedPoints[3, 1];
					array8[2] = invertedPoints[3, 2];
					double[] point4 = array8;
					if (!Straights.twoPointsSameSideLine(point4, other2, dividingLine, lastTempVar))
					{
						result[0] = 1.0;
						result[1] = invertedArc[5];
					}
				}
			}
			return result;
		}
		/// <summary>
		/// Returns the chosen included angle for one arc of a temp object. The arc is copied into a
		/// local array, so tempObject itself is not updated here.
		/// </summary>
		public static double arcsInBundles(int curTempVar, int curArcIndex, int incAngleOrientation, int containterTempVar, bool standardCorrection, int lastTempVar)
		{
			double[] array = new double[6];
			array[1] = XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[curArcIndex, 1];
			array[2] = XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[curArcIndex, 2];
			array[3] = XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[curArcIndex, 3];
			array[4] = XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[curArcIndex, 4];
			array[5] = XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[curArcIndex, 5];
			double[] array2 = array;
			double num = array2[5];
			// Rows 1 and 2 are the two surrounding elements, with the type tag in column 0. Row
			// 0's column 0 is also tested below.
			string[,] array3 = Arcs.surroundingLinesForArc(curTempVar, curArcIndex);
			string[] array4 = new string[3];
			array4[0] = array3[1, 0];
			array4[1] = array3[1, 1];
			array4[2] = array3[1, 2];
			string[] array5 = array4;
			string[] array6 = new string[3];
			array6[0] = array3[2, 0];
			array6[1] = array3[2, 1];
			array6[2] = array3[2, 2];
			string[] array7 = array6;
			double[] array8 = new double[6];
			array8[1] = array2[1];
			array8[2] = array2[2];
			array8[3] = array2[3];
			array8[4] = array2[4];
			array8[5] = Arcs.inversing_clockwise(array2[5]);
			double[] curArc = array8;
			// The flipped angle is returned when its magnitude is 225 or less, the original
			// crosses a surrounding element and the flipped copy does not.
			if (Math.Abs(curArc[5]) <= 225.0 && checkAngleCutsSurr(array2, curArcIndex, curTempVar, Start.curItem_Global.curTempInts[1], Start.curItem_Global.curTempInts[2], array3, lastTempVar) && !checkAngleCutsSurr(curArc, curArcIndex, curTempVar, Start.curItem_Global.curTempInts[1], Start.curItem_Global.curTempInts[2], array3, lastTempVar))
			{
				return curArc[5];
			}
			// If the flipped copy crosses a surrounding element, the original is returned, whether
			// or not the original crosses too.
			if (checkAngleCutsSurr(curArc, curArcIndex, curTempVar, Start.curItem_Global.curTempInts[1], Start.curItem_Global.curTempInts[2], array3, lastTempVar))
			{
				return num;
			}
			double[] array9 = null;
			double[] array10 = null;
			// A "3" tag is handled as an arc. Its data is read from arcCircle_vals at the index in
			// curTempInts[1] (curTempInts[2] for the second element).
			if (array5[0] == "3")
			{
				array9 = new double[6];
				array9[1] = XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[Start.curItem_Global.curTempInts[1], 1];
				array9[2] = XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[Start.curItem_Global.curTempInts[1], 2];
				array9[3] = XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[Start.curItem_Global.curTempInts[1], 3];
				array9[4] = XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[Start.curItem_Global.curTempInts[1], 4];
				array9[5] = XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[Start.curItem_Global.curTempInts[1], 5];
				// The same centre and radius at 0.985 means the same circle. That element is
				// dropped, and if either orientation has a magnitude of 225 or more, the other one
				// is returned.
				if (Functions.comparingSimilarVals(array2[1], array9[1], 0.985) && Functions.comparingSimilarVals(array2[2], array9[2], 0.985) && Functions.comparingSimilarVals(array2[3], array9[3], 0.985))
				{
					array5 = null;
					array9 = null;
					if (Math.Abs(array2[5]) >= 225.0)
					{
						return curArc[5];
					}
					if (Math.Abs(curArc[5]) >= 225.0)
					{
						return array2[5];
					}
				}
			}
			if (array7[0] == "3")
			{
				array10 = new double[6];
				array10[1] = XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[Start.curItem_Global.curTempInts[2], 1];
				array10[2] = XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[Start.curItem_Global.curTempInts[2], 2];
				array10[3] = XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[Start.curItem_Global.curTempInts[2], 3];
				array10[4] = XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[Start.curItem_Global.curTempInts[2], 4];
				array10[5] = XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[Start.curItem_Global.curTempInts[2], 5];
				if (Functions.comparingSimilarVals(array2[1], array10[1], 0.985) && Functions.comparingSimilarVals(array2[2], array10[2], 0.985) && Functions.comparingSimilarVals(array2[3], array10[3], 0.985))
				{
					array7 = null;
					array10 = null;
					if (Math.Abs(array2[5]) >= 225.0)
					{
						return curArc[5];
					}
					if (Math.Abs(curArc[5]) >= 225.0)
					{
						return array2[5];
					}
				}
			}
			// Reaching here with a magnitude of 225 or more means no same-circle drop happened, so
			// array9 and array10 are loaded wherever their tags are "3".
			if (Math.Abs(array2[5]) >= 225.0 || Math.Abs(curArc[5]) >= 225.0)
			{
				double num2 = array2[5];
				// num2 is whichever orientation has the smaller magnitude.
				if (Math.Abs(curArc[5]) < Math.Abs(num2))
				{
					num2 = curArc[5];
				}
				if (array3[1, 0] == "3" && array3[2, 0] == "3")
				{
					bool flag = true;
					// This is the one case that falls through: the main radius is larger than
					// both, the two surrounding radii are similar at 0.95, and the main radius is
					// not similar to the first at 0.6.
					if (array2[3] > array9[3] && array2[3] > array10[3] && Functions.comparingSimilarVals(array9[3], array10[3], 0.95) && !Functions.comparingSimilarVals(array2[3], array9[3], 0.6))
					{
						flag = false;
					}
					if (flag)
					{
						return num2;
					}
				}
			}
			// Straight-line handling runs when row 0 is tagged "1", or when both elements remain
			// and neither is an arc.
			if (array3[0, 0] == "1" || (array5 != null && array7 != null && !(array5[0] == "3") && !(array7[0] == "3")))
			{
				num = arcsInBundles_straights(curTempVar, curArcIndex, incAngleOrientation, containterTempVar, array2, array3, array5, array7, standardCorrection, lastTempVar, array9, array10);
			}
			else
			{
				// This path covers at least one arc neighbour, or a dropped one. Arc neighbours
				// are replaced by lines before the decision.
				int index = curArcIndex;
				int index2 = Start.curItem_Global.curTempInts[1];
				int index3 = Start.curItem_Global.curTempInts[2];
				double[] array11 = new double[6];
				array11[1] = XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[index, 1];
				array11[2] = XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[index, 2];
				array11[3] = XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[index, 3];
				array11[4] = XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[index, 4];
				array11[5] = XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[index, 5];
				double[] mainArc = array11;
				double[] array13 = null;
				double[] array14 = null;
				double[,] array15 = Arcs.threePointsArc(curTempVar, index);
				string[] array16 = new string[3];
				array16[1] = Functions.convertDoubleToString(array15[1, 1]) + "," + Functions.convertDoubleToString(array15[1, 2]);
				array16[2] = Functions.convertDoubleToString(array15[2, 1]) + "," + Functions.convertDoubleToString(array15[2, 2]);
				if (array5 != null && array5[0] == "3")
				{
					array5 = surrArcToLine(curTempVar, index2, mainArc, array5, array16, lastTempVar);
				}
				if (array7 != null && array7[0] == "3")
				{
					array7 = surrArcToLine(curTempVar, index3, mainArc, array7, array16, lastTempVar);
				}
				bool flag2 = false;
				if (array13 != null && array14 != null)
				{
					if (Math.Abs(mainArc[5]) + Math.Abs(array13[5]) + Math.Abs(array14[5]) <= 300.0 && Math.Abs(array13[5]) < 180.0 && Math.Abs(array14[5]) <= 180.0)
					{
						flag2 = true;
					}
				}
				else
				{
					flag2 = true;
				}
				flag2 = true;
				if (flag2)
				{
					// With a single remaining neighbour, the one-line rule is used. With two, the
					// straight-line handling runs with standardCorrection set to true.
					if (array5 == null || array7 == null)
					{
						num = incAngleImprovements_1SurrLine(curTempVar, index, mainArc, array5, array7, lastTempVar);
					}
					else
					{
						num = arcsInBundles_straights(curTempVar, curArcIndex, incAngleOrientation, containterTempVar, array2, array3, array5, array7, true, lastTempVar, array9, array10);
					}
				}
				else
				{
					num = incAngleImprovements_3Arcs(curTempVar, index, mainArc, index2, array13, index3, array14, lastTempVar);
				}
			}
			// A result above 180 is checked with arcCoordsRepeated. A count of 2 or more flips it.
			// array2 is only the local copy.
			if (Math.Abs(num) > 180.0)
			{
				array2[5] = num;
				int num3 = Functions.arcCoordsRepeated(array2, curArcIndex, XML.XMLObjects.Main.tempObject[curTempVar].globalIndex, XML.XMLObjects.Main.tempObject[curTempVar].viewType, lastTempVar);
				if (num3 >= 2)
				{
					num = Arcs.inversing_clockwise(num);
				}
			}
			return num;
		}
		/// <summary>
		/// Reloads the surrounding arc and returns the replacement line that
		/// Arcs.improvedSurrArcToLine builds from it and the original tagged entry.
		/// </summary>
		private static string[] surrArcToLine(int curTempVar, int surrIndex, double[] mainArc, string[] origConvertedLine, string[] dividingLine, int lastTempVar)
		{
			double[] array = new double[6];
			array[1] = XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[surrIndex, 1];
			array[2] = XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[surrIndex, 2];
			array[3] = XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[surrIndex, 3];
			array[4] = XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[surrIndex, 4];
			array[5] = XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[surrIndex, 5];
			double[] curArc = array;
			string[] array2 = Arcs.improvedSurrArcToLine(curArc, origConvertedLine);
			return array2;
		}
		/// <summary>
		/// Chooses the angle from two surrounding lines. It goes through an in-line test, then the
		/// parallel, perpendicular and two-line tests, each falling to the next while the status
		/// stays 0.
		/// </summary>
		private static double arcsInBundles_straights(int curTempVar, int curArcIndex, int incAngleOrientation, int containterTempVar, double[] curArc, string[,] surrLines, string[] surrLine1, string[] surrLine2, bool standardCorrection, int lastTempVar, double[] surrArc1, double[] surrArc2)
		{
			double clockwise_angle = curArc[5];
			// Sets the global view type. surrPerpendicularCorrection reads it to pick the average
			// radius, so this step must run first.
			Start.curItem_Global.viewType = XML.XMLObjects.Main.tempObject[curTempVar].viewType;
			// A line whose first point is null counts as missing.
			if (surrLine1 != null && surrLine1[1] == null)
			{
				surrLine1 = null;
			}
			if (surrLine2 != null && surrLine2[1] == null)
			{
				surrLine2 = null;
			}
			bool flag = false;
			if (surrLine1 == null && surrLine2 == null)
			{
				return clockwise_angle;
			}
			if (surrLine1 == null || surrLine2 == null)
			{
				return incAngleImprovements_1SurrLine(curTempVar, curArcIndex, curArc, surrLine1, surrLine2, lastTempVar);
			}
			// Row 0 tagged "1" with a first neighbour that is not an arc moves the in-line test
			// onto the containing object.
			if (surrLines[0, 0] == "1" && surrLines[1, 0] != "3")
			{
				if (containterTempVar > 0)
				{
					// curArcIndex is then used against the container's arc table.
					curTempVar = containterTempVar;
					flag = true;
				}
				else
				{
					int globalIndex = XML.XMLObjects.Main.tempObject[curTempVar].globalIndex;
					// objectContainingIt00 is indexed by global index; a value above 0 names a
					// containing object.
					int num = GartaTia.FinalCorrections.Main.objectContainingIt00[globalIndex];
					if (num > 0)
					{
						// The container is loaded into the next temp slot. lastTempVar is passed
						// by value, so the caller's counter does not change.
						lastTempVar++;
						curTempVar = lastTempVar;
						XML.XMLObjects.Functions.fromObjectToValues(num, false, lastTempVar);
						XML.Running.Current_OBJECT.restart(num);
						flag = true;
					}
				}
			}
			// Copies the type tags into the caller's line arrays.
			surrLine1[0] = surrLines[1, 0];
			surrLine2[0] = surrLines[2, 0];
			if (!flag)
			{
				// Lines in nearly the same direction (0.99) go to the in-line test.
				flag = Straights.twoLinesInSameDirection(surrLine1, surrLine2, 0.99);
			}
			if (flag)
			{
				clockwise_angle = incAngleImprovements_INLINE(curTempVar, curArcIndex, incAngleOrientation, lastTempVar);
			}
			else
			{
				double[] array = Functions.valsInStraightString(surrLine1[1]);
				double[] array2 = Functions.valsInStraightString(surrLine1[2]);
				double[] array3 = Functions.valsInStraightString(surrLine2[1]);
				double[] array4 = Functions.valsInStraightString(surrLine2[2]);
				// The dividing line joins the two lines' start points.
				string[] array5 = new string[3];
				array5[1] = Functions.convertDoubleToString(array[1]) + "," + Functions.convertDoubleToString(array[2]);
				array5[2] = Functions.convertDoubleToString(array3[1]) + "," + Functions.convertDoubleToString(array3[2]);
				double[,] array6 = new double[3, 3];
				array6[1, 1] = array[1];
				array6[1, 2] = array[2];
				array6[2, 1] = array2[1];
				array6[2, 2] = array2[2];
				double[,] array7 = new double[3, 3];
				array7[1, 1] = array3[1];
				array7[1, 2] = array3[2];
				array7[2, 1] = array4[1];
				array7[2, 2] = array4[2];
				double num2 = varAngleEndsArc(array5, array6, array7, false);
				double[] array8 = new double[3];
				// An angle difference under 30 or close to 180 counts as parallel.
				if (Math.Abs(num2) < 30.0 || Functions.comparingSimilarVals(num2, 180.0, 0.985))
				{
					array8 = surrParallelCorrection(curArc, surrLine1, surrLine2, num2, lastTempVar);
					// After a rejection, the looser same-direction check (0.75) sends the arc to
					// the in-line test. Otherwise status 0 passes it on to the perpendicular test.
					if (array8[0] == -1.0)
					{
						if (Straights.twoLinesInSameDirection(surrLine1, surrLine2, 0.75))
						{
							return incAngleImprovements_INLINE(curTempVar, curArcIndex, incAngleOrientation, lastTempVar);
						}
						array8[0] = 0.0;
					}
				}
				// Status is also 0 when the parallel test was not tried, because a fresh double[3]
				// starts at zero.
				if (array8[0] == 0.0)
				{
					array8 = surrPerpendicularCorrection(curArc, surrLine1, surrLine2, lastTempVar);
					if (array8[0] == 0.0)
					{
						// Last resort: the angles come from both lines and the chord's end points.
						// The result is used only if it is under 270 and not near 180; otherwise
						// the original angle stays.
						double[,] array9 = Arcs.threePointsArc00(curArc, lastTempVar);
						double[] array10 = new double[3];
						array10[1] = array9[1, 1];
						array10[2] = array9[1, 2];
						double[] base_POINT_A = array10;
						double[] array11 = new double[3];
						array11[1] = array9[2, 1];
						array11[2] = array9[2, 2];
						double[] base_POINT_B = array11;
						double[] array12 = STEP.Bundles.ArcsBundlesNew.Calcs_arcs_STEP.calculateArcAnglesTwoLines00(curArc, base_POINT_A, base_POINT_B, surrLine1, surrLine2);
						if (Math.Abs(array12[2]) < 270.0 && !Functions.comparingSimilarVals(Math.Abs(array12[2]), 180.0, 0.985))
						{
							clockwise_angle = array12[2];
						}
					}
					else if (Math.Abs(array8[1]) > 225.0)
					{
						// A perpendicular result above 225 is taken only when both neighbour arcs
						// were loaded with nonzero radii and the main arc is larger than each and
						// not similar to either at 0.6. Otherwise the original stays.
						if (surrArc1 != null && surrArc2 != null && surrArc1[3] != 0.0 && surrArc2[3] != 0.0 && curArc[3] > surrArc1[3] && curArc[3] > surrArc2[3] && !Functions.comparingSimilarVals(curArc[3], surrArc1[3], 0.6) && !Functions.comparingSimilarVals(curArc[3], surrArc2[3], 0.6))
						{
							clockwise_angle = array8[1];
						}
					}
					else
					{
						// A perpendicular result of 225 or less is accepted.
						clockwise_angle = array8[1];
					}
				}
				else
				{
					// A decision from the parallel test is used.
					clockwise_angle = array8[1];
				}
			}
			return clockwise_angle;
		}
		/// <summary>
		/// Uses a single neighbour line: it finds the line's far end, the one not shared with the
		/// arc, and flips the angle when the arc's third point lies on that far end's side of the
		/// chord.
		/// </summary>
		private static double incAngleImprovements_1SurrLine(int curTempVar, int main0, double[] mainArc, string[] surrLine1, string[] surrLine2, int lastTempVar)
		{
			double num = mainArc[5];
			double[,] array = Arcs.threePointsArc(curTempVar, main0);
			double[] array2 = new double[3];
			string[] array3 = new string[3];
			if (surrLine1 == null && surrLine2 == null)
			{
				return num;
			}
			// Takes whichever line is present, with slot 0 left empty.
			if (surrLine1 == null)
			{
				array3 = new string[]
				{
					"",
					surrLine2[1],
					surrLine2[2]
				};
			}
			else if (surrLine2 == null)
			{
				array3 = new string[]
				{
					"",
					surrLine1[1],
					surrLine1[2]
				};
			}
			double[] array4 = Functions.valsInStraightString(array3[1]);
			double[] array5 = Functions.valsInStraightString(array3[2]);
			// If the line's start point matches either arc end point at 0.99, the far end is the
			// line's end point. If instead its end point matches, the far end is the start point.
			if ((Functions.comparingSimilarVals(array4[1], array[1, 1], 0.99) && Functions.comparingSimilarVals(array4[2], array[1, 2], 0.99)) || (Functions.comparingSimilarVals(array4[1], array[2, 1], 0.99) && Functions.comparingSimilarVals(array4[2], array[2, 2], 0.99)))
			{
				array2 = new double[]
				{
					0.0,
					array5[1],
					array5[2]
				};
			}
			else if ((Functions.comparingSimilarVals(array5[1], array[1, 1], 0.99) && Functions.comparingSimilarVals(array5[2], array[1, 2], 0.99)) || (Functions.comparingSimilarVals(array5[1], array[2, 1], 0.99) && Functions.comparingSimilarVals(array5[2], array[2, 2], 0.99)))
			{
				array2 = new double[]
				{
					0.0,
					array4[1],
					array4[2]
				};
			}
			string[] dividingLine = new string[]
			{
				null,
				Functions.convertDoubleToString(array[1, 1]) + "," + Functions.convertDoubleToString(array[1, 2]),
				Functions.convertDoubleToString(array[2, 1]) + "," + Functions.convertDoubleToString(array[2, 2])
			};
			double[] array6 = new double[3];
			array6[1] = array[3, 1];
			array6[2] = array[3, 2];
			double[] point = array6;
			// The angle is flipped so that the third point ends up away from the neighbour's far
			// end.
			if (Straights.twoPointsSameSideLine(point, array2, dividingLine, lastTempVar))
			{
				num = Arcs.inversing_clockwise(num);
			}
			return num;
		}
		/// <summary>
		/// The in-line test. It prefers an orientation that crosses no other element when the arc's
		/// circle is as wide or tall as the object. Otherwise incAngleOrientation picks between
		/// inside and outside.
		/// </summary>
		private static double incAngleImprovements_INLINE(int curTempVar, int curIndex, int incAngleOrientation, int lastTempVar)
		{
			double[] array = new double[6];
			array[1] = XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[curIndex, 1];
			array[2] = XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[curIndex, 2];
			array[3] = XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[curIndex, 3];
			array[4] = XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[curIndex, 4];
			array[5] = XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[curIndex, 5];
			double[] array2 = array;
			double clockwise_angle = array2[5];
			double num = Arcs.inversing_clockwise(clockwise_angle);
			double[] array3 = new double[6];
			array3[1] = array2[1];
			array3[2] = array2[2];
			array3[3] = array2[3];
			array3[4] = array2[4];
			array3[5] = num;
			double[] curArc00 = array3;
			double[,] array4 = Arcs.threePointsArc00(array2, lastTempVar);
			double[] array5 = new double[3];
			array5[1] = array4[3, 1];
			array5[2] = array4[3, 2];
			double[] point = array5;
			// Slots [1],[2] and [3],[4] are the two ranges of the circle's extent. They are
			// compared with the same ranges of the object's maxMin.
			double[] array6 = Functions.maxMinArray_CIRCLE(array2);
			double num2 = Math.Abs(array6[2] - array6[1]);
			double num3 = Math.Abs(array6[4] - array6[3]);
			double num4 = Math.Abs(XML.XMLObjects.Main.tempObject[curTempVar].maxMin[2] - XML.XMLObjects.Main.tempObject[curTempVar].maxMin[1]);
			double num5 = Math.Abs(XML.XMLObjects.Main.tempObject[curTempVar].maxMin[4] - XML.XMLObjects.Main.tempObject[curTempVar].maxMin[3]);
			bool flag = false;
			// The circle matches or exceeds the object's width, or is similar to it at 0.45; the
			// height is tested next.
			if (num2 >= num4 || Functions.comparingSimilarVals(num2, num4, 0.45))
			{
				flag = true;
			}
			else if (num3 >= num5 || Functions.comparingSimilarVals(num3, num5, 0.45))
			{
				flag = true;
			}
			// The flipped angle is returned when the original crosses another element and the
			// flipped copy does not.
			if (flag && checkArcCutsOtherElement(curTempVar, array2, array4, lastTempVar))
			{
				double[,] array7 = Arcs.threePointsArc00(curArc00, lastTempVar);
				if (!checkArcCutsOtherElement(curTempVar, curArc00, array7, lastTempVar))
				{
					return num;
				}
			}
			// With orientation 2, the angle is flipped when the original third point lies inside
			// the object. With any other value, it is flipped when that point lies outside.
			if (incAngleOrientation == 2)
			{
				if (Containing.pointContainedByObject(point, curTempVar, curIndex, Variables.XMLObjectType1.arc, lastTempVar))
				{
					clockwise_angle = num;
				}
			}
			else if (!Containing.pointContainedByObject(point, curTempVar, curIndex, Variables.XMLObjectType1.arc, lastTempVar))
			{
				clockwise_angle = num;
			}
			return clockwise_angle;
		}
		/// <summary>
		/// Approximates the arc by two segments, each running from an end point to the third point.
		/// It returns true as soon as either segment crosses a surrounding element, a neighbour
		/// line's end lies on the arc, or the circle meets a neighbour line at a point within the
		/// arc.
		/// </summary>
		private static bool checkAngleCutsSurr(double[] mainArc, int mainIndex, int curTempVar, int surr1, int surr2, string[,] surrLines, int lastTempVar)
		{
			bool result = false;
			double[,] array = Arcs.threePointsArc00(mainArc, lastTempVar);
			string[,] array2 = new string[3, 3];
			array2[1, 1] = Functions.convertDoubleToString(array[1, 1]) + "," + Functions.convertDoubleToString(array[1, 2]);
			array2[1, 2] = Functions.convertDoubleToString(array[3, 1]) + "," + Functions.convertDoubleToString(array[3, 2]);
			array2[2, 1] = Functions.convertDoubleToString(array[2, 1]) + "," + Functions.convertDoubleToString(array[2, 2]);
			array2[2, 2] = Functions.convertDoubleToString(array[3, 1]) + "," + Functions.convertDoubleToString(array[3, 2]);
			string[,] arcStraight_vals = XML.XMLObjects.Main.tempObject[curTempVar].arcStraight_vals;
			int arcStraight_count = XML.XMLObjects.Main.tempObject[curTempVar].arcStraight_count;
			int num = 0;
			do
			{
				num++;
				string[] array3 = new string[]
				{
					"",
					array2[num, 1],
					array2[num, 2]
				};
				if (Straights.straightIsValid(array3))
				{
					int num2 = 0;
					do
					{
						num2++;
						string[] array4 = new string[]
						{
							surrLines[num2, 0],
							surrLines[num2, 1],
							surrLines[num2, 2]
						};
						if (Straights.straightIsValid(array4))
						{
							// For an arc neighbour, the index comes from surr1 while testing the
							// first segment and from surr2 while testing the second.
							int num3 = surr1;
							if (num == 2)
							{
								num3 = surr2;
							}
							if (array4[0] == "3")
							{
								// Arcs with zero radius or zero angle are skipped. Otherwise the
								// neighbour arc is tested through its own two half-segments.
								if (XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[num3, 3] != 0.0 && Math.Abs(XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[num3, 5]) != 0.0)
								{
									double[,] array5 = Arcs.threePointsArc(curTempVar, num3);
									array4[1] = Functions.convertDoubleToString(array5[1, 1]) + "," + Functions.convertDoubleToString(array5[1, 2]);
									array4[2] = Functions.convertDoubleToString(array5[3, 1]) + "," + Functions.convertDoubleToString(array5[3, 2]);
									string[] array6 = new string[]
									{
										null,
										Functions.convertDoubleToString(array5[2, 1]) + "," + Functions.convertDoubleToString(array5[2, 2]),
										Functions.convertDoubleToString(array5[3, 1]) + "," + Functions.convertDoubleToString(array5[3, 2])
									};
									if (Straights.straightIsValid(array4) && Functions.twoLinesAreCutting(array3, array4, lastTempVar))
									{
										return true;
									}
									if (Straights.straightIsValid(array6) && Functions.twoLinesAreCutting(array3, array6, lastTempVar))
									{
										return true;
									}
								}
							}
							else
							{
								// A plain line is first tested for a direct crossing.
								if (Functions.twoLinesAreCutting(array3, array4, lastTempVar))
								{
									return true;
								}
								// Each end of the line is checked, except those matching the arc's
								// end points at 0.99, since a shared joint is not a cut. An end
								// whose distance from the centre is similar to the radius at 0.985
								// and that lies within the arc counts as a cut.
								int num4 = 0;
								do
								{
									num4++;
									double[] array7 = Functions.valsInStraightString(array4[num4]);
									bool flag = true;
									if (Functions.comparingSimilarVals(array7[1], array[1, 1], 0.99) && Functions.comparingSimilarVals(array7[2], array[1, 2], 0.99))
									{
										flag = false;
									}
									else if (Functions.comparingSimilarVals(array7[1], array[2, 1], 0.99) && Functions.comparingSimilarVals(array7[2], array[2, 2], 0.99))
									{
										flag = false;
									}
									if (flag)
									{
										double num5 = Math.Abs(mainArc[1] - array7[1]);
										double num6 = Math.Abs(mainArc[2] - array7[2]);
										double num7 = Math.Pow(Math.Pow(num5, 2.0) + Math.Pow(num6, 2.0), 0.5);
										if (Functions.comparingSimilarVals(num7, mainArc[3], 0.985) && Arcs.pointInArc(mainArc, array7, lastTempVar))
										{
											return true;
										}
									}
								}
								while (num4 < 2);
								// [0,0] holds the intersection count, and rows 1 and 2 hold the
								// points.
								double[,] array8 = Cuts.circleLineIntersection(array4, mainArc);
								if (array8[0, 0] > 0.0)
								{
									double[] array9 = new double[3];
									array9[1] = array8[1, 1];
									array9[2] = array8[1, 2];
									double[] array10 = array9;
									double[] array11 = new double[3];
									array11[1] = array8[2, 1];
									array11[2] = array8[2, 2];
									double[] array12 = array11;
									bool flag2 = true;
									bool flag3 = true;
									// An intersection point counts only if it lies on the segment
									// (0.999) and is not one of the arc's end points.
									if (!Straights.pointBelongsToStraight(array4, array10, 0.999))
									{
										flag2 = false;
									}
									if (flag2)
									{
										if (Functions.comparingSimilarVals(array10[1], array[1, 1], 0.99) && Functions.comparingSimilarVals(array10[2], array[1, 2], 0.99))
										{
											flag2 = false;
										}
										else if (Functions.comparingSimilarVals(array10[1], array[2, 1], 0.99) && Functions.comparingSimilarVals(array10[2], array[2, 2], 0.99))
										{
											flag2 = false;
										}
									}
									if (!Straights.pointBelongsToStraight(array4, array12, 0.999))
									{
										flag3 = false;
									}
									if (flag3)
									{
										if (Functions.comparingSimilarVals(array12[1], array[1, 1], 0.99) && Functions.comparingSimilarVals(array12[2], array[1, 2], 0.99))
										{
											flag3 = false;
										}
										else if (Functions.comparingSimilarVals(array12[1], array[2, 1], 0.99) && Functions.comparingSimilarVals(array12[2], array[2, 2], 0.99))
										{
											flag3 = false;
										}
									}
									// When both points were rejected but coincide (a tangent
									// touch), each point is re-admitted if it differs from both
									// arc end points at the stricter 0.9999.
									if (!flag2 && !flag3 && Functions.comparingSimilarVals(array10[1], array12[1], 0.985) && Functions.comparingSimilarVals(array10[2], array12[2], 0.985))
									{
										if (!Functions.comparingSimilarVals(array12[1], array[1, 1], 0.9999) || !Functions.comparingSimilarVals(array12[2], array[1, 2], 0.9999))
										{
											if (!Functions.comparingSimilarVals(array12[1], array[2, 1], 0.9999) || !Functions.comparingSimilarVals(array12[2], array[2, 2], 0.9999))
											{
												flag3 = true;
											}
										}
										if (!Functions.comparingSimilarVals(array10[1], array[1, 1], 0.9999) || !Functions.comparingSimilarVals(array10[2], array[1, 2], 0.9999))
										{
											if (!Functions.comparingSimilarVals(array10[1], array[2, 1], 0.9999) || !Functions.comparingSimilarVals(array10[2], array[2, 2], 0.9999))
											{
												flag2 = true;
											}
										}
									}
									if (flag2 && Arcs.pointInArc(mainArc, array10, lastTempVar))
									{
										return true;
									}
									if (flag3 && Arcs.pointInArc(mainArc, array12, lastTempVar))
									{
										return true;
									}
								}
							}
						}
					}
					while (num2 < 2);
				}
			}
			while (num < 2);
			return result;
		}
		/// <summary>
		/// Runs the same half-segment tests as checkAngleCutsSurr, but against every straight and
		/// every arc of the temp object instead of just the two neighbours.
		/// </summary>
		private static bool checkArcCutsOtherElement(int curTempVar, double[] curArc, double[,] threePoints0, int lastTempVar)
		{
			bool result = false;
			string[,] array = new string[3, 3];
			array[1, 1] = Functions.convertDoubleToString(threePoints0[1, 1]) + "," + Functions.convertDoubleToString(threePoints0[1, 2]);
			array[1, 2] = Functions.convertDoubleToString(threePoints0[3, 1]) + "," + Functions.convertDoubleToString(threePoints0[3, 2]);
			array[2, 1] = Functions.convertDoubleToString(threePoints0[2, 1]) + "," + Functions.convertDoubleToString(threePoints0[2, 2]);
			array[2, 2] = Functions.convertDoubleToString(threePoints0[3, 1]) + "," + Functions.convertDoubleToString(threePoints0[3, 2]);
			string[,] arcStraight_vals = XML.XMLObjects.Main.tempObject[curTempVar].arcStraight_vals;
			int arcStraight_count = XML.XMLObjects.Main.tempObject[curTempVar].arcStraight_count;
			int num = 0;
			do
			{
				num++;
				string[] array2 = new string[]
				{
					"",
					array[num, 1],
					array[num, 2]
				};
				if (Straights.straightIsValid(array2))
				{
					int num2 = 0;
					do
					{
						num2++;
						string[] array3 = new string[]
						{
							"",
							arcStraight_vals[num2, 1],
							arcStraight_vals[num2, 2]
						};
						if (Straights.straightIsValid(array3))
						{
							if (Functions.twoLinesAreCutting(array2, array3, lastTempVar))
							{
								return true;
							}
							int num3 = 0;
							do
							{
								num3++;
								double[] array4 = Functions.valsInStraightString(array3[num3]);
								bool flag = true;
								if (Functions.comparingSimilarVals(array4[1], threePoints0[1, 1], 0.99) && Functions.comparingSimilarVals(array4[2], threePoints0[1, 2], 0.99))
								{
									flag = false;
								}
								else if (Functions.comparingSimilarVals(array4[1], threePoints0[2, 1], 0.99) && Functions.comparingSimilarVals(array4[2], threePoints0[2, 2], 0.99))
								{
									flag = false;
								}
								if (flag)
								{
									double num4 = Math.Abs(curArc[1] - array4[1]);
									double num5 = Math.Abs(curArc[2] - array4[2]);
									double num6 = Math.Pow(Math.Pow(num4, 2.0) + Math.Pow(num5, 2.0), 0.5);
									if (Functions.comparingSimilarVals(num6, curArc[3], 0.985) && Arcs.pointInArc(curArc, array4, lastTempVar))
									{
										return true;
									}
								}
							}
							while (num3 < 2);
						}
					}
					while (num2 < arcStraight_count);
					// Each arc with nonzero radius and angle is tested through its two
					// half-segments.
					if (XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_count > 0)
					{
						num2 = 0;
						do
						{
							num2++;
							if (XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[num2, 3] != 0.0 && Math.Abs(XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[num2, 5]) != 0.0)
							{
								double[,] array5 = Arcs.threePointsArc(curTempVar, num2);
								string[] array6 = new string[]
								{
									null,
									Functions.convertDoubleToString(array5[1, 1]) + "," + Functions.convertDoubleToString(array5[1, 2]),
									Functions.convertDoubleToString(array5[3, 1]) + "," + Functions.convertDoubleToString(array5[3, 2])
								};
								string[] array7 = new string[]
								{
									null,
									Functions.convertDoubleToString(array5[2, 1]) + "," + Functions.convertDoubleToString(array5[2, 2]),
									Functions.convertDoubleToString(array5[3, 1]) + "," + Functions.convertDoubleToString(array5[3, 2])
								};
								if (Straights.straightIsValid(array6) && Functions.twoLinesAreCutting(array2, array6, lastTempVar))
								{
									return true;
								}
								if (Straights.straightIsValid(array7) && Functions.twoLinesAreCutting(array2, array7, lastTempVar))
								{
									return true;
								}
							}
						}
						while (num2 < XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_count);
					}
				}
			}
			while (num < 2);
			return result;
		}
		/// <summary>
		/// When the two neighbour radii are similar at 0.95 and differ from the main radius at
		/// 0.55, it writes flipped angles straight into tempObject and returns -1111. In every
		/// other case it returns 0 and changes nothing.
		/// </summary>
		private static double incAngleImprovements_3Arcs(int curTempVar, int main0, double[] mainArc, int surr1, double[] surrArc1, int surr2, double[] surrArc2, int lastTempVar)
		{
			double result = 0.0;
			if (Functions.comparingSimilarVals(surrArc1[3], surrArc2[3], 0.95) && !Functions.comparingSimilarVals(surrArc1[3], mainArc[3], 0.55))
			{
				result = -1111.0;
				// Slots 1..3 stand for the main arc and the two neighbours. true means "flip when
				// the third point is contained"; false means "flip when it is not".
				bool[] array = new bool[]
				{
					false,
					true,
					false,
					false
				};
				// A main arc smaller than its neighbours reverses the expectation, so the main arc
				// is flipped when its third point is outside and the neighbours when theirs is
				// inside.
				if (mainArc[3] < surrArc1[3])
				{
					array = new bool[]
					{
						false,
						false,
						true,
						true
					};
				}
				double[,] array2 = Arcs.threePointsArc00(mainArc, lastTempVar);
				double[] array3 = new double[3];
				array3[1] = array2[3, 1];
				array3[2] = array2[3, 2];
				double[] point = array3;
				bool flag = Containing.pointContainedByObject(point, curTempVar, main0, Variables.XMLObjectType1.arc, lastTempVar);
				if ((array[1] && flag) || (!array[1] && !flag))
				{
					XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[main0, 5] = Arcs.inversing_clockwise(mainArc[5]);
				}
				array2 = Arcs.threePointsArc00(surrArc1, lastTempVar);
				double[] array4 = new double[3];
				array4[1] = array2[3, 1];
				array4[2] = array2[3, 2];
				point = array4;
				flag = Containing.pointContainedByObject(point, curTempVar, surr1, Variables.XMLObjectType1.arc, lastTempVar);
				if ((array[2] && flag) || (!array[2] && !flag))
				{
					XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[surr1, 5] = Arcs.inversing_clockwise(surrArc1[5]);
				}
				array2 = Arcs.threePointsArc00(surrArc2, lastTempVar);
				double[] array5 = new double[3];
				array5[1] = array2[3, 1];
				array5[2] = array2[3, 2];
				point = array5;
				flag = Containing.pointContainedByObject(point, curTempVar, surr2, Variables.XMLObjectType1.arc, lastTempVar);
				if ((array[3] && flag) || (!array[3] && !flag))
				{
					XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[surr2, 5] = Arcs.inversing_clockwise(surrArc2[5]);
				}
			}
			return result;
		}
	}
}
