/*
 * Runs an experiment by walking its phases in order and driving the chamber's temperature and
 * humidity set points through the main form's ModBus object. start picks the first phase and calls
 * StartPhase, which sends that phase's start values. tick must then be called repeatedly to write
 * log rows, step the set points towards the phase's end values, and move on, wrapping or stopping
 * after the last phase. A phase either ends after its runtime, with each set point stepped on its
 * own rate, or, with stability on, steps both set points and ends only once the readings have held
 * within tolerance long enough. tick and the manual phase jumps share one static mutex.
 */
using System;
using System.Linq;
using System.Threading;
using System.IO;
using System.Globalization;

namespace K2000DFB
{
    class ExperimentRun
    {
        /// <summary>
        /// Index into experiment.Phases of the phase held in Phase; every phase change goes through
        /// StartPhase, which sets both together.
        /// </summary>
        private int activePhase;
        /// <summary>
        /// Static, so runs in every instance serialize on one lock; a Mutex must be released by the
        /// thread that took it, which each finally block does.
        /// </summary>
        private static Mutex expLock = new Mutex();
        /// <summary>
        /// Last set points computed for humidity and temperature; StartPhase resets them to the
        /// phase's start values and tick steps them.
        /// </summary>
        private double RH;
        private double T;
        /// <summary>
        /// Times at which tick next steps temperature and humidity when the phase does not use
        /// stability.
        /// </summary>
        private System.DateTime tseconds;
        private System.DateTime hseconds;
        /// <summary>
        /// End time of a timed phase, checked by PhaseComplete.
        /// </summary>
        private System.DateTime phaseseconds;
        private bool phaseusesstability;
        /// <summary>
        /// Next due times for an experiment log row and a phase log row. logexperimentseconds is
        /// not reset per phase, so experiment rows keep their own cadence across phase changes.
        /// </summary>
        private System.DateTime logexperimentseconds;
        private System.DateTime logphaseseconds;
        /// <summary>
        /// Last times temperature or humidity was out of tolerance or was given a new set point;
        /// ChamberStable measures the settling wait from these.
        /// </summary>
        private System.DateTime tstable;
        private System.DateTime hstable;

        internal Experiment experiment
        {
            get;
            set;
        }
        internal ExperimentPhase startPhase
        {
            get;
            set;
        }
        internal bool active
        {
            get;
            set;
        }
       
        /// <summary>
        /// Reset by start, and set by GoToNextPhase and GoToPrevPhase when the phase is changed by
        /// hand.
        /// </summary>
        internal bool alteredTiming
        {
            get;
            set;
        }

        internal ExperimentRun(Experiment exp, ExperimentPhase phs)
        {
            experiment = exp;
            startPhase = phs;
        }

        internal System.DateTime StartTime
        {
            get;
            set;
        }

        /// <summary>
        /// A null or unmatched startPhase leaves idx at 0, so the run begins at the first phase.
        /// Matching uses Equals, which ExperimentPhase does not override, so it compares
        /// references.
        /// </summary>
        internal void start()
        {
            alteredTiming = false;
            int idx = 0;
            // Seeds the stability clocks from StartTime; StartPhase overwrites each clock for
            // which it manages to send a set point.
            tstable = StartTime;
            hstable = StartTime;
            for (int i = 0; startPhase != null && i < experiment.Phases.Count; i++)
            {
                if (experiment.Phases[i].Equals(startPhase))
                {
                    idx = i;
                    break;
                }
            }
            active = true;
            K200DFBForm.MainForm.putActivityLog("Started Experiment " + experiment.getElement(Experiment.NAME_ID));
            StartPhase(idx);
            K200DFBForm.MainForm.ExperimentStarted();
        }

        internal ExperimentPhase Phase { get; set; }

        /// <summary>
        /// Returns true whenever something changed (a log row, a set point or a phase) and false
        /// when the run is inactive or has just finished.
        /// </summary>
        internal bool tick()
        {
            expLock.WaitOne();
            try
            {
                bool returnVal = false;
                if (!active)
                    return returnVal;
                System.DateTime tnow = System.DateTime.Now;

                UpdateStability(tnow);

                //Log every collectrate seconds
                if (tnow.CompareTo(logexperimentseconds) >= 0)
                {
                    // The next time is counted from Now rather than from the previous due time, so
                    // rows drift later by the tick delay; a collectrate of 0 writes a row every
                    // tick.
                    logexperimentseconds = System.DateTime.Now.AddSeconds(experiment.collectrate);
                    WriteExperimentLog();
                    returnVal = true;
                }
                if (tnow.CompareTo(logphaseseconds) >= 0)
                {
                    logphaseseconds = System.DateTime.Now.AddSeconds(Phase.collectrate);
                    WritePhaseLog();
                    returnVal = true;
                }
                //Phase seconds are over, go to next phase
                if (PhaseComplete(tnow))
                {
                    // A completed phase returns from this block, so no set point is stepped in the
                    // tick that changes phase; StartPhase sends the new phase's start values
                    // instead.
                    returnVal = true;
                    //Output the report before moving on to next phase
                    if (Phase.Report)
                        K200DFBForm.MainForm.startReportPrint();
                    //go to next phase (or terminate experiment if last phase)
                    activePhase++;
                    // Past the last phase the index wraps to 0 for a forever experiment. Otherwise
                    // the run stops and false is returned, even if a log row was written in this
                    // tick.
                    if (activePhase >= experiment.Phases.Count)
                    {
                        if (experiment.forever)
                        {
                            activePhase = 0;
                            K200DFBForm.MainForm.putActivityLog("Experiment is repeating");
                        }
                        else
                        {
                            active = false;
                            K200DFBForm.MainForm.ExperimentStopped();
 
                            K200DFBForm.MainForm.putActivityLog("Finished Experiment");
                            return false;
                        }
                    }
                    // start next phase.
                    if (active)
                    {
                        StartPhase(activePhase);
                    }
                    return true;
                }
                // In a timed phase each axis steps when its own due time passes. In a stability
                // phase both axes step together, and only when ChamberStable holds, since
                // ChamberStable is false for timed phases.
                bool doT = false, doH = false;

                if (!Phase.UseStability)
                {
                    if (tnow.CompareTo(tseconds) >= 0)
                        doT = true;
                    if (tnow.CompareTo(hseconds) >= 0)
                        doH = true;
                }

                if (ChamberStable(tnow))
                {
                    doT = true;
                    doH = true;
                }

                if (doT)
                {
                    returnVal = true;
                    // Direction comes from comparing start with end, and the increment's sign is
                    // ignored. Example: start 20, end 30 and increment 4 give 24, 28, then 30
                    // after clamping; later steps resend 30.
                    if (Phase.StartTemp <= Phase.EndTemp)
                    {
                        T += Math.Abs(Phase.IncTemperature);
                        if (T > Phase.EndTemp)
                            T = Phase.EndTemp;
                    }
                    else
                    {
                        T -= Math.Abs(Phase.IncTemperature);
                        if (T < Phase.EndTemp)
                            T = Phase.EndTemp;
                    }
                    // Only an accepted set point restarts the temperature stability clock, so the
                    // chamber must settle again at the new value. T has already moved, and the
                    // next step time is set whether or not the send succeeded.
                    if (K200DFBForm.MainForm.ModBus.setTemperature(T))
                    {
                        tstable = tnow;
                        K200DFBForm.MainForm.putActivityLog("Set Temperature to " + TempStr.diplayUnits(T));
                        K200DFBForm.MainForm.showSetTemperature(T);
                        //output the new set point
                    }
                    //compute next seconds
                    tseconds = tnow.AddSeconds(Phase.RateTemp);
                } //<-doT
                if (doH)
                {
                    returnVal = true;
                    if (Phase.StartHumidity <= Phase.EndHumidity)
                    {
                        RH += Math.Abs(Phase.IncHumidity);
                        if (RH > Phase.EndHumidity)
                            RH = Phase.EndHumidity;
                    }
                    else
                    {
                        RH -= Math.Abs(Phase.IncHumidity);
                        if (RH < Phase.EndHumidity)
                            RH = Phase.EndHumidity;
                    }
                    // As with temperature, only an accepted humidity set point restarts the
                    // humidity stability clock.
                    if (K200DFBForm.MainForm.ModBus.setHumidity(RH))
                    {
                        hstable = tnow;
                        K200DFBForm.MainForm.putActivityLog("Set %RH to " + RH.ToString("F1"));
                        K200DFBForm.MainForm.showSetHumidity(RH);
                        //output the updated display
                    }
                    hseconds = System.DateTime.Now.AddSeconds(Phase.RateHumidity);
                } //<-doH

                return returnVal;
            }
            finally
            {
                expLock.ReleaseMutex();
            }
        }

        /// <summary>
        /// Sum of every phase's Runtime in seconds, or zero for a forever experiment. Stability
        /// phases end on settling rather than on Runtime, so for them the sum is only a nominal
        /// length.
        /// </summary>
        internal TimeSpan totalRuntime
        {
            get
            {
                TimeSpan ret = new TimeSpan();
                if(!experiment.forever)
                {
                    for(int i = 0;i < experiment.Phases.Count; i++)
                    {
                        ret = ret.Add(TimeSpan.FromSeconds(experiment.Phases[i].Runtime));
                    }
                }
                return ret;
            }
        }
        /// <summary>
        /// Appends one CSV row to the phase's logfile, or does nothing when none is set. Readings
        /// are written as the controller holds them, with a decimal point in every culture, and
        /// NaN is written as NA. A write failure is only reported to the activity log, so the run
        /// is never stopped.
        /// </summary>
        private void WritePhaseLog()
        {
            try
            {
                string logfile = Phase.getElement(ExperimentPhase.LOGFILE_ID);
                if(logfile != null && logfile.Length > 0)
                {
                    using(StreamWriter writer = new StreamWriter(logfile, true))
                    {
                        double nx = K200DFBForm.MainForm.ModBus.Temp;
                        double hx = K200DFBForm.MainForm.ModBus.RH;
                        writer.Write(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.f", CultureInfo.CurrentCulture));
                        writer.Write(',');
                        // A NaN temperature still writes its separator, so every row has three
                        // fields.
                        if (!double.IsNaN(nx))
                        {
                            writer.Write(TempStr.toDisplay(nx).ToString("F2", CultureInfo.InvariantCulture) + TempStr.Units);
                            writer.Write(',');
                        }
                        else
                            writer.Write("NA,");
                        if (!double.IsNaN(hx))
                            writer.Write(hx.ToString("F2", CultureInfo.InvariantCulture));
                        else
                            writer.Write("NA");
                        writer.WriteLine();
                    }
                }
            }
            catch (Exception eee)
            {
                K200DFBForm.MainForm.putActivityLog("Error: " + eee.Message);
            }
        }
        /// <summary>
        /// Same row format as WritePhaseLog, but written to the experiment's logfile on the
        /// experiment's collectrate. The file is opened in append mode and closed after each row.
        /// </summary>
        private void WriteExperimentLog()
        {
            try
            {
                string logfile = experiment.getElement(ExperimentPhase.LOGFILE_ID);
                if (logfile != null && logfile.Length > 0)
                {
                    using (StreamWriter writer = new StreamWriter(logfile, true))
                    {
                        double nx = K200DFBForm.MainForm.ModBus.Temp;
                        double hx = K200DFBForm.MainForm.ModBus.RH;
                        writer.Write(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.f", CultureInfo.CurrentCulture));
                        writer.Write(',');
                        if (!double.IsNaN(nx))
                        {
                            writer.Write(TempStr.toDisplay(nx).ToString("F2", CultureInfo.InvariantCulture) + TempStr.Units);
                            writer.Write(',');
                        }
                        else
                            writer.Write("NA,");
                        if (!double.IsNaN(hx))
                            writer.Write(hx.ToString("F2", CultureInfo.InvariantCulture));
                        else
                            writer.Write("NA");
                        writer.WriteLine();
                    }
                }
            }
            catch (Exception eee)
            {
                K200DFBForm.MainForm.putActivityLog("Error: " + eee.Message);
            }
        }

        /// <summary>
        /// Manual jump forward: prints the report of the phase being left, then starts the next
        /// phase. After the last phase it wraps to the first for a forever experiment or stops the
        /// run. Does nothing once the run is inactive.
        /// </summary>
        internal void GoToNextPhase()
        {
            expLock.WaitOne();
            try
            {
                if (!active)
                    return;
                //Output the report before moving on to next phase
                if (Phase.Report)
                    K200DFBForm.MainForm.startReportPrint();
                alteredTiming = true;
                int nextPhase = activePhase + 1;
                if (nextPhase >= experiment.Phases.Count)
                {
                    if (experiment.forever)
                    {
                        K200DFBForm.MainForm.putActivityLog("Experiment is repeating");
                        StartPhase(0);
                    }
                    else
                    {
                        active = false;
                        K200DFBForm.MainForm.ExperimentStopped();
                 
                        K200DFBForm.MainForm.putActivityLog("Finished Experiment");
                    }
                }
                else
                {
                    StartPhase(nextPhase);
                }
            }
            finally
            {
                expLock.ReleaseMutex();
            }
        }

        internal void GoToPrevPhase()
        {
            expLock.WaitOne();
            try
            {
                // Stays at the first phase; unlike GoToNextPhase it never wraps.
                if (activePhase == 0 || !active)
                    return;
                //Output the report before moving back to the previous phase
                if (Phase.Report)
                    K200DFBForm.MainForm.startReportPrint();
                alteredTiming = true;
                StartPhase(activePhase - 1);
            }
            finally
            {
                expLock.ReleaseMutex();
            }

        }



        /// <summary>
        /// Compares the readings against the set points and restarts a clock whenever the error
        /// is above its tolerance. Example: a reading of 25.3 with set point 25.0 gives an error of
        /// 0.3.
        /// </summary>
        private void UpdateStability(System.DateTime tnow)
        {
            try
            {
                // An error equal to its tolerance counts as within it; only a larger error
                // restarts the clock.
                double ERH = Math.Abs(K200DFBForm.MainForm.ModBus.RH - K200DFBForm.MainForm.ModBus.RHSetPoint);
                double ET = Math.Abs(K200DFBForm.MainForm.ModBus.Temp - K200DFBForm.MainForm.ModBus.TempSetPoint);
                if (ERH > Properties.Settings.Default.HumidityStabilityPct)
                    hstable = tnow;
                if (ET > Properties.Settings.Default.TemperatureStabilityDeg)
                    tstable = tnow;
            }
            catch (DivideByZeroException)
            {
            }
            catch (NotFiniteNumberException)
            {
            }
        }

        /// <summary>
        /// A timed phase ends at phaseseconds. A stability phase ends when the chamber is stable
        /// and both set points equal the end values exactly, which the clamping in tick makes
        /// reachable. With an increment of 0 and a start unlike the end they never get there, so
        /// only GoToNextPhase ends that phase.
        /// </summary>
        private bool PhaseComplete(System.DateTime tnow)
        {
            if (Phase != null && !Phase.UseStability)
                return tnow.CompareTo(phaseseconds) >= 0;
            if (ChamberStable(tnow) && T == experiment.Phases[activePhase].EndTemp && RH == experiment.Phases[activePhase].EndHumidity)
                return true;
            return false;
        }

        /// <summary>
        /// Both axes must have gone their configured number of seconds since their stability clocks
        /// were last reset. Example: with TemperatureStabilitySeconds at 300 and tstable 120 s ago,
        /// this returns false for another 180 s.
        /// </summary>
        private bool ChamberStable(System.DateTime tnow)
        {
            if (Phase == null || !Phase.UseStability)
                return false;

            if ((tnow - tstable).TotalSeconds < Properties.Settings.Default.TemperatureStabilitySeconds)
                return false;
            if ((tnow - hstable).TotalSeconds < Properties.Settings.Default.HumidityStabilitySeconds)
                return false;
            return true;
        }

        /// <summary>
        /// Resets every per-phase schedule from now, so the first step and the first phase log row
        /// come one rate interval after entry. It then sends the phase's start values.
        /// </summary>
        private void StartPhase(int phaseIndex)
        {
            System.DateTime tnow = System.DateTime.Now;
            activePhase = phaseIndex;
            Phase = experiment.Phases[phaseIndex];
            // Runtime, RateTemp, RateHumidity and collectrate already come back from getRate as
            // seconds.
            phaseseconds = System.DateTime.Now.AddSeconds(Phase.Runtime);
            phaseusesstability = Phase.UseStability;
            tseconds = System.DateTime.Now.AddSeconds(Phase.RateTemp);
            hseconds = System.DateTime.Now.AddSeconds(Phase.RateHumidity);
            logphaseseconds = System.DateTime.Now.AddSeconds(Phase.collectrate);
            RH = Phase.StartHumidity;
            T = Phase.StartTemp;
            //initialize the setpoints.
            K200DFBForm.MainForm.putActivityLog("Entered phase["+Phase.getElement(ExperimentPhase.NAME_ID)+"]");
            if (K200DFBForm.MainForm.ModBus.setTemperature(T))
            {
                tstable = tnow;
                K200DFBForm.MainForm.putActivityLog("Set Temperature to " + TempStr.diplayUnits(T));
                K200DFBForm.MainForm.showSetTemperature(T);
            }
            if (K200DFBForm.MainForm.ModBus.setHumidity(RH))
            {
                hstable = tnow;
                K200DFBForm.MainForm.putActivityLog("Set %RH to " + RH.ToString("F2", CultureInfo.CurrentCulture));
                K200DFBForm.MainForm.showSetHumidity(RH);
            }
        }
    }
}
