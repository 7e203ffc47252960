// Stand-in for the UT kernel's wizard: the wizard system (specimen, wedge, probe) and the channel
// (scans, A-scan gate, C-scan gates) that the wizard template hands its settings to, and the setup
// file computed from them in the stand-in's own format (see Device.cs).
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using LanrerixNDT;

public static unsafe partial class Module1
{
    sealed class WizardScan
    {
        public bool Linear;
        public int ElementCount, ElementStart, ElementStop, ElementStep, DepthMode;
        public double DepthEmission, AngleStart, AngleStop, AngleStep;
        public double[] DepthReception;
    }

    sealed class WizardGate
    {
        public bool Enable;
        public double Start, Stop, Threshold;
        public enumRectification Rectification;
        public enumGateModeAmp ModeAmp;
        public enumGateModeTof ModeTof;
    }

    sealed class WizardSystem
    {
        public int Specimen, Wave, ProbeElementCount;
        public double SpecimenVelocity, SpecimenRadius, WedgeVelocity, WedgeHeight, WedgeAngle, ProbePitch, ProbeFrequency, ProbeRadius;
        public bool WedgeEnable;
    }

    sealed class WizardChannels
    {
        public int DeviceId;
        public WizardSystem System;
        public List<WizardScan> Scans = new List<WizardScan>();
        public double AscanStart, AscanRange, TimeSlot;
        public WizardGate[] Gates = new WizardGate[Device.GateCount];
    }

    static readonly Dictionary<int, object> g_Wizards = new Dictionary<int, object>();
    static int g_iNextWizardId;

    static int* NewWizardObject(object wizard)
    {
        int* p = (int*)Marshal.AllocHGlobal(sizeof(int));
        lock (g_Wizards)
        {
            *p = g_iNextWizardId++;
            g_Wizards[*p] = wizard;
        }
        return p;
    }

    static void DeleteWizardObject(int* p)
    {
        if (p == null) return;
        lock (g_Wizards) g_Wizards.Remove(*p);
        Marshal.FreeHGlobal((IntPtr)p);
    }

    static T Wizard<T>(int* p) where T : class
    {
        if (p == null) return null;
        lock (g_Wizards) return g_Wizards.TryGetValue(*p, out object wizard) ? wizard as T : null;
    }

    public static CUTWizardSystem* UTKernel_WizardSystemNew() { return (CUTWizardSystem*)NewWizardObject(new WizardSystem()); }
    public static void UTKernel_WizardSystemDelete(CUTWizardSystem* p) { DeleteWizardObject((int*)p); }
    public static CUTChannels* UTKernel_ChannelsNew(int iDeviceId) { return (CUTChannels*)NewWizardObject(new WizardChannels { DeviceId = iDeviceId }); }
    public static void UTKernel_ChannelsDelete(CUTChannels* p) { DeleteWizardObject((int*)p); }

    public static bool UTKernel_WizardLink(CUTWizardSystem* pSystem, CUTChannels* pChannel)
    {
        WizardSystem system = Wizard<WizardSystem>((int*)pSystem);
        WizardChannels channels = Wizard<WizardChannels>((int*)pChannel);
        if (system == null || channels == null) return false;
        channels.System = system;
        return true;
    }

    public static bool UTKernel_WizardSetSpecimen(CUTWizardSystem* p, int eSpecimen, double dVelocity, int eWave, double dRadius)
    {
        WizardSystem system = Wizard<WizardSystem>((int*)p);
        if (system == null || dVelocity <= 0.0) return false;
        system.Specimen = eSpecimen; system.SpecimenVelocity = dVelocity; system.Wave = eWave; system.SpecimenRadius = dRadius;
        return true;
    }

    public static bool UTKernel_WizardSetWedge(CUTWizardSystem* p, bool bEnable, double dVelocity, double dHeight, double dAngle)
    {
        WizardSystem system = Wizard<WizardSystem>((int*)p);
        if (system == null || (bEnable && dVelocity <= 0.0)) return false;
        system.WedgeEnable = bEnable; system.WedgeVelocity = dVelocity; system.WedgeHeight = dHeight; system.WedgeAngle = dAngle;
        return true;
    }

    public static bool UTKernel_WizardSetProbe(CUTWizardSystem* p, int iElementCount, double dPitch, double dFrequency, double dRadius)
    {
        WizardSystem system = Wizard<WizardSystem>((int*)p);
        if (system == null || iElementCount <= 0 || iElementCount > Device.ElementCountMax) return false;
        system.ProbeElementCount = iElementCount; system.ProbePitch = dPitch; system.ProbeFrequency = dFrequency; system.ProbeRadius = dRadius;
        return true;
    }

    public static bool UTKernel_ChannelsSetScanCount(CUTChannels* p, int iScanCount)
    {
        WizardChannels channels = Wizard<WizardChannels>((int*)p);
        if (channels == null || iScanCount < 0) return false;
        channels.Scans = new List<WizardScan>();
        for (int i = 0; i < iScanCount; i++) channels.Scans.Add(new WizardScan());
        return true;
    }

    public static bool UTKernel_ChannelsSetScan(CUTChannels* p, int iScan, bool bLinear, int iElementCount, double dDepthEmission, double* adDepthReception, int iDepthCount,
        double dAngleStart, double dAngleStop, double dAngleStep, int iElementStart, int iElementStop, int iElementStep, int eDepthMode)
    {
        WizardChannels channels = Wizard<WizardChannels>((int*)p);
        if (channels == null || iScan < 0 || iScan >= channels.Scans.Count) return false;
        double[] depthReception = new double[iDepthCount];
        for (int i = 0; i < iDepthCount; i++) depthReception[i] = adDepthReception[i];
        channels.Scans[iScan] = new WizardScan
        {
            Linear = bLinear, ElementCount = iElementCount, DepthEmission = dDepthEmission, DepthReception = depthReception,
            AngleStart = dAngleStart, AngleStop = dAngleStop, AngleStep = dAngleStep,
            ElementStart = iElementStart, ElementStop = iElementStop, ElementStep = iElementStep, DepthMode = eDepthMode
        };
        return true;
    }

    public static bool UTKernel_ChannelsSetGateAscan(CUTChannels* p, double dStart, double dRange, double dTimeSlot)
    {
        WizardChannels channels = Wizard<WizardChannels>((int*)p);
        if (channels == null) return false;
        channels.AscanStart = dStart; channels.AscanRange = dRange; channels.TimeSlot = dTimeSlot;
        return true;
    }

    public static bool UTKernel_ChannelsSetGateCscan(CUTChannels* p, int iGate, bool bEnable, double dStart, double dStop, double dThreshold,
        enumRectification eRectification, enumGateModeAmp eModeAmp, enumGateModeTof eModeTof)
    {
        WizardChannels channels = Wizard<WizardChannels>((int*)p);
        if (channels == null || iGate < 0 || iGate >= Device.GateCount) return false;
        channels.Gates[iGate] = new WizardGate { Enable = bEnable, Start = dStart, Stop = dStop, Threshold = dThreshold, Rectification = eRectification, ModeAmp = eModeAmp, ModeTof = eModeTof };
        return true;
    }

    /// <summary>
    /// Writes the setup computed from the wizard: for each scan in order, a linear scan gives one
    /// cycle per aperture position from ElementStart to ElementStop by ElementStep, another scan
    /// one cycle per angle from AngleStart to AngleStop by AngleStep (one when the step is 0). An
    /// aperture past the probe's last element makes it fail.
    /// </summary>
    public static bool OEMPA_ReadWizardWriteFile(CHWDeviceOEMPA* pHWDeviceOEMPA, CUTWizardSystem* pWizardSystem, CUTChannels* pChannel, char* pFileName)
    {
        WizardSystem system = Wizard<WizardSystem>((int*)pWizardSystem);
        WizardChannels channels = Wizard<WizardChannels>((int*)pChannel);
        if (Device.Of(pHWDeviceOEMPA) == null || system == null || channels == null || channels.System != system) return false;
        Setup setup = new Setup();
        foreach (WizardScan scan in channels.Scans)
        {
            int iStep = scan.Linear ? scan.ElementStep : 0;
            int iPositionCount = (scan.Linear && iStep > 0) ? Math.Max(0, (scan.ElementStop - scan.ElementStart) / iStep) + 1 : 1;
            int iAngleCount = (scan.Linear || scan.AngleStep == 0.0) ? 1 : Math.Max(0, (int)Math.Floor((scan.AngleStop - scan.AngleStart) / scan.AngleStep + 1.0e-9)) + 1;
            for (int iPosition = 0; iPosition < iPositionCount; iPosition++)
                for (int iAngle = 0; iAngle < iAngleCount; iAngle++)
                {
                    int iFirst = scan.ElementStart + iPosition * iStep;
                    if (iFirst < 1 || scan.ElementCount <= 0 || iFirst + scan.ElementCount - 1 > system.ProbeElementCount) return false;
                    setup.Cycles.Add(WizardCycle(system, channels, iFirst, scan.ElementCount));
                }
        }
        if (setup.Cycles.Count > Device.CycleCountMax) return false;
        return setup.Write(Device.Text(pFileName));
    }

    static Dictionary<string, string> WizardCycle(WizardSystem system, WizardChannels channels, int iFirst, int iElementCount)
    {
        Dictionary<string, string> cycle = new Dictionary<string, string>();
        uint[] aperture = new uint[4];
        double[] wedgeDelay = new double[iElementCount];
        for (int i = 0; i < iElementCount; i++)
        {
            int iElement = iFirst - 1 + i;
            aperture[iElement / 32] |= 1u << (iElement % 32);
            // Through the wedge, each element's path is its height under the element over the wedge velocity.
            if (system.WedgeEnable) wedgeDelay[i] = (system.WedgeHeight + iElement * system.ProbePitch * Math.Sin(system.WedgeAngle)) / system.WedgeVelocity;
        }
        Device.SetArray(cycle, "EmissionEnable", aperture);
        Device.SetArray(cycle, "ReceptionEnable", aperture);
        Device.SetArray(cycle, "EmissionWedgeDelay", wedgeDelay);
        Device.SetArray(cycle, "ReceptionWedgeDelay", wedgeDelay);
        cycle["AscanStart"] = Device.Format(channels.AscanStart);
        cycle["AscanRange"] = Device.Format(channels.AscanRange);
        cycle["TimeSlot"] = Device.Format(channels.TimeSlot);
        for (int iGate = 0; iGate < Device.GateCount; iGate++)
        {
            WizardGate gate = channels.Gates[iGate];
            if (gate == null || !gate.Enable) continue;
            cycle[Device.Gate(iGate, "Enable")] = Device.Format(true);
            cycle[Device.Gate(iGate, "Start")] = Device.Format(gate.Start);
            cycle[Device.Gate(iGate, "Stop")] = Device.Format(gate.Stop);
            cycle[Device.Gate(iGate, "Threshold")] = Device.Format(gate.Threshold);
            cycle[Device.Gate(iGate, "Rectification")] = Device.Format(gate.Rectification);
            cycle[Device.Gate(iGate, "ModeAmp")] = Device.Format(gate.ModeAmp);
            cycle[Device.Gate(iGate, "ModeTof")] = Device.Format(gate.ModeTof);
        }
        return cycle;
    }
}
