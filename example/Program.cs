/*
 * Runs one console session from start to end. The first argument, or else the temp folder, picks
 * where both files go. The template and device go to WizardToFile with one path, and that same
 * path then goes to ReadFileWriteHW. The cycle loop reads back only as many cycles as the device
 * reports after that load. Both objects are disposed only after the last call that uses them.
 */
using System;
using System.IO;
using csDriverOEMPA;
using WizardTemplate;

// Creates a device and connects it, builds a setup with the wizard template, loads it into the
// device, prints what the device holds, and saves the device's setup.
class Example
{
    static unsafe void Main(string[] args)
    {
        // Path.Combine adds the separator, so the folder argument works with or without a trailing
        // one.
        string folder = (args.Length > 0) ? args[0] : Path.GetTempPath();
        string wizardFile = Path.Combine(folder, "wizard.txt");
        string deviceFile = Path.Combine(folder, "device.txt");

        csHWDeviceOEMPA device = new csHWDeviceOEMPA();
        device.GetSWDeviceOEMPA().SetIPAddress("127.0.0.1");
        bool bConnected = device.GetSWDevice().SetConnectionState(csEnumConnectionState.csConnected, true);
        Console.WriteLine("Device {0} connected: {1}", device.GetDeviceId(), bConnected);

        csWizardTemplate template = new csWizardTemplate();
        template.Probe.ElementCount = 16;
        // Counting from ElementStart to ElementStop by ElementStep, 1, 5, 9 and 13 are the four
        // values in range.
        template.Scan.Linear = true;
        template.Scan.ElementCount = 4;
        template.Scan.ElementStart = 1;
        template.Scan.ElementStop = 13;
        template.Scan.ElementStep = 4;
        // Times are in seconds, as the printout below labels them. The A-scan gate spans 1 µs to
        // 21 µs, and C-scan gate 0, from 2 µs to 8 µs, lies inside it.
        template.GateAscan.Start = 1.0e-6;
        template.GateAscan.Range = 20.0e-6;
        template.aGateCscan[0].Enable = true;
        template.aGateCscan[0].Start = 2.0e-6;
        template.aGateCscan[0].Stop = 8.0e-6;
        template.aGateCscan[0].Threshold = 40.0;

        Console.WriteLine("WizardToFile {0}: {1}", wizardFile, template.WizardToFile(device, wizardFile));
        Console.WriteLine("ReadFileWriteHW: {0}", device.GetCustomizedAPI().ReadFileWriteHW(wizardFile));

        int iCycleCount;
        // GetCycleCount writes through a pointer, which is why Main is unsafe and takes the
        // address of a local.
        device.GetCycleCount(&iCycleCount);
        Console.WriteLine("Cycle count: {0}", iCycleCount);
        for (int iCycle = 0; iCycle < iCycleCount; iCycle++)
        {
            uint[] emission;
            double dStart, dRange, dGateStart, dGateStop;
            csEnumCompressionType eCompression;
            int lPointCount, lPointFactor;
            device.GetEmissionEnable(iCycle, out emission);
            device.GetAscanStart(iCycle, &dStart);
            device.GetAscanRange(iCycle, &dRange, &eCompression, &lPointCount, &lPointFactor);
            device.GetGateStart(iCycle, 0, &dGateStart);
            device.GetGateStop(iCycle, 0, &dGateStop);
            Console.WriteLine("Cycle {0}: emission 0x{1:X} A-scan {2} s + {3} s ({4} points), gate 0 {5} s to {6} s",
                iCycle, emission[0], dStart, dRange, lPointCount, dGateStart, dGateStop);
        }

        Console.WriteLine("ReadHWWriteFile {0}: {1}", deviceFile, device.GetCustomizedAPI().ReadHWWriteFile(deviceFile));
        template.Dispose();
        device.Dispose();
    }
}
