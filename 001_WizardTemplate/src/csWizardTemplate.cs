/*
 * Defines parameter holders for a specimen, a wedge, a probe, a scan and A-scan and C-scan gates,
 * and a container class, csWizardTemplate, that owns one of each plus arrays of scans and C-scan
 * gates. Some properties are coupled: a value read or written through one depends on another
 * field, such as the specimen shape or the scan's Linear flag. The container keeps native system
 * and channel pointers and hands them, with a device, to a native call that writes the wizard to a
 * file. Disposing the container disposes its owned parts and then calls Free, which calls
 * WizardDelete.
 */
using System;
using csDriverOEMPA;
using System.Runtime.InteropServices;
using System.Security;
using csRectification = csDriverOEMPA.csEnumRectification;
using csGateModeAmp = csDriverOEMPA.csEnumGateModeAmp;
using csGateModeTof = csDriverOEMPA.csEnumGateModeTof;

namespace WizardTemplate
{
    /// <summary>
    /// Specimen shapes, in the order of csWizardSpecimen.Specimens.
    /// </summary>
    public enum csSpecimen : int
    {
        csPlane,
        csDisk
    }

    /// <summary>
    /// Wave types, in the order of csWizardSpecimen.Waves.
    /// </summary>
    public enum csWave : int
    {
        csLongitudinal,
        csTransverse
    }

    /// <summary>
    /// How the scan's depths are measured.
    /// </summary>
    public enum csEnumDepthMode : int
    {
        csTrueDepth
    }

    #region csWizardSpecimen
    /// <summary>
    /// Specimen settings; the shape and the radius are kept consistent through the Radius and
    /// Specimen setters.
    /// </summary>
    public class csWizardSpecimen : IDisposable
    {
        /// <summary>
        /// Not set in the constructor, so it starts at the enum's zero value, csPlane. That matches
        /// the zero radius the constructor sets.
        /// </summary>
        private csSpecimen m_eSpecimen;
        private double     m_dVelocity;
        private csWave     m_eWave;
        private double     m_dRadius;

        public csWizardSpecimen()
        {
            // Constructor defaults: wave csLongitudinal and radius 0, which together with the
            // zero-valued shape field give a plane specimen.
            m_dVelocity = 6300.0;
            m_eWave = csWave.csLongitudinal;
            m_dRadius = 0.0;
        }

        private void DisposeManaged()
        {
            DisposeNative();
        }

        public double Velocity
        {
            get
            {
                return m_dVelocity;
            }
            set
            {
                m_dVelocity = value;
            }
        }

        public csWave Wave
        {
            get
            {
                return m_eWave;
            }
            set
            {
                m_eWave = value;
            }
        }

        /// <summary>
        /// Getter: a plane reports 0 whatever radius is stored. Setter: exactly 0.0 selects csPlane
        /// and any other value, negative included, selects csDisk. For example, Radius = 0.05 gives
        /// csDisk and reads back 0.05, and Radius = 0.0 gives csPlane.
        /// </summary>
        public double Radius
        {
            get
            {
                double t_dTemp = 0.0;
                if (m_eSpecimen == csSpecimen.csDisk)
                {
                    t_dTemp = m_dRadius;
                }
                return t_dTemp;
            }
            set
            {
                if (value == 0.0)
                {
                    m_eSpecimen = csSpecimen.csPlane;
                }
                else
                {
                    m_eSpecimen = csSpecimen.csDisk;
                }
                m_dRadius = value;
            }
        }

        /// <summary>
        /// Setting csPlane also clears the stored radius. Setting csDisk keeps the radius as it is,
        /// so after Specimen = csPlane then Specimen = csDisk, Radius reads 0 until a new radius is
        /// written.
        /// </summary>
        public csSpecimen Specimen
        {
            get
            {
                return m_eSpecimen;
            }
            set
            {
                m_eSpecimen = value;
                if (m_eSpecimen == csSpecimen.csPlane)
                {
                    m_dRadius = 0.0;
                }
            }
        }

        /// <summary>
        /// Builds a new array on each read, so a caller that changes the returned array does not
        /// affect later reads.
        /// </summary>
        static public string[] Waves
        {
            get
            {
                return new string[] { "Longitudinal", "Transverse" };
            }
        }

        /// <summary>
        /// Also a new array per read; entry i names the csSpecimen with value i.
        /// </summary>
        static public string[] Specimens
        {
            get
            {
                return new string[] { "Plane", "Disk" };
            }
        }

        private void DisposeNative()
        {
            Free();
        }

        /// <summary>
        /// The body is empty, so disposing this object releases nothing. Calling Dispose more than
        /// once just runs the same empty chain again.
        /// </summary>
        protected void Free()
        {
        }

        /// <summary>
        /// The bool crosses the interop boundary as a single byte. Both branches end in
        /// DisposeNative, so the dispose work itself is the same either way.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
                DisposeManaged();
            else
                DisposeNative();
        }

        /// <summary>
        /// SuppressFinalize comes after Dispose(true). No finalizer is declared in this class, so
        /// that call only matters for a subclass that declares one.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
    #endregion csWizardSpecimen

    #region csWizardWedge
    /// <summary>
    /// Wedge settings; Enable starts false, and the class does nothing with Velocity, Height and
    /// Angle beyond storing them.
    /// </summary>
    public class csWizardWedge : IDisposable
    {
        private bool   m_bEnable;
        private double m_dVelocity;
        private double m_dHeight;
        private double m_dAngle;

        /// <summary>
        /// Constructor defaults; none of the setters below checks its range.
        /// </summary>
        public csWizardWedge()
        {
            m_bEnable = false;
            m_dVelocity = 1480.0;
            m_dHeight = 0.02;
            m_dAngle = 0.0;
        }

        private void DisposeManaged()
        {
            DisposeNative();
        }

        public double Velocity
        {
            get
            {
                return m_dVelocity;
            }
            set
            {
                m_dVelocity = value;
            }
        }

        public bool Enable
        {
            get
            {
                return m_bEnable;
            }
            set
            {
                m_bEnable = value;
            }
        }

        public double Height
        {
            get
            {
                return m_dHeight;
            }
            set
            {
                m_dHeight = value;
            }
        }

        public double Angle
        {
            get
            {
                return m_dAngle;
            }
            set
            {
                m_dAngle = value;
            }
        }

        private void DisposeNative()
        {
            Free();
        }

        /// <summary>
        /// Empty body, like the specimen's Free, so Dispose(true) and Dispose(false) both end in a
        /// call that does nothing.
        /// </summary>
        protected void Free()
        {
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
                DisposeManaged();
            else
                DisposeNative();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
    #endregion csWizardWedge

    #region csWizardProbe
    /// <summary>
    /// Probe settings, stored as given; none of the setters checks its input, so zero or negative
    /// counts are accepted.
    /// </summary>
    public class csWizardProbe : IDisposable
    {
        private int    m_iElementCount;
        private double m_dPitch;
        private double m_dFrequency;
        private double m_dRadius; 

        /// <summary>
        /// Constructor defaults for element count, pitch, frequency and radius.
        /// </summary>
        public csWizardProbe()
        {
            m_iElementCount = 128;
            m_dPitch = 0.6e-3;
            m_dFrequency = 5.0e6;
            m_dRadius = 0.150;
        }

        private void DisposeManaged()
        {
            DisposeNative();
        }

        public int ElementCount
        {
            get
            {
                return m_iElementCount;
            }
            set
            {
                m_iElementCount = value;
            }
        }


        public double Pitch
        {
            get
            {
                return m_dPitch;
            }
            set
            {
                m_dPitch = value;
            }
        }

        public double Frequency
        {
            get
            {
                return m_dFrequency;
            }
            set
            {
                m_dFrequency = value;
            }
        }

        public double Radius
        {
            get
            {
                return m_dRadius;
            }
            set
            {
                m_dRadius = value;
            }
        }

        private void DisposeNative()
        {
            Free();
        }

        /// <summary>
        /// Empty; the probe holds nothing to release.
        /// </summary>
        protected void Free()
        {
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
                DisposeManaged();
            else
                DisposeNative();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
    #endregion csWizardProbe

    #region csWizardScan
    /// <summary>
    /// Scan settings whose angle and element properties depend on the Linear flag. With Linear on,
    /// the angle is fixed and the element range is used; with it off, the angles are used and only
    /// one element, ElementStart, is covered.
    /// </summary>
    public class csWizardScan : IDisposable
    {
        //Array
        public double[] DepthReception = { 100.0e-3 };

        private int    m_iElementCount;
        private double m_dDepthEmission;
        private double m_dAngleStart;
        private double m_dAngleStop;
        private double m_dAngleStep;
        private int    m_iElementStart;
        private int    m_iElementStop;
        private int    m_iElementStep;
        private bool   m_bLinear;
        private csEnumDepthMode m_DepthMode;

        /// <summary>
        /// DepthReception gets a new one-element array here, so each scan has its own array and a
        /// caller can replace or resize it without touching other scans.
        /// </summary>
        public csWizardScan()
        {
            m_iElementCount = 8;
            m_dDepthEmission = 100.0e-3;
            DepthReception = new double[] { 100.0e-3 };
            m_dAngleStart = 0.0;
            m_dAngleStop = 0.0;
            m_dAngleStep = 0.0;
            m_iElementStart = 1;
            m_iElementStop = 1;
            m_iElementStep = 1;
            // Linear starts true, so right after construction AngleStop reads back AngleStart and
            // AngleStep reads one degree in radians.
            m_bLinear = true;
            m_DepthMode = csEnumDepthMode.csTrueDepth;
        }

        private void DisposeManaged()
        {
            DisposeNative();
        }

        /// <summary>
        /// Turning Linear on or off does not clear any stored value. For example, an AngleStop
        /// written while non-linear comes back unchanged once Linear is off again.
        /// </summary>
        public Boolean Linear
        {
            get
            {
                return m_bLinear;
            }
            set
            {
                m_bLinear = value;
            }
        }

        public int ElementCount
        {
            get
            {
                return m_iElementCount;
            }
            set
            {
                m_iElementCount = value;
            }
        }


        public double DepthEmission
        {
            get
            {
                return m_dDepthEmission;
            }
            set
            {
                m_dDepthEmission = value;
            }
        }

        public double AngleStart
        {
            get
            {
                return m_dAngleStart;
            }
            set
            {
                m_dAngleStart = value;
            }
        }


        /// <summary>
        /// With Linear on, the getter returns AngleStart, so the sweep has a single angle, and the
        /// setter drops the value. Example: Linear on, AngleStart 0.1, AngleStop = 0.5 reads back
        /// 0.1; with Linear off it reads 0.5.
        /// </summary>
        public double AngleStop
        {
            get
            {
                double t_dTemp = 0.0;
                if (m_bLinear) t_dTemp = m_dAngleStart;
                else t_dTemp = m_dAngleStop;
                return t_dTemp;
            }
            set
            {
                if (!m_bLinear)
                {
                    m_dAngleStop = value;
                }
            }
        }


        /// <summary>
        /// With Linear on, this returns Math.PI/180.0 (one degree in radians) and the setter is
        /// ignored. With Linear off, it returns the stored step, which starts at 0.0 until set.
        /// </summary>
        public double AngleStep
        {
            get
            {
                double t_dTemp = 0.0;
                if (m_bLinear) t_dTemp = Math.PI/180.0;
                else t_dTemp = m_dAngleStep;
                return t_dTemp;
            }
            set
            {
                if (!m_bLinear)
                {
                    m_dAngleStep = value;
                }
            }
        }


        public int ElementStart
        {
            get
            {
                return m_iElementStart;
            }
            set
            {
                m_iElementStart = value;
            }
        }


        /// <summary>
        /// This is the reverse of the angle properties: it is stored only while Linear is on. With
        /// Linear off the getter returns ElementStart, so the range covers one element. Example:
        /// Linear off, ElementStart 5, ElementStop 20 reads 5.
        /// </summary>
        public int ElementStop
        {
            get
            {
                int t_iTemp = 0;
                if (m_bLinear) t_iTemp = m_iElementStop;
                else t_iTemp = m_iElementStart;
                return t_iTemp;
            }
            set
            {
                if (m_bLinear)
                {
                    m_iElementStop = value;
                }
            }
        }


        /// <summary>
        /// With Linear off this reads 1 and writes are ignored; with Linear on it reads and writes
        /// the stored step, which starts at 1.
        /// </summary>
        public int ElementStep
        {
            get
            {
                int t_iTemp = 0;
                if (m_bLinear) t_iTemp = m_iElementStep;
                else t_iTemp = 1;
                return t_iTemp;
            }
            set
            {
                if (m_bLinear)
                {
                    m_iElementStep = value;
                }
            }
        }


        public csEnumDepthMode DepthMode
        {
            get
            {
                return m_DepthMode;
            }
            set
            {
                m_DepthMode = value;
            }
        }

        private void DisposeNative()
        {
            Free();
        }

        /// <summary>
        /// Empty body, so disposing a scan releases nothing; aScan in csWizardTemplate still calls
        /// Dispose on each of its entries.
        /// </summary>
        protected void Free()
        {
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
                DisposeManaged();
            else
                DisposeNative();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
    #endregion csWizardScan

    #region csWizardGateAscan
    /// <summary>
    /// A-scan gate given by Start and Stop, with Range derived from them, plus a TimeSlot value
    /// stored on its own.
    /// </summary>
    public class csWizardGateAscan : IDisposable
    {
        private double m_dStart;
        private double m_dStop;
        private double m_dTimeSlot;

        public csWizardGateAscan()
        {
            m_dStart = 0;
            m_dStop = 1.0e-6;
            m_dTimeSlot = 2.0e-3;
        }

        private void DisposeManaged()
        {
            DisposeNative();
        }

        public double Start
        {
            get
            {
                return m_dStart;
            }
            set
            {
                m_dStart = value;
            }
        }

        public double Stop
        {
            get
            {
                return m_dStop;
            }
            set
            {
                m_dStop = value;
            }
        }

        /// <summary>
        /// Range is not stored. The setter moves Stop to Start + value, and a later change to Start
        /// leaves Stop where it is, so Range changes. Example: Start 1e-6, Range = 2e-6 sets Stop
        /// 3e-6; then Start = 2e-6 makes Range read 1e-6.
        /// </summary>
        public double Range
        {
            get
            {
                return m_dStop - m_dStart;
            }
            set
            {
                m_dStop = m_dStart + value;
            }
        }

        public double TimeSlot
        {
            get
            {
                return m_dTimeSlot;
            }
            set
            {
                m_dTimeSlot = value;
            }
        }

        private void DisposeNative()
        {
            Free();
        }

        /// <summary>
        /// Empty; nothing to release.
        /// </summary>
        protected void Free()
        {
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
                DisposeManaged();
            else
                DisposeNative();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
    #endregion csWizardGateAscan

    #region csWizardGateCscan
    /// <summary>
    /// C-scan gate settings: Start and Stop, a threshold, and the rectification, amplitude mode and
    /// time-of-flight mode taken from csDriverOEMPA enums.
    /// </summary>
    public class csWizardGateCscan : IDisposable
    {
        private bool m_bEnable;
        private double m_dStart;
        private double m_dStop;
        private double m_dThreshold;
        
        private csRectification m_eRectification;
        private csGateModeAmp   m_eGateModeAmp;
        private csGateModeTof   m_eGateModeTof;

        /// <summary>
        /// Initial values come from Init. m_bEnable is not set there, so a new gate starts with the
        /// bool default, false.
        /// </summary>
        public csWizardGateCscan()
        {
            Init();
        }

        private void DisposeManaged()
        {
            DisposeNative();
        }

        /// <summary>
        /// Reset to defaults. It can be called again on a live gate; Enable keeps its current value
        /// because Init does not write it.
        /// </summary>
        public void Init()
        {
            m_dStart = 0;
            m_dStop = 1.0e-6;
            m_dThreshold = 50.0;
            m_eRectification = csRectification.csSigned;
            m_eGateModeAmp = csGateModeAmp.csAmpAbsolute;
            m_eGateModeTof = csGateModeTof.csTofAmplitudeDetection;
        }

        public bool Enable
        {
            get
            {
                return m_bEnable;
            }
            set
            {
                m_bEnable = value;
            }
        }

        public double Start
        {
            set
            {
                m_dStart = value;
            }
            get
            {
                return m_dStart;
            }
        }

        public double Stop
        {
            set
            {
                m_dStop = value;
            }
            get
            {
                return m_dStop;
            }
        }

        /// <summary>
        /// Read-only here, unlike csWizardGateAscan.Range; to change the width, set Stop.
        /// </summary>
        public double Range
        {
            get
            {
                return m_dStop - m_dStart;
            }
        }

        public double Threshold
        {
            set
            {
                m_dThreshold = value;
            }
            get
            {
                return m_dThreshold;
            }
        }

        public csRectification Rectification
        {
            set
            {
                m_eRectification = value;
            }
            get
            {
                return m_eRectification;
            }
        }

        public csGateModeAmp ModeAmplitude
        {
            set
            {
                m_eGateModeAmp = value;
            }
            get
            {
                return m_eGateModeAmp;
            }
        }

        public csGateModeTof ModeTimeOfFlight
        {
            set
            {
                m_eGateModeTof = value;
            }
            get
            {
                return m_eGateModeTof;
            }
        }

        /// <summary>
        /// A new array per read. Its four names follow the rectification names the class uses, but
        /// the class does not map an index to a csRectification itself.
        /// </summary>
        static public string[] Rectifications
        {
            get
            {
                return new string[]
                {
                    "Signed", 
                    "Unsigned", 
                    "UnsignedPositive", 
                    "UnsignedNegative"
                };
            }
        }
        /// <summary>
        /// A new array per read with four amplitude-mode names; the class does not convert an index
        /// to a csGateModeAmp.
        /// </summary>
        static public string[] GateModeAmps
        {
            get
            {
                return new string[]
                {
                    "Absolute",
                    "Maximum",
                    "Minimum",
                    "PeakToPeak"
                };
            }
        }
        /// <summary>
        /// A new array per read with four time-of-flight mode names; converting an index to a
        /// csGateModeTof is left to the caller.
        /// </summary>
        static public string[] GateModeTofs
        {
            get
            {
                return new string[]
                {
                    "AmplitudeDetection", 
                    "ThresholdCross",
                    "ZeroFirstAfterThresholdCross", 
                    "ZeroLastBeforeThresholdCross"
                };
            }
        }

        private void DisposeNative()
        {
            Free();
        }

        /// <summary>
        /// Empty; a gate releases nothing when disposed.
        /// </summary>
        protected void Free()
        {
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
                DisposeManaged();
            else
                DisposeNative();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
    #endregion csWizardGateCscan

    #region csWizardTemplate
    public partial class csWizardTemplate : IDisposable
    {
        /// <summary>
        /// Shared by all instances; DisposeManaged decrements it once for each Dispose(true).
        /// </summary>
        protected static int g_iCount = 0;

        /// <summary>
        /// Native wizard-system pointer, passed unchanged to OEMPA_ReadWizardWriteFile in
        /// WizardToFile.
        /// </summary>
        unsafe private CUTWizardSystem* m_pWizardSystem;

        /// <summary>
        /// Native channel pointer, passed next to m_pWizardSystem to the same native call.
        /// </summary>
        unsafe private CUTChannels* m_pChannel;

        /// <summary>
        /// An int used as a flag: while it is 0, WizardToFile returns false before it touches the
        /// device.
        /// </summary>
        private int m_bCheckWizardEnable;

        private int m_iDeviceId;

        public csWizardSpecimen Specimen;

        public csWizardWedge Wedge;

        public csWizardProbe Probe;

        public csWizardScan Scan;

        /// <summary>
        /// Scans created by SetScanCount; Scan is set to refer to element 0.
        /// </summary>
        public csWizardScan[] aScan;

        public csWizardGateAscan GateAscan;

        /// <summary>
        /// C-scan gates, sized and filled by ReallocGateCscan and disposed by DesallocGateCscan.
        /// </summary>
        public csWizardGateCscan[] aGateCscan;

        /// <summary>
        /// Only the disposing path decrements g_iCount. The non-disposing path goes straight to
        /// DisposeNative.
        /// </summary>
        private void DisposeManaged()
        {
            g_iCount--;
            DisposeNative();
        }

        /// <summary>
        /// Zero or a negative count disposes every existing scan, empties the array and sets Scan
        /// to null. A positive count builds a new array of default-constructed scans and points
        /// Scan at element 0, so changes made through Scan show up in aScan[0]. Example:
        /// SetScanCount(3) gives three new scans, with Scan == aScan[0]. It returns true in both
        /// cases.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool SetScanCount(int iScanCount)
        {
            if (iScanCount <= 0)
            {
                if (aScan != null)
                {
                    for (int t_iScanIndex = 0; t_iScanIndex < aScan.Length; t_iScanIndex++)
                    {
                        if (aScan[t_iScanIndex] != null)
                        {
                            aScan[t_iScanIndex].Dispose();
                        }
                        aScan[t_iScanIndex] = null;
                    }
                }
                aScan = null;
                Scan = null;
            }
            else
            {
                aScan = new csWizardScan[iScanCount];
                for (int t_iScanIndex = 0; t_iScanIndex < iScanCount; t_iScanIndex++)
                {
                    aScan[t_iScanIndex] = new csWizardScan();
                }
                Scan = aScan[0];
            }
            return true;
        }

        /// <summary>
        /// Forwards both arguments to EditFile unchanged.
        /// </summary>
        public void TemplateEdit(string filename, [MarshalAs(UnmanagedType.U1)] bool bCloseWaiting)
        {
            EditFile(filename, bCloseWaiting);
        }

        /// <summary>
        /// Returns false, without calling the native writer, when the enable flag is 0, the device
        /// wrapper is null, its native pointer is null, or WizardUpdate fails, in that order.
        /// Otherwise it returns whatever the native call returns.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool WizardToFile(csHWDeviceOEMPA hwDeviceOEMPA, String file)
        {
            if (m_bCheckWizardEnable == 0)
                return false;

            if (hwDeviceOEMPA == null)
                return false;

            CHWDeviceOEMPA* pHw = (CHWDeviceOEMPA*)hwDeviceOEMPA.GetHWDeviceOEMPA();
            if (pHw == null)
                return false;

            if (!WizardUpdate())
                return false;

            // The path is copied into an unmanaged UTF-16 buffer because the native call takes a
            // char pointer rather than a managed string.
            IntPtr t_FileIntPtr = Marshal.StringToHGlobalUni(file);
            char* t_pFile = (char*)t_FileIntPtr.ToPointer();

            // The device, the two wizard pointers and the file buffer are passed here; the buffer
            // is still allocated for the whole call.
            bool t_bResult = Module1.OEMPA_ReadWizardWriteFile(pHw, m_pWizardSystem, m_pChannel, t_pFile);

            // Freed only after the native call has returned. Any early return happens before the
            // allocation, so every buffer allocated here is freed.
            Marshal.FreeHGlobal(t_FileIntPtr);
            return t_bResult;
        }

        /// <summary>
        /// The gate-count limit. ReallocGateCscan fills slots 0 to 3 by name, so it depends on this
        /// value being 4.
        /// </summary>
        static public int GateCsanCountMax()
        {
            return 4;
        }

        /// <summary>
        /// Keeps the gates in the first four slots. If the array is missing or shorter than four,
        /// it is replaced by a four-slot array. An array that is already four or longer is kept as
        /// it is, including any slots past index 3. Example: [A, null] becomes [A, new, new, new].
        /// </summary>
        public void ReallocGateCscan()
        {
            csWizardGateCscan t_Gate0 = null;
            csWizardGateCscan t_Gate1 = null;
            csWizardGateCscan t_Gate2 = null;
            csWizardGateCscan t_Gate3 = null;
            if (aGateCscan != null)
            {
                if (0 < aGateCscan.Length) t_Gate0 = aGateCscan[0];
                if (1 < aGateCscan.Length) t_Gate1 = aGateCscan[1];
                if (2 < aGateCscan.Length) t_Gate2 = aGateCscan[2];
                if (3 < aGateCscan.Length) t_Gate3 = aGateCscan[3];
            }
            // A new array starts with every slot null; the assignments below copy the saved gates
            // back or create new ones.
            if (aGateCscan == null || aGateCscan.Length < csWizardTemplate.GateCsanCountMax())
            {
                aGateCscan = new csWizardGateCscan[csWizardTemplate.GateCsanCountMax()];
            }
            if (aGateCscan == null)
            {
                return;
            }
            // An empty slot gets a gate with Init defaults; a gate that already existed keeps its
            // settings.
            if (t_Gate0 == null)
            {
                aGateCscan[0] = new csWizardGateCscan();
            }
            else
            {
                aGateCscan[0] = t_Gate0;
            }
            if (t_Gate1 == null)
            {
                aGateCscan[1] = new csWizardGateCscan();
            }
            else
            {
                aGateCscan[1] = t_Gate1;
            }
            if (t_Gate2 == null)
            {
                aGateCscan[2] = new csWizardGateCscan();
            }
            else
            {
                aGateCscan[2] = t_Gate2;
            }
            if (t_Gate3 == null)
            {
                aGateCscan[3] = new csWizardGateCscan();
            }
            else
            {
                aGateCscan[3] = t_Gate3;
            }
        }

        /// <summary>
        /// Calls Dispose on each non-null gate, clears its slot, then drops the array. If the array
        /// is already null it does nothing.
        /// </summary>
        public void DesallocGateCscan()
        {
            if (aGateCscan != null)
            {
                for (int t_iGateIndex = 0; t_iGateIndex < aGateCscan.Length; t_iGateIndex++)
                {
                    csWizardGateCscan t_Gate = aGateCscan[t_iGateIndex];
                    if (t_Gate != null)
                    {
                        t_Gate.Dispose();
                    }
                    aGateCscan[t_iGateIndex] = null;
                }
                aGateCscan = null;
            }
        }

        /// <summary>
        /// Copies the native null-terminated string into a managed string and returns true without
        /// checking the result.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe static public bool GetWizardFolder(ref String filename)
        {
            // new String(char*) reads characters up to the first null character, so the native
            // buffer must end in a null character.
            filename = new String(Module1.UTKernel_GetFolderData());
            return true;
        }

        /// <summary>
        /// A static pass-through, so it affects kernel event updates for every template, not just
        /// one instance.
        /// </summary>
        static public void EnableEventUpdate([MarshalAs(UnmanagedType.U1)] bool bEnable)
        {
            Module1.UTKernel_EnableEventUpdate(bEnable);
        }

        /// <summary>
        /// Disposes the single parts first, then sets the references to null. Scan is not disposed
        /// here because it refers to aScan[0], which the loop below disposes. aGateCscan is only
        /// set to null; DesallocGateCscan is the method that calls Dispose on each gate.
        /// </summary>
        private void DisposeNative()
        {
            if (Specimen != null)
            {
                Specimen.Dispose();
            }
            if (Wedge != null)
            {
                Wedge.Dispose();
            }
            if (Probe != null)
            {
                Probe.Dispose();
            }
            if (GateAscan != null)
            {
                GateAscan.Dispose();
            }
            this.aGateCscan = null;
            Specimen = null;
            Wedge = null;
            Probe = null;
            Scan = null;
            GateAscan = null;
            this.aGateCscan = null;
            // Each scan is disposed and its slot cleared before the array reference is dropped.
            if (aScan != null)
            {
                for (int t_iIndex = 0; t_iIndex < aScan.Length; t_iIndex++)
                {
                    csWizardScan t_Scan;
                    t_Scan = aScan[t_iIndex];
                    if (t_Scan != null)
                    {
                        t_Scan.Dispose();
                    }
                    aScan[t_iIndex] = null;
                }
                aScan = null;
            }
            this.aScan = null;
            // The native teardown runs last, after every managed part has been released.
            Free();
        }

        /// <summary>
        /// Unlike the part classes, this Free does real work through WizardDelete.
        /// </summary>
        protected void Free()
        {
            WizardDelete();
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
                DisposeManaged();
            else
                DisposeNative();
        }

        /// <summary>
        /// Dispose(true) runs DisposeManaged, which decrements g_iCount before the same teardown,
        /// so each call lowers the shared count by one.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
    #endregion csWizardTemplate
}
