/*
 * Runs the built CheckComputer program end to end under bash and checks each switch's output
 * against what this Linux machine reports itself, from /proc, /etc/os-release, a dpkg status file
 * or a private network namespace. All runs go through Run, which sets PSModulePath to the stubs
 * folder. RunToFile passes -'file' so the sections land in a file the test reads back.
 * RunInTerminal gives console mode a pseudo-terminal and a key to press. Every test instance owns
 * a temporary folder, deleted in Dispose.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

// Every program run starts PowerShell and uses the same stand-in module: one run at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Runs the built CheckComputer as its users do, with PSModulePath pointing at stubs/.
    /// </summary>
    public class CheckComputerTests : IDisposable
    {
        /// <summary>
        /// Walks up from the test binaries' folder to the first one holding OEMPA.sln; every path
        /// below is built from it.
        /// </summary>
        static readonly string Root = FindRoot();
        /// <summary>
        /// Reuses the test build's configuration folder: for a base directory of
        /// .../bin/Release/net10.0/, the trailing separator is trimmed so Parent is Release, giving
        /// 002_CheckComputer/bin/Release/net10.0/CheckComputer.dll.
        /// </summary>
        static readonly string Program = Path.Combine(Root, "002_CheckComputer", "bin", new DirectoryInfo(AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar)).Parent.Name, "net10.0", "CheckComputer.dll");
        /// <summary>
        /// xUnit builds a new instance for each test, so each test writes into a temporary folder
        /// of its own.
        /// </summary>
        readonly string m_Folder = Directory.CreateTempSubdirectory("checkcomputer").FullName;

        static string FindRoot()
        {
            DirectoryInfo folder = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(folder.FullName, "OEMPA.sln"))) folder = folder.Parent;
            return folder.FullName;
        }

        public void Dispose()
        {
            Directory.Delete(m_Folder, true);
        }

        /// <summary>
        /// Runs a command line under bash and returns what it printed.
        /// </summary>
        static string Run(string command, string input = "", string dpkgAdminDir = null)
        {
            // The command goes to bash -c as a single argument, so only bash parses it; any
            // quoting inside it comes from Quote.
            ProcessStartInfo start = new ProcessStartInfo("bash", new[] { "-c", command })
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            // Replaces the module search path with the stubs folder alone, so the PowerShell the
            // program starts loads its modules from there.
            start.Environment["PSModulePath"] = Path.Combine(Root, "stubs");
            // With a folder given, dpkg reads its package database, status file included, from
            // that folder instead of the system's.
            if (dpkgAdminDir != null) start.Environment["DPKG_ADMINDIR"] = dpkgAdminDir;
            using (Process process = Process.Start(start))
            {
                // The input is written and stdin closed, so a program waiting for a key gets this
                // text and then end of input instead of blocking.
                process.StandardInput.Write(input);
                process.StandardInput.Close();
                // The result is all of stdout followed by all of stderr, not interleaved in the
                // order they were printed.
                string output = process.StandardOutput.ReadToEndAsync().Result + process.StandardError.ReadToEnd();
                // Waits up to 120000 ms; if the program is still running, the test fails and shows
                // what it printed.
                Assert.True(process.WaitForExit(120000), "the program did not end: " + output);
                return output;
            }
        }

        static string Quote(string text)
        {
            // Wraps text in single quotes for bash, turning each embedded quote into '\'' (close,
            // escaped quote, reopen): it's becomes 'it'\''s'.
            return "'" + text.Replace("'", "'\\''") + "'";
        }

        /// <summary>
        /// File mode: -'file' then the switches; returns the file's text.
        /// </summary>
        string RunToFile(string switches, string dpkgAdminDir = null)
        {
            string file = Path.Combine(m_Folder, "out.txt");
            // The whole -'path' argument is quoted, so the program receives the single quotes
            // literally: for /tmp/x/out.txt it gets -'/tmp/x/out.txt'.
            string console = Run("dotnet " + Quote(Program) + " " + Quote("-'" + file + "'") + " " + switches, "", dpkgAdminDir);
            // The console text is the failure message, so a run that wrote no file shows why.
            Assert.True(File.Exists(file), console);
            return File.ReadAllText(file);
        }

        /// <summary>
        /// Console mode waits for a key, so the program gets a terminal and a key.
        /// </summary>
        static string RunInTerminal(string switches)
        {
            // script -q runs the command in a pseudo-terminal with its typescript sent to
            // /dev/null, and -e keeps the command's exit status; the k on stdin is the key press.
            return Run("script -qec " + Quote("dotnet " + Quote(Program) + " " + switches) + " /dev/null", "k");
        }

        [Fact]
        public void NoArgumentPrintsUsageAndWaitsForKey()
        {
            string output = RunInTerminal("");
            // Usage shows each switch in dash and slash form, separated by tabs; the absence of
            // any section header shows nothing was queried.
            Assert.Contains("-cpu\t/cpu\tlook for microprocessor", output);
            Assert.Contains("Press a key", output);
            Assert.DoesNotContain("PROCESSOR", output);
        }

        [Fact]
        public void CpuGivesThisMachinesProcessor()
        {
            // The slash form in upper case is accepted. The core count must equal
            // Environment.ProcessorCount and be followed by a space, so a longer number cannot
            // match.
            string text = RunToFile("/CPU");
            Assert.Contains("==================PROCESSOR=======================", text);
            Assert.Contains("addr=64bits - NumberOfCores=" + Environment.ProcessorCount + " ", text);
        }

        [Fact]
        public void MemGivesThisMachinesMemory()
        {
            string line = File.ReadAllLines("/proc/meminfo").First(l => l.StartsWith("MemTotal:"));
            // MemTotal is in kB: its digits are kept and multiplied by 1024, so MemTotal: 2048 kB
            // must print Size=2097152 followed by a space.
            long lBytes = long.Parse(new string(line.Where(char.IsDigit).ToArray())) * 1024;
            Assert.Contains("Size=" + lBytes + " ", RunToFile("-mem"));
        }

        [Fact]
        public void OsGivesThisMachinesSystem()
        {
            string line = File.ReadAllLines("/etc/os-release").First(l => l.StartsWith("PRETTY_NAME="));
            // PRETTY_NAME= is 12 characters; dropping it and the quotes turns PRETTY_NAME="Example
            // 1.0" into Example 1.0, which must come just before the language field.
            Assert.Contains(line.Substring(12).Trim('"') + " - OSLanguage=", RunToFile("-os"));
        }

        [Fact]
        public void KitListsOnlyPelbedorProducts()
        {
            // A status file with two installed packages from different maintainers; only the first
            // is expected, its fields on CRLF-ended lines.
            File.WriteAllText(Path.Combine(m_Folder, "status"),
                "Package: pelbedor-kit\nStatus: install ok installed\nMaintainer: PELBEDOR\nArchitecture: all\nVersion: 2.1.0\nDescription: OEMPA acquisition kit\n\n" +
                "Package: other-tool\nStatus: install ok installed\nMaintainer: Someone Else\nArchitecture: all\nVersion: 1.0\nDescription: Something else\n");
            string text = RunToFile("-kit", m_Folder);
            Assert.Contains("Name=pelbedor-kit\r\nVendor=PELBEDOR\r\nVersion=2.1.0\r\nCaption=OEMPA acquisition kit\r\n", text);
            Assert.DoesNotContain("other-tool", text);
        }

        /// <summary>
        /// In a network namespace of its own, a veth pair gives adapters of known speed, address,
        /// mask and gateway; no address outside that namespace is used. One name starts the other,
        /// and each adapter is printed once, with its own MTU.
        /// </summary>
        [Fact]
        public void LanGivesAdaptersWithSpeedMtuAndAddresses()
        {
            string file = Path.Combine(m_Folder, "lan.txt");
            string setup = "mount -t sysfs sysfs /sys && ip link add veth0 type veth peer name veth0peer && ip link set veth0peer mtu 9000"
                + " && ip link set veth0 up && ip link set veth0peer up && ip addr add 198.51.100.1/24 dev veth0"
                + " && ip route add default via 198.51.100.254 dev veth0";
            // unshare -n gives the run a network namespace with only loopback and the veth pair.
            // -m keeps the fresh sysfs mount, which lists that namespace's interfaces, inside the
            // run.
            string console = Run("unshare -nm bash -c " + Quote(setup + " && dotnet " + Quote(Program) + " " + Quote("-'" + file + "'") + " -lan"));
            string text = File.ReadAllText(file);
            Assert.Contains("--------------------------------------------------", console);
            // veth0 keeps the default MTU of 1500 and carries the address and default route. The
            // expected speed for both ends is 10000 Mb/s written in bits per second.
            Assert.Contains("veth0 - veth0\nEthernet 802.3 - DHCP=False - NetEnabled=1\nIP=198.51.100.1 - Mask=255.255.255.0 - Gateway=198.51.100.254 \nSpeed=10000000000 - MTU(JumboFrames)=1500\n", text);
            // veth0peer has no address, so its block goes straight from the adapter line to the
            // speed line, with the MTU of 9000 set on it.
            Assert.Contains("veth0peer - veth0peer\nEthernet 802.3 - DHCP=False - NetEnabled=1\nSpeed=10000000000 - MTU(JumboFrames)=9000\n", text);
            // Split and then Skip(1) leaves one piece per occurrence, so the veth0 header and the
            // 9000 MTU each appear exactly once.
            Assert.Single(text.Split("veth0 - veth0\n").Skip(1));
            Assert.Single(text.Split("MTU(JumboFrames)=9000").Skip(1));
        }

        [Fact]
        public void AllInConsolePrintsHostVersionAndEverySection()
        {
            string output = RunInTerminal("-all");
            Assert.Contains("PS Version=7.6", output);
            Assert.Contains("VersionProduct=", output);
            foreach (string section in new[] { "PROCESSOR", "MEMORY", "OPERATING SYSTEM", "PELBEDOR KITS", "NETWORK ADAPTER" })
                Assert.Contains(section, output);
            Assert.Contains("Press a key", output);
        }

        [Fact]
        public void FileModeWritesSectionsToTheFileOnly()
        {
            string file = Path.Combine(m_Folder, "out.txt");
            // Only the switches given produce sections, and in file mode the console stays empty
            // apart from whitespace.
            string console = Run("dotnet " + Quote(Program) + " " + Quote("-'" + file + "'") + " -cpu -os");
            string text = File.ReadAllText(file);
            Assert.Contains("PROCESSOR", text);
            Assert.Contains("OPERATING SYSTEM", text);
            Assert.DoesNotContain("MEMORY", text);
            Assert.Equal("", console.Trim());
        }

        [Fact]
        public void ErrorsStopBeforeAnyQuery()
        {
            // A bad switch after a valid one is reported alone, so every argument is checked
            // before any query runs.
            Assert.Equal("-bogus: bad syntax", Run("dotnet " + Quote(Program) + " -cpu -bogus").Trim());
            string missing = Path.Combine(m_Folder, "missing", "out.txt");
            // The output file lies in a folder that does not exist: the run prints .NET's
            // missing-path message and no section.
            string output = Run("dotnet " + Quote(Program) + " " + Quote("-'" + missing + "'") + " -cpu");
            Assert.Contains("Could not find a part of the path", output);
            Assert.DoesNotContain("PROCESSOR", output);
        }
    }
}
