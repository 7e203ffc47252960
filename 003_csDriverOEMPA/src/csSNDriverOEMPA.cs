using System;
using System.Runtime.InteropServices;

namespace csDriverOEMPA
{   
    #region Acquisition data

    /// <summary>
    /// Acquisition data types handed to the acquisition callbacks. This library delivers no
    /// acquired data, so none of their fields is read here.
    /// </summary>
    public struct csAcqInfoEx { }
    public struct csHeaderStream_0x0001 { }
    public struct csSubStreamAscan_0x0103 { }
    public struct csSubStreamCscan_0x0X02 { }
    public struct csCscanAmp_0x0102 { }
    public struct csCscanAmpTof_0x0202 { }
    public struct csHeaderIO_0x0001 { }

    #endregion

    #region Callback function prototypes

	/// <summary>
	/// Callback function protype UserDefinedCallback
	/// </summary>
	public unsafe delegate int TypeAcquisitionAscan_0x00010103(
        object pAcquisitionParameter, 
        ref csAcqInfoEx acqInfo, 
        ref csHeaderStream_0x0001 StreamHeader, 
        ref csSubStreamAscan_0x0103 ascanHeader, 
        void* pBufferMax, 
        void* pBufferMin, 
        void* pBufferSat);

	/// <summary>
	/// Callback function protype UserDefinedCallback
	/// </summary>
    public delegate int TypeAcquisitionCscan_0x00010X02(
        object pAcquisitionParameter, 
        ref csAcqInfoEx acqInfo, 
        ref csHeaderStream_0x0001 streamHeader, 
        ref csSubStreamCscan_0x0X02 cscanHeader, 
        ref csCscanAmp_0x0102[] bufferAmp, 
        ref csCscanAmpTof_0x0202[] bufferAmpTof);

	/// <summary>
	/// Callback function protype UserDefinedCallback_IO
	/// </summary>
	public delegate int TypeAcquisitionIO_0x00010101(
        object pAcquisitionParameter, 
        ref csHeaderStream_0x0001 streamHeader, 
        ref csHeaderIO_0x0001 ioHeader);

	/// <summary>
	/// Callback function protype UserDefinedCallback_IO
	/// </summary>
	public delegate int TypeAcquisitionIO_1x00010101(
        object pAcquisitionParameter, 
        ref csAcqInfoEx acqInfo, 
        ref csHeaderStream_0x0001 streamHeader, 
        ref csHeaderIO_0x0001 ioHeader);

	/// <summary>
	/// Callback function protype InformationCallback
	/// </summary>
	public delegate int TypeAcquisitionInfo(object pAcquisitionParameter, string pInfo);

	/// <summary>
	/// Callback for the customized API steps. The step and iCycleCount are passed by ref, so the
	/// callee can change them and the caller sees the new values. The int return carries the
	/// callback's result.
	/// </summary>
	public delegate int TypeCallbackCustomizedDriverAPI(
        object pAcquisitionParameter, 
        ref csEnumStepCustomizedAPI eStepCustomizedAPI, 
        string pInfo, 
        ref int iCycleCount);

	/// <summary>
	/// Callback for HW access
	/// </summary>
	public delegate void TypeCallbackHWMemory(
        csHWDevice hwDevice, 
        [MarshalAs(UnmanagedType.U1)]bool bMaster,
        uint addr, 
        uint data, 
        uint size);

	#endregion

	#region MessageBox functions

	#region MessageBox objects

	#endregion

	#region MessageBoxOempaApi

	/// <summary>
	/// Callback function prototype for MessageBoxOempa.
	/// </summary>
	public delegate csEnumMsgBoxReturn TypeCallbackOempaApiMessageBox(
        string lpszText, 
        string lpszCaption, 
        csEnumMsgBoxButtons nType);

	#endregion

	#region MessageBoxSystem

	/// <summary>
	/// Callback for an MessageBox using system pop-up with an OK button
	/// </summary>
	/// <param name="pMsg">pointer on the message</param>
	public delegate void TypeCallbackSystemMessageBox(
        string pMsg);

	/// <summary>
	/// Callback for an MessageBox using system pop-up with any buttons
	/// </summary>
	/// <param name="pMsg">pointer on the message</param>
	/// <param name="pTitle">pointer on the title</param>
	public delegate csEnumMsgBoxReturn TypeCallbackSystemMessageBoxButtons(
        string pMsg, 
        string pTitle, 
        csEnumMsgBoxButtons nType);
	
	/// <summary>
	/// Callback for an MessageBox using system pop-up with an OK button
	/// </summary>
	/// <param name="pMsg">pointer on the list of messages</param>
	public delegate void TypeCallbackSystemMessageBoxList(
        string pMsg);
	#endregion

	#endregion

	#region enumerations

	/// <summary>
	/// Acquisition types for customized acquisition 
	/// </summary>
	public enum csEnumAcquisitionFifo : int 
    {  
        /// <summary>
        /// Ascan acquisition
        /// </summary>
        csFifoAscan         = 0,
        /// <summary>
        /// Cscan acquisition
        /// </summary>
        csFifoCscan            = 1,
        /// <summary>
        /// Digital Input acquisition
        /// </summary>
        csFifoIO            = 2
    }

    /// <summary>
    /// Acquisition states
    /// </summary>
    public enum csEnumAcquisitionState : int 
    { 
        /// <summary>
        /// inactive
        /// </summary>
        csAcqOff         = 0x00, 
        /// <summary>
        /// passively performed or tolerated
        /// </summary>
        csAcqDefault     = 0x01, 
        /// <summary>
        /// active
        /// </summary>
        csAcqOn          = 0x02, 
        /// <summary>
        /// continuous active
        /// </summary> 
        csAcqContinue    = 0x03,
        /// <summary>
        /// state of the parameterless LockDevice and UnlockDevice: the default state
        /// </summary>
        csAcquisition    = csAcqDefault
    }

    /// <summary>
    /// Request for Ascan to acquire
    /// </summary>
    public enum csEnumAscanRequest : int 
    {
        /// <summary>
        /// all Ascan Data Points
        /// (incompatible with B-scan)
        /// </summary>
        eAscanAll = 0,
        /// <summary>
        /// sampled Ascan data points 
        /// according to request points
        /// (incompatible with B-scan)
        /// </summary>
        eAscanSampled = 1,
        /// <summary>
        /// on-line Ascan data points, 
        /// according to the focal law setup
        /// </summary>
        eBscanOnLine = 2,
    }

    /// <summary>
    /// Allows to set the number of bits per sample
    /// </summary>
    public enum csEnumBitSize : int 
    { 
        /// <summary>
        /// 8 bits sample
        /// </summary>
        cs8Bits         = 0x0000, 
        /// <summary>
        /// 12 bits sample
        /// </summary> 
        cs12Bits        = 0x0001, 
        /// <summary>
        /// 16 bits sample
        /// </summary> 
        cs16Bits        = 0x0002,
        /// <summary>
        /// 8 bits logarithmic sample
        /// </summary>
        csLog8Bits      = 0x0003, 
    }

    /// <summary>
    /// Compression type
    /// </summary>
    public enum csEnumCompressionType : int 
    { 
        /// <summary>
        /// no value
        /// </summary>
        csCompression         = 0, 
        /// <summary>
        /// no value
        /// </summary>     
        csDecimation          = 1
    }

    /// <summary>
    /// Flags options for the OEMPA device
    /// </summary>
	public enum csEnumCustomizedFlags : int 
    { 
        /// <summary>
        /// to be used if there is an external trigger device encoder pulse
        /// ascan data can be decimated with 2^(byFlag1>>4) where 0xF0 = B7B6B5B4
        /// </summary>
        csOEMPA_ASCAN_ENABLE = (1<<0),

        /// <summary>
        /// reserved, keep to 0
        /// cscan acquisition with 2 fifo C1 points (ampl only) + 2^C2 points ampl + ToF (see cs_ExtendedAscanStart)
        /// </summary>   
        csOEMPA_CSCAN_ENABLE_TOF        = (1<<1),

        /// <summary>
        /// reserved, keep to 0
        /// cscan acquisition with (2 fifo C1 points (8bits)) or (2 fifo C1 points (12 bits)) or (2 fifo C1 points (16bits)) same values for AscanX and AscanY (see cs_ExtendedAscanStart)
        /// </summary>   
        csOEMPA_ASCAN_BITSIZE   = (1<<2),

        /// <summary>
        /// refer to enumeration csEnumOEMPATrigger.
        /// mode of triggering when account is active:
        /// false: use internal clock
        /// true: use idpe external trigger
        /// </summary>   
        csOEMPA_TRIGGER_MODE    = (1<<3),

        /// <summary>
        /// to be used only when csOEMPA_TRIGGER_ENCODER_STEP is TRUE
        /// when a trigger encoder step is produced, the trigger for ultrasound is advanced with (1/300MHz)*(Byte value/0.255)
        /// </summary>   
        csOEMPA_TRIGGER_ENCODER_STEP    = (1<<4),

        /// <summary>
        /// refer to enumeration csEnumOEMPARequestIO
        /// </summary>      
        csOEMPA_REQUESTIO       = (1<<5),

        /// <summary>
        /// 7 bits of the digital input mask. 
        /// bit 0: DemComputer bit for the product id initialization
        /// bit 6-1: for the digital inputs
        /// if the bit is set to 0, the input is bypassed (this tool is used for the acceptance test protocol to have always an initialization)
        /// the implementation of the request IO type is implemented in the firmware 
        /// </summary>        
        csOEMPA_REQUESTIO_DIGITAL_INPUT_MASK = (1<<6),

        /// <summary>
        /// refer to enumeration csEnumKeepAlive 
        /// </summary>     
        csOEMPA_KEEPALIVE           = (1<<7),

        /// <summary>
        /// current period used for the debounce filter is user defined. period is defined in the Byte value / (100MHz/256/256) 
        /// if Byte value is 0, default value 0x8fff will be set by the driver
        /// </summary>     
        csOEMPA_DEBOUNCER_ENCODER    = (1<<8),

        /// <summary>
        /// current period used for the debounce filter is user defined. period is defined in the Byte value / (100MHz/256/256) 
        /// if Byte value is 0, default value 0x8fff will be set by the driver after the communication is complete and the digital debounce period was set to 0
        /// </summary>   
        csOEMPA_DEBOUNCER_DIGITAL     = (1<<9),
        
        /// <summary>
        /// when value is different than the defaulted value, the signal is automatically set to high (3.3v) when the gate slave is called
        /// </summary>

        csOEMPA_DIGITAL_OUTPUT_0     = (1<<10),

        /// <summary>
        /// when value is different than the defaulted value, the signal is automatically set to high (3.3v) when the gate slave is called
        /// </summary>   
        csOEMPA_DIGITAL_OUTPUT_1     = (1<<11),

        /// <summary>
        /// when value is different than the defaulted value, the signal is automatically set to high (3.3v) when the gate slave is called
        /// </summary>   
        csOEMPA_DIGITAL_OUTPUT_2     = (1<<12),

        /// <summary>
        /// when value is different than the defaulted value, the signal is automatically set to high (3.3v) when the gate slave is called
        /// </summary>   
        csOEMPA_DIGITAL_OUTPUT_3     = (1<<13),

        /// <summary>
        /// when value is different than the defaulted value, the signal is automatically set to high (3.3v) when the gate slave is called
        /// </summary>   
        csOEMPA_DIGITAL_OUTPUT_4     = (1<<14),

        /// <summary>
        /// when value is different than the defaulted value, the signal is automatically set to high (3.3v) when the gate slave is called
        /// </summary>   
        csOEMPA_DIGITAL_OUTPUT_5     = (1<<15),

        /// <summary>
        ///  1: overwrite previous encoder setup (in system) with new one
        ///  0: does not consider the encoder setup 
        /// </summary>    
		csOEMPA_ENCODER1A           = (1<<18),

        /// <summary>
        /// 1: overwrite previous encoder setup (in system) with new one
        /// 0: does not consider the encoder setup 
        /// </summary>    
		csOEMPA_ENCODER1B           = (1<<19),

        /// <summary>
        /// 1: overwrite previous encoder setup (in system) with new one
        /// 0: does not consider the encoder setup     
        /// </summary>
		csOEMPA_ENCODER2A           = (1<<20),

        /// <summary>
        /// 1: overwrite previous encoder setup (in system) with new one
        /// 0: does not consider the encoder setup 
        /// </summary>    
		csOEMPA_ENCODER2B           = (1<<21),

        /// <summary>
        /// 1: overwrite previous encoder setup (in system) with new one
        /// 0: does not consider the encoder setup 
        /// </summary>
        csOEMPA_EXTERNAL_TRIGGER_CYCLE = (1<<22),

        /// <summary>
        /// 1: overwrite previous encoder setup (in system) with new one
        /// 0: does not consider the encoder setup 
        /// </summary>
		csOEMPA_EXTERNAL_TRIGGER_SEQUENCE = (1<<23),
        
        /// <summary>
        /// software resolution for the encoder1
        /// 0: encoder 1's positions are not updated
        /// other value: the current position is divided by uiFlag2 the uiFlag1 should be set to 0 in that case
        /// </summary>
		csOEMPA_SW_ENCODER1_RESOLUTION = (1<<16),
        
        /// <summary>
        /// software divider for the encoder1        
        ///1: encoder 1's positions are not updated
        ///other value: the current position is divided by time uiFlag1 and the uiFlag2 should be set to 0 in that case
        /// </summary>
        csOEMPA_SW_ENCODER1_DIVIDER = (1<<17),

        /// <summary>
        /// software resolution for the encoder2
        ///0: encoder 2's positions are not updated
        ///other value: the current position is divided by uiFlag2 the uiFlag1 should be set to 0 in that case
        /// </summary>
		csOEMPA_SW_ENCODER2_RESOLUTION = (1<<24),

        /// <summary>
        /// software divider for the encoder2
        ///1: encoder 2's positions are not updated
        ///other value: the current position is divided by time uiFlag1 and the uiFlag2 should be set to 0 in that case
        /// </summary>
		csOEMPA_SW_ENCODER2_DIVIDER = (1<<25),

        /// <summary>
        /// Each flag is one distinct bit so flags can be combined with OR and tested with AND.
        /// Members are not declared in bit order: bits 16, 17, 24, 25, 26 and 30 sit among the
        /// others. Check every existing member before taking a bit for a new one. Bit 31 is unused;
        /// in this int-based enum it would be the sign bit and make the value negative.
        /// </summary>
        csOEMPA_ASCAN_REQUEST      = (1<<27),

        /// <summary>
        ///  reserverd for a FPGA working with a FPGA link on PXIe510 
        /// </summary>   
		csOEMPA_DEFAULT_HW_LINK      = (1<<28),

        /// <summary>
        ///  reserverd for a FPGA working with a FPGA link on PXIe510 
        /// </summary>           
		csOEMPA_TRACKING            = (1<<29),

        /// <summary>
        /// refer to enumeration csEnumEncoderType 
        /// </summary>           
        csOEMPA_ENCODER1_TYPE      = (1<<26),

        /// <summary>
        /// refer to enumeration csEnumEncoderType 
        /// </summary>           
        csOEMPA_ENCODER2_TYPE      = (1<<30)
    }

    /// <summary>
    /// Digital Input access Id
    /// </summary>
    public enum csEnumDigitalInput : int 
    { 
        /// <summary>
        /// Off is 0 and each input's value equals its number, so csDigitalInput10 = 0x0A = 10 and
        /// csDigitalInput24 = 0x18 = 24. A zero-initialized field reads as Off.
        /// </summary>
        csDigitalInputOff        = 0x00, 
        csDigitalInput01         = 0x01, 
        csDigitalInput02         = 0x02, 
        csDigitalInput03         = 0x03, 
        csDigitalInput04         = 0x04, 
        csDigitalInput05         = 0x05, 
        csDigitalInput06         = 0x06, 
        csDigitalInput07         = 0x07, 
        csDigitalInput08         = 0x08, 
        csDigitalInput09         = 0x09, 
        csDigitalInput10         = 0x0A, 
        csDigitalInput11         = 0x0B, 
        csDigitalInput12         = 0x0C, 
        csDigitalInput13         = 0x0D, 
        csDigitalInput14         = 0x0E, 
        csDigitalInput15         = 0x0F, 
        csDigitalInput16         = 0x10, 
        csDigitalInput17         = 0x11, 
        csDigitalInput18         = 0x12, 
        csDigitalInput19         = 0x13, 
        csDigitalInput20         = 0x14, 
        csDigitalInput21         = 0x15, 
        csDigitalInput22         = 0x16, 
        csDigitalInput23         = 0x17, 
        csDigitalInput24         = 0x18
    }

    /// <summary>
    /// index int is related to the array eCompensationState
    /// </summary>
    public enum csEnumIndexDigitalInput : int 
    { 
        /// <summary>
        /// These are indices from 0, not input identifiers. Encoder 2's wires and preset (8 to 10)
        /// follow the external trigger entries.
        /// </summary>
        csIndexDigitalInputBlanking      = 0, 
		csIndexDigitalInputWire1         = 1, 
		csIndexDigitalInputWire2         = 2, 
		csIndexDigitalInputPresetRising  = 3, 
		csIndexDigitalInputSpeed1        = 4, 
		csIndexDigitalInputSpeed2        = 5, 
		csIndexDigitalInputExternalCycle = 6, 
		csIndexDigitalInputExternalSequence = 7, 
		csIndexDigitalInputEncoder2Wire1 = 8, 
		csIndexDigitalInputEncoder2Wire2 = 9,
        csIndexDigitalInputEncoder2PresetRising = 10,
        /// <summary>
        /// csIndexDigitalInputLast is not an input. It equals the number of entries before it (0 to
        /// 10 gives 11), so it can size an array indexed by this enum. A new index must go before
        /// it, and Last must be raised to match.
        /// </summary>
        csIndexDigitalInputLast          = 11
    }

    /// <summary>
    /// Available type for encoders
    /// </summary>
    public enum csEnumEncoderType : int 
    {
        /// <summary>
        /// No values are given, so these are 0 to 5 in declaration order and csStaticScan is 0.
        /// Reordering or inserting a member changes the numbers of all later members.
        /// </summary>
        csStaticScan,
        csEncoderQuadrature,
        csEncoderQuadrature4Edges,
        csEncoderDirectionCount,
        csEncoderForwardBackward,
        csSpeedMeasurement
    }

    /// <summary>
    /// Focusing type of beam
    /// </summary>
    public enum csEnumFocusing : int 
    { 
        /// <summary>
        /// Standard is 0, so DDF must be chosen explicitly.
        /// </summary>
        csStandard         = 0, 
        csDDF              = 1
    }

    /// <summary>
    /// Amp gate mode
    /// </summary>
    public enum csEnumGateModeAmp : int 
    { 
        /// <summary>
        /// Absolute is 0 and is the zero-initialized mode.
        /// </summary>
        csAmpAbsolute      = 0, 
        csAmpMaximum       = 1, 
        csAmpMinimum       = 2, 
        csAmpPeakToPeak    = 3
    }

    /// <summary>
    /// Tof gate mode
    /// </summary>
    public enum csEnumGateModeTof : int 
    { 
        /// <summary>
        /// Amplitude detection is 0. Values 2 and 3 both rely on the threshold crossing that value
        /// 1 detects.
        /// </summary>
        csTofAmplitudeDetection              = 0, 
        csTofThresholdCross                  = 1, 
        csTofZeroFirstAfterThresholdCross    = 2, 
        csTofZeroLastBeforeThresholdCross    = 3
    }

    /// <summary>
    /// Hardware link position
    /// </summary>
    public enum csEnumHardwareLink : int 
    { 
        /// <summary>
        /// Unlinked is 0 and is the zero-initialized state. Master and Slave are 1 and 2.
        /// </summary>
        csUnlinked        = 0x00, 
        csMaster          = 0x01, 
        csSlave           = 0x02
    }

    /// <summary>
    /// Possibilities to keep communication alive
    /// </summary>
    public enum csEnumKeepAlive : int 
    { 
        /// <summary>
        /// Only the first member is explicit. The others follow on as 1, 2 and 3
        /// (HardwareAndComputer = 1, HardwareOnly = 2, ComputerOnly = 3), so their order fixes
        /// their values.
        /// </summary>
        eKeepAliveOff              = 0,
        eKeepAliveHardwareAndComputer,
        eKeepAliveHardwareOnly,
        eKeepAliveComputerOnly
    }

    /// <summary>
    /// OEMPA message box buttons
    /// </summary>
        public enum csEnumMsgBoxButtons : int {
		/// <summary>
		/// These values select a button set, not a result. csOK = 0 here is a different number from
		/// csEnumMsgBoxReturn.csOK = 1.
		/// </summary>
		csOK = 0,
		csOKCANCEL = 0x01,
		csABORTRETRYIGNORE = 0x02,
		csYESNOCANCEL = 0x03,
		csYESNO = 0x04,
		csRETRYCANCEL = 0x05
	}

    /// <summary>
    /// OEMPA message returned value
    /// </summary>
        public enum csEnumMsgBoxReturn : int {
		/// <summary>
		/// Numbering starts at 1, and the members without a value follow on as 2 to 7 (CANCEL = 2
		/// through NO = 7). Inserting or reordering a member shifts every later value. csOK is 1
		/// here but 0 in csEnumMsgBoxButtons, so the two enums must not be cast into each other by
		/// value.
		/// </summary>
		csOK = 1,
		csCANCEL,
		csABORT,
		csRETRY,
		csIGNORE,
		csYES,
		csNO 
	}

    /// <summary>
    /// Possibilities for encoder direction
    ///</summary>
    public enum csEnumOEMPAEncoderDirection : int 
    { 
        /// <summary>
        /// 0 counts both directions. 1 and 2 restrict the count to one direction.
        /// </summary>
        csOEMPAUpDown      = 0, 
        csOEMPAUp          = 1, 
        csOEMPADown        = 2
    }

    /// <summary>
    /// Aliasing filter selections
    /// </summary>
    public enum csEnumOEMPAFilter : int 
    { 
        /// <summary>
        /// For the high-pass entries the value matches the cut-off in the name: 0x01 is 1 MHz and
        /// 0x0A is 10 MHz. Custom is 0, so a zero-initialized field reads as Custom, not as a
        /// cut-off.
        /// </summary>
        csOEMPAFilterCustom        = 0x00, 
        csOEMPAHighPassOrder64Cut1Mhz   = 0x01, 
        csOEMPAHighPassOrder64Cut2Mhz   = 0x02, 
        csOEMPAHighPassOrder64Cut3Mhz   = 0x03, 
        csOEMPAHighPassOrder64Cut4Mhz   = 0x04, 
        csOEMPAHighPassOrder64Cut5Mhz   = 0x05,
        csOEMPAHighPassOrder64Cut6Mhz   = 0x06,
        csOEMPAHighPassOrder64Cut7Mhz   = 0x07,
        csOEMPAHighPassOrder64Cut8Mhz   = 0x08,
        csOEMPAHighPassOrder64Cut9Mhz   = 0x09,
        csOEMPAHighPassOrder64Cut10Mhz   = 0x0A
    }

    /// <summary>
    /// index int is related to the array eAliasingFilterEnable
    /// </summary>
    public enum csEnumOEMPAFilterIndex : int 
    { 
        /// <summary>
        /// Off is 0 and filters 1 to 15 use their own numbers, so an index n names filter n.
        /// </summary>
        csOEMPAFilterOff = 0,
        csOEMPAFilter1 = 1,
        csOEMPAFilter2 = 2,
        csOEMPAFilter3 = 3,
        csOEMPAFilter4 = 4,
        csOEMPAFilter5 = 5,
        csOEMPAFilter6 = 6,
        csOEMPAFilter7 = 7,
        csOEMPAFilter8 = 8,
        csOEMPAFilter9 = 9,
        csOEMPAFilter10 = 10,
        csOEMPAFilter11 = 11,
        csOEMPAFilter12 = 12,
        csOEMPAFilter13 = 13,
        csOEMPAFilter14 = 14,
        csOEMPAFilter15 = 15
    }
    
    /// <summary>
    /// Mapping result for Digital Input
    /// </summary> 
    public enum csEnumOEMPAMappingDigitalInput : int 
    { 
        /// <summary>
        /// 0 means the input is unmapped. The digital inputs 0 to 5 map to 7 to 12, which is their
        /// number plus 7.
        /// </summary>
        csOEMPANotUsed                  = 0,
        csOEMPAEncoder1A                = 1,
        csOEMPAEncoder1B                = 2,
        csOEMPAEncoder2A                = 3,
        csOEMPAEncoder2B                = 4,
        csOEMPAExternalTriggerCycle     = 5,
        csOEMPAExternalTriggerSequence  = 6,
        csOEMPADigitalInput0            = 7,
        csOEMPADigitalInput1            = 8,
        csOEMPADigitalInput2            = 9,
        csOEMPADigitalInput3            = 10,
        csOEMPADigitalInput4            = 11,
        csOEMPADigitalInput5            = 12,
        csOEMPAResetTrackingTable       = 13
    }

    /// <summary>
    /// Mapping result for Digital Output
    /// </summary>
    public enum csEnumOEMPAMappingDigitalOutput : int 
    { 
        /// <summary>
        /// Low and High are 0 and 1. The cycle and sequence signal choices follow at 2 and 3.
        /// </summary>
        csOEMPALow                     = 0,
        csOEMPAHigh                     = 1,
        csOEMPASignalCycle              = 2,
        csOEMPASignalSequence           = 3
    }

    /// <summary>
    /// Trigger mode when IDPE External Trigger is on 
    /// </summary>
    public enum csEnumOEMPATrigger : int 
    { 
        /// <summary>
        /// Internal is 0, so a zero-initialized trigger field selects the internal clock. The
        /// external cycle and sequence choices are 2 and 3; using both is 4.
        /// </summary>
        csOEMPAInternal                = 0,
        csOEMPAEncoder                  = 1,
        csOEMPAExternalCycle            = 2,
        csOEMPAExternalSequence         = 3,
        csOEMPAExternalCycleSequence    = 4,
        csOEMPASoftware                = 5
    }

    /// <summary>
    /// request on cscan to perform output on digital output 0/1/2/3
    /// </summary>
    public enum csEnumOEMPARequestCscan : int 
    { 
        /// <summary>
        /// Cycle is 0 and is the zero-initialized choice.
        /// </summary>
        csOEMPACycle  = 0,
        csOEMPASequence = 1
    }

    /// <summary>
    /// Requesting when IO acquisition is performed
    /// </summary>
    public enum csEnumOEMPARequestIO : int 
    {
        /// <summary>
        /// 0 means no IO acquisition. The values 3 to 5 combine the digital input with nothing,
        /// with the cycle, or with the sequence.
        /// </summary>
        csOEMPANotRequired          = 0,
        csOEMPAOnCycleOnly            = 1,
        csOEMPAOnSequenceOnly          = 2,
        csOEMPAOnDigitalInputOnly      = 3,
        csOEMPAOnDigitalInputAndCycle   = 4,
        csOEMPAOnDigitalInputAndSequence = 5
    }

    /// <summary>
    /// Software Ascan Rectification
    /// </summary>
    public enum csEnumRectification : int 
    { 
        /// <summary>
        /// Signed is 0 and is the zero-initialized rectification.
        /// </summary>
        csSigned                = 0, 
        csUnsigned              = 1, 
        csUnsignedPositive      = 2, 
        csUnsignedNegative      = 3
    }

    /// <summary>
    /// Time of flight origin
    /// </summary>
    public enum csEnumReferenceTimeOfFlight : int 
    { 
        /// <summary>
        /// The pulse is the zero-initialized origin (0). The interface is 1.
        /// </summary>
        csPulse             = 0, 
        csInterface         = 1
    }

    /// <summary>
    /// Customized API progression;
    /// </summary>
    public enum csEnumStepCustomizedAPI : int 
    { 
        /// <summary>
        /// The values nest the steps. ReadFileWriteHW_Enter (0) comes before WriteHW_Enter (1) and
        /// WriteHW_Leave (2), and ReadFileWriteHW_Leave (3) closes the outer pair. WriteFile_Enter
        /// and WriteFile_Leave (4, 5) form a separate pair. The callback receives these by ref.
        /// </summary>
        csReadFileWriteHW_Enter    = 0,
        csWriteHW_Enter            = 1,
        csWriteHW_Leave            = 2,
        csReadFileWriteHW_Leave    = 3,
        csWriteFile_Enter          = 4,
        csWriteFile_Leave          = 5
    }

    /// <summary>
    /// Tfm parameters
    /// </summary>
    public enum csEnumTFMParameters : int
    { 
        /// <summary>
        /// 0 turns TFM off, so only a non-zero value enables a TFM setup.
        /// </summary>
        csTFMOff                     = 0,
        csFlatContact_Linear1D		 = 1
    }

    /// <summary>
    /// Available units
    /// </summary>
    public enum csEnumUnit : int 
    { 
        /// <summary>
        /// The values are fixed integers, so reordering or inserting a unit would change the
        /// meaning of stored numbers. Only append new units, and do it before csLastUnit.
        /// </summary>
        csNoUnit              = 0, 
        csHexadecimal         = 1, 
        csPercent             = 2, 
        csMeter               = 3, 
		csMilliMeter          = 4, 
        csSecond              = 5, 
        csMilliSecond         = 6, 
        csMicroSecond         = 7, 
        csNanoSecond          = 8,
		csMeterPerSecond      = 9, 
        csRadian              = 10, 
        csDegree              = 11, 
        csDecibel             = 12, 
        csHertz               = 13, 
        csKiloHertz           = 14, 
        csMegaHertz           = 15,  
        csVolt                = 16, 
        csBytePerSecond       = 17, 
        csKiloBytePerSecond   = 18, 
        csMegaBytePerSecond   = 19,
        csDegreeCelsius       = 20,
        csLinkRootId          = 21,
        csBinary              = 22,
        csStepPerMilliMeter   = 23,
        /// <summary>
        /// csLastUnit is a count sentinel, not a unit. The 24 units before it use 0 to 23. Add new
        /// units before it and raise it by one.
        /// </summary>
        csLastUnit            = 24
    }

    /// <summary>
    /// Update status of the connected hardware
    /// </summary>
    public enum csEnumUpdateStatus : int 
    { 
        /// <summary>
        /// OutOfDate is 0, so a zero-initialized status reads as out of date until it is set.
        /// </summary>
        csOutOfDate		= 0,
        csUpToDate		= 1
    }

    /// <summary>
    /// Connection state of the connected hardware
    /// </summary>
    public enum csEnumConnectionState : int 
    { 
        /// <summary>
        /// Disconnected is 0, so a zero-initialized state reads as disconnected.
        /// </summary>
        csDisconnected		= 0,
        csConnected			= 1
    }
    #endregion
}
