/*
 * Prunes polygon and straight-bundle objects from the loaded drawing when they overlap, fill a gap
 * between, sit inside, or trace the outline of other objects. Start runs one group of passes
 * chosen by type0. Every pass walks the 1-based object2 arrays of curFile_XML, loads the object
 * under test into tempObject slot tempVar and each object it is compared with into a higher slot,
 * and ends with Main.checkIfUpdateGlobal. Each pass skips regions already flagged in regionWrong,
 * so what an earlier pass deletes changes what later passes see. The order of calls in Start is
 * therefore part of the behaviour.
 */
using System;

namespace GartaTia.FinalCorrections
{
	class Polygons
	{
		/// <summary>
		/// type0 1 runs the four top-view cleanup passes in a fixed order, type0 2 runs only the
		/// STEP heights pass, and any other value does nothing. Every pass uses slot 1 for the
		/// object under test.
		/// </summary>
		public static void Start(int type0)
		{
			if (type0 == 1)
			{
				// The straights-over-circles cleanup runs before the polygon passes, and only when
				// there are at least two circles or any arcs bundle.
				if (XML.XMLObjects.Main.curFile_XML.circleCount > 1 || XML.XMLObjects.Main.curFile_XML.arcsBundleCount > 0)
				{
					Functions.removingStraightsSplinesOverCircles(1, Common.Variables.XMLObjectType1.straight);
				}
				
				// Thin gap-filling polygons go first, so the overlap test in the next pass no
				// longer sees them.
				removingThinInBetweenPolygons(1);
				removingWrongPolygons(1);

				// The containment pass compares top-view bundles and polygons against each other,
				// so it needs at least two valid ones to have work.
				if (Common.Functions.totValidObjects(new[] { Common.Variables.viewType.top }, new[] { Common.Variables.XMLObjectType2.straightsbundle, Common.Variables.XMLObjectType2.polygon }, 1) >= 2)
				{
					removingWrongContainedPolygons(1);
				}
				
				// The pass that matches polygons against circles needs at least one circle.
				if (XML.XMLObjects.Main.curFile_XML.circleCount > 0)
				{
					removingPolygonsPcurveType(1);
				}
			}
			else if (type0 == 2)
			{
				// The guard on heightsMultiLineCount also matters because
				// removingNonTopHeightsMultiline reads entry 1 before it tests the count.
				if (Common.Start.curFile_Global.inputType == Common.Variables.inputType.STEP && STEP.Main.curFile_STEP.heightsMultiLineCount > 0)
				{
					removingNonTopHeightsMultiline(1);
				}
			}
		}

		/// <summary>
		/// Deletes a thin top-view polygon whose two longest sides are collinear with sides of
		/// other objects in the same view. Such a polygon only fills the gap between those objects.
		/// The main object sits in slot tempVar and each candidate in slot loadedTempVar, so loading a
		/// candidate never overwrites the main object.
		/// </summary>
		private static void removingThinInBetweenPolygons(int tempVar)
		{
			int loadedTempVar = tempVar + 1;
			int totObject2 = XML.XMLObjects.Main.curFile_XML.object2Count;
			int i = 0;
			// Object arrays are 1-based, so the index is raised before it is used and the loop
			// ends after object2Count. The do-while reads index 1 even when the count is zero.
			do
			{
				i++;
				int mainRegion = XML.XMLObjects.Main.curFile_XML.object2Region[i];
				// Region numbers below 1 and regions already flagged wrong are skipped, so objects
				// deleted earlier in this loop are not tested again.
				if (mainRegion >= 1 && !XML.XMLObjects.Main.curFile_XML.regionWrong[mainRegion])
				{
					if (XML.XMLObjects.Main.curFile_XML.objectType2[i] == Common.Variables.XMLObjectType2.polygon || XML.XMLObjects.Main.curFile_XML.objectType2[i] == Common.Variables.XMLObjectType2.straightsbundle)
					{
						XML.XMLObjects.Functions.fromObjectToValues(i, false, tempVar); // conversion
						if (XML.XMLObjects.Main.tempObject[tempVar].viewType == Common.Variables.viewType.top)
						{
							int[] lintValid = XML.XMLObjects.Functions.validElementsInObject2(tempVar, Common.Variables.XMLObjectType2.straightsbundle);
							// Only objects whose first valid count is exactly 4, or whose second
							// valid count is not positive, go on to the square test.
							if (lintValid[1] == 4 || lintValid[2] <= 0)
							{
								if (Common.Calcs.Polygons.isPolygonRegularSquare(tempVar))
								{
									// minLeg starts at 99999 so the first valid side always
									// replaces it. Both values stay untouched if no straight is
									// valid, and the maxLeg > 0 test below then rejects the
									// object.
									double maxLeg = 0d, minLeg = 99999d;
									int j = 0;
									do
									{
										j++;
										string[] currStraight = { "", XML.XMLObjects.Main.tempObject[tempVar].straights[j, 1], XML.XMLObjects.Main.tempObject[tempVar].straights[j, 2] };
										if (Common.Calcs.Straights.straightIsValid(currStraight))
										{
											double[] currP1 = Common.Functions.valsInStraightString(currStraight[1]);
											double[] currP2 = Common.Functions.valsInStraightString(currStraight[2]);
											
											double currLeg1 = Math.Abs(currP2[1] - currP1[1]);
											double currLeg2 = Math.Abs(currP2[2] - currP1[2]);
											// Side length is the planar distance between the two
											// endpoints, using coordinates 1 and 2. For example,
											// endpoints (0,0) and (3,4) give legs 3 and 4 and a
											// side of 5.
											double currHypotenuse = Math.Pow((Math.Pow(currLeg1, 2d) + Math.Pow(currLeg2, 2d)), 0.5);

											if (currHypotenuse > maxLeg)
											{
												maxLeg = currHypotenuse;
											}
											if (currHypotenuse < minLeg)
											{
												minLeg = currHypotenuse;
											}
										}
									} while (j < XML.XMLObjects.Main.tempObject[tempVar].straightsCount);
									bool similarPolygon = false;
									if (maxLeg > 0d && minLeg > 0d)
									{
										// An object counts as thin when comparingSimilarVals
										// rejects its longest and shortest sides at tolerance 0.3
										// and the shortest side is at most 20 units. Sides of 100
										// and 5 are one such case.
										if (!Common.Functions.comparingSimilarVals(maxLeg, minLeg, 0.3) && minLeg <= 20)
										{
											similarPolygon = true;
										}
									}
									if (similarPolygon)
									{
										// Rows 1 and 2 hold the two long sides as start and end
										// strings. Row 0 and column 0 stay unused, matching the
										// 1-based layout.
										string[,] maxStraights = new string[3, 3];
										int totSimilarStraights = 0;
										j = 0;
										do
										{
											j++;
											string[] currStraight = { "", XML.XMLObjects.Main.tempObject[tempVar].straights[j, 1], XML.XMLObjects.Main.tempObject[tempVar].straights[j, 2] };
											if (Common.Calcs.Straights.straightIsValid(currStraight))
											{
												double[] currP1 = Common.Functions.valsInStraightString(currStraight[1]);
												double[] currP2 = Common.Functions.valsInStraightString(currStraight[2]);
												double currLeg1 = Math.Abs(currP2[1] - currP1[1]);
												double currLeg2 = Math.Abs(currP2[2] - currP1[2]);
												double currHypotenuse = Math.Pow((Math.Pow(currLeg1, 2d) + Math.Pow(currLeg2, 2d)), 0.5);
												// The first two sides close to maxLeg at tolerance
												// 0.99 are kept, so in a thin rectangle both long
												// edges are found and the loop stops at the second.
												if (Common.Functions.comparingSimilarVals(currHypotenuse, maxLeg, 0.99))
												{
													totSimilarStraights = totSimilarStraights + 1;
													maxStraights[totSimilarStraights, 1] = XML.XMLObjects.Main.tempObject[tempVar].straights[j, 1];
													maxStraights[totSimilarStraights, 2] = XML.XMLObjects.Main.tempObject[tempVar].straights[j, 2];
												}
												if (totSimilarStraights >= 2)
												{
													break;
												}
											}
										} while (j < XML.XMLObjects.Main.tempObject[tempVar].straightsCount);
										if (totSimilarStraights >= 2)
										{
											// The flags are declared outside the candidate loop,
											// so one long side can be matched by one neighbour and
											// the other long side by another.
											bool[] validationChecks = new bool[3];
											j = 0;
											do
											{
												j++;
												int currRegion = XML.XMLObjects.Main.curFile_XML.object2Region[j];
												// Candidates must belong to a different region, be
												// valid and not be circles. Excluding the object's
												// own region keeps the polygon from matching its own
												// sides.
												if (j != i && currRegion != mainRegion && currRegion >= 1 && !XML.XMLObjects.Main.curFile_XML.regionWrong[currRegion] && XML.XMLObjects.Main.curFile_XML.objectType2[j] != Common.Variables.XMLObjectType2.circle)
												{
													XML.XMLObjects.Functions.fromObjectToValues(j, false, loadedTempVar); // mini-conversion
													if (XML.XMLObjects.Main.tempObject[loadedTempVar].viewType == XML.XMLObjects.Main.tempObject[tempVar].viewType)
													{
														int[] validElements_mini = XML.XMLObjects.Functions.validElementsInObject2(loadedTempVar, XML.XMLObjects.Main.curFile_XML.objectType2[j]);
														// Candidates with fewer than two counted elements at
														// index 1 are not examined.
														if (validElements_mini[1] >= 2)
														{
															int totStraights = XML.XMLObjects.Main.tempObject[loadedTempVar].straightsCount;
															string[,] straightsTemp = XML.XMLObjects.Main.tempObject[loadedTempVar].straights;
															// For arcs bundles, the arc's straight approximation
															// in arcStraight_vals is compared in place of the
															// straights array.
															if (XML.XMLObjects.Main.curFile_XML.objectType2[j] == Common.Variables.XMLObjectType2.arcsbundle)
															{
																totStraights = XML.XMLObjects.Main.tempObject[loadedTempVar].arcStraight_count;
																straightsTemp = XML.XMLObjects.Main.tempObject[loadedTempVar].arcStraight_vals;
															}
															int k = 0;
															do
															{
																k++;
																string[] currStraight = { "", straightsTemp[k, 1], straightsTemp[k, 2] };
																if (Common.Calcs.Straights.straightIsValid(currStraight))
																{
																	// firstMatched stops a single candidate straight
																	// from satisfying both long sides at once. Each side
																	// needs its own collinear partner.
																	bool firstMatched = false;
																	if (!validationChecks[1])
																	{
																		if (Common.Calcs.Straights.twoLinesAreCollinear00(new[] { "", maxStraights[1, 1], maxStraights[1, 2] }, currStraight, 0.9999, loadedTempVar) >= 0)
																		{
																			validationChecks[1] = true;
																			firstMatched = true;
																		}
																	}
																	if (!firstMatched && !validationChecks[2])
																	{
																		if (Common.Calcs.Straights.twoLinesAreCollinear00(new[] { "", maxStraights[2, 1], maxStraights[2, 2] }, currStraight, 0.9999, loadedTempVar) >= 0)
																		{
																			validationChecks[2] = true;
																		}
																	}
																	if (validationChecks[1] && validationChecks[2])
																	{
																		break;
																	}
																}
															} while (k < totStraights);
															// The deletion is tested only after a full candidate
															// has been scanned. Once both sides are matched the
															// main region is deleted and the search for this
															// object ends.
															if (validationChecks[1] && validationChecks[2])
															{
																XML.XMLObjects.Functions.deleteXMLObject(mainRegion);
																break;
															}
														}
													}
												}
											} while (j < totObject2);
										}
									}
								}
							}
						}
					}
				}
			} while (i < totObject2);
			// Called once after the pass, with the slot used for the main object.
			Main.checkIfUpdateGlobal(tempVar);
		}
		
		/// <summary>
		/// Removes one of two same-view objects whose bounding boxes cut each other, with a polygon
		/// or straight bundle as the main object. The smaller object, or the one chosen by the area
		/// and type rules below, is deleted and the search for that main object stops.
		/// </summary>
		private static void removingWrongPolygons(int tempVar)
		{
			int totObject2 = XML.XMLObjects.Main.curFile_XML.object2Count;
			int i = 0;
			do
			{
				i++;
				int mainRegion = XML.XMLObjects.Main.curFile_XML.object2Region[i];
				if (mainRegion >= 1 && !XML.XMLObjects.Main.curFile_XML.regionWrong[mainRegion])
				{
					if (XML.XMLObjects.Main.curFile_XML.objectType2[i] == Common.Variables.XMLObjectType2.polygon || XML.XMLObjects.Main.curFile_XML.objectType2[i] == Common.Variables.XMLObjectType2.straightsbundle)
					{
						// The main object loads directly into slot tempVar, and candidates go into
						// the slot above it.
						int loadedTempVar = tempVar; // mini-conversion
						XML.XMLObjects.Functions.fromObjectToValues(i, false, loadedTempVar);
						int[] lintValid = XML.XMLObjects.Functions.validElementsInObject2(loadedTempVar, Common.Variables.XMLObjectType2.straightsbundle);
						// Only objects with at most four counted elements at index 1, and at least
						// one counted element overall, are tested.
						if (lintValid[1] <= 4 && lintValid[1] + lintValid[2] != 0)
						{
							bool containedPolygon = false;
							// Bounding-box area is width (maxMin 2 minus 1) times height (maxMin 4
							// minus 3). A 20 by 20 box gives 400, which is under 500.
							double maxArea = Math.Abs(XML.XMLObjects.Main.tempObject[loadedTempVar].maxMin[2] - XML.XMLObjects.Main.tempObject[loadedTempVar].maxMin[1]) * Math.Abs(XML.XMLObjects.Main.tempObject[loadedTempVar].maxMin[4] - XML.XMLObjects.Main.tempObject[loadedTempVar].maxMin[3]);
							if (maxArea < 500)
							{
								containedPolygon = true;
								// Small objects count as contained only if both sides are under
								// 25. A 30 by 10 box has area 300 but is not treated as contained,
								// because its width reaches 25.
								if (Math.Abs(XML.XMLObjects.Main.tempObject[loadedTempVar].maxMin[2] - XML.XMLObjects.Main.tempObject[loadedTempVar].maxMin[1]) >= 25 || Math.Abs(XML.XMLObjects.Main.tempObject[loadedTempVar].maxMin[4] - XML.XMLObjects.Main.tempObject[loadedTempVar].maxMin[3]) >= 25)
								{
									containedPolygon = false;
								}
							}
							int j = 0;
							do
							{
								j++;
								int currRegion = XML.XMLObjects.Main.curFile_XML.object2Region[j];
								// Polygons are never candidates here, so the main object is
								// compared only with other kinds.
								if (j != i && currRegion != mainRegion && currRegion >= 1 && !XML.XMLObjects.Main.curFile_XML.regionWrong[currRegion] && XML.XMLObjects.Main.curFile_XML.objectType2[j] != Common.Variables.XMLObjectType2.polygon)
								{
									// Two straight bundles are not compared with each other, so
									// pairs of straight bundles are left to the other passes.
									if (!(XML.XMLObjects.Main.curFile_XML.objectType2[i] == Common.Variables.XMLObjectType2.straightsbundle && XML.XMLObjects.Main.curFile_XML.objectType2[j] == Common.Variables.XMLObjectType2.straightsbundle))
									{
										// The candidate goes in the next slot so the main object
										// in loadedTempVar stays loaded.
										int l = loadedTempVar + 1; // mini-conversion
										XML.XMLObjects.Functions.fromObjectToValues(j, false, l);
										if (XML.XMLObjects.Main.tempObject[l].viewType == XML.XMLObjects.Main.tempObject[loadedTempVar].viewType)
										{
											// Circles skip the valid-count test. Any other
											// candidate with no counted elements is passed over.
											if (XML.XMLObjects.Main.curFile_XML.objectType2[j] != Common.Variables.XMLObjectType2.circle)
											{
												int[] validElements_mini = XML.XMLObjects.Functions.validElementsInObject2(l, XML.XMLObjects.Main.curFile_XML.objectType2[j]);
												if (validElements_mini[1] + validElements_mini[2] == 0)
												{
													continue;
												}
											}

											// cutting is the bounding-box overlap test of the two
											// loaded objects. Every deletion below requires it.
											bool cutting = Common.Functions.twoItemsAreCutting(XML.XMLObjects.Main.tempObject[loadedTempVar].maxMin, XML.XMLObjects.Main.tempObject[l].maxMin, true);
											double currArea1 = Math.Abs(XML.XMLObjects.Main.tempObject[l].maxMin[2] - XML.XMLObjects.Main.tempObject[l].maxMin[1]) * Math.Abs(XML.XMLObjects.Main.tempObject[l].maxMin[4] - XML.XMLObjects.Main.tempObject[l].maxMin[3]);
											// maxArea1 is the larger of the two box areas and is
											// used only as the divisor in the circle test.
											double maxArea1 = maxArea;
											if (currArea1 > maxArea1)
											{
												maxArea1 = currArea1;
											}
											if (cutting && XML.XMLObjects.Main.curFile_XML.objectType2[j] == Common.Variables.XMLObjectType2.circle)
											{
												try
												{
													// A cutting circle is ignored when the main object
													// is small and the circle's coords[3] is at most 8,
													// or when curTempVal is at most 15 percent of the
													// larger area. For example, 60 over 500 is 0.12, so
													// the circle is skipped.
													if ((containedPolygon && XML.XMLObjects.Main.tempObject[l].coords[3] <= 8) || Common.Start.curItem_Global.curTempVal / maxArea1 <= 0.15)
													{
														continue;
													}
												}
												catch
												{
													// Any exception raised in the circle test skips this
													// candidate rather than ending the pass.
													continue;
												}
											}
											
											if (cutting)
											{
												// By default the main object is removed. This holds
												// for circles and for any other candidate kind not
												// handled below.
												int todeleteRegion = mainRegion;
												if (XML.XMLObjects.Main.curFile_XML.objectType2[j] == Common.Variables.XMLObjectType2.straightsbundle || XML.XMLObjects.Main.curFile_XML.objectType2[j] == Common.Variables.XMLObjectType2.polygon)
												{
													// With a bundle or polygon candidate, areas similar
													// at tolerance 0.55 favour deleting a polygon
													// candidate of a different type. Otherwise a main
													// object with the larger area keeps its place and
													// the candidate is removed.
													if (Common.Functions.comparingSimilarVals(maxArea, currArea1, 0.55))
													{
														if (XML.XMLObjects.Main.curFile_XML.objectType2[i] != XML.XMLObjects.Main.curFile_XML.objectType2[j])
														{
															if (XML.XMLObjects.Main.curFile_XML.objectType2[j] == Common.Variables.XMLObjectType2.polygon)
															{
																todeleteRegion = currRegion;
															}
														}
													}
													else if (maxArea > currArea1)
													{
														todeleteRegion = currRegion;
													}
													else if (maxArea == currArea1 && i < j)
													{
														todeleteRegion = currRegion;
													}
												}
												if (todeleteRegion > 1)
												{
													XML.XMLObjects.Functions.deleteXMLObject(todeleteRegion);
													// After one deletion the main object stops looking
													// for more overlaps, even when the candidate was the
													// one deleted.
													break;
												}
											}
										}
									}
								}
							} while (j < totObject2);
						}
					}
				}
			} while (i < totObject2);
			// Called once after all main objects are checked.
			Main.checkIfUpdateGlobal(tempVar);
		}
		
		/// <summary>
		/// Deletes four-sided bundles or polygons that share at least three items with the largest
		/// top-view object, when that object is itself a contained bundle or polygon. The three
		/// slots used are tempVar, tempVar+1 and tempVar+2.
		/// </summary>
		private static void removingWrongContainedPolygons2(int tempVar)
		{
			// The pass needs a front or left view to be present.
			if (!XML.XMLObjects.Main.curFile_XML.hasFRONT && !XML.XMLObjects.Main.curFile_XML.hasLEFT)
			{
				return;
			}
			bool allSame = false;

			Common.Functions.biggestAreaPerViewType(new[] { Common.Variables.viewType.top }, new[] { Common.Variables.XMLObjectType2.arcsbundle, Common.Variables.XMLObjectType2.straightsbundle, Common.Variables.XMLObjectType2.polygon, Common.Variables.XMLObjectType2.circle }, tempVar);
			int index01 = Common.Start.curItem_Global.curTempIndex;
			// The index of the largest object is read from curItem_Global.curTempIndex after
			// biggestAreaPerViewType runs. Only a straight bundle or polygon with a positive
			// containedElements00 entry qualifies.
			if (XML.XMLObjects.Main.curFile_XML.objectType2[index01] == Common.Variables.XMLObjectType2.straightsbundle || XML.XMLObjects.Main.curFile_XML.objectType2[index01] == Common.Variables.XMLObjectType2.polygon)
			{
				if (Main.containedElements00[index01, 0] > 0)
				{
					allSame = true;
				}
			}
			int[] validElements01 = XML.XMLObjects.Functions.validElementsInObject2(tempVar, Common.Variables.XMLObjectType2.straightsbundle);
			// The object in slot tempVar must have exactly four counted elements at index 1 and
			// none at index 2. Otherwise the pass returns.
			if (validElements01[1] != 4 || validElements01[2] > 0)
			{
				allSame = false;
			}
			if (!allSame)
			{
				return;
			}

			XML.XMLObjects.Functions.fromObjectToValues(index01, false, tempVar); // conversion
			int loadedTempVar = tempVar + 1;
			int loadedTempVar2 = loadedTempVar + 1;

			// Resets slot loadedTempVar2 before surroundedObjects runs, since the three slots must not
			// overlap.
			XML.Running.Current_OBJECT.restart(loadedTempVar2);

			// The result lists indices of surrounding objects, with the count in element 0 and the
			// entries from element 1.
			int[] surroundedObjectsIndex = XML.ObjectImprovements.Functions.surroundedObjects(index01, tempVar);
			int totObject2 = XML.XMLObjects.Main.curFile_XML.object2Count;
			int i = 0;
			do
			{
				i++;
				int polyCurIndex = surroundedObjectsIndex[i];
				int mainRegion = XML.XMLObjects.Main.curFile_XML.object2Region[polyCurIndex];
				if (mainRegion >= 1 && !XML.XMLObjects.Main.curFile_XML.regionWrong[mainRegion])
				{
					if (XML.XMLObjects.Main.curFile_XML.objectType2[polyCurIndex] == Common.Variables.XMLObjectType2.straightsbundle || XML.XMLObjects.Main.curFile_XML.objectType2[polyCurIndex] == Common.Variables.XMLObjectType2.polygon)
					{
						XML.XMLObjects.Functions.fromObjectToValues(polyCurIndex, false, loadedTempVar); // mini-conversion
						int[] validElements01_mini = XML.XMLObjects.Functions.validElementsInObject2(loadedTempVar, Common.Variables.XMLObjectType2.straightsbundle);
						// Only surrounding objects that are four-straight bundles or polygons are
						// compared.
						if (validElements01_mini[1] == 4 && validElements01_mini[2] <= 0)
						{
							int[] commonElements = Common.Functions.commonItemsBundle(tempVar, loadedTempVar, false, false, false);
							// Sharing at least three items with the largest object is enough to
							// delete the surrounding object.
							if (commonElements[1] >= 3)
							{
								XML.XMLObjects.Functions.deleteXMLObject(mainRegion);
							}
						}
					}
				}
			} while (i < surroundedObjectsIndex[0]);
		}

		/// <summary>
		/// Deletes top-view objects that two different surrounding objects each touch along exactly
		/// two collinear sides. When the pair cannot be resolved by element counts, it also deletes
		/// the first object found inside the main one's bounding box.
		/// </summary>
		private static void removingWrongContainedPolygons(int tempVar)
		{
			int i = 0;

			int valsTopStraights = Common.Functions.totValidObjects(new[] { Common.Variables.viewType.top }, new[] { Common.Variables.XMLObjectType2.straightsbundle, Common.Variables.XMLObjectType2.polygon }, tempVar);
			int valsTopObjects = Common.Functions.totValidObjects(new[] { Common.Variables.viewType.top }, new[] { Common.Variables.XMLObjectType2.straightsbundle, Common.Variables.XMLObjectType2.polygon, Common.Variables.XMLObjectType2.arcsbundle, Common.Variables.XMLObjectType2.circle }, tempVar);
			// Returning on a zero count also keeps the ratio below from dividing by zero.
			if (valsTopObjects == 0 || valsTopStraights == 0)
			{
				return; // aka don't execute this function whatsoever
			}
			// Both counts are converted to double so the ratio is not cut to zero by integer
			// division. For example, 13 of 20 gives 0.65, which passes.
			if (Convert.ToDouble(valsTopStraights) / Convert.ToDouble(valsTopObjects) >= 0.65)
			{
				int valsStraightsMismatch = 0;
				do
				{
					i++;
					int mainRegion = XML.XMLObjects.Main.curFile_XML.object2Region[i];
					if (mainRegion >= 1 && !XML.XMLObjects.Main.curFile_XML.regionWrong[mainRegion])
					{
						if (XML.XMLObjects.Main.curFile_XML.objectType2[i] == Common.Variables.XMLObjectType2.straightsbundle || XML.XMLObjects.Main.curFile_XML.objectType2[i] == Common.Variables.XMLObjectType2.polygon)
						{
							XML.XMLObjects.Functions.fromObjectToValues(i, false, tempVar); // conversion
							int[] validElements00 = XML.XMLObjects.Functions.validElementsInObject2(tempVar, Common.Variables.XMLObjectType2.straightsbundle);
							if (validElements00[1] > 4 || validElements00[2] > 0)
							{
								valsStraightsMismatch = valsStraightsMismatch + 1;
							}
							else if (!Common.Calcs.Polygons.isPolygonRegularSquare(tempVar))
							{
								valsStraightsMismatch = valsStraightsMismatch + 1;
							}
						}
					}
				} while (i < XML.XMLObjects.Main.curFile_XML.object2Count);
				double textVal = Convert.ToDouble(valsTopStraights - valsStraightsMismatch) / Convert.ToDouble(valsTopObjects);
			}
			// Surrounding objects load into the slot above tempVar, so the main object's straights
			// stay in place during the comparisons.
			int loadedTempVar = tempVar + 1;
			i = 0;
			bool wrong = false;
			do
			{
				i++;
				int mainRegion = XML.XMLObjects.Main.curFile_XML.object2Region[i];
				// Circles are never main objects in this pass.
				if (mainRegion >= 1 && !XML.XMLObjects.Main.curFile_XML.regionWrong[mainRegion] && XML.XMLObjects.Main.curFile_XML.objectType2[i] != Common.Variables.XMLObjectType2.circle)
				{
					// wrong is reset for each main object, so only a conflict found around this
					// object triggers the containment sweep below.
					wrong = false;
					XML.XMLObjects.Functions.fromObjectToValues(i, false, tempVar); // conversion
					int[] validElementsMain = XML.XMLObjects.Functions.validElementsInObject2(tempVar, XML.XMLObjects.Main.curFile_XML.objectType2[i]);
					// Main objects must lie in the top view, have no counted elements at index 2
					// and have at least four at index 1.
					if (XML.XMLObjects.Main.tempObject[tempVar].viewType == Common.Variables.viewType.top && validElementsMain[2] <= 0 && validElementsMain[1] >= 4)
					{
						string[,] straights = XML.XMLObjects.Main.tempObject[tempVar].straights;
						int totStraights = XML.XMLObjects.Main.tempObject[tempVar].straightsCount;
						if (XML.XMLObjects.Main.curFile_XML.objectType2[i] == Common.Variables.XMLObjectType2.arcsbundle)
						{
							straights = XML.XMLObjects.Main.tempObject[tempVar].arcStraight_vals;
							totStraights = XML.XMLObjects.Main.tempObject[tempVar].arcStraight_count;
						}
						int j = 0;
						int containingIt = 0;
						// containingIt records the first neighbour that matches, and a second
						// match decides what is deleted.
						int[] surroundedObjectsIndex = XML.ObjectImprovements.Functions.surroundedObjects(i, loadedTempVar);
						if (surroundedObjectsIndex[0] != 0)
						{
							int l = 0;
							do
							{
								l++;
								// The explicit bound check keeps the body from reading past the
								// list when the do-while runs with too few entries.
								if (l <= surroundedObjectsIndex[0])
								{
									int polyCurIndex = surroundedObjectsIndex[l];

									int otherRegion = XML.XMLObjects.Main.curFile_XML.object2Region[polyCurIndex];
									// Neighbours must be other valid regions that are not circles
									// or arcs bundles.
									if (otherRegion != mainRegion && otherRegion >= 1 && !XML.XMLObjects.Main.curFile_XML.regionWrong[otherRegion] && XML.XMLObjects.Main.curFile_XML.objectType2[polyCurIndex] != Common.Variables.XMLObjectType2.circle && XML.XMLObjects.Main.curFile_XML.objectType2[polyCurIndex] != Common.Variables.XMLObjectType2.arcsbundle)
									{
										XML.XMLObjects.Functions.fromObjectToValues(polyCurIndex, false, loadedTempVar); // mini-conversion
										int[] validElements02 = XML.XMLObjects.Functions.validElementsInObject2(loadedTempVar, XML.XMLObjects.Main.curFile_XML.objectType2[polyCurIndex]);
										// Indices beyond the first dimension of
										// objectContainingIt00 are skipped.
										if (polyCurIndex <= Main.objectContainingIt00.GetLength(0) - 1)
										{
											if (XML.XMLObjects.Main.tempObject[loadedTempVar].viewType == Common.Variables.viewType.top && validElements02[2] <= 0 && validElements02[1] >= 4)
											{
												string[,] straights2 = XML.XMLObjects.Main.tempObject[loadedTempVar].straights;
												int totStraights2 = XML.XMLObjects.Main.tempObject[loadedTempVar].straightsCount;
												if (XML.XMLObjects.Main.curFile_XML.objectType2[polyCurIndex] == Common.Variables.XMLObjectType2.arcsbundle)
												{
													straights2 = XML.XMLObjects.Main.tempObject[loadedTempVar].arcStraight_vals;
													totStraights2 = XML.XMLObjects.Main.tempObject[loadedTempVar].arcStraight_count;
												}
												// validCoincidences counts main straights that have
												// at least one collinear partner in the neighbour.
												// The inner break makes each main straight count
												// once.
												bool collinearRegion = false;
												int validCoincidences = 0;
												j = 0;
												do
												{
													j++;
													string[] tempVal = { "", straights[j, 1], straights[j, 2] };
													if (Common.Calcs.Straights.straightIsValid(tempVal))
													{
														int j1 = 0;
														do
														{
															j1++;
															string[] currStraight = { "", straights2[j1, 1], straights2[j1, 2] };
															if (Common.Calcs.Straights.straightIsValid(currStraight))
															{
																// A result of 0 or more from twoLinesAreCollinear at
																// tolerance 0.99 counts as collinear.
																if (Common.Calcs.Straights.twoLinesAreCollinear(tempVar, j, loadedTempVar, j1, 0.99) >= 0)
																{
																	validCoincidences = validCoincidences + 1;
																	break;
																}
															}
														} while (j1 < totStraights2);
														if (validCoincidences >= 2)
														{
															collinearRegion = true;
														}
													}
												} while (j < totStraights);
												// Three or more coincidences clear the flag, so only
												// a neighbour sharing exactly two collinear lines
												// qualifies.
												if (collinearRegion && validCoincidences >= 3)
												{
													collinearRegion = false;
												}
												if (collinearRegion)
												{
													// The first qualifying neighbour is only remembered.
													// Nothing is deleted until a second one appears.
													if (containingIt == 0)
													{
														containingIt = otherRegion;
													}
													else
													{
														bool todelete = true;
														if (XML.XMLObjects.Main.tempObject[tempVar].objectType2 == XML.XMLObjects.Main.tempObject[loadedTempVar].objectType2)
														{
															if (XML.XMLObjects.Main.tempObject[tempVar].objectType2 == Common.Variables.XMLObjectType2.straightsbundle || XML.XMLObjects.Main.tempObject[tempVar].objectType2 == Common.Variables.XMLObjectType2.polygon)
															{
																// When both objects are bundles or polygons of the
																// same type and half of the main object's element
																// count is at least the neighbour's, only the
																// neighbour is deleted. For example, 8 elements
																// against 4 gives 0.5 × 8 = 4 ≥ 4.
																if ((0.5d * (validElementsMain[1] + validElementsMain[2])) >= (validElements02[1] + validElements02[2]))
																{
																	XML.XMLObjects.Functions.deleteXMLObject(otherRegion);
																	todelete = false;
																	wrong = false;
																}
															}
														}
														if (todelete)
														{
															wrong = true;
															// containingIt becomes -1 after the first
															// conflicting pair is deleted, so later matches
															// delete only the new neighbour.
															if (containingIt != -1)
															{
																XML.XMLObjects.Functions.deleteXMLObject(containingIt);
															}
															XML.XMLObjects.Functions.deleteXMLObject(otherRegion);
															containingIt = -1;
														}
													}
												}
											}
										}
									}
								}
							} while (l < surroundedObjectsIndex[0]);
							// After a conflict, the first valid top-view neighbour whose bounding
							// box lies fully inside the main one is removed.
							if (wrong)
							{
								l = 0;
								do
								{
									l++;
									int otherRegion = XML.XMLObjects.Main.curFile_XML.object2Region[l];
									if (otherRegion != mainRegion && otherRegion >= 1 && !XML.XMLObjects.Main.curFile_XML.regionWrong[otherRegion] && XML.XMLObjects.Main.curFile_XML.objectType2[l] != Common.Variables.XMLObjectType2.circle && XML.XMLObjects.Main.curFile_XML.objectType2[l] != Common.Variables.XMLObjectType2.arcsbundle)
									{
										XML.XMLObjects.Functions.fromObjectToValues(l, false, loadedTempVar); // mini-conversion
										int[] validElements03 = XML.XMLObjects.Functions.validElementsInObject2(loadedTempVar, XML.XMLObjects.Main.curFile_XML.objectType2[l]);
										if (XML.XMLObjects.Main.tempObject[loadedTempVar].viewType == Common.Variables.viewType.top && validElements03[2] <= 0 && validElements03[1] >= 4)
										{
											// Containment compares the maxMin bounds with
											// inclusive limits, so an object whose box equals the
											// main box also counts.
											if (XML.XMLObjects.Main.tempObject[tempVar].maxMin[1] <= XML.XMLObjects.Main.tempObject[loadedTempVar].maxMin[1] && XML.XMLObjects.Main.tempObject[tempVar].maxMin[2] >= XML.XMLObjects.Main.tempObject[loadedTempVar].maxMin[2] && XML.XMLObjects.Main.tempObject[tempVar].maxMin[3] <= XML.XMLObjects.Main.tempObject[loadedTempVar].maxMin[3] && XML.XMLObjects.Main.tempObject[tempVar].maxMin[4] >= XML.XMLObjects.Main.tempObject[loadedTempVar].maxMin[4])
											{
												XML.XMLObjects.Functions.deleteXMLObject(otherRegion);
												// Only one contained object is deleted per conflict.
												break;
											}
										}
									}
								} while (l < XML.XMLObjects.Main.curFile_XML.object2Count);
							}
						}
					}
				}
			} while (i < XML.XMLObjects.Main.curFile_XML.object2Count);
			// Called once after all main objects are checked.
			Main.checkIfUpdateGlobal(tempVar);
		}

		/// <summary>
		/// Deletes a polygon or straight bundle whose vertices all lie at about the same distance
		/// from the origin. It is deleted when a same-view circle of that radius sits at the
		/// origin, or when a same-view spline bundle mostly traces the same distance.
		/// </summary>
		private static void removingPolygonsPcurveType(int tempVar)
		{
			int loadedTempVar = tempVar + 1;
			int totObject2 = XML.XMLObjects.Main.curFile_XML.object2Count;
			int i = 0;
			do
			{
				i++;
				int mainRegion = XML.XMLObjects.Main.curFile_XML.object2Region[i];
				if (mainRegion >= 1 && !XML.XMLObjects.Main.curFile_XML.regionWrong[mainRegion])
				{
					if (XML.XMLObjects.Main.curFile_XML.objectType2[i] == Common.Variables.XMLObjectType2.polygon || XML.XMLObjects.Main.curFile_XML.objectType2[i] == Common.Variables.XMLObjectType2.straightsbundle)
					{
						XML.XMLObjects.Functions.fromObjectToValues(i, false, tempVar); // conversion
						int[] validElements01 = XML.XMLObjects.Functions.validElementsInObject2(tempVar, Common.Variables.XMLObjectType2.straightsbundle);
						if (validElements01[1] >= 4)
						{
							// The test uses the first straight of the object, and firstLength is
							// the distance of its start point from the origin.
							double[] currP1 = Common.Functions.valsInStraightString(XML.XMLObjects.Main.tempObject[tempVar].straights[1, 1]);
							double[] currP2 = Common.Functions.valsInStraightString(XML.XMLObjects.Main.tempObject[tempVar].straights[1, 2]);
							double firstLength = Math.Pow((Math.Pow(currP1[1], 2d) + Math.Pow(currP1[2], 2d)), 0.5);
							// Distance is sqrt(x² + y²) on coordinates 1 and 2. For example, (3,4)
							// gives 5, so an end point at (4,3) passes the 0.99 comparison.
							if (Common.Functions.comparingSimilarVals(firstLength, Math.Pow((Math.Pow(currP2[1], 2d) + Math.Pow(currP2[2], 2d)), 0.5), 0.99))
							{
								bool allSameLenghts = true;
								// The endpoint loop begins at the third straight and runs to
								// straightsCount.
								int j = 2;
								do
								{
									j++;
									string[] currStraight = { "", XML.XMLObjects.Main.tempObject[tempVar].straights[j, 1], XML.XMLObjects.Main.tempObject[tempVar].straights[j, 2] };
									if (Common.Calcs.Straights.straightIsValid(currStraight))
									{
										currP1 = Common.Functions.valsInStraightString(XML.XMLObjects.Main.tempObject[tempVar].straights[j, 1]);
										currP2 = Common.Functions.valsInStraightString(XML.XMLObjects.Main.tempObject[tempVar].straights[j, 2]);
										// A single endpoint at a different distance from the
										// origin rules the object out.
										if (!Common.Functions.comparingSimilarVals(firstLength, Math.Pow((Math.Pow(currP1[1], 2d) + Math.Pow(currP1[2], 2d)), 0.5), 0.99) || !Common.Functions.comparingSimilarVals(firstLength, Math.Pow((Math.Pow(currP2[1], 2d) + Math.Pow(currP2[2], 2d)), 0.5), 0.99))
										{
											allSameLenghts = false;
											break;
										}
									}
								} while (j < XML.XMLObjects.Main.tempObject[tempVar].straightsCount);
								if (allSameLenghts)
								{
									bool removeIt = false;
									j = 0;
									do
									{
										j++;
										int currItem = XML.XMLObjects.Main.curFile_XML.object2Region[j];
										// First, circles in the same view are searched for one
										// that matches firstLength.
										if (currItem >= 1 && !XML.XMLObjects.Main.curFile_XML.regionWrong[currItem] && XML.XMLObjects.Main.curFile_XML.objectType2[j] == Common.Variables.XMLObjectType2.circle)
										{
											XML.XMLObjects.Functions.fromObjectToValues(j, false, loadedTempVar); // mini-conversion
											if (XML.XMLObjects.Main.tempObject[loadedTempVar].viewType == XML.XMLObjects.Main.tempObject[tempVar].viewType)
											{
												// coords[3] is compared with firstLength at
												// tolerance 0.99. coords[1] and coords[2] must both
												// compare close to zero.
												if (Common.Functions.comparingSimilarVals(XML.XMLObjects.Main.tempObject[loadedTempVar].coords[3], firstLength, 0.99))
												{
													if (Common.Functions.comparingSimilarVals(XML.XMLObjects.Main.tempObject[loadedTempVar].coords[1], 0, 0.99))
													{
														if (Common.Functions.comparingSimilarVals(XML.XMLObjects.Main.tempObject[loadedTempVar].coords[2], 0, 0.99))
														{
															removeIt = true;
															XML.XMLObjects.Functions.deleteXMLObject(mainRegion);
															break;
														}
													}
												}
											}
										}
									}
									while (j < XML.XMLObjects.Main.curFile_XML.object2Count);
									// Only without a matching circle does the search move on to
									// straight bundles with spline content.
									if (!removeIt)
									{
										j = 0;
										do
										{
											j++;
											int currItem = XML.XMLObjects.Main.curFile_XML.object2Region[j];
											if (currItem >= 1 && !XML.XMLObjects.Main.curFile_XML.regionWrong[currItem] && XML.XMLObjects.Main.curFile_XML.objectType2[j] == Common.Variables.XMLObjectType2.straightsbundle)
											{
												XML.XMLObjects.Functions.fromObjectToValues(j, false, loadedTempVar); // mini-conversion
												if (XML.XMLObjects.Main.tempObject[loadedTempVar].viewType == XML.XMLObjects.Main.tempObject[tempVar].viewType)
												{
													int[] validElements02 = XML.XMLObjects.Functions.validElementsInObject2(loadedTempVar, Common.Variables.XMLObjectType2.straightsbundle);
													// A candidate qualifies with no counted elements at
													// index 1 and at least ten at index 2. The ratio
													// below divides by that second count.
													if (validElements02[1] <= 0 && validElements02[2] >= 10)
													{
														int totPcurve = 0;
														int k = 0;
														do
														{
															k++;
															string[] currSpline = { "", XML.XMLObjects.Main.tempObject[loadedTempVar].splines[k, 1], XML.XMLObjects.Main.tempObject[loadedTempVar].splines[k, 2], XML.XMLObjects.Main.tempObject[loadedTempVar].splines[k, 3], XML.XMLObjects.Main.tempObject[loadedTempVar].splines[k, 4] };
															if (Common.Calcs.Splines.splineIsValid(currSpline))
															{
																bool isPcurve = true;
																int j1 = 0;
																do
																{
																	j1++;
																	// All four points of a spline must lie at the same
																	// origin distance, at tolerance 0.985, for it to
																	// count.
																	currP1 = Common.Functions.valsInStraightString(currSpline[j1]);
																	double currLength = Math.Pow((Math.Pow(currP1[1], 2d) + Math.Pow(currP1[2], 2d)), 0.5);
																	if (!Common.Functions.comparingSimilarVals(currLength, firstLength, 0.985))
																	{
																		isPcurve = false;
																		break;
																	}
																} while (j1 < 4);
																if (isPcurve)
																{
																	totPcurve = totPcurve + 1;
																}
																// Scanning stops once 50 splines match or they make
																// up at least 75 percent of the second count. For
																// example, 8 of 10 gives 0.8.
																if (totPcurve >= 50 || Convert.ToDouble(totPcurve) / Convert.ToDouble(validElements02[2]) >= 0.75)
																{
																	break;
																}
																// If none of the first 20 valid splines match, the
																// candidate is abandoned early.
																if (k >= 20 && totPcurve == 0)
																{
																	break;
																}
															}
														} while (k < XML.XMLObjects.Main.tempObject[loadedTempVar].splinesCount);
														// The same threshold decides deletion, and one
														// matching spline bundle is enough.
														if (totPcurve >= 50 || Convert.ToDouble(totPcurve) / Convert.ToDouble(validElements02[2]) >= 0.75)
														{
															XML.XMLObjects.Functions.deleteXMLObject(mainRegion);
															break;
														}
													}
												}
											}
										} while (j < XML.XMLObjects.Main.curFile_XML.object2Count);
									}
								}
							}
						}
					}
				}
			} while (i < totObject2);
			Main.checkIfUpdateGlobal(tempVar);
		}

		/// <summary>
		/// Deletes every still-valid region named in STEP heightsMultiLine, whose entries are
		/// object2 indices numbered from 1. The method is public, and callers need a count of at
		/// least 1 because entry 1 is read before the test.
		/// </summary>
		public static void removingNonTopHeightsMultiline(int tempVar)
		{
			int i = 0;
			do
			{
				i++;
				int j = STEP.Main.curFile_STEP.heightsMultiLine[i];
				// The entry is an object2 index and is mapped to its region, which deleteXMLObject
				// receives.
				int mainRegion = XML.XMLObjects.Main.curFile_XML.object2Region[j];
				if (mainRegion >= 1 && !XML.XMLObjects.Main.curFile_XML.regionWrong[mainRegion])
				{
					XML.XMLObjects.Functions.deleteXMLObject(mainRegion);
				}
			} while (i < STEP.Main.curFile_STEP.heightsMultiLineCount);
			// Called once after all listed regions are handled.
			Main.checkIfUpdateGlobal(tempVar);
		}
	}
}
