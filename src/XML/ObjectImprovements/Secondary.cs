/*
 * Computes the coordinate extent of an arcs-bundle and the separation between pairs of circles,
 * arcs, straights and splines held as double arrays. maxMinArcsBundle walks one bundle entry of
 * Main.tempObject and feeds each sub-object into the static Max_Min accumulator.
 * distanceBetweenObjects1 picks one of four private distance routines by type. Those routines use
 * searchPerpendicularPoint to find a perpendicular foot that lies within a segment's extent,
 * angleInsideArc to test an arc's angular span and convertSplineToStraight to split a spline into
 * segments, falling back to end-point distances when no foot qualifies. Both maxMinArcsBundle and
 * searchPerpendicularPoint reset the shared Max_Min state.
 */
using System;
using XML.XMLObjects;
using Common.Calcs;
using Common;
using static Common.Variables;

namespace XML.ObjectImprovements {
	/// <summary>
	/// Object arrays are read from index 1 onward: circles and arcs hold centre x, y in [1], [2]
	/// and radius in [3]; straights hold two points in [1]..[4]; splines hold four points in
	/// [1]..[8] with ends at [1], [2] and [7], [8]. Point results from searchPerpendicularPoint use
	/// [1], [2] the same way.
	/// </summary>
	class Secondary {
		/// <summary>
		/// Returns the Max_Min extent array for the arcs-bundle at cur_tempVar, or null when that
		/// entry is any other type; because Max_Min is reset first, bounds a caller had gathered
		/// there are lost.
		/// </summary>
		public static double[] maxMinArcsBundle(int cur_tempVar) {
            if (Main.tempObject[cur_tempVar].objectType2 == XMLObjectType2.arcsbundle) {
				Max_Min.restart_max_min_attributes();
                // max sums the three sub-object counts; the do-while increments before reading, so
                // sub-objects are visited at indices 1 through max.
                int iii = 0; int max = Main.tempObject[cur_tempVar].arcSpline_count + Main.tempObject[cur_tempVar].arcCircle_count + Main.tempObject[cur_tempVar].arcStraight_count;
                do {
                    iii++;
                    double[] obj = ElementsInside.convertObjectToDoubleArray(cur_tempVar, iii);
                    // The type is element [1] of the pair returnTypeAndIndexObject1 yields, parsed
                    // back into XMLObjectType1; sub-objects of any other type add nothing to the
                    // bounds.
                    XMLObjectType1 obj_type = ElementsInside.convertStringToXMLObjectType1(ElementsInside.returnTypeAndIndexObject1(cur_tempVar, iii)[1]);
                    if (obj_type == XMLObjectType1.arc) {
                        // Arcs contribute the extent Cuts.maxMinArc computes for them rather than
                        // their raw coordinates.
                        double[] maxminarcs = Cuts.maxMinArc(obj);
                        Max_Min.UpdateMaxMin(maxminarcs);
                    } else if (obj_type == XMLObjectType1.straight) {
                        Max_Min.UpdateMaxMinWithCoords(obj);
                    } else if (obj_type == XMLObjectType1.spline) {
                        // A spline's extent is built from two straight-shaped arrays, points
                        // [1]..[4] and [5]..[8], so all four of its points enter the bounds.
                        double[] maxminspline1 = new double[5]; maxminspline1[1] = obj[1]; maxminspline1[2] = obj[2]; maxminspline1[3] = obj[3]; maxminspline1[4] = obj[4];
                        Max_Min.UpdateMaxMinWithCoords(maxminspline1);
                        double[] maxminspline2 = new double[5]; maxminspline2[1] = obj[5]; maxminspline2[2] = obj[6]; maxminspline2[3] = obj[7]; maxminspline2[4] = obj[8];
                        Max_Min.UpdateMaxMinWithCoords(maxminspline2);
                    }
                } while (iii < max);
				return Max_Min.returnMaxMinArray();
			}
			return null;
        }
        /// <summary>
        /// Dispatches on the two types: a pair of circles or arcs goes to
        /// distanceBetweenCirclesAndArcs, a circle with another kind goes to the circle routine, an
        /// arc with another kind goes to the arc routine, and two straights or splines are measured
        /// in both directions. A -1 from the circle/arc routine is returned unchanged.
        /// </summary>
        public static double distanceBetweenObjects1(XMLObjectType1 first_type_object1, double[] first_object1, XMLObjectType1 second_type_object1, double[] second_object1) {
            if (first_type_object1 == XMLObjectType1.circle || first_type_object1 == XMLObjectType1.arc) {
                if (second_type_object1 == XMLObjectType1.circle || second_type_object1 == XMLObjectType1.arc) {
                    // Operands are passed second-then-first, so when both are arcs the second
                    // object's angular span is the one checked.
                    return distanceBetweenCirclesAndArcs(second_type_object1, second_object1, first_type_object1, first_object1);
                }
            } 
            // Reached only when the two are not both circles or arcs, so the circle or arc found
            // here is paired with the other kind.
            if (first_type_object1 == XMLObjectType1.circle) {
                return distanceBetweenCircleAndStraightOrSpline(first_object1, second_type_object1, second_object1);
            } else if (second_type_object1 == XMLObjectType1.circle) {
                return distanceBetweenCircleAndStraightOrSpline(second_object1, first_type_object1, first_object1);
            } else if (first_type_object1 == XMLObjectType1.arc) {
                return distanceBetweenArcAndStraightOrSpline(first_object1, second_type_object1, second_object1);
            } else if (second_type_object1 == XMLObjectType1.arc) {
                return distanceBetweenArcAndStraightOrSpline(second_object1, first_type_object1, first_object1);
            } else {
                double distance1 = distanceBetweenStraightsSplines(first_type_object1, first_object1, second_type_object1, second_object1);
                double distance2 = distanceBetweenStraightsSplines(second_type_object1, second_object1, first_type_object1, first_object1);
                // distance1 is taken only when positive and strictly smaller: 2 and 5 give 2,
                // while 0 and 5 give 5.
                if (distance1 < distance2 && distance1 > 0) {
                    return distance1;
                } else {
                    return distance2;
                }
            }
        }
        /// <summary>
        /// Returns |radius - distance from centre to a found point|: the foot on the straight or on
        /// the spline's first segment, then for a spline its later segments, else the nearer end
        /// point. Example: radius 5 and a foot at (5,5) from centre (0,0) give |5 - 7.07| ≈ 2.07.
        /// </summary>
        private static double distanceBetweenCircleAndStraightOrSpline(double[] circle_object1, XMLObjectType1 second_type_object1, double[] second_object1) {
            double[] pp = searchPerpendicularPoint(second_object1, circle_object1[1], circle_object1[2]);
            if (pp != null) {
                return Math.Abs(circle_object1[3] - distanceBetweenPoints(circle_object1[1], circle_object1[2], pp[1], pp[2]));
            } else if (second_type_object1 == XMLObjectType1.spline) {
                // Segments 2 and 3 count only when angleInsideArc, given the spline's own array,
                // also holds for the foot.
                pp = searchPerpendicularPoint(convertSplineToStraight(second_object1, 2), circle_object1[1], circle_object1[2]);
                if (pp != null && angleInsideArc(second_object1, pp)) {
                    return Math.Abs(circle_object1[3] - distanceBetweenPoints(circle_object1[1], circle_object1[2], pp[1], pp[2]));
                }
                pp = searchPerpendicularPoint(convertSplineToStraight(second_object1, 3), circle_object1[1], circle_object1[2]);
                if (pp != null && angleInsideArc(second_object1, pp)) {
                    return Math.Abs(circle_object1[3] - distanceBetweenPoints(circle_object1[1], circle_object1[2], pp[1], pp[2]));
                }
                // No foot qualified: measure how far each spline end, [1], [2] and [7], [8], lies
                // from the circumference and take the smaller.
                double distance1 = Math.Abs(distanceBetweenPoints(circle_object1[1], circle_object1[2], second_object1[1], second_object1[2]) - circle_object1[3]);
                double distance2 = Math.Abs(distanceBetweenPoints(circle_object1[1], circle_object1[2], second_object1[7], second_object1[8]) - circle_object1[3]);
                return Math.Min(distance1, distance2);
            } else {
                // Straight fallback: the same end-point measure on [1], [2] and [3], [4].
                double distance1 = Math.Abs(distanceBetweenPoints(circle_object1[1], circle_object1[2], second_object1[1], second_object1[2]) - circle_object1[3]);
                double distance2 = Math.Abs(distanceBetweenPoints(circle_object1[1], circle_object1[2], second_object1[3], second_object1[4]) - circle_object1[3]);
                return Math.Min(distance1, distance2);
            }
        } //radius - distance
        /// <summary>
        /// Computes |rA - rB - d| with d the centre distance, where rA is the arc's radius when one
        /// object is an arc and the first argument's otherwise. An arc first requires the other
        /// object's centre within its angular span, else -1; unmatched types also give -1. Example:
        /// radii 5 and 2 with centres 1 apart give |5 - 2 - 1| = 2.
        /// </summary>
        private static double distanceBetweenCirclesAndArcs(XMLObjectType1 first_type_object1, double[] first_object1, XMLObjectType1 second_type_object1, double[] second_object1) {
            if (first_type_object1 == XMLObjectType1.arc) {
                // The other object's array is passed as the point, so only its centre [1], [2] is
                // tested; with two arcs only this arc's span is consulted.
                if (angleInsideArc(first_object1, second_object1)) {
                    return Math.Abs(first_object1[3] - second_object1[3] - distanceBetweenPoints(first_object1[1], first_object1[2], second_object1[1], second_object1[2]));
                } else {
                    return -1;
                }
            } else if (second_type_object1 == XMLObjectType1.arc) {
                if (angleInsideArc(second_object1, first_object1)) {
                    return Math.Abs(second_object1[3] - first_object1[3] - distanceBetweenPoints(first_object1[1], first_object1[2], second_object1[1], second_object1[2]));
                } else {
                    return -1;
                }
            } else if (second_type_object1 == XMLObjectType1.circle && first_type_object1 == XMLObjectType1.circle) {
                return Math.Abs(first_object1[3] - second_object1[3] - distanceBetweenPoints(first_object1[1], first_object1[2], second_object1[1], second_object1[2]));
            } else {
                return -1;
            }
        }
        /// <summary>
        /// Like the circle routine, but a foot on the straight or on the spline's first segment
        /// counts only inside the arc's angular span, and the fallback measures between points
        /// instead of against the radius.
        /// </summary>
        private static double distanceBetweenArcAndStraightOrSpline(double[] arc_object1, XMLObjectType1 second_type_object1, double[] second_object1) {
            double[] pp = searchPerpendicularPoint(second_object1, arc_object1[1], arc_object1[2]);
            if (pp != null && angleInsideArc(arc_object1, pp)) {
                return Math.Abs(arc_object1[3] - distanceBetweenPoints(arc_object1[1], arc_object1[2], pp[1], pp[2]));
            } else if (second_type_object1 == XMLObjectType1.spline) {
                pp = searchPerpendicularPoint(convertSplineToStraight(second_object1, 2), arc_object1[1], arc_object1[2]);
                // The span test on later spline segments takes the spline's array, as in the
                // circle routine.
                if (pp != null && angleInsideArc(second_object1, pp)) {
                    return Math.Abs(arc_object1[3] - distanceBetweenPoints(arc_object1[1], arc_object1[2], pp[1], pp[2]));
                }
                pp = searchPerpendicularPoint(convertSplineToStraight(second_object1, 3), arc_object1[1], arc_object1[2]);
                if (pp != null && angleInsideArc(second_object1, pp)) {
                    return Math.Abs(arc_object1[3] - distanceBetweenPoints(arc_object1[1], arc_object1[2], pp[1], pp[2]));
                }
                // arcInfo supplies two points at [1], [2] and [3], [4]; each is paired with both
                // spline ends and the least of the four distances is returned.
                double[] arci = Cuts.arcInfo(arc_object1);
                double distance1 = distanceBetweenPoints(arci[1], arci[2], second_object1[1], second_object1[2]);
                double distance2 = distanceBetweenPoints(arci[1], arci[2], second_object1[7], second_object1[8]);
                double distance3 = distanceBetweenPoints(arci[3], arci[4], second_object1[1], second_object1[2]);
                double distance4 = distanceBetweenPoints(arci[3], arci[4], second_object1[7], second_object1[8]);
                return Math.Min(distance1, Math.Min(distance2, Math.Min(distance3, distance4)));
            } else {
                // Straight fallback: the same four-way minimum against the straight's points [1],
                // [2] and [3], [4].
                double[] arci = Cuts.arcInfo(arc_object1);
                double distance1 = distanceBetweenPoints(arci[1], arci[2], second_object1[1], second_object1[2]);
                double distance2 = distanceBetweenPoints(arci[1], arci[2], second_object1[3], second_object1[4]);
                double distance3 = distanceBetweenPoints(arci[3], arci[4], second_object1[1], second_object1[2]);
                double distance4 = distanceBetweenPoints(arci[3], arci[4], second_object1[3], second_object1[4]);
                return Math.Min(distance1, Math.Min(distance2, Math.Min(distance3, distance4)));
            }
        }
        /// <summary>
        /// Projects points of the second object onto the first and returns the distance from the
        /// first point whose foot lands within the extent, trying the second's [1], [2] then [3],
        /// [4] against the first's points [1]..[4]. The result depends on argument order, which is
        /// why distanceBetweenObjects1 calls it both ways.
        /// </summary>
        private static double distanceBetweenStraightsSplines(XMLObjectType1 first_type_object1, double[] first_object1, XMLObjectType1 second_type_object1, double[] second_object1) {
            double[] pp1 = searchPerpendicularPoint(first_object1, second_object1[1], second_object1[2]);
            double[] pp2 = searchPerpendicularPoint(first_object1, second_object1[3], second_object1[4]);
            if (pp1 != null) {
                return distanceBetweenPoints(pp1[1], pp1[2], second_object1[1], second_object1[2]);
            } else if (pp2 != null) {
                return distanceBetweenPoints(pp2[1], pp2[2], second_object1[3], second_object1[4]);
            } else if (second_type_object1 == XMLObjectType1.spline && first_type_object1 != XMLObjectType1.spline) {
                pp1 = searchPerpendicularPoint(first_object1, second_object1[5], second_object1[6]);
                pp2 = searchPerpendicularPoint(first_object1, second_object1[7], second_object1[8]);
                if (pp1 != null) {
                    return distanceBetweenPoints(pp1[1], pp1[2], second_object1[5], second_object1[6]);
                } else if (pp2 != null) {
                    return distanceBetweenPoints(pp2[1], pp2[2], second_object1[7], second_object1[8]);
                }
                double distance1 = distanceBetweenPoints(first_object1[1], first_object1[2], second_object1[1], second_object1[2]);
                double distance2 = distanceBetweenPoints(first_object1[1], first_object1[2], second_object1[7], second_object1[8]);
                double distance3 = distanceBetweenPoints(first_object1[3], first_object1[4], second_object1[1], second_object1[2]);
                double distance4 = distanceBetweenPoints(first_object1[3], first_object1[4], second_object1[7], second_object1[8]);
                return Math.Min(distance1, Math.Min(distance2, Math.Min(distance3, distance4)));
            } else {
                // The spline's first segment was already tried above, so the loop passes i + 1,
                // giving segments 2 and 3.
                if (first_type_object1 == XMLObjectType1.spline) {
                    for (int i = 1; i < 3; i++) {
                        pp1 = searchPerpendicularPoint(convertSplineToStraight(first_object1, i + 1), second_object1[1], second_object1[2]);
                        pp2 = searchPerpendicularPoint(convertSplineToStraight(first_object1, i + 1), second_object1[3], second_object1[4]);
                        if (pp1 != null) {
                            return distanceBetweenPoints(pp1[1], pp1[2], second_object1[1], second_object1[2]);
                        } else if (pp2 != null) {
                            return distanceBetweenPoints(pp2[1], pp2[2], second_object1[3], second_object1[4]);
                        }
                        if (second_type_object1 == XMLObjectType1.spline) {
                            pp1 = searchPerpendicularPoint(convertSplineToStraight(first_object1, i + 1), second_object1[5], second_object1[6]);
                            pp2 = searchPerpendicularPoint(convertSplineToStraight(first_object1, i + 1), second_object1[7], second_object1[8]);
                            if (pp1 != null) {
                                return distanceBetweenPoints(pp1[1], pp1[2], second_object1[5], second_object1[6]);
                            } else if (pp2 != null) {
                                return distanceBetweenPoints(pp2[1], pp2[2], second_object1[7], second_object1[8]);
                            }
                        }
                    }
                    // No foot on any segment: take the least distance between the spline's ends
                    // [1], [2] and [7], [8] and two points of the second object.
                    if (second_type_object1 == XMLObjectType1.spline) {
                        double distance1 = distanceBetweenPoints(first_object1[1], first_object1[2], second_object1[1], second_object1[2]);
                        double distance2 = distanceBetweenPoints(first_object1[1], first_object1[2], second_object1[3], second_object1[4]);
                        double distance3 = distanceBetweenPoints(first_object1[7], first_object1[8], second_object1[1], second_object1[2]);
                        double distance4 = distanceBetweenPoints(first_object1[7], first_object1[8], second_object1[3], second_object1[4]);
                        return Math.Min(distance1, Math.Min(distance2, Math.Min(distance3, distance4)));
                    } else {
                        double distance1 = distanceBetweenPoints(first_object1[1], first_object1[2], second_object1[1], second_object1[2]);
                        double distance2 = distanceBetweenPoints(first_object1[1], first_object1[2], second_object1[7], second_object1[8]);
                        double distance3 = distanceBetweenPoints(first_object1[7], first_object1[8], second_object1[1], second_object1[2]);
                        double distance4 = distanceBetweenPoints(first_object1[7], first_object1[8], second_object1[7], second_object1[8]);
                        return Math.Min(distance1, Math.Min(distance2, Math.Min(distance3, distance4)));
                    }
                } else {
                    // Two straights with no qualifying foot: least of the four end-to-end
                    // distances.
                    double distance1 = distanceBetweenPoints(first_object1[1], first_object1[2], second_object1[1], second_object1[2]);
                    double distance2 = distanceBetweenPoints(first_object1[1], first_object1[2], second_object1[3], second_object1[4]);
                    double distance3 = distanceBetweenPoints(first_object1[3], first_object1[4], second_object1[1], second_object1[2]);
                    double distance4 = distanceBetweenPoints(first_object1[3], first_object1[4], second_object1[3], second_object1[4]);
                    return Math.Min(distance1, Math.Min(distance2, Math.Min(distance3, distance4)));
                }
            }
        }
        /// <summary>
        /// Euclidean distance; (0,0) to (3,4) gives 5.
        /// </summary>
        private static double distanceBetweenPoints(double x1, double y1, double x2, double y2) {
            return Math.Sqrt(Math.Pow(x1 - x2, 2) + Math.Pow(y1 - y2, 2));
        }
        /// <summary>
        /// Distance from (x1, y1) to the line Ax + By + C = 0; A = 0, B = 1, C = -2 and point (3,5)
        /// give |5 - 2| / 1 = 3.
        /// </summary>
        private static double distanceBetweenLineAndPoint(double A, double B, double C, double x1, double y1) {
            return Math.Abs(A * x1 + B * y1 + C) / Math.Sqrt(A * A + B * B);
        }
        /// <summary>
        /// Copies one spline segment into a straight-shaped array: index 1 takes [1]..[4], index 2
        /// takes [3]..[6], and any other index takes [5]..[8], so consecutive segments share an end
        /// point; slot 0 stays 0.
        /// </summary>
        public static double[] convertSplineToStraight(double[] spline, int index) {
            double[] newObj;
            if (index == 1) {
                newObj = new double[5]; newObj[1] = spline[1]; newObj[2] = spline[2]; newObj[3] = spline[3]; newObj[4] = spline[4];
                return newObj;
            } else if (index == 2) {
                newObj = new double[5]; newObj[1] = spline[3]; newObj[2] = spline[4]; newObj[3] = spline[5]; newObj[4] = spline[6];
                return newObj;
            } else {
                newObj = new double[5]; newObj[1] = spline[5]; newObj[2] = spline[6]; newObj[3] = spline[7]; newObj[4] = spline[8];
                return newObj;
            }
        }
        /// <summary>
        /// Converts the point's direction from the arc centre to degrees and compares it with the
        /// start and end angles arcInfo returns at [5] and [6], with [0] == 1 flipping the
        /// direction of travel. Bounds are exclusive, so a point exactly on either angle, or any
        /// point when both angles are equal, gives false.
        /// </summary>
        public static Boolean angleInsideArc(double[] arc, double[] point) {
            double angle_point;
            angle_point = Math.Atan2((point[2] - arc[2]), (point[1] - arc[1])) * 180.0 / Math.PI;
            // Atan2 yields -180..180 degrees; folding negatives keeps the angle in [0, 360), so
            // -90 becomes 270.
            if (angle_point < 0) {
                angle_point = 360 + angle_point;
            }
            double[] arc1 = Cuts.arcInfo(arc);
            var angle_init = arc1[5];
            var angle_final = arc1[6];
            bool arc_rotation = false;
            if (arc1[0] == 1) {
                arc_rotation = true;
            }
            if (arc_rotation == false) {
                if (angle_init < angle_final && angle_init < angle_point && angle_point < angle_final) {
                    return true;
                }
                // Span wrapping through 0: start 300, end 30 accepts a point at 10 because 30 >
                // 10.
                if (angle_init > angle_final && (angle_point > angle_init || angle_final > angle_point)) {
                    return true;
                }
            } else {
                // With the flag set the span runs downward, so start 200, end 100 accepts 150.
                if (angle_init > angle_final && angle_init > angle_point && angle_point > angle_final) {
                    return true;
                }
                // Flagged wrapping case: start 30, end 300 accepts 10 or 320 but not 100.
                if (angle_init < angle_final && (angle_init > angle_point || angle_point > angle_final)) {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Finds the foot of the perpendicular from (p1, p2) to the line through straight's first
        /// point with the slope Cuts.lineSlope gives, returning it as [1], [2] only inside the
        /// straight's extent, else null. It resets and refills Max_Min, so it must not run while
        /// other bounds are being collected there.
        /// </summary>
        private static double[] searchPerpendicularPoint(double[] straight, double p1, double p2) {
            double slope = Cuts.lineSlope(straight);
            double slope2 = -1 / slope;
            double point1 = 0;
            double point2 = 0;
            // -1111 from either slope selects a special case; otherwise m(x - x1) + y1 = m2(x -
            // p1) + p2 is solved as x = -a1 / b1. Example: straight (0,0)-(4,4) with slope 1 and
            // point (4,0) give a1 = -4, b1 = 2, so the foot is (2,2).
            if (slope != -1111 && slope2 != -1111)
            {
                double b1 = slope - slope2;
                double a1 = -(slope * straight[1]) + straight[2] + slope2 * p1 - p2;
                point1 = -a1 / b1;
                point2 = (slope * (point1 - straight[1]) + straight[2]);
            } else if (slope2 == -1111) {
                // Here x is taken from p1 and y from the straight's own line.
                point1 = p1;
                point2 = (slope * (point1 - straight[1]) + straight[2]);
            } else {
                // Here x is the straight's first x and y comes from the perpendicular through (p1,
                // p2).
                point1 = straight[1];
                point2 = slope2 * (point1 - p1) + p2;
            }
            Max_Min.restart_max_min_attributes();
            Max_Min.UpdateMaxMinWithCoords(straight);
            double[] straight_max_min = Max_Min.returnMaxMinArray();
            // Bounds [1], [2] bracket x and [3], [4] bracket y; each side also passes when
            // comparingSimilarVals with 0.99 reports the values as close.
            if ((straight_max_min[1] < point1 || (Common.Functions.comparingSimilarVals(straight_max_min[1], point1, 0.99))) &&
                (straight_max_min[2] > point1 || (Common.Functions.comparingSimilarVals(straight_max_min[2], point1, 0.99))) &&
                (straight_max_min[3] <= point2 || (Common.Functions.comparingSimilarVals(straight_max_min[3], point2, 0.99))) &&
                (straight_max_min[4] > point2 || (Common.Functions.comparingSimilarVals(straight_max_min[4], point2, 0.99)))) {
                double[] pp = new double[3]; pp[1] = point1; pp[2] = point2;
                return pp;
            } else {
                return null;
            }
        }
        /// <summary>
        /// Strict test: values exactly distance apart give false, as 1.0 and 1.5 do with distance
        /// 0.5.
        /// </summary>
        public static Boolean comparingSimilarValsByDistance(double val1, double val2, double distance) {
            return (Math.Abs(val1 - val2) < distance);
        }
    }
}
