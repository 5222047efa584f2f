/*
 * Enforces a trial period. The first check stores the current time as ticks in a registry value
 * under the local machine's software key. Each later check throws once more than fifteen whole
 * days have passed since that stored time.
 */
using System;
using System.Security;
using Microsoft.Win32;


namespace PribeVex.ECommerce
{
	/// <summary>
	/// Checking license key from registry
	/// </summary>
	internal class Lic
	{
    
    private static string sLicComponent = "CCValidator";
    private static int	iLicExpiredDays = 15;

		public static void CheckLic()
		{
      if(!IsComponentInRegistry(sLicComponent))
        CreateComponentInRegistry(sLicComponent);

      DateTime installDate = new DateTime(GetComponentLicValue(sLicComponent ));

      // A tick is 100 ns, so dividing by 10,000,000 gives seconds and then days. Integer division
      // truncates, so the check still passes on day 15 and throws from day 16.
      if((DateTime.Now.Ticks - installDate.Ticks)/10000000/60/60/24 >iLicExpiredDays)
        throw new Exception("Your license for "+sLicComponent+" component expired. Please contact PribeVex and buy non trial version.");

    }
		private static bool IsComponentInRegistry(string sName)
		{
			RegistryKey r = Registry.LocalMachine.OpenSubKey("Software").OpenSubKey("PribeVex");

      if(r == null)
				return false;

      r = r.OpenSubKey(sName);

      if(r == null)
        return false;
        
			if(r.GetValue("CKV") == null)
				return false;
			
			return true;
		}
    private static void CreateComponentInRegistry(string sName)
    {
			RegistryKey r = Registry.LocalMachine.OpenSubKey("Software", true).OpenSubKey("PribeVex", true);

      if(r == null)
      {
        r = Registry.LocalMachine.OpenSubKey("Software", true);
        r = r.CreateSubKey("PribeVex");
      }

      // If the component subkey is missing, r is now null, so the vendor key is opened again to
      // create the subkey.
      r = r.OpenSubKey(sName, true);
      if(r == null)
      {
			  r = Registry.LocalMachine.OpenSubKey("Software", true).OpenSubKey("PribeVex", true);
			  r = r.CreateSubKey(sName);
      }

			r.SetValue("CKV", DateTime.Now.Ticks.ToString());

    }
    private static Int64 GetComponentLicValue(string sName)
    {
			RegistryKey r = Registry.LocalMachine.OpenSubKey("Software").OpenSubKey("PribeVex").OpenSubKey(sName);
      
      return Int64.Parse((string)r.GetValue("CKV"));
    }

	}
}
