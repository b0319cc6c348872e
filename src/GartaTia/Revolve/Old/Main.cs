/*
 * Groups the current revolve points by radius and collects the distinct heights found at each
 * radius. It then classifies how many radii sit at the minimum and maximum height, and flags
 * negative heights that have no twin elsewhere. sortingRevolveArrays sorts radii, pairs heights
 * with them, calls groupingSameRadiusItemsTogether and scans the resulting groups.
 * markValidNegativeHeights reads those groups, so it must run afterwards, and it uses
 * determineOriginalIndices to map heights back to point indices. Arrays are 1-based with slot 0
 * unused, and values are compared after rounding to three decimals.
 */
using System;
using System.Windows.Forms;
namespace GartaTia.Revolve.Old
{
	class Main
	{
		public static void sortingRevolveArrays ()
		{
			//------------------------//
			//Start: SORT TWO SETS (BOTH UPPER AND LOWER GROUP)
			//------------------------//
			XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSecondLowestHeight = 0;
			XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSecondHighestHeight = 0;
			// Arrays are 1-based, so slot 2 is the second value: for heights 4, 1, 7, 9 the
			// ascending sort gives 1, 4, 7, 9 and yields 4, and the descending sort yields 7.
			if (XML.XMLObjects.Main.curFile_XML.revolvePreValsCount > 1) {
				double[] HolderOne = Common.Functions.orderAscendently (XML.XMLObjects.Main.curFile_XML.revolvePreValsHeight, XML.XMLObjects.Main.curFile_XML.revolvePreValsCount, false);
				XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSecondLowestHeight = HolderOne [2];
				HolderOne = Common.Functions.orderDescendently (XML.XMLObjects.Main.curFile_XML.revolvePreValsHeight, XML.XMLObjects.Main.curFile_XML.revolvePreValsCount, false);
				XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSecondHighestHeight = HolderOne [2];
			}
			//FIRST GROUP
			double[] ArrayOne = new double[XML.XMLObjects.Main.curFile_XML.revolvePreValsCount + 1];
			int curCount = 0;
			// The do-while runs its body before testing, so at least one point is assumed; column
			// 3 of the coordinates is the value that determineOriginalIndices treats as the
			// radius.
			do {
				curCount = curCount + 1;
				ArrayOne [curCount] = XML.XMLObjects.Main.curFile_XML.revolvePreValsCoords [curCount, 3];
			} while (curCount < XML.XMLObjects.Main.curFile_XML.revolvePreValsCount);
			// Heights are picked below through Common.Start.tempItem.sortIndexArray, read right
			// after restartTemp and the radius sort, so that ArrayTwo[i] is handed to the grouping
			// call as the height of ArrayOneSorted[i].
			XML.Running.Current_TEMP.restartTemp ();
			double[] ArrayOneSorted = Common.Functions.orderAscendently (ArrayOne, XML.XMLObjects.Main.curFile_XML.revolvePreValsCount, false);

			//SECOND GROUP
			double[] ArrayTwo = new double[XML.XMLObjects.Main.curFile_XML.revolvePreValsCount + 1];
			curCount = 0;
			do {
				curCount = curCount + 1;
				ArrayTwo [curCount] = XML.XMLObjects.Main.curFile_XML.revolvePreValsHeight [Common.Start.tempItem.sortIndexArray [curCount]];
			} while (curCount < XML.XMLObjects.Main.curFile_XML.revolvePreValsCount);

			//THIRD GROUP: SORTED
			groupingSameRadiusItemsTogether (ArrayOneSorted, ArrayTwo, XML.XMLObjects.Main.curFile_XML.revolvePreValsCount);
			//------------------------//
			//END: SORT TWO SETS (BOTH UPPER AND LOWER GROUP)
			//------------------------//

			//------------------------//
			//START: FIND MIN RADIUS AT MIN HEIGHT
			//------------------------//
			XML.XMLObjects.Main.curFile_XML.revolvePreValsMinRadiusAtMinHeight = -1111;
			curCount = 0;

			//CHECK HOW MANY DIFFERENT RADIUS ARE AT THE MIN RADIUS HEIGHT AND WHICH RADIUS IS THE SMALLEST AT THIS HEIGHT
			int numberMinRadiusMinHeight = 0;
			int numberMinRadiusMaxHeight = 0;
			do {
				curCount = curCount + 1;
				int heightIndex = 0;
				do {
					heightIndex = heightIndex + 1;
					// Absolute values are compared, so a height of -2 matches a minimum height of
					// 2.
					if (Math.Round (Math.Abs (XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortHeights [curCount, heightIndex]), 3) == Math.Round (Math.Abs (XML.XMLObjects.Main.curFile_XML.revolvePreValsMinHeight), 3)) { //MIN RADIUS HEIGHT MATCH
						numberMinRadiusMinHeight = numberMinRadiusMinHeight + 1;
						XML.XMLObjects.Main.curRevolve_XML.revolveCalcsHasZeroOnlyBottomRadius = XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortRadii [curCount];
						if (XML.XMLObjects.Main.curFile_XML.revolvePreValsMinRadiusAtMinHeight == -1111) {
							XML.XMLObjects.Main.curFile_XML.revolvePreValsMinRadiusAtMinHeight = XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortRadii [curCount];
						} else {
							if (XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortRadii [curCount] < XML.XMLObjects.Main.curFile_XML.revolvePreValsMinRadiusAtMinHeight) {
								XML.XMLObjects.Main.curFile_XML.revolvePreValsMinRadiusAtMinHeight = XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortRadii [curCount];
							}
						}
						// Leaving after the first min-height match means each group adds at most
						// one to the min count, and a group whose min match comes first skips its
						// max test for later heights.
						break;
					} else 
					if (Math.Round (Math.Abs (XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortHeights [curCount, heightIndex]), 3) == Math.Round (Math.Abs (XML.XMLObjects.Main.curFile_XML.revolvePreValsMaxHeight), 3)) { //MAX RADIUS HEIGHT MATCH
						numberMinRadiusMaxHeight = numberMinRadiusMaxHeight + 1;
						XML.XMLObjects.Main.curRevolve_XML.revolveCalcsHasZeroOnlyTopRadius = XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortRadii [curCount];
					}
				} while (heightIndex < XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortHeightsCount [curCount]);
			} while (curCount < XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortRadiiCount);

			// Exactly one radius at each extreme gives 1; otherwise only the side with a single
			// radius keeps its radius value, and any other mix, zero counts included, gives -1
			// with both cleared.
			if (numberMinRadiusMinHeight == 1 && numberMinRadiusMaxHeight == 1) {
				XML.XMLObjects.Main.curRevolve_XML.revolveCalcsHasZeroRadius = 1;
			} else 
			if (numberMinRadiusMinHeight == 1 && numberMinRadiusMaxHeight > 1) {
				XML.XMLObjects.Main.curRevolve_XML.revolveCalcsHasZeroRadius = 2;
				XML.XMLObjects.Main.curRevolve_XML.revolveCalcsHasZeroOnlyTopRadius = 0;
			} else 
			if (numberMinRadiusMinHeight > 1 && numberMinRadiusMaxHeight == 1) {
				XML.XMLObjects.Main.curRevolve_XML.revolveCalcsHasZeroRadius = 3;
				XML.XMLObjects.Main.curRevolve_XML.revolveCalcsHasZeroOnlyBottomRadius = 0;
			} else {
				XML.XMLObjects.Main.curRevolve_XML.revolveCalcsHasZeroOnlyTopRadius = 0;
				XML.XMLObjects.Main.curRevolve_XML.revolveCalcsHasZeroOnlyBottomRadius = 0;
				XML.XMLObjects.Main.curRevolve_XML.revolveCalcsHasZeroRadius = -1;
			}
			//------------------------//
			//END: FIND MIN RADIUS AT MIN HEIGHT
			//------------------------//
		}
		/// <summary>
		/// Builds revolveCalcsSortRadii and revolveCalcsSortHeights. For radii 1, 1, 2 with heights
		/// 5, 6, 5 it makes group 1 with radius 1 and heights 5, 6, and group 2 with radius 2 and
		/// height 5, then sets the radius count to 2.
		/// </summary>
		public static void groupingSameRadiusItemsTogether (double[] radiiArray_ORIG, double[] heightsArray_ORIG, int origTot)
		{
			int groupCount = 0;
			int curCount = 0;
			do {
				curCount = curCount + 1;
				bool matchCount_ON = false;
				// Searches the groups made so far; a radius already present is skipped, because
				// its heights were all collected when its group was created.
				if (groupCount > 0) {
					int groupIndex = 0;
					do {
						groupIndex = groupIndex + 1;
						if (Math.Round (XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortRadii [groupIndex], 3) == Math.Round (radiiArray_ORIG [curCount], 3)) {
							matchCount_ON = true;
							break;
						}
                    } while (groupIndex < groupCount);
                }
				if (matchCount_ON == false) {
					groupCount++;
					XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortRadii [groupCount] = radiiArray_ORIG [curCount];
					// A new group scans every input item, not just the later ones, and gathers the
					// heights of all items sharing its radius.
					int origIndex = 0;
					do {
						origIndex = origIndex + 1;
						if (Math.Round (XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortRadii [groupCount], 3) == Math.Round (radiiArray_ORIG [origIndex], 3)) {
							bool matchHeight_ON = false;
							if (XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortHeightsCount [groupCount] > 0) {
								int groupHeightIndex = 0;
								do {
									groupHeightIndex = groupHeightIndex + 1;
									// Heights are compared with their sign, so 5 and -5 become two
									// separate entries in one group.
									if (Math.Round (XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortHeights [groupCount, groupHeightIndex], 3) == Math.Round (heightsArray_ORIG [origIndex], 3)) {
										matchHeight_ON = true;
										break;
									}
								} while (groupHeightIndex < XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortHeightsCount [groupCount]);
							}
							if (matchHeight_ON == false) {
								// Entries are appended after whatever count the group slot already
								// holds, so counts left over from before this call would carry
								// into the new groups.
								XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortHeightsCount [groupCount] = XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortHeightsCount [groupCount] + 1;
								XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortHeights [groupCount, XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortHeightsCount [groupCount]] = heightsArray_ORIG [origIndex];
							}
						}
					} while (origIndex < origTot);
				}
			} while (curCount < origTot);
			XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortRadiiCount = groupCount;
		}
		public static void markValidNegativeHeights ()
		{
			//HEIGHT DATA: NEGATIVE HEIGHT VERIFICATION - FILTER OUT BAD POINTS
			XML.XMLObjects.Main.curRevolve_XML.revolveCalcsRightNegativeHeight = new bool [1000];
			int curCount = 0;
			do {
				curCount = curCount + 1;
				double good_SelectedRadiusVal = XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortRadii [curCount];
				double[] good_SelectedHeights = new double [XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortHeightsCount [curCount] + 1];
				int heightIndex = 0;
				do {
					heightIndex = heightIndex + 1;
					good_SelectedHeights [heightIndex] = XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortHeights [curCount, heightIndex];
				} while (heightIndex < XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortHeightsCount [curCount]);

				// matchNo 1 picks, for each height, the first point with this radius and that
				// absolute height.
				int[] good_SelectedIndicesOrig = determineOriginalIndices (good_SelectedRadiusVal, good_SelectedHeights, XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortHeightsCount [curCount], 1);

				int selectedIndex = 0;
				do {
					selectedIndex = selectedIndex + 1;
					int indexOriginal = good_SelectedIndicesOrig [selectedIndex];
					//positive height is matching with a negative height!! (IMPORTANT FOR BEST FIT MATCHING)
					double val = XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortHeights [curCount, selectedIndex];
					// Only negative heights are tested; a positive height is never flagged.
					if (val < 0) {
						bool match = false; //NOT A TWIN NEG - vs POS HEIGHT - Those I have to circumvent!
						int otherCount = 0;
						// Scans every other group until a height with the same absolute value
						// turns up. With a single group nothing is compared, so every negative
						// height in it is flagged.
						do {
							otherCount = otherCount + 1;
							if (curCount != otherCount) {
								int otherHeightIndex = 0;
								do {
									otherHeightIndex = otherHeightIndex + 1;
									if (Math.Abs (Math.Round (XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortHeights [otherCount, otherHeightIndex], 3)) == Math.Abs (Math.Round (val, 3))) {
										match = true;
										break;
									}
                                } while (otherHeightIndex < XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortHeightsCount [otherCount]);
                            }
                        } while (!(match == true || otherCount >= XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortRadiiCount));
						// A flag is set only when no other radius holds a height of the same size.
						// For example, -2 at radius 1 stays unflagged if radius 3 has 2, but is
						// flagged if radius 3 has only 4.
						if (match == false) {
							XML.XMLObjects.Main.curRevolve_XML.revolveCalcsRightNegativeHeight [indexOriginal] = true;
						}
					}
				} while (selectedIndex < XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortHeightsCount [curCount]);
			} while (curCount < XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortRadiiCount);
		}
		/// <summary>
		/// Returns a 1-based array of point indices, one per entry of heightVals; an entry stays 0
		/// when fewer than matchNo points match.
		/// </summary>
		public static int[] determineOriginalIndices (double radiusVal, double[] heightVals, int heightValsTot, int matchNo)
		{
			//RESULT: ARRAY OF THE HEIGHTS AND THEIR ORIGINAL INDEX

			int[] actualIndices = new int [heightValsTot + 1];
			int match = 0;
			int heightValIndex = 0;
			do {
				heightValIndex = heightValIndex + 1;
				double diffVal = heightVals [heightValIndex];
				match = 0;
				int curCount = 0;
				do {
					curCount = curCount + 1;
					// The height test ignores sign, so 3 and -3 at the same radius both resolve to
					// the same first matching point.
					if (Math.Round (XML.XMLObjects.Main.curFile_XML.revolvePreValsCoords [curCount, 3], 3) == Math.Round (radiusVal, 3) && Math.Round (Math.Abs (XML.XMLObjects.Main.curFile_XML.revolvePreValsHeight [curCount]), 3) == Math.Round (Math.Abs (diffVal), 3)) {
						match = match + 1;
						// matchNo counts matches in point order; 2 would skip the first matching
						// point and take the second.
						if (match == matchNo) {
							actualIndices [heightValIndex] = curCount;
							break;
						}
					}
				} while (curCount < XML.XMLObjects.Main.curFile_XML.revolvePreValsCount);
			} while (heightValIndex < heightValsTot);
			return actualIndices;
		}
	}
}
