/*
 * Writes a region with a Revolution boundary to an indented XML file at the current file's path.
 * createXMLFile_REVOLVE opens the writer, writes the root element with the configured version and
 * a top View, and hands the Region and Machine elements to writeRevolveRegion before closing both.
 * Coordinates arrive as 1-based numbers, heights as 0-based numbers, and the profile as a table of
 * string rows whose column 0 selects arc or straight output.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using System.Drawing;

using Common;
using GartaTia;

namespace XML.XMLFile
{
    class FileGenerationAdditional
    {
        public static void createXMLFile_REVOLVE(double[] contourCoords, double[] heights, string[,] profile)
        {
            XmlWriterSettings wSettings = new XmlWriterSettings();
            wSettings.NewLineOnAttributes = false;
            wSettings.Indent = true;
            try
            {
                // The using block disposes the writer on both normal and exceptional exit. Any
                // failure is reported through errorManagement with the file name and is not
                // rethrown.
                using (XmlWriter writer = XmlWriter.Create(Start.curFile_Global.XMLFullPathb, wSettings))
                {
                    writer.WriteStartDocument();
                    writer.WriteStartElement("renleVan3DObjects");
                    writer.WriteAttributeString("VersionId", Start.currentConfig.emsVersionID);
                    writer.WriteStartElement("View");
                    writer.WriteAttributeString("Type", "Top");
                    writeRevolveRegion(writer, contourCoords, heights, profile);
                    // These two calls close View and the root element; EndDocument then ends the
                    // document.
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                    writer.WriteEndDocument();
                }
            }
            catch
            {
                Common.Functions.errorManagement("There was an error while generating the file " + Start.curFile_Global.XMLFileName, "", 3000, true, true);
            }
        }

        /// <summary>
        /// The revolve Region and its Machine, written into the current View with the layouts of
        /// createXMLFile_REVOLVE.
        /// </summary>
        public static void writeRevolveRegion(XmlWriter writer, double[] contourCoords, double[] heights, string[,] profile)
        {
            // contourCoords is read from index 1 and heights from index 0, so slot 0 of
            // contourCoordsStr stays null.
            int i = 0;
            string[] contourCoordsStr = new string[contourCoords.GetLength(0)];
            string[] heightsStr = new string[heights.GetLength(0)];

            // Each do-while converts at least one entry, so contourCoords needs at least two
            // elements and heights at least one.
            do
            {
                i += 1;
                contourCoordsStr[i] = Common.Functions.convertDoubleToString(contourCoords[i]);
            } while (i < (contourCoords.GetLength(0) - 1));

            i = -1;
            do
            {
                i += 1;
                heightsStr[i] = Common.Functions.convertDoubleToString(heights[i]);
            } while (i < (heights.GetLength(0) - 1));

            writer.WriteStartElement("Region");
            // Expects at least two heights. A shorter array fails here, and the exception
            // is caught by the caller.
            writer.WriteAttributeString("BaseHeight", heightsStr[0]);
            writer.WriteAttributeString("RelHeight", heightsStr[1]);
            writer.WriteAttributeString("WallAngle", Common.Functions.convertDoubleToString(90));
            writer.WriteStartElement("Processing");
            writer.WriteStartElement("Boundary");
            writer.WriteAttributeString("Type", "Revolution");
            writer.WriteEndElement(); // A
            writer.WriteEndElement(); // B
            // The circle takes coordinates 1 and 2 as its centre and coordinate 3 as its radius,
            // so contourCoords needs at least four elements.
            writer.WriteStartElement("Contour");
            writer.WriteStartElement("Circle");
            writer.WriteAttributeString("Center", contourCoordsStr[1] + "," + contourCoordsStr[2]);
            writer.WriteAttributeString("Radius", contourCoordsStr[3]);
            writer.WriteEndElement(); // A
            writer.WriteEndElement(); // B
            writer.WriteStartElement("Profile");
            // Profile rows are read from 1, and a row with a null column 1 is skipped. Column 0
            // equal to the string "4" writes an Arc from columns 1 to 4; any other value writes a
            // Straight from columns 1 and 2.
            i = 0;
            do
            {
                i += 1;
                if (profile[i, 1] != null)
                {
                    if (profile[i, 0] == "4")
                    {
                        writer.WriteStartElement("Arc");
                        writer.WriteAttributeString("Center", profile[i, 1]);
                        writer.WriteAttributeString("Radius", profile[i, 2]);
                        writer.WriteAttributeString("StartAngle", profile[i, 3]);
                        writer.WriteAttributeString("IncAngle", profile[i, 4]);
                        writer.WriteEndElement(); // A
                    }
                    else
                    {
                        writer.WriteStartElement("Straight");
                        writer.WriteAttributeString("P1", profile[i, 1]);
                        writer.WriteAttributeString("P2", profile[i, 2]);
                        writer.WriteEndElement(); // A
                    }
                }
            } while (i < (profile.GetLength(0) - 1));
            writer.WriteEndElement(); // B
            writer.WriteEndElement(); // C
            // Region is already closed at this point, so Machine is written as a sibling of Region
            // inside View.
            writer.WriteStartElement("Machine");
            writer.WriteAttributeString("Id", "41");
            writer.WriteAttributeString("Name", "Auto");
            writer.WriteEndElement(); // D
        }
    }
}
