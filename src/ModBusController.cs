/*
 * Runs a serial Modbus RTU master that polls controller units and probe modules and passes their
 * readings to subscribers through events. Public methods and timer callbacks only queue
 * ModBusCommand objects. One worker thread, started by Init, drains that queue and writes one
 * request at a time on sp1, blocking until the DataReceived handler has assembled the reply or 500
 * ms have passed. The receive side collects bytes in the shared portData buffer and decodes each
 * completed frame against the register recorded when the request was sent. It then updates the
 * reading properties and raises the matching events. A scan command pauses the polling timers,
 * probes every serial port for unit identities, records which port answered each address, and
 * saves any newly matched addresses to settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO.Ports;
using System.Threading;
using System.Diagnostics;
using System.Collections.Concurrent;
using K2000DFB.Properties;
using System.Globalization;

namespace K2000DFB
{
    /// <summary>
    /// Callback shapes for the controller's events: the port name found by a search (null when none
    /// answered), whether the identity read differs from UNIT_WATLOW, one scaled reading, and the
    /// raw unit status and DES status values.
    /// </summary>
    internal delegate void OnModBusSearchComplete(string portName);
    internal delegate void OnModBusKeyResponse(bool gotKey);
    internal delegate void OnReadData(double value);
    internal delegate void OnUnitStatus(short status);
    internal delegate void OnDESStatus(byte status);

    /// <summary>
    /// Owns one SerialPort, a command queue and the two wait handles that link the worker thread to
    /// the serial receive handler.
    /// </summary>
    class ModBusController : IDisposable
    {
        /// <summary>
        /// The only port that carries traffic. Search and startModBus reopen it under other port
        /// names, and modbusQuery sends nothing on any port name other than its current one.
        /// </summary>
        SerialPort sp1 = null;
        /// <summary>
        /// Copy of the probe description made by SetupDFB. While it is null, both probe channel
        /// reads set their values to NaN instead of querying.
        /// </summary>
        DFBProbe probe;

        /// <summary>
        /// modbus read command
        /// </summary>
        internal const byte READ_1 = 0x03, READ_2 = 0x04;

        /// <summary>
        /// modbus write command
        /// </summary>
        internal const byte WRITE_SINGLE = 0x06, WRITE_MULTI = 0x10, DEVICE_ID = 0x2B;

        const int READ_RESPONSE_SIZE = 7;
        const int READ_RESPONSE_GET_ALL_SIZE = 15;
        /// <summary>
        /// Full reply lengths for write replies, including the two CRC bytes; handleModbusRx marks
        /// a frame complete once this many bytes have arrived.
        /// </summary>
        const int WRITE_SINGLE_RESPONSE_SIZE = 8, WRITE_MULTI_RESPONSE_SIZE = 11;
        /// <summary>
        /// Register 0 holds the identity word read during a search and by GetKey, 100 is compared
        /// with the register of a probe reply before it is decoded, and 102 returns temperature, RH
        /// and two further words in one read.
        /// </summary>
        const int MODBUS_ID_REGISTER = 0;
        const int MODBUS_PROCESS_REGISTER = 100;
        const ushort MODBUS_GETALL_REGISTER = 102;
        /// <summary>
        /// 620 is read for unit status and written by setWarmupStatus, 621 receives the desiccant
        /// selection 1 to 4, and 622 is polled for DES status; all three go to the RH address.
        /// </summary>
        const ushort MODBUS_UNIT_STATUS = 620;
        const ushort MODBUS_DES_IN_USE = 621;
        const ushort MODBUS_DES_STATUS = 622;
        /// <summary>
        /// Milliseconds modbusQuery waits for a reply after each write; SetupDFB also pauses this
        /// long before its single retry.
        /// </summary>
        const int MODBUS_TIMEOUT = 500;

        /// <summary>
        /// Static switches shared by all instances. SimulateMode_ makes the worker fill readings
        /// with random numbers instead of querying. Verbosity traces every received chunk in hex,
        /// and TraceWrite traces commands, writes and valid packets.
        /// </summary>
        internal static bool SimulateMode_ = false;
        internal static bool Verbosity = false;
        internal static bool TraceWrite = true;
        internal static bool SimulateMode { get { return SimulateMode_; } }
        /// <summary>
        /// Starts as UNIT_WATLOW, so the timers poll temperature, set temperature and both probe
        /// channels separately until an identity reply replaces it.
        /// </summary>
        ushort UnitIdentity = UNIT_WATLOW;

        /// <summary>
        /// Identity words compared against the value read from register 0. They are static and not
        /// readonly, so other code can reassign them.
        /// </summary>
        internal static ushort UNIT_GEO2000_0 = 0x5413;
        internal static ushort UNIT_GEO2000_1_REF = 0xD425;
        internal static ushort UNIT_GEO2000_1_DFB = 0x5425;
        internal static ushort UNIT_GEO2000_4 = 0x541C;
        internal static ushort UNIT_WATLOW = 0x0060;

        /// <summary>
        /// Set when an identity reply is decoded and cleared by startModBus or an RH timeout. Each
        /// identity property below returns false while it is false, whatever UnitIdentity holds.
        /// </summary>
        bool gotUnitIdentity;
        internal bool isGeo2000 { get { return gotUnitIdentity && UnitIdentity == UNIT_GEO2000_0; } }
        internal bool isGeo2000_11 { get { return gotUnitIdentity && (UnitIdentity == UNIT_GEO2000_1_REF || UnitIdentity == UNIT_GEO2000_1_DFB); } }

        internal bool isGeo2000_Ref { get { return gotUnitIdentity && UnitIdentity == UNIT_GEO2000_1_REF; } }

        /// <summary>
        /// Covers all four GEO2000 identities, so it is false for UNIT_WATLOW and for any identity
        /// not listed.
        /// </summary>
        internal bool GotGEOKey { get { return gotUnitIdentity && (UnitIdentity == UNIT_GEO2000_0 || UnitIdentity == UNIT_GEO2000_1_REF || UnitIdentity == UNIT_GEO2000_1_DFB || UnitIdentity == UNIT_GEO2000_4); } }

        /// <summary>
        /// Receive buffer shared by modbusQuery and the DataReceived handler, both of which lock on
        /// it. modbusQuery resets it and records the register and the sent frame; the handler
        /// appends incoming bytes to it.
        /// </summary>
        ModBusDataManager portData = new ModBusDataManager();

        /// <summary>
        /// Latest probe channel values, each the raw word times the probe's Decimal factor plus its
        /// PhysicalMinimum. They are NaN until read, and the worker sets them back to NaN when a
        /// channel goes silent.
        /// </summary>
        internal double DFB1 { get; set; }
        internal double DFB2 { get; set; }

        /// <summary>
        /// The set points and these flags are updated by the worker thread when it processes a set
        /// command, not when a public setter queues it.
        /// </summary>
        internal bool haveSetPoints { get; set; }
        internal bool haveAmbientSetPoints { get; set; }
        internal double RHSetPoint { get; set;}
        internal double TempSetPoint { get; set;}
        internal double AmbientRHSetPoint { get; set; }
        internal double AmbientTempSetPoint { get; set; }


        /// <summary>
        /// Raised on the serial receive thread for decoded replies, and on the worker thread for
        /// simulated values, key resets and the search result.
        /// </summary>
        internal event OnModBusSearchComplete SearchCompleteHandler;
        internal event OnModBusKeyResponse GotModbusKey;
        internal event OnReadData OnGotRHHandler;
        internal event OnReadData OnGotTHandler;
        internal event OnReadData OnGotAmbientTHandler;
        internal event OnReadData OnGotAmbientRHHandler;
        internal event OnReadData OnGotSTHandler;
        internal event OnReadData OnGotDFBRHHandler;
        internal event OnReadData OnGotDFBTHandler;
        internal event OnUnitStatus OnGotUnitStatus;
        internal event OnDESStatus OnGotDESStatus;

        /// <summary>
        /// Latest decoded readings. Init sets them to NaN, and the worker sets RH, Temp and
        /// TempCurrSet back to NaN once their last reply is older than
        /// ControlRange.MAX_NO_RESPONSE_SECONDS.
        /// </summary>
        internal double RH { get; set; }
        internal double Temp { get; set; }
        internal double AmbientTemp {get; set;} 
        internal double AmbientRH {get; set;} 
        internal double TempCurrSet { get; set; }

        internal string portname1 { get; set; }
        internal string portname2 { get; set; }

        /// <summary>
        /// handleModBusResponse sets one of these when a reply comes from the matching address;
        /// searchModBus clears all four before probing ports.
        /// </summary>
        internal bool foundRH { get; set; }
        internal bool foundT { get; set; }
        internal bool foundDFB1 { get; set; }
        internal bool foundDFB2 { get; set; }
        /// <summary>
        /// True from just before a request is written until its frame completes. While it is false,
        /// received bytes are discarded.
        /// </summary>
        private bool writeActive { get; set; }

        /// <summary>
        /// Maps a Modbus address to the port name that first gave a valid reply from it. It is
        /// guarded by lock(this) and cleared at the start of each search.
        /// </summary>
        Dictionary<byte, String> addressPortMap = new Dictionary<byte, String>();
        /// <summary>
        /// Checked by the worker loop, modbusQuery and the receive path; once it is true, no more
        /// requests are written and replies are dropped.
        /// </summary>
        internal bool endthread { get; set; }

        /// <summary>
        /// evgot wakes the worker when a command is queued. evdata is set by the receive handler
        /// when a reply frame completes, which ends modbusQuery's wait. Both reset automatically,
        /// so each signal releases one wait.
        /// </summary>
        EventWaitHandle evgot = new EventWaitHandle(false, EventResetMode.AutoReset);
        EventWaitHandle evdata = new EventWaitHandle(false, EventResetMode.AutoReset);
        /// <summary>
        /// Pending commands in arrival order, guarded by lock(cmds). cmdsOutstanding counts queued
        /// entries per command id so that sendCmd can cap duplicates.
        /// </summary>
        LinkedList<ModBusCommand> cmds = new LinkedList<ModBusCommand>();
        Dictionary<ModBusCommand.ModBusCommandID, int> cmdsOutstanding = new Dictionary<ModBusCommand.ModBusCommandID, int>();

        /// <summary>
        /// Time of the last reply for each reading. Before each poll the worker compares it with
        /// ControlRange.MAX_NO_RESPONSE_SECONDS to decide whether to show NaN.
        /// </summary>
        DateTime lastRHTime { get; set; }
        DateTime lastTTime { get; set; }
        DateTime lastDFB1Time { get; set; }
        DateTime lastDFB2Time { get; set; }

        bool probe1Active { get; set; }
        bool probe2Active { get; set; }
        bool probe1Temp { get; set; }
        bool probe2Temp { get; set; }

        /// <summary>
        /// Time of the last write or completed reply. The worker uses it to keep a gap of more than
        /// 100 ms before the next request.
        /// </summary>
        DateTime tprev = System.DateTime.Now;

        /// <summary>
        /// The DataReceived handler is attached only here and stays on sp1 through every close and
        /// reopen.
        /// </summary>
        internal ModBusController()
        {
            sp1 = new SerialPort();
            sp1.DataReceived += sp1_DataReceived;
        }

        /// <summary>
        /// Releases the serial port and the two wait handles shared by the worker thread and the
        /// receive handler.
        /// </summary>
        public void Dispose()
        {
            if (sp1 != null)
            {
                sp1.Dispose();
            }
            sp1 = null;
            evdata.Close();
            evgot.Close();
        }

        /// <summary>
        /// Resets every reading to NaN, removes all DFB RH event subscribers, and then starts the
        /// worker thread. Commands queued before this call wait until that thread starts draining
        /// the queue.
        /// </summary>
        internal void Init()
        {
            Temp = Double.NaN;
            TempCurrSet = Double.NaN;
            AmbientTemp = Double.NaN;
            AmbientRH = Double.NaN;
            RH = Double.NaN;
            DFB2 = Double.NaN;
            DFB1 = Double.NaN;
            OnGotDFBRHHandler = null;

            Thread mythread = new Thread(run);
            mythread.Start();
        }

        /// <summary>
        /// Returns how many commands with this id are queued; an id never seen counts as zero.
        /// Callers hold lock(cmds).
        /// </summary>
        private int getCount(ModBusCommand.ModBusCommandID id)
        {
            int count = 0;
            if (cmdsOutstanding.TryGetValue(id, out count))
            {
                return count;
            }
            return 0;
        }

        private void incCount(ModBusCommand.ModBusCommandID id)
        {
            cmdsOutstanding[id] = getCount(id) + 1;
        }

        /// <summary>
        /// Never goes below zero.
        /// </summary>
        private void decCount(ModBusCommand.ModBusCommandID id)
        {
            int count = getCount(id);
            if (count > 0)
            {
                cmdsOutstanding[id] = count - 1;
            }
        }

        /// <summary>
        /// Queues the command unless two with the same id are already waiting; a third is dropped
        /// silently. For example, if three READ_RH ticks pile up behind a slow search, the third is
        /// discarded. Setting evgot wakes the worker at once.
        /// </summary>
        void sendCmd(ModBusCommand cmd)
        {
            lock (cmds)
            {
                if (getCount(cmd.Cmd) < 2)
                {
                    incCount(cmd.Cmd);
                    cmds.AddLast(cmd);
                    evgot.Set();
                }
            }
        }

        /// <summary>
        /// Sets the flag first and then queues SHUTDOWN, so a worker blocked on evgot wakes at once
        /// instead of after its one-second timeout.
        /// </summary>
        internal void Shutdown()
        {
            endthread = true;
            sendCmd(ModBusCommand.Shutdown());
        }

        /// <summary>
        /// Worker thread body. It creates staggered polling timers, then repeatedly waits up to one
        /// second on evgot and drains the whole queue, running each command in turn. All serial
        /// writes happen on this thread, one after another, because modbusQuery blocks until a
        /// reply arrives or the wait times out.
        /// </summary>
        void run()
        {
            DateTime tModBusSearch = DateTime.Now;
            DateTime tgetRH = DateTime.Now;
            // The timers run on thread-pool threads and only queue commands. First due times of
            // 125, 250, 500, 750, 1000 and 1250 ms spread the first polls apart; periods are one
            // second for readings and five seconds for status.
            Timer rhTimer = new Timer(getHumidity);
            Timer tTimer = new Timer(getTemperature);
            Timer stTimer = new Timer(getSetTemp);
            Timer dfb1Timer = new Timer(getDFB1);
            Timer dfb2Timer = new Timer(getDFB2);
            Timer warmupTimer = new Timer(getWarmupStatus);
            Timer desicStatus = new Timer(getDesiccantStatus);
            warmupTimer.Change(125, 5000);
            rhTimer.Change(250, 1000);
            tTimer.Change(500, 1000);
            stTimer.Change(500, 1000);
            dfb1Timer.Change(750, 1000);
            dfb2Timer.Change(1000, 1000);
            desicStatus.Change(1250, 5000);
            // Seeded from the clock and used only for simulated readings.
            Random r = new Random((int)DateTime.Now.Ticks);

            lastRHTime = DateTime.Now;
            lastTTime = lastRHTime;
            lastDFB1Time = lastRHTime;
            lastDFB2Time = lastRHTime;

            while (!endthread)
            {
                // Returns after a queued command or after one second, so simulated values are
                // refreshed about once a second even when nothing is queued.
                evgot.WaitOne(1000, true);
                if (SimulateMode)
                {
                    // Simulated ranges: for example, RH lands in [30, 40), Temp in [45, 55) and
                    // DFB1 in [45, 48).
                    RH = r.NextDouble() * 10 + 30;
                    Temp = r.NextDouble() * 10 + 45;
                    AmbientRH = r.NextDouble() * 10 + 30;
                    AmbientTemp = r.NextDouble() * 10 + 45;
                    TempCurrSet = r.NextDouble() * 10 + 45;
                    DFB2 = r.NextDouble() * 3 + 30;
                    DFB1 = r.NextDouble() * 3 + 45;
                }

                ModBusCommand cmd;
                do
                {
                    cmd = null;
                    lock (cmds)
                    {
                        if (cmds.Count > 0)
                        {
                            // Taken from the front, so commands run in the order they were queued.
                            cmd = cmds.First();
                            cmds.RemoveFirst();
                            // A scan replaces all pending work. The queue and the counts are
                            // cleared, and searchCmd is set under the same lock, which stops every
                            // timer callback from queuing until searchModBus resets it.
                            if (cmd.Cmd == ModBusCommand.ModBusCommandID.SCAN_MODBUS)
                            {
                                searchCmd = cmd;
                                cmds.Clear();
                                cmdsOutstanding.Clear();
                            }
                            else
                            {
                                // Freeing the slot lets a later timer tick for the same id queue
                                // again.
                                decCount(cmd.Cmd);
                            }
                        }
                    }
                    // Commands dequeued after endthread is set are dropped.
                    if (cmd != null && !endthread)
                    {
                        Trace.WriteLineIf(ModBusController.TraceWrite, "Got Cmd " + cmd.ToString());
                        DateTime tnow = System.DateTime.Now;
                        // If the last write or reply was at most 100 ms ago, wait 100 ms before
                        // sending.
                        if ((tnow - tprev).TotalMilliseconds <= 100)
                        {
                            try
                            {
                                Thread.Sleep(100);
                            }
                            catch (ArgumentOutOfRangeException ex)
                            {
                                Trace.WriteLine(ex, "error on");
                            }
                        }

                        switch (cmd.Cmd)
                        {
                            // The search runs on this thread and takes at least a second, plus up
                            // to four reply waits per port. Everything else that was queued was
                            // discarded when the scan was dequeued.
                            case ModBusCommand.ModBusCommandID.SCAN_MODBUS:
                                try
                                {
                                    searchModBus(cmd);
                                }
                                catch (Exception ex)
                                {
                                    Trace.WriteLine(ex, "SearchModBus");
                                }
                                break;
                            case ModBusCommand.ModBusCommandID.READ_DFB1:
                                // Channel 0 is polled only when a probe is set up and that channel
                                // is active; otherwise DFB1 is forced to NaN.
                                if (probe != null && probe.isActive(0))
                                {
                                    if (SimulateMode)
                                    {
                                        if (OnGotDFBRHHandler != null)
                                        {
                                            // In simulate mode the stored random value goes to the
                                            // temperature or RH probe event according to the
                                            // channel type, and no query is sent.
                                            if (probe.isTemperature(0)) { OnGotDFBTHandler(DFB1); }
                                            else { OnGotDFBRHHandler(DFB1); }
                                        }
                                        break;
                                    }
                                    // A channel with no reply for longer than the limit shows NaN,
                                    // but the query is still sent, so a module that answers again
                                    // restores the value.
                                    if ((tnow - lastDFB1Time).TotalSeconds > ControlRange.MAX_NO_RESPONSE_SECONDS)
                                    {
                                        DFB1 = Double.NaN;
                                    }
                                    if (probe != null && probe.isActive(0))
                                    {
                                        // Reads the probe-supplied register on the first DFB
                                        // address. handleModBusResponse decodes the reply only
                                        // when that register equals MODBUS_PROCESS_REGISTER.
                                        sendquery(Settings.Default.ModBusDFBAddress, READ_1, probe.ReadRegister(0));
                                    }
                                }
                                else
                                {
                                     DFB1 = Double.NaN;
                                }
                                break;
                            // Same handling as READ_DFB1, for channel 1 and the second DFB
                            // address.
                            case ModBusCommand.ModBusCommandID.READ_DFB2:
                                if (probe != null && probe.isActive(1))
                                {
                                    if (SimulateMode)
                                    {
                                        if (OnGotDFBRHHandler != null)
                                        {
                                            if (probe.isTemperature(1)) { OnGotDFBTHandler(DFB2); }
                                            else { OnGotDFBRHHandler(DFB2); }
                                        }
                                        break;
                                    }
                                    if ((tnow - lastDFB2Time).TotalSeconds > ControlRange.MAX_NO_RESPONSE_SECONDS)
                                    {
                                        DFB2 = Double.NaN;
                                    }
                                    if (probe != null && probe.isActive(1))
                                    {
                                        sendquery(Settings.Default.ModBusDFB2Address, READ_1, probe.ReadRegister(1));
                                    }
                                }
                                else
                                {
                                    DFB2 = Double.NaN;
                                }
                                break;
                            case ModBusCommand.ModBusCommandID.READ_RH:
                                if (SimulateMode)
                                {
                                    if (OnGotRHHandler != null && !endthread)
                                    {
                                        OnGotRHHandler(RH);
                                    }
                                    break;
                                }
                                // An RH timeout also drops the identity to UNIT_GEO2000_0, clears
                                // gotUnitIdentity and reports no key. The identity properties then
                                // turn false, and later polls use separate reads until an identity
                                // reply is decoded again.
                                if ((tnow - lastRHTime).TotalSeconds > ControlRange.MAX_NO_RESPONSE_SECONDS)
                                {
                                    RH = Double.NaN;
                                    gotUnitIdentity = false;
                                    UnitIdentity = UNIT_GEO2000_0;
                                    if (GotModbusKey != null) GotModbusKey(false);
                                }
                                // UNIT_WATLOW and UNIT_GEO2000_0 get separate RH and temperature
                                // reads. Any other identity gets one MODBUS_GETALL_REGISTER read,
                                // whose reply carries temperature, RH and two further words.
                                if (UnitIdentity == UNIT_WATLOW || UnitIdentity == UNIT_GEO2000_0)
                                {
                                    sendquery(Settings.Default.ModBusRHAddress, READ_1, (ushort)Settings.Default.ModBusRHGet);
                                    sendquery(Settings.Default.ModBusTAddress, READ_1, (ushort)Settings.Default.ModBusTGet);
                                }
                                else
                                {
                                    sendquery(Settings.Default.ModBusRHAddress, READ_1, MODBUS_GETALL_REGISTER);
                                }
                                break;
                            case ModBusCommand.ModBusCommandID.READ_TEMP:
                                if (SimulateMode)
                                {
                                    if (OnGotTHandler != null && !endthread)
                                    {
                                        OnGotTHandler(Temp);
                                    }
                                    break;
                                }
                                // Temperature and set temperature share lastTTime, because both
                                // are read from the T address.
                                if ((tnow - lastTTime).TotalSeconds > ControlRange.MAX_NO_RESPONSE_SECONDS)
                                {
                                    Temp = Double.NaN;
                                }
                                sendquery(Settings.Default.ModBusTAddress, READ_1, (ushort)Settings.Default.ModBusTGet);
                                break;
                            case ModBusCommand.ModBusCommandID.READ_STEMP:
                                if (SimulateMode)
                                {
                                    if (OnGotSTHandler != null && !endthread)
                                    {
                                        OnGotSTHandler(TempCurrSet);
                                    }
                                    break;
                                }
                                if ((tnow - lastTTime).TotalSeconds > ControlRange.MAX_NO_RESPONSE_SECONDS)
                                {
                                    TempCurrSet = Double.NaN;
                                }
                                sendquery(Settings.Default.ModBusTAddress, READ_1, (ushort)Settings.Default.ModBusTSet);
                                break;
                            // Set commands write the value straight away; the start methods store
                            // the new set point before writing.
                            case ModBusCommand.ModBusCommandID.SET_RH:
                                startHumidity(cmd.RH);
                                break;
                            case ModBusCommand.ModBusCommandID.SET_TEMP:
                                startTemperature(cmd.T);
                                break;
                            case ModBusCommand.ModBusCommandID.SHUTDOWN:
                                endthread = true;
                                break;
                            case ModBusCommand.ModBusCommandID.START:
                                startModBus();
                                break;
                            case ModBusCommand.ModBusCommandID.SETUP_DFB:
                                SetupDFB(cmd.Probe);
                                break;
                            // Skipped once an identity reply has been decoded, so repeated
                            // requests send nothing.
                            case ModBusCommand.ModBusCommandID.GET_KEY:
                                if (!gotUnitIdentity) GetKey();
                                break;
                            // The status, warm-up and desiccant commands go only to units whose
                            // identity differs from UNIT_WATLOW. Before any identity reply arrives
                            // they are skipped, because UnitIdentity starts as UNIT_WATLOW.
                            case ModBusCommand.ModBusCommandID.GET_UNIT_STATUS:
                                if (UnitIdentity != UNIT_WATLOW)
                                {
                                    GetUnitStatus();
                                }
                                break;
                            case ModBusCommand.ModBusCommandID.SET_OVERRIDE_WARMUP:
                                if (UnitIdentity != UNIT_WATLOW)
                                {
                                    setWarmupStatus(cmd.UnitStatus);
                                }
                                break;
                            case ModBusCommand.ModBusCommandID.SET_DESICCANT_1:
                                if (UnitIdentity != UNIT_WATLOW)
                                {
                                    SetDesiccant1();
                                }
                                break;
                            case ModBusCommand.ModBusCommandID.SET_DESICCANT_2:
                                if (UnitIdentity != UNIT_WATLOW)
                                {
                                    SetDesiccant2();
                                }
                                break;
                            case ModBusCommand.ModBusCommandID.SET_DESICCANT_3:
                                if (UnitIdentity != UNIT_WATLOW)
                                {
                                    SetDesiccant3();
                                }
                                break;
                            case ModBusCommand.ModBusCommandID.SET_DESICCANT_4:
                                if (UnitIdentity != UNIT_WATLOW)
                                {
                                    SetDesiccant4();
                                }
                                break;
                            case ModBusCommand.ModBusCommandID.GET_DES_STATUS:
                                if (UnitIdentity != UNIT_WATLOW)
                                {
                                    GetDesiccantStatus();
                                }
                                break;
                            case ModBusCommand.ModBusCommandID.SET_AMBIENT_RH:
                                startAmbientHumidity(cmd.AmbientRH);
                                break;
                            case ModBusCommand.ModBusCommandID.SET_AMBIENT_TEMP:
                                startAmbientTemperature(cmd.AmbientT);
                                break;
                        }
                    }
                }
                while (cmd != null && !endthread);
            }
            // The timers are disposed only after the loop ends, so a callback running at that
            // moment may still queue a command.
            warmupTimer.Dispose();
            desicStatus.Dispose();
            dfb1Timer.Dispose();
            dfb2Timer.Dispose();
            tTimer.Dispose();
            stTimer.Dispose();
            rhTimer.Dispose();
        }

        /// <summary>
        /// Each SetDesiccant method writes its fixed selection, 1 to 4, to MODBUS_DES_IN_USE at the
        /// RH address.
        /// </summary>
        private void SetDesiccant1()
        {
           short setting = 0x0001;
            sendsetting((byte)Settings.Default.ModBusRHAddress, WRITE_SINGLE, MODBUS_DES_IN_USE, setting);
        }
        private void SetDesiccant2()
        {
            short setting = 0x0002;
            sendsetting((byte)Settings.Default.ModBusRHAddress, WRITE_SINGLE, MODBUS_DES_IN_USE, setting);
        }
        private void SetDesiccant3()
        {
            short setting = 0x0003;
            sendsetting((byte)Settings.Default.ModBusRHAddress, WRITE_SINGLE, MODBUS_DES_IN_USE, setting);
        }
        private void SetDesiccant4()
        {
            short setting = 0x0004;
            sendsetting((byte)Settings.Default.ModBusRHAddress, WRITE_SINGLE, MODBUS_DES_IN_USE, setting);
        }

        /// <summary>
        /// Applies fixed settings of 9600 baud, 8 data bits, no parity, one stop bit and no
        /// handshake. Returns false without touching the port for a null or empty name. Exceptions
        /// from SerialPort.Open reach the caller.
        /// </summary>
        bool Open(ref SerialPort sp, string portname)
        {
            if (portname == null || portname.Length == 0 || sp == null) return false;
            sp.PortName = portname;
            sp.BaudRate = 9600;
            sp.DataBits = 8;
            sp.Parity = Parity.None;
            sp.StopBits = StopBits.One;
            sp.Handshake = Handshake.None;
            sp.Open();
            return true;
        }

        /// <summary>
        /// Only queues the scan. The result arrives later through SearchCompleteHandler, raised on
        /// the worker thread.
        /// </summary>
        internal void StartModBusSearch(byte ModbusRHAddress, byte ModbusTAddress, byte ModbusDFBAddress1, byte ModbusDFBAddress2)
        {
            sendCmd(ModBusCommand.ModBusScan(ModbusRHAddress, ModbusTAddress, ModbusDFBAddress1, ModbusDFBAddress2));
        }

        /// <summary>
        /// Timer callback that reads searchCmd under the queue lock, so nothing is queued while a
        /// search runs. RH is polled whatever the unit identity.
        /// </summary>
        void getHumidity(object state)
        {
            bool notSearching;
            lock (cmds)
            {
                notSearching = searchCmd == null;
            }
            if (notSearching) sendCmd(ModBusCommand.GetHumidity());
        }

        /// <summary>
        /// Temperature, set temperature and both probe channels are polled separately only for
        /// UNIT_WATLOW; other identities get their values through the READ_RH command.
        /// </summary>
        void getTemperature(object state)
        {
            bool notSearching;
            lock (cmds)
            {
                notSearching = searchCmd == null;
            }
            if (notSearching && UnitIdentity == UNIT_WATLOW) sendCmd(ModBusCommand.GetTemperature());
        }

        void getSetTemp(object state)
        {
            bool notSearching;
            lock (cmds)
            {
                notSearching = searchCmd == null;
            }
            if (notSearching && UnitIdentity == UNIT_WATLOW) sendCmd(ModBusCommand.GetSetTemp());
        }

        /// <summary>
        /// Warm-up and desiccant status are polled every five seconds, only for identities other
        /// than UNIT_WATLOW.
        /// </summary>
        void getWarmupStatus(object state)
        {
            bool notSearching;
            lock (cmds)
            {
                notSearching = searchCmd == null;
            }
            if (notSearching && UnitIdentity != UNIT_WATLOW) sendCmd(ModBusCommand.GetUnitStatus());
        }

        void getDesiccantStatus(object state)
        {
            bool notSearching;
            lock (cmds)
            {
                notSearching = searchCmd == null;
            }
            if (notSearching && UnitIdentity != UNIT_WATLOW) sendCmd(ModBusCommand.GetDesiccantStatus());
        }

        void getDFB1(object state)
        {
            bool notSearching;
            lock (cmds)
            {
                notSearching = searchCmd == null;
            }
            if (notSearching && UnitIdentity == UNIT_WATLOW) sendCmd(ModBusCommand.GetDFB1());
        }

        void getDFB2(object state)
        {
            bool notSearching;
            lock (cmds)
            {
                notSearching = searchCmd == null;
            }
            if (notSearching && UnitIdentity == UNIT_WATLOW) sendCmd(ModBusCommand.GetDFB2());
        }

        /// <summary>
        /// Non-null from the moment a scan is dequeued until searchModBus finishes. While it is
        /// set, handleModBusResponse matches replies against its addresses instead of the saved
        /// settings.
        /// </summary>
        internal ModBusCommand searchCmd { get; set; }

        /// <summary>
        /// Probes every serial port the system reports: it opens each one, reads the identity
        /// register at the T, RH and both DFB addresses, and closes it again. Replies go through
        /// the normal receive path, which fills addressPortMap and saves newly matched addresses.
        /// The first port taken from the map is passed to SearchCompleteHandler (null if none
        /// answered), and the return value says whether any port answered.
        /// </summary>
        private bool searchModBus(ModBusCommand cmd)
        {
            string gotmodbus = null;
            lock (this)
            {
                addressPortMap.Clear();
            }

            try
            {
                // Waits one second, then drops anything buffered and closes the port, so that each
                // candidate can be opened under its own name.
                Thread.Sleep(1000);
                if (sp1.IsOpen)
                {
                    sp1.DiscardInBuffer();  // just discard what was received at start
                    sp1.Close();
                }
            }
            catch (UnauthorizedAccessException ex)
            {
                Trace.WriteLine("Port Close " + ex.Message);
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Port Close " + ex.Message);
            }

            // The found flags are cleared so that they reflect only this scan's replies.
            string[] ports = System.IO.Ports.SerialPort.GetPortNames();
            foundDFB1 = false;
            foundDFB2 = false;
            foundRH = false;
            foundT = false;

            // Clears any leftover reply signal so that the first query of the scan waits for its
            // own reply.
            evdata.Reset();
            foreach (string portname in ports)
            {
                bool failed = true;
                string activity = "Cannot search " + portname;
                try
                {
                    Open(ref sp1, portname);

                    // sendquery returns false only when nothing was written (address 0, closed
                    // port, shutdown or a caught write error), and then an extra second passes. A
                    // query whose reply times out still returns true after its 500 ms wait.
                    if (!sendquery(cmd.ModbusTAddress, READ_1, MODBUS_ID_REGISTER))
                    {
                        Thread.Sleep(1000);
                    }
                    if (!sendquery(cmd.ModbusRHAddress, READ_1, MODBUS_ID_REGISTER))
                    {
                        Thread.Sleep(1000);
                    }
                    if (!sendquery(cmd.ModbusDFBAddress1, READ_1, MODBUS_ID_REGISTER))
                    {
                        Thread.Sleep(1000);
                    }
                    if (!sendquery(cmd.ModbusDFBAddress2, READ_1, MODBUS_ID_REGISTER))
                    {
                        Thread.Sleep(1000);
                    }
                    // A short pause lets a late reply arrive and be decoded before the buffer is
                    // discarded and the port closed.
                    Thread.Sleep(250);
                    sp1.DiscardInBuffer();  // just discard what was received at start
                    sp1.Close();
                    failed = false;
                    // The finally block still runs, but failed is now false, so this port is not
                    // logged.
                    continue;
                }
                catch (UnauthorizedAccessException ex)
                {
                    Trace.WriteLine(ex, "error on " + portname);
                }
                catch (InvalidOperationException ex)
                {
                    Trace.WriteLine(ex, "error on " + portname);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex, "error on " + portname);
                }
                finally
                {
                    // Any exception leaves failed true, so "Cannot search" is logged for the port
                    // and the loop moves on to the next one.
                    if (failed)
                    {
                        K200DFBForm.MainForm.putActivityLog(activity);
                    }
                }
            }
            lock (this)
            {
                // Takes the first port met while enumerating the map. The framework does not
                // define the enumeration order of a Dictionary.
                if (addressPortMap.Count > 0)
                {
                    foreach (String port in addressPortMap.Values)
                    {
                        if (gotmodbus == null)
                        {
                            gotmodbus = port;
                        }
                        else
                        {
                            gotmodbus.Equals(port);
                        }
                    }
                }
            }
            // Raised even when nothing was found, with null as the port name.
            if (SearchCompleteHandler != null)
            {
                SearchCompleteHandler(gotmodbus);
            }
            // Clearing searchCmd lets the timer callbacks queue polls again.
            searchCmd = null;
            return (gotmodbus != null);
        }

        /// <summary>
        /// Builds an 8-byte read request: address, function code, register high and low bytes, a
        /// fixed quantity of 2, then the CRC low byte first. For example, address 1 with READ_1 and
        /// register 100 gives 01 03 00 64 00 02 followed by the two CRC bytes. Only the low 8 bits
        /// of address are sent.
        /// </summary>
        private bool sendquery(int address, byte cmdid, ushort register)
        {
            byte[] cmd = new byte[8];
            int i = 0;

            cmd[i++] = (byte)address;
            cmd[i++] = cmdid;
            cmd[i++] = (byte)((register) >> 8);
            cmd[i++] = (byte)((register) & 0xFF);
            cmd[i++] = 0;
            cmd[i++] = 2;
            // crc is lsb,msb
            ushort crc = ModBusDataManager.calc_crc(cmd,i);
            cmd[i++] = (byte)(crc & 0xFF);
            cmd[i++] = (byte)((crc >> 8) & 0xFF);
            return modbusQuery(cmd, i, register);
         }

        /// <summary>
        /// Builds a write-single-register frame with the same layout, sending the 16-bit setting
        /// high byte first; 2550 goes out as 09 F6. The register is passed on so that the reply can
        /// be matched to it.
        /// </summary>
        private bool sendsetting(byte address, byte cmdid, ushort register, short setting)
        {
            byte[] cmd = new byte[8];
            int i=0;
            
            cmd[i++] = address; // required address of the unit
            cmd[i++] = cmdid;  // function code for write single registers
            cmd[i++] = (byte)((register) >> 8);
            cmd[i++] = (byte)((register) & 0xFF);
            cmd[i++] = (byte)((setting) >> 8);
            cmd[i++] = (byte)((setting) & 0xFF);
            ushort crc = ModBusDataManager.calc_crc(cmd, 6);
            cmd[i++] = (byte)(crc & 0xFF);  // crc lsb
            cmd[i++] = (byte)((crc >> 8) & 0xFF); // crc msb

            return modbusQuery(cmd, i, register);
        }

        // Modbus master query to Watlow
        /// <param name="buffer">command packet contents</param>
        /// <param name="length">command packet length</param>
        /// <param name="register">register type of command</param>
        private bool modbusQuery(byte[] buffer, int length, ushort register)
        {
            string[] ports = new string[0];
            bool gotkey = false;

            if (buffer[0] == 0 || endthread) return false;  // id = 0 means nobody

            // find ports associated with this Modbus address
            lock (this)
            {
                // An address that has answered before is routed to the port that answered it;
                // otherwise the open port is tried, or none when sp1 is closed.
                if (addressPortMap.ContainsKey(buffer[0]))
                {
                    ports = new string[] { addressPortMap[buffer[0]] }; // known port adresses
                    gotkey = true;
                }
            }
            if (!gotkey)
            {
                ports = new string[1];
                ports[0] = (sp1.IsOpen) ? sp1.PortName : null; // try all open ports
            }

            for (int i = 0; i < ports.Length; ++i)
            {
                string portname = ports[i];
                // Only sp1 can carry traffic, so a mapped port name other than sp1's current name
                // sends nothing and the method returns false.
                if (portname != null && portname.Equals(sp1.PortName))
                {
                    SerialPort serialPort = sp1;
                    DateTime tnow = DateTime.Now;

                    if (serialPort.IsOpen)
                    {
                        byte[] rxcmd;
                        // The buffer is reset under the receive lock before writing, so the reply
                        // handler starts at index 0 and knows which register and frame it is
                        // answering.
                        lock (portData)
                        {
                            if(portData.index > 0) Trace.WriteLineIf(ModBusController.TraceWrite, serialPort.PortName + " dumping " + tnow.ToString("hh:mm:ss.fff") + " " + toHex(portData.buffer, portData.index + 1));
                            portData.Reset();
                            portData.Register = register;
                            portData.SentPacket = buffer;
                        }
                        if (serialPort.BytesToRead > 0)
                        {
                            rxcmd = new byte[serialPort.BytesToRead]; // something is wacky in buffer - toss it out
                            serialPort.Read(rxcmd, 0, rxcmd.Length);
                        }
                        bool fail = true;
                        try
                        {
                            // tprev and writeActive are set before Write, so even a very fast
                            // reply is accepted by the receive handler.
                            tprev = System.DateTime.Now;
                            writeActive = true;
                            Trace.WriteLineIf(ModBusController.TraceWrite, serialPort.PortName + " Write " + tnow.ToString("hh:mm:ss.fff", CultureInfo.CurrentCulture) + " " + toHex(buffer, length));
                            serialPort.Write(buffer, 0, length); // write need nonblocking
                            // A timeout is logged with the unit address but still counts as
                            // success.
                            if (!evdata.WaitOne(MODBUS_TIMEOUT, true))
                            {
                                Trace.WriteLine(serialPort.PortName + " Timeout " + tnow.ToString("hh:mm:ss.fff", CultureInfo.CurrentCulture));
                                K200DFBForm.MainForm.putActivityLog("ModbusTimeout " + buffer[0].ToString(System.Globalization.CultureInfo.CurrentCulture));
                            }
                            fail = false;
                        }
                        catch (System.ArgumentNullException)
                        {
                        }
                        catch (System.ArgumentOutOfRangeException)
                        {
                        }
                        catch (System.ArgumentException)
                        {
                        }
                        catch (System.ObjectDisposedException)
                        {
                        }
                        catch (System.Threading.AbandonedMutexException)
                        {
                        }
                        catch (System.InvalidOperationException)
                        {
                        }
                        catch (System.TimeoutException)
                        {
                        }
                        finally
                        {
                            // Only the listed exception types are caught. Each one leaves fail
                            // true, which logs the failure and makes the method return false.
                            if (fail)
                            {
                                System.Diagnostics.Trace.WriteLine("error on Write");
                                K200DFBForm.MainForm.putActivityLog("Modbus Exception");
                            }
                        }
                        return !fail;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Writes two uppercase hex digits per byte with no separators, stopping at length or at
        /// the end of the array; {0x01, 0xAB} gives 01AB.
        /// </summary>
        private static string toHex(byte[] buffer, int length)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < length && i < buffer.Length; ++i)
            {
                sb.AppendFormat(buffer[i].ToString("X2"));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Decodes one validated reply using the register of the request it answers. The sender
        /// address picks the role, checked in the order RH, T, DFB1, DFB2, so when two roles share
        /// an address only the first matching branch runs. A matching address that differs from the
        /// saved one is written to settings.
        /// </summary>
        private void handleModBusResponse(byte[] response, ushort register)
        {
            if (response == null || response.Length == 0 || endthread) return;

            byte modbusRHAddress = (byte)Settings.Default.ModBusRHAddress;
            byte modbusTAddress = (byte)Settings.Default.ModBusTAddress;
            byte modbusDFBAddress1 = (byte)Settings.Default.ModBusDFBAddress;
            byte modbusDFBAddress2 = (byte)Settings.Default.ModBusDFB2Address;

            bool handleProbe = false;
            int chnl = 0;
            // During a search the scan command supplies the addresses, which is how newly found
            // addresses reach the settings.
            if (searchCmd != null)
            {
                modbusDFBAddress1 = searchCmd.ModbusDFBAddress1;
                modbusDFBAddress2 = searchCmd.ModbusDFBAddress2;
                modbusTAddress = searchCmd.ModbusTAddress;
                modbusRHAddress = searchCmd.ModbusRHAddress;
            }

            DateTime tnow = System.DateTime.Now;
            // we got a response
            if (response[0] == modbusRHAddress && modbusRHAddress != 0)
            {
                foundRH = true;
                if (modbusRHAddress != Settings.Default.ModBusRHAddress)
                {
                    Settings.Default.ModBusRHAddress = modbusRHAddress;
                    Settings.Default.Save();
                }
                // Replies shorter than five bytes (address, function, byte count and one register)
                // only set the found flag and save the address.
                if (response.Length >= 5)
                {
                    switch (response[1])
                    {
                        case READ_1:
                            lastRHTime = tnow;
                            // Register values are signed tenths. Raw 0x01C8 (456) gives 45.6, and
                            // 0xFFF6 (-10 as a short) gives -1.0.
                            if (register == Settings.Default.ModBusRHGet && response[2] >= 2)
                            {
                                short hval = (short)((response[3] << 8) | response[4]);
                                RH = hval * .1;
                                if (OnGotRHHandler != null && !endthread)
                                {
                                    OnGotRHHandler(RH);
                                }
                            }
                            else if (register == MODBUS_ID_REGISTER)
                            {
                                // Any identity other than UNIT_WATLOW is reported as having the
                                // key.
                                ushort ident = (ushort)((response[3] << 8) | response[4]);
                                gotUnitIdentity = true;
                                UnitIdentity = ident;

                                  if (GotModbusKey != null && !endthread)
                                {
                                    GotModbusKey(ident != UNIT_WATLOW);
                                }
                              }
                            else if (register == MODBUS_GETALL_REGISTER && !endthread &&  response.Length >= 10)
                            {
                                short tval = (short)((response[3] << 8) | response[4]);
                                short rhval = (short)((response[5] << 8) | response[6]);  
                                short dfb2 = (short)((response[7] << 8) | response[8]);
                                short dfb1 = (short)((response[9] << 8) | response[10]);    
                                lastRHTime = tnow;
                                lastTTime = tnow;
                                lastDFB1Time = tnow;
                                lastDFB2Time = tnow;
                                if (OnGotRHHandler != null)
                                {
                                    RH = rhval * .1;
                                    OnGotRHHandler(RH);
                                }
                                if (OnGotTHandler != null)
                                {
                                    Temp = tval * .1;
                                    OnGotTHandler(Temp);
                                }

                                if (OnGotAmbientTHandler != null)
                                {
                                    AmbientTemp = dfb2 / 100.0;  
                                    OnGotAmbientTHandler(AmbientTemp);
                                }
                                if (OnGotAmbientRHHandler != null)
                                {
                                    AmbientRH = dfb1 / 100.0;
                                    OnGotAmbientRHHandler(AmbientRH);
                                }


                                if (OnGotSTHandler != null)
                                {
                                    TempCurrSet = tval * .1;
                                    OnGotSTHandler(TempCurrSet);
                                }
                                // Probe values need both DFB handlers subscribed. The third word
                                // uses channel 1's scaling and the fourth uses channel 0's.
                                if (OnGotDFBRHHandler != null && OnGotDFBTHandler != null)
                                {
                                    DFB2 = probe.Decimal(1) * dfb2;
                                    DFB2 += probe.PhysicalMinimum(1);
                                    DFB1 = probe.Decimal(0) * dfb1;
                                    DFB1 += probe.PhysicalMinimum(0);
                                    // xlate values

                                    OnGotDFBTHandler(DFB2);
                                    OnGotDFBRHHandler(DFB1);
 
                                 }
                             }
                            else if (register == MODBUS_UNIT_STATUS)
                            {
                                if (OnGotUnitStatus != null)
                                {
                                    // The status word is passed on as a signed 16-bit value.
                                    short temp1 = (short)((response[3] << 8) | response[4]);
                                    OnGotUnitStatus(temp1);
                                }
                              }
                            else if (register == MODBUS_DES_STATUS)
                            {
                                if (OnGotDESStatus != null)
                                {
                                    byte temp = (byte)((response[3] << 8) | response[4]);
                                    OnGotDESStatus(temp);
                                }

                                Console.WriteLine("HIT STATUSsendquery(Properties.Settings.Default.ModBusRHAddress, READ_1, MODBUS_DES_IN_USE);");
                            }
                            break;
                    }
                }
            }
            else if (response[0] == modbusTAddress && modbusTAddress != 0)
            {
                // Decodes like the RH branch for the temperature register, the identity register
                // and the two status registers; this branch has no GETALL handling.
                foundT = true;
                if (modbusTAddress != Settings.Default.ModBusTAddress)
                {
                    Settings.Default.ModBusTAddress = modbusTAddress;
                    Settings.Default.Save();
                }

                if (response.Length >= 5 )
                {
                    switch (response[1])
                    {
                        case READ_1:
                            lastTTime = tnow;
                            if (register == Settings.Default.ModBusTGet && response[2] >= 2)
                            {
                                short hval = (short)((response[3] << 8) | response[4]);
                                Temp = hval * .1;
                                if (OnGotTHandler != null && !endthread)
                                {
                                    OnGotTHandler(Temp);
                                }
                            }
                            else if (register == MODBUS_ID_REGISTER)
                            {
                                ushort ident = (ushort)((response[3] << 8) | response[4]);
                                UnitIdentity = ident;
                                gotUnitIdentity = true;
                                if (GotModbusKey != null && !endthread)
                                {
                                    GotModbusKey(ident != UNIT_WATLOW);
                                }
                            }
                            else if (register == MODBUS_UNIT_STATUS)
                            {
                                if (OnGotUnitStatus != null)
                                {
                                    short temp1 = (short)((response[3] << 8) | response[4]);
                                    OnGotUnitStatus(temp1);
                                }
                            }
                            else if (register == MODBUS_DES_STATUS)
                            {
                                if (OnGotDESStatus != null)
                                {
                                    byte temp = (byte)((response[3] << 8) | response[4]);
                                    OnGotDESStatus(temp);
                                }
                            }
                            break;
                    }
                }
            }
            else if (response[0] == modbusDFBAddress1 && modbusDFBAddress1 != 0)
            {
                // A probe address only marks the channel, and decoding follows once the length is
                // checked. lastDFB1Time is refreshed for any reply from this address, whatever its
                // function code.
                foundDFB1 = true;
                handleProbe = true;
                chnl = 0;
                lastDFB1Time = tnow;
                if (modbusDFBAddress1 != Settings.Default.ModBusDFBAddress)
                {
                    Settings.Default.ModBusDFBAddress = modbusDFBAddress1;
                    Settings.Default.Save();
                }
            }
            else if (response[0] == modbusDFBAddress2 && modbusDFBAddress2 != 0)
            {
                foundDFB2 = true;
                handleProbe = true;
                chnl = 1;
                lastDFB2Time = tnow;
                if (modbusDFBAddress2 != Settings.Default.ModBusDFB2Address)
                {
                    Settings.Default.ModBusDFB2Address = modbusDFBAddress2;
                    Settings.Default.Save();
                }
            }
            // The process value is Decimal(chnl) times the raw word plus PhysicalMinimum(chnl).
            // For example, a factor of 0.1, raw 250 and a minimum of -20 give 5.0. Channel 0 feeds
            // DFB1 and the RH probe event, and channel 1 feeds DFB2 and the temperature probe
            // event.
            if (handleProbe && response.Length >= 5 )
            {
                switch (response[1])
                {
                    case READ_1:
                        if (register == MODBUS_PROCESS_REGISTER)
                        {
                            short dval = (short)((response[3] << 8) | response[4]);
                            if (probe != null && probe.isActive(chnl))
                            {
                                double val = probe.Decimal(chnl)*dval;
                                val += probe.PhysicalMinimum(chnl);
                                if (chnl == 0) // zero is the master and is RH sensor
                                {
                                    DFB1 = val;
                                    OnGotDFBRHHandler(val);
                                }
                                else
                                {
                                    DFB2 = val;
                                    OnGotDFBTHandler(val);
                                }
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Runs on the SerialPort event thread. Any exception from reading or decoding is traced
        /// and logged here instead of leaving the handler.
        /// </summary>
        private void sp1_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            bool fail = true;
            try
            {
                SerialPort serialPort = sender as SerialPort;
                if(serialPort != null && serialPort.IsOpen)
                {
                    handleModbusRx(serialPort, ref portData);
                }
                fail = false;
            }
            catch (System.UnauthorizedAccessException ex)
            {
                Trace.WriteLine(ex, "SP1 Receive");
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex, "SP1 Receive");
            }
            finally
            {
                if (fail)
                {
                    K200DFBForm.MainForm.putActivityLog("Modbus Exception");
                }
            }

        }

        /// <summary>
        /// Appends the available bytes to the shared buffer and decides from the function code
        /// whether a full frame has arrived. A read needs its byte count plus 5 bytes (address,
        /// function, count and the CRC pair), so a two-register read with a count of 4 completes at
        /// 9 bytes. A completed frame goes to makePacket, is decoded if accepted, and evdata then
        /// releases modbusQuery.
        /// </summary>
        private void handleModbusRx(SerialPort serialPort, ref ModBusDataManager portDataRef)
        { 
            bool frameComplete = false;
            DateTime tnow = System.DateTime.Now;

            lock (portDataRef)
            {
                try
                {
                    int bytestoread = serialPort.BytesToRead;
                    // Reads at most the space left in the buffer; any extra bytes stay in the port
                    // for the next event.
                    if (bytestoread > (portDataRef.buffer.Length - portDataRef.index))
                    {
                        bytestoread = (portDataRef.buffer.Length - portDataRef.index);
                    }
                    int count = serialPort.Read(portDataRef.buffer, portDataRef.index, bytestoread);
                    // Bytes that arrive with no request outstanding, or after shutdown, are thrown
                    // away together with anything already buffered.
                    if (!writeActive || endthread)
                    {
                        portDataRef.Reset();
                        return;
                    }

                    if (Verbosity)
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.Append(tnow.ToString("hh:mm:ss.fff"));
                        sb.Append(' ');
                        for (int i = 0; i < count; ++i)
                        {
                            sb.Append(portData.buffer[portData.index + i].ToString("X2"));
                        }
                        Trace.WriteLine(sb.ToString());
                    }

                    if (count > 0) portDataRef.index += count;
                    if (portDataRef.index >= 2) // enough to look at function code
                    {
                        byte cmdid = portDataRef.buffer[1];
                        byte numbytes = portData.buffer[2];
                        // An exception reply, with the high bit of the function code set, is only
                        // traced. The frame is never marked complete, so the waiting query ends by
                        // timeout.
                        if ((cmdid & 0x80) != 0)
                        {
                            System.Diagnostics.Trace.WriteLine("ModBusError");
                        }
                        else if (cmdid == READ_1 || cmdid == READ_2)
                        {
                            if (portDataRef.index >= (numbytes + 5)) frameComplete = true;
                        }
                        else if (cmdid == WRITE_SINGLE)
                        {
                            if (portDataRef.index >= WRITE_SINGLE_RESPONSE_SIZE) frameComplete = true;
                        }
                        else if (cmdid == WRITE_MULTI)
                        {
                            if (portDataRef.index >= WRITE_MULTI_RESPONSE_SIZE) frameComplete = true;
                        }
                        else if (cmdid == DEVICE_ID)
                        {
                            // DEVICE_ID replies are treated as complete at
                            // WRITE_MULTI_RESPONSE_SIZE bytes.
                            if (portDataRef.index >= WRITE_MULTI_RESPONSE_SIZE) frameComplete = true;
                        }
                        else
                        {
                            // Any other function code discards the buffer, so later bytes start a
                            // fresh frame.
                            K200DFBForm.MainForm.putActivityLog("Unknown message code");
                            portDataRef.Reset();
                        }
                    }
                }
                catch (System.UnauthorizedAccessException ex)
                {
                    Trace.WriteLine("Handle Modbus " + ex.Message);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("Handle Modbus " + ex.Message);
                }
                finally
                {
                    // Completion runs in finally, still under the buffer lock, so it also happens
                    // when the try block threw after enough bytes had been counted.
                    if (frameComplete && !endthread)
                    {
                        if (writeActive)
                        {
                            // A packet that makePacket rejects clears writeActive and is logged as
                            // an invalid CRC with its length and addresses. evdata is still set
                            // below, so the query returns without a decoded reply.
                            if (!portDataRef.makePacket())
                            {
                                writeActive = false;
                                String activity = String.Format("{3:s} Invalid CRC Len{0:d} Sent{1:x} Got{2:x}",new object[] {portDataRef.Packet.Length, portDataRef.SentPacket[0], portDataRef.Packet[0],tnow.ToString("hh:mm:ss:fff", CultureInfo.CurrentCulture)});
                                K200DFBForm.MainForm.putActivityLog(activity);
                                Trace.WriteLine(activity);
                            }
                            else
                            {
                                Trace.WriteLineIf(ModBusController.TraceWrite, tnow.ToString("hh:mm:ss:fff", CultureInfo.CurrentCulture) + " Valid packet " + portDataRef.Packet.Length + " Register " + portDataRef.Register);

                                // Frames the buffer flags as isEcho are dropped unless isAllowEcho
                                // is set.
                                if (!portDataRef.isEcho || portDataRef.isAllowEcho)
                                {
                                    byte address = portDataRef.Packet[0];
                                    // we got a good response
                                    handleModBusResponse(portDataRef.Packet, portDataRef.Register);
                                    lock (this)
                                    {
                                        // Only the first port that answers an address is kept;
                                        // replies from other ports do not overwrite it.
                                        if (!addressPortMap.ContainsKey(address))
                                        {
                                            addressPortMap.Add(address, serialPort.PortName);
                                        }
                                    }
                                }

                            }
                            // tprev and evdata are updated on both the valid and the rejected
                            // path, so the worker's spacing counts from the reply.
                            tprev = tnow;
                            evdata.Set();
                        }
                        // With writeActive cleared, any further bytes for this request are
                        // discarded until the next write.
                        writeActive = false;
                    }
                }
            }
        }

        //////////////// commands sent to watlow board

        internal void start(DFBProbe dfb_probe)
        {
            // Queues opening the configured port and then the probe setup. The worker runs them in
            // that order, so the setup writes go out on the freshly opened port.
            sendCmd(ModBusCommand.Start());
            sendCmd(ModBusCommand.SetupDFB(dfb_probe));
        }
        /// <summary>
        /// Queues GET_KEY; the identity reply is reported through GotModbusKey.
        /// </summary>
        internal void RequestKey()
        {
            sendCmd(ModBusCommand.GetKey());
        }
        /// <summary>
        /// Reopens sp1 on the saved Port1Name after clearing the unit identity and reporting no
        /// key. On success it queues GET_KEY so that the identity is read again. Open errors are
        /// logged with the port name and are not retried.
        /// </summary>
        private void startModBus()
        {
            try
            {
                if (sp1.IsOpen) sp1.Close();
                gotUnitIdentity = false;
                if (GotModbusKey != null) GotModbusKey(false);
                if (Open(ref sp1, Properties.Settings.Default.Port1Name))
                {
                    K200DFBForm.MainForm.putActivityLog("Opened modbus port  " + sp1.PortName);
                    RequestKey();
                }

            }
            catch (System.UnauthorizedAccessException ex)
            {
                K200DFBForm.MainForm.putActivityLog("Error Opening " + sp1.PortName + "[" + ex.Message + "]");
            }
            catch (System.InvalidOperationException ex)
            {
                K200DFBForm.MainForm.putActivityLog("Error Opening " + sp1.PortName + "[" + ex.Message + "]");
            }
            catch (Exception ex)
            {
                K200DFBForm.MainForm.putActivityLog("Error Opening " + sp1.PortName + "[" + ex.Message + "]");
            }
        }



        /// <summary>
        /// Returns whether either value differs from the stored set points. The worker stores them
        /// only when it processes the commands, so two quick calls with the same values both return
        /// true. Temperature is queued before RH.
        /// </summary>
        internal bool setBoth(double T, double RH)
        {
            bool notDone = (T != this.TempSetPoint || RH != this.RHSetPoint);
            sendCmd(ModBusCommand.SetTemperature(T));
            sendCmd(ModBusCommand.SetHumidity(RH));
            return notDone;
        }

        /// <summary>
        /// Same comparison and queuing for the ambient set points; the worker stores them when it
        /// writes each value.
        /// </summary>
        internal bool setBothAmbientConditions(double ambientT, double ambientRH)
        {
            bool notDone = (ambientT != this.AmbientTempSetPoint || ambientRH != this.AmbientRHSetPoint);
            sendCmd(ModBusCommand.SetAmbientTemperature(ambientT));
            sendCmd(ModBusCommand.SetAmbientHumidity(ambientRH));
            return notDone;
        }

        /// <summary>
        /// Returns true when T differs from the last set point the worker has processed.
        /// </summary>
        internal bool setTemperature(double T)
        {
            bool notDone = (T != this.TempSetPoint);
            sendCmd(ModBusCommand.SetTemperature(T));
            return notDone;
        }

        internal bool setHumidity(double RH)
        {
            bool notDone = (RH != this.RHSetPoint);
            sendCmd(ModBusCommand.SetHumidity(RH));
            return notDone;
        }

        /// <summary>
        /// Queues a write of flag to MODBUS_UNIT_STATUS at the RH address, which the worker skips
        /// while the identity is UNIT_WATLOW.
        /// </summary>
        internal void setOverrideWarming(short flag)
        {
            sendCmd(ModBusCommand.SetWarmupStats(flag));
        }

        /// <summary>
        /// Each desiccant setter queues a command that the worker turns into a write of its fixed
        /// selection number to MODBUS_DES_IN_USE.
        /// </summary>
        internal void setDesiccant_1(short flag)
        {
            sendCmd(ModBusCommand.SetDesiccant_1(flag));
        }

        internal void setDesiccant_2(short flag)
        {
            sendCmd(ModBusCommand.SetDesiccant_2(flag));
        }

        internal void setDesiccant_3(short flag)
        {
            sendCmd(ModBusCommand.SetDesiccant_3(flag));
        }

        internal void setDesiccant_4(short flag)
        {
            sendCmd(ModBusCommand.SetDesiccant_4(flag));
        }

        /// <summary>
        /// Queues an immediate DES status read in addition to the five-second timer poll.
        /// </summary>
        internal void getDesiccantStatus()
        {
            sendCmd(ModBusCommand.GetDesiccantStatus());
        }
        /// <summary>
        /// Records the set point, then writes it in hundredths, truncated toward zero: 25.5 becomes
        /// 2550 and 25.567 becomes 2556. The scaled value has to fit a short, so only set points
        /// from -327.68 to 327.67 can be represented.
        /// </summary>
        private void startTemperature(double T)
        {
            TempSetPoint = T;
            haveSetPoints = true;
            short value = (short)(T * 100);
            sendsetting((byte)Settings.Default.ModBusTAddress, WRITE_SINGLE, (ushort)Settings.Default.ModBusTSet, value);
        }
        /// <summary>
        /// Same scaling, written to the ModBusRHSet register at the RH address.
        /// </summary>
        private void startHumidity(double RH)
        {
            RHSetPoint = RH;
            haveSetPoints = true;
            short value = (short)(RH * 100);
            sendsetting((byte)Settings.Default.ModBusRHAddress, WRITE_SINGLE, (ushort)Settings.Default.ModBusRHSet, value);

        }
        /// <summary>
        /// Ambient set points go to their own addresses and registers from settings, with the same
        /// hundredths scaling, and each write is traced.
        /// </summary>
        private void startAmbientTemperature(double T)
        {
            AmbientTempSetPoint = T;
            haveAmbientSetPoints = true;
            short value = (short)(T * 100);
            sendsetting((byte)Settings.Default.ModBusAmbientTAddress, WRITE_SINGLE, (ushort)Settings.Default.ModBusAmbientTSet, value);
            Trace.WriteLine("DATA AMBIENT T: " + (byte)Settings.Default.ModBusAmbientTAddress + " " + WRITE_SINGLE + " " + (ushort)Settings.Default.ModBusAmbientTSet + " " + value);

        }
        private void startAmbientHumidity(double RH)
        {
            AmbientRHSetPoint = RH;
            haveAmbientSetPoints = true;
            short value = (short)(RH * 100);
            sendsetting((byte)Settings.Default.ModBusAmbientRHAddress, WRITE_SINGLE, (ushort)Settings.Default.ModBusAmbientRHSet, value);
            Trace.WriteLine("DATA AMBIENT RH: " + (byte)Settings.Default.ModBusAmbientRHAddress + " " + WRITE_SINGLE + " " + (ushort)Settings.Default.ModBusAmbientRHSet + " " + value);
        }
        /// <summary>
        /// Reads the identity register at the T address. handleModBusResponse sets UnitIdentity
        /// from the reply and raises GotModbusKey.
        /// </summary>
        private void GetKey()
        {
            sendquery(Settings.Default.ModBusTAddress, READ_1, MODBUS_ID_REGISTER);
        }
        private void setWarmupStatus(short p)
        {
            sendsetting((byte)Settings.Default.ModBusRHAddress, WRITE_SINGLE, MODBUS_UNIT_STATUS, p);
        }
        /// <summary>
        /// The reply is decoded in the RH branch of handleModBusResponse and raised through
        /// OnGotUnitStatus.
        /// </summary>
        private void GetUnitStatus()
        {
            sendquery(Settings.Default.ModBusRHAddress, READ_1, MODBUS_UNIT_STATUS);
        }

        private void GetDesiccantStatus()
        {
            sendquery(Settings.Default.ModBusRHAddress, READ_1, MODBUS_DES_STATUS);
        }

        private void GetDesInUseStatus()
        {
            sendquery(Settings.Default.ModBusRHAddress, READ_1, MODBUS_DES_IN_USE);
        }

        /// <summary>
        /// Stores a copy of the probe (null removes it), then sends the register writes from each
        /// channel's modbussetup element to that channel's DFB address. The element holds
        /// comma-separated register,value pairs, so "100,5,101,2" writes 5 to register 100 and 2 to
        /// 101. A trailing unpaired item is skipped, a pair that fails to parse is traced and
        /// skipped, and a write that sends nothing is retried once after MODBUS_TIMEOUT.
        /// </summary>
        private void SetupDFB(DFBProbe newprobe)
        {
            if (newprobe == null) { probe = null; return; }
            probe = new DFBProbe(newprobe);  // copy
            for (int ch = 0; ch < 2; ++ch)
            {
                byte moduleaddr = (byte)((ch == 0) ? Settings.Default.ModBusDFBAddress : Settings.Default.ModBusDFB2Address);
                String cmds = probe.getChannelElement(ch, "modbussetup");
                // Channels with no setup text, or whose saved address is 0, are skipped.
                if (cmds != null && cmds.Length > 0 && moduleaddr != 0)
                {
                    String[] setup = cmds.Split(',');
                    for (int i = 0; i < setup.Length; i += 2)
                    {
                        if (setup.Length - i >= 2)
                        {
                            try
                            {
                                ushort reg = ushort.Parse(setup[i]);
                                short val = short.Parse(setup[i + 1]);
                                if (!sendsetting(moduleaddr, WRITE_SINGLE, reg, val))
                                {
                                    Thread.Sleep(MODBUS_TIMEOUT);
                                    sendsetting(moduleaddr, WRITE_SINGLE, reg, val);   // retry
                                }
                            }
                            catch (Exception ex)
                            {
                                System.Diagnostics.Trace.WriteLine(ex, "error on");
                            }
                        }
                    }
                }
            }
        }
    }
}
