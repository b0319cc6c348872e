/*
 * Tests whether one drawing object lies inside another, using bounding boxes, circle centres and
 * radii, and the arcs of arcs bundles. Objects are loaded by
 * XML.XMLObjects.Functions.fromObjectToValues into numbered slots of Main.tempObject, and several
 * methods take a slot number and use the next one up for a second object or as scratch, so a
 * caller must not keep data it still needs in slot tempVar + 1. Box tests funnel into
 * checkItemSurrounded_Item, circle pairs into checkCircleSurrounded_CIRCLE, and circle/bundle
 * pairs into arcsBundleContainingCircle. Whole-file scans walk objects 1 to
 * Main.curFile_XML.object2Count and skip objects whose region is below 1 or marked in regionWrong.
 * The array-returning scans put the count in element 0 and return {0, 0, 0} when
 * Start.curFile_Global.getOut is raised.
 */
using System;
using System.Linq;
using Common;
using static Common.Variables;
using XML.XMLObjects;
using XML.Running;
using static System.Math;

namespace XML.ObjectImprovements
{
	/// <summary>
	/// Holds no fields; all state it reads and writes lives in Main.tempObject, Main.curFile_XML,
	/// Main.tempBig, Main.tempSmall and Start.curFile_Global.
	/// </summary>
	class Functions
	{
		/// <summary>
		/// Decides whether box maxMinCheck lies inside box maxMinSurr. In both arrays slots 1 and 2
		/// are the left and right bounds and slots 3 and 4 the lower and upper ones, as
		/// arcsBundleContainingCircle builds them from centre plus or minus radius; slot 0 is
		/// unused. Rows 1 and 2 of types0 and coords describe the two objects: circle rows hold
		/// centre x, y and radius, arc rows hold a global index in column 1. tempVar is the slot
		/// used to load an arc object in the circle-and-arc fallback.
		/// </summary>
		public static bool checkItemSurrounded_Item(double[] maxMinCheck, double[] maxMinSurr, bool countEquals, string[] types0, double[,] coords, int tempVar)
		{
			bool isTrue = false;
			bool equal_ = false;
			// surroundings_ counts sides of the checked box that lie inside the surrounding one;
			// surroundings_Similar_ counts sides that fail that test but are judged close by
			// Common.Functions.comparingSimilarVals at 0.95; equal_ records an exactly shared
			// side.
			int surroundings_ = 0, surroundings_Similar_ = 0;
			// Precision 0 rounds to whole units before comparing when countEquals is set, so left
			// bounds of 10.4 and 10.2 both become 10 and count as inside.
			int precision_ = 0;
			// Box areas are width times height; bounds [0, 4, 0, 3] give an area of 12.
			double areaSurr = Abs(maxMinSurr[2] - maxMinSurr[1]) * Abs(maxMinSurr[4] - maxMinSurr[3]);
			double areaCheck = Abs(maxMinCheck[2] - maxMinCheck[1]) * Abs(maxMinCheck[4] - maxMinCheck[3]);

			// A checked box with a larger area cannot fit, so it is rejected before any side test;
			// equal areas go on to the side tests.
			if (areaCheck > areaSurr)
			{
				return false;
			}

			// Without countEquals a side counts only when strictly inside; an exactly equal side
			// sets equal_ instead, and the similarity test is reached only for a side lying
			// outside.
			if (countEquals == false)
			{
				if (maxMinCheck[1] > maxMinSurr[1]) { surroundings_++; }
				else if (maxMinCheck[1] == maxMinSurr[1]) { equal_ = true; }
				else if (Common.Functions.comparingSimilarVals(maxMinCheck[1], maxMinSurr[1], 0.95)) { surroundings_Similar_++; }

				if (maxMinCheck[2] < maxMinSurr[2]) { surroundings_++; }
				else if (maxMinCheck[2] == maxMinSurr[2]) { equal_ = true; }
				else if (Common.Functions.comparingSimilarVals(maxMinCheck[2], maxMinSurr[2], 0.95)) { surroundings_Similar_++; }

				if (maxMinCheck[3] > maxMinSurr[3]) { surroundings_++; }
				else if (maxMinCheck[3] == maxMinSurr[3]) { equal_ = true; }
				else if (Common.Functions.comparingSimilarVals(maxMinCheck[3], maxMinSurr[3], 0.95)) { surroundings_Similar_++; }

				if (maxMinCheck[4] < maxMinSurr[4]) { surroundings_++; }
				else if (maxMinCheck[4] == maxMinSurr[4]) { equal_ = true; }
				else if (Common.Functions.comparingSimilarVals(maxMinCheck[4], maxMinSurr[4], 0.95)) { surroundings_Similar_++; }
			}
			else
			{
				// With countEquals a side equal after rounding counts as inside, and equal_ is
				// never set in this branch.
				if (Round(maxMinCheck[1], precision_) >= Round(maxMinSurr[1], precision_)) { surroundings_++; }
				else if (Common.Functions.comparingSimilarVals(maxMinCheck[1], maxMinSurr[1], 0.95)) { surroundings_Similar_++; }

				if (Round(maxMinCheck[2], precision_) <= Round(maxMinSurr[2], precision_)) { surroundings_++; }
				else if (Common.Functions.comparingSimilarVals(maxMinCheck[2], maxMinSurr[2], 0.95)) { surroundings_Similar_++; }

				if (Round(maxMinCheck[3], precision_) >= Round(maxMinSurr[3], precision_)) { surroundings_++; }
				else if (Common.Functions.comparingSimilarVals(maxMinCheck[3], maxMinSurr[3], 0.95)) { surroundings_Similar_++; }

				if (Round(maxMinCheck[4], precision_) <= Round(maxMinSurr[4], precision_)) { surroundings_++; }
				else if (Common.Functions.comparingSimilarVals(maxMinCheck[4], maxMinSurr[4], 0.95)) { surroundings_Similar_++; }
			}

			// Both type names containing "arc" allow a shared side to be accepted in the next
			// test.
			bool checkEquallyArcs = false;

			if (types0 != null && types0[1] != null && types0[2] != null)
				if (types0[1].Contains("arc") && types0[2].Contains("arc"))
					checkEquallyArcs = true;

			// equal_ can only be set when countEquals is false, so this rule applies only in that
			// mode: two arc objects with one exactly shared side and at least three inside sides
			// are accepted, ahead of the rejection that follows.
			if (checkEquallyArcs && equal_ != false && surroundings_ >= 3)
			{
				isTrue = true;
			}
			else if (countEquals == false && equal_ != false)
			{
				isTrue = false;
			}
			else if (surroundings_ == 4)
			{
				isTrue = true;
			}
			else if (surroundings_Similar_ >= 1 && surroundings_Similar_ + surroundings_ == 4 && types0 != null && types0[1] == "circle" && types0[2] == "circle")
			{
				double xChange = Abs(coords[1, 1] - coords[2, 1]);
				double yChange = Abs(coords[1, 2] - coords[2, 2]);
				// Euclidean centre distance; centres (0, 0) and (3, 4) give 5.
				double centDist = Pow(Pow(xChange, 2) + Pow(yChange, 2), 0.5);

				if (centDist > coords[1, 3] + coords[2, 3])
				{
					isTrue = false;
				}
				else if (countEquals && centDist == coords[1, 3] + coords[2, 3])
				{
					isTrue = false;
				}
			}

			// Fallback for a circle paired with an arc object, tried only when every earlier rule
			// left the result false.
			if (isTrue == false)
			{
				if (types0 != null)
				{
					if (types0[1] != null && types0[2] != null)
					{
						if (types0[1] == "circle" && types0[2].Contains("arc") || types0[1].Contains("arc") && types0[2] == "circle")
						{
							// typeCircle ends up as the row whose type contains "arc" and typeArc
							// as the other row; the first row supplies the global index to load,
							// the second the circle centre and radius compared below.
							int typeCircle = 1;
							int typeArc = 2;

							if (types0[2].Contains("arc"))
							{
								typeCircle = 2;
								typeArc = 1;
							}

							int globalIndCircle = (int)coords[typeCircle, 1];
							// Loads that object into slot tempVar, overwriting whatever the slot
							// held; processOK gates the scan.
							XML.XMLObjects.Functions.fromObjectToValues(globalIndCircle, false, tempVar);

							if (Main.tempObject[tempVar].processOK)
							{
								int k1 = 0;

								// Accepts when any arc of the loaded object has the same centre as
								// the circle row to 4 decimals, a radius larger than that row's
								// radius, and column 5 at least 120 in absolute value. The
								// do-while reads entry 1 even when arcCircle_count is 0.
								do
								{
									k1++;

									if (Round(Main.tempObject[tempVar].arcCircle_vals[k1, 1], 4) == Round(coords[typeArc, 1], 4) && Round(Main.tempObject[tempVar].arcCircle_vals[k1, 2], 4) == Round(coords[typeArc, 2], 4) && Main.tempObject[tempVar].arcCircle_vals[k1, 3] > coords[typeArc, 3] && Abs(Main.tempObject[tempVar].arcCircle_vals[k1, 5]) >= 120)
									{
										isTrue = true;
										break;
									}
								}
								while (k1 < Main.tempObject[tempVar].arcCircle_count);
							}
						}
					}
				}
			}

			// Last fallback, countEquals only: two arc objects with three or more inside sides go
			// to similarArcsSurrounded, which compares sizes instead of sides.
			if (isTrue == false && types0 != null)
			{
				if (countEquals && types0[1] != null && types0[2] != null)
				{
					if (types0[1].Contains("arc") && types0[2].Contains("arc") && surroundings_ >= 3)
					{
						isTrue = similarArcsSurrounded(maxMinCheck, maxMinSurr);
					}
				}
			}
			return isTrue;
		}

		/// <summary>
		/// Runs the box test with no type data, then keeps a true result only when the surrounding
		/// object is a circle; for any other objectType2 the result is set to false, and the
		/// straights and arcStraight values read afterwards do not change it.
		/// </summary>
		static bool checkItemSurrounded_Item_NEW(int tempVarToCheck, int tempVarSurrounding, int lastTempVar, bool countEquals)
		{
			bool isTrue = checkItemSurrounded_Item(Main.tempObject[tempVarToCheck].maxMin, Main.tempObject[tempVarSurrounding].maxMin, countEquals, null, null, lastTempVar);

			if (isTrue == true && Main.tempObject[tempVarSurrounding].objectType2 != XMLObjectType2.circle)
            {
				isTrue = false;

				string[,] straights = Main.tempObject[tempVarSurrounding].straights;
				int straightsCount = Main.tempObject[tempVarSurrounding].straightsCount;

				if (Main.tempObject[tempVarSurrounding].objectType2 == XMLObjectType2.arcsbundle)
				{
					string[,] arcStraight_vals = Main.tempObject[tempVarSurrounding].arcStraight_vals;
					int arcStraight_count = Main.tempObject[tempVarSurrounding].arcStraight_count;
				}
			}

			return isTrue;
		}

		/// <summary>
		/// True when the surrounding box is at least about as wide and as tall as the checked box
		/// (similar at 0.95 by comparingSimilarVals, or larger) and more than 5% larger in one of
		/// the two. Check width 10 and height 8 against surrounding width 10.6 and height 8.2: both
		/// are larger, and 10.6 &gt; 10.5, so the result is true.
		/// </summary>
		static bool similarArcsSurrounded(double[] maxMinCheck, double[] maxMinSurr)
        {
			bool fix = false;

			if (Common.Functions.comparingSimilarVals(Abs(maxMinCheck[2] - maxMinCheck[1]), Abs(maxMinSurr[2] - maxMinSurr[1]), 0.95) 
				|| Abs(maxMinSurr[2] - maxMinSurr[1]) > Abs(maxMinCheck[2] - maxMinCheck[1]))
            {
				if (Common.Functions.comparingSimilarVals(Abs(maxMinCheck[4] - maxMinCheck[3]), Abs(maxMinSurr[4] - maxMinSurr[3]), 0.95) 
					|| Abs(maxMinSurr[4] - maxMinSurr[3]) > Abs(maxMinCheck[4] - maxMinCheck[3]))
                {
					if (Abs(maxMinSurr[2] - maxMinSurr[1]) > 1.05 * Abs(maxMinCheck[2] - maxMinCheck[1]) 
						|| Abs(maxMinSurr[4] - maxMinSurr[3]) > 1.05 * Abs(maxMinCheck[4] - maxMinCheck[3]))
                    {
						fix = true;
                    }
                }
            }

			return fix;
        }

		/// <summary>
		/// Classifies a circle/arcs bundle pair or two arcs bundles, each bundle needing 3 to 10
		/// arcs; any other pair returns -1. For a circle and a bundle the arguments are reordered
		/// so arcsBundleContainingCircle gets the bundle first, so 1 means the circle lies inside
		/// the bundle and 2 the bundle inside the circle, whichever argument held the circle.
		/// </summary>
		public static int circlesArcsBundlesContained(int tempVar1, int tempVar2, bool alsoEqual)
		{
			int theAnswer = -1;
			if (Main.tempObject[tempVar2].objectType2 == XMLObjectType2.circle && Main.tempObject[tempVar1].objectType2 == XMLObjectType2.arcsbundle
				&& Main.tempObject[tempVar1].arcCircle_count >= 3 && Main.tempObject[tempVar1].arcCircle_count <= 10)
			{
				theAnswer = arcsBundleContainingCircle(tempVar1, tempVar2, alsoEqual);

			}
			else if (Main.tempObject[tempVar1].objectType2 == XMLObjectType2.circle && Main.tempObject[tempVar2].objectType2 == XMLObjectType2.arcsbundle
				&& Main.tempObject[tempVar2].arcCircle_count >= 3 && Main.tempObject[tempVar2].arcCircle_count <= 10)
			{
				theAnswer = arcsBundleContainingCircle(tempVar2, tempVar1, alsoEqual);

			}
			else if (Main.tempObject[tempVar2].objectType2 == XMLObjectType2.arcsbundle && Main.tempObject[tempVar1].objectType2 == XMLObjectType2.arcsbundle
				&& Main.tempObject[tempVar2].arcCircle_count >= 3 && Main.tempObject[tempVar1].arcCircle_count >= 3
				&& Main.tempObject[tempVar1].arcCircle_count <= 10 && Main.tempObject[tempVar2].arcCircle_count <= 10)
			{
				// theBoolean holds the verdict shared by every arc so far: 0 until the first
				// nonzero verdict, then that verdict; a zero or a differing verdict ends the loop
				// with 0. Verdicts 1, 1, 1 give 1; 1 then 2 give 0.
				int theBoolean = 0, j = 0;

				// check if ALL the arcs in the arcs bundle are contained inside the inner arcs bundle for similar distances between centers
				do
				{
					j++;
					// Arc j of tempVar2 is written into that slot's coords so it can be passed as
					// a circle; the slot's own circle values are overwritten and stay so after the
					// call.
					Main.tempObject[tempVar2].coords[1] = Main.tempObject[tempVar2].arcCircle_vals[j, 1];
					Main.tempObject[tempVar2].coords[2] = Main.tempObject[tempVar2].arcCircle_vals[j, 2];
					Main.tempObject[tempVar2].coords[3] = Main.tempObject[tempVar2].arcCircle_vals[j, 3];

					int circleInBundle = arcsBundleContainingCircle(tempVar1, tempVar2, alsoEqual);

					if (circleInBundle == 0)
					{
						// When the arc as a full circle is not contained, a looser match against
						// tempVar1's arcs (centre at 0.85, radius at 0.4, this arc's radius the
						// larger) still counts as verdict 1.
						bool test1 = checkSimilarBiggerCircleInArcsBundle(tempVar1, tempVar2, 0.85, 0.4);

						if (test1)
                        {
							circleInBundle = 1;
                        }
						else
                        {
							// Failing that, arc j of tempVar1 is written into tempVar1's coords
							// and matched against tempVar2's arcs at 0.80 and 0.3, counting as
							// verdict 2. The same j indexes both bundles, and the loop length
							// comes from tempVar2's arc count.
							Main.tempObject[tempVar1].coords[1] = Main.tempObject[tempVar1].arcCircle_vals[j, 1];
							Main.tempObject[tempVar1].coords[2] = Main.tempObject[tempVar1].arcCircle_vals[j, 2];
							Main.tempObject[tempVar1].coords[3] = Main.tempObject[tempVar1].arcCircle_vals[j, 3];
							test1 = checkSimilarBiggerCircleInArcsBundle(tempVar2, tempVar1, 0.80, 0.3);

							if (test1)
							{
								circleInBundle = 2;
							}
						}
					}

					if (circleInBundle == 0)
					{
						theBoolean = 0;
						break;
					}
					else
					{
						if (theBoolean == 0)
						{
							theBoolean = circleInBundle;
						}
						else if (circleInBundle != theBoolean)
						{
							theBoolean = 0;
							break;
						}
					}
				}
				while (j < Main.tempObject[tempVar2].arcCircle_count);

				theAnswer = theBoolean;
			}
			return theAnswer;
		}

		/// <summary>
		/// Scans the arcs of arcTempVarNo for one whose centre x and y match the circle slot's
		/// coords within precisionXY and whose radius matches within precisionRadius, while the
		/// circle's radius is strictly larger; the first hit returns true. The circle is read from
		/// coords[1..3] of circleTempVarNo.
		/// </summary>
		public static bool checkSimilarBiggerCircleInArcsBundle(int arcTempVarNo, int circleTempVarNo, double precisionXY, double precisionRadius)
		{
			bool theboompf = false;
			int counting = 0;

			do
			{
				counting++;

				if (Common.Functions.comparingSimilarVals(Main.tempObject[arcTempVarNo].arcCircle_vals[counting, 1], Main.tempObject[circleTempVarNo].coords[1], precisionXY) 
					&& Common.Functions.comparingSimilarVals(Main.tempObject[arcTempVarNo].arcCircle_vals[counting, 2], Main.tempObject[circleTempVarNo].coords[2], precisionXY)
					&& Common.Functions.comparingSimilarVals(Main.tempObject[arcTempVarNo].arcCircle_vals[counting, 3], Main.tempObject[circleTempVarNo].coords[3], precisionRadius)
					&& Main.tempObject[circleTempVarNo].coords[3] > Main.tempObject[arcTempVarNo].arcCircle_vals[counting, 3])
                {
					theboompf = true;
					break;
                }
			}
			while (counting < Main.tempObject[arcTempVarNo].arcCircle_count);

			return theboompf;
		}

		/// <summary>
		/// Returns 1 when the circle's box lies inside the box spanned by the bundle's arcs, 2 when
		/// that box lies inside the circle's box, and 0 when neither holds or the bundle has fewer
		/// than 3 or more than 10 arcs.
		/// </summary>
		public static int arcsBundleContainingCircle(int arcTempVarNo, int circleTempVarNo, bool alsoEqual)
		{
			int theAnswer = 0;

			double[] maxMinCircle = new double[5];
			// Circle box from centre and radius: centre (10, 20) with radius 5 gives [5, 15, 15,
			// 25].
			maxMinCircle[1] = Main.tempObject[circleTempVarNo].coords[1] - Main.tempObject[circleTempVarNo].coords[3];
			maxMinCircle[2] = Main.tempObject[circleTempVarNo].coords[1] + Main.tempObject[circleTempVarNo].coords[3];
			maxMinCircle[3] = Main.tempObject[circleTempVarNo].coords[2] - Main.tempObject[circleTempVarNo].coords[3];
			maxMinCircle[4] = Main.tempObject[circleTempVarNo].coords[2] + Main.tempObject[circleTempVarNo].coords[3];

			if (Main.tempObject[arcTempVarNo].arcCircle_count >= 3 && Main.tempObject[arcTempVarNo].arcCircle_count <= 10)
			{
				// get arcs bundle's 4 max min points

				// check if circle is inside all elements of arcs bundle

				int j;
				double[] maximus = new double[5];
				bool checking = false;

				j = 0;

				// Each arc is widened to its full circle, and maximus grows to the union of those
				// circle boxes.
				do
				{
					j++;
					checking = false;

					double[] maxCircle = new double[5];
					maxCircle[1] = Main.tempObject[arcTempVarNo].arcCircle_vals[j, 1] - Main.tempObject[arcTempVarNo].arcCircle_vals[j, 3];
					maxCircle[2] = Main.tempObject[arcTempVarNo].arcCircle_vals[j, 1] + Main.tempObject[arcTempVarNo].arcCircle_vals[j, 3];
					maxCircle[3] = Main.tempObject[arcTempVarNo].arcCircle_vals[j, 2] - Main.tempObject[arcTempVarNo].arcCircle_vals[j, 3];
					maxCircle[4] = Main.tempObject[arcTempVarNo].arcCircle_vals[j, 2] + Main.tempObject[arcTempVarNo].arcCircle_vals[j, 3];

					if (j == 1)
                    {
						// The first arc's array is taken over directly; maxCircle is a new array
						// on every pass, so later arcs do not write through to it.
						maximus = maxCircle;
                    }
					else
					{
						if (maxCircle[1] < maximus[1]) { maximus[1] = maxCircle[1]; }
						if (maxCircle[2] > maximus[2]) { maximus[2] = maxCircle[2]; }
						if (maxCircle[3] < maximus[3]) { maximus[3] = maxCircle[3]; }
						if (maxCircle[4] > maximus[4]) { maximus[4] = maxCircle[4]; }
                    }
				}
				while (j < Main.tempObject[arcTempVarNo].arcCircle_count);

				// falseCount counts sides accepted only as near misses, lying outside but similar
				// at 0.99; with alsoEqual a direction passes when every side is inside, equal or
				// near and fewer than 3 near misses occurred.
				int falseCount = 0;

				// Each nested step requires the side before it to pass, so one side that is
				// neither inside nor near fails the whole direction. Bundle left 5.02 against
				// circle left 5, if judged similar, adds 1 to falseCount and moves on to the right
				// side.
				if (alsoEqual)
				{
					if (maximus[1] <= maxMinCircle[1] || Common.Functions.comparingSimilarVals(maxMinCircle[1], maximus[1], 0.99))
					{
						if (maximus[1] > maxMinCircle[1])
                        {
							falseCount++;
                        }

						if (maximus[2] >= maxMinCircle[2] || Common.Functions.comparingSimilarVals(maxMinCircle[2], maximus[2], 0.99))
						{
							if (maximus[2] < maxMinCircle[2])
                            {
								falseCount++;
                            }

							if (maximus[3] <= maxMinCircle[3] || Common.Functions.comparingSimilarVals(maxMinCircle[3], maximus[3], 0.99))
							{
								if (maximus[3] > maxMinCircle[3])
                                {
									falseCount++;
                                }

								if (maximus[4] >= maxMinCircle[4] || Common.Functions.comparingSimilarVals(maxMinCircle[4], maximus[4], 0.99))
								{
									if (maximus[4] < maxMinCircle[4])
                                    {
										falseCount++;
                                    }

									if (falseCount < 3)
                                    {
										checking = true;
                                    }	
								}
							}
						}
					}
				}
				else
				{
					// Without alsoEqual the circle box must lie strictly inside. maximus is then
					// clipped to the circle box.
					checking = (maximus[1] < maxMinCircle[1] && maximus[2] > maxMinCircle[2] && maximus[3] < maxMinCircle[3] && maximus[4] > maxMinCircle[4]);
					if (maximus[1] < maxMinCircle[1]) { maximus[1] = maxMinCircle[1]; }
					if (maximus[2] > maxMinCircle[2]) { maximus[2] = maxMinCircle[2]; }
					if (maximus[3] < maxMinCircle[3]) { maximus[3] = maxMinCircle[3]; }
					if (maximus[4] > maxMinCircle[4]) { maximus[4] = maxMinCircle[4]; }
				}

				if (checking)
				{
					theAnswer = 1;
				}
				else
				{
					// Second direction, reached only when the first failed: the bundle's box
					// inside the circle's box, giving 2.
					if (alsoEqual)
					{
						// falseCount is not reset, so near misses counted in the first direction
						// also count toward the limit of 3 here.
						if (maxMinCircle[1] <= maximus[1] || Common.Functions.comparingSimilarVals(maxMinCircle[1], maximus[1], 0.99))
						{
							if (maxMinCircle[1] > maximus[1])
                            {
								falseCount++;
                            }

							if (maxMinCircle[2] >= maximus[2] || Common.Functions.comparingSimilarVals(maxMinCircle[2], maximus[2], 0.99))
							{
								if (maxMinCircle[2] < maximus[2])
                                {
									falseCount++;
                                }

								if (maxMinCircle[3] <= maximus[3] || Common.Functions.comparingSimilarVals(maxMinCircle[3], maximus[3], 0.99))
								{
									if (maxMinCircle[3] > maximus[3])
                                    {
										falseCount++;
                                    }

									if (maxMinCircle[4] >= maximus[4] || Common.Functions.comparingSimilarVals(maxMinCircle[4], maximus[4], 0.99))
									{
										if (maxMinCircle[4] < maximus[4])
                                        {
											falseCount++;
                                        }

										if (falseCount < 3)
                                        {
											checking = true;
                                        }
									}
								}
							}
						}
					}
					else
					{
						// As in the first direction, the bundle box must lie strictly inside the
						// circle box.
						checking = (maxMinCircle[1] < maximus[1] && maxMinCircle[2] > maximus[2] && maxMinCircle[3] < maximus[3] && maxMinCircle[4] > maximus[4]);
						if (maxMinCircle[1] < maximus[1]) { maxMinCircle[1] = maximus[1]; }
						if (maxMinCircle[2] > maximus[2]) { maxMinCircle[2] = maximus[2]; }
						if (maxMinCircle[3] < maximus[3]) { maxMinCircle[3] = maximus[3]; }
						if (maxMinCircle[4] > maximus[4]) { maxMinCircle[4] = maximus[4]; }
					}

					if (checking)
					{
						theAnswer = 2;
					}
				}
			}
			return theAnswer;
		}

		/// <summary>
		/// Decides whether one of two objects surrounds the other, trying tempVar2 inside tempVar1
		/// first and then the reverse. Same-view pairs use the box test; a pair where one object is
		/// the top view and the other is not the bottom view goes to twoElementsDiffViewsCut, but
		/// only after heightTowardsInside2 accepts one object's heights. On success Main.tempBig
		/// and Main.tempSmall receive the surrounding and surrounded object, and both objects'
		/// isSurrounded flags take the result.
		/// </summary>
		public static void itemsSurroundingDifferentViews(int tempVar1, int tempVar2, int lastTempVar)
		{
			// Clears the current surrounding and surrounded records before a new pair is judged.
			Current_SURROUNDING.restartEverything();
			Current_SURROUNDED.restartEverything();

			double area1 = Abs(Main.tempObject[tempVar1].maxMin[2] - Main.tempObject[tempVar1].maxMin[1]) * Abs(Main.tempObject[tempVar1].maxMin[4] - Main.tempObject[tempVar1].maxMin[3]);
			double area2 = Abs(Main.tempObject[tempVar2].maxMin[2] - Main.tempObject[tempVar2].maxMin[1]) * Abs(Main.tempObject[tempVar2].maxMin[4] - Main.tempObject[tempVar2].maxMin[3]);

			// Row 1 of types0 and coords0 describes tempVar1 and row 2 tempVar2, matching the
			// first box test, where tempVar1 is the surrounding candidate.
			string[] types0 = new string[3];
			types0[1] = Main.tempObject[tempVar1].objectType2.ToString();
			types0[2] = Main.tempObject[tempVar2].objectType2.ToString();

			double[,] coords0 = null;

			// coords0 exists only when a circle or arcs bundle is involved; for other pairs it
			// stays null and no row is written.
			if (Main.tempObject[tempVar1].objectType2 == XMLObjectType2.circle || Main.tempObject[tempVar2].objectType2 == XMLObjectType2.circle || Main.tempObject[tempVar1].objectType2 == XMLObjectType2.arcsbundle || Main.tempObject[tempVar2].objectType2 == XMLObjectType2.arcsbundle)
			{
				coords0 = new double[3, 10];
			}

			if (Main.tempObject[tempVar1].objectType2 == XMLObjectType2.circle)
			{
				coords0[1, 1] = Main.tempObject[tempVar1].coords[1];
				coords0[1, 2] = Main.tempObject[tempVar1].coords[2];
				coords0[1, 3] = Main.tempObject[tempVar1].coords[3];
			}
			else if (Main.tempObject[tempVar1].objectType2 == XMLObjectType2.arcsbundle)
			{
				// An arcs bundle row carries its global index in column 1, for
				// checkItemSurrounded_Item to load the bundle again.
				coords0[1, 1] = (double)Main.tempObject[tempVar1].globalIndex;
			}

			if (Main.tempObject[tempVar2].objectType2 == XMLObjectType2.circle)
			{
				coords0[2, 1] = Main.tempObject[tempVar2].coords[1];
				coords0[2, 2] = Main.tempObject[tempVar2].coords[2];
				coords0[2, 3] = Main.tempObject[tempVar2].coords[3];
			}
			else if (Main.tempObject[tempVar2].objectType2 == XMLObjectType2.arcsbundle)
			{
				coords0[2, 1] = (double)Main.tempObject[tempVar2].globalIndex;
			}

			// Each object's absolute plus relative height, used as its depth in the cross-view
			// test.
			double addHeight1 = Main.tempObject[tempVar1].absHeight + Main.tempObject[tempVar1].relHeight;
			double addHeight2 = Main.tempObject[tempVar2].absHeight + Main.tempObject[tempVar2].relHeight;

			bool areSurrounded = false;

			if (Main.tempObject[tempVar1].viewType == Main.tempObject[tempVar2].viewType)
			{
				// Slot tempVar2 + 1 is the scratch slot for loading an arc object inside the box
				// test.
				areSurrounded = checkItemSurrounded_Item(Main.tempObject[tempVar2].maxMin, Main.tempObject[tempVar1].maxMin, true, types0, coords0, tempVar2 + 1);
			}
			else if (Main.tempObject[tempVar2].viewType == viewType.top && Main.tempObject[tempVar1].viewType != viewType.bottom)
			{
				double[] temp = new double[2];
				temp[0] = Main.tempObject[tempVar1].absHeight;
				temp[1] = Main.tempObject[tempVar1].relHeight;

				// Height check on tempVar1 first, then on tempVar2 if that fails; the cross-view
				// test runs when either passes.
				bool check0 = Common.Functions.heightTowardsInside2(temp, Main.tempObject[tempVar1].viewType, Main.tempObject[tempVar1].objectType2, Main.tempObject[tempVar1].region, tempVar2 + 1);

				if (check0 == false)
				{
					temp = new double[2];
					temp[0] = Main.tempObject[tempVar2].absHeight;
					temp[1] = Main.tempObject[tempVar2].relHeight;
					check0 = Common.Functions.heightTowardsInside2(temp, Main.tempObject[tempVar2].viewType, Main.tempObject[tempVar2].objectType2, Main.tempObject[tempVar2].region, tempVar2 + 1);
				}

				if (check0)
				{
					areSurrounded = twoElementsDiffViewsCut(tempVar1, Main.tempObject[tempVar1].maxMin, addHeight1, tempVar2, Main.tempObject[tempVar2].maxMin, addHeight2, lastTempVar);

					// Overrides the isInverse value twoElementsDiffViewsCut set: tempVar1 is
					// marked inverse when its box area is at most 90% of tempVar2's. Areas 90 and
					// 100 give 90 <= 90, so isInverse becomes true.
					if (area1 <= 0.9 * area2)
					{
						Main.tempObject[tempVar1].isInverse = true;
					}
					else
					{
						Main.tempObject[tempVar1].isInverse = false;
					}
				}
			}

			// Reverse attempt: the rows of types0 swap so row 1 now describes tempVar2, the
			// surrounding candidate.
			if (areSurrounded == false)
			{
				types0[1] = Main.tempObject[tempVar2].objectType2.ToString();
				types0[2] = Main.tempObject[tempVar1].objectType2.ToString();

				// A new coords0 is allocated only when a circle is involved; otherwise the first
				// attempt's array, or null, is kept and rows are overwritten only for circle or
				// arc types.
				if (Main.tempObject[tempVar1].objectType2 == XMLObjectType2.circle || Main.tempObject[tempVar2].objectType2 == XMLObjectType2.circle)
				{
					coords0 = new double[3, 10];
				}

				if (types0[1] == "circle")
				{
					coords0[1, 1] = Main.tempObject[tempVar2].coords[1];
					coords0[1, 2] = Main.tempObject[tempVar2].coords[2];
					coords0[1, 3] = Main.tempObject[tempVar2].coords[3];
				}
				else if (types0[1].Contains("arc"))
				{
					coords0[1, 1] = (double)Main.tempObject[tempVar2].globalIndex;
				}

				if (types0[2] == "circle")
				{
					coords0[2, 1] = Main.tempObject[tempVar1].coords[1];
					coords0[2, 2] = Main.tempObject[tempVar1].coords[2];
					coords0[2, 3] = Main.tempObject[tempVar1].coords[3];
				}
				else if (types0[2].Contains("arc"))
				{
					coords0[2, 1] = (double)Main.tempObject[tempVar1].globalIndex;
				}

				// Set before the second attempt so a same-view success marks tempVar2 as the
				// surrounding object; the cross-view branch sets it again from the areas.
				Main.tempObject[tempVar1].isInverse = true;

				if (Main.tempObject[tempVar1].viewType == Main.tempObject[tempVar2].viewType)
				{
					areSurrounded = checkItemSurrounded_Item(Main.tempObject[tempVar1].maxMin, Main.tempObject[tempVar2].maxMin, true, types0, coords0, tempVar2 + 1);
				}
				else if (Main.tempObject[tempVar1].viewType == viewType.top && Main.tempObject[tempVar2].viewType != viewType.bottom)
				{
					double[] temp = new double[2];
					temp[0] = Main.tempObject[tempVar1].absHeight;
					temp[1] = Main.tempObject[tempVar1].relHeight;

					bool check0 = Common.Functions.heightTowardsInside2(temp, Main.tempObject[tempVar1].viewType, Main.tempObject[tempVar1].objectType2, Main.tempObject[tempVar1].region, tempVar2 + 1);

					if (check0 == false)
					{
						temp = new double[2];
						temp[0] = Main.tempObject[tempVar2].absHeight;
						temp[1] = Main.tempObject[tempVar2].relHeight;
						check0 = Common.Functions.heightTowardsInside2(temp, Main.tempObject[tempVar2].viewType, Main.tempObject[tempVar2].objectType2, Main.tempObject[tempVar2].region, tempVar2 + 1);
					}

					if (check0)
					{
						areSurrounded = twoElementsDiffViewsCut(tempVar2, Main.tempObject[tempVar2].maxMin, addHeight2, tempVar1, Main.tempObject[tempVar1].maxMin, addHeight1, lastTempVar);

						if (area1 <= 0.9 * area2)
						{
							Main.tempObject[tempVar1].isInverse = true;
						}
						else
						{
							Main.tempObject[tempVar1].isInverse = false;
						}
					}
				}
			}
			if (areSurrounded)
			{
				// isInverse true makes tempVar2 the big object and tempVar1 the small one; false
				// gives the reverse.
				if (Main.tempObject[tempVar1].isInverse)
				{
					Main.tempBig.globalIndex = Main.tempObject[tempVar2].globalIndex;
					Main.tempBig.region = Main.tempObject[tempVar2].region;
					Main.tempBig.tempVarNo = tempVar2;
					Main.tempBig.viewType = Main.tempObject[tempVar2].viewType;
					Main.tempBig.maxMin = Main.tempObject[tempVar2].maxMin;
					Main.tempBig.absHeight = Main.tempObject[tempVar2].absHeight;
					Main.tempBig.relHeight = Main.tempObject[tempVar2].relHeight;
					Main.tempBig.type2 = Main.tempObject[tempVar2].objectType2;

					Main.tempSmall.globalIndex = Main.tempObject[tempVar1].globalIndex;
					Main.tempSmall.region = Main.tempObject[tempVar1].region;
					Main.tempSmall.tempVarNo = tempVar1;
					Main.tempSmall.viewType = Main.tempObject[tempVar1].viewType;
					Main.tempSmall.maxMin = Main.tempObject[tempVar1].maxMin;
					Main.tempSmall.absHeight = Main.tempObject[tempVar1].absHeight;
					Main.tempSmall.relHeight = Main.tempObject[tempVar1].relHeight;
					Main.tempSmall.type2 = Main.tempObject[tempVar1].objectType2;
				}
				else
				{
					Main.tempBig.globalIndex = Main.tempObject[tempVar1].globalIndex;
					Main.tempBig.region = Main.tempObject[tempVar1].region;
					Main.tempBig.tempVarNo = tempVar1;
					Main.tempBig.viewType = Main.tempObject[tempVar1].viewType;
					Main.tempBig.maxMin = Main.tempObject[tempVar1].maxMin;
					Main.tempBig.absHeight = Main.tempObject[tempVar1].absHeight;
					Main.tempBig.relHeight = Main.tempObject[tempVar1].relHeight;
					Main.tempBig.type2 = Main.tempObject[tempVar1].objectType2;

					Main.tempSmall.globalIndex = Main.tempObject[tempVar2].globalIndex;
					Main.tempSmall.region = Main.tempObject[tempVar2].region;
					Main.tempSmall.tempVarNo = tempVar2;
					Main.tempSmall.viewType = Main.tempObject[tempVar2].viewType;
					Main.tempSmall.maxMin = Main.tempObject[tempVar2].maxMin;
					Main.tempSmall.absHeight = Main.tempObject[tempVar2].absHeight;
					Main.tempSmall.relHeight = Main.tempObject[tempVar2].relHeight;
					Main.tempSmall.type2 = Main.tempObject[tempVar2].objectType2;
				}
			}
			else
			{
				// On failure only the regions of tempBig and tempSmall are cleared; their other
				// fields keep earlier values.
				Main.tempBig.region = 0;
				Main.tempSmall.region = 0;
			}

			Main.tempObject[tempVar1].isSurrounded = areSurrounded;
			Main.tempObject[tempVar2].isSurrounded = areSurrounded;
		}

		/// <summary>
		/// Cross-view test between a side view (tempVar1) and a top view (tempVar2), or between a
		/// top and a bottom view. For a top view against front or back, the boxes' horizontal spans
		/// must overlap and each object's depth must lie beyond the other's box edge on the side
		/// given by getViewTypeGroup. Top against bottom reduces to the plain box test with type
		/// rows.
		/// </summary>
		public static bool twoElementsDiffViewsCut(int tempVar1, double[] maxMin1, double addHeight1, int tempVar2, double[] maxMin2, double addHeight2, int lastTempVar)
		{
			bool areSurrounded = false;
			// Reset so only the branches that find tempVar1 inside tempVar2 can set it to true.
			Main.tempObject[tempVar1].isInverse = false;

			viewType viewType0 = Main.tempObject[tempVar1].viewType;

			// Group-2 view types are mapped to their parallel view before idealAbsHeight is
			// called; the values these two calls return are not kept.
			if (Common.Functions.getViewTypeGroup(viewType0) == 2) { viewType0 = Common.Functions.getParallelViewType(viewType0); }
			Common.Functions.idealAbsHeight(Main.tempObject[tempVar1].objectType2, Main.tempObject[tempVar1].region, viewType0, false, lastTempVar);

			viewType0 = Main.tempObject[tempVar2].viewType;
			if (Common.Functions.getViewTypeGroup(viewType0) == 2) { viewType0 = Common.Functions.getParallelViewType(viewType0); }
			Common.Functions.idealAbsHeight(Main.tempObject[tempVar2].objectType2, Main.tempObject[tempVar2].region, viewType0, false, lastTempVar);

			// Only a top view for tempVar2 with a non-bottom tempVar1 enters here; other pairs go
			// to the top/bottom test or return false.
			if (Main.tempObject[tempVar2].viewType == viewType.top && Main.tempObject[tempVar1].viewType != viewType.bottom)
			{
				if (Main.tempObject[tempVar1].viewType == viewType.front || Main.tempObject[tempVar1].viewType == viewType.back)
				{
					// For well-ordered bounds the second clause is plain interval overlap, which
					// also covers the first clause; spans [0, 10] and [8, 20] overlap because 0 <
					// 20 and 10 > 8.
					if ((maxMin1[1] < maxMin2[1] && maxMin1[2] > maxMin2[2]) || (maxMin1[1] < maxMin2[2] && maxMin1[2] > maxMin2[1]))
					{
						double addHeightY = Abs(addHeight2);
						int getS = Common.Functions.getViewTypeGroup(Main.tempObject[tempVar2].viewType);

						// tempVar2's depth must lie at or above tempVar1's upper bound for a
						// group-1 top view, at or below its lower bound for group 2, or be zero.
						if (addHeightY >= maxMin1[4] && getS == 1 || addHeightY <= maxMin1[3] && getS == 2 || addHeightY == 0)
						{
							double addHeightX = Abs(addHeight1);
							int getS2 = Common.Functions.getViewTypeGroup(Main.tempObject[tempVar1].viewType);

							if (getS2 == 1)
							{
								// For a group-1 side view the depth is taken from the other face:
								// ideal height minus the object's own depth, so ideal 100 and
								// depth 30 give 70.
								addHeightX = Common.Functions.idealAbsHeight(Main.tempObject[tempVar1].objectType2, Main.tempObject[tempVar1].region, Main.tempObject[tempVar1].viewType, false, lastTempVar) - addHeightX;
							}

							addHeightX = Abs(addHeightX);

							// The side object's depth is checked against tempVar2's lower bound
							// for group 2 or its upper bound for group 4; a group-1 side view
							// passes neither test.
							if (addHeightX >= maxMin2[3] && getS2 == 2 || addHeightX <= maxMin2[4] && getS2 == 4)
							{
								areSurrounded = true;
							}
						}
					}
					else if ((maxMin2[1] < maxMin1[1] && maxMin2[2] > maxMin1[2]) || (maxMin2[1] < maxMin1[2] && maxMin2[2] > maxMin1[1]))
					{
						double addHeightX = Abs(addHeight1);
						int getS2 = Common.Functions.getViewTypeGroup(Main.tempObject[tempVar1].viewType);

						if (getS2 == 1 && addHeightX != 0)
						{
							addHeightX = Common.Functions.idealAbsHeight(Main.tempObject[tempVar1].objectType2, Main.tempObject[tempVar1].region, Main.tempObject[tempVar1].viewType, false, lastTempVar);

							if (Abs(addHeight1) < addHeightX)
							{
								addHeightX -= Abs(addHeight1);
							}
						}
						addHeightX = Abs(addHeightX);

						if (addHeightX >= maxMin2[4] && getS2 == 1 || addHeightX <= maxMin2[3] && getS2 == 2 || addHeightX == 0)
						{
							double addHeightY = Abs(addHeight2);
							int getS = Common.Functions.getViewTypeGroup(Main.tempObject[tempVar2].viewType);

							if (addHeightY >= maxMin1[3] && getS == 2 || addHeightY <= maxMin1[4] && getS == 1)
							{
								Main.tempObject[tempVar1].isInverse = true;
								areSurrounded = true;
							}
						}
					}
				}
				else if (Main.tempObject[tempVar1].viewType == viewType.left || Main.tempObject[tempVar1].viewType == viewType.right)
				{
					// For left and right views tempVar1's horizontal bounds are compared against
					// tempVar2's vertical bounds.
					if ((maxMin1[1] > maxMin2[4] && maxMin1[2] < maxMin2[3]) || (maxMin1[1] > maxMin2[3] && maxMin1[2] < maxMin2[4]))
					{
						double addHeightY = Abs(addHeight2);
						int getS = Common.Functions.getViewTypeGroup(Main.tempObject[tempVar2].viewType);

						if (addHeightY >= maxMin1[4] && getS == 1 || addHeightY <= maxMin1[3] && getS == 2 || addHeightY == 0)
						{
							double addHeightX = Abs(addHeight1);
							int getS2 = Common.Functions.getViewTypeGroup(Main.tempObject[tempVar1].viewType);

							if (getS2 == 1)
							{
								// For group-1 views the ideal height replaces the depth and is
								// reduced by the depth only when the depth is smaller, keeping the
								// value from going negative: depth 30 against ideal 100 gives 70,
								// depth 120 leaves 100.
								addHeightX = Common.Functions.idealAbsHeight(Main.tempObject[tempVar1].objectType2, Main.tempObject[tempVar1].region, Main.tempObject[tempVar1].viewType, false, lastTempVar);

								if (Abs(addHeight1) < addHeightX)
								{
									addHeightX -= Abs(addHeight1);
								}
							}

							addHeightX = Abs(addHeightX);

							if (addHeightX >= maxMin2[1] && getS2 == 2 || addHeightX <= maxMin2[2] && getS2 == 1)
							{
								areSurrounded = true;
							}
						}
					}
					else if ((maxMin2[1] > maxMin1[4] && maxMin2[2] < maxMin1[3]) || (maxMin2[1] > maxMin1[3] && maxMin2[2] < maxMin1[4]))
					{
						double addHeightX = Abs(addHeight1);
						int getS2 = Common.Functions.getViewTypeGroup(Main.tempObject[tempVar1].viewType);

						if (getS2 == 1 && addHeightX != 0)
						{
							addHeightX = Common.Functions.idealAbsHeight(Main.tempObject[tempVar1].objectType2, Main.tempObject[tempVar1].region, Main.tempObject[tempVar1].viewType, false, lastTempVar);

							if (Abs(addHeight1) < addHeightX)
							{
								addHeightX -= Abs(addHeight1);
							}
						}
						addHeightX = Abs(addHeightX);

						if (addHeightX >= maxMin2[4] && getS2 == 1 || addHeightX <= maxMin2[3] && getS2 == 2 || addHeightX == 0)
						{
							double addHeightY = Abs(addHeight2);
							int getS = Common.Functions.getViewTypeGroup(Main.tempObject[tempVar2].viewType);

							if (addHeightY >= maxMin1[1] && getS == 2 || addHeightY <= maxMin1[2] && getS == 1)
							{
								Main.tempObject[tempVar1].isInverse = true;
								areSurrounded = true;
							}
						}
					}
				}
			}
			else if (Main.tempObject[tempVar2].viewType == viewType.top && Main.tempObject[tempVar1].viewType == viewType.bottom || Main.tempObject[tempVar1].viewType == viewType.top && Main.tempObject[tempVar2].viewType == viewType.bottom)
			{
				double[,] coords0 = null;
				string[] types0 = null;

				if (Main.tempObject[tempVar2].objectType2 == XMLObjectType2.circle || Main.tempObject[tempVar1].objectType2 == XMLObjectType2.circle || Main.tempObject[tempVar2].objectType2 == XMLObjectType2.arcsbundle || Main.tempObject[tempVar1].objectType2 == XMLObjectType2.arcsbundle)
				{
					coords0 = new double[3, 10];
					types0 = new string[3];
				}

				if (Main.tempObject[tempVar2].objectType2 == XMLObjectType2.circle)
				{
					types0[1] = Main.tempObject[tempVar2].objectType2.ToString();
					coords0[1, 1] = Main.tempObject[tempVar2].coords[1];
					coords0[1, 2] = Main.tempObject[tempVar2].coords[2];
					coords0[1, 3] = Main.tempObject[tempVar2].coords[3];
				}
				else if (Main.tempObject[tempVar2].objectType2 == XMLObjectType2.arcsbundle)
				{
					types0[1] = Main.tempObject[tempVar2].objectType2.ToString();
					coords0[1, 1] = (double)Main.tempObject[tempVar2].globalIndex;
				}

				if (Main.tempObject[tempVar1].objectType2 == XMLObjectType2.circle)
				{
					types0[2] = Main.tempObject[tempVar1].objectType2.ToString();
					coords0[2, 1] = Main.tempObject[tempVar1].coords[1];
					coords0[2, 2] = Main.tempObject[tempVar1].coords[2];
					coords0[2, 3] = Main.tempObject[tempVar1].coords[3];
				}
				else if (Main.tempObject[tempVar1].objectType2 == XMLObjectType2.arcsbundle)
				{
					types0[2] = Main.tempObject[tempVar1].objectType2.ToString();
					// Stores the global index here, as the other branches do.
					coords0[2, 1] = (double)Main.tempObject[tempVar1].globalIndex;
				}

				// lastTempVar is the scratch slot for any arc object the box test loads.
				areSurrounded = checkItemSurrounded_Item(maxMin2, maxMin1, true, types0, coords0, lastTempVar);
			}

			return areSurrounded;
		}


		/// <summary>
		/// Lists the objects in the same view that lie inside object globalIndex, which is loaded
		/// into slot tempVar0 while each candidate goes into tempVar0 + 1. Element 0 of the result
		/// holds the count and elements 1 onward the regions of the contained objects, while the
		/// slot's containedTypes and containedGlobalIndices receive their types and global indices.
		/// At most 99 objects are recorded.
		/// </summary>
		public static int[] containedElements(int globalIndex, int tempVar0, int lastTempVar)
		{
			XML.XMLObjects.Functions.fromObjectToValues(globalIndex, false, tempVar0);
			int tempVar = tempVar0 + 1;
			// lastTempVar is raised to at least tempVar0 + 2 so the box tests' scratch slot never
			// equals the candidate slot; tempVar0 = 3 gives candidate slot 4 and lastTempVar at
			// least 5.
			if (lastTempVar <= tempVar)
			{
				lastTempVar = tempVar + 1;
			}

			int[] functReturn = new int[100];
			int objectsInside = 0;
			// Box of the containing object, computed once and reused for every candidate.
			double[] maxMin0 = Common.Functions.getMaxMinArray(globalIndex, lastTempVar);

			try
			{
				int i = 0;
				int thatRegion;

				do
				{
					i++;
					XMLObjectType2 thisType = Main.curFile_XML.objectType2[i];
					thatRegion = Main.curFile_XML.object2Region[i];

					if (thatRegion >= 1 && Main.curFile_XML.regionWrong[thatRegion] == false)
					{
						XML.XMLObjects.Functions.fromObjectToValues(i, false, tempVar);

						if (Main.tempObject[tempVar].viewType == Main.tempObject[tempVar0].viewType)
						{
							bool value0 = false;
							// A bundle/circle verdict of 1 accepts the candidate directly; 2
							// rejects it; 0 and -1 fall back to the box test.
							int value = circlesArcsBundlesContained(tempVar0, tempVar, false);

							if (value == 1)
							{
								value0 = true;
							}
							else if (value == 0 || value == -1)
							{
								double[,] coords0 = null;
								string[] types0 = null;

								// Rows are built only when a circle or arcs bundle is involved;
								// row 1 holds candidate data and row 2 data of the containing
								// object, each chosen by the containing object's type.
								if (Main.tempObject[tempVar].objectType2 == XMLObjectType2.circle || Main.tempObject[tempVar0].objectType2 == XMLObjectType2.circle || Main.tempObject[tempVar].objectType2 == XMLObjectType2.arcsbundle || Main.tempObject[tempVar0].objectType2 == XMLObjectType2.arcsbundle)
								{
									coords0 = new double[3, 10];
									types0 = new string[3];
								}

								if (Main.tempObject[tempVar0].objectType2 == XMLObjectType2.circle)
								{
									types0[1] = Main.tempObject[tempVar0].objectType2.ToString();
									coords0[1, 1] = Main.tempObject[tempVar].coords[1];
									coords0[1, 2] = Main.tempObject[tempVar].coords[2];
									coords0[1, 3] = Main.tempObject[tempVar].coords[3];
								}
								else if (Main.tempObject[tempVar0].objectType2 == XMLObjectType2.arcsbundle)
								{
									types0[1] = Main.tempObject[tempVar].objectType2.ToString();
									coords0[1, 1] = (double)i;
								}

								if (Main.tempObject[tempVar0].objectType2 == XMLObjectType2.circle)
								{
									types0[2] = Main.tempObject[tempVar0].objectType2.ToString();
									coords0[2, 1] = Main.tempObject[tempVar0].coords[1];
									coords0[2, 2] = Main.tempObject[tempVar0].coords[1];
									coords0[2, 3] = Main.tempObject[tempVar0].coords[1];
								}
								else if (Main.tempObject[tempVar0].objectType2 == XMLObjectType2.arcsbundle)
								{
									types0[2] = Main.tempObject[tempVar0].objectType2.ToString();
									coords0[2, 1] = (double)globalIndex;
								}

								// The box of object i is tested against the box of globalIndex.
								double[] maxMin1 = Common.Functions.getMaxMinArray(i, lastTempVar);
								// Without countEquals a candidate sharing an exact side with the
								// containing box is rejected unless the arc rule in
								// checkItemSurrounded_Item accepts it.
								value0 = checkItemSurrounded_Item(maxMin1, maxMin0, false, types0, coords0, lastTempVar);
							}

							if (value0)
							{
								// Stops at 99 entries, so index 99 is the last one written in the
								// 100-element array.
								if (objectsInside >= 99)
								{
									break;
								}

								objectsInside += 1;
								Main.tempObject[tempVar0].containedTypes[objectsInside] = Main.tempObject[tempVar].objectType2;
								Main.tempObject[tempVar0].containedGlobalIndices[objectsInside] = Main.tempObject[tempVar].globalIndex;
								functReturn[objectsInside] = Main.tempObject[tempVar].region;
							}

							// An abort request returns {0, 0, 0} in place of the partial list.
							if (Start.curFile_Global.getOut)
							{
								return new[] { 0, 0, 0 };
							}
						}
					}
				}
				while (i < Main.curFile_XML.object2Count);
			}
			catch { }

			// Set after the try, so when an exception ends the scan early the entries found so far
			// are still counted.
			functReturn[0] = objectsInside;

			// Region numbers are made distinct by returningDistinctIntArray with slot tempVar + 1;
			// containedTypes is then reordered through that slot's sortIndexArray, reading from a
			// clone so no entry is overwritten before it is read.
			if (objectsInside > 0)
			{
				XMLObjectType2[] tempATypes = (XMLObjectType2[])Main.tempObject[tempVar0].containedTypes.Clone();
				functReturn = Common.Functions.returningDistinctIntArray(functReturn, tempVar + 1);

				int j = 0;

				do
				{
					j += 1;
					Main.tempObject[tempVar0].containedTypes[j] = tempATypes[Main.tempObject[tempVar + 1].sortIndexArray[j]];
				}
				while (j < objectsInside);
			}
			return functReturn;
		}

		/// <summary>
		/// True when both objects are arcs bundles with fewer than 10 arcs and fewer than 10
		/// arcStraight entries each, and the arcs of the first bundle that find a twin in the
		/// second reach 40% of the smaller arc count. index1 is loaded into slot tempVar and index2
		/// into tempVar + 1.
		/// </summary>
		public static bool canFormSameBundle(int index1, int index2, int tempVar)
		{
			int similarArcs = 0;
			bool theresult = false, theBoolean = false;
			int tempVar1 = tempVar;

			XML.XMLObjects.Functions.fromObjectToValues(index1, false, tempVar1);
			int tempVar2 = tempVar1 + 1;
			XML.XMLObjects.Functions.fromObjectToValues(index2, false, tempVar2);

			if (Main.tempObject[tempVar1].objectType2 != XMLObjectType2.arcsbundle || Main.tempObject[tempVar2].objectType2 != XMLObjectType2.arcsbundle)
			{
				return false;
			}
			else
			{
				if (Main.tempObject[tempVar1].arcCircle_count < 10 && Main.tempObject[tempVar2].arcCircle_count < 10 && Main.tempObject[tempVar1].arcStraight_count < 10 && Main.tempObject[tempVar2].arcStraight_count < 10)
				{
					int i = 0;

					do
					{
						i++;
						double[] Ti = new double[4];

						Ti[1] = Main.tempObject[tempVar1].arcCircle_vals[i, 1];
						Ti[2] = Main.tempObject[tempVar1].arcCircle_vals[i, 2];
						Ti[3] = Main.tempObject[tempVar1].arcCircle_vals[i, 3];

						int j = 0;

						do
						{
							j++;
							double[] Tj = new double[4];

							Tj[1] = Main.tempObject[tempVar2].arcCircle_vals[j, 1];
							Tj[2] = Main.tempObject[tempVar2].arcCircle_vals[j, 2];
							Tj[3] = Main.tempObject[tempVar2].arcCircle_vals[j, 3];

							// Two arcs match when centre and radius agree after rounding to 3
							// decimals; each arc of the first bundle counts at most once.
							if (Round(Ti[1], 3) == Round(Tj[1], 3) && Round(Ti[2], 3) == Round(Tj[2], 3) && Round(Ti[3], 3) == Round(Tj[3], 3))
							{
								similarArcs++;
								break;
							}
						}
						while (j < Main.tempObject[tempVar2].arcCircle_count);
					}
					while (i < Main.tempObject[tempVar1].arcCircle_count);

					int maxim = Main.tempObject[tempVar1].arcCircle_count;
					if (Main.tempObject[tempVar2].arcCircle_count < maxim) { maxim = Main.tempObject[tempVar2].arcCircle_count; }

					// Ratio against the smaller count: 2 matches with counts 5 and 4 give 2 / 4 =
					// 0.5, which passes.
					if (Convert.ToDouble(similarArcs) / Convert.ToDouble(maxim) >= 0.4)
					{
						theresult = true;
					}
				}
			}
			return theresult;
		}

		/// <summary>
		/// Tests whether circle inputCircleVals lies inside circleSurroundingVals; both arrays hold
		/// centre x, y and radius in slots 1 to 3. The boxes must nest strictly first; then aligned
		/// or near-concentric centres pass at once, and other cases compare extreme points along
		/// the direction of the centre offset, with widening factors 1.3 and 0.7 that checkingCuts
		/// sets to 1.
		/// </summary>
		public static bool checkCircleSurrounded_CIRCLE(double[] inputCircleVals, double[] circleSurroundingVals, bool checkingCuts)
		{
			bool functAnswer = false;

			try
			{
				double add1 = circleSurroundingVals[2] + circleSurroundingVals[3];
				double add2 = circleSurroundingVals[2] - circleSurroundingVals[3];
				double add3 = circleSurroundingVals[1] + circleSurroundingVals[3];
				double add4 = circleSurroundingVals[1] - circleSurroundingVals[3];

				//circle to be checked
				double first1 = inputCircleVals[2] + inputCircleVals[3];
				double first2 = inputCircleVals[2] - inputCircleVals[3];
				double first3 = inputCircleVals[1] + inputCircleVals[3];
				double first4 = inputCircleVals[1] - inputCircleVals[3];

				// Strict box nesting: surrounding (0, 0, 10) and input (3, 4, 2) give 10 > 6, -10
				// < 2, 10 > 5 and -10 < 1, so the test goes on.
				if (add1 > first1 && add2 < first2 && add3 > first3 & add4 < first4)
				{
					double y4diffX = Abs(circleSurroundingVals[1] - inputCircleVals[1]);
					double y4diffY = Abs(circleSurroundingVals[2] - inputCircleVals[2]);

					// Centres sharing an exact x or y value pass with no further test, which also
					// keeps the divisions below from seeing a zero offset.
					if (y4diffX == 0 || y4diffY == 0)
					{
						functAnswer = true;
					}
					else if (((y4diffX / circleSurroundingVals[3]) <= 0.01) && ((y4diffY / circleSurroundingVals[3]) <= 0.01) && circleSurroundingVals[3] >= 2)
					{
						functAnswer = true;
					}
					else
					{
						// theta4 is the angle of the centre offset plus an angle that grows with
						// the radius ratio; offset (3, 4) with radii 2 and 10 gives atan(4/3) ≈
						// 0.927 plus atan(0.21) ≈ 0.207, about 1.134 radians.
						double thetaPlus = Atan(y4diffY / y4diffX);
						double thetaMinus = Atan(1.05 * inputCircleVals[3] / circleSurroundingVals[3]);
						double theta4 = thetaPlus + thetaMinus;
						double SD1 = 0;

						// Extreme points of the surrounding circle along theta4, relative to its
						// own centre, swapped so y1 and x1 hold the larger value.
						double y1 = circleSurroundingVals[3] * Sin(theta4);
						double y3 = -1 * circleSurroundingVals[3] * Sin(theta4);

						if (y1 < y3)
						{
							SD1 = y1;
							y1 = y3;
							y3 = SD1;
						}

						double x1 = circleSurroundingVals[3] * Cos(theta4);
						double x3 = -1 * circleSurroundingVals[3] * Cos(theta4);

						if (x1 < x3)
						{
							SD1 = x1;
							x1 = x3;
							x3 = SD1;
						}

						// Matching points of the input circle, shifted by its centre offset so
						// both sets share the surrounding circle's origin.
						double y5diffX = inputCircleVals[1] - circleSurroundingVals[1];
						double y5diffY = inputCircleVals[2] - circleSurroundingVals[2];

						double y5 = y5diffY + inputCircleVals[3] * Sin(theta4);
						double y6 = y5diffY - 1 * inputCircleVals[3] * Sin(theta4);

						if (y5 < y6)
						{
							SD1 = y5;
							y5 = y6;
							y6 = SD1;
						}

						double x5 = y5diffX + inputCircleVals[3] * Cos(theta4);
						double x6 = y5diffX - 1 * inputCircleVals[3] * Cos(theta4);

						if (x5 < x6)
						{
							SD1 = x5;
							x5 = x6;
							x6 = SD1;
						}

						// Upper bounds are moved up (positive times 1.3, negative times 0.7) and
						// lower bounds moved down, widening the surrounding extent on both sides;
						// checkingCuts removes this tolerance.
						double mult1 = 1.3, mult2 = 0.7;

						if (checkingCuts)
                        {
							mult1 = 1;
							mult2 = 1;
						}

						double y1SD1 = mult1 * y1;

						if (y1 < 0)
						{
							y1SD1 = mult2 * y1;
						}

						double x1SD1 = mult1 * x1;

						if (x1 < 0)
						{
							x1SD1 = mult2 * y1;
						}

						double y3SD1 = mult2 * y3;
						if (y3 < 0)
						{
							y3SD1 = mult1 * y3;
						}

						double x3SD1 = mult2 * x3;
						if (x3 < 0)
						{
							x3SD1 = mult1 * x3;
						}

						// All four input points within the widened extent; the pair still fails
						// when the radii sum is below 1.05 times the centre distance.
						if (y1SD1 > y5 && x3SD1 < x6 && y3SD1 < y6 && x1SD1 > x5)
						{
							bool bigEnough = true;

							double centreDist1 = Abs(inputCircleVals[1] - circleSurroundingVals[1]);
							double centreDist2 = Abs(inputCircleVals[2] - circleSurroundingVals[2]);
							double Distx4 = Pow(Pow(centreDist1, 2) + Pow(centreDist2, 2), 0.5);

							if (circleSurroundingVals[3] + inputCircleVals[3] < 1.05 * Distx4)
                            {
								bigEnough = false;
                            }

							if (bigEnough)
							{
								functAnswer = true;
							}
						}
						else
						{
							double centreDist1 = Abs(inputCircleVals[1] - circleSurroundingVals[1]);
							double centreDist2 = Abs(inputCircleVals[2] - circleSurroundingVals[2]);
							double Distx4 = Pow(Pow(centreDist1, 2) + Pow(centreDist2, 2), 0.5);

							// Otherwise the surrounding radius must reach the centre distance plus
							// the scaled input radius with a 1% margin: distance 5, radius 2 and
							// mult1 1.3 give 1.01 × 7.6 = 7.676, so radius 10 passes.
							Distx4 = 1.01 * (Distx4 + mult1 * inputCircleVals[3]);

							if (circleSurroundingVals[3] >= Distx4)
							{
								functAnswer = true;
							}
						}
					}
				}
			}
			catch
			{
				// Any exception in the test gives false.
				return false;
			}
			return functAnswer;
		}

		/// <summary>
		/// Returns the share of circles in valid regions that lie inside some object of type
		/// inputObject in the same view, from 0 to 1; 3 surrounded circles out of 4 give 0.75, and
		/// no circles give 0. Only polygon and arcsbundle input types are tested, the first by the
		/// box of its straights' ends and the second by its maxMin box. Each circle is loaded into
		/// slot tempVar and each candidate into tempVar + 1.
		/// </summary>
		public static double revolveSurroundingObject(XMLObjectType2 inputObject, int tempVar)
		{
			double returnThis = 0;
			double circNo = 0;
			double circSurroundNo = 0;
			// Slots 1 to 3 hold centre x, y and radius, the layout checkCircleSurrounded_POLYGON
			// reads.
			double[] cVals = new double[4];
			int i = 0;

			do
			{
				i += 1;

				if (Main.curFile_XML.objectType2[i] == XMLObjectType2.circle)
				{
					XML.XMLObjects.Functions.fromObjectToValues(i, false, tempVar);
					cVals[1] = Main.tempObject[tempVar].coords[1];
					cVals[2] = Main.tempObject[tempVar].coords[2];
					cVals[3] = Main.tempObject[tempVar].coords[3];
					int theseRegion = Main.tempObject[tempVar].region;
					viewType viewType0 = Main.tempObject[tempVar].viewType;
					bool isInside = false;

					if (theseRegion > 0 && Main.curFile_XML.regionWrong[theseRegion] == false)
					{
						circNo += 1;
						// The inner scan stops at the first object that surrounds the circle, so
						// each circle counts once.
						int j = 0;
						do
						{
							j += 1;
							// Slot tempVar + 1 is loaded for object j when its type matches.
							int tempVar1 = tempVar + 1;
							if (Main.curFile_XML.objectType2[j] == inputObject) { XML.XMLObjects.Functions.fromObjectToValues(j, false, tempVar1); }

							if (Main.curFile_XML.objectType2[j] == inputObject && inputObject == XMLObjectType2.polygon)
							{
								int thatReg = Main.tempObject[tempVar1].region;
								viewType viewType1 = Main.tempObject[tempVar1].viewType;

								// continue in a do-while jumps to the loop condition, so an
								// unusable polygon just moves on to the next j.
								if (thatReg <= 0 || Main.curFile_XML.regionWrong[thatReg] || viewType1 != viewType0)
                                {
									continue;
                                }
								else
								{
									// Each straight becomes "start _ end" from its two stored
									// ends, which checkCircleSurrounded_POLYGON splits on the
									// underscore; a straight with a null end leaves a null entry,
									// which that method skips.
									string[] polysIDs = new string[Main.tempObject[tempVar1].straightsCount + 1];

									int k = 0;

									do
									{
										k += 1;

										if (Main.tempObject[tempVar1].straights[k, 1] != null && Main.tempObject[tempVar1].straights[k, 2] != null)
										{
											polysIDs[k] = Main.tempObject[tempVar1].straights[k, 1] + " _ " + Main.tempObject[tempVar1].straights[k, 2];
										}
									}
									while (k < Main.tempObject[tempVar1].straightsCount);

									isInside = checkCircleSurrounded_POLYGON(cVals, polysIDs);

									if (isInside == false)
                                    {
										continue;
                                    }
									else
                                    {
										break;
                                    }
								}
							}
							else if (Main.curFile_XML.objectType2[j] == XMLObjectType2.arcsbundle && inputObject == XMLObjectType2.arcsbundle)
							{
								int thatReg = Main.tempObject[tempVar1].region;
								viewType viewType1 = Main.tempObject[tempVar1].viewType;

								if (thatReg > 0 && Main.curFile_XML.regionWrong[thatReg] == false && viewType1 == viewType0)
                                {
									// The bundle's box corners as four "x,y" points, so the
									// polygon test reduces to box nesting.
									string[] polysIDs = new string[5];
									polysIDs[1] = Common.Functions.convertDoubleToString(Main.tempObject[tempVar1].maxMin[1]) + "," + Common.Functions.convertDoubleToString(Main.tempObject[tempVar1].maxMin[3]);
									polysIDs[2] = Common.Functions.convertDoubleToString(Main.tempObject[tempVar1].maxMin[1]) + "," + Common.Functions.convertDoubleToString(Main.tempObject[tempVar1].maxMin[4]);
									polysIDs[3] = Common.Functions.convertDoubleToString(Main.tempObject[tempVar1].maxMin[2]) + "," + Common.Functions.convertDoubleToString(Main.tempObject[tempVar1].maxMin[3]);
									polysIDs[4] = Common.Functions.convertDoubleToString(Main.tempObject[tempVar1].maxMin[2]) + "," + Common.Functions.convertDoubleToString(Main.tempObject[tempVar1].maxMin[4]);

									isInside = checkCircleSurrounded_POLYGON(cVals, polysIDs);

									if (isInside)
									{
										break;
									}
								}
							}
						}
						while (j < Main.curFile_XML.object2Count);

						if (isInside)
                        {
							circSurroundNo += 1;
                        }
					}

					// An abort request returns 0 regardless of circles already counted.
					if (Start.curFile_Global.getOut)
					{
						return 0;
					}
				}
			}
			while (i < Main.curFile_XML.object2Count);

			if (circNo > 0) { returnThis = circSurroundNo / circNo; }

			return returnThis;
		}



		/// <summary>
		/// Treats the polygon as the box spanning all its points and returns true when the circle's
		/// box lies strictly inside it. Entries are either "x,y _ x,y" or "x,y"; null entries are
		/// skipped, and -1111 marks a bound not yet set. A circle at (5, 5) with radius 2 against
		/// points spanning 0 to 10 on both axes gives true.
		/// </summary>
		public static bool checkCircleSurrounded_POLYGON(double[] inputCircleVals, string[] polygonSurroundingVals)
		{
			bool functReturn = false;
			double yMax = -1111, yMin = -1111;
			double xMax = -1111, xMin = -1111;
			string[] breakIt0 = null;
			string[] breakIt1 = null;

			foreach (string breaker0 in polygonSurroundingVals)
			{
				if (breaker0 != null)
				{
					if (breaker0.Contains("_"))
					{
						breakIt0 = breaker0.Split('_');
						breakIt1 = breakIt0[0].Trim().Split(',');

						double xVal1 = Common.Functions.convertToDouble(breakIt1[0].Trim());
						if (xMax == -1111 || xVal1 > xMax) { xMax = xVal1; }
						if (xMin == -1111 || xVal1 < xMin) { xMin = xVal1; }

						double yVal1 = Common.Functions.convertToDouble(breakIt1[1].Trim());
						if (yMax == -1111 || yVal1 > yMax) { yMax = yVal1; }
						if (yMin == -1111 || yVal1 < yMin) { yMin = yVal1; }

						breakIt1 = breakIt0[1].Trim().Split(',');

						xVal1 = Common.Functions.convertToDouble(breakIt1[0].Trim());
						if (xMax == -1111 || xVal1 > xMax) { xMax = xVal1; }
						if (xMin == -1111 || xVal1 < xMin) { xMin = xVal1; }

						yVal1 = Common.Functions.convertToDouble(breakIt1[1].Trim());
						if (yMax == -1111 || yVal1 > yMax) { yMax = yVal1; }
						if (yMin == -1111 || yVal1 < yMin) { yMin = yVal1; }
					}
					else
					{
						breakIt0 = breaker0.Split(',');

						double xVal1 = Common.Functions.convertToDouble(breakIt0[0].Trim());
						if (xMax == -1111 || xVal1 > xMax) { xMax = xVal1; }
						if (xMin == -1111 || xVal1 < xMin) { xMin = xVal1; }

						double yVal1 = Common.Functions.convertToDouble(breakIt0[1].Trim());
						if (yMax == -1111 || yVal1 > yMax) { yMax = yVal1; }
						if (yMin == -1111 || yVal1 < yMin) { yMin = yVal1; }
					}
				}
			}
			double circ_y = inputCircleVals[2] + inputCircleVals[3];
			double circ_y1 = inputCircleVals[2] - inputCircleVals[3];
			double circ_x = inputCircleVals[1] + inputCircleVals[3];
			double circ_x1 = inputCircleVals[1] - inputCircleVals[3];

			// Strict inequalities: a circle touching an edge of the box is not inside.
			if (yMax > circ_y && yMin < circ_y1 && xMax > circ_x && xMin < circ_x1)
			{
				functReturn = true;
			}

			return functReturn;
		}


		/// <summary>
		/// Lists the objects inside object count0: same view, valid region, and a region different
		/// from count0's. count0 is loaded into slot tempVar and each candidate into tempVar + 1;
		/// element 0 holds the count and elements 1 onward the global indices.
		/// </summary>
		public static int[] surroundedObjects(int count0, int tempVar)
		{
			int[] returnArray = new int[500];

			try
			{
				bool isInside;
				int firstRegion = Main.curFile_XML.object2Region[count0];
				XMLObjectType2 firstType2 = Main.curFile_XML.objectType2[count0];
				int tempVar0 = tempVar;

				XML.XMLObjects.Functions.fromObjectToValues(count0, false, tempVar0);
				viewType viewTypeKeeper = Main.tempObject[tempVar0].viewType;
				int returnThatCount = 0;
				int tempVar1 = tempVar0 + 1;

				int j = 0;
				do
				{
					j++;
					int region1 = Main.curFile_XML.object2Region[j];
					XMLObjectType2 type1 = Main.curFile_XML.objectType2[j];

					// Objects in count0's own region are skipped, so objects sharing a region are
					// never listed as surrounded.
					if (region1 >= 1 && Main.curFile_XML.regionWrong[region1] == false && j != count0 && region1 != firstRegion)
					{

						XML.XMLObjects.Functions.fromObjectToValues(j, false, tempVar1);
						viewType viewType1 = Main.tempObject[tempVar1].viewType;

						if (viewTypeKeeper == viewType1)
						{
							// checkSurrounded takes the surrounding slot first and the checked
							// slot second.
							isInside = checkSurrounded(tempVar0, tempVar1);

							if (isInside)
							{
								returnThatCount++;
								returnArray[returnThatCount] = j;
							}
						}

						if (Start.curFile_Global.getOut)
						{
							return new int[] { 0, 0, 0 };
						}
					}
				}
				while (j < Main.curFile_XML.object2Count);

				// Written only after the loop, so an exception that ends the scan leaves element 0
				// at 0 while entries already written stay.
				returnArray[0] = returnThatCount;
			}
			catch { }

			return returnArray;
		}

		/// <summary>
		/// Circle pairs use the circle test with its tolerance on; other pairs use the box test
		/// with equal sides allowed and the slot above both given ones as scratch. Types come from
		/// Main.curFile_XML through each slot's globalIndex, not from the slots' objectType2.
		/// </summary>
		public static bool checkSurrounded(int tempVarSurrounding, int tempVarToCheck)
        {
			bool functReturn = false;

			int maxVar = tempVarSurrounding;

			if (tempVarToCheck > maxVar) { maxVar = tempVarToCheck; }

			XMLObjectType2 type0 = Main.curFile_XML.objectType2[Main.tempObject[tempVarSurrounding].globalIndex];
			XMLObjectType2 type1 = Main.curFile_XML.objectType2[Main.tempObject[tempVarToCheck].globalIndex];

			if (type0 == XMLObjectType2.circle && type1 == XMLObjectType2.circle)
			{
				// Slot 0 is padding so centre and radius sit at 1 to 3, as
				// checkCircleSurrounded_CIRCLE reads them.
				double[] cVals0 = new[] { 0.0, Main.tempObject[tempVarToCheck].coords[1], Main.tempObject[tempVarToCheck].coords[2], Main.tempObject[tempVarToCheck].coords[3] };
				double[] cVals1 = new[] { 0.0, Main.tempObject[tempVarSurrounding].coords[1], Main.tempObject[tempVarSurrounding].coords[2], Main.tempObject[tempVarSurrounding].coords[3] };
				if (checkCircleSurrounded_CIRCLE(cVals0, cVals1, false))
				{
					functReturn = true;
				}
			}
			else
			{
				if (checkItemSurrounded_Item(Main.tempObject[tempVarToCheck].maxMin, Main.tempObject[tempVarSurrounding].maxMin, true, null, null, maxVar + 1))
				{
					functReturn = true;
				}
			}
			return functReturn;
		}

		/// <summary>
		/// Lists the objects that contain object count0 by running surroundedObjects for every
		/// other valid object and looking count0 up in its result, so the work grows with the
		/// square of the object count. Slot tempVar1 is reset first, and surroundedObjects uses
		/// slots tempVar1 + 1 and tempVar1 + 2. Stops at 499 hits, or at exitIfEqualTo hits when
		/// that is above 0; element 0 holds the count.
		/// </summary>
		public static int[] objectsContainingInput(int count0, int tempVar1, int exitIfEqualTo)
		{
			int[] returnArray = new int[500];
			int surrRegionCount = 0;

			Current_OBJECT.restart(tempVar1); // this is the base object

			int i = 0;
			do
			{
				i++;
				int region1 = Main.curFile_XML.object2Region[i];

				if (region1 >= 1 && Main.curFile_XML.regionWrong[region1] == false && i != count0)
				{
					int[] temp = Functions.surroundedObjects(i, tempVar1 + 1);
					int functCount1 = temp[0];
					// intInArray is given the range 1 to the count, so element 0, the count
					// itself, is left out of the search.
					bool isTrue = Common.Functions.intInArray(count0, temp, 1, functCount1);

					if (isTrue == true)
					{
						surrRegionCount += 1;
						returnArray[surrRegionCount] = i;
					}

					if (surrRegionCount >= 499 || (exitIfEqualTo > 0 && surrRegionCount >= exitIfEqualTo))
					{
						break; // array size limit
					}

					if (Start.curFile_Global.getOut)
					{
						return new int[] { 0, 0, 0 };
					}
				}
			}
			while (i < Main.curFile_XML.object2Count);

			returnArray[0] = surrRegionCount;
			return returnArray;
		}


		/// <summary>
		/// Returns false when a valid arcs bundle has an arc with nearly the same centre (0.985)
		/// and radius (0.99) as the circle in coords0[1..3], or an arc with that centre whose
		/// radius the circle exceeds by 5% or more while the bundle's box is not inside the
		/// circle's box. Only an arcsbundle check type with bundles present does any work;
		/// otherwise true is returned.
		/// </summary>
		public static bool circleIsValid(double[] coords0, XMLObjectType2 object2ToCheck, int tempVar)
		{
			bool theBoolean = true;

			try
			{
				if (object2ToCheck == XMLObjectType2.arcsbundle && Main.curFile_XML.arcsBundleCount > 0)
				{
					int i = 0;
					do
					{
						i++;
						int reg = Main.curFile_XML.object2Region[i];
						if (reg >= 1 && Main.curFile_XML.regionWrong[reg] == false && Main.curFile_XML.objectType2[i] == XMLObjectType2.arcsbundle)
						{
							XML.XMLObjects.Functions.fromObjectToValues(i, false, tempVar);
							int j = 0;

							do
							{
								j++;

								if (Common.Functions.comparingSimilarVals(coords0[1], Main.tempObject[tempVar].arcCircle_vals[j, 1], 0.985) && Common.Functions.comparingSimilarVals(coords0[2], Main.tempObject[tempVar].arcCircle_vals[j, 2], 0.985))
								{
									if (Common.Functions.comparingSimilarVals(coords0[3], Main.tempObject[tempVar].arcCircle_vals[j, 3], 0.99))
									{
										theBoolean = false;
										break;
									}
									else if (coords0[3] >= 1.05 * Main.tempObject[tempVar].arcCircle_vals[j, 3])
									{
										// The bundle's box is tested inside the circle's box with
										// no equal sides allowed, slot tempVar + 1 serving as
										// scratch.
										double[] array1 = Common.Functions.getMaxMinArray(i, tempVar + 1);
										double[] array = Common.Functions.maxMinArray_CIRCLE(coords0);
										bool boolea = Functions.checkItemSurrounded_Item(array1, array, false, null, null, tempVar + 1);
										if (boolea == false)
										{
											theBoolean = false;
											break;
										}
									}
								}
							}
							while (j < Main.tempObject[tempVar].arcCircle_count);

							if (theBoolean == false)
							{
								break;
							}
						}
					}
					while (i < Main.curFile_XML.object2Count);
				}
			}
			catch { }
			// Exceptions inside the scan are swallowed and the value reached so far is returned.
			return theBoolean;
		}

		/// <summary>
		/// Searches the valid objects of type type0 for one matching the object in slot tempVar0,
		/// loading each into slot tempVar1, and returns the first global index l whose matched
		/// element count reaches minMatches and whose share of tempVar0's elements reaches
		/// matchesRatio, or 0. Elements are straights and splines for straights bundles, straights
		/// for polygons, and arcs, arc straights and arc splines for arcs bundles, each compared at
		/// 0.985 by the Similarity helpers. An arcs bundle that is only nearly similar stops the
		/// search with 0 and leaves its index in arcsBundlePrevSimilar.
		/// </summary>
		public static int isObject2Repeated(int tempVar0, XMLObjectType2 type0, double matchesRatio, int minMatches, int tempVar1)
		{
			int getAns = 0;
			int count1 = 0, count2 = 0, count4 = 0;

			int l = 0;

			do
			{
				l++;
				int region0 = Main.curFile_XML.object2Region[l];
				if (region0 >= 1 && Main.curFile_XML.regionWrong[region0] == false && Main.curFile_XML.objectType2[l] == type0)
				{
					XML.XMLObjects.Functions.fromObjectToValues(l, false, tempVar1);
					// count4 restarts for each candidate; count1, tempVar0's element count, is
					// recomputed per candidate.
					count4 = 0;

					if (type0 == XMLObjectType2.straightsbundle)
					{
						count1 = Main.tempObject[tempVar0].straightsCount + Main.tempObject[tempVar0].splinesCount;

						// An object with no elements ends the whole search with 0, not just this
						// candidate.
						if (count1 < 1) { break; }
						if (Main.tempObject[tempVar0].straightsCount > 0)
						{
							int i = 0;

							do
							{
								i++;
								int j = 0;

								do
								{
									j++;
									// Each element of tempVar0 counts at most once, at its first
									// similar element in the candidate.
									if (ObjectsType1.Similarity.twoStraightsAreSimilar(new[] { "", Main.tempObject[tempVar0].straights[i, 1], Main.tempObject[tempVar0].straights[i, 2] }, new[] { "", Main.tempObject[tempVar1].straights[j, 1], Main.tempObject[tempVar1].straights[j, 2] }, 0.985))
									{
										count4++;
										break;
									}
								}
								while (j < Main.tempObject[tempVar1].straightsCount);
							}
							while (i < Main.tempObject[tempVar0].straightsCount);
						}

						if (Main.tempObject[tempVar0].splinesCount > 0)
						{
							int i = 0;

							do
							{
								i++;
								int j = 0;

								do
								{
									j++;
									if (ObjectsType1.Similarity.twoSplinesAreSimilar(new[] { "", Main.tempObject[tempVar0].splines[i, 1], Main.tempObject[tempVar0].splines[i, 2], Main.tempObject[tempVar0].splines[i, 3], Main.tempObject[tempVar0].splines[i, 4] }, new[] { "", Main.tempObject[tempVar1].splines[j, 1], Main.tempObject[tempVar1].splines[j, 2], Main.tempObject[tempVar1].splines[j, 3], Main.tempObject[tempVar1].splines[j, 4] }, 0.985))
									{
										count4++;
										break;
									}
								}
								while (j < Main.tempObject[tempVar1].splinesCount);
							}
							while (i < Main.tempObject[tempVar0].splinesCount);
						}
					}
					else if (type0 == XMLObjectType2.polygon)
					{
						count1 = Main.tempObject[tempVar0].straightsCount;

						if (count1 < 1) { break; }

						// A candidate without straights is skipped; since count1 is at least 1
						// here, only that half of the condition can apply.
						if ((Main.tempObject[tempVar0].straightsCount > 0 &&
							Main.tempObject[tempVar1].straightsCount == 0) ||
							(Main.tempObject[tempVar0].straightsCount == 0 &&
							Main.tempObject[tempVar1].straightsCount > 0)) { continue; }


						if (Main.tempObject[tempVar0].straightsCount > 0)
						{
							int i = 0;
							do
							{
								i++;
								int j = 0;

								do
								{
									j++;
									if (ObjectsType1.Similarity.twoStraightsAreSimilar(new[] { "", Main.tempObject[tempVar0].straights[i, 1], Main.tempObject[tempVar0].straights[i, 2] }, new[] { "", Main.tempObject[tempVar1].straights[j, 1], Main.tempObject[tempVar1].straights[j, 2] }, 0.985))
									{
										count4++;
										break;
									}
								}
								while (j < Main.tempObject[tempVar1].straightsCount);
							}
							while (i < Main.tempObject[tempVar0].straightsCount);
						}
					}
					else if (type0 == XMLObjectType2.arcsbundle)
					{
						count1 = Main.tempObject[tempVar0].arcCircle_count + Main.tempObject[tempVar0].arcStraight_count + Main.tempObject[tempVar0].arcSpline_count;

						if (count1 < 1) { break; }
						int bc1 = 0;
						int i = 0;

						do
						{
							i++;
							int j = 0;

							do
							{
								j++;
								if (ObjectsType1.Similarity.twoArcsAreSimilar(new[] { 0, Main.tempObject[tempVar0].arcCircle_vals[i, 1], Main.tempObject[tempVar0].arcCircle_vals[i, 2], Main.tempObject[tempVar0].arcCircle_vals[i, 3], Main.tempObject[tempVar0].arcCircle_vals[i, 4], Main.tempObject[tempVar0].arcCircle_vals[i, 5] }, new[] { 0, Main.tempObject[tempVar1].arcCircle_vals[j, 1], Main.tempObject[tempVar1].arcCircle_vals[j, 2], Main.tempObject[tempVar1].arcCircle_vals[j, 3], Main.tempObject[tempVar1].arcCircle_vals[j, 4], Main.tempObject[tempVar1].arcCircle_vals[j, 5] }, 0.985))
								{
									bc1 += 1;
									count4 += 1;
									break;
								}
							}
							while (j < Main.tempObject[tempVar1].arcCircle_count);
						}
						while (i < Main.tempObject[tempVar0].arcCircle_count);

						var firstCheck = false;

						// Each element group must match on its own: reaching matchesRatio passes
						// outright, reaching 75% of it passes but records l as nearly similar.
						// With matchesRatio 0.8 and 4 arcs, 3 matches give 0.75, below 0.8 but
						// above 0.6, so l is recorded.
						if (bc1 > 0)
						{
							if (Convert.ToDouble(bc1) / Convert.ToDouble(Main.tempObject[tempVar0].arcCircle_count) >= matchesRatio)
							{
								firstCheck = true;
							}
							else if (Convert.ToDouble(bc1) / Convert.ToDouble(Main.tempObject[tempVar0].arcCircle_count) >= 0.75 * matchesRatio)
							{
								Main.curFile_XML.arcsBundlePrevSimilar = l;
								firstCheck = true;
							}
						}

						// A group that falls short clears the record and moves on to the next
						// candidate.
						if (firstCheck == false)
						{
							Main.curFile_XML.arcsBundlePrevSimilar = 0;
							continue;
						}

						if (Main.tempObject[tempVar0].arcStraight_count > 0)
						{
							bc1 = 0;
							i = 0;

							do
							{
								i++;
								int j = 0;

								do
								{
									j++;
									if (ObjectsType1.Similarity.twoStraightsAreSimilar(new[] { "", Main.tempObject[tempVar0].arcStraight_vals[i, 1], Main.tempObject[tempVar0].arcStraight_vals[i, 2] }, new[] { "", Main.tempObject[tempVar1].arcStraight_vals[j, 1], Main.tempObject[tempVar1].arcStraight_vals[j, 2] }, 0.985))
									{
										bc1 += 1;
										count4++;
										break;
									}
								}
								while (j < Main.tempObject[tempVar1].arcStraight_count);
							}
							while (i < Main.tempObject[tempVar0].arcStraight_count);

							firstCheck = false;

							if (bc1 > 0)
							{
								if (Convert.ToDouble(bc1) / Convert.ToDouble(Main.tempObject[tempVar0].arcStraight_count) >= matchesRatio)
								{
									firstCheck = true;
								}
								else if (Convert.ToDouble(bc1) / Convert.ToDouble(Main.tempObject[tempVar0].arcStraight_count) >= 0.75 * matchesRatio)
								{
									Main.curFile_XML.arcsBundlePrevSimilar = l;
									firstCheck = true;
								}
							}

							if (firstCheck == false)
							{
								Main.curFile_XML.arcsBundlePrevSimilar = 0;
								continue;
							}
						}

						if (Main.tempObject[tempVar0].arcSpline_count > 0)
						{
							i = 0;

							do
							{
								i++;
								int j = 0;

								do
								{
									j++;
									if (ObjectsType1.Similarity.twoStraightsAreSimilar(new[] { "", Main.tempObject[tempVar0].arcSpline_vals[i, 1], Main.tempObject[tempVar0].arcSpline_vals[i, 2], Main.tempObject[tempVar0].arcSpline_vals[i, 3], Main.tempObject[tempVar0].arcSpline_vals[i, 4] }, new[] { "", Main.tempObject[tempVar1].arcSpline_vals[j, 1], Main.tempObject[tempVar1].arcSpline_vals[j, 2], Main.tempObject[tempVar1].arcSpline_vals[j, 3], Main.tempObject[tempVar1].arcSpline_vals[j, 4] }, 0.985))
									{
										bc1 += 1;
										count4 += 1;
										break;
									}
								}
								while (j < Main.tempObject[tempVar1].arcSpline_count);
							}
							while (i < Main.tempObject[tempVar0].arcSpline_count);

							firstCheck = false;

							if (bc1 > 0)
							{
								if (Convert.ToDouble(bc1) / Convert.ToDouble(Main.tempObject[tempVar0].arcSpline_count) >= matchesRatio)
								{
									firstCheck = true;
								}
								else if (Convert.ToDouble(bc1) / Convert.ToDouble(Main.tempObject[tempVar0].arcSpline_count) >= 0.75 * matchesRatio)
								{
									Main.curFile_XML.arcsBundlePrevSimilar = l;
									firstCheck = true;
								}
							}

							if (firstCheck == false)
							{
								Main.curFile_XML.arcsBundlePrevSimilar = 0;
								continue;
							}
						}
					}

					// A recorded near match ends the search with 0 ahead of the ratio test;
					// arcsBundlePrevSimilar is read here whatever type0 is.
					if (Main.curFile_XML.arcsBundlePrevSimilar > 0)
					{
						getAns = 0;
						break;
					}
					else if (count4 >= minMatches && (Convert.ToDouble(count4) / Convert.ToDouble(count1)) >= matchesRatio)
					{
						getAns = l;
						break;
					}
				}
			}
			while (l < Main.curFile_XML.object2Count);

			return getAns;
		}


		/// <summary>
		/// Picks from listObjects (count in element 0, global indices from 1) the one that most
		/// tightly contains objectToCheck. An empty list gives 0 and a list of one returns its only
		/// entry. Small circles first look for a listed circle with nearly the same centre and a
		/// larger but similar radius; otherwise the listed object with the smallest box area wins,
		/// skipping areas similar to the checked object's own. When nothing qualifies the result is
		/// 1.
		/// </summary>
		public static int closestContainingObject(int[] listObjects, int objectToCheck, int tempVar)
		{
			int theFunctReturn = 0;

			if (listObjects[0] < 1) { return 0; }
			else if (listObjects[0] == 1) { return listObjects[1]; }

			XML.XMLObjects.Functions.fromObjectToValues(objectToCheck, false, tempVar);

			double prevArea = Abs(Main.tempObject[tempVar].maxMin[2] - Main.tempObject[tempVar].maxMin[1]) * Abs(Main.tempObject[tempVar].maxMin[4] - Main.tempObject[tempVar].maxMin[3]);
			double currArea = -1111;
			int currAreaInd = 0;
			int i = 0;

			// Radius 20 or less only; among circles with centres similar at 0.985 and a radius
			// larger and similar at 0.4, the smallest radius wins, 9999 serving as the starting
			// bound.
			if (Main.tempObject[tempVar].objectType2 == XMLObjectType2.circle && Main.tempObject[tempVar].coords[3] <= 20)
			{
				double radius = 9999;
				int radInd = 0;
				double radAcceptDiff = 0.4;
				double[] circOrigin = Main.tempObject[tempVar].coords;

				do
				{
					i++;

					int tempIndex = listObjects[i];
					int tempReg = Main.curFile_XML.object2Region[tempIndex];

					if (tempIndex != objectToCheck && tempReg >= 1 && Main.curFile_XML.regionWrong[tempReg] == false && Main.curFile_XML.objectType2[tempIndex] == XMLObjectType2.circle)
					{
						XML.XMLObjects.Functions.fromObjectToValues(tempIndex, false, tempVar);
						double[] circChecked = Main.tempObject[tempVar].coords;

						if (Common.Functions.comparingSimilarVals(circOrigin[1], circChecked[1], 0.985) && Common.Functions.comparingSimilarVals(circOrigin[2], circChecked[2], 0.985) && circChecked[3] > circOrigin[3] && Common.Functions.comparingSimilarVals(circOrigin[3], circChecked[3], radAcceptDiff) && circChecked[3] < radius)
						{
							radius = circChecked[3];
							radInd = tempIndex;
						}
					}
				}
				while (i < listObjects[0]);

				if (radInd > 0)
				{
					return radInd;
				}
			}

			currArea = -1111;
			currAreaInd = 0;
			i = 0;

			do
			{
				i++;

				int tempIndex = listObjects[i];
				int tempReg = Main.curFile_XML.object2Region[tempIndex];

				if (tempReg >= 1 && Main.curFile_XML.regionWrong[tempReg] == false)
				{
					double tempArea;

					XML.XMLObjects.Functions.fromObjectToValues(tempIndex, false, tempVar);
					tempArea = Abs(Main.tempObject[tempVar].maxMin[2] - Main.tempObject[tempVar].maxMin[1]) * Abs(Main.tempObject[tempVar].maxMin[4] - Main.tempObject[tempVar].maxMin[3]);

					// Areas similar at 0.99 to the checked object's area are skipped, so an object
					// of the same size is not picked.
					if (Common.Functions.comparingSimilarVals(tempArea, prevArea, 0.99) == false)
					{
						if (currArea == -1111)
						{
							currArea = tempArea;
							currAreaInd = tempIndex;
						}
						else
						{
							if (tempArea < currArea)
							{
								currArea = tempArea;
								currAreaInd = tempIndex;
							}
						}
					}
				}
			}
			while (i < listObjects[0]);

			theFunctReturn = currAreaInd;

			// With no candidate the result falls back to 1 rather than 0.
			if (theFunctReturn == 0)
			{
				theFunctReturn = 1;
			}

			return theFunctReturn;
		}

		/// <summary>
		/// Box test of slot tempVarToCheck inside slot tempVarSurrounding with no equal sides
		/// allowed and no type data; the slot one above the one chosen by smallBigTwoVals with the
		/// big option serves as scratch and is reset through Current_OBJECT.restart when it is
		/// still null.
		/// </summary>
		public static bool isContained_NEW(int tempVarToCheck, int tempVarSurrounding)
		{
			bool theBoolean = false;

			int smallestTempVar = (int)Common.Functions.smallBigTwoVals(tempVarToCheck, tempVarSurrounding, Common.Variables.smallOrbig.big);
			int otherTempVar = smallestTempVar + 1;

			if (Main.tempObject[otherTempVar] == null)
			{
				Current_OBJECT.restart(otherTempVar);
			}

			theBoolean = checkItemSurrounded_Item(Main.tempObject[tempVarToCheck].maxMin, Main.tempObject[tempVarSurrounding].maxMin,
				false, null, null, otherTempVar);

			return theBoolean;
		}


	}
}
