/*
 * Collects hardware and software facts about the local Windows machine by running PowerShell and
 * WMI queries and printing selected fields. Main turns the command-line switches into five section
 * flags and an optional output file. It then runs the chosen sections in a fixed order: processor,
 * memory, operating system, vendor kits and network adapters. Every query in Main goes through one
 * PowerShell instance created after argument parsing. Every section checks whether the
 * StreamWriter is null to choose between console and file output. StringFormat and StringToInt
 * help the network section read netsh rows, and GetProcess prints a process list on its own.
 */
using System;
using System.Management.Automation; // Windows PowerShell namespace
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Globalization;

namespace CheckComputer
{
    class Program
    {
        /// <summary>
        /// Returns early in three cases: no arguments (help text, then a wait for a key), an
        /// unknown argument, or an output file that cannot be opened. Otherwise it runs each
        /// section whose flag is set and skips the rest, so a lone file argument produces an empty
        /// file.
        /// </summary>
        static void Main(string[] args) 
        {
            // check computer version
            bool cpu = false;
			// One flag per section; all start off, and only the switches below turn them on.
			bool mem = false;
			bool os = false;
			bool kit = false;
			bool lan = false;
			string filename = "";
			// Stays null in console mode; once a file argument opens a writer, a non-null sw
			// routes every section to the file.
			System.IO.StreamWriter sw = null;
			
			// With no arguments only the help text is shown and nothing is queried.
			if (args.Length == 0)
			{
				Console.WriteLine("Collection of the main information about PELBEDOR OEMPA");
				Console.WriteLine("");
		        Console.WriteLine("-all\t/all\tlook for all informations");
				Console.WriteLine("-'filename'\t/'filename'\tinformations dumped in file");
				Console.WriteLine("-cpu\t/cpu\tlook for microprocessor");
				Console.WriteLine("-mem\t/mem\tlook for computer memory");
				Console.WriteLine("-os\t/os\tlook for operating system");
				Console.WriteLine("-kit\t/kit\tlook for PELBEDOR Kits");
				Console.WriteLine("-lan\t/lan\tlook for network adapter");
				Console.WriteLine("\r\nPress a key");
				Console.ReadKey();
				return;
			}
			
			// verifica parametros e ajusta variaveis de se saida
			foreach (string arg in args)
			{
				// Lowercasing makes the switches case-insensitive, so -CPU and /Cpu both match.
				// The file test below uses the raw arg, so the file name keeps its case.
				string stringArg = arg.ToLower();
				// -all sets all five flags, and other switches on the same line add nothing more.
				if ((stringArg == "-all") || (stringArg == "/all"))
				{
					cpu = true;
					mem = true;
					os = true;
					kit = true;
					lan = true;
					continue;
				}
				
				if ((stringArg == "-cpu") || (stringArg == "/cpu"))
				{
					cpu = true;
					continue;
				}
				
				if ((stringArg == "-mem") || (stringArg == "/mem"))
				{
					mem = true;
					continue;
				}
				
				if ((stringArg == "-os") || (stringArg == "/os"))
				{
					os = true;
					continue;
				}

				if ((stringArg == "-kit") || (stringArg == "/kit"))
				{
					kit = true;
					continue;
				}
				
				if ((stringArg == "-lan") || (stringArg == "/lan"))
				{
					lan = true;
					continue;
				}

				// A file argument has the form -'name'. Substring(2, Length-3) drops the leading
				// -' and the trailing quote: "-'out.txt'" has length 10, so it keeps 7 characters
				// from index 2, giving out.txt. A shorter argument is no file argument.
				if ((arg.Length > 2) && (arg[0] == '-') && (arg[1] == '\'') && (arg[arg.Length-1] == '\''))
				{
					bool validFile = false;
					filename = arg.Substring(2,arg.Length-3);
					try
					{
						// A file that cannot be opened (I/O error, empty or bad name, no rights)
						// is reported. If the file opens, every later section writes to it
						// instead of the console, and sw != null selects that mode from here on.
						sw = new System.IO.StreamWriter(filename);
						validFile = true;
					}
					catch (Exception e) when (e is System.IO.IOException || e is ArgumentException || e is UnauthorizedAccessException)
					{
						Console.WriteLine("{0}", e.Message);
					}
					// validFile becomes true only after the writer opened. On failure the message
					// has already been printed, and the program stops before any query runs.
					if (validFile)
					{
						continue;
					} else
					{
						return;
					}
				}
				
				// Anything else ends the run before any query is made, including a bare name
				// without the -' and quote, such as out.txt.
				Console.WriteLine("{0}: bad syntax", arg);
				return;
			}

			int i;
			
			// Each section adds its script to this instance and invokes it right away, so sections
			// appear in the order below, whatever order the switches were given in.
			PowerShell powerShellInstance = PowerShell.Create();

			// The PowerShell host version and this program's product and file versions are shown
			// only in console mode, so the output file never contains them.
			if (sw == null)
			{
				powerShellInstance.AddScript("Get-Host | Select-Object Version");
				Collection<PSObject> result1 = powerShellInstance.Invoke();
				foreach (PSObject ps in result1)
				{
					 string strAux = ps.Members["Version"].Value.ToString();
					 // Only the major and minor parts are printed; a version such as 7.6.10 has
					 // three parts and is no number.
					 Version psVersion = Version.Parse(strAux);
					 Console.WriteLine("PS Version={0}.{1}", psVersion.Major, psVersion.Minor);
				}
			
				// The product version comes from the entry assembly's name, and the file version
				// comes from the version resource of the executing assembly's file on disk.
				Version version = Assembly.GetEntryAssembly().GetName().Version;
				Assembly assembly = Assembly.GetExecutingAssembly();
				FileVersionInfo fso =FileVersionInfo.GetVersionInfo(assembly.Location);
				string versionFile = fso.FileVersion;

				Console.WriteLine("VersionProduct={0}", version.ToString());
				Console.WriteLine("VersionFile={0}", versionFile.ToString());
			}
			
			if (cpu)
			{
				powerShellInstance.AddScript("gwmi Win32_Processor");
				Collection<PSObject> plResults=powerShellInstance.Invoke();
				if (sw==null)
				{
					Console.WriteLine("==================PROCESSOR=======================");
				} else
				{
					sw.WriteLine("==================PROCESSOR=======================");
				}
				foreach (PSObject ps in plResults)
				{
					// Architecture arrives as an object and is converted through its string form.
					// The switch names the listed codes, and any other code is printed as its
					// number, e.g. 4 prints "4".
					int arch = Convert.ToInt32(ps.Members["Architecture"].Value.ToString());
					string strAux;
					switch(arch)
					{
						case 0:
							strAux = "x86";
							break;
						case 1:
							strAux = "MIPS";
							break;
						case 2:
							strAux = "Alpha";
							break;
						case 3:
							strAux = "PowerPC";
							break;
						case 5:
							strAux = "ARM";
							break;
						case 6:
							strAux = "Itanium";
							break;
						case 9:
							strAux = "x64";
							break;
						default:
							strAux = String.Format("{0}", arch);
							break;
					}
					
					if (sw==null)
					{
						Console.WriteLine("{0} - \"{1}\"", ps.Members["Caption"].Value, strAux);
						// AddressWidth, NumberOfCores and CurrentClockSpeed are printed as WMI
						// returns them, with no conversion.
						Console.WriteLine("addr={0}bits - NumberOfCores={1} - Clock={2} MHz", ps.Members["AddressWidth"].Value, ps.Members["NumberOfCores"].Value, ps.Members["CurrentClockSpeed"].Value);
					} else
					{
						sw.WriteLine("{0} - \"{1}\"", ps.Members["Caption"].Value, strAux);
						sw.WriteLine("addr={0}bits - NumberOfCores={1} - Clock={2} MHz", ps.Members["AddressWidth"].Value, ps.Members["NumberOfCores"].Value, ps.Members["CurrentClockSpeed"].Value);
					}

				}
			}
			
			if (mem)
			{
				powerShellInstance.AddScript("gwmi Win32_PhysicalMemory");
				Collection<PSObject> plResults=powerShellInstance.Invoke();
				if (sw==null)
				{
					Console.WriteLine("===================MEMORY=========================");
				} else
				{
					// In the file each memory line carries an extra \n after WriteLine's own line
					// end, so the header and every row are followed by a blank line; console
					// output has none.
					sw.WriteLine("===================MEMORY=========================\n");
				}
				foreach (PSObject ps in plResults)
				{
					if (sw==null)
					{
						// Capacity is printed raw, as WMI reports it, without converting it to
						// another unit.
						Console.WriteLine("{0} - Data={1}bits - Size={2} - Speed={3}", ps.Members["BankLabel"].Value, ps.Members["DataWidth"].Value, ps.Members["Capacity"].Value, ps.Members["Speed"].Value);
					} else
					{
						sw.WriteLine("{0} - Data={1}bits - Size={2} - Speed={3}\n", ps.Members["BankLabel"].Value, ps.Members["DataWidth"].Value, ps.Members["Capacity"].Value, ps.Members["Speed"].Value);
					}

				}
			}
			
			if (os)
			{
				powerShellInstance.AddScript("gwmi Win32_OperatingSystem");
				Collection<PSObject> plResults=powerShellInstance.Invoke();
				if (sw==null)
				{
					Console.WriteLine("===============OPERATING SYSTEM===================");
				} else
				{
					sw.WriteLine("===============OPERATING SYSTEM===================");
				}
				foreach (PSObject ps in plResults)
				{
					if (sw==null)
					{
						// OSLanguage and OSType are printed as the raw codes WMI returns, not as
						// names.
						Console.WriteLine("{0} - OSLanguage={1} - OSType={2}", ps.Members["Caption"].Value, ps.Members["OSLanguage"].Value, ps.Members["OSType"].Value);
					} else
					{
						sw.WriteLine("{0} - OSLanguage={1} - OSType={2}", ps.Members["Caption"].Value, ps.Members["OSLanguage"].Value, ps.Members["OSType"].Value);
					}
				}
			}
			
			if (kit)
			{
				// Only installed products whose Vendor equals the vendor string in the script are
				// kept; PowerShell's -eq compares strings case-insensitively.
				powerShellInstance.AddScript("Get-WmiObject -Class Win32_Product  | Where-Object {$_.Vendor -eq \"PELBEDOR\"}");
				Collection<PSObject> plResults = powerShellInstance.Invoke();
				if (sw==null)
				{
					Console.WriteLine("===================PELBEDOR KITS=====================");
					Console.WriteLine("hold on...");
		        } else
		        {
	            	sw.WriteLine("===================PELBEDOR KITS=====================");
		        }
				foreach (PSObject ps in plResults)
				{
					if (sw==null)
					{
						// Each kit is written as five lines with explicit \r\n, followed by one
						// blank line that separates it from the next kit.
						Console.Write("Name={0}\r\nVendor={1}\r\nVersion={2}\r\nCaption={3}\r\nId={4}\r\n\r\n", ps.Members["Name"].Value, ps.Members["Vendor"].Value, ps.Members["Version"].Value, ps.Members["Caption"].Value, ps.Members["IdentifyingNumber"].Value);
					}  else
					{
						sw.Write("Name={0}\r\nVendor={1}\r\nVersion={2}\r\nCaption={3}\r\nId={4}\r\n\r\n", ps.Members["Name"].Value, ps.Members["Vendor"].Value, ps.Members["Version"].Value, ps.Members["Caption"].Value, ps.Members["IdentifyingNumber"].Value);
					}
				}
			}
			
			if (lan)
			{
				// Here the header and the console notice come before any adapter query runs.
				if (sw==null)
				{
					Console.WriteLine("===============NETWORK ADAPTER====================");
					Console.WriteLine("hold on...");
        		} else
        		{
            		sw.WriteLine("===============NETWORK ADAPTER====================");
        		}
				powerShellInstance.AddScript("gwmi Win32_NetworkAdapter -filter \"netconnectionid is not null\"");
				Collection<PSObject> plAdapters = powerShellInstance.Invoke();
				i = 0;
				// names and deviceID are parallel arrays indexed by i. They hold only adapters
				// that have a connection name and are used later to attach a name to adapters
				// found by speed.
				string[] names = new string[plAdapters.Count];
				int[] deviceID = new int[plAdapters.Count];
				// pega lista de nomes de interfaces de cone
				foreach (PSObject ps in plAdapters)
				{
					names[i] = ps.Members["netconnectionid"].Value.ToString();
					deviceID[i] = Convert.ToInt32(ps.Members["DeviceID"].Value.ToString());
					i++;
				}
	
				// pega lista de mtu de interfaces de cone
				powerShellInstance.AddScript("netsh interface ipv4 show subinterface");
				Collection<PSObject> plInterfaces = powerShellInstance.Invoke();
				i = 0;
				string[] strInterfaces = new string[plInterfaces.Count];
				// Each netsh line is stored with its leading spaces removed. iMTU records where
				// "MTU" appears in the first line containing it; IndexOf gives -1 until then, so
				// the search continues. The MTU lookup below runs only when that position is 0,
				// meaning MTU is the first column of the trimmed header.
				int iMTU=-1;
				foreach (PSObject ps in plInterfaces)
				{
					string strItem;
					strInterfaces[i] = ps.ToString();
					StringFormat(strInterfaces[i], out strItem);
					strInterfaces[i] = strItem;
					if (iMTU<0)
					{
						iMTU = strInterfaces[i].IndexOf("MTU");
					}
					i++;
				}

				//pega informacoes adicionais 
				powerShellInstance.AddScript("Get-WmiObject -Class Win32_NetworkAdapter -Namespace root/cimv2 | where-object {$_.Speed -ge 200000}");
				Collection<PSObject> plAdapterType = powerShellInstance.Invoke();
				// Adapters reporting a Speed of at least 200000 form a second list. deviceid1,
				// enabled, gateway and adapter are parallel arrays indexed like plAdapterType.
				int[] deviceid1 = new int[plAdapterType.Count];
				string[] gateway = new string[plAdapterType.Count];
				int[] adapter = new int[plAdapterType.Count];
				int[] enabled = new int[plAdapterType.Count];
				i=0;
				foreach (PSObject psitem in plAdapterType)
				{
					deviceid1[i] = Convert.ToInt32(psitem.Members["DeviceID"].Value.ToString());
					// enabled stays -1 when the text of NetEnabled is neither False nor True, and
					// it becomes 0 or 1 otherwise.
					enabled[i] = -1;
					if (psitem.Members["NetEnabled"].Value.ToString()=="False")
					{
						enabled[i] = 0;
					}
					if (psitem.Members["NetEnabled"].Value.ToString()=="True")
					{
						enabled[i] = 1;
					}
					i++;
				}
				for (int j1=0; j1<plAdapterType.Count; j1++)
				{
					// adapter[j1] stays -1 until a named adapter with the same DeviceID is found,
					// and then it holds that adapter's index into names.
					adapter[j1] = -1;
					string str;
					// For DeviceID 7 the script becomes Get-WMIObject -Query "Associators Of
					// {Win32_NetworkAdapter.DeviceID=7} WHERE
					// AssocClass=Win32_NetworkAdapterSetting", which returns the configuration
					// objects linked to that adapter.
					str = "Get-WMIObject -Query \"Associators Of {Win32_NetworkAdapter.DeviceID=";
					str += deviceid1[j1].ToString();
					str += "} WHERE AssocClass=Win32_NetworkAdapterSetting\"";
					powerShellInstance.AddScript(str);
					Collection<PSObject> plAdapterConfig = powerShellInstance.Invoke();

					foreach (PSObject ps in plAdapterConfig)
					{
						PSMemberInfo _addrinfo = ps.Members["IPAddress"];
						PSMemberInfo _maskinfo = ps.Members["IPSubnet"];
						PSMemberInfo _gatewayinfo = ps.Members["DefaultIPGateway"];
						// The three members are cast to string arrays, and only element 0 of each
						// is ever printed.
						string[] _addr = (string[])_addrinfo.Value;
						string[] _mask = (string[])_maskinfo.Value;
						string[] _gateway = (string[])_gatewayinfo.Value;

						// Speed is in bits per second. The three common values become 10BT, 100BT
						// and 1000BT, and any other value, e.g. 2500000000, is printed as the raw
						// number.
						string strItem = plAdapterType[j1].Members["Speed"].Value.ToString();
						switch (strItem)
						{
							case "10000000":
								strItem = "10BT";
								break;
							case "100000000":
								strItem = "100BT";
								break;
							case "1000000000":
								strItem = "1000BT";
								break;							
						}

						// When any of the address, mask or gateway arrays is missing, the adapter
						// is printed without the IP line. Otherwise the else branch prints the
						// same blocks with IP, mask and gateway added.
						if ((_addr == null) || (_mask == null || _gateway == null))
						{
							bool bLocal;
							bLocal = false;
							// A linear search finds the named adapter with the same DeviceID.
							// bLocal marks that a block was already printed for this
							// configuration, so the fallback blocks below are skipped.
							for (int k=0; k<deviceID.Length; k++)
							{
								if (deviceID[k]==deviceid1[j1])
								{
									adapter[j1] = k;
									if (iMTU==0)
									{
										for (int l=0; l<strInterfaces.Length; l++)
										{
											// The interface name is the row's last column, so the
											// row must end with the whole name.
											if (strInterfaces[l].EndsWith(" " + names[k]))
											{
												// StringToInt reads the row's first token, which is
												// the MTU value when iMTU is 0. For example, a row
												// "1500 1 0 0 Ethernet" matches the name Ethernet
												// and gives 1500. A matching row whose first token
												// is not a number makes Convert.ToInt32 throw.
												int mtu = StringToInt(strInterfaces[l]);
												if (sw==null)
												{
													Console.WriteLine("{0} - {1}", names[k], ps.Members["Description"].Value);
													Console.WriteLine("{0} - DHCP={1} - NetEnabled={2}", plAdapterType[j1].Members["AdapterType"].Value, ps.Members["DHCPEnabled"].Value, enabled[j1]);
													// The speed is shown only for an adapter whose
													// NetEnabled is True; otherwise only the MTU is
													// printed.
													if (enabled[j1]==1)
													{
														Console.WriteLine("Speed={0} - MTU(JumboFrames)={1}", strItem, mtu);
													} else
													{
														Console.WriteLine("MTU(JumboFrames)={0}", mtu);
													}
												} else
												{
													sw.WriteLine("{0} - {1}", names[k], ps.Members["Description"].Value);
													sw.WriteLine("{0} - DHCP={1} - NetEnabled={2}", plAdapterType[j1].Members["AdapterType"].Value, ps.Members["DHCPEnabled"].Value, enabled[j1]);
													if (enabled[j1]==1)
													{
														sw.WriteLine("Speed={0} - MTU(JumboFrames)={1}", strItem, mtu);
													} else
													{
														sw.WriteLine("MTU(JumboFrames)={0}", mtu);
													}

												}
												bLocal = true;
												// The separator line goes to the console in both
												// modes, also when the block itself went to the
												// file.
												Console.WriteLine("--------------------------------------------------");
											}
										}
									}


									// This block prints when a named adapter matched but no netsh
									// row ended with its name, or when MTU was not the first
									// column. It is the same block without the MTU.
									if (!bLocal)
									{
										if (sw==null)
										{
											Console.WriteLine("{0} - {1}", names[k], ps.Members["Description"].Value);
											Console.WriteLine("{0} - DHCP={1} - NetEnabled={2}", plAdapterType[j1].Members["AdapterType"].Value, ps.Members["DHCPEnabled"].Value, enabled[j1]);
										if (enabled[j1]==1)
										{
											Console.WriteLine("Speed={0}", strItem);
										}
										} else
										{
											sw.WriteLine("{0} - {1}", names[k], ps.Members["Description"].Value);
											sw.WriteLine("{0} - DHCP={1} - NetEnabled={2}", plAdapterType[j1].Members["AdapterType"].Value, ps.Members["DHCPEnabled"].Value, enabled[j1]);
											if (enabled[j1]==1)
											{
												sw.WriteLine("Speed={0}", strItem);
											}
										}
										bLocal = true;
										Console.WriteLine("--------------------------------------------------");
									}
								}
							}

							// This block prints when no named adapter shares this DeviceID. It
							// prints Description and AdapterType with no connection name.
							if (!bLocal)
							{
								if (sw==null)
								{
									if (sw==null)
									{
										Console.WriteLine("{0}", ps.Members["Description"].Value);
										Console.WriteLine("{0}", plAdapterType[j1].Members["AdapterType"].Value);
										Console.WriteLine("{0} - DHCP={1} - NetEnabled={2}", plAdapterType[j1].Members["AdapterType"].Value, ps.Members["DHCPEnabled"].Value, enabled[j1]);
										if (enabled[j1]==1)
										{
											Console.WriteLine("Speed={0}", strItem);
										}
									} else
									{
										sw.WriteLine("{0}", ps.Members["Description"].Value);
										sw.WriteLine("{0}", plAdapterType[j1].Members["AdapterType"].Value);
										sw.WriteLine("{0} - DHCP={1} - NetEnabled={2}", plAdapterType[j1].Members["AdapterType"].Value, ps.Members["DHCPEnabled"].Value, enabled[j1]);
										if (enabled[j1]==1)
										{
											sw.WriteLine("Speed={0}", strItem);
										}
									}
								} else
								{
									sw.WriteLine("{0}", ps.Members["Description"].Value);
									sw.WriteLine("{0}", plAdapterType[j1].Members["AdapterType"].Value);
									sw.WriteLine("{0} - DHCP={1} - NetEnabled={2}", plAdapterType[j1].Members["AdapterType"].Value, ps.Members["DHCPEnabled"].Value, enabled[j1]);
									if (enabled[j1]==1)
									{
										sw.WriteLine("Speed={0}", strItem);
									}

								}
								Console.WriteLine("--------------------------------------------------");
							}
						} else
						{
							gateway[j1] = _addr[0];
							bool bLocal;
							bLocal = false;
							// The lookup is the same as in the branch above, with an IP line after
							// the DHCP line. Only the first address, mask and gateway are shown,
							// and any further entries are not printed.
							for (int k=0; k<deviceID.Length; k++)
							{
								if (deviceID[k]==deviceid1[j1])
								{
									adapter[j1] = k;
									if (iMTU==0)
									{
										for (int l=0; l<strInterfaces.Length; l++)
										{
											if (strInterfaces[l].EndsWith(" " + names[k]))
											{
												int mtu = StringToInt(strInterfaces[l]);
												if (sw==null)
												{
													Console.WriteLine("{0} - {1}", names[k], ps.Members["Description"].Value);
													Console.WriteLine("{0} - DHCP={1} - NetEnabled={2}", plAdapterType[j1].Members["AdapterType"].Value, ps.Members["DHCPEnabled"].Value, enabled[j1]);
													Console.WriteLine("IP={0} - Mask={1} - Gateway={2} ", _addr[0], _mask[0], _gateway[0]);
													if (enabled[j1]==1)
													{
														Console.WriteLine("Speed={0} - MTU(JumboFrames)={1}", strItem, mtu);
													} else
													{
														Console.WriteLine("MTU(JumboFrames)={0}", mtu);
													}
												} else
												{
													sw.WriteLine("{0} - {1}", names[k], ps.Members["Description"].Value);
													sw.WriteLine("{0} - DHCP={1} - NetEnabled={2}", plAdapterType[j1].Members["AdapterType"].Value, ps.Members["DHCPEnabled"].Value, enabled[j1]);
													sw.WriteLine("IP={0} - Mask={1} - Gateway={2} ", _addr[0], _mask[0], _gateway[0]);
													if (enabled[j1]==1)
													{
														sw.WriteLine("Speed={0} - MTU(JumboFrames)={1}", strItem, mtu);
													} else
													{
														sw.WriteLine("MTU(JumboFrames)={0}", mtu);
													}
												}
												bLocal = true;
												Console.WriteLine("--------------------------------------------------");
											}
										}
									}

									
									if (!bLocal)
									{

										if (sw==null)
										{
											Console.WriteLine("{0} - {1}", names[k], ps.Members["Description"].Value);
											Console.WriteLine("{0} - DHCP={1} - NetEnabled={2}", plAdapterType[j1].Members["AdapterType"].Value, ps.Members["DHCPEnabled"].Value, enabled[j1]);
											Console.WriteLine("IP={0} - Mask={1} - Gateway={2} ", _addr[0], _mask[0], _gateway[0]);
											if (enabled[j1]==1)
											{
												Console.WriteLine("Speed={0}", strItem);
											}
										} else
										{
											sw.WriteLine("{0} - {1}", names[k], ps.Members["Description"].Value);
											sw.WriteLine("{0} - DHCP={1} - NetEnabled={2}", plAdapterType[j1].Members["AdapterType"].Value, ps.Members["DHCPEnabled"].Value, enabled[j1]);
											sw.WriteLine("IP={0} - Mask={1} - Gateway={2} ", _addr[0], _mask[0], _gateway[0]);
											if (enabled[j1]==1)
											{
												sw.WriteLine("Speed={0}", strItem);
											}
										}
										bLocal = true;
										Console.WriteLine("--------------------------------------------------");
									}
								}
							}

							// This fallback prints when no named adapter matches, using
							// Description instead of the connection name and keeping the IP line.
							if (!bLocal)
							{
								if (sw==null)
								{
									Console.WriteLine("{0}", ps.Members["Description"].Value);
									Console.WriteLine("{0} - DHCP={1} - NetEnabled={2}", plAdapterType[j1].Members["AdapterType"].Value, ps.Members["DHCPEnabled"].Value, enabled[j1]);
									Console.WriteLine("IP={0} - Mask={1} - Gateway={2} ", _addr[0], _mask[0], _gateway[0]);
									if (enabled[j1]==1)
									{
										Console.WriteLine("Speed={0}", strItem);
									}
								} else
								{
									sw.WriteLine("{0}", ps.Members["Description"].Value);
									sw.WriteLine("{0} - DHCP={1} - NetEnabled={2}", plAdapterType[j1].Members["AdapterType"].Value, ps.Members["DHCPEnabled"].Value, enabled[j1]);
									sw.WriteLine("IP={0} - Mask={1} - Gateway={2} ", _addr[0], _mask[0], _gateway[0]);
									if (enabled[j1]==1)
									{
										sw.WriteLine("Speed={0}", strItem);
									}
								}
								Console.WriteLine("--------------------------------------------------");
							}
						}
						i++;
					}
				}
			}
	
			// Console mode waits for a key before exiting. File mode closes the writer, which
			// flushes the buffered text to the file.
			if (sw==null)
			{
				Console.WriteLine("==================================================");
				Console.WriteLine("\r\nPress a key");
				Console.ReadKey();
			} else
			{
				sw.Close();
			}
        }
		
		/// <summary>
		/// Removes only leading space characters and returns the rest through strAux. Tabs and
		/// trailing spaces stay, so "  1500  1" gives "1500  1", and an empty or all-space string
		/// gives an empty string.
		/// </summary>
		static void StringFormat(string strIn, out string strAux)
		{
			int i;
			
			for (i=0;i<strIn.Length; i++)
			{
				if (strIn[i] != ' ')
				{
					break;
				}
			}
			strAux = strIn.Substring(i,strIn.Length-i);
		}
		
		/// <summary>
		/// Converts the text before the first space, so "1500 1 0 0 Ethernet" gives 1500, and a
		/// string with no space is converted whole. An empty prefix, as for a string starting with
		/// a space, or a non-numeric prefix makes Convert.ToInt32 throw FormatException.
		/// </summary>
		static int StringToInt(string strIn)
		{
			int i;
			for(i=0; i<strIn.Length; i++)
			{
				if (strIn[i]==' ')
				{
					break;
				}
			}
			string strAux = strIn.Substring(0,i);
			return Convert.ToInt32(strAux);
		}
		
        /// <summary>
        /// Runs Get-Process through its own PowerShell instance and prints each process's name and
        /// Id under a two-line header.
        /// </summary>
        static void GetProcess()
        {
            PowerShell PowerShellInstance = PowerShell.Create();

            // use "AddScript" to add the contents of a script file to the end of the execution pipeline.
            // use "AddCommand" to add individual commands/cmdlets to the end of the execution pipeline.
            PowerShellInstance.AddCommand("Get-Process");

            Console.WriteLine("Process                 Id");
            Console.WriteLine("----------------------------");

            // invoke execution on the pipeline (collecting output)
            Collection<PSObject> PSOutput = PowerShellInstance.Invoke();

            // loop through each output object item
            foreach (PSObject outputItem in PSOutput)
            {
                // {0,-24} pads the name to 24 characters so the Id lines up under the header's Id
                // column. A longer name pushes the Id further right.
                Console.WriteLine("{0,-24}{1}", outputItem.Members["ProcessName"].Value, outputItem.Members["Id"].Value);
            }
        }
    }
}
