/*
 * Wraps a native OEMPA software device object behind managed methods. Almost every method passes
 * the stored device pointer to a matching Module1 function and returns that function's result,
 * converting enums by their numeric value. The object starts empty, because the constructor only
 * calls Free, so Constructor must be called with the native hardware and software device pointers
 * before any forwarding call does real work. Until then, and again after Free or Dispose, each
 * instance method returns a fixed fallback value instead of calling native code. Constructor also
 * builds one managed wrapper per native filter, reachable through Filter. A few static methods
 * call Module1 without any device pointer.
 */
using System;

namespace csDriverOEMPA
{
    /// <summary>
    /// Holds only raw pointers and managed filter wrappers. IDisposable lets Dispose reset these to
    /// null, but nothing in this class calls a native release function, so the native objects
    /// behind the pointers stay with whoever created them.
    /// </summary>
    public class csSWDeviceOEMPA:IDisposable
    {
        //attribute
        private csSWFilterOEMPA[] m_acsSWFilterOEMPA;
        /// <summary>
        /// Hardware device pointer, saved by Constructor and cleared by Free. Each filter wrapper
        /// gets the same pointer directly from Constructor's parameter.
        /// </summary>
        private unsafe CHWDeviceOEMPA* m_pHWDeviceOEMPA;
        /// <summary>
        /// Software device pointer checked by every instance method before it calls Module1. A null
        /// value here is what makes those methods return their fallback results instead of reaching
        /// native code.
        /// </summary>
        private unsafe CSWDeviceOEMPA* m_pSWDeviceOEMPA;

        //methods
        public csSWDeviceOEMPA()
        {
            // Calling Free here puts a new object in the same empty state it reaches after
            // disposal: null pointers and no filter array. Constructor has to follow before the
            // object forwards anything.
            Free();
        }

        /// <summary>
        /// Second construction step that receives the native pointers. It does not call Free first,
        /// so calling it again simply replaces the pointers and builds a fresh filter array.
        /// </summary>
        public unsafe void Constructor(CHWDeviceOEMPA* pHWDeviceOEMPA, CSWDeviceOEMPA* pSWDeviceOEMPA)
        {
            // A new array is allocated on every call, so wrappers created by an earlier call are
            // dropped rather than reused.
            m_acsSWFilterOEMPA = new csSWFilterOEMPA[16];


            // save pointers
            this.m_pHWDeviceOEMPA = pHWDeviceOEMPA;
            this.m_pSWDeviceOEMPA = pSWDeviceOEMPA;

            // loop
            for (int i = 0; i < 15; i++)
            {
                // Asks the native driver for the filter object at index i of this software device.
                // The loop covers indexes 0 through 14, the same range that Filter accepts.
                CSWFilterOEMPA* pSWFilterOEMPA = Module1.sndrvOEMPAGetSWFilterOEMPA(pSWDeviceOEMPA, i);

                this.m_acsSWFilterOEMPA[i] = new csSWFilterOEMPA();
                // Each wrapper receives the hardware, software and filter pointers itself, so it
                // reaches native code directly rather than through this object.
                this.m_acsSWFilterOEMPA[i].Constructor(pHWDeviceOEMPA, pSWDeviceOEMPA, pSWFilterOEMPA);
            }

        }

        /// <summary>
        /// Returns the object to its empty state. Only managed references and pointer fields are
        /// cleared and no native function is called. Calling it repeatedly does no harm because the
        /// array is checked for null before its slots are touched.
        /// </summary>
        public unsafe void Free()
        {
            //free memory
            if (this.m_acsSWFilterOEMPA != null)
            {
                for (int i = 0; i < 15; i++)
                {
                    this.m_acsSWFilterOEMPA[i] = null;
                }
            }
            this.m_acsSWFilterOEMPA = null;
        
            //Initialize Attributes
            this.m_pHWDeviceOEMPA = null;
            // Clearing the software pointer is what switches every forwarding method back to its
            // fallback result. For example, IsPulserEnabled returns false and GetRXBoardCount
            // returns 0 from here on.
            this.m_pSWDeviceOEMPA = null;
        }

        /// <summary>
        /// Returns the wrapper that Constructor built for the given index. Any index below 0 or at
        /// 15 or above returns null without touching the array. For example, Filter(-1) and
        /// Filter(15) both give null, while Filter(3) gives the wrapper for native filter 3.
        /// </summary>
        public csSWFilterOEMPA Filter(int iFilterIndex)
        {
            //test the value
            if (iFilterIndex < 0)
            {
                return null;
            }
            else if (iFilterIndex >= 15)
            {
                return null;
            }

            return this.m_acsSWFilterOEMPA[iFilterIndex];
        }

        /// <summary>
        /// MarshalAs U1 on bool results and parameters, used throughout the class, makes interop
        /// treat each bool as a single byte rather than the four-byte default.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool IsPulserEnabled()
        {
            // This is the null guard repeated in each instance method. Without a device pointer
            // the method returns false, zero or a fixed enum value and never calls Module1.
            if (this.m_pSWDeviceOEMPA == null) return false;

            return Module1.sndrvOEMPAIsPulserEnabled(this.m_pSWDeviceOEMPA);
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool SetIPAddress(string pValue)
        {
            if (this.m_pSWDeviceOEMPA == null) return false;

            // StringToHGlobalUni copies the managed string into newly allocated unmanaged memory
            // as UTF-16 with a terminating null character, giving the native function a
            // wide-character pointer it can read.
            char* pString = (char*)System.Runtime.InteropServices.Marshal.StringToHGlobalUni(pValue).ToPointer();
            // The native result is held in bRet so the unmanaged buffer can be released before the
            // method returns that result.
            bool bRet = Module1.sndrvOEMPASetIPAddress(this.m_pSWDeviceOEMPA, pString);

            //free memory allocated in unmanaged code
            System.Runtime.InteropServices.Marshal.FreeHGlobal(new IntPtr(pString));

            return bRet;
        }


        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public bool SetPortW(UInt16 usValue)
        {
            // SetPortW only forwards to _SetPort, so both methods return the same result for the
            // same port and both return false without a device.
            return this._SetPort(usValue);
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool _SetPort(UInt16 usValue)
        {
            if (this.m_pSWDeviceOEMPA == null) return false;
            // The port is passed as an unsigned 16-bit value, so its range of 0 to 65535 is
            // enforced by the type, and this wrapper adds no further check.
            return Module1.sndrvOEMPASetPort(this.m_pSWDeviceOEMPA, usValue);
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool IsUSB3Connected()
        {
            if (this.m_pSWDeviceOEMPA == null) return false;

            return Module1.sndrvOEMPAIsUSB3Connected(this.m_pSWDeviceOEMPA);
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool SetStatusRegister(csEnumUpdateStatus eCom)
        {
            if (this.m_pSWDeviceOEMPA == null) return false;

            // The managed enum is cast to the native enum by its underlying number, so
            // csEnumUpdateStatus and enumUpdateStatus must keep the same numeric value for each
            // member. The same rule holds for every enum pair cast in this class.
            return Module1.sndrvOEMPASetStatusRegister(this.m_pSWDeviceOEMPA, (enumUpdateStatus)eCom);

        }
        public unsafe csEnumUpdateStatus GetStatusRegister()
        {
            // Without a device the status reads as csOutOfDate.
            if (this.m_pSWDeviceOEMPA == null) return csEnumUpdateStatus.csOutOfDate;

            // The native value is cast back by number. A native value that has no named
            // csEnumUpdateStatus member still comes through, as an unnamed enum value.
            return (csEnumUpdateStatus)Module1.sndrvOEMPAGetStatusRegister(this.m_pSWDeviceOEMPA);

        }

        public unsafe int GetRXBoardCount()
        {
            // Counts and maxima read as 0 when no device is attached, so a caller that loops up to
            // the returned count does no iterations.
            if (this.m_pSWDeviceOEMPA == null) return 0;

            return Module1.sndrvOEMPAGetRXBoardCount(this.m_pSWDeviceOEMPA);
        }

        public unsafe int GetApertureCountMax()
        {
            if (this.m_pSWDeviceOEMPA == null) return 0;

            return Module1.sndrvOEMPAGetApertureCountMax(this.m_pSWDeviceOEMPA);
        }

        public unsafe int GetElementCountMax()
        {
            if (this.m_pSWDeviceOEMPA == null) return 0;

            return Module1.sndrvOEMPAGetElementCountMax(this.m_pSWDeviceOEMPA);
        }

        public unsafe double dGetClockPeriod()
        {
            // Without a device both clock-period getters return 10, as a double here and as a
            // float in fGetClockPeriod, while lGetClockFrequency returns 0. These fallback values
            // are independent constants and are not derived from one another.
            if (this.m_pSWDeviceOEMPA == null) return 10.0;

            // The double and float variants call separate native functions rather than one
            // converting the other's result.
            return Module1.sndrvOEMPAdGetClockPeriod(this.m_pSWDeviceOEMPA);
        }

        public unsafe float fGetClockPeriod()
        {
            if (this.m_pSWDeviceOEMPA == null) return 10.0f;

            return Module1.sndrvOEMPAfGetClockPeriod(this.m_pSWDeviceOEMPA);
        }

        public unsafe Int32 lGetClockFrequency()
        {
            if (this.m_pSWDeviceOEMPA == null) return 0;

            // The 32-bit frequency comes straight from native code, and no conversion from the
            // period getters is done here.
            return Module1.sndrvOEMPALGetClockFrequency(this.m_pSWDeviceOEMPA);
        }

        public unsafe UInt16 GetFirmwareId()
        {
            if (this.m_pSWDeviceOEMPA == null) return 0;

            // The firmware id is returned unchanged as a 16-bit value, and 0 is the no-device
            // fallback.
            return Module1.sndrvOEMPAGetFirmwareId(this.m_pSWDeviceOEMPA);
        }

        public unsafe int GetCycleCountMax()
        {
            if (this.m_pSWDeviceOEMPA == null) return 0;

            // The native maximum is not used anywhere in this class to limit SetCycleCount.
            return Module1.sndrvOEMPAGetCycleCountMax(this.m_pSWDeviceOEMPA);
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool IsFullMatrixCapture()
        {
            if (this.m_pSWDeviceOEMPA == null) return false;

            // Like the other capability queries in this class, this returns false without a
            // device, so a missing device reads the same as an unsupported feature.
            return Module1.sndrvOEMPAIsFullMatrixCapture(this.m_pSWDeviceOEMPA);
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool IsFullMatrixCaptureReadWrite()
        {
            if (this.m_pSWDeviceOEMPA == null) return false;

            // This is a separate native query from IsFullMatrixCapture, so each can return its own
            // answer.
            return Module1.sndrvOEMPAIsFullMatrixCaptureReadWrite(this.m_pSWDeviceOEMPA);
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool IsMultiHWChannelSupported()
        {
            if (this.m_pSWDeviceOEMPA == null) return false;

            // Support and enablement of multiple hardware channels are two separate native
            // queries: IsMultiHWChannelSupported here and IsMultiHWChannelEnabled below.
            return Module1.sndrvOEMPAIsMultiHWChannelSupported(this.m_pSWDeviceOEMPA);
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool IsTemperatureAlarmSupported()
        {
            if (this.m_pSWDeviceOEMPA == null) return false;

            return Module1.sndrvOEMPAIsTemperatureAlarmSupported(this.m_pSWDeviceOEMPA);
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool IsMultiHWChannelEnabled()
        {
            if (this.m_pSWDeviceOEMPA == null) return false;

            return Module1.sndrvOEMPAIsMultiHWChannelEnabled(this.m_pSWDeviceOEMPA);
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool IsMatrixAvailable()
        {
            if (this.m_pSWDeviceOEMPA == null) return false;

            return Module1.sndrvOEMPAIsMatrixAvailable(this.m_pSWDeviceOEMPA);
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool IsLabviewAvailable()
        {
            if (this.m_pSWDeviceOEMPA == null) return false;

            return Module1.sndrvOEMPAIsLabviewAvailable(this.m_pSWDeviceOEMPA);
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool IsTpacquisitionAvailable()
        {
            if (this.m_pSWDeviceOEMPA == null) return false;

            return Module1.sndrvOEMPAIsTpacquisitionAvailable(this.m_pSWDeviceOEMPA);
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool IsWTSWAvailable()
        {
            if (this.m_pSWDeviceOEMPA == null) return false;

            return Module1.sndrvOEMPAIsWTSWAvailable(this.m_pSWDeviceOEMPA);
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool IsEncoderDecimal()
        {
            if (this.m_pSWDeviceOEMPA == null) return false;

            return Module1.sndrvOEMPAIsEncoderDecimal(this.m_pSWDeviceOEMPA);
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool IsFMCElementStepSupported()
        {
            if (this.m_pSWDeviceOEMPA == null) return false;

            return Module1.sndrvOEMPAIsFMCElementStepSupported(this.m_pSWDeviceOEMPA);
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool SetKeepAlive(csEnumKeepAlive eKeepAlive)
        {
            if (this.m_pSWDeviceOEMPA == null) return false;

            // The managed keep-alive value is cast to enumKeepAlive by number before it is sent to
            // the device.
            return Module1.sndrvOEMPASetKeepAlive(this.m_pSWDeviceOEMPA, (enumKeepAlive)eKeepAlive);
        }

        public unsafe csEnumKeepAlive GetKeepAlive()
        {
            // Without a device the keep-alive mode reads as eKeepAliveOff.
            if (this.m_pSWDeviceOEMPA == null) return csEnumKeepAlive.eKeepAliveOff;

            return (csEnumKeepAlive)Module1.sndrvOEMPAGetKeepAlive(this.m_pSWDeviceOEMPA);
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool EnableAscan([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bEnable)
        {
            if (this.m_pSWDeviceOEMPA == null) return false;

            // bEnable is forwarded unchanged, and IsAscanEnabled reads the state back through a
            // separate native call.
            return Module1.sndrvOEMPAEnableAscan(this.m_pSWDeviceOEMPA, bEnable);
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool IsAscanEnabled()
        {
            if (this.m_pSWDeviceOEMPA == null) return false;

            return Module1.sndrvOEMPAIsAscanEnabled(this.m_pSWDeviceOEMPA);
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool SetAscanBitSize(csEnumBitSize eBitSize)
        {
            if (this.m_pSWDeviceOEMPA == null) return false;

            return Module1.sndrvOEMPASetAscanBitSize(this.m_pSWDeviceOEMPA, (enumBitSize)eBitSize);
        }

        public unsafe csEnumBitSize GetAscanBitSize()
        {
            // Without a device the A-scan bit size reads as cs8Bits.
            if (this.m_pSWDeviceOEMPA == null) return csEnumBitSize.cs8Bits;

            return (csEnumBitSize)Module1.sndrvOEMPAGetAscanBitSize(this.m_pSWDeviceOEMPA);
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool SetAscanRequest(csEnumAscanRequest eAscanRequest)
        {
            if (this.m_pSWDeviceOEMPA == null) return false;

            return Module1.sndrvOEMPASetAscanRequest(this.m_pSWDeviceOEMPA, (enumAscanRequest)eAscanRequest);
        }

        public unsafe csEnumAscanRequest GetAscanRequest()
        {
            // Without a device the A-scan request reads as eAscanAll.
            if (this.m_pSWDeviceOEMPA == null) return csEnumAscanRequest.eAscanAll;

            return (csEnumAscanRequest)Module1.sndrvOEMPAGetAscanRequest(this.m_pSWDeviceOEMPA);
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool SetAscanRequestFrequency(double dFreq)
        {
            if (this.m_pSWDeviceOEMPA == null) return false;

            // The frequency is forwarded as a double with no range check in this wrapper.
            return Module1.sndrvOEMPASetAscanRequestFrequency(this.m_pSWDeviceOEMPA, dFreq);
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool EnableCscanTof([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bEnable)
        {
            if (this.m_pSWDeviceOEMPA == null) return false;

            return Module1.sndrvOEMPAEnableCscanTof(this.m_pSWDeviceOEMPA, bEnable);
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool IsCscanTofEnabled()
        {
            if (this.m_pSWDeviceOEMPA == null) return false;

            return Module1.sndrvOEMPAIsCscanTofEnabled(this.m_pSWDeviceOEMPA);
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool SetCycleCount(Int32 iCount)
        {
            if (this.m_pSWDeviceOEMPA == null) return false;

            // The count is forwarded without being compared to GetCycleCountMax. Any rejection
            // comes back only as the native boolean result.
            return Module1.sndrvOEMPASetCycleCount(this.m_pSWDeviceOEMPA, iCount);
        }

        public unsafe int GetCycleCount()
        {
            if (this.m_pSWDeviceOEMPA == null) return 0;

            return Module1.sndrvOEMPAGetCycleCount(this.m_pSWDeviceOEMPA);
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool SetTriggerMode(csEnumOEMPATrigger eTrig)
        {
            if (this.m_pSWDeviceOEMPA == null) return false;

            return Module1.sndrvOEMPASetTriggerMode(this.m_pSWDeviceOEMPA, (enumOEMPATrigger)eTrig);
        }

        public unsafe csEnumOEMPATrigger GetTriggerMode()
        {
            // Without a device the trigger mode reads as csOEMPAInternal.
            if (this.m_pSWDeviceOEMPA == null) return csEnumOEMPATrigger.csOEMPAInternal;

            return (csEnumOEMPATrigger)Module1.sndrvOEMPAGetTriggerMode(this.m_pSWDeviceOEMPA);
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool SetTriggerEncoderStep(double dStep)
        {
            if (this.m_pSWDeviceOEMPA == null) return false;

            // The encoder step is forwarded unchanged. This class has no matching getter for it.
            return Module1.sndrvOEMPASetTriggerEncoderStep(this.m_pSWDeviceOEMPA, dStep);

        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool SetSignalTriggerHighTime(double dTime)
        {
            if (this.m_pSWDeviceOEMPA == null) return false;

            // Paired with GetSignalTriggerHighTime, which returns 0.0 when no device is attached.
            return Module1.sndrvOEMPASetSignalTriggerHighTime(this.m_pSWDeviceOEMPA, dTime);
        }

        public unsafe double GetSignalTriggerHighTime()
        {
            if (this.m_pSWDeviceOEMPA == null) return 0.0;

            return Module1.sndrvOEMPAGetSignalTriggerHighTime(this.m_pSWDeviceOEMPA);

        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool SetRequestIO(csEnumOEMPARequestIO eRequest)
        {
            if (this.m_pSWDeviceOEMPA == null) return false;

            return Module1.sndrvOEMPASetRequestIO(this.m_pSWDeviceOEMPA, (enumOEMPARequestIO)eRequest);

        }

        public unsafe csEnumOEMPARequestIO GetRequestIO()
        {
            // Without a device the IO request reads as csOEMPANotRequired.
            if (this.m_pSWDeviceOEMPA == null) return csEnumOEMPARequestIO.csOEMPANotRequired;

            return (csEnumOEMPARequestIO)Module1.sndrvOEMPAGetRequestIO(this.m_pSWDeviceOEMPA);
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool SetRequestIODigitalInputMaskRising(Int32 iMask)
        {
            if (this.m_pSWDeviceOEMPA == null) return false;

            // The whole Int32 mask is forwarded without any bit checks here.
            return Module1.sndrvOEMPASetRequestIODigitalInputMaskRising(this.m_pSWDeviceOEMPA, iMask);
                 
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool SetRequestIODigitalInputMaskFalling(Int32 iEvent)
        {
            if (this.m_pSWDeviceOEMPA == null) return false;

            // The parameter named iEvent is forwarded as the falling-edge mask, in the same way as
            // the rising-edge setter above.
            return Module1.sndrvOEMPASetRequestIODigitalInputMaskFalling(this.m_pSWDeviceOEMPA, iEvent);
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool SetExternalTriggerCycle(csEnumDigitalInput eDigitalInput)
        {
            if (this.m_pSWDeviceOEMPA == null) return false;

            // The cycle and sequence external-trigger setters both take csEnumDigitalInput and
            // cast it by number to enumDigitalInput.
            return Module1.sndrvOEMPASetExternalTriggerCycle(this.m_pSWDeviceOEMPA, (enumDigitalInput)eDigitalInput);
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool SetExternalTriggerSequence(csEnumDigitalInput eDigitalInput)
        {
            if (this.m_pSWDeviceOEMPA == null) return false;

            return Module1.sndrvOEMPASetExternalTriggerSequence(this.m_pSWDeviceOEMPA, (enumDigitalInput)eDigitalInput);
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool SetMappingOutput(Int32 iOutputIndex, csEnumOEMPAMappingDigitalOutput eMapping)
        {
            if (this.m_pSWDeviceOEMPA == null) return false;

            // The output index is forwarded without a bounds check, together with the mapping enum
            // cast by number.
            return Module1.sndrvOEMPASetMappingOutput(this.m_pSWDeviceOEMPA, iOutputIndex, (enumOEMPAMappingDigitalOutput)eMapping);
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool SetRequestCscan(csEnumOEMPARequestCscan eRequest)
        {
            if (this.m_pSWDeviceOEMPA == null) return false;

            return Module1.sndrvOEMPASetRequestCscan(this.m_pSWDeviceOEMPA, (enumOEMPARequestCscan)eRequest);
        }

        public unsafe csEnumOEMPARequestCscan GetRequestCscan()
        {
            // Without a device the C-scan request reads as csOEMPACycle.
            if (this.m_pSWDeviceOEMPA == null) return csEnumOEMPARequestCscan.csOEMPACycle;

            return (csEnumOEMPARequestCscan)Module1.sndrvOEMPAGetRequestCscan(this.m_pSWDeviceOEMPA);
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool SetEncoderDebouncer(double dTime)
        {
            if (this.m_pSWDeviceOEMPA == null) return false;

            // Encoder and digital debouncers are separate native settings, and each getter returns
            // 0.0 when no device is attached.
            return Module1.sndrvOEMPASetEncoderDebouncer(this.m_pSWDeviceOEMPA, dTime);
        }

        public unsafe double GetEncoderDebouncer()
        {
            if (this.m_pSWDeviceOEMPA == null) return 0.0;

            return Module1.sndrvOEMPAGetEncoderDebouncer(this.m_pSWDeviceOEMPA);
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool SetDigitalInput(UInt16 usValue)
        {
            if (this.m_pSWDeviceOEMPA == null) return false;

            // The digital input value is 16 bits in both directions, and GetDigitalInput returns 0
            // without a device.
            return Module1.sndrvOEMPASetDigitalInput(this.m_pSWDeviceOEMPA, usValue);
        }

        public unsafe UInt16 GetDigitalInput()
        {
            if (this.m_pSWDeviceOEMPA == null) return 0;

            return Module1.sndrvOEMPAGetDigitalInput(this.m_pSWDeviceOEMPA);
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool SetDigitalDebouncer(double dTime)
        {
            if (this.m_pSWDeviceOEMPA == null) return false;

            return Module1.sndrvOEMPASetDigitalDebouncer(this.m_pSWDeviceOEMPA, dTime);
        }

        public unsafe double GetDigitalDebouncer()
        {
            if (this.m_pSWDeviceOEMPA == null) return 0.0;

            return Module1.sndrvOEMPAGetDigitalDebouncer(this.m_pSWDeviceOEMPA);
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool ResetEncoder()
        {
            if (this.m_pSWDeviceOEMPA == null) return false;

            // Takes no arguments. Its only failure path visible here is the missing device, which
            // returns false.
            return Module1.sndrvOEMPAResetEncoder(this.m_pSWDeviceOEMPA);
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool EnableTimerUpdate([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bEnable)
        {
            if (this.m_pSWDeviceOEMPA == null) return false;

            // This class has no getter that reads back the timer-update flag.
            return Module1.sndrvOEMPAEnableTimerUpdate(this.m_pSWDeviceOEMPA, bEnable);
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool IsIOBoardEnabled()
        {
            if (this.m_pSWDeviceOEMPA == null) return false;

            return Module1.sndrvOEMPAIsIOBoardEnabled(this.m_pSWDeviceOEMPA);
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool IsOEMMCEnabled()
        {
            if (this.m_pSWDeviceOEMPA == null) return false;

            return Module1.sndrvOEMPAIsOEMMCEnabled(this.m_pSWDeviceOEMPA);
        }
        public unsafe double GetPulserPowerMax()
        {
            if (this.m_pSWDeviceOEMPA == null) return 0.0;

            // The maximum and current pulser power come from two separate native calls, so a
            // caller comparing them reads each one once.
            return Module1.sndrvOEMPAGetPulserPowerMax(this.m_pSWDeviceOEMPA);
        }
        public unsafe double GetPulserPowerCurrent()
        {
            if (this.m_pSWDeviceOEMPA == null) return 0.0;

            return Module1.sndrvOEMPAGetPulserPowerCurrent(this.m_pSWDeviceOEMPA);
        }
        public unsafe Byte GetFlashUSB3Version()
        {
            if (this.m_pSWDeviceOEMPA == null) return 0;

            // The flash version is a single byte and the firmware version below is 32 bits. Both
            // are returned unchanged, with 0 when there is no device.
            return Module1.sndrvOEMPAGetFlashUSB3Version(this.m_pSWDeviceOEMPA);
        }
        public unsafe UInt32 GetFWUSB3Version()
        {
            if (this.m_pSWDeviceOEMPA == null) return 0;

            return Module1.sndrvOEMPAGetFWUSB3Version(this.m_pSWDeviceOEMPA);
        }


        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool  EnableUSB3([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bEnable)
        {
            if (this.m_pSWDeviceOEMPA == null) return false;

            return Module1.sndrvOEMPAEnableUSB3(this.m_pSWDeviceOEMPA, bEnable);
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool IsUSB3Enabled()
        {
            if (this.m_pSWDeviceOEMPA == null) return false;

            return Module1.sndrvOEMPAIsUSB3Enabled(this.m_pSWDeviceOEMPA);
        }

        public unsafe UInt32 GetMBOptions()
        {
            if (this.m_pSWDeviceOEMPA == null) return 0;

            // The options word is returned as a raw 32-bit value, and this class does not decode
            // it.
            return Module1.sndrvOEMPAGetMBOptions(this.m_pSWDeviceOEMPA);
        }
        public unsafe Int32 GetPasscodeCount()
        {
            if (this.m_pSWDeviceOEMPA == null) return 0;

            return Module1.sndrvOEMPAGetPasscodeCount(this.m_pSWDeviceOEMPA);
        }

        public unsafe double GetMaximumThroughput()
        {
            if (this.m_pSWDeviceOEMPA == null) return 0.0;

            // Returned as a double, with 0.0 when no device is attached.
            return Module1.sndrvOEMPAGetMaximumThroughput(this.m_pSWDeviceOEMPA);
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool UpdateAllFilter()
        {
            if (this.m_pSWDeviceOEMPA == null) return false;

            // A single native call on the device. It does not go through the wrappers in
            // m_acsSWFilterOEMPA.
            return Module1.sndrvOEMPAUpdateAllFilter(this.m_pSWDeviceOEMPA);
        }

        /// <summary>
        /// A static method that uses no device pointer, so it can be called before any Constructor
        /// and does not depend on this object's state.
        /// </summary>
        public static void EnableMultiChannel([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bEnable)
        {
            Module1.sndrvOEMPAEnableMultiChannel(bEnable);
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public static bool IsMultiChannelEnabled()
        {
            // A static method that needs no device, so it never takes the fallback path.
            return Module1.sndrvOEMPAIsMultiChannelEnabled();
        }

        public static void EnableLoadDefaultSetup([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bEnable)
        {

            // A static method with no device check, like EnableMultiChannel.
            Module1.sndrvOEMPAEnableLoadDefaultSetup(bEnable);

        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public static bool IsLoadDefaultSetupEnabled()
        {
            return Module1.sndrvOEMPAIsLoadDefaultSetupEnabled();
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool IsTimeOffsetSupported()
        {
            if (this.m_pSWDeviceOEMPA == null) return false;

            return Module1.sndrvOEMPAIsTimeOffsetSupported(this.m_pSWDeviceOEMPA);

        }
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool EnableAlignment([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bEnable)
        {
            if (this.m_pSWDeviceOEMPA == null) return false;

            return Module1.sndrvOEMPAEnableAlignment(this.m_pSWDeviceOEMPA, bEnable);
        }
        public unsafe float GetCalibrationAlignment()
        {
            if (this.m_pSWDeviceOEMPA == null) return 0.0f;

            return Module1.sndrvOEMPAGetCalibrationAlignment(this.m_pSWDeviceOEMPA);
        }
        public unsafe float GetCalibrationOffset()
        {
            if (this.m_pSWDeviceOEMPA == null) return 0.0f;

            return Module1.sndrvOEMPAGetCalibrationOffset(this.m_pSWDeviceOEMPA);
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public bool IsCalibrationPerformed()
        {

            // Returns exactly what IsAlignmentPerformed returns, including false when no device is
            // attached.
            return this.IsAlignmentPerformed();
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool IsAlignmentPerformed()
        {
            if (this.m_pSWDeviceOEMPA == null) return false;

            return Module1.sndrvOEMPAIsAlignmentPerformed(this.m_pSWDeviceOEMPA);
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool IsAlignmentEnabled()
        {
            if (this.m_pSWDeviceOEMPA == null) return false;

            return Module1.sndrvOEMPAIsAlignmentEnabled(this.m_pSWDeviceOEMPA);

        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool ResetAlignment()
        {
            if (this.m_pSWDeviceOEMPA == null) return false;

            return Module1.sndrvOEMPAResetAlignment(this.m_pSWDeviceOEMPA);

        }

        /// <summary>
        /// A static method with no arguments and no device check.
        /// </summary>
        public static void AlignmentCfgUpdated()
        {
            Module1.sndrvOEMPAAlignmentCfgUpdated();
        }

        public unsafe void SetCalibrationParameters(float fWidth, float fStart, float fRange, float fGainAnalog, double dGainDigital)
        {
            // Without a device the five values are discarded, and because the method returns void
            // the caller gets no signal that this happened.
            if (this.m_pSWDeviceOEMPA == null) return;

            Module1.sndrvOEMPASetCalibrationParameters(this.m_pSWDeviceOEMPA, fWidth, fStart, fRange, fGainAnalog, dGainDigital);
        }
        /// <summary>
        /// The caller must pass five valid, writable locations. Without a device the method returns
        /// before anything is written, so the caller's earlier values stay in place. Setting them
        /// to known values first lets a caller detect that case.
        /// </summary>
        public unsafe void GetCalibrationParameters(float* fWidth, float* fStart, float* fRange, float* fGainAnalog, double* dGainDigital)
        {
            if (this.m_pSWDeviceOEMPA == null) return;

            Module1.sndrvOEMPAGetCalibrationParameters(this.m_pSWDeviceOEMPA, fWidth, fStart, fRange, fGainAnalog, dGainDigital);
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool SetCalibrationFileReport(string pFileReport)
        {
            // Without a device this returns false, and it is the only path that does.
            if (this.m_pSWDeviceOEMPA == null) return false;

            //convert the string to pointer
            char* pString = (char*)System.Runtime.InteropServices.Marshal.StringToHGlobalUni(pFileReport).ToPointer();
            // The native call's outcome is not examined.
            Module1.sndrvOEMPASetCalibrationFileReport(this.m_pSWDeviceOEMPA, pString);

            //free memory allocated in unmanaged code
            System.Runtime.InteropServices.Marshal.FreeHGlobal(new IntPtr(pString));

            // Returns true whenever a device pointer is set, whatever the native side did with the
            // report name.
            return true;
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool SetTimeOffset(float fTimeOffset)
        {
            if (this.m_pSWDeviceOEMPA == null) return false;

            // The offset is forwarded as a float, and GetTimeOffset returns 0.0f without a device.
            return Module1.sndrvOEMPASetTimeOffset(this.m_pSWDeviceOEMPA, fTimeOffset);

        }

        public unsafe float GetTimeOffset()
        {
            if (this.m_pSWDeviceOEMPA == null) return 0.0f;

            return Module1.sndrvOEMPAGetTimeOffset(this.m_pSWDeviceOEMPA);
        }

        public unsafe void EnablePulserDuringReplay([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bEnable)
        {
            if (this.m_pSWDeviceOEMPA == null) return;

            // Returns void, so a missing device and a completed native call look the same to the
            // caller.
            Module1.sndrvOEMPAEnablePulserDuringReplay(this.m_pSWDeviceOEMPA, bEnable);
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool IsPulserDuringReplayEnabled()
        {
            if (this.m_pSWDeviceOEMPA == null) return false;

            return Module1.sndrvOEMPAIsPulserDuringReplayEnabled(this.m_pSWDeviceOEMPA);

        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool EnableCscanTimeOfFlightCorrection([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bEnable)
        {
            if (this.m_pSWDeviceOEMPA == null) return false;

            // The enable flag and the parameters set by SetCscanTimeOfFlightCorrection are
            // separate calls, and this class imposes no order between them.
            return Module1.sndrvOEMPAEnableCscanTimeOfFlightCorrection(this.m_pSWDeviceOEMPA, bEnable);

        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool IsCscanTimeOfFlightCorrectionEnabled()
        {
            if (this.m_pSWDeviceOEMPA == null) return false;

            return Module1.sndrvOEMPAIsCscanTimeOfFlightCorrectionEnabled(this.m_pSWDeviceOEMPA);

        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool SetCscanTimeOfFlightCorrection(Int32 iCycle, Byte byDecimation, float fAscanStart)
        {
            if (this.m_pSWDeviceOEMPA == null) return false;

            // The cycle index, the byte decimation (0 to 255 by type) and the A-scan start are
            // forwarded as given, without checks here.
            return Module1.sndrvOEMPASetCscanTimeOfFlightCorrection(this.m_pSWDeviceOEMPA, iCycle, byDecimation, fAscanStart);
        }

        public unsafe double GetFWAscanRecoveryTime()
        {
            // The integer literal 0 is converted to 0.0 for the double return.
            if (this.m_pSWDeviceOEMPA == null) return 0;

            return Module1.sndrvOEMPAGetFWAscanRecoveryTime(this.m_pSWDeviceOEMPA);
        }

        public unsafe double GetFMCSubCycleRecoveryTime()
        {
            if (this.m_pSWDeviceOEMPA == null) return 0;

            return Module1.sndrvOEMPAGetFMCSubCycleRecoveryTime(this.m_pSWDeviceOEMPA);
        }

        public unsafe double GetFMCCycleRecoveryTime()
        {
            if (this.m_pSWDeviceOEMPA == null) return 0;

            return Module1.sndrvOEMPAGetFMCCycleRecoveryTime(this.m_pSWDeviceOEMPA);
        }


        //private functions
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            // Both branches call Free exactly once, so Dispose(true) and Dispose(false) do the
            // same work, and the early return only skips the second call.
            if (disposing)
            {
                this.Free();
                return;
            }
            this.Free();
        }

        //inherit methods
        public void Dispose()
        {
            // We pass true here because we have a destructor and it requires the same Dispose(Boolean) behavior.
            Dispose(true);
            // Tells the runtime not to run a finalizer for this object once Dispose has completed.
            System.GC.SuppressFinalize(this);
        }

    }
}
