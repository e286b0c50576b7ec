/*
 * Keeps the experiment list and the probe lists in memory and moves them between XML files in a
 * GEO2011DFB folder under the user's Personal folder. The constructor creates that folder and its
 * data subfolder and fixes the file paths. loadProbes and load first seed any missing file from
 * bundled resource text, then parse it. Default probes come from probe.xml and user probes from
 * userprobe.xml, whose parsed document is kept so saveProbes can rewrite just the user probes into
 * it, while save rebuilds expdb.xml from scratch under an "all" root.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using System.Text;
using System.Xml;
using K2000DFB.Properties;


namespace K2000DFB
{
    class ExperimentDatabase
    {
        /// <summary>
        /// Filled by load and written by save. Experiments hands out this same list, so edits made
        /// through it are what save writes.
        /// </summary>
        private List<Experiment> theDB = new List<Experiment>();

        internal string baseDir
        {
            get;
            set;
        }

        internal string dataDir
        {
            get;
            set;
        }

        internal string dbFile
        {
            get;
            set;
        }

        internal string probeFile
        {
            get;
            set;
        }

        internal string userProbeFile
        {
            get;
            set;
        }

        internal List<Experiment> Experiments
        {
            get
            {
                return theDB;
            }
        }

        /// <summary>
        /// Set only by loadProbes, and saveProbes reuses its root element, so saveProbes fails
        /// while this is still null.
        /// </summary>
        internal XmlDocument userProbeXMLDoc
        {
            get;
            set;
        }

        /// <summary>
        /// Holds the default probes followed by the user probes. UserProbes holds only the latter,
        /// and the same objects are shared between both lists.
        /// </summary>
        internal List<DFBProbe> Probes
        {
            get;
            set;
        }

        internal List<DFBProbe> UserProbes
        {
            get;
            set;
        }

        internal ExperimentDatabase()
        {
            Probes = new List<DFBProbe>();
            UserProbes = new List<DFBProbe>();
            // The paths are joined with backslashes, so they follow Windows path rules.
            baseDir = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\GEO2011DFB";
            if (!Directory.Exists(baseDir))
            {
                Directory.CreateDirectory(baseDir);
            }
            dataDir = baseDir + @"\data";
            if (!Directory.Exists(dataDir))
            {
                Directory.CreateDirectory(dataDir);
            }
            dbFile = baseDir + @"\expdb.xml";
            probeFile = baseDir + @"\probe.xml";
            userProbeFile = baseDir + @"\userprobe.xml";
        }

        /// <summary>
        /// Clears both lists first, so calling it again never duplicates probes. Returns false if
        /// an IOException or XmlException occurs, leaving the lists with whatever was loaded before
        /// the failure, and other exceptions propagate.
        /// </summary>
        internal bool loadProbes()
        {
            try
            {
                Probes.Clear();
                UserProbes.Clear();
                if (!File.Exists(probeFile))
                {
                    // A missing file is seeded from the bundled resource text so the parse below
                    // has a file to read.
                    string ps = Resources.probe;
                    using (StreamWriter sw = File.CreateText(probeFile))
                    {
                        sw.Write(ps);
                        sw.Flush();
                    }
                }

                if (!File.Exists(userProbeFile))
                {
                    string ps = Resources.userprobe;
                    using (StreamWriter sw = File.CreateText(userProbeFile))
                    {
                        sw.Write(ps);
                        sw.Flush();
                    }
                }

                // Load default probes
                if (File.Exists(probeFile))
                {
                    using (FileStream fs = new FileStream(probeFile, FileMode.Open, FileAccess.Read))
                    {
                        using (XmlReader xr = XmlReader.Create(fs))
                        {
                            XmlDocument doc = new XmlDocument();
                            doc.Load(xr);

                            foreach (XmlNode probe in doc.SelectNodes("*/probe"))
                            {
                                DFBProbe p = new DFBProbe(probe);
                                p.PhotoPath = baseDir;
                                p.Index = Probes.Count;
                                Probes.Add(p);
                            }
                        }
                    }
                }
                // Load User defined probes
                if (File.Exists(userProbeFile))
                {
                    using (FileStream fs = new FileStream(userProbeFile, FileMode.Open, FileAccess.Read))
                    {
                        using (XmlReader xr = XmlReader.Create(fs))
                        {
                            userProbeXMLDoc = new XmlDocument();
                            userProbeXMLDoc.Load(xr);

                            foreach (XmlNode probe in userProbeXMLDoc.SelectNodes("*/probe"))
                            {
                                DFBProbe p = new DFBProbe(probe);
                                p.User = true;
                                p.PhotoPath = baseDir;
                                // Index counts within UserProbes, not Probes: with 3 default and 2
                                // user probes, the indexes in Probes read 0, 1, 2, 0, 1.
                                p.Index = UserProbes.Count;
                                UserProbes.Add(p);
                                Probes.Add(p);
                            }
                        }
                    }
                }
                return true;
            }
            catch (IOException ex)
            {
                Trace.WriteLine(ex, "XML I/O Error");
            }
            catch (XmlException ex)
            {
                Trace.WriteLine(ex, "XML Error");
            }
            return false;
        }

        /// <summary>
        /// Rewrites userprobe.xml from the in-memory UserProbes only, and loadProbes must have run
        /// first. RemoveAll clears the root's children and attributes before each probe's Xml is
        /// appended, and exceptions are not caught here.
        /// </summary>
        internal void saveProbes()
        {
            XmlWriterSettings xws = new XmlWriterSettings();
            xws.Indent = true;
            xws.IndentChars = "\t";
            using (XmlWriter wr = XmlWriter.Create(userProbeFile, xws))
            {
                XmlElement root = userProbeXMLDoc.DocumentElement;
                root.RemoveAll();
                foreach (DFBProbe p in UserProbes)
                {
                    root.AppendChild(p.Xml);
                }
                root.WriteTo(wr);
            }
            Trace.WriteLine("Wrote XML Probe db " + userProbeFile);
        }

        /// <summary>
        /// Replaces the experiment list with the experiment elements under the root of expdb.xml,
        /// seeding the file from the bundled resource if it is missing. Returns false on an
        /// IOException or XmlException, and other exceptions propagate.
        /// </summary>
        internal bool load()
        {
            try
            {
                theDB.Clear();
                if (!File.Exists(dbFile))
                {
                    using (StreamWriter sw = File.CreateText(dbFile))
                    {
                        sw.Write(Resources.expdb);
                        sw.Flush();
                    }
                }

                if (File.Exists(dbFile))
                {
                    using (FileStream fs = new FileStream(dbFile, FileMode.Open, FileAccess.Read))
                    {
                        using (XmlReader xr = XmlReader.Create(fs))
                        {
                            XmlDocument doc = new XmlDocument();
                            doc.Load(xr);

                            foreach (XmlNode exp in doc.SelectNodes("*/experiment"))
                            {
                                theDB.Add(new Experiment(exp));
                            }
                        }
                    }
                }
                return true;
            }
            catch (IOException ex)
            {
                Trace.WriteLine(ex, "XML I/O Error");
            }
            catch (XmlException ex)
            {
                Trace.WriteLine(ex, "XML Error");
            }
            return false;
        }

        /// <summary>
        /// Builds a new document rather than editing the loaded one, so any part of expdb.xml that
        /// Experiment does not keep is dropped. Every exception is caught and traced, and the
        /// method then returns false.
        /// </summary>
        internal bool save()
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                XmlElement top = doc.CreateElement("all");
                doc.AppendChild(top);

                foreach (Experiment e in theDB)
                {
                    // Each experiment gets an empty element that encodeXML fills before it is
                    // attached to the root.
                    XmlNode n = doc.CreateNode(XmlNodeType.Element, "experiment", "");
                    e.encodeXML(ref n);
                    top.AppendChild(n);
                }

                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Indent = true;
                settings.IndentChars = "\t";
                settings.Encoding = Encoding.UTF8;
                using (XmlWriter wr = XmlWriter.Create(dbFile, settings))
                {
                    doc.WriteTo(wr);
                }
                return true;
            }
            catch (XmlException ex)
            {
                Trace.WriteLine(ex, "XML DB save");
            }
            catch (IOException ex)
            {
                Trace.WriteLine(ex, "XML DB save");
            }
            catch (ArgumentNullException ex)
            {
                Trace.WriteLine(ex, "XML NULL during save");
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex, "General DB save");
            }
            return false;
        }

        /// <summary>
        /// Returns null for an empty list or for an empty or null name. Otherwise it returns the
        /// first probe whose Name matches, so a default probe wins over a user probe of the same
        /// name because defaults are added to Probes first.
        /// </summary>
        internal DFBProbe findProbe(string name)
        {
            if (Probes == null || Probes.Count == 0 || name == null || name.Length == 0)
            {
                return null;
            }
            return Probes.Find((DFBProbe probe) => probe.Name == name);
        }
    }
}
