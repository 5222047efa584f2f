using System;
using Microsoft.Win32;

namespace PribeVex.Net.Atom
{
	/// <summary>
	/// License class
	/// </summary>
	class Lic
	{
		// Component name to be in License
		static string	sLicComponent = "Atom";
		// Global expired trial period
		static int		iLicExpiredDays = 15;

		/// <summary>
		/// Check component license
		/// </summary>
		public static void CheckLic()
		{
			// Checking for component license
			if(!IsComponentInRegistry(sLicComponent))
			{
				// The first use on a machine records the current time as the start of the trial.
				// This needs write access to HKEY_LOCAL_MACHINE.
				CreateComponentInRegistry(sLicComponent);
			}
			// Calculate time expiration for trial license
			DateTime dtStart	= new DateTime(GetComponentLicValue(sLicComponent));
			// if we passed trial period throw an exception
			if(((DateTime.Now.Ticks - dtStart.Ticks)/10000000/60/60/24) > iLicExpiredDays)
				throw(new Exception("Your license for " + sLicComponent + 
									" component expired. Please contact PribeVex and buy non trial version."));
		}	

		/// <summary>
		/// Check if current component in registry
		/// </summary>
		private static bool IsComponentInRegistry(string sName)
		{
			RegistryKey rk3u;

			rk3u = Registry.LocalMachine.OpenSubKey("Software").OpenSubKey("PribeVex");
			// Looking for key 'PribeVex'
			if(rk3u == null)
			{
				return false;
			}
			// Looking for access for client
			rk3u = rk3u.OpenSubKey(sName);
			if(rk3u == null)
			{
				return false;
			}
			// Looking for key existence
			if(rk3u.GetValue("CKV") == null)
			{
				return false;
			}

			return true;
		}
		
		/// <summary>
		/// Create CK in registry
		/// </summary>
		private static void CreateComponentInRegistry(string sName)
		{
			RegistryKey		rk3u;

			// Subkeys are opened writable because SetValue needs write access.
			rk3u		= Registry.LocalMachine.OpenSubKey("Software", true).OpenSubKey("PribeVex", true);

			if(rk3u == null)
			{
				rk3u = Registry.LocalMachine.OpenSubKey("Software", true);
				rk3u = rk3u.CreateSubKey("PribeVex");
			}

			rk3u = rk3u.OpenSubKey(sName, true);
			if(rk3u == null)
			{
				rk3u = Registry.LocalMachine.OpenSubKey("Software", true).OpenSubKey("PribeVex", true);
				rk3u = rk3u.CreateSubKey(sName);
			}
			// Update key
			rk3u.SetValue("CKV", DateTime.Now.Ticks.ToString());
		}

		/// <summary>
		/// Returns component license value
		/// </summary>
		private static long GetComponentLicValue(string sName)
		{
			RegistryKey rk3u;

			// This assumes the key chain exists, which CheckLic ensures by creating it first when
			// it is missing.
			rk3u = Registry.LocalMachine.OpenSubKey("Software").OpenSubKey("PribeVex").OpenSubKey(sName);

			return (long.Parse((string)rk3u.GetValue("CKV")));

		}
	}
}
