// Stand-in for WMI (Windows Management Instrumentation): builds the Win32_ classes that
// PribeVex.Management reads from this machine's own state (DriveInfo, Environment, /proc, /sys,
// /etc/os-release). It never changes the machine: a new volume label is kept in a file of its own.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace System.Management
{
	/// <summary>
	/// Builds each supported Win32_ class as a list of property dictionaries with case-insensitive
	/// names, which ManagementClass.GetInstances and ManagementObject.Get wrap; every call reads
	/// the machine again, with nothing cached. KeyOf gives the property that a path's key value is
	/// matched against. Put and LogicalDisks share the label file, so a label written by Put
	/// replaces the drive's own label in later reads.
	/// </summary>
	internal class Win32Provider
	{
		/// <summary>Where Put keeps volume labels, one "mount point TAB label" line each.</summary>
		private static string LabelFile
		{
			get
			{
				return Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
					"System.Management.StandIn"), "volume-labels.txt");
			}
		}

		internal static string KeyOf(string className)
		{
			return className.ToLower() == "win32_logicaldisk" ? "DeviceID" : "Name";
		}

		internal static List<Dictionary<string, object>> GetInstances(string className)
		{
			switch (className.ToLower())
			{
				case "win32_logicaldisk": return LogicalDisks();
				case "win32_computersystem": return One(ComputerSystem());
				case "win32_operatingsystem": return One(OperatingSystem());
				case "win32_bootconfiguration": return One(BootConfiguration());
			}
			// This stub throws a plain Exception for an unknown class, where WMI throws a
			// ManagementException.
			throw new Exception("Invalid class");
		}

		/// <summary>Only a logical disk's VolumeName is written, to the label file.</summary>
		internal static void Put(string className, Dictionary<string, object> properties)
		{
			// Unlike WMI, which sets the volume's label on Put, this stub only records VolumeName
			// in the label file, keyed by root directory, and throws for every other class.
			if (className.ToLower() != "win32_logicaldisk")
				throw new Exception("Not supported");
			Dictionary<string, string> labels = ReadLabels();
			labels[(string)properties["RootDirectory"]] = (string)properties["VolumeName"];
			Directory.CreateDirectory(Path.GetDirectoryName(LabelFile));
			using (StreamWriter w = new StreamWriter(LabelFile))
				foreach (KeyValuePair<string, string> label in labels)
					w.WriteLine(label.Key + "\t" + label.Value);
		}

		private static List<Dictionary<string, object>> One(Dictionary<string, object> instance)
		{
			List<Dictionary<string, object>> list = new List<Dictionary<string, object>>();
			list.Add(instance);
			return list;
		}

		private static Dictionary<string, object> NewInstance()
		{
			return new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
		}

		private static Dictionary<string, string> ReadLabels()
		{
			return ReadValues(LabelFile, '\t');
		}

		/// <summary>Ready fixed drives, lettered in order from C:.</summary>
		private static List<Dictionary<string, object>> LogicalDisks()
		{
			List<Dictionary<string, object>> disks = new List<Dictionary<string, object>>();
			Dictionary<string, string> labels = ReadLabels();
			char cLetter = 'C';
			foreach (DriveInfo drive in DriveInfo.GetDrives())
			{
				// Unlike WMI, whose Win32_LogicalDisk also lists removable, optical and network
				// drives under their own letters, this stub keeps only ready fixed drives and
				// letters them C:, D:, and so on, in the order DriveInfo gives them.
				if (drive.DriveType != DriveType.Fixed || !drive.IsReady || cLetter > 'Z')
					continue;
				Dictionary<string, object> disk = NewInstance();
				string sID = (cLetter++) + ":";
				string sRoot = drive.RootDirectory.FullName;
				disk["DeviceID"] = sID;
				disk["Name"] = sID;
				disk["Caption"] = sID;
				disk["Description"] = "Local Fixed Disk";
				disk["FileSystem"] = drive.DriveFormat;
				disk["Size"] = (ulong)drive.TotalSize;
				disk["FreeSpace"] = (ulong)drive.AvailableFreeSpace;
				disk["VolumeName"] = labels.ContainsKey(sRoot) ? labels[sRoot] : drive.VolumeLabel;
				disk["ProviderName"] = null;
				disk["VolumeSerialNumber"] = null;
				disk["RootDirectory"] = sRoot;
				disks.Add(disk);
			}
			return disks;
		}

		private static Dictionary<string, object> ComputerSystem()
		{
			Dictionary<string, object> cs = NewInstance();
			cs["Name"] = Environment.MachineName;
			cs["Model"] = ReadText("/sys/class/dmi/id/product_name");
			cs["Manufacturer"] = ReadText("/sys/class/dmi/id/sys_vendor");
			cs["Domain"] = Environment.UserDomainName;
			// Not joined to a Windows domain, so a standalone workstation.
			cs["DomainRole"] = (ushort)0;
			cs["InfraredSupported"] = Directory.Exists("/proc/net/irda");
			cs["NumberOfProcessors"] = (uint)Environment.ProcessorCount;
			cs["PrimaryOwnerContact"] = null;
			cs["PrimaryOwnerName"] = null;
			cs["SystemType"] = Environment.Is64BitOperatingSystem ? "x64-based PC" : "X86-based PC";
			cs["TotalPhysicalMemory"] = Kilobytes(ReadValues("/proc/meminfo", ':'), "MemTotal") * 1024;
			cs["UserName"] = Environment.UserDomainName + "\\" + Environment.UserName;
			return cs;
		}

		private static Dictionary<string, object> OperatingSystem()
		{
			Dictionary<string, object> os = NewInstance();
			Dictionary<string, string> release = ReadValues("/etc/os-release", '=');
			Dictionary<string, string> memory = ReadValues("/proc/meminfo", ':');
			string sCaption = release.ContainsKey("PRETTY_NAME") ? release["PRETTY_NAME"].Trim('"') : null;
			string sSystemDevice = RootDevice("/");
			string sSystemDirectory = Environment.SystemDirectory.Length > 0 ? Environment.SystemDirectory : null;
			string sWindowsDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Windows);
			if (sWindowsDirectory.Length == 0)
				sWindowsDirectory = null;
			string sCmdLine = ReadText("/proc/cmdline");
			int iProcesses = 0;
			foreach (string dir in Directory.GetDirectories("/proc"))
			{
				int iPid;
				if (int.TryParse(Path.GetFileName(dir), out iPid))
					iProcesses++;
			}
			string[] users = Directory.Exists("/run/user") ? Directory.GetDirectories("/run/user") : new string[0];

			os["Name"] = sCaption + "|" + sWindowsDirectory + "|" + sSystemDevice;
			os["Caption"] = sCaption;
			os["Manufacturer"] = release.ContainsKey("NAME") ? release["NAME"].Trim('"') : null;
			os["Version"] = Environment.OSVersion.Version.ToString();
			os["BuildNumber"] = ReadText("/proc/sys/kernel/osrelease");
			os["BuildType"] = ReadText("/proc/sys/kernel/version");
			os["BootDevice"] = RootDevice("/boot") ?? sSystemDevice;
			os["SystemDevice"] = sSystemDevice;
			os["SystemDirectory"] = sSystemDirectory;
			os["WindowsDirectory"] = sWindowsDirectory;
			os["CodeSet"] = CultureInfo.CurrentCulture.TextInfo.ANSICodePage.ToString();
			os["CountryCode"] = null;
			os["Locale"] = CultureInfo.CurrentCulture.LCID.ToString("X4");
			os["CSDVersion"] = null;
			os["CSName"] = Environment.MachineName;
			os["Debug"] = sCmdLine != null && (" " + sCmdLine + " ").IndexOf(" debug ") >= 0;
			os["CurrentTimeZone"] = (short)TimeZoneInfo.Local.GetUtcOffset(DateTime.Now).TotalMinutes;
			os["TotalVisibleMemorySize"] = Kilobytes(memory, "MemTotal");
			os["FreePhysicalMemory"] = Kilobytes(memory, "MemAvailable");
			os["SizeStoredInPagingFiles"] = Kilobytes(memory, "SwapTotal");
			os["FreeSpaceInPagingFiles"] = Kilobytes(memory, "SwapFree");
			os["TotalVirtualMemorySize"] = Kilobytes(memory, "MemTotal") + Kilobytes(memory, "SwapTotal");
			os["FreeVirtualMemory"] = Kilobytes(memory, "MemAvailable") + Kilobytes(memory, "SwapFree");
			os["MaxNumberOfProcesses"] = uint.Parse(ReadText("/proc/sys/kernel/pid_max"));
			// The user address space of one process, in kilobytes.
			os["MaxProcessMemorySize"] = (Environment.Is64BitOperatingSystem ? 1UL << 47 : 1UL << 32) / 1024;
			os["NumberOfProcesses"] = (uint)iProcesses;
			os["NumberOfUsers"] = (uint)users.Length;
			os["Organization"] = null;
			os["RegisteredUser"] = null;
			os["SerialNumber"] = ReadText("/etc/machine-id");
			os["OSType"] = File.Exists("/proc/version") ? (ushort)36 : (ushort)1;
			os["Primary"] = true;
			return os;
		}

		private static Dictionary<string, object> BootConfiguration()
		{
			Dictionary<string, object> boot = NewInstance();
			List<Dictionary<string, object>> disks = LogicalDisks();
			boot["Name"] = "BootConfiguration";
			boot["Caption"] = RootDevice("/boot") ?? RootDevice("/");
			boot["Description"] = boot["Caption"];
			boot["BootDirectory"] = Directory.Exists("/boot") ? "/boot" : null;
			boot["ConfigurationPath"] = Directory.Exists("/boot/grub") ? "/boot/grub" : null;
			boot["LastDrive"] = disks.Count > 0 ? disks[disks.Count - 1]["DeviceID"] : null;
			boot["ScratchDirectory"] = Directory.Exists("/var/tmp") ? "/var/tmp" : null;
			boot["TempDirectory"] = Path.GetTempPath();
			return boot;
		}

		/// <summary>The first line of a file, or null where the machine has no such file.</summary>
		private static string ReadText(string sPath)
		{
			if (!File.Exists(sPath))
				return null;
			string[] lines = File.ReadAllLines(sPath);
			return lines.Length > 0 ? lines[0].Trim() : null;
		}

		/// <summary>The "name SEPARATOR value" lines of a file; none where the machine has no such file.</summary>
		private static Dictionary<string, string> ReadValues(string sPath, char cSeparator)
		{
			Dictionary<string, string> values = new Dictionary<string, string>();
			if (File.Exists(sPath))
				foreach (string line in File.ReadAllLines(sPath))
					if (line.IndexOf(cSeparator) > 0)
						values[line.Substring(0, line.IndexOf(cSeparator))] = line.Substring(line.IndexOf(cSeparator) + 1);
			return values;
		}

		/// <summary>A value of /proc/meminfo ("  123 kB") in kilobytes, 0 where it is missing.</summary>
		private static ulong Kilobytes(Dictionary<string, string> memory, string sName)
		{
			return memory.ContainsKey(sName) ? ulong.Parse(memory[sName].Trim().Split(' ')[0]) : 0;
		}

		/// <summary>The device mounted at a mount point, from /proc/mounts.</summary>
		private static string RootDevice(string sMountPoint)
		{
			string sDevice = null;
			if (File.Exists("/proc/mounts"))
				foreach (string line in File.ReadAllLines("/proc/mounts"))
				{
					string[] fields = line.Split(' ');
					if (fields.Length > 1 && fields[1] == sMountPoint)
						sDevice = fields[0];
				}
			return sDevice;
		}
	}
}
