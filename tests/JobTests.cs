/*
 * Drives the whole program through its main window, which the Gui helper runs in simulate mode on
 * a single STA thread, with one test per job. Each test finds controls by name, types into them or
 * clicks them, and then waits by pumping window events until a condition holds. The checks cover
 * the program's state: files written, set points reached, activity log lines and saved settings.
 * The Experiments XML is written as expdb.xml before the window starts, so list indexes 0, 1 and 2
 * select Timed, Forever and Report. Tests that change Settings.Default or the static AllowEditing
 * flag restore them in a finally block, so the next test starts from the defaults.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using K2000DFB.Properties;
using Xunit;

namespace K2000DFB.Tests
{
    /// <summary>
    /// One test for each job, through the main window in simulate mode.
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// The log paths are absolute under the test's Personal folder, so a test can delete the
        /// logs before a run and read them after the window has closed.
        /// </summary>
        static readonly string Home = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        static readonly string PhaseLog = Path.Combine(Home, "phase.csv");
        static readonly string ExperimentLog = Path.Combine(Home, "experiment.csv");

        /// <summary>
        /// Timed ramps from 20 to 21.5 in steps of 0.5, which gives the set points 20, 20.5, 21 and
        /// 21.5, then holds at 30. That is the five-step sequence the experiment test expects.
        /// Forever sets loopforever so it repeats until stopped, and Report's single phase sets
        /// generatereport.
        /// </summary>
        static readonly string Experiments =
            "<all>" +
            "<experiment name=\"Timed\" logfile=\"" + ExperimentLog + "\" collectrate=\"0\" loopforever=\"false\">" +
            "<phases name=\"Ramp\" logfile=\"" + PhaseLog + "\" collectrate=\"0\" runtime=\"0:05\" tempstart=\"20\" tempend=\"21.5\" tempincr=\"0.5\" tempupdaterate=\"0\"" +
            " humiditystart=\"40\" humidityend=\"42\" humidityincr=\"1\" humidityupdaterate=\"0\" />" +
            "<phases name=\"Hold\" runtime=\"0:02\" tempstart=\"30\" tempend=\"30\" humiditystart=\"50\" humidityend=\"50\" />" +
            "</experiment>" +
            "<experiment name=\"Forever\" loopforever=\"true\"><phases name=\"Only\" runtime=\"1\" tempstart=\"25\" tempend=\"25\" /></experiment>" +
            "<experiment name=\"Report\"><phases name=\"Reported\" runtime=\"1\" tempstart=\"25\" tempend=\"25\" generatereport=\"true\" /></experiment>" +
            "</all>";

        static double Number(string text)
        {
            // Strips TempStr.Units and the percent sign from a label and parses the rest in the
            // current culture. That is the culture the window thread formats with, so a label such
            // as "23,4" parses under de-DE.
            return double.Parse(text.Replace(TempStr.Units, "").Replace("%", "").Trim(), CultureInfo.CurrentCulture);
        }

        [Fact]
        public void StartWritesTheDefaultFilesAndClosingEndsTheController()
        {
            if (Directory.Exists(Gui.BaseDir))
            {
                Directory.Delete(Gui.BaseDir, true);
            }
            // Declared outside the lambda so the controller can still be reached after WithMain
            // has closed and disposed the window.
            ModBusController modBus = null;
            Gui.WithMain(form =>
            {
                modBus = form.ModBus;
                ExperimentDatabase db = K200DFBForm.ExperimentDB;
                Assert.True(File.Exists(db.dbFile) && File.Exists(db.probeFile) && File.Exists(db.userProbeFile));
                Assert.Equal("Sample Experiment", Gui.Find<ListBox>(form, "listBoxExperiments").Items.Cast<string>().Single());
                Assert.Equal(2, db.Experiments[0].Phases.Count);
                Assert.Equal(2, db.Probes.Count);
                Assert.Empty(db.UserProbes);
                Assert.Same(db.Probes[0], db.findProbe(Settings.Default.ProbeName));
            });
            // The handler is attached only after the window has closed. If no reading arrives in
            // three seconds, closing the window stopped the controller's polling.
            int readings = 0;
            modBus.OnGotRHHandler += value => Interlocked.Increment(ref readings);
            Thread.Sleep(3000);
            Assert.Equal(0, readings);
        }

        [Fact]
        public void SimulatedReadingsShowWithTheirDewPoint()
        {
            Gui.WithMain(form =>
            {
                Label t = Gui.Find<Label>(form, "labelTemperature");
                Label rh = Gui.Find<Label>(form, "labelHumidity");
                Label dew = Gui.Find<Label>(form, "labelDewPoint");
                // All three labels must leave the "--" placeholder before their text can be
                // parsed.
                Assert.True(Gui.WaitFor(() => t.Text != "--" && rh.Text != "--" && dew.Text != "--"));
                // Recomputes the dew point from the displayed temperature and humidity. The 0.05
                // margin allows for the rounding in the displayed values.
                double expected = new DewPoint(Number(t.Text), Number(rh.Text)).Compute();
                Assert.InRange(Number(dew.Text), expected - 0.05, expected + 0.05);
            });
        }

        [Fact]
        public void ManualSetPointsAreSentOnlyWhenValid()
        {
            Gui.WithMain(form =>
            {
                // 30 and 45 are the valid pair, and the controller must receive them.
                Gui.Type(form, "textBoxSetTemperature", "30");
                Gui.Type(form, "textBoxSetHumidity", "45");
                Gui.Click(form, "buttonSetPoints");
                Assert.True(Gui.WaitFor(() => form.ModBus.TempSetPoint == 30 && form.ModBus.RHSetPoint == 45));

                // A temperature of 75 is rejected with an "is outside" log line. The humidity of
                // 50 typed with it must not be sent either.
                Gui.Type(form, "textBoxSetTemperature", "75");
                Gui.Type(form, "textBoxSetHumidity", "50");
                Gui.Click(form, "buttonSetPoints");
                Assert.True(Gui.LogHas(form, "is outside"));

                // Only the temperature box changes here, so the humidity box still holds 50 from
                // the step before.
                Gui.Type(form, "textBoxSetTemperature", "warm");
                Gui.Click(form, "buttonSetPoints");
                Assert.True(Gui.LogHas(form, "\"warm\" is not a number"));

                // Pumping for two seconds gives any rejected value time to reach the controller
                // before the check that 30 and 45 still stand.
                Gui.Pump(2);
                Assert.Equal(30, form.ModBus.TempSetPoint);
                Assert.Equal(45, form.ModBus.RHSetPoint);
            });
        }

        [Fact]
        public void ExperimentStepsItsSetPointsThroughThePhasesAndLogsTheReadings()
        {
            File.Delete(PhaseLog);
            File.Delete(ExperimentLog);
            Gui.WithMain(form =>
            {
                // Temperature and humidity read NaN until the first simulated reading. Waiting for
                // real values keeps NaN out of the logged rows.
                Assert.True(Gui.WaitFor(() => !double.IsNaN(form.ModBus.Temp) && !double.IsNaN(form.ModBus.RH)));
                ListBox experiments = Gui.Find<ListBox>(form, "listBoxExperiments");
                Button start = Gui.Find<Button>(form, "buttonStart");
                Label setPoint = Gui.Find<Label>(form, "labelSetPointTemperature");

                experiments.SelectedIndex = 0;
                start.PerformClick();
                // Start is disabled as soon as it is clicked and enabled again when the experiment
                // finishes. The wait loop below uses that as its end condition.
                Assert.False(start.Enabled);
                List<string> shown = new List<string>();
                Assert.True(Gui.WaitFor(() =>
                {
                    // Records each distinct set-point text in order, so a step the window shows is
                    // caught even if it lasts only briefly. The loop gives up after 20 seconds.
                    if (shown.LastOrDefault() != setPoint.Text) shown.Add(setPoint.Text);
                    return start.Enabled;
                }, 20));
                // The expected texts are formatted with TempStr.diplayUnits under the same de-DE
                // culture as the window.
                Assert.Equal(new double[] { 20, 20.5, 21, 21.5, 30 }.Select(v => "Set " + TempStr.diplayUnits(v)), shown);
                Assert.True(Gui.LogHas(form, "Entered phase[Hold]"));
                Assert.True(Gui.LogHas(form, "Finished Experiment"));

                experiments.SelectedIndex = 1;
                start.PerformClick();
                // Forever never finishes on its own. The repeat log line shows it looped, and Stop
                // must re-enable Start.
                Assert.True(Gui.WaitFor(() => Gui.LogHas(form, "Experiment is repeating")));
                Gui.Click(form, "buttonStop");
                Assert.True(start.Enabled);
            }, Experiments, "de-DE");

            // Runs after the window has closed. Each row must split into exactly three fields,
            // with the second field (units stripped) between 45 and 55 and the third between 30
            // and 40. Both are parsed with the invariant culture.
            foreach (string log in new[] { PhaseLog, ExperimentLog })
            {
                string[] rows = File.ReadAllLines(log);
                Assert.NotEmpty(rows);
                foreach (string row in rows)
                {
                    // The decimal comma of the window's culture stays out of the comma separated rows.
                    string[] fields = row.Split(',');
                    Assert.Equal(3, fields.Length);
                    Assert.InRange(double.Parse(fields[1].Replace(TempStr.Units, ""), CultureInfo.InvariantCulture), 45, 55);
                    Assert.InRange(double.Parse(fields[2], CultureInfo.InvariantCulture), 30, 40);
                }
            }
        }

        [Fact]
        public void PhaseWithReportWritesAReportWhenItEnds()
        {
            Gui.WithMain(form =>
            {
                string dataDir = K200DFBForm.ExperimentDB.dataDir;
                // Counting the reports that already exist lets earlier runs leave files in dataDir
                // without breaking the count.
                int before = Directory.GetFiles(dataDir, "report_*.txt").Length;
                Gui.Find<ListBox>(form, "listBoxExperiments").SelectedIndex = 2;
                Gui.Click(form, "buttonStart");
                Assert.True(Gui.WaitFor(() => Gui.LogHas(form, "Finished Experiment")));
                string[] reports = Directory.GetFiles(dataDir, "report_*.txt");
                Assert.Equal(before + 1, reports.Length);
                // Reads the report whose path sorts last by name.
                string text = File.ReadAllText(reports.OrderBy(f => f).Last());
                Assert.Contains("Experiment: Report", text);
                Assert.Contains("Phase: Reported", text);
            }, Experiments);
        }

        [Fact]
        public void DeviceSetupSavesTheTypedAddressesOnlyWhenEditingIsAllowed()
        {
            try
            {
                Gui.WithMain(form =>
                {
                    bool searched = false;
                    // found starts as a non-null string, so Assert.Null later proves the handler
                    // was called with null and did not just stay silent.
                    string found = "none reported";
                    form.ModBus.SearchCompleteHandler += port => { found = port; searched = true; };
                    Gui.WithDialog<DeviceSetupDlg>(() => Gui.Menu(form, "deviceSetupToolStripMenuItem"), dlg =>
                    {
                        // Editing is off here, so the address box is disabled while the port box
                        // stays enabled.
                        Assert.False(Gui.Find<TextBox>(dlg, "textBoxWatlowRHAddress").Enabled);
                        TextBox port = Gui.Find<TextBox>(dlg, "textBoxPort1");
                        Assert.True(port.Enabled);

                        // Auto Configure with no chamber on any port ends with no port found.
                        Gui.Click(dlg, "buttonSearchComm");
                        // The search may try every port, so it gets up to 60 seconds.
                        Assert.True(Gui.WaitFor(() => searched, 60));
                        // The short pump lets the dialog apply the search result to its boxes and
                        // marks before they are checked.
                        Gui.Pump(0.5);
                        Assert.Null(found);
                        Assert.Equal("", port.Text);
                        // Each status mark must show the unchecked image. This is checked by
                        // comparing the first pixel with the uncheck resource.
                        Color uncheckedMark = Properties.Resources.uncheck.GetPixel(0, 0);
                        foreach (string mark in new[] { "pictureBoxDFB", "pictureBox1", "pictureBoxTemp", "pictureBoxRH" })
                        {
                            Assert.Equal(uncheckedMark, ((Bitmap)Gui.Find<PictureBox>(dlg, mark).Image).GetPixel(0, 0));
                        }
                        int readings = 0;
                        form.ModBus.OnGotRHHandler += value => Interlocked.Increment(ref readings);
                        // Readings must resume after the search ends, which shows the controller
                        // went back to polling.
                        Assert.True(Gui.WaitFor(() => readings > 0));
                    });

                    // Set directly so the second opening of the dialog unlocks the address boxes,
                    // as the -edit argument does at startup.
                    DeviceSetupDlg.AllowEditing = true;
                    Gui.WithDialog<DeviceSetupDlg>(() => Gui.Menu(form, "deviceSetupToolStripMenuItem"), dlg =>
                    {
                        Gui.Type(dlg, "textBoxWatlowRHAddress", "21");
                        Gui.Type(dlg, "textBoxWatlowTempAddress", "22");
                        Gui.Type(dlg, "textBoxDFBAddress1", "23");
                        // "x" does not parse, and the saved second DFB address is expected to be
                        // 0.
                        Gui.Type(dlg, "textBoxDFBAddress2", "x");
                        Gui.Type(dlg, "textBoxPort1", "COM9");
                        Gui.Click(dlg, "buttonSetupDone");
                    });
                    Assert.Equal(new[] { 21, 22, 23, 0 }, new[] { Settings.Default.ModBusRHAddress, Settings.Default.ModBusTAddress,
                        Settings.Default.ModBusDFBAddress, Settings.Default.ModBusDFB2Address });
                    Assert.Equal("COM9", Settings.Default.Port1Name);
                    // What Save wrote reads back whole, the settings left at their defaults too.
                    Settings.Default.Reload();
                    Assert.Equal(21, Settings.Default.ModBusRHAddress);
                    Assert.Equal(Color.Red, Settings.Default.ColorT);
                    Assert.Equal(K200DFBForm.ExperimentDB.Probes[0].Name, Settings.Default.ProbeName);
                    // The main window opens the saved port again.
                    Assert.True(Gui.WaitFor(() => Gui.LogHas(form, "COM9")));
                });
            }
            finally
            {
                // Restores the static flag and the settings even when an assert fails, so the next
                // test does not inherit them.
                DeviceSetupDlg.AllowEditing = false;
                Settings.Default.Reset();
            }
        }

        [Fact]
        public void ChoosingAProbeSelectsItAndShowsItsInstructions()
        {
            try
            {
                Gui.WithMain(form =>
                {
                    List<DFBProbe> probes = K200DFBForm.ExperimentDB.Probes;
                    Gui.WithDialog<DFBProbeDlg>(() => Gui.Menu(form, "probeToolStripMenuItem"), dlg =>
                    {
                        ListBox list = Gui.Find<ListBox>(dlg, "listBox1");
                        Assert.Equal(probes.Select(p => p.Name), list.Items.Cast<string>());
                        // Selecting a row must update SelectedProbe and the instructions box at
                        // once, with no button press.
                        list.SelectedIndex = 1;
                        Assert.Same(probes[1], dlg.SelectedProbe);
                        Assert.Equal(probes[1].Instructions, Gui.Find<TextBox>(dlg, "textBoxInstructions").Text);
                        Gui.Click(dlg, "buttonDFBSelect");
                    });
                    // Only the Select button stores the chosen probe's name in ProbeName.
                    Assert.Equal(probes[1].Name, Settings.Default.ProbeName);
                });
            }
            finally
            {
                Settings.Default.Reset();
            }
        }

        [Fact]
        public void UserProbeIsCreatedEditedAndDeleted()
        {
            Gui.WithMain(form =>
            {
                ExperimentDatabase db = K200DFBForm.ExperimentDB;
                Gui.WithDialog<DFBProbeDlg>(() => Gui.Menu(form, "probeToolStripMenuItem"), dlg =>
                {
                    ListBox list = Gui.Find<ListBox>(dlg, "listBox1");
                    Gui.WithDialog<DFBProbeEdit>(() => Gui.Click(dlg, "buttonProbeNew"), edit =>
                    {
                        Gui.Type(edit, "textBoxName", "Test Probe");
                        Gui.Type(edit, "textBoxSupplyVoltage", "2");
                        Gui.Type(edit, "textBoxHumidityRange", "14");
                        Gui.Type(edit, "textBoxHumidityLow", "10");
                        // The range boxes take 14 and 16, but the saved probe is expected to hold
                        // 1 and 3, so the edit dialog converts these values instead of copying
                        // them. Editing later shows 16 again.
                        Gui.Type(edit, "textBoxHumidityHigh", "900");
                        Gui.Type(edit, "textBoxTemperatureRange", "16");
                        Gui.Type(edit, "textBoxTemperatureLow", "-200");
                        Gui.Type(edit, "textBoxTemperatureHigh", "800");
                        Gui.Click(edit, "buttonOK");
                    });
                    DFBProbe saved = db.UserProbes.Single();
                    Assert.Equal("Test Probe", saved.Name);
                    Assert.Equal(new[] { 1, 10, 900, 3, -200, 800, 2 }, new[] { saved.ModBusHRange, saved.ModBusHRangeLow, saved.ModBusHRangeHigh,
                        saved.ModBusTRange, saved.ModBusTRangeLow, saved.ModBusTRangeHigh, (short)saved.SupplyVoltage }.Select(v => (int)v));
                    // A probe made in the dialog is marked as a user probe and must be active for
                    // both index 0 and index 1.
                    Assert.True(saved.User && saved.isActive(0) && saved.isActive(1));

                    list.SelectedIndex = list.Items.IndexOf("Test Probe");
                    Gui.WithDialog<DFBProbeEdit>(() => Gui.Click(dlg, "buttonProbeEdit"), edit =>
                    {
                        Assert.Equal("16", Gui.Find<TextBox>(edit, "textBoxTemperatureRange").Text);
                        Gui.Type(edit, "textBoxName", "Renamed Probe");
                        Gui.Click(edit, "buttonOK");
                    });
                    Assert.Equal("Renamed Probe", db.UserProbes.Single().Name);
                    // Renaming must keep the other fields, so the temperature low stays at -200.
                    Assert.Equal(-200, db.UserProbes.Single().ModBusTRangeLow);

                    Gui.WithDialog<DFBProbeEdit>(() => Gui.Click(dlg, "buttonProbeNew"), edit =>
                    {
                        Gui.Type(edit, "textBoxName", "Too High");
                        // A humidity high of 40000 is expected to be rejected. WithDialog closes
                        // the still-open editor, and the user probe count stays at one.
                        Gui.Type(edit, "textBoxHumidityHigh", "40000");
                        Gui.Click(edit, "buttonOK");
                    });
                    Assert.Single(db.UserProbes);

                    list.SelectedIndex = list.Items.IndexOf("Renamed Probe");
                    Gui.Click(dlg, "buttonDeleteUserProbe");
                    Assert.Empty(db.UserProbes);
                    // The deleted probe is no longer selected, so a second Delete does nothing.
                    Gui.Click(dlg, "buttonDeleteUserProbe");
                    Assert.Null(dlg.SelectedProbe);
                    // The user probe file is rewritten after the delete, so the name disappears
                    // from disk as well as from memory.
                    Assert.DoesNotContain("Renamed Probe", File.ReadAllText(db.userProbeFile));
                });
            });
        }

        [Fact]
        public void ChartScaleSavesTypedRangesOnlyWhenAllParse()
        {
            try
            {
                Gui.WithMain(form =>
                {
                    Gui.WithDialog<PlotScale>(() => Gui.Menu(form, "chartScaleToolStripMenuItem"), dlg =>
                    {
                        // The maximum is typed below the minimum on purpose. The saved values are
                        // expected in order, minimum 10 and maximum 40.
                        Gui.Type(dlg, "textBoxTempMax", "10");
                        Gui.Type(dlg, "textBoxTempMin", "40");
                        Gui.Type(dlg, "textBoxHumidityMax", "80");
                        Gui.Type(dlg, "textBoxHumidityMin", "20");
                        Gui.Click(dlg, "buttonAutoScaleDone");
                    });
                    Assert.Equal(new double[] { 10, 40, 20, 80 }, new[] { Settings.Default.TempScaleMin, Settings.Default.TempScaleMax,
                        Settings.Default.HumidityScaleMin, Settings.Default.HumidityScaleMax });

                    Gui.WithDialog<PlotScale>(() => Gui.Menu(form, "chartScaleToolStripMenuItem"), dlg =>
                    {
                        Gui.Type(dlg, "textBoxTempMax", "50");
                        // One unparsable box, "cold", must block the save of every box, including
                        // the valid 50.
                        Gui.Type(dlg, "textBoxDewpointMin", "cold");
                        Gui.Click(dlg, "buttonAutoScaleDone");
                        // The dialog stays open with the edits and the log tells why.
                        Gui.Pump(0.2);
                        Assert.True(dlg.Visible);
                        Assert.Equal("50", Gui.Find<TextBox>(dlg, "textBoxTempMax").Text);
                        Assert.True(Gui.LogHas(form, "Chart scale not applied"));
                    });
                    // Still 40 from the first save, which shows that nothing from the rejected
                    // dialog was applied.
                    Assert.Equal(40, Settings.Default.TempScaleMax);
                });
            }
            finally
            {
                Settings.Default.Reset();
            }
        }
    }
}
