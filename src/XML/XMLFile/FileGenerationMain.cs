using System;
using System.Xml;

using Common;

namespace XML.XMLFile
{
    /// <summary>
    /// Writes the intermediate design XML (XMLFullPathb) from the tree built in
    /// XML.XMLObjects.Main.curFile_XML: View nodes, each with Region and Machine children, a
    /// Contour under each Region and the elements under each Contour.
    /// </summary>
    class FileGenerationMain
    {
        /// <summary>
        /// With null arguments only the tree is written. Otherwise a revolve Region (same layout as
        /// FileGenerationAdditional.createXMLFile_REVOLVE) is written first in the Top view.
        /// Regions flagged in regionWrong or not in regionIsValidObject are left out, and so are
        /// Views with nothing to write.
        /// </summary>
        public static void createXMLFile(double[] contourCoords, double[] heights, string[,] profile)
        {
            XML.Running.Current_FILE_XML curFile_XML = XML.XMLObjects.Main.curFile_XML;
            bool revolvePending = (contourCoords != null);

            XmlWriterSettings wSettings = new XmlWriterSettings();
            wSettings.NewLineOnAttributes = false;
            wSettings.Indent = true;

            try
            {
                using (XmlWriter writer = XmlWriter.Create(Start.curFile_Global.XMLFullPathb, wSettings))
                {
                    writer.WriteStartDocument();
                    writer.WriteStartElement("renleVan3DObjects");
                    writer.WriteAttributeString("VersionId", Start.currentConfig.emsVersionID);

                    int n = 0;
                    while (n < curFile_XML.nodesCount)
                    {
                        n++;
                        int viewIndex = globalIndex(curFile_XML.nodes[n, 1]);
                        if (viewIndex < 1)
                        {
                            continue;
                        }
                        bool revolveHere = revolvePending && curFile_XML.attributes[viewIndex, 1, 1] == "Top";

                        // A View is written only when it holds a revolve Region or at least one
                        // Region that is still valid.
                        bool anyRegion = revolveHere;
                        int k = 0;
                        while (!anyRegion && k < curFile_XML.children.GetLength(1) - 1 && curFile_XML.children[viewIndex, k + 1, 0] != null)
                        {
                            k++;
                            int childIndex = globalIndex(curFile_XML.children[viewIndex, k, 1]);
                            anyRegion = (curFile_XML.children[viewIndex, k, 0] == "Region" && isWritable(childIndex, "Region"));
                        }
                        if (!anyRegion)
                        {
                            continue;
                        }

                        writer.WriteStartElement("View");
                        writeAttributes(writer, viewIndex);
                        if (revolveHere)
                        {
                            writeRevolveRegion(writer, contourCoords, heights, profile);
                            revolvePending = false;
                        }
                        writeChildren(writer, viewIndex);
                        writer.WriteEndElement();
                    }

                    // No Top view in the tree: the revolve Region gets a Top view of its own.
                    if (revolvePending)
                    {
                        writer.WriteStartElement("View");
                        writer.WriteAttributeString("Type", "Top");
                        writeRevolveRegion(writer, contourCoords, heights, profile);
                        writer.WriteEndElement();
                    }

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
        /// Writes one element of the tree (name from its parent's children entry) with its
        /// attributes and, recursively, its children.
        /// </summary>
        private static void writeElement(XmlWriter writer, int index, string elementName)
        {
            writer.WriteStartElement(elementName);
            writeAttributes(writer, index);
            writeChildren(writer, index);
            writer.WriteEndElement();
        }

        /// <summary>
        /// attributes[index, a, 0] is the name and [index, a, 1] the value, from a = 1 until the
        /// first empty name.
        /// </summary>
        private static void writeAttributes(XmlWriter writer, int index)
        {
            string[,,] attributes = XML.XMLObjects.Main.curFile_XML.attributes;
            int a = 0;
            while (a < attributes.GetLength(1) - 1 && attributes[index, a + 1, 0] != null)
            {
                a++;
                writer.WriteAttributeString(attributes[index, a, 0], attributes[index, a, 1]);
            }
        }

        /// <summary>
        /// children[index, k, 0] is the element name and [index, k, 1] the global name, from k = 1
        /// until the first empty name. The global name is looked up in globalName, because a
        /// Circle is named after its Contour's index but stored at the next one.
        /// </summary>
        private static void writeChildren(XmlWriter writer, int index)
        {
            string[,,] children = XML.XMLObjects.Main.curFile_XML.children;
            int k = 0;
            while (k < children.GetLength(1) - 1 && children[index, k + 1, 0] != null)
            {
                k++;
                int childIndex = globalIndex(children[index, k, 1]);
                if (isWritable(childIndex, children[index, k, 0]))
                {
                    writeElement(writer, childIndex, children[index, k, 0]);
                }
            }
        }

        /// <summary>
        /// deleteXMLObject flags both a Region and its Machine (region + 1) in regionWrong. A Region
        /// must also be flagged in regionIsValidObject.
        /// </summary>
        private static bool isWritable(int index, string elementName)
        {
            if (index < 1 || XML.XMLObjects.Main.curFile_XML.regionWrong[index])
            {
                return false;
            }
            return (elementName != "Region" || XML.XMLObjects.Main.curFile_XML.regionIsValidObject[index]);
        }

        /// <summary>
        /// Global index whose globalName equals name, or 0 when there is none.
        /// </summary>
        private static int globalIndex(string name)
        {
            int i = 0;
            while (i < XML.XMLObjects.Main.curFile_XML.globalCount)
            {
                i++;
                if (XML.XMLObjects.Main.curFile_XML.globalName[i] == name)
                {
                    return i;
                }
            }
            return 0;
        }

        /// <summary>
        /// The Region of FileGenerationAdditional.createXMLFile_REVOLVE: contourCoords 1-based
        /// (centre [1], [2], radius [3]), heights 0-based (base [0], relative [1]), profile rows
        /// 1-based with column 0 "4" for an arc.
        /// </summary>
        private static void writeRevolveRegion(XmlWriter writer, double[] contourCoords, double[] heights, string[,] profile)
        {
            writer.WriteStartElement("Region");
            writer.WriteAttributeString("BaseHeight", Common.Functions.convertDoubleToString(heights[0]));
            writer.WriteAttributeString("RelHeight", Common.Functions.convertDoubleToString(heights[1]));
            writer.WriteAttributeString("WallAngle", Common.Functions.convertDoubleToString(90));
            writer.WriteStartElement("Processing");
            writer.WriteStartElement("Boundary");
            writer.WriteAttributeString("Type", "Revolution");
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteStartElement("Contour");
            writer.WriteStartElement("Circle");
            writer.WriteAttributeString("Center", Common.Functions.convertDoubleToString(contourCoords[1]) + "," + Common.Functions.convertDoubleToString(contourCoords[2]));
            writer.WriteAttributeString("Radius", Common.Functions.convertDoubleToString(contourCoords[3]));
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteStartElement("Profile");
            int i = 0;
            do
            {
                i += 1;
                // Rows with no first value are gaps and are skipped.
                if (profile[i, 1] != null)
                {
                    if (profile[i, 0] == "4")
                    {
                        writer.WriteStartElement("Arc");
                        writer.WriteAttributeString("Center", profile[i, 1]);
                        writer.WriteAttributeString("Radius", profile[i, 2]);
                        writer.WriteAttributeString("StartAngle", profile[i, 3]);
                        writer.WriteAttributeString("IncAngle", profile[i, 4]);
                        writer.WriteEndElement();
                    }
                    else
                    {
                        writer.WriteStartElement("Straight");
                        writer.WriteAttributeString("P1", profile[i, 1]);
                        writer.WriteAttributeString("P2", profile[i, 2]);
                        writer.WriteEndElement();
                    }
                }
            } while (i < (profile.GetLength(0) - 1));
            writer.WriteEndElement();
            writer.WriteStartElement("Machine");
            writer.WriteAttributeString("Id", "41");
            writer.WriteAttributeString("Name", "Auto");
            writer.WriteEndElement();
            writer.WriteEndElement();
        }
    }
}
