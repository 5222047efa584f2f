/*
 * Dispatches a command-line verb to the PribeVex libraries and prints what they return: a card
 * number's vendor and validity, the logical disks, the computer, operating system and boot
 * details, or a feed's title with its item or outline titles. Main picks the branch from the first
 * argument and the argument count. It maps the outcome to an exit code: 0 on success, 2 for a
 * usage error, and 1 when any call throws, printing only the exception message. A feed loads from
 * a URL or a file and is saved back out when an output file is given.
 */
using System;
using PribeVex.ECommerce;
using PribeVex.Management;
using PribeVex.Net.Atom;
using PribeVex.Net.RSS;

namespace PribeVex.Example
{
	/// <summary>
	/// Calls the libraries from the command line:
	/// card NUMBER | disks | system | rss|atom|opml FILE-OR-URL [OUTFILE]
	/// </summary>
	class Program
	{
		static int Main(string[] args)
		{
			try
			{
				string sCommand = args.Length > 0 ? args[0] : "";
				// card takes exactly one number argument, so a number written with spaces must be
				// quoted; unquoted, "4111 1111" makes three arguments and falls through to the
				// usage message.
				if (sCommand == "card" && args.Length == 2)
				{
					CCValidator validator = new CCValidator();
					validator.CCNumber = args[1];
					Console.WriteLine(validator.Vendor + ", " + (validator.IsCCValid() ? "valid" : "not valid"));
				}
				else if (sCommand == "disks")
				{
					foreach (LogicalDisk disk in new SystemInfo().GetDisks())
						Console.WriteLine("{0} {1} size {2} free {3}", disk.DeviceID, disk.FileSystem, disk.Size, disk.FreeSpace);
				}
				else if (sCommand == "system")
					PrintSystem(new SystemInfo());
				else if ((sCommand == "rss" || sCommand == "atom" || sCommand == "opml") && (args.Length == 2 || args.Length == 3))
					PrintFeed(sCommand, args[1], args.Length == 3 ? args[2] : null);
				else
				{
					Console.Error.WriteLine("usage: PribeVex.Example.exe card NUMBER | disks | system | rss|atom|opml FILE-OR-URL [OUTFILE]");
					return 2;
				}
				return 0;
			}
			catch (Exception e)
			{
				Console.Error.WriteLine(e.Message);
				return 1;
			}
		}

		static void PrintSystem(SystemInfo info)
		{
			ComputerSystem computer = info.GetComputerInfo();
			Console.WriteLine("Computer: {0} {1}, {2} processors, {3} bytes of memory, domain {4}, user {5}", computer.Manufacturer,
				computer.Model, computer.NumberOfProcessors, computer.TotalPhysicalMemory, computer.Domain, computer.UserName);
			foreach (PribeVex.Management.OperatingSystem os in info.GetSystemInfo())
				Console.WriteLine("Operating system: {0} ({1}), version {2}, build {3}, on {4}; {5} of {6} KB memory free, {7} processes",
					os.Caption, os.OSType, os.Version, os.BuildNumber, os.CSName, os.FreePhysicalMemory, os.TotalVisibleMemorySize, os.NumberOfProcesses);
			BootConfiguration boot = info.GetBootConfiguration();
			Console.WriteLine("Boot configuration: {0}, boot directory {1}, temp directory {2}, last drive {3}", boot.Caption,
				boot.BootDirectory, boot.TempDirectory, boot.LastDrive);
		}

		static void PrintFeed(string sKind, string sSource, string sOutFile)
		{
			bool bUrl = sSource.StartsWith("http://") || sSource.StartsWith("https://");
			if (sKind == "rss")
			{
				RSSDocument rss = new RSSDocument();
				if (bUrl) rss.Load(sSource); else rss.LoadFile(sSource);
				Console.WriteLine(rss.Channel.Title);
				foreach (RSSItem item in rss.Channel.Items)
					Console.WriteLine("  " + item.Title);
				if (sOutFile != null) rss.SaveRSS(sOutFile);
			}
			else if (sKind == "atom")
			{
				Feed feed = new Feed();
				if (bUrl) feed.Load(sSource); else feed.LoadFile(sSource);
				Console.WriteLine(feed.Title);
				foreach (Entry entry in feed.Entries)
					Console.WriteLine("  " + entry.Title);
				if (sOutFile != null) feed.SaveAtom(sOutFile);
			}
			else
			{
				OPMLDocument opml = new OPMLDocument();
				if (bUrl) opml.Load(sSource); else opml.LoadFile(sSource);
				Console.WriteLine(opml.Head.Title);
				PrintOutlines(opml.Body, "  ");
				if (sOutFile != null) opml.SaveOPML(sOutFile);
			}
		}

		static void PrintOutlines(OPMLOutlineCollection outlines, string sIndent)
		{
			foreach (OPMLOutline outline in outlines)
			{
				// An outline with an empty Title shows its Text instead. Each level of nesting
				// adds two spaces, so a feed inside a top-level folder prints with four leading
				// spaces.
				Console.WriteLine(sIndent + (outline.Title != "" ? outline.Title : outline.Text));
				PrintOutlines(outline.NestedOutlines, sIndent + "  ");
			}
		}
	}
}
