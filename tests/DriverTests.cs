/*
 * Exercises the csDriverOEMPA wrappers through a csHWDeviceOEMPA of each test's own. Settings are
 * written through the objects the device hands out (csSWDeviceOEMPA, its filters, csSWEncoder,
 * csCustomizedAPI) and read back through the device's pointer-taking Get methods, so each test
 * checks that both sides see the same state. Setup files are text with a [Root] section and
 * [Cycle.n] sections of key=value lines. ReadFileWriteHW loads them, ReadHWWriteFile saves them,
 * and the customized callback is called at each step. Console output and input are redirected
 * where the driver prints or asks, and restored in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using csDataDefOEMPA;
using csDriverOEMPA;
using Xunit;

namespace Tests
{
    /// <summary>
    /// csDriverOEMPA as a caller uses it: a device from new csHWDeviceOEMPA() and what it hands out.
    /// </summary>
    public unsafe class DriverTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts from a fresh device,
        /// disposed in Dispose.
        /// </summary>
        readonly csHWDeviceOEMPA m_Device = new csHWDeviceOEMPA();
        readonly string m_Folder = Directory.CreateTempSubdirectory("driver").FullName;

        public void Dispose()
        {
            m_Device.Dispose();
            Directory.Delete(m_Folder, true);
        }

        string WriteSetup(string text)
        {
            // Always the same file name, so each call overwrites the setup the previous call
            // wrote.
            string file = Path.Combine(m_Folder, "setup.txt");
            File.WriteAllText(file, text);
            return file;
        }

        [Fact]
        public void CreateAttachesEverythingAndDisposeDetaches()
        {
            csHWDeviceOEMPA device = new csHWDeviceOEMPA();
            Assert.True(device.GetDeviceId() >= 0);
            // Each new device gets an id of its own, distinct from the one m_Device holds in the
            // same test.
            Assert.NotEqual(m_Device.GetDeviceId(), device.GetDeviceId());
            Assert.NotNull(device.GetSWDevice());
            Assert.Equal(128, device.GetSWDeviceOEMPA().GetElementCountMax());
            Assert.NotNull(device.GetCustomizedAPI());
            Assert.NotNull(device.GetAcquisitionFifo(csEnumAcquisitionFifo.csFifoAscan));
            // The C-scan and IO FIFOs are separate objects, not one shared FIFO.
            Assert.NotSame(device.GetAcquisitionFifo(csEnumAcquisitionFifo.csFifoCscan), device.GetAcquisitionFifo(csEnumAcquisitionFifo.csFifoIO));
            Assert.True(device.GetHWDeviceOEMPA() != null);

            // Taken before Dispose, so the lines below show how a wrapper that outlives its device
            // behaves.
            csSWDeviceOEMPA swDevice = device.GetSWDeviceOEMPA();
            device.Dispose();
            // After Dispose the id becomes -1, the handed-out objects and the native pointer are
            // gone, and device operations return false.
            Assert.Equal(-1, device.GetDeviceId());
            Assert.Null(device.GetSWDevice());
            Assert.True(device.GetHWDeviceOEMPA() == null);
            Assert.False(device.LockDevice());
            Assert.False(device.ResetTrackingTable());
            // The kept wrapper still answers, but with 0 instead of the 128 it gave while the
            // device lived.
            Assert.Equal(0, swDevice.GetElementCountMax());
            // GetCustomizedAPI still returns an object after Dispose, but saving a setup through
            // it fails.
            Assert.False(device.GetCustomizedAPI().ReadHWWriteFile(Path.Combine(m_Folder, "none.txt")));
        }

        [Fact]
        public void ConnectionNeedsAnAddressAndIdentityIsKept()
        {
            csSWDevice swDevice = m_Device.GetSWDevice();
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            // Console.Out is swapped for a StringWriter to catch the message printed when no
            // address is set; the finally block restores it even if the assertion fails.
            Console.SetOut(output);
            try
            {
                Assert.False(swDevice.SetConnectionState(csEnumConnectionState.csConnected, true));
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Contains("no valid IP address", output.ToString());
            Assert.False(m_Device.GetSWDeviceOEMPA().SetIPAddress("not an address"));
            // Connecting fails without a valid address whichever the second argument is; the
            // invalid address at 546 was refused, so none is set yet.
            Assert.False(swDevice.SetConnectionState(csEnumConnectionState.csConnected, false));

            Assert.True(m_Device.GetSWDeviceOEMPA().SetIPAddress("127.0.0.1"));
            Assert.True(m_Device.GetSWDeviceOEMPA().SetPortW(5002));
            Assert.True(swDevice.SetConnectionState(csEnumConnectionState.csConnected, true));
            Assert.True(swDevice.IsConnected());
            Assert.Equal(csEnumConnectionState.csConnected, swDevice.GetConnectionState());
            Assert.True(swDevice.SetCfgStatus(csEnumUpdateStatus.csUpToDate));
            Assert.Equal(csEnumUpdateStatus.csUpToDate, swDevice.GetCfgStatus());
            // The monitor port is 5100 plus the device id: device 3 gets 5103.
            Assert.Equal(5100 + m_Device.GetDeviceId(), csHWDevice.GetMonitorPort(m_Device.GetDeviceId()));

            using (csHWDeviceOEMPA slave = new csHWDeviceOEMPA())
            {
                // Linking a second device as slave marks it csSlave and the device it names
                // csMaster; after SlaveDisconnect the master is csUnlinked again.
                Assert.True(slave.SlaveConnect(m_Device.GetDeviceId()));
                Assert.Equal(csEnumHardwareLink.csSlave, slave.GetHardwareLink());
                Assert.Equal(csEnumHardwareLink.csMaster, m_Device.GetHardwareLink());
                Assert.Equal(m_Device.GetDeviceId(), slave.GetMasterDeviceId());
                Assert.True(slave.SlaveDisconnect());
                Assert.Equal(csEnumHardwareLink.csUnlinked, m_Device.GetHardwareLink());
                // A device cannot be made the slave of itself.
                Assert.False(slave.SlaveConnect(slave.GetDeviceId()));
            }

            // Registration is static and process-wide: one registration gives a count of 1, and
            // unregistering clears it.
            Assert.True(csHWDeviceOEMPA.RegisterMultiProcess("tests"));
            Assert.True(csHWDeviceOEMPA.IsMultiProcessRegistered());
            Assert.Equal(1, csHWDeviceOEMPA.GetMultiProcessCount());
            Assert.True(csHWDeviceOEMPA.UnregisterMultiProcess());
            Assert.False(csHWDeviceOEMPA.IsMultiProcessRegistered());
        }

        [Fact]
        public void LockedRegisterAccessReachesTheHWMemoryCallback()
        {
            List<string> accesses = new List<string>();
            // The callback receives the managed device itself, not a copy or a native pointer, and
            // logs each access as address=data/size in decimal.
            m_Device.g_CallbackHWMemory = (hwDevice, bMaster, addr, data, size) =>
            {
                Assert.Same(m_Device, hwDevice);
                accesses.Add(addr + "=" + data + "/" + size);
            };
            Assert.Same(m_Device.g_CallbackHWMemory, m_Device.GetCallbackHWMemory());

            Assert.True(m_Device.LockDevice());
            Assert.True(m_Device.IsDeviceLocked());
            // A second lock, here with acquisition on, is refused while the device is already
            // locked.
            Assert.False(m_Device.LockDevice(csEnumAcquisitionState.csAcqOn));
            Assert.True(m_Device.WriteHW(0x100, 0xABCD, 4));
            uint* adwData = stackalloc uint[2] { 1, 2 };
            // Two words written from address 0x200 reach the callback one per word, 4 bytes apart,
            // at 512 and 516.
            Assert.True(m_Device.WriteHW(2, 0x200, adwData, 4));
            uint dwRead;
            // The read returns 2, the second word written at 0x200 + 4.
            Assert.True(m_Device.ReadHW(0x204, &dwRead, 4));
            Assert.Equal(2u, dwRead);
            Assert.True(m_Device.ListAddObject(new int[] { 7 }) != null);
            Assert.True(m_Device.Flush());
            Assert.True(m_Device.UnlockDevice());
            Assert.False(m_Device.IsDeviceLocked());
            // 0x100 is 256 and 0xABCD is 43981; the block gives 512=1 and 516=2; the last entry
            // repeats the address and value the read returned.
            Assert.Equal(new[] { "256=43981/4", "512=1/4", "516=2/4", "516=2/4" }, accesses);

            Assert.True(m_Device.SetSettingId(42));
            Assert.Equal(42u, m_Device.GetSettingId());
            // The setting id set on the device reads back through both GetSettingId and
            // swGetSettingId.
            Assert.Equal(42u, m_Device.swGetSettingId());
        }

        [Fact]
        public void SoftwareSettingsReadBackThroughBothWrappers()
        {
            csSWDeviceOEMPA sw = m_Device.GetSWDeviceOEMPA();
            Assert.True(sw.SetAscanBitSize(csEnumBitSize.cs12Bits));
            Assert.True(sw.SetTriggerMode(csEnumOEMPATrigger.csOEMPAExternalCycle));
            Assert.True(sw.SetEncoderDebouncer(1.5e-6));
            Assert.True(sw.SetExternalTriggerCycle(csEnumDigitalInput.csDigitalInput03));
            Assert.True(sw.SetMappingOutput(2, csEnumOEMPAMappingDigitalOutput.csOEMPASignalCycle));
            // Output 2 is accepted but output 6 is refused.
            Assert.False(sw.SetMappingOutput(6, csEnumOEMPAMappingDigitalOutput.csOEMPAHigh));
            Assert.True(sw.SetCycleCount(3));
            Assert.True(sw.EnableUSB3(true));

            // The locals start at values other than the expected results, and bDisabled starts
            // true, so each assertion proves the getter wrote its value.
            csEnumBitSize eBitSize = 0;
            csEnumOEMPATrigger eTrigger = 0;
            double dDebouncer = 0;
            csEnumDigitalInput eInput = 0;
            csEnumOEMPAMappingDigitalOutput eMapping = 0;
            int iCycleCount = 0;
            bool bDisabled = true;
            // && stops at the first getter that returns false, so one assertion covers all of
            // them.
            Assert.True(m_Device.GetAscanBitSize(&eBitSize) && m_Device.GetTriggerMode(&eTrigger) && m_Device.GetEncoderDebouncer(&dDebouncer));
            Assert.True(m_Device.GetExternalTriggerCycle(&eInput) && m_Device.GetDigitalOutput(2, &eMapping) && m_Device.GetCycleCount(&iCycleCount));
            Assert.True(m_Device.GetUSB3Disabled(&bDisabled));
            Assert.Equal(csEnumBitSize.cs12Bits, eBitSize);
            Assert.Equal(csEnumOEMPATrigger.csOEMPAExternalCycle, eTrigger);
            Assert.Equal(1.5e-6, dDebouncer);
            Assert.Equal(csEnumDigitalInput.csDigitalInput03, eInput);
            Assert.Equal(csEnumOEMPAMappingDigitalOutput.csOEMPASignalCycle, eMapping);
            Assert.Equal(3, iCycleCount);
            // EnableUSB3(true) reads back as USB3 not disabled.
            Assert.False(bDisabled);
            Assert.Equal(csEnumBitSize.cs12Bits, sw.GetAscanBitSize());
            Assert.Equal(100000000, sw.lGetClockFrequency());
            Assert.False(sw.IsIOBoardEnabled());
            Assert.True(sw.IsOEMMCEnabled());

            // Multi-channel is a static switch on the class; the test turns it off again at the
            // end.
            csSWDeviceOEMPA.EnableMultiChannel(true);
            Assert.True(csSWDeviceOEMPA.IsMultiChannelEnabled());
            csSWDeviceOEMPA.EnableMultiChannel(false);
            Assert.False(csSWDeviceOEMPA.IsMultiChannelEnabled());
        }

        [Fact]
        public void CycleSettingsComeFromTheLoadedSetup()
        {
            // Cycle.1 names the second of the two cycles, so cycles count from 0. EmissionEnable
            // lists decimal words separated by spaces, and Gate2.* keys set gate 2 of that cycle.
            string file = WriteSetup("[Root]\nCycleCount=2\n[Cycle.1]\nGainDigital=12.5\nAscanStart=3E-06\nFilterIndex=4\n"
                + "Gate2.Enable=True\nGate2.ModeAmp=3\nGate2.Threshold=40\nGate2.Start=1E-06\nEmissionEnable=240 0 0 1\n");
            // Loading the file replaces the device's cycle settings with those it lists.
            Assert.True(m_Device.GetCustomizedAPI().ReadFileWriteHW(file));

            int iCycleCount = 0;
            double dGain = 0, dStart = 0, dThreshold = 0;
            csEnumOEMPAFilterIndex eFilter = 0;
            bool bEnable = false;
            csEnumGateModeAmp eAmp = 0;
            // Left unassigned: only its address is passed, and the getter fills it.
            csEnumGateModeTof eTof;
            csEnumRectification eRectification = 0;
            uint[] adwEmission;
            Assert.True(m_Device.GetCycleCount(&iCycleCount));
            Assert.Equal(2, iCycleCount);
            Assert.True(m_Device.GetGainDigital(1, &dGain) && m_Device.GetAscanStart(1, &dStart) && m_Device.GetFilterIndex(1, &eFilter));
            Assert.Equal(12.5, dGain);
            Assert.Equal(3e-6, dStart);
            Assert.Equal(csEnumOEMPAFilterIndex.csOEMPAFilter4, eFilter);
            Assert.True(m_Device.GetGateModeThreshold(1, 2, &bEnable, &eAmp, &eTof, &eRectification, &dThreshold));
            Assert.True(bEnable);
            // ModeAmp=3 in the file reads back as csAmpPeakToPeak, so enum values are stored by
            // number.
            Assert.Equal(csEnumGateModeAmp.csAmpPeakToPeak, eAmp);
            Assert.Equal(40.0, dThreshold);
            Assert.True(m_Device.GetEmissionEnable(1, out adwEmission));
            // The words 240 0 0 1 come back unchanged, with 240 as 0xF0.
            Assert.Equal(new uint[] { 0xF0, 0, 0, 1 }, adwEmission);

            csEnumRectification eSet = csEnumRectification.csUnsignedNegative;
            // The setter takes its value by ref, and cycle 0, which the file gave no keys, still
            // accepts it.
            Assert.True(m_Device.SetAscanRectification(0, ref eSet));
            Assert.True(m_Device.GetAscanRectification(0, &eRectification));
            Assert.Equal(csEnumRectification.csUnsignedNegative, eRectification);

            // A cycle or a gate outside the setup is refused.
            Assert.False(m_Device.GetGainDigital(2, &dGain));
            Assert.False(m_Device.GetGateModeThreshold(0, 4, &bEnable, &eAmp, &eTof, &eRectification, &dThreshold));
        }

        [Fact]
        public void FiltersReadBackByFilterIndex()
        {
            // Filter(2) is read back below as csOEMPAFilter3: software filter n is device filter n
            // + 1, because 0 is csOEMPAFilterOff.
            csSWFilterOEMPA filter = m_Device.GetSWDeviceOEMPA().Filter(2);
            Assert.True(filter.SetFilter(csEnumOEMPAFilter.csOEMPAHighPassOrder64Cut3Mhz));
            Assert.True(filter.SetTitle("high pass"));
            Assert.True(filter.SetScale(7));
            Assert.True(filter.SetCoefficientCount(3));
            // With a count of 3, coefficients 0 to 2 can be set, so index 3 is refused, and a
            // count of 35 is refused too.
            Assert.True(filter.SetCoefficient(2, -5));
            Assert.False(filter.SetCoefficient(3, 1));
            Assert.False(filter.SetCoefficientCount(35));

            ushort wScale;
            short[] awValue;
            Assert.True(m_Device.GetFilter(csEnumOEMPAFilterIndex.csOEMPAFilter3, &wScale, out awValue));
            Assert.Equal(7, wScale);
            // GetFilter always returns a full array of 34 values; beyond the count set, values
            // read as 0, as the fourth one here shows.
            Assert.Equal(34, awValue.Length);
            Assert.Equal(new short[] { 0, 0, -5, 0 }, awValue[0..4]);

            // Filter indexes 0 to 14 exist; 15 and -1 give null.
            Assert.Null(m_Device.GetSWDeviceOEMPA().Filter(15));
            Assert.Null(m_Device.GetSWDeviceOEMPA().Filter(-1));
            Assert.False(m_Device.GetFilter(csEnumOEMPAFilterIndex.csOEMPAFilterOff, &wScale, out awValue));
        }

        [Fact]
        public void EncodersProcessAcquiredPositions()
        {
            csSWDevice swDevice = m_Device.GetSWDevice();
            // There are two encoders: 0 and 1 exist, 2 gives null.
            csSWEncoder encoder = swDevice.GetSWEncoder(0);
            Assert.Null(swDevice.GetSWEncoder(2));
            Assert.True(encoder.Enable(true));
            // 100 over 2 gives a resolution of 50; a divisor of 0 is refused.
            Assert.True(encoder.lSetResolution(100, 2));
            Assert.Equal(50.0, encoder.dGetResolution());
            Assert.False(encoder.lSetResolution(100, 0));
            Assert.True(encoder.SetType(csEnumEncoderType.csEncoderQuadrature4Edges));
            Assert.True(encoder.SetDigitalInput(csEnumIndexDigitalInput.csIndexDigitalInputWire1, csEnumDigitalInput.csDigitalInput05));
            // Only encoder 0 is enabled, so the count is 1.
            Assert.Equal(1, swDevice.GetEncoderEnabledCount());

            structAcqInfoEx acqInfo = new structAcqInfoEx();
            acqInfo.lEncoder[0] = 500;
            acqInfo.lEncoder[1] = 900;
            // Processing copies each enabled encoder's hardware count: encoder 0 gets 500, and its
            // software value is 500 / 50 = 10.
            swDevice.swProcessEncoder(&acqInfo);
            Assert.Equal(500, encoder.GetInspectionHWValue());
            Assert.Equal(10.0, encoder.GetInspectionSWValue());
            // Encoder 1 is not enabled, so it keeps 0 although the acquisition carried 900 for it.
            Assert.Equal(0, swDevice.GetSWEncoder(1).GetInspectionHWValue());

            csEnumEncoderType eType1, eType2;
            csEnumDigitalInput eWire;
            // The type set on encoder 0 reads back as the first of the two types.
            Assert.True(m_Device.GetEncoderType(&eType1, &eType2));
            Assert.Equal(csEnumEncoderType.csEncoderQuadrature4Edges, eType1);
            Assert.True(m_Device.GetEncoderWire1(0, &eWire));
            Assert.Equal(csEnumDigitalInput.csDigitalInput05, eWire);
            // Resetting encoder 0 brings its hardware value back to 0.
            Assert.True(m_Device.ResetEncoder(0));
            Assert.Equal(0, encoder.GetInspectionHWValue());
        }

        [Fact]
        public void CountersAndSpeedsAreKeptAndReset()
        {
            csSWDevice swDevice = m_Device.GetSWDevice();
            // Each counter setter returns the value it stored.
            Assert.Equal(5, swDevice.SetStreamCount(5));
            Assert.Equal(2, swDevice.SetLostCountAscan(2));
            Assert.Equal(3, swDevice.SetLostCountEncoder(3));
            Assert.Equal(5, swDevice.GetStreamCount());
            Assert.Equal(2, swDevice.GetLostCountFifo(csEnumAcquisitionFifo.csFifoAscan));
            // The lost A-scan count reads back through the A-scan FIFO, and the lost encoder count
            // through the IO FIFO.
            Assert.Equal(3, swDevice.GetLostCountFifo(csEnumAcquisitionFifo.csFifoIO));
            Assert.True(swDevice.SetAcqSpeedCscan(12.5));
            Assert.Equal(12.5, swDevice.GetAcqSpeedCscan());
            // ResetCounters clears the stream and lost counts but keeps the C-scan acquisition
            // speed.
            swDevice.ResetCounters();
            Assert.Equal(0, swDevice.GetStreamCount());
            Assert.Equal(0, swDevice.GetLostCountAscan());
            Assert.Equal(12.5, swDevice.GetAcqSpeedCscan());
        }

        [Fact]
        public void SetupFilesRoundTripThroughTheCustomizedCallback()
        {
            csCustomizedAPI api = m_Device.GetCustomizedAPI();
            List<string> steps = new List<string>();
            object parameter = new object();
            // The acquisition parameter is passed to the customized callback as its first
            // argument.
            m_Device.SetAcquisitionParameter(parameter);
            api.m_csCallback = (object pParameter, ref csEnumStepCustomizedAPI eStep, string pInfo, ref int iCycleCount) =>
            {
                Assert.Same(parameter, pParameter);
                csRoot root;
                Assert.True(api.GetRoot(out root));
                steps.Add(eStep + ":" + iCycleCount);
                // At WriteHW_Enter the callback changes the trigger in the root and raises the
                // cycle count through the ref argument. Later steps and the device take these
                // values, not the file's.
                if (eStep == csEnumStepCustomizedAPI.csWriteHW_Enter)
                {
                    root.eTriggerMode = csEnumOEMPATrigger.csOEMPASoftware;
                    Assert.True(api.SetRoot(ref root));
                    iCycleCount = 3;
                }
                return 0;
            };
            Assert.True(m_Device.GetSWDeviceOEMPA().SetKeepAlive(csEnumKeepAlive.eKeepAliveHardwareOnly));
            Assert.True(m_Device.GetSWDeviceOEMPA().Filter(0).SetScale(9));
            Assert.True(m_Device.GetSWDeviceOEMPA().SetCycleCount(2));
            string saved = Path.Combine(m_Folder, "saved.txt");
            // Saving runs WriteFile_Enter and WriteFile_Leave with the current count of 2, and
            // writes the keep-alive mode and the filter scale into the file.
            Assert.True(api.ReadHWWriteFile(saved));

            // An edited copy loads back; the callback's root and count are what the device gets.
            File.WriteAllText(saved, File.ReadAllText(saved).Replace("[Root]", "[Root]\nDigitalDebouncer=2.5"));
            Assert.True(api.ReadFileWriteHW(saved));
            // Loading reports 2 until the callback sets 3 at WriteHW_Enter; the steps after it
            // report 3.
            Assert.Equal(new[] { "csWriteFile_Enter:2", "csWriteFile_Leave:2", "csReadFileWriteHW_Enter:2", "csWriteHW_Enter:2", "csWriteHW_Leave:3", "csReadFileWriteHW_Leave:3" }, steps);
            Assert.False(api.GetRoot(out csRoot outside));
            Assert.Null(outside);

            int iCycleCount = 0;
            csEnumOEMPATrigger eTrigger = 0;
            double dDebouncer = 0;
            ushort wScale;
            short[] awValue;
            Assert.True(m_Device.GetCycleCount(&iCycleCount) && m_Device.GetTriggerMode(&eTrigger) && m_Device.GetDigitalDebouncer(&dDebouncer));
            Assert.Equal(3, iCycleCount);
            Assert.Equal(csEnumOEMPATrigger.csOEMPASoftware, eTrigger);
            Assert.Equal(2.5, dDebouncer);
            // The keep-alive mode and Filter(0)'s scale of 9, read back as csOEMPAFilter1, survive
            // the save and reload.
            Assert.Equal(csEnumKeepAlive.eKeepAliveHardwareOnly, m_Device.GetSWDeviceOEMPA().GetKeepAlive());
            Assert.True(m_Device.GetFilter(csEnumOEMPAFilterIndex.csOEMPAFilter1, &wScale, out awValue));
            Assert.Equal(9, wScale);
        }

        [Fact]
        public void UnreadableSetupFilesAreRefused()
        {
            csCustomizedAPI api = m_Device.GetCustomizedAPI();
            int iCalls = 0;
            // The callback only counts its calls, so the test sees how many steps the refused
            // operations reach.
            api.m_csCallback = (object p, ref csEnumStepCustomizedAPI e, string s, ref int i) => ++iCalls;
            Assert.True(m_Device.GetSWDeviceOEMPA().SetCycleCount(1));
            Assert.False(api.ReadFileWriteHW(Path.Combine(m_Folder, "missing.txt")));
            // This file's CycleCount of 1 leaves only cycle 0, so a [Cycle.1] section is refused;
            // [Wedge] and a line without = are refused as well.
            Assert.False(api.ReadFileWriteHW(WriteSetup("[Root]\nCycleCount=1\n[Cycle.1]\nGainDigital=1\n")));
            Assert.False(api.ReadFileWriteHW(WriteSetup("[Wedge]\nAngle=1\n")));
            Assert.False(api.ReadFileWriteHW(WriteSetup("[Root]\nno value here\n")));
            Assert.False(api.ReadHWWriteFile(Path.Combine(m_Folder, "missing", "out.txt")));
            // The five refusals make two callback calls in all, so at least three of them fail
            // without reaching the callback.
            Assert.Equal(2, iCalls);
            // The cycle count set before is still 1, so none of the refused files changed the
            // device.
            Assert.Equal(1, m_Device.GetSWDeviceOEMPA().GetCycleCount());
        }

        [Fact]
        public void MessageBoxesPrintAndReadTheirAnswer()
        {
            TextWriter console = Console.Out;
            TextReader input = Console.In;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                csMsgBox.SystemMessageBox("plain message");
                // With maybe and then no as input, the Yes/No box answers csNO.
                Console.SetIn(new StringReader("maybe\nno\n"));
                Assert.Equal(csEnumMsgBoxReturn.csNO, csMsgBox.SystemMessageBoxButtons("continue?", "Question", csEnumMsgBoxButtons.csYESNO));
                // Empty input, that is end of input at once, makes the Retry/Cancel box answer
                // csCANCEL.
                Console.SetIn(new StringReader(""));
                Assert.Equal(csEnumMsgBoxReturn.csCANCEL, csMsgBox.OempaApiMessageBox("retry?", "Error", csEnumMsgBoxButtons.csRETRYCANCEL));
                // An OK-only box answers csOK even with no input left.
                Assert.Equal(csEnumMsgBoxReturn.csOK, csMsgBox.OempaApiMessageBox("done", "Info", csEnumMsgBoxButtons.csOK));
            }
            finally
            {
                Console.SetOut(console);
                Console.SetIn(input);
            }
            Assert.Contains("plain message", output.ToString());
            // The title is printed before the message as Title: message, and the buttons as
            // [Yes/No].
            Assert.Contains("Question: continue?", output.ToString());
            Assert.Contains("[Yes/No]", output.ToString());

            bool bPlain = true, bInterface = false;
            // A new thread with no synchronization context does not count as a user-interface
            // thread, while one given a SynchronizationContext does.
            Thread plain = new Thread(() => bPlain = csMsgBox.IsUserInterfaceThread());
            Thread userInterface = new Thread(() =>
            {
                SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
                bInterface = csMsgBox.IsUserInterfaceThread();
            });
            // The threads run one at a time, and each Join comes before its flag is read.
            plain.Start(); plain.Join();
            userInterface.Start(); userInterface.Join();
            Assert.False(bPlain);
            Assert.True(bInterface);
        }
    }
}
