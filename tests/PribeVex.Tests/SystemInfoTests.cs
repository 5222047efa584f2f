/*
 * Checks SystemInfo from PribeVex.Management against what the Linux host reports itself:
 * /proc/meminfo, /proc/sys/kernel/pid_max, /etc/os-release, DriveInfo and Environment. The tests
 * expect the root filesystem to appear as drive "C:" and the other ready fixed drives to follow in
 * letter order. One test writes the volume name and restores it in a finally block.
 */
using System;
using System.IO;
using System.Linq;
using PribeVex.Management;
using Xunit;

namespace PribeVex.Tests
{
	public class SystemInfoTests
	{
		private static ulong MemTotalKilobytes()
		{
			// A line such as "MemTotal:   16318104 kB" splits into "MemTotal:", "16318104" and
			// "kB", so index 1 is the size in kilobytes.
			string sLine = File.ReadAllLines("/proc/meminfo").First(l => l.StartsWith("MemTotal:"));
			return ulong.Parse(sLine.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)[1]);
		}

		[Fact]
		public void GetDiskInfoReadsTheRootDrive()
		{
			SystemInfo info = new SystemInfo();
			DriveInfo root = new DriveInfo("/");
			// Both the bare letter and the letter with a colon must give the same disk.
			foreach (string sLetter in new[] { "C", "C:" })
			{
				LogicalDisk disk = info.GetDiskInfo(sLetter);
				Assert.Equal("C:", disk.DeviceID);
				Assert.Equal("C:", disk.Name);
				Assert.Equal(root.DriveFormat, disk.FileSystem);
				Assert.Equal((ulong)root.TotalSize, disk.Size);
				// Free space can change between the two reads, so a margin of 1 << 28 bytes (256
				// MiB) is allowed on each side.
				Assert.InRange((long)disk.FreeSpace, root.AvailableFreeSpace - (1L << 28), root.AvailableFreeSpace + (1L << 28));
			}
		}

		[Fact]
		public void GetDisksListsEveryFixedDrive()
		{
			LogicalDiskCollection disks = new SystemInfo().GetDisks();
			int iFixed = DriveInfo.GetDrives().Count(d => d.DriveType == DriveType.Fixed && d.IsReady);
			Assert.Equal(iFixed, disks.Count);
			// Letters count up from C, so the third disk (i = 2) must be "E:".
			for (int i = 0; i < disks.Count; i++)
				Assert.Equal((char)('C' + i) + ":", disks[i].DeviceID);
		}

		[Fact]
		public void ComputerBootAndOperatingSystemComeFromThisMachine()
		{
			SystemInfo info = new SystemInfo();
			ComputerSystem computer = info.GetComputerInfo();
			Assert.Equal((uint)Environment.ProcessorCount, computer.NumberOfProcessors);
			// TotalPhysicalMemory is in bytes, while MemTotal is in kilobytes, hence the factor of
			// 1024.
			Assert.Equal(MemTotalKilobytes() * 1024, computer.TotalPhysicalMemory);
			Assert.Equal(enDomainRole.StandaloneWorkstation, computer.DomainRole);
			Assert.EndsWith("\\" + Environment.UserName, computer.UserName);

			BootConfiguration boot = info.GetBootConfiguration();
			Assert.Equal(Path.GetTempPath(), boot.TempDirectory);
			Assert.Equal("BootConfiguration", boot.Name);
			LogicalDiskCollection disks = info.GetDisks();
			// LastDrive must match the DeviceID of the last disk in the list.
			Assert.Equal(disks[disks.Count - 1].DeviceID, boot.LastDrive);

			OperatingSystemCollection systems = info.GetSystemInfo();
			Assert.Single(systems);
			PribeVex.Management.OperatingSystem os = systems[0];
			Assert.Equal(MemTotalKilobytes(), os.TotalVisibleMemorySize);
			Assert.Equal(enOsType.LINUX, os.OSType);
			Assert.Equal(Environment.MachineName, os.CSName);
			Assert.Equal(uint.Parse(File.ReadAllText("/proc/sys/kernel/pid_max").Trim()), os.MaxNumberOfProcesses);
			// The offset is in minutes, so UTC+2 gives 120.
			Assert.Equal((int)TimeZoneInfo.Local.GetUtcOffset(DateTime.Now).TotalMinutes, os.CurrentTimeZone);
			Assert.True(os.NumberOfProcesses > 0);
			// Substring(12) drops "PRETTY_NAME=", which is 12 characters long, and Trim removes
			// the surrounding quotes.
			Assert.StartsWith(File.ReadAllLines("/etc/os-release").First(l => l.StartsWith("PRETTY_NAME=")).Substring(12).Trim('"'), os.Name);
		}

		[Fact]
		public void VolumeNameIsKeptAndReadBack()
		{
			SystemInfo info = new SystemInfo();
			LogicalDisk disk = info.GetDiskInfo("C");
			string sOriginal = disk.VolumeName;
			try
			{
				disk.VolumeName = "PribeVex test";
				Assert.Equal("PribeVex test", disk.VolumeName);
				Assert.Equal("PribeVex test", info.GetDiskInfo("C").VolumeName);
			}
			finally
			{
				// Restoring in finally keeps the original name even when an assert above fails.
				disk.VolumeName = sOriginal;
			}
			// A fresh read, using the letter with a colon, shows that the restore really reached
			// the disk.
			Assert.Equal(sOriginal, info.GetDiskInfo("C:").VolumeName);
		}

		[Fact]
		public void AMissingDriveLetterThrows()
		{
			// Assert.Throws requires exactly System.Exception, so a derived exception type would
			// fail this test.
			Assert.Throws<Exception>(() => new SystemInfo().GetDiskInfo("Q"));
		}
	}
}
