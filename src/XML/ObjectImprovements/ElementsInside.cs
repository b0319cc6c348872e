/*
 * Classifies how one shape in XMLObjects.Main.tempObject relates to another: duplicated, cut, too
 * close, outside or inside. Main_Method compares the whole shapes first. It then tests each
 * element of the inner candidate against every element of the outer one, casting four
 * axis-parallel rays from a test point, and treats an even crossing count on any ray as outside.
 * Finally it retries unsettled results with circle or bounding-box surround checks. Helpers read a
 * shape's elements through one 1-based running index across its arcs, straights and splines.
 * Bounding boxes come from the static Common.Max_Min accumulator, which each user restarts, so
 * those calls must not interleave.
 */
using System;
using System.Linq;
using static Common.Variables;

namespace XML.ObjectImprovements
{
    /// <summary>
    /// Holds only static methods and no fields; every method addresses shapes by their index into
    /// XMLObjects.Main.tempObject.
    /// </summary>
    class ElementsInside
    {
        /// <summary>
        /// Main method (both objects are similar without holes)
        /// </summary>
        /// <param name="first_object_tempVar">global variable</param>
        /// <param name="second_object_tempVar">global variable</param>
        /// <param name="min_distance_allowed">min distance</param>
        public static StoredInfo Main_Method(int first_object_tempVar,
            int second_object_tempVar, double min_distance_allowed)
        {
            // Any exception in the checks below is caught at the end, reported through
            // errorManagement and turned into a fresh result whose status is notInfo.
            try
            {
                // stored_info1 collects the outcome; its info status is compared with notInfo
                // further down to tell whether any test has already settled the result.
                StoredInfo stored_info1 = new StoredInfo();
                // Duplicate shapes skip the containment tests entirely, but the surround fallback
                // further down still runs for them and can replace the duplicated status with
                // inside.
                if (!duplicateObjects2(first_object_tempVar, second_object_tempVar))
                {
                    // flag_to_end is set together with every status written in this branch, so a
                    // cleared flag at the end means no test rejected containment.
                    bool flag_to_end = false;
                    // Boxes use the layout {0, minX, maxX, minY, maxY}, as maxMinCircle shows; the
                    // first index is the candidate outer shape and the second the candidate inner
                    // shape, since rays start from the second shape's elements.
                    double[] maxminObject2global = returnMaxMinObject2(first_object_tempVar);
                    double[] maxminObject2ins = returnMaxMinObject2(second_object_tempVar);

                    // A shape kind with no box builder returns notInfo immediately, so the
                    // surround fallback below is never tried for it.
                    if (maxminObject2global == null || maxminObject2ins == null)
                    {
                        stored_info1.info = StoredInfo.status_info.notInfo;
                        return stored_info1;
                    }
                    //global defintion for method "Main_Method"
                    double min_distance = -1111;

                    // Until a positive element distance is measured, min_distance holds the
                    // sentinel -1111. first_object_ and second_object_ are copies of the
                    // arguments, which the loops use to read elements and which decide the slot
                    // order of a recorded element pair.
                    int first_object_ = first_object_tempVar;
                    // Element counts bound the do-while loops below; a do-while still runs once
                    // with index 1 when a count is 0.
                    int first_object_count = returnNumberObjects1(first_object_tempVar);

                    int second_object_ = second_object_tempVar;
                    int second_object_count = returnNumberObjects1(second_object_tempVar);

                    // If the inner candidate's box is strictly wider and strictly taller than the
                    // outer box, it cannot fit, so notInside is set without looking at elements.
                    // Example: outer box 10 by 8 and inner 12 by 9 gives notInside, while inner 12
                    // by 6 goes on to the element tests.
                    if (Math.Abs(maxminObject2ins[2] - maxminObject2ins[1]) > Math.Abs(maxminObject2global[2] - maxminObject2global[1]) &&
                        Math.Abs(maxminObject2ins[4] - maxminObject2ins[3]) > Math.Abs(maxminObject2global[4] - maxminObject2global[3]))
                    {
                        stored_info1.info = StoredInfo.status_info.notInside;
                        flag_to_end = true;
                    }

                    if (!flag_to_end)
                    {
                        int index_object1 = 0;

                        // Outer loop over the second shape's elements, running index 1 up to
                        // second_object_count.
                        do
                        {
                            index_object1++;

                            // count holds crossing counters for the four rays from this element's
                            // test point in entries 1 to 4 (toward smaller x, larger x, smaller y,
                            // larger y), with entry 0 unused. It is fresh for each inner element
                            // and accumulates across all outer elements.
                            int[] count = new int[5];
                            double[] object1 = convertObjectToDoubleArray(second_object_, index_object1);

                            // Entry 1 of type_index_object1 is the element kind name and entry 2
                            // its index within that kind, which is parsed as an int only if a
                            // distance violation is recorded.
                            string[] type_index_object1 = returnTypeAndIndexObject1(second_object_, index_object1);
                            int index_object2 = 0;

                            // An inner element that cannot be read as numbers is skipped, so it
                            // adds neither crossings nor distances.
                            if (object1 != null)
                            {
                                // The ray origin is entries 1 and 2 of test_arc_object1 below. For
                                // an arc that is arcInfo's first point, for a circle its leftmost
                                // point (x - r, y), and for a straight or spline its first stored
                                // point. Example: circle {0, 5, 3, 2} gives origin (3, 3).
                                XMLObjectType1 type_object1 = convertStringToXMLObjectType1(
                                    type_index_object1[1]);

                                //Testando o caso de arco passar da metade do circulo! 
                                double[] test_arc_object1 = (type_object1 == XMLObjectType1.arc) ?
                                    Common.Calcs.Cuts.arcInfo(object1) : ((type_object1 == XMLObjectType1.circle) ?
                                    new double[3] { 0, object1[1] - object1[3], object1[2] } : object1);

                                // Inner loop over every element of the first shape, compared with
                                // the current inner element.
                                do
                                {
                                    index_object2++;

                                    double[] object2 = convertObjectToDoubleArray(first_object_, index_object2);
                                    string[] type_index_object2 = returnTypeAndIndexObject1(first_object_, index_object2);

                                    XMLObjectType1 type_object2 = convertStringToXMLObjectType1(
                                        type_index_object2[1]);

                                    // An intersection reported by cutMethod ends all checking with
                                    // status cut; this break leaves the inner loop and the check
                                    // after it leaves the outer loop.
                                    if (object2 != null && Common.Calcs.Cuts.cutMethod(type_object2, object2, type_object1, object1))
                                    {
                                        stored_info1.info = StoredInfo.status_info.cut;
                                        flag_to_end = true;

                                        break;
                                    }

                                    // auxMethod adds this outer element's ray crossings into count
                                    // in place and returns that same array, or returns null when
                                    // none of the four rays touched the element.
                                    int[] new_count_array = auxMethod(test_arc_object1, object2, count, type_object2);
                                    if (new_count_array != null)
                                    {
                                        count = new_count_array;
                                        // Distances are measured only for outer elements hit by at
                                        // least one ray, so min_distance is the smallest positive
                                        // distance among those pairs, kept across all inner
                                        // elements.
                                        double new_distance = Secondary.distanceBetweenObjects1(type_object1, object1, type_object2, object2);
                                        // The -1111 sentinel means nothing has been measured yet;
                                        // a distance of 0 or less is never taken as the minimum.
                                        if ((min_distance == -1111 || min_distance > new_distance) && new_distance > 0)
                                        {
                                            min_distance = new_distance;
                                            // Once the running minimum drops below
                                            // min_distance_allowed, notDistanceAllowed is final:
                                            // both element kinds and their per-kind indices are
                                            // recorded and both loops stop.
                                            if (min_distance < min_distance_allowed)
                                            {
                                                stored_info1.info = StoredInfo.status_info.notDistanceAllowed;

                                                // This branch stores the outer shape's element kind
                                                // and index in slot 1 and the inner shape's in slot
                                                // 2; the else branch writes them into the opposite
                                                // slots.
                                                if (first_object_tempVar == first_object_)
                                                {
                                                    stored_info1.type_object1[1, 1] = type_object2;
                                                    stored_info1.type_object1[1, 2] = type_object1;
                                                    // int.Parse reads the per-kind index that
                                                    // returnTypeAndIndexObject1 formats from an int, so
                                                    // it holds a plain integer string whenever that
                                                    // result is non-null.
                                                    stored_info1.not_distance_allowed_info[1] = int.Parse(type_index_object2[2]);
                                                    stored_info1.not_distance_allowed_info[2] = int.Parse(type_index_object1[2]);
                                                }
                                                else
                                                {
                                                    stored_info1.type_object1[1, 2] = type_object2;
                                                    stored_info1.type_object1[1, 1] = type_object1;
                                                    stored_info1.not_distance_allowed_info[2] = int.Parse(type_index_object2[2]);
                                                    stored_info1.not_distance_allowed_info[1] = int.Parse(type_index_object1[2]);
                                                }

                                                // The recorded min_distance is the first running
                                                // minimum that fell below the allowed limit.
                                                stored_info1.min_distance = min_distance;
                                                stored_info1.info = StoredInfo.status_info.notDistanceAllowed;
                                                flag_to_end = true;

                                                break;
                                            }
                                        }
                                    }
                                }
                                while (index_object2 < first_object_count);

                                // Carries a cut or distance stop from the inner loop out of the
                                // outer loop.
                                if (flag_to_end)
                                {
                                    break;
                                }

                                // Even-odd rule: a point inside a closed boundary crosses it an
                                // odd number of times along any ray, so an even total on any ray,
                                // zero included, marks the inner shape as outside. Example: counts
                                // {_, 1, 3, 1, 1} pass, while {_, 1, 2, 1, 1} give notInside.
                                if (count[1] % 2 == 0 || count[2] % 2 == 0
                                    || count[3] % 2 == 0 || count[4] % 2 == 0)
                                {
                                    stored_info1.info = StoredInfo.status_info.notInside;
                                    flag_to_end = true;
                                    break;
                                }
                            }
                        }
                        while (index_object1 < second_object_count);
                    }
                    // Reaching here with no status and no stop means every readable inner element
                    // passed all four ray tests. min_distance can still be -1111 when no positive
                    // distance was measured.
                    if (stored_info1.info == StoredInfo.status_info.notInfo && !flag_to_end)
                    {
                        stored_info1.info = StoredInfo.status_info.inside;
                        stored_info1.min_distance = min_distance;
                        // isContained compares first_object_ with the argument it was copied from.
                        stored_info1.isContained = (first_object_tempVar == first_object_);
                    }
                }
                else//Duplicated objects
                {
                    // Duplicates are reported with no distance or element data.
                    stored_info1.info = StoredInfo.status_info.duplicated;
                }


                //Este metodo, em caso de incerteza sobre se um objeto esta dentro de outro
                //conta os segmentos de cada objeto a partir de uma coordenada, e assim, define a fronteira 
                //de um elemento a partir de outro. Isso é importante pois, dependendo da imagem, nao foi possivel
                //definir o contorno de um elemento atraves do metodo acima! Por isso, a criacao desse!
                //A utilizacao desse metodo, localiza-se fora desse condicional para englobar os dois casos considerados
                //de incerteza,
                //os quais sao os elementos ESTAO fora da fronteira, mas podem estar contidos na fronteira de outro.

                if ((stored_info1.info != StoredInfo.status_info.inside) || (stored_info1.info == StoredInfo.status_info.inside
                    && !stored_info1.isContained))
                {
                    // This fallback runs for every outcome except inside with isContained set,
                    // including duplicated, cut and notDistanceAllowed, and it can only change the
                    // result to inside with isContained true. temp_global_count is the larger of
                    // the two shape indices, and one more than it is passed to
                    // checkItemSurrounded_Item.
                    int temp_global_count = first_object_tempVar;
                    if (second_object_tempVar > temp_global_count) temp_global_count = second_object_tempVar;

                    // Kinds here are looked up through globalIndex in curFile_XML.objectType2, not
                    // from the objectType2 field of the tempObject entry used everywhere else in
                    // this class.
                    XMLObjectType2 type_global_object = XMLObjects.Main.curFile_XML.objectType2[XMLObjects.Main.tempObject[first_object_tempVar].globalIndex];
                    XMLObjectType2 type_second_object = XMLObjects.Main.curFile_XML.objectType2[XMLObjects.Main.tempObject[second_object_tempVar].globalIndex];

                    // Two circles are compared from centre and radius, packed in the {0, x, y, r}
                    // layout that maxMinCircle also expects, with the second shape's circle passed
                    // first.
                    if (type_global_object == XMLObjectType2.circle && type_second_object == XMLObjectType2.circle)
                    {
                        double[] new_circle = new double[4] { 0, XMLObjects.Main.tempObject[second_object_tempVar].coords[1],
                            XMLObjects.Main.tempObject[second_object_tempVar].coords[2], XMLObjects.Main.tempObject[second_object_tempVar].coords[3] };

                        double[] global_circle = new double[4] { 0, XMLObjects.Main.tempObject[first_object_tempVar].coords[1],
                            XMLObjects.Main.tempObject[first_object_tempVar].coords[2], XMLObjects.Main.tempObject[first_object_tempVar].coords[3] };

                        if (Functions.checkCircleSurrounded_CIRCLE(new_circle, global_circle, false))
                        {
                            stored_info1.info = StoredInfo.status_info.inside;
                            stored_info1.isContained = true;
                        }
                    }
                    else if (Functions.checkItemSurrounded_Item(XMLObjects.Main.tempObject[second_object_tempVar].maxMin,
                        XMLObjects.Main.tempObject[first_object_tempVar].maxMin, true, null, null, (temp_global_count + 1)))
                    {
                        // For any other pair of kinds, the second shape's stored maxMin box was
                        // checked against the first shape's box, and success marks the second
                        // shape as contained.
                        stored_info1.info = StoredInfo.status_info.inside;
                        stored_info1.isContained = true;
                    }
                }


                return stored_info1;
            }
            catch
            {
                // The caller receives notInfo; the reported message names the file held in
                // Common.Start.curFile_Global.
                Common.Functions.errorManagement("There was an error in Main_Method of ObjectImprovements_ElementsInside "
                    + Common.Start.curFile_Global.fileName, "", 3000, true, true);

                StoredInfo stored = new StoredInfo();
                stored.info = StoredInfo.status_info.notInfo;
                return stored;
            }
        }

        /// <summary>
        /// The return values is vector of 3 elements.
        /// The first element must ignored. 
        /// The second element is the type of object, a string
        /// The last element is the index of "type" in the tempObject!
        /// </summary>
        public static string[] returnTypeAndIndexObject1(int object2_tempVar,
            int index_object1)
        {
            // Entry 0 stays null. The running index counts an arc bundle's arcs, then its
            // straights, then its splines, and a straights bundle's straights, then its splines; a
            // polygon has only straights and a circle is one element. Example: 2 arcs, 3 straights
            // and some splines make index 4 {null, "straight", "2"} and index 6 {null, "spline",
            // "1"}.
            string[] return_value = new string[3];
            if (XMLObjects.Main.tempObject[object2_tempVar].objectType2 == XMLObjectType2.circle)
            {
                // Formatting an XMLObjectType1 value yields its member name, which
                // convertStringToXMLObjectType1 maps back by a case-insensitive match.
                return_value[1] = string.Format("{0}", XMLObjectType1.circle);// circle;
                // A circle is always element 1, whatever index was asked for.
                return_value[2] = string.Format("{0}", 1);
                return return_value;
            }
            if (XMLObjects.Main.tempObject[object2_tempVar].objectType2 == XMLObjectType2.arcsbundle)
            {
                //circle
                if (index_object1 <= XMLObjects.Main.tempObject[object2_tempVar].arcCircle_count)
                {
                    return_value[1] = string.Format("{0}", XMLObjectType1.arc);// arc;
                    return_value[2] = string.Format("{0}", (index_object1));
                    return return_value;
                }
                int temp = index_object1 - XMLObjects.Main.tempObject[object2_tempVar].arcCircle_count;
                //straight
                if (temp <= XMLObjects.Main.tempObject[object2_tempVar].arcStraight_count)
                {
                    return_value[1] = string.Format("{0}", XMLObjectType1.straight);//straight;
                    return_value[2] = string.Format("{0}", (temp));
                    return return_value;
                }
                //spline
                temp -= XMLObjects.Main.tempObject[object2_tempVar].arcStraight_count;
                if (temp <= XMLObjects.Main.tempObject[object2_tempVar].arcSpline_count)
                {
                    return_value[1] = string.Format("{0}", XMLObjectType1.spline);//spline;
                    return_value[2] = string.Format("{0}", (temp));
                    return return_value;
                }
            }
            if (XMLObjects.Main.tempObject[object2_tempVar].objectType2 == XMLObjectType2.polygon)
            {
                return_value[1] = string.Format("{0}", XMLObjectType1.straight);//string type = straight
                return_value[2] = string.Format("{0}", index_object1);
                return return_value;
            }
            if (XMLObjects.Main.tempObject[object2_tempVar].objectType2 == XMLObjectType2.straightsbundle)
            {
                //straights
                if (index_object1 <= XMLObjects.Main.tempObject[object2_tempVar].straightsCount)
                {
                    return_value[1] = string.Format("{0}", XMLObjectType1.straight);//string type = straight
                    return_value[2] = string.Format("{0}", (index_object1));
                    return return_value;
                }
                int temp = index_object1 - XMLObjects.Main.tempObject[object2_tempVar].straightsCount;
                //splines
                if (temp <= XMLObjects.Main.tempObject[object2_tempVar].splinesCount)
                {
                    return_value[1] = string.Format("{0}", XMLObjectType1.spline);
                    return_value[2] = string.Format("{0}", (temp));
                    return return_value;
                }
            }
            // Reached for an index past the last element or for a kind not handled above;
            // duplicateObjects2 treats this null as an element to skip.
            return null;
        }

        /// <summary>
        /// Builds the box of a shape's straights by feeding each readable straight's endpoints into
        /// the shared Common.Max_Min accumulator, which is restarted first so no earlier box leaks
        /// in. The loop visits indices 1 to straightsCount and always runs at least once.
        /// </summary>
        private static double[] maxMinPolygon(int object2_tempVar)
        {
            int index_loop = 0;
            Common.Max_Min.restart_max_min_attributes();
            do
            {
                index_loop++;
                double[] object1 = convertObjectToDoubleArray(object2_tempVar, index_loop);
                if (object1 != null) Common.Max_Min.UpdateMaxMinWithCoords(object1);
            }
            while (index_loop < XMLObjects.Main.tempObject[object2_tempVar].straightsCount);
            return Common.Max_Min.returnMaxMinArray();
        }

        /// <summary>
        /// Widens the straights' box with points computed from each spline. The polygon result is
        /// fed back into the restarted accumulator before any spline point is added, so the final
        /// box covers both parts.
        /// </summary>
        private static double[] maxMinStraightsBundle(int object2_tempVar)
        {
            double[] return_value = maxMinPolygon(object2_tempVar);
            Common.Max_Min.restart_max_min_attributes();
            Common.Max_Min.UpdateMaxMin(return_value);

            if (XMLObjects.Main.tempObject[object2_tempVar].splinesCount > 0)
            {
                int index_loop = 0;
                // The spline helper is set to produce four points, and rows 1 to 4 of each buffer
                // are read below.
                Common.Calcs.Splines.setNumberOfPoints(4);
                do
                {
                    index_loop++;
                    // Splines follow the straights in the running index, so spline n is element
                    // straightsCount + n.
                    double[] object1 = convertObjectToDoubleArray(object2_tempVar,
                        XMLObjects.Main.tempObject[object2_tempVar].straightsCount + index_loop);
                    if (object1 != null)
                    {
                        double[,] Spline_buffer = Common.Calcs.Splines.ComputeBezier_points(object1);
                        if (Spline_buffer != null)
                        {
                            // Each pair of buffer rows is packed into the {0, x1, y1, x2, y2}
                            // layout that UpdateMaxMinWithCoords takes for straights.
                            double[] return_value1 = new double[5] { 0, Spline_buffer[1, 1], Spline_buffer[1, 2],
                            Spline_buffer[2, 1], Spline_buffer[2, 2] };
                            Common.Max_Min.UpdateMaxMinWithCoords(return_value1);

                            double[] return_value2 = new double[5] { 0, Spline_buffer[3, 1], Spline_buffer[3, 2],
                            Spline_buffer[4, 1], Spline_buffer[4, 2] };
                            Common.Max_Min.UpdateMaxMinWithCoords(return_value2);
                        }
                    }
                }
                while (index_loop < XMLObjects.Main.tempObject[object2_tempVar].splinePoints);
            }
            return Common.Max_Min.returnMaxMinArray();
        }

        /// <summary>
        /// Returns one element as a 1-based double array with entry 0 unused. Arcs copy five
        /// numbers from arcCircle_vals, straights parse two "x,y" strings into {0, x1, y1, x2, y2},
        /// and splines parse four "x,y" strings into entries 1 to 8. A missing string, a string
        /// without a comma, or an index past the last element gives null, and so does an exception
        /// after it is reported.
        /// </summary>
        public static double[] convertObjectToDoubleArray(int Object2_tempVar,
            int index_object1)
        {
            try
            {
                // Ten slots cover the largest layout, a spline's eight coordinates in entries 1 to
                // 8.
                double[] vals = new double[10];
                if (XMLObjects.Main.tempObject[Object2_tempVar].objectType2 == XMLObjectType2.circle)
                {
                    // A circle returns its own coords array rather than a copy, so changes by a
                    // caller would alter the stored circle; index_object1 is ignored here.
                    return XMLObjects.Main.tempObject[Object2_tempVar].coords;
                }
                if (XMLObjects.Main.tempObject[Object2_tempVar].objectType2 == XMLObjectType2.arcsbundle)
                {
                    //index_object1 used for three aspects. The index of circle, "straight" and spline
                    //if index_object1 <= circleTotal=> arc type
                    if (index_object1 <= XMLObjects.Main.tempObject[Object2_tempVar].arcCircle_count
                        && XMLObjects.Main.tempObject[Object2_tempVar].arcCircle_count > 0)
                    {
                        // Arc rows are copied as numbers into entries 1 to 5;
                        // Common.Calcs.Cuts.arcInfo and maxMinArc read them later.
                        vals[1] = XMLObjects.Main.tempObject[Object2_tempVar].arcCircle_vals[index_object1, 1];
                        vals[2] = XMLObjects.Main.tempObject[Object2_tempVar].arcCircle_vals[index_object1, 2];
                        vals[3] = XMLObjects.Main.tempObject[Object2_tempVar].arcCircle_vals[index_object1, 3];
                        vals[4] = XMLObjects.Main.tempObject[Object2_tempVar].arcCircle_vals[index_object1, 4];
                        vals[5] = XMLObjects.Main.tempObject[Object2_tempVar].arcCircle_vals[index_object1, 5];
                        return vals;
                    }
                    // Subtracting the arc count rebases the running index to a 1-based straight
                    // index. Example: with 2 arcs, running index 3 is straight 1.
                    int temp = index_object1 - XMLObjects.Main.tempObject[Object2_tempVar].arcCircle_count;
                    //if index_temp <= straight=> straight type
                    if (XMLObjects.Main.tempObject[Object2_tempVar].arcStraight_count > 0 &&
                        XMLObjects.Main.tempObject[Object2_tempVar].arcStraight_count >= temp)
                    {
                        if (XMLObjects.Main.tempObject[Object2_tempVar].arcStraight_vals[temp, 1] == null ||
                            XMLObjects.Main.tempObject[Object2_tempVar].arcStraight_vals[temp, 2] == null)
                        {
                            return null;
                        }
                        // Each endpoint string must contain a comma; the text before the first
                        // comma becomes x and the text after it becomes y, and any further parts
                        // are ignored. Example: " 4.5,7 " is trimmed and split into "4.5" and "7"
                        // for convertToDouble.
                        if (XMLObjects.Main.tempObject[Object2_tempVar].arcStraight_vals[temp, 1].Contains(','))
                        {
                            string[] straight_s1_string_values = XMLObjects.Main.tempObject[
                                Object2_tempVar].arcStraight_vals[temp, 1].Trim().Split(',');
                            vals[1] = Common.Functions.convertToDouble(straight_s1_string_values[0]);
                            vals[2] = Common.Functions.convertToDouble(straight_s1_string_values[1]);
                        }
                        else
                        {
                            return null;
                        }
                        if (XMLObjects.Main.tempObject[Object2_tempVar].arcStraight_vals[temp, 2].Contains(','))
                        {
                            string[] straight_s1_string_values = XMLObjects.Main.tempObject[
                                Object2_tempVar].arcStraight_vals[temp, 2].Trim().Split(',');
                            vals[3] = Common.Functions.convertToDouble(straight_s1_string_values[0]);
                            vals[4] = Common.Functions.convertToDouble(straight_s1_string_values[1]);
                        }
                        else
                        {
                            return null;
                        }
                        return vals;
                    }
                    // Splines come after straights, so the index is rebased again to start at 1.
                    temp = temp - XMLObjects.Main.tempObject[Object2_tempVar].arcStraight_count;
                    //if index_temp <= spline=>spkine type
                    if (XMLObjects.Main.tempObject[Object2_tempVar].arcSpline_count >= temp &&
                        XMLObjects.Main.tempObject[Object2_tempVar].arcSpline_count > 0)
                    {
                        // j walks the output slots and i walks the four stored points, so point i
                        // lands in entries 2i-1 and 2i. Example: point 3 fills entries 5 and 6.
                        int j = 0, i = 0;

                        if (XMLObjects.Main.tempObject[Object2_tempVar].arcSpline_vals[temp, 1] == null ||
                            XMLObjects.Main.tempObject[Object2_tempVar].arcSpline_vals[temp, 2] == null ||
                            XMLObjects.Main.tempObject[Object2_tempVar].arcSpline_vals[temp, 3] == null ||
                            XMLObjects.Main.tempObject[Object2_tempVar].arcSpline_vals[temp, 4] == null)
                        {
                            // All four spline points must be present before any of them is parsed.
                            return null;
                        }

                        do
                        {
                            j++;
                            i++;
                            if (XMLObjects.Main.tempObject[
                                Object2_tempVar].arcSpline_vals[temp, i].Contains(','))
                            {
                                string[] spline_points_string_values = XMLObjects.Main.tempObject[
                                Object2_tempVar].arcSpline_vals[temp, i].Trim().Split(',');
                                vals[j] = Common.Functions.convertToDouble(spline_points_string_values[0]);
                                j++;
                                vals[j] = Common.Functions.convertToDouble(spline_points_string_values[1]);
                            }
                            else
                            {
                                return null;
                            }
                        }
                        while (i < 4);
                        return vals;
                    }
                }
                //para objetos do tipo straightsBundled, ou seja, que tem forma fechada!
                else if (XMLObjects.Main.tempObject[Object2_tempVar].objectType2 == XMLObjectType2.polygon)
                {
                    // A polygon's straights are read from the straights table in the same way as
                    // an arc bundle's straights, and a polygon has no spline part.
                    if (XMLObjects.Main.tempObject[Object2_tempVar].straightsCount > 0 &&
                        XMLObjects.Main.tempObject[Object2_tempVar].straightsCount >= index_object1)
                    {
                        if (XMLObjects.Main.tempObject[Object2_tempVar].straights[index_object1, 1] == null ||
                            XMLObjects.Main.tempObject[Object2_tempVar].straights[index_object1, 2] == null)
                        {
                            return null;
                        }
                        if (XMLObjects.Main.tempObject[Object2_tempVar].straights[index_object1, 1].Contains(','))
                        {
                            string[] straight_s1_string_values = XMLObjects.Main.tempObject[
                                Object2_tempVar].straights[index_object1, 1].Trim().Split(',');
                            vals[1] = Common.Functions.convertToDouble(straight_s1_string_values[0]);
                            vals[2] = Common.Functions.convertToDouble(straight_s1_string_values[1]);
                        }
                        else
                        {
                            return null;
                        }
                        if (XMLObjects.Main.tempObject[Object2_tempVar].straights[index_object1, 2].Contains(','))
                        {
                            string[] straight_s1_string_values = XMLObjects.Main.tempObject[
                                Object2_tempVar].straights[index_object1, 2].Trim().Split(',');
                            vals[3] = Common.Functions.convertToDouble(straight_s1_string_values[0]);
                            vals[4] = Common.Functions.convertToDouble(straight_s1_string_values[1]);
                        }
                        else
                        {
                            return null;
                        }
                        return vals;
                    }
                }
                else if (XMLObjects.Main.tempObject[Object2_tempVar].objectType2 == XMLObjectType2.straightsbundle)
                {

                    // A straights bundle reads its straights the same way; indices past
                    // straightsCount fall through to its splines.
                    if (XMLObjects.Main.tempObject[Object2_tempVar].straightsCount > 0 &&
                        XMLObjects.Main.tempObject[Object2_tempVar].straightsCount >= index_object1)
                    {
                        if (XMLObjects.Main.tempObject[Object2_tempVar].straights[index_object1, 1] == null ||
                            XMLObjects.Main.tempObject[Object2_tempVar].straights[index_object1, 2] == null)
                        {
                            return null;
                        }
                        if (XMLObjects.Main.tempObject[Object2_tempVar].straights[index_object1, 1].Contains(','))
                        {
                            string[] straight_s1_string_values = XMLObjects.Main.tempObject[
                                Object2_tempVar].straights[index_object1, 1].Trim().Split(',');
                            vals[1] = Common.Functions.convertToDouble(straight_s1_string_values[0]);
                            vals[2] = Common.Functions.convertToDouble(straight_s1_string_values[1]);
                        }
                        else
                        {
                            return null;
                        }
                        if (XMLObjects.Main.tempObject[Object2_tempVar].straights[index_object1, 2].Contains(','))
                        {
                            string[] straight_s1_string_values = XMLObjects.Main.tempObject[
                                Object2_tempVar].straights[index_object1, 2].Trim().Split(',');
                            vals[3] = Common.Functions.convertToDouble(straight_s1_string_values[0]);
                            vals[4] = Common.Functions.convertToDouble(straight_s1_string_values[1]);
                        }
                        else
                        {
                            return null;
                        }

                        return vals;
                    }

                    // count is the 1-based spline index within the bundle.
                    int count = index_object1 - XMLObjects.Main.tempObject[Object2_tempVar].straightsCount; ;
                    // Because && binds tighter than ||, this returns null when the first three
                    // points are all missing or when the fourth is missing; the splines table is
                    // indexed here before the range check below.
                    if (XMLObjects.Main.tempObject[Object2_tempVar].splines[count, 1] == null
                        && XMLObjects.Main.tempObject[Object2_tempVar].splines[count, 2] == null
                        && XMLObjects.Main.tempObject[Object2_tempVar].splines[count, 3] == null
                        || XMLObjects.Main.tempObject[Object2_tempVar].splines[count, 4] == null)
                    {
                        return null;
                    }
                    // The kind is already known to be straightsbundle in this branch; the
                    // remaining checks stop the read at the last spline.
                    if (XMLObjects.Main.tempObject[Object2_tempVar].objectType2 == XMLObjectType2.straightsbundle
                        && count <= XMLObjects.Main.tempObject[Object2_tempVar].splinesCount &&
                        XMLObjects.Main.tempObject[Object2_tempVar].splinesCount > 0)
                    {
                        int j = 0, i = 0;
                        do
                        {
                            j++;
                            i++;
                            if (XMLObjects.Main.tempObject[
                                Object2_tempVar].splines[count, i].Contains(','))
                            {
                                string[] spline_points_string_values = XMLObjects.Main.tempObject[
                               Object2_tempVar].splines[count, i].Trim().Split(',');
                                vals[j] = Common.Functions.convertToDouble(spline_points_string_values[0]);
                                j++;
                                vals[j] = Common.Functions.convertToDouble(spline_points_string_values[1]);
                            }
                            else
                            {
                                return null;
                            }
                        }
                        while (i < 4);
                        return vals;
                    }
                }
                // Reached for unknown kinds, for a polygon index past straightsCount, and for an
                // index past an arc bundle's last element.
                return null;
            }
            catch
            {
                // The error is reported and null is returned, which callers treat as an unreadable
                // element.
                Common.Functions.errorManagement("There was an error in convertObjectToDoubleArray " + Common.Start.curFile_Global.fileName, "", 3000, true, true);
                return null;
            }
        }


        /// <summary>
        /// Casts four axis-parallel segments from the test point (points[1], points[2]) and adds
        /// into count, entries 1 to 4, each time a segment intersects object1, an element of kind
        /// type_object1. Each segment runs from the point to one unit past the element's box on one
        /// side. The method returns count if at least one segment hit, otherwise null.
        /// </summary>
        private static int[] auxMethod(double[] points, double[] object1, int[] count, XMLObjectType1 type_object1)
        {
            // return_value is the same array as count, so the caller's array is changed in place
            // as well as returned.
            int[] return_value = count;
            double[] maxMin = null;
            double[] info_arc = null;
            bool atleast_one_inside = false;
            // Each case builds a box {0, minX, maxX, minY, maxY}: a spline from its four stored
            // points and a circle from centre plus or minus radius. Any other kind leaves maxMin
            // null, so nothing is counted and null is returned.
            switch (type_object1)
            {
                case XMLObjectType1.arc:
                    maxMin = Common.Calcs.Cuts.maxMinArc(object1);
                    info_arc = Common.Calcs.Cuts.arcInfo(object1);
                    break;
                case XMLObjectType1.spline:
                    // Restarting the shared accumulator discards any box another caller was still
                    // building.
                    Common.Max_Min.restart_max_min_attributes();
                    Common.Max_Min.UpdateMaxMinWithCoords(new double[5] { 0, object1[1], object1[2], object1[3], object1[4] });
                    Common.Max_Min.UpdateMaxMinWithCoords(new double[5] { 0, object1[5], object1[6], object1[7], object1[8] });
                    maxMin = Common.Max_Min.returnMaxMinArray();
                    break;
                case XMLObjectType1.straight:
                    Common.Max_Min.restart_max_min_attributes();
                    Common.Max_Min.UpdateMaxMinWithCoords(object1);
                    maxMin = Common.Max_Min.returnMaxMinArray();
                    break;
                case XMLObjectType1.circle:
                    maxMin = new double[5] { 0, object1[1] - object1[3], object1[1] + object1[3]
                        , object1[2] - object1[3], object1[2] + object1[3] };
                    break;
            }
            if (maxMin != null)
            {
                // Segment toward smaller x, from the test point to maxMin[1] - 1 at the same y.
                // Example: point (5, 3) and an element box spanning x 8 to 12 give the segment (5,
                // 3) to (7, 3), which cannot reach the element, so count[1] is unchanged.
                if (Common.Calcs.Cuts.cutMethod(XMLObjectType1.straight,
                    new double[5] { 0, points[1], points[2], maxMin[1] - 1, points[2] }, type_object1, object1))
                {
                    // When the test point's y is similar to an end of a straight's y-range, to a
                    // stored y of a spline, or to one of arcInfo's y values, the hit may fall on
                    // an end of the element. The counter is then set to 1 rather than incremented,
                    // dropping earlier crossings on this ray. Example: count[1] of 2 becomes 1,
                    // while an ordinary hit would make it 3.
                    if (type_object1 == XMLObjectType1.straight &&
                        (Common.Functions.comparingSimilarVals(points[2], maxMin[3], 0.99)
                        || Common.Functions.comparingSimilarVals(points[2], maxMin[4], 0.99)))
                    {
                        count[1] = 1;
                    }
                    else if (type_object1 == XMLObjectType1.spline &&
                        (Common.Functions.comparingSimilarVals(points[2], object1[2], 0.99)
                        || Common.Functions.comparingSimilarVals(points[2], object1[4], 0.99)
                        || Common.Functions.comparingSimilarVals(points[2], object1[6], 0.99)
                        || Common.Functions.comparingSimilarVals(points[2], object1[8], 0.99)))
                    {
                        count[1] = 1;
                    }
                    else if (type_object1 == XMLObjectType1.arc &&
                        (Common.Functions.comparingSimilarVals(points[2], info_arc[2], 0.99)
                        || Common.Functions.comparingSimilarVals(points[2], info_arc[4], 0.99)))
                    {
                        count[1] = 1;
                    }
                    else
                    {
                        count[1]++;
                    }
                    // A hit on any of the four segments makes the method return count instead of
                    // null.
                    atleast_one_inside = true;

                }
                // Segment toward larger x, ending one unit past the element's maxX; the same
                // y-based end rule can set count[2] to 1.
                if (Common.Calcs.Cuts.cutMethod(XMLObjectType1.straight,
                    new double[5] { 0, points[1], points[2], maxMin[2] + 1, points[2] }, type_object1, object1))
                {
                    if (type_object1 == XMLObjectType1.straight &&
                        (Common.Functions.comparingSimilarVals(points[2], maxMin[3], 0.99)
                        || Common.Functions.comparingSimilarVals(points[2], maxMin[4], 0.99)))
                    {
                        count[2] = 1;
                    }
                    else if (type_object1 == XMLObjectType1.spline &&
                        (Common.Functions.comparingSimilarVals(points[2], object1[2], 0.99)
                        || Common.Functions.comparingSimilarVals(points[2], object1[4], 0.99)
                        || Common.Functions.comparingSimilarVals(points[2], object1[6], 0.99)
                        || Common.Functions.comparingSimilarVals(points[2], object1[8], 0.99)))
                    {
                        count[2] = 1;
                    }
                    else if (type_object1 == XMLObjectType1.arc &&
                        (Common.Functions.comparingSimilarVals(points[2], info_arc[2], 0.99)
                        || Common.Functions.comparingSimilarVals(points[2], info_arc[4], 0.99)))
                    {
                        count[2] = 1;
                    }
                    else
                    {
                        count[2]++;
                    }
                    atleast_one_inside = true;
                }
                // Segment toward smaller y, ending one unit below minY; here the end rule compares
                // the test point's x with a straight's x-range ends, a spline's stored x values or
                // arcInfo's x entries.
                if (Common.Calcs.Cuts.cutMethod(XMLObjectType1.straight,
                    new double[5] { 0, points[1], points[2], points[1], maxMin[3] - 1 }, type_object1, object1))
                {
                    if (type_object1 == XMLObjectType1.straight &&
                        (Common.Functions.comparingSimilarVals(points[1], maxMin[1], 0.99)
                        || Common.Functions.comparingSimilarVals(points[1], maxMin[2], 0.99)))
                    {
                        count[3] = 1;
                    }
                    else if (type_object1 == XMLObjectType1.spline &&
                        (Common.Functions.comparingSimilarVals(points[1], object1[1], 0.99)
                        || Common.Functions.comparingSimilarVals(points[1], object1[3], 0.99)
                        || Common.Functions.comparingSimilarVals(points[1], object1[5], 0.99)
                        || Common.Functions.comparingSimilarVals(points[1], object1[7], 0.99)))
                    {
                        count[3] = 1;
                    }
                    else if (type_object1 == XMLObjectType1.arc &&
                        (Common.Functions.comparingSimilarVals(points[1], info_arc[1], 0.99)
                        || Common.Functions.comparingSimilarVals(points[1], info_arc[3], 0.99)))
                    {
                        count[3] = 1;
                    }
                    else
                    {
                        count[3]++;
                    }
                    atleast_one_inside = true;
                }
                // Segment toward larger y, ending one unit past maxY, with the same x-based end
                // rule applied to count[4].
                if (Common.Calcs.Cuts.cutMethod(XMLObjectType1.straight,
                    new double[5] { 0, points[1], points[2], points[1], maxMin[4] + 1 }, type_object1, object1))
                {
                    if (type_object1 == XMLObjectType1.straight &&
                        (Common.Functions.comparingSimilarVals(points[1], maxMin[1], 0.99)
                        || Common.Functions.comparingSimilarVals(points[1], maxMin[2], 0.99)))
                    {
                        count[4] = 1;
                    }
                    else if (type_object1 == XMLObjectType1.spline &&
                        (Common.Functions.comparingSimilarVals(points[1], object1[1], 0.99)
                        || Common.Functions.comparingSimilarVals(points[1], object1[3], 0.99)
                        || Common.Functions.comparingSimilarVals(points[1], object1[5], 0.99)
                        || Common.Functions.comparingSimilarVals(points[1], object1[7], 0.99)))
                    {
                        count[4] = 1;
                    }
                    else if (type_object1 == XMLObjectType1.arc &&
                        (Common.Functions.comparingSimilarVals(points[1], info_arc[1], 0.99)
                        || Common.Functions.comparingSimilarVals(points[1], info_arc[3], 0.99)))
                    {
                        count[4] = 1;
                    }
                    else
                    {
                        count[4]++;
                    }
                    atleast_one_inside = true;
                }
            }
            return atleast_one_inside ? return_value : null;
        }


        /// <summary>
        /// Gives the number of elements a shape exposes through the running index: 1 for a circle,
        /// the sum of its per-kind counts for a bundle, straightsCount for a polygon, and 0 for any
        /// other kind. Main_Method and duplicateObjects2 use it as the upper loop bound. Example: 2
        /// arcs, 3 straights and 1 spline give 6.
        /// </summary>
        public static int returnNumberObjects1(int object2_tempVar)
        {
            if (XMLObjects.Main.tempObject[object2_tempVar].objectType2 == XMLObjectType2.circle)
            {
                return 1;
            }
            if (XMLObjects.Main.tempObject[object2_tempVar].objectType2 == XMLObjectType2.arcsbundle)
            {
                //circle
                return (XMLObjects.Main.tempObject[object2_tempVar].arcCircle_count +
                //"straight"
                XMLObjects.Main.tempObject[object2_tempVar].arcStraight_count +
                //spline
                XMLObjects.Main.tempObject[object2_tempVar].arcSpline_count);
            }
            if (XMLObjects.Main.tempObject[object2_tempVar].objectType2 == XMLObjectType2.polygon)
            {
                return (XMLObjects.Main.tempObject[object2_tempVar].straightsCount);
            }
            if (XMLObjects.Main.tempObject[object2_tempVar].objectType2 == XMLObjectType2.straightsbundle)
            {
                //straights
                return (XMLObjects.Main.tempObject[object2_tempVar].straightsCount +
                //splines
                XMLObjects.Main.tempObject[object2_tempVar].splinesCount);
            }
            return 0;
        }


        /// <summary>
        /// Dispatches to the box builder for the shape's kind, with arc bundles handled by
        /// Secondary.maxMinArcsBundle. Any other kind gives null, which makes Main_Method return
        /// notInfo.
        /// </summary>
        private static double[] returnMaxMinObject2(int object2_tempVar)
        {
            if (XMLObjects.Main.tempObject[object2_tempVar].objectType2 == XMLObjectType2.circle)
            {
                return maxMinCircle(XMLObjects.Main.tempObject[object2_tempVar].coords);
            }
            if (XMLObjects.Main.tempObject[object2_tempVar].objectType2 == XMLObjectType2.arcsbundle)
            {
                return Secondary.maxMinArcsBundle(object2_tempVar);
            }
            if (XMLObjects.Main.tempObject[object2_tempVar].objectType2 == XMLObjectType2.polygon)
            {
                return maxMinPolygon(object2_tempVar);
            }
            if (XMLObjects.Main.tempObject[object2_tempVar].objectType2 == XMLObjectType2.straightsbundle)
            {
                return maxMinStraightsBundle(object2_tempVar);
            }
            return null;
        }


        /// <summary>
        /// Turns a {0, x, y, r} circle into its box {0, x - r, x + r, y - r, y + r}. Example:
        /// centre (5, 3) with radius 2 gives {0, 3, 7, 1, 5}.
        /// </summary>
        private static double[] maxMinCircle(double[] circle)//{0, x, y, r}
        {
            return (new double[5] { 0, circle[1] - circle[3]
                    , circle[1] + circle[3], circle[2] - circle[3], circle[2] + circle[3] } );
        }


        /// <summary>
        /// Maps a kind name back to XMLObjectType1 ignoring case, so "Arc" and "arc" both give arc;
        /// any other text gives undefined, which auxMethod treats as an element with no box.
        /// </summary>
        public static XMLObjectType1 convertStringToXMLObjectType1(string type)
        {
            if (type.ToLower().Equals("circle"))
            {
                return XMLObjectType1.circle;
            }
            if (type.ToLower().Equals("arc"))
            {
                return XMLObjectType1.arc;
            }
            if (type.ToLower().Equals("straight"))
            {
                return XMLObjectType1.straight;
            }
            if (type.ToLower().Equals("spline"))
            {
                return XMLObjectType1.spline;
            }
            return XMLObjectType1.undefined;
        }


        /// <summary>
        /// Reports whether each readable element of the first shape has a matching element in the
        /// second shape; extra elements in the second shape do not matter, and shapes of different
        /// kinds are never duplicates. Coordinates are matched with comparingSimilarVals using
        /// 0.99.
        /// </summary>
        private static bool duplicateObjects2(int first_object_tempVar,
            int second_object_tempVar)
        {

            // objects1_global_count bounds the outer loop over the first shape, and
            // inside_objects_count bounds the inner loop over the second.
            int objects1_global_count = returnNumberObjects1(first_object_tempVar);
            int inside_objects_count = returnNumberObjects1(second_object_tempVar);

            int index_object_1_global = 0;
            bool local_dup_return_flag = false;

            if (XMLObjects.Main.tempObject[first_object_tempVar].objectType2 == 
                    XMLObjects.Main.tempObject[second_object_tempVar].objectType2)
            {
                do
                {
                    // The outer loop continues only while the previous element found a match, so
                    // the first unmatched element ends it with false. An unreadable element keeps
                    // the previous verdict, which makes an unreadable first element give false.
                    index_object_1_global++;

                    double[] tempObject1 = convertObjectToDoubleArray(first_object_tempVar, index_object_1_global);
                    string[] type1 = returnTypeAndIndexObject1(first_object_tempVar, index_object_1_global);
                    int index_object2 = 0;

                    if (tempObject1 != null && type1 != null)
                    {
                        XMLObjectType1 type_object1 = convertStringToXMLObjectType1(type1[1]);

                        // The flag is cleared for each readable first-shape element and becomes
                        // true only on a match, which also ends the inner search.
                        local_dup_return_flag = false;
                        do
                        {
                            index_object2++;

                            double[] tempObject2 = convertObjectToDoubleArray(second_object_tempVar, index_object2);
                            string[] type2 = returnTypeAndIndexObject1(second_object_tempVar, index_object2);

                            if (tempObject2 != null && type2 != null)
                            {
                                XMLObjectType1 type_object2 = convertStringToXMLObjectType1(type2[1]);

                                // Only elements of the same kind are compared; a circle matches
                                // when its centre x, centre y and radius are all similar.
                                if (type_object1 == type_object2)
                                {
                                    //se é circle, comparar.
                                    if (type_object1 ==
                                        XMLObjectType1.circle && Common.Functions.comparingSimilarVals(tempObject1[1],
                                        tempObject2[1], 0.99) && Common.Functions.comparingSimilarVals(tempObject1[2],
                                        tempObject2[2], 0.99) && Common.Functions.comparingSimilarVals(tempObject1[3],
                                        tempObject2[3], 0.99))
                                    {
                                        local_dup_return_flag = true;
                                    }
                                    //é arco, compara sempre da mesma forma?
                                    if (type_object1 ==
                                        XMLObjectType1.arc)
                                    {
                                        double[] arc1 = Common.Calcs.Cuts.arcInfo(tempObject1);
                                        double[] arc2 = Common.Calcs.Cuts.arcInfo(tempObject2);

                                        // Arcs need exactly equal arcInfo[0]; then each of the
                                        // second arc's points, entries 1 to 2 and 3 to 4, must be
                                        // close to either of the first arc's two points.
                                        if (arc1[0] == arc2[0])
                                        {
                                            if ((Common.Functions.comparingSimilarVals(arc1[1],
                                                arc2[1], 0.99) && Common.Functions.comparingSimilarVals(arc1[2],
                                                arc2[2], 0.99)) || (Common.Functions.comparingSimilarVals(arc1[3],
                                                arc2[1], 0.99) && Common.Functions.comparingSimilarVals(arc1[4],
                                                arc2[2], 0.99)))
                                            {
                                                if ((Common.Functions.comparingSimilarVals(arc1[1],
                                                arc2[3], 0.99) && Common.Functions.comparingSimilarVals(arc1[2],
                                                arc2[4], 0.99)) || (Common.Functions.comparingSimilarVals(arc1[3],
                                                arc2[3], 0.99) && Common.Functions.comparingSimilarVals(arc1[4],
                                                arc2[4], 0.99)))
                                                {
                                                    local_dup_return_flag = true;
                                                }
                                            }
                                        }
                                    }
                                    //é spline, compara sempre da mesma forma?
                                    if (type_object1 ==
                                        XMLObjectType1.spline)
                                    {
                                        // A spline matches when each of its end points (entries 1
                                        // to 2 and 7 to 8) is close to either end point of the
                                        // other spline, and each inner point (entries 3 to 4 and 5
                                        // to 6) is close to either inner point, so a reversed
                                        // spline still matches.
                                        if ((Common.Functions.comparingSimilarVals(tempObject1[1],
                                        tempObject2[1], 0.99) && Common.Functions.comparingSimilarVals(tempObject1[2],
                                        tempObject2[2], 0.99)) || (Common.Functions.comparingSimilarVals(tempObject1[7],
                                        tempObject2[1], 0.99) && Common.Functions.comparingSimilarVals(tempObject1[8],
                                        tempObject2[2], 0.99)))
                                        {
                                            if ((Common.Functions.comparingSimilarVals(tempObject1[1],
                                            tempObject2[7], 0.99) && Common.Functions.comparingSimilarVals(tempObject1[2],
                                            tempObject2[8], 0.99)) || (Common.Functions.comparingSimilarVals(tempObject1[7],
                                            tempObject2[7], 0.99) && Common.Functions.comparingSimilarVals(tempObject1[8],
                                            tempObject2[8], 0.99)))
                                            {

                                                if ((Common.Functions.comparingSimilarVals(tempObject1[3],
                                                tempObject2[3], 0.99) && Common.Functions.comparingSimilarVals(tempObject1[4],
                                                tempObject2[4], 0.99)) || (Common.Functions.comparingSimilarVals(tempObject1[5],
                                                tempObject2[3], 0.99) && Common.Functions.comparingSimilarVals(tempObject1[6],
                                                tempObject2[4], 0.99)))
                                                {
                                                    if ((Common.Functions.comparingSimilarVals(tempObject1[3],
                                                    tempObject2[5], 0.99) && Common.Functions.comparingSimilarVals(tempObject1[4],
                                                    tempObject2[6], 0.99)) || (Common.Functions.comparingSimilarVals(tempObject1[5],
                                                    tempObject2[5], 0.99) && Common.Functions.comparingSimilarVals(tempObject1[6],
                                                    tempObject2[6], 0.99)))
                                                    {
                                                        local_dup_return_flag = true;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    //é "reta", compara sempre da mesma forma?
                                    if (type_object1 ==
                                        XMLObjectType1.straight)
                                    {
                                        // Straights match when each endpoint of the second is
                                        // close to either endpoint of the first, so direction does
                                        // not matter. Example: (0, 0) to (4, 2) and (4, 2) to (0,
                                        // 0) count as duplicates.
                                        if ((Common.Functions.comparingSimilarVals(tempObject1[1],
                                        tempObject2[1], 0.99) && Common.Functions.comparingSimilarVals(tempObject1[2],
                                        tempObject2[2], 0.99)) || (Common.Functions.comparingSimilarVals(tempObject1[3],
                                        tempObject2[1], 0.99) && Common.Functions.comparingSimilarVals(tempObject1[4],
                                        tempObject2[2], 0.99)))
                                        {
                                            if ((Common.Functions.comparingSimilarVals(tempObject1[1],
                                            tempObject2[3], 0.99) && Common.Functions.comparingSimilarVals(tempObject1[2],
                                            tempObject2[4], 0.99)) || (Common.Functions.comparingSimilarVals(tempObject1[3],
                                            tempObject2[3], 0.99) && Common.Functions.comparingSimilarVals(tempObject1[4],
                                            tempObject2[4], 0.99)))
                                            {
                                                local_dup_return_flag = true;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        while (index_object2 < inside_objects_count && local_dup_return_flag == false);
                    }
                }
                while (index_object_1_global < objects1_global_count && local_dup_return_flag != false);
            }
            // True only if the last element checked found a match and every earlier readable
            // element did too.
            return local_dup_return_flag;
        }
    }
}
