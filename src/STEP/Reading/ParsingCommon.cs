/*
 * Parses entity lines of a STEP-style text file, where entities are numbered with "#", take
 * bracketed argument lists and hold quoted strings. makeLineShorter cuts the entity name and a
 * leading string argument. extractReferences, with intermediateReferencesExtraction, turns "#n"
 * references into a grid of rows and columns. extractValues, with getNumericValues, does the same
 * for numeric literals. The coordinate and direction helpers follow references through
 * Functions.readLine to resolve points and vectors. The arrays here are filled from index 1, and
 * elementsToSkip must be populated before checkIfSkipLine runs. Shared state lives on
 * Common.Start.curItem_Global, where lastReference and stringCoords are overwritten by each call.
 */
namespace STEP.Reading
{
	/// <summary>
	/// Apart from the shared elementsToSkip array, every member is static and works on one line at
	/// a time, reading other lines by number when a reference must be followed.
	/// </summary>
	internal class ParsingCommon
	{
		/// <summary>
		/// Entity names, compared without regard to case, whose lines checkIfSkipLine replaces with
		/// the line of their first reference; the array is null until populateElementsToSkip runs.
		/// </summary>
		public static string[] elementsToSkip;
		public static void populateElementsToSkip()
		{
			// The array has five slots but only indexes 1 to 4 get names, because the counter is
			// advanced before each write; slot 0 stays null, which the null check in
			// checkIfSkipLine tolerates.
			elementsToSkip = new string[5];
			int i = 0;
			i++;
			elementsToSkip[i] = ("oriented_edge");
			i++;
			elementsToSkip[i] = ("vertex_point");
			i++;
			elementsToSkip[i] = ("face_outer_bound");
			i++;
			elementsToSkip[i] = ("face_bound");
		}
		public static string makeLineShorter(string wholeLine, bool headingBracket, bool tilReference)
		{
			// getMainEntity with false gives the leading text that is cut off, so the remainder
			// starts at the argument list.
			string aux = Common.Functions.getMainEntity(wholeLine, false);
			string newLine = "";
			newLine = wholeLine.Substring(aux.Length, wholeLine.Length - aux.Length);
			newLine = newLine.Trim();
			//remove comma
			if (newLine.Substring(0, 3) == "($,")
			{
				// A leading "($," is dropped whole, so the scans below start at the next argument.
				newLine = newLine.Substring(3, newLine.Length - 3);
			}
			int curChar = -1;
			//this is to check if the content is just a reference, like: #12930, ....#55555, in 
			//that case, don't modify the returned string
			if (newLine.Substring(0, 1) == "#" && newLine.Length > 1)
			{
				// A remainder that starts with a reference number, such as "#12930, ...", is
				// returned untouched and both flags are ignored.
				char tempChar = System.Convert.ToChar(newLine.Substring(1, 1));
				if (char.IsNumber(tempChar))
				{
					return newLine;
				}
			}
			//get rid of everything until (
			curChar = -1;
			// Advances to the first "(" or "#". An opening bracket is consumed as well, while a
			// "#" is kept so the reference survives. Example: "('NONE',(0.,0.,-1.))" becomes
			// "'NONE',(0.,0.,-1.))".
			do
			{
				curChar++;
			} while (newLine.Substring(curChar, 1) != "(" && newLine.Substring(curChar, 1) != "#");
			if (newLine.Substring(curChar, 1) == "(")
			{
				curChar++;
			}
			newLine = newLine.Substring(curChar, newLine.Length - curChar);
			newLine = newLine.Trim();
			//get rid of string:
			curChar = 0;
			// Two quote characters in a row mark an empty string argument; both are dropped,
			// together with one following comma and one opening bracket.
			if ((newLine.Substring(curChar, 1) == "\"" || newLine.Substring(curChar, 1) == "'") &&
				(newLine.Substring(curChar + 1, 1) == "\"" || newLine.Substring(curChar + 1, 1) == "'"))
			{
				//check for empty strings ("""")
				newLine = newLine.Substring(2, newLine.Length - 2);
				newLine = newLine.Trim();
				if (newLine.Substring(0, 1) == ",")
				{
					newLine = newLine.Substring(1, newLine.Length - 1);
					newLine = newLine.Trim();
				}
				if (newLine.Substring(0, 1) == "(")
				{
					newLine = newLine.Substring(1, newLine.Length - 1);
					newLine = newLine.Trim();
				}
			}
			else if (newLine.Substring(curChar, 1) == "\"" || newLine.Substring(curChar, 1) == "'")
			{
				// The closing-quote search starts two characters past the opening quote, which is
				// why the empty-string case is handled separately above. If no closing quote
				// appears before the last character, only the opening quote is removed. Example:
				// "'NONE',(0.,0.,-1.))" leaves "0.,0.,-1.))" once the comma and bracket are
				// stripped.
				int curCharTemp = curChar;
				curChar++;
				do
				{
					curChar++;
				} while ((newLine.Substring(curChar, 1) != "\"" &&
					newLine.Substring(curChar, 1) != "'") &&
					curChar < newLine.Length - 1);
				if (curChar >= newLine.Length - 1)
				{
					curChar = curCharTemp;
				}
				curChar++;
				newLine = newLine.Substring(curChar, newLine.Length - curChar);
				newLine = newLine.Trim();
				if (newLine.Substring(0, 1) == ",")
				{
					newLine = newLine.Substring(1, newLine.Length - 1);
					newLine = newLine.Trim();
				}
				if (newLine.Substring(0, 1) == "(")
				{
					newLine = newLine.Substring(1, newLine.Length - 1);
					newLine = newLine.Trim();
				}
			}
			// With tilReference the remainder must contain a "#"; everything before it is
			// discarded, and without one Substring runs past the end and throws
			// ArgumentOutOfRangeException.
			if (tilReference)
			{
				curChar = -1;
				do
				{
					curChar++;
				} while (newLine.Substring(curChar, 1) != "#");
				newLine = newLine.Substring(curChar, newLine.Length - curChar);
				newLine = newLine.Trim();
			}
			// headingBracket puts back a single "(", giving "(0.,0.,-1.))" in the example above;
			// that bracket makes extractReferences and extractValues treat the list as one block.
			if (headingBracket && newLine.Substring(0, 1) != "(")
			{
				newLine = "(" + newLine;
			}
			return newLine;
		}
		public static string[,] extractReferences(string wholeLine, int numberBlocks = 0)
		{
			// lastReference on the shared current item is cleared here and then holds the last
			// reference number stored, so it reflects only the latest call.
			Common.Start.curItem_Global.lastReference = "";
			//check if this is a special line where we must no extract references:
			string curWord = "";
			int curChar = -1;
			// Collects the characters before the first "(", or the whole line if there is none, to
			// tell whether the line still carries its entity name.
			do
			{
				curChar++;
				if (wholeLine.Substring(curChar, 1) == "(")
				{
					break;
				}
				curWord += wholeLine.Substring(curChar, 1);
			} while (curChar < wholeLine.Length - 1);
			// Only a line that still begins with its entity name is shortened; a line already
			// passed through makeLineShorter is scanned as it is.
			if (curWord.ToLower() == Common.Functions.getMainEntity(wholeLine.ToLower(), true) &&
				Common.Functions.getMainEntity(wholeLine.ToLower(), true) != "")
			{
				wholeLine = makeLineShorter(wholeLine, true, false);
			}
			string removedFirst = wholeLine;
			string[] tempVals2 = removedFirst.Split(',');
			// Both grid dimensions are the comma-separated piece count plus one, with a minimum of
			// 2, leaving index 0 unused in each.
			int factor = tempVals2.GetLength(0) + 1;
			if (factor < 2)
			{
				factor = 2;
			}
			string[,] refs = new string[factor, factor];
			string curCoord = "";
			int option = 0;
			curChar = -1;
			int blocksCount = 0;
			int openingBrackets = 0;
			int closingBrackets = 0;
			bool forcedCD = false;
			bool forcedBreak = false;
			try
			{
				// The bracket counters only grow, so a comma or ")" counts as top level once every
				// "(" seen so far is closed. Option 1 flushes the pending text, 0 appends the
				// character, and -1 drops it. Example: "(#1,#2)" keeps the inner comma, flushes
				// "#1,#2" at the final ")", and stores refs[1,1]="1" and refs[1,2]="2".
				do
				{
					curChar++;

					//this determines if value is to be included
					if (wholeLine.Substring(curChar, 1) == ",") //checking whether comma
					{
						if (closingBrackets >= openingBrackets)
						{
							option = 1;
						}
						else
						{
							option = 0;
						}
					}
					else if (wholeLine.Substring(curChar, 1) == "(") //checking opening bracket
					{
						openingBrackets++;
						option = -1;
					}
					else if (wholeLine.Substring(curChar, 1) == ")") //checking closing bracket
					{
						closingBrackets++;
						option = -1;
						if (closingBrackets >= openingBrackets)
						{
							option = 1;
						}
					}
					else
					{
						// While forcedCD is set, an ordinary character leaves option at 1, so
						// over-long text is flushed on the next character.
						if (!forcedCD)
						{
							option = 0;
						}
					}

					//this block performs the inclusion of value
					if (option == 1)
					{
						// Text shorter than two characters cannot hold "#" plus a digit and is
						// discarded.
						if (curCoord.Length >= 2)
						{
							string[] resultNearTrouble = intermediateReferencesExtraction(curCoord);
							string blah = "";
							bool yesCoords = false;
							int curInRefsF2 = 0;
							foreach (string refValue in resultNearTrouble)
							{
								if (refValue != null)
								{
									if (refValue.Contains("#"))
									{
										// The "#" is stripped before storing, so the grid holds
										// bare numbers. Only a parsable positive number opens a
										// row: the first one in a flushed chunk increments
										// blocksCount, so each bracketed group or top-level item
										// with a reference becomes one row.
										blah = refValue.Replace("#", "").Trim();
										int tempPar = 0;
										try
										{
											tempPar = System.Convert.ToInt32(blah);
										}
										catch
										{
											Common.Functions.errorManagement("There was an error while extracting the references in line " +
												wholeLine + " in " + Common.Start.curFile_Global.fileName);
										}
										if (tempPar <= 0)
										{
											Common.Functions.errorManagement("There was an error while extracting the references in line " +
												wholeLine + " in " + Common.Start.curFile_Global.fileName);
										}
										else
										{
											if (!yesCoords)
											{
												blocksCount++;
												yesCoords = true;
											}
										}
										curInRefsF2++;
										refs[blocksCount, curInRefsF2] = blah;
										Common.Start.curItem_Global.lastReference = blah;
									}
								}
							}
							//only getting up to xx instances
							if (numberBlocks > 0)
							{
								// With numberBlocks above zero, scanning stops as soon as that
								// many rows are filled, and the rest of the line is ignored.
								if (blocksCount >= numberBlocks)
								{
									break;
								}
							}
							// A flush forced by the 100-character limit ends the whole scan, not
							// just the chunk.
							if (forcedCD)
							{
								forcedCD = false;
								forcedBreak = true;
								break;
							}
						}
						curCoord = "";
					}
					else if (option == 0)
					{
						curCoord += wholeLine.Substring(curChar, 1);

						//
						//to break earlier because of problems with lists (e.g. dimensions list)
						//
						if (curCoord.Length > 100 && numberBlocks != 0)
						{
							// When more than 100 characters are pending and a block limit is set,
							// a flush is forced, so long lists are cut instead of being scanned to
							// their end.
							option = 1;
							forcedCD = true;
						}
					}
				} while (curChar < wholeLine.Length - 1 && !forcedBreak);
			}
			catch
			{
				// Any exception, such as an index beyond the grid, is reported, and the rows
				// filled so far are returned.
				Common.Functions.errorManagement("There was an error while extracting the references in line " +
								wholeLine + " in " + Common.Start.curFile_Global.fileName);
			}
			return refs;
		}
		public static string[] intermediateReferencesExtraction(string inputString)
		{
			string removedFirst = inputString;
			// The array has one slot per comma-separated piece plus the unused slot 0.
			string[] tempVals2 = removedFirst.Split(',');
			int factor = tempVals2.GetLength(0) + 1;
			if (factor < 2)
			{
				factor = 2;
			}
			string[] tempRefs = new string[factor];
			int tempRefCount = 0;
			string nextRef = "";
			bool getRef = false;
			int curChar = -1;
			// A "#" starts collecting digits, and the first non-digit ends the reference. Example:
			// "#12,#34" fills slots 1 and 2 with "#12" and "#34". A "#" with no digits after it
			// adds nothing, because the empty text fails to parse and the exception is swallowed.
			do
			{
				curChar++;
				if (inputString.Substring(curChar, 1) == "#")
				{
					getRef = true;
				}
				else if (getRef)
				{
					char tempChar = System.Convert.ToChar(inputString.Substring(curChar, 1));
					if (char.IsNumber(tempChar))
					{
						nextRef += inputString.Substring(curChar, 1);
					}
					else
					{
						getRef = false;
						try
						{
							nextRef = nextRef.Trim();
							int val = System.Convert.ToInt32(nextRef);
							tempRefCount++;
							tempRefs[tempRefCount] = "#" + nextRef;
							nextRef = "";
						}
						catch { }
					}
				}
			} while (curChar < inputString.Length - 1);
			// A reference that runs to the end of the text has no terminating character, so it is
			// flushed here.
			if (nextRef != "")
			{
				tempRefCount++;
				tempRefs[tempRefCount] = "#" + nextRef;
			}
			return tempRefs;
		}

		public static string checkIfSkipLine(string startLine)
		{
			string curLine = startLine;
			bool forcedSkip = false;
			// populateElementsToSkip must have run first, since iterating a null elementsToSkip
			// throws.
			string mainEntity = Common.Functions.getMainEntity(startLine, false);
			foreach (string value in elementsToSkip)
			{
				if (value != null)
				{
					if (mainEntity.ToLower() == value.ToLower())
					{
						forcedSkip = true;
						break;
					}
				}
			}
			// For a listed entity, the line of its first reference, refs[1,1], is read and
			// returned in place of the original; that line is not checked against the list again.
			if (forcedSkip)
			{
				curLine = makeLineShorter(startLine, true, false);
				string[,] rawReferences = extractReferences(startLine, 0);
				curLine = Functions.readLine(System.Convert.ToInt32(rawReferences[1, 1]), true);
			}
			return curLine;
		}
		public static string removeMainEntity(string initialString)
		{
			string newString = "";
			string secondString = initialString;
			// secondString loses one leading "(", but the cut position below is found in
			// initialString.
			if (secondString.Substring(0, 1) == "(")
			{
				secondString = secondString.Substring(1, secondString.Length - 1);
				secondString = secondString.Trim();
			}
			string beginning = "";
			int curChar = -1;
			// Finds the first "(" in initialString, or ends at the last character if there is
			// none. Example: "CARTESIAN_POINT('',(1.,2.,3.))" stops at index 15, giving
			// "('',(1.,2.,3.))".
			do
			{
				curChar++;
				if (initialString.Substring(curChar, 1) == "(")
				{
					beginning = initialString.Substring(0, curChar - 1);
					beginning = beginning.Trim();
					break;
				}
			} while (curChar < initialString.Length - 1);
			newString = secondString.Substring(curChar, secondString.Length - curChar);
			newString = newString.Trim();
			// An empty result is reported through errorManagement but is still returned.
			if (newString == "")
			{
				Common.Functions.errorManagement("There was an error while removing the main entity from " + initialString +
					" in file " + Common.Start.curFile_Global.fileName);
			}
			return newString;
		}
		public static string[,] extractValues(string wholeLine, int numberBlocks = 0)
		{
			// A fixed 500 by 500 grid filled from [1,1]; writes beyond it throw and end in the
			// catch below.
			string[,] vals = new string[500, 500];
			string curValue = "";
			int option = 0;
			int curChar = -1;
			int blocksCount = 0;
			int openingBrackets = 0;
			int closingBrackets = 0;
			try
			{
				do
				{
					curChar++;
					//this determines if value is to be included
					if (wholeLine.Substring(curChar, 1) == ",") //checking whether comma
					{
						if (closingBrackets >= openingBrackets)
						{
							option = 1;
						}
						else
						{
							option = 0;
						}
					}
					else if (wholeLine.Substring(curChar, 1) == "#") //ignoring references
					{
						// A "#" is appended like any other character, so the chunk holding it
						// contains "#" and is skipped whole when flushed; only chunks without
						// references yield values.
						option = 0;
					}
					else if (wholeLine.Substring(curChar, 1) == "(") //checking opening bracket
					{
						openingBrackets++;
						option = -1;
					}
					else if (wholeLine.Substring(curChar, 1) == ")") //checking closing bracket
					{
						closingBrackets++;
						option = -1;
						if (closingBrackets >= openingBrackets)
						{
							option = 1;
						}
					}
					else
					{
						option = 0;
					}
					//this block performs the inclusion of value
					if (option == 1)
					{
						// Each flushed chunk that produces at least one number becomes one row.
						// Example: "(1.,2.,3.))" flushes "1.,2.,3." at the first ")" and fills
						// vals[1,1] to vals[1,3] with "1", "2" and "3".
						if (curValue.Length >= 2 && curValue.Trim().Length > 0)
						{
							if (!curValue.Contains("#")) //avoid references
							{
								string[] tempRefs = getNumericValues(curValue);
								bool yesValues = false;
								int curInRefsF2 = 0;
								foreach (string refValue in tempRefs)
								{
									if (refValue != null)
									{
										string ctcTemp = refValue;
										// The converted number is rounded but not kept; the grid
										// stores the original text.
										double testDouble = Common.Functions.convertToDouble(ctcTemp);
										testDouble = System.Math.Round(testDouble, 6);
										if (!yesValues)
										{
											blocksCount++;
											yesValues = true;
										}
										curInRefsF2++;
										vals[blocksCount, curInRefsF2] = refValue;
									}
								}
							}
							//only getting up to xx instances
							if (numberBlocks > 0)
							{
								// With numberBlocks above zero, the scan stops after that many
								// rows.
								if (blocksCount >= numberBlocks)
								{
									break;
								}
							}
						}
						curValue = "";
					}
					else if (option == 0)
					{
						curValue += wholeLine.Substring(curChar, 1);
					}
				} while (curChar < wholeLine.Length - 1);
			}
			catch
			{
				Common.Functions.errorManagement("There was an error while extracting the values from " + wholeLine +
					" in file " + Common.Start.curFile_Global.fileName);
			}
			return vals;
		}
		/// <summary>
		/// Splits a text into numeric literals with a character state machine and returns them as
		/// text in slots 1 onward of a 500-slot array.
		/// </summary>
		static string[] getNumericValues(string inputString)
		{
			inputString = inputString.Trim();
			string[] vals = new string[500];
			int curValInF1 = 0;
			string nextValue = "";
			bool yesVal = false;
			bool forceEnd = false;
			int curChar = -1;
			do
			{
				curChar++;
				char tempChar = System.Convert.ToChar(inputString.Substring(curChar, 1));
				forceEnd = false;
				//start of a value
				if (!yesVal)
				{
					// A value starts at index 0 on a digit or "-", and later on a "-" or on a
					// digit that does not directly follow "#".
					if (curChar == 0)
					{
						if (char.IsNumber(tempChar) || inputString.Substring(0, 1) == "-")
						{
							yesVal = true;
						}
					}
					else if (inputString.Substring(curChar, 1) == "-" && nextValue == "")
					{
						yesVal = true;
					}
					else if (char.IsNumber(tempChar) && inputString.Substring(curChar - 1, 1) != "#")
					{
						yesVal = true;
					}
				}
				//end of a value
				else
				{
					// Inside a value, digits always continue it. "e" or "d" continues it only
					// between a digit or "." and a digit or sign; "." only after a digit and
					// before a digit, "e" or "d"; "+" or "-" only before a digit and after a
					// digit, "e" or "d". Any other character, or one of these at the string's
					// edge, ends the value and is left out. Example: "0.E+000" stays whole, while
					// "1." ends at the point and yields "1".
					if (!char.IsNumber(tempChar))
					{
						if (inputString.ToLower().Substring(curChar, 1) == "e" || inputString.ToLower().Substring(curChar, 1) == "d")
						{
							if (curChar != 0 && curChar != inputString.Length - 1)
							{
								if (!((char.IsNumber(System.Convert.ToChar(inputString.Substring(curChar - 1, 1))) ||
									inputString.Substring(curChar - 1, 1) == ".") &&
									(char.IsNumber(System.Convert.ToChar(inputString.Substring(curChar + 1, 1))) ||
									inputString.Substring(curChar + 1, 1) == "-" ||
									inputString.Substring(curChar + 1, 1) == "+")))
								{
									forceEnd = true;
									yesVal = false;
								}
							}
							else
							{
								forceEnd = true;
								yesVal = false;
							}
						}
						else if (inputString.ToLower().Substring(curChar, 1) == ".")
						{
							if (curChar != 0 && curChar != inputString.Length - 1)
							{
								if (!(char.IsNumber(System.Convert.ToChar(inputString.Substring(curChar - 1, 1))) && (char.IsNumber(System.Convert.ToChar(inputString.Substring(curChar + 1, 1))) ||
									inputString.ToLower().Substring(curChar + 1, 1) == "e" || inputString.ToLower().Substring(curChar + 1, 1) == "d")))
								{
									forceEnd = true;
									yesVal = false;
								}
							}
							else
							{
								forceEnd = true;
								yesVal = false;
							}
						}
						else if (inputString.ToLower().Substring(curChar, 1) == "-" || inputString.Substring(curChar, 1) == "+")
						{
							if (curChar != inputString.Length - 1)
							{
								if (char.IsNumber(System.Convert.ToChar(inputString.Substring(curChar + 1, 1))))
								{
									if (curChar != 0 && !(char.IsNumber(System.Convert.ToChar(inputString.Substring(curChar - 1, 1))) ||
										inputString.ToLower().Substring(curChar - 1, 1) == "e" ||
										inputString.ToLower().Substring(curChar - 1, 1) == "d"))
									{
										forceEnd = true;
										yesVal = false;
									}
								}
								else
								{
									forceEnd = true;
									yesVal = false;
								}
							}
							else
							{
								forceEnd = true;
								yesVal = false;
							}
						}
						else
						{
							forceEnd = true;
							yesVal = false;
						}
					}
				}
				// Characters are appended only while inside a value, so the character that ends
				// one value is dropped and cannot start the next.
				if (yesVal)
				{
					nextValue += inputString.Substring(curChar, 1);
				}
				else if (forceEnd)
				{
					nextValue = nextValue.Trim();
					try
					{
						// Overflow past the 500 slots is reported through errorManagement instead
						// of being thrown.
						curValInF1++;
						vals[curValInF1] = nextValue;
					}
					catch
					{
						Common.Functions.errorManagement("There was an error while getting the numeric values from " +
							inputString + " in file " + Common.Start.curFile_Global.fileName);
					}
					nextValue = "";
				}
			} while (curChar < inputString.Length - 1);
			// A value that reaches the end of the text is stored only when convertToDouble returns
			// without throwing; otherwise the failure is reported and the value is dropped.
			if (nextValue != "")
			{
				try
				{
					Common.Functions.convertToDouble(nextValue);
					curValInF1++;
					vals[curValInF1] = nextValue;
				}
				catch
				{
					Common.Functions.errorManagement("There was an error while getting the numeric values from " +
						inputString + " in file " + Common.Start.curFile_Global.fileName);
				}
				nextValue = "";
			}
			return vals;
		}
		public static string[] extractCoordinates(string wholeLine, int noCoords)
		{
			// Resolves the first noCoords references of the line's first block to points, each as
			// "x,y,z" text in slots 1 onward; the array has room for indexes 1 to 4.
			string[] finalCoords = new string[5];
			string[,] refsCartesian = extractReferences(wholeLine, 0);
			string lineRefValue = "";
			int reference = 0;
			do
			{
				// A missing reference, where the null slot makes Replace throw, or any failure
				// while reading the point writes "0,0,0" into the current slot and stops, so later
				// slots stay null.
				try
				{
					int tempRef1 = 0;
					reference++;
					lineRefValue = refsCartesian[1, reference].Replace("#", "");
					try
					{
						tempRef1 = System.Convert.ToInt32(lineRefValue);
					}
					catch
					{
						Common.Functions.errorManagement("There was an error while extracting the coordinates from " +
							wholeLine + " in file " + Common.Start.curFile_Global.fileName);
					}
					string line1CRS1 = Functions.readLine(tempRef1, true);
					string[] tempCoords1 = intermediateCoordExtraction(line1CRS1);
					finalCoords[reference] = tempCoords1[1] + "," + tempCoords1[2] + "," + tempCoords1[3];
				}
				catch
				{
					finalCoords[reference] = "0,0,0";
					break;
				}
			} while (reference < noCoords);
			return finalCoords;
		}
		public static string[] intermediateCoordExtraction(string StartText)
		{
			// Returns the first three numbers of the line's first value block in slots 1 to 3.
			string[] finalCoords = new string[4];
			string cd1CRS1 = removeMainEntity(StartText);
			if (cd1CRS1.Substring(0, 1) == ",")
			{
				cd1CRS1 = cd1CRS1.Substring(1, cd1CRS1.Length - 1);
			}
			bool startDone = false;
			int curChar = 0;
			// Skips leading brackets, whitespace, commas and quotes, so "('',(1.,2.,3.))" reduces
			// to "1.,2.,3.))"; a name containing letters stops the skip at its first letter.
			do
			{
				if (cd1CRS1.Substring(curChar, 1) == "(" ||
					cd1CRS1.Substring(curChar, 1).Trim().Length <= 0 ||
					cd1CRS1.Substring(curChar, 1) == "," ||
					cd1CRS1.Substring(curChar, 1) == "'")
				{
					curChar++;
				}
				else
				{
					startDone = true;
				}
			} while (!startDone);
			cd1CRS1 = cd1CRS1.Substring(curChar, cd1CRS1.Length - curChar);
			// A bracket is put back before a leading number so that extractValues closes the block
			// at the first ")"; without it the first top-level comma would end the block after one
			// value.
			if (char.IsNumber(System.Convert.ToChar(cd1CRS1.Substring(0, 1))) || cd1CRS1.Substring(0, 1) == "-")
			{
				cd1CRS1 = "(" + cd1CRS1;
			}
			// Only the first block is extracted, and any of the three values it lacks stay null in
			// the result.
			string[,] coords = extractValues(cd1CRS1, 1);
			curChar = 0;
			do
			{
				curChar++;
				finalCoords[curChar] = coords[1, curChar];
			} while (curChar < 3);
			return finalCoords;
		}
		public static double[] convertStringToDoubleArray(string inputString)
		{
			double[] doubleArray;
			string[] tempVals = inputString.Split(',');
			// Index 0 stays 0. Each comma-separated piece is converted, rounded to 6 decimals and
			// stored from index 1. Example: "1,2.5" gives [0, 1, 2.5].
			doubleArray = new double[tempVals.GetLength(0) + 1];
			int curValue = 0;
			foreach (string textValue in tempVals)
			{
				if (textValue != null)
				{
					curValue++;
					doubleArray[curValue] = System.Math.Round(Common.Functions.convertToDouble(textValue), 6);
				}
			}
			return doubleArray;
		}
		public static double[] extractCoordsSimple(string inputString,
							int noCoords)
		{
			// stringCoords on the shared current item is replaced on every call and afterwards
			// holds the filtered text of each number read, which getDirectionArray then inspects.
			Common.Start.curItem_Global.stringCoords = new string[4];
			double[] finalCoords = new double[noCoords + 1];
			int curCoord = 0;
			try
			{
				// Each comma-separated piece keeps only digits, "-", the decimal separator of
				// Common.Start.USNumberFormat and the letters d and e, so brackets and spaces
				// vanish. Example: "(12" reads as "12" and "-3))" as "-3".
				string[] tempVals = inputString.Split(',');
				foreach (string refValue in tempVals)
				{
					if (refValue != null && refValue.Trim().Length > 0)
					{
						string finalValue = "";
						int curRead = -1;
						char tempChar;
						string nextPart;
						bool forcedAdd;
						do
						{
							curRead++;
							nextPart = refValue.Substring(curRead, 1);
							tempChar = System.Convert.ToChar(nextPart);
							forcedAdd = false;
							if (char.IsNumber(tempChar))
							{
								forcedAdd = true;
							}
							else if (tempChar == '-' ||
								tempChar == System.Convert.ToChar(Common.Start.USNumberFormat.NumberDecimalSeparator) ||
								nextPart.ToLower() == "d" ||
								nextPart.ToLower() == "e")
							{
								forcedAdd = true;
							}
							if (forcedAdd)
							{
								finalValue += nextPart;
							}
						} while (curRead < refValue.Length - 1);
						// A piece that keeps no characters is skipped without using a slot, and a
						// conversion failure is swallowed.
						if (finalValue.Trim().Length > 0)
						{
							try
							{
								curCoord++;
								finalCoords[curCoord] = Common.Functions.convertToDouble(finalValue);
								Common.Start.curItem_Global.stringCoords[curCoord] = finalValue;
							}
							catch { }
						}
					}
					// Reading stops after noCoords values; the result holds them in slots 1 to
					// noCoords, with 0 wherever nothing was read.
					if (curCoord >= noCoords)
					{
						break;
					}
				}
			}
			catch { }
			return finalCoords;
		}

		public static string[] getDirectionArray(string startLine,
							Main.STEPObjectType1 targetType)
		{
			// Slots 1 to 3 receive the direction components as text, and slot 0 set to "-1" marks
			// that no usable direction was found.
			string[] dirArray = new string[4];
			bool changed = false;
			if (targetType == Main.STEPObjectType1.line)
			{
				string first = startLine;
				first = makeLineShorter(first, true, false);
				string[,] firstRefs = extractReferences(first, 0);
				// For a line, the second reference of its first block is followed; if there is
				// none, an all-null array is returned without the "-1" marker.
				string vector = firstRefs[1, 2];
				if (vector == null)
				{
					return dirArray;
				}
				first = Functions.readLine(System.Convert.ToInt32(vector), true);
				//#5             =VECTOR('NONE',#6,5.E-001)
				if (first.ToLower().Contains("vector"))
				{
					first = makeLineShorter(first, true, false);
					firstRefs = extractReferences(first, 0);
					first = Functions.readLine(System.Convert.ToInt32(firstRefs[1, 1]), true);
					//#6             =DIRECTION('NONE',(0.E+000,0.E+000,-1.E+000))
					first = makeLineShorter(first, true, false);
					// Three components are read into stringCoords. The direction counts only when
					// all three are present and at least one is non-zero, so a zero vector gets
					// the "-1" marker. Example: (0, 0, -1) has a non-zero third component and is
					// accepted.
					double[] dirCoords = extractCoordsSimple(first, 3);
					try
					{
						if (Common.Start.curItem_Global.stringCoords[1] != null &&
							Common.Start.curItem_Global.stringCoords[2] != null &&
							Common.Start.curItem_Global.stringCoords[3] != null)
						{
							if (Common.Functions.convertToDouble(Common.Start.curItem_Global.stringCoords[1]) != 0 ||
								Common.Functions.convertToDouble(Common.Start.curItem_Global.stringCoords[2]) != 0 ||
								Common.Functions.convertToDouble(Common.Start.curItem_Global.stringCoords[3]) != 0)
							{
								changed = true;
							}
						}
					}
					catch
					{
					}
				}
			}
			else
			{
			}
			// Any other target type, or a referenced line that does not contain "vector", leaves
			// changed false and returns the marker.
			if (changed)
			{
				dirArray[1] = Common.Start.curItem_Global.stringCoords[1];
				dirArray[2] = Common.Start.curItem_Global.stringCoords[2];
				dirArray[3] = Common.Start.curItem_Global.stringCoords[3];
			}
			else
			{
				dirArray[0] = "-1";
			}
			return dirArray;
		}
	}
}
