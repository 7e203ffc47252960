// Stand-in for the native driver's per-cycle and device functions of CHWDeviceOempa, reading and
// writing the stand-in device state of Device.cs (the per-cycle settings come from a setup file).
using System;
using System.Collections.Generic;
using System.Linq;
using LanrerixNDT;

public partial struct CHWDeviceOempa
{
    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_EnableAscan(CHWDeviceOEMPA* p, bool bEnable) { return Device.Set(p, "AscanEnabled", bEnable); }
    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_GetEnableAscan(CHWDeviceOEMPA* p, bool* pbEnable) { return Device.Out(p, "AscanEnabled", pbEnable, false); }
    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_EnableCscanTof(CHWDeviceOEMPA* p, bool bEnable) { return Device.Set(p, "CscanTofEnabled", bEnable); }
    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_GetEnableCscanTof(CHWDeviceOEMPA* p, bool* pbEnable) { return Device.Out(p, "CscanTofEnabled", pbEnable, false); }
    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_SetAscanBitSize(CHWDeviceOEMPA* p, enumBitSize eBitSize) { return Device.Set(p, "AscanBitSize", eBitSize); }
    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_GetAscanBitSize(CHWDeviceOEMPA* p, enumBitSize* peBitSize) { return Device.Out(p, "AscanBitSize", peBitSize, enumBitSize.e8Bits); }
    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_SetAscanRequest(CHWDeviceOEMPA* p, enumAscanRequest eRequest) { return Device.Set(p, "AscanRequest", eRequest); }
    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_GetAscanRequest(CHWDeviceOEMPA* p, enumAscanRequest* peRequest) { return Device.Out(p, "AscanRequest", peRequest, default(enumAscanRequest)); }
    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_GetAscanRequestFrequency(CHWDeviceOEMPA* p, double* pdValue) { return Device.Out(p, "AscanRequestFrequency", pdValue, 0.0); }

    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_GetFWId(CHWDeviceOEMPA* p, ushort* pwFWId)
    {
        if (Device.Of(p) == null || pwFWId == null) return false;
        *pwFWId = Device.FirmwareId;
        return true;
    }

    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_GetCycleCount(CHWDeviceOEMPA* p, int* piCycleCount)
    {
        Device device = Device.Of(p);
        if (device == null || piCycleCount == null) return false;
        *piCycleCount = device.Setup.Cycles.Count;
        return true;
    }

    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_GetTriggerMode(CHWDeviceOEMPA* p, enumOEMPATrigger* peTrigger) { return Device.Out(p, "TriggerMode", peTrigger, default(enumOEMPATrigger)); }

    /// <summary>
    /// Software triggers are taken only in the software trigger mode.
    /// </summary>
    static unsafe bool SoftwareTrigger(CHWDeviceOempa* p)
    {
        return Device.Get(p, "TriggerMode", default(enumOEMPATrigger)) == enumOEMPATrigger.eOEMPASoftware;
    }

    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_SWTrigger_Sequence(CHWDeviceOempa* p) { return SoftwareTrigger(p); }
    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_SWTrigger_Cycle(CHWDeviceOempa* p, int iCycleCount) { return iCycleCount > 0 && SoftwareTrigger(p); }
    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_SWTrigger_ResetFWCurrentCycle(CHWDeviceOempa* p) { return SoftwareTrigger(p); }
    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_GetEncoderDirection(CHWDeviceOempa* p, enumOEMPAEncoderDirection* peDirection) { return Device.Out(p, "EncoderDirection", peDirection, default(enumOEMPAEncoderDirection)); }
    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_GetTriggerEncoderStep(CHWDeviceOEMPA* p, double* pdStep) { return Device.Out(p, "TriggerEncoderStep", pdStep, 0.0); }
    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_GetSignalTriggerHighTime(CHWDeviceOEMPA* p, double* pdTime) { return Device.Out(p, "SignalTriggerHighTime", pdTime, 0.0); }
    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_SetRequestIO(CHWDeviceOEMPA* p, enumOEMPARequestIO eRequest) { return Device.Set(p, "RequestIO", eRequest); }
    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_GetRequestIO(CHWDeviceOEMPA* p, enumOEMPARequestIO* peRequest) { return Device.Out(p, "RequestIO", peRequest, default(enumOEMPARequestIO)); }

    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_GetRequestIODigitalInputMask(CHWDeviceOEMPA* p, int* piMaskFalling, int* piMaskRising)
    {
        return Device.Out(p, "RequestIODigitalInputMaskFalling", piMaskFalling, 0) && Device.Out(p, "RequestIODigitalInputMaskRising", piMaskRising, 0);
    }

    /// <summary>
    /// Filter index 1 to 15 is the software device's filter 0 to 14: its scale and 34 coefficients.
    /// </summary>
    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_GetFilter(CHWDeviceOEMPA* p, enumOEMPAFilterIndex eFilterIndex, ushort* pwScale, short* awValue)
    {
        Device device = Device.Of(p);
        int iFilter = (int)eFilterIndex - 1;
        if (device == null || iFilter < 0 || iFilter >= Device.FilterCount || pwScale == null || awValue == null) return false;
        Dictionary<string, string> filter = device.Setup.Filters[iFilter];
        short[] coefficients = Device.GetArray<short>(filter, "Coefficients");
        *pwScale = Device.Get(filter, "Scale", (ushort)0);
        for (int i = 0; i < Device.CoefficientCountMax; i++) awValue[i] = (i < coefficients.Length) ? coefficients[i] : (short)0;
        return true;
    }

    static unsafe Dictionary<string, string> Encoder(CHWDeviceOEMPA* p, int iEncoderIndex)
    {
        Device device = Device.Of(p);
        return (device == null || iEncoderIndex < 0 || iEncoderIndex >= Device.EncoderCount) ? null : device.Setup.Encoders[iEncoderIndex];
    }

    static unsafe bool SetWire(CHWDeviceOEMPA* p, int iEncoderIndex, int iWire, enumDigitalInput eInput)
    {
        Dictionary<string, string> encoder = Encoder(p, iEncoderIndex);
        if (encoder == null) return false;
        encoder["DigitalInput" + iWire] = Device.Format(eInput);
        return true;
    }

    static unsafe bool GetWire(CHWDeviceOEMPA* p, int iEncoderIndex, int iWire, enumDigitalInput* peInput)
    {
        Dictionary<string, string> encoder = Encoder(p, iEncoderIndex);
        if (encoder == null || peInput == null) return false;
        *peInput = Device.Get(encoder, "DigitalInput" + iWire, default(enumDigitalInput));
        return true;
    }

    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_SetEncoderWire1(CHWDeviceOEMPA* p, int iEncoderIndex, enumDigitalInput eInput) { return SetWire(p, iEncoderIndex, 1, eInput); }
    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_SetEncoderWire2(CHWDeviceOEMPA* p, int iEncoderIndex, enumDigitalInput eInput) { return SetWire(p, iEncoderIndex, 2, eInput); }
    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_GetEncoderWire1(CHWDeviceOEMPA* p, int iEncoderIndex, enumDigitalInput* peInput) { return GetWire(p, iEncoderIndex, 1, peInput); }
    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_GetEncoderWire2(CHWDeviceOEMPA* p, int iEncoderIndex, enumDigitalInput* peInput) { return GetWire(p, iEncoderIndex, 2, peInput); }

    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_GetEncoderType(CHWDeviceOEMPA* p, enumEncoderType* peEncoder1Type, enumEncoderType* peEncoder2Type)
    {
        if (Device.Of(p) == null || peEncoder1Type == null || peEncoder2Type == null) return false;
        *peEncoder1Type = Device.Get(Encoder(p, 0), "Type", default(enumEncoderType));
        *peEncoder2Type = Device.Get(Encoder(p, 1), "Type", default(enumEncoderType));
        return true;
    }

    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_ResetEncoder(CHWDeviceOEMPA* p, int iEncoderIndex)
    {
        if (Encoder(p, iEncoderIndex) == null) return false;
        Module1.ResetEncoder(Device.Of(p), iEncoderIndex);
        return true;
    }

    /// <summary>
    /// The stand-in counts no time stamps, so there is nothing to reset beyond finding the device.
    /// </summary>
    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_ResetTimeStamp(CHWDeviceOEMPA* p) { return Device.Of(p) != null; }

    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_SetExternalTriggerCycle(CHWDeviceOEMPA* p, enumDigitalInput eInput) { return Device.Set(p, "ExternalTriggerCycle", eInput); }
    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_SetExternalTriggerSequence(CHWDeviceOEMPA* p, enumDigitalInput eInput) { return Device.Set(p, "ExternalTriggerSequence", eInput); }
    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_GetExternalTriggerCycle(CHWDeviceOEMPA* p, enumDigitalInput* peInput) { return Device.Out(p, "ExternalTriggerCycle", peInput, default(enumDigitalInput)); }
    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_GetExternalTriggerSequence(CHWDeviceOEMPA* p, enumDigitalInput* peInput) { return Device.Out(p, "ExternalTriggerSequence", peInput, default(enumDigitalInput)); }

    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_SetDigitalOutput(CHWDeviceOEMPA* p, int iIndex, enumOEMPAMappingDigitalOutput eMapping)
    {
        return iIndex >= 0 && iIndex < Device.DigitalOutputCount && Device.Set(p, "DigitalOutput" + iIndex, eMapping);
    }

    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_GetDigitalOutput(CHWDeviceOEMPA* p, int iIndex, enumOEMPAMappingDigitalOutput* peMapping)
    {
        return iIndex >= 0 && iIndex < Device.DigitalOutputCount && Device.Out(p, "DigitalOutput" + iIndex, peMapping, default(enumOEMPAMappingDigitalOutput));
    }

    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_GetEncoderDebouncer(CHWDeviceOEMPA* p, double* pdValue) { return Device.Out(p, "EncoderDebouncer", pdValue, 0.0); }
    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_GetDigitalDebouncer(CHWDeviceOEMPA* p, double* pdValue) { return Device.Out(p, "DigitalDebouncer", pdValue, 0.0); }
    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_GetDigitalInput(CHWDeviceOEMPA* p, uint* pdwData) { return Device.Out(p, "DigitalInput", pdwData, 0u); }

    #region Per-cycle settings
    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_GetGainDigital(CHWDeviceOEMPA* p, int iCycle, double* pdGain) { return Device.OutCycle(p, iCycle, "GainDigital", pdGain); }
    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_GetBeamCorrection(CHWDeviceOEMPA* p, int iCycle, float* pfGain) { return Device.OutCycle(p, iCycle, "BeamCorrection", pfGain); }
    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_GetGainAnalog(CHWDeviceOEMPA* p, int iCycle, float* pfGain) { return Device.OutCycle(p, iCycle, "GainAnalog", pfGain); }
    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_EnableDAC(CHWDeviceOEMPA* p, int iCycle, bool bEnable) { return Device.SetCycle(p, iCycle, "DAC", bEnable); }
    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_GetEnableDAC(CHWDeviceOEMPA* p, int iCycle, bool* pbEnable) { return Device.OutCycle(p, iCycle, "DAC", pbEnable); }
    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_SetAscanRectification(CHWDeviceOEMPA* p, int iCycle, enumRectification eRectification) { return Device.SetCycle(p, iCycle, "AscanRectification", eRectification); }
    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_GetAscanRectification(CHWDeviceOEMPA* p, int iCycle, enumRectification* peRectification) { return Device.OutCycle(p, iCycle, "AscanRectification", peRectification); }
    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_GetAscanStart(CHWDeviceOEMPA* p, int iCycle, double* pdStart) { return Device.OutCycle(p, iCycle, "AscanStart", pdStart); }

    /// <summary>
    /// The point count follows from the range, the 10 ns sampling clock and the point factor.
    /// </summary>
    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_GetAscanRange(CHWDeviceOEMPA* p, int iCycle, double* pdRange, enumCompressionType* peCompressionType, int* plPointCount, int* plPointFactor)
    {
        Dictionary<string, string> cycle = Device.Cycle(p, iCycle);
        if (cycle == null || pdRange == null || peCompressionType == null || plPointCount == null || plPointFactor == null) return false;
        *pdRange = Device.Get(cycle, "AscanRange", 0.0);
        *peCompressionType = Device.Get(cycle, "CompressionType", default(enumCompressionType));
        *plPointFactor = Math.Max(1, Device.Get(cycle, "PointFactor", 1));
        *plPointCount = (int)Math.Round(*pdRange / (Device.ClockPeriod * 1.0e-9) / *plPointFactor);
        return true;
    }

    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_SetFilterIndex(CHWDeviceOEMPA* p, int iCycle, enumOEMPAFilterIndex eFilterIndex)
    {
        return (int)eFilterIndex >= 0 && (int)eFilterIndex <= Device.FilterCount && Device.SetCycle(p, iCycle, "FilterIndex", eFilterIndex);
    }

    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_GetFilterIndex(CHWDeviceOEMPA* p, int iCycle, enumOEMPAFilterIndex* peFilterIndex) { return Device.OutCycle(p, iCycle, "FilterIndex", peFilterIndex); }
    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_GetTimeSlot(CHWDeviceOEMPA* p, int iCycle, double* pdTime) { return Device.OutCycle(p, iCycle, "TimeSlot", pdTime); }

    static int BytePerPoint(enumBitSize eBitSize)
    {
        return (eBitSize == enumBitSize.e12Bits || eBitSize == enumBitSize.e16Bits) ? 2 : 1;
    }

    /// <summary>
    /// The shortest time slot carries the A-scan at the maximum throughput, plus the recovery time.
    /// </summary>
    public static unsafe double csSNDriverOEMPA_CHWDeviceOempa_GetTimeSlotMinimum(CHWDeviceOempa* p, int lAscanPointCount, enumBitSize eAscanBitSize)
    {
        if (Device.Of(p) == null) return 0.0;
        return lAscanPointCount * BytePerPoint(eAscanBitSize) / Device.MaximumThroughput + Device.FWAscanRecoveryTime;
    }

    public static unsafe double csSNDriverOEMPA_GetAscanThroughput(CHWDeviceOempa* p, double dTimeSlot, int lAscanPointCount, enumBitSize eAscanBitSize)
    {
        if (Device.Of(p) == null || dTimeSlot <= 0.0) return 0.0;
        return lAscanPointCount * BytePerPoint(eAscanBitSize) / dTimeSlot;
    }

    /// <summary>
    /// With FMC enabled, one sub time slot for each element from the FMC start to stop by step.
    /// </summary>
    public static unsafe int csSNDriverOEMPA_GetFMCSubTimeSlotCount(CHWDeviceOempa* p)
    {
        if (!Device.Get(p, "FMCEnabled", false)) return 0;
        int iStep = Math.Max(1, Device.Get(p, "FMCElementStep", 1));
        return Math.Max(0, (Device.Get(p, "FMCElementStop", Device.ElementCountMax - 1) - Device.Get(p, "FMCElementStart", 0)) / iStep + 1);
    }

    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_GetFMCSubTimeSlotAcq(CHWDeviceOempa* p, int iCycle, double* pdSubTimeSlot) { return Device.OutCycle(p, iCycle, "FMCSubTimeSlotAcq", pdSubTimeSlot); }
    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_GetFMCSubTimeSlotReplay(CHWDeviceOempa* p, int iCycle, double* pdSubTimeSlot) { return Device.OutCycle(p, iCycle, "FMCSubTimeSlotReplay", pdSubTimeSlot); }
    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_GetAscanAcqIdChannelProbe(CHWDeviceOEMPA* p, int iCycle, ushort* pwID) { return Device.OutCycle(p, iCycle, "AcqIdChannelProbe", pwID); }
    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_GetAscanAcqIdChannelScan(CHWDeviceOEMPA* p, int iCycle, ushort* pwID) { return Device.OutCycle(p, iCycle, "AcqIdChannelScan", pwID); }
    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_GetAscanAcqIdChannelCycle(CHWDeviceOEMPA* p, int iCycle, ushort* pwID) { return Device.OutCycle(p, iCycle, "AcqIdChannelCycle", pwID); }
    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_EnableAscanMaximum(CHWDeviceOEMPA* p, int iCycle, bool bEnable) { return Device.SetCycle(p, iCycle, "AscanMaximum", bEnable); }
    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_GetEnableAscanMaximum(CHWDeviceOEMPA* p, int iCycle, bool* pbEnable) { return Device.OutCycle(p, iCycle, "AscanMaximum", pbEnable); }
    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_EnableAscanMinimum(CHWDeviceOEMPA* p, int iCycle, bool bEnable) { return Device.SetCycle(p, iCycle, "AscanMinimum", bEnable); }
    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_GetEnableAscanMinimum(CHWDeviceOEMPA* p, int iCycle, bool* pbEnable) { return Device.OutCycle(p, iCycle, "AscanMinimum", pbEnable); }
    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_EnableAscanSaturation(CHWDeviceOEMPA* p, int iCycle, bool bEnable) { return Device.SetCycle(p, iCycle, "AscanSaturation", bEnable); }
    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_GetEnableAscanSaturation(CHWDeviceOEMPA* p, int iCycle, bool* pbEnable) { return Device.OutCycle(p, iCycle, "AscanSaturation", pbEnable); }

    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_GetGateModeThreshold(CHWDeviceOEMPA* p, int iCycle, int iGate, bool* pbEnable, enumGateModeAmp* peModeAmp, enumGateModeTof* peModeTof, enumRectification* peRectification, double* pdThresholdPercent)
    {
        return Device.OutCycle(p, iCycle, Device.Gate(iGate, "Enable"), pbEnable)
            && Device.OutCycle(p, iCycle, Device.Gate(iGate, "ModeAmp"), peModeAmp)
            && Device.OutCycle(p, iCycle, Device.Gate(iGate, "ModeTof"), peModeTof)
            && Device.OutCycle(p, iCycle, Device.Gate(iGate, "Rectification"), peRectification)
            && Device.OutCycle(p, iCycle, Device.Gate(iGate, "Threshold"), pdThresholdPercent);
    }

    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_GetGateStart(CHWDeviceOEMPA* p, int iCycle, int iGate, double* pdStart) { return Device.OutCycle(p, iCycle, Device.Gate(iGate, "Start"), pdStart); }
    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_GetGateStop(CHWDeviceOEMPA* p, int iCycle, int iGate, double* pdStop) { return Device.OutCycle(p, iCycle, Device.Gate(iGate, "Stop"), pdStop); }
    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_GetGateAcqIDAmp(CHWDeviceOEMPA* p, int iGate, int iCycle, ushort* pwID) { return Device.OutCycle(p, iCycle, Device.Gate(iGate, "AcqIDAmp"), pwID); }
    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_GetGateAcqIDTof(CHWDeviceOEMPA* p, int iGate, int iCycle, ushort* pwID) { return Device.OutCycle(p, iCycle, Device.Gate(iGate, "AcqIDTof"), pwID); }
    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_GetTrackingGateStart(CHWDeviceOEMPA* p, int iCycle, int iGate, bool* pbEnable, int* piCycle, int* piGate) { return Device.OutTracking(p, iCycle, Device.Gate(iGate, "TrackingStart"), pbEnable, piCycle, piGate); }
    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_GetTrackingGateStop(CHWDeviceOEMPA* p, int iCycle, int iGate, bool* pbEnable, int* piCycle, int* piGate) { return Device.OutTracking(p, iCycle, Device.Gate(iGate, "TrackingStop"), pbEnable, piCycle, piGate); }
    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_GetTrackingAscan(CHWDeviceOEMPA* p, int iCycle, bool* pbEnable, int* piCycle, int* piGate) { return Device.OutTracking(p, iCycle, "TrackingAscan", pbEnable, piCycle, piGate); }
    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_GetTrackingDac(CHWDeviceOEMPA* p, int iCycle, bool* pbEnable, int* piCycle, int* piGate) { return Device.OutTracking(p, iCycle, "TrackingDac", pbEnable, piCycle, piGate); }

    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_ResetTrackingTable(CHWDeviceOEMPA* p)
    {
        Device device = Device.Of(p);
        if (device == null) return false;
        foreach (Dictionary<string, string> cycle in device.Setup.Cycles)
            foreach (string key in cycle.Keys.Where(k => k.Contains("Tracking")).ToList()) cycle.Remove(key);
        return true;
    }

    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_GetEmissionWedgeDelay(CHWDeviceOEMPA* p, int iCycle, int iCountMax, double* pdWedgeDelay) { return Device.OutCycleArray(p, iCycle, "EmissionWedgeDelay", pdWedgeDelay, iCountMax); }
    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_GetReceptionWedgeDelay(CHWDeviceOEMPA* p, int iCycle, int iCountMax, double* pdWedgeDelay) { return Device.OutCycleArray(p, iCycle, "ReceptionWedgeDelay", pdWedgeDelay, iCountMax); }

    /// <summary>
    /// The 128 elements share the channels through a multiplexer: the elements it connects in a
    /// cycle are the emission and reception apertures.
    /// </summary>
    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_IsMultiplexer(CHWDeviceOEMPA* p) { return Device.Of(p) != null && Device.Multiplexer; }

    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_GetMultiplexerEnable(CHWDeviceOEMPA* p, int iCycle, uint* adwEmission, uint* adwReception)
    {
        return csSNDriverOEMPA_CHWDeviceOempa_GetEmissionEnable(p, iCycle, adwEmission) && csSNDriverOEMPA_CHWDeviceOempa_GetReceptionEnable(p, iCycle, adwReception);
    }

    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_GetMultiplexerEnable(CHWDeviceOEMPA* p, int iCycle, uint* adwAperture)
    {
        uint* adwReception = stackalloc uint[4];
        if (!csSNDriverOEMPA_CHWDeviceOempa_GetMultiplexerEnable(p, iCycle, adwAperture, adwReception)) return false;
        for (int i = 0; i < 4; i++) adwAperture[i] |= adwReception[i];
        return true;
    }

    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_GetEmissionEnable(CHWDeviceOEMPA* p, int iCycle, uint* adwAperture) { return Device.OutCycleArray(p, iCycle, "EmissionEnable", adwAperture, 4); }
    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_GetReceptionEnable(CHWDeviceOEMPA* p, int iCycle, uint* adwAperture) { return Device.OutCycleArray(p, iCycle, "ReceptionEnable", adwAperture, 4); }
    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_EnableDDF(CHWDeviceOEMPA* p, int iCycle, bool bEnable) { return Device.SetCycle(p, iCycle, "DDF", bEnable); }
    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_GetEnableDDF(CHWDeviceOEMPA* p, int iCycle, bool* pbEnable) { return Device.OutCycle(p, iCycle, "DDF", pbEnable); }

    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_GetEnableDDF(CHWDeviceOEMPA* p, int iCycle, enumFocusing* peFocusing)
    {
        bool bDDF;
        if (peFocusing == null || !csSNDriverOEMPA_CHWDeviceOempa_GetEnableDDF(p, iCycle, &bDDF)) return false;
        *peFocusing = bDDF ? enumFocusing.eDDF : enumFocusing.eStandard;
        return true;
    }

    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_EnableMultiHWChannelAcquisition(CHWDeviceOempa* p, int iCycle, int iCycleCount, bool bEnable)
    {
        if (iCycleCount <= 0 || Device.Cycle(p, iCycle) == null || Device.Cycle(p, iCycle + iCycleCount - 1) == null) return false;
        for (int i = iCycle; i < iCycle + iCycleCount; i++) Device.SetCycle(p, i, "MultiHWChannelAcquisition", bEnable);
        return true;
    }

    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_GetEnableMultiHWChannelAcquisition(CHWDeviceOempa* p, int iCycle, bool* pbEnable) { return Device.OutCycle(p, iCycle, "MultiHWChannelAcquisition", pbEnable); }

    /// <summary>
    /// With several HW channels in one acquisition, the A-scan range is bounded by the fixed
    /// characteristic; without them there is none.
    /// </summary>
    public static unsafe double csSNDriverOEMPA_CHWDeviceOempa_GetMultiHWChannelRangeMax(CHWDeviceOempa* p) { return Device.Get(p, "MultiHWChannelEnabled", false) ? Device.MultiHWChannelRangeMax : 0.0; }
    #endregion

    public static unsafe bool csSNDriverOEMPA_CHWDeviceOempa_SetSettingId(CHWDeviceOEMPA* p, uint dwSettingId) { return Device.Set(p, "SettingId", dwSettingId); }
}
