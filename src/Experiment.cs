/*
 * Holds one experiment as a string map of named settings plus an ordered list of ExperimentPhase
 * objects, and converts it to and from XML. The XML constructor copies the known attributes and
 * turns each child node into a phase, while encodeXML writes the map back as attributes and each
 * phase as a child element. The forever and collectrate properties parse their values from the map
 * on every read.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace K2000DFB
{
    class Experiment
    {
        internal const string NAME_ID = "name";
        internal const string LOGFILE_ID = "logfile";
        internal const string LOOPFOREVER_ID = "loopforever";
        internal const string COLLECTRATE_ID = "collectrate";

        /// <summary>
        /// Only these names are read from XML, so the XML constructor always stores all four keys,
        /// using an empty string for an absent attribute.
        /// </summary>
        static readonly string[] attributeList = { NAME_ID, LOGFILE_ID, COLLECTRATE_ID, LOOPFOREVER_ID };

        Dictionary<string, string> attributes = new Dictionary<string, string>();
        List<ExperimentPhase> phases = new List<ExperimentPhase>();
        internal List<ExperimentPhase> Phases
        {
            get
            {
                return phases;
            }
        }

        /// <summary>
        /// Returns null, not an empty string, for a key that was never set, because TryGetValue
        /// overwrites x with the default value on a miss.
        /// </summary>
        internal string getElement(string k)
        {
            string x = "";
            attributes.TryGetValue(k, out x);
            return x;
        }

        internal void setElement(string k, string v)
        {
            attributes[k] = v;
        }

        /// <summary>
        /// Parsed with bool.TryParse, which ignores case, so a missing, empty or unparsable value
        /// gives false.
        /// </summary>
        internal bool forever
        {
            get
            {
                bool rc = false;
                if (bool.TryParse(getElement(LOOPFOREVER_ID), out rc))
                {
                    return rc;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Converts the rate to seconds by reading the colon-separated parts from right to left,
        /// each worth 60 times the part to its right: "1:02:03" gives 3 + 2*60 + 1*3600 = 3723, and
        /// "90" gives 90. A missing or empty value gives 0.
        /// </summary>
        internal int collectrate
        {
            get
            {
                int rc = 0;
                String s = getElement(COLLECTRATE_ID);
                //[hh:]mm:ss
                if (s != null)
                {
                    String[] ss = s.Split(':');
                    int multiplier = 1;
                    for (int si = ss.Length - 1; si >= 0; si--)
                    {
                        int i = 0;
                        if (int.TryParse(ss[si], out i))
                        {
                            rc += multiplier * i;
                            multiplier *= 60;
                        }
                    }
                }

                return rc;
            }
        }

        internal Experiment()
        {
        }

        private static string getAt(XmlAttribute att)
        {
            if (att == null || att.Value == null)
            {
                return "";
            }
            else
            {
                return att.Value;
            }
        }

        private static XmlAttribute makeAttribute(XmlDocument doc, string name, string value)
        {
            XmlAttribute att = doc.CreateAttribute(name);
            att.Value = value;
            return att;
        }

        internal Experiment(XmlNode node)
        {
            foreach (string a in attributeList)
            {
                attributes[a] = getAt(node.Attributes[a]);
            }

            foreach (XmlNode n in node.ChildNodes)
            {
                phases.Add(new ExperimentPhase(n));
            }
        }

        /// <summary>
        /// Every map entry becomes an attribute, including keys added through setElement. Each
        /// phase element is appended to node before the phase encodes itself into it, and node must
        /// belong to a document because its OwnerDocument creates the new nodes.
        /// </summary>
        internal void encodeXML(ref XmlNode node)
        {
            XmlDocument doc = node.OwnerDocument;
            // Save the attributes collection to the XML
            foreach (KeyValuePair<String, String> KVP in attributes)
            {
                node.Attributes.Append(makeAttribute(doc, KVP.Key, KVP.Value));
            }

            // Save the list of experiment phases
            foreach (ExperimentPhase ep in phases)
            {
                XmlNode ephase = doc.CreateElement("phases");
                node.AppendChild(ephase);
                ep.encodeXML(ref ephase);
            }
        }
    }
}
