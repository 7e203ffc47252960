// Stand-in for the native driver's module functions (software device settings, UT kernel message
// boxes, data folder and wizard) and its device-level classes Module1.CHWDeviceOempa and
// Module1.CHWDevice, working on the stand-in device state of Device.cs. Message boxes print to the
// console; a box with more than one button reads its answer from standard input.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using LanrerixNDT;

public static unsafe partial class Module1
{
    #region Software device settings
    public static CSWFilterOEMPA* sndrvOEMPAGetSWFilterOEMPA(CSWDeviceOEMPA* p, int iFilterIndex)
    {
        Device device = Device.Of(p);
        if (device == null || iFilterIndex < 0 || iFilterIndex >= Device.FilterCount) return null;
        return device.Slot<CSWFilterOEMPA>(Device.SlotFilter + iFilterIndex);
    }

    public static bool sndrvOEMPASetIPAddress(CSWDeviceOEMPA* p, char* pValue)
    {
        IPAddress address;
        return IPAddress.TryParse(Device.Text(pValue) ?? "", out address) && Device.Set(p, "IPAddress", address);
    }

    public static bool sndrvOEMPAIsPulserEnabled(CSWDeviceOEMPA* p) { return Device.Get(p, "PulserEnabled", false); }
    public static bool sndrvOEMPASetPort(CSWDeviceOEMPA* p, ushort usValue) { return usValue != 0 && Device.Set(p, "Port", usValue); }
    public static bool sndrvOEMPAIsUSB3Connected(CSWDeviceOEMPA* p) { return Device.Of(p) != null && Device.USB3Connected; }
    public static bool sndrvOEMPASetStatusRegister(CSWDeviceOEMPA* p, enumUpdateStatus eStatus) { return Device.Set(p, "StatusRegister", eStatus); }
    public static enumUpdateStatus sndrvOEMPAGetStatusRegister(CSWDeviceOEMPA* p) { return Device.Get(p, "StatusRegister", default(enumUpdateStatus)); }
    public static int sndrvOEMPAGetRXBoardCount(CSWDeviceOEMPA* p) { return Device.Of(p) == null ? 0 : Device.RXBoardCount; }
    public static int sndrvOEMPAGetApertureCountMax(CSWDeviceOEMPA* p) { return Device.Of(p) == null ? 0 : Device.ApertureCountMax; }
    public static int sndrvOEMPAGetElementCountMax(CSWDeviceOEMPA* p) { return Device.Of(p) == null ? 0 : Device.ElementCountMax; }
    public static double sndrvOEMPAdGetClockPeriod(CSWDeviceOEMPA* p) { return Device.Of(p) == null ? 0.0 : Device.ClockPeriod; }
    public static float sndrvOEMPAfGetClockPeriod(CSWDeviceOEMPA* p) { return (float)sndrvOEMPAdGetClockPeriod(p); }
    public static int sndrvOEMPALGetClockFrequency(CSWDeviceOEMPA* p) { return Device.Of(p) == null ? 0 : Device.ClockFrequency; }
    public static ushort sndrvOEMPAGetFirmwareId(CSWDeviceOEMPA* p) { return Device.Of(p) == null ? (ushort)0 : Device.FirmwareId; }
    public static int sndrvOEMPAGetCycleCountMax(CSWDeviceOEMPA* p) { return Device.Of(p) == null ? 0 : Device.CycleCountMax; }
    public static bool sndrvOEMPAIsFullMatrixCapture(CSWDeviceOEMPA* p) { return Device.Of(p) != null && Device.FullMatrixCapture; }
    public static bool sndrvOEMPAIsFullMatrixCaptureReadWrite(CSWDeviceOEMPA* p) { return Device.Of(p) != null && Device.FullMatrixCapture; }
    public static bool sndrvOEMPAIsMultiHWChannelSupported(CSWDeviceOEMPA* p) { return Device.Of(p) != null && Device.MultiHWChannelSupported; }
    public static bool sndrvOEMPAIsTemperatureAlarmSupported(CSWDeviceOEMPA* p) { return Device.Of(p) != null && Device.TemperatureAlarmSupported; }
    public static bool sndrvOEMPAIsMultiHWChannelEnabled(CSWDeviceOEMPA* p) { return Device.Get(p, "MultiHWChannelEnabled", false); }
    public static bool sndrvOEMPAIsMatrixAvailable(CSWDeviceOEMPA* p) { return Device.Of(p) != null && Device.MatrixAvailable; }
    public static bool sndrvOEMPAIsLabviewAvailable(CSWDeviceOEMPA* p) { return Device.Of(p) != null && Device.LabviewAvailable; }
    public static bool sndrvOEMPAIsTpacquisitionAvailable(CSWDeviceOEMPA* p) { return Device.Of(p) != null && Device.TpacquisitionAvailable; }
    public static bool sndrvOEMPAIsWTSWAvailable(CSWDeviceOEMPA* p) { return Device.Of(p) != null && Device.WTSWAvailable; }
    public static bool sndrvOEMPAIsEncoderDecimal(CSWDeviceOEMPA* p) { return Device.Of(p) != null && Device.EncoderDecimal; }
    public static bool sndrvOEMPAIsFMCElementStepSupported(CSWDeviceOEMPA* p) { return Device.Of(p) != null && Device.FMCElementStepSupported; }
    public static bool sndrvOEMPASetKeepAlive(CSWDeviceOEMPA* p, enumKeepAlive eKeepAlive) { return Device.Set(p, "KeepAlive", eKeepAlive); }
    public static enumKeepAlive sndrvOEMPAGetKeepAlive(CSWDeviceOEMPA* p) { return Device.Get(p, "KeepAlive", default(enumKeepAlive)); }
    public static bool sndrvOEMPAEnableAscan(CSWDeviceOEMPA* p, bool bEnable) { return Device.Set(p, "AscanEnabled", bEnable); }
    public static bool sndrvOEMPAIsAscanEnabled(CSWDeviceOEMPA* p) { return Device.Get(p, "AscanEnabled", false); }
    public static bool sndrvOEMPASetAscanBitSize(CSWDeviceOEMPA* p, enumBitSize eBitSize) { return Device.Set(p, "AscanBitSize", eBitSize); }
    public static enumBitSize sndrvOEMPAGetAscanBitSize(CSWDeviceOEMPA* p) { return Device.Get(p, "AscanBitSize", enumBitSize.e8Bits); }
    public static bool sndrvOEMPASetAscanRequest(CSWDeviceOEMPA* p, enumAscanRequest eRequest) { return Device.Set(p, "AscanRequest", eRequest); }
    public static enumAscanRequest sndrvOEMPAGetAscanRequest(CSWDeviceOEMPA* p) { return Device.Get(p, "AscanRequest", default(enumAscanRequest)); }
    public static bool sndrvOEMPASetAscanRequestFrequency(CSWDeviceOEMPA* p, double dFrequency) { return dFrequency >= 0.0 && Device.Set(p, "AscanRequestFrequency", dFrequency); }
    public static bool sndrvOEMPAEnableCscanTof(CSWDeviceOEMPA* p, bool bEnable) { return Device.Set(p, "CscanTofEnabled", bEnable); }
    public static bool sndrvOEMPAIsCscanTofEnabled(CSWDeviceOEMPA* p) { return Device.Get(p, "CscanTofEnabled", false); }

    public static bool sndrvOEMPASetCycleCount(CSWDeviceOEMPA* p, int iCount)
    {
        Device device = Device.Of(p);
        return device != null && Device.SetCycleCount(device.Setup, iCount);
    }

    public static int sndrvOEMPAGetCycleCount(CSWDeviceOEMPA* p) { Device device = Device.Of(p); return device == null ? 0 : device.Setup.Cycles.Count; }
    public static bool sndrvOEMPASetTriggerMode(CSWDeviceOEMPA* p, enumOEMPATrigger eTrigger) { return Device.Set(p, "TriggerMode", eTrigger); }
    public static enumOEMPATrigger sndrvOEMPAGetTriggerMode(CSWDeviceOEMPA* p) { return Device.Get(p, "TriggerMode", default(enumOEMPATrigger)); }
    public static bool sndrvOEMPASetTriggerEncoderStep(CSWDeviceOEMPA* p, double dStep) { return Device.Set(p, "TriggerEncoderStep", dStep); }
    public static bool sndrvOEMPASetSignalTriggerHighTime(CSWDeviceOEMPA* p, double dTime) { return Device.Set(p, "SignalTriggerHighTime", dTime); }
    public static double sndrvOEMPAGetSignalTriggerHighTime(CSWDeviceOEMPA* p) { return Device.Get(p, "SignalTriggerHighTime", 0.0); }
    public static bool sndrvOEMPASetRequestIO(CSWDeviceOEMPA* p, enumOEMPARequestIO eRequest) { return Device.Set(p, "RequestIO", eRequest); }
    public static enumOEMPARequestIO sndrvOEMPAGetRequestIO(CSWDeviceOEMPA* p) { return Device.Get(p, "RequestIO", default(enumOEMPARequestIO)); }
    public static bool sndrvOEMPASetRequestIODigitalInputMaskRising(CSWDeviceOEMPA* p, int iMask) { return Device.Set(p, "RequestIODigitalInputMaskRising", iMask); }
    public static bool sndrvOEMPASetRequestIODigitalInputMaskFalling(CSWDeviceOEMPA* p, int iMask) { return Device.Set(p, "RequestIODigitalInputMaskFalling", iMask); }
    public static bool sndrvOEMPASetExternalTriggerCycle(CSWDeviceOEMPA* p, enumDigitalInput eInput) { return Device.Set(p, "ExternalTriggerCycle", eInput); }
    public static bool sndrvOEMPASetExternalTriggerSequence(CSWDeviceOEMPA* p, enumDigitalInput eInput) { return Device.Set(p, "ExternalTriggerSequence", eInput); }

    public static bool sndrvOEMPASetMappingOutput(CSWDeviceOEMPA* p, int iOutputIndex, enumOEMPAMappingDigitalOutput eMapping)
    {
        return iOutputIndex >= 0 && iOutputIndex < Device.DigitalOutputCount && Device.Set(p, "DigitalOutput" + iOutputIndex, eMapping);
    }

    public static bool sndrvOEMPASetRequestCscan(CSWDeviceOEMPA* p, enumOEMPARequestCscan eRequest) { return Device.Set(p, "RequestCscan", eRequest); }
    public static enumOEMPARequestCscan sndrvOEMPAGetRequestCscan(CSWDeviceOEMPA* p) { return Device.Get(p, "RequestCscan", default(enumOEMPARequestCscan)); }
    public static bool sndrvOEMPASetEncoderDebouncer(CSWDeviceOEMPA* p, double dTime) { return Device.Set(p, "EncoderDebouncer", dTime); }
    public static double sndrvOEMPAGetEncoderDebouncer(CSWDeviceOEMPA* p) { return Device.Get(p, "EncoderDebouncer", 0.0); }
    public static bool sndrvOEMPASetDigitalInput(CSWDeviceOEMPA* p, ushort usValue) { return Device.Set(p, "DigitalInput", usValue); }
    public static ushort sndrvOEMPAGetDigitalInput(CSWDeviceOEMPA* p) { return Device.Get(p, "DigitalInput", (ushort)0); }
    public static bool sndrvOEMPASetDigitalDebouncer(CSWDeviceOEMPA* p, double dTime) { return Device.Set(p, "DigitalDebouncer", dTime); }
    public static double sndrvOEMPAGetDigitalDebouncer(CSWDeviceOEMPA* p) { return Device.Get(p, "DigitalDebouncer", 0.0); }

    public static bool sndrvOEMPAResetEncoder(CSWDeviceOEMPA* p)
    {
        Device device = Device.Of(p);
        if (device == null) return false;
        for (int i = 0; i < Device.EncoderCount; i++) ResetEncoder(device, i);
        return true;
    }

    internal static void ResetEncoder(Device device, int iEncoder)
    {
        device.Setup.Encoders[iEncoder].Remove("InspectionHWValue");
        device.Setup.Encoders[iEncoder].Remove("InspectionSWValue");
    }

    public static bool sndrvOEMPAEnableTimerUpdate(CSWDeviceOEMPA* p, bool bEnable) { return Device.Set(p, "TimerUpdate", bEnable); }
    public static bool sndrvOEMPAIsIOBoardEnabled(CSWDeviceOEMPA* p) { return Device.Of(p) != null && Device.IOBoardEnabled; }
    public static bool sndrvOEMPAIsOEMMCEnabled(CSWDeviceOEMPA* p) { return Device.Of(p) != null && Device.OEMMCEnabled; }
    public static double sndrvOEMPAGetPulserPowerMax(CSWDeviceOEMPA* p) { return Device.Of(p) == null ? 0.0 : Device.PulserPowerMax; }
    public static double sndrvOEMPAGetPulserPowerCurrent(CSWDeviceOEMPA* p) { return Device.Get(p, "PulserEnabled", false) ? Device.PulserPowerMax : 0.0; }
    public static byte sndrvOEMPAGetFlashUSB3Version(CSWDeviceOEMPA* p) { return Device.Of(p) == null ? (byte)0 : Device.FlashUSB3Version; }
    public static uint sndrvOEMPAGetFWUSB3Version(CSWDeviceOEMPA* p) { return Device.Of(p) == null ? 0u : Device.FWUSB3Version; }
    public static bool sndrvOEMPAEnableUSB3(CSWDeviceOEMPA* p, bool bEnable) { return Device.Set(p, "USB3Enabled", bEnable); }
    public static bool sndrvOEMPAIsUSB3Enabled(CSWDeviceOEMPA* p) { return Device.Get(p, "USB3Enabled", false); }
    public static uint sndrvOEMPAGetMBOptions(CSWDeviceOEMPA* p) { return Device.Of(p) == null ? 0u : Device.MBOptions; }
    public static int sndrvOEMPAGetPasscodeCount(CSWDeviceOEMPA* p) { return Device.Of(p) == null ? 0 : Device.PasscodeCount; }
    public static double sndrvOEMPAGetMaximumThroughput(CSWDeviceOEMPA* p) { return Device.Of(p) == null ? 0.0 : Device.MaximumThroughput; }
    public static bool sndrvOEMPAUpdateAllFilter(CSWDeviceOEMPA* p) { return Device.Of(p) != null; }

    static bool g_bMultiChannel;
    static bool g_bLoadDefaultSetup;
    public static void sndrvOEMPAEnableMultiChannel(bool bEnable) { g_bMultiChannel = bEnable; }
    public static bool sndrvOEMPAIsMultiChannelEnabled() { return g_bMultiChannel; }
    public static void sndrvOEMPAEnableLoadDefaultSetup(bool bEnable) { g_bLoadDefaultSetup = bEnable; }
    public static bool sndrvOEMPAIsLoadDefaultSetupEnabled() { return g_bLoadDefaultSetup; }
    public static bool sndrvOEMPAIsTimeOffsetSupported(CSWDeviceOEMPA* p) { return Device.Of(p) != null && Device.TimeOffsetSupported; }
    public static bool sndrvOEMPAEnableAlignment(CSWDeviceOEMPA* p, bool bEnable) { return Device.Set(p, "AlignmentEnabled", bEnable); }
    public static bool sndrvOEMPAIsAlignmentEnabled(CSWDeviceOEMPA* p) { return Device.Get(p, "AlignmentEnabled", false); }
    public static float sndrvOEMPAGetCalibrationAlignment(CSWDeviceOEMPA* p) { return Device.Get(p, "CalibrationAlignment", 0.0f); }
    public static float sndrvOEMPAGetCalibrationOffset(CSWDeviceOEMPA* p) { return Device.Get(p, "CalibrationOffset", 0.0f); }
    public static bool sndrvOEMPAIsAlignmentPerformed(CSWDeviceOEMPA* p) { return Device.Get(p, "AlignmentPerformed", false); }

    public static bool sndrvOEMPAResetAlignment(CSWDeviceOEMPA* p)
    {
        Device device = Device.Of(p);
        if (device == null) return false;
        device.State.Remove("AlignmentPerformed");
        device.Setup.Root.Remove("CalibrationAlignment");
        device.Setup.Root.Remove("CalibrationOffset");
        return true;
    }

    /// <summary>
    /// A changed alignment configuration makes every device's alignment to be performed again.
    /// </summary>
    public static void sndrvOEMPAAlignmentCfgUpdated()
    {
        foreach (Device device in Device.All()) device.State.Remove("AlignmentPerformed");
    }

    static readonly string[] g_CalibrationKeys = { "CalibrationWidth", "CalibrationStart", "CalibrationRange", "CalibrationGainAnalog" };

    public static void sndrvOEMPASetCalibrationParameters(CSWDeviceOEMPA* p, float fWidth, float fStart, float fRange, float fGainAnalog, double dGainDigital)
    {
        float[] values = { fWidth, fStart, fRange, fGainAnalog };
        for (int i = 0; i < values.Length; i++) Device.Set(p, g_CalibrationKeys[i], values[i]);
        Device.Set(p, "CalibrationGainDigital", dGainDigital);
    }

    public static void sndrvOEMPAGetCalibrationParameters(CSWDeviceOEMPA* p, float* pfWidth, float* pfStart, float* pfRange, float* pfGainAnalog, double* pdGainDigital)
    {
        float*[] values = { pfWidth, pfStart, pfRange, pfGainAnalog };
        for (int i = 0; i < values.Length; i++) Device.Out(p, g_CalibrationKeys[i], values[i], 0.0f);
        Device.Out(p, "CalibrationGainDigital", pdGainDigital, 0.0);
    }

    public static bool sndrvOEMPASetCalibrationFileReport(CSWDeviceOEMPA* p, char* pFileReport) { return Device.Set(p, "CalibrationFileReport", Device.Text(pFileReport) ?? ""); }
    public static bool sndrvOEMPASetTimeOffset(CSWDeviceOEMPA* p, float fTimeOffset) { return Device.Set(p, "TimeOffset", fTimeOffset); }
    public static float sndrvOEMPAGetTimeOffset(CSWDeviceOEMPA* p) { return Device.Get(p, "TimeOffset", 0.0f); }
    public static void sndrvOEMPAEnablePulserDuringReplay(CSWDeviceOEMPA* p, bool bEnable) { Device.Set(p, "PulserDuringReplay", bEnable); }
    public static bool sndrvOEMPAIsPulserDuringReplayEnabled(CSWDeviceOEMPA* p) { return Device.Get(p, "PulserDuringReplay", false); }
    public static bool sndrvOEMPAEnableCscanTimeOfFlightCorrection(CSWDeviceOEMPA* p, bool bEnable) { return Device.Set(p, "CscanTimeOfFlightCorrection", bEnable); }
    public static bool sndrvOEMPAIsCscanTimeOfFlightCorrectionEnabled(CSWDeviceOEMPA* p) { return Device.Get(p, "CscanTimeOfFlightCorrection", false); }

    public static bool sndrvOEMPASetCscanTimeOfFlightCorrection(CSWDeviceOEMPA* p, int iCycle, byte byDecimation, float fAscanStart)
    {
        return Device.SetCycle(p, iCycle, "CscanTofDecimation", byDecimation) && Device.SetCycle(p, iCycle, "CscanTofAscanStart", fAscanStart);
    }

    public static double sndrvOEMPAGetFWAscanRecoveryTime(CSWDeviceOEMPA* p) { return Device.Of(p) == null ? 0.0 : Device.FWAscanRecoveryTime; }
    public static double sndrvOEMPAGetFMCSubCycleRecoveryTime(CSWDeviceOEMPA* p) { return Device.Of(p) == null ? 0.0 : Device.FMCSubCycleRecoveryTime; }
    public static double sndrvOEMPAGetFMCCycleRecoveryTime(CSWDeviceOEMPA* p) { return Device.Of(p) == null ? 0.0 : Device.FMCCycleRecoveryTime; }
    #endregion

    #region UT kernel: message boxes and data folder
    static readonly string[] g_Answers = { "OK", "Cancel", "Abort", "Retry", "Ignore", "Yes", "No" };
    static readonly string[][] g_Buttons = { new[] { "OK" }, new[] { "OK", "Cancel" }, new[] { "Abort", "Retry", "Ignore" }, new[] { "Yes", "No", "Cancel" }, new[] { "Yes", "No" }, new[] { "Retry", "Cancel" } };

    internal static void ShowMessage(string title, string text)
    {
        Console.WriteLine(string.IsNullOrEmpty(title) ? text : title + ": " + text);
    }

    /// <summary>
    /// Prints the box and reads the answer, a button's name, from standard input; at its end the
    /// last button (Cancel, No or Ignore) is the answer. The result is the button's return value.
    /// </summary>
    static uint AskMessage(string text, string title, uint nType)
    {
        string[] buttons = (nType < g_Buttons.Length) ? g_Buttons[nType] : g_Buttons[0];
        ShowMessage(title, text);
        string answer = buttons.Length == 1 ? buttons[0] : null;
        while (answer == null)
        {
            Console.Write("[" + string.Join("/", buttons) + "] ");
            string line = Console.In.ReadLine();
            answer = (line == null) ? buttons[buttons.Length - 1] : buttons.FirstOrDefault(b => b.Equals(line.Trim(), StringComparison.OrdinalIgnoreCase));
        }
        return (uint)Array.IndexOf(g_Answers, answer) + 1;
    }

    public static void UTKernel_SystemMessageBox(char* pMsg) { ShowMessage(null, Device.Text(pMsg)); }
    public static void UTKernel_SystemMessageBoxList(char* pMsg) { ShowMessage(null, Device.Text(pMsg)); }
    public static uint UTKernel_SystemMessageBox(char* pMsg, char* pTitle, uint nType) { return AskMessage(Device.Text(pMsg), Device.Text(pTitle), nType); }
    public static int OempaApiMessageBox(void* hWnd, char* pMsg, char* pTitle, uint nType) { return (int)AskMessage(Device.Text(pMsg), Device.Text(pTitle), nType); }

    static char* g_pFolderData;
    static bool g_bEventUpdate;

    /// <summary>
    /// The kernel's data folder, created on first use under the user's local application data.
    /// </summary>
    public static char* UTKernel_GetFolderData()
    {
        if (g_pFolderData == null)
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "LanrerixNDT");
            Directory.CreateDirectory(folder);
            g_pFolderData = (char*)Marshal.StringToHGlobalUni(folder + Path.DirectorySeparatorChar);
        }
        return g_pFolderData;
    }

    public static void UTKernel_EnableEventUpdate(bool bEnable) { g_bEventUpdate = bEnable; }
    #endregion

    public static class CHWDevice
    {
        public static double csSNDriverOEMPA_CHWDevice_GetFWAscanRecoveryTime(global::CHWDevice* p) { return Device.Of(p) == null ? 0.0 : Device.FWAscanRecoveryTime; }
    }

    public static class CHWDeviceOempa
    {
        /// <summary>
        /// Creates a device with its software device, filters and encoders.
        /// </summary>
        public static CHWDeviceOEMPA* csSNDriverOEMPA_CHWDeviceOempa_New()
        {
            return Device.Create().Slot<CHWDeviceOEMPA>(Device.SlotHWDeviceOEMPA);
        }

        public static void csSNDriverOEMPA_CHWDeviceOempa_Dispose(CHWDeviceOEMPA* p)
        {
            Device.Of(p)?.Dispose();
        }

        public static global::CHWDevice* csSNDriverOEMPA_CHWDeviceOempa_GetHWDevice(CHWDeviceOEMPA* p)
        {
            Device device = Device.Of(p);
            return (device == null) ? null : device.Slot<global::CHWDevice>(Device.SlotHWDevice);
        }

        public static CSWDeviceOEMPA* csSNDriverOEMPA_CHWDeviceOempa_GetSWDeviceOEMPA(CHWDeviceOEMPA* p)
        {
            Device device = Device.Of(p);
            return (device == null) ? null : device.Slot<CSWDeviceOEMPA>(Device.SlotSWDeviceOEMPA);
        }

        public static bool csSNDriverOEMPA_CHWDeviceOempa_DisableUSB3(CHWDeviceOEMPA* p, bool bDisable) { return Device.Set(p, "USB3Enabled", !bDisable); }

        public static bool csSNDriverOEMPA_CHWDeviceOempa_GetUSB3Disabled(CHWDeviceOEMPA* p, bool* pbDisable)
        {
            if (!Device.Out(p, "USB3Enabled", pbDisable, false)) return false;
            *pbDisable = !*pbDisable;
            return true;
        }

        public static bool csSNDriverOEMPA_CHWDeviceOempa_GetApertureCountMax(CHWDeviceOEMPA* p, int* piCount) { return Constant(p, piCount, Device.ApertureCountMax); }
        public static bool csSNDriverOEMPA_CHWDeviceOempa_GetElementCountMax(CHWDeviceOEMPA* p, int* piCount) { return Constant(p, piCount, Device.ElementCountMax); }

        static bool Constant<T>(CHWDeviceOEMPA* p, T* pValue, T value) where T : unmanaged
        {
            if (Device.Of(p) == null || pValue == null) return false;
            *pValue = value;
            return true;
        }

        public static bool csSNDriverOEMPA_CHWDeviceOempa_GetTemperatureSensor(CHWDeviceOEMPA* p, int iIndexBoard, int iIndexSensor, ushort* pwTemperature)
        {
            if (iIndexBoard < 0 || iIndexBoard >= Device.RXBoardCount || iIndexSensor < 0 || iIndexSensor >= Device.TemperatureSensorCount) return false;
            return Constant(p, pwTemperature, Device.Temperature[iIndexSensor]);
        }

        public static bool csSNDriverOEMPA_CHWDeviceOempa_SetTemperatureAlarm(CHWDeviceOEMPA* p, byte* pbyWarning, byte* pbyAlarm)
        {
            if (pbyWarning == null || pbyAlarm == null || *pbyWarning > *pbyAlarm) return false;
            return Device.Set(p, "TemperatureWarning", *pbyWarning) && Device.Set(p, "TemperatureAlarm", *pbyAlarm);
        }

        public static bool csSNDriverOEMPA_CHWDeviceOempa_GetTemperatureAlarm(CHWDeviceOEMPA* p, byte* pbyWarning, byte* pbyAlarm)
        {
            return Device.Out(p, "TemperatureWarning", pbyWarning, (byte)0) && Device.Out(p, "TemperatureAlarm", pbyAlarm, (byte)0);
        }

        // Processes registered to share the devices, driver-wide.
        static readonly List<KeyValuePair<string, uint>> g_Processes = new List<KeyValuePair<string, uint>>();
        static uint ProcessId { get { return (uint)Environment.ProcessId; } }

        public static bool csSNDriverOEMPA_CHWDeviceOempa_IsMultiProcessRegistered() { lock (g_Processes) return g_Processes.Any(process => process.Value == ProcessId); }

        public static bool csSNDriverOEMPA_CHWDeviceOempa_RegisterMultiProcess(char* pProcessName)
        {
            string name = Device.Text(pProcessName);
            if (string.IsNullOrEmpty(name)) return false;
            lock (g_Processes)
            {
                g_Processes.RemoveAll(process => process.Value == ProcessId);
                g_Processes.Add(new KeyValuePair<string, uint>(name, ProcessId));
            }
            return true;
        }

        public static bool csSNDriverOEMPA_CHWDeviceOempa_UnregisterMultiProcess() { lock (g_Processes) return g_Processes.RemoveAll(process => process.Value == ProcessId) > 0; }
        public static bool csSNDriverOEMPA_CHWDeviceOempa_DisconnectMultiProcess(char* pIPAddress, uint dwProcessId) { lock (g_Processes) return g_Processes.RemoveAll(process => process.Value == dwProcessId) > 0; }
        public static int csSNDriverOEMPA_CHWDeviceOempa_GetMultiProcessCount() { lock (g_Processes) return g_Processes.Count; }

        public static bool csSNDriverOEMPA_CHWDeviceOempa_EnableFMC(CHWDeviceOEMPA* p, bool bEnable) { return Device.Set(p, "FMCEnabled", bEnable); }
        public static bool csSNDriverOEMPA_CHWDeviceOempa_GetEnableFMC(CHWDeviceOEMPA* p, bool* pbEnable) { return Device.Out(p, "FMCEnabled", pbEnable, false); }
        public static bool csSNDriverOEMPA_CHWDeviceOempa_GetFMCElementStart(CHWDeviceOEMPA* p, int* piElement) { return Device.Out(p, "FMCElementStart", piElement, 0); }
        public static bool csSNDriverOEMPA_CHWDeviceOempa_GetFMCElementStop(CHWDeviceOEMPA* p, int* piElement) { return Device.Out(p, "FMCElementStop", piElement, Device.ElementCountMax - 1); }

        public static bool csSNDriverOEMPA_CHWDeviceOempa_GetFMCElement(CHWDeviceOEMPA* p, int* piStart, int* piStop, int* piStep)
        {
            return csSNDriverOEMPA_CHWDeviceOempa_GetFMCElementStart(p, piStart) && csSNDriverOEMPA_CHWDeviceOempa_GetFMCElementStop(p, piStop) && Device.Out(p, "FMCElementStep", piStep, 1);
        }

        public static bool csSNDriverOEMPA_CHWDeviceOempa_EnableMultiHWChannel(CHWDeviceOEMPA* p, bool bEnable) { return Device.MultiHWChannelSupported && Device.Set(p, "MultiHWChannelEnabled", bEnable); }
        public static bool csSNDriverOEMPA_CHWDeviceOempa_GetEnableMultiHWChannel(CHWDeviceOEMPA* p, bool* pbEnable) { return Device.Out(p, "MultiHWChannelEnabled", pbEnable, false); }

        static bool g_bDDFTimeOfFlightMiddle;
        static int g_iDDFWaveTrackingCorrection;
        static bool g_bFMCReceptionSimplified;
        public static void csSNDriverOEMPA_CHWDeviceOempa_SetDDFTimeOfFlightMiddle(bool bEnable) { g_bDDFTimeOfFlightMiddle = bEnable; }
        public static bool csSNDriverOEMPA_CHWDeviceOempa_IsDDFTimeOfFlightMiddle() { return g_bDDFTimeOfFlightMiddle; }
        public static void csSNDriverOEMPA_CHWDeviceOempa_SetDDFWaveTrackingCorrection(int iEnable) { g_iDDFWaveTrackingCorrection = iEnable; }
        public static int csSNDriverOEMPA_CHWDeviceOempa_GetDDFWaveTrackingCorrection() { return g_iDDFWaveTrackingCorrection; }
        public static void csSNDriverOEMPA_CHWDeviceOempa_SetFMCReceptionSimplified(bool bEnable) { g_bFMCReceptionSimplified = bEnable; }
        public static bool csSNDriverOEMPA_CHWDeviceOempa_IsFMCReceptionSimplified() { return g_bFMCReceptionSimplified; }

        public static uint csSNDriverOEMPA_CHWDeviceOempa_GetSWBaseAddress(CHWDeviceOEMPA* p) { return Device.Of(p) == null ? 0u : Device.SWBaseAddress; }
        public static bool csSNDriverOEMPA_CHWDeviceOempa_GetSettingId(CHWDeviceOEMPA* p, uint* pdwSettingId) { return Device.Out(p, "SettingId", pdwSettingId, 0u); }
        public static uint csSNDriverOEMPA_CHWDeviceOempa_swGetSettingId(CHWDeviceOEMPA* p) { return Device.Get(p, "SettingId", 0u); }

        /// <summary>
        /// The alignment is performed when it is enabled.
        /// </summary>
        public static bool csSNDriverOEMPA_CHWDeviceOempa_UpdateCalibration(CHWDeviceOEMPA* p)
        {
            return Device.Get(p, "AlignmentEnabled", false) && Device.Set(p, "AlignmentPerformed", true);
        }

        public static bool csSNDriverOEMPA_CHWDeviceOempa_GetTimeOffset(CHWDeviceOEMPA* p, float* pfTime) { return Device.Out(p, "TimeOffset", pfTime, 0.0f); }
    }
}
