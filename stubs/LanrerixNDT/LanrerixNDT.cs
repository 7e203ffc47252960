// Stand-in for the native driver's device-level classes (CHWDevice, CSWFilterOEMPA, the register
// access of X80_Acquisition) working on the stand-in device state of Device.cs.
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace LanrerixNDT.OEMPA
{
    public enum AcquisitionState : int { }
    public enum enumOEMPAFilter : int { }
}

namespace LanrerixNDT
{
    public static unsafe class CHWDevice
    {
        /// <summary>
        /// Kept here by the managed wrapper so that its HW memory callback lives as long as the driver.
        /// </summary>
        public static OemPaCallbackHWMemory pCallback;
        static OemPaCallbackHWMemory g_CallbackHWMemory;
        internal static OemPaCallbackCustomizedAPI g_CallbackCustomizedAPI;

        public static void SetCallbackHWMemory(OemPaCallbackHWMemory callback)
        {
            g_CallbackHWMemory = callback;
        }

        public static Delegate GetCallbackHWMemory()
        {
            return g_CallbackHWMemory;
        }

        public static void SetCallbackCustomizedAPI(OemPaCallbackCustomizedAPI callback)
        {
            g_CallbackCustomizedAPI = callback;
        }

        /// <summary>
        /// Binds the device to the managed object that owns it; the callbacks get this handle back.
        /// </summary>
        public static NativeHandle* Alloc(global::CHWDevice* p, object owner)
        {
            Device device = Device.Of(p);
            if (device == null) return null;
            NativeHandle* pHandle = (NativeHandle*)Marshal.AllocHGlobal(sizeof(NativeHandle));
            pHandle->Object = GCHandle.ToIntPtr(GCHandle.Alloc(owner, GCHandleType.Weak));
            pHandle->DeviceId = device.Id;
            device.Handle = pHandle;
            return pHandle;
        }

        public static void Free(NativeHandle* pHandle, bool bFreeObject)
        {
            if (pHandle == null) return;
            Device device = Device.Find(pHandle->DeviceId);
            if (device != null && device.Handle == pHandle) device.Handle = null;
            if (bFreeObject) GCHandle.FromIntPtr(pHandle->Object).Free();
            Marshal.FreeHGlobal((IntPtr)pHandle);
        }

        public static int GetDeviceId(global::CHWDevice* p)
        {
            Device device = Device.Of(p);
            return (device == null) ? -1 : device.Id;
        }

        public static int GetMonitorPort(int iDeviceId)
        {
            return (Device.Find(iDeviceId) == null) ? -1 : Device.MonitorPortBase + iDeviceId;
        }

        public static int GetHardwareLink(global::CHWDevice* p) { return Device.Get(p, "HardwareLink", 0); }
        public static int GetMasterDeviceId(global::CHWDevice* p) { return Device.Get(p, "MasterDeviceId", -1); }
        public static int GetDefaultHwLink(global::CHWDevice* p) { return Device.Get(p, "DefaultHwLink", 0); }
        public static bool IsDefaultHwLinkEnabled(global::CHWDevice* p) { return Device.Get(p, "DefaultHwLinkEnabled", false); }

        /// <summary>
        /// Links this device as a slave of another existing device, which becomes its master.
        /// </summary>
        public static bool SlaveConnect(global::CHWDevice* p, int iMasterDeviceId)
        {
            Device device = Device.Of(p);
            Device master = Device.Find(iMasterDeviceId);
            if (device == null || master == null || master == device) return false;
            master.State["HardwareLink"] = "1";
            device.State["HardwareLink"] = "2";
            device.State["MasterDeviceId"] = Device.Format(iMasterDeviceId);
            return true;
        }

        public static bool SlaveDisconnect(global::CHWDevice* p)
        {
            Device device = Device.Of(p);
            if (device == null || Device.Get(device.State, "HardwareLink", 0) != 2) return false;
            Device master = Device.Find(Device.Get(device.State, "MasterDeviceId", -1));
            device.State.Remove("HardwareLink");
            device.State.Remove("MasterDeviceId");
            if (master != null && !Device.All().Any(other => Device.Get(other.State, "MasterDeviceId", -1) == master.Id)) master.State.Remove("HardwareLink");
            return true;
        }

        public static bool IsDriverEncoderManagementEnabled(global::CHWDevice* p) { return Device.Get(p, "DriverEncoderManagement", false); }
        public static void EnableDriverEncoderManagement(global::CHWDevice* p, bool bEnable) { Device.Set(p, "DriverEncoderManagement", bEnable); }

        /// <summary>
        /// A locked device takes the register writes; the driver-wide defaults switch the pulser off
        /// when locking and on when unlocking.
        /// </summary>
        public static bool LockDevice(global::CHWDevice* p, OEMPA.AcquisitionState eAcqState)
        {
            Device device = Device.Of(p);
            if (device == null || Device.Get(device.State, "Locked", false)) return false;
            device.State["Locked"] = Device.Format(true);
            device.State["AcquisitionState"] = Device.Format((int)eAcqState);
            if (DriverOEMPA.g_bLockDefaultDisablePulser) device.Setup.Root["PulserEnabled"] = Device.Format(false);
            return true;
        }

        public static bool UnlockDevice(global::CHWDevice* p, OEMPA.AcquisitionState eAcqState)
        {
            Device device = Device.Of(p);
            if (device == null || !Device.Get(device.State, "Locked", false)) return false;
            device.State["Locked"] = Device.Format(false);
            device.State["AcquisitionState"] = Device.Format((int)eAcqState);
            if (DriverOEMPA.g_bUnlockDefaultEnablePulser) device.Setup.Root["PulserEnabled"] = Device.Format(true);
            return true;
        }

        public static bool IsDeviceLocked(global::CHWDevice* p) { return Device.Get(p, "Locked", false); }
        public static uint GetSettingId(global::CHWDevice* p) { return Device.Get(p, "SettingId", 0u); }
        public static bool Flush(global::CHWDevice* p) { return Device.Of(p) != null; }
    }

    public static unsafe class CSWFilterOEMPA
    {
        static System.Collections.Generic.Dictionary<string, string> Filter(global::CSWFilterOEMPA* p)
        {
            Device device = Device.Of(p);
            return (device == null) ? null : device.Setup.Filters[Device.IndexOf(p)];
        }

        static bool Set(global::CSWFilterOEMPA* p, string key, object value)
        {
            System.Collections.Generic.Dictionary<string, string> filter = Filter(p);
            if (filter == null) return false;
            filter[key] = Device.Format(value);
            return true;
        }

        public static bool SetFilter(global::CSWFilterOEMPA* p, OEMPA.enumOEMPAFilter eFilter) { return Set(p, "Filter", (int)eFilter); }
        public static bool SetTitle(global::CSWFilterOEMPA* p, char* pTitle) { return Set(p, "Title", Device.Text(pTitle) ?? ""); }
        public static bool SetScale(global::CSWFilterOEMPA* p, ushort wScale) { return Set(p, "Scale", wScale); }

        public static bool SetCoefficientCount(global::CSWFilterOEMPA* p, int iCoefficientCount)
        {
            System.Collections.Generic.Dictionary<string, string> filter = Filter(p);
            if (filter == null || iCoefficientCount < 0 || iCoefficientCount > Device.CoefficientCountMax) return false;
            short[] coefficients = Device.GetArray<short>(filter, "Coefficients");
            Array.Resize(ref coefficients, iCoefficientCount);
            Device.SetArray(filter, "Coefficients", coefficients);
            return true;
        }

        public static bool SetCoefficient(global::CSWFilterOEMPA* p, int iCoefficientIndex, short wValue)
        {
            System.Collections.Generic.Dictionary<string, string> filter = Filter(p);
            if (filter == null) return false;
            short[] coefficients = Device.GetArray<short>(filter, "Coefficients");
            if (iCoefficientIndex < 0 || iCoefficientIndex >= coefficients.Length) return false;
            coefficients[iCoefficientIndex] = wValue;
            Device.SetArray(filter, "Coefficients", coefficients);
            return true;
        }
    }

    public static unsafe class X80_Acquisition
    {
        public static bool WriteHW(global::CHWDevice* p, int iCount, uint dwAddress, uint* pdwData, int iSize)
        {
            Device device = Device.Of(p);
            if (device == null || pdwData == null || iCount < 0) return false;
            for (int i = 0; i < iCount; i++) Write(device, dwAddress + (uint)(i * iSize), pdwData[i], iSize);
            return true;
        }

        public static bool WriteHW(global::CHWDevice* p, uint dwAddress, uint dwData, int iSize)
        {
            Device device = Device.Of(p);
            if (device == null) return false;
            Write(device, dwAddress, dwData, iSize);
            return true;
        }

        public static bool ReadHW(global::CHWDevice* p, int iCount, uint dwAddress, uint* pdwData, int iSize)
        {
            Device device = Device.Of(p);
            if (device == null || pdwData == null || iCount < 0) return false;
            for (int i = 0; i < iCount; i++) pdwData[i] = Read(device, dwAddress + (uint)(i * iSize), iSize);
            return true;
        }

        public static bool ReadHW(global::CHWDevice* p, uint dwAddress, uint* pdwData, int iSize)
        {
            return ReadHW(p, 1, dwAddress, pdwData, iSize);
        }

        static void Write(Device device, uint dwAddress, uint dwData, int iSize)
        {
            device.Registers[dwAddress] = dwData;
            device.ReportHWMemory(dwAddress, dwData, iSize);
        }

        static uint Read(Device device, uint dwAddress, int iSize)
        {
            uint dwData = device.Registers.TryGetValue(dwAddress, out uint dwValue) ? dwValue : 0;
            device.ReportHWMemory(dwAddress, dwData, iSize);
            return dwData;
        }
    }
}
