/*
 * Models one request as a small object: a command ID from ModBusCommandID plus whichever payload
 * fields that ID uses. Each static factory builds a fresh instance through the constructor, sets
 * Cmd, and fills in only its own payload, so every other field keeps its default. Read, start,
 * shutdown, key and status requests carry no payload. Set requests carry a temperature, a
 * humidity, a set of addresses, a probe or a short value. Nothing on the object links Cmd to the
 * field that holds its data beyond what each factory sets.
 */
namespace K2000DFB
{
    class ModBusCommand
    {
        /// <summary>
        /// Each value is set explicitly, so reordering the members keeps their numbers. 20 through
        /// 33 are not assigned here. DO_NOTHING is 0, which is also what default(ModBusCommandID)
        /// yields.
        /// </summary>
        internal enum ModBusCommandID:int
        {
            DO_NOTHING = 0,
            SET_TEMP = 1,
            SET_RH = 2,
            READ_TEMP = 3,
            READ_STEMP = 4,
            READ_RH = 5,
            SCAN_MODBUS = 6,
            READ_DFB1 = 7,
            READ_DFB2 = 8,
            SETUP_DFB = 9,
            START = 10,
            SHUTDOWN = 11,
            GET_KEY = 12,
            GET_UNIT_STATUS = 13,
            SET_OVERRIDE_WARMUP = 14,
            SET_DESICCANT_1 = 15,
            SET_DESICCANT_2 = 16,
            SET_DESICCANT_3 = 17,
            SET_DESICCANT_4 = 18,
            GET_DES_STATUS = 19,
            SET_AMBIENT_RH = 34,
            SET_AMBIENT_TEMP = 35

        };
        internal ModBusCommandID Cmd { get; set; }
        internal double T { get; set; }
        internal double RH { get; set; }
        /// <summary>
        /// The constructor sets T and RH to NaN but not the ambient values, so these read 0 until
        /// SetAmbientTemperature or SetAmbientHumidity assigns them.
        /// </summary>
        internal double AmbientT { get; set; }
        internal double AmbientRH { get; set; }
        internal byte ModbusRHAddress { get; set; }
        internal byte ModbusTAddress { get; set; }
        internal byte ModbusDFBAddress1 { get; set; }
        internal byte ModbusDFBAddress2 { get; set; }
        internal DFBProbe Probe { get; set; }
        /// <summary>
        /// Shared payload slot: GET_UNIT_STATUS puts nothing here, while the warmup-override setter
        /// and the four desiccant setters store their short argument in it.
        /// </summary>
        internal short UnitStatus { get; set; }

        /// <summary>
        /// NaN in T and RH marks them as unset, distinct from a real value of 0. A bare instance
        /// means DO_NOTHING.
        /// </summary>
        internal ModBusCommand()
        {
            T = double.NaN;
            RH = double.NaN;
            Cmd = ModBusCommandID.DO_NOTHING;
        }
        internal static ModBusCommand SetTemperature(double t)
        {
            ModBusCommand cmd = new ModBusCommand();
            cmd.Cmd = ModBusCommandID.SET_TEMP;
            cmd.T = t;
            return cmd;
        }
        internal static ModBusCommand SetHumidity(double rh)
        {
            ModBusCommand cmd = new ModBusCommand();
            cmd.Cmd = ModBusCommandID.SET_RH;
            cmd.RH = rh;
            return cmd;
        }
        internal static ModBusCommand SetAmbientTemperature(double t)
        {
            ModBusCommand cmd = new ModBusCommand();
            cmd.Cmd = ModBusCommandID.SET_AMBIENT_TEMP;
            cmd.AmbientT = t;
            return cmd;
        }
        internal static ModBusCommand SetAmbientHumidity(double rh)
        {
            ModBusCommand cmd = new ModBusCommand();
            cmd.Cmd = ModBusCommandID.SET_AMBIENT_RH;
            cmd.AmbientRH = rh;
            return cmd;
        }

        /// <summary>
        /// Parameters come in the order RH, T, DFB1, DFB2, which differs from the order they are
        /// assigned below, so callers must follow the signature, not the property order. Each
        /// address is a single byte.
        /// </summary>
        internal static ModBusCommand ModBusScan(byte ModbusRHAddress, byte ModbusTAddress, byte ModbusDFBAddress1, byte ModbusDFBAddress2)
        {
            ModBusCommand cmd = new ModBusCommand();
            cmd.Cmd = ModBusCommandID.SCAN_MODBUS;
            cmd.ModbusDFBAddress1 = ModbusDFBAddress1;
            cmd.ModbusDFBAddress2 = ModbusDFBAddress2;
            cmd.ModbusTAddress = ModbusTAddress;
            cmd.ModbusRHAddress = ModbusRHAddress;
            return cmd;
        }
        /// <summary>
        /// Read requests like this one set only Cmd, so T and RH stay NaN.
        /// </summary>
        internal static ModBusCommand GetHumidity()
        {
            ModBusCommand cmd = new ModBusCommand();
            cmd.Cmd = ModBusCommandID.READ_RH;
            return cmd;
        }
        internal static ModBusCommand GetTemperature()
        {
            ModBusCommand cmd = new ModBusCommand();
            cmd.Cmd = ModBusCommandID.READ_TEMP;
            return cmd;
        }
        internal static ModBusCommand GetSetTemp()
        {
            ModBusCommand cmd = new ModBusCommand();
            cmd.Cmd = ModBusCommandID.READ_STEMP;
            return cmd;
        }
        internal static ModBusCommand GetDFB1()
        {
            ModBusCommand cmd = new ModBusCommand();
            cmd.Cmd = ModBusCommandID.READ_DFB1;
            return cmd;
        }
        internal static ModBusCommand GetDFB2()
        {
            ModBusCommand cmd = new ModBusCommand();
            cmd.Cmd = ModBusCommandID.READ_DFB2;
            return cmd;
        }
        internal static ModBusCommand Start()
        {
            ModBusCommand cmd = new ModBusCommand();
            cmd.Cmd = ModBusCommandID.START;
            return cmd;
        }
        internal static ModBusCommand Shutdown()
        {
            ModBusCommand cmd = new ModBusCommand();
            cmd.Cmd = ModBusCommandID.SHUTDOWN;
            return cmd;
        }
        /// <summary>
        /// The probe is stored on the command as given, with no check for null.
        /// </summary>
        internal static ModBusCommand SetupDFB(DFBProbe probe)
        {
            ModBusCommand cmd = new ModBusCommand();
            cmd.Cmd = ModBusCommandID.SETUP_DFB;
            cmd.Probe = probe;
            return cmd;
        }
        internal static ModBusCommand GetKey()
        {
            ModBusCommand cmd = new ModBusCommand();
            cmd.Cmd = ModBusCommandID.GET_KEY;
            return cmd;
        }
        internal static ModBusCommand GetUnitStatus()
        {
            ModBusCommand cmd = new ModBusCommand();
            cmd.Cmd = ModBusCommandID.GET_UNIT_STATUS;
            return cmd;
        }
        /// <summary>
        /// Uses the same UnitStatus field as the desiccant setters, so only Cmd tells which setting
        /// the value is for.
        /// </summary>
        internal static ModBusCommand SetWarmupStats(short stat)
        {
            ModBusCommand cmd = new ModBusCommand();
            cmd.Cmd = ModBusCommandID.SET_OVERRIDE_WARMUP;
            cmd.UnitStatus = stat;
            return cmd;
        }
        /// <summary>
        /// The four desiccant setters differ only in command ID: SET_DESICCANT_1 through
        /// SET_DESICCANT_4 are 15 through 18.
        /// </summary>
        internal static ModBusCommand SetDesiccant_1(short stat)
        {
            ModBusCommand cmd = new ModBusCommand();
            cmd.Cmd = ModBusCommandID.SET_DESICCANT_1;
            cmd.UnitStatus = stat;
            return cmd;
        }
        internal static ModBusCommand SetDesiccant_2(short stat)
        {
            ModBusCommand cmd = new ModBusCommand();
            cmd.Cmd = ModBusCommandID.SET_DESICCANT_2;
            cmd.UnitStatus = stat;
            return cmd;
        }
        internal static ModBusCommand SetDesiccant_3(short stat)
        {
            ModBusCommand cmd = new ModBusCommand();
            cmd.Cmd = ModBusCommandID.SET_DESICCANT_3;
            cmd.UnitStatus = stat;
            return cmd;
        }
        internal static ModBusCommand SetDesiccant_4(short stat)
        {
            ModBusCommand cmd = new ModBusCommand();
            cmd.Cmd = ModBusCommandID.SET_DESICCANT_4;
            cmd.UnitStatus = stat;
            return cmd;
        }
        /// <summary>
        /// Returns a request with no payload, with Cmd set to GET_DES_STATUS, value 19.
        /// </summary>
        internal static ModBusCommand GetDesiccantStatus()
        {
            ModBusCommand cmd = new ModBusCommand();
            cmd.Cmd = ModBusCommandID.GET_DES_STATUS;
            return cmd;
        }
    }
}
