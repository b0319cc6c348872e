/*
 * Corrects the stored heights of XML regions after the main processing, in three independent
 * passes: elements nested inside other elements, top-view circles that came from pcurves, and
 * objects seen from side views. Every pass walks objects by 1-based index and skips any whose
 * region index is below 1 or flagged in regionWrong. Heights are read as a two-value string array
 * from heightsForARegion and written back through modifyXMLHeight.
 * FinalCorrections.Main.containedElements00 is shared: row k holds the number of elements inside
 * object k in column 0, followed by their object indices. Each pass first calls
 * updateGlobalVariables and finally calls updateGlobalVariables or checkIfUpdateGlobal.
 */
#region Usings
using System;

#endregion

namespace GartaTia.FinalCorrections
{
	class Heights
	{
		/// <summary>
		/// Walks objects 1..object2Count whose view type matches targetViewType, or every view type
		/// when it is undefined, and adjusts their heights against the elements they contain and
		/// the object that contains them. tempObject slot tempVar holds the current object and slot
		/// tempVar+1 is scratch space. Any exception is reported through errorManagement and is not
		/// rethrown.
		/// </summary>
		public static void updateInternalElementsHeights(int tempVar, Common.Variables.viewType targetViewType)
		{
			try
			{
				// Slot tempVar+1 is written by getMaxMinArray below, so it must exist before the
				// loop starts.
				if ((((XML.XMLObjects.Main.tempObject[tempVar + 1] == null)))) {
					XML.Running.Current_OBJECT.restart(tempVar + 1);
				}
				GartaTia.FinalCorrections.Functions.heightsPreActions(tempVar, targetViewType);
				int currentCount = XML.XMLObjects.Main.curFile_XML.object2Count;
				int k = 0;
				do {
					k++;
					int curObj2Reg = XML.XMLObjects.Main.curFile_XML.object2Region[k];
					// Row k of containedElements00 is indexed throughout the body, so k must fall
					// inside its first dimension.
					if ((((curObj2Reg >= 1 && !XML.XMLObjects.Main.curFile_XML.regionWrong[curObj2Reg] && k <= FinalCorrections.Main.containedElements00.GetLength(0) - 1)))) {
                        XML.XMLObjects.Functions.fromObjectToValues(k, false, tempVar);
                        Common.Variables.viewType tempViewType = XML.XMLObjects.Main.tempObject[tempVar].viewType;
                        if ((((targetViewType == Common.Variables.viewType.undefined | tempViewType == targetViewType)))) {
                            // Branch for objects that contain other elements; the else branch
                            // further down handles objects with nothing inside them.
                            if ((((FinalCorrections.Main.containedElements00[k, 0] > 0)))) {
                                Common.Variables.XMLObjectType2 tempT2 = XML.XMLObjects.Main.tempObject[tempVar].objectType2;
                                Common.Functions.getMaxMinArray(k, tempVar + 1);
                                string[] finalArr = Common.Functions.heightsForARegion(curObj2Reg);
                                double height0 = Common.Functions.convertToDouble(finalArr[0]);
                                double height = Common.Functions.convertToDouble(finalArr[1]);
                                int k2 = tempVar + 1;
                                // Only an object whose total height (first value plus second
                                // value) is near zero gets a height assigned here.
                                if (Common.Functions.comparingSimilarVals(height0 + height, 0, 0.99)) {
                                    bool assign;
                                    assign = true;
                                    bool allArcsbundle;
                                    allArcsbundle = true;
                                    // Checks every valid contained element: one with a
                                    // non-near-zero total clears assign. allArcsbundle stays true
                                    // only if every valid element is an arcsbundle, which includes
                                    // the case where none is valid.
                                    int j = 0;
                                    do {
                                        j++;
                                        int targetObj = FinalCorrections.Main.containedElements00[k, j];
                                        int targetObj2Reg = XML.XMLObjects.Main.curFile_XML.object2Region[targetObj];
                                        if ((((targetObj2Reg >= 1 && !XML.XMLObjects.Main.curFile_XML.regionWrong[targetObj2Reg])))) {
                                            if (XML.XMLObjects.Main.curFile_XML.objectType2[targetObj] != Common.Variables.XMLObjectType2.arcsbundle) {
                                                allArcsbundle = false;
                                            }
                                            string[] finalArr2 = Common.Functions.heightsForARegion(targetObj2Reg);
                                            double height02 = Common.Functions.convertToDouble(finalArr2[0]);
                                            double height2 = Common.Functions.convertToDouble(finalArr2[1]);
                                            if ((!Common.Functions.comparingSimilarVals(height02 + height2, 0, 0.99))) {
                                                assign = false;
                                                break;
                                            }
                                        }
                                    }
                                    while ((j < FinalCorrections.Main.containedElements00[k, 0]));
                                    // If every contained element is flat but they are all
                                    // arcsbundles, a height is still assigned; if they are flat
                                    // and not all arcsbundles, the object is left unchanged.
                                    if ((((assign == true)))) {
                                        if ((((allArcsbundle)))) {
                                            assign = false;
                                        }
                                    }
                                    if ((((assign == false)))) {
                                        // highestHeightInUse is tried in mode 1, then mode 2, then
                                        // mode 1 again. The last result's second value becomes the
                                        // new height whenever the previous call's first value was
                                        // positive.
                                        double[] pVar = Functions.highestHeightInUse(tempViewType, k2, 1, true);
                                        double highestH = pVar[1];
                                        if ((((pVar[0] > 0)))) {
                                            pVar = Functions.highestHeightInUse(tempViewType, k2, 2, true);
                                            highestH = pVar[1];
                                            if ((((pVar[0] > 0)))) {
                                                pVar = Functions.highestHeightInUse(tempViewType, k2, 1, true);
                                                highestH = pVar[1];
                                                bool containedObject = false;
                                                int j3 = 0;
                                                if ((((k > FinalCorrections.Main.containedElements00.GetLength(0) - 1)))) {
                                                    continue;
                                                }
                                                do {
                                                    j3++;
                                                    // pVar[0] is an object index; if that object sits
                                                    // inside k, the height is raised by 5%, so 10
                                                    // becomes 10.5.
                                                    if ((((FinalCorrections.Main.containedElements00[k, j3] == (int)pVar[0])))) {
                                                        containedObject = true;
                                                        break;
                                                    }
                                                }
                                                while ((j3 < FinalCorrections.Main.containedElements00[k, 0]));
                                                if ((((containedObject == true)))) {
                                                    highestH = 1.05 * highestH;
                                                }
                                            }
                                        }
                                        Common.Functions.modifyXMLHeight(curObj2Reg, height0, highestH, true);
                                    }
                                }
                                // Skips the rest of this object, including the getOut check, when
                                // k lies outside objectContainingIt00, or when k has a container
                                // and updateHeightFromObjectContainingIt returns true. The
                                // continue jumps to the loop condition.
                                if ((((k > FinalCorrections.Main.objectContainingIt00.GetLength(0) - 1 || FinalCorrections.Main.objectContainingIt00[k] > 0 && GartaTia.FinalCorrections.Functions.updateHeightFromObjectContainingIt(k, tempViewType, tempVar, tempVar + 1, curObj2Reg)))))
								{
									continue;
								}
								// Heights are read again because the block above may have just
								// rewritten this region.
								finalArr = Common.Functions.heightsForARegion(curObj2Reg);
								height0 = Common.Functions.convertToDouble(finalArr[0]);
								height = Common.Functions.convertToDouble(finalArr[1]);
								int j2 = 0;
								do {
									j2++;
									if (k <= FinalCorrections.Main.containedElements00.GetLength(0) - 1)
									{
										int targetObj = FinalCorrections.Main.containedElements00[k, j2];
										int targetObjReg = XML.XMLObjects.Main.curFile_XML.object2Region[targetObj];
										if (targetObjReg >= 1 && !XML.XMLObjects.Main.curFile_XML.regionWrong[targetObjReg])
										{
											if (targetObj <= FinalCorrections.Main.objectContainingIt00.GetLength(0) - 1)
											{
												// Only direct children are adjusted, meaning
												// elements whose recorded container is k itself. The
												// child is loaded into slot k2, and its extents go
												// into slot k2+1.
												if (k == FinalCorrections.Main.objectContainingIt00[targetObj])
												{
													XML.XMLObjects.Functions.fromObjectToValues(targetObj, false, k2);
													if ((((XML.XMLObjects.Main.tempObject[k2 + 1] == null)))) {
														XML.Running.Current_OBJECT.restart(k2 + 1);
													}
													Common.Functions.getMaxMinArray(targetObj, k2 + 1);
													string[] finalArr2 = Common.Functions.heightsForARegion(targetObjReg);
													double heightTemp0 = Common.Functions.convertToDouble(finalArr2[0]);
													double heightTemp = Common.Functions.convertToDouble(finalArr2[1]);
													if ((((targetObj <= FinalCorrections.Main.containedElements00.GetLength(0) - 1)))) {
														// A child as tall as its parent is flattened when it
														// contains nothing. Otherwise it is shrunk to 95% of
														// the parent's total, keeping the parent's first
														// value: parent 2 and 8 gives child 2 and 9.5.
														if ((((Common.Functions.comparingSimilarVals(height0 + height, heightTemp0 + heightTemp, 0.99))))) {
															if ((((FinalCorrections.Main.containedElements00[targetObj, 0] == 0)))) {
																Common.Functions.modifyXMLHeight(targetObjReg, 0, 0, true);
															} else if (height0 + height > 0)
															{
																Common.Functions.modifyXMLHeight(targetObjReg, height0, System.Math.Round(0.95 * (height0 + height), 6), true);
															}
														}
														else if (tempViewType == Common.Variables.viewType.top && tempT2 == Common.Variables.XMLObjectType2.polygon && height0 == 0 && heightTemp0 == 0 && height > 0 && heightTemp > 0 && height > heightTemp && heightTemp / height >= 0.65)
														{
															// For a top-view polygon parent with both first
															// values zero, a child whose height is at least 65%
															// of the parent's becomes a negative height measured
															// from the parent's height: parent 10 and child 7
															// gives 10 and -7.
															Common.Functions.modifyXMLHeight(targetObjReg, height, -1 * heightTemp, true);
														}
													}
												}
											}
										}
									}
								}
								while ((j2 < FinalCorrections.Main.containedElements00[k, 0]));
								// Reload after the child pass, since the branches below test the
								// parent's current height.
								finalArr = Common.Functions.heightsForARegion(curObj2Reg);
								height0 = Common.Functions.convertToDouble(finalArr[0]);
								height = Common.Functions.convertToDouble(finalArr[1]);
								if ((((k > FinalCorrections.Main.containedElements00.GetLength(0) - 1))))
								{
									continue;
								}
								if (XML.XMLObjects.Main.curFile_XML.objectType2[k] == Common.Variables.XMLObjectType2.arcsbundle && height0 + height == 0)
								{
									if ((((FinalCorrections.Main.containedElements00[k, 0] > 0)))) {
										// -1111 marks both "no child seen yet" and "children
										// differ". The result stays usable only if every valid
										// child has the same total.
										double totalHeight = -1111;
										int j3 = 0;
										do {
											j3++;
											if ((((k <= FinalCorrections.Main.containedElements00.GetLength(0) - 1)))) {
												int targetObj = FinalCorrections.Main.containedElements00[k, j3];
												int targetObjReg = XML.XMLObjects.Main.curFile_XML.object2Region[targetObj];
												if ((((targetObjReg >= 1 && !XML.XMLObjects.Main.curFile_XML.regionWrong[targetObjReg])))) {
													finalArr = Common.Functions.heightsForARegion(targetObjReg);
													double heightTemp0 = Common.Functions.convertToDouble(finalArr[0]);
													double heightTemp = Common.Functions.convertToDouble(finalArr[1]);
													if ((((totalHeight == -1111))))
													{
														totalHeight = heightTemp0 + heightTemp;
													}
													else if (heightTemp0 + heightTemp != totalHeight)
													{
														totalHeight = -1111;
														break;
													}
												}
											}
										}
										while ((j3 < GartaTia.FinalCorrections.Main.containedElements00[k, 0]));
										if ((((totalHeight != -1111))))
										{
											finalArr = Common.Functions.heightsForARegion(curObj2Reg);
											height0 = Common.Functions.convertToDouble(finalArr[0]);
											height = Common.Functions.convertToDouble(finalArr[1]);
											// The shared child total replaces the parent's height
											// only if it is at least 1.5 times the parent's total.
											// For example, parent 4 and children 6 gives 6 ≥ 6, so
											// the parent takes 6 and each valid child is zeroed.
											if ((((height0 + height > 0 && totalHeight > 0 && totalHeight >= 1.5 * (height0 + height)))))
											{
												Common.Functions.modifyXMLHeight(curObj2Reg, height0, totalHeight, true);
												j3 = 0;
												do {
													j3++;
													if ((((k <= FinalCorrections.Main.containedElements00.GetLength(0) - 1)))) {
														int targetObj = FinalCorrections.Main.containedElements00[k, j3];
														int targetObjReg = XML.XMLObjects.Main.curFile_XML.object2Region[targetObj];
														if (targetObjReg >= 1 && !XML.XMLObjects.Main.curFile_XML.regionWrong[targetObjReg])
														{
															Common.Functions.modifyXMLHeight(targetObjReg, 0, 0, true);
														}
													}
												}
												while ((j3 < FinalCorrections.Main.containedElements00[k, 0]));
											}
										}
									}
								}
								else if (XML.XMLObjects.Main.curFile_XML.objectType2[k] == Common.Variables.XMLObjectType2.polygon | XML.XMLObjects.Main.curFile_XML.objectType2[k] == Common.Variables.XMLObjectType2.straightsbundle)
								{
									// Polygons and straightsbundles that are still flat get the
									// same highestHeightInUse procedure as above.
									finalArr = Common.Functions.heightsForARegion(curObj2Reg);
									height0 = Common.Functions.convertToDouble(finalArr[0]);
									height = Common.Functions.convertToDouble(finalArr[1]);
									if ((((Common.Functions.comparingSimilarVals(height0 + height, 0, 0.99))))) {
										double[] pVar = Functions.highestHeightInUse(tempViewType, k2, 1, true);
										double highestH = pVar[1];
										if ((((pVar[0] > 0)))) {
											pVar = Functions.highestHeightInUse(tempViewType, k2, 2, true);
											highestH = pVar[1];
											if ((((pVar[0] > 0)))) {
												pVar = Functions.highestHeightInUse(tempViewType, k2, 1, true);
												highestH = pVar[1];
												bool containedObject = false;
												int j3 = 0;
												if ((((k > FinalCorrections.Main.containedElements00.GetLength(0) - 1)))) {
													continue;
												}
												do {
													j3++;
													if ((((FinalCorrections.Main.containedElements00[k, j3] == (int)pVar[0])))) {
														containedObject = true;
														break;
													}
												}
												while ((j3 < FinalCorrections.Main.containedElements00[k, 0]));
												if ((((containedObject == true)))) {
													highestH = 1.05 * highestH;
												}
											}
										}
										Common.Functions.modifyXMLHeight(curObj2Reg, height0, highestH, true);
									}
								}
							} else {
								// Element with nothing inside it.
								string[] finalArr = Common.Functions.heightsForARegion(curObj2Reg);
								double height0 = Common.Functions.convertToDouble(finalArr[0]);
								double height = Common.Functions.convertToDouble(finalArr[1]);
								// A region whose first value is zero and whose second value is
								// exactly ±0.1 is reset to zero.
								if ((((height0 == 0 & System.Math.Abs(height) == 0.1)))) {
									Common.Functions.modifyXMLHeight(curObj2Reg, 0, 0, true);
								}
								if ((((k > FinalCorrections.Main.objectContainingIt00.GetLength(0) - 1 || FinalCorrections.Main.objectContainingIt00[k] > 0 && GartaTia.FinalCorrections.Functions.updateHeightFromObjectContainingIt(k, tempViewType, tempVar, tempVar + 1, curObj2Reg)))))
								{
									continue;
								}
							}
                            string[] finalArrCur = Common.Functions.heightsForARegion(curObj2Reg);
                            double height00 = Common.Functions.convertToDouble(finalArrCur[0]);
                            double heightCur = Common.Functions.convertToDouble(finalArrCur[1]);
                            // Tested against the global item's view type, not the object's. Both
                            // continue checks above guarantee k is inside objectContainingIt00 at
                            // this point. It targets negative heights that start at zero inside a
                            // container.
                            if ((((Common.Start.curItem_Global.viewType == Common.Variables.viewType.top && height00 == 0 && heightCur < 0 && FinalCorrections.Main.objectContainingIt00[k] > 0))))
                            {
                                int targetReg = XML.XMLObjects.Main.curFile_XML.object2Region[FinalCorrections.Main.objectContainingIt00[k]];
                                if ((((XML.XMLObjects.Main.curFile_XML.regionWrong[targetReg]))))
                                {
                                    // The container's region is flagged wrong, so the containment
                                    // arrays are rebuilt. The container index is therefore read
                                    // again below.
                                    FinalCorrections.Main.populateVariables00(1);
                                }
                                if ((((FinalCorrections.Main.objectContainingIt00[k] > 0))))
                                {
                                    targetReg = XML.XMLObjects.Main.curFile_XML.object2Region[FinalCorrections.Main.objectContainingIt00[k]];
                                    string[] finalArr3 = Common.Functions.heightsForARegion(targetReg);
                                    double height01 = Common.Functions.convertToDouble(finalArr3[1]);
                                    // If the depth cancels the container's height, the element is
                                    // flattened: container 10 and element -10 gives 0 and 0.
                                    // Otherwise it is placed on top of a positive container:
                                    // container 10 and element -4 gives 10 and -4.
                                    if ((((Common.Functions.comparingSimilarVals(heightCur + height01, 0, 0.99))))) {
                                        Common.Functions.modifyXMLHeight(curObj2Reg, 0, 0, true);
                                    } else if (height01 > 0)
                                    {
                                        Common.Functions.modifyXMLHeight(curObj2Reg, height01, heightCur, true);
                                    }
                                }
                            }
                            // When getOut is set, the method returns at once and skips
                            // updateGlobalVariables.
                            if (((Common.Start.curFile_Global.getOut)))
                            {
                                return;
                            }
                        }
                    }
                }
                while ((k < currentCount));
                // Reached only when the loop finishes without an early return or an exception.
                FinalCorrections.Main.updateGlobalVariables(1, 2);
            } catch (Exception ex) {
				Common.Functions.errorManagement("There was an error while updating heights for internal elements " + Common.Start.curFile_Global.fileName, "", 3000, true, true);
			}
		}

		/// <summary>
		/// For each top-view circle listed in fromPCurveIndices whose second height is exactly
		/// zero, finds the surrounding top-view circle with the smallest absolute height. If that
		/// circle contains nothing, its height is moved to the current circle.
		/// </summary>
		public static void updatingPCurveHeights(int tempVar)
		{
			FinalCorrections.Main.updateGlobalVariables(tempVar, 1);
			int k2 = tempVar + 1;
			int k = 0;
			do {
				k++;
				// fromPCurveIndices is read from 1 to fromPCurveCount and maps each entry to an
				// XML object index.
				int objNumb = STEP.Main.curFile_STEP.fromPCurveIndices[k];
				int curObj2Reg = XML.XMLObjects.Main.curFile_XML.object2Region[objNumb];
				if (curObj2Reg >= 1 && !XML.XMLObjects.Main.curFile_XML.regionWrong[curObj2Reg])
				{
					XML.XMLObjects.Functions.fromObjectToValues(objNumb, false, tempVar);
					if ((((XML.XMLObjects.Main.curFile_XML.objectType2[objNumb] == Common.Variables.XMLObjectType2.circle & XML.XMLObjects.Main.tempObject[tempVar].viewType == Common.Variables.viewType.top))))
					{
						string[] finalArr = Common.Functions.heightsForARegion(curObj2Reg);
						double height = Common.Functions.convertToDouble(finalArr[1]);
						XML.XMLObjects.Functions.fromObjectToValues(objNumb, false, tempVar);
						if ((((height == 0))))
						{
							// surroundingObjs[0] is the count, and entries 1..count are object
							// indices. Slot k2 is reused for each candidate.
							int[] surroundingObjs = XML.ObjectImprovements.Functions.surroundedObjects(objNumb, k2);
							if ((((surroundingObjs[0] > 0))))
							{
								// 99999 means no candidate has been found yet, and targetId stays
								// 0 in that case.
								double sameCenterHeight = 99999;
								double oppHeight = 0;
								int targetId = 0;
								int i = 0;
								do {
									i++;
									int targetObj = surroundingObjs[i];
									int targetObjReg = XML.XMLObjects.Main.curFile_XML.object2Region[targetObj];
									if (targetObjReg >= 1 && !XML.XMLObjects.Main.curFile_XML.regionWrong[targetObjReg])
									{
										if (XML.XMLObjects.Main.curFile_XML.objectType2[targetObj] == Common.Variables.XMLObjectType2.circle)
										{
											XML.XMLObjects.Functions.fromObjectToValues(targetObj, false, k2);
											if (XML.XMLObjects.Main.tempObject[k2].viewType == Common.Variables.viewType.top)
											{
												string[] pVar = Common.Functions.heightsForARegion(targetObjReg);
												// height is zero here, so height2 is just the
												// candidate's absolute height. Candidates at 5 and
												// -3 select the second one, with oppHeight 3.
												double height2 = Math.Abs(Common.Functions.convertToDouble(pVar[1]) - height);
												if ((((height2 < sameCenterHeight))))
												{
													sameCenterHeight = height2;
													oppHeight = Math.Abs(Common.Functions.convertToDouble(pVar[1]));
													targetId = targetObj;
												}
											}
										}
									}
								}
								while ((i < surroundingObjs[0]));
								XML.XMLObjects.Functions.fromObjectToValues(FinalCorrections.Main.containedElements00[targetId, 0], false, k2);
								// The current circle receives 0 and oppHeight in top view, and the
								// donor circle's region is zeroed, so the height is moved rather
								// than copied.
								if ((((targetId > 0 & FinalCorrections.Main.containedElements00[targetId, 0] == 0))))
								{
									Common.Functions.modifyXMLHeight(curObj2Reg, 0, oppHeight, true, Common.Variables.viewType.top);
									Common.Functions.modifyXMLHeight(XML.XMLObjects.Main.curFile_XML.object2Region[targetId], 0, 0, true);
								}
							}
						}
					}
				}
			}
			while ((k < STEP.Main.curFile_STEP.fromPCurveCount));
			FinalCorrections.Main.checkIfUpdateGlobal(tempVar);
		}

		/// <summary>
		/// Fixes the heights of every valid object whose view is neither top nor bottom. It clamps
		/// heights against the top view's extent and decides each height's sign from the element's
		/// position relative to a midpoint.
		/// </summary>
		public static void updateNonTopHeights(int tempVar)
		{
			FinalCorrections.Main.updateGlobalVariables(tempVar, 2);
			int i = 0;
			do {
				i++;
				int curObj2Reg = XML.XMLObjects.Main.curFile_XML.object2Region[i];
				if ((((curObj2Reg >= 1 && !XML.XMLObjects.Main.curFile_XML.regionWrong[curObj2Reg]))))
				{
					XML.XMLObjects.Functions.fromObjectToValues(i, false, tempVar);
					if ((((XML.XMLObjects.Main.tempObject[tempVar].viewType != Common.Variables.viewType.top & XML.XMLObjects.Main.tempObject[tempVar].viewType != Common.Variables.viewType.bottom))))
					{
						// absHt comes from the object's view type and is passed as the first
						// height value on every write below.
						double absHt = Common.Functions.calculateAbsHeight(XML.XMLObjects.Main.tempObject[tempVar].viewType);
						string[] finalArr = Common.Functions.heightsForARegion(curObj2Reg);
						double height2 = Common.Functions.convertToDouble(finalArr[1]);
						// A zero height with a non-zero first value is reset to zero.
						if ((((Common.Functions.convertToDouble(finalArr[1]) == 0))))
						{
							if ((((Common.Functions.convertToDouble(finalArr[0]) != 0))))
							{
								Common.Functions.modifyXMLHeight(curObj2Reg, 0, 0, true);
							}
						}
						else
						{
							// height3 is the top view's extent along the axis this view looks
							// across: Y for front and back, X for left and right. It stays 0 for
							// any other view.
							double height3 = 0;
							if ((((XML.XMLObjects.Main.tempObject[tempVar].viewType == Common.Variables.viewType.front | XML.XMLObjects.Main.tempObject[tempVar].viewType == Common.Variables.viewType.back))))
							{
								height3 = Math.Abs(XML.XMLObjects.Main.curFile_XML.maxY_TOP - XML.XMLObjects.Main.curFile_XML.minY_TOP);
							}
							else if ((((XML.XMLObjects.Main.tempObject[tempVar].viewType == Common.Variables.viewType.left | XML.XMLObjects.Main.tempObject[tempVar].viewType == Common.Variables.viewType.right))))
							{
								height3 = Math.Abs(XML.XMLObjects.Main.curFile_XML.maxX_TOP - XML.XMLObjects.Main.curFile_XML.minX_TOP);
							}
							double curXMLHeight = absHt;
							if ((((Common.Functions.comparingSimilarVals(height3, curXMLHeight, 0.99)))))
							{
								// When absHt is close to the full extent, the parallel view's
								// absolute height is used instead.
								curXMLHeight = Common.Functions.calculateAbsHeight(Common.Functions.getParallelViewType(XML.XMLObjects.Main.tempObject[tempVar].viewType));
							}
							// Midpoint between curXMLHeight and height3: with 4 and 20,
							// centerHeight is 4 + 8 = 12.
							double centerHeight = curXMLHeight + Math.Abs(height3 - curXMLHeight) / 2;
							// A height that reaches the full extent either flattens an element
							// with nothing inside it, which then skips to the next object, or is
							// scaled by 0.985, so 30 becomes 29.55.
							if ((((Math.Abs(height2) >= height3 | Common.Functions.comparingSimilarVals(Math.Abs(height2), height3, 0.99)))))
							{
								if ((((FinalCorrections.Main.containedElements00[i, 0] == 0)))) {
									Common.Functions.modifyXMLHeight(curObj2Reg, 0, 0, true);
									continue;
								} else {
									height2 = 0.985 * height2;
									Common.Functions.modifyXMLHeight(curObj2Reg, absHt, height2, true);
									finalArr[1] = Common.Functions.convertDoubleToString(height2);
								}
							}
							// An element with nothing inside it gets a negative height when its
							// absolute height is below the midpoint (6 against 12 gives -6) or
							// when absHt does not exceed curXMLHeight. Otherwise it gets a
							// positive height.
							if ((((FinalCorrections.Main.containedElements00[i, 0] == 0)))) {
								if ((((Math.Abs(height2) < centerHeight))))
								{
									Common.Functions.modifyXMLHeight(curObj2Reg, absHt, -1 * Math.Abs(height2), true, XML.XMLObjects.Main.tempObject[tempVar].viewType);
								}
								else if ((((absHt <= curXMLHeight))))
								{
									Common.Functions.modifyXMLHeight(curObj2Reg, absHt, -1 * Math.Abs(height2), true, XML.XMLObjects.Main.tempObject[tempVar].viewType);
								}
								else
								{
									Common.Functions.modifyXMLHeight(curObj2Reg, absHt, Math.Abs(height2), true, XML.XMLObjects.Main.tempObject[tempVar].viewType);
								}
							} else {
								// An element that contains others always ends up with a negative
								// height, even after the scaled write above.
								Common.Functions.modifyXMLHeight(curObj2Reg, absHt, -1 * Math.Abs(height2), true, XML.XMLObjects.Main.tempObject[tempVar].viewType);
							}
						}
					}
				}
			}
			while ((i < XML.XMLObjects.Main.curFile_XML.object2Count));
			FinalCorrections.Main.checkIfUpdateGlobal(tempVar);
		}

	}
}
