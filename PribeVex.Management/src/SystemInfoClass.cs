/*
 * Gives one entry object for reading local hardware and OS details through WMI, gated by a trial
 * check kept in the registry. Constructing SystemInfo runs the check, which records the first-use
 * time on first run and throws once more than 15 whole days have passed. Each Get method then
 * builds a fresh info object, calls its GetInfo and returns it.
 */
using System;
using System.Management;
using System.Security.Principal;
using System.Security.Cryptography;

namespace PribeVex.Management
{
	/// <summary>
	/// Summary description for SystemInfo.
	/// </summary>
	public class SystemInfo
	{
		/// <summary>
		/// System Information Class
		/// </summary>
		/// 
		public SystemInfo()
		{
			// Throws here once the trial period is over, so no SystemInfo can be created after
			// that.
			Lic.CheckLic();
		}

		/// <summary>
		/// Get One Disk Information.
		/// </summary>
		/// <param name="sDriveLetter">Disk letter e.g "C","E","I"</param>
		/// <returns>A class of LogicalDisk</returns>
		public LogicalDisk GetDiskInfo(string sDriveLetter)
		{
			// Adds the colon unless one follows at least one character: "C" becomes "C:", "C:"
			// stays as it is, and a leading colon gets a second.
			if (sDriveLetter.IndexOf(":")<1)
				sDriveLetter += ":";

			LogicalDisk info = new LogicalDisk();
			info.GetInfo(sDriveLetter);
			return info;
		}

		/// <summary>
		///  Get All Disks Collection
		/// </summary>
		/// <returns>A Collection of LogicalDisk</returns>
		public LogicalDiskCollection GetDisks()
		{
			ManagementClass mcDisk = new ManagementClass("Win32_LogicalDisk");
			LogicalDiskCollection clDisks = new LogicalDiskCollection();
			LogicalDisk clDisk;

			// Only DeviceID is read from each instance, and LogicalDisk.GetInfo then fetches that
			// disk again by key.
			foreach(ManagementObject mo in mcDisk.GetInstances()) 
			{
				clDisk = new LogicalDisk() ;
				clDisk.GetInfo((string)mo["DeviceID"]);
				clDisks.Add(clDisk);
			}
			return clDisks;
		}

		/// <summary>
		/// Get Computer Info
		/// </summary>
		/// <returns>A class of ComputerSystem</returns>
		public ComputerSystem GetComputerInfo()
		{
			ComputerSystem info = new ComputerSystem();
			info.GetInfo();
			return info;
		}

		/// <summary>
		/// Get BootConfiguration
		/// </summary>
		/// <returns></returns>
		public BootConfiguration GetBootConfiguration()
		{
			BootConfiguration info = new BootConfiguration();
			info.GetInfo();
			return info;
		}

		/// <summary>
		/// Get Operation System
		/// </summary>
		/// <returns></returns>
		public OperatingSystemCollection GetSystemInfo()
		{
			ManagementClass mcSystem = new ManagementClass("Win32_OperatingSystem");
			// Privileges are turned on for the connection before the instances are enumerated.
			mcSystem.Scope.Options.EnablePrivileges = true;

			OperatingSystemCollection clSystems = new OperatingSystemCollection();
			OperatingSystem clSystem;		
			foreach(ManagementObject mo in mcSystem.GetInstances()) 
			{
				clSystem = new OperatingSystem() ;
				// GetInfo disposes mo, so it is not used after this call.
				clSystem.GetInfo(mo);
				clSystems.Add(clSystem);
			}
			return clSystems;
		}

	}


	/// <summary>
	/// The first-use time is stored as a tick-count string in the value CKV under Software, then a
	/// vendor subkey, then the component name, in the local machine hive.
	/// </summary>
	internal class Lic
	{
		private static string sLicComponent = "System Info";
		private static int    iLicExpiredDays = 15;
    
		public static void CheckLic()
		{
			if (!IsComponentInRegistry(sLicComponent))
				CreateComponentInRegistry(sLicComponent);
			
			DateTime dtGenDate      = new DateTime(GetComponentLicValue(sLicComponent));

			long lLicRemainder = DateTime.Now.Ticks-dtGenDate.Ticks;

			// A tick is 100 ns, so dividing by 10,000,000 gives seconds, and then by 60, 60 and 24
			// gives whole days, truncated. For example, 15.9 days gives 15 and still passes, while
			// 16 days throws.
			long iCurLicDays= lLicRemainder/10000000/60/60/24;
           
			if (iCurLicDays > iLicExpiredDays)
				throw new Exception( "Your license for " + sLicComponent + " component expired. Please contact PribeVex and buy non trial version.");

		}

		/// <summary>
		/// Returns false if either subkey or the CKV value is missing, which makes CheckLic create
		/// them.
		/// </summary>
		private static bool IsComponentInRegistry(string sName)
		{
			Microsoft.Win32.RegistryKey ck = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software");
			ck = ck.OpenSubKey("PribeVex");
			if (ck == null)
				return false;
			ck = ck.OpenSubKey(sName);
			if (ck == null)
				return false;
			if (ck.GetValue("CKV")==null)
				return false;
			else
				return true;

		}

		/// <summary>
		/// Opens or creates each missing level with write access, then stores the current ticks, so
		/// the day count starts from now.
		/// </summary>
		private static void CreateComponentInRegistry(string sName)
		{
			Microsoft.Win32.RegistryKey ck = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software",true);
			ck = ck.OpenSubKey("PribeVex",true);
			if (ck == null)
			{
				ck = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software",true);
				ck = ck.CreateSubKey("PribeVex");
			}
			ck = ck.OpenSubKey(sName,true);
			if (ck == null)
			{
				ck = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software",true);
				ck = ck.OpenSubKey("PribeVex", true);
				ck = ck.CreateSubKey(sName);
			}

			ck.SetValue("CKV", DateTime.Now.Ticks.ToString());

		}

		/// <summary>
		/// Relies on the keys existing, as CheckLic has just ensured; Int64.Parse throws if CKV is
		/// not a number.
		/// </summary>
		private static long GetComponentLicValue(string sName)
		{
			Microsoft.Win32.RegistryKey ck = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software");
			ck = ck.OpenSubKey("PribeVex");
			ck = ck.OpenSubKey(sName);
			
			string strCKeyValue = (string)ck.GetValue("CKV");
			return System.Int64.Parse(strCKeyValue);
		}
	}

}
