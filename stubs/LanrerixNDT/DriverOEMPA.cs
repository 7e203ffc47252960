// Stand-in for the native driver's software device, encoder and setup-file functions (DriverOEMPA),
// working on the stand-in device state of Device.cs.
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using LanrerixNDT;

/// <summary>
/// In this stub, every setter formats its value as a string and stores it in a dictionary of the
/// Device that Device.Of finds for the pointer, either the device state or one encoder of its
/// setup, and every getter parses it back or returns the given default; no hardware is driven. The
/// two pulser default flags are static, so all devices share them.
/// </summary>
public static unsafe class DriverOEMPA
{
    internal static bool g_bLockDefaultDisablePulser;
    internal static bool g_bUnlockDefaultEnablePulser;

    static readonly string[] g_Counters = { "StreamCount", "StreamRetransmit", "StreamError", "LostCountAscan", "LostCountCscan", "LostCountEncoder", "LostCountUSB3", "ErrorCountUSB3" };

    public static CSWDevice* HWDevice_GetSWDevice(CHWDevice* p)
    {
        Device device = Device.Of(p);
        return (device == null) ? null : device.Slot<CSWDevice>(Device.SlotSWDevice);
    }

    public static CSWEncoder* SetupTreeEncoder_GetSWEncoder(CHWDeviceOEMPA* p, int iEncoderIndex)
    {
        Device device = Device.Of(p);
        if (device == null || iEncoderIndex < 0 || iEncoderIndex >= Device.EncoderCount) return null;
        return device.Slot<CSWEncoder>(Device.SlotEncoder + iEncoderIndex);
    }

    /// <summary>
    /// A user-interface thread is one that dispatches through a synchronization context, as UI
    /// frameworks install on theirs; a console program's threads have none.
    /// </summary>
    public static bool UTDriver_IsUserInterfaceThread()
    {
        return SynchronizationContext.Current != null;
    }

    #region Setup files
    /// <summary>
    /// Loads a setup file into the device, calling the owner's customized API at each step: the
    /// root as it stands when WriteHW_Enter returns is what the device gets.
    /// </summary>
    public static bool OEMPA_ReadFileWriteHW(CHWDeviceOEMPA* p, char* pFileName, enumAcquisitionState eAcqState)
    {
        Device device = Device.Of(p);
        Setup setup = (device == null) ? null : Setup.Read(Device.Text(pFileName));
        if (setup == null) return false;
        structRoot root = device.GetRoot(setup);
        device.Step(pFileName, enumStepCustomizedAPI.eReadFileWriteHW_Enter, &root);
        device.Step(pFileName, enumStepCustomizedAPI.eWriteHW_Enter, &root);
        if (!Device.SetRoot(setup, root)) return false;
        device.Load(setup);
        device.State["AcquisitionState"] = Device.Format((int)eAcqState);
        device.Step(pFileName, enumStepCustomizedAPI.eWriteHW_Leave, &root);
        device.Step(pFileName, enumStepCustomizedAPI.eReadFileWriteHW_Leave, &root);
        return true;
    }

    public static bool OEMPA_ReadHWWriteFile(CHWDeviceOEMPA* p, int lSize, int lSizeUT, int lSizeEncoder, int lSizeCscan, char* pFileName)
    {
        Device device = Device.Of(p);
        if (device == null) return false;
        structRoot root = device.GetRoot(device.Setup);
        device.Step(pFileName, enumStepCustomizedAPI.eWriteFile_Enter, &root);
        bool bOk = device.Setup.Write(Device.Text(pFileName));
        device.Step(pFileName, enumStepCustomizedAPI.eWriteFile_Leave, &root);
        return bOk;
    }
    #endregion

    #region Software device
    public static bool SWDevice_SetBoardName(CSWDevice* p, char* pName) { return Device.Set(p, "BoardName", Device.Text(pName) ?? ""); }
    public static bool SWDevice_SetSetupFileDefault(CSWDevice* p, bool bOEMPA, char* pFile) { return Device.Set(p, "SetupFileDefault", Device.Text(pFile) ?? ""); }
    public static bool SWDevice_SetSetupFileCurrent(CSWDevice* p, char* pFile) { return Device.Set(p, "SetupFileCurrent", Device.Text(pFile) ?? ""); }

    /// <summary>
    /// Connecting needs a valid IP address and port; the stand-in opens no connection.
    /// </summary>
    public static bool SWDevice_SetConnectionState(CSWDevice* p, enumConnectionState eConnection, bool bDisplayErrorMsg)
    {
        Device device = Device.Of(p);
        if (device == null) return false;
        if (eConnection == enumConnectionState.eConnected)
        {
            IPAddress address;
            if (!IPAddress.TryParse(Device.Get(device.State, "IPAddress", ""), out address) || Device.Get(device.State, "Port", Device.DefaultPort) == 0)
            {
                if (bDisplayErrorMsg) Module1.ShowMessage("Connection", "Device " + device.Id + ": no valid IP address and port to connect to.");
                return false;
            }
        }
        device.State["ConnectionState"] = Device.Format(eConnection);
        return true;
    }

    public static enumConnectionState SWDevice_GetConnectionState(CSWDevice* p) { return Device.Get(p, "ConnectionState", enumConnectionState.eDisconnected); }
    public static bool SWDevice_IsConnected(CSWDevice* p) { return SWDevice_GetConnectionState(p) == enumConnectionState.eConnected; }
    public static bool SWDevice_CheckProcessId(CSWDevice* p) { return SWDevice_IsConnected(p); }
    public static bool SWDevice_SetCfgStatus(CSWDevice* p, enumUpdateStatus eStatus) { return Device.Set(p, "CfgStatus", eStatus); }
    public static enumUpdateStatus SWDevice_GetCfgStatus(CSWDevice* p) { return Device.Get(p, "CfgStatus", default(enumUpdateStatus)); }

    static int SetCounter(CSWDevice* p, string key, int iCount)
    {
        return Device.Set(p, key, iCount) ? iCount : 0;
    }

    public static int SWDevice_SetStreamCount(CSWDevice* p, int iCount) { return SetCounter(p, "StreamCount", iCount); }
    public static int SWDevice_GetStreamCount(CSWDevice* p) { return Device.Get(p, "StreamCount", 0); }
    public static int SWDevice_SetStreamRetransmit(CSWDevice* p, int iCount) { return SetCounter(p, "StreamRetransmit", iCount); }
    public static int SWDevice_GetStreamRetransmit(CSWDevice* p) { return Device.Get(p, "StreamRetransmit", 0); }
    public static int SWDevice_SetStreamError(CSWDevice* p, int iCount) { return SetCounter(p, "StreamError", iCount); }
    public static int SWDevice_GetStreamError(CSWDevice* p) { return Device.Get(p, "StreamError", 0); }
    public static int SWDevice_GetLostCountAscan(CSWDevice* p) { return Device.Get(p, "LostCountAscan", 0); }
    public static int SWDevice_SetLostCountAscan(CSWDevice* p, int iCount) { return SetCounter(p, "LostCountAscan", iCount); }
    public static int SWDevice_GetLostCountCscan(CSWDevice* p) { return Device.Get(p, "LostCountCscan", 0); }
    public static int SWDevice_SetLostCountCscan(CSWDevice* p, int iCount) { return SetCounter(p, "LostCountCscan", iCount); }
    public static int SWDevice_GetLostCountEncoder(CSWDevice* p) { return Device.Get(p, "LostCountEncoder", 0); }
    public static int SWDevice_SetLostCountEncoder(CSWDevice* p, int iCount) { return SetCounter(p, "LostCountEncoder", iCount); }
    public static int SWDevice_GetLostCountUSB3(CSWDevice* p) { return Device.Get(p, "LostCountUSB3", 0); }
    public static int SWDevice_SetLostCountUSB3(CSWDevice* p, int iCount) { return SetCounter(p, "LostCountUSB3", iCount); }
    public static int SWDevice_GetErrorCountUSB3(CSWDevice* p) { return Device.Get(p, "ErrorCountUSB3", 0); }

    /// <summary>
    /// The A-scan and C-scan FIFOs count their own losses; the IO FIFO carries the encoder data.
    /// </summary>
    public static int SWDevice_GetLostCountFifo(CSWDevice* p, enumAcquisitionFifo eFifo)
    {
        switch (eFifo)
        {
            case enumAcquisitionFifo.eFifoAscan: return SWDevice_GetLostCountAscan(p);
            case enumAcquisitionFifo.eFifoCscan: return SWDevice_GetLostCountCscan(p);
            case enumAcquisitionFifo.eFifoIO: return SWDevice_GetLostCountEncoder(p);
            default: return 0;
        }
    }

    public static bool SWDevice_ResetCounters(CSWDevice* p)
    {
        Device device = Device.Of(p);
        if (device == null) return false;
        foreach (string key in g_Counters) device.State.Remove(key);
        return true;
    }

    public static int SWDevice_GetEncoderEnabledCount(CSWDevice* p)
    {
        Device device = Device.Of(p);
        if (device == null) return 0;
        int iCount = 0;
        foreach (Dictionary<string, string> encoder in device.Setup.Encoders) if (Device.Get(encoder, "Enabled", false)) iCount++;
        return iCount;
    }

    /// <summary>
    /// Each enabled encoder takes its position from the acquisition information: the HW value as
    /// counted, the SW value divided by the encoder's resolution.
    /// </summary>
    public static void SWDevice_swProcessEncoder(CSWDevice* p, structAcqInfoEx* pAcqInfo)
    {
        Device device = Device.Of(p);
        if (device == null || pAcqInfo == null) return;
        for (int i = 0; i < Device.EncoderCount; i++)
        {
            Dictionary<string, string> encoder = device.Setup.Encoders[i];
            if (!Device.Get(encoder, "Enabled", false)) continue;
            encoder["InspectionHWValue"] = Device.Format(pAcqInfo->lEncoder[i]);
            encoder["InspectionSWValue"] = Device.Format(pAcqInfo->lEncoder[i] / Device.Get(encoder, "dResolution", 1.0));
        }
    }

    public static bool SWDevice_EnablePulser(CSWDevice* p, bool bEnable) { return Device.Set(p, "PulserEnabled", bEnable); }
    public static bool SWDevice_IsPulserEnabled(CSWDevice* p) { return Device.Get(p, "PulserEnabled", false); }
    public static bool SWDevice_SetLockDefaultDisablePulser(bool bDisable) { g_bLockDefaultDisablePulser = bDisable; return true; }
    public static bool SWDevice_GetLockDefaultDisablePulser() { return g_bLockDefaultDisablePulser; }
    public static bool SWDevice_SetUnlockDefaultEnablePulser(bool bEnable) { g_bUnlockDefaultEnablePulser = bEnable; return true; }
    public static bool SWDevice_GetUnlockDefaultEnablePulser() { return g_bUnlockDefaultEnablePulser; }
    public static bool SWDevice_SetAcqSpeedAscan(CSWDevice* p, double dSpeed) { return Device.Set(p, "AcqSpeedAscan", dSpeed); }
    public static double SWDevice_GetAcqSpeedAscan(CSWDevice* p) { return Device.Get(p, "AcqSpeedAscan", 0.0); }
    public static bool SWDevice_SetAcqSpeedCscan(CSWDevice* p, double dSpeed) { return Device.Set(p, "AcqSpeedCscan", dSpeed); }
    public static double SWDevice_GetAcqSpeedCscan(CSWDevice* p) { return Device.Get(p, "AcqSpeedCscan", 0.0); }
    public static bool SWDevice_SetAcqSpeedIO(CSWDevice* p, double dSpeed) { return Device.Set(p, "AcqSpeedIO", dSpeed); }
    public static double SWDevice_GetAcqSpeedIO(CSWDevice* p) { return Device.Get(p, "AcqSpeedIO", 0.0); }
    #endregion

    #region Software encoders
    static Dictionary<string, string> Encoder(CSWEncoder* p)
    {
        Device device = Device.Of(p);
        return (device == null) ? null : device.Setup.Encoders[Device.IndexOf(p)];
    }

    static bool Set(CSWEncoder* p, string key, object value)
    {
        Dictionary<string, string> encoder = Encoder(p);
        if (encoder == null) return false;
        encoder[key] = Device.Format(value);
        return true;
    }

    static T Get<T>(CSWEncoder* p, string key, T def)
    {
        return Device.Get(Encoder(p), key, def);
    }

    public static bool swEncoder_Enable(CSWEncoder* p, bool bEnabled) { return Set(p, "Enabled", bEnabled); }
    public static bool swEncoder_IsEnabled(CSWEncoder* p) { return Get(p, "Enabled", false); }

    /// <summary>
    /// The resolution is lResolution steps for dwDivider units; the SW value is the HW count
    /// divided by lResolution / dwDivider.
    /// </summary>
    public static bool swEncoder_lSetResolution(CSWEncoder* p, int lResolution, uint dwDivider)
    {
        if (lResolution == 0 || dwDivider == 0) return false;
        return Set(p, "lResolution", lResolution) && Set(p, "Divider", dwDivider) && Set(p, "dResolution", (double)lResolution / dwDivider);
    }

    public static int swEncoder_lGetResolution(CSWEncoder* p) { return Get(p, "lResolution", 1); }
    public static uint swEncoder_GetDivider(CSWEncoder* p) { return Get(p, "Divider", 1u); }

    public static bool swEncoder_dSetResolution(CSWEncoder* p, double dResolution)
    {
        if (dResolution == 0.0) return false;
        return Set(p, "dResolution", dResolution) && Set(p, "lResolution", (int)Math.Round(dResolution)) && Set(p, "Divider", 1u);
    }

    public static double swEncoder_dGetResolution(CSWEncoder* p) { return Get(p, "dResolution", 1.0); }
    public static bool swEncoder_SetUnit(CSWEncoder* p, enumUnit eUnit) { return Set(p, "Unit", eUnit); }
    public static enumUnit swEncoder_GetUnit(CSWEncoder* p) { return Get(p, "Unit", default(enumUnit)); }
    public static bool swEncoder_SetType(CSWEncoder* p, enumEncoderType eType) { return Set(p, "Type", eType); }
    public static enumEncoderType swEncoder_GetType(CSWEncoder* p) { return Get(p, "Type", default(enumEncoderType)); }
    public static bool swEncoder_SetDigitalInput(CSWEncoder* p, enumIndexDigitalInput eIndex, enumDigitalInput eInput) { return Set(p, "DigitalInput" + (int)eIndex, eInput); }
    public static enumDigitalInput swEncoder_GetDigitalInput(CSWEncoder* p, enumIndexDigitalInput eIndex) { return Get(p, "DigitalInput" + (int)eIndex, default(enumDigitalInput)); }
    public static bool swEncoder_SetSpeedDistance(CSWEncoder* p, double dValue) { return Set(p, "SpeedDistance", dValue); }
    public static bool swEncoder_SetInspectionHWValue(CSWEncoder* p, int iValue) { return Set(p, "InspectionHWValue", iValue); }
    public static int swEncoder_GetInspectionHWValue(CSWEncoder* p) { return Get(p, "InspectionHWValue", 0); }
    public static bool swEncoder_SetInspectionSWValue(CSWEncoder* p, double dValue) { return Set(p, "InspectionSWValue", dValue); }
    public static double swEncoder_GetInspectionSWValue(CSWEncoder* p) { return Get(p, "InspectionSWValue", 0.0); }
    public static bool swEncoder_SetInspectionSpeed(CSWEncoder* p, double dValue) { return Set(p, "InspectionSpeed", dValue); }
    public static double swEncoder_GetInspectionSpeed(CSWEncoder* p) { return Get(p, "InspectionSpeed", 0.0); }
    public static bool swEncoder_SetInspectionLength(CSWEncoder* p, double dValue) { return Set(p, "InspectionLength", dValue); }
    public static double swEncoder_GetInspectionLength(CSWEncoder* p) { return Get(p, "InspectionLength", 0.0); }
    public static bool swEncoder_SetInspectionCount(CSWEncoder* p, int iValue) { return Set(p, "InspectionCount", iValue); }
    public static int swEncoder_GetInspectionCount(CSWEncoder* p) { return Get(p, "InspectionCount", 0); }
    #endregion
}
