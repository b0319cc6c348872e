/*
 * Runs a chain of final correction passes over the parsed drawing objects. Every pass reads
 * objects through the shared XML.XMLObjects.Main.tempObject slots and walks the 1-based object2
 * tables of curFile_XML, loading an object into a slot with fromObjectToValues before reading it.
 * Start calls the passes in a fixed order with slot 1 as the working slot; passes that compare two
 * objects also use slot 2. The passes are: rounding of straight bundles; removal of small open
 * arcs bundles, which first tries turning each one into a circle; resolution of overlapping
 * top-view bundles; circle-against-bundle cuts; and arcs-bundle extension.
 * nonTopBundlePotentialWrong is a separate public check that compares one bundle's straights with
 * bundles in perpendicular views through a chain of private helpers.
 */
using System;
using System.Windows.Forms;

namespace GartaTia.FinalCorrections {
	class Bundles {
		/// <summary>
		/// The passes run in this order, each on slot 1. Rounding is skipped when the file has
		/// neither polygons nor straight bundles, and the circle pass is skipped when it has no
		/// circles.
		/// </summary>
		public static void Start() {
			if (XML.XMLObjects.Main.curFile_XML.polygonCount +
						XML.XMLObjects.Main.curFile_XML.straightsBundleCount > 0) {
				straightsBundlesRounding(1);
			}
			removingNonClosedBundles(1);
			analyseCuttingBundles(1);
			
			if (XML.XMLObjects.Main.curFile_XML.circleCount > 0) {
				analyseBundleCuttingCircle(1);
			}
			
			Functions.extendArcsBundles(1);
		}
		
		/// <summary>
		/// Returns true when the bundle already loaded in slot tempVar0 (global index index0,
		/// region region0) conflicts with some bundle of a perpendicular view, that is, when
		/// viewToViewStraightsAnalysis reports false for any candidate. Returns false on any early
		/// exit or when no candidate conflicts. The lastTempVar slot is overwritten for every
		/// candidate, so callers must not keep data there.
		/// </summary>
		public static bool nonTopBundlePotentialWrong(int tempVar0, int index0,
										int region0, Common.Variables.viewType viewType0,
										int lastTempVar) {
			bool result = false;
			
			// Only the [1] entry of the returned counts is checked here: below 3 the bundle is
			// never reported.
			int[] validCnt0 = XML.XMLObjects.Functions.validElementsInObject2(
										tempVar0, XML.XMLObjects.Main.curFile_XML.objectType2[index0]);
			if (validCnt0[1] < 3) {
				return false;
			}
			
			double areaTOP, areaObj;
			// Top-view bundles get two extra exits: being the current global item, or having a
			// bounding-box area similar (factor 0.985) to the largest top-view area among arcs
			// bundles, polygons and straight bundles.
			if (viewType0 == Common.Variables.viewType.top) {
				areaTOP = Common.Functions.biggestAreaPerViewType(
								new Common.Variables.viewType[] { Common.Variables.viewType.top },
								new Common.Variables.XMLObjectType2[] { 
										Common.Variables.XMLObjectType2.arcsbundle,
										Common.Variables.XMLObjectType2.polygon, 
										Common.Variables.XMLObjectType2.straightsbundle },
								lastTempVar);
				
				if (Common.Start.curItem_Global.curTempIndex == index0) {
					return false;
				}
				
				// Bounding-box area is |maxMin[2]-maxMin[1]| * |maxMin[4]-maxMin[3]|; for 0..10
				// and 0..5 it is 50.
				areaObj = Math.Abs(
									XML.XMLObjects.Main.tempObject[tempVar0].maxMin[2] -
													XML.XMLObjects.Main.tempObject[tempVar0].maxMin[1]) *
						Math.Abs(XML.XMLObjects.Main.tempObject[tempVar0].maxMin[4] -
													XML.XMLObjects.Main.tempObject[tempVar0].maxMin[3]);
				
				if (Common.Functions.comparingSimilarVals(areaObj, areaTOP, 0.985)) {
					return false;
				}
			}
			
			int tempVar1 = lastTempVar;
			
			int totStraights0 = XML.XMLObjects.Main.tempObject[tempVar0].straightsCount;
			string[,] straights0 = XML.XMLObjects.Main.tempObject[tempVar0].straights;
			// Arcs bundles keep their segments in arcStraight_count/arcStraight_vals instead of
			// straightsCount/straights, so the pair is switched to match the object type.
			if (XML.XMLObjects.Main.tempObject[tempVar0].objectType2 ==
					Common.Variables.XMLObjectType2.arcsbundle) {
				totStraights0 = XML.XMLObjects.Main.tempObject[tempVar0].arcStraight_count;
				straights0 = XML.XMLObjects.Main.tempObject[tempVar0].arcStraight_vals;
			}
			
			int index1 = 0;
			// Walks every global object from 1 to object2Count; the do/while body runs once before
			// the bound is tested.
			do {
				index1 += 1;
				
				int region1 = XML.XMLObjects.Main.curFile_XML.object2Region[index1];
				// A candidate must be another object in another valid region (region >= 1 and not
				// flagged in regionWrong), and must not be a circle.
				if (index1 != index0 && region1 != region0 &&
						region1 >= 1 && !XML.XMLObjects.Main.curFile_XML.regionWrong[region1] &&
						XML.XMLObjects.Main.curFile_XML.objectType2[index1] !=
									Common.Variables.XMLObjectType2.circle) {
					// Loads the candidate into lastTempVar, replacing whatever the previous
					// iteration left there.
					XML.XMLObjects.Functions.fromObjectToValues(index1, false, tempVar1);
					
					Common.Variables.viewType viewType1 = XML.XMLObjects.Main.tempObject[tempVar1].viewType;
					// Only views that are neither viewType0 nor its parallel counterpart from
					// getParallelViewType are compared.
					if (viewType1 != viewType0 && 
							viewType1 != Common.Functions.getParallelViewType(viewType0)) {
						
						int[] validCnt1 = XML.XMLObjects.Functions.validElementsInObject2(
										tempVar1, XML.XMLObjects.Main.curFile_XML.objectType2[index1]);
						if (validCnt1[1] >= 3) {
							int totStraights1 = XML.XMLObjects.Main.tempObject[tempVar1].straightsCount;
							string[,] straights1 = XML.XMLObjects.Main.tempObject[tempVar1].straights;
							if (XML.XMLObjects.Main.tempObject[tempVar1].objectType2 ==
									Common.Variables.XMLObjectType2.arcsbundle) {
								totStraights1 = XML.XMLObjects.Main.tempObject[tempVar1].arcStraight_count;
								straights1 = XML.XMLObjects.Main.tempObject[tempVar1].arcStraight_vals;
							}
							
							// The first candidate judged inconsistent ends the search with true;
							// later candidates are not examined.
							if (!viewToViewStraightsAnalysis(tempVar0, straights0, totStraights0, viewType0,
													tempVar1, straights1, totStraights1, viewType1)) {
								return true;
							}
						}
					}
				}
			} while (index1 < XML.XMLObjects.Main.curFile_XML.object2Count);
			
			return result;
		}
		
		/// <summary>
		/// Returns true when the two bundles are consistent or the test does not apply, and false
		/// when the straight-by-straight checks find a conflict. A bundle whose box area is larger
		/// than the other's, or similar to it with factor 0.3, is never flagged.
		/// </summary>
		private static bool viewToViewStraightsAnalysis(int tempVar0, string[,] straights0, int totStraights0,
								Common.Variables.viewType viewType0, int tempVar1, string[,] straights1, 
								int totStraights1, Common.Variables.viewType viewType1) {
			double areaObj0 = Math.Abs(XML.XMLObjects.Main.tempObject[tempVar0].maxMin[2] -
											XML.XMLObjects.Main.tempObject[tempVar0].maxMin[1]) *
							Math.Abs(XML.XMLObjects.Main.tempObject[tempVar0].maxMin[4] -
											XML.XMLObjects.Main.tempObject[tempVar0].maxMin[3]);
			double areaObj1 = Math.Abs(XML.XMLObjects.Main.tempObject[tempVar1].maxMin[2] -
											XML.XMLObjects.Main.tempObject[tempVar1].maxMin[1]) *
							Math.Abs(XML.XMLObjects.Main.tempObject[tempVar1].maxMin[4] -
											XML.XMLObjects.Main.tempObject[tempVar1].maxMin[3]);
			if (areaObj0 > areaObj1 ||
					Common.Functions.comparingSimilarVals(areaObj0, areaObj1, 0.3)) {
				return true;
			}
			
			bool result = true;
			
			// Top-view bundles go straight to wrongStraights_TOP. Bundles in other views reach the
			// detailed checks only when secondCondition holds; otherwise the result stays true.
			if (viewType0 == Common.Variables.viewType.top) {
				return wrongStraights_TOP(tempVar0, straights0, totStraights0, viewType0,
										tempVar1, straights1, totStraights1, viewType1);
			} else {
				// The absolute heights[1] of the bundle's own region decides the gate, and a zero
				// height always opens it.
				string[] heights = Common.Functions.heightsForARegion(XML.XMLObjects.Main.tempObject[tempVar0].region);
				double height = Math.Abs(Common.Functions.convertToDouble(heights[1]));
				
				bool secondCondition = false;
				if (height == 0) {
					secondCondition = true;
				} else {
					// The reference extent is the Y span of the top view, or its X span when the
					// bundle is a left/right view; a height similar to it (factor 0.65) opens the
					// gate.
					double totHeights = Math.Abs(XML.XMLObjects.Main.curFile_XML.maxY_TOP -
													XML.XMLObjects.Main.curFile_XML.minY_TOP);
					if (viewType0 == Common.Variables.viewType.left ||
							viewType0 == Common.Variables.viewType.right) {
						totHeights = Math.Abs(XML.XMLObjects.Main.curFile_XML.maxX_TOP -
												XML.XMLObjects.Main.curFile_XML.minX_TOP);
					}
					
					if (Common.Functions.comparingSimilarVals(height, totHeights, 0.65)) {
						secondCondition = true;
					} else if (XML.XMLObjects.Main.tempObject[tempVar0].objectType2 ==
									Common.Variables.XMLObjectType2.arcsbundle) {
						// Otherwise the gate opens only for an open contour, tested with the
						// arcs-bundle or the straights-bundle closed-contour check according to
						// the object type.
						if (!XML.ObjectImprovements.ClosedContour.contourIsClosed_arcsBundle(
										tempVar0, false, false)) {
							secondCondition = true;
						}
					} else {
						if (!XML.ObjectImprovements.ClosedContour.contourIsClosed_straightsBundle(
										tempVar0, false)) {
							secondCondition = true;
						}
					}
				}
				
				if (secondCondition) {
					// The checker is chosen by the other bundle's view: top/bottom goes to
					// viewToViewStraights_TOP, and every other view goes to
					// viewToViewStraights_OTHER.
					if (viewType1 == Common.Variables.viewType.top ||
							viewType1 == Common.Variables.viewType.bottom) {
						result = viewToViewStraights_TOP(tempVar0, straights0, totStraights0, viewType0,
														tempVar1, straights1, totStraights1, viewType1);
					} else {
						result = viewToViewStraights_OTHER(tempVar0, straights0, totStraights0, viewType0,
														tempVar1, straights1, totStraights1, viewType1);
					}
				}
			}
			
			return result;
		}
		
		/// <summary>
		/// Returns false when at least two matches are found between the top-view straights and a
		/// front/back bundle, and true otherwise. Other viewType1 values never add a match, so they
		/// always yield true. Rows are 1-based, and each is wrapped as a three-entry array with
		/// index 0 unused, matching the [1]/[2] indexing used throughout.
		/// </summary>
		private static bool wrongStraights_TOP(int tempVar0, string[,] straights0, int totStraights0,
								Common.Variables.viewType viewType0, int tempVar1, string[,] straights1, 
								int totStraights1, Common.Variables.viewType viewType1) {
			bool result = true;
			
			int count = 0;
			int index0 = 0;
			do {
				index0 += 1;
				
				string[] staight0 = new string[] { "", straights0[index0, 1],
													straights0[index0, 2] };
				if (Common.Calcs.Straights.straightIsValid(staight0)) {
					double[] straightVals01 = Common.Functions.valsInStraightString(staight0[1]);
					double[] straightVals02 = Common.Functions.valsInStraightString(staight0[2]);
					
					// Spans along the parsed components [1] and [2] between the two endpoints.
					double distAlex = Math.Abs(straightVals01[1] - straightVals02[1]);
					double distAlez = Math.Abs(straightVals01[2] - straightVals02[2]);
					
					if (viewType1 == Common.Variables.viewType.front ||
							viewType1 == Common.Variables.viewType.back) {
						// alfa stays 90 for a segment with no span in component [1]; otherwise it
						// is Math.Atan of the span ratio, which is in radians.
						double alfa = 90.0;
						if (distAlex > 0) {
							alfa = Math.Atan(distAlez / distAlex);
						}
						
						// A segment with alfa similar to 0 (factor 0.985) is matched against the
						// other bundle's straights. A segment with alfa similar to 90 is matched
						// against the other region's height instead.
						if (Common.Functions.comparingSimilarVals(alfa, 0, 0.985)) {
							int index1 = 0;
							do {
								index1 += 1;
								
								string[] staight1 = new string[] { "", straights1[index1, 1],
																	straights1[index1, 2] };
								if (Common.Calcs.Straights.straightIsValid(staight1)) {
									double[] straightVals11 = Common.Functions.valsInStraightString(staight1[1]);
									double[] straightVals12 = Common.Functions.valsInStraightString(staight1[2]);
									
									double distAley = Math.Abs(straightVals11[1] - straightVals12[1]);
									double distAlez2 = Math.Abs(straightVals11[2] - straightVals12[2]);
									
									double alfa2 = 90.0;
									if (distAley > 0) {
										alfa2 = Math.Atan(distAlez2 / distAley);
									}
									if (Common.Functions.comparingSimilarVals(alfa2, 0, 0.99)) {
										// Counts a match when this straight's component-[1] range
										// lies inside the other straight's range; for example,
										// 2..8 inside 0..10 counts, but 2..12 does not.
										double min = straightVals01[1];
										double max = straightVals02[1];
										if (straightVals01[1] > straightVals02[1]) {
											min = straightVals02[1];
											max = straightVals01[1];
										}
										
										double min2 = straightVals11[1];
										double max2 = straightVals12[1];
										if (straightVals11[1] > straightVals12[1]) {
											min2 = straightVals12[1];
											max2 = straightVals11[1];
										}
									
										if (min >= min2 && max <= max2) {
											count += 1;
										}
									}
									// Two matches settle the verdict, so both loops stop at count
									// 2; a single top straight can supply both matches.
									if (count >= 2) {
										break;
									}
								}
							} while (index1 < totStraights1);
						} else if (Common.Functions.comparingSimilarVals(alfa, 90, 0.985)) {
							string[] heights = Common.Functions.heightsForARegion(
												XML.XMLObjects.Main.tempObject[tempVar1].region);
							double height = Math.Abs(Common.Functions.convertToDouble(heights[1]));
							// Compares the other bundle's nonzero region height with this
							// straight's component-[2] span, using factor 0.75.
							if (height > 0 && Common.Functions.comparingSimilarVals(
															height, distAlez, 0.75)) {
								count += 1;
							}
						}
					}
					
					if (count >= 2) {
						break;
					}
				}
			} while (index0 < totStraights0);
			
			if (count >= 2) {
				result = false;
			}
			
			return result;
		}
		
		/// <summary>
		/// Used for a left/right bundle against a top/bottom bundle; it returns false once two
		/// pairs match and true otherwise, and true outright for any other viewType0. A pair
		/// matches when this straight's alfa is similar to 90, the other's alfa2 is similar to 0,
		/// and this straight's start component [1] is similar (factor 0.99) to the other straight's
		/// start component [2].
		/// </summary>
		private static bool viewToViewStraights_TOP(int tempVar0, string[,] straights0, int totStraights0,
								Common.Variables.viewType viewType0, int tempVar1, string[,] straights1, 
								int totStraights1, Common.Variables.viewType viewType1) {
			bool result = true;
			
			int count = 0;
			int index0 = 0;
			do {
				index0 += 1;
				
				string[] staight0 = new string[] { "", straights0[index0, 1],
													straights0[index0, 2] };
				if (Common.Calcs.Straights.straightIsValid(staight0)) {
					double[] straightVals01 = Common.Functions.valsInStraightString(staight0[1]);
					double[] straightVals02 = Common.Functions.valsInStraightString(staight0[2]);
					
					double distAlex = Math.Abs(straightVals01[1] - straightVals02[1]);
					double distAlez = Math.Abs(straightVals01[2] - straightVals02[2]);
					
					if (viewType0 == Common.Variables.viewType.left ||
							viewType0 == Common.Variables.viewType.right) {
						double alfa = 90.0;
						if (distAlex > 0) {
							alfa = Math.Atan(distAlez / distAlex);
						}
						
						if (Common.Functions.comparingSimilarVals(alfa, 90, 0.985)) {
							
							int index1 = 0;
							do {
								index1 += 1;
								
								string[] staight1 = new string[] { "", straights1[index1, 1],
																	straights1[index1, 2] };
								if (Common.Calcs.Straights.straightIsValid(staight1)) {
									double[] straightVals11 = Common.Functions.valsInStraightString(staight1[1]);
									double[] straightVals12 = Common.Functions.valsInStraightString(staight1[2]);
									
									double distAley = Math.Abs(straightVals11[1] - straightVals12[1]);
									double distAlez2 = Math.Abs(straightVals11[2] - straightVals12[2]);
									
									double alfa2 = 90.0;
									if (distAley > 0) {
										alfa2 = Math.Atan(distAlez2 / distAley);
									}
									if (Common.Functions.comparingSimilarVals(alfa2, 0, 0.99) &&
										    Common.Functions.comparingSimilarVals(
															straightVals01[1], straightVals11[2], 0.99)) {
										count += 1;
									}
									
									if (count >= 2) {
										break;
									}
								}
							} while (index1 < totStraights1);
						}
					}
					
					if (count >= 2) {
						break;
					}
				}
			} while (index0 < totStraights0);
			
			if (count >= 2) {
				result = false;
			}
			
			return result;
		}
		
		/// <summary>
		/// Used for a left/right bundle against a bundle that is not top/bottom; any other
		/// viewType0 returns true. The result turns false once heightBottom is set. That happens at
		/// the first straight with alfa similar to 0 whose component-[1] span does not exceed the
		/// other region's height, and because that step also raises count, the check right after it
		/// ends the loop.
		/// </summary>
		private static bool viewToViewStraights_OTHER(int tempVar0, string[,] straights0, int totStraights0,
								Common.Variables.viewType viewType0, int tempVar1, string[,] straights1, 
								int totStraights1, Common.Variables.viewType viewType1) {
			bool result = true;
			
			int count = 0;
			bool heightBottom = false;
			
			int index0 = 0;
			do {
				index0 += 1;
				
				string[] staight0 = new string[] { "", straights0[index0, 1],
													straights0[index0, 2] };
				if (Common.Calcs.Straights.straightIsValid(staight0)) {
					double[] straightVals01 = Common.Functions.valsInStraightString(staight0[1]);
					double[] straightVals02 = Common.Functions.valsInStraightString(staight0[2]);
					
					double distAlex = Math.Abs(straightVals01[1] - straightVals02[1]);
					double distAlez = Math.Abs(straightVals01[2] - straightVals02[2]);
					
					if (viewType0 == Common.Variables.viewType.left ||
							viewType0 == Common.Variables.viewType.right) {
						double alfa = 90.0;
						if (distAlex > 0) {
							alfa = Math.Atan(distAlez / distAlex);
						}
						
						if (Common.Functions.comparingSimilarVals(alfa, 90, 0.985)) {
							int index1 = 0;
							do {
								index1 += 1;
								
								string[] staight1 = new string[] { "", straights1[index1, 1],
																	straights1[index1, 2] };
								if (Common.Calcs.Straights.straightIsValid(staight1)) {
									double[] straightVals11 = Common.Functions.valsInStraightString(staight1[1]);
									double[] straightVals12 = Common.Functions.valsInStraightString(staight1[2]);
									
									double distAley = Math.Abs(straightVals11[1] - straightVals12[1]);
									double distAlez2 = Math.Abs(straightVals11[2] - straightVals12[2]);
									
									if (viewType1 == Common.Variables.viewType.front ||
											viewType1 == Common.Variables.viewType.back) {
										double alfa2 = 90.0;
										if (distAley > 0) {
											alfa2 = Math.Atan(distAlez2 / distAley);
										}
										if (Common.Functions.comparingSimilarVals(alfa2, 90, 0.985)) {
											// min ends up holding the larger component-[2] value
											// and max the smaller, for both straights, so the test
											// asks whether the other straight's range covers this
											// one. For example, 2..6 gives min 6 and max 2, and
											// 1..7 gives min2 7 and max2 1; since 7 >= 6 and 1 <=
											// 2, it counts.
											double min = straightVals01[2];
											double max = straightVals02[2];
											if (straightVals01[2] < straightVals02[2]) {
												min = straightVals02[2];
												max = straightVals01[2];
											}
											
											double min2 = straightVals11[2];
											double max2 = straightVals12[2];
											if (straightVals11[2] < straightVals12[2]) {
												min2 = straightVals12[2];
												max2 = straightVals11[2];
											}
											
											if (min2 >= min && max2 <= max) {
												count += 1;
												// The first covering straight ends the inner loop.
												break;
											}
										}
									}
									if (heightBottom && count >= 1) {
										result = false;
										break;
									}
								}
							} while (index1 < totStraights1);
						} else if (Common.Functions.comparingSimilarVals(alfa, 0, 0.985) &&
										!heightBottom) {
							string[] heights = Common.Functions.heightsForARegion(
												XML.XMLObjects.Main.tempObject[tempVar1].region);
							double height = Math.Abs(Common.Functions.convertToDouble(heights[1]));
							// For example, a region height of 5 with a span of 4 sets
							// heightBottom, but a span of 6 does not.
							if (height >= distAlex) {
								heightBottom = true;
								count += 1;
							}
						}
					}
					
					if (heightBottom && count >= 1) {
						result = false;
						break;
					}
				}
			} while (index0 < totStraights0);
			
			return result;
		}
		
		/// <summary>
		/// Contour-circle rounding is applied only when the file contains circles; the global
		/// update runs in either case.
		/// </summary>
		private static void straightsBundlesRounding(int tempVar) {
			if (XML.XMLObjects.Main.curFile_XML.circleCount > 0) {
				Functions.straightsBundlesRoundingFromContourCircles(tempVar);
			}
			
			Main.checkIfUpdateGlobal(tempVar);
		}

		/// <summary>
		/// Deletes the regions of small arcs bundles whose contour is not closed, after first
		/// giving each arcs bundle the chance to become a circle through arcsBundleToCircle.
		/// Smallness is measured against area, the largest bounding-box area among top, front and
		/// left objects of the four listed types.
		/// </summary>
		private static void removingNonClosedBundles(int tempVar) {
			double areaTOP, areaFRONT, areaLEFT;
			areaTOP = Common.Functions.biggestAreaPerViewType(
				new Common.Variables.viewType[] { Common.Variables.viewType.top },
				new Common.Variables.XMLObjectType2[] { 
							Common.Variables.XMLObjectType2.circle,
							Common.Variables.XMLObjectType2.arcsbundle,
							Common.Variables.XMLObjectType2.polygon, 
							Common.Variables.XMLObjectType2.straightsbundle }, tempVar);
			double area = areaTOP;
			
			areaFRONT = Common.Functions.biggestAreaPerViewType(
				new Common.Variables.viewType[] { Common.Variables.viewType.front },
				new Common.Variables.XMLObjectType2[] { 
							Common.Variables.XMLObjectType2.circle,
							Common.Variables.XMLObjectType2.arcsbundle,
							Common.Variables.XMLObjectType2.polygon, 
							Common.Variables.XMLObjectType2.straightsbundle }, tempVar);
			if (areaFRONT > area) {
				area = areaFRONT;
			}
			
			areaLEFT = Common.Functions.biggestAreaPerViewType(
				new Common.Variables.viewType[] { Common.Variables.viewType.left },
				new Common.Variables.XMLObjectType2[] { 
							Common.Variables.XMLObjectType2.circle,
							Common.Variables.XMLObjectType2.arcsbundle,
							Common.Variables.XMLObjectType2.polygon, 
							Common.Variables.XMLObjectType2.straightsbundle }, tempVar);
			if (areaLEFT > area) {
				area = areaLEFT;
			}
			
			// Slot tempVar+1 is created if missing, because arcsBundleToCircle passes it on to
			// checkBeforeMovingToParallel.
			int tempVar1 = tempVar + 1;
			if (XML.XMLObjects.Main.tempObject[tempVar1] == null) {
				XML.Running.Current_OBJECT.restart(tempVar1);
			}
			
			int total = XML.XMLObjects.Main.curFile_XML.object2Count;
			int index = 0;
			do {
				index += 1;
				
				int region = XML.XMLObjects.Main.curFile_XML.object2Region[index];
				// Only arcs bundles in valid regions are examined.
				if (region >= 1 && !XML.XMLObjects.Main.curFile_XML.regionWrong[region] &&
						XML.XMLObjects.Main.curFile_XML.objectType2[index] ==
							Common.Variables.XMLObjectType2.arcsbundle) {
					
					XML.XMLObjects.Functions.fromObjectToValues(index, false, tempVar);
					if (!arcsBundleToCircle(tempVar, tempVar1)) {
						int[] totCnt = XML.XMLObjects.Functions.validElementsInObject2(tempVar,
										XML.XMLObjects.Main.curFile_XML.objectType2[index]);
						// Only bundles with at most 7 elements counted in [1] and [3] together,
						// and none in [2], are candidates.
						if (totCnt[1] + totCnt[3] <= 7 && totCnt[2] == 0) {
							bool closeToOtherBundle = false;
							double currentArea = Math.Abs(
												XML.XMLObjects.Main.tempObject[tempVar].maxMin[2] -
														XML.XMLObjects.Main.tempObject[tempVar].maxMin[1]) *
													Math.Abs(XML.XMLObjects.Main.tempObject[tempVar].maxMin[4] -
														XML.XMLObjects.Main.tempObject[tempVar].maxMin[3]);
							// A zero-area box is never removed.
							if (currentArea != 0) {
								// Example with area 400: a box of 15 (ratio 0.0375, and <= 20)
								// qualifies directly. A box of 60 (ratio 0.15) qualifies in side
								// views, and in top/bottom views only when
								// objectContainingIt00[index] is 0. A box of 100 (ratio 0.25)
								// never qualifies.
								if (currentArea / area < 0.1 && currentArea <= 20) {
									closeToOtherBundle = true;
								} else if (currentArea / area < 0.2) {
									if (XML.XMLObjects.Main.tempObject[tempVar].viewType ==
											Common.Variables.viewType.top ||
												XML.XMLObjects.Main.tempObject[tempVar].viewType ==
														Common.Variables.viewType.bottom) {
										if (Main.objectContainingIt00[index] == 0) {
											closeToOtherBundle = true;
										}
									} else {
										closeToOtherBundle = true;
									}
								}
								
								// Being small is not enough: the region is deleted only if the
								// contour check reports it open.
								if (closeToOtherBundle) {
									if (XML.XMLObjects.Main.curFile_XML.objectType2[index] ==
											Common.Variables.XMLObjectType2.arcsbundle) {
										if (!XML.ObjectImprovements.ClosedContour.contourIsClosed_arcsBundle(
															tempVar, false, false)) {
											XML.XMLObjects.Functions.deleteXMLObject(region);
										}
									} else {
										if (!XML.ObjectImprovements.ClosedContour.contourIsClosed_straightsBundle(
															tempVar, false)) {
											XML.XMLObjects.Functions.deleteXMLObject(region);
										}
									}
								}
							}
						}
					}
				}
			} while (index < total);
			
			Main.checkIfUpdateGlobal(tempVar);
		}
		
		/// <summary>
		/// Replaces the open arcs bundle in curTempVar with a circle and returns true when its arcs
		/// largely fall on one similar circle; otherwise it returns false without changes.
		/// curTempVar must already hold the bundle, and lastTempVar is only passed to
		/// checkBeforeMovingToParallel.
		/// </summary>
		private static bool arcsBundleToCircle(int curTempVar, int lastTempVar) {
			bool result = false;
			
			int[] validCnt = XML.XMLObjects.Functions.validElementsInObject2(curTempVar,
								Common.Variables.XMLObjectType2.arcsbundle);
			bool closedContour = XML.ObjectImprovements.ClosedContour.contourIsClosed00(
							curTempVar, false, false);
			// A closed contour rules out conversion. So does a ClosedContour.unmatchedPointsCount
			// below 3, read after the contourIsClosed00 call.
			if (closedContour || XML.ObjectImprovements.ClosedContour.unmatchedPointsCount < 3) {
				return false;
			}
			
			bool retValue = false;
			// Height gate: the region height must be similar to 0 (factor 0.99), or, when some
			// object contains this one, similar to the containing object's region height (factor
			// 0.95).
			string[] heights = Common.Functions.heightsForARegion(XML.XMLObjects.Main.tempObject[curTempVar].region);
			if (Common.Functions.comparingSimilarVals(Math.Abs(Common.Functions.convertToDouble(heights[1])), 0, 0.99)) {
				retValue = true;
			} else {
				if (Main.objectContainingIt00[
								XML.XMLObjects.Main.tempObject[curTempVar].globalIndex] > 0) {
					string[] heights2 = Common.Functions.heightsForARegion(
						XML.XMLObjects.Main.curFile_XML.object2Region[
								Main.objectContainingIt00[
										XML.XMLObjects.Main.tempObject[curTempVar].globalIndex]]);
					if (Common.Functions.comparingSimilarVals(Math.Abs(
										Common.Functions.convertToDouble(heights[1])),
										Math.Abs(Common.Functions.convertToDouble(heights2[1])), 0.95)) {
						retValue = true;
					}
				}
			}
			
			if (!retValue) {
				return false;
			}
			
			// At least two arc circles are needed.
			if (XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_count > 1) {
				double totCirclesArc = 0;
				double[] circle = new double[] { 0, 0, 0, 0 };
				int totCircles = 0;
				
				int index0 = 0;
				// For each arc circle with nonzero [3] and [5], the absolute [5] values of it and
				// of every later similar circle (twoCirclesAreSimilar, 0.99) are summed. The group
				// with the largest sum supplies the values [1]..[3] for the new circle. The outer
				// loop stops one before the last row, which has no later partner.
				do {
					index0 += 1;
					double[] circleVals0 = new double[] { 0, 
							XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[index0, 1],
							XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[index0, 2],
							XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[index0, 3],
							XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[index0, 4],
							XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[index0, 5]
					};
					
					if (circleVals0[3] != 0 && circleVals0[5] != 0) {
						double totCirclesArc0 = Math.Abs(circleVals0[5]);
						int totCircles0 = 1;
						
						int index1 = index0;
						do {
							index1 += 1;
							double[] circleVals1 = new double[] { 0, 
								XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[index1, 1],
								XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[index1, 2],
								XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[index1, 3],
								XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[index1, 4],
								XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[index1, 5]
							};
							if (circleVals1[3] != 0 && circleVals1[5] != 0) {
								if (XML.ObjectsType1.Similarity.twoCirclesAreSimilar(
															circleVals0, circleVals1, 0.99)) {
									totCirclesArc0 += Math.Abs(circleVals1[5]);
									totCircles0 += 1;
								}
							}
						} while (index1 < XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_count);
						
						if (totCirclesArc0 > totCirclesArc) {
							totCirclesArc = totCirclesArc0;
							circle = new double[] { 0, circleVals0[1], circleVals0[2], circleVals0[3] };
							totCircles = totCircles0;
						}
					}
				} while (index0 < XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_count - 1);
				
				// Example: three similar arcs with [5] of 100, 100 and 80 sum to 280 and convert.
				// Three arcs of 70, 70 and 60 sum to 200 and convert only through the three-circle
				// rule. Two arcs of 100 each (200) do not convert.
				if (totCirclesArc >= 270 || (totCircles >= 3 && totCirclesArc >= 190)) {
					// The bundle's region is deleted and the slot is rebuilt as a circle. viewType
					// is read before restart, so the new circle takes the bundle's view, or its
					// parallel view when checkBeforeMovingToParallel allows it.
					XML.XMLObjects.Functions.deleteXMLObject(
									XML.XMLObjects.Main.tempObject[curTempVar].region);
					
					Common.Variables.viewType viewType = XML.XMLObjects.Main.tempObject[curTempVar].viewType;
					XML.Running.Current_OBJECT.restart(curTempVar);
					XML.XMLObjects.Main.tempObject[curTempVar].objectType2 =
									Common.Variables.XMLObjectType2.circle;
					XML.XMLObjects.Main.tempObject[curTempVar].coords[1] = circle[1];
					XML.XMLObjects.Main.tempObject[curTempVar].coords[2] = circle[2];
					XML.XMLObjects.Main.tempObject[curTempVar].coords[3] = circle[3];
					
					if (Common.Functions.checkBeforeMovingToParallel(
												curTempVar, Common.Functions.getParallelViewType(viewType),
												lastTempVar)) {
						viewType = Common.Functions.getParallelViewType(viewType);
					}
					
					XML.XMLObjects.Main.quickObjectCreation(
									Common.Variables.XMLObjectType2.circle, viewType,
									new string[] { "0", "0" }, curTempVar);
					
					result = true;
				}
			}
			
			return result;
		}
		
		/// <summary>
		/// Pairs every valid non-circle top-view object (slot tempVar) with every other valid
		/// non-circle object of the same view in another region (slot tempVar+1). Pairs that
		/// twoBundlesAreCutting accepts go to actionsForCuttingBundles. Every other pair ends with
		/// activateCut false, so it can at most lead to deleting one region.
		/// </summary>
		private static void analyseCuttingBundles(int tempVar) {
			int tempVar1 = tempVar + 1;
			
			int total = XML.XMLObjects.Main.curFile_XML.object2Count;
			int index0 = 0;
			do {
				index0 += 1;
				
				int region0 = XML.XMLObjects.Main.curFile_XML.object2Region[index0];
				if (region0 >= 1 && !XML.XMLObjects.Main.curFile_XML.regionWrong[region0] &&
							XML.XMLObjects.Main.curFile_XML.objectType2[index0] !=
										Common.Variables.XMLObjectType2.circle) {
					XML.XMLObjects.Functions.fromObjectToValues(index0, false, tempVar);
					
					// Only top-view objects start a comparison, and since the partner must share
					// the view, both objects are top-view.
					if (XML.XMLObjects.Main.tempObject[tempVar].viewType ==
								Common.Variables.viewType.top) {
						int index1 = 0;
						do {
							index1 += 1;
							
							int region1 = XML.XMLObjects.Main.curFile_XML.object2Region[index1];
							if (index1 != index0 && region0 != region1 &&
								region1 >= 1 && !XML.XMLObjects.Main.curFile_XML.regionWrong[region1] &&
								XML.XMLObjects.Main.curFile_XML.objectType2[index1] !=
											Common.Variables.XMLObjectType2.circle) {
								XML.XMLObjects.Functions.fromObjectToValues(index1, false, tempVar1);
								
								if (XML.XMLObjects.Main.tempObject[tempVar1].viewType ==
										XML.XMLObjects.Main.tempObject[tempVar].viewType) {
									bool activateCut = false;
									if (Functions.twoBundlesAreCutting(tempVar, tempVar1, true)) {
										activateCut = true;
									} else {
										// When the bundles do not cut, the flag is reused as a
										// test: sharing at least 30% of the smaller bundle's
										// elements (common[3] over the smaller [1]+[2]+[3] total)
										// clears it.
										activateCut = true;
										int[] common = Common.Functions.commonItemsBundle(tempVar, tempVar1,
																						false, true, false);
										
										int[] validCnt0 = XML.XMLObjects.Functions.validElementsInObject2(tempVar,
																		XML.XMLObjects.Main.curFile_XML.objectType2[index0]);
										int[] validCnt1 = XML.XMLObjects.Functions.validElementsInObject2(
																		tempVar1,
																		XML.XMLObjects.Main.curFile_XML.objectType2[index1]);
										int totVal =
												Convert.ToInt32(validCnt0[1] + validCnt0[2] + validCnt0[3]);
										if (Convert.ToInt32(validCnt1[1] + validCnt1[2] + validCnt1[3]) < totVal) {
											totVal =
												Convert.ToInt32(validCnt1[1] + validCnt1[2] + validCnt1[3]);
										}
										
										if (Convert.ToDouble(common[3]) /
													Convert.ToDouble(totVal) >= 0.3) {
											activateCut = false;
										}
										if (activateCut) {
											// From here the flag only tracks box nesting between
											// two arcs bundles. Whatever the outcome, it is false
											// again before the cut decision below, so this branch
											// can only delete.
											activateCut = false;
											
											if (XML.XMLObjects.Main.curFile_XML.objectType2[index0] ==
														Common.Variables.XMLObjectType2.arcsbundle &&
													XML.XMLObjects.Main.curFile_XML.objectType2[index0] ==
														XML.XMLObjects.Main.curFile_XML.objectType2[index1]) {
												// Tests whether the first bounding box encloses the
												// second (maxMin [1] lower or equal, [2] higher or
												// equal, [3] higher or equal, [4] lower or equal),
												// then tests the reverse.
												if (XML.XMLObjects.Main.tempObject[tempVar].maxMin[1] <=
															XML.XMLObjects.Main.tempObject[tempVar1].maxMin[1] &&
														XML.XMLObjects.Main.tempObject[tempVar].maxMin[2] >=
															XML.XMLObjects.Main.tempObject[tempVar1].maxMin[2] &&
														XML.XMLObjects.Main.tempObject[tempVar].maxMin[3] >=
															XML.XMLObjects.Main.tempObject[tempVar1].maxMin[3] &&
														XML.XMLObjects.Main.tempObject[tempVar].maxMin[4] <=
															XML.XMLObjects.Main.tempObject[tempVar1].maxMin[4]) {
													activateCut = true;
												}
												
												if (!activateCut) {
													if (XML.XMLObjects.Main.tempObject[tempVar1].maxMin[1] <=
																XML.XMLObjects.Main.tempObject[tempVar].maxMin[1] &&
															XML.XMLObjects.Main.tempObject[tempVar1].maxMin[2] >=
																XML.XMLObjects.Main.tempObject[tempVar].maxMin[2] &&
															XML.XMLObjects.Main.tempObject[tempVar1].maxMin[3] >=
																XML.XMLObjects.Main.tempObject[tempVar].maxMin[3] &&
															XML.XMLObjects.Main.tempObject[tempVar1].maxMin[4] <=
																XML.XMLObjects.Main.tempObject[tempVar].maxMin[4]) {
														activateCut = true;
													}
												}
												
												if (activateCut) {
													activateCut = false;
													bool firstClosed = XML.ObjectImprovements.ClosedContour.
															contourIsClosed_arcsBundle(tempVar, false, false);
													bool secondClosed = XML.ObjectImprovements.ClosedContour.
															contourIsClosed_arcsBundle(tempVar1, false, false);
													// Of two nested arcs bundles, the open one is
													// deleted only when exactly one is closed; two
													// closed or two open bundles are both kept.
													if (firstClosed && !secondClosed) {
														XML.XMLObjects.Functions.deleteXMLObject(region1);
													} else if (secondClosed && !firstClosed) {
														XML.XMLObjects.Functions.deleteXMLObject(region0);
													}
												}
											}
										}
									}
									
									if (activateCut) {
										Functions.actionsForCuttingBundles(tempVar, tempVar1);
									} else {
										// For arcs-bundle pairs without a cut, when the first
										// contour is closed and the second open, the second region
										// is deleted if the common elements reach half of the
										// smaller element total. For example, totals of 10 and 8
										// with 5 in common give 5/8 = 0.625, so it is deleted.
										if (XML.XMLObjects.Main.curFile_XML.objectType2[index0] ==
												XML.XMLObjects.Main.curFile_XML.objectType2[index1] &&
											XML.XMLObjects.Main.curFile_XML.objectType2[index0] ==
														Common.Variables.XMLObjectType2.arcsbundle) {
											bool firstClosed = XML.ObjectImprovements.ClosedContour.
																contourIsClosed00(tempVar, false, false);
											bool secondClosed = XML.ObjectImprovements.ClosedContour.
																contourIsClosed00(tempVar1, false, false);
											if (firstClosed && !secondClosed) {
												int[] validCnt0 = XML.XMLObjects.Functions.validElementsInObject2(tempVar,
																	XML.XMLObjects.Main.curFile_XML.objectType2[index0]);
												int totVal0 = Convert.ToInt32(
															validCnt0[1] + validCnt0[2] + validCnt0[3]);
												int[] validCnt1 = XML.XMLObjects.Functions.validElementsInObject2(
												tempVar1, XML.XMLObjects.Main.curFile_XML.objectType2[index1]);
												int totVal1 = Convert.ToInt32(
															validCnt1[1] + validCnt1[2] + validCnt1[3]);
												
												int[] common = Common.Functions.commonItemsBundle(
																	tempVar, tempVar1, false, false, false);
												int totCommon = Convert.ToInt32(
															common[1] + common[2] + common[3]);
												
												int totMinVal = totVal0;
												if (totVal1 < totMinVal) {
													totMinVal = totVal1;
												}
												
												if (Convert.ToDouble(totCommon) /
																	Convert.ToDouble(totMinVal) >= 0.5) {
													XML.XMLObjects.Functions.deleteXMLObject(region1);
												}
											}
										}
									}
								}
							}
						} while (index1 < total);
					}
				}
			} while (index0 < total);
			
			Main.checkIfUpdateGlobal(tempVar);
		}
		
		/// <summary>
		/// Each valid non-circle object is loaded once into slot tempVar+1 and kept there while
		/// every circle of another valid region, loaded into slot tempVar, is tested against it.
		/// Circles in the same view that circleCutsBundle accepts are passed, together with the
		/// bundle, to actionsForCircleCuttingBundle.
		/// </summary>
		private static void analyseBundleCuttingCircle(int tempVar) {
			int tempVar0 = tempVar;
			int tempVar1 = tempVar0 + 1;
			
			int total = XML.XMLObjects.Main.curFile_XML.object2Count;
			int index0 = 0;
			do {
				index0 += 1;
				
				int region0 = XML.XMLObjects.Main.curFile_XML.object2Region[index0];
				if (region0 >= 1 && !XML.XMLObjects.Main.curFile_XML.regionWrong[region0] &&
							XML.XMLObjects.Main.curFile_XML.objectType2[index0] !=
										Common.Variables.XMLObjectType2.circle) {
					XML.XMLObjects.Functions.fromObjectToValues(index0, false, tempVar1);
					
					int index1 = 0;
					do {
						index1 += 1;
						
						int region1 = XML.XMLObjects.Main.curFile_XML.object2Region[index1];
						if (index1 != index0 && region0 != region1 &&
								region1 >= 1 && !XML.XMLObjects.Main.curFile_XML.regionWrong[region1] &&
								XML.XMLObjects.Main.curFile_XML.objectType2[index1] ==
											Common.Variables.XMLObjectType2.circle) {
							XML.XMLObjects.Functions.fromObjectToValues(index1, false, tempVar0);
							
							if (XML.XMLObjects.Main.tempObject[tempVar0].viewType ==
										XML.XMLObjects.Main.tempObject[tempVar1].viewType) {
								
								if (Functions.circleCutsBundle(tempVar0, tempVar1, true)) {
									Functions.actionsForCircleCuttingBundle(tempVar0, tempVar1);
								}
							}
						}
					} while (index1 < total);
				}
			} while (index0 < total);
			
			Main.checkIfUpdateGlobal(tempVar);
		}
	}
}
