/*
 * Wraps one native OEMPA hardware device object behind a managed class derived from csHWDevice.
 * The constructor creates the native object, takes its generic hardware and software-device
 * pointers, and builds the managed software device, the customized API and three acquisition FIFOs
 * around them. Most instance methods forward to a matching native function on m_pHWDeviceOEMPA
 * after checking that pointer, so once Free or Dispose has released the native object those calls
 * return false, 0 or 0.0 instead of touching it. Enums cross the boundary by casts, arrays are
 * pinned while native code fills them, and static methods handle settings and multi-process
 * registration with no device instance.
 */
using System;
using System.Runtime.InteropServices;

namespace csDriverOEMPA
{
    public class csHWDeviceOEMPA : csHWDevice
    {
        #region Members

        /// <summary>
        /// Built in the constructor from the native device pointer, handed to the base class
        /// Constructor, and returned unchanged by GetCustomizedAPI.
        /// </summary>
        private csCustomizedAPI m_csCustomizedAPI;

        /// <summary>
        /// Managed software-device wrapper over m_pHWDeviceOEMPA and m_pSWDeviceOEMPA;
        /// GetSWDeviceOEMPA returns this same instance on every call.
        /// </summary>
        private csSWDeviceOEMPA m_csSWDeviceOEMPA;

        /// <summary>
        /// Owning pointer to the native device and the only pointer Free passes to the native
        /// Dispose. Free sets it to null, and that null is the guard the forwarding methods test
        /// before each native call.
        /// </summary>
        unsafe private CHWDeviceOEMPA*      m_pHWDeviceOEMPA;
        /// <summary>
        /// Generic hardware view taken from the native device in the constructor and passed to the
        /// base class; Free releases only m_pHWDeviceOEMPA, not this pointer on its own.
        /// </summary>
        unsafe private CHWDevice*           m_pHWDevice;
        /// <summary>
        /// Software-device pointer taken from the native device and given to m_csSWDeviceOEMPA;
        /// Free sets it to null before disposing the native object that provides it.
        /// </summary>
        unsafe private CSWDeviceOEMPA*      m_pSWDeviceOEMPA;

        /// <summary>
        /// One FIFO per csEnumAcquisitionFifo value (Ascan, Cscan, IO), created at the end of the
        /// constructor and selected by GetAcquisitionFifo; they hold no native state.
        /// </summary>
        private csAcquisitionFifo			m_FifoAscan;
        private csAcquisitionFifo			m_FifoCscan;
        private csAcquisitionFifo           m_FifoIO;

        #endregion

        #region Methods

        /// <summary>
        /// Creates the native device and attaches its software device (with its 15 filters), the
        /// customized API and one FIFO for each acquisition type.
        /// </summary>
        unsafe public csHWDeviceOEMPA()
        {
            // The native object has to exist first, because both of the following pointers and
            // every wrapper built below are obtained from it.
            m_pHWDeviceOEMPA = Module1.CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_New();
            m_pHWDevice = Module1.CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetHWDevice(m_pHWDeviceOEMPA);
            m_pSWDeviceOEMPA = Module1.CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetSWDeviceOEMPA(m_pHWDeviceOEMPA);
            // The software-device wrapper is made in two steps: an empty construction, then
            // Constructor with both native pointers, which must run before the wrapper is used.
            m_csSWDeviceOEMPA = new csSWDeviceOEMPA();
            m_csSWDeviceOEMPA.Constructor(m_pHWDeviceOEMPA, m_pSWDeviceOEMPA);
            // The customized API is created before the base Constructor call because the base
            // class receives it as an argument.
            m_csCustomizedAPI = new csCustomizedAPI(m_pHWDeviceOEMPA);
            Constructor(m_pHWDeviceOEMPA, m_pHWDevice, m_csCustomizedAPI);
            // FIFOs come last; they need nothing from the native side and are never replaced
            // afterwards.
            m_FifoAscan = new csAcquisitionFifo();
            m_FifoCscan = new csAcquisitionFifo();
            m_FifoIO = new csAcquisitionFifo();
        }

        /// <summary>
        /// Both branches run Free and then the base Dispose with the same flag, so the flag changes
        /// only what the base class is told. The finally blocks make the base Dispose run even when
        /// Free throws.
        /// </summary>
        protected override void Dispose(bool explicitDisposing)
        {
            if (explicitDisposing == true)
            {
                try
                {
                    this.Free();
                }
                finally
                {
                    // Call Dispose on your base class.
                    base.Dispose(true);
                }
            }

            else
            {
                try
                {
                    // Release unmanaged resources.
                    this.Free();
                }
                finally
                {
                    // Call Dispose on your base class.
                    base.Dispose(false);
                }
            }
        }

        unsafe public void Free()
        {
            // The software-device pointer comes from the native object, so it is cleared first,
            // before that object is disposed.
            m_pSWDeviceOEMPA    = null;

            // This guard makes a second Free a no-op: after the first call the pointer is null and
            // the native Dispose is not reached again.
            if (m_pHWDeviceOEMPA != null)
            {
                CHWDeviceOEMPA* p = m_pHWDeviceOEMPA;
                if ( p != null ) Module1.CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_Dispose(p);
            }

            // With the pointer null, every forwarding method below takes its early return path
            // (false, 0 or 0.0) instead of calling native code.
            m_pHWDeviceOEMPA    = null;
        }


        #region Simple access

        /// <summary>
        /// Returns the wrapper created in the constructor rather than building a new one, so all
        /// callers share one software-device object.
        /// </summary>
        unsafe public csSWDeviceOEMPA GetSWDeviceOEMPA()
        {
            return m_csSWDeviceOEMPA;
        }

        /// <summary>
        /// The class itself derives from csHWDevice, so the generic hardware view is simply this
        /// object.
        /// </summary>
        unsafe public csHWDevice GetHWDevice()
        {
            return this;
        }

        unsafe public csCustomizedAPI GetCustomizedAPI()
        {
            return m_csCustomizedAPI;
        }

        /// <summary>
        /// Maps each of the three enum values to its field; any other value gives null, so a caller
        /// passing a cast or unknown value must check the result.
        /// </summary>
        unsafe public override csAcquisitionFifo GetAcquisitionFifo(csEnumAcquisitionFifo csFifo)
        {
            switch (csFifo)
            {
                case csEnumAcquisitionFifo.csFifoAscan: return m_FifoAscan;
                case csEnumAcquisitionFifo.csFifoCscan: return m_FifoCscan;
                case csEnumAcquisitionFifo.csFifoIO:    return m_FifoIO;
                default: return null;
            }
        }

        /// <summary>
        /// The one-byte U1 attribute, repeated on every bool method here, describes how the bool is
        /// marshalled if the method is called through interop; managed callers see an ordinary
        /// bool. When the device is gone this returns false and leaves *pdwData as the caller set
        /// it.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool GetDigitalInput(UInt32* pdwData)
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetDigitalInput(m_pHWDeviceOEMPA, pdwData);
        }

        /// <summary>
        /// The flag is passed straight through; GetUSB3Disabled reads the setting back through a
        /// caller-supplied bool pointer.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool DisableUSB3([MarshalAs(UnmanagedType.U1)] bool bDisable)
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return Module1.CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_DisableUSB3(m_pHWDeviceOEMPA, bDisable);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool GetUSB3Disabled([Out] bool* pbDisable)
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return Module1.CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetUSB3Disabled(m_pHWDeviceOEMPA, pbDisable);
        }

        /// <summary>
        /// Writes the device's maximum count into *piCount only when the native call runs;
        /// GetElementCountMax below follows the same pattern.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool GetApertureCountMax(int* piCount)
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return Module1.CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetApertureCountMax(m_pHWDeviceOEMPA, piCount);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool GetElementCountMax(int* piCount)
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return Module1.CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetElementCountMax(m_pHWDeviceOEMPA, piCount);
        }

        /// <summary>
        /// Board and sensor indexes are forwarded as given; this method does no range check of its
        /// own before the native call writes the temperature.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool GetTemperatureSensor(int iIndexBoard, int iIndexSensor, UInt16* pwTemperature)
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return Module1.CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetTemperatureSensor(m_pHWDeviceOEMPA, iIndexBoard, iIndexSensor, pwTemperature);
        }

        /// <summary>
        /// Unlike most setters here, the warning and alarm levels are taken by pointer, matching
        /// GetTemperatureAlarm, so the caller passes addresses of byte variables.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool SetTemperatureAlarm(Byte *byWarning, Byte *byAlarm)
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return Module1.CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_SetTemperatureAlarm(m_pHWDeviceOEMPA, byWarning, byAlarm);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool GetTemperatureAlarm(Byte *pbyWarning, Byte *pbyAlarm)
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return Module1.CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetTemperatureAlarm(m_pHWDeviceOEMPA, pbyWarning, pbyAlarm);
        }

        /// <summary>
        /// Static and independent of any device instance, so it can be called before a
        /// csHWDeviceOEMPA is constructed or after it is freed.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe static public bool IsMultiProcessRegistered() 
        {
            return Module1.CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_IsMultiProcessRegistered();
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe static public bool RegisterMultiProcess( String wcProcessName )
        {
            // The name is copied into an unmanaged UTF-16 buffer that lives only for the native
            // call and is freed right after; a null name becomes a null pointer (IntPtr.Zero).
            IntPtr csString = Marshal.StringToHGlobalUni(wcProcessName);
            bool returnValue = Module1.CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_RegisterMultiProcess((char*)(void*)csString);
            Marshal.FreeHGlobal(csString);
            return returnValue;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe static public bool UnregisterMultiProcess()
        {
            return Module1.CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_UnregisterMultiProcess();
        }

        /// <summary>
        /// Same string marshalling as RegisterMultiProcess. The process id is passed unchanged as
        /// the second argument.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe static public bool DisconnectMultiProcess( String wcIPAddress, UInt32 dwProcessId )
        {
            IntPtr csString = Marshal.StringToHGlobalUni(wcIPAddress);
            bool returnValue = Module1.CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_DisconnectMultiProcess((char*)(void*)csString, dwProcessId);
            Marshal.FreeHGlobal(csString);
            return returnValue;
        }

        /// <summary>
        /// Returns the native count directly; there is no success flag and no device guard because
        /// the method is static.
        /// </summary>
        unsafe static public Int32 GetMultiProcessCount()
        {
            return Module1.CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetMultiProcessCount();
        }

        /// <summary>
        /// The FMC flag is forwarded as is; GetEnableFMC reads it back into a caller-supplied bool.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool EnableFMC([MarshalAs(UnmanagedType.U1)] bool bEnable)
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return Module1.CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_EnableFMC(m_pHWDeviceOEMPA, bEnable);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool GetEnableFMC(bool *pbEnable)
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return Module1.CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetEnableFMC(m_pHWDeviceOEMPA, pbEnable);
        }

        /// <summary>
        /// Fills start, stop and step element indexes through three caller pointers in a single
        /// native call; the two methods after it each return one of these values alone.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool GetFMCElement(int *piElementStart, int* piElementStop, int* piElementStep)
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return Module1.CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetFMCElement(m_pHWDeviceOEMPA, piElementStart, piElementStop, piElementStep);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool GetFMCElementStart(int *piElementIndex)
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return Module1.CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetFMCElementStart(m_pHWDeviceOEMPA, piElementIndex);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool GetFMCElementStop(int* piElementIndex)
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return Module1.CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetFMCElementStop(m_pHWDeviceOEMPA, piElementIndex);
        }

        /// <summary>
        /// Device-wide switch, distinct from EnableMultiHWChannelAcquisition further down, which
        /// takes a cycle range.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool EnableMultiHWChannel([MarshalAs(UnmanagedType.U1)] bool bEnable)
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return Module1.CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_EnableMultiHWChannel(m_pHWDeviceOEMPA, bEnable);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool GetEnableMultiHWChannel(bool *pbEnable)
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return Module1.CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetEnableMultiHWChannel(m_pHWDeviceOEMPA, pbEnable);
        }

        /// <summary>
        /// Takes no argument and returns only the native success flag.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool ResetTimeStamp()
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_ResetTimeStamp(m_pHWDeviceOEMPA);
        }

        /// <summary>
        /// The encoder index is forwarded without a range check.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool ResetEncoder(int iEncoderIndex)
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_ResetEncoder(m_pHWDeviceOEMPA, iEncoderIndex);
        }

        /// <summary>
        /// The csEnumEncoderType pointers are reinterpreted as native enumEncoderType pointers, so
        /// the native call writes straight into the caller's variables; this relies on both enum
        /// types sharing size and numbering. The other getters taking csEnum pointers use the same
        /// cast.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool GetEncoderType(csEnumEncoderType* peEncoder1Type, csEnumEncoderType* peEncoder2Type)
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetEncoderType(m_pHWDeviceOEMPA, (enumEncoderType*)peEncoder1Type, (enumEncoderType*)peEncoder2Type);
        }

        /// <summary>
        /// Each Enable method pairs with a GetEnable method that reads the flag back through a bool
        /// pointer.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool EnableAscan([MarshalAs(UnmanagedType.U1)] bool bAscan)
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_EnableAscan(m_pHWDeviceOEMPA, bAscan);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool GetEnableAscan(bool *pbAscan)
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetEnableAscan(m_pHWDeviceOEMPA, pbAscan);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool EnableCscanTof([MarshalAs(UnmanagedType.U1)] bool bCscanTof)
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_EnableCscanTof(m_pHWDeviceOEMPA, bCscanTof);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool GetEnableCscanTof(bool *pbCscanTof)
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetEnableCscanTof(m_pHWDeviceOEMPA, pbCscanTof);
        }

        /// <summary>
        /// The enum is cast into a native-typed local, sent by value, then cast back into the ref
        /// argument, so the caller's variable ends up holding whatever the local holds after the
        /// call. SetAscanRequest, SetRequestIO and the other ref setters repeat this pattern.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool SetAscanBitSize(ref csEnumBitSize eBitSize)
        {
            enumBitSize eBitSizeNative;
            if (m_pHWDeviceOEMPA == null) return false;
            eBitSizeNative = (enumBitSize)eBitSize;
            bool returnValue = CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_SetAscanBitSize(m_pHWDeviceOEMPA, eBitSizeNative);
            eBitSize = (csEnumBitSize)eBitSizeNative;
            return returnValue;
        }

		/// <summary>
		/// Reads the bit size back through a reinterpreted pointer, the same cast as
		/// GetEncoderType.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool GetAscanBitSize( csEnumBitSize* peBitSize )
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetAscanBitSize(m_pHWDeviceOEMPA, (enumBitSize*)peBitSize);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool SetAscanRequest(ref csEnumAscanRequest eAscanRequest)
        {
            enumAscanRequest eAscanRequestNative;
            if (m_pHWDeviceOEMPA == null) return false;
            eAscanRequestNative = (enumAscanRequest)eAscanRequest;
            bool returnValue = CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_SetAscanRequest(m_pHWDeviceOEMPA, eAscanRequestNative);
            eAscanRequest = (csEnumAscanRequest)eAscanRequestNative;
            return returnValue;
        }

		[return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool GetAscanRequest( csEnumAscanRequest* peAscanRequest )
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetAscanRequest(m_pHWDeviceOEMPA, (enumAscanRequest*)peAscanRequest);
        }

        /// <summary>
        /// Writes the request frequency as a double through the caller's pointer.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool GetAscanRequestFrequency(Double *pdValue)
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetAscanRequestFrequency(m_pHWDeviceOEMPA, pdValue);
        }

        /// <summary>
        /// Writes the 16-bit firmware identifier into *pwFWId.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool GetFWId(UInt16* pwFWId)
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetFWId(m_pHWDeviceOEMPA, pwFWId);
        }

        /// <summary>
        /// The Out attribute marks the pointer as written only; the native call fills
        /// *piCycleCount.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool GetCycleCount( [Out] Int32 *piCycleCount )
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetCycleCount(m_pHWDeviceOEMPA, piCycleCount);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool GetTriggerMode([Out] csEnumOEMPATrigger *peTrig)
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetTriggerMode(m_pHWDeviceOEMPA, (enumOEMPATrigger*)peTrig);
        }

		/// <summary>
		/// Software trigger with no arguments; SWTrigger_Cycle and SWTrigger_ResetFWCurrentCycle
		/// below share the same device guard.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool SWTrigger_Sequence()
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_SWTrigger_Sequence((CHWDeviceOempa*)m_pHWDeviceOEMPA);
        }

        /// <summary>
        /// The cycle count is forwarded unchanged; this method does not validate it.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool SWTrigger_Cycle(Int32 iCycleCount)
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_SWTrigger_Cycle((CHWDeviceOempa*)m_pHWDeviceOEMPA, iCycleCount);
        }
        

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool SWTrigger_ResetFWCurrentCycle()
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_SWTrigger_ResetFWCurrentCycle((CHWDeviceOempa*)m_pHWDeviceOEMPA);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool GetEncoderDirection([Out] csEnumOEMPAEncoderDirection* peEncoderDirection)
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetEncoderDirection((CHWDeviceOempa*)m_pHWDeviceOEMPA, (enumOEMPAEncoderDirection*)peEncoderDirection);
        }

        /// <summary>
        /// Step and high time are written as doubles through the caller's pointers.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool GetTriggerEncoderStep([Out] double* pdStep)
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetTriggerEncoderStep(m_pHWDeviceOEMPA, pdStep);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool GetSignalTriggerHighTime( [Out] double* pdTime )
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetSignalTriggerHighTime(m_pHWDeviceOEMPA, pdTime);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool SetRequestIO(ref csEnumOEMPARequestIO eRequest)
        {
            enumOEMPARequestIO eRequestNative;
            if (m_pHWDeviceOEMPA == null) return false;
            eRequestNative = (enumOEMPARequestIO) eRequest;
            bool returnValue = CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_SetRequestIO(m_pHWDeviceOEMPA, eRequestNative);
            eRequest = (csEnumOEMPARequestIO)eRequestNative;
            return returnValue;
        }

        /// <summary>
        /// Reads the request mode back through a reinterpreted pointer, the counterpart of
        /// SetRequestIO.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool GetRequestIO([Out] csEnumOEMPARequestIO* peRequest)
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetRequestIO(m_pHWDeviceOEMPA, (enumOEMPARequestIO*)peRequest);
        }

        /// <summary>
        /// Writes two separate masks, one for falling edges and one for rising edges, each through
        /// its own pointer.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool GetRequestIODigitalInputMask([Out] Int32 *piMaskFalling, [Out] Int32 *piMaskRising)
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetRequestIODigitalInputMask(m_pHWDeviceOEMPA, piMaskFalling, piMaskRising);
        }

        /// <summary>
        /// On a missing device wValue is null and the result is false. Otherwise a fresh 34-element
        /// array is allocated before the native call, so wValue is non-null even when that call
        /// returns false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool GetFilter(csEnumOEMPAFilterIndex eFilterIndex, UInt16* pwScale, out Int16[] wValue)
        {
            wValue = null;
            if (m_pHWDeviceOEMPA == null) return false;
            
            wValue = new Int16[34];
            // The array is pinned so the garbage collector cannot move it while native code writes
            // into it; returning from inside the fixed block releases the pin.
            fixed (Int16* awValue = wValue)
            {
                return CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetFilter(m_pHWDeviceOEMPA, (enumOEMPAFilterIndex)eFilterIndex, pwScale, awValue);
            }
        }

        /// <summary>
        /// Encoder index plus the digital input, using the same ref copy-in, copy-out pattern as
        /// SetAscanBitSize; SetEncoderWire2 differs only in the native function called.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool SetEncoderWire1(int iEncoderIndex, ref csEnumDigitalInput eDigitalInput)
        {
            enumDigitalInput eDigitalInputNative;
            if (m_pHWDeviceOEMPA == null) return false;
            eDigitalInputNative = (enumDigitalInput)eDigitalInput;
            bool returnValue = CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_SetEncoderWire1(m_pHWDeviceOEMPA, iEncoderIndex, eDigitalInputNative);
            eDigitalInput = (csEnumDigitalInput)eDigitalInputNative;
            return returnValue;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool SetEncoderWire2(int iEncoderIndex, ref csEnumDigitalInput eDigitalInput)
        {
            enumDigitalInput eDigitalInputNative;
            if (m_pHWDeviceOEMPA == null) return false;
            eDigitalInputNative = (enumDigitalInput)eDigitalInput;
            bool returnValue = CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_SetEncoderWire2(m_pHWDeviceOEMPA, iEncoderIndex, eDigitalInputNative);
            eDigitalInput = (csEnumDigitalInput)eDigitalInputNative;
            return returnValue;
        }

        /// <summary>
        /// Selects the digital input for the external cycle trigger; SetExternalTriggerSequence
        /// does the same for the sequence trigger.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool SetExternalTriggerCycle(ref csEnumDigitalInput eDigitalInput)
        {
            enumDigitalInput eDigitalInputNative;
            if (m_pHWDeviceOEMPA == null) return false;
            eDigitalInputNative = (enumDigitalInput)eDigitalInput;
            bool returnValue = CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_SetExternalTriggerCycle(m_pHWDeviceOEMPA, eDigitalInputNative);
            eDigitalInput = (csEnumDigitalInput)eDigitalInputNative;
            return returnValue;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool SetExternalTriggerSequence(ref csEnumDigitalInput eDigitalInput)
        {
            enumDigitalInput eDigitalInputNative;
            if (m_pHWDeviceOEMPA == null) return false;
            eDigitalInputNative = (enumDigitalInput)eDigitalInput;
            bool returnValue = CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_SetExternalTriggerSequence(m_pHWDeviceOEMPA, eDigitalInputNative);
            eDigitalInput = (csEnumDigitalInput)eDigitalInputNative;
            return returnValue;
        }

        /// <summary>
        /// Read-back counterparts of the four digital-input setters above, each writing through a
        /// reinterpreted enum pointer.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool GetEncoderWire1(int iEncoderIndex, [Out] csEnumDigitalInput *peDigitalInput)
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetEncoderWire1(m_pHWDeviceOEMPA, iEncoderIndex, (enumDigitalInput*)peDigitalInput);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool GetEncoderWire2(int iEncoderIndex, [Out] csEnumDigitalInput* peDigitalInput)
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetEncoderWire2(m_pHWDeviceOEMPA, iEncoderIndex, (enumDigitalInput*)peDigitalInput);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool GetExternalTriggerCycle([Out] csEnumDigitalInput* peDigitalInput)
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetExternalTriggerCycle(m_pHWDeviceOEMPA, (enumDigitalInput*)peDigitalInput);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool GetExternalTriggerSequence([Out] csEnumDigitalInput* peDigitalInput)
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetExternalTriggerSequence(m_pHWDeviceOEMPA, (enumDigitalInput*)peDigitalInput);
        }

        /// <summary>
        /// Unlike the enum setters above, the mapping is taken by value and not copied back, so the
        /// caller's variable is never changed.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool SetDigitalOutput(Int32 iIndex, csEnumOEMPAMappingDigitalOutput eMappingDigitalOutput)
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_SetDigitalOutput(m_pHWDeviceOEMPA, iIndex, (enumOEMPAMappingDigitalOutput)eMappingDigitalOutput);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool GetDigitalOutput(Int32 iIndex, [Out] csEnumOEMPAMappingDigitalOutput* peMappingDigitalOutput)
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetDigitalOutput(m_pHWDeviceOEMPA, iIndex, (enumOEMPAMappingDigitalOutput*)peMappingDigitalOutput);
        }

        /// <summary>
        /// Both debouncer values are read as doubles; this class offers no setter for them.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool GetEncoderDebouncer([Out] double* pdValue)
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetEncoderDebouncer(m_pHWDeviceOEMPA, pdValue);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool GetDigitalDebouncer([Out] double* pdValue)
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetDigitalDebouncer(m_pHWDeviceOEMPA, pdValue);
        }

        /// <summary>
        /// From here on, most getters and setters are indexed by iCycle, which is forwarded without
        /// any range check.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool GetGainDigital(int iCycle, [Out] double *pdGain)
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetGainDigital(m_pHWDeviceOEMPA, iCycle, pdGain);
        }

        /// <summary>
        /// Beam correction is returned as a float, digital gain above as a double.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool GetBeamCorrection(int iCycle, float* pfGain)
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetBeamCorrection(m_pHWDeviceOEMPA, iCycle, pfGain);
        }

        /// <summary>
        /// Same copy-in, copy-out pattern as the enum setters, applied to a bool;
        /// EnableAscanMaximum, EnableAscanMinimum, EnableAscanSaturation and EnableDDF repeat it.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool EnableDAC(int iCycle, ref bool bEnable)
        {
            bool bEnableNative;
            if (m_pHWDeviceOEMPA == null) return false;
            bEnableNative = bEnable;
            bool returnValue = CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_EnableDAC(m_pHWDeviceOEMPA, iCycle, bEnableNative);
            bEnable = bEnableNative;
            return returnValue;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool GetEnableDAC(int iCycle, bool* pbEnable)
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetEnableDAC(m_pHWDeviceOEMPA, iCycle, pbEnable);
        }

        /// <summary>
        /// Per-cycle rectification using the ref enum pattern; GetAscanRectification reads it back
        /// through a cast pointer.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool SetAscanRectification(int iCycle, ref csEnumRectification eRectification)
        {
            enumRectification eRectificationNative;
            if (m_pHWDeviceOEMPA == null) return false;
            eRectificationNative = (enumRectification)eRectification;
            bool returnValue = CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_SetAscanRectification(m_pHWDeviceOEMPA, iCycle, eRectificationNative);
            eRectification = (csEnumRectification)eRectificationNative;
            return returnValue;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool GetAscanRectification(int iCycle, csEnumRectification *peRectification)
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetAscanRectification(m_pHWDeviceOEMPA, iCycle, (enumRectification*)peRectification);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool GetAscanStart(int iCycle, double* pdStart)
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetAscanStart(m_pHWDeviceOEMPA, iCycle, pdStart);
        }

        /// <summary>
        /// One call fills four outputs for the cycle: the range, the compression type through a
        /// cast pointer, and the point count and point factor.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool GetAscanRange(int iCycle, double* pdRange, csEnumCompressionType *peCompressionType, Int32 *plPointCount, Int32 *plPointFactor)
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetAscanRange(m_pHWDeviceOEMPA, iCycle, pdRange, (enumCompressionType *)peCompressionType, plPointCount, plPointFactor);
        }

        /// <summary>
        /// Selects which filter a cycle uses; the coefficients of each filter are read with
        /// GetFilter.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool SetFilterIndex(int iCycle, ref csEnumOEMPAFilterIndex eFilterIndex)
        {
            enumOEMPAFilterIndex eFilterIndexNative;
            if (m_pHWDeviceOEMPA == null) return false;
            eFilterIndexNative = (enumOEMPAFilterIndex)eFilterIndex;
            bool returnValue = CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_SetFilterIndex(m_pHWDeviceOEMPA, iCycle, eFilterIndexNative);
            eFilterIndex = (csEnumOEMPAFilterIndex)eFilterIndexNative;
            return returnValue;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool GetFilterIndex(int iCycle, csEnumOEMPAFilterIndex* peFilterIndex)
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetFilterIndex(m_pHWDeviceOEMPA, iCycle, (enumOEMPAFilterIndex*)peFilterIndex);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool GetTimeSlot(int iCycle, double* pdTime)
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetTimeSlot(m_pHWDeviceOEMPA, iCycle, pdTime);
        }

        /// <summary>
        /// Returns the value itself instead of a success flag, so 0.0 means either a missing device
        /// or a native result of zero. It takes the native enumBitSize, not csEnumBitSize.
        /// </summary>
        unsafe public double GetTimeSlotMinimum(int lAscanPointCount, enumBitSize eAscanBitSize)
        {
            if (m_pHWDeviceOEMPA == null) return 0.0;
            return CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetTimeSlotMinimum((CHWDeviceOempa*)m_pHWDeviceOEMPA, lAscanPointCount, eAscanBitSize);
        }

        /// <summary>
        /// Same 0.0 fallback as GetTimeSlotMinimum; the time slot, point count and bit size are all
        /// forwarded unchanged.
        /// </summary>
        unsafe public double GetAscanThroughput(double dTimeSlot, int lAscanPointCount, enumBitSize eAscanBitSize)
        {
            if (m_pHWDeviceOEMPA == null) return 0.0;
            return CHWDeviceOempa.csSNDriverOEMPA_GetAscanThroughput((CHWDeviceOempa*)m_pHWDeviceOEMPA, dTimeSlot, lAscanPointCount, eAscanBitSize);
        }

        /// <summary>
        /// Returns the count directly, with 0 when the device is gone.
        /// </summary>
        unsafe public Int32 GetFMCSubTimeSlotCount()
        {
            if (m_pHWDeviceOEMPA == null) return 0;
            return CHWDeviceOempa.csSNDriverOEMPA_GetFMCSubTimeSlotCount((CHWDeviceOempa*)m_pHWDeviceOEMPA);
        }

        /// <summary>
        /// The acquisition and replay sub time slots are separate native calls, each writing one
        /// double for the given cycle.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool GetFMCSubTimeSlotAcq(int iCycle, double *pdSubTimeSlot)
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetFMCSubTimeSlotAcq((CHWDeviceOempa*)m_pHWDeviceOEMPA, iCycle, pdSubTimeSlot);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool GetFMCSubTimeSlotReplay(int iCycle, double* pdSubTimeSlot)
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetFMCSubTimeSlotReplay((CHWDeviceOempa*)m_pHWDeviceOEMPA, iCycle, pdSubTimeSlot);
        }

        /// <summary>
        /// The probe, scan and cycle identifiers each come from their own native call and are
        /// written as 16-bit values.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool GetAscanAcqIdChannelProbe(int iCycle, UInt16* pwID)
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetAscanAcqIdChannelProbe(m_pHWDeviceOEMPA, iCycle, pwID);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool GetAscanAcqIdChannelScan(int iCycle, UInt16* pwID)
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetAscanAcqIdChannelScan(m_pHWDeviceOEMPA, iCycle, pwID);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool GetAscanAcqIdChannelCycle(int iCycle, UInt16* pwID)
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetAscanAcqIdChannelCycle(m_pHWDeviceOEMPA, iCycle, pwID);
        }

        /// <summary>
        /// Same ref bool pattern as EnableDAC; GetEnableAscanMaximum reads the flag back through a
        /// pointer.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool EnableAscanMaximum(int iCycle, ref bool bEnable)
        {
            bool bEnableNative;
            if (m_pHWDeviceOEMPA == null) return false;
            bEnableNative = bEnable;
            bool returnValue = CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_EnableAscanMaximum(m_pHWDeviceOEMPA, iCycle, bEnableNative);
            bEnable = bEnableNative;
            return returnValue;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool GetEnableAscanMaximum(int iCycle, bool *pbEnable)
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetEnableAscanMaximum(m_pHWDeviceOEMPA, iCycle, pbEnable);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool EnableAscanMinimum(int iCycle, ref bool bEnable)
        {
            bool bEnableNative;
            if (m_pHWDeviceOEMPA == null) return false;
            bEnableNative = bEnable;
            bool returnValue = CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_EnableAscanMinimum(m_pHWDeviceOEMPA, iCycle, bEnableNative);
            bEnable = bEnableNative;
            return returnValue;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool GetEnableAscanMinimum(int iCycle, bool *pbEnable)
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetEnableAscanMinimum(m_pHWDeviceOEMPA, iCycle, pbEnable);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool EnableAscanSaturation(int iCycle, ref bool bEnable)
        {
            bool bEnableNative;
            if (m_pHWDeviceOEMPA == null) return false;
            bEnableNative = bEnable;
            bool returnValue = CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_EnableAscanSaturation(m_pHWDeviceOEMPA, iCycle, bEnableNative);
            bEnable = bEnableNative;
            return returnValue;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool GetEnableAscanSaturation(int iCycle, bool *pbEnable)
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetEnableAscanSaturation(m_pHWDeviceOEMPA, iCycle, pbEnable);
        }

        /// <summary>
        /// One call fills seven outputs for a cycle and gate; the three enum pointers are
        /// reinterpreted as native enum pointers, as in GetEncoderType.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool GetGateModeThreshold(int iCycle, int iGate, bool *pbEnable, csEnumGateModeAmp *peGateModeAmp, csEnumGateModeTof *peGateModeTof, csEnumRectification *peGateRectification, double *pdThresholdPercent)
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetGateModeThreshold(m_pHWDeviceOEMPA, iCycle, iGate, pbEnable, (enumGateModeAmp *) peGateModeAmp, (enumGateModeTof *) peGateModeTof, (enumRectification *) peGateRectification, pdThresholdPercent);
        }
        
        /// <summary>
        /// Gate start and stop are addressed by both cycle and gate index.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool GetGateStart(int iCycle, int iGate, double *pdStart)
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetGateStart(m_pHWDeviceOEMPA, iCycle, iGate, pdStart);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool GetGateStop(int iCycle, int iGate, double *pdStop)
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetGateStop(m_pHWDeviceOEMPA, iCycle, iGate, pdStop);
        }

        /// <summary>
        /// The driver id comes first here, before the cycle index, unlike the gate getters above;
        /// GetGateAcqIDTof uses the same order.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool GetGateAcqIDAmp(int iDriverId, int iCycle, UInt16* pwID)
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetGateAcqIDAmp(m_pHWDeviceOEMPA, iDriverId, iCycle, pwID);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool GetGateAcqIDTof(int iDriverId, int iCycle, UInt16 *pwID)
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetGateAcqIDTof(m_pHWDeviceOEMPA, iDriverId, iCycle, pwID);
        }

        /// <summary>
        /// Writes whether tracking is on and which cycle and gate are tracked; GetTrackingGateStop
        /// has the same outputs.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool GetTrackingGateStart(int iCycle, int iGate, bool* pbEnable, Int32* piTrackingCycleIndex, Int32* piTrackingGateIndex)
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetTrackingGateStart(m_pHWDeviceOEMPA, iCycle, iGate, pbEnable, piTrackingCycleIndex, piTrackingGateIndex);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool GetTrackingGateStop(int iCycle, int iGate, bool* pbEnable, Int32* piTrackingCycleIndex, Int32* piTrackingGateIndex)
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetTrackingGateStop(m_pHWDeviceOEMPA, iCycle, iGate, pbEnable, piTrackingCycleIndex, piTrackingGateIndex);
        }

        /// <summary>
        /// A-scan and DAC tracking are per cycle only, so they take no gate index but report the
        /// tracked cycle and gate.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool GetTrackingAscan(int iCycle, bool* pbEnable, Int32* piTrackingCycleIndex, Int32* piTrackingGateIndex)
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetTrackingAscan(m_pHWDeviceOEMPA, iCycle, pbEnable, piTrackingCycleIndex, piTrackingGateIndex);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool GetTrackingDac(int iCycle, bool* pbEnable, Int32* piTrackingCycleIndex, Int32* piTrackingGateIndex)
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetTrackingDac(m_pHWDeviceOEMPA, iCycle, pbEnable, piTrackingCycleIndex, piTrackingGateIndex);
        }

        /// <summary>
        /// Clears tracking for the whole device; it takes no cycle or gate.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool ResetTrackingTable()
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_ResetTrackingTable(m_pHWDeviceOEMPA);
        }


        /// <summary>
        /// Analog gain is a float, while the digital gain getter uses a double.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool GetGainAnalog(int iCycle, float* pfGain)
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetGainAnalog(m_pHWDeviceOEMPA, iCycle, pfGain);
        }

        /// <summary>
        /// The caller's array pointer and iCountMax are forwarded together; this method neither
        /// allocates nor checks the buffer. GetReceptionWedgeDelay is the reception counterpart.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool GetEmissionWedgeDelay(int iCycle, int iCountMax, double* pdWedgeDelay)
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetEmissionWedgeDelay(m_pHWDeviceOEMPA, iCycle, iCountMax, pdWedgeDelay);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool GetReceptionWedgeDelay(int iCycle, int iCountMax, double* pdWedgeDelay)
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetReceptionWedgeDelay(m_pHWDeviceOEMPA, iCycle, iCountMax, pdWedgeDelay);
        }

        /// <summary>
        /// A missing device gives false, the same result as a device that reports no multiplexer.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool IsMultiplexer()
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_IsMultiplexer(m_pHWDeviceOEMPA);
        }
        
        /// <summary>
        /// On a missing device both arrays are null. Otherwise each gets four 32-bit words before
        /// the call, so they are non-null even if the native call fails; both are pinned for the
        /// duration of that call.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool GetMultiplexerEnable(int iCycle, out uint[] adwHWApertureEmission, out uint[] adwHWApertureReception)
        {
            bool returnValue;
            adwHWApertureEmission = null;
            adwHWApertureReception = null;
            if (m_pHWDeviceOEMPA == null) return false;
            adwHWApertureEmission = new uint[4];
            if (adwHWApertureEmission == null || adwHWApertureEmission.Length != 4) return false;
            adwHWApertureReception = new uint[4];
            if (adwHWApertureReception == null || adwHWApertureReception.Length != 4) return false;
            fixed (uint* adwHWApertureEmissionNative = adwHWApertureEmission)
            fixed (uint* adwHWApertureReceptionNative = adwHWApertureReception)
                returnValue = CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetMultiplexerEnable(m_pHWDeviceOEMPA, iCycle, adwHWApertureEmissionNative, adwHWApertureReceptionNative);
            return returnValue;
        }

        /// <summary>
        /// Single-array overload: one set of four words instead of separate emission and reception
        /// sets.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool GetMultiplexerEnable(int iCycle, out uint[] adwHWAperture)
        {
            bool returnValue;
            adwHWAperture = null;
            if (m_pHWDeviceOEMPA == null) return false;
            adwHWAperture = new uint[4];
            fixed (uint* adwHWApertureNative = adwHWAperture)
                returnValue = CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetMultiplexerEnable(m_pHWDeviceOEMPA, iCycle, adwHWApertureNative);
            return returnValue;
        }

        /// <summary>
        /// Same four-word array, pinning and null rules as GetMultiplexerEnable; GetReceptionEnable
        /// follows the same pattern.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool GetEmissionEnable(int iCycle, out uint[] adwHWAperture)
        {
            bool returnValue;
            adwHWAperture = null;
            if (m_pHWDeviceOEMPA == null) return false;
            adwHWAperture = new uint[4];
            fixed (uint* adwHWApertureNative = adwHWAperture)
                returnValue = CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetEmissionEnable(m_pHWDeviceOEMPA, iCycle, adwHWApertureNative);
            return returnValue;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool GetReceptionEnable(int iCycle, out uint[] adwHWAperture)
        {
            bool returnValue;
            adwHWAperture = null;
            if (m_pHWDeviceOEMPA == null) return false;
            adwHWAperture = new uint[4];
            fixed (uint* adwHWApertureNative = adwHWAperture)
                returnValue = CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetReceptionEnable(m_pHWDeviceOEMPA, iCycle, adwHWApertureNative);
            return returnValue;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool EnableDDF(int iCycle, ref bool bEnable)
        {
            bool bEnableNative;
            if (m_pHWDeviceOEMPA == null) return false;
            bEnableNative = bEnable;
            bool returnValue = CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_EnableDDF(m_pHWDeviceOEMPA, iCycle, bEnableNative);
            bEnable = bEnableNative;
            return returnValue;
        }

        /// <summary>
        /// Two overloads are picked by pointer type: this one writes a csEnumFocusing through a
        /// cast pointer, and the next one writes a bool.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool GetEnableDDF(int iCycle, csEnumFocusing *peFocusing)
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetEnableDDF(m_pHWDeviceOEMPA, iCycle, (enumFocusing *) peFocusing);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool GetEnableDDF(int iCycle, bool *pbEnable)
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetEnableDDF(m_pHWDeviceOEMPA, iCycle, pbEnable);
        }

        /// <summary>
        /// These static settings take no device pointer, so they are not tied to this object and
        /// can be changed while no instance exists.
        /// </summary>
        static unsafe public void SetDDFTimeOfFlightMiddle([MarshalAs(UnmanagedType.U1)] bool bEnable)
        {
            Module1.CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_SetDDFTimeOfFlightMiddle(bEnable);
        }
        
        [return: MarshalAs(UnmanagedType.U1)]
        static unsafe public bool IsDDFTimeOfFlightMiddle()
        {
            return Module1.CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_IsDDFTimeOfFlightMiddle();
        }
        
        /// <summary>
        /// Wave tracking correction is an Int32 rather than a bool, and it is passed and returned
        /// unchanged.
        /// </summary>
        static unsafe public void SetDDFWaveTrackingCorrection(Int32 iEnable)
        {
            Module1.CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_SetDDFWaveTrackingCorrection(iEnable);
        }
        
        static unsafe public Int32 GetDDFWaveTrackingCorrection()
        {
            return Module1.CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetDDFWaveTrackingCorrection();
        }
        
        /// <summary>
        /// Static switch with the same form as SetDDFTimeOfFlightMiddle, read back by
        /// IsFMCReceptionSimplified.
        /// </summary>
        static unsafe public void SetFMCReceptionSimplified([MarshalAs(UnmanagedType.U1)] bool bEnable)
        {
            Module1.CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_SetFMCReceptionSimplified(bEnable);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        static unsafe public bool IsFMCReceptionSimplified()
        {
            return Module1.CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_IsFMCReceptionSimplified();
        }        
        
        /// <summary>
        /// Returns the address value directly, with 0 when the device is gone.
        /// </summary>
        unsafe public UInt32 GetSWBaseAddress()
        {
            if (m_pHWDeviceOEMPA == null) return 0;
            return Module1.CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetSWBaseAddress(m_pHWDeviceOEMPA);
        }

        /// <summary>
        /// Enables or disables multi-channel acquisition for iCycleCount cycles starting at iCycle;
        /// both numbers are forwarded unchanged.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool EnableMultiHWChannelAcquisition(int iCycle, int iCycleCount, [MarshalAs(UnmanagedType.U1)] bool bEnable)
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_EnableMultiHWChannelAcquisition((CHWDeviceOempa*)m_pHWDeviceOEMPA, iCycle, iCycleCount, bEnable);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool GetEnableMultiHWChannelAcquisition(int iCycle, bool *pbEnable)
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetEnableMultiHWChannelAcquisition((CHWDeviceOempa*)m_pHWDeviceOEMPA, iCycle, pbEnable);
        }

        /// <summary>
        /// Returns 0.0 when the device is gone, so a zero maximum cannot be told apart from that
        /// case.
        /// </summary>
        unsafe public double GetMultiHWChannelRangeMax()
        {
            if (m_pHWDeviceOEMPA == null) return 0.0;
            return CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetMultiHWChannelRangeMax((CHWDeviceOempa*)m_pHWDeviceOEMPA);
        }

        /// <summary>
        /// The generic hardware device is fetched again from the native object on each call, not
        /// taken from m_pHWDevice. Either pointer being null gives 0.0.
        /// </summary>
        unsafe public double GetFWAscanRecoveryTime()
        {
            if (m_pHWDeviceOEMPA == null) return 0.0;
            if (Module1.CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetHWDevice(m_pHWDeviceOEMPA) == null) return 0.0;
            return Module1.CHWDevice.csSNDriverOEMPA_CHWDevice_GetFWAscanRecoveryTime(Module1.CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetHWDevice(m_pHWDeviceOEMPA));
        }

        /// <summary>
        /// Writes the setting id; GetSettingId reads it back through a pointer and reports success
        /// separately.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool SetSettingId(UInt32 dwSettingId)
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_SetSettingId(m_pHWDeviceOEMPA, dwSettingId);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool GetSettingId(UInt32* pdwSettingId)
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return Module1.CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetSettingId(m_pHWDeviceOEMPA, pdwSettingId);
        }

        /// <summary>
        /// Unlike GetSettingId, this returns the id itself, with 0 when the device is gone.
        /// </summary>
        unsafe public UInt32 swGetSettingId()
        {
            if (m_pHWDeviceOEMPA == null) return 0;

            return Module1.CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_swGetSettingId(m_pHWDeviceOEMPA);
        }

        /// <summary>
        /// Takes no arguments and reports only the native success flag.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool UpdateCalibration()
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return Module1.CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_UpdateCalibration(m_pHWDeviceOEMPA);
        }

        /// <summary>
        /// The time offset is written as a single-precision float.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool GetTimeOffset(Single* pfTime)
        {
            if (m_pHWDeviceOEMPA == null) return false;
            return Module1.CHWDeviceOempa.csSNDriverOEMPA_CHWDeviceOempa_GetTimeOffset(m_pHWDeviceOEMPA, pfTime);
        }

		/// <summary>
		/// Exposes the owning native pointer as void*; it becomes null after Free, so a copy kept
		/// by the caller must not be used past that point.
		/// </summary>
		unsafe public void *GetHWDeviceOEMPA()
		{
			return m_pHWDeviceOEMPA;
		}

        /// <summary>
        /// Static, touches no device, and always returns 0.
        /// </summary>
        static public Int32 Test()
        {
            return 0;
        }
        #endregion

        #endregion
    }

    /// <summary>
    /// FIFO of one acquisition type (csEnumAcquisitionFifo), handed out by GetAcquisitionFifo.
    /// </summary>
    public class csAcquisitionFifo
    {
    }
}
