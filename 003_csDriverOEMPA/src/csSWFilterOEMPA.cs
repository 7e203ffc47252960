/*
 * Wraps a native software-filter pointer: Constructor stores the device and filter pointers, and
 * each setter forwards to LanrerixNDT.CSWFilterOEMPA. A setter returns false while the filter
 * pointer is null, that is, before Constructor or after Free. Free, Dispose and the finalizer only
 * clear these pointers.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

using csDriverOEMPA;

namespace csDriverOEMPA
{
    public class csSWFilterOEMPA : IDisposable
    {
        unsafe private CHWDeviceOEMPA*	m_pHWDeviceOEMPA;
        unsafe private CSWDeviceOEMPA*	m_pSWDeviceOEMPA;
        unsafe private CSWFilterOEMPA*	m_pSWFilterOEMPA;

        public csSWFilterOEMPA()
        {
            // Calling Free here leaves every pointer null until Constructor runs.
            this.Free();
        }
        ~csSWFilterOEMPA()
        {
            this.Dispose(false);
        }

        unsafe public void Constructor(CHWDeviceOEMPA* pHWDeviceOEMPA, CSWDeviceOEMPA* pSWDeviceOEMPA, CSWFilterOEMPA* pSWFilterOEMPA)
        {
            m_pHWDeviceOEMPA = pHWDeviceOEMPA;
            m_pSWDeviceOEMPA = pSWDeviceOEMPA;
            m_pSWFilterOEMPA = pSWFilterOEMPA;
        }

        unsafe public void Free()
        {
            m_pHWDeviceOEMPA = null;
            m_pSWDeviceOEMPA = null;
            m_pSWFilterOEMPA = null;
        }

        unsafe public Boolean SetFilter(csEnumOEMPAFilter eFilter)
        {
            return (m_pSWFilterOEMPA == null) ? false : LanrerixNDT.CSWFilterOEMPA.SetFilter(m_pSWFilterOEMPA, (LanrerixNDT.OEMPA.enumOEMPAFilter)eFilter);
        }
        unsafe public Boolean SetTitle(string pValue)
        {
            if (m_pSWFilterOEMPA == null) return false;
            // The string is copied into an unmanaged UTF-16 buffer that is freed as soon as
            // SetTitle returns, so the native pointer is only valid during the call. A null string
            // gives a null pointer.
            char* pTitle = (char*)Marshal.StringToHGlobalUni(pValue);
            Boolean bOk = LanrerixNDT.CSWFilterOEMPA.SetTitle(m_pSWFilterOEMPA, pTitle);
            Marshal.FreeHGlobal((IntPtr)pTitle);
            return bOk;
        }
        unsafe public Boolean SetScale(ushort wScale)
        {
            return (m_pSWFilterOEMPA == null) ? false : LanrerixNDT.CSWFilterOEMPA.SetScale(m_pSWFilterOEMPA, wScale);
        }

        /// <summary>
        /// The count is passed on unchecked; false comes only from a missing filter, otherwise this
        /// returns the native result.
        /// </summary>
        unsafe public Boolean SetCoefficientCount(int iCoefficientCount)
        {
            return (m_pSWFilterOEMPA == null) ? false : LanrerixNDT.CSWFilterOEMPA.SetCoefficientCount(m_pSWFilterOEMPA, iCoefficientCount);
        }
        /// <summary>
        /// Index and value are forwarded unchanged, so any range check rests with the native side.
        /// </summary>
        unsafe public Boolean SetCoefficient(int iCoefficientIndex, short wValue)
        {
            return (m_pSWFilterOEMPA == null) ? false : LanrerixNDT.CSWFilterOEMPA.SetCoefficient(m_pSWFilterOEMPA, iCoefficientIndex, wValue);
        }

        // ======================================================================================
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]Boolean disposing)
        {
            // Either branch only clears the pointers; no native object is released here.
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
            GC.SuppressFinalize(this);
        }
    };
}
