/*
 * Parses single STEP data lines into numeric arrays, using static lookup tables and shared static
 * state. initialisingParsing must run first to fill the skip list, the accepted-character sets and
 * the entity table. analyseLine can first follow wrapper entities through Functions.readLine, then
 * finds the first table entity named in the line with removeRelevantEntity and narrows
 * complex-entity text in removeExceptionalEntity. extractInfoFromLine splits the remaining
 * argument text on commas, regroups parenthesised lists in fixTempSplit and decodes each field in
 * removeWrongCharacters. Results are 1-based double arrays with slot 0 unused, while
 * curEntityIndex and Start.curItem_Global.stringCoords carry side results.
 */
using System;
using System.Linq;

using STEP;
using Common;
using XML;

namespace STEP.Reading
{
    /// <summary>
    /// Every member is static, so the tables, curEntityIndex and the stringCoords side output are
    /// shared by all callers; one parse at a time owns them.
    /// </summary>
    class Parsing
    {
        #region "Global variables"

        /// <summary>
        /// Wrapper entity names: skipLine replaces a line that mentions one of them by the line its
        /// subtype 1 reference points to.
        /// </summary>
        public static string[] entitiesToSkip;
        /// <summary>
        /// Single characters accepted inside a numeric value: slots 0-9 hold the digits, 10 the
        /// decimal separator, and 11-14 '-', '+', 'e' and 'd'; slots 15-19 stay null. Lookup uses
        /// Linq Contains, so slot order does not matter.
        /// </summary>
        public static string[] validElementsValues;
        /// <summary>
        /// Characters accepted in an entity reference: the digits in slots 0-9 and '#' in slot 10,
        /// with the rest null.
        /// </summary>
        public static string[] validElementsReferences;
        /// <summary>
        /// Entity table with rows 1 to infoRelevantEntitiesCount; row 0 is unused. Column 0 holds
        /// the entity name, and each later pair of columns describes one subtype: a format word
        /// ('references' or 'values') followed by the 1-based argument position to extract, where
        /// '0' means every argument.
        /// </summary>
        public static string[,] infoRelevantEntities;
        /// <summary>
        /// Maps a subtype index to the column of its format word; the position is always in the
        /// next column.
        /// </summary>
        public static int[] infoRelevantEntitiesMapTypes;
        /// <summary>
        /// Index of the last filled row of infoRelevantEntities; the name search in
        /// removeRelevantEntity stops there.
        /// </summary>
        public static int infoRelevantEntitiesCount;
        /// <summary>
        /// Row of the entity last matched by removeRelevantEntity, or 0 when nothing matched.
        /// analyseLine reads it right after that call to look up the format and the position.
        /// </summary>
        public static int curEntityIndex;

        #endregion

        #region "Initialisation, populating"

        /// <summary>
        /// Must run before any parsing call, because every lookup reads the arrays filled here. The
        /// three fills do not depend on each other.
        /// </summary>
        public static void initialisingParsing()
        {
            populateEntitiesToSkip();
            populateValidElements();
            populateInfoEntities();
        }

        private static void populateValidElements()
        {
            // Both arrays get 20 slots although at most 15 are used; empty slots stay null and
            // never equal a one-character string.
            validElementsValues = new string[20];
            validElementsReferences = new string[20];

            int count2 = -1;
            int count3 = -1;
            int count4 = -1;
            do
            {
                // Fills slots 0-9 with "0" to "9". The loop exits once count4 reaches 9, so count2
                // and count3 both continue from 9.
                count4++;
                validElementsValues[count4] = count4.ToString();
                validElementsReferences[count4] = count4.ToString();
            } while (count4 < 9);
            count2 = count4;
            count3 = count4;

            count3++;
            // '#' is what marks a token as a reference; removeWrongCharacters later requires it as
            // the first kept character.
            validElementsReferences[count3] = "#";

            count2++;
            // The accepted decimal separator comes from Start.USNumberFormat, not from the current
            // culture.
            validElementsValues[count2] = Start.USNumberFormat.NumberDecimalSeparator.ToString();
            count2++;
            validElementsValues[count2] = "-";
            count2++;
            validElementsValues[count2] = "+";
            count2++;
            // 'e' and 'd' let exponent notation through. removeWrongCharacters lowercases each
            // character before the lookup, so 'E' and 'D' pass as well.
            validElementsValues[count2] = "e";
            count2++;
            validElementsValues[count2] = "d";
        }

        private static void populateEntitiesToSkip()
        {
            // Four names, which skipLine tests in this order; it follows at most one hop per name
            // during a call.
            entitiesToSkip = new string[4];
            int count3 = -1;
            count3++;
            entitiesToSkip[count3] = "oriented_edge";
            count3++;
            entitiesToSkip[count3] = "face_outer_bound";
            count3++;
            entitiesToSkip[count3] = "face_bound";
            count3++;
            entitiesToSkip[count3] = "vertex_point";
        }

        private static void populateInfoEntities()
        {
            // Subtype 1 reads columns 1-2, subtype 2 reads columns 3-4 and subtype 3 reads columns
            // 5-6. Slots 0 and 4 keep the default 0.
            infoRelevantEntitiesMapTypes = new int[5];
            infoRelevantEntitiesMapTypes[1] = 1;
            infoRelevantEntitiesMapTypes[2] = 3;
            infoRelevantEntitiesMapTypes[3] = 5;

            // Allocated as 50 rows by 10 columns; the rows filled below are 1 to 41, using at most
            // columns 0-6.
            infoRelevantEntities = new string[50, 10];

            // Numbering starts at 1 because removeRelevantEntity increments before testing a row.
            // Row order matters: at one text position the search takes the first row whose name
            // prefixes the text. A longer name that begins with a shorter one must therefore stay
            // above it, as b_spline_curve_with_knots (row 19) does above b_spline_curve (row 25).
            int count2 = 1;
            infoRelevantEntities[count2, 0] = "manifold_solid_brep";
            infoRelevantEntities[count2, 1] = "references";
            infoRelevantEntities[count2, 2] = "2";
            count2++;
            infoRelevantEntities[count2, 0] = "closed_shell";
            infoRelevantEntities[count2, 1] = "references";
            infoRelevantEntities[count2, 2] = "2";
            count2++;
            infoRelevantEntities[count2, 0] = "advanced_brep_shape_representation";
            infoRelevantEntities[count2, 1] = "references";
            infoRelevantEntities[count2, 2] = "2";
            infoRelevantEntities[count2, 3] = "references";
            infoRelevantEntities[count2, 4] = "3";
            count2++;
            // Position '0' extracts every reference; removeExceptionalEntity narrows the text
            // first for subtype 1.
            infoRelevantEntities[count2, 0] = "global_unit_assigned_context";
            infoRelevantEntities[count2, 1] = "references";
            infoRelevantEntities[count2, 2] = "0";
            count2++;
            infoRelevantEntities[count2, 0] = "advanced_face";
            infoRelevantEntities[count2, 1] = "references";
            infoRelevantEntities[count2, 2] = "2";
            infoRelevantEntities[count2, 3] = "references";
            infoRelevantEntities[count2, 4] = "3";
            count2++;
            // oriented_edge, vertex_point, face_outer_bound and face_bound are also skip entities.
            // skipLine uses their subtype 1 position (4 for oriented_edge, 2 for the others) to
            // choose the line to jump to.
            infoRelevantEntities[count2, 0] = "oriented_edge";
            infoRelevantEntities[count2, 1] = "references";
            infoRelevantEntities[count2, 2] = "4";
            count2++;
            infoRelevantEntities[count2, 0] = "vertex_point";
            infoRelevantEntities[count2, 1] = "references";
            infoRelevantEntities[count2, 2] = "2";
            count2++;
            infoRelevantEntities[count2, 0] = "face_outer_bound";
            infoRelevantEntities[count2, 1] = "references";
            infoRelevantEntities[count2, 2] = "2";
            count2++;
            infoRelevantEntities[count2, 0] = "face_bound";
            infoRelevantEntities[count2, 1] = "references";
            infoRelevantEntities[count2, 2] = "2";
            count2++;
            // cartesian_point and direction read every numeric argument (position 0), for example
            // all three coordinates of a point.
            infoRelevantEntities[count2, 0] = "cartesian_point";
            infoRelevantEntities[count2, 1] = "values";
            infoRelevantEntities[count2, 2] = "0";
            count2++;
            infoRelevantEntities[count2, 0] = "direction";
            infoRelevantEntities[count2, 1] = "values";
            infoRelevantEntities[count2, 2] = "0";
            count2++;
            infoRelevantEntities[count2, 0] = "vector";
            infoRelevantEntities[count2, 1] = "references";
            infoRelevantEntities[count2, 2] = "2";
            count2++;
            infoRelevantEntities[count2, 0] = "ellipse";
            infoRelevantEntities[count2, 1] = "references";
            infoRelevantEntities[count2, 2] = "2";
            infoRelevantEntities[count2, 3] = "values";
            infoRelevantEntities[count2, 4] = "0";
            count2++;
            infoRelevantEntities[count2, 0] = "axis2_placement_3d";
            infoRelevantEntities[count2, 1] = "references";
            infoRelevantEntities[count2, 2] = "0";
            count2++;
            infoRelevantEntities[count2, 0] = "axis2_placement_2d";
            infoRelevantEntities[count2, 1] = "references";
            infoRelevantEntities[count2, 2] = "0";
            count2++;
            infoRelevantEntities[count2, 0] = "axis1_placement";
            infoRelevantEntities[count2, 1] = "references";
            infoRelevantEntities[count2, 2] = "2";
            infoRelevantEntities[count2, 3] = "references";
            infoRelevantEntities[count2, 4] = "3";
            count2++;
            infoRelevantEntities[count2, 0] = "edge_loop";
            infoRelevantEntities[count2, 1] = "references";
            infoRelevantEntities[count2, 2] = "0";
            count2++;
            infoRelevantEntities[count2, 0] = "b_spline_surface_with_knots";
            infoRelevantEntities[count2, 1] = "references";
            infoRelevantEntities[count2, 2] = "4";
            count2++;
            infoRelevantEntities[count2, 0] = "b_spline_curve_with_knots";
            infoRelevantEntities[count2, 1] = "references";
            infoRelevantEntities[count2, 2] = "3";
            count2++;
            // edge_curve defines three subtypes: the reference in argument 4, then in argument 2,
            // then in argument 3.
            infoRelevantEntities[count2, 0] = "edge_curve";
            infoRelevantEntities[count2, 1] = "references";
            infoRelevantEntities[count2, 2] = "4";
            infoRelevantEntities[count2, 3] = "references";
            infoRelevantEntities[count2, 4] = "2";
            infoRelevantEntities[count2, 5] = "references";
            infoRelevantEntities[count2, 6] = "3";
            count2++;
            infoRelevantEntities[count2, 0] = "circle";
            infoRelevantEntities[count2, 1] = "references";
            infoRelevantEntities[count2, 2] = "2";
            infoRelevantEntities[count2, 3] = "values";
            infoRelevantEntities[count2, 4] = "3";
            count2++;
            infoRelevantEntities[count2, 0] = "cylindrical_surface";
            infoRelevantEntities[count2, 1] = "references";
            infoRelevantEntities[count2, 2] = "2";
            infoRelevantEntities[count2, 3] = "values";
            infoRelevantEntities[count2, 4] = "3";
            count2++;
            infoRelevantEntities[count2, 0] = "line";
            infoRelevantEntities[count2, 1] = "references";
            infoRelevantEntities[count2, 2] = "2";
            infoRelevantEntities[count2, 3] = "references";
            infoRelevantEntities[count2, 4] = "3";
            count2++;
            infoRelevantEntities[count2, 0] = "plane";
            infoRelevantEntities[count2, 1] = "references";
            infoRelevantEntities[count2, 2] = "2";
            count2++;
            infoRelevantEntities[count2, 0] = "b_spline_curve";
            infoRelevantEntities[count2, 1] = "references";
            infoRelevantEntities[count2, 2] = "2";
            count2++;
            infoRelevantEntities[count2, 0] = "surface_curve";
            infoRelevantEntities[count2, 1] = "references";
            infoRelevantEntities[count2, 2] = "2";
            infoRelevantEntities[count2, 3] = "references";
            infoRelevantEntities[count2, 4] = "3";
            count2++;
            infoRelevantEntities[count2, 0] = "pcurve";
            infoRelevantEntities[count2, 1] = "references";
            infoRelevantEntities[count2, 2] = "2";
            infoRelevantEntities[count2, 3] = "references";
            infoRelevantEntities[count2, 4] = "3";
            count2++;
            infoRelevantEntities[count2, 0] = "definitional_representation";
            infoRelevantEntities[count2, 1] = "references";
            infoRelevantEntities[count2, 2] = "2";
            count2++;
            infoRelevantEntities[count2, 0] = "rational_b_spline_curve";
            infoRelevantEntities[count2, 1] = "values";
            infoRelevantEntities[count2, 2] = "0";
            count2++;
            infoRelevantEntities[count2, 0] = "b_spline_surface";
            infoRelevantEntities[count2, 1] = "references";
            infoRelevantEntities[count2, 2] = "3";
            count2++;
            infoRelevantEntities[count2, 0] = "rational_b_spline_surface";
            infoRelevantEntities[count2, 1] = "values";
            infoRelevantEntities[count2, 2] = "0";
            count2++;
            infoRelevantEntities[count2, 0] = "surface_of_revolution";
            infoRelevantEntities[count2, 1] = "references";
            infoRelevantEntities[count2, 2] = "3";
            infoRelevantEntities[count2, 3] = "references";
            infoRelevantEntities[count2, 4] = "2";
            count2++;
            infoRelevantEntities[count2, 0] = "conical_surface";
            infoRelevantEntities[count2, 1] = "references";
            infoRelevantEntities[count2, 2] = "2";
            infoRelevantEntities[count2, 3] = "values";
            infoRelevantEntities[count2, 4] = "0";
            count2++;
            infoRelevantEntities[count2, 0] = "toroidal_surface";
            infoRelevantEntities[count2, 1] = "references";
            infoRelevantEntities[count2, 2] = "2";
            infoRelevantEntities[count2, 3] = "values";
            infoRelevantEntities[count2, 4] = "0";
            count2++;
            infoRelevantEntities[count2, 0] = "spherical_surface";
            infoRelevantEntities[count2, 1] = "references";
            infoRelevantEntities[count2, 2] = "2";
            infoRelevantEntities[count2, 3] = "values";
            infoRelevantEntities[count2, 4] = "0";
            count2++;
            // bounded_surface and bounded_curve appear in complex entity lines. For subtype 1,
            // removeExceptionalEntity cuts their text down to the following b_spline_surface or
            // b_spline_curve argument list, and position 0 then returns every reference inside it.
            infoRelevantEntities[count2, 0] = "bounded_surface";
            infoRelevantEntities[count2, 1] = "references";
            infoRelevantEntities[count2, 2] = "0";
            count2++;
            infoRelevantEntities[count2, 0] = "bounded_curve";
            infoRelevantEntities[count2, 1] = "references";
            infoRelevantEntities[count2, 2] = "0";
            count2++;
            infoRelevantEntities[count2, 0] = "quasi_uniform_surface";
            infoRelevantEntities[count2, 1] = "references";
            infoRelevantEntities[count2, 2] = "4";
            count2++;
            infoRelevantEntities[count2, 0] = "geometric_curve_set";
            infoRelevantEntities[count2, 1] = "references";
            infoRelevantEntities[count2, 2] = "2";
            count2++;
            infoRelevantEntities[count2, 0] = "trimmed_curve";
            infoRelevantEntities[count2, 1] = "references";
            infoRelevantEntities[count2, 2] = "2";
            count2++;
            // This is the last row, and its index (41) becomes infoRelevantEntitiesCount, so a row
            // added after it needs the count assignment moved with it.
            infoRelevantEntities[count2, 0] = "parameter_value";
            infoRelevantEntities[count2, 1] = "values";
            infoRelevantEntities[count2, 2] = "1";
            infoRelevantEntitiesCount = count2;
        }

        #endregion

        #region "Analysis"

        /// <summary>
        /// Returns the numbers that the table selects for the entity found in startLine and for
        /// subtype subTypeIndex (1-3), as a 1-based array with slot 0 unused. It returns null when
        /// the line starts with '(', names no known entity, or any step throws. skipLine passes
        /// checkSkipLine false so that following a wrapper does not re-enter skipLine.
        /// </summary>
        public static double[] analyseLine(string startLine, int subTypeIndex = 1, bool checkSkipLine = true)
        {
            double[] curLine = null;

            try
            {
                // Trim().Substring(0, 1) throws on a blank or null line, and the catch turns that
                // into null.
                if (startLine.Trim().Substring(0, 1) != "(")
                {
                    if (checkSkipLine)
                        startLine = skipLine(startLine);
                    // This call also sets curEntityIndex, which the next two steps read, so
                    // nothing may call it again in between.
                    string modifString = removeRelevantEntity(startLine, subTypeIndex);

                    if (modifString == "")
                        return null;

                    formatTypes curType = formatTypes.references;
                    // The format word decides how fields are decoded: any word containing 'value'
                    // selects values, anything else selects references. Example: for
                    // "#12=CARTESIAN_POINT('',(0.,1.,2.));", row 10 column 1 holds 'values' and
                    // column 2 holds '0', so all three coordinates come back as [_, 0, 1, 2] (with
                    // '.' as the separator).
                    if (infoRelevantEntities[curEntityIndex, infoRelevantEntitiesMapTypes[subTypeIndex]].ToLower().Contains("value"))
                        curType = formatTypes.values;

                    // The position comes from the column after the format word. Example: for
                    // "#20=ADVANCED_FACE('',(#21),#22,.T.);", subtype 1 uses position 2 and yields
                    // [_, 21], and subtype 2 uses position 3 and yields [_, 22]. The leading "(''"
                    // field counts as position 1.
                    curLine = extractInfoFromLine(modifString, curType, Convert.ToInt32(infoRelevantEntities[curEntityIndex, infoRelevantEntitiesMapTypes[subTypeIndex] + 1]));
                }
            }
            catch (Exception expE)
            {

            }
            return curLine;
        }

        /// <summary>
        /// Replaces a wrapper-entity line by the line it points to. Each name in entitiesToSkip is
        /// tested in order with a case-insensitive substring test against the current text, and
        /// later names are tested against whatever line was read before them. validToReturn is
        /// never set to false, so the outer loop body runs once. If analyseLine returns null,
        /// tempLine[1] throws; the exception propagates to the caller, and analyseLine turns it
        /// into null.
        /// </summary>
        public static string skipLine(string startString)
        {
            string curString = startString;
            string next_String = startString;
            bool validToReturn = false;

            do
            {
                validToReturn = true;
                foreach (string curSkipItem in entitiesToSkip)
                {
                    if (curSkipItem != null && next_String.ToLower().Contains(curSkipItem.ToLower()))
                    {
                        double[] tempLine = analyseLine(next_String, 1, false);
                        next_String = Functions.readLine(Convert.ToInt32(tempLine[1]), false);
                        curString = next_String;
                    }
                }

            } while (!validToReturn);

            return curString;
        }

        /// <summary>
        /// Finds the first table entity named in startString and returns the text after its name,
        /// as passed through removeExceptionalEntity. It returns "" when nothing matches or every
        /// match is rejected. Letter positions are tried from left to right, and at each one every
        /// row from 1 upward, so the leftmost match wins. Letters inside words are tried too, so a
        /// name can match in the middle of a longer word.
        /// </summary>
        private static string removeRelevantEntity(string startString, int subTypeIndex)
        {
            string modifString = "";

            try
            {
                // A leading '(' from complex entity text is dropped before scanning.
                if (startString.Trim().Substring(0, 1) == "(")
                    startString = startString.Substring(1, startString.Length - 1).Trim();
                // Reset here so that a line without a match leaves 0 rather than the previous
                // line's row.
                curEntityIndex = 0;
                int count1 = -1;
                // The loop continues past a match whose exceptional handling returned "", so a
                // later name on the same line can still be taken. A Substring past the end is
                // caught, and the method returns what it has so far.
                do
                {
                    count1++;

                    // parse the start of the line and see if it includes any of the relevant entities. Extract only those in the string
                    string temp = startString.Substring(count1, 1);
                    char curChar = Convert.ToChar(temp);
                    if (char.IsLetter(curChar))
                    {
                        string moddString = startString.Substring(count1, startString.Length - count1).Trim();

                        int count2 = 0;
                        do
                        {
                            count2++;
                            // The text must be strictly longer than the name, so a name with
                            // nothing after it does not match. Both sides are lowercased, so
                            // upper-case STEP names match the lower-case table.
                            if (moddString.Length > infoRelevantEntities[count2, 0].Length && moddString.Substring(0, infoRelevantEntities[count2, 0].Length).ToLower() == infoRelevantEntities[count2, 0].ToLower())
                            {
                                moddString = moddString.Substring(infoRelevantEntities[count2, 0].Length, moddString.Length - infoRelevantEntities[count2, 0].Length);
                                // The name has already been cut off, so removeExceptionalEntity
                                // receives only the argument text, for example "('',(0.,1.,2.));"
                                // for a cartesian_point line.
                                modifString = removeExceptionalEntity(subTypeIndex, count2, moddString.Trim());
                                curEntityIndex = count2;
                                break;
                            }
                        } while (count2 < infoRelevantEntitiesCount);
                    }
                } while (modifString == "" && count1 < startString.Length - 1);
            }
            catch (Exception expE)
            {

            }
            return modifString;
        }

        /// <summary>
        /// Narrows the text that follows a matched name, where count2 is the matched row. All other
        /// rows pass through unchanged. The two bounded rows always drop a leading "()", and only
        /// subtype 1 narrows further. An exception returns modifString as it stood at that moment.
        /// </summary>
        private static string removeExceptionalEntity(int subTypeIndex, int count2, string modifString)
        {
            try
            {

                if (infoRelevantEntities[count2, 0].ToLower() == "global_unit_assigned_context")
                {
                    if (subTypeIndex == 1)
                    {
                        int count3 = -1;
                        do
                        {
                            count3++;
                            // For subtype 1, searches the remainder for another occurrence of the
                            // name and keeps a substring that starts there and is the name's
                            // length shorter than the remainder. If none is found, the search runs
                            // past the end, the exception is caught and the remainder comes back
                            // unchanged.
                            if (modifString.Substring(count3, infoRelevantEntities[count2, 0].Length).ToLower() == "global_unit_assigned_context")
                            {
                                modifString = modifString.Substring(count3, modifString.Length - infoRelevantEntities[count2, 0].Length);
                                break;
                            }
                        } while (count3 < modifString.Length - 1);
                    }
                }
                else if (infoRelevantEntities[count2, 0].ToLower() == "bounded_surface")
                {
                    // Drops the empty parameter list of the bounded part of a complex entity, so
                    // the next part's name comes first.
                    if (modifString.Substring(0, 2) == "()")
                        modifString = modifString.Substring(2, modifString.Length - 2).Trim();

                    if (subTypeIndex == 1)
                    {
                        // Subtype 1 accepts only a following b_spline_surface part: its name is
                        // removed and the text is cut just after the parenthesis that closes its
                        // argument list. Any other following part yields "", which makes
                        // removeRelevantEntity keep scanning.
                        if (modifString.Substring(0, "b_spline_surface".Length).ToLower() == "b_spline_surface")
                        {
                            modifString = modifString.Substring("b_spline_surface".Length, modifString.Length - "b_spline_surface".Length);

                            bool validChar = false;
                            int countOfBraces = 0;
                            int count4 = -1;
                            // Brace counting: '(' adds one and ')' subtracts one, and the cut is
                            // made at the first brace that brings the depth to 0 or below.
                            // Characters before the first brace never cause a cut, because
                            // validChar is still false. Example: "(3,(#1,#2),.U.,.F.,.F.) …"
                            // reaches depth 0 at its fourth brace and keeps
                            // "(3,(#1,#2),.U.,.F.,.F.)".
                            do
                            {
                                count4++;
                                if (modifString.Substring(count4, 1) == "(")
                                {
                                    countOfBraces++;
                                    validChar = true;
                                }
                                else if (modifString.Substring(count4, 1) == ")")
                                {
                                    countOfBraces--;
                                    validChar = true;
                                }

                                if (countOfBraces <= 0)
                                {
                                    if (validChar && (count4 + 1) <= modifString.Length)
                                    {
                                        modifString = modifString.Substring(0, count4 + 1);
                                        break;
                                    }
                                }
                            } while (count4 < modifString.Length - 1);

                        }
                        else
                            modifString = "";
                    }
                }
                else if (infoRelevantEntities[count2, 0].ToLower() == "bounded_curve")
                {
                    if (modifString.Substring(0, 2) == "()")
                        modifString = modifString.Substring(2, modifString.Length - 2).Trim();

                    if (subTypeIndex == 1)
                    {
                        // Same handling as for bounded_surface, applied to a following
                        // b_spline_curve part. Example: "(3,(#1,#2),.UNSPECIFIED.,.F.,.F.)
                        // B_SPLINE_CURVE_WITH_KNOTS(…)" is cut to its first bracketed group, from
                        // which position 0 later returns [_, 1, 2].
                        if (modifString.Substring(0, "b_spline_curve".Length).ToLower() == "b_spline_curve")
                        {
                            modifString = modifString.Substring("b_spline_curve".Length, modifString.Length - "b_spline_curve".Length);
                            bool validChar = false;
                            int countOfBraces = 0;
                            int count4 = -1;
                            do
                            {
                                count4++;
                                if (modifString.Substring(count4, 1) == "(")
                                {
                                    countOfBraces++;
                                    validChar = true;
                                }
                                else if (modifString.Substring(count4, 1) == ")")
                                {
                                    countOfBraces--;
                                    validChar = true;
                                }

                                if (countOfBraces <= 0)
                                {
                                    if (validChar && (count4 + 1) <= modifString.Length)
                                    {
                                        modifString = modifString.Substring(0, count4 + 1);
                                        break;
                                    }
                                }
                            } while (count4 < modifString.Length - 1);
                        }
                        else
                            modifString = "";
                    }
                }
            }
            catch (Exception expE)
            {

            }

            return modifString;
        }

        #endregion

        #region "Extraction"

        /// <summary>
        /// Dispatches on the format: references and values go to their own extractors, while names
        /// leaves the result null. An exception also yields null.
        /// </summary>
        public static double[] extractInfoFromLine(string inputLine, formatTypes targetType, int targetPosition)
        {
            double[] curInfo = null;

            try
            {
                if (targetType == formatTypes.references)
                    curInfo = extractReferencesFromLine(inputLine, targetPosition);
                else if (targetType == formatTypes.values)
                    curInfo = extractValuesFromLine(inputLine, targetPosition);
            }
            catch (Exception expE)
            {
                curInfo = null;
            }

            return curInfo;
        }

        /// <summary>
        /// Collects referenced entity numbers from argument text. Fields are counted from 1 after
        /// regrouping. With targetPosition 0, every field is read until the first field containing
        /// a comma (a regrouped list), which is read whole and ends the scan; otherwise only the
        /// field at targetPosition is read. Fields without '#' are ignored. The result is a 1-based
        /// array sized to the count found, or null when nothing was found or an exception occurred.
        /// </summary>
        private static double[] extractReferencesFromLine(string inputLine, int targetPosition)
        {
            double[] curLine = null;
            double[] tempLine = null;
            int tempLineCount = 0;

            try
            {
                // A plain comma split also cuts through nested lists; fixTempSplit puts each list
                // back into one field.
                string[] temp = inputLine.Split(',');
                temp = fixTempSplit(temp);

                int count1 = 0;
                foreach (string curTemp in temp)
                {
                    count1++;
                    if (targetPosition == 0 || targetPosition == count1)
                    {
                        if (curTemp.Contains(","))
                        {
                            string[] temp2 = curTemp.Split(',');
                            foreach (string curTemp2 in temp2)
                            {
                                double tempVal = removeWrongCharacters(curTemp2, formatTypes.references);
                                if (tempVal != -1111)
                                {
                                    tempLineCount++;
                                    // The buffer is sized on the first hit from the number of
                                    // pieces in the list (or of fields, in the branch below), plus
                                    // one slot for the unused slot 0.
                                    if (tempLineCount == 1)
                                        tempLine = new double[temp2.GetLength(0) + 1];
                                    tempLine[tempLineCount] = tempVal;
                                }
                            }
                            break;
                        }
                        else
                        {
                            double tempVal = removeWrongCharacters(curTemp, formatTypes.references);
                            if (tempVal != -1111)
                            {
                                tempLineCount++;
                                if (tempLineCount == 1)
                                    tempLine = new double[temp.GetLength(0) + 1];
                                tempLine[tempLineCount] = tempVal;
                            }
                        }
                    }
                    // Stops once the requested position has been handled, whether or not it
                    // produced a number.
                    if (targetPosition == count1)
                        break;
                }

                if (tempLineCount > 0)
                {
                    // Copies the hits into an array of exactly tempLineCount + 1 slots, keeping
                    // slot 0 unused.
                    curLine = new double[tempLineCount + 1];
                    int count2 = 0;
                    do
                    {
                        count2++;
                        curLine[count2] = tempLine[count2];
                    } while (count2 < tempLineCount);
                }

            }
            catch (Exception expE)
            {

            }
            return curLine;
        }

        /// <summary>
        /// Follows the same field walk as extractReferencesFromLine, but decodes numbers, and it
        /// skips single fields that contain a quote so that names and strings don't count. As a
        /// side output, slots 1-3 of Start.curItem_Global.stringCoords receive the kept text of the
        /// first three numbers, for example "0.", "1." and "2." for the point line.
        /// </summary>
        private static double[] extractValuesFromLine(string inputLine, int targetPosition)
        {
            // A fresh array is made on every call, so text from a previous line never survives;
            // slot 0 is scratch space that removeWrongCharacters writes.
            Start.curItem_Global.stringCoords = new string[4];
            int count10 = 0;

            double[] curLine = null;
            double[] tempLine = null;
            int tempLineCount = 0;

            try
            {
                string[] temp = inputLine.Split(',');
                temp = fixTempSplit(temp);
                int count1 = 0;
                foreach (string curTemp in temp)
                {
                    count1++;
                    if (targetPosition == 0 || targetPosition == count1)
                    {
                        // A field containing a comma is a regrouped list: all its pieces are
                        // decoded and the scan ends after it. Quotes are not checked in this
                        // branch.
                        if (curTemp.Contains(","))
                        {
                            string[] temp2 = curTemp.Split(',');
                            foreach (string curTemp2 in temp2)
                            {
                                // Cleared before each decode so that the test below sees only this
                                // piece's text.
                                Start.curItem_Global.stringCoords[0] = "";
                                double tempVal = removeWrongCharacters(curTemp2, formatTypes.values);
                                // removeWrongCharacters returns -1111.99111 when a piece holds no
                                // number, and such pieces are not counted.
                                if (tempVal != -1111.99111)
                                {
                                    tempLineCount++;
                                    if (tempLineCount == 1)
                                        tempLine = new double[temp2.GetLength(0) + 1];
                                    count10++;
                                    // count10 counts accepted numbers across the whole line, and
                                    // only the first three are copied into stringCoords.
                                    if (count10 < 4 && Start.curItem_Global.stringCoords[0] != "")
                                        Start.curItem_Global.stringCoords[count10] = Start.curItem_Global.stringCoords[0];
                                    tempLine[tempLineCount] = tempVal;
                                }
                            }
                            break;
                        }
                        else if (!curTemp.Contains("\"") && !curTemp.Contains("'"))
                        {
                            Start.curItem_Global.stringCoords[0] = "";
                            double tempVal = removeWrongCharacters(curTemp, formatTypes.values);
                            if (tempVal != -1111.99111)
                            {
                                tempLineCount++;
                                if (tempLineCount == 1)
                                    tempLine = new double[temp.GetLength(0) + 1];
                                count10++;
                                if (count10 < 4 && Start.curItem_Global.stringCoords[0] != "")
                                    Start.curItem_Global.stringCoords[count10] = Start.curItem_Global.stringCoords[0];
                                tempLine[tempLineCount] = tempVal;
                            }
                        }
                    }
                    if (targetPosition == count1)
                        break;
                }

                if (tempLineCount > 0)
                {
                    curLine = new double[tempLineCount + 1];
                    int count2 = 0;
                    do
                    {
                        count2++;
                        curLine[count2] = tempLine[count2];
                    } while (count2 < tempLineCount);
                }
            }
            catch (Exception expE)
            {

            }
            return curLine;
        }

        /// <summary>
        /// Rejoins comma-split pieces that belong to one parenthesised list, so that such a list
        /// becomes one field again; pieces outside a group are copied as they are. Example:
        /// "('',(0.,1.,2.));" splits into "(''", "(0.", "1.", "2.));" and comes back as "(''" and
        /// "(0.,1.,2.));".
        /// </summary>
        private static string[] fixTempSplit(string[] origTemp)
        {
            string[] temp = null;
            string[] tempFinal = new string[origTemp.GetLength(0)];
            int tempFinalCount = -1;
            string tempFinalString = "";
            int ind = -1;
            bool isGrouped = false;
            bool startsGroup = false;
            int curGroup = 0;
            foreach (string curOrigTemp in origTemp)
            {
                ind++;

                // check to see if initial matches - either begin with ( or have ((
                if (!isGrouped)
                {
                    // In the first piece, '((' without ')' means the argument list's own
                    // parenthesis is followed by a list, and starting the depth at -1 discounts
                    // the outer one. Example: "((1." counts two '(' and ends at depth 1, so
                    // "((1.,0.5,1.))" is regrouped and closes on "1.))" at depth -1.
                    if (ind == 0 && curOrigTemp.Contains("((") && !curOrigTemp.Contains(")"))
                    {
                        curGroup = -1;
                        startsGroup = true;
                    }
                    else if (ind > 0 && curOrigTemp.Contains("(") && !curOrigTemp.Contains(")"))
                    { 
                        // A later piece that opens a parenthesis without closing it starts a group
                        // at depth 0. A piece holding both '(' and ')', such as "(#21)", stays a
                        // single field.
                        curGroup = 0;
                        startsGroup = true;
                    }
                    if (startsGroup)
                    {
                        isGrouped = true;
                        tempFinalString = "";

                        // Only '(' is counted in the opening piece, because the start conditions
                        // ensure it contains no ')'.
                        int count3 = -1;
                        do
                        {
                            count3++;
                            if (curOrigTemp.Substring(count3, 1) == "(")
                                curGroup++;
                        } while (count3 < curOrigTemp.Length - 1);
                    }
                }

                // add to existing temp string
                if (isGrouped)
                {
                    if (startsGroup)
                    {
                        startsGroup = false;
                        tempFinalString = curOrigTemp;
                    }
                    else
                    {
                        // Later pieces are appended with their comma restored, and both kinds of
                        // parenthesis adjust the depth.
                        tempFinalString += "," + curOrigTemp;
                        int count3 = -1;
                        do
                        {
                            count3++;
                            if (curOrigTemp.Substring(count3, 1) == "(")
                                curGroup++;
                            else if (curOrigTemp.Substring(count3, 1) == ")")
                                curGroup--;
                        } while (count3 < curOrigTemp.Length - 1);
                    }

                    // check to see if group has terminated - ) meeting rule - close groups with finished groups
                    if (curGroup <= 0)
                    {
                        // Depth 0 or below closes the group; the closing ')' of the enclosing
                        // argument list can drive it negative, which is why the test is <= 0.
                        isGrouped = false;
                        tempFinalCount++;
                        tempFinal[tempFinalCount] = tempFinalString;
                        tempFinalString = "";
                    }
                }
                else
                {
                    tempFinalCount++;
                    tempFinal[tempFinalCount] = curOrigTemp;
                }
            }
            // A group still open at the end is emitted as it stands, so text with unbalanced
            // parentheses is not lost.
            if (isGrouped && tempFinalString != "")
            {
                tempFinalCount++;
                tempFinal[tempFinalCount] = tempFinalString;
            }
            // Shrinks the oversized buffer to the fields produced; temp stays null only when
            // origTemp is empty.
            if (tempFinalCount > -1)
            {
                temp = new string[tempFinalCount + 1];
                int count3 = -1;
                do
                {
                    count3++;
                    temp[count3] = tempFinal[count3];
                } while (count3 < tempFinalCount);
            }

            return temp;
        }

        #endregion

        #region "Helpers"

        /// <summary>
        /// values and references select the two decoders, and names is handled by neither
        /// extractor.
        /// </summary>
        public enum formatTypes
        {
            values, references, names
        }

        /// <summary>
        /// Extracts one number from a field by keeping the first run of accepted characters and
        /// converting it. For references the run must start with '#' and the digits after it are
        /// returned: "(#21)" gives 21 and "12#3" gives -1111. For values the run goes to
        /// Common.Functions.convertToDouble, and its text is left in
        /// Start.curItem_Global.stringCoords[0]. A field with no number returns -1111 for
        /// references or -1111.99111 for values.
        /// </summary>
        private static double removeWrongCharacters(string inputString, formatTypes targetFormat)
        {
            double referenceValue = 0;

            // A field without any '#' cannot hold a reference, so the scan is skipped.
            if (targetFormat == formatTypes.references && !inputString.Contains("#"))
                return -1111;

            try
            {
                string modString = "";
                int count3 = -1;
                // Walks the field one character at a time, and each accepted character extends
                // modString.
                do
                {
                    count3++;
                    bool curIsValid = false;

                    string curInputString = inputString.Substring(count3, 1);
                    
                    if (targetFormat == formatTypes.references)
                    {
                        if (validElementsReferences.Contains(curInputString))
                        {
                            modString += curInputString;
                            curIsValid = true;
                        }
                    }
                    else if (targetFormat == formatTypes.values)
                    {
                        if (validElementsValues.Contains(curInputString.ToLower()))
                        {
                            modString += curInputString;
                            curIsValid = true;
                        }
                        else
                        {
                            // For values, a character that is neither accepted nor whitespace,
                            // ',', '(', ')', a quote, ';' or '$' discards the run and ends the
                            // scan. A field such as ".T." therefore gives no value.
                            if (curInputString.Trim().Length > 0 && curInputString != "," && curInputString != "(" && curInputString != ")" && curInputString != "\"" && curInputString != "'" && curInputString != ";" && curInputString != "$")
                            {
                                modString = "";
                                break;
                            }
                        }
                    }

                    // Rejected characters before the run are skipped. Once something has been
                    // kept, the first rejected character ends the run, so "(0.5)" keeps "0.5" and
                    // stops at ')'.
                    if (!curIsValid)
                    {
                        if (modString != "")
                            break;
                    }
                } while (count3 < inputString.Length - 1);

                modString = modString.Trim();
                
                if (targetFormat == formatTypes.references)
                {
                    if (modString.Substring(0, 1) == "#")
                        referenceValue = Convert.ToDouble(modString.Substring(1, modString.Length - 1).Trim());
                    else
                        referenceValue = -1111;
                }
                else if (targetFormat == formatTypes.values)
                {
                    try
                    {
                        // A non-empty run is recorded in stringCoords[0] before conversion so the
                        // caller can keep its text; a conversion failure clears the slot again and
                        // returns the sentinel.
                        if (modString.Trim().Length > 0)
                        {
                            Start.curItem_Global.stringCoords[0] = modString;
                            referenceValue = Common.Functions.convertToDouble(modString);
                        }
                        else
                        {
                            referenceValue = -1111.99111;
                            Start.curItem_Global.stringCoords[0] = "";
                        }
                    }
                    catch (Exception expEA)
                    {
                        referenceValue = -1111.99111;
                        Start.curItem_Global.stringCoords[0] = "";
                    }
                }
            }
            catch (Exception expE)
            {

            }
            return referenceValue;
        }

        #endregion
    }
}
