/*
 * Copies the XML read from XMLFullPathb into a new indented file at XMLFullPath node by node, then
 * removes the source. A Region start tag is held back: its attributes are buffered, and the Region
 * is written only when the next element arrives, followed directly by Contour when that element is
 * a non-empty contour. An existing target file is deleted first, and if that fails nothing is
 * copied. Any error during the copy is reported and the partial target is deleted.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Xml.XPath;
using System.Xml;

namespace XML.XMLFile
{
    class Processing {
    }
    class FileGenerationPostActions {

        //6.1. XML Inspection
        public static void inspectingXMLFile()
        {
            XmlReaderSettings settings = new XmlReaderSettings();

            XmlWriterSettings wSettings = new XmlWriterSettings();
            wSettings.NewLineOnAttributes = false;
            // The output is indented, and attributes stay on the same line as their element.
            wSettings.Indent = true;


            // needToEndElem is true while a Region has been read but not yet written.
            // regionAttributes stores its name and value pairs from row 1 on, so at most 19 fit;
            // more throw into the outer catch, which reports the error.
            bool needToEndElem = false;
            String[,] regionAttributes = new String[20, 2];
            int regionAttribsCount = 0;

            bool doIt = true;
            // An existing target is removed before writing. If that fails, only the error is
            // reported and the copy is skipped.
            if (File.Exists(Common.Start.curFile_Global.XMLFullPath))
            {
                try
                {
                    File.Delete(Common.Start.curFile_Global.XMLFullPath);
                }
                catch
                {
                    doIt = false;
                    Common.Functions.errorManagement("It was impossible to delete the file " + Common.Start.curFile_Global.XMLFullPath, "", 3000, true, true);
                }
            }

            if (doIt)
            {
                try
                {
                    using (XmlReader reader = XmlReader.Create(Common.Start.curFile_Global.XMLFullPathb, settings)) //4_20191220_1
                    {
                        // The writer is nested inside the reader, so it is disposed and its output
                        // flushed before the source file is deleted.
                        using (XmlWriter writer = XmlWriter.Create(Common.Start.curFile_Global.XMLFullPath, wSettings)) //4_20191220_1
                        {
                            while (reader.Read())
                            {
                                // This returns the reader from any attribute to the element node,
                                // so that Name and IsEmptyElement describe the element.
                                reader.MoveToElement();
                                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Entity)
                                {
                                    if (!(reader.IsEmptyElement && reader.Name.ToLower() == "region" && reader.Name.ToLower() == "contour" && reader.Name.ToLower() == "profile"))
                                    {
                                        // A machine element that arrives while a Region is held
                                        // back discards that Region, because the flag is cleared
                                        // without writing it. The machine element itself is not
                                        // copied in that case.
                                        if (reader.Name.ToLower() == "machine" && needToEndElem != false)
                                        {
                                            needToEndElem = false;
                                        }
                                        else if (reader.Name.ToLower() == "region")
                                        {
                                            // The attributes are stored rather than written
                                            // because the Region start tag is postponed. For
                                            // example, with three attributes the count is 1 after
                                            // the first, becomes 2 and 3 in the loop, and the loop
                                            // stops once it equals AttributeCount.
                                            if (reader.AttributeCount > 0)
                                            {
                                                regionAttribsCount = 1;
                                                reader.MoveToFirstAttribute();
                                                regionAttributes[regionAttribsCount, 0] = reader.Name;
                                                regionAttributes[regionAttribsCount, 1] = reader.Value;
                                                if (reader.AttributeCount > 1)
                                                {
                                                    do
                                                    {
                                                        regionAttribsCount++;
                                                        reader.MoveToNextAttribute();
                                                        regionAttributes[regionAttribsCount, 0] = reader.Name;
                                                        regionAttributes[regionAttribsCount, 1] = reader.Value;
                                                    } while (!(!(regionAttribsCount < reader.AttributeCount)));
                                                }
                                            }
                                            needToEndElem = true;
                                        }
                                        else if (needToEndElem && reader.Name.ToLower() == "contour")
                                        {
                                            // A non-empty contour after a held Region writes
                                            // Region with its stored attributes and then Contour,
                                            // without the contour's own attributes. An empty
                                            // contour writes nothing and leaves the Region held.
                                            if (!(reader.IsEmptyElement))
                                            {
                                                writer.WriteStartElement("Region");
                                                if (regionAttribsCount > 0)
                                                {
                                                    int ai = 0;
                                                    do
                                                    {
                                                        ai++;
                                                        writer.WriteAttributeString(regionAttributes[ai, 0], regionAttributes[ai, 1]);
                                                    } while (!(!(ai < regionAttribsCount)));
                                                }
                                                writer.WriteStartElement("Contour");
                                                needToEndElem = false;
                                            }
                                        }
                                        else
                                        {
                                            // Any other element first writes a held Region, so
                                            // that element becomes its child.
                                            if (needToEndElem)
                                            {
                                                writer.WriteStartElement("Region");
                                                if ((regionAttribsCount) > 0)
                                                {
                                                    int ai = 0;
                                                    do
                                                    {
                                                        ai++;
                                                        writer.WriteAttributeString(regionAttributes[ai, 0], regionAttributes[ai, 1]);
                                                    } while (!(!(ai < regionAttribsCount)));
                                                }
                                                needToEndElem = false;
                                            }
                                            writer.WriteStartElement(reader.Name);
                                            // IsEmptyElement is read before moving to the
                                            // attributes, because once the reader sits on an
                                            // attribute the property describes that node instead.
                                            bool isEmpty = reader.IsEmptyElement;
                                            if (isEmpty)
                                            {
                                                // Empty region, contour and profile elements are
                                                // closed at once without their attributes, and
                                                // continue skips the attribute copy.
                                                if (reader.Name.ToLower() == "region" || reader.Name.ToLower() == "contour" || reader.Name.ToLower() == "profile")
                                                {
                                                    writer.WriteEndElement();
                                                    continue;
                                                }
                                            }
                                            // The attributes are counted the same way as the
                                            // Region attributes above and are written straight
                                            // through.
                                            if (reader.AttributeCount > 0)
                                            {
                                                reader.MoveToFirstAttribute();
                                                writer.WriteAttributeString(reader.Name, reader.Value);
                                                int attribCount = 1;
                                                if (reader.AttributeCount > 1)
                                                {
                                                    do
                                                    {
                                                        attribCount++;
                                                        reader.MoveToNextAttribute();
                                                        writer.WriteAttributeString(reader.Name, reader.Value);
                                                    } while (!(!(attribCount < reader.AttributeCount)));
                                                }
                                            }
                                            // Other empty elements must be closed here because the
                                            // reader produces no EndElement for them.
                                            if (isEmpty)
                                            {
                                                writer.WriteEndElement();
                                            }
                                        }
                                    }
                                }
                                else if (reader.NodeType == XmlNodeType.EndElement)
                                {
                                    // No end tag is written while a Region is held back, since its
                                    // start tag is not yet in the output; writing one would close
                                    // an element that was opened earlier.
                                    if (!(needToEndElem))
                                    {
                                        writer.WriteEndElement();
                                    }
                                }
                            }
                        }
                    }
                    try
                    {
                        // The source is removed only after a complete copy, and a failure to
                        // delete it is ignored.
                        File.Delete(Common.Start.curFile_Global.XMLFullPathb);
                    }
                    catch
                    {
                    }
                }
                catch
                {
                    // On any reading or writing error, the error is reported and the partial output is
                    // deleted so that no half-written job file is left behind.
                    Common.Functions.errorManagement("It was impossible to create the file " + Common.Start.curFile_Global.XMLFullPath, "", 3000, true, true);
                    try
                    {
                        File.Delete(Common.Start.curFile_Global.XMLFullPath);
                    }
                    catch
                    {
                    }
                }
            }

        }

    }

}
