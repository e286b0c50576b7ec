/*
 * Main window that sends the controller's readings to labels, the dew point, reports and a strip
 * chart, and sends set points and unit commands back. Controller events are moved onto the window
 * thread by onUi. The last readings are kept in fields that showDewPoint, startReportPrint and
 * addChartPoint share. Load must create and load the experiment database, initialise the
 * controller, subscribe the handlers and only then start it. Each timer tick advances an active
 * run and samples the chart, which stores Celsius and converts to the display unit only when
 * painted.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using K2000DFB.Properties;

namespace K2000DFB
{
    /// <summary>
    /// The main window: shows the chamber and probe readings and the strip chart, sends manual
    /// set points and unit commands, runs experiments and opens the setup dialogs.
    /// </summary>
    internal partial class K200DFBForm : Form
    {
        /// <summary>
        /// Set in Load, so it is null until the window has loaded.
        /// </summary>
        internal static K200DFBForm MainForm;
        /// <summary>
        /// Created and loaded in Load; the experiment list box is filled in the order of its
        /// Experiments, so a SelectedIndex can index that list directly.
        /// </summary>
        internal static ExperimentDatabase ExperimentDB;

        /// <summary>
        /// Null until Load creates it, which is why enableREFText and disableDFBDisplay test for
        /// null: setUnitKey(false) runs in Load before the controller exists.
        /// </summary>
        internal ModBusController ModBus { get; set; }

        /// <summary>
        /// Found by the saved ProbeName in Load, replaced from the probe dialog, and passed to
        /// ModBus.start on every (re)start of the controller.
        /// </summary>
        private DFBProbe probe;
        /// <summary>
        /// Null until the first Start; after Stop it stays set with active false, so the code tests
        /// both run != null and run.active.
        /// </summary>
        private ExperimentRun run;

        /// <summary>
        /// The last readings shown; temperatures are in degrees Celsius.
        /// </summary>
        private double temperature = double.NaN;
        private double humidity = double.NaN;
        /// <summary>
        /// Changes only when showDewPoint gets a valid temperature and humidity pair.
        /// </summary>
        private double dewPoint = double.NaN;
        private double dfbTemperature = double.NaN;
        private double dfbHumidity = double.NaN;

        /// <summary>
        /// Indexes into ChartPoint.Values; the temperatures are kept in Celsius.
        /// </summary>
        private const int CHART_T = 0, CHART_DFBT = 1, CHART_RH = 2, CHART_DFBRH = 3, CHART_DEW = 4;

        /// <summary>
        /// One sample of all five readings; Values follows the CHART_ index order set in
        /// addChartPoint.
        /// </summary>
        private class ChartPoint
        {
            internal DateTime Time;
            internal double[] Values;
        }

        /// <summary>
        /// Kept oldest first: addChartPoint appends at the end and trims from the front or by age,
        /// and drawPlot reads it in that order.
        /// </summary>
        private readonly List<ChartPoint> chartPoints = new List<ChartPoint>();

        internal K200DFBForm()
        {
            InitializeComponent();
            // Every listed button gets a flat look with no border.
            Button[] buttons = { buttonSetPoints, buttonSetAmbient, buttonOverrideWarmup, buttonDesiccant1, buttonDesiccant2,
                buttonDesiccant3, buttonDesiccant4, buttonStart, buttonStop, buttonPrevious, buttonNext };
            foreach (Button button in buttons)
            {
                button.FlatStyle = FlatStyle.Flat;
                button.FlatAppearance.BorderSize = 0;
            }
            Icon = Resources.Icon1;
        }

        /// <summary>
        /// True only once the controller exists and reports a Ref unit.
        /// </summary>
        internal bool enableREFText
        {
            get { return ModBus != null && ModBus.isGeo2000_Ref; }
        }

        internal bool disableDFBDisplay
        {
            get { return ModBus != null && ModBus.isGeo2000; }
        }

        private void K200DFBForm_Load(object sender, EventArgs e)
        {
            MainForm = this;
            // The database must be loaded, probes included, before findProbe can match the saved
            // probe name.
            ExperimentDB = new ExperimentDatabase();
            ExperimentDB.load();
            ExperimentDB.loadProbes();
            probe = ExperimentDB.findProbe(Settings.Default.ProbeName);
            foreach (Experiment experiment in ExperimentDB.Experiments)
            {
                // Items are added in list order so the box index matches the Experiments index.
                listBoxExperiments.Items.Add(experiment.getElement(Experiment.NAME_ID));
            }
            // Starts with Stop, Previous and Next disabled and the experiment lists enabled.
            ExperimentStopped();
            // Disables the unit commands until the controller reports a key; ModBus is still null
            // here, so the captions read DFB and the probe readings stay visible.
            setUnitKey(false);

            ModBus = new ModBusController();
            // Init drops the probe subscribers, so the handlers are added after it.
            ModBus.Init();
            ModBus.OnGotTHandler += ModBus_OnGotT;
            ModBus.OnGotRHHandler += ModBus_OnGotRH;
            // Each handler stores or shows its value only through onUi, never on the reporting
            // thread.
            ModBus.OnGotSTHandler += value => onUi(() => labelUnitSetTemperature.Text = TempStr.diplayUnits(value));
            ModBus.OnGotDFBTHandler += value => onUi(() => { dfbTemperature = value; labelDFBTemperature.Text = TempStr.diplayUnits(value); });
            ModBus.OnGotDFBRHHandler += value => onUi(() => { dfbHumidity = value; labelDFBHumidity.Text = percent(value); });
            ModBus.OnGotAmbientTHandler += value => onUi(() => labelAmbientTemperature.Text = TempStr.diplayUnits(value));
            ModBus.OnGotAmbientRHHandler += value => onUi(() => labelAmbientHumidity.Text = percent(value));
            ModBus.GotModbusKey += key => onUi(() => setUnitKey(key));
            ModBus.OnGotUnitStatus += status => onUi(() => labelUnitStatus.Text = "Unit status " + status.ToString(CultureInfo.CurrentCulture));
            ModBus.OnGotDESStatus += status => onUi(() => labelDesiccantStatus.Text = "Desiccant status " + status.ToString(CultureInfo.CurrentCulture));
            // Called after every handler is subscribed, so no early reading goes unheard.
            ModBus.start(probe);
            // The timer starts last so the first tick already finds the controller and the chart
            // list ready.
            timerTick.Start();
        }

        private void K200DFBForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            timerTick.Stop();
            if (run != null)
            {
                // Marks the run inactive so no tick advances it or records chart points.
                run.active = false;
            }
            // Ends the worker thread, which otherwise keeps the process alive.
            if (ModBus != null)
            {
                ModBus.Shutdown();
            }
        }

        /// <summary>
        /// The controller reports on its own threads; the window is updated on its own. A reading
        /// that arrives while the window closes is dropped.
        /// </summary>
        private void onUi(MethodInvoker action)
        {
            try
            {
                // BeginInvoke needs a window handle; the catch covers a handle destroyed between
                // this check and the call.
                if (IsHandleCreated && !IsDisposed)
                {
                    // BeginInvoke queues the action and returns at once, so the reporting thread
                    // does not wait for the window.
                    BeginInvoke(action);
                }
            }
            catch (InvalidOperationException)
            {
            }
        }

        private static string percent(double value)
        {
            // Two decimals in the current culture, e.g. 45.678 becomes "45.68 %".
            return value.ToString("F2", CultureInfo.CurrentCulture) + " %";
        }

        private void ModBus_OnGotT(double value)
        {
            onUi(() =>
            {
                temperature = value;
                labelTemperature.Text = TempStr.diplayUnits(value);
                // Recomputed on each temperature or humidity, using the other's last stored value.
                showDewPoint();
            });
        }

        private void ModBus_OnGotRH(double value)
        {
            onUi(() =>
            {
                humidity = value;
                labelHumidity.Text = percent(value);
                showDewPoint();
            });
        }

        private void showDewPoint()
        {
            // When the pair is not valid, the dew point field and label keep their previous value.
            DewPoint dp = new DewPoint(temperature, humidity);
            if (dp.isValid)
            {
                dewPoint = dp.Compute();
                labelDewPoint.Text = TempStr.diplayUnits(dewPoint);
            }
        }

        /// <summary>
        /// The unit commands are only for a unit that answered with its key. A Ref unit captions
        /// the probe readings "Ref", and a unit without a probe hides them.
        /// </summary>
        private void setUnitKey(bool key)
        {
            Control[] commands = { buttonOverrideWarmup, buttonDesiccant1, buttonDesiccant2, buttonDesiccant3, buttonDesiccant4 };
            foreach (Control c in commands)
            {
                c.Enabled = key;
            }
            // The captions set here are also the labels that startReportPrint writes for the probe
            // lines.
            string prefix = enableREFText ? "Ref" : "DFB";
            labelDFBTemperatureCaption.Text = prefix + " Temperature";
            labelDFBHumidityCaption.Text = prefix + " Humidity";
            Control[] probeReadings = { labelDFBTemperatureCaption, labelDFBTemperature, labelDFBHumidityCaption, labelDFBHumidity };
            foreach (Control c in probeReadings)
            {
                c.Visible = !disableDFBDisplay;
            }
        }

        /// <summary>
        /// Appends a time-stamped line to the activity list; any thread may call it.
        /// </summary>
        internal void putActivityLog(string text)
        {
            // The time is taken on the calling thread, so it records when the event was logged,
            // not when it was shown.
            string line = DateTime.Now.ToString("HH:mm:ss", CultureInfo.CurrentCulture) + " " + text;
            if (InvokeRequired)
            {
                onUi(() => addActivity(line));
            }
            else
            {
                addActivity(line);
            }
        }

        private void addActivity(string line)
        {
            listBoxActivity.Items.Add(line);
            // Scrolls so the newest line stays in view.
            listBoxActivity.TopIndex = listBoxActivity.Items.Count - 1;
        }

        internal void showSetTemperature(double T)
        {
            labelSetPointTemperature.Text = "Set " + TempStr.diplayUnits(T);
        }

        internal void showSetHumidity(double RH)
        {
            labelSetPointHumidity.Text = "Set " + percent(RH);
        }

        /// <summary>
        /// Reads a temperature typed in the display unit and a humidity. Text that is not a number
        /// or a value outside ControlRange is logged and gives false.
        /// </summary>
        private bool readSetPoints(TextBox temperatureBox, TextBox humidityBox, string what, out double T, out double RH)
        {
            // Out parameters must be set on every return path; T is set by TryParse, RH is set
            // here for the early returns.
            RH = 0;
            if (!double.TryParse(temperatureBox.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out T))
            {
                putActivityLog(what + " temperature \"" + temperatureBox.Text + "\" is not a number, not sent");
                return false;
            }
            // The typed value is converted from the display unit before the range check, so the
            // ControlRange limits apply to the converted value and the message shows it back in
            // display units.
            T = TempStr.uitemp(T);
            // Both limits are inclusive, so a value equal to either limit is accepted.
            if (T < ControlRange.MIN_TEMPERATURE || T > ControlRange.MAX_TEMPERATURE)
            {
                putActivityLog(what + " temperature " + TempStr.diplayUnits(T) + " is outside " + TempStr.diplayUnits(ControlRange.MIN_TEMPERATURE)
                    + " to " + TempStr.diplayUnits(ControlRange.MAX_TEMPERATURE) + ", not sent");
                return false;
            }
            if (!double.TryParse(humidityBox.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out RH))
            {
                putActivityLog(what + " humidity \"" + humidityBox.Text + "\" is not a number, not sent");
                return false;
            }
            if (RH < ControlRange.MIN_HUMIDITY || RH > ControlRange.MAX_HUMIDITY)
            {
                putActivityLog(what + " humidity " + percent(RH) + " is outside " + percent(ControlRange.MIN_HUMIDITY)
                    + " to " + percent(ControlRange.MAX_HUMIDITY) + ", not sent");
                return false;
            }
            return true;
        }

        private void buttonSetPoints_Click(object sender, EventArgs e)
        {
            double T, RH;
            // Nothing is sent unless both values pass, so a bad humidity also holds back a valid
            // temperature.
            if (readSetPoints(textBoxSetTemperature, textBoxSetHumidity, "Chamber", out T, out RH))
            {
                // Both set points go in one call; the set labels are updated only after the send.
                ModBus.setBoth(T, RH);
                putActivityLog("Set Temperature to " + TempStr.diplayUnits(T) + " and %RH to " + RH.ToString("F2", CultureInfo.CurrentCulture));
                showSetTemperature(T);
                showSetHumidity(RH);
            }
        }

        private void buttonSetAmbient_Click(object sender, EventArgs e)
        {
            double T, RH;
            if (readSetPoints(textBoxAmbientTemperature, textBoxAmbientHumidity, "Ambient", out T, out RH))
            {
                // Ambient values are only sent and logged; the set point labels are left
                // unchanged.
                ModBus.setBothAmbientConditions(T, RH);
                putActivityLog("Set Ambient Temperature to " + TempStr.diplayUnits(T) + " and %RH to " + RH.ToString("F2", CultureInfo.CurrentCulture));
            }
        }

        private void buttonOverrideWarmup_Click(object sender, EventArgs e)
        {
            ModBus.setOverrideWarming(1);
            putActivityLog("Sent warm-up override");
        }

        private void buttonDesiccant_Click(object sender, EventArgs e)
        {
            // Shared by all four desiccant buttons; any sender other than the first three sends
            // desiccant 4.
            if (sender == buttonDesiccant1) ModBus.setDesiccant_1(1);
            else if (sender == buttonDesiccant2) ModBus.setDesiccant_2(1);
            else if (sender == buttonDesiccant3) ModBus.setDesiccant_3(1);
            else ModBus.setDesiccant_4(1);
            // Logs the caption of the button that was clicked.
            putActivityLog("Selected " + ((Button)sender).Text);
        }

        private void listBoxExperiments_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Cleared first so a deselected experiment leaves the phase list empty.
            listBoxPhases.Items.Clear();
            if (listBoxExperiments.SelectedIndex < 0)
            {
                return;
            }
            // Phases are listed in order, so the phase index in buttonStart_Click maps straight
            // into Phases.
            foreach (ExperimentPhase phase in ExperimentDB.Experiments[listBoxExperiments.SelectedIndex].Phases)
            {
                listBoxPhases.Items.Add(phase.getElement(ExperimentPhase.NAME_ID));
            }
        }

        /// <summary>
        /// Starts the chosen experiment at the chosen phase, or at its first phase when none is
        /// chosen.
        /// </summary>
        private void buttonStart_Click(object sender, EventArgs e)
        {
            if (listBoxExperiments.SelectedIndex < 0)
            {
                putActivityLog("Choose an experiment to start");
                return;
            }
            Experiment experiment = ExperimentDB.Experiments[listBoxExperiments.SelectedIndex];
            // Null when no phase is chosen.
            ExperimentPhase phase = listBoxPhases.SelectedIndex < 0 ? null : experiment.Phases[listBoxPhases.SelectedIndex];
            run = new ExperimentRun(experiment, phase);
            // StartTime is set before start() is called.
            run.StartTime = DateTime.Now;
            run.start();
            showPhase();
        }

        private void buttonStop_Click(object sender, EventArgs e)
        {
            // With active false, the next tick no longer advances the run and the chart goes back
            // to strip mode.
            run.active = false;
            putActivityLog("Stopped Experiment");
            ExperimentStopped();
        }

        private void buttonPrevious_Click(object sender, EventArgs e)
        {
            run.GoToPrevPhase();
            showPhase();
        }

        private void buttonNext_Click(object sender, EventArgs e)
        {
            run.GoToNextPhase();
            showPhase();
        }

        private void showPhase()
        {
            // Nothing is shown before a run exists or while it has no phase.
            if (run != null && run.Phase != null)
            {
                labelPhase.Text = "Phase: " + run.Phase.getElement(ExperimentPhase.NAME_ID);
                labelRuntime.Text = "Total runtime: " + run.totalRuntime.ToString();
            }
        }

        internal void ExperimentStarted()
        {
            // The chart restarts in record mode for the run.
            chartPoints.Clear();
            // Start and the lists stay disabled while running, so a new run cannot replace this
            // one until Stop is pressed.
            enableExperimentControls(true);
        }

        internal void ExperimentStopped()
        {
            enableExperimentControls(false);
        }

        private void enableExperimentControls(bool running)
        {
            buttonStart.Enabled = !running;
            listBoxExperiments.Enabled = !running;
            listBoxPhases.Enabled = !running;
            buttonStop.Enabled = running;
            buttonPrevious.Enabled = running;
            buttonNext.Enabled = running;
        }

        /// <summary>
        /// Writes the experiment, phase, time, readings and set points to a new text file in the
        /// data folder.
        /// </summary>
        internal void startReportPrint()
        {
            // The timestamp includes milliseconds, so reports written in the same second still get
            // their own file names.
            string file = ExperimentDB.dataDir + @"\report_" + DateTime.Now.ToString("yyyyMMdd_HHmmss_fff", CultureInfo.InvariantCulture) + ".txt";
            try
            {
                using (StreamWriter writer = new StreamWriter(file))
                {
                    // With no run, the experiment and phase lines are written empty.
                    writer.WriteLine("Experiment: " + (run == null ? "" : run.experiment.getElement(Experiment.NAME_ID)));
                    writer.WriteLine("Phase: " + (run == null || run.Phase == null ? "" : run.Phase.getElement(ExperimentPhase.NAME_ID)));
                    writer.WriteLine("Time: " + DateTime.Now.ToString(CultureInfo.CurrentCulture));
                    writer.WriteLine("Chamber temperature: " + TempStr.diplayUnits(temperature));
                    writer.WriteLine("Chamber humidity: " + percent(humidity));
                    writer.WriteLine("Dew point: " + TempStr.diplayUnits(dewPoint));
                    // Uses the caption text, so the file says Ref or DFB to match the window.
                    writer.WriteLine(labelDFBTemperatureCaption.Text + ": " + TempStr.diplayUnits(dfbTemperature));
                    writer.WriteLine(labelDFBHumidityCaption.Text + ": " + percent(dfbHumidity));
                    // The set points come from the controller's properties, not from the set
                    // labels.
                    writer.WriteLine("Set temperature: " + TempStr.diplayUnits(ModBus.TempSetPoint));
                    writer.WriteLine("Set humidity: " + percent(ModBus.RHSetPoint));
                }
                putActivityLog("Report written to " + file);
            }
            catch (Exception ex)
            {
                // Any failure to create or write the file is logged instead of thrown.
                putActivityLog("Error: " + ex.Message);
            }
        }

        private void timerTick_Tick(object sender, EventArgs e)
        {
            // Only an active run is advanced; a stopped run keeps its last state.
            if (run != null && run.active)
            {
                run.tick();
                showPhase();
            }
            // The chart is sampled on every tick, whether a run is active or not.
            addChartPoint();
        }

        /// <summary>
        /// Outside a run the chart keeps the last STRIP_CHART_SECONDS of readings, one a second.
        /// During a run it records one point every RECORD_MODE_INTERVAL seconds, at most
        /// MAX_PLOT_POINT of them.
        /// </summary>
        private void addChartPoint()
        {
            DateTime now = DateTime.Now;
            bool recording = run != null && run.active;
            // In record mode a tick is skipped until the interval since the last point has passed;
            // with a 10 s interval and one tick a second, nine ticks out of ten return here.
            if (recording && chartPoints.Count > 0 && (now - chartPoints[chartPoints.Count - 1].Time).TotalSeconds < ControlRange.RECORD_MODE_INTERVAL)
            {
                return;
            }
            ChartPoint point = new ChartPoint();
            point.Time = now;
            // NaN readings are stored as they are; drawPlot breaks the line at them.
            point.Values = new double[] { temperature, dfbTemperature, humidity, dfbHumidity, dewPoint };
            chartPoints.Add(point);
            if (recording)
            {
                if (chartPoints.Count > ControlRange.MAX_PLOT_POINT)
                {
                    // Dropping the oldest point keeps the record at MAX_PLOT_POINT points.
                    chartPoints.RemoveAt(0);
                }
            }
            else
            {
                // In strip mode any point older than the window is dropped, including old record
                // points after a run stops.
                chartPoints.RemoveAll(p => (now - p.Time).TotalSeconds > ControlRange.STRIP_CHART_SECONDS);
            }
            // Asks for a repaint so panelChart_Paint draws the new data.
            panelChart.Invalidate();
        }

        private void panelChart_Paint(object sender, PaintEventArgs e)
        {
            Settings s = Settings.Default;
            Rectangle area = panelChart.ClientRectangle;
            // Three equal bands; any pixels left over by the division stay blank at the bottom.
            int height = area.Height / 3;
            bool probeShown = !disableDFBDisplay;
            e.Graphics.Clear(panelChart.BackColor);
            // Probe series are drawn only when the probe readings are shown; drawPlot uses only as
            // many colours as there are series.
            drawPlot(e.Graphics, new Rectangle(0, 0, area.Width, height), "Temperature " + TempStr.Units, true,
                s.TempAutoScale, s.TempScaleMin, s.TempScaleMax, probeShown ? new[] { CHART_T, CHART_DFBT } : new[] { CHART_T }, new[] { s.ColorT, s.ColorDFBT });
            drawPlot(e.Graphics, new Rectangle(0, height, area.Width, height), "Humidity %", false,
                s.HumidityAutoScale, s.HumidityScaleMin, s.HumidityScaleMax, probeShown ? new[] { CHART_RH, CHART_DFBRH } : new[] { CHART_RH }, new[] { s.ColorRH, s.ColorDFBRH });
            drawPlot(e.Graphics, new Rectangle(0, 2 * height, area.Width, height), "Dew Point " + TempStr.Units, true,
                s.DewpointAutoScale, s.DewpointScaleMin, s.DewpointScaleMax, new[] { CHART_DEW }, new[] { s.ColorDew });
        }

        /// <summary>
        /// Draws one plot: a frame with its range, and a line for each series in its colour. With
        /// auto scale the range is that of the data; a gap in the readings breaks the line.
        /// </summary>
        private void drawPlot(Graphics g, Rectangle r, string title, bool isTemperature, bool autoScale, double min, double max, int[] series, Color[] colors)
        {
            // Leaves 60 px on the left for the scale labels, 18 px at the top for the title and 10
            // px on the right and bottom.
            Rectangle plot = new Rectangle(r.X + 60, r.Y + 18, r.Width - 70, r.Height - 28);
            Font font = panelChart.Font;
            g.DrawRectangle(Pens.Gray, plot);
            g.DrawString(title, font, Brushes.Black, r.X + 60, r.Y + 2);
            if (chartPoints.Count == 0)
            {
                return;
            }

            if (autoScale)
            {
                // Start values that any real reading replaces; if every value is NaN, min stays
                // above max and only the empty frame is drawn.
                min = double.MaxValue;
                max = double.MinValue;
                foreach (ChartPoint p in chartPoints)
                {
                    foreach (int k in series)
                    {
                        double v = chartValue(p, k, isTemperature);
                        if (!double.IsNaN(v))
                        {
                            min = Math.Min(min, v);
                            max = Math.Max(max, v);
                        }
                    }
                }
                if (min > max)
                {
                    return;
                }
            }
            // A flat range is widened by 0.5 on each side, e.g. 21.0 to 21.0 becomes 20.5 to 21.5,
            // which also keeps the y division from being by zero.
            if (max - min < 0.1)
            {
                min -= 0.5;
                max += 0.5;
            }
            g.DrawString(max.ToString("F1", CultureInfo.CurrentCulture), font, Brushes.Black, r.X + 2, plot.Top);
            g.DrawString(min.ToString("F1", CultureInfo.CurrentCulture), font, Brushes.Black, r.X + 2, plot.Bottom - 12);

            // A strip chart ends now and spans STRIP_CHART_SECONDS; a record spans its points.
            DateTime end = DateTime.Now;
            // Strip mode spans STRIP_CHART_SECONDS back from now.
            double seconds = ControlRange.STRIP_CHART_SECONDS;
            if (run != null && run.active)
            {
                end = chartPoints[chartPoints.Count - 1].Time;
                // At least one second, so a record with a single point does not divide by zero.
                seconds = Math.Max(1.0, (end - chartPoints[0].Time).TotalSeconds);
            }
            for (int i = 0; i < series.Length; i++)
            {
                using (Pen pen = new Pen(colors[i], 2))
                {
                    PointF? previous = null;
                    foreach (ChartPoint p in chartPoints)
                    {
                        double v = chartValue(p, series[i], isTemperature);
                        if (double.IsNaN(v))
                        {
                            previous = null;
                            continue;
                        }
                        // Values outside a fixed scale are held at its edge instead of drawn
                        // outside the frame.
                        v = Math.Max(min, Math.Min(max, v));
                        // Places a point by its age; e.g. a point 30 s old in a 60 s span lands
                        // halfway across the plot.
                        float x = plot.Right - (float)((end - p.Time).TotalSeconds / seconds * plot.Width);
                        float y = plot.Bottom - (float)((v - min) / (max - min) * plot.Height);
                        // Points older than the span are held at the left edge.
                        PointF current = new PointF(Math.Max(plot.Left, x), y);
                        if (previous.HasValue)
                        {
                            g.DrawLine(pen, previous.Value, current);
                        }
                        previous = current;
                    }
                }
            }
        }

        private static double chartValue(ChartPoint p, int k, bool isTemperature)
        {
            // Converts at draw time, so a change of display unit also applies to points already
            // stored.
            return isTemperature ? TempStr.toDisplay(p.Values[k]) : p.Values[k];
        }

        private void deviceSetupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (DeviceSetupDlg dlg = new DeviceSetupDlg())
            {
                // Save may have changed the port, so the controller opens it again.
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    // Restarts the controller only when the dialog closes with OK.
                    ModBus.start(probe);
                }
            }
        }

        private void probeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (DFBProbeDlg dlg = new DFBProbeDlg())
            {
                dlg.ProbeList = ExperimentDB.Probes;
                dlg.SelectedProbe = probe;
                // A cancelled dialog or one with no selection leaves the current probe in place.
                if (dlg.ShowDialog(this) == DialogResult.OK && dlg.SelectedProbe != null)
                {
                    probe = dlg.SelectedProbe;
                    // Saved so Load picks the same probe on the next start.
                    Settings.Default.ProbeName = probe.Name;
                    Settings.Default.Save();
                    putActivityLog("Selected probe " + probe.Name);
                    // Sends the probe's setup to its modules.
                    ModBus.start(probe);
                }
            }
        }

        private void chartScaleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (PlotScale dlg = new PlotScale())
            {
                dlg.ShowDialog(this);
            }
            // Repaints whatever the dialog result, so any scale change shows at once.
            panelChart.Invalidate();
        }
    }
}
