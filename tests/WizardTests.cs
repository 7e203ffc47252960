/*
 * Checks the wizard template end to end: each test edits template settings, writes them with
 * WizardToFile, has the device read that file back through its customized API, then queries the
 * device per cycle to see what the file produced. Every test gets one device, one template and one
 * temporary folder, which are built as fields and released in Dispose. WriteAndLoad must run
 * before Load, because Load reads cycles that the last loaded file defined.
 */
using System;
using System.IO;
using csDriverOEMPA;
using WizardTemplate;
using Xunit;

namespace Tests
{
    /// <summary>
    /// WizardTemplate as a caller uses it, writing setup files that a stand-in device loads.
    /// </summary>
    public unsafe class WizardTests : IDisposable
    {
        /// <summary>
        /// Reads the protected instance count.
        /// </summary>
        class CountedTemplate : csWizardTemplate
        {
            /// <summary>
            /// Exposes the base class's protected static instance count, so DisposeDeletesTheWizard
            /// can check that construction adds one and Dispose removes one.
            /// </summary>
            public static int Count { get { return g_iCount; } }
        }

        readonly csHWDeviceOEMPA m_Device = new csHWDeviceOEMPA();
        readonly csWizardTemplate m_Template = new csWizardTemplate();
        /// <summary>
        /// xUnit builds a new instance for each test, so each test writes into its own folder.
        /// </summary>
        readonly string m_Folder = Directory.CreateTempSubdirectory("wizard").FullName;

        public void Dispose()
        {
            m_Template.Dispose();
            m_Device.Dispose();
            // The delete is recursive, so it also removes the bin folder and every written file,
            // including those from failed assertions.
            Directory.Delete(m_Folder, true);
        }

        /// <summary>
        /// Element n maps to bit n-1 of the first word: an aperture starting at element 1 gives
        /// 0xF, and one starting at 5 with two elements gives 0x30.
        /// </summary>
        uint[] Load(int iCycle)
        {
            uint[] adwEmission;
            Assert.True(m_Device.GetEmissionEnable(iCycle, out adwEmission));
            return adwEmission;
        }

        /// <summary>
        /// Each call overwrites the same file, so only the latest settings are loaded. The cycle
        /// count comes back through a pointer to a local, which is why the class is unsafe.
        /// </summary>
        int WriteAndLoad()
        {
            string file = Path.Combine(m_Folder, "wizard.txt");
            Assert.True(m_Template.WizardToFile(m_Device, file));
            Assert.True(m_Device.GetCustomizedAPI().ReadFileWriteHW(file));
            int iCycleCount = 0;
            Assert.True(m_Device.GetCycleCount(&iCycleCount));
            return iCycleCount;
        }

        [Fact]
        public void TemplateSettingsKeepTheirRules()
        {
            csWizardScan scan = m_Template.Scan;
            Assert.Same(m_Template.aScan[0], scan);
            // In linear mode AngleStop does not keep a value apart from the start: setting 0.5
            // still reads back 0.2.
            scan.AngleStart = 0.2;
            scan.AngleStop = 0.5;
            Assert.Equal(0.2, scan.AngleStop);
            scan.Linear = false;
            scan.AngleStop = 0.5;
            // In sectorial mode the aperture is fixed, so ElementStop keeps the start value (3)
            // and the step stays 1.
            scan.ElementStart = 3;
            scan.ElementStop = 9;
            Assert.Equal(0.5, scan.AngleStop);
            Assert.Equal(3, scan.ElementStop);
            Assert.Equal(1, scan.ElementStep);

            // Setting a radius switches the specimen to a disk, and choosing a plane resets the
            // radius to 0.
            m_Template.Specimen.Radius = 0.3;
            Assert.Equal(csSpecimen.csDisk, m_Template.Specimen.Specimen);
            m_Template.Specimen.Specimen = csSpecimen.csPlane;
            Assert.Equal(0.0, m_Template.Specimen.Radius);
            Assert.Equal(new[] { "Plane", "Disk" }, csWizardSpecimen.Specimens);

            m_Template.GateAscan.Start = 1.0e-6;
            m_Template.GateAscan.Range = 2.0e-6;
            // Stop is Start plus Range: 1 µs + 2 µs = 3 µs.
            Assert.Equal(3.0e-6, m_Template.GateAscan.Stop);

            csWizardGateCscan gate = m_Template.aGateCscan[1];
            gate.Enable = true;
            gate.Rectification = csEnumRectification.csUnsigned;
            // Reallocating keeps existing gate objects and their settings. Only after
            // DesallocGateCscan does it build four fresh, disabled gates.
            m_Template.ReallocGateCscan();
            Assert.Same(gate, m_Template.aGateCscan[1]);
            Assert.Equal(csEnumRectification.csUnsigned, m_Template.aGateCscan[1].Rectification);
            m_Template.DesallocGateCscan();
            Assert.Null(m_Template.aGateCscan);
            m_Template.ReallocGateCscan();
            Assert.Equal(4, m_Template.aGateCscan.Length);
            Assert.False(m_Template.aGateCscan[1].Enable);

            Assert.True(m_Template.SetScanCount(0));
            // With no scans, Scan, which is otherwise aScan[0], is null.
            Assert.Null(m_Template.Scan);
            Assert.True(m_Template.SetScanCount(2));
            Assert.Equal(2, m_Template.aScan.Length);
        }

        [Fact]
        public void LinearScanGivesOneCyclePerAperturePosition()
        {
            m_Template.Probe.ElementCount = 16;
            m_Template.Scan.ElementCount = 4;
            m_Template.Scan.ElementStart = 1;
            m_Template.Scan.ElementStop = 13;
            m_Template.Scan.ElementStep = 4;
            m_Template.GateAscan.Start = 1.0e-6;
            m_Template.GateAscan.Range = 20.0e-6;
            m_Template.aGateCscan[3].Enable = true;
            m_Template.aGateCscan[3].Start = 2.0e-6;
            m_Template.aGateCscan[3].Threshold = 35.0;
            m_Template.aGateCscan[3].ModeAmplitude = csEnumGateModeAmp.csAmpMaximum;

            // Apertures start at elements 1, 5, 9 and 13 (step 4 up to the stop), which gives four
            // cycles whose masks move left by four bits each time.
            Assert.Equal(4, WriteAndLoad());
            Assert.Equal(new uint[] { 0xF, 0, 0, 0 }, Load(0));
            Assert.Equal(0xF0u, Load(1)[0]);
            Assert.Equal(0xF00u, Load(2)[0]);
            Assert.Equal(0xF000u, Load(3)[0]);

            double dRange = 0, dGateStart = 0, dThreshold = 0;
            bool bEnable = false;
            csEnumCompressionType eCompression;
            int lPointCount = 0, lPointFactor;
            csEnumGateModeAmp eAmp = 0;
            csEnumGateModeTof eTof;
            csEnumRectification eRectification;
            Assert.True(m_Device.GetAscanRange(2, &dRange, &eCompression, &lPointCount, &lPointFactor));
            Assert.Equal(20.0e-6, dRange, 12);
            // 2000 points over 20 µs is one point per 10 ns.
            Assert.Equal(2000, lPointCount);
            Assert.True(m_Device.GetGateStart(2, 3, &dGateStart));
            Assert.Equal(2.0e-6, dGateStart);
            Assert.True(m_Device.GetGateModeThreshold(2, 3, &bEnable, &eAmp, &eTof, &eRectification, &dThreshold));
            Assert.True(bEnable);
            Assert.Equal(csEnumGateModeAmp.csAmpMaximum, eAmp);
            Assert.Equal(35.0, dThreshold);
            // Only gate 3 was set up, so gate 0 of the same cycle stays disabled.
            Assert.True(m_Device.GetGateModeThreshold(2, 0, &bEnable, &eAmp, &eTof, &eRectification, &dThreshold));
            Assert.False(bEnable);
        }

        [Fact]
        public void WizardFileRulesForAnglesWedgeAndProbe()
        {
            // A sectorial scan: one cycle per angle, each on the same aperture.
            m_Template.Scan.Linear = false;
            m_Template.Scan.ElementStart = 5;
            m_Template.Scan.ElementCount = 2;
            m_Template.Scan.AngleStart = -0.1;
            m_Template.Scan.AngleStop = 0.2;
            m_Template.Scan.AngleStep = 0.1;
            m_Template.Probe.Pitch = 1.0e-3;
            m_Template.Wedge.Enable = true;
            m_Template.Wedge.Velocity = 2000.0;
            m_Template.Wedge.Height = 0.01;
            m_Template.Wedge.Angle = Math.PI / 6;
            // Angles -0.1, 0, 0.1 and 0.2 give four cycles, and all of them fire elements 5 and 6.
            Assert.Equal(4, WriteAndLoad());
            Assert.Equal(0x30u, Load(3)[0]);
            double* adDelay = stackalloc double[2];
            Assert.True(m_Device.GetEmissionWedgeDelay(0, 2, adDelay));
            // The delay is (height + zero-based element index × pitch × sin 30°) / velocity. For
            // element 5 (index 4) that is (0.01 + 0.002) / 2000 = 6 µs, and for element 6 it is
            // 6.25 µs.
            Assert.Equal((0.01 + 4 * 1.0e-3 * 0.5) / 2000.0, adDelay[0], 12);
            Assert.Equal((0.01 + 5 * 1.0e-3 * 0.5) / 2000.0, adDelay[1], 12);

            // A step of 0 gives one cycle; an aperture past the probe's last element, no file.
            m_Template.Scan.AngleStep = 0.0;
            Assert.Equal(1, WriteAndLoad());
            m_Template.Scan.ElementStart = 128;
            Assert.False(m_Template.WizardToFile(m_Device, Path.Combine(m_Folder, "none.txt")));
            Assert.False(m_Template.WizardToFile(null, Path.Combine(m_Folder, "none.txt")));
            // Neither failing call leaves a file behind.
            Assert.False(File.Exists(Path.Combine(m_Folder, "none.txt")));
        }

        [Fact]
        public void TemplateEditOpensTheFileAndWaits()
        {
            string bin = Path.Combine(m_Folder, "bin");
            Directory.CreateDirectory(bin);
            string opened = Path.Combine(m_Folder, "opened.txt");
            string script = Path.Combine(bin, "xdg-open");
            // The script named xdg-open sleeps one second before it records its argument. The read
            // below sees the path only if TemplateEdit, given true, waits for the opener to
            // finish. SetUnixFileMode makes this test Unix-only.
            File.WriteAllText(script, "#!/bin/sh\nsleep 1\necho \"$1\" > '" + opened + "'\n");
            File.SetUnixFileMode(script, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
            string path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
            try
            {
                m_Template.TemplateEdit(Path.Combine(m_Folder, "wizard.txt"), true);
            }
            finally
            {
                // PATH is restored even if TemplateEdit throws, so later tests do not pick up the
                // script.
                Environment.SetEnvironmentVariable("PATH", path);
            }
            Assert.Equal(Path.Combine(m_Folder, "wizard.txt"), File.ReadAllText(opened).Trim());
        }

        [Fact]
        public void WizardFolderExists()
        {
            string folder = null;
            // The folder comes back through the ref argument. The EnableEventUpdate calls only
            // need to return without throwing.
            Assert.True(csWizardTemplate.GetWizardFolder(ref folder));
            Assert.True(Directory.Exists(folder));
            csWizardTemplate.EnableEventUpdate(true);
            csWizardTemplate.EnableEventUpdate(false);
        }

        [Fact]
        public void DisposeDeletesTheWizard()
        {
            // The count is compared relative to its start, because the fixture's own template is
            // already counted.
            int iCount = CountedTemplate.Count;
            csWizardTemplate template = new csWizardTemplate();
            Assert.Equal(iCount + 1, CountedTemplate.Count);
            Assert.True(template.WizardToFile(m_Device, Path.Combine(m_Folder, "before.txt")));
            template.Dispose();
            Assert.Equal(iCount, CountedTemplate.Count);
            // After Dispose the template drops its probe, and writing a file then fails, although
            // it succeeded just before.
            Assert.Null(template.Probe);
            Assert.False(template.WizardToFile(m_Device, Path.Combine(m_Folder, "after.txt")));
        }
    }
}
