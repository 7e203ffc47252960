/*
 * Wraps a native hardware-device pointer for managed callers: most accessors forward to the
 * LanrerixNDT.CHWDevice or LanrerixNDT.X80_Acquisition wrappers, and answer -1, false, 0 or
 * csUnlinked when no native device is attached. A derived class attaches the device through the
 * protected Constructor, which also allocates a handle binding the native device to this object.
 * The static callbacks turn that handle back into the owning instance and forward to its
 * CallbackHWMemory and CallbackCustomizedAPI methods. Objects pinned through ListAddObject stay
 * pinned until the next LockDevice or UnlockDevice frees the pin list, and Free or Dispose
 * releases the handle.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

using csDriverOEMPA;

namespace csDriverOEMPA
{
    public class csHWDevice : IDisposable
    {
        /// <summary>
        /// Holds the pins made by ListAddObject; it is emptied on every lock and unlock and set to
        /// null by Free.
        /// </summary>
        private csPinList           m_List;
        private csSWDevice          m_csSWDevice;
        /// <summary>
        /// Null until Constructor runs and again after Free; nearly every forwarding method tests
        /// it before calling the native side.
        /// </summary>
        private unsafe CHWDevice*   m_pHWDevice;
        private unsafe CSWDevice*   m_pSWDevice;
        /// <summary>
        /// Kept as given and handed on to the customized API; GetAcquisitionParameter returns it
        /// unchanged.
        /// </summary>
        private object              m_csAcquisitionParameter;
        private csCustomizedAPI     m_csCustomizedAPI;
        private bool                m_bDigitalEdgesOnly;
        /// <summary>
        /// Handle from LanrerixNDT.CHWDevice.Alloc; its Object field is what Owner turns back into
        /// this instance when a callback arrives.
        /// </summary>
        public unsafe NativeHandle*	m_pointer;

        public TypeAcquisitionAscan_0x00010103	m_csAscan;
        public TypeAcquisitionCscan_0x00010X02	m_csCscan;
        public TypeAcquisitionIO_0x00010101		AcquisitionIo0;
        public TypeAcquisitionIO_1x00010101		AcquisitionIo1;
        public TypeAcquisitionInfo				m_csInfo;

        /// <summary>
        /// Called by CallbackHWMemory with this device as its first argument; while it is null,
        /// memory notifications are dropped.
        /// </summary>
        public TypeCallbackHWMemory	g_CallbackHWMemory;

        /// <summary>
        /// All pointers start null, so every forwarding call fails or returns its default until
        /// Constructor attaches a device.
        /// </summary>
        public unsafe csHWDevice()
        {
            m_csSWDevice = null;
            m_pHWDevice = null;
            m_pSWDevice = null;
            m_csAcquisitionParameter = null;
            m_csAscan = null;
            m_csCscan = null;
            AcquisitionIo0 = null;
            AcquisitionIo1 = null;
            m_csInfo = null;

            m_bDigitalEdgesOnly = false;
            m_pointer = null;

            g_CallbackHWMemory = null;
        }
        /// <summary>
        /// Runs Free through Dispose(false), so the handle is released even when Dispose is never
        /// called.
        /// </summary>
        ~csHWDevice()
        {
            Dispose(false);
        }

        /// <summary>
        /// Attaches the native device: its software device, the pin list, the handle that binds the
        /// device to this object, the customized API and the HW memory callback, through which every
        /// register access of the device reaches CallbackHWMemory.
        /// </summary>
        protected unsafe void Constructor(CHWDeviceOEMPA* pHWDeviceOEMPA, CHWDevice* pHWDevice, csCustomizedAPI csCustomizedAPI)
        {
            m_csSWDevice = new csSWDevice();
            m_csSWDevice.Constructor(pHWDeviceOEMPA, pHWDevice);
            m_pHWDevice = pHWDevice;
            m_pSWDevice = DriverOEMPA.HWDevice_GetSWDevice(pHWDevice);
            m_List = new csPinList();
            // Passing this lets the handle lead back to this instance, which is how the shared
            // static callbacks find the right device.
            m_pointer = LanrerixNDT.CHWDevice.Alloc(pHWDevice, this);
            m_csCustomizedAPI = csCustomizedAPI;
            // Only the first device to reach this point finds pCallback null and installs the
            // callbacks. Later devices reuse them and rely on Owner to route each call by handle.
            if (LanrerixNDT.CHWDevice.pCallback == null)
            {
                // The delegate is kept in pCallback, and GetCallbackHWMemory later compares the
                // installed callback against it.
                LanrerixNDT.CHWDevice.pCallback = new OemPaCallbackHWMemory(csHWDevice.HWMemoryCallback);
                LanrerixNDT.CHWDevice.SetCallbackHWMemory(LanrerixNDT.CHWDevice.pCallback);
                LanrerixNDT.CHWDevice.SetCallbackCustomizedAPI(new OemPaCallbackCustomizedAPI(csHWDevice.CustomizedAPICallback));
            }
        }

        /// <summary>
        /// The driver's callbacks name the device by its handle, which leads back to this object.
        /// </summary>
        private static unsafe csHWDevice Owner(NativeHandle* pHandle)
        {
            // A null handle, or a target that is not a csHWDevice, gives null; both callbacks then
            // drop the call.
            return (pHandle == null) ? null : GCHandle.FromIntPtr(pHandle->Object).Target as csHWDevice;
        }
        private static unsafe void HWMemoryCallback(NativeHandle* pHandle, bool bMaster, uint addr, uint data, int size)
        {
            csHWDevice hwDevice = Owner(pHandle);
            if (hwDevice != null) hwDevice.CallbackHWMemory(bMaster, addr, data, size);
        }
        private static unsafe void CustomizedAPICallback(NativeHandle* pHandle, char* pFileName, enumStepCustomizedAPI eStepCustomizedAPI, structRoot* pRoot, structCycle* pCycle, CFocalLaw* pEmission, CFocalLaw* pReception)
        {
            csHWDevice hwDevice = Owner(pHandle);
            if (hwDevice != null) hwDevice.CallbackCustomizedAPI(pFileName, eStepCustomizedAPI, pRoot, pCycle, pEmission, pReception);
        }
        /// <summary>
        /// Clears the pointers so that later forwarding calls return their defaults. ListAddObject
        /// returns null from then on, because the pin list is gone.
        /// </summary>
        public unsafe void Free()
        {
            m_csSWDevice = null;
            m_List = null;
            m_pHWDevice = null;
            m_pSWDevice = null;
            // Because m_pointer is reset just after, a repeated Free does not release the same
            // handle twice.
            if(m_pointer!=null) LanrerixNDT.CHWDevice.Free(m_pointer, true);
            m_pointer = null;
        }

        public csSWDevice GetSWDevice()
        {
            return m_csSWDevice;
        }
        public unsafe int GetDeviceId()
        {
            return (m_pHWDevice==null)?-1:LanrerixNDT.CHWDevice.GetDeviceId(m_pHWDevice);
        }
        static public int GetMonitorPort(int iDeviceId)
        {
            // Static, so it works from a device id alone, without any attached instance.
            return LanrerixNDT.CHWDevice.GetMonitorPort(iDeviceId);
        }
        public unsafe csEnumHardwareLink GetHardwareLink()
        {
            return (m_pHWDevice==null)?csEnumHardwareLink.csUnlinked:(csEnumHardwareLink)LanrerixNDT.CHWDevice.GetHardwareLink(m_pHWDevice);
        }
        public unsafe int GetMasterDeviceId()
        {
            return (m_pHWDevice == null) ? -1 : LanrerixNDT.CHWDevice.GetMasterDeviceId(m_pHWDevice);
        }
        public unsafe csEnumHardwareLink GetDefaultHwLink()
        {
            return (m_pHWDevice == null) ? csEnumHardwareLink.csUnlinked : (csEnumHardwareLink)LanrerixNDT.CHWDevice.GetDefaultHwLink(m_pHWDevice);
        }
        public unsafe Boolean IsDefaultHwLinkEnabled()
        {
            return (m_pHWDevice == null) ? false : LanrerixNDT.CHWDevice.IsDefaultHwLinkEnabled(m_pHWDevice);
        }

        public unsafe Boolean SlaveConnect(int iMasterDeviceId)
        {
            return (m_pHWDevice == null) ? false : LanrerixNDT.CHWDevice.SlaveConnect(m_pHWDevice, iMasterDeviceId);
        }
        public unsafe Boolean SlaveDisconnect()
        {
            return (m_pHWDevice == null) ? false : LanrerixNDT.CHWDevice.SlaveDisconnect(m_pHWDevice);
        }

        /// <summary>
        /// The parameter is stored and passed on even without a native device; the result reports
        /// only whether a native device is attached.
        /// </summary>
        public unsafe Boolean SetAcquisitionParameter(object pParameter)
        {
            m_csAcquisitionParameter = pParameter;
            if(m_csCustomizedAPI!=null)
            {
                m_csCustomizedAPI.SetAcquisitionParameter(pParameter);
            }

            return (m_pHWDevice == null) ? false : true;
        }
        public object GetAcquisitionParameter()
        {
            return m_csAcquisitionParameter;
        }
        public TypeAcquisitionAscan_0x00010103 GetAcquisitionAscan_0x00010103()
        {
            return m_csAscan;
        }
        public TypeAcquisitionCscan_0x00010X02 GetAcquisitionCscan_0x00010X02()
        {
            return m_csCscan;
        }
        /// <summary>
        /// Boxes m_bDigitalEdgesOnly into the out argument; nothing in this class sets that field
        /// to anything but false.
        /// </summary>
        public TypeAcquisitionIO_0x00010101 GetAcquisitionIO_0x00010101(out ValueType bDigitalEdgesOnly)
        {
            bDigitalEdgesOnly = m_bDigitalEdgesOnly;
            return AcquisitionIo0;
        }
        public TypeAcquisitionIO_1x00010101 GetAcquisitionIO_1x00010101(out ValueType bDigitalEdgesOnly)
        {
            bDigitalEdgesOnly = m_bDigitalEdgesOnly;
            return AcquisitionIo1;
        }
        /// <summary>
        /// The base class has no FIFOs and returns null; derived classes can override this.
        /// </summary>
        public virtual csAcquisitionFifo GetAcquisitionFifo(csEnumAcquisitionFifo csFifo)
        {
            return null;
        }
        public TypeAcquisitionInfo GetAcquisitionInfo()
        {
            return m_csInfo;
        }

        public unsafe Boolean IsDriverEncoderManagementEnabled()
        {
            return (m_pHWDevice == null) ? false : LanrerixNDT.CHWDevice.IsDriverEncoderManagementEnabled(m_pHWDevice);
        }
        public unsafe void EnableDriverEncoderManagement([MarshalAs(UnmanagedType.U1)]Boolean bEnable)
        {
            if (m_pHWDevice == null) return;
            LanrerixNDT.CHWDevice.EnableDriverEncoderManagement(m_pHWDevice, bEnable);
        }

        /// <summary>
        /// The pins are freed before locking, so addresses from ListAddObject taken before this
        /// call are no longer valid afterwards.
        /// </summary>
        public unsafe Boolean LockDevice(csEnumAcquisitionState eAcqState)
        {
            if (m_pHWDevice == null) return false;
            m_List.Free();
            return LanrerixNDT.CHWDevice.LockDevice(m_pHWDevice, (LanrerixNDT.OEMPA.AcquisitionState)eAcqState);
        }
        /// <summary>
        /// Same as the overload above, with the state fixed to csAcquisition.
        /// </summary>
        public unsafe Boolean LockDevice()
        {
            if (m_pHWDevice == null) return false;
            m_List.Free();
            return LanrerixNDT.CHWDevice.LockDevice(m_pHWDevice, (LanrerixNDT.OEMPA.AcquisitionState)csEnumAcquisitionState.csAcquisition);
        }

        public unsafe Boolean UnlockDevice(csEnumAcquisitionState eAcqState)
        {
            if (m_pHWDevice == null) return false;
            // Here the native unlock runs first and the pins are freed after it, so pinned objects
            // stay in place for the whole unlock call.
            Boolean bOk = LanrerixNDT.CHWDevice.UnlockDevice(m_pHWDevice, (LanrerixNDT.OEMPA.AcquisitionState)eAcqState);
            m_List.Free();
            return bOk;
        }
        /// <summary>
        /// Same as the overload above, with the state fixed to csAcquisition.
        /// </summary>
        public unsafe Boolean UnlockDevice()
        {
            if (m_pHWDevice == null) return false;
            Boolean bOk = LanrerixNDT.CHWDevice.UnlockDevice(m_pHWDevice, (LanrerixNDT.OEMPA.AcquisitionState)csEnumAcquisitionState.csAcquisition);
            m_List.Free();
            return bOk;
        }

        public unsafe Boolean IsDeviceLocked()
        {
            return (m_pHWDevice == null) ? false : LanrerixNDT.CHWDevice.IsDeviceLocked(m_pHWDevice);
        }

        public unsafe uint GetSettingId()
        {
            // 0 doubles as the answer when no device is attached.
            return (m_pHWDevice == null) ? 0 : LanrerixNDT.CHWDevice.GetSettingId(m_pHWDevice);
        }

        public unsafe Boolean Flush()
        {
            return (m_pHWDevice == null) ? false : LanrerixNDT.CHWDevice.Flush(m_pHWDevice);
        }

        /// <summary>
        /// The pointer and count go to the native side unchanged; pdwData must hold data for the
        /// whole call.
        /// </summary>
        public unsafe Boolean WriteHW(int iCount, uint dwAddress, UInt32* pdwData, int iSize)
        {
            return (m_pHWDevice == null) ? false : LanrerixNDT.X80_Acquisition.WriteHW(m_pHWDevice, iCount, dwAddress, pdwData, iSize);
        }
        public unsafe Boolean WriteHW(uint dwAddress, uint dwData, int iSize)
        {
            return (m_pHWDevice == null) ? false : LanrerixNDT.X80_Acquisition.WriteHW(m_pHWDevice, dwAddress, dwData, iSize);
        }
        /// <summary>
        /// The native side fills pdwData; with no device the method returns false and leaves the
        /// buffer untouched.
        /// </summary>
        public unsafe Boolean ReadHW(int iCount, uint dwAddress, [Out]uint* pdwData, int iSize)
        {
            return (m_pHWDevice == null) ? false : LanrerixNDT.X80_Acquisition.ReadHW(m_pHWDevice, iCount, dwAddress, pdwData, iSize);
        }
        public unsafe Boolean ReadHW(uint dwAddress, [Out]uint* pdwData, int iSize)
        {
            return (m_pHWDevice == null) ? false : LanrerixNDT.X80_Acquisition.ReadHW(m_pHWDevice, dwAddress, pdwData, iSize);
        }

        public unsafe TypeCallbackHWMemory GetCallbackHWMemory()
        {
            // Returns the managed delegate only when the installed native callback is still the
            // one this class registered. Otherwise it returns null, because notifications then do
            // not pass through CallbackHWMemory.
            return (LanrerixNDT.CHWDevice.pCallback == (OemPaCallbackHWMemory)LanrerixNDT.CHWDevice.GetCallbackHWMemory()) ? this.g_CallbackHWMemory : null;
        }
        public unsafe void CallbackCustomizedAPI(char* pFileName, enumStepCustomizedAPI eStepCustomizedAPI, structRoot* pRoot, structCycle* pCycle, CFocalLaw* pEmission, CFocalLaw* pReception)
        {
            if (m_csCustomizedAPI == null) return;
            m_csCustomizedAPI.CallbackCustomizedAPI(pFileName, eStepCustomizedAPI, pRoot, pCycle, pEmission, pReception);
        }
        public void CallbackHWMemory([MarshalAs(UnmanagedType.U1)]Boolean bMaster, uint addr, uint data, int size)
        {
            if (g_CallbackHWMemory == null) return;
            // size is cast to uint, so a negative size wraps; for example, -1 arrives as
            // 4294967295.
            g_CallbackHWMemory(this, bMaster, addr, data, (uint)size);
        }

        /// <summary>
        /// The returned address stays valid only until the next LockDevice or UnlockDevice frees
        /// the pins.
        /// </summary>
        unsafe public void* ListAddObject(object obj)
        {
            return (m_List == null) ? null : m_List.Add(obj);
        }

        // ======================================================================================
        protected virtual void Dispose(Boolean disposing)
        {
            // Both branches call Free, so disposing and finalizing release the same resources.
            if (disposing)
            {
                // Release disposable objects
                Free();
            }
            else
            {
                // Release unmanaged resources
                Free();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            // Stops the finalizer from running Free a second time after an explicit Dispose.
            GC.SuppressFinalize(this);
        }
    };

    /// <summary>
    /// Objects handed to the native side: Add pins an object and returns its address, Free
    /// releases every pin.
    /// </summary>
    public class csPinList
    {
        /// <summary>
        /// Every handle is kept here, because a pinned handle must be freed explicitly to unpin its
        /// object.
        /// </summary>
        private System.Collections.Generic.List<GCHandle> m_aHandle = new System.Collections.Generic.List<GCHandle>();

        public unsafe void* Add(object obj)
        {
            // Pinning throws for objects whose layout cannot be pinned, such as arrays of
            // references.
            GCHandle handle = GCHandle.Alloc(obj, GCHandleType.Pinned);
            m_aHandle.Add(handle);
            return (void*)handle.AddrOfPinnedObject();
        }

        public void Free()
        {
            // After Clear, another Free finds nothing to release.
            foreach (GCHandle handle in m_aHandle) handle.Free();
            m_aHandle.Clear();
        }
    }
}
