/*
 * Reads a poster template XML file and flattens it into rows of strings for the rest of the
 * template code. GetXmlInformation walks the expected root element and collects template and
 * programme details into one header row. It then appends one row per Area under each Screen, with
 * the row length set by the area's name. Rows come back in document order, with the header row
 * ahead of its areas.
 */
using System.Collections.Generic;
using System.Linq;
using SyriTor.Template;
using SyriTor;
using System.Xml;

namespace SyriTor.Template {
    internal class LoadXml {
        /// <summary>
        /// 读取XML并返回节目信息
        /// </summary>
        /// <param name="path">EZP绝对路径</param>
        /// <returns></returns>
        internal static string[][] GetXmlInformation(string path) {
            string destFile = path;
            List<string[]> infoArray = new List<string[]>();

            XmlDocument doc = new XmlDocument();
            // Backslashes are turned into the platform's directory separator so Windows-style
            // paths also resolve where the separator differs.
            XmlReader xmlReader = XmlReader.Create(destFile.Replace('\\', System.IO.Path.DirectorySeparatorChar));

            if (xmlReader == null) {
                return null;
            }
            doc.Load(xmlReader);

            // The root must be TorranoPoster; otherwise root is null and reading ChildNodes
            // throws NullReferenceException.
            XmlNode root = doc.SelectSingleNode("TorranoPoster");
            XmlNodeList nodelist = root.ChildNodes;

            // Header row slots: 0 template name, 1 programme id, 2 programme name, 3 screen
            // height, 4 rotation, 5 screen width, 6 screen count. Slots whose element is absent
            // stay null, while missing attributes come back as empty strings.
            string[] systemInfo = new string[7];

            foreach (XmlNode Xmlnode in nodelist) {
                // Every child of the root must be an element; a comment node here fails this cast
                // with InvalidCastException.
                XmlElement xmlelem = (XmlElement)Xmlnode;

                switch (xmlelem.Name) {
                    case "Templatename":
                        // Takes the text of the element's first child node, so an empty
                        // Templatename element has no FirstChild and throws.
                        systemInfo[0] = Xmlnode.FirstChild.Value;
                        break;
                    case "Programme":
                        systemInfo[1] = xmlelem.GetAttribute("id");
                        systemInfo[2] = xmlelem.GetAttribute("name");
                        XmlNodeList childNodeList = Xmlnode.ChildNodes;
                        foreach (XmlNode xmlNode in childNodeList) {
                            XmlElement childXml = (XmlElement)xmlNode;
                            switch (childXml.Name) {
                                case "ScreenType":
                                    systemInfo[3] = childXml.GetAttribute("height");
                                    systemInfo[4] = childXml.GetAttribute("rotation");
                                    systemInfo[5] = childXml.GetAttribute("width");
                                    break;
                                case "Screen":
                                    systemInfo[6] = childXml.GetAttribute("count");
                                    // The header row is added by reference when a Screen is met,
                                    // so it comes before that screen's Area rows and still shows
                                    // slots written later. With two Screen elements the same array
                                    // is added twice, and both entries carry the last count.
                                    infoArray.Add(systemInfo);
                                    XmlNodeList areaNodeList = xmlNode.ChildNodes;
                                    foreach (XmlNode tempnode in areaNodeList) {
                                        XmlElement tempElem = (XmlElement)tempnode;
                                        // Only Area children produce rows; other elements under
                                        // Screen are skipped, though the cast above still requires
                                        // them to be elements.
                                        if (tempElem.Name == "Area") {
                                            // All rows share the first seven fields: height,
                                            // width, left, top, model, name and zindex. Date and
                                            // Time areas add color, family, size and style for 11
                                            // fields, Bg adds only color for 8, and any other name
                                            // stays at 7; e.g. name="Logo" gives a 7-element row
                                            // with Logo at index 5.
                                            if (tempElem.GetAttribute("name") == "Date" || tempElem.GetAttribute("name") == "Time") {
                                                string[] dateTimeInfo = new string[]{tempElem.GetAttribute("height"),
                                                                        tempElem.GetAttribute("width"),
                                                                        tempElem.GetAttribute("left"),
                                                                        tempElem.GetAttribute("top"),
                                                                        tempElem.GetAttribute("model"),
                                                                        tempElem.GetAttribute("name"),
                                                                        tempElem.GetAttribute("zindex"),
                                                                        tempElem.GetAttribute("color"),
                                                                        tempElem.GetAttribute("family"),
                                                                        tempElem.GetAttribute("size"),
                                                                        tempElem.GetAttribute("style")
                                                };
                                                infoArray.Add(dateTimeInfo);
                                            } else if (tempElem.GetAttribute("name") == "Bg") {
                                                string[] bgInfo = new string[]{tempElem.GetAttribute("height"),
                                                                        tempElem.GetAttribute("width"),
                                                                        tempElem.GetAttribute("left"),
                                                                        tempElem.GetAttribute("top"),
                                                                        tempElem.GetAttribute("model"),
                                                                        tempElem.GetAttribute("name"),
                                                                        tempElem.GetAttribute("zindex"),
                                                                        tempElem.GetAttribute("color")
                                            };
                                                infoArray.Add(bgInfo);
                                            } else {
                                                string[] staticInfo = new string[]{tempElem.GetAttribute("height"),
                                                                        tempElem.GetAttribute("width"),
                                                                        tempElem.GetAttribute("left"),
                                                                        tempElem.GetAttribute("top"),
                                                                        tempElem.GetAttribute("model"),
                                                                        tempElem.GetAttribute("name"),
                                                                        tempElem.GetAttribute("zindex")
                                                };
                                                infoArray.Add(staticInfo);
                                            }
                                        }
                                    }


                                    break;
                            }

                        }
                        break;
                }
            }
            xmlReader.Close();

            // The result is a jagged array whose rows have 7, 8 or 11 elements; the header row and
            // plain area rows are both 7 long, so they are told apart by position, not length.
            return infoArray.ToArray<string[]>();
        }
    }
}
