/*
 * Keeps one probe's settings as strings: probe-level attributes by name and, for each of two
 * channels, attributes stored in XML under keys such as "C1.decimal". Loading from an XmlNode
 * copies every listed attribute, with missing ones stored as empty strings. It then decodes each
 * channel's modbussetup string into the numeric ModBus range and supply-voltage properties. The
 * typed accessors parse the strings on each call and fall back to fixed values on bad text, so
 * they raise no parse exceptions. Channel 0 holds humidity and channel 1 temperature.
 */
using System.Globalization;
using System.Xml;
using System.Collections.Generic;

namespace K2000DFB {

	class DFBProbe {

		/// <summary>
		/// Sizes channelAttributes; isActive and getChannelElement reject any channel index outside
		/// 0..MAX_CHANNELS-1.
		/// </summary>
		private const int MAX_CHANNELS = 2;

		private Dictionary<string, string> probeAttributes;
		private Dictionary<string, string>[] channelAttributes;

		internal string PhotoPath {
			get; set;
		}

		internal int Index {
			get; set;
		}

		internal string Instructions {
			get { return getProbeElement(INSTRUCTIONS_ID); }
			set { probeAttributes[INSTRUCTIONS_ID] = value; }
		}

		internal string Name {
			get { return getProbeElement(NAME_ID); }
			set { probeAttributes[NAME_ID] = value; }
		}

		/// <summary>
		/// Joins PhotoPath and the stored file name with a backslash, so "pics" and "p1.jpg" give
		/// "pics\p1.jpg". With no stored name the result is "", not a bare folder.
		/// </summary>
		internal string Photo {
			get {
				string v = getProbeElement(PHOTO_ID);
				if (v == null || v.Length == 0) return "";
				return PhotoPath + "\\" + getProbeElement(PHOTO_ID);
			}
			set { probeAttributes[PHOTO_ID] = value; }
		}


		/// <summary>
		/// Only the exact lower-case text "true" reads as true; "True" or "1" read as false.
		/// </summary>
		internal bool User {
			get {
				string v = getProbeElement(USER_DEF);
				if (v == null || v.Length == 0) return false;
				return (v == "true");
			}
			set { probeAttributes[USER_DEF] = value ? "true" : "false"; }
		}

		internal int SupplyVoltage {
			get; set;
		}

		internal short ModBusHRange {
			get; set;
		}

		internal short ModBusHRangeLow {
			get; set;
		}

		internal short ModBusHRangeHigh {
			get; set;
		}

		internal short ModBusTRange {
			get; set;
		}

		internal short ModBusTRangeLow {
			get; set;
		}

		internal short ModBusTRangeHigh {
			get; set;
		}


		internal XmlNode Xml {
			get; set;
		}

		/// <summary>
		/// False for an out-of-range channel, an empty value or text that bool.Parse rejects.
		/// bool.Parse ignores case, so "True" and "true" both count. Each other channel accessor
		/// checks this first.
		/// </summary>
		internal bool isActive(int channel) {
			if (channel < 0 || channel >= MAX_CHANNELS) return false;
			bool active = false;
			try {
				string v = getChannelElement(channel, ACTIVE_ID);
				if (v != null && v.Length > 0) active = bool.Parse(v);
			} catch (System.ArgumentNullException) {
			} catch (System.FormatException) {
			}
			return active;
		}


		/// <summary>
		/// Returns 0 when the channel is inactive or the text is empty, non-numeric or outside
		/// 0..65535. A 0 result therefore cannot be told apart from a stored "0".
		/// </summary>
		internal ushort ReadRegister(int channel) {
			if (!isActive(channel)) return 0;
			string v = getChannelElement(channel, DATA_REGISTER_ID);
			ushort ret = 0;
			if (v != null && v.Length != 0) {
				try {
					ret = ushort.Parse(v);
				} catch (System.FormatException) {
				} catch (System.ArgumentNullException) {
				} catch (System.OverflowException) {
				}
			}
			return ret;
		}


		/// <summary>
		/// Only an active channel 1 counts as temperature.
		/// </summary>
		internal bool isTemperature(int channel) {
			if (!isActive(channel)) return false;
			if (channel == 1) return true;
			return false;
		}


		/// <summary>
		/// Returns the stored step only when it is above double.Epsilon. "0", negatives and
		/// unparsable text give 0.1, while an inactive channel gives 0. Parsing uses the invariant
		/// culture with thousands allowed, so "0.01" gives 0.01 and "1,000" gives 1000.
		/// </summary>
		internal double Decimal(int channel) {
			if (!isActive(channel)) return 0;
			double dec = 0;
			if (double.TryParse(getChannelElement(channel, DECIMAL_ID), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out dec)) {
				if (dec > double.Epsilon) return dec;
			} 
			return 0.1;
		}


		/// <summary>
		/// Reads each name in probeAttributeList, and for each channel each name in
		/// channelAttributeList under channelKey, storing "" for absent attributes.
		/// </summary>
		internal DFBProbe(XmlNode node) {
			Xml = node;
			probeAttributes = new Dictionary<string, string>();
			channelAttributes = new Dictionary<string, string>[MAX_CHANNELS];
			for (int i = 0 ; i < MAX_CHANNELS ; i++)
				channelAttributes[i] = new Dictionary<string, string>();

			foreach (string k in probeAttributeList) probeAttributes[k] = getAt(node.Attributes[k]);

			for (int i = 0 ; i < MAX_CHANNELS ; i++)
				foreach (string k in channelAttributeList) channelAttributes[i][k] = getAt(node.Attributes[channelKey(i,k)]);

			// Must run after the channel dictionaries are filled. Temperature is decoded before
			// humidity, so when both setup strings carry register 618 the humidity value ends up
			// in SupplyVoltage. Properties no setup pair sets keep zero here, unlike the presets
			// of the parameterless constructor.
			decodeTModbus(channelAttributes[1][SETUP_ID]);
			decodeHModbus(channelAttributes[0][SETUP_ID]);
		}

		/// <summary>
		/// Copies the attribute dictionaries so edits to the copy leave the source unchanged. Xml
		/// is shared, not cloned. The photo name kept in attributes is copied through the
		/// dictionaries, and Index and PhotoPath are copied as they are.
		/// </summary>
		internal DFBProbe(DFBProbe probe) {
			if (this == probe) return;
			Xml = probe.Xml;
			probeAttributes = new Dictionary<string, string>(probe.probeAttributes);
			channelAttributes = new Dictionary<string, string>[MAX_CHANNELS];
			for (int i = 0 ; i < MAX_CHANNELS ; i++)
				channelAttributes[i] = new Dictionary<string, string>(probe.channelAttributes[i]);
			ModBusHRange = probe.ModBusHRange;
			ModBusHRangeHigh = probe.ModBusHRangeHigh;
			ModBusHRangeLow = probe.ModBusHRangeLow;
			ModBusTRange = probe.ModBusTRange;
			ModBusTRangeHigh = probe.ModBusTRangeHigh;
			ModBusTRangeLow = probe.ModBusTRangeLow;
			SupplyVoltage = probe.SupplyVoltage;
			User = probe.User;
			PhotoPath = probe.PhotoPath;
			Index = probe.Index;
		}

		/// <summary>
		/// Builds a user-defined probe with both channels active. A range index of 2 matches setup
		/// code 15 through RANGE_MIN.
		/// </summary>
		internal DFBProbe() {
			probeAttributes = new Dictionary<string, string>();
			channelAttributes = new Dictionary<string, string>[MAX_CHANNELS];
			for (int i = 0 ; i < MAX_CHANNELS ; i++) 
				channelAttributes[i] = new Dictionary<string, string>();

			User = true;
			ModBusHRange = 2;
			ModBusHRangeHigh = 1000;
			ModBusHRangeLow = 0;
			ModBusTRange = 2;
			ModBusTRangeHigh = 600;
			ModBusTRangeLow = -400;
			SupplyVoltage = 1;

			channelAttributes[0][MEASURE_ID] = "humidity";
			channelAttributes[1][MEASURE_ID] = "temperature";
			channelAttributes[0][ACTIVE_ID] = "true";
			channelAttributes[1][ACTIVE_ID] = "true";
			probeAttributes[NAME_ID] ="Change the name ";
			probeAttributes[TYPE_ID] = "";
			probeAttributes[INPUT_ID] = INPUT_ID;
			probeAttributes[INSTRUCTIONS_ID] = "Place user instructions here ";
			probeAttributes[PHOTO_ID] = PHOTO_ID;
		}


		/// <summary>
		/// These lists drive loading in the XmlNode constructor: a name added here is read from the
		/// node.
		/// </summary>
		internal static string[] probeAttributeList = {
			NAME_ID, TYPE_ID, INPUT_ID, INSTRUCTIONS_ID, PHOTO_ID, USER_DEF
		};

		internal static string[] channelAttributeList = {
			ACTIVE_ID, RANGELOW_ID, RANGEHIGH_ID, DECIMAL_ID, DATA_REGISTER_ID, SETUP_ID,
			MEASURE_ID
		};

		/// <summary>
		/// A missing key reads as "".
		/// </summary>
		internal string getProbeElement(string k) {
			string v;
			if (!probeAttributes.TryGetValue(k, out v)) return "";
			return v;
		}

		/// <summary>
		/// Returns "" for an out-of-range channel or a missing key.
		/// </summary>
		internal string getChannelElement(int channel, string k) {
			if (channel < 0 || channel >= MAX_CHANNELS || channelAttributes[channel] == null) return "";
			string v;
			if (!channelAttributes[channel].TryGetValue(k, out v)) return "";
			return v;
		}

		private static string getAt(XmlAttribute att) {
			if (att == null || att.Value == null) return "";
			return att.Value;
		}

		/// <summary>
		/// Parses rangelow with the invariant culture; an inactive channel or unparsable text gives
		/// 0.
		/// </summary>
		internal double PhysicalMinimum(int channel) {
			if (!isActive(channel)) return 0;
			double P;
			if (double.TryParse(getChannelElement(channel, RANGELOW_ID), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out P)) return P;
			return 0;
		}

		internal const string NAME_ID = "name";
		internal const string TYPE_ID = "type";
		internal const string INPUT_ID = "input";
		internal const string INSTRUCTIONS_ID = "instructions";
		internal const string PHOTO_ID = "photo";
		internal const string USER_DEF = "user";

		internal const string ACTIVE_ID = "active";
		internal const string RANGELOW_ID = "rangelow";
		internal const string RANGEHIGH_ID = "rangehigh";
		internal const string DECIMAL_ID = "decimal";
		internal const string DATA_REGISTER_ID = "dataregister";
		internal const string SETUP_ID = "modbussetup";
		internal const string MEASURE_ID = "measurement";

		/// <summary>
		/// Builds the XML attribute name of a channel setting, so channelKey(1, "decimal") gives
		/// "C1.decimal".
		/// </summary>
		internal static string channelKey(int channel, string k) {
			return string.Format("C{0:d}.{1:s}", channel, k);
		}

		/// <summary>
		/// Setup codes 13 to 17 map to range indices 0 to 4; any other code falls back to index 2.
		/// </summary>
		internal const short RANGE_MIN = 13;
		private const short RANGE_MAX = 17;

		/// <summary>
		/// Reads register,value pairs separated by commas and stops at the first entry that is not
		/// a 16-bit number, or at a trailing register with no value. "601,15,602,-400,603,600"
		/// gives ModBusTRange 2, ModBusTRangeLow -400 and ModBusTRangeHigh 600. Unknown registers
		/// are skipped. An empty string splits into one empty entry and changes nothing.
		/// </summary>
		private void decodeTModbus(string modbus) {
			string[] codes = modbus.Split(',');
			for (int i = 0 ; i < codes.Length ; i += 2) {
				short addr = 0;
				short value = 0;
				if (!short.TryParse(codes[i], out addr) || i >= codes.Length - 1 || !short.TryParse(codes[i + 1], out value)) break;
				switch (addr) {
					case 601:
						if (value >= RANGE_MIN && value <= RANGE_MAX) ModBusTRange = (short)(value - RANGE_MIN);
						else ModBusTRange = 2;
						break;
					case 602:
						ModBusTRangeLow = value;
						break;
					case 603:
						ModBusTRangeHigh = value;
						break;
					case 618:
						SupplyVoltage = value;
						break;
					default:
						break;
				}
			}
		}

		/// <summary>
		/// Same pair format and rules as decodeTModbus, applied to the humidity range properties.
		/// </summary>
		private void decodeHModbus(string modbus) {
			string[] codes = modbus.Split(',');
			for (int i = 0 ; i < codes.Length ; i += 2) {
				short addr = 0;
				short value = 0;
				if (!short.TryParse(codes[i], out addr) || i >= codes.Length - 1 || !short.TryParse(codes[i + 1], out value)) break;
				switch (addr) {
					case 601:
						if (value >= RANGE_MIN && value <= RANGE_MAX) ModBusHRange = (short)(value - RANGE_MIN);
						else ModBusHRange = 2;
						break;
					case 602:
						ModBusHRangeLow = value;
						break;
					case 603:
						ModBusHRangeHigh = value;
						break;
					case 618:
						SupplyVoltage = value;
						break;
					default:
						break;
				}
			}
		}
	}
}
