using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

using csDataDefOEMPA;

namespace csDriverOEMPA
{
	/// <summary>
	/// Static entry points that show driver message boxes. Each one copies its strings into
	/// unmanaged UTF-16 buffers for the native call and frees them afterwards.
	/// </summary>
	public class csMsgBox
	{
		private static TypeCallbackSystemMessageBox g_CallbackSystemMessageBox = null;
		private static TypeCallbackSystemMessageBoxList g_CallbackSystemMessageBoxList = null;
		private static TypeCallbackSystemMessageBoxButtons g_CallbackSystemMessageBoxButtons = null;
		private static TypeCallbackOempaApiMessageBox g_CallbackOempaApiMessageBox = null;

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//int SystemMessageBox(const wchar_t* pMsg);
		public static unsafe void SystemMessageBox(string pMsg)
		{
			// StringToHGlobalUni copies the text into an unmanaged UTF-16 buffer. A null string
			// yields IntPtr.Zero, so the native side receives a null pointer, and FreeHGlobal on
			// zero does nothing.
			IntPtr ptrIn = Marshal.StringToHGlobalUni(pMsg);
			char* pString = (char*)ptrIn.ToPointer();

			Module1.UTKernel_SystemMessageBox(pString);

			// The buffer is released as soon as the call returns, so the native side must not keep
			// the pointer after this call.
			Marshal.FreeHGlobal(ptrIn);
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//int SystemMessageBoxList(const wchar_t* pMsg);
		public static unsafe void SystemMessageBoxList(string pMsg)
		{
			IntPtr ptrIn = Marshal.StringToHGlobalUni(pMsg);
			char* pString = (char*)ptrIn.ToPointer();
			
			Module1.UTKernel_SystemMessageBoxList(pString);

			Marshal.FreeHGlobal(ptrIn);
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//int SystemMessageBoxButtons(const wchar_t* pMsg, const wchar_t* pTitle, int nType);
		public static unsafe csEnumMsgBoxReturn SystemMessageBoxButtons(string pMsg, string pTitle, csEnumMsgBoxButtons nType)
		{
			IntPtr ptrIn1 = Marshal.StringToHGlobalUni(pMsg);
			char* ptr1 = (char*)ptrIn1.ToPointer();

			IntPtr ptrIn2 = Marshal.StringToHGlobalUni(pTitle);
			char* ptr2 = (char*)ptrIn2.ToPointer();

			// Both buffers stay alive until the native call returns. The result is cast straight
			// to csEnumMsgBoxReturn, so a value the enum does not name is passed on unchecked.
			uint nResult = Module1.UTKernel_SystemMessageBox(ptr1, ptr2, (uint)nType);

			Marshal.FreeHGlobal(ptrIn2);
			Marshal.FreeHGlobal(ptrIn1);

			return (csEnumMsgBoxReturn)nResult;
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//int OempaApiMessageBox(int nType);
		public static unsafe csEnumMsgBoxReturn OempaApiMessageBox(string pMsg, string pTitle, csEnumMsgBoxButtons nType)
		{
			IntPtr ptrIn1 = Marshal.StringToHGlobalUni(pMsg);
			char* ptr1 = (char*)ptrIn1.ToPointer();

			IntPtr ptrIn2 = Marshal.StringToHGlobalUni(pTitle);
			char* ptr2 = (char*)ptrIn2.ToPointer();

			// The first argument is always null here; only the message, title and button type come
			// from the caller.
			int nResult = Module1.OempaApiMessageBox(null, ptr1, ptr2, (uint)nType);

			Marshal.FreeHGlobal(ptrIn2);
			Marshal.FreeHGlobal(ptrIn1);

			return (csEnumMsgBoxReturn)nResult;
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//void* GetCallbackSystemMessageBox();
		public static TypeCallbackSystemMessageBox GetCallbackSystemMessageBox()
		{
			// Returns null until a delegate has been stored in the static field.
			return g_CallbackSystemMessageBox;
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//void* GetCallbackSystemMessageBoxList();
		public static TypeCallbackSystemMessageBoxList GetCallbackSystemMessageBoxList()
		{
			return g_CallbackSystemMessageBoxList;
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//void* GetCallbackSystemMessageBoxButtons();
		public static TypeCallbackSystemMessageBoxButtons GetCallbackSystemMessageBoxButtons()
		{
			return g_CallbackSystemMessageBoxButtons;
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//void* GetCallbackOempaApiMessageBox();
		public static TypeCallbackOempaApiMessageBox GetCallbackOempaApiMessageBox()
		{
			return g_CallbackOempaApiMessageBox;
		}

		//HWDll UTDriver_IsUserInterfaceThread()
		[return: MarshalAs(UnmanagedType.I1)]
		public static bool IsUserInterfaceThread()
		{
			// Forwards to the driver; no device needs to be bound.
			return DriverOEMPA.UTDriver_IsUserInterfaceThread();
		}
	}

	/// <summary>
	/// Wraps a native device pointer that it does not own; no method here deletes any of the native
	/// objects it points to.
	/// </summary>
	public class csCustomizedAPI: IDisposable
	{
		unsafe CHWDeviceOEMPA* m_pHWDeviceOEMPA;
		object m_csAcquisitionParameter;
		unsafe structRoot* m_pRoot;
		unsafe structCycle* m_pCycle;
		unsafe CFocalLaw* m_pEmission;
		unsafe CFocalLaw* m_pReception;
		Int32 m_iCycleCount;
		/// <summary>
		/// This field is public so callers can assign it directly. GetCallbackCustomizedDriverAPI
		/// returns whatever is stored, which is null until set.
		/// </summary>
		public TypeCallbackCustomizedDriverAPI m_csCallback;

		/// <summary>
		/// The pointer is stored as given. With null, the file methods return false, but the stored
		/// acquisition parameter and callback still work.
		/// </summary>
		public unsafe csCustomizedAPI(CHWDeviceOEMPA* pHWDeviceOEMPA)
		{
			m_pHWDeviceOEMPA = pHWDeviceOEMPA;
			m_csCallback = null;
			m_csAcquisitionParameter = null;
			m_pRoot = null;
			m_pCycle = null;
			m_pEmission = null;
			m_pReception = null;
			m_iCycleCount = -2;
		}

		void DisposeManaged()
		{
			DisposeNative();
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//void Free();
		public unsafe void Free()
		{
			// Only the device pointer is dropped and the native device is not deleted. m_pRoot and
			// the other native pointers keep their values, so GetRoot and SetRoot are not affected
			// by Free.
			m_pHWDeviceOEMPA = null;
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//bool ReadFileWriteHW(const wchar_t* pValue);
		[return: MarshalAs(UnmanagedType.I1)]
		public unsafe bool ReadFileWriteHW(string pValue)
		{
			// After Free the device pointer is null, so both file transfers return false without
			// converting the file name.
			if (m_pHWDeviceOEMPA == null)
				return false;

			IntPtr ptrIn = Marshal.StringToHGlobalUni(pValue);
			char* pString = (char*)ptrIn.ToPointer();

			// The acquisition state is always OEMPA_ACQ_STATE_RUN; callers cannot choose another.
			bool bResult = DriverOEMPA.OEMPA_ReadFileWriteHW(m_pHWDeviceOEMPA, pString, enumAcquisitionState.OEMPA_ACQ_STATE_RUN);

			Marshal.FreeHGlobal(ptrIn);
			return bResult;
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//bool ReadHWWriteFile(int lSize, int lSizeUT, int lSizeEncoder, const wchar_t* pValue);
		[return: MarshalAs(UnmanagedType.I1)]
		public unsafe bool ReadHWWriteFile(string pValue)
		{
			if (m_pHWDeviceOEMPA == null)
				return false;

			IntPtr ptrIn = Marshal.StringToHGlobalUni(pValue);
			char* pString = (char*)ptrIn.ToPointer();

			// The four size arguments are fixed here and cannot be set by callers.
			bool bResult = DriverOEMPA.OEMPA_ReadHWWriteFile(m_pHWDeviceOEMPA, 65536, 64, 64, 64, pString);

			Marshal.FreeHGlobal(ptrIn);
			return bResult;
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//bool GetRoot(structRoot* pRoot);
		[return: MarshalAs(UnmanagedType.I1)]
		public unsafe bool GetRoot(out csRoot root)
		{
			// Returns false with root set to null when no native root is bound. Otherwise the
			// result is whatever CopyFrom reports.
			if (m_pRoot == null)
			{
				root = null;
				return false;
			}

			root = new csRoot();

			if (root == null)
			{
				return false;
			}

			return root.CopyFrom(m_pRoot);
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//bool SetRoot(structRoot* pRoot);
		[return: MarshalAs(UnmanagedType.I1)]
		public unsafe bool SetRoot([In] ref csRoot root)
		{
			// Copies the managed root into the native one. With no native root bound, nothing is
			// written and false is returned.
			if (m_pRoot == null)
			{
				return false;
			}

			return root.CopyTo(m_pRoot);
		}

		/// <summary>
		/// Called by the driver at each step of a setup file transfer. Root, cycles and focal laws
		/// are kept for the length of the call only, so GetRoot and SetRoot work inside m_csCallback.
		/// A cycle count changed by the callback is written back to the root.
		/// </summary>
		public unsafe void CallbackCustomizedAPI(char* pFileName, enumStepCustomizedAPI eStepCustomizedAPI, structRoot* pRoot, structCycle* pCycle, CFocalLaw* pEmission, CFocalLaw* pReception)
		{
			m_pRoot = pRoot;
			m_pCycle = pCycle;
			m_pEmission = pEmission;
			m_pReception = pReception;
			m_iCycleCount = (pRoot == null) ? -2 : pRoot->iCycleCount;

			if (m_csCallback != null)
			{
				csEnumStepCustomizedAPI eStep = (csEnumStepCustomizedAPI)eStepCustomizedAPI;
				int iCycleCount = m_iCycleCount;
				m_csCallback(m_csAcquisitionParameter, ref eStep, (pFileName == null) ? null : new string(pFileName), ref iCycleCount);
				if ((pRoot != null) && (iCycleCount != m_iCycleCount))
					pRoot->iCycleCount = iCycleCount;
			}

			m_pRoot = null;
			m_pCycle = null;
			m_pEmission = null;
			m_pReception = null;
			m_iCycleCount = -2;
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//void* GetCallbackCustomizedDriverAPI();
		public TypeCallbackCustomizedDriverAPI GetCallbackCustomizedDriverAPI()
		{
			return m_csCallback;
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//bool SetAcquisitionParameter(void* pParameter);
		[return: MarshalAs(UnmanagedType.I1)]
		public unsafe bool SetAcquisitionParameter(object pParameter)
		{
			// The parameter is stored before the device check, so it is kept even when false is
			// returned. GetAcquisitionParameter returns it either way.
			m_csAcquisitionParameter = pParameter;

			if (m_pHWDeviceOEMPA == null)
			{
				return false;
			}

			return true;
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//void GetAcquisitionParameter(void** ppParameter);
		public unsafe object GetAcquisitionParameter()
		{
			return m_csAcquisitionParameter;
		}

		void DisposeNative()
		{
			Free();
		}

		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.I1)] bool disposing)
		{
			// Both branches end in Free, which only nulls pointers. Repeated Dispose calls
			// therefore have no further effect, and the object then behaves as unbound.
			if (disposing)
			{
				//
				// free managed resources
				//
				DisposeManaged();
			}
			else
			{
				//
				// free native resources if there are any.
				//
				DisposeNative();
			}
		}

		#region IDisposable Members

		public void Dispose()
		{
			//
			// clean managed and native resources.
			//
			Dispose(true);
			//
			// this object will be cleaned up by the Dispose method.
			// therefore, you should call GC.SuppressFinalize to take this object off the finalization queue
			// and prevent finalization code for this object from executing a second time.
			//
			GC.SuppressFinalize(this);
		}

		#endregion
	}

	/// <summary>
	/// Thin wrapper over one native encoder. Every call returns false, 0 or a default enum value
	/// while the pointer is null, so those results cannot be told apart from the same values
	/// returned by the driver.
	/// </summary>
	public class csSWEncoder: IDisposable
	{
		unsafe CSWEncoder* m_pSWEncoder;

		unsafe void Constructor(CSWEncoder* pSWEncoder)
		{
			m_pSWEncoder = pSWEncoder;
		}

		public unsafe csSWEncoder(CSWEncoder* pSWEncoder)
		{
			// Free only clears the pointer, so the field stays null until Constructor stores the
			// argument. A null argument leaves the wrapper unbound for its whole life.
			this.Free();
			this.Constructor(pSWEncoder);
		}

		void DisposeManaged()
		{
			DisposeNative();
		}

		//void Free();
		public unsafe void Free()
		{
			// Drops the reference only; the native encoder is never deleted here, and every later
			// call returns its unbound default.
			m_pSWEncoder = null;
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//bool Enable(bool bEnabled);
		[return: MarshalAs(UnmanagedType.I1)]
		public unsafe bool Enable([MarshalAs(UnmanagedType.I1)] bool bEnabled)
		{
			if (m_pSWEncoder == null)
				return false;

			return DriverOEMPA.swEncoder_Enable(m_pSWEncoder, bEnabled);
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//bool IsEnabled();
		[return: MarshalAs(UnmanagedType.I1)]
		public unsafe bool IsEnabled()
		{
			if (m_pSWEncoder == null)
				return false;

			return DriverOEMPA.swEncoder_IsEnabled(m_pSWEncoder);
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//bool lSetResolution(int lResolution, UINT dwDivider = 1);
		[return: MarshalAs(UnmanagedType.I1)]
		public unsafe bool lSetResolution(int lResolution, UInt32 dwDivider)
		{
			if (m_pSWEncoder == null)
				return false;

			return DriverOEMPA.swEncoder_lSetResolution(m_pSWEncoder, lResolution, dwDivider);
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//bool lSetResolution(int lResolution, UINT dwDivider = 1);
		[return: MarshalAs(UnmanagedType.I1)]
		public unsafe bool lSetResolution(int lResolution)
		{
			if (m_pSWEncoder == null)
				return false;

			// Passes a divider of 1, matching the default in the native signature.
			return DriverOEMPA.swEncoder_lSetResolution(m_pSWEncoder, lResolution, 1);
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//int lGetResolution();
		public unsafe int lGetResolution()
		{
			if (m_pSWEncoder == null)
				return 0;

			return DriverOEMPA.swEncoder_lGetResolution(m_pSWEncoder);
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//UINT GetDivider();
		public unsafe UInt32 GetDivider()
		{
			if (m_pSWEncoder == null)
				return 0;

			return DriverOEMPA.swEncoder_GetDivider(m_pSWEncoder);
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//bool dSetResolution(double dResolution);
		[return: MarshalAs(UnmanagedType.I1)]
		public unsafe bool dSetResolution(double dResolution)
		{
			if (m_pSWEncoder == null)
				return false;

			return DriverOEMPA.swEncoder_dSetResolution(m_pSWEncoder, dResolution);
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//double dGetResolution();
		public unsafe double dGetResolution()
		{
			if (m_pSWEncoder == null)
				return 0;

			return DriverOEMPA.swEncoder_dGetResolution(m_pSWEncoder);
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//bool SetUnit(enumUnit Unit);
		[return: MarshalAs(UnmanagedType.I1)]
		public unsafe bool SetUnit(csEnumUnit eUnit)
		{
			if (m_pSWEncoder == null)
				return false;

			return DriverOEMPA.swEncoder_SetUnit(m_pSWEncoder, (enumUnit)eUnit);
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//enumUnit GetUnit();
		public unsafe csEnumUnit GetUnit()
		{
			// An unbound encoder reports csNoUnit.
			if (m_pSWEncoder == null)
				return csEnumUnit.csNoUnit;

			return (csEnumUnit)DriverOEMPA.swEncoder_GetUnit(m_pSWEncoder);
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//bool SetType(csEnumEncoderType eEncoderType);
		[return: MarshalAs(UnmanagedType.I1)]
		public unsafe bool SetType(csEnumEncoderType eEncoderType)
		{
			if (m_pSWEncoder == null)
				return false;

			return DriverOEMPA.swEncoder_SetType(m_pSWEncoder, (enumEncoderType)eEncoderType);
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//enumEncoderType GetType();
		public unsafe csEnumEncoderType GetType()
		{
			// An unbound encoder reports csStaticScan. This method hides object.GetType(), so code
			// that needs the runtime type must call it through an object reference.
			if (m_pSWEncoder == null)
				return csEnumEncoderType.csStaticScan;

			return (csEnumEncoderType)DriverOEMPA.swEncoder_GetType(m_pSWEncoder);
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//bool SetDigitalInput(enumIndexDigitalInput IndexDigitalInput, enumDigitalInput DigitalInput);
		[return: MarshalAs(UnmanagedType.I1)]
		public unsafe bool SetDigitalInput(csEnumIndexDigitalInput eEncoderInput, csEnumDigitalInput eDigitalInput)
		{
			if (m_pSWEncoder == null)
				return false;

			return DriverOEMPA.swEncoder_SetDigitalInput(m_pSWEncoder, (enumIndexDigitalInput)eEncoderInput, (enumDigitalInput)eDigitalInput);
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//enumDigitalInput GetDigitalInput(enumIndexDigitalInput IndexDigitalInput);
		public unsafe csEnumDigitalInput GetDigitalInput(csEnumIndexDigitalInput eEncoderInput)
		{
			// An unbound encoder reports csDigitalInputOff for every input index.
			if (m_pSWEncoder == null)
				return csEnumDigitalInput.csDigitalInputOff;

			return (csEnumDigitalInput)DriverOEMPA.swEncoder_GetDigitalInput(m_pSWEncoder, (enumIndexDigitalInput)eEncoderInput);
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//bool SetSpeedDistance(double dValue);
		[return: MarshalAs(UnmanagedType.I1)]
		public unsafe bool SetSpeedDistance(double dValue)
		{
			if (m_pSWEncoder == null)
				return false;

			return DriverOEMPA.swEncoder_SetSpeedDistance(m_pSWEncoder, dValue);
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//bool SetInspectionHWValue(int iValue);
		[return: MarshalAs(UnmanagedType.I1)]
		public unsafe bool SetInspectionHWValue(int iValue)
		{
			if (m_pSWEncoder == null)
				return false;

			return DriverOEMPA.swEncoder_SetInspectionHWValue(m_pSWEncoder, iValue);
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//int GetInspectionHWValue();
		public unsafe int GetInspectionHWValue()
		{
			if (m_pSWEncoder == null)
				return 0;

			return DriverOEMPA.swEncoder_GetInspectionHWValue(m_pSWEncoder);
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//bool SetInspectionSWValue(double dValue);
		[return: MarshalAs(UnmanagedType.I1)]
		public unsafe bool SetInspectionSWValue(double dValue)
		{
			if (m_pSWEncoder == null)
				return false;

			return DriverOEMPA.swEncoder_SetInspectionSWValue(m_pSWEncoder, dValue);
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//double GetInspectionSWValue();
		public unsafe double GetInspectionSWValue()
		{
			if (m_pSWEncoder == null)
				return 0;

			return DriverOEMPA.swEncoder_GetInspectionSWValue(m_pSWEncoder);
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//bool SetInspectionSpeed(double dValue);
		[return: MarshalAs(UnmanagedType.I1)]
		public unsafe bool SetInspectionSpeed(double dValue)
		{
			if (m_pSWEncoder == null)
				return false;

			return DriverOEMPA.swEncoder_SetInspectionSpeed(m_pSWEncoder, dValue);
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//double GetInspectionSpeed();
		public unsafe double GetInspectionSpeed()
		{
			if (m_pSWEncoder == null)
				return 0;

			return DriverOEMPA.swEncoder_GetInspectionSpeed(m_pSWEncoder);
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//bool SetInspectionLength(double dValue);
		[return: MarshalAs(UnmanagedType.I1)]
		public unsafe bool SetInspectionLength(double dValue)
		{
			if (m_pSWEncoder == null)
				return false;

			return DriverOEMPA.swEncoder_SetInspectionLength(m_pSWEncoder, dValue);
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//double GetInspectionLength();
		public unsafe double GetInspectionLength()
		{
			if (m_pSWEncoder == null)
				return 0;

			return DriverOEMPA.swEncoder_GetInspectionLength(m_pSWEncoder);
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//bool SetInspectionCount(int iValue);
		[return: MarshalAs(UnmanagedType.I1)]
		public unsafe bool SetInspectionCount(int iValue)
		{
			if (m_pSWEncoder == null)
				return false;

			return DriverOEMPA.swEncoder_SetInspectionCount(m_pSWEncoder, iValue);
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//int GetInspectionCount();
		public unsafe int GetInspectionCount()
		{
			if (m_pSWEncoder == null)
				return 0;

			return DriverOEMPA.swEncoder_GetInspectionCount(m_pSWEncoder);
		}

		void DisposeNative()
		{
			Free();
		}

		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.I1)] bool disposing)
		{
			// Both branches end in Free, so disposing twice has no further effect and later calls
			// return their unbound defaults.
			if (disposing)
			{
				//
				// free managed resources
				//
				DisposeManaged();
			}
			else
			{
				//
				// free native resources if there are any.
				//
				DisposeNative();
			}
		}

		#region IDisposable Members

		public void Dispose()
		{
			//
			// clean managed and native resources.
			//
			Dispose(true);
			//
			// this object will be cleaned up by the Dispose method.
			// therefore, you should call GC.SuppressFinalize to take this object off the finalization queue
			// and prevent finalization code for this object from executing a second time.
			//
			GC.SuppressFinalize(this);
		}

		#endregion
	}

	/// <summary>
	/// Holds the two software encoders and the native device pointers. Until Constructor runs, or
	/// after Free, every getter returns false, 0 or a default enum value, and every setter does
	/// nothing.
	/// </summary>
	public class csSWDevice: IDisposable
	{
		csSWEncoder m_csSWEncoder1;
		csSWEncoder m_csSWEncoder2;

		// HW and SW Device
		unsafe CHWDeviceOEMPA* m_pHWDeviceOEMPA;
		unsafe CHWDevice* m_pHWDevice;
		unsafe CSWDevice* m_pSWDevice;

		public csSWDevice()
		{
			Free();
		}

		void DisposeManaged()
		{
			DisposeNative();
		}

		//void Constructor(void* pHWDeviceOEMPA);
		public unsafe void Constructor(CHWDeviceOEMPA* pHWDeviceOEMPA, CHWDevice* pHWDevice)
		{
			CSWEncoder* pSWEncoder;

			// Encoder indices 0 and 1 map to m_csSWEncoder1 and m_csSWEncoder2. If the driver
			// returns null for either one, that wrapper stays unbound instead of failing here.
			pSWEncoder = DriverOEMPA.SetupTreeEncoder_GetSWEncoder(pHWDeviceOEMPA, 0);
			m_csSWEncoder1 = new csSWEncoder(pSWEncoder);

			pSWEncoder = DriverOEMPA.SetupTreeEncoder_GetSWEncoder(pHWDeviceOEMPA, 1);
			m_csSWEncoder2 = new csSWEncoder(pSWEncoder);

			m_pHWDeviceOEMPA = pHWDeviceOEMPA;
			m_pHWDevice = pHWDevice;
			// The software device is taken from pHWDevice, while the encoders come from
			// pHWDeviceOEMPA, so both caller-supplied pointers shape this object.
			m_pSWDevice = DriverOEMPA.HWDevice_GetSWDevice(m_pHWDevice);
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//void Free();
		public unsafe void Free()
		{
			// Only references are cleared; the encoder wrappers are not disposed and no native
			// object is deleted.
			m_csSWEncoder1 = null;
			m_csSWEncoder2 = null;

			m_pHWDeviceOEMPA = null;
			m_pHWDevice = null;
			m_pSWDevice = null;
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//void* GetSWEncoder(int iEncoderIndex);
		public csSWEncoder GetSWEncoder(int iEncoderIndex)
		{
			// Only indices 0 and 1 are valid and anything else returns null. A valid index also
			// returns null before Constructor or after Free.
			if (iEncoderIndex < 0)
				return null;

			if (iEncoderIndex >= 2)
				return null;

			if (iEncoderIndex == 0)
				return m_csSWEncoder1;

			return m_csSWEncoder2;
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//bool SetBoardName(const wchar_t* pName);
		[return: MarshalAs(UnmanagedType.I1)]
		public unsafe bool SetBoardName(string pName)
		{
			if (m_pSWDevice == null)
				return false;

			IntPtr ptrIn = Marshal.StringToHGlobalUni(pName);
			char* pString = (char*)ptrIn.ToPointer();

			bool bSet = DriverOEMPA.SWDevice_SetBoardName(m_pSWDevice, pString);

			Marshal.FreeHGlobal(ptrIn);
			return bSet;
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//bool SetSetupFileDefault(bool bOEMPA, const wchar_t* wcFile);
		[return: MarshalAs(UnmanagedType.I1)]
		public unsafe bool SetSetupFileDefault([MarshalAs(UnmanagedType.I1)]bool bOEMPA, string wcFile)
		{
			if (m_pSWDevice == null)
				return false;

			IntPtr ptrIn = Marshal.StringToHGlobalUni(wcFile);
			char* pString = (char*)ptrIn.ToPointer();

			bool bSet = DriverOEMPA.SWDevice_SetSetupFileDefault(m_pSWDevice, bOEMPA, pString);

			Marshal.FreeHGlobal(ptrIn);
			return bSet;
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//bool SetSetupFileCurrent(const wchar_t* wcFile);
		[return: MarshalAs(UnmanagedType.I1)]
		public unsafe bool SetSetupFileCurrent(string wcFile)
		{
			if (m_pSWDevice == null)
				return false;

			IntPtr ptrIn = Marshal.StringToHGlobalUni(wcFile);
			char* pString = (char*)ptrIn.ToPointer();

			bool bSet = DriverOEMPA.SWDevice_SetSetupFileCurrent(m_pSWDevice, pString);

			Marshal.FreeHGlobal(ptrIn);
			return bSet;
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//bool SetConnectionState(enumConnectionState eConnection, bool bDisplayErrorMsg);
		[return: MarshalAs(UnmanagedType.I1)]
		public unsafe bool SetConnectionState(csEnumConnectionState eConnection, [MarshalAs(UnmanagedType.I1)] bool bDisplayErrorMsg)
		{
			if (m_pSWDevice == null)
				return false;

			return DriverOEMPA.SWDevice_SetConnectionState(m_pSWDevice, (enumConnectionState)eConnection, bDisplayErrorMsg);
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//enumConnectionState GetConnectionState();
		public unsafe csEnumConnectionState GetConnectionState()
		{
			// An unbound device reports csDisconnected.
			if (m_pSWDevice == null)
				return csEnumConnectionState.csDisconnected;

			return (csEnumConnectionState)DriverOEMPA.SWDevice_GetConnectionState(m_pSWDevice);
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//bool IsConnected();
		[return: MarshalAs(UnmanagedType.I1)]
		public unsafe bool IsConnected()
		{
			if (m_pSWDevice == null)
				return false;

			return DriverOEMPA.SWDevice_IsConnected(m_pSWDevice);
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//bool CheckProcessId();
		[return: MarshalAs(UnmanagedType.I1)]
		public unsafe bool CheckProcessId()
		{
			if (m_pSWDevice == null)
				return false;

			return DriverOEMPA.SWDevice_CheckProcessId(m_pSWDevice);
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//bool SetCfgStatus(enumUpdateStatus nUpdateStatus);
		[return: MarshalAs(UnmanagedType.I1)]
		public unsafe bool SetCfgStatus(csEnumUpdateStatus eUpdateStatus)
		{
			if (m_pSWDevice == null)
				return false;

			return DriverOEMPA.SWDevice_SetCfgStatus(m_pSWDevice, (enumUpdateStatus)eUpdateStatus);
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//enumUpdateStatus GetCfgStatus();
		public unsafe csEnumUpdateStatus GetCfgStatus()
		{
			// An unbound device reports csOutOfDate.
			if (m_pSWDevice == null)
				return csEnumUpdateStatus.csOutOfDate;

			return (csEnumUpdateStatus)DriverOEMPA.SWDevice_GetCfgStatus(m_pSWDevice);
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//int SetStreamCount(int iCount);
		public unsafe int SetStreamCount(int iCount)
		{
			// While unbound, every counter setter and getter returns 0, which cannot be told apart
			// from a native result of 0.
			if (m_pSWDevice == null)
				return 0;

			return DriverOEMPA.SWDevice_SetStreamCount(m_pSWDevice, iCount);
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//int GetStreamCount();
		public unsafe int GetStreamCount()
		{
			if (m_pSWDevice == null)
				return 0;

			return DriverOEMPA.SWDevice_GetStreamCount(m_pSWDevice);
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//int SetStreamRetransmit(int iCount);
		public unsafe int SetStreamRetransmit(int iCount)
		{
			if (m_pSWDevice == null)
				return 0;

			return DriverOEMPA.SWDevice_SetStreamRetransmit(m_pSWDevice, iCount);
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//int GetStreamRetransmit();
		public unsafe int GetStreamRetransmit()
		{
			if (m_pSWDevice == null)
				return 0;

			return DriverOEMPA.SWDevice_GetStreamRetransmit(m_pSWDevice);
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//int SetStreamError(int iCount);
		public unsafe int SetStreamError(int iCount)
		{
			if (m_pSWDevice == null)
				return 0;

			return DriverOEMPA.SWDevice_SetStreamError(m_pSWDevice, iCount);
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//int GetStreamError();
		public unsafe int GetStreamError()
		{
			if (m_pSWDevice == null)
				return 0;

			return DriverOEMPA.SWDevice_GetStreamError(m_pSWDevice);
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//int GetLostCountAscan();
		public unsafe int GetLostCountAscan()
		{
			if (m_pSWDevice == null)
				return 0;

			return DriverOEMPA.SWDevice_GetLostCountAscan(m_pSWDevice);
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//int SetLostCountAscan(int iDataLostCount);
		public unsafe int SetLostCountAscan(int iDataLostCount)
		{
			if (m_pSWDevice == null)
				return 0;

			return DriverOEMPA.SWDevice_SetLostCountAscan(m_pSWDevice, iDataLostCount);
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//int GetLostCountCscan();
		public unsafe int GetLostCountCscan()
		{
			if (m_pSWDevice == null)
				return 0;

			return DriverOEMPA.SWDevice_GetLostCountCscan(m_pSWDevice);
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//int SetLostCountCscan(int iDataLostCount);
		public unsafe int SetLostCountCscan(int iDataLostCount)
		{
			if (m_pSWDevice == null)
				return 0;

			return DriverOEMPA.SWDevice_SetLostCountCscan(m_pSWDevice, iDataLostCount);
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//int GetLostCountEncoder();
		public unsafe int GetLostCountEncoder()
		{
			if (m_pSWDevice == null)
				return 0;

			return DriverOEMPA.SWDevice_GetLostCountEncoder(m_pSWDevice);
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//int SetLostCountEncoder(int iDataLostCount);
		public unsafe int SetLostCountEncoder(int iDataLostCount)
		{
			if (m_pSWDevice == null)
				return 0;

			return DriverOEMPA.SWDevice_SetLostCountEncoder(m_pSWDevice, iDataLostCount);
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//int GetLostCountUSB3();
		public unsafe int GetLostCountUSB3()
		{
			if (m_pSWDevice == null)
				return 0;

			return DriverOEMPA.SWDevice_GetLostCountUSB3(m_pSWDevice);
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//int SetLostCountUSB3(int iDataLostCount);
		public unsafe int SetLostCountUSB3(int iDataLostCount)
		{
			if (m_pSWDevice == null)
				return 0;

			return DriverOEMPA.SWDevice_SetLostCountUSB3(m_pSWDevice, iDataLostCount);
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//int GetErrorCountUSB3();
		public unsafe int GetErrorCountUSB3()
		{
			if (m_pSWDevice == null)
				return 0;

			return DriverOEMPA.SWDevice_GetErrorCountUSB3(m_pSWDevice);
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//int GetLostCountFifo(enumAcquisitionFifo csFifo);
		public unsafe int GetLostCountFifo(csEnumAcquisitionFifo csFifo)
		{
			if (m_pSWDevice == null)
				return 0;

			return DriverOEMPA.SWDevice_GetLostCountFifo(m_pSWDevice, (enumAcquisitionFifo)csFifo);
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//bool ResetCounters();
		public unsafe void ResetCounters()
		{
			// Does nothing while unbound; any result from the native call is discarded.
			if (m_pSWDevice == null)
				return;

			DriverOEMPA.SWDevice_ResetCounters(m_pSWDevice);
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//int GetEncoderEnabledCount();
		public unsafe int GetEncoderEnabledCount()
		{
			if (m_pSWDevice == null)
				return 0;

			return DriverOEMPA.SWDevice_GetEncoderEnabledCount(m_pSWDevice);
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//void swProcessEncoder(structAcqInfoEx *acqInfo);
		public unsafe void swProcessEncoder(structAcqInfoEx* acqInfo)
		{
			// acqInfo is passed through unchecked; only the device pointer is tested.
			if (m_pSWDevice == null)
				return;

			DriverOEMPA.SWDevice_swProcessEncoder(m_pSWDevice, acqInfo);
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//bool EnablePulser(bool bEnable);
		[return: MarshalAs(UnmanagedType.I1)]
		public unsafe bool EnablePulser([MarshalAs(UnmanagedType.I1)] bool bEnable)
		{
			if (m_pSWDevice == null)
				return false;

			return DriverOEMPA.SWDevice_EnablePulser(m_pSWDevice, bEnable);
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//bool IsPulserEnabled();
		[return: MarshalAs(UnmanagedType.I1)]
		public unsafe bool IsPulserEnabled()
		{
			if (m_pSWDevice == null)
				return false;

			return DriverOEMPA.SWDevice_IsPulserEnabled(m_pSWDevice);
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//bool SetLockDefaultDisablePulser(bool bDisable);
		[return: MarshalAs(UnmanagedType.I1)]
		public unsafe bool SetLockDefaultDisablePulser([MarshalAs(UnmanagedType.I1)] bool bDisable)
		{
			if (m_pSWDevice == null)
				return false;

			// The native call takes no device pointer, so this setting is not held per device. The
			// null check still makes it return false while no device is bound, even though the
			// value does not depend on one.
			return DriverOEMPA.SWDevice_SetLockDefaultDisablePulser(bDisable);
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//bool GetLockDefaultDisablePulser();
		[return: MarshalAs(UnmanagedType.I1)]
		public unsafe bool GetLockDefaultDisablePulser()
		{
			if (m_pSWDevice == null)
				return false;

			// As with the setter, the value is not tied to this device. An unbound wrapper reports
			// false instead of asking the driver.
			return DriverOEMPA.SWDevice_GetLockDefaultDisablePulser();
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//bool SetUnlockDefaultEnablePulser(bool bEnable);
		[return: MarshalAs(UnmanagedType.I1)]
		public unsafe bool SetUnlockDefaultEnablePulser([MarshalAs(UnmanagedType.I1)] bool bEnable)
		{
			if (m_pSWDevice == null)
				return false;

			// The native call takes no device pointer, so this setting is not held per device. It
			// still returns false while no device is bound.
			return DriverOEMPA.SWDevice_SetUnlockDefaultEnablePulser(bEnable);
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//bool GetUnlockDefaultEnablePulser();
		[return: MarshalAs(UnmanagedType.I1)]
		public unsafe bool GetUnlockDefaultEnablePulser()
		{
			if (m_pSWDevice == null)
				return false;

			// The value is not tied to this device, yet an unbound wrapper reports false instead
			// of reading it from the driver.
			return DriverOEMPA.SWDevice_GetUnlockDefaultEnablePulser();
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//bool SetAcqSpeedAscan(double dSpeed);
		[return: MarshalAs(UnmanagedType.I1)]
		public unsafe bool SetAcqSpeedAscan(double dSpeed)
		{
			if (m_pSWDevice == null)
				return false;

			return DriverOEMPA.SWDevice_SetAcqSpeedAscan(m_pSWDevice, dSpeed);
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//double GetAcqSpeedAscan();
		public unsafe double GetAcqSpeedAscan()
		{
			if (m_pSWDevice == null)
				return 0;

			return DriverOEMPA.SWDevice_GetAcqSpeedAscan(m_pSWDevice);
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//bool SetAcqSpeedCscan(double dSpeed);
		[return: MarshalAs(UnmanagedType.I1)]
		public unsafe bool SetAcqSpeedCscan(double dSpeed)
		{
			if (m_pSWDevice == null)
				return false;

			return DriverOEMPA.SWDevice_SetAcqSpeedCscan(m_pSWDevice, dSpeed);
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//double GetAcqSpeedCscan();
		public unsafe double GetAcqSpeedCscan()
		{
			if (m_pSWDevice == null)
				return 0;

			return DriverOEMPA.SWDevice_GetAcqSpeedCscan(m_pSWDevice);
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//bool SetAcqSpeedIO(double dSpeed);
		[return: MarshalAs(UnmanagedType.I1)]
		public unsafe bool SetAcqSpeedIO(double dSpeed)
		{
			if (m_pSWDevice == null)
				return false;

			return DriverOEMPA.SWDevice_SetAcqSpeedIO(m_pSWDevice, dSpeed);
		}

		//Exported C++ DLL "OEMPA_Driver.dll" Function
		//double GetAcqSpeedIO();
		public unsafe double GetAcqSpeedIO()
		{
			if (m_pSWDevice == null)
				return 0;

			return DriverOEMPA.SWDevice_GetAcqSpeedIO(m_pSWDevice);
		}

		void DisposeNative()
		{
			Free();
		}

		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.I1)] bool disposing)
		{
			// Both branches end in Free, which clears the encoder wrappers and device pointers
			// without disposing or deleting them.
			if (disposing)
			{
				//
				// free managed resources
				//
				DisposeManaged();
			}
			else
			{
				//
				// free native resources if there are any.
				//
				DisposeNative();
			}
		}

		#region IDisposable Members

		/// <summary>
		/// Dispose Method.  Calls Dispose( true );
		/// </summary>
		public void Dispose()
		{
			//
			// clean managed and native resources.
			//
			Dispose(true);
			//
			// this object will be cleaned up by the Dispose method.
			// therefore, you should call GC.SuppressFinalize to take this object off the finalization queue
			// and prevent finalization code for this object from executing a second time.
			//
			GC.SuppressFinalize(this);
		}

		#endregion
	}
}

namespace csDataDefOEMPA
{
	using csDriverOEMPA;

	/// <summary>
	/// Managed copy of the native structRoot, the root of a setup.
	/// </summary>
	public class csRoot
	{
		public int iCycleCount;
		public csEnumBitSize eAscanBitSize;
		public csEnumAscanRequest eAscanRequest;
		public double dAscanRequestFrequency;
		public csEnumOEMPATrigger eTriggerMode;

		[return: MarshalAs(UnmanagedType.I1)]
		public unsafe bool CopyFrom(structRoot* pRoot)
		{
			if (pRoot == null)
				return false;

			iCycleCount = pRoot->iCycleCount;
			eAscanBitSize = (csEnumBitSize)pRoot->eAscanBitSize;
			eAscanRequest = (csEnumAscanRequest)pRoot->eAscanRequest;
			dAscanRequestFrequency = pRoot->dAscanRequestFrequency;
			eTriggerMode = (csEnumOEMPATrigger)pRoot->eTriggerMode;
			return true;
		}

		[return: MarshalAs(UnmanagedType.I1)]
		public unsafe bool CopyTo(structRoot* pRoot)
		{
			if (pRoot == null)
				return false;

			pRoot->iCycleCount = iCycleCount;
			pRoot->eAscanBitSize = (enumBitSize)eAscanBitSize;
			pRoot->eAscanRequest = (enumAscanRequest)eAscanRequest;
			pRoot->dAscanRequestFrequency = dAscanRequestFrequency;
			pRoot->eTriggerMode = (enumOEMPATrigger)eTriggerMode;
			return true;
		}
	}
}
