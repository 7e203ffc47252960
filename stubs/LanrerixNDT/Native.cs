// Stand-in for the native OEMPA driver's types: the structures the managed wrapper holds through
// pointers, the driver's enumerations and its HW memory callback. Nothing here talks to a device.
using System;

/// <summary>
/// Every device object handed out by the stand-in is a small block that names its device and, for
/// filters and encoders, its index. The pointer types below all share this layout.
/// </summary>
public struct CHWDeviceOEMPA { public int DeviceId; public int Index; }
public partial struct CHWDeviceOempa { public int DeviceId; public int Index; }
public struct CHWDevice { public int DeviceId; public int Index; }
public struct CSWDevice { public int DeviceId; public int Index; }
public struct CSWDeviceOEMPA { public int DeviceId; public int Index; }
public struct CSWFilterOEMPA { public int DeviceId; public int Index; }
public struct CSWEncoder { public int DeviceId; public int Index; }

/// <summary>
/// Binds a device to the managed object that owns it: Object is a GC handle to that object.
/// </summary>
public struct NativeHandle { public IntPtr Object; public int DeviceId; }

/// <summary>
/// The setup's root as the customized API sees it while a setup file is read or written.
/// </summary>
public struct structRoot
{
    public int iCycleCount;
    public enumBitSize eAscanBitSize;
    public enumAscanRequest eAscanRequest;
    public double dAscanRequestFrequency;
    public enumOEMPATrigger eTriggerMode;
}

/// <summary>
/// Per-cycle structures of the native driver; the stand-in hands none to the customized API.
/// </summary>
public struct structCycle { public int iCycle; }
public struct CFocalLaw { public int iCycle; }

/// <summary>
/// Acquisition information that the software encoders are processed from.
/// </summary>
public unsafe struct structAcqInfoEx
{
    public fixed int lEncoder[2];
}

/// <summary>
/// Wizard objects of the UT kernel: their content is kept by the stand-in under the id.
/// </summary>
public struct CUTWizardSystem { public int Id; }
public struct CUTChannels { public int Id; }

public unsafe delegate void OemPaCallbackHWMemory(NativeHandle* pHandle, bool bMaster, uint dwAddress, uint dwData, int iSize);
public unsafe delegate void OemPaCallbackCustomizedAPI(NativeHandle* pHandle, char* pFileName, enumStepCustomizedAPI eStep, structRoot* pRoot, structCycle* pCycle, CFocalLaw* pEmission, CFocalLaw* pReception);

// The driver's enumerations: the managed wrapper casts its own enumerations to these by value.
public enum enumAcquisitionState : int { OEMPA_ACQ_STATE_RUN = 2 }
public enum enumStepCustomizedAPI : int { eReadFileWriteHW_Enter = 0, eWriteHW_Enter = 1, eWriteHW_Leave = 2, eReadFileWriteHW_Leave = 3, eWriteFile_Enter = 4, eWriteFile_Leave = 5 }
public enum enumConnectionState : int { eDisconnected = 0, eConnected = 1 }
public enum enumOEMPATrigger : int { eOEMPASoftware = 5 }
public enum enumOEMPAFilterIndex : int { eOEMPAFilterOff = 0 }
public enum enumAcquisitionFifo : int { eFifoAscan = 0, eFifoCscan = 1, eFifoIO = 2 }
public enum enumBitSize : int { e8Bits = 0, e12Bits = 1, e16Bits = 2 }
public enum enumAscanRequest : int { }
public enum enumCompressionType : int { }
public enum enumDigitalInput : int { }
public enum enumEncoderType : int { }
public enum enumFocusing : int { eStandard = 0, eDDF = 1 }
public enum enumGateModeAmp : int { }
public enum enumGateModeTof : int { }
public enum enumIndexDigitalInput : int { }
public enum enumKeepAlive : int { }
public enum enumOEMPAEncoderDirection : int { }
public enum enumOEMPAMappingDigitalOutput : int { }
public enum enumOEMPARequestCscan : int { }
public enum enumOEMPARequestIO : int { }
public enum enumRectification : int { }
public enum enumUnit : int { }
public enum enumUpdateStatus : int { }
