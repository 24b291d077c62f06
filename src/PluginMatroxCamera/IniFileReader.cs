/*
 * Loads and saves the plugin's XML settings file, held in parameterList as one CameraData entry
 * that the plugin reads and edits at index 0. Reading creates that entry when it meets a General
 * element, then fills it from the Connection and Geometry elements that follow. Writing emits the
 * same three elements from entry 0, so a saved file can be read back. A failure in either
 * direction is shown in a message box instead of being thrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Security;
using DataTypes;

namespace PluginMatroxCamera
{
    class IniFileReader
    {

        /// <summary>
        /// Settings for one connection. Origin, look, up, zDist, flagCheckValidRegion and the valid
        /// region are neither read from nor written to the file here, so they keep the values the
        /// General branch gives them or their defaults.
        /// </summary>
        public struct CameraData
        {
            public float maxWaitTime;
            public string descr;
            public string ipadress;
            public int port;
            public Vector3 origin;
            public Vector3 look;
            public Vector3 up;
            public float zDist;
            public Vector3 simPos;
            public Vector3 simOri;
            public int simModelClass;
            public bool flagCheckValidRegion;
            public Vector3 validRegionMin;
            public Vector3 validRegionMax;
        }

        private int nrOfCameras;
        public bool flagComDebug = false;

        /// <summary>
        /// Joined straight onto the path given to ReadParameterFile and WriteParameterFile, so that
        /// path must end with a directory separator.
        /// </summary>
        private string fnParameterFile = "ConfigBeckhoffTwinCat.xml";
        /// <summary>
        /// Entry 0 exists only once a General element has been read.
        /// </summary>
        public List<CameraData> parameterList = new List<CameraData>();

        public IniFileReader()
        {
        }


        public void ReadParameterFile(string path)
        {
            XmlTextReader reader = null;
            try
            {
                reader = new XmlTextReader(path + fnParameterFile);
                // External resources such as a referenced DTD are not resolved while parsing.
                reader.XmlResolver = null;
                reader.MoveToContent();
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        // Each General element appends one fresh entry, so a file with two General
                        // elements leaves two entries while later elements still edit only index
                        // 0. ComDebug is required: bool.Parse of a missing attribute throws, and
                        // the catch reports it.
                        if (reader.Name == "General")
                        {
                            nrOfCameras = 1;
                            flagComDebug = bool.Parse(reader.GetAttribute("ComDebug"));
                            for (int i = 0; i < nrOfCameras; i++)
                            {
                                CameraData tmpcal = new CameraData();
                                tmpcal.origin = new Vector3();
                                tmpcal.look = new Vector3();
                                tmpcal.up = new Vector3();
                                tmpcal.simPos = new Vector3();
                                tmpcal.simOri = new Vector3();
                                tmpcal.validRegionMin = new Vector3();
                                tmpcal.validRegionMax = new Vector3();
                                parameterList.Add(tmpcal);
                            }
                        }

                        CameraData tmpData = new CameraData();
                        // parameterList[0] must already exist, so Connection and Geometry have to
                        // come after General, otherwise the indexer throws and reading stops in
                        // the catch. The entry is copied, changed and stored back because a List
                        // of structs hands out copies, and changing the copy alone would not reach
                        // the list.
                        if (reader.Name == "Connection")
                        {
                            tmpData = parameterList[0];
                            tmpData.ipadress = reader.GetAttribute("IP");
                            tmpData.port = int.Parse(reader.GetAttribute("Port"));
                            tmpData.descr = reader.GetAttribute("Description");
                            parameterList[0] = tmpData;
                        }

                        if (reader.Name == "Geometry")
                        {
                            tmpData = parameterList[0];
                            // Values are parsed with the current culture, matching the ToString
                            // calls in WriteParameterFile. All eight attributes are required; if
                            // one is missing or malformed, none of this element's values are
                            // stored, since the write-back comes last.
                            tmpData.maxWaitTime = float.Parse(reader.GetAttribute("MaxWaitTime"));
                            tmpData.simPos.x = float.Parse(reader.GetAttribute("SimX"));
                            tmpData.simPos.y = float.Parse(reader.GetAttribute("SimY"));
                            tmpData.simPos.z = float.Parse(reader.GetAttribute("SimZ"));
                            tmpData.simOri.x = float.Parse(reader.GetAttribute("SimA"));
                            tmpData.simOri.y = float.Parse(reader.GetAttribute("SimB"));
                            tmpData.simOri.z = float.Parse(reader.GetAttribute("SimC"));
                            tmpData.simModelClass = int.Parse(reader.GetAttribute("SimModelClass"));
                            parameterList[0] = tmpData;
                        }
                    }
                }
                reader.Close();
            }
            catch (Exception ex)
            {
                // Elements handled before the failure keep their values in parameterList.
                if (reader != null)
                    reader.Close();
                MessageBox.Show("Could not read parameter file: " + ex.Message, "Ini File Error");
            }
        }

        /// <summary>
        /// Writes the file as plain text lines; the element and attribute names match what
        /// ReadParameterFile looks for.
        /// </summary>
        public void WriteParameterFile(string path)
        {
            StreamWriter file;
            try
            {
                // An existing file is overwritten.
                file = new StreamWriter(path + fnParameterFile);
            }
            catch (Exception)
            {
                MessageBox.Show("Cannot open file to save program!");
                return;
            }

            try
            {
                string text = "<!--Parameter set for Beckhoff TwinCat Plugin / -->";
                file.WriteLine(text);
                text = "<!--admin@robots.example June 2018 / -->";
                file.WriteLine(text);
                text = "<Configuration >";
                file.WriteLine(text);
                
                // bool.ToString gives True or False, which bool.Parse accepts when the file is
                // read back.
                text = "   <General ComDebug = \"" + flagComDebug.ToString() + "\" />";
                file.WriteLine(text);

                // Needs parameterList[0] to exist; if it does not, the exception is shown by the
                // catch below. The texts are escaped, so that & < > " ' in them keep the file valid.
                text = "   <Connection Active=\"true\" IP=\"" + SecurityElement.Escape(parameterList[0].ipadress) + "\" Port=\"" + parameterList[0].port + "\" Description=\"" + SecurityElement.Escape(parameterList[0].descr) + "\"/>";
                file.WriteLine(text);

                // Floats are formatted with the current culture, so a value written as 2,5 under a
                // comma separator reads back only under a culture that parses it the same way.
                text = "   <Geometry MaxWaitTime=\"" + parameterList[0].maxWaitTime.ToString() +
                    "\" SimX=\"" + parameterList[0].simPos.x.ToString() +
                    "\" SimY=\"" + (parameterList[0].simPos.y).ToString() +
                    "\" SimZ=\"" + (parameterList[0].simPos.z).ToString() +
                    "\" SimA=\"" + (parameterList[0].simOri.x).ToString() +
                    "\" SimB=\"" + (parameterList[0].simOri.y).ToString() +
                    "\" SimC=\"" + (parameterList[0].simOri.z).ToString() +
                    "\" SimModelClass=\"" + (parameterList[0].simModelClass).ToString() +
                    "\"/>";
                file.WriteLine(text);

                text = "</Configuration >";
                file.WriteLine(text);
                file.Flush();
                file.Close();
            }
            catch (Exception ex2)
            {
                // The writer is closed on failure too, so the file keeps only the lines written
                // before the exception.
                file.Close();
                MessageBox.Show("Cannot write parameter file: " + ex2.Message, "Error");
            }
        }



    }
}
