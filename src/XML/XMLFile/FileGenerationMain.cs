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
        /// With null arguments only the tree is written. Otherwise the revolve Region of
        /// FileGenerationAdditional.createXMLFile_REVOLVE is written first in the Top view.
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
                            FileGenerationAdditional.writeRevolveRegion(writer, contourCoords, heights, profile);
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
                        FileGenerationAdditional.writeRevolveRegion(writer, contourCoords, heights, profile);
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
    }
}
