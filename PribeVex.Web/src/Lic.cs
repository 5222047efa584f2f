/*
 * Tracks a trial start time in the local machine registry under Software\PribeVex\<component>,
 * value "CKV", stored as DateTime ticks in a string. CheckLic creates that entry on first use,
 * reads it back and throws once too many days have passed.
 */
using System;
using Microsoft.Win32;

namespace PribeVex.Web
{
	/// <summary>Component's trial license class.</summary>
	class Lic
	{
		/// <summary>Component name.</summary>
		private static string sLicComponent = "HeaderManager";
		/// <summary>Trial license days.</summary>
		private static int iLicExpiredDays = 15;
		
		/// <summary>Checks component's registry entry.</summary>
		public static void CheckLic()
		{
			if (!IsComponentInRegistry(sLicComponent))
				CreateComponentInRegistry(sLicComponent);
			
			DateTime dLicStartDate = new DateTime(GetComponentLicValue(sLicComponent));
			// Ticks are 100 ns units, so dividing by 10,000,000 gives seconds, then by 60, 60 and
			// 24 gives whole days; truncation means 15.9 days counts as 15 and still passes.
			if ((((DateTime.Now.Ticks - dLicStartDate.Ticks) / 10000000) / 60) / 60 / 24 > iLicExpiredDays)
				throw new Exception("Your license for " + sLicComponent + " component expired. Please contact PribeVex and buy non trial version.");
		}
		
		/// <summary>Check if component name is in registry.</summary>
		private static bool IsComponentInRegistry(string sName)
		{
			RegistryKey keyPribeVex = Registry.LocalMachine.OpenSubKey("Software").OpenSubKey("PribeVex");
			if (keyPribeVex == null)
				return false;

			keyPribeVex = keyPribeVex.OpenSubKey(sName);
			if (keyPribeVex == null)
				return false;

			// A key without the CKV value counts as absent, so it gets recreated with a fresh
			// start time.
			if (keyPribeVex.GetValue("CKV") == null)
				return false;

			return true;
		}

		/// <summary>Creates component's registry entry.</summary>
		private static void CreateComponentInRegistry(string sName)
		{
			RegistryKey keyPribeVex = Registry.LocalMachine.OpenSubKey("Software", true).OpenSubKey("PribeVex", true);
			if (keyPribeVex == null)
			{
				keyPribeVex = Registry.LocalMachine.OpenSubKey("Software", true);
				// Creates the vendor key when it does not exist yet.
				keyPribeVex = keyPribeVex.CreateSubKey("PribeVex");
			}

			keyPribeVex = keyPribeVex.OpenSubKey(sName, true);
			if (keyPribeVex == null)
			{
				// The component key is missing, so the writable parent is opened again to create
				// it.
				keyPribeVex = Registry.LocalMachine.OpenSubKey("Software", true).OpenSubKey("PribeVex", true);
				keyPribeVex = keyPribeVex.CreateSubKey(sName);
			}
	
			keyPribeVex.SetValue("CKV", DateTime.Now.Ticks.ToString());
		}

		/// <summary>Gets component's registry entry.</summary>
		private static long GetComponentLicValue(string sName)
		{
			RegistryKey keyPribeVex = Registry.LocalMachine.OpenSubKey("Software").OpenSubKey("PribeVex").OpenSubKey(sName);
			// long.Parse throws if CKV does not hold a numeric string.
			return long.Parse((string) keyPribeVex.GetValue("CKV"));
		}
	}
}
