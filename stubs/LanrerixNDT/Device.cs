// Stand-in for the OEMPA device behind the native driver: one state per device created through the
// stand-in, read and written by the driver-level and device-level functions alike, and the
// stand-in's own plain-text setup file format (sections and key=value lines). No traffic.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace LanrerixNDT
{
    /// <summary>
    /// The settings a setup file carries: the root, the 15 filters, the 2 encoders and the cycles
    /// (each cycle with its gates as Gate0..Gate3 keys).
    /// </summary>
    internal sealed class Setup
    {
        public Dictionary<string, string> Root = new Dictionary<string, string>();
        public Dictionary<string, string>[] Filters = NewSections(Device.FilterCount);
        public Dictionary<string, string>[] Encoders = NewSections(Device.EncoderCount);
        public List<Dictionary<string, string>> Cycles = new List<Dictionary<string, string>>();

        static Dictionary<string, string>[] NewSections(int iCount)
        {
            return Enumerable.Range(0, iCount).Select(i => new Dictionary<string, string>()).ToArray();
        }

        public bool Write(string file)
        {
            try
            {
                using (StreamWriter writer = new StreamWriter(file))
                {
                    writer.WriteLine("[Root]");
                    writer.WriteLine("CycleCount=" + Cycles.Count);
                    WriteKeys(writer, Root);
                    for (int i = 0; i < Filters.Length; i++) WriteSection(writer, "Filter." + (i + 1), Filters[i]);
                    for (int i = 0; i < Encoders.Length; i++) WriteSection(writer, "Encoder." + i, Encoders[i]);
                    for (int i = 0; i < Cycles.Count; i++) WriteSection(writer, "Cycle." + i, Cycles[i]);
                }
                return true;
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException || e is NotSupportedException)
            {
                return false;
            }
        }

        static void WriteSection(StreamWriter writer, string name, Dictionary<string, string> keys)
        {
            if (keys.Count == 0) return;
            writer.WriteLine("[" + name + "]");
            WriteKeys(writer, keys);
        }

        static void WriteKeys(StreamWriter writer, Dictionary<string, string> keys)
        {
            foreach (KeyValuePair<string, string> pair in keys.OrderBy(k => k.Key, StringComparer.Ordinal))
                writer.WriteLine(pair.Key + "=" + pair.Value);
        }

        /// <summary>
        /// Null for a file that cannot be read or is not in the format: a line that is neither a
        /// known section nor key=value, or a cycle past the cycle count.
        /// </summary>
        public static Setup Read(string file)
        {
            string[] lines;
            try
            {
                lines = File.ReadAllLines(file);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException || e is NotSupportedException)
            {
                return null;
            }
            Setup setup = new Setup();
            SortedDictionary<int, Dictionary<string, string>> cycles = new SortedDictionary<int, Dictionary<string, string>>();
            Dictionary<string, string> section = null;
            foreach (string line in lines)
            {
                string text = line.Trim();
                if (text.Length == 0 || text[0] == '#' || text[0] == ';') continue;
                if (text[0] == '[' && text[text.Length - 1] == ']')
                {
                    section = setup.Section(text.Substring(1, text.Length - 2).Trim(), cycles);
                    if (section == null) return null;
                    continue;
                }
                int iEqual = text.IndexOf('=');
                if (iEqual <= 0 || section == null) return null;
                section[text.Substring(0, iEqual).Trim()] = text.Substring(iEqual + 1).Trim();
            }
            int iCycleCount = cycles.Count == 0 ? 0 : cycles.Keys.Max() + 1;
            string count;
            if (setup.Root.TryGetValue("CycleCount", out count))
            {
                if (!int.TryParse(count, NumberStyles.Integer, CultureInfo.InvariantCulture, out int iCount) || iCount < iCycleCount) return null;
                iCycleCount = iCount;
                setup.Root.Remove("CycleCount");
            }
            if (iCycleCount > Device.CycleCountMax) return null;
            for (int i = 0; i < iCycleCount; i++)
                setup.Cycles.Add(cycles.TryGetValue(i, out Dictionary<string, string> cycle) ? cycle : new Dictionary<string, string>());
            return setup;
        }

        Dictionary<string, string> Section(string name, SortedDictionary<int, Dictionary<string, string>> cycles)
        {
            if (name == "Root") return Root;
            int iDot = name.IndexOf('.');
            if (iDot < 0 || !int.TryParse(name.Substring(iDot + 1), NumberStyles.None, CultureInfo.InvariantCulture, out int iIndex)) return null;
            switch (name.Substring(0, iDot))
            {
                case "Filter": return (iIndex >= 1 && iIndex <= Filters.Length) ? Filters[iIndex - 1] : null;
                case "Encoder": return (iIndex < Encoders.Length) ? Encoders[iIndex] : null;
                case "Cycle":
                    if (iIndex >= Device.CycleCountMax) return null;
                    if (!cycles.ContainsKey(iIndex)) cycles[iIndex] = new Dictionary<string, string>();
                    return cycles[iIndex];
                default: return null;
            }
        }
    }

    internal sealed unsafe class Device
    {
        #region The modelled device's fixed characteristics
        public const int ElementCountMax = 128;         // the aperture masks are four 32-bit words
        public const int ApertureCountMax = 64;          // elements in one aperture
        public const int RXBoardCount = 2;
        public const int CycleCountMax = 8192;
        public const int ClockFrequency = 100000000;     // Hz
        public const double ClockPeriod = 10.0;          // ns
        public const ushort FirmwareId = 0x0302;
        public const byte FlashUSB3Version = 0x01;
        public const uint FWUSB3Version = 0x00010000;
        public const int TemperatureSensorCount = 2;     // per RX board
        public static readonly ushort[] Temperature = { 38, 41 };   // degree Celsius, by sensor
        public const double PulserPowerMax = 12.0;       // W
        public const double MaximumThroughput = 100.0e6; // byte per second
        public const double FWAscanRecoveryTime = 2.0e-6;
        public const double FMCSubCycleRecoveryTime = 1.0e-6;
        public const double FMCCycleRecoveryTime = 5.0e-6;
        public const uint SWBaseAddress = 0x00100000;
        public const uint MBOptions = 0x00000001;
        public const int PasscodeCount = 0;
        public const int MonitorPortBase = 5100;
        public const ushort DefaultPort = 5001;
        public const int FilterCount = 15;
        public const int CoefficientCountMax = 34;
        public const int EncoderCount = 2;
        public const int GateCount = 4;
        public const int DigitalOutputCount = 6;
        public const bool FullMatrixCapture = true;
        public const bool MultiHWChannelSupported = true;
        public const bool TemperatureAlarmSupported = true;
        public const bool TimeOffsetSupported = true;
        public const bool FMCElementStepSupported = true;
        public const bool Multiplexer = true;
        public const double MultiHWChannelRangeMax = 100.0e-6; // s
        public const bool USB3Connected = false;
        public const bool IOBoardEnabled = false;
        public const bool OEMMCEnabled = true;
        public const bool MatrixAvailable = false;
        public const bool LabviewAvailable = false;
        public const bool TpacquisitionAvailable = false;
        public const bool WTSWAvailable = false;
        public const bool EncoderDecimal = false;
        #endregion

        // Object blocks handed out as pointers, one slot each.
        public const int SlotHWDeviceOEMPA = 0, SlotHWDevice = 1, SlotSWDevice = 2, SlotSWDeviceOEMPA = 3, SlotFilter = 4, SlotEncoder = SlotFilter + FilterCount, SlotCount = SlotEncoder + EncoderCount;

        static readonly Dictionary<int, Device> g_Devices = new Dictionary<int, Device>();
        static int g_iNextId;

        public readonly int Id;
        readonly IntPtr m_Block;
        public NativeHandle* Handle;
        public Setup Setup = new Setup();
        public readonly Dictionary<string, string> State = new Dictionary<string, string>();
        public readonly Dictionary<uint, uint> Registers = new Dictionary<uint, uint>();

        Device(int iId)
        {
            Id = iId;
            // The block is never released: a pointer kept after Dispose still reads this id, which
            // no longer names a device, so every call through it fails.
            m_Block = Marshal.AllocHGlobal(SlotCount * sizeof(global::CHWDevice));
            for (int i = 0; i < SlotCount; i++)
            {
                global::CHWDevice* p = (global::CHWDevice*)m_Block + i;
                p->DeviceId = iId;
                p->Index = (i >= SlotEncoder) ? i - SlotEncoder : (i >= SlotFilter ? i - SlotFilter : 0);
            }
        }

        public static Device Create()
        {
            lock (g_Devices)
            {
                Device device = new Device(g_iNextId++);
                g_Devices[device.Id] = device;
                return device;
            }
        }

        public void Dispose()
        {
            lock (g_Devices) g_Devices.Remove(Id);
        }

        public static Device Of(void* p)
        {
            if (p == null) return null;
            return Find(*(int*)p);
        }

        public static Device Find(int iDeviceId)
        {
            lock (g_Devices) return g_Devices.TryGetValue(iDeviceId, out Device device) ? device : null;
        }

        public static IEnumerable<Device> All()
        {
            lock (g_Devices) return g_Devices.Values.ToList();
        }

        public static int IndexOf(void* p)
        {
            return ((int*)p)[1];
        }

        public T* Slot<T>(int iSlot) where T : unmanaged
        {
            return (T*)((global::CHWDevice*)m_Block + iSlot);
        }

        #region Values: kept as invariant text, as the setup file holds them
        public static string Format(object value)
        {
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        public static T Parse<T>(string text, T def)
        {
            try
            {
                if (typeof(T).IsEnum) return (T)Enum.Parse(typeof(T), text);
                return (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture);
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is OverflowException)
            {
                return def;
            }
        }

        public static T Get<T>(Dictionary<string, string> keys, string key, T def)
        {
            return (keys != null && keys.TryGetValue(key, out string text)) ? Parse(text, def) : def;
        }

        public static T[] GetArray<T>(Dictionary<string, string> keys, string key)
        {
            if (keys == null || !keys.TryGetValue(key, out string text) || text.Length == 0) return new T[0];
            return text.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(s => Parse(s, default(T))).ToArray();
        }

        public static void SetArray<T>(Dictionary<string, string> keys, string key, IEnumerable<T> values)
        {
            keys[key] = string.Join(" ", values.Select(v => Format(v)));
        }
        #endregion

        // What the device holds while it runs rather than as its setup: never in a setup file.
        static readonly HashSet<string> g_RuntimeKeys = new HashSet<string>
        {
            "IPAddress", "Port", "ConnectionState", "CfgStatus", "StatusRegister", "Locked", "AcquisitionState",
            "HardwareLink", "MasterDeviceId", "StreamCount", "StreamRetransmit", "StreamError", "LostCountAscan",
            "LostCountCscan", "LostCountEncoder", "LostCountUSB3", "ErrorCountUSB3", "AcqSpeedAscan", "AcqSpeedCscan",
            "AcqSpeedIO", "AlignmentPerformed", "BoardName", "SetupFileDefault", "SetupFileCurrent", "TimerUpdate"
        };

        public Dictionary<string, string> Keys(string key)
        {
            return g_RuntimeKeys.Contains(key) ? State : Setup.Root;
        }

        #region Access through a device object's pointer; false, 0 or the default when no device
        public static bool Set(void* p, string key, object value)
        {
            Device device = Of(p);
            if (device == null) return false;
            device.Keys(key)[key] = Format(value);
            return true;
        }

        public static T Get<T>(void* p, string key, T def)
        {
            Device device = Of(p);
            return (device == null) ? def : Get(device.Keys(key), key, def);
        }

        public static bool Out<T>(void* p, string key, T* pValue, T def) where T : unmanaged
        {
            Device device = Of(p);
            if (device == null || pValue == null) return false;
            *pValue = Get(device.Keys(key), key, def);
            return true;
        }

        public static Dictionary<string, string> Cycle(void* p, int iCycle)
        {
            Device device = Of(p);
            if (device == null || iCycle < 0 || iCycle >= device.Setup.Cycles.Count) return null;
            return device.Setup.Cycles[iCycle];
        }

        public static string Gate(int iGate, string key)
        {
            return (iGate < 0 || iGate >= GateCount) ? null : "Gate" + iGate + "." + key;
        }

        public static bool SetCycle(void* p, int iCycle, string key, object value)
        {
            Dictionary<string, string> cycle = Cycle(p, iCycle);
            if (cycle == null || key == null) return false;
            cycle[key] = Format(value);
            return true;
        }

        public static bool OutCycle<T>(void* p, int iCycle, string key, T* pValue) where T : unmanaged
        {
            Dictionary<string, string> cycle = Cycle(p, iCycle);
            if (cycle == null || key == null || pValue == null) return false;
            *pValue = Get(cycle, key, default(T));
            return true;
        }

        public static bool OutCycleArray<T>(void* p, int iCycle, string key, T* pValue, int iCountMax) where T : unmanaged
        {
            Dictionary<string, string> cycle = Cycle(p, iCycle);
            if (cycle == null || pValue == null) return false;
            T[] values = GetArray<T>(cycle, key);
            if (values.Length > iCountMax) return false;
            for (int i = 0; i < iCountMax; i++) pValue[i] = (i < values.Length) ? values[i] : default(T);
            return true;
        }

        public static bool OutTracking(void* p, int iCycle, string key, bool* pbEnable, int* piCycle, int* piGate)
        {
            return OutCycle(p, iCycle, key == null ? null : key + "Enable", pbEnable)
                && OutCycle(p, iCycle, key + "Cycle", piCycle)
                && OutCycle(p, iCycle, key + "Gate", piGate);
        }
        #endregion

        public static string Text(char* pText)
        {
            return (pText == null) ? null : new string(pText);
        }

        /// <summary>
        /// Each register access is reported to the HW memory callback with the device's handle.
        /// </summary>
        public void ReportHWMemory(uint dwAddress, uint dwData, int iSize)
        {
            OemPaCallbackHWMemory callback = CHWDevice.GetCallbackHWMemory() as OemPaCallbackHWMemory;
            if (callback == null || Handle == null) return;
            callback(Handle, Get(State, "HardwareLink", 0) != 2, dwAddress, dwData, iSize);
        }

        /// <summary>
        /// Calls the customized API of the device's owner at one step of a setup file transfer.
        /// </summary>
        public void Step(char* pFileName, enumStepCustomizedAPI eStep, structRoot* pRoot)
        {
            OemPaCallbackCustomizedAPI callback = CHWDevice.g_CallbackCustomizedAPI;
            if (callback == null || Handle == null) return;
            callback(Handle, pFileName, eStep, pRoot, null, null, null);
        }

        public structRoot GetRoot(Setup setup)
        {
            structRoot root;
            root.iCycleCount = setup.Cycles.Count;
            root.eAscanBitSize = Get(setup.Root, "AscanBitSize", enumBitSize.e8Bits);
            root.eAscanRequest = Get(setup.Root, "AscanRequest", default(enumAscanRequest));
            root.dAscanRequestFrequency = Get(setup.Root, "AscanRequestFrequency", 0.0);
            root.eTriggerMode = Get(setup.Root, "TriggerMode", default(enumOEMPATrigger));
            return root;
        }

        public static bool SetRoot(Setup setup, structRoot root)
        {
            if (!SetCycleCount(setup, root.iCycleCount)) return false;
            setup.Root["AscanBitSize"] = Format(root.eAscanBitSize);
            setup.Root["AscanRequest"] = Format(root.eAscanRequest);
            setup.Root["AscanRequestFrequency"] = Format(root.dAscanRequestFrequency);
            setup.Root["TriggerMode"] = Format(root.eTriggerMode);
            return true;
        }

        public static bool SetCycleCount(Setup setup, int iCount)
        {
            if (iCount < 0 || iCount > CycleCountMax) return false;
            while (setup.Cycles.Count > iCount) setup.Cycles.RemoveAt(setup.Cycles.Count - 1);
            while (setup.Cycles.Count < iCount) setup.Cycles.Add(new Dictionary<string, string>());
            return true;
        }

        /// <summary>
        /// A loaded setup replaces the cycles; its root, filter and encoder keys replace those the
        /// device holds and the others stay.
        /// </summary>
        public void Load(Setup setup)
        {
            foreach (KeyValuePair<string, string> pair in setup.Root) Setup.Root[pair.Key] = pair.Value;
            for (int i = 0; i < FilterCount; i++) foreach (KeyValuePair<string, string> pair in setup.Filters[i]) Setup.Filters[i][pair.Key] = pair.Value;
            for (int i = 0; i < EncoderCount; i++) foreach (KeyValuePair<string, string> pair in setup.Encoders[i]) Setup.Encoders[i][pair.Key] = pair.Value;
            Setup.Cycles = setup.Cycles;
        }
    }
}
