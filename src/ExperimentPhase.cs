/*
 * Keeps one phase of an experiment as a map of raw attribute strings and parses typed values from
 * it on every read. Numbers use the invariant culture and fall back to 0. Colon-separated times
 * such as rates and runtime become whole seconds, and flags fall back to false. The XmlNode
 * constructor loads every key in attributeList and stores an empty string for any attribute the
 * node lacks; encodeXML then writes each stored key back as an attribute.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;

namespace K2000DFB
{
    class ExperimentPhase
    {
        /// <summary>
        /// Each constant is both an XML attribute name and a key into attributes; code outside this
        /// class reads values such as the name and logfile through getElement with these keys.
        /// </summary>
        internal const string NAME_ID = "name";
        internal const string LOGFILE_ID = "logfile";
        internal const string RUNTIME_ID = "runtime";
        internal const string COLLECTRATE_ID = "collectrate";
        internal const string TEMPSTART_ID = "tempstart";
        internal const string TEMPEND_ID = "tempend";
        internal const string TEMPINCR_ID = "tempincr";
        internal const string TEMPRATE_ID = "tempupdaterate";
        internal const string RHSTART_ID = "humiditystart";
        internal const string RHEND_ID = "humidityend";
        internal const string RHINCR_ID = "humidityincr";
        internal const string RHRATE_ID = "humidityupdaterate";
        internal const string REPORT_ID = "generatereport";
        internal const string USE_STABILITY_ID = "usechamberstability";

        /// <summary>
        /// Values stay as the strings read from XML or passed to setElement, and no property caches
        /// a parsed value, so a change shows on the next read.
        /// </summary>
        Dictionary<string, string> attributes = new Dictionary<string, string>();

        /// <summary>
        /// Only these keys are read by the XmlNode constructor; a key added later through
        /// setElement is still written out by encodeXML.
        /// </summary>
        private string[] attributeList = { NAME_ID, LOGFILE_ID, COLLECTRATE_ID, RUNTIME_ID,
         TEMPSTART_ID, TEMPEND_ID, TEMPINCR_ID, TEMPRATE_ID, RHSTART_ID, RHEND_ID,
         RHINCR_ID, RHRATE_ID, REPORT_ID, USE_STABILITY_ID };

        /// <summary>
        /// Allows a sign, decimal point, exponent and comma group separators, so "1,250.5" gives
        /// 1250.5. A missing key makes getElement return null, and that gives 0, as does an empty
        /// or unparsable value.
        /// </summary>
        private double getDouble(string key)
        {
            double value = 0;
            if (double.TryParse(getElement(key), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out value))
                return value;
            return 0;
        }

        internal double StartTemp
        {
            get
            {
                return getDouble(TEMPSTART_ID);
            }
        }

        internal double StartHumidity
        {
            get
            {
                return getDouble(RHSTART_ID);
            }
        }

        internal double EndTemp
        {
            get
            {
                return getDouble(TEMPEND_ID);
            }
        }

        internal double EndHumidity
        {
            get
            {
                return getDouble(RHEND_ID);
            }
        }

        internal double IncHumidity
        {
            get
            {
                return getDouble(RHINCR_ID);
            }
        }

        internal double IncTemperature
        {
            get
            {
                return getDouble(TEMPINCR_ID);
            }
        }

        /// <summary>
        /// Reads fields from the right, each worth 60 times the one after it: "1:30:05" gives 5 +
        /// 30*60 + 1*3600 = 5405 seconds, and "90" gives 90. The factor only grows after a field
        /// parses, so "1:x:05" gives 5 + 1*60 = 65. An empty or missing value gives 0.
        /// </summary>
        private int getRate(string key)
        {
            int rate = 0;
            string str = getElement(key);
            if (str != null)
            {
                string[] subentries = str.Split(':');
                int factor = 1;
                for (int i = subentries.Length - 1; i >= 0; i--)
                {
                    int amt = 0;
                    if (int.TryParse(subentries[i], out amt))
                    {
                        rate += (factor * amt);
                        factor *= 60;
                    }
                }
            }
            return rate;
        }

        internal int collectrate
        {
            get
            {
                return getRate(COLLECTRATE_ID);
            }
        }

        internal int RateTemp
        {
            get
            {
                return getRate(TEMPRATE_ID);
            }
        }

        internal int RateHumidity
        {
            get
            {
                return getRate(RHRATE_ID);
            }
        }

        internal int Runtime
        {
            get
            {
                return getRate(RUNTIME_ID);
            }
        }

        /// <summary>
        /// bool.TryParse accepts only "true" or "false" in any letter case; anything else, empty or
        /// missing, gives false.
        /// </summary>
        private bool getBoolean(string attribute)
        {
            string val = getElement(attribute);
            if(val != null && val.Length > 0)
            {
                bool b = false;
                if(bool.TryParse(val, out b))
                    return b;
            }
            return false;
        }

        internal bool Report
        {
            get
            {
                return getBoolean(REPORT_ID);
            }
        }

        internal bool UseStability
        {
            get
            {
                return getBoolean(USE_STABILITY_ID);
            }
        }

        /// <summary>
        /// On a missing key TryGetValue sets value to null, so callers see null for keys never
        /// stored and "" for attributes that were absent from the loaded XML.
        /// </summary>
        internal string getElement(string k)
        {
            string value = "";
            attributes.TryGetValue(k, out value);
            return value;
        }

        internal void setElement(string k, string v)
        {
            attributes[k] = v;
        }

        internal ExperimentPhase()
        {

        }

        /// <summary>
        /// Turns an absent attribute into an empty string, so every listed key is present after
        /// loading.
        /// </summary>
        private static String getAt(XmlAttribute att)
        {
            if (att == null || att.Value == null)
                return "";
            return att.Value;
        }

        private static XmlAttribute makeAttribute(XmlDocument doc, String name, String value)
        {
            XmlAttribute attribute;
            attribute = doc.CreateAttribute(name);
            attribute.Value = value;
            return attribute;
        }

        internal ExperimentPhase(System.Xml.XmlNode node)
        {
            foreach(string k in  attributeList)
            {
                attributes[k] = getAt(node.Attributes[k]);
            }
        }

        /// <summary>
        /// Attributes are created from the node's own OwnerDocument because an attribute from
        /// another document cannot be appended. Append replaces an existing attribute of the same
        /// name rather than adding a duplicate.
        /// </summary>
        internal void encodeXML(ref XmlNode node)
        {
            XmlDocument doc = node.OwnerDocument;
            foreach(var k in attributes)
                node.Attributes.Append(makeAttribute(doc, k.Key, k.Value));
        }
    }
}
