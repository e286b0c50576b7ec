/*
 * Unit tests that pin down the parsing and checking rules of the program's core types: ModBus
 * frame CRC and echo detection, probe channel setup read from XML attributes, experiment timing
 * and flag parsing with a save-and-load round trip, dew point, Fahrenheit conversion, time-range
 * validation, and process lookup. Each test builds its input inline, mostly through the Element
 * helper, and asserts the expected values. The temperature test changes a global setting and
 * restores it in a finally block.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Xml;
using K2000DFB.Properties;
using Xunit;

namespace K2000DFB.Tests
{
    /// <summary>
    /// The rules that the jobs rest on.
    /// </summary>
    public class RuleTests
    {
        /// <summary>
        /// Parses the XML text into a new document each time and returns its root element, so tests
        /// do not share a document.
        /// </summary>
        static XmlElement Element(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            return doc.DocumentElement;
        }

        [Fact]
        public void ModBusFramesAreCheckedByTheirCrc()
        {
            // The CRC sits in the last two bytes low byte first, so C5 CD reads as 0xCDC5; it is
            // computed over only the first 6 bytes.
            byte[] frame = { 0x01, 0x03, 0x00, 0x00, 0x00, 0x0A, 0xC5, 0xCD };
            Assert.Equal(0xCDC5, ModBusDataManager.calc_crc(frame, 6));

            ModBusDataManager data = new ModBusDataManager();
            frame.CopyTo(data.buffer, 0);
            data.index = frame.Length;
            Assert.True(data.makePacket());
            data.SentPacket = frame;
            Assert.True(data.isEcho);
            // An echo needs the whole sent packet to match; a 6-byte prefix of the same frame does
            // not count.
            data.SentPacket = frame.Take(6).ToArray();
            Assert.False(data.isEcho);

            // Changing one data byte makes the stored CRC wrong, so the frame must be rejected.
            data.buffer[5] = 0x0B;
            Assert.False(data.makePacket());
            // Nothing received is no frame.
            Assert.False(new ModBusDataManager().makePacket());
        }

        [Fact]
        public void ProbeSetupDecodesRangesAndFallsBackOnBadAttributes()
        {
            // Setup attributes are comma-separated number pairs; C1 also carries bad values to
            // exercise the fallbacks.
            DFBProbe probe = new DFBProbe(Element("<probe C0.active='true' C0.modbussetup='601,13,602,5,603,100,618,3'"
                + " C1.active='true' C1.modbussetup='601,18,602,-7,618,9' C1.dataregister='70000' C1.decimal='-1' C1.rangelow='x' />"));
            Assert.Equal(0, probe.ModBusHRange);
            Assert.Equal(5, probe.ModBusHRangeLow);
            Assert.Equal(100, probe.ModBusHRangeHigh);
            Assert.Equal(2, probe.ModBusTRange);
            Assert.Equal(-7, probe.ModBusTRangeLow);
            // Supply voltage is expected from C0's setup (3), not C1's (9).
            Assert.Equal(3, probe.SupplyVoltage);
            // A non-numeric value elsewhere in the setup must not stop the range from being read.
            Assert.Equal(4, new DFBProbe(Element("<probe C1.modbussetup='601,17,602,x,603,1' />")).ModBusTRange);

            // A register of 70000, a decimal of -1 and a non-numeric range low on an active
            // channel give 0, 0.1 and 0.
            Assert.Equal(0, probe.ReadRegister(1));
            Assert.Equal(0.1, probe.Decimal(1));
            Assert.Equal(0, probe.PhysicalMinimum(1));
            Assert.False(probe.isActive(2));

            // Only the exact text "true" activates a channel; with "yes" every getter returns 0
            // despite valid attributes.
            DFBProbe inactive = new DFBProbe(Element("<probe C0.active='yes' C0.dataregister='100' C0.decimal='0.5' C0.rangelow='-40' />"));
            Assert.False(inactive.isActive(0));
            Assert.Equal(0, inactive.ReadRegister(0));
            Assert.Equal(0, inactive.Decimal(0));
            Assert.Equal(0, inactive.PhysicalMinimum(0));
        }

        [Fact]
        public void ExperimentRatesAndFlagsParseAndTheDatabaseRoundTrips()
        {
            Experiment experiment = new Experiment(Element("<experiment name='E' collectrate='1:02:03' loopforever='TRUE'>"
                + "<phases name='P' runtime='1:x:03' tempupdaterate='90' generatereport='yes' usechamberstability='True' /></experiment>"));
            // 1:02:03 is 1×3600 + 2×60 + 3 = 3723 seconds.
            Assert.Equal(3723, experiment.collectrate);
            Assert.True(experiment.forever);
            ExperimentPhase phase = experiment.Phases.Single();
            // With a non-numeric middle field the runtime is expected as 63, while the raw text is
            // kept unchanged for the round trip.
            Assert.Equal(63, phase.Runtime);
            Assert.Equal(90, phase.RateTemp);
            Assert.Equal(0, phase.RateHumidity);
            // Flags accept true in any case but not "yes".
            Assert.False(phase.Report);
            Assert.True(phase.UseStability);
            Assert.False(new Experiment(Element("<experiment loopforever='yes' />")).forever);

            ExperimentDatabase db = new ExperimentDatabase();
            // Clearing first leaves exactly one experiment saved, so Single on the loaded list
            // holds.
            db.Experiments.Clear();
            db.Experiments.Add(experiment);
            Assert.True(db.save());
            ExperimentDatabase loaded = new ExperimentDatabase();
            Assert.True(loaded.load());
            Experiment back = loaded.Experiments.Single();
            Assert.Equal("E", back.getElement(Experiment.NAME_ID));
            Assert.Equal(3723, back.collectrate);
            Assert.Equal("P", back.Phases.Single().getElement(ExperimentPhase.NAME_ID));
            Assert.Equal("1:x:03", back.Phases.Single().getElement(ExperimentPhase.RUNTIME_ID));
        }

        [Fact]
        public void DewPointUnitsAndTimeRanges()
        {
            Assert.InRange(new DewPoint(25, 50).Compute(), 13.85, 13.87);
            Assert.False(new DewPoint().isValid);
            Assert.False(new DewPoint(25, double.NaN).isValid);

            // The setting is global; the finally block sets it back so later tests see Celsius.
            Settings.Default.UseDegC = false;
            try
            {
                Assert.Equal("°F", TempStr.Units);
                Assert.Equal(100.0.ToString("F2"), TempStr.ui("212"));
                Assert.Equal(100, TempStr.uitemp(212), 9);
                Assert.Equal(212.0.ToString("F2"), TempStr.display(100));
                // A degree difference converts by scale only: 9 °F of difference is 5 °C, with no
                // 32 offset.
                Assert.Equal(5.0.ToString("F2"), TempStr.degreeui("9"));
                Assert.Equal("0.00", TempStr.degreeui("warm"));
            }
            finally
            {
                Settings.Default.UseDegC = true;
            }

            Assert.True(ControlRange.ValidateRange("25"));
            Assert.True(ControlRange.ValidateRange("25:35:54"));
            // A 61 in a later field is expected to be rejected, as is a value too large to parse.
            Assert.False(ControlRange.ValidateRange("25:61"));
            Assert.False(ControlRange.ValidateRange("x"));
            Assert.False(ControlRange.ValidateRange(""));
            Assert.False(ControlRange.ValidateRange("10:99999999999"));
        }

        [Fact]
        public void CheckProcessFindsARunningProcessByPartOfItsName()
        {
            string name = Process.GetCurrentProcess().ProcessName;
            CheckProcess check = new CheckProcess();
            // Dropping the last character of the running name must still match, so lookup is by
            // part of the name.
            Assert.True(check.IsProcessOpen(name.Substring(0, name.Length - 1)));
            Assert.False(check.IsProcessOpen("no-such-process-" + Guid.NewGuid()));
        }
    }
}
