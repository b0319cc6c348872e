/*
 * Turns polygons read from a STEP file into XML polygon objects. polygonsFromBundles walks the
 * line entities of one bundle. It keeps each line's first two coordinates as numbers, and its
 * third coordinate plus a referenced, unit-scaled triple as text. It may rebuild the numbers for a
 * top view, then hands both arrays to managePolygon. managePolygon sorts a polygon by its line
 * count and by which values coincide, then either writes closed chains of "x,y" straights into
 * tempObject and creates an XML polygon, or hands the work to the Polygons.Types routines. Many of
 * its choices depend on curFile_XML fields left by earlier calls: a round counter that pairs a
 * polygon with the next one of the same line count, pending-pattern flags with saved values, and
 * polygonPrevCoords. Polygons must therefore arrive in file order.
 */
using System;

namespace STEP.Polygons
{
	/// <summary>
	/// Everything here is static, so state carries from one call to the next through
	/// lastNegativeHeight and the curFile_XML fields rather than through instances.
	/// </summary>
	class Main
	{
		/// <summary>
		/// Last negative relHeight seen on entry to managePolygon; it is only written when
		/// relHeight is below zero, so it keeps its value through later positive-height polygons.
		/// The three-rectangle split in the second round uses it as the height when its magnitude
		/// is more than twice the current one, for example -25 against 10.
		/// </summary>
		public static double lastNegativeHeight;

		//function that analyses a polygon when read from a bundle
		public static void polygonsFromBundles(string[] linesArray2, int tempVar)
		{
			// Reads one bundle of line entities into coordinate arrays and passes them to
			// managePolygon as a stored, non-spline polygon. An empty tempVar slot is filled by
			// restart before anything reads it, and tempVar + 1 serves as scratch for parsing each
			// line.
			if (XML.XMLObjects.Main.tempObject[tempVar] == null)
			{
				XML.Running.Current_OBJECT.restart(tempVar);
			}

			//setting XML object type
			Common.Start.curItem_Global.XMLObjectType2 = Common.Variables.XMLObjectType2.polygon;
			//setting general view type
			Heights.heights_viewType_main();

			// Number of line entities in the bundle. linesArray2 and both arrays are indexed
			// 1..totLines with index 0 unused, and the do-while below reads at least one line, so
			// totLines is expected to be at least 1.
			int totLines = Common.Start.tempArcs_STEP.totLines;
			
			//walking through the lines that make up the polygon
			double[,] extractedCoords = new double[totLines + 1, 3];
			// Text copy of each line, using columns 3 to 6 only: the third coordinate and a
			// unit-scaled triple. Columns 1 and 2 stay null, which managePolygon tests before its
			// general four-point checks, and column 3 later feeds polygonMultipleLineBig_X.
			string[,] alt_extractedCoords = new string[totLines + 1, 8];
			double[] tempLastVals = new double[2];
			tempLastVals[0] = -1111;
			tempLastVals[1] = -1111;
			int c = 0;

			//inserting coordinates in xyz
			XML.Running.Current_TEMP.restartTemp();
			// The entity parser writes into the slot after tempVar, so the polygon's own slot gets
			// nothing from the individual lines. The scratch slot is restarted before the first
			// parse.
			int tempVar2 = tempVar + 1;
			XML.Running.Current_OBJECT.restart(tempVar2);
			do
			{
				// c is incremented first, so the first line read is linesArray2[1] and the loop
				// ends after line totLines.
				c++;
				// Parses one line entity into the scratch slot's coords array; indices 1 to 3 are
				// read just after.
				ExtractFinalVals.extractFromEntity(linesArray2[c], STEP.Running.Current_FILE.object1Entities.line, tempVar2, 1);

				//writing new coordinates
				extractedCoords[c, 1] = XML.XMLObjects.Main.tempObject[tempVar2].coords[1];
				// Columns 1 and 2 hold the numeric pair that managePolygon classifies; column 0
				// stays at zero.
				extractedCoords[c, 2] = XML.XMLObjects.Main.tempObject[tempVar2].coords[2];

				// The third coordinate is kept only as text; managePolygon converts it back when
				// it needs per-line values for the big multi-line case.
				alt_extractedCoords[c, 3] = Common.Functions.convertDoubleToString(XML.XMLObjects.Main.tempObject[tempVar2].coords[3]);

				// Follows two references from the line entity. The second reference of the line
				// row leads to a row whose first reference leads to a row of three numeric values.
				// Each row is read from the file again by its number.
				string[,] secondRowReferences = STEP.Reading.ParsingCommon.extractReferences(linesArray2[c]);
				string secondRow = STEP.Functions.readLine(Convert.ToInt32(secondRowReferences[1, 2]));

				secondRowReferences = STEP.Reading.ParsingCommon.extractReferences(secondRow);

				string thirdRow = STEP.Functions.readLine(Convert.ToInt32(secondRowReferences[1, 1]));
				string[,] fourthRow = STEP.Reading.ParsingCommon.extractValues(thirdRow);

				// Each of the three values is scaled by the file's unit factor and rounded to six
				// decimals before it is stored as text. For example, a raw 0.0125 with a factor of
				// 1000 becomes 12.5. managePolygon compares columns 4 to 6 against 1, 0 and 0.
				alt_extractedCoords[c, 4] = Common.Functions.convertDoubleToString(Math.Round(Common.Functions.convertToDouble(fourthRow[1, 1]) * STEP.Main.curFile_STEP.unitsConversionFactor, 6));
				alt_extractedCoords[c, 5] = Common.Functions.convertDoubleToString(Math.Round(Common.Functions.convertToDouble(fourthRow[1, 2]) * STEP.Main.curFile_STEP.unitsConversionFactor, 6));
				alt_extractedCoords[c, 6] = Common.Functions.convertDoubleToString(Math.Round(Common.Functions.convertToDouble(fourthRow[1, 3]) * STEP.Main.curFile_STEP.unitsConversionFactor, 6));

			}
			while (c < totLines);
			// relHeight before the straight recheck, kept so it can be put back when the rechecked
			// view is not top.
			double initial_relHeight = Common.Start.curItem_Global.relHeight;

			//verifying 2d view coordinates (analyses straights)
			Common.Variables.viewType tempViewType = Heights.recheckStraightCoords(totLines);
			// The numeric pairs are rebuilt only when the recheck returns a defined view that
			// differs from the current one. Whatever that view is, the current item is then
			// switched to top, so every pair is recomputed for top view.
			if (tempViewType != Common.Start.curItem_Global.viewType && tempViewType != Common.Variables.viewType.undefined)
			{
				if (tempViewType != Common.Variables.viewType.top)
				{
					// Only a non-top recheck restores the saved height; a top recheck keeps
					// whatever relHeight holds now.
					Common.Start.curItem_Global.relHeight = initial_relHeight;
				}
				Common.Start.curItem_Global.viewType = Common.Variables.viewType.top;
				int d = 0;
				do
				{
					d++;
					//converting coords to regions
					double[] tempSrtrVals = new double[4];
					// straightsOrigInfo holds the original three values of each straight, one row
					// per line in bundle order, so row d replaces extractedCoords row d. Only the
					// numeric columns change; the text columns keep the values read above.
					tempSrtrVals[1] = STEP.Main.curTemp_STEP.straightsOrigInfo[d, 1];
					tempSrtrVals[2] = STEP.Main.curTemp_STEP.straightsOrigInfo[d, 2];
					tempSrtrVals[3] = STEP.Main.curTemp_STEP.straightsOrigInfo[d, 3];
					double[] suggestedCoords = STEP.Functions.adaptValsToViewType(tempSrtrVals, Common.Start.curItem_Global.viewType, Common.Variables.XMLObjectType1.straight);
					extractedCoords[d, 1] = suggestedCoords[1];
					extractedCoords[d, 2] = suggestedCoords[2];
				}
				while (d < totLines);
			}

			//sending coordinates
			managePolygon(extractedCoords, alt_extractedCoords, totLines, false, true, tempVar);
			// Resets the object type set at the start, after managePolygon has used it, so the
			// shared current item does not stay marked as a polygon.
			Common.Start.curItem_Global.XMLObjectType2 = Common.Variables.XMLObjectType2.undefined;
		}

		//function that takes the values from the step file and adapts them to the program's needs
		public static void managePolygon(double[,] inputCoords, string[,] inputCoords2, int linesCount, bool isSpline, bool storePolygon, int tempVar)
		{
			// Classifies one polygon and builds XML polygons from it, either alone or together
			// with state left by earlier calls. inputCoords holds rows 1..linesCount of numeric
			// pairs in columns 1 and 2, and inputCoords2 holds text for each row. Every exception
			// inside goes to the catch below, which reports it and returns. curFile_XML keeps
			// whatever the method changed before the failure.
			try
			{
				// Arrays narrower than six columns are copied into an eleven-column array. For a
				// three-column input such as the one from polygonsFromBundles, columns 1 and 2 are
				// copied for rows 1..n and columns 3 to 5 are set to zero. Row 0 and column 0 are
				// not copied.
				int coordsFillingIndex = 6;
				if (inputCoords.GetLength(1) < coordsFillingIndex)
				{
					// Once widened, inputCoords refers to the new array, so the writes below no
					// longer reach the caller's array.
					double[,] polygonValues = inputCoords;
					inputCoords = new double[inputCoords.GetLength(0), 11];
					int f = 0;
					do
					{
						f++;
						int e = 0;
						do
						{
							e++;
							// Copies columns 1 through GetLength(1) - 1 of row f.
							inputCoords[f, e] = polygonValues[f, e];
						}
						while (e < polygonValues.GetLength(1) - 1);
						//filling in the extra space
						if (e < coordsFillingIndex - 1)
						{
							do
							{
								e++;
								inputCoords[f, e] = 0;
							}
							while (e < coordsFillingIndex - 1);
						}
					}
					while (f < inputCoords.GetLength(0) - 1);
				}
				//variables

				if (XML.XMLObjects.Main.tempObject[tempVar] == null)
				{
					XML.Running.Current_OBJECT.restart(tempVar);
				}

				// Recorded before any branch can change relHeight, so lastNegativeHeight reflects
				// the height this polygon arrived with.
				if (Common.Start.curItem_Global.relHeight < 0)
				{
					lastNegativeHeight = Common.Start.curItem_Global.relHeight;
				}

				// Set by the four-line round-one branches when they handle or park the polygon. A
				// four-line polygon that leaves it false has its round reset to 0 further down.
				bool missingValTrue;

				//analysing type bundle (multiple lines - spline)
				if (isSpline)
				{
					// Spline polygons go straight to fromSplines_POLYGON. None of the round or
					// pending-pattern checks below run for them; only the line count recorded at
					// the end is updated.
					Polygons.Types.fromSplines_POLYGON(inputCoords, storePolygon, tempVar);
				}
				else
				{
					// Result of the storing and validity calls in the general four-point path. In
					// the second round it also marks the intermediate-missing hexagon, so the
					// stored previous height does not replace that hexagon's height.
					bool createObj = false;

					//WITHOUT SPLINES
					if (XML.XMLObjects.Main.curFile_XML.polygonMultipleLineBig_present && linesCount > 8 && linesCount % 2 == 0)
					{
						// Consumes the big multi-line state recorded by an earlier call, which
						// needs more than eight lines and an even count. The flag is cleared at
						// once, so the pending state serves this one call whether or not the
						// rectangle is built.
						XML.XMLObjects.Main.curFile_XML.polygonMultipleLineBig_present = false;
						// Only a polygon with exactly the recorded line count is paired with it.
						if (XML.XMLObjects.Main.curFile_XML.polygonMultipleLineBig_lines == linesCount)
						{
							// Requires every column 1 value to be zero; the first nonzero value
							// ends the scan.
							bool checking_allZ_eq_0 = true;
							int k = 0;
							do
							{
								k++;
								if (inputCoords[k, 1] != 0)
								{
									checking_allZ_eq_0 = false;
									break;
								}
							}
							while (k < linesCount);
							if (checking_allZ_eq_0)
							{
								k = 0;
								do
								{
									k++;
									// Y is first filled from this polygon's column 2 at every
									// index.
									XML.XMLObjects.Main.curFile_XML.polygonMultipleLineBig_Y[k] = inputCoords[k, 2];
								}
								while (k < linesCount);

								// Fills odd Y from this polygon and even X from this polygon's
								// text column 3, leaving odd X as the earlier call wrote them. For
								// 10 lines, k starts at 5 and the loop runs five times, with v =
								// 1, 3, 5, 7, 9 and l = 2, 4, 6, 8, 10, stopping when l reaches
								// 10.
								k = linesCount / 2;
								int v = -1;
								int l = 0;
								do
								{
									k++;
									v = v + 2;
									l = l + 2;
									XML.XMLObjects.Main.curFile_XML.polygonMultipleLineBig_Y[v] = inputCoords[v, 2];
									XML.XMLObjects.Main.curFile_XML.polygonMultipleLineBig_X[l] = Common.Functions.convertToDouble(inputCoords2[l, 3]);
								}
								while (l < linesCount && k < linesCount);

								// Chains the merged points into straights, each starting where the
								// previous one ended, and tracks the extremes of their start
								// points.
								string tempCoords = "";
								string tempCoords2 = "";
								int iter = 0;
								// The extremes start at zero, so the box always includes the
								// origin. With every x between 5 and 20, X1 stays 0 and X2 becomes
								// 20.
								double X1 = 0, Y1 = 0, X2 = 0, Y2 = 0;
								k = 0;
								do
								{
									iter++;
									XML.Running.Current_OBJECT.restart(tempVar);
									k++;
									// The first pass uses two points to open the chain; later
									// passes reuse the previous end as the new start.
									if (iter == 1)
									{
										tempCoords = Common.Functions.convertDoubleToString(XML.XMLObjects.Main.curFile_XML.polygonMultipleLineBig_X[k]) + "," + Common.Functions.convertDoubleToString(XML.XMLObjects.Main.curFile_XML.polygonMultipleLineBig_Y[k]);
										k++;
										tempCoords2 = Common.Functions.convertDoubleToString(XML.XMLObjects.Main.curFile_XML.polygonMultipleLineBig_X[k]) + "," + Common.Functions.convertDoubleToString(XML.XMLObjects.Main.curFile_XML.polygonMultipleLineBig_Y[k]);
										XML.XMLObjects.Main.tempObject[tempVar].straights[iter, 1] = tempCoords;
										XML.XMLObjects.Main.tempObject[tempVar].straights[iter, 2] = tempCoords2;
									}
									else if (iter == linesCount)
									{
										XML.XMLObjects.Main.tempObject[tempVar].straights[iter, 1] = tempCoords2;
										XML.XMLObjects.Main.tempObject[tempVar].straights[iter, 2] = tempCoords;
									}
									else
									{
										XML.XMLObjects.Main.tempObject[tempVar].straights[iter, 1] = tempCoords2;
										tempCoords2 = Common.Functions.convertDoubleToString(XML.XMLObjects.Main.curFile_XML.polygonMultipleLineBig_X[k]) + "," + Common.Functions.convertDoubleToString(XML.XMLObjects.Main.curFile_XML.polygonMultipleLineBig_Y[k]);
										XML.XMLObjects.Main.tempObject[tempVar].straights[iter, 2] = tempCoords2;
									}

									string[] temp2;
									// Only each straight's start point feeds the extremes.
									temp2 = XML.XMLObjects.Main.tempObject[tempVar].straights[iter, 1].Split(',');
									double tempX, tempY;
									tempX = Common.Functions.convertToDouble(temp2[0]);
									tempY = Common.Functions.convertToDouble(temp2[1]);

									if (tempX < X1)
									{
										X1 = tempX;
									}
									if (tempX > X2)
									{
										X2 = tempX;
									}
									if (tempY < Y1)
									{
										Y1 = tempY;
									}
									if (tempY > Y2)
									{
										Y2 = tempY;
									}

								}
								while (k < linesCount);

								// The chain is discarded and the slot restarted. The polygon is
								// replaced by its bounding rectangle, walked (X1,Y1), (X1,Y2),
								// (X2,Y2), (X2,Y1) and back to the start.
								XML.Running.Current_OBJECT.restart(tempVar);
								XML.XMLObjects.Main.tempObject[tempVar].straights[1, 1] = Common.Functions.convertDoubleToString(X1) + "," + Common.Functions.convertDoubleToString(Y1);
								tempCoords = XML.XMLObjects.Main.tempObject[tempVar].straights[1, 1];
								XML.XMLObjects.Main.tempObject[tempVar].straights[1, 2] = Common.Functions.convertDoubleToString(X1) + "," + Common.Functions.convertDoubleToString(Y2);
								tempCoords2 = XML.XMLObjects.Main.tempObject[tempVar].straights[1, 2];
								XML.XMLObjects.Main.tempObject[tempVar].straights[2, 1] = tempCoords2;
								XML.XMLObjects.Main.tempObject[tempVar].straights[2, 2] = Common.Functions.convertDoubleToString(X2) + "," + Common.Functions.convertDoubleToString(Y2);
								tempCoords2 = XML.XMLObjects.Main.tempObject[tempVar].straights[2, 2];
								XML.XMLObjects.Main.tempObject[tempVar].straights[3, 1] = tempCoords2;
								XML.XMLObjects.Main.tempObject[tempVar].straights[3, 2] = Common.Functions.convertDoubleToString(X2) + "," + Common.Functions.convertDoubleToString(Y1);
								tempCoords2 = XML.XMLObjects.Main.tempObject[tempVar].straights[3, 2];
								XML.XMLObjects.Main.tempObject[tempVar].straights[4, 1] = tempCoords2;
								XML.XMLObjects.Main.tempObject[tempVar].straights[4, 2] = tempCoords;
								XML.XMLObjects.Main.tempObject[tempVar].straightsCount = 4;

								// The height is the column 1 value shared by all points of the
								// earlier polygon, made positive. After the object is created, the
								// region at index polygonCount has its height set from 0 to that
								// value.
								Common.Start.curItem_Global.relHeight = Math.Abs(XML.XMLObjects.Main.curFile_XML.polygonMultipleLineBig_height);
								XML.XMLObjects.Main.createNewXMLObject(Common.Variables.XMLObjectType2.polygon, false, false, tempVar);
								Common.Functions.modifyXMLHeight(XML.XMLObjects.Main.curFile_XML.polygonRegion[XML.XMLObjects.Main.curFile_XML.polygonCount], 0, Common.Start.curItem_Global.relHeight, true);
							}
						}	
					}
					// Consumes the state left by an eight-line polygon whose column 1 values had
					// no repeat. Slot 1 holds its shared column 2 value, and slots 2 and 3 hold
					// its points 1 and 7 column 1 values. A flat four-line polygon at a level
					// different from slot 1 completes the pair.
					if (XML.XMLObjects.Main.curFile_XML.polygon2Rects8Sidesb_present && linesCount == 4 && inputCoords[1, 2] == inputCoords[2, 2] && inputCoords[1, 2] == inputCoords[3, 2] && inputCoords[1, 2] == inputCoords[4, 2] && inputCoords[1, 2] != XML.XMLObjects.Main.curFile_XML.polygon2Rects8Sidesb_prevVals[1])
					{
						// The pair is built only when point 4 or point 2 differs from the stored
						// column 1 values; otherwise the state stays pending.
						if (inputCoords[4, 1] != XML.XMLObjects.Main.curFile_XML.polygon2Rects8Sidesb_prevVals[3] || inputCoords[2, 1] != XML.XMLObjects.Main.curFile_XML.polygon2Rects8Sidesb_prevVals[2])
						{
							// Builds a rectangle between the two stored column 1 values and the
							// two levels. With slots 0, 10 and 40 and a current level of 25, the
							// corners are (10,0), (10,25), (40,25) and (40,0).
							XML.Running.Current_OBJECT.restart(tempVar);
							XML.XMLObjects.Main.tempObject[tempVar].straights[1, 1] = Common.Functions.convertDoubleToString(XML.XMLObjects.Main.curFile_XML.polygon2Rects8Sidesb_prevVals[2]) + "," + Common.Functions.convertDoubleToString(XML.XMLObjects.Main.curFile_XML.polygon2Rects8Sidesb_prevVals[1]);
							XML.XMLObjects.Main.tempObject[tempVar].straights[1, 2] = Common.Functions.convertDoubleToString(XML.XMLObjects.Main.curFile_XML.polygon2Rects8Sidesb_prevVals[2]) + "," + Common.Functions.convertDoubleToString(inputCoords[1, 2]);
							XML.XMLObjects.Main.tempObject[tempVar].straights[2, 1] = XML.XMLObjects.Main.tempObject[tempVar].straights[1, 2];
							XML.XMLObjects.Main.tempObject[tempVar].straights[2, 2] = Common.Functions.convertDoubleToString(XML.XMLObjects.Main.curFile_XML.polygon2Rects8Sidesb_prevVals[3]) + "," + Common.Functions.convertDoubleToString(inputCoords[1, 2]);
							XML.XMLObjects.Main.tempObject[tempVar].straights[3, 1] = XML.XMLObjects.Main.tempObject[tempVar].straights[2, 2];
							XML.XMLObjects.Main.tempObject[tempVar].straights[3, 2] = Common.Functions.convertDoubleToString(XML.XMLObjects.Main.curFile_XML.polygon2Rects8Sidesb_prevVals[3]) + "," + Common.Functions.convertDoubleToString(XML.XMLObjects.Main.curFile_XML.polygon2Rects8Sidesb_prevVals[1]);
							XML.XMLObjects.Main.tempObject[tempVar].straights[4, 1] = XML.XMLObjects.Main.tempObject[tempVar].straights[3, 2];
							XML.XMLObjects.Main.tempObject[tempVar].straights[4, 2] = XML.XMLObjects.Main.tempObject[tempVar].straights[1, 1];
							XML.XMLObjects.Main.tempObject[tempVar].straightsCount = 4;
							XML.XMLObjects.Main.createNewXMLObject(Common.Variables.XMLObjectType2.polygon, false, false, tempVar);
							// Adjusts the new region, found at index polygonCount, from the
							// object's absolute height to the current relative one.
							Common.Functions.modifyXMLHeight(XML.XMLObjects.Main.curFile_XML.polygonRegion[XML.XMLObjects.Main.curFile_XML.polygonCount], XML.XMLObjects.Main.tempObject[tempVar].absHeight, Common.Start.curItem_Global.relHeight, true);

							// Clears the pair state and the round, and records four lines before
							// returning, because the return skips the line-count update at the
							// end.
							XML.XMLObjects.Main.curFile_XML.polygon2Rects8Sidesb_present = false;
							XML.XMLObjects.Main.curFile_XML.polygonsRound = 0;
							XML.XMLObjects.Main.curFile_XML.polygonsPrevNoLines = 4;
							return;
						}
					}
					// Round counter: 1 for the first polygon of a possible pair and 2 for a
					// following one with the same line count, capped at 2. Counts 4, 4, 4 give
					// rounds 1, 2, 2 unless a branch resets the round to 0. Counts 4, 6 give 1, 1,
					// because the check below restarts the round when the count changes.
					XML.XMLObjects.Main.curFile_XML.polygonsRound = XML.XMLObjects.Main.curFile_XML.polygonsRound + 1;
					if (XML.XMLObjects.Main.curFile_XML.polygonsRound > 2)
					{
						XML.XMLObjects.Main.curFile_XML.polygonsRound = 2;
					}
					if (linesCount != XML.XMLObjects.Main.curFile_XML.polygonsPrevNoLines)
					{
						XML.XMLObjects.Main.curFile_XML.polygonsRound = 1;
					}
					// A pending polygon for the three-rectangle split lets a polygon with more
					// than four lines go straight to round 2. The stored line count is set so the
					// second-round test accepts it.
					if (XML.XMLObjects.Main.curFile_XML.polygonsRound == 1 && XML.XMLObjects.Main.curFile_XML.prevPolygonPresent_more4Into3Rects && linesCount > 4)
					{
						XML.XMLObjects.Main.curFile_XML.polygonsRound = 2;
						XML.XMLObjects.Main.curFile_XML.polygonsPrevNoLines = linesCount;
					}
					// A negative missing value is waiting for a four-line polygon. If point 2 or 3
					// has that value in column 1 with a positive column 2 value, the missing value
					// becomes point 1's column 1 value minus that column 2 value, rounded to six
					// places.
					if (XML.XMLObjects.Main.curFile_XML.prevPolygonPresent_more4IntermMissing && XML.XMLObjects.Main.curFile_XML.prevPolygonMissingVal_more4IntermMissing < 0 && linesCount == 4)
					{
						missingValTrue = false;
						double highestVal = 0;
						if (inputCoords[2, 1] == XML.XMLObjects.Main.curFile_XML.prevPolygonMissingVal_more4IntermMissing && inputCoords[2, 2] > 0)
						{
							missingValTrue = true;
							highestVal = inputCoords[2, 2];
						}
						if (!missingValTrue && inputCoords[3, 1] == XML.XMLObjects.Main.curFile_XML.prevPolygonMissingVal_more4IntermMissing && inputCoords[3, 2] > 0)
						{
							missingValTrue = true;
							// Each branch takes column 2 of the point that matched as the highest
							// value.
							highestVal = inputCoords[3, 2];
						}
						if (missingValTrue)
						{
							// Largest column 1 value over the points, starting at 0, so
							// all-negative points give 0.
							double prevHighestVal = 0;

							int b = 0;
							do
							{
								b++;
								if (inputCoords[b, 1] > prevHighestVal)
								{
									prevHighestVal = inputCoords[b, 1];
								}
							}
							while (b < linesCount);
							// For example, point 1 at 30 and a matched column 2 value of 12 set
							// the missing value to 18. The value becomes non-negative, which
							// enables the next check and the hexagon in round 2.
							if (prevHighestVal > XML.XMLObjects.Main.curFile_XML.prevPolygonVals_more4IntermMissing[1, 1] && inputCoords[1, 1] > highestVal)
							{
								XML.XMLObjects.Main.curFile_XML.prevPolygonMissingVal_more4IntermMissing = Math.Round((inputCoords[1, 1] - highestVal), 6);
							}
						}
					}
					// Once the missing value is non-negative and a polygon with the stored line
					// count arrives in round 1, it moves to round 2, so the six-line second-round
					// branch can complete the shape.
					if (XML.XMLObjects.Main.curFile_XML.prevPolygonPresent_more4IntermMissing && XML.XMLObjects.Main.curFile_XML.prevPolygonMissingVal_more4IntermMissing >= 0 && XML.XMLObjects.Main.curFile_XML.prevPolygonLinesCount_more4IntermMissing == linesCount && XML.XMLObjects.Main.curFile_XML.polygonsRound == 1)
					{
						XML.XMLObjects.Main.curFile_XML.polygonsPrevNoLines = linesCount;
						XML.XMLObjects.Main.curFile_XML.polygonsRound = 2;
					}
					// Both the object slot and the scratch slot are restarted before any branch
					// writes straights into them.
					int tempVar2 = tempVar + 1;
					XML.Running.Current_OBJECT.restart(tempVar);
					XML.Running.Current_OBJECT.restart(tempVar2);
					// Round 1: the polygon either becomes objects at once, or its values are kept
					// in polygonPrevCoords or other curFile_XML fields for the second round.
					if (XML.XMLObjects.Main.curFile_XML.polygonsRound == 1)
					{
						// A three-line polygon only stores its three column 1 values. The round
						// stays 1, and the second round skips three-line polygons apart from its
						// final reset.
						if (linesCount == 3)
						{
							XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[1] = inputCoords[1, 1];
							XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[2] = inputCoords[2, 1];
							XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[3] = inputCoords[3, 1];
						}
						else if (linesCount == 4)
						{
							missingValTrue = false;
							XML.XMLObjects.Main.curFile_XML.polygonSpecialCase2 = false;

							// A pending inverse polygon from an earlier four-line call is handled
							// first. The flag is read again right after, so whether the
							// classification below also runs depends on what inverseRound1_POLYGON
							// leaves in it.
							if (XML.XMLObjects.Main.curFile_XML.polygonsInverseRound1Present)
							{
								Polygons.Types.inverseRound1_POLYGON(inputCoords, storePolygon, tempVar);
								missingValTrue = true;
							}

							if (!XML.XMLObjects.Main.curFile_XML.polygonsInverseRound1Present)
							{
								// While the type-8 state is pending, a polygon whose points 1, 2
								// and 4 are identical and whose point 3 differs on both axes
								// clears that state. Any other polygon sets missingValTrue, so the
								// round is not reset and round 2 hands the polygon to
								// type8Round2_POLYGON.
								if (XML.XMLObjects.Main.curFile_XML.polygonsType8IsPresent && !XML.XMLObjects.Main.curFile_XML.polygonSpecialCase)
								{
									if (inputCoords[1, 1] == inputCoords[2, 1] && inputCoords[1, 1] == inputCoords[4, 1] && inputCoords[1, 2] == inputCoords[2, 2] && inputCoords[1, 2] == inputCoords[4, 2] && inputCoords[3, 1] != inputCoords[1, 1] && inputCoords[3, 2] != inputCoords[1, 2])
									{
										XML.XMLObjects.Main.curFile_XML.polygonsType8IsPresent = false;
									}
									if (XML.XMLObjects.Main.curFile_XML.polygonsType8IsPresent)
									{
										missingValTrue = true;
									}
								}
								else
								{
									// First pattern: points 1 and 2 share a nonzero column 2
									// value, and either point 2's column 1 value is negative, or
									// it differs from point 4's and either the shared value is
									// negative or the two magnitudes differ. For example, (0,5),
									// (10,5) with point 4 at 20 passes, since 10 and 20 differ in
									// size.
									if (inputCoords[1, 2] == inputCoords[2, 2] && inputCoords[1, 2] != 0 && (inputCoords[2, 1] < 0 || (inputCoords[2, 1] >= 0 && inputCoords[2, 1] != inputCoords[4,1] && (inputCoords[1,2] < 0 || Math.Abs(inputCoords[2, 1]) != Math.Abs(inputCoords[4, 1])))))
									{
										// A flat polygon whose point 4 has a zero column 1 value
										// takes point 3's value there before being stored.
										if (inputCoords[1, 2] == inputCoords[2, 2] && inputCoords[1, 2] == inputCoords[3, 2] && inputCoords[1, 2] == inputCoords[4, 2] && inputCoords[1, 1] == inputCoords[2, 1] && inputCoords[1, 1] != inputCoords[3, 1] && inputCoords[4, 1] == 0)
										{
											inputCoords[4, 1] = inputCoords[3, 1];
										}
										
										// This call passes tempVar, while the other
										// standardRound1_POLYGON calls in this method pass
										// tempVar2.
										Polygons.Types.standardRound1_POLYGON(inputCoords, inputCoords2, storePolygon, tempVar);
										missingValTrue = true;
									}
									else if (inputCoords[1, 2] == 0 && inputCoords[1, 2] == inputCoords[2, 2] && inputCoords[1, 2] == inputCoords[3, 2] && inputCoords[1, 2] == inputCoords[4, 2] && inputCoords[2, 1] != 0 && inputCoords[3, 1] != 0 && inputCoords[4, 1] != 0 && inputCoords[1, 1] != inputCoords[3, 1] && inputCoords[1, 2] != inputCoords[3, 1])
									{
										// Second pattern: all four column 2 values are zero and
										// points 2 to 4 have nonzero column 1 values. Nothing is
										// built. polygonPrevCoords gets point 1's two values,
										// swapped when point 1 is nonzero and points 2 and 4
										// match, plus point 3's column 1 value.
										// polygonSpecialCase2 lets round 2 finish the shape.
										Common.Start.curItem_Global.relHeight = Common.Start.curItem_Global.relHeight;
										if (inputCoords[1, 1] != 0 && inputCoords[2, 1] == inputCoords[4, 1])
										{
											XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[1] = inputCoords[1, 2];
											XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[2] = inputCoords[1, 1];
										}
										else
										{
											XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[1] = inputCoords[1, 1];
											XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[2] = inputCoords[1, 2];
										}
										XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[3] = inputCoords[3, 1];
										XML.XMLObjects.Main.curFile_XML.polygonSpecialCase2 = true;
										missingValTrue = true;
									}
									else if (inputCoords[3, 2] == inputCoords[1, 2] && inputCoords[1, 2] != inputCoords[4, 2] && inputCoords[1, 2] != inputCoords[2, 2] && inputCoords[2, 1] == inputCoords[4, 1])
									{
										// Third pattern: points 1 and 3 share a column 2 value
										// that differs from points 2 and 4, and points 2 and 4
										// share column 1.
										bool inverseType = false;
										if (inputCoords[1, 2] < 0 && inputCoords[2, 1] < 0 && inputCoords[4, 1] < 0 && inputCoords[3, 2] < 0)
										{
											if (inputCoords[2, 1] != inputCoords[4, 1] || (Math.Abs(inputCoords[2, 1]) == Math.Abs(inputCoords[4, 1]) && Math.Abs(inputCoords[2, 1]) == Math.Abs(inputCoords[4, 2])))
											{
												inverseType = true;
												// When the tested values are all negative, the three
												// entries are made positive, the polygon is built as
												// a single polygon of type 1, and the round is
												// closed.
												inputCoords[1, 2] = Math.Abs(inputCoords[1, 2]);
												inputCoords[2, 1] = Math.Abs(inputCoords[2, 1]);
												inputCoords[4, 1] = Math.Abs(inputCoords[4, 1]);

												Polygons.Types.onePolygonRound1_POLYGON(inputCoords, storePolygon, 1, tempVar);
												XML.XMLObjects.Main.curFile_XML.polygonsRound = 0;
												missingValTrue = true;
											}
										}									
										if (!inverseType)
										{
											// Otherwise the polygon is parked as a pending inverse
											// case, with its height, for the next four-line
											// polygon. The array reference is stored rather than a
											// copy, so later writes to this array show through the
											// stored field.
											XML.XMLObjects.Main.curFile_XML.polygonsInverseRound1Present = true;
											XML.XMLObjects.Main.curFile_XML.polygonsInverseRound1PrevVals = inputCoords;
											XML.XMLObjects.Main.curFile_XML.polygonsInverseRound1PrevHeight = Common.Start.curItem_Global.relHeight;
											XML.XMLObjects.Main.curFile_XML.polygonsRound = 0;
											missingValTrue = true;
										}
									}
									else if (inputCoords[1, 2] != inputCoords[2, 1] && inputCoords[1, 2] != inputCoords[4, 1] && inputCoords[1, 2] != inputCoords[2, 2] && inputCoords[1, 1] != inputCoords[1, 2] && inputCoords[1, 1] == inputCoords[3, 1] && inputCoords[1, 1] == inputCoords[4, 1] && inputCoords[2, 2] == inputCoords[3, 2] && inputCoords[4, 2] == inputCoords[4, 2])
									{
										// Fourth pattern: points 1, 3 and 4 share column 1, points
										// 2 and 3 share column 2, and point 1's column 2 value
										// differs from the others. The polygon is built at once in
										// the scratch slot.
										Polygons.Types.standardRound1_POLYGON(inputCoords, inputCoords2, storePolygon, tempVar2);
										missingValTrue = true;
									}
									else if (inputCoords[1, 1] == inputCoords[3, 1] && inputCoords[2, 2] == inputCoords[4, 2])
									{
										// Fifth pattern, with points 1 and 3 sharing column 1 and
										// points 2 and 4 sharing column 2. Two polygons are built
										// only when the values are distinct, ordered and positive
										// as tested, and close in size. For example, point 1 at 80
										// and point 4 at 100 in column 1 give (100 - 80) / 100 =
										// 0.2, within the 0.35 limit. The round closes either way.
										if (inputCoords[1, 1] != inputCoords[2, 2] && inputCoords[1, 2] != inputCoords[2, 1] && inputCoords[1, 2] != inputCoords[3, 2] && inputCoords[1, 2] != inputCoords[4, 1] && inputCoords[3, 2] != inputCoords[4, 1] && inputCoords[2, 1] != inputCoords[3, 2] && inputCoords[2, 1] != inputCoords[4, 1] && inputCoords[4, 1] > inputCoords[1, 1] && inputCoords[2, 2] > inputCoords[3, 2] && inputCoords[4, 1] > 0 && inputCoords[2, 2] > 0 && (inputCoords[4, 1] - inputCoords[1, 1]) / inputCoords[4, 1] <= 0.35 && (inputCoords[2, 2] - inputCoords[3, 2]) / inputCoords[2, 2] <= 0.35 && inputCoords[1, 1] < inputCoords[2, 2] && inputCoords[4, 1] < inputCoords[2, 1])
										{
											Polygons.Types.twoPolygonsRound1_POLYGON(inputCoords, storePolygon, 1, tempVar2);
											missingValTrue = true;
										}
										XML.XMLObjects.Main.curFile_XML.polygonsRound = 0;
									}
									else if (inputCoords[2, 1] == inputCoords[3, 1] && inputCoords[3, 2] == inputCoords[4, 2])
									{
										// Sixth pattern, with points 2 and 3 sharing column 1 and
										// points 3 and 4 sharing column 2. When the other values
										// are pairwise different, point 1 takes point 3's column 2
										// value and the polygon is built. The round closes either
										// way.
										if (inputCoords[1, 2] != inputCoords[2, 1] && inputCoords[1, 2] != inputCoords[3, 2] && inputCoords[1, 2] != inputCoords[4, 1] && inputCoords[2, 1] != inputCoords[3, 2] && inputCoords[2, 1] != inputCoords[4, 1] && inputCoords[3, 2] != inputCoords[4, 1] && inputCoords[1, 1] != inputCoords[1, 2] && inputCoords[1, 1] != inputCoords[2, 1] && inputCoords[1, 1] != inputCoords[3, 2] && inputCoords[1, 1] != inputCoords[4, 1] && inputCoords[1, 1] != inputCoords[2, 2] && inputCoords[2, 2] != inputCoords[1, 2] && inputCoords[2, 2] != inputCoords[2, 1] && inputCoords[2, 2] != inputCoords[3, 2] && inputCoords[2, 2] != inputCoords[4, 1])
										{
											inputCoords[1, 2] = inputCoords[3, 2];
											
											Polygons.Types.standardRound1_POLYGON(inputCoords, inputCoords2, storePolygon, tempVar2);
											missingValTrue = true;									
										}
										XML.XMLObjects.Main.curFile_XML.polygonsRound = 0;
									}
									else
									{
										// General four-point path, entered only when text columns
										// 1 and 2 of row 1 are null, as they are in arrays built
										// by polygonsFromBundles.
										if (inputCoords2[1, 1] == null && inputCoords2[1, 2] == null)
										{
											// Checks that all eight values are pairwise different
											// across both columns; (0,5) and (10,0) fail because 0
											// appears twice. A match breaks only the innermost
											// loop; the outer loops stop through the flag.
											bool checkAllDistCoords = true;
											int h = 0;
											do
											{
												h++;
												int j = 0;
												do
												{
													j++;
													int i = 0;
													do
													{
														i++;
														int g = 0;
														do
														{
															g++;
															if (h != i || j != g)
															{
																if (inputCoords[h, j] == inputCoords[i, g])
																{
																	checkAllDistCoords = false;
																	break;
																}
															}
														}
														while (g < 2);
													}
													while (checkAllDistCoords && i < linesCount);
												}
												while (checkAllDistCoords && j < 2);
											}
											while (checkAllDistCoords && h < linesCount);

											if (checkAllDistCoords)
											{
												// For each point, looks among the later points for
												// one with a similar column 1 or column 2 value, as
												// judged by comparingSimilarVals, counting at most
												// one of each per point. It also gathers the maximum
												// and minimum of both columns. Point 4 has no later
												// point and adds no counts.
												int sameVertCtr = 0;
												int sameHorizCtr = 0;
												int i = 0;
												double XA = 0;
												double XA2 = 0;
												double YA = 0;
												double YA2 = 0;

												//collecting highest and lowest values
												do
												{
													i++;

													if (i == 1)
													{
														XA = inputCoords[i, 1];
														YA = inputCoords[i, 2];
														XA2 = inputCoords[i, 1];
														YA2 = inputCoords[i, 2];
													}
													else
													{
														if (inputCoords[i, 1] > XA)
														{
															XA = inputCoords[i, 1];
														}
														if (inputCoords[i, 1] < XA2)
														{
															XA2 = inputCoords[i, 1];
														}
														if (inputCoords[i, 2] > YA)
														{
															YA = inputCoords[i, 2];
														}
														if (inputCoords[i, 2] < YA2)
														{
															YA2 = inputCoords[i, 2];
														}
													}

													bool horizChkTF = false;
													bool vertChkTF = false;
													int m = i;
													if (m < 4)
													{
														do
														{
															m++;
															if (!horizChkTF && Common.Functions.comparingSimilarVals(inputCoords[i, 1], inputCoords[m, 1]))
															{
																horizChkTF = true;
																sameVertCtr++;
															}
															if (!vertChkTF && Common.Functions.comparingSimilarVals(inputCoords[i, 2], inputCoords[m, 2]))
															{
																vertChkTF = true;
																sameHorizCtr++;
															}
															if (horizChkTF && vertChkTF)
															{
																break;
															}
														}
														while (m < 4);
													}
												}
												while (i < 4);

												//additional checks
												bool doIt = true;
												// Two or more similar column 1 pairs together with
												// two or more similar column 2 pairs look like a
												// rectangle, which this path does not build.
												if (sameVertCtr >= 2 && sameHorizCtr >= 2)
												{
													doIt = false;
												}
												if (doIt)
												{
													// The path builds only in top view, and not when row
													// 1's text triple is 1, 0, 0.
													if (Common.Start.curItem_Global.viewType != Common.Variables.viewType.top)
													{
														doIt = false;
													}
													else if (inputCoords2[1, 4] != null && inputCoords2[1, 5] != null && inputCoords2[1, 6] != null && Common.Functions.convertToDouble(inputCoords2[1, 4]) == 1 && Common.Functions.convertToDouble(inputCoords2[1, 5]) == 0 && Common.Functions.convertToDouble(inputCoords2[1, 6]) == 0)
													{
														doIt = false;
													}
												}

												// Shape ratios. YAA1 and YAA2 are each column's
												// spread over its maximum. biggA2 and smallA2 are
												// the largest maximum and the smallest minimum.
												// YA2_YAA1 is the gap between the two maxima over
												// biggA2. With column 1 from 60 to 100 and column 2
												// from 50 to 90, these are 0.4, 0.44, 100, 50 and
												// 0.1.
												double YAA1, YAA2, YA2_YAA1, biggA2, smallA2;
												YAA1 = Math.Abs(XA - XA2) / XA;
												YAA2 = Math.Abs(YA - YA2) / YA;
												biggA2 = XA;
												if (YA > biggA2)
												{
													biggA2 = YA;
												}
												smallA2 = XA2;
												if (YA2 < smallA2)
												{
													smallA2 = YA2;
												}
												YA2_YAA1 = Math.Abs(YA - XA) / biggA2;

												if (doIt)
												{
													// A column with no spread rejects the shape.
													// Otherwise the maxima must be similar within 0.5,
													// or the minima similar within 0.5 together with
													// spreads similar within 0.75.
													if (YAA1 == 0 || YAA2 == 0)
													{
														doIt = false;
													}
													else if (Common.Functions.comparingSimilarVals(XA, YA, 0.5) || (Common.Functions.comparingSimilarVals(XA2, YA2, 0.5) && Common.Functions.comparingSimilarVals(YAA1, YAA2, 0.75)))
													{
													}
													else
													{
														doIt = false;
													}

													//HORIZONTAL LINE
													if (YA2_YAA1 <= 0.2 && biggA2 >= 100 || (YA2_YAA1 == 1 && biggA2 >= 150))
													{
														// With the example ratios, 0.1 is at most 0.2 and
														// biggA2 is 100, so the shape is rejected as a
														// horizontal line whatever the similarity test
														// decided.
														doIt = false;
													}
													//VERTICAL LINE
													else if (YA2_YAA1 <= 0.1 && biggA2 >= 50 && YAA1 <= 0.6 && YAA2 <= 0.6 && YA2_YAA1 <= 0.6)
													{
														// Near-equal maxima with moderate spreads and a
														// largest value of at least 50 are rejected as a
														// vertical line.
														doIt = false;
													}
													else if (biggA2 >= 150)
													{
														// Shapes with a largest value of 150 or more are
														// also rejected when one column has almost no spread
														// next to the other. They are rejected too when the
														// smallest minimum is at most 0.6 of the largest
														// maximum and all ratios are at most 0.6.
														if ((YAA1 <= 0.1 && YAA2 == 1) || (YAA1 == 1 && YAA2 <= 0.1))
														{
															doIt = false;
														}
														else if (Math.Abs(smallA2 / biggA2) <= 0.6 && YAA1 <= 0.6 && YAA2 <= 0.6 && YA2_YAA1 <= 0.6)
														{
															doIt = false;
														}
													}
												}

												if (doIt)
												{
													missingValTrue = true;
													// Rebuilds the polygon as text straights in reverse
													// point order, 4 to 3 to 2 to 1 and back to 4, with
													// each value rounded to six decimals.
													string[,] inputCoords3 = new string[5, 3];
													inputCoords3[1, 1] = Common.Functions.convertDoubleToString(Math.Round(inputCoords[4, 1], 6)) + "," + Common.Functions.convertDoubleToString(Math.Round(inputCoords[4, 2], 6));
													inputCoords3[1, 2] = Common.Functions.convertDoubleToString(Math.Round(inputCoords[3, 1], 6)) + "," + Common.Functions.convertDoubleToString(Math.Round(inputCoords[3, 2], 6));
													inputCoords3[2, 1] = inputCoords3[1, 2];
													inputCoords3[2, 2] = Common.Functions.convertDoubleToString(Math.Round(inputCoords[2, 1], 6)) + "," + Common.Functions.convertDoubleToString(Math.Round(inputCoords[2, 2], 6));
													inputCoords3[3, 1] = inputCoords3[2, 2];
													inputCoords3[3, 2] = Common.Functions.convertDoubleToString(Math.Round(inputCoords[1, 1], 6)) + "," + Common.Functions.convertDoubleToString(Math.Round(inputCoords[1, 2], 6));
													inputCoords3[4, 1] = inputCoords3[3, 2];
													inputCoords3[4, 2] = inputCoords3[1, 1];

													// Rejects the shape when points 4 and 3 both have a
													// column 2 magnitude at least 3.5 times their column
													// 1 magnitude, as with (10,40).
													if (Math.Abs(inputCoords[4, 2]) / Math.Abs(inputCoords[4, 1]) >= 3.5 && Math.Abs(inputCoords[3, 2]) / Math.Abs(inputCoords[3, 1]) >= 3.5)
													{
														doIt = false;
													}
													else
													{
														// Counts start points whose smaller value is small
														// against the larger one. Negative values are
														// changed first. A negative column 1 value doubles
														// in size. A negative column 2 value becomes its
														// reciprocal magnitude when column 1 is also
														// negative, and doubles in size otherwise.
														int sameCoordsMid = 0;
														int k = 0;
														do
														{
															k++;
															string[] tempCoords = inputCoords3[k, 1].Split(',');
															double tempCoord1 = Common.Functions.convertToDouble(tempCoords[0].Trim());
															if (tempCoord1 < 0)
															{
																tempCoord1 = Math.Abs(tempCoord1) * 2;
															}
															double tempCoord2 = Common.Functions.convertToDouble(tempCoords[1].Trim());
															if (tempCoord2 < 0)
															{
																if (Common.Functions.convertToDouble(tempCoords[0].Trim()) < 0)
																{
																	tempCoord2 = 1 / Math.Abs(tempCoord2);
																}
																else
																{
																	tempCoord2 = Math.Abs(tempCoord2) * 2;
																}
															}

															double Y1 = tempCoord2;
															double Y2 = tempCoord1;
															if (Y2 > Y1)
															{
																Y1 = tempCoord1;
																Y2 = tempCoord2;
															}

															// Bands by the size of the smaller value: up to 5,
															// it must be at most 0.15 of the larger; up to 20,
															// at most 0.3; above 20, at most 0.6. (2,30) counts,
															// with 2 / 30 = 0.07, while (25,30) does not. If all
															// four points count, the shape is rejected.
															if (((Y2 / Y1 <= 0.15 && Y2 <= 5) || (Y2 / Y1 <= 0.3 && Y2 <= 20) || (Y2 / Y1 <= 0.6 && Y2 > 20)))
															{
																sameCoordsMid++;
															}
														}
														while (k < 4);
														if (sameCoordsMid >= 4)
														{
															doIt = false;
														}
													}
													if (doIt)
													{
														// Stores the straights from ground level to the
														// current relative height in slot tempVar2 + 1, then
														// checks them. Only a stored, valid polygon with
														// storePolygon set becomes an XML object.
														double[] heights = new double[2];
														heights[0] = 0;
														heights[1] = Common.Start.curItem_Global.relHeight;
														createObj = Functions.storingValues_POLYGON(inputCoords3, heights, Common.Start.curItem_Global.viewType, storePolygon, false, tempVar2 + 1);
														if (createObj)
														{
															createObj = Functions.checkValidity_POLYGON(inputCoords3);
															if (createObj)
															{
																if (storePolygon)
																{
																	XML.XMLObjects.Main.createNewXMLObject(Common.Variables.XMLObjectType2.polygon, false, false, tempVar);
																}
															}
														}
													}
												}
											}

											//special case
											else if (!missingValTrue && inputCoords[1, 1] == inputCoords[2, 1] && inputCoords[1, 1] == inputCoords[4, 1] && inputCoords[1, 2] == inputCoords[2, 2] && inputCoords[1, 2] == inputCoords[4, 2] && inputCoords[3, 1] != inputCoords[1, 1] && inputCoords[3, 2] != inputCoords[1, 2])
											{
												// Special case, reached when values repeat, points
												// 1, 2 and 4 coincide and point 3 differs on both
												// axes. Such polygons are chained. The first stores
												// its point 3 and point 1 as corners 1 and 2. Each
												// later one must have a point 3 equal to the last
												// stored corner, and its point 1 is added.
												if (XML.XMLObjects.Main.curFile_XML.prevPolygonCount_4linesNonRect == 0)
												{
													XML.XMLObjects.Main.curFile_XML.prevPolygonCount_4linesNonRect = 1;
													XML.XMLObjects.Main.curFile_XML.prevPolygonVals_4linesNonRect[XML.XMLObjects.Main.curFile_XML.prevPolygonCount_4linesNonRect, 1] = inputCoords[3, 1];
													XML.XMLObjects.Main.curFile_XML.prevPolygonVals_4linesNonRect[XML.XMLObjects.Main.curFile_XML.prevPolygonCount_4linesNonRect, 2] = inputCoords[3, 2];
													XML.XMLObjects.Main.curFile_XML.prevPolygonCount_4linesNonRect = 2;
													XML.XMLObjects.Main.curFile_XML.prevPolygonVals_4linesNonRect[XML.XMLObjects.Main.curFile_XML.prevPolygonCount_4linesNonRect, 1] = inputCoords[1, 1];
													XML.XMLObjects.Main.curFile_XML.prevPolygonVals_4linesNonRect[XML.XMLObjects.Main.curFile_XML.prevPolygonCount_4linesNonRect, 2] = inputCoords[1, 2];
												}
												else if (XML.XMLObjects.Main.curFile_XML.prevPolygonCount_4linesNonRect < 3)
												{
													// A polygon that does not continue the chain drops
													// it, so the next matching polygon starts a new
													// chain.
													if (inputCoords[3, 1] == XML.XMLObjects.Main.curFile_XML.prevPolygonVals_4linesNonRect[XML.XMLObjects.Main.curFile_XML.prevPolygonCount_4linesNonRect, 1] && inputCoords[3, 2] == XML.XMLObjects.Main.curFile_XML.prevPolygonVals_4linesNonRect[XML.XMLObjects.Main.curFile_XML.prevPolygonCount_4linesNonRect, 2])
													{
														XML.XMLObjects.Main.curFile_XML.prevPolygonCount_4linesNonRect = XML.XMLObjects.Main.curFile_XML.prevPolygonCount_4linesNonRect + 1;
														XML.XMLObjects.Main.curFile_XML.prevPolygonVals_4linesNonRect[XML.XMLObjects.Main.curFile_XML.prevPolygonCount_4linesNonRect, 1] = inputCoords[1, 1];
														XML.XMLObjects.Main.curFile_XML.prevPolygonVals_4linesNonRect[XML.XMLObjects.Main.curFile_XML.prevPolygonCount_4linesNonRect, 2] = inputCoords[1, 2];
													}
													else
													{
														XML.XMLObjects.Main.curFile_XML.prevPolygonCount_4linesNonRect = 0;
													}
												}
												else
												{
													// The fourth corner completes the chain, and a
													// quadrilateral is built from corners 1, 4, 3 and 2.
													// For example, corners (0,0), (10,0), (10,10) and
													// then (0,10), added in turn, give (0,0), (0,10),
													// (10,10), (10,0).
													if (inputCoords[3, 1] == XML.XMLObjects.Main.curFile_XML.prevPolygonVals_4linesNonRect[XML.XMLObjects.Main.curFile_XML.prevPolygonCount_4linesNonRect, 1] && inputCoords[3, 2] == XML.XMLObjects.Main.curFile_XML.prevPolygonVals_4linesNonRect[XML.XMLObjects.Main.curFile_XML.prevPolygonCount_4linesNonRect, 2])
													{
														XML.XMLObjects.Main.curFile_XML.prevPolygonCount_4linesNonRect = XML.XMLObjects.Main.curFile_XML.prevPolygonCount_4linesNonRect + 1;
														XML.XMLObjects.Main.curFile_XML.prevPolygonVals_4linesNonRect[XML.XMLObjects.Main.curFile_XML.prevPolygonCount_4linesNonRect, 1] = inputCoords[1, 1];
														XML.XMLObjects.Main.curFile_XML.prevPolygonVals_4linesNonRect[XML.XMLObjects.Main.curFile_XML.prevPolygonCount_4linesNonRect, 2] = inputCoords[1, 2];
														double[,] group9 = new double[5, 3];
														// group9 refers to the stored corner array itself.
														group9 = XML.XMLObjects.Main.curFile_XML.prevPolygonVals_4linesNonRect;
														XML.XMLObjects.Main.tempObject[tempVar].straights[1, 1] = Common.Functions.convertDoubleToString(Math.Round(group9[1, 1], 6)) + "," + Common.Functions.convertDoubleToString(Math.Round(group9[1, 2], 6));
														XML.XMLObjects.Main.tempObject[tempVar].straights[1, 2] = Common.Functions.convertDoubleToString(Math.Round(group9[4, 1], 6)) + "," + Common.Functions.convertDoubleToString(Math.Round(group9[4, 2], 6));
														XML.XMLObjects.Main.tempObject[tempVar].straights[2, 1] = XML.XMLObjects.Main.tempObject[tempVar].straights[1, 2];
														XML.XMLObjects.Main.tempObject[tempVar].straights[2, 2] = Common.Functions.convertDoubleToString(Math.Round(group9[3, 1], 6)) + "," + Common.Functions.convertDoubleToString(Math.Round(group9[3, 2], 6));
														XML.XMLObjects.Main.tempObject[tempVar].straights[3, 1] = XML.XMLObjects.Main.tempObject[tempVar].straights[2, 2];
														XML.XMLObjects.Main.tempObject[tempVar].straights[3, 2] = Common.Functions.convertDoubleToString(Math.Round(group9[2, 1], 6)) + "," + Common.Functions.convertDoubleToString(Math.Round(group9[2, 2], 6));
														XML.XMLObjects.Main.tempObject[tempVar].straights[4, 1] = XML.XMLObjects.Main.tempObject[tempVar].straights[3, 2];
														XML.XMLObjects.Main.tempObject[tempVar].straights[4, 2] = XML.XMLObjects.Main.tempObject[tempVar].straights[1, 1];
														XML.XMLObjects.Main.tempObject[tempVar].straightsCount = 4;

														double[] heights = new double[2];
														heights[0] = 0;
														heights[1] = Common.Start.curItem_Global.relHeight;
														createObj = Functions.storingValues_POLYGON(XML.XMLObjects.Main.tempObject[tempVar].straights, heights, Common.Start.curItem_Global.viewType, storePolygon, false, tempVar2 + 1);
														if (createObj)
														{
															if (storePolygon)
															{
																XML.XMLObjects.Main.createNewXMLObject(Common.Variables.XMLObjectType2.polygon, false, false, tempVar);
															}
														}
													}
													// Whether or not this polygon continued the chain,
													// the counter returns to 0.
													XML.XMLObjects.Main.curFile_XML.prevPolygonCount_4linesNonRect = 0;
												}
											}
										}
										// Every polygon that reaches this final case closes its
										// round, whatever it built.
										XML.XMLObjects.Main.curFile_XML.polygonsRound = 0;
									}
								}
							}

							//different types
							if (!missingValTrue && inputCoords[1, 1] == inputCoords[3, 1] && inputCoords[1, 2] == inputCoords[4, 1] && inputCoords[2, 2] != inputCoords[1, 2] && inputCoords[1, 2] != inputCoords[3, 2])
							{
								// Fallback for a four-line polygon that nothing above took. It
								// applies when point 1 matches point 3 in column 1 and point 4's
								// column 1 equals point 1's column 2. Point 2 takes point 1's
								// column 2 value, point 1 takes point 3's, and a blank text array
								// replaces inputCoords2. The polygon then goes through
								// standardRound1_POLYGON and onePolygonRound1_POLYGON with type 2.
								inputCoords[2, 2] = inputCoords[1, 2];
								inputCoords[1, 2] = inputCoords[3, 2];
								inputCoords2 = new string[10, 10];

								Common.Start.curItem_Global.relHeight = Common.Start.curItem_Global.relHeight;
								Polygons.Types.standardRound1_POLYGON(inputCoords, inputCoords2, storePolygon, tempVar2);
								Polygons.Types.onePolygonRound1_POLYGON(inputCoords, storePolygon, 2, tempVar2);
								missingValTrue = false;
								XML.XMLObjects.Main.curFile_XML.polygonsRound = 0;
							}
							// An unhandled four-line polygon closes the round, so the next polygon
							// cannot pair with it. Handled polygons that did not reset the round
							// keep round 1 for pairing.
							if (!missingValTrue)
							{
								XML.XMLObjects.Main.curFile_XML.polygonsRound = 0;
							}

						}
						else
						{
							//general type I - MULTIPLE LINES
							Common.Start.curItem_Global.viewType = Common.Start.curItem_Global.viewType;
							bool required = false;
							// Polygons with any other line count go to the multi-side routine
							// first; a true result closes the round.
							bool addPrevInfoVar = Polygons.Types.multiSideAllRound1_POLYGON(inputCoords, linesCount, storePolygon, tempVar2);
							if (addPrevInfoVar)
							{
								XML.XMLObjects.Main.curFile_XML.polygonsRound = 0;
							}
							// If the round is still 1, points 2 and 4 share column 1, and point 1
							// is above point 5 in column 2, the polygon is kept for round 2
							// through polygonPrevCoords and polygonPrevHeight.
							if (XML.XMLObjects.Main.curFile_XML.polygonsRound == 1 && inputCoords[2, 1] == inputCoords[4, 1] && inputCoords[1, 2] - inputCoords[5, 2] > 0)
							{
								required = true;
							}
							if (required)
							{
								// Slot 1 is point 1's column 2 value minus point 5's, slot 2 is
								// point 2's column 1 value, and slot 3 is the last point's column
								// 1 value. For example, 40 and 15 give 25 in slot 1.
								XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[1] = inputCoords[1, 2] - inputCoords[5, 2];
								XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[2] = inputCoords[2, 1];
								XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[3] = inputCoords[linesCount, 1];
								XML.XMLObjects.Main.curFile_XML.polygonPrevHeight = Common.Start.curItem_Global.relHeight;
							}
							else
							{
								// From here, addPrevInfoVar marks only a polygon parked for the
								// three-rectangle split; if it stays false, the round is reset at
								// the end of this branch.
								addPrevInfoVar = false;
								bool exactMatchCoords = true;
								int b = 1;
								// Checks whether every point shares point 1's column 2 value; b
								// starts at 1, so the comparison begins at point 2.
								do
								{
									b++;
									if (inputCoords[b, 2] != inputCoords[1, 2])
									{
										exactMatchCoords = false;
										break;
									}
								}
								while (b < linesCount);
								// A flat polygon with an even count of at least ten lines starts
								// the three-rectangle split and keeps its round. If a split is
								// already pending, that one is dropped instead and this polygon is
								// not stored.
								if (exactMatchCoords && linesCount % 2 == 0 && linesCount >= 10)
								{
									if (!XML.XMLObjects.Main.curFile_XML.prevPolygonPresent_more4Into3Rects)
									{
										XML.XMLObjects.Main.curFile_XML.prevPolygonVals_more4Into3Rects = inputCoords;
										XML.XMLObjects.Main.curFile_XML.prevPolygonPresent_more4Into3Rects = true;
										XML.XMLObjects.Main.curFile_XML.prevPolygonLinesCount_more4Into3Rects = linesCount;
										addPrevInfoVar = true;
									}
									else
									{
										XML.XMLObjects.Main.curFile_XML.prevPolygonPresent_more4Into3Rects = false;
									}
								}
								else if (linesCount == 6)
								{
									// For six lines, a pending intermediate-missing polygon is
									// dropped. Otherwise, a polygon whose points 4 and 6 share a
									// negative column 1 value with different column 2 values is
									// parked. That negative value becomes the missing value, which
									// a later four-line polygon may resolve.
									if (XML.XMLObjects.Main.curFile_XML.prevPolygonPresent_more4IntermMissing)
									{
										XML.XMLObjects.Main.curFile_XML.prevPolygonPresent_more4IntermMissing = false;
									}
									else if (inputCoords[4, 1] < 0 && inputCoords[4, 1] == inputCoords[6, 1] && inputCoords[4, 2] != inputCoords[6, 2])
									{
										XML.XMLObjects.Main.curFile_XML.prevPolygonLinesCount_more4IntermMissing = linesCount;
										XML.XMLObjects.Main.curFile_XML.prevPolygonVals_more4IntermMissing = inputCoords;
										XML.XMLObjects.Main.curFile_XML.prevPolygonMissingVal_more4IntermMissing = inputCoords[4, 1];
										XML.XMLObjects.Main.curFile_XML.prevPolygonPresent_more4IntermMissing = true;
									}
								}
								else if (linesCount == 8)
								{
									// For eight lines, when neither eight-side state is pending
									// and all points share column 2, finds the column 1 value
									// repeated most often. maxCtr counts the other points with the
									// same value, so 2 means three points share it.
									if (!XML.XMLObjects.Main.curFile_XML.polygon2Rects8Sides_present && !XML.XMLObjects.Main.curFile_XML.polygon2Rects8Sidesb_present)
									{
										if (inputCoords[1, 2] == inputCoords[2, 2] && inputCoords[1, 2] == inputCoords[3, 2] && inputCoords[1, 2] == inputCoords[4, 2] && inputCoords[1, 2] == inputCoords[5, 2] && inputCoords[1, 2] == inputCoords[6, 2] && inputCoords[1, 2] == inputCoords[7, 2] && inputCoords[1, 2] == inputCoords[8, 2])
										{
											double correctValue = 0;
											int maxCtr = 0;
											int v = 0;
											do
											{
												v++;
												int ctr = 0;

												int i = 0;
												do
												{
													i++;
													if (v != i)
													{
														if (inputCoords[v, 1] == inputCoords[i, 1])
														{
															ctr++;
														}
													}
												}
												while (i < 8);
												if (ctr > maxCtr)
												{
													maxCtr = ctr;
													correctValue = inputCoords[v, 1];
												}
											}
											while (v < 8);

											// When a value is shared by three or more points, the
											// polygon's extremes are stored. Slot 1 holds the
											// shared column 2 value, slots 2 and 3 the smallest
											// and largest column 1 values, slot 4 the smallest
											// above slot 2, slot 5 the largest below slot 3, and
											// slot 6 the repeated value.
											if (maxCtr >= 2)
											{
												if (correctValue != inputCoords[1, 2])
												{
													XML.XMLObjects.Main.curFile_XML.polygon2Rects8Sides_prevHeight = Common.Start.curItem_Global.relHeight;
													XML.XMLObjects.Main.curFile_XML.polygon2Rects8Sides_prevVals[1] = inputCoords[1, 2];

													double lowestVal = 0;
													v = 0;
													do
													{
														v++;
														if (v == 1)
														{
															lowestVal = inputCoords[v, 1];
														}
														else if (inputCoords[v, 1] < lowestVal)
														{
															lowestVal = inputCoords[v, 1];
														}
													}
													while (v < 8);
													XML.XMLObjects.Main.curFile_XML.polygon2Rects8Sides_prevVals[2] = lowestVal;

													v = 0;
													do
													{
														v++;
														if (v == 1)
														{
															lowestVal = inputCoords[v, 1];
														}
														else if (inputCoords[v, 1] > lowestVal)
														{
															lowestVal = inputCoords[v, 1];
														}
													}
													while (v < 8);
													XML.XMLObjects.Main.curFile_XML.polygon2Rects8Sides_prevVals[3] = lowestVal;

													// If no value lies above the smallest, slot 4 keeps
													// 999999; in the same way, slot 5 keeps -99999 when
													// nothing lies below the largest.
													lowestVal = 999999;
													v = 0;
													do
													{
														v++;
														if (inputCoords[v, 1] < lowestVal && inputCoords[v, 1] > XML.XMLObjects.Main.curFile_XML.polygon2Rects8Sides_prevVals[2])
														{
															lowestVal = inputCoords[v, 1];
														}
													}
													while (v < 8);
													XML.XMLObjects.Main.curFile_XML.polygon2Rects8Sides_prevVals[4] = lowestVal;

													lowestVal = -99999;
													v = 0;
													do
													{
														v++;
														if (inputCoords[v, 1] > lowestVal && inputCoords[v, 1] < XML.XMLObjects.Main.curFile_XML.polygon2Rects8Sides_prevVals[3])
														{
															lowestVal = inputCoords[v, 1];
														}
													}
													while (v < 8);
													XML.XMLObjects.Main.curFile_XML.polygon2Rects8Sides_prevVals[5] = lowestVal;

													// For column 1 values 0, 5, 20, 20, 20, 35, 50, 50
													// and a column 2 value of 7, the slots become 7, 0,
													// 50, 5, 35 and 20.
													XML.XMLObjects.Main.curFile_XML.polygon2Rects8Sides_prevVals[6] = correctValue;

													// The state is kept only when the six slots are
													// pairwise different. The example values are, so the
													// flag is set; with slot 4 equal to slot 5 it would
													// not be.
													bool allDistinctCoords = true;
													v = 0;
													do
													{
														v++;
														int i = 0;
														do
														{
															i++;
															if (v != i)
															{
																if (XML.XMLObjects.Main.curFile_XML.polygon2Rects8Sides_prevVals[v] == XML.XMLObjects.Main.curFile_XML.polygon2Rects8Sides_prevVals[i])
																{
																	allDistinctCoords = false;
																	break;
																}
															}
														}
														while (i < 6);
													}
													while (v < 6);
													if (allDistinctCoords)
													{
														XML.XMLObjects.Main.curFile_XML.polygon2Rects8Sides_present = true;
													}
												}
											}
											else if (maxCtr == 1) //strange rectangle
											{
												// With no repeated column 1 value, the polygon is
												// kept for the four-line pairing near the top of the
												// non-spline path. Slot 1 holds the column 2 value,
												// slot 2 point 1's column 1 value, and slot 3 point
												// 7's. Returning here skips the round reset and the
												// line-count update.
												XML.XMLObjects.Main.curFile_XML.polygon2Rects8Sidesb_present = true;
												XML.XMLObjects.Main.curFile_XML.polygon2Rects8Sidesb_prevVals[1] = inputCoords[1, 2];
												XML.XMLObjects.Main.curFile_XML.polygon2Rects8Sidesb_prevVals[2] = inputCoords[1, 1];
												XML.XMLObjects.Main.curFile_XML.polygon2Rects8Sidesb_prevVals[3] = inputCoords[7, 1];
												return;
											}
										}
									}
									else
									{
										// While the single-rectangle state is pending, it waits
										// for a four-line polygon, and this eight-line polygon is
										// ignored.
										if (XML.XMLObjects.Main.curFile_XML.polygon2Rects8Sidesb_present)
										{
											return;
										}
										else if (inputCoords[1, 2] == inputCoords[2, 2] && inputCoords[1, 2] == inputCoords[3, 2] && inputCoords[1, 2] == inputCoords[4, 2] && inputCoords[1, 2] == inputCoords[5, 2] && inputCoords[1, 2] == inputCoords[6, 2] && inputCoords[1, 2] == inputCoords[7, 2] && inputCoords[1, 2] == inputCoords[8, 2] && inputCoords[1, 2] != XML.XMLObjects.Main.curFile_XML.polygon2Rects8Sides_prevVals[1])
										{
											// With the two-rectangle state pending, a second flat
											// eight-line polygon at a different level is checked.
											// Each of stored slots 2 to 6 must appear among its
											// column 1 values; otherwise realPolyg is set and
											// nothing is built.
											bool realPolyg = false;
											int i = 1;
											do
											{
												i++;
												bool found = false;

												int v = 0;
												do
												{
													v++;
													if (inputCoords[v, 1] == XML.XMLObjects.Main.curFile_XML.polygon2Rects8Sides_prevVals[i])
													{
														found = true;
														break;
													}
												}
												while (v < 8);
												if (!found)
												{
													realPolyg = true;
													break;
												}
											}
											while (i < 6);
											if (!realPolyg)
											{
												// Builds the outer rectangle from the smallest to
												// the largest stored column 1 value, between the
												// stored level and the current one, at the height
												// kept with the first polygon.
												XML.XMLObjects.Main.tempObject[tempVar].straights[1, 1] = Common.Functions.convertDoubleToString(XML.XMLObjects.Main.curFile_XML.polygon2Rects8Sides_prevVals[2]) + "," + Common.Functions.convertDoubleToString(XML.XMLObjects.Main.curFile_XML.polygon2Rects8Sides_prevVals[1]);
												XML.XMLObjects.Main.tempObject[tempVar].straights[1, 2] = Common.Functions.convertDoubleToString(XML.XMLObjects.Main.curFile_XML.polygon2Rects8Sides_prevVals[2]) + "," + Common.Functions.convertDoubleToString(inputCoords[1, 2]);
												XML.XMLObjects.Main.tempObject[tempVar].straights[2, 1] = XML.XMLObjects.Main.tempObject[tempVar].straights[1, 2];
												XML.XMLObjects.Main.tempObject[tempVar].straights[2, 2] = Common.Functions.convertDoubleToString(XML.XMLObjects.Main.curFile_XML.polygon2Rects8Sides_prevVals[3]) + "," + Common.Functions.convertDoubleToString(inputCoords[1, 2]);
												XML.XMLObjects.Main.tempObject[tempVar].straights[3, 1] = XML.XMLObjects.Main.tempObject[tempVar].straights[2, 2];
												XML.XMLObjects.Main.tempObject[tempVar].straights[3, 2] = Common.Functions.convertDoubleToString(XML.XMLObjects.Main.curFile_XML.polygon2Rects8Sides_prevVals[3]) + "," + Common.Functions.convertDoubleToString(XML.XMLObjects.Main.curFile_XML.polygon2Rects8Sides_prevVals[1]);
												XML.XMLObjects.Main.tempObject[tempVar].straights[4, 1] = XML.XMLObjects.Main.tempObject[tempVar].straights[3, 2];
												XML.XMLObjects.Main.tempObject[tempVar].straights[4, 2] = XML.XMLObjects.Main.tempObject[tempVar].straights[1, 1];
												XML.XMLObjects.Main.tempObject[tempVar].straightsCount = 4;
												// Height of the current polygon before the stored
												// one replaces it.
												double initial_relHeight = Common.Start.curItem_Global.relHeight;
												Common.Start.curItem_Global.relHeight = XML.XMLObjects.Main.curFile_XML.polygon2Rects8Sides_prevHeight;
												XML.XMLObjects.Main.createNewXMLObject(Common.Variables.XMLObjectType2.polygon, false, false, tempVar);
												// When lastValidRegion is above zero, that region's
												// height is set from 0 to the stored height.
												if (XML.XMLObjects.Main.curFile_XML.lastValidRegion > 0)
												{
													Common.Functions.modifyXMLHeight(XML.XMLObjects.Main.curFile_XML.lastValidRegion, 0, Common.Start.curItem_Global.relHeight, true);
												}

												// The inner rectangle spans stored slots 4 and 5
												// between the same two levels.
												XML.XMLObjects.Main.tempObject[tempVar].straights[1, 1] = Common.Functions.convertDoubleToString(XML.XMLObjects.Main.curFile_XML.polygon2Rects8Sides_prevVals[4]) + "," + Common.Functions.convertDoubleToString(XML.XMLObjects.Main.curFile_XML.polygon2Rects8Sides_prevVals[1]);
												XML.XMLObjects.Main.tempObject[tempVar].straights[1, 2] = Common.Functions.convertDoubleToString(XML.XMLObjects.Main.curFile_XML.polygon2Rects8Sides_prevVals[4]) + "," + Common.Functions.convertDoubleToString(inputCoords[1, 2]);
												XML.XMLObjects.Main.tempObject[tempVar].straights[2, 1] = XML.XMLObjects.Main.tempObject[tempVar].straights[1, 2];
												XML.XMLObjects.Main.tempObject[tempVar].straights[2, 2] = Common.Functions.convertDoubleToString(XML.XMLObjects.Main.curFile_XML.polygon2Rects8Sides_prevVals[5]) + "," + Common.Functions.convertDoubleToString(inputCoords[1, 2]);
												XML.XMLObjects.Main.tempObject[tempVar].straights[3, 1] = XML.XMLObjects.Main.tempObject[tempVar].straights[2, 2];
												XML.XMLObjects.Main.tempObject[tempVar].straights[3, 2] = Common.Functions.convertDoubleToString(XML.XMLObjects.Main.curFile_XML.polygon2Rects8Sides_prevVals[5]) + "," + Common.Functions.convertDoubleToString(XML.XMLObjects.Main.curFile_XML.polygon2Rects8Sides_prevVals[1]);
												XML.XMLObjects.Main.tempObject[tempVar].straights[4, 1] = XML.XMLObjects.Main.tempObject[tempVar].straights[3, 2];
												XML.XMLObjects.Main.tempObject[tempVar].straights[4, 2] = XML.XMLObjects.Main.tempObject[tempVar].straights[1, 1];

												double initial_relHeight2 = Common.Start.curItem_Global.relHeight;
												// If relHeight still equals the height this polygon
												// arrived with and the repeated value is below it,
												// the height is adjusted. It becomes the largest
												// value minus the height when the repeated value is
												// at least 0.9 of the height and that difference is
												// smaller than the repeated value; otherwise it
												// becomes the repeated value itself. Height 10,
												// repeated 9.5 and largest 50 give 40, not below
												// 9.5, so 9.5 is used. Otherwise the arriving height
												// is used.
												if (Common.Start.curItem_Global.relHeight == initial_relHeight)
												{
													if (XML.XMLObjects.Main.curFile_XML.polygon2Rects8Sides_prevVals[6] < Common.Start.curItem_Global.relHeight)
													{
														bool temp123 = false;
														if (XML.XMLObjects.Main.curFile_XML.polygon2Rects8Sides_prevVals[6] / Common.Start.curItem_Global.relHeight >= 0.9 && XML.XMLObjects.Main.curFile_XML.polygon2Rects8Sides_prevVals[3] - Common.Start.curItem_Global.relHeight < XML.XMLObjects.Main.curFile_XML.polygon2Rects8Sides_prevVals[6])
														{
															temp123 = true;
															Common.Start.curItem_Global.relHeight = XML.XMLObjects.Main.curFile_XML.polygon2Rects8Sides_prevVals[3] - Common.Start.curItem_Global.relHeight;
														}
														if (!temp123)
														{
															Common.Start.curItem_Global.relHeight = XML.XMLObjects.Main.curFile_XML.polygon2Rects8Sides_prevVals[6];
														}
													}
												}
												else
												{
													Common.Start.curItem_Global.relHeight = initial_relHeight;
												}
												// The inner rectangle always gets a non-positive
												// height.
												if (Common.Start.curItem_Global.relHeight > 0)
												{
													Common.Start.curItem_Global.relHeight = -1 * Common.Start.curItem_Global.relHeight;
												}
												XML.XMLObjects.Main.createNewXMLObject(Common.Variables.XMLObjectType2.polygon, false, false, tempVar);

												if (XML.XMLObjects.Main.curFile_XML.lastValidRegion > 0)
												{
													// Sets the inner region's height, starting from the
													// height used for the outer rectangle.
													Common.Functions.modifyXMLHeight(XML.XMLObjects.Main.curFile_XML.lastValidRegion, initial_relHeight2, Common.Start.curItem_Global.relHeight, true);
												}
											}
										}
										// The two-rectangle state is cleared after any eight-line
										// polygon that arrives while it is pending, whether or not
										// the rectangles were built.
										XML.XMLObjects.Main.curFile_XML.polygon2Rects8Sides_present = false;
									}
								}
								//additional - big polygon = either 1 or 2 objects
								else if (linesCount > 8 && linesCount < 99 && linesCount % 2 == 0)
								{
									//height must be equal
									double tempHeight = inputCoords[1, 1];
									// Big even polygons of 10 to 98 lines are kept for the next
									// call only when every point has the same column 1 value,
									// which is then stored as the height.
									bool checkHeight = true;
									int v = 1;
									do
									{
										v++;
										if (inputCoords[v, 1] != tempHeight)
										{
											checkHeight = false;
											break;
										}
									}
									while (v < linesCount);
									if (checkHeight)
									{
										v = 0;
										do
										{
											v++;
											// Every row must carry its third coordinate as text; a
											// missing one cancels the state. Each value is copied
											// into X at its own index.
											if (inputCoords2[v, 3] == null)
											{
												checkHeight = false;
												break;
											}
											XML.XMLObjects.Main.curFile_XML.polygonMultipleLineBig_X[v] = Common.Functions.convertToDouble(inputCoords2[v, 3]);
										}
										while (v < linesCount);
										if (checkHeight)
										{
											// Then fills even Y indices from column 2 and rewrites
											// odd X indices from the text; for 10 lines, v2 runs
											// from 2 to 10 and v3 from 1 to 9. The next call with
											// the same count merges its own points into these
											// arrays.
											int v2 = 0;
											int v3 = -1;
											v = 0;
											do
											{
												v++;
												v2 = v2 + 2;
												v3 = v3 + 2;
												XML.XMLObjects.Main.curFile_XML.polygonMultipleLineBig_Y[v2] = inputCoords[v2, 2];
												XML.XMLObjects.Main.curFile_XML.polygonMultipleLineBig_X[v3] = Common.Functions.convertToDouble(inputCoords2[v3, 3]);
											}
											while (v2 < linesCount && v < linesCount / 2);

											XML.XMLObjects.Main.curFile_XML.polygonMultipleLineBig_present = true;
											XML.XMLObjects.Main.curFile_XML.polygonMultipleLineBig_lines = linesCount;
											XML.XMLObjects.Main.curFile_XML.polygonMultipleLineBig_height = tempHeight;
										}
									}
								}

								// Unless this polygon was parked for the three-rectangle split,
								// the round closes here; the other states set in this branch are
								// read without needing round 2.
								if (!addPrevInfoVar)
								{
									XML.XMLObjects.Main.curFile_XML.polygonsRound = 0;
								}
							}
						}
					}
					//SECOND ROUND
					else if (XML.XMLObjects.Main.curFile_XML.polygonsRound == 2 && linesCount == XML.XMLObjects.Main.curFile_XML.polygonsPrevNoLines)
					{
						// Round 2: the polygon has the same line count as the one before it.
						// Three-line pairs build nothing here and only reach the reset at the end.
						if (linesCount != 3)
						{
							if (linesCount == 4)
							{
								// targetPostProc names the kind found: 0 for none yet, 1, 2 and 3
								// for shapes built by standardRound2_POLYGON, and 8 for the type-8
								// handling. specificType is passed on to standardRound2_POLYGON,
								// and push_after marks a type-2 shape during pre-analysis.
								int specificType = 1;
								int targetPostProc = 0;
								bool createObject = false;
								bool push_after = false;

								if (XML.XMLObjects.Main.curFile_XML.polygonsType8IsPresent)
								{
									bool check8type = true;
									// A type-8 pair is tried unless all four points share a
									// negative column 1 value and points 2 to 4 share column 2.
									// type8Round2_POLYGON is called here with true, and again
									// below with false.
									if (inputCoords[1, 1] < 0 && inputCoords[1, 1] == inputCoords[2, 1] && inputCoords[1, 1] == inputCoords[3, 1] && inputCoords[1, 1] == inputCoords[4, 1] && inputCoords[2, 2] == inputCoords[3, 2] && inputCoords[2, 2] == inputCoords[4, 2])
									{
										check8type = false;
									}
									if (check8type)
									{
										targetPostProc = 8;

										createObject = Polygons.Types.type8Round2_POLYGON(inputCoords, storePolygon, true, createObject, tempVar2);
									}
								}
								if (targetPostProc != 8)
								{
									if (XML.XMLObjects.Main.curFile_XML.polygonSpecialCase2)
									{
										// Completes the zero-level special case from round 1. A
										// polygon whose first two points coincide clears it and
										// returns, which skips the resets at the end of the round.
										if (inputCoords[1, 1] == inputCoords[2, 1] && inputCoords[1, 2] == inputCoords[2, 2])
										{
											XML.XMLObjects.Main.curFile_XML.polygonSpecialCase2 = false;
											return;
										}
										else if (inputCoords[1, 2] != XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[1] && inputCoords[1, 2] != XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[2] && inputCoords[1, 2] != XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[3])
										{
											// Otherwise, point 1's column 2 value must match none
											// of the stored values. A flat polygon is accepted as
											// type 1 when it is in top view or has points 1 and 3
											// apart, and stored slots 1 and 3 are equal or differ
											// in size. So is a polygon whose points 1, 3 and 4
											// share column 2 while points 3 and 4 share column 1.
											// Point 2 then takes point 1's column 2 value.
											bool getGoodCoords = false;
											if (inputCoords[1, 2] == inputCoords[2, 2] && inputCoords[1, 2] == inputCoords[3, 2] && inputCoords[1, 2] == inputCoords[4, 2])
											{
												if ((Common.Start.curItem_Global.viewType == Common.Variables.viewType.top || inputCoords[1, 1] != inputCoords[3, 1]) && (XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[1] == XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[3] || Math.Abs(XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[1]) != Math.Abs(XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[3])))
												{
													getGoodCoords = true;
												}
											}
											else if (inputCoords[1, 2] == inputCoords[3, 2] && inputCoords[1, 2] == inputCoords[4, 2] && inputCoords[3, 1] == inputCoords[4, 1])
											{
												getGoodCoords = true;
											}
											if (getGoodCoords)
											{
												inputCoords[2, 2] = inputCoords[1, 2];
												createObject = true;
												targetPostProc = 1;
												XML.XMLObjects.Main.curFile_XML.polygonSpecialCase2 = false;
											}
										}
									}
									if (targetPostProc == 0)
									{
										// All four points share column 1. Five patterns against
										// polygonPrevCoords mark the pair. Two of them set
										// specificType to 3 or 2, and the last first copies point
										// 3's column 2 value into point 2.
										if (inputCoords[1, 1] == inputCoords[2, 1] && inputCoords[1, 1] == inputCoords[3, 1] && inputCoords[1, 1] == inputCoords[4, 1])
										{
											bool skipMainCheck = false;
											if (inputCoords[1, 1] == XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[2] && (inputCoords[4, 2] != XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[1] || (inputCoords[2, 2] != inputCoords[4, 2] && Math.Abs(inputCoords[2, 2]) == inputCoords[4, 2] && inputCoords[1, 2] == inputCoords[3, 2])))
											{
												skipMainCheck = true;
											}
											else if (inputCoords[3, 2] == inputCoords[1, 2] && inputCoords[4, 2] == XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[1] && inputCoords[1, 1] == XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[2])
											{
												skipMainCheck = true;
											}
											else if (inputCoords[1, 2] == inputCoords[4, 2] && inputCoords[1, 2] != inputCoords[2, 2] && inputCoords[1, 2] != inputCoords[3, 2] && inputCoords[1, 2] == XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[1] && inputCoords[3, 2] != XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[2])
											{
												specificType = 3;
												skipMainCheck = true;
											}
											else if (inputCoords[1, 1] == XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[1] && inputCoords[1, 1] == inputCoords[1, 2] && inputCoords[1, 1] == inputCoords[2, 2] && inputCoords[3, 2] == XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[2])
											{
												skipMainCheck = true;
												specificType = 2;
											}
											else if (inputCoords[1, 1] == XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[3] && inputCoords[2, 2] == XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[1] && inputCoords[1, 2] == inputCoords[2, 2] && inputCoords[3, 2] != XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[1] && inputCoords[3, 2] != XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[2] && inputCoords[3, 2] != XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[3])
											{
												inputCoords[2, 2] = inputCoords[3, 2];
												skipMainCheck = true;
											}
											if (skipMainCheck)
											{
												// During pre-analysis only three narrower cases are
												// accepted, the first being stored slot 3 not above
												// point 2's column 2 value. Outside pre-analysis,
												// every marked pair becomes type 1.
												if (STEP.Main.curFile_STEP.preAnalysing)
												{
													if (XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[3] <= inputCoords[2, 2])
													{
														createObject = true;
														targetPostProc = 1;
													}
													else if (inputCoords[1, 1] == XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[2] && inputCoords[1, 2] == XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[1] && inputCoords[3, 2] == inputCoords[4, 2])
													{
														createObject = true;
														targetPostProc = 1;
														inputCoords[2, 2] = inputCoords[3, 2];
													}
													else if (inputCoords[1, 1] == XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[2] && inputCoords[1, 2] == inputCoords[2, 2] && inputCoords[3, 2] == XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[1])
													{
														createObject = true;
														targetPostProc = 1;
													}
												}
												else
												{
													createObject = true;
													targetPostProc = 1;
												}
											}
										}
										else if (Math.Round(inputCoords[1, 1], 3) == Math.Round(inputCoords[2, 1], 3) && Math.Round(inputCoords[1, 1], 3) == Math.Round(inputCoords[3, 1], 3) && Math.Round(inputCoords[1, 1], 3) == Math.Round(inputCoords[4, 1] , 3) && inputCoords[1, 2] == XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[1] && Math.Round(inputCoords[1, 1], 3) == Math.Round(XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[3], 3))
										{
											// Same test with column 1 rounded to three decimals,
											// so 12.3454 and 12.3451 both count as 12.345. It also
											// needs point 1's column 2 value to match stored slot
											// 1 and the rounded column 1 to match slot 3.
											createObject = true;
											targetPostProc = 1;
										}
									}
									if (targetPostProc == 0 && inputCoords[1, 2] == inputCoords[2, 2] && inputCoords[1, 2] == inputCoords[3, 2] && inputCoords[1, 2] == inputCoords[4, 2])
									{
										// Flat polygons: a negative level outside top view is
										// skipped.
										bool step1 = true;
										if (inputCoords[1, 2] < 0 && Common.Start.curItem_Global.viewType != Common.Variables.viewType.top)
										{
											step1 = false;
										}
										if (step1)
										{
											// Point 2 at stored slot 3 and point 4 at stored slot
											// 2 give type 2 in two cases: the stored values differ
											// in size from the polygon's and two column 1 values
											// coincide, or all four column 1 values have the same
											// size.
											if (inputCoords[2, 1] == XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[3] && inputCoords[4, 1] == XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[2] && (inputCoords[1, 1] != inputCoords[4, 1] || inputCoords[3, 1] != inputCoords[4, 1]))
											{
												if (Math.Abs(inputCoords[2, 2]) != Math.Abs(XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[1]) || Math.Abs(XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[2]) != Math.Abs(XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[3]))
												{
													if (inputCoords[1, 1] == inputCoords[2, 1] || inputCoords[1, 1] == inputCoords[3, 1] || inputCoords[1, 1] == inputCoords[4, 1] || inputCoords[2, 1] == inputCoords[3, 1] || inputCoords[2, 1] == inputCoords[4, 1] || inputCoords[3, 1] == inputCoords[4, 1])
													{
														createObject = true;
														targetPostProc = 2;
													}
												}
												else if (Math.Abs(inputCoords[1, 1]) == Math.Abs(inputCoords[2, 1]) && Math.Abs(inputCoords[1, 1]) == Math.Abs(inputCoords[3, 1]) && Math.Abs(inputCoords[1, 1]) == Math.Abs(inputCoords[4, 1]))
												{
													createObject = true;
													targetPostProc = 2;
												}
											}
											else if (Math.Round(inputCoords[2, 1], 2) == Math.Round(XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[3], 2) && Math.Round(inputCoords[3, 1], 2) == Math.Round(XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[2], 2) && Math.Round(inputCoords[4, 1], 2) == 0)
											{
												// With two-decimal rounding, point 2 near slot 3,
												// point 3 near slot 2 and point 4 near zero give
												// type 1.
												if (inputCoords[1, 1] != inputCoords[4, 1] || inputCoords[3, 1] != inputCoords[4, 1])
												{
													createObject = true;
													targetPostProc = 1;
												}
											}
										}
									}
									if (targetPostProc == 0)
									{
										// Remaining patterns. Points 1 and 3 sharing column 1 and
										// points 2 and 4 sharing column 2, with point 3 at stored
										// slot 1, give type 3. Points 2 and 3 at slot 3 with point
										// 4 at slot 2 give type 1, after slot 2 is reset to point
										// 1's value. A flat polygon away from the stored values
										// goes to type 8 without being created.
										if (inputCoords[1, 1] == inputCoords[3, 1] && inputCoords[2, 2] == inputCoords[4, 2] && inputCoords[2, 2] != inputCoords[3, 2] && inputCoords[3, 2] == XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[1])
										{
											if (inputCoords[1, 1] != inputCoords[2, 2])
											{
												createObject = true;
												targetPostProc = 3;
											}
										}
										else if (inputCoords[2, 1] == inputCoords[3, 1] && inputCoords[2, 1] == XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[3] && inputCoords[4, 1] == XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[2] && inputCoords[4, 2] == XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[1])
										{
											createObject = true;
											XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[2] = inputCoords[1, 1];
											targetPostProc = 1;
										}
										else if (inputCoords[1, 2] == inputCoords[2, 2] && inputCoords[1, 2] == inputCoords[3, 2] && inputCoords[1, 2] == inputCoords[4, 2] && inputCoords[2, 1] != XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[3] && inputCoords[2, 1] != XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[2] && inputCoords[1, 1] != XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[2] && inputCoords[2, 1] != XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[1] && inputCoords[4, 1] != XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[2])
										{
											targetPostProc = 8;
										}
									}
									// Last type-1 pattern: points 1 to 3 are flat, point 4 sits at
									// stored slot 1, and points 1 and 3 sit at stored slots 2 and
									// 3.
									if (targetPostProc == 0 && inputCoords[1, 2] == inputCoords[2, 2] && inputCoords[1, 2] == inputCoords[3, 2] && inputCoords[1, 2] != inputCoords[4, 2] && inputCoords[4, 2] == XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[1] && inputCoords[1, 1] == XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[2] && inputCoords[3, 1] == XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[3])
									{
										createObject = true;
										targetPostProc = 1;
									}

									// For type 1 with stored slots 1 and 2 of equal size but
									// opposite sign, a point 2 equal to the negative of slot 2
									// rewrites the values. Slot 3 becomes the magnitude of point
									// 1's column 2 value and point 2 its negative, while slot 1
									// becomes positive and slot 2 negative. Slots -5 and 5 with
									// point 1 at 8 and point 2 at -5 give slots 5, -5, 8 and point
									// 2 at -8.
									if (targetPostProc == 1 && XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[1] != XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[2] && Math.Abs(XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[1]) == Math.Abs(XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[2]))
									{
										if (Math.Abs(inputCoords[2, 2]) == Math.Abs(XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[2]) && inputCoords[2, 2] != XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[2])
										{
											double val1 = Math.Abs(inputCoords[1, 2]);
											double val2 = Math.Abs(XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[1]);
											XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[3] = val1;
											inputCoords[2, 2] = -1 * val1;
											XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[2] = -1 * val2;
											XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[1] = val2;
										}
									}
									else if (createObject && targetPostProc != 1)
									{
										// Any other type that would be created is dropped when two
										// of the stored slots are equal.
										if (XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[1] == XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[2] || XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[1] == XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[3] || XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[2] == XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[3])
										{
											createObject = false;
										}
									}
									if (targetPostProc > 1)
									{
										// Any shape above type 1 that would be created is
										// rechecked against circles already made.
										if (createObject && XML.XMLObjects.Main.curFile_XML.circleCount > 0)
										{
											createObject = Functions.checkPreviousCirclesPolygonValidity(inputCoords, linesCount, tempVar2 + 1);
										}
									}

									//pre-simulation - accepts type 2 only
									if (STEP.Main.curFile_STEP.preAnalysing && targetPostProc != 1)
									{
										// Type 1 passes unchanged. A type-2 shape that would be
										// created is deferred through push_after, and all other
										// types are dropped.
										if (targetPostProc == 2 && createObject != false)
										{
											push_after = true;
											createObject = false;
										}
										else
										{
											createObject = false;
										}
									}

									//simulation - excludes type 2
									if (!STEP.Main.curFile_STEP.preAnalysing && targetPostProc == 2)
									{
										// Outside pre-analysis, type 2 is never created.
										createObject = false;
									}
								}

								if (targetPostProc == 8)
								{
									// Second type-8 call, now with false and the current
									// createObject.
									bool type8Created = Polygons.Types.type8Round2_POLYGON(inputCoords, storePolygon, false, createObject, tempVar2);

									bool temp12 = true;

									if (inputCoords[1, 2] < 0)
									{
										temp12 = false;
									}
									if (temp12)
									{
										int negativeValsCtr = 0;
										if (inputCoords[1, 1] < 0)
										{
											negativeValsCtr = negativeValsCtr + 1;
										}
										if (inputCoords[2, 1] < 0)
										{
											negativeValsCtr = negativeValsCtr + 1;
										}
										if (inputCoords[3, 1] < 0)
										{
											negativeValsCtr = negativeValsCtr + 1;
										}
										if (inputCoords[4, 1] < 0)
										{
											negativeValsCtr = negativeValsCtr + 1;
										}
										if (negativeValsCtr >= 3)
										{
											temp12 = false;
										}
									}

									temp12 = false;
									if (!type8Created)
									{
										if (temp12 && inputCoords[1, 2] != XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[1] && inputCoords[1, 1] != XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[2] && inputCoords[1, 1] != XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[3] && inputCoords[2, 1] != XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[2] && inputCoords[2, 1] != XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[3] && inputCoords[1, 1] != inputCoords[3, 1] && inputCoords[3, 1] != XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[2] && inputCoords[3, 1] != XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[3] && inputCoords[4, 1] != XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[2] && inputCoords[4, 1] != XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[3])
										{
											double A1, A2;
											A1 = XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[1];
											A2 = XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[1];
											if (XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[2] > A1)
											{
												A1 = XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[2];
											}
											if (XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[3] > A1)
											{
												A1 = XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[3];
											}
											if (inputCoords[2, 2] > A1)
											{
												A1 = inputCoords[2, 2];
											}

											if (XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[2] < A2)
											{
												A2 = XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[2];
											}
											if (XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[3] < A2)
											{
												A2 = XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[3];
											}
											if (inputCoords[2, 2] < A2)
											{
												A2 = inputCoords[2, 2];
											}

											if (A2 < 0)
											{
												A1 += Math.Abs(A2);
												A2 = 0;
											}

											bool add = true;
											if (Math.Abs(A1) >= 450 || Math.Abs(A2) >= 200 || (Math.Abs(A1) / Math.Abs(A2) >= 5 && Math.Abs(A1) > 100) || (A2 >= 50 && Math.Abs(A1) > 200) || (A2 >= 100 && Math.Abs(A1) > 150))
											{
												add = false;
											}


											if (add && Math.Abs(XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[2] - XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[3]) / A1 <= 0.05)
											{
												add = false;
											}

											if (add)
											{
												createObject = true;
												targetPostProc = 1;
											}
										}
									}									
								}

								// && binds tighter than ||, so this reads: an unresolved type 8
								// with no type-8 state pending, or any other type, or the special
								// case. Such polygons are built by standardRound2_POLYGON. When
								// nothing is created and the special case is pending, the
								// coordinates are kept in polygonSpecialCaseSkipCoords instead.
								if (targetPostProc == 8 && !createObject && !XML.XMLObjects.Main.curFile_XML.polygonsType8IsPresent || (targetPostProc != 8 || XML.XMLObjects.Main.curFile_XML.polygonSpecialCase))
								{
									if (createObject || push_after)
									{
										Polygons.Types.standardRound2_POLYGON(inputCoords, push_after, storePolygon, specificType, tempVar2);
									}
									else if (XML.XMLObjects.Main.curFile_XML.polygonSpecialCase)
									{
										XML.XMLObjects.Main.curFile_XML.polygonSpecialCaseSkipCoords = inputCoords;
									}
								}
							}
							else
							{
								// Second round for polygons with more than four lines.
								bool includeInPrevInfo = false;
								bool createObject = false;
								createObj = false;
								// Completes an intermediate-missing polygon whose missing value
								// has been resolved. For six lines, each point is compared with
								// the stored point in reverse order, point 1 with stored point 6
								// and so on. At least 0.75 of them must match, so five of six pass
								// and four of six, 0.67, do not.
								if (XML.XMLObjects.Main.curFile_XML.prevPolygonPresent_more4IntermMissing && XML.XMLObjects.Main.curFile_XML.prevPolygonMissingVal_more4IntermMissing >= 0 && linesCount == XML.XMLObjects.Main.curFile_XML.prevPolygonLinesCount_more4IntermMissing)
								{
									if (linesCount == 6)
									{
										int sameCtr = 0;
										int v = 0;
										int v2 = linesCount + 1;
										do
										{
											v++;
											v2--;
											if (inputCoords[v, 1] == XML.XMLObjects.Main.curFile_XML.prevPolygonVals_more4IntermMissing[v2, 1] && inputCoords[v, 2] == XML.XMLObjects.Main.curFile_XML.prevPolygonVals_more4IntermMissing[v2, 2])
											{
												sameCtr++;
											}
										}
										while (v < linesCount);
										if (System.Convert.ToDouble(sameCtr) / System.Convert.ToDouble(linesCount) >= 0.75)
										{
											double[,] group5 = new double[7, 3];
											group5 = XML.XMLObjects.Main.curFile_XML.prevPolygonVals_more4IntermMissing;
											// The stored polygon is rebuilt as a hexagon. The
											// resolved value replaces column 1 of the first
											// corner. The corner after stored point 1 uses stored
											// point 6's column 1 value, or point 1's when point
											// 6's equals point 4's.
											double tempHeight = group5[6, 1];
											if (tempHeight == group5[4, 1])
											{
												tempHeight = group5[1, 1];
											}
											XML.XMLObjects.Main.tempObject[tempVar].straightsCount = 6;
											XML.XMLObjects.Main.tempObject[tempVar].straights[1, 1] = Common.Functions.convertDoubleToString(Math.Round(XML.XMLObjects.Main.curFile_XML.prevPolygonMissingVal_more4IntermMissing, 6)) + "," + Common.Functions.convertDoubleToString(Math.Round(group5[4, 2], 6));
											XML.XMLObjects.Main.tempObject[tempVar].straights[1, 2] = Common.Functions.convertDoubleToString(Math.Round(group5[3, 1], 6)) + "," + Common.Functions.convertDoubleToString(Math.Round(group5[3, 2], 6));
											XML.XMLObjects.Main.tempObject[tempVar].straights[2, 1] = XML.XMLObjects.Main.tempObject[tempVar].straights[1, 2];
											XML.XMLObjects.Main.tempObject[tempVar].straights[2, 2] = Common.Functions.convertDoubleToString(Math.Round(group5[2, 1], 6)) + "," + Common.Functions.convertDoubleToString(Math.Round(group5[2, 2], 6));
											XML.XMLObjects.Main.tempObject[tempVar].straights[3, 1] = XML.XMLObjects.Main.tempObject[tempVar].straights[2, 2];
											XML.XMLObjects.Main.tempObject[tempVar].straights[3, 2] = Common.Functions.convertDoubleToString(Math.Round(group5[1, 1], 6)) + "," + Common.Functions.convertDoubleToString(Math.Round(group5[1, 2], 6));
											XML.XMLObjects.Main.tempObject[tempVar].straights[4, 1] = XML.XMLObjects.Main.tempObject[tempVar].straights[3, 2];
											XML.XMLObjects.Main.tempObject[tempVar].straights[4, 2] = Common.Functions.convertDoubleToString(Math.Round(tempHeight, 6)) + "," + Common.Functions.convertDoubleToString(Math.Round(group5[6, 2], 6));
											XML.XMLObjects.Main.tempObject[tempVar].straights[5, 1] = XML.XMLObjects.Main.tempObject[tempVar].straights[4, 2];
											XML.XMLObjects.Main.tempObject[tempVar].straights[5, 2] = Common.Functions.convertDoubleToString(Math.Round(group5[5, 1], 6)) + "," + Common.Functions.convertDoubleToString(Math.Round(group5[5, 2], 6));
											XML.XMLObjects.Main.tempObject[tempVar].straights[6, 1] = XML.XMLObjects.Main.tempObject[tempVar].straights[5, 2];
											XML.XMLObjects.Main.tempObject[tempVar].straights[6, 2] = XML.XMLObjects.Main.tempObject[tempVar].straights[1, 1];

											createObj = true;
											includeInPrevInfo = true;
											createObject = true;
										}
									}
									// The pending state is cleared after one attempt, whether or
									// not the hexagon was built.
									XML.XMLObjects.Main.curFile_XML.prevPolygonPresent_more4IntermMissing = false;
								}
								// Three-rectangle split: a flat polygon with the parked polygon's
								// line count and a different level. Points 1 to 10 are tested, so
								// the count must be at least ten.
								if (!includeInPrevInfo && XML.XMLObjects.Main.curFile_XML.prevPolygonPresent_more4Into3Rects && linesCount == XML.XMLObjects.Main.curFile_XML.prevPolygonLinesCount_more4Into3Rects && inputCoords[1, 2] == inputCoords[2, 2] && inputCoords[1, 2] == inputCoords[3, 2] && inputCoords[1, 2] == inputCoords[4, 2] && inputCoords[1, 2] == inputCoords[5, 2] && inputCoords[1, 2] == inputCoords[6, 2] && inputCoords[1, 2] == inputCoords[7, 2] && inputCoords[1, 2] == inputCoords[8, 2] && inputCoords[1, 2] == inputCoords[9, 2] && inputCoords[1, 2] == inputCoords[10, 2] && inputCoords[1, 2] != XML.XMLObjects.Main.curFile_XML.prevPolygonVals_more4Into3Rects[1, 2])
								{
									// vOffset shifts the tested points for larger counts: 14 lines
									// give (14 - 10) / 2 = 2. lastIndexOffset stays at the line
									// count for 10 lines and becomes 1 otherwise.
									int vOffset = (XML.XMLObjects.Main.curFile_XML.prevPolygonLinesCount_more4Into3Rects - 10) / 2;
									bool which1 = true;
									bool make1 = false;
									int lastIndexOffset = linesCount + vOffset;
									if (lastIndexOffset > linesCount)
									{
										lastIndexOffset = 1;
									}
									// which1 is true when points 1 + vOffset and 6 + vOffset match
									// the parked polygon at the same rows. It is false when point
									// 6 + vOffset matches the parked row lastIndexOffset instead.
									if (inputCoords[1 + vOffset, 1] == XML.XMLObjects.Main.curFile_XML.prevPolygonVals_more4Into3Rects[1 + vOffset, 1] && inputCoords[6 + vOffset, 1] == XML.XMLObjects.Main.curFile_XML.prevPolygonVals_more4Into3Rects[6 + vOffset, 1])
									{
										which1 = true;
										make1 = true;
									}
									else if (inputCoords[1 + vOffset, 1] == XML.XMLObjects.Main.curFile_XML.prevPolygonVals_more4Into3Rects[1 + vOffset, 1] && inputCoords[6 + vOffset, 1] == XML.XMLObjects.Main.curFile_XML.prevPolygonVals_more4Into3Rects[lastIndexOffset, 1])
									{
										which1 = false;
										make1 = true;
									}
									if (make1)
									{
										// Spans column 1 across the polygon; the lower bound only
										// moves to non-negative values.
										double lowerVal = inputCoords[1, 1];
										double higherVal = inputCoords[6 + vOffset, 1];
										if (lowerVal > higherVal)
										{
											higherVal = inputCoords[1, 1];
											lowerVal = inputCoords[6 + vOffset, 1];
										}
										int v = 0;
										do
										{
											v++;
											if (inputCoords[v, 1] > higherVal)
											{
												higherVal = inputCoords[v, 1];
											}
											if (inputCoords[v, 1] < lowerVal && inputCoords[v, 1] >= 0)
											{
												lowerVal = inputCoords[v, 1];
											}
										}
										while (v < linesCount);

										// Three more rows must match the parked polygon's rows 3,
										// 4 and 5. These are rows 9, 8 and 7 when which1 holds,
										// and otherwise rows 9, 10 and 11, which needs at least
										// twelve lines.
										int toCheck1 = 9;
										int toCheck2 = 8;
										int toCheck3 = 7;
										int oldCheck1 = 3;
										int oldCheck2 = 4;
										int oldCheck3 = 5;
										if (!which1)
										{
											if (linesCount >= 12)
											{
												toCheck2 = 10;
												toCheck3 = 11;
												make1 = true;
											}
											else
											{
												make1 = false;
											}
										}
										if (make1)
										{
											make1 = false;
											if (inputCoords[toCheck1, 1] == XML.XMLObjects.Main.curFile_XML.prevPolygonVals_more4Into3Rects[oldCheck1, 1] && inputCoords[toCheck2, 1] == XML.XMLObjects.Main.curFile_XML.prevPolygonVals_more4Into3Rects[oldCheck2, 1] && inputCoords[toCheck3, 1] == XML.XMLObjects.Main.curFile_XML.prevPolygonVals_more4Into3Rects[oldCheck3, 1])
											{
												make1 = true;
											}
										}

										if (make1)
										{
											// Final check against the parked polygon's rows 8, 9
											// and 10. Three rectangles then follow, each passed to
											// standardRound2_POLYGON as type 4 with push_after
											// set.
											if ((inputCoords[4, 1] == XML.XMLObjects.Main.curFile_XML.prevPolygonVals_more4Into3Rects[8, 1] || inputCoords[3, 1] == inputCoords[4, 1]) && inputCoords[3, 1] == XML.XMLObjects.Main.curFile_XML.prevPolygonVals_more4Into3Rects[9, 1] && inputCoords[2, 1] == XML.XMLObjects.Main.curFile_XML.prevPolygonVals_more4Into3Rects[10, 1])
											{
												includeInPrevInfo = true;
												double[,] group9 = new double[10, 5];
												if (which1)
												{
													XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[2] = higherVal;
													XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[3] = lowerVal;
												}
												else
												{
													XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[2] = lowerVal;
													XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[3] = higherVal;
												}
												Common.Variables.viewType initialViewType = Common.Start.curItem_Global.viewType;
												double initialHeight = Common.Start.curItem_Global.relHeight;

												// In the which1 case, a remembered negative height
												// more than twice the current size replaces the
												// current height.
												if (which1)
												{
													if (lastNegativeHeight < 0 && Math.Abs(lastNegativeHeight) > 2 * Math.Abs(Common.Start.curItem_Global.relHeight))
													{
														Common.Start.curItem_Global.relHeight = lastNegativeHeight;
													}
												}

												// A negative height switches to the parallel view
												// type and is then used as its magnitude.
												if (Common.Start.curItem_Global.relHeight < 0)
												{
													Common.Start.curItem_Global.viewType = Common.Functions.getParallelViewType(Common.Start.curItem_Global.viewType);
												}
												Common.Start.curItem_Global.relHeight = Math.Abs(Common.Start.curItem_Global.relHeight);

												// First block: slot 1 is the parked level and slot 2
												// is point 4's column 1 value. Slot 3 is point 2's
												// or point 5's, depending on whether point 4 matches
												// the parked row 8. Only row 2, column 2 of group9
												// is filled.
												group9 = new double[10, 5];
												//BIG BLOCK - 1
												XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[1] = XML.XMLObjects.Main.curFile_XML.prevPolygonVals_more4Into3Rects[1, 2];
												XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[2] = inputCoords[4, 1];
												if (inputCoords[4, 1] == XML.XMLObjects.Main.curFile_XML.prevPolygonVals_more4Into3Rects[8, 1])
												{
													XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[3] = inputCoords[2, 1];
												}
												else
												{
													XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[3] = inputCoords[5, 1];
												}
												group9[2, 2] = inputCoords[5, 2];

												// Keeps block one's slots, view and height for
												// comparison with block three below.
												double[] mt = new double[5];
												mt[2] = XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[2];
												mt[3] = XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[3];
												Common.Variables.viewType ep2 = Common.Start.curItem_Global.viewType;
												double lw_relHeight = Common.Start.curItem_Global.relHeight;

												Polygons.Types.standardRound2_POLYGON(group9, true, storePolygon, 4, tempVar2);

												// After block one, the view is restored. A height
												// that changed since the start is put back;
												// otherwise the height becomes point 6's column 1
												// value. This height is kept for the final
												// adjustment.
												Common.Start.curItem_Global.viewType = initialViewType;
												if (initialHeight != Common.Start.curItem_Global.relHeight)
												{
													Common.Start.curItem_Global.relHeight = initialHeight;
												}
												else
												{
													Common.Start.curItem_Global.relHeight = inputCoords[6, 1];
												}
												double lw_relHeight_2 = Common.Start.curItem_Global.relHeight;

												//BLOCK - 2
												XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[1] = XML.XMLObjects.Main.curFile_XML.prevPolygonVals_more4Into3Rects[1, 2];
												if (which1)
												{
													XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[2] = higherVal;
													XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[3] = lowerVal;
												}
												else
												{
													XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[2] = lowerVal;
													XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[3] = higherVal;
												}
												group9[2, 2] = inputCoords[5, 2];

												Polygons.Types.standardRound2_POLYGON(group9, true, storePolygon, 4, tempVar2);

												//BLOCK - 3
												Common.Start.curItem_Global.relHeight = inputCoords[1, 1];

												group9 = new double[10, 5];

												XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[1] = XML.XMLObjects.Main.curFile_XML.prevPolygonVals_more4Into3Rects[1, 2];
												if (which1)
												{
													XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[2] = inputCoords[6, 1];
												}
												else
												{
													XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[2] = inputCoords[4, 1];
												}
												XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[3] = inputCoords[5, 1];
												group9[2, 2] = inputCoords[5, 2];

												// If block three repeats block one's slots and the
												// view was unchanged at block one, its height
												// becomes its difference from the second block's
												// height. When point 1's value is zero, it becomes
												// block one's height minus that height instead. The
												// view then flips to its parallel type.
												if (mt[2] == XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[2] && mt[3] == XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[3] && ep2 == initialViewType)
												{
													if (Common.Start.curItem_Global.relHeight == 0)
													{
														Common.Start.curItem_Global.relHeight = Math.Round(lw_relHeight - lw_relHeight_2, 6);
													}
													else
													{
														Common.Start.curItem_Global.relHeight = Common.Start.curItem_Global.relHeight - lw_relHeight_2;
													}
													Common.Start.curItem_Global.viewType = Common.Functions.getParallelViewType(Common.Start.curItem_Global.viewType);
												}
												Polygons.Types.standardRound2_POLYGON(group9, true, storePolygon, 4, tempVar2);
												//END OF BIG BLOCK
												if (XML.XMLObjects.Main.curFile_XML.lastValidRegion > 0)
												{
													// Sets the last region's height from the second
													// block's height to the gap between that height and
													// the third block's, using magnitudes: 30 with
													// either 10 or -10 gives 20.
													int tempInt23 = XML.XMLObjects.Main.curFile_XML.lastValidRegion;
													double tempDouble24 = Math.Round(Math.Abs(lw_relHeight_2 - Common.Start.curItem_Global.relHeight), 6);
													if (Common.Start.curItem_Global.relHeight < 0)
													{
														tempDouble24 = Math.Round(Math.Abs(lw_relHeight_2 + Common.Start.curItem_Global.relHeight), 6);
													}
													Common.Functions.modifyXMLHeight(tempInt23, lw_relHeight_2, tempDouble24, true);
												}
											}
										}
									}
								}

								// A polygon not used above, whose points 1 and 2 sit at stored
								// slot 2 in column 2, becomes a hexagon when it has six lines.
								// Other counts leave createObject false.
								if (!includeInPrevInfo && inputCoords[1, 2] == inputCoords[2, 2] && inputCoords[1, 2] == XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[2])
								{
									createObject = false;
									if (linesCount == 6)
									{
										createObject = true;

										XML.Running.Current_OBJECT.restart(tempVar);
										XML.XMLObjects.Main.tempObject[tempVar].straightsCount = 6;
										// Corners come from stored slots and points: (slot 3,
										// point 4's column 2), (slot 3, slot 1), (point 2's column
										// 1, slot 2), (point 5's column 2, slot 2), (point 5's
										// column 2, point 6's column 1), (point 2's column 1,
										// point 6's column 1), then back to the start.
										XML.XMLObjects.Main.tempObject[tempVar].straights[1, 1] = Common.Functions.convertDoubleToString(Math.Round(XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[3], 6)) + "," + Common.Functions.convertDoubleToString(Math.Round(inputCoords[4, 2], 6));
										XML.XMLObjects.Main.tempObject[tempVar].straights[1, 2] = Common.Functions.convertDoubleToString(Math.Round(XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[3], 6)) + "," + Common.Functions.convertDoubleToString(Math.Round(XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[1], 6));
										XML.XMLObjects.Main.tempObject[tempVar].straights[2, 1] = XML.XMLObjects.Main.tempObject[tempVar].straights[1, 2];
										XML.XMLObjects.Main.tempObject[tempVar].straights[2, 2] = Common.Functions.convertDoubleToString(Math.Round(inputCoords[2, 1], 6)) + "," + Common.Functions.convertDoubleToString(Math.Round(XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[2], 6));
										XML.XMLObjects.Main.tempObject[tempVar].straights[3, 1] = XML.XMLObjects.Main.tempObject[tempVar].straights[2, 2];
										XML.XMLObjects.Main.tempObject[tempVar].straights[3, 2] = Common.Functions.convertDoubleToString(Math.Round(inputCoords[5, 2], 6)) + "," + Common.Functions.convertDoubleToString(Math.Round(XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[2], 6));
										XML.XMLObjects.Main.tempObject[tempVar].straights[4, 1] = XML.XMLObjects.Main.tempObject[tempVar].straights[3, 2];
										XML.XMLObjects.Main.tempObject[tempVar].straights[4, 2] = Common.Functions.convertDoubleToString(Math.Round(inputCoords[5, 2], 6)) + "," + Common.Functions.convertDoubleToString(Math.Round(inputCoords[6, 1], 6));
										XML.XMLObjects.Main.tempObject[tempVar].straights[5, 1] = XML.XMLObjects.Main.tempObject[tempVar].straights[4, 2];
										XML.XMLObjects.Main.tempObject[tempVar].straights[5, 2] = Common.Functions.convertDoubleToString(Math.Round(inputCoords[2, 1], 6)) + "," + Common.Functions.convertDoubleToString(Math.Round(inputCoords[6, 1], 6));
										XML.XMLObjects.Main.tempObject[tempVar].straights[6, 1] = XML.XMLObjects.Main.tempObject[tempVar].straights[5, 2];
										XML.XMLObjects.Main.tempObject[tempVar].straights[6, 2] = XML.XMLObjects.Main.tempObject[tempVar].straights[1, 1];
									}
								}

								if (createObject)
								{
									double[] heights = new double[2];
									heights[0] = 0;
									heights[1] = Common.Start.curItem_Global.relHeight;
									// Built shapes other than the intermediate-missing hexagon
									// take the stored previous height when it is greater than the
									// current one.
									if (XML.XMLObjects.Main.curFile_XML.polygonPrevHeight > heights[1] && !createObj)
									{
										Common.Start.curItem_Global.relHeight = XML.XMLObjects.Main.curFile_XML.polygonPrevHeight;
										heights[1] = XML.XMLObjects.Main.curFile_XML.polygonPrevHeight;
									}
									// Straights are stored in slot tempVar2 + 1, and only a
									// successful store with storePolygon set creates the object.
									createObject = Functions.storingValues_POLYGON(XML.XMLObjects.Main.tempObject[tempVar].straights, heights, Common.Start.curItem_Global.viewType, storePolygon, false, tempVar2 + 1);

									if (createObject)
									{
										if (storePolygon)
										{
											XML.XMLObjects.Main.createNewXMLObject(Common.Variables.XMLObjectType2.polygon, false, false, tempVar);
										}
									}
								}
								// The parked three-rectangle polygon is used for one second-round
								// attempt only.
								XML.XMLObjects.Main.curFile_XML.prevPolygonPresent_more4Into3Rects = false;
							}
						}
						// Every second round closes the pair: the round goes back to 0 and
						// polygonPrevCoords becomes a fresh ten-element array of zeros.
						XML.XMLObjects.Main.curFile_XML.polygonsRound = 0;
						XML.XMLObjects.Main.curFile_XML.polygonPrevCoords = new double[10];
					}
				}
				// Recorded for the round test on the next call. Exceptions skip it, and so do the
				// returns above that do not set it themselves.
				XML.XMLObjects.Main.curFile_XML.polygonsPrevNoLines = linesCount;
			}
			catch
			{
				// Any failure above ends here. The error is reported with the current file name
				// and is not rethrown, so managePolygon returns normally to its caller.
				Common.Functions.errorManagement("There was an error while dealing with a RECTANGLE in file " + Common.Start.curFile_Global.fileName, "", 3000, true, true);
			}
		}
	}
}
