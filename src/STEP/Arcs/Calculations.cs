/*
 * Tests whether a point taken from another entity lies on a circle, and returns that point's
 * coordinates as strings in slots 1 and 2 of a three-slot array. Entities whose type code in
 * column 0 is "1" or "4" go to the shared circle-circle routine. Codes "2" and "3" are read as a
 * comma-separated point from the column chosen by coordsType, then tested against the circle
 * within a relative tolerance of 0.0001. If the first point fails, a second try switches to the
 * other column and sets the shared curProvokedInversion flag, which stays set afterwards.
 */
using System;
namespace STEP.Arcs {
	class Calculations {
		/// <summary>
		/// circleCoords is read at indices 1, 2 and 3 as centre x, centre y and radius, and index 0
		/// is unused. Slot 0 of the result is never filled, and slots 1 and 2 stay null when
		/// neither try matches or the type code is any other value.
		/// </summary>
		public static string[] calculateCutPointsApprox(string[,] totGlobalValues, double[] circleCoords, int count1, int count2, int coordsType, bool firstChoice, int cutPointPos, double[,] preVals) {
			string[] retVal = new string[3];
			if (totGlobalValues[count2, 0] == "1" || totGlobalValues[count2, 0] == "4") {
				// circle-circle case
				string[,] circleCoordsNew = Common.Calcs.Arcs.calculateCutPointsApprox_CIRCLE_CIRCLE(totGlobalValues, circleCoords, count1, count2, coordsType, firstChoice, cutPointPos, preVals);
				// Only row 1, columns 1 and 2 of the helper's result are copied back.
				retVal[1] = circleCoordsNew[1, 1];
				retVal[2] = circleCoordsNew[1, 2];
			} else if (totGlobalValues[count2, 0] == "2" || totGlobalValues[count2, 0] == "3") {
				int tries = 0;
				bool found = false;
				do {
					tries = tries + 1;
					// The second pass swaps between columns 1 and 2. coordsType is a by-value
					// parameter, so the swap stays local, but the flag set here is visible to
					// other code.
					if (tries > 1) {
						Common.Start.tempArcs_STEP.curProvokedInversion = true;
						if (coordsType == 1) {
							coordsType = 2;
						} else {
							coordsType = 1;
						}
					}
					// For type "3", column 2 is replaced by column 4. On a retry after that,
					// coordsType 4 takes the else branch above and becomes 1.
					if (totGlobalValues[count2, 0] == "3" && coordsType == 2) {
						coordsType = 4;
					}
					double[] lineCoords = new double[3];
					string[] splitStr = totGlobalValues[count2, coordsType].Split(new char[] { ',' });
					// Both coordinates are rounded to six decimals before the exact equality tests
					// against the centre below.
					lineCoords[1] = Math.Round(Common.Functions.convertToDouble(splitStr[0].Trim()), 6);
					lineCoords[2] = Math.Round(Common.Functions.convertToDouble(splitStr[1].Trim()), 6);
					bool checkFlag = false;
					// When the point shares the centre's x, it can only lie on the circle at
					// centre y minus or plus the radius. Example: centre (0,10), radius 5, point
					// (0,5) gives num 5, denum 5, sol 0, so it matches.
					if (circleCoords[1] == lineCoords[1]) {
						double sol = 0;
						double num = 0, denum = 0;
						if (circleCoords[2] > lineCoords[2]) {
							num = Math.Round(circleCoords[2] - circleCoords[3], 6);
							denum = lineCoords[2];
							sol = Math.Abs(num - denum);
							// The gap is divided by the larger value when that is nonzero, or else
							// by the point's coordinate when nonzero. A zero coordinate leaves the
							// absolute gap as the measure.
							if (num > denum && num != 0) {
								sol = sol / num;
							} else if (denum != 0) {
								sol = sol / denum;
							}
							sol = Math.Abs(sol);
							if (sol <= 0.0001) {
								checkFlag = true;
							}
						} else if (circleCoords[2] < lineCoords[2]) {
							num = Math.Round(circleCoords[2] + circleCoords[3], 6);
							denum = lineCoords[2];
							sol = Math.Abs(num - denum);
							if (num > denum && num != 0) {
								sol = sol / num;
							} else if (denum != 0) {
								sol = sol / denum;
							}
							sol = Math.Abs(sol);
							if (sol <= 0.0001) {
								checkFlag = true;
							}
						}
						if (checkFlag) {
							found = true;
							retVal[1] = Common.Functions.convertDoubleToString(lineCoords[1]);
							retVal[2] = Common.Functions.convertDoubleToString(lineCoords[2]);
						}
					} else if (circleCoords[2] == lineCoords[2]) {
						double sol = 0;
						double num = 0, denum = 0;
						if (circleCoords[1] > lineCoords[1]) {
							num = Math.Round(circleCoords[1] - circleCoords[3], 6);
							denum = lineCoords[1];
							sol = Math.Abs(num - denum);
							if (num > denum && num != 0) {
								sol = sol / num;
							} else if (denum != 0) {
								sol = sol / denum;
							}
							sol = Math.Abs(sol);
							if (sol <= 0.0001) {
								checkFlag = true;
							}
						} else if (circleCoords[1] < lineCoords[1]) {
							num = Math.Round(circleCoords[1] + circleCoords[3], 6);
							denum = lineCoords[1];
							sol = Math.Abs(num - denum);
							if (num > denum && num != 0) {
								sol = sol / num;
							} else if (denum != 0) {
								sol = sol / denum;
							}
							sol = Math.Abs(sol);
							if (sol <= 0.0001) {
								checkFlag = true;
							}
						}
						if (checkFlag) {
							retVal[1] = Common.Functions.convertDoubleToString(lineCoords[1]);
							retVal[2] = Common.Functions.convertDoubleToString(lineCoords[2]);
							found = true;
						}
					} else {
						double differenceY;
						double differenceX;
						double angle = 0;
						differenceY = Math.Abs(circleCoords[2] - lineCoords[2]);
						differenceX = Math.Abs(circleCoords[1] - lineCoords[1]);
						// dx is nonzero here because equal x was handled above. The angle lies in
						// the first quadrant, so the candidates are the centre plus or minus r·cos
						// and r·sin. Example: centre (0,0), radius 5, point (3,4) gives cos 0.6
						// and sin 0.8, so outerMaxX is 3 and outerMaxY is 4; both gaps are 0, so
						// it matches.
						angle = Math.Abs(Math.Atan(differenceY / differenceX));
						double outerMaxX;
						double outerMinX;
						double outerMaxY;
						double outerMinY;
						outerMaxX = Math.Round(circleCoords[1] + circleCoords[3] * Math.Cos(angle), 6);
						outerMinX = Math.Round(circleCoords[1] - circleCoords[3] * Math.Cos(angle), 6);
						outerMaxY = Math.Round(circleCoords[2] + circleCoords[3] * Math.Sin(angle), 6);
						outerMinY = Math.Round(circleCoords[2] - circleCoords[3] * Math.Sin(angle), 6);
						double solX1;
						double solX2;
						double solY1;
						double solY2;
						solX1 = Math.Abs(outerMaxX - lineCoords[1]);
						if (outerMaxX > lineCoords[1] && outerMaxX != 0) {
							solX1 = solX1 / outerMaxX;
						} else if (lineCoords[1] != 0) {
							solX1 = solX1 / lineCoords[1];
						}
						solX1 = Math.Abs(solX1);
						solX2 = Math.Abs(outerMinX - lineCoords[1]);
						if (outerMinX > lineCoords[1] && outerMinX != 0) {
							solX2 = solX2 / outerMinX;
						} else if (lineCoords[1] != 0) {
							solX2 = solX2 / lineCoords[1];
						}
						solX2 = Math.Abs(solX2);
						solY1 = Math.Abs(outerMaxY - lineCoords[2]);
						if (outerMaxY > lineCoords[2] && outerMaxY != 0) {
							solY1 = solY1 / outerMaxY;
						} else if (lineCoords[2] != 0) {
							solY1 = solY1 / lineCoords[2];
						}
						solY1 = Math.Abs(solY1);
						solY2 = Math.Abs(outerMinY - lineCoords[2]);
						if (outerMinY > lineCoords[2] && outerMinY != 0) {
							solY2 = solY2 / outerMinY;
						} else if (lineCoords[2] != 0) {
							solY2 = solY2 / lineCoords[2];
						}
						solY2 = Math.Abs(solY2);
						checkFlag = false;
						// Any x candidate within tolerance, together with any y candidate within
						// tolerance, is accepted.
						if ((solX1 <= 0.0001) || (solX2 <= 0.0001)) {
							if ((solY1 <= 0.0001) || (solY2 <= 0.0001)) {
								retVal[1] = Common.Functions.convertDoubleToString(lineCoords[1]);
								retVal[2] = Common.Functions.convertDoubleToString(lineCoords[2]);
								checkFlag = true;
							} 
						}
						if (checkFlag) {
							found = true;
							// Only this branch breaks out; the two aligned branches end the loop
							// through the found test in the loop condition.
							break;
						}
					}
				} while (tries < 2 && !found);
			}
			return retVal;
		}
	}
}
