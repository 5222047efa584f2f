/*
 * Runs a time-limited trial check for the RSS component. When CKV is absent, CheckLic first stores
 * the current time as DateTime ticks, in string form, in the CKV value under
 * HKLM\Software\PribeVex\RSS. Each call then measures the whole days elapsed since that stored
 * moment and throws once the limit is passed. RSSDocument's constructor calls CheckLic, so every
 * new document runs the check. Creating the value needs write access to HKEY_LOCAL_MACHINE.
 */
using System;

namespace PribeVex.Net.RSS
{
  internal class Lic
  {
    private static string sLicComponent = "RSS";
    private static int iLicExpiredDays = 15;


    public static void CheckLic()
    {
      if (!IsComponentInRegistry(sLicComponent)) CreateComponentInRegistry(sLicComponent);

      DateTime dtInstalled = new DateTime(GetComponentLicValue(sLicComponent));
      // Ticks are 100 ns units, so dividing by 10,000,000 gives seconds, and dividing by 60, 60
      // and 24 gives whole days, truncated. Example: 15 days 23 hours after the stored time gives
      // 15, which is not more than 15, so the exception first comes at 16 full days.
      if (((DateTime.Now.Ticks - dtInstalled.Ticks) / 10000000 / 60 / 60 / 24) > iLicExpiredDays) throw new Exception("Your license for " + sLicComponent + " component expired. Please contact PribeVex and buy non trial version.");
    }


    static bool  IsComponentInRegistry(string sName)
    {
      Microsoft.Win32.RegistryKey rKey;
      rKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software");
      if(rKey == null) return false;
      rKey = rKey.OpenSubKey("PribeVex");
      if(rKey == null) return false;
      rKey = rKey.OpenSubKey(sName);
      if(rKey == null) return false;
      if(rKey.GetValue("CKV") == null) return false;
      return true;
    }

    static void CreateComponentInRegistry(string sName)
    {
      Microsoft.Win32.RegistryKey rKey;
      rKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software", true).OpenSubKey("PribeVex", true);
      if(rKey == null)
      {
        rKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software", true);
        rKey = rKey.CreateSubKey("PribeVex");
      }
      rKey = rKey.OpenSubKey(sName, true);
      if(rKey == null)
      {
        rKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software", true).OpenSubKey("PribeVex", true);
        rKey = rKey.CreateSubKey(sName);
      }
      rKey.SetValue("CKV", DateTime.Now.Ticks.ToString());
    }

    static long GetComponentLicValue(string sName)
    {
      Microsoft.Win32.RegistryKey rKey;
      rKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software").OpenSubKey("PribeVex").OpenSubKey(sName);
      return Int64.Parse((string)rKey.GetValue("CKV"));
    }
  }
}
