/*
 * Builds closed outlines from 1-based double[,] coordinate tables and hands them on for storage.
 * Most outlines are rectangles built from two first components and two second components. One is a
 * six-point outline. Each builder writes the corners as "x,y" strings, rounded to six decimals,
 * into the straights table of XML.XMLObjects.Main.tempObject[tempVar], then calls
 * Functions.storingValues_POLYGON and, when that returns true, createNewXMLObject with the polygon
 * type. Shared state in curFile_XML and curItem_Global carries values between calls:
 * standardRound1_POLYGON records polygonPrevCoords that later builders read, and some methods hold
 * a candidate until a later call matches it.
 */
namespace STEP.Polygons
{
    using System;

    /// <summary>
    /// Holds only static methods and no fields of its own. All state these methods read or change
    /// sits on XML.XMLObjects.Main and Common.Start.curItem_Global, so two callers working on the
    /// same tempVar slot see each other's effects.
    /// </summary>
    internal class Types
    {
        /// <summary>
        /// Detects a rectangle that needs two consecutive inputs. The first matching input is
        /// parked as a pending special case. A second input that agrees on [1,1] but differs on
        /// [1,2] is run through several rejection tests; if it survives, one rectangle is emitted
        /// that combines both inputs. Any input that does not fit the pattern drops the pending
        /// case. The method also records polygonPrevCoords and polygonPrevHeight on every call,
        /// which later builders read.
        /// </summary>
        public static void standardRound1_POLYGON(double[,] inputCoords, string[,] inputCoords2, bool storePolygon, int tempVar)
        {
            bool flag;
            // The slot must exist before the later writes to tempObject[tempVar], so an empty slot
            // is created first; an existing slot is left untouched here.
            if (XML.XMLObjects.Main.tempObject[tempVar] == null)
            {
                XML.Running.Current_OBJECT.restart(tempVar);
            }
            // Recorded on every call, before any test, so later calls see these three values even
            // when this input is rejected: [1] comes from row 1 column 2, [2] from row 2 column 1,
            // and [3] from row 4 column 1.
            XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[1] = inputCoords[1, 2];
            XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[2] = inputCoords[2, 1];
            XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[3] = inputCoords[4, 1];
            // Pattern test: rows 1 to 4 share one column-2 value, row 1 and row 3 share a column-1
            // value, and that column-1 value differs from the shared column-2 value. For example,
            // rows with column 2 all 5 and rows 1 and 3 with column 1 equal to 0 pass; if row 1
            // column 1 were also 5, the input is rejected.
            if ((((inputCoords[1, 2] == inputCoords[2, 2]) && (inputCoords[1, 2] == inputCoords[3, 2])) && ((inputCoords[1, 2] == inputCoords[4, 2]) && (inputCoords[1, 1] == inputCoords[3, 1]))) && (inputCoords[1, 1] != inputCoords[1, 2]))
            {
                // With nothing pending, this input is parked together with the current relative
                // height, and nothing is emitted on this call.
                if (!XML.XMLObjects.Main.curFile_XML.polygonSpecialCase)
                {
                    XML.XMLObjects.Main.curFile_XML.polygonSpecialCase = true;
                    // Only the array reference is stored, so the pending coordinates reflect any
                    // later change the caller makes to the same array.
                    XML.XMLObjects.Main.curFile_XML.polygonSpecialCasePrevCoords = inputCoords;
                    XML.XMLObjects.Main.curFile_XML.polygonSpecialCasePrevHeight = Common.Start.curItem_Global.relHeight;
                }
                else if ((XML.XMLObjects.Main.curFile_XML.polygonSpecialCasePrevCoords[1, 1] == inputCoords[1, 1]) && (XML.XMLObjects.Main.curFile_XML.polygonSpecialCasePrevCoords[1, 2] != inputCoords[1, 2]))
                {
                    // A second matching input has arrived: same [1,1] as the parked one but a
                    // different [1,2]. flag starts true, and each of the following tests can veto
                    // the emit.
                    flag = true;
                    // Vetoes when rows 1, 3 and 4 of polygonSpecialCaseSkipCoords share one
                    // column-1 value and also share one column-2 value. Those skip coordinates are
                    // read here but not written anywhere in these methods.
                    if (((XML.XMLObjects.Main.curFile_XML.polygonSpecialCaseSkipCoords[1, 1] == XML.XMLObjects.Main.curFile_XML.polygonSpecialCaseSkipCoords[3, 1]) && (XML.XMLObjects.Main.curFile_XML.polygonSpecialCaseSkipCoords[1, 1] == XML.XMLObjects.Main.curFile_XML.polygonSpecialCaseSkipCoords[4, 1])) && ((XML.XMLObjects.Main.curFile_XML.polygonSpecialCaseSkipCoords[1, 2] == XML.XMLObjects.Main.curFile_XML.polygonSpecialCaseSkipCoords[3, 2]) && (XML.XMLObjects.Main.curFile_XML.polygonSpecialCaseSkipCoords[1, 2] == XML.XMLObjects.Main.curFile_XML.polygonSpecialCaseSkipCoords[4, 2])))
                    {
                        flag = false;
                    }
                    // Also vetoes when rows 1 to 4 of the skip coordinates share column 1 and rows
                    // 1 and 3 share column 2. This only runs if the previous test left flag true.
                    if (((flag && (XML.XMLObjects.Main.curFile_XML.polygonSpecialCaseSkipCoords[1, 1] == XML.XMLObjects.Main.curFile_XML.polygonSpecialCaseSkipCoords[2, 1])) && ((XML.XMLObjects.Main.curFile_XML.polygonSpecialCaseSkipCoords[1, 1] == XML.XMLObjects.Main.curFile_XML.polygonSpecialCaseSkipCoords[3, 1]) && (XML.XMLObjects.Main.curFile_XML.polygonSpecialCaseSkipCoords[1, 1] == XML.XMLObjects.Main.curFile_XML.polygonSpecialCaseSkipCoords[4, 1]))) && (XML.XMLObjects.Main.curFile_XML.polygonSpecialCaseSkipCoords[1, 2] == XML.XMLObjects.Main.curFile_XML.polygonSpecialCaseSkipCoords[3, 2]))
                    {
                        flag = false;
                    }
                    // Vetoes when the parked row 4 and the new row 2 have exactly equal column-1
                    // values and Common.Functions.comparingSimilarVals reports the parked row 2
                    // and the new row 4 column-1 values as similar under the 0.985 argument.
                    if (((flag && (XML.XMLObjects.Main.curFile_XML.polygonSpecialCasePrevCoords[4, 1] == inputCoords[2, 1])) && Common.Functions.comparingSimilarVals(XML.XMLObjects.Main.curFile_XML.polygonSpecialCasePrevCoords[2, 1], inputCoords[4, 1], 0.985)))
                    {
                        flag = false;
                    }
                    // Vetoes when the shared column-2 value is negative in both the parked and the
                    // new input. If either one is zero or positive, the emit can go ahead.
                    if ((flag && (XML.XMLObjects.Main.curFile_XML.polygonSpecialCasePrevCoords[1, 2] < 0)) && (inputCoords[1, 2] < 0))
                    {
                        flag = false;
                    }
                    if (flag)
                    {
                        // The loop checks rows 2 to 4 against row 1 for column 2, in both the new
                        // and the parked input; flag2 drops to false at the first row that
                        // differs.
                        double num = inputCoords[1, 2];
                        double num2 = XML.XMLObjects.Main.curFile_XML.polygonSpecialCasePrevCoords[1, 2];
                        int num3 = 1;
                        bool flag2 = true;
                        // The do-while first moves num3 from 1 to 2, so row 1 is never compared
                        // with itself. The loop exits after row 4.
                        do
                        {
                            num3++;
                            if ((inputCoords[num3, 2] != num) || (XML.XMLObjects.Main.curFile_XML.polygonSpecialCasePrevCoords[num3, 2] != num2))
                            {
                                flag2 = false;
                                break;
                            }
                        }
                        while (num3 < 4);
                        // A last veto: both inputs agree in column 2 row by row, agree on rows 1
                        // and 3 of column 1, and differ on both rows 2 and 4 of column 1.
                        if ((((flag2 && (inputCoords[1, 1] == XML.XMLObjects.Main.curFile_XML.polygonSpecialCasePrevCoords[1, 1])) && ((inputCoords[3, 1] == XML.XMLObjects.Main.curFile_XML.polygonSpecialCasePrevCoords[3, 1]) && (inputCoords[2, 1] != XML.XMLObjects.Main.curFile_XML.polygonSpecialCasePrevCoords[2, 1]))) && (inputCoords[4, 1] != XML.XMLObjects.Main.curFile_XML.polygonSpecialCasePrevCoords[4, 1])))
                        {
                            flag = false;
                        }
                    }
                    if (flag)
                    {
                        // Restarts the slot before the rectangle is written, so nothing left over
                        // from earlier use of tempVar stays in straights.
                        XML.Running.Current_OBJECT.restart(tempVar);
                        // Corners run (parked[4,1], new[2,2]) → (parked[2,1], new[2,2]) →
                        // (parked[2,1], parked[1,2]) → (parked[4,1], parked[1,2]) and back. For
                        // example, parked row 4 column 1 = 10, parked row 2 column 1 = 0, parked
                        // column 2 = 5 and new column 2 = 9 give a rectangle with first components
                        // 10 and 0 and second components 9 and 5.
                        XML.XMLObjects.Main.tempObject[tempVar].straights[1, 1] = Common.Functions.convertDoubleToString(Math.Round(XML.XMLObjects.Main.curFile_XML.polygonSpecialCasePrevCoords[4, 1], 6)) + "," + Common.Functions.convertDoubleToString(Math.Round(inputCoords[2, 2], 6));
                        XML.XMLObjects.Main.tempObject[tempVar].straights[1, 2] = Common.Functions.convertDoubleToString(Math.Round(XML.XMLObjects.Main.curFile_XML.polygonSpecialCasePrevCoords[2, 1], 6)) + "," + Common.Functions.convertDoubleToString(Math.Round(inputCoords[2, 2], 6));
                        XML.XMLObjects.Main.tempObject[tempVar].straights[2, 1] = XML.XMLObjects.Main.tempObject[tempVar].straights[1, 2];
                        XML.XMLObjects.Main.tempObject[tempVar].straights[2, 2] = Common.Functions.convertDoubleToString(Math.Round(XML.XMLObjects.Main.curFile_XML.polygonSpecialCasePrevCoords[2, 1], 6)) + "," + Common.Functions.convertDoubleToString(Math.Round(XML.XMLObjects.Main.curFile_XML.polygonSpecialCasePrevCoords[1, 2], 6));
                        XML.XMLObjects.Main.tempObject[tempVar].straights[3, 1] = XML.XMLObjects.Main.tempObject[tempVar].straights[2, 2];
                        XML.XMLObjects.Main.tempObject[tempVar].straights[3, 2] = Common.Functions.convertDoubleToString(Math.Round(XML.XMLObjects.Main.curFile_XML.polygonSpecialCasePrevCoords[4, 1], 6)) + "," + Common.Functions.convertDoubleToString(Math.Round(XML.XMLObjects.Main.curFile_XML.polygonSpecialCasePrevCoords[1, 2], 6));
                        XML.XMLObjects.Main.tempObject[tempVar].straights[4, 1] = XML.XMLObjects.Main.tempObject[tempVar].straights[3, 2];
                        XML.XMLObjects.Main.tempObject[tempVar].straights[4, 2] = XML.XMLObjects.Main.tempObject[tempVar].straights[1, 1];
                        // Four segments; every start repeats the previous end, and segment 4 ends
                        // at the first start, which closes the outline.
                        XML.XMLObjects.Main.tempObject[tempVar].straightsCount = 4;
                        bool flag3 = true;
                        // The duplicate check through Functions.checkExistingCommon_Polygon only
                        // runs once at least one polygon has been counted. On the first polygon
                        // flag3 stays true.
                        if (XML.XMLObjects.Main.curFile_XML.polygonCount > 0)
                        {
                            flag3 = Functions.checkExistingCommon_Polygon(tempVar, 3);
                        }
                        // Storage happens only for top or bottom views. For any other view the
                        // pending special case is not cleared, so it stays parked for the next
                        // call.
                        if (flag3 && ((Common.Start.curItem_Global.viewType == Common.Variables.viewType.top) || (Common.Start.curItem_Global.viewType == Common.Variables.viewType.bottom)))
                        {
                            // Index 0 is passed as 0.0, and index 1 carries the relative height
                            // given to storage.
                            double[] numArray = new double[2];
                            numArray[0] = 0.0;
                            numArray[1] = Common.Start.curItem_Global.relHeight;
                            // Uses the larger of the height saved with the parked input and the
                            // current height, and also writes it back to curItem_Global. For
                            // example, saved 4 and current 2 give 4 for both.
                            if (XML.XMLObjects.Main.curFile_XML.polygonSpecialCasePrevHeight > numArray[1])
                            {
                                Common.Start.curItem_Global.relHeight = XML.XMLObjects.Main.curFile_XML.polygonSpecialCasePrevHeight;
                                numArray[1] = XML.XMLObjects.Main.curFile_XML.polygonSpecialCasePrevHeight;
                            }
                            // tempVar + 1 is passed as the last argument here, while
                            // createNewXMLObject below receives tempVar.
                            bool flag4 = Functions.storingValues_POLYGON(XML.XMLObjects.Main.tempObject[tempVar].straights, numArray, Common.Start.curItem_Global.viewType, storePolygon, false, tempVar + 1);
                            if (flag4)
                            {
                                XML.XMLObjects.Main.createNewXMLObject(Common.Variables.XMLObjectType2.polygon, false, false, tempVar);
                            }
                            // After a stored-or-rejected attempt in a top or bottom view, the
                            // pending case and polygonsRound are reset so the next input starts
                            // fresh. polygonSpecialCasePrevCoords gets a new 10x10 zero array.
                            XML.XMLObjects.Main.curFile_XML.polygonSpecialCase = false;
                            XML.XMLObjects.Main.curFile_XML.polygonSpecialCasePrevCoords = new double[10, 10];
                            XML.XMLObjects.Main.curFile_XML.polygonsRound = 0;
                        }
                    }
                }
                else
                {
                    // A second matching input that does not pair with the parked one (a different
                    // [1,1], or the same [1,2]) discards the parked one instead of replacing it.
                    // The current input is therefore not parked either.
                    XML.XMLObjects.Main.curFile_XML.polygonSpecialCase = false;
                    XML.XMLObjects.Main.curFile_XML.polygonSpecialCasePrevCoords = new double[10, 10];
                }
            }
            else if (XML.XMLObjects.Main.curFile_XML.polygonSpecialCase)
            {
                // An input outside the pattern cancels any pending case, so the two matching
                // inputs must arrive back to back.
                XML.XMLObjects.Main.curFile_XML.polygonSpecialCase = false;
                XML.XMLObjects.Main.curFile_XML.polygonSpecialCasePrevCoords = new double[10, 10];
            }
            // Saved on every path, so the next call to a method that reads polygonPrevHeight sees
            // this call's height.
            XML.XMLObjects.Main.curFile_XML.polygonPrevHeight = Common.Start.curItem_Global.relHeight;
        }

        /// <summary>
        /// Builds one rectangle from a single input, checks it with
        /// Functions.checkValidity_POLYGON, and stores it only when it is valid and storePolygon is
        /// true. Both polygonsRound and polygonPrevCoords are reset at the end whether or not
        /// anything was stored.
        /// </summary>
        public static void fromSplines_POLYGON(double[,] inputCoords, bool storePolygon, int tempVar)
        {
            // A 5 x 3 table, because indices 1 to 4 and 1 to 2 are used and index 0 is left empty,
            // as in the straights tables.
            string[,] outputCoords = new string[5, 3];
            if (XML.XMLObjects.Main.tempObject[tempVar] == null)
            {
                XML.Running.Current_OBJECT.restart(tempVar);
            }
            // Corners run (in[2,1], in[3,2]) → (in[1,2], in[3,2]) → (in[1,2], in[2,2]) → (in[2,1],
            // in[2,2]) and back. The first components come from in[2,1] and in[1,2], and the
            // second components from in[3,2] and in[2,2].
            outputCoords[1, 1] = Common.Functions.convertDoubleToString(Math.Round(inputCoords[2, 1], 6)) + "," + Common.Functions.convertDoubleToString(Math.Round(inputCoords[3, 2], 6));
            outputCoords[1, 2] = Common.Functions.convertDoubleToString(Math.Round(inputCoords[1, 2], 6)) + "," + Common.Functions.convertDoubleToString(Math.Round(inputCoords[3, 2], 6));
            outputCoords[2, 1] = outputCoords[1, 2];
            outputCoords[2, 2] = Common.Functions.convertDoubleToString(Math.Round(inputCoords[1, 2], 6)) + "," + Common.Functions.convertDoubleToString(Math.Round(inputCoords[2, 2], 6));
            outputCoords[3, 1] = outputCoords[2, 2];
            outputCoords[3, 2] = Common.Functions.convertDoubleToString(Math.Round(inputCoords[2, 1], 6)) + "," + Common.Functions.convertDoubleToString(Math.Round(inputCoords[2, 2], 6));
            outputCoords[4, 1] = outputCoords[3, 2];
            outputCoords[4, 2] = outputCoords[1, 1];
            // Storage is only attempted when checkValidity_POLYGON accepts the string table. When
            // it rejects it, only the resets at the end run.
            bool flag = Functions.checkValidity_POLYGON(outputCoords);
            if (flag)
            {
                double[] numArray = new double[2];
                numArray[0] = 0.0;
                numArray[1] = Common.Start.curItem_Global.relHeight;
                // Column 6 needs at least seven columns; with a narrower array the read throws
                // IndexOutOfRangeException, the empty catch swallows it, and the current relative
                // height is kept.
                try
                {
                    // When rows 1 and 2 carry the same column-6 value, that value, rounded to six
                    // decimals, becomes both the stored height and curItem_Global.relHeight.
                    if (inputCoords[1, 6] == inputCoords[2, 6])
                    {
                        numArray[1] = Math.Round(inputCoords[1, 6], 6);
                        Common.Start.curItem_Global.relHeight = numArray[1];
                    }
                }
                catch
                {
                }
                // When storePolygon is false, validity and height are still worked out, and
                // relHeight may already have been changed, but nothing is stored.
                if (storePolygon)
                {
                    // Unlike most builders here, this one passes tempVar rather than tempVar + 1.
                    // It also passes true as the third argument of createNewXMLObject below.
                    flag = Functions.storingValues_POLYGON(outputCoords, numArray, Common.Start.curItem_Global.viewType, storePolygon, false, tempVar);
                    if (flag)
                    {
                        XML.XMLObjects.Main.createNewXMLObject(Common.Variables.XMLObjectType2.polygon, false, true, tempVar);
                    }
                }
            }
            // polygonPrevCoords is replaced with a new zero array of length 10, so a later builder
            // that reads indices 1 to 3 gets zeros until standardRound1_POLYGON records them
            // again.
            XML.XMLObjects.Main.curFile_XML.polygonsRound = 0;
            XML.XMLObjects.Main.curFile_XML.polygonPrevCoords = new double[10];
        }

        /// <summary>
        /// Pairs the input with polygonsInverseRound1PrevVals held in curFile_XML. A rectangle is
        /// emitted only when rows 2 and 4 of column 1 match the held values and none of six
        /// rejection tests fires. One special pattern rewrites coordinates in both arrays before
        /// the emit. polygonsInverseRound1Present is cleared on every path.
        /// </summary>
        public static void inverseRound1_POLYGON(double[,] inputCoords, bool storePolygon, int tempVar)
        {
            bool flag = false;
            if (XML.XMLObjects.Main.tempObject[tempVar] == null)
            {
                XML.Running.Current_OBJECT.restart(tempVar);
            }
            // flag2 controls whether relHeight is set back to polygonsInverseRound1PrevHeight
            // before storage. Only the remap branch below clears it.
            bool flag2 = true;
            bool flag3 = false;
            // This is the entry condition. If column 1 of rows 2 and 4 differs from the held
            // values, flag3 stays false and nothing is built.
            if ((inputCoords[2, 1] == XML.XMLObjects.Main.curFile_XML.polygonsInverseRound1PrevVals[2, 1]) && (inputCoords[4, 1] == XML.XMLObjects.Main.curFile_XML.polygonsInverseRound1PrevVals[4, 1]))
            {
                flag3 = true;
                // Rejects an input whose rows 1 and 3 are identical to the held ones, in both
                // columns.
                if ((inputCoords[1, 1] == XML.XMLObjects.Main.curFile_XML.polygonsInverseRound1PrevVals[1, 1]) && (((inputCoords[1, 2] == XML.XMLObjects.Main.curFile_XML.polygonsInverseRound1PrevVals[1, 2]) && (inputCoords[3, 1] == XML.XMLObjects.Main.curFile_XML.polygonsInverseRound1PrevVals[3, 1])) && (inputCoords[3, 2] == XML.XMLObjects.Main.curFile_XML.polygonsInverseRound1PrevVals[3, 2])))
                {
                    flag3 = false;
                }
                // Rejects when rows 1 and 3 share a column-2 value that also equals both held rows
                // 1 and 3 in column 2.
                if (((inputCoords[1, 2] == inputCoords[3, 2]) && (inputCoords[1, 2] == XML.XMLObjects.Main.curFile_XML.polygonsInverseRound1PrevVals[1, 2])) && (inputCoords[1, 2] == XML.XMLObjects.Main.curFile_XML.polygonsInverseRound1PrevVals[3, 2]))
                {
                    flag3 = false;
                }
                // Rejects when the held row 2 column-2 value equals the new rows 3 and 4, and the
                // held row 4 equals the new row 2.
                if (((XML.XMLObjects.Main.curFile_XML.polygonsInverseRound1PrevVals[2, 2] == inputCoords[3, 2]) && (XML.XMLObjects.Main.curFile_XML.polygonsInverseRound1PrevVals[2, 2] == inputCoords[4, 2])) && (XML.XMLObjects.Main.curFile_XML.polygonsInverseRound1PrevVals[4, 2] == inputCoords[2, 2]))
                {
                    flag3 = false;
                }
                // Rejects when held rows 1 and 3 both equal the new row 1 in column 2, and the
                // held row 2 equals the new row 4.
                if (((XML.XMLObjects.Main.curFile_XML.polygonsInverseRound1PrevVals[1, 2] == inputCoords[1, 2]) && (XML.XMLObjects.Main.curFile_XML.polygonsInverseRound1PrevVals[3, 2] == inputCoords[1, 2])) && (XML.XMLObjects.Main.curFile_XML.polygonsInverseRound1PrevVals[2, 2] == inputCoords[4, 2]))
                {
                    flag3 = false;
                }
                // Rejects when the held row 2 column-2 value equals new rows 1, 2 and 3 while the
                // new row 4 differs from row 3.
                if (((XML.XMLObjects.Main.curFile_XML.polygonsInverseRound1PrevVals[2, 2] == inputCoords[1, 2]) && (XML.XMLObjects.Main.curFile_XML.polygonsInverseRound1PrevVals[2, 2] == inputCoords[2, 2])) && ((XML.XMLObjects.Main.curFile_XML.polygonsInverseRound1PrevVals[2, 2] == inputCoords[3, 2]) && (inputCoords[3, 2] != inputCoords[4, 2])))
                {
                    flag3 = false;
                }
                // The comparison is made at two decimals. For example, held 3.141 and new 3.138
                // both round to 3.14, so the input is rejected even though the values are not
                // equal.
                if (Math.Round(XML.XMLObjects.Main.curFile_XML.polygonsInverseRound1PrevVals[4, 2], 2) == Math.Round(inputCoords[1, 2], 2))
                {
                    flag3 = false;
                }
                if (flag3)
                {
                    // The remap pattern: rows 1 and 3 of column 1 differ but each matches its held
                    // value, rows 2 and 4 of column 1 are equal, match the held values and are
                    // exactly 0, new rows 2 and 4 of column 2 differ from the held ones, and the
                    // held rows 2 and 4 of column 2 differ from each other.
                    if ((((inputCoords[1, 1] != inputCoords[3, 1]) && (inputCoords[1, 1] == XML.XMLObjects.Main.curFile_XML.polygonsInverseRound1PrevVals[1, 1])) && ((inputCoords[3, 1] == XML.XMLObjects.Main.curFile_XML.polygonsInverseRound1PrevVals[3, 1]) && (inputCoords[2, 1] == inputCoords[4, 1]))) && ((((inputCoords[2, 1] == XML.XMLObjects.Main.curFile_XML.polygonsInverseRound1PrevVals[2, 1]) && (inputCoords[4, 1] == XML.XMLObjects.Main.curFile_XML.polygonsInverseRound1PrevVals[4, 1])) && ((inputCoords[2, 1] == 0.0) && (inputCoords[2, 2] != XML.XMLObjects.Main.curFile_XML.polygonsInverseRound1PrevVals[2, 2]))) && ((inputCoords[4, 2] != XML.XMLObjects.Main.curFile_XML.polygonsInverseRound1PrevVals[4, 2]) && (XML.XMLObjects.Main.curFile_XML.polygonsInverseRound1PrevVals[2, 2] != XML.XMLObjects.Main.curFile_XML.polygonsInverseRound1PrevVals[4, 2]))))
                    {
                        // Inside that pattern, rows 1 to 3 must share one column-2 value that row
                        // 4 does not have. Otherwise the whole input is dropped.
                        if ((inputCoords[1, 2] == inputCoords[2, 2]) && (inputCoords[1, 2] == inputCoords[3, 2]) && (inputCoords[1, 2] != inputCoords[4, 2]))
                        {
                            // The old values are copied out first, because the four writes below
                            // overwrite entries that later writes still need.
                            double num = inputCoords[1, 1];
                            double num2 = inputCoords[3, 1];
                            double num3 = inputCoords[1, 2];
                            double num4 = inputCoords[4, 2];
                            // After the swap the emit below reads new[1,2] = old[1,1], held[4,2] =
                            // old[1,2], held[3,1] = old[4,2] and new[1,1] = old[3,1]. For example,
                            // [1,1]=2, [3,1]=6, rows 1 to 3 in column 2 = 4 and [4,2]=9 give
                            // corners (2,4),(2,9),(6,9),(6,4). Both the caller's array and the
                            // shared held values are changed.
                            inputCoords[1, 2] = num;
                            XML.XMLObjects.Main.curFile_XML.polygonsInverseRound1PrevVals[4, 2] = num3;
                            XML.XMLObjects.Main.curFile_XML.polygonsInverseRound1PrevVals[3, 1] = num4;
                            inputCoords[1, 1] = num2;
                            // After a remap the stored height is not restored.
                            flag2 = false;
                        }
                        else
                        {
                            // The remap pattern matched but the column-2 shape did not, so nothing
                            // is emitted.
                            flag3 = false;
                        }
                    }
                }
            }
            if (flag3)
            {
                XML.Running.Current_OBJECT.restart(tempVar);
                // Corners run (new[1,2], held[4,2]) → (new[1,2], held[3,1]) → (new[1,1],
                // held[3,1]) → (new[1,1], held[4,2]) and back. The first components come from the
                // new input and the second components from the held values.
                XML.XMLObjects.Main.tempObject[tempVar].straights[1, 1] = Common.Functions.convertDoubleToString(Math.Round(inputCoords[1, 2], 6)) + "," + Common.Functions.convertDoubleToString(Math.Round(XML.XMLObjects.Main.curFile_XML.polygonsInverseRound1PrevVals[4, 2], 6));
                XML.XMLObjects.Main.tempObject[tempVar].straights[1, 2] = Common.Functions.convertDoubleToString(Math.Round(inputCoords[1, 2], 6)) + "," + Common.Functions.convertDoubleToString(Math.Round(XML.XMLObjects.Main.curFile_XML.polygonsInverseRound1PrevVals[3, 1], 6));
                XML.XMLObjects.Main.tempObject[tempVar].straights[2, 1] = XML.XMLObjects.Main.tempObject[tempVar].straights[1, 2];
                XML.XMLObjects.Main.tempObject[tempVar].straights[2, 2] = Common.Functions.convertDoubleToString(Math.Round(inputCoords[1, 1], 6)) + "," + Common.Functions.convertDoubleToString(Math.Round(XML.XMLObjects.Main.curFile_XML.polygonsInverseRound1PrevVals[3, 1], 6));
                XML.XMLObjects.Main.tempObject[tempVar].straights[3, 1] = XML.XMLObjects.Main.tempObject[tempVar].straights[2, 2];
                XML.XMLObjects.Main.tempObject[tempVar].straights[3, 2] = Common.Functions.convertDoubleToString(Math.Round(inputCoords[1, 1], 6)) + "," + Common.Functions.convertDoubleToString(Math.Round(XML.XMLObjects.Main.curFile_XML.polygonsInverseRound1PrevVals[4, 2], 6));
                XML.XMLObjects.Main.tempObject[tempVar].straights[4, 1] = XML.XMLObjects.Main.tempObject[tempVar].straights[3, 2];
                XML.XMLObjects.Main.tempObject[tempVar].straights[4, 2] = XML.XMLObjects.Main.tempObject[tempVar].straights[1, 1];
                XML.XMLObjects.Main.tempObject[tempVar].straightsCount = 4;
                // numArray[1] takes relHeight before the restore below. The storage call therefore
                // receives the height current at entry, while curItem_Global.relHeight may hold
                // polygonsInverseRound1PrevHeight.
                double[] numArray = new double[2];
                numArray[0] = 0.0;
                numArray[1] = Common.Start.curItem_Global.relHeight;
                if (flag2)
                {
                    Common.Start.curItem_Global.relHeight = XML.XMLObjects.Main.curFile_XML.polygonsInverseRound1PrevHeight;
                }
                // Stores with tempVar + 1, and creates the XML object only when storage returns
                // true; storePolygon is passed through and not tested here.
                flag = Functions.storingValues_POLYGON(XML.XMLObjects.Main.tempObject[tempVar].straights, numArray, Common.Start.curItem_Global.viewType, storePolygon, false, tempVar + 1);
                if (flag)
                {
                    XML.XMLObjects.Main.createNewXMLObject(Common.Variables.XMLObjectType2.polygon, false, false, tempVar);
                }
                // Clearing the present marker and polygonsRound ends the pending state after an
                // emit attempt, whether or not storage succeeded.
                XML.XMLObjects.Main.curFile_XML.polygonsInverseRound1Present = false;
                XML.XMLObjects.Main.curFile_XML.polygonsRound = 0;
            }
            else
            {
                // Without an emit the present marker is still cleared, so a held candidate is
                // offered to one call only.
                XML.XMLObjects.Main.curFile_XML.polygonsInverseRound1Present = false;
            }
            if (flag)
            {
                XML.XMLObjects.Main.curFile_XML.polygonsInverseRound1Present = false;
            }
        }

        /// <summary>
        /// Builds one rectangle without a validity check, chosen by type0. Type 1 reads only the
        /// input and sets relHeight to 0. Type 2 combines the input's [2,2] with polygonPrevCoords
        /// from an earlier standardRound1_POLYGON call. Heights are then recomputed by
        /// Heights.heights_viewType_main and copied into the slot before storage.
        /// </summary>
        public static void onePolygonRound1_POLYGON(double[,] inputCoords, bool storePolygon, int type0, int tempVar)
        {
            // The slot is restarted unconditionally, so with a type0 other than 1 or 2, straights
            // keeps whatever restart left while straightsCount is still set to 4.
            XML.Running.Current_OBJECT.restart(tempVar);
            XML.XMLObjects.Main.tempObject[tempVar].straightsCount = 4;
            if (type0 == 1)
            {
                // Type 1 corners run (in[1,2], in[2,1]) → (in[1,1], in[2,1]) → (in[1,1], in[2,2])
                // → (in[1,2], in[2,2]) and back. Row 1 supplies both first components and row 2
                // both second components.
                XML.XMLObjects.Main.tempObject[tempVar].straights[1, 1] = Common.Functions.convertDoubleToString(Math.Round(inputCoords[1, 2], 6)) + "," + Common.Functions.convertDoubleToString(Math.Round(inputCoords[2, 1], 6));
                XML.XMLObjects.Main.tempObject[tempVar].straights[1, 2] = Common.Functions.convertDoubleToString(Math.Round(inputCoords[1, 1], 6)) + "," + Common.Functions.convertDoubleToString(Math.Round(inputCoords[2, 1], 6));
                XML.XMLObjects.Main.tempObject[tempVar].straights[2, 1] = XML.XMLObjects.Main.tempObject[tempVar].straights[1, 2];
                XML.XMLObjects.Main.tempObject[tempVar].straights[2, 2] = Common.Functions.convertDoubleToString(Math.Round(inputCoords[1, 1], 6)) + "," + Common.Functions.convertDoubleToString(Math.Round(inputCoords[2, 2], 6));
                XML.XMLObjects.Main.tempObject[tempVar].straights[3, 1] = XML.XMLObjects.Main.tempObject[tempVar].straights[2, 2];
                XML.XMLObjects.Main.tempObject[tempVar].straights[3, 2] = Common.Functions.convertDoubleToString(Math.Round(inputCoords[1, 2], 6)) + "," + Common.Functions.convertDoubleToString(Math.Round(inputCoords[2, 2], 6));
                XML.XMLObjects.Main.tempObject[tempVar].straights[4, 1] = XML.XMLObjects.Main.tempObject[tempVar].straights[3, 2];
                XML.XMLObjects.Main.tempObject[tempVar].straights[4, 2] = XML.XMLObjects.Main.tempObject[tempVar].straights[1, 1];
                // Zeroed before Heights.heights_viewType_main runs, so that call starts from a
                // relative height of 0 in type 1.
                Common.Start.curItem_Global.relHeight = 0.0;
            }
            else if (type0 == 2)
            {
                // Type 2 corners run (prev[3], in[2,2]) → (prev[2], in[2,2]) → (prev[2], prev[1])
                // → (prev[3], prev[1]) and back, the same layout standardRound2_POLYGON uses for
                // types 1 and 4.
                XML.XMLObjects.Main.tempObject[tempVar].straights[1, 1] = Common.Functions.convertDoubleToString(Math.Round(XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[3], 6)) + "," + Common.Functions.convertDoubleToString(Math.Round(inputCoords[2, 2], 6));
                XML.XMLObjects.Main.tempObject[tempVar].straights[1, 2] = Common.Functions.convertDoubleToString(Math.Round(XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[2], 6)) + "," + Common.Functions.convertDoubleToString(Math.Round(inputCoords[2, 2], 6));
                XML.XMLObjects.Main.tempObject[tempVar].straights[2, 1] = XML.XMLObjects.Main.tempObject[tempVar].straights[1, 2];
                XML.XMLObjects.Main.tempObject[tempVar].straights[2, 2] = Common.Functions.convertDoubleToString(Math.Round(XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[2], 6)) + "," + Common.Functions.convertDoubleToString(Math.Round(XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[1], 6));
                XML.XMLObjects.Main.tempObject[tempVar].straights[3, 1] = XML.XMLObjects.Main.tempObject[tempVar].straights[2, 2];
                XML.XMLObjects.Main.tempObject[tempVar].straights[3, 2] = Common.Functions.convertDoubleToString(Math.Round(XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[3], 6)) + "," + Common.Functions.convertDoubleToString(Math.Round(XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[1], 6));
                XML.XMLObjects.Main.tempObject[tempVar].straights[4, 1] = XML.XMLObjects.Main.tempObject[tempVar].straights[3, 2];
                XML.XMLObjects.Main.tempObject[tempVar].straights[4, 2] = XML.XMLObjects.Main.tempObject[tempVar].straights[1, 1];
            }
            // The object type is set before heights_viewType_main is called, so that call runs
            // with the polygon type in place.
            Common.Start.curItem_Global.XMLObjectType2 = Common.Variables.XMLObjectType2.polygon;
            Heights.heights_viewType_main();
            // The slot receives the heights as they stand after heights_viewType_main, not the
            // values from before the call.
            XML.XMLObjects.Main.tempObject[tempVar].absHeight = Common.Start.curItem_Global.absHeight;
            XML.XMLObjects.Main.tempObject[tempVar].relHeight = Common.Start.curItem_Global.relHeight;
            double relHeight = Common.Start.curItem_Global.relHeight;
            // numArray[0] is not assigned and stays 0.0 from array creation; only index 1 carries
            // the recomputed relative height.
            double[] numArray = new double[2];
            numArray[1] = Common.Start.curItem_Global.relHeight;
            // Passes tempVar rather than tempVar + 1. The XML object is created whenever storage
            // returns true, without testing storePolygon here.
            bool flag = Functions.storingValues_POLYGON(XML.XMLObjects.Main.tempObject[tempVar].straights, numArray, Common.Start.curItem_Global.viewType, storePolygon, false, tempVar);
            if (flag)
            {
                XML.XMLObjects.Main.createNewXMLObject(Common.Variables.XMLObjectType2.polygon, false, false, tempVar);
            }
        }

        /// <summary>
        /// Emits up to two rectangles, and only when type0 is 1. The first is stored at relative
        /// height 0. Only if that succeeds is the saved height restored and a second, shifted
        /// rectangle built from the same caller array and stored. polygonsRound is reset in the
        /// type 1 branch whatever the outcome.
        /// </summary>
        public static void twoPolygonsRound1_POLYGON(double[,] inputCoords, bool storePolygon, int type0, int tempVar)
        {
            // For any type0 other than 1 the method does nothing at all, and polygonsRound is not
            // reset.
            if (type0 == 1)
            {
                XML.Running.Current_OBJECT.restart(tempVar);
                XML.XMLObjects.Main.tempObject[tempVar].straightsCount = 4;
                // Corners run (in[2,1], in[3,2]) → (in[2,1], in[1,2]) → (in[4,1], in[1,2]) →
                // (in[4,1], in[3,2]) and back.
                XML.XMLObjects.Main.tempObject[tempVar].straights[1, 1] = Common.Functions.convertDoubleToString(Math.Round(inputCoords[2, 1], 6)) + "," + Common.Functions.convertDoubleToString(Math.Round(inputCoords[3, 2], 6));
                XML.XMLObjects.Main.tempObject[tempVar].straights[1, 2] = Common.Functions.convertDoubleToString(Math.Round(inputCoords[2, 1], 6)) + "," + Common.Functions.convertDoubleToString(Math.Round(inputCoords[1, 2], 6));
                XML.XMLObjects.Main.tempObject[tempVar].straights[2, 1] = XML.XMLObjects.Main.tempObject[tempVar].straights[1, 2];
                XML.XMLObjects.Main.tempObject[tempVar].straights[2, 2] = Common.Functions.convertDoubleToString(Math.Round(inputCoords[4, 1], 6)) + "," + Common.Functions.convertDoubleToString(Math.Round(inputCoords[1, 2], 6));
                XML.XMLObjects.Main.tempObject[tempVar].straights[3, 1] = XML.XMLObjects.Main.tempObject[tempVar].straights[2, 2];
                XML.XMLObjects.Main.tempObject[tempVar].straights[3, 2] = Common.Functions.convertDoubleToString(Math.Round(inputCoords[4, 1], 6)) + "," + Common.Functions.convertDoubleToString(Math.Round(inputCoords[3, 2], 6));
                XML.XMLObjects.Main.tempObject[tempVar].straights[4, 1] = XML.XMLObjects.Main.tempObject[tempVar].straights[3, 2];
                XML.XMLObjects.Main.tempObject[tempVar].straights[4, 2] = XML.XMLObjects.Main.tempObject[tempVar].straights[1, 1];
                // The current height is saved because the first rectangle is stored at 0, and the
                // saved value is put back only if that first store succeeds.
                double relHeight = Common.Start.curItem_Global.relHeight;
                Common.Start.curItem_Global.relHeight = 0.0;
                double[] numArray = new double[2];
                numArray[1] = Common.Start.curItem_Global.relHeight;
                // If this first store returns false, neither the second rectangle nor the height
                // restore happens, and relHeight stays 0.
                bool flag = Functions.storingValues_POLYGON(XML.XMLObjects.Main.tempObject[tempVar].straights, numArray, Common.Start.curItem_Global.viewType, storePolygon, false, tempVar + 1);
                if (flag)
                {
                    XML.XMLObjects.Main.createNewXMLObject(Common.Variables.XMLObjectType2.polygon, false, false, tempVar);
                    Common.Start.curItem_Global.relHeight = relHeight;
                    numArray[1] = Common.Start.curItem_Global.relHeight;
                    // num2 is the column-2 gap between rows 2 and 3, and num3 is the column-1 gap
                    // between rows 4 and 1. These two gaps shift the corners for the second
                    // rectangle.
                    double num2 = inputCoords[2, 2] - inputCoords[3, 2];
                    double num3 = inputCoords[4, 1] - inputCoords[1, 1];
                    // Example: in[1,1]=0, [2,1]=0, [4,1]=10, [1,2]=5, [2,2]=3, [3,2]=0 give
                    // num3=10 and num2=3. The shifted values are [1,2]=-5, [2,1]=3, [3,2]=3 and
                    // [4,1]=0, so the second rectangle spans first components 3 to 0 and second
                    // components 3 to -5. These writes change the caller's array.
                    inputCoords[1, 2] = Math.Round(inputCoords[1, 2] - num3, 6);
                    inputCoords[2, 1] = Math.Round(inputCoords[2, 1] + num2, 6);
                    inputCoords[3, 2] = Math.Round(inputCoords[3, 2] + num2, 6);
                    inputCoords[4, 1] = Math.Round(inputCoords[4, 1] - num3, 6);
                    // Rebuilt with the same corner layout as the first rectangle, but from the
                    // shifted values, and stored at the restored height.
                    XML.XMLObjects.Main.tempObject[tempVar].straights[1, 1] = Common.Functions.convertDoubleToString(Math.Round(inputCoords[2, 1], 6)) + "," + Common.Functions.convertDoubleToString(Math.Round(inputCoords[3, 2], 6));
                    XML.XMLObjects.Main.tempObject[tempVar].straights[1, 2] = Common.Functions.convertDoubleToString(Math.Round(inputCoords[2, 1], 6)) + "," + Common.Functions.convertDoubleToString(Math.Round(inputCoords[1, 2], 6));
                    XML.XMLObjects.Main.tempObject[tempVar].straights[2, 1] = XML.XMLObjects.Main.tempObject[tempVar].straights[1, 2];
                    XML.XMLObjects.Main.tempObject[tempVar].straights[2, 2] = Common.Functions.convertDoubleToString(Math.Round(inputCoords[4, 1], 6)) + "," + Common.Functions.convertDoubleToString(Math.Round(inputCoords[1, 2], 6));
                    XML.XMLObjects.Main.tempObject[tempVar].straights[3, 1] = XML.XMLObjects.Main.tempObject[tempVar].straights[2, 2];
                    XML.XMLObjects.Main.tempObject[tempVar].straights[3, 2] = Common.Functions.convertDoubleToString(Math.Round(inputCoords[4, 1], 6)) + "," + Common.Functions.convertDoubleToString(Math.Round(inputCoords[3, 2], 6));
                    XML.XMLObjects.Main.tempObject[tempVar].straights[4, 1] = XML.XMLObjects.Main.tempObject[tempVar].straights[3, 2];
                    XML.XMLObjects.Main.tempObject[tempVar].straights[4, 2] = XML.XMLObjects.Main.tempObject[tempVar].straights[1, 1];
                    flag = Functions.storingValues_POLYGON(XML.XMLObjects.Main.tempObject[tempVar].straights, numArray, Common.Start.curItem_Global.viewType, storePolygon, false, tempVar + 1);
                    if (flag)
                    {
                        XML.XMLObjects.Main.createNewXMLObject(Common.Variables.XMLObjectType2.polygon, false, false, tempVar);
                    }
                }
                // Reached whether or not either rectangle was stored.
                XML.XMLObjects.Main.curFile_XML.polygonsRound = 0;
            }
        }

        /// <summary>
        /// Handles two line-count patterns. A 16-line input whose rows 7 and 15 have equal columns
        /// gives one six-point outline, stored in the shared final block. An 8-line input with one
        /// positive shared column-2 value and mirrored column-1 pairs gives three rectangles, each
        /// stored on the spot, and skips the final block. Any other input emits nothing.
        /// </summary>
        public static bool multiSideAllRound1_POLYGON(double[,] inputCoords, int linesCount, bool storePolygon, int tempVar)
        {
            double num9;
            bool flag = false;
            // The slot is restarted on entry, so even an input that matches neither pattern clears
            // whatever tempVar held.
            XML.Running.Current_OBJECT.restart(tempVar);
            bool flag2 = false;
            // Sixteen lines where row 7 and row 15 each have equal column-1 and column-2 values
            // select the six-point outline. Row 2 is read at column 4, so that row needs at least
            // five columns.
            if ((linesCount == 0x10) && ((inputCoords[7, 1] == inputCoords[7, 2]) && (inputCoords[15, 1] == inputCoords[15, 2])))
            {
                flag2 = true;
                // Points run (in[2,1], in[5,1]) → (in[2,4], in[5,1]) → (in[2,1], prev[2]) →
                // (in[5,2], prev[2]) → (in[5,2], in[6,1]) → (in[2,1], in[6,1]) and back to the
                // first point. prev[2] comes from polygonPrevCoords.
                XML.XMLObjects.Main.tempObject[tempVar].straights[1, 1] = Common.Functions.convertDoubleToString(Math.Round(inputCoords[2, 1], 6)) + "," + Common.Functions.convertDoubleToString(Math.Round(inputCoords[5, 1], 6));
                XML.XMLObjects.Main.tempObject[tempVar].straights[1, 2] = Common.Functions.convertDoubleToString(Math.Round(inputCoords[2, 4], 6)) + "," + Common.Functions.convertDoubleToString(Math.Round(inputCoords[5, 1], 6));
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
                // Six segments are recorded, so storage reads straights rows 1 to 6 for this
                // outline.
                XML.XMLObjects.Main.tempObject[tempVar].straightsCount = 6;
                flag2 = true;
            }
            else if ((((linesCount == 8) && (inputCoords[1, 2] > 0.0)) && ((inputCoords[1, 2] == inputCoords[2, 2]) && (inputCoords[1, 2] == inputCoords[3, 2]))) && (((inputCoords[1, 2] == inputCoords[4, 2]) && (inputCoords[1, 2] == inputCoords[5, 2])) && (((inputCoords[1, 2] == inputCoords[6, 2]) && (inputCoords[1, 2] == inputCoords[7, 2])) && (inputCoords[1, 2] == inputCoords[8, 2]))))
            {
                // num is the column-2 value shared by all eight rows; the test above requires it
                // to be strictly positive.
                double num = inputCoords[1, 2];
                // Rows 1 and 3 must be mirror values, such as -10 and 10, and num2 keeps their
                // magnitude.
                if ((inputCoords[1, 1] != inputCoords[3, 1]) && (Math.Abs(inputCoords[1, 1]) == Math.Abs(inputCoords[3, 1])))
                {
                    double num2 = Math.Abs(inputCoords[1, 1]);
                    // Rows 2 and 8 must be a second mirror pair whose magnitude, num3, differs
                    // from num2.
                    if (((Math.Abs(inputCoords[1, 1]) != Math.Abs(inputCoords[2, 1])) && (inputCoords[2, 1] != inputCoords[8, 1])) && (Math.Abs(inputCoords[2, 1]) == Math.Abs(inputCoords[8, 1])))
                    {
                        double num3 = Math.Abs(inputCoords[2, 1]);
                        // Example: num=4, rows 1 and 3 at -10 and 10, rows 2 and 8 at -6 and 6,
                        // and relHeight 3 give num2=10, num3=6, num4=5 and num7=6.
                        double num4 = Math.Round(1.25 * num, 6);
                        // The first rectangle spans first components -num2 to -num3 and second
                        // components 2*num to num4+num; with the example that is -10 to -6 by 8 to
                        // 9.
                        XML.XMLObjects.Main.tempObject[tempVar].straights[1, 1] = Common.Functions.convertDoubleToString(-1.0 * num2) + "," + Common.Functions.convertDoubleToString(num + num);
                        XML.XMLObjects.Main.tempObject[tempVar].straights[1, 2] = Common.Functions.convertDoubleToString(-1.0 * num2) + "," + Common.Functions.convertDoubleToString(num4 + num);
                        XML.XMLObjects.Main.tempObject[tempVar].straights[2, 1] = XML.XMLObjects.Main.tempObject[tempVar].straights[1, 2];
                        XML.XMLObjects.Main.tempObject[tempVar].straights[2, 2] = Common.Functions.convertDoubleToString(-1.0 * num3) + "," + Common.Functions.convertDoubleToString(num4 + num);
                        XML.XMLObjects.Main.tempObject[tempVar].straights[3, 1] = XML.XMLObjects.Main.tempObject[tempVar].straights[2, 2];
                        XML.XMLObjects.Main.tempObject[tempVar].straights[3, 2] = Common.Functions.convertDoubleToString(-1.0 * num3) + "," + Common.Functions.convertDoubleToString(num + num);
                        XML.XMLObjects.Main.tempObject[tempVar].straights[4, 1] = XML.XMLObjects.Main.tempObject[tempVar].straights[3, 2];
                        XML.XMLObjects.Main.tempObject[tempVar].straights[4, 2] = XML.XMLObjects.Main.tempObject[tempVar].straights[1, 1];
                        XML.XMLObjects.Main.tempObject[tempVar].straightsCount = 4;
                        // All three rectangles pass a height array of {0, 0}. Their relative
                        // heights are applied afterwards through modifyXMLHeight.
                        double[] numArray2 = new double[2];
                        numArray2[0] = 0.0;
                        numArray2[1] = 0.0;
                        // Twice the entry height is captured before relHeight is zeroed, because
                        // the third rectangle's far edge is derived from it.
                        double num7 = Math.Round(Common.Start.curItem_Global.relHeight * 2.0, 6);
                        Common.Start.curItem_Global.relHeight = 0.0;
                        // Here the XML object is created only when storage succeeds and
                        // storePolygon is true, and the recorded region then gets curItem_Global's
                        // heights, which for this rectangle means relHeight 0.
                        flag2 = Functions.storingValues_POLYGON(XML.XMLObjects.Main.tempObject[tempVar].straights, numArray2, Common.Start.curItem_Global.viewType, storePolygon, false, tempVar + 1);
                        if (flag2 && storePolygon)
                        {
                            XML.XMLObjects.Main.createNewXMLObject(Common.Variables.XMLObjectType2.polygon, false, false, tempVar);
                            // lastValidRegion is only used when it is positive; with 0 or below,
                            // the height update is skipped.
                            if (XML.XMLObjects.Main.curFile_XML.lastValidRegion > 0)
                            {
                                Common.Functions.modifyXMLHeight(XML.XMLObjects.Main.curFile_XML.lastValidRegion, Common.Start.curItem_Global.absHeight, Common.Start.curItem_Global.relHeight, true, Common.Variables.viewType.undefined);
                            }
                        }
                        // The second rectangle mirrors the first across zero in the first
                        // component: num3 to num2 by the same second-component range, 6 to 10 by 8
                        // to 9 in the example.
                        XML.XMLObjects.Main.tempObject[tempVar].straights[1, 1] = Common.Functions.convertDoubleToString(num3) + "," + Common.Functions.convertDoubleToString(num + num);
                        XML.XMLObjects.Main.tempObject[tempVar].straights[1, 2] = Common.Functions.convertDoubleToString(num3) + "," + Common.Functions.convertDoubleToString(num4 + num);
                        XML.XMLObjects.Main.tempObject[tempVar].straights[2, 1] = XML.XMLObjects.Main.tempObject[tempVar].straights[1, 2];
                        XML.XMLObjects.Main.tempObject[tempVar].straights[2, 2] = Common.Functions.convertDoubleToString(num2) + "," + Common.Functions.convertDoubleToString(num4 + num);
                        XML.XMLObjects.Main.tempObject[tempVar].straights[3, 1] = XML.XMLObjects.Main.tempObject[tempVar].straights[2, 2];
                        XML.XMLObjects.Main.tempObject[tempVar].straights[3, 2] = Common.Functions.convertDoubleToString(num2) + "," + Common.Functions.convertDoubleToString(num + num);
                        XML.XMLObjects.Main.tempObject[tempVar].straights[4, 1] = XML.XMLObjects.Main.tempObject[tempVar].straights[3, 2];
                        XML.XMLObjects.Main.tempObject[tempVar].straights[4, 2] = XML.XMLObjects.Main.tempObject[tempVar].straights[1, 1];
                        // The result replaces flag2, so the outcome of the first rectangle has no
                        // effect on whether this one is stored.
                        flag2 = Functions.storingValues_POLYGON(XML.XMLObjects.Main.tempObject[tempVar].straights, numArray2, Common.Start.curItem_Global.viewType, storePolygon, false, tempVar + 1);
                        if (flag2 && storePolygon)
                        {
                            XML.XMLObjects.Main.createNewXMLObject(Common.Variables.XMLObjectType2.polygon, false, false, tempVar);
                            if (XML.XMLObjects.Main.curFile_XML.lastValidRegion > 0)
                            {
                                Common.Functions.modifyXMLHeight(XML.XMLObjects.Main.curFile_XML.lastValidRegion, Common.Start.curItem_Global.absHeight, Common.Start.curItem_Global.relHeight, true, Common.Variables.viewType.undefined);
                            }
                        }
                        // The third rectangle is stored with a top view and a relative height of
                        // num+num4, which is 9 in the example, and modifyXMLHeight receives that
                        // height.
                        double num8 = Math.Round(num + num4, 6);
                        // viewType and relHeight are left at these values after the method
                        // returns.
                        Common.Start.curItem_Global.viewType = Common.Variables.viewType.top;
                        Common.Start.curItem_Global.relHeight = num8;
                        // num9 = 2 * entry height - num, which is 6 - 4 = 2 in the example. So the
                        // third rectangle spans -10 to 10 by -4 to 2.
                        num9 = num7 - num;
                        XML.XMLObjects.Main.tempObject[tempVar].straights[1, 1] = Common.Functions.convertDoubleToString(-1.0 * num2) + "," + Common.Functions.convertDoubleToString(-1.0 * num);
                        XML.XMLObjects.Main.tempObject[tempVar].straights[1, 2] = Common.Functions.convertDoubleToString(-1.0 * num2) + "," + Common.Functions.convertDoubleToString(num9);
                        XML.XMLObjects.Main.tempObject[tempVar].straights[2, 1] = XML.XMLObjects.Main.tempObject[tempVar].straights[1, 2];
                        XML.XMLObjects.Main.tempObject[tempVar].straights[2, 2] = Common.Functions.convertDoubleToString(num2) + "," + Common.Functions.convertDoubleToString(num9);
                        XML.XMLObjects.Main.tempObject[tempVar].straights[3, 1] = XML.XMLObjects.Main.tempObject[tempVar].straights[2, 2];
                        XML.XMLObjects.Main.tempObject[tempVar].straights[3, 2] = Common.Functions.convertDoubleToString(num2) + "," + Common.Functions.convertDoubleToString(-1.0 * num);
                        XML.XMLObjects.Main.tempObject[tempVar].straights[4, 1] = XML.XMLObjects.Main.tempObject[tempVar].straights[3, 2];
                        XML.XMLObjects.Main.tempObject[tempVar].straights[4, 2] = XML.XMLObjects.Main.tempObject[tempVar].straights[1, 1];
                        flag2 = Functions.storingValues_POLYGON(XML.XMLObjects.Main.tempObject[tempVar].straights, numArray2, Common.Start.curItem_Global.viewType, storePolygon, false, tempVar + 1);
                        if (flag2 && storePolygon)
                        {
                            XML.XMLObjects.Main.createNewXMLObject(Common.Variables.XMLObjectType2.polygon, false, false, tempVar);
                            if (XML.XMLObjects.Main.curFile_XML.lastValidRegion > 0)
                            {
                                Common.Functions.modifyXMLHeight(XML.XMLObjects.Main.curFile_XML.lastValidRegion, Common.Start.curItem_Global.absHeight, Common.Start.curItem_Global.relHeight, true, Common.Variables.viewType.undefined);
                            }
                        }
                        // Cleared so the shared final block does not store the straights table a
                        // fourth time.
                        flag2 = false;
                    }
                }
            }
            // Only the 16-line outline reaches this block with flag2 still true.
            if (flag2)
            {
                double[] numArray = new double[2];
                numArray[0] = 0.0;
                numArray[1] = Common.Start.curItem_Global.relHeight;
                // The larger of the current height and polygonPrevHeight is used and written back
                // to curItem_Global. For example, current 1 and previous 3 give 3 for both.
                if (XML.XMLObjects.Main.curFile_XML.polygonPrevHeight > numArray[1])
                {
                    Common.Start.curItem_Global.relHeight = XML.XMLObjects.Main.curFile_XML.polygonPrevHeight;
                    numArray[1] = XML.XMLObjects.Main.curFile_XML.polygonPrevHeight;
                }
                // Creation here again needs both a true storage result and storePolygon.
                flag2 = Functions.storingValues_POLYGON(XML.XMLObjects.Main.tempObject[tempVar].straights, numArray, Common.Start.curItem_Global.viewType, storePolygon, false, tempVar + 1);
                if (flag2 && storePolygon)
                {
                    XML.XMLObjects.Main.createNewXMLObject(Common.Variables.XMLObjectType2.polygon, false, false, tempVar);
                }
            }
            return flag;
        }

        /// <summary>
        /// Works in two steps across calls. Without atStart, an input whose rows 2 and 4 share
        /// column 1 is recorded in polygonsType8PrevVals while no record is present; once one is
        /// present, an input with inputIsRight clears it. With atStart, an input that matches the
        /// record by its column-1 value emits a rectangle from the recorded values, and the method
        /// returns true even if storage then fails.
        /// </summary>
        public static bool type8Round2_POLYGON(double[,] inputCoords, bool storePolygon, bool atStart, bool inputIsRight, int tempVar)
        {
            bool flag = false;
            if (atStart)
            {
                // The start input must have rows 1 and 3 at the recorded value [8] in column 1,
                // rows 2 and 4 equal in column 2, and row 1 different from row 2 in column 2. The
                // present marker is not checked or cleared on this path.
                if (((inputCoords[1, 1] == inputCoords[3, 1]) && (inputCoords[1, 1] == XML.XMLObjects.Main.curFile_XML.polygonsType8PrevVals[8])) && ((inputCoords[2, 2] == inputCoords[4, 2]) && (inputCoords[1, 2] != inputCoords[2, 2])))
                {
                    XML.Running.Current_OBJECT.restart(tempVar);
                    XML.XMLObjects.Main.tempObject[tempVar].straightsCount = 4;
                    // Slot [4] comes from the start input's row 3 column 2, while slots [1], [2]
                    // and [3] keep what the earlier recording call stored.
                    XML.XMLObjects.Main.curFile_XML.polygonsType8PrevVals[4] = inputCoords[3, 2];
                    flag = true;
                    // Corners run (v1, v4) → (v1, v3) → (v2, v3) → (v2, v4) and back. For example,
                    // a record with v1=0, v2=10, v3=7 and a start input with row 3 column 2 = 1
                    // give a rectangle 0 to 10 by 7 to 1.
                    XML.XMLObjects.Main.tempObject[tempVar].straights[1, 1] = Common.Functions.convertDoubleToString(Math.Round(XML.XMLObjects.Main.curFile_XML.polygonsType8PrevVals[1], 6)) + "," + Common.Functions.convertDoubleToString(Math.Round(XML.XMLObjects.Main.curFile_XML.polygonsType8PrevVals[4], 6));
                    XML.XMLObjects.Main.tempObject[tempVar].straights[1, 2] = Common.Functions.convertDoubleToString(Math.Round(XML.XMLObjects.Main.curFile_XML.polygonsType8PrevVals[1], 6)) + "," + Common.Functions.convertDoubleToString(Math.Round(XML.XMLObjects.Main.curFile_XML.polygonsType8PrevVals[3], 6));
                    XML.XMLObjects.Main.tempObject[tempVar].straights[2, 1] = XML.XMLObjects.Main.tempObject[tempVar].straights[1, 2];
                    XML.XMLObjects.Main.tempObject[tempVar].straights[2, 2] = Common.Functions.convertDoubleToString(Math.Round(XML.XMLObjects.Main.curFile_XML.polygonsType8PrevVals[2], 6)) + "," + Common.Functions.convertDoubleToString(Math.Round(XML.XMLObjects.Main.curFile_XML.polygonsType8PrevVals[3], 6));
                    XML.XMLObjects.Main.tempObject[tempVar].straights[3, 1] = XML.XMLObjects.Main.tempObject[tempVar].straights[2, 2];
                    XML.XMLObjects.Main.tempObject[tempVar].straights[3, 2] = Common.Functions.convertDoubleToString(Math.Round(XML.XMLObjects.Main.curFile_XML.polygonsType8PrevVals[2], 6)) + "," + Common.Functions.convertDoubleToString(Math.Round(XML.XMLObjects.Main.curFile_XML.polygonsType8PrevVals[4], 6));
                    XML.XMLObjects.Main.tempObject[tempVar].straights[4, 1] = XML.XMLObjects.Main.tempObject[tempVar].straights[3, 2];
                    XML.XMLObjects.Main.tempObject[tempVar].straights[4, 2] = XML.XMLObjects.Main.tempObject[tempVar].straights[1, 1];
                    double[] numArray = new double[2];
                    numArray[0] = 0.0;
                    numArray[1] = Common.Start.curItem_Global.relHeight;
                    // If the height recorded with the candidate was zero or negative, the
                    // rectangle is stored at 0, and curItem_Global.relHeight is zeroed as well.
                    if (XML.XMLObjects.Main.curFile_XML.polygonsType8PrevHeight <= 0.0)
                    {
                        numArray[1] = 0.0;
                        Common.Start.curItem_Global.relHeight = 0.0;
                    }
                    // Creation depends only on the storage result here, not on storePolygon.
                    bool flag2 = Functions.storingValues_POLYGON(XML.XMLObjects.Main.tempObject[tempVar].straights, numArray, Common.Start.curItem_Global.viewType, storePolygon, false, tempVar + 1);
                    if (flag2)
                    {
                        XML.XMLObjects.Main.createNewXMLObject(Common.Variables.XMLObjectType2.polygon, false, false, tempVar);
                        if ((numArray[0] > 0.0) && (XML.XMLObjects.Main.curFile_XML.lastValidRegion > 0))
                        {
                            Common.Functions.modifyXMLHeight(XML.XMLObjects.Main.curFile_XML.lastValidRegion, numArray[0], numArray[1], true, Common.Variables.viewType.undefined);
                        }
                    }
                }
            }
            else if (!XML.XMLObjects.Main.curFile_XML.polygonsType8IsPresent)
            {
                // Recording requires rows 2 and 4 to share a column-1 value. That value goes into
                // slot [8], which the later start input must match.
                if (inputCoords[2, 1] == inputCoords[4, 1])
                {
                    // v1 and v2 come from column 1 of rows 1 and 3, v3 from row 1 column 2, and
                    // the current relative height is kept for the later emit.
                    XML.XMLObjects.Main.curFile_XML.polygonsType8IsPresent = true;
                    XML.XMLObjects.Main.curFile_XML.polygonsType8PrevHeight = Common.Start.curItem_Global.relHeight;
                    XML.XMLObjects.Main.curFile_XML.polygonsType8PrevVals[1] = inputCoords[1, 1];
                    XML.XMLObjects.Main.curFile_XML.polygonsType8PrevVals[2] = inputCoords[3, 1];
                    XML.XMLObjects.Main.curFile_XML.polygonsType8PrevVals[3] = inputCoords[1, 2];
                    XML.XMLObjects.Main.curFile_XML.polygonsType8PrevVals[8] = inputCoords[2, 1];
                }
            }
            else if (inputIsRight)
            {
                // Once a record is present, a non-start input that is not on the right leaves it
                // in place. A right input discards it without emitting anything.
                XML.XMLObjects.Main.curFile_XML.polygonsType8IsPresent = false;
            }
            return flag;
        }

        /// <summary>
        /// Builds one rectangle mostly from the polygonPrevCoords recorded by an earlier
        /// standardRound1_POLYGON call, checks its validity, chooses the height, and may reject it
        /// for the right side before storage. Any pending special case from standardRound1_POLYGON
        /// is discarded on entry.
        /// </summary>
        public static void standardRound2_POLYGON(double[,] inputCoords, bool isRight2, bool storePolygon, int polygonCoordsType, int tempVar)
        {
            if (XML.XMLObjects.Main.tempObject[tempVar] == null)
            {
                XML.Running.Current_OBJECT.restart(tempVar);
            }
            bool flag = false;
            // Clearing the special case here means a parked first input from
            // standardRound1_POLYGON can no longer pair with a later one.
            XML.XMLObjects.Main.curFile_XML.polygonSpecialCase = false;
            XML.XMLObjects.Main.curFile_XML.polygonSpecialCasePrevCoords = new double[10, 10];
            // The slot is restarted even when it already existed, so a polygonCoordsType other
            // than 1 to 4 leaves straights as restart left it before the validity check.
            XML.Running.Current_OBJECT.restart(tempVar);
            XML.XMLObjects.Main.tempObject[tempVar].straightsCount = 4;
            // Types 1 and 4 run (prev[3], in[2,2]) → (prev[2], in[2,2]) → (prev[2], prev[1]) →
            // (prev[3], prev[1]) and back. Only the input's [2,2] is read.
            if ((polygonCoordsType == 1) || (polygonCoordsType == 4))
            {
                XML.XMLObjects.Main.tempObject[tempVar].straights[1, 1] = Common.Functions.convertDoubleToString(Math.Round(XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[3], 6)) + "," + Common.Functions.convertDoubleToString(Math.Round(inputCoords[2, 2], 6));
                XML.XMLObjects.Main.tempObject[tempVar].straights[1, 2] = Common.Functions.convertDoubleToString(Math.Round(XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[2], 6)) + "," + Common.Functions.convertDoubleToString(Math.Round(inputCoords[2, 2], 6));
                XML.XMLObjects.Main.tempObject[tempVar].straights[2, 1] = XML.XMLObjects.Main.tempObject[tempVar].straights[1, 2];
                XML.XMLObjects.Main.tempObject[tempVar].straights[2, 2] = Common.Functions.convertDoubleToString(Math.Round(XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[2], 6)) + "," + Common.Functions.convertDoubleToString(Math.Round(XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[1], 6));
                XML.XMLObjects.Main.tempObject[tempVar].straights[3, 1] = XML.XMLObjects.Main.tempObject[tempVar].straights[2, 2];
                XML.XMLObjects.Main.tempObject[tempVar].straights[3, 2] = Common.Functions.convertDoubleToString(Math.Round(XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[3], 6)) + "," + Common.Functions.convertDoubleToString(Math.Round(XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[1], 6));
                XML.XMLObjects.Main.tempObject[tempVar].straights[4, 1] = XML.XMLObjects.Main.tempObject[tempVar].straights[3, 2];
                XML.XMLObjects.Main.tempObject[tempVar].straights[4, 2] = XML.XMLObjects.Main.tempObject[tempVar].straights[1, 1];
            }
            else if (polygonCoordsType == 2)
            {
                // Type 2 reads no input at all: (p1,p2) → (p1,p1) → (p2,p1) → (p2,p2). For
                // example, p1=2 and p2=5 give the square 2 to 5 on both axes.
                XML.XMLObjects.Main.tempObject[tempVar].straights[1, 1] = Common.Functions.convertDoubleToString(Math.Round(XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[1], 6)) + "," + Common.Functions.convertDoubleToString(Math.Round(XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[2], 6));
                XML.XMLObjects.Main.tempObject[tempVar].straights[1, 2] = Common.Functions.convertDoubleToString(Math.Round(XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[1], 6)) + "," + Common.Functions.convertDoubleToString(Math.Round(XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[1], 6));
                XML.XMLObjects.Main.tempObject[tempVar].straights[2, 1] = XML.XMLObjects.Main.tempObject[tempVar].straights[1, 2];
                XML.XMLObjects.Main.tempObject[tempVar].straights[2, 2] = Common.Functions.convertDoubleToString(Math.Round(XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[2], 6)) + "," + Common.Functions.convertDoubleToString(Math.Round(XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[1], 6));
                XML.XMLObjects.Main.tempObject[tempVar].straights[3, 1] = XML.XMLObjects.Main.tempObject[tempVar].straights[2, 2];
                XML.XMLObjects.Main.tempObject[tempVar].straights[3, 2] = Common.Functions.convertDoubleToString(Math.Round(XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[2], 6)) + "," + Common.Functions.convertDoubleToString(Math.Round(XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[2], 6));
                XML.XMLObjects.Main.tempObject[tempVar].straights[4, 1] = XML.XMLObjects.Main.tempObject[tempVar].straights[3, 2];
                XML.XMLObjects.Main.tempObject[tempVar].straights[4, 2] = XML.XMLObjects.Main.tempObject[tempVar].straights[1, 1];
            }
            else if (polygonCoordsType == 3)
            {
                // Type 3 runs (prev[3], in[3,2]) → (prev[3], prev[1]) → (in[1,1], prev[1]) →
                // (in[1,1], in[3,2]) and back.
                XML.XMLObjects.Main.tempObject[tempVar].straights[1, 1] = Common.Functions.convertDoubleToString(Math.Round(XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[3], 6)) + "," + Common.Functions.convertDoubleToString(Math.Round(inputCoords[3, 2], 6));
                XML.XMLObjects.Main.tempObject[tempVar].straights[1, 2] = Common.Functions.convertDoubleToString(Math.Round(XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[3], 6)) + "," + Common.Functions.convertDoubleToString(Math.Round(XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[1], 6));
                XML.XMLObjects.Main.tempObject[tempVar].straights[2, 1] = XML.XMLObjects.Main.tempObject[tempVar].straights[1, 2];
                XML.XMLObjects.Main.tempObject[tempVar].straights[2, 2] = Common.Functions.convertDoubleToString(Math.Round(inputCoords[1, 1], 6)) + "," + Common.Functions.convertDoubleToString(Math.Round(XML.XMLObjects.Main.curFile_XML.polygonPrevCoords[1], 6));
                XML.XMLObjects.Main.tempObject[tempVar].straights[3, 1] = XML.XMLObjects.Main.tempObject[tempVar].straights[2, 2];
                XML.XMLObjects.Main.tempObject[tempVar].straights[3, 2] = Common.Functions.convertDoubleToString(Math.Round(inputCoords[1, 1], 6)) + "," + Common.Functions.convertDoubleToString(Math.Round(inputCoords[3, 2], 6));
                XML.XMLObjects.Main.tempObject[tempVar].straights[4, 1] = XML.XMLObjects.Main.tempObject[tempVar].straights[3, 2];
                XML.XMLObjects.Main.tempObject[tempVar].straights[4, 2] = XML.XMLObjects.Main.tempObject[tempVar].straights[1, 1];
            }
            // Nothing is stored or created unless checkValidity_POLYGON accepts the table.
            flag = Functions.checkValidity_POLYGON(XML.XMLObjects.Main.tempObject[tempVar].straights);
            if (flag)
            {
                double[] numArray = new double[2];
                double relHeight = 0.0;
                // Type 4 always uses the current height. relHeight keeps the value from before any
                // substitution, for the right-side test below.
                if (polygonCoordsType == 4)
                {
                    numArray[0] = 0.0;
                    numArray[1] = Common.Start.curItem_Global.relHeight;
                    relHeight = numArray[1];
                }
                else
                {
                    numArray[0] = 0.0;
                    numArray[1] = Common.Start.curItem_Global.relHeight;
                    relHeight = numArray[1];
                    // polygonPrevHeight replaces the current height only when its magnitude is
                    // larger but below three times the current magnitude. For example, current 2
                    // with previous 5 gives 5, but previous 7 keeps 2. A current height of 0 is
                    // never replaced.
                    if ((Math.Abs(XML.XMLObjects.Main.curFile_XML.polygonPrevHeight) > Math.Abs(numArray[1])) && (Math.Abs(XML.XMLObjects.Main.curFile_XML.polygonPrevHeight) < (3.0 * Math.Abs(numArray[1]))))
                    {
                        Common.Start.curItem_Global.relHeight = XML.XMLObjects.Main.curFile_XML.polygonPrevHeight;
                        numArray[1] = XML.XMLObjects.Main.curFile_XML.polygonPrevHeight;
                    }
                }
                // A right-side polygon with a non-positive chosen height or a negative original
                // height is dropped, unless the magnitude is at least 50, or at least 30 when
                // hasFRONT or hasLEFT is set, or the view is bottom. For example, height -20 in a
                // top view with neither flag is dropped, and -60 is kept.
                if (isRight2 && ((numArray[1] <= 0.0) || (relHeight < 0.0)) && !((Math.Abs(numArray[1]) >= 50.0) || ((XML.XMLObjects.Main.curFile_XML.hasFRONT || XML.XMLObjects.Main.curFile_XML.hasLEFT) && (Math.Abs(numArray[1]) >= 30.0)) || (Common.Start.curItem_Global.viewType == Common.Variables.viewType.bottom)))
                {
                    flag = false;
                }
                else
                {
                    // The result replaces flag, so a false return here also prevents the XML
                    // object from being created.
                    flag = Functions.storingValues_POLYGON(XML.XMLObjects.Main.tempObject[tempVar].straights, numArray, Common.Start.curItem_Global.viewType, storePolygon, false, tempVar + 1);
                }
            }
            // Creation needs both a true storage result and storePolygon.
            if (flag && storePolygon)
            {
                XML.XMLObjects.Main.createNewXMLObject(Common.Variables.XMLObjectType2.polygon, false, false, tempVar);
            }
        }
    }
}
