/*
 * Wraps WMI queries for boot configuration, computer system, logical disks and operating system in
 * plain classes. Their constructors set fields to an empty string, zero or false, and their
 * GetInfo methods then copy live WMI property values into those fields. Callers create an object,
 * call GetInfo once and then read the get-only properties. Before GetInfo the properties show the
 * defaults, and the few fields a constructor skips stay null. LogicalDisk is the only class that
 * writes back, through its VolumeName setter. The two collection classes are typed lists over
 * CollectionBase that refuse anything but their own element type.
 */
using System;
using System.Management;


namespace PribeVex.Management
{
	/// <summary>
	/// Summary description for BootConfiguration.
	/// </summary>
	public class BootConfiguration
	{
		/// <summary>
		/// With these defaults every property returns an empty string, not null, until GetInfo
		/// runs.
		/// </summary>
		public BootConfiguration()
		{
			m_BootDirectory = "";
			m_Caption = "";
			m_ConfigurationPath = "";
			m_Description = "";
			m_LastDrive = "";
			m_Name = "";
			m_ScratchDirectory = "";
			m_TempDirectory = "";
		}

		private string m_BootDirectory;
		private string m_Caption;
		private string m_ConfigurationPath;
		private string m_Description;
		private string m_LastDrive;
		private string m_Name;
		private string m_ScratchDirectory;
		private string m_TempDirectory;

		public string BootDirectory{get{return m_BootDirectory;}}
		public string Caption{get{return m_Caption;}}
		public string ConfigurationPath{get{return m_ConfigurationPath;}}
		public string Description{get{return m_Description;}}
		public string LastDrive{get{return m_LastDrive;}}
		public string Name{get{return m_Name;}}
		public string ScratchDirectory{get{return m_ScratchDirectory;}}
		public string TempDirectory{get{return m_TempDirectory;}}

		/// <summary>
		/// Enumerates all Win32_BootConfiguration instances, and each one overwrites all eight
		/// fields. With several instances the last one wins, and with none the empty defaults stay.
		/// A null WMI value is stored as null, since casting null to string does not throw.
		/// </summary>
		public void GetInfo()
		{
			ManagementClass mc = new ManagementClass("Win32_BootConfiguration");
			ManagementObjectCollection moc = mc.GetInstances();

			foreach(ManagementObject mo in moc) 
			{
				// Get reads the instance's properties from WMI before they are copied below.
				mo.Get();
				m_BootDirectory = (string)mo["BootDirectory"];
				m_Caption = (string)mo["Caption"];
				m_ConfigurationPath = (string)mo["ConfigurationPath"];
				m_Description = (string)mo["Description"];
				m_LastDrive = (string)mo["LastDrive"];
				m_Name = (string)mo["Name"];
				m_ScratchDirectory = (string)mo["ScratchDirectory"];
				m_TempDirectory = (string)mo["TempDirectory"];
				// Each instance is disposed as soon as it is copied, and the collection and class
				// are disposed after the loop.
				mo.Dispose();
			}
			moc.Dispose();
			mc.Dispose();
		}
	}


	/// <summary>
	/// Computer System Class. It's the member of Real-time info collection
	/// </summary>
	public class ComputerSystem
	{
		/// <summary>
		/// PrimaryOwnerContact, PrimaryOwnerName, SystemType, TotalPhysicalMemory and UserName are
		/// not set here, so those strings stay null and the memory stays 0 until GetInfo.
		/// </summary>
		public ComputerSystem()
		{
			m_Model = "";
			m_Domain = "";
			m_DomainRole = 0;
			m_InfraredSupported = false;
			m_Manufacturer = "";
			m_NumberOfProcessors = 0;
		}

		private string m_Model;
		public string Model{get{return m_Model;}}
		private string m_Domain;
		public string Domain{get{return m_Domain;}}
		/// <summary>
		/// Kept as the raw WMI number, and DomainRole casts it on each read; for example, 3 gives
		/// MemberServer.
		/// </summary>
		private uint m_DomainRole;
		public enDomainRole DomainRole{get{return ((enDomainRole)m_DomainRole);}}
		private bool m_InfraredSupported;
		public bool InfraredSupported{get{return m_InfraredSupported;}}
		private string m_Manufacturer;
		public string Manufacturer{get{return m_Manufacturer;}}
		private uint m_NumberOfProcessors;
		public uint NumberOfProcessors{get{return m_NumberOfProcessors;}}
		private string m_PrimaryOwnerContact;
		public string PrimaryOwnerContact{get{return m_PrimaryOwnerContact;}}
		private string m_PrimaryOwnerName;
		public string PrimaryOwnerName{get{return m_PrimaryOwnerName;}}
		private string m_SystemType;
		public string SystemType{get{return m_SystemType;}}
		private ulong m_TotalPhysicalMemory;
		public ulong TotalPhysicalMemory{get{return m_TotalPhysicalMemory;}}
		private string m_UserName;
		public string UserName{get{return m_UserName;}}

		/// <summary>
		/// Binds directly to the local computer's instance by its key, Name, set to
		/// Environment.MachineName, instead of enumerating. Numeric and boolean values are unboxed
		/// to exact types, so each must come back non-null and of the WMI type named in its cast,
		/// or the cast throws.
		/// </summary>
		public void GetInfo()
		{
			ManagementObject mo = new ManagementObject("Win32_ComputerSystem.Name='" + Environment.MachineName + "'");
			mo.Get();
			m_Model = (string)mo["Model"];
			m_Domain = (string)mo["Domain"];
			// WMI returns this as a 16-bit value, which is unboxed as ushort and then widened to
			// the uint field.
			m_DomainRole = (ushort)mo["DomainRole"];
			m_InfraredSupported = (bool)mo["InfraredSupported"];
			m_Manufacturer = (string)mo["Manufacturer"];
			m_NumberOfProcessors = (uint)mo["NumberOfProcessors"];
			m_PrimaryOwnerContact = (string)mo["PrimaryOwnerContact"];
			m_PrimaryOwnerName = (string)mo["PrimaryOwnerName"];
			m_SystemType = (string)mo["SystemType"];
			// The count is in bytes, so 8 GB reads as 8589934592.
			m_TotalPhysicalMemory = (ulong)mo["TotalPhysicalMemory"];
			m_UserName = (string)mo["UserName"];
			mo.Dispose();
		}
	}

	/// <summary>
	/// LogicalDisk Class. Split by the disk letters(A:, B:, C, etc..)
	/// </summary>
	public class LogicalDisk
	{
		/// <summary>
		/// m_Name is not set, so Name stays null until GetInfo finds a Name value.
		/// </summary>
		public LogicalDisk()
		{
			m_Size = 0;
			m_FreeSpace = 0;
			m_Caption = "";
			m_Description = "";
			m_FileSystem = "";
			m_DeviceID = "";
			m_ProviderName = "";
			m_VolumeName = "";
			m_VolumeSerialNumber = "";
		}

		private ulong m_FreeSpace;
		private ulong m_Size;
		public ulong FreeSpace{get{return m_FreeSpace;}}
		public ulong Size{get{return m_Size;}}
		private string m_Caption;
		private string m_Description;
		private string m_FileSystem;
		private string m_DeviceID;
		private string m_Name;
		private string m_ProviderName;
		private string m_VolumeName;
		private string m_VolumeSerialNumber;

		public string Caption{get{return m_Caption;}}
		public string Description{get{return m_Description;}}
		public string FileSystem{get{return m_FileSystem;}}
		public string DeviceID{get{return m_DeviceID;}}
		public string Name{get{return m_Name;}}
		public string ProviderName{get{return m_ProviderName;}}
		public string VolumeName{get{return m_VolumeName;}

			// Writes the new label to the drive through WMI before touching the cache. The
			// instance is fetched by DeviceID, changed, and saved with Put, and m_VolumeName
			// changes only if Put returns, so a failed write leaves the old label. DeviceID must
			// already hold the drive, e.g. "C:", which means GetInfo has run.
			set
			{
	
				ManagementObject mo = new ManagementObject("win32_logicaldisk.deviceid='" + DeviceID + "'",null); 
				try
				{
					mo.Get();
					mo.SetPropertyValue("VolumeName",value);
					mo.Put();
					m_VolumeName = value;
				}
				finally
				{
					// Released in finally, so the WMI object is freed even when Get or Put throws.
					mo.Dispose();
				}
			}
		}
		public string VolumeSerialNumber{get{return m_VolumeSerialNumber;}}

		/// <summary>
		/// Expects a device id with a colon, e.g. "C:", as GetDiskInfo and GetDisks pass it. Each
		/// property is checked for null before it is read, so a value WMI leaves empty keeps its
		/// constructor default: 0 for sizes, "" for most strings, and null for Name.
		/// </summary>
		public void GetInfo(string sDriveLetter)
		{
			ManagementObject mo = new ManagementObject("win32_logicaldisk.deviceid='" + sDriveLetter + "'",null); 

			mo.Get();
			if (mo["FreeSpace"] != null)
				m_FreeSpace = (ulong)mo["FreeSpace"];
			if (mo["Size"] != null)
				m_Size = (ulong)mo["Size"];
			if (mo["Caption"] != null)
				m_Caption = (string)mo["Caption"];
			if (mo["Description"] != null)
				m_Description = (string)mo["Description"];
			if (mo["DeviceID"] != null)
				m_DeviceID = (string)mo["DeviceID"];
			if (mo["FileSystem"] != null)
				m_FileSystem = (string)mo["FileSystem"];
			if (mo["Name"] != null)
				m_Name = (string)mo["Name"];
			if (mo["ProviderName"] != null)
				m_ProviderName = (string)mo["ProviderName"];
			if (mo["VolumeName"] != null)
				m_VolumeName = (string)mo["VolumeName"];
			if (mo["VolumeSerialNumber"] != null)
				m_VolumeSerialNumber = (string)mo["VolumeSerialNumber"];
			mo.Dispose();
		}

	}

	/// <summary>
	/// Collection of LogicalDisk(.)
	/// </summary>
	public class LogicalDiskCollection: System.Collections.CollectionBase 
	{ 
		public LogicalDisk this[int index]
		{ 
			get{ return((LogicalDisk)List[index]);} 
			set{List[index] = value;} 
		} 
		public int Add(LogicalDisk value) 
		{ 
			return(List.Add(value)); 
		} 
	
		public int IndexOf(LogicalDisk value) 
		{ 
			return(List.IndexOf(value)); 
		} 
	
		public void Insert(int index, LogicalDisk value) 
		{ 
			List.Insert(index, value); 
		} 

		public void Remove(LogicalDisk value) 
		{ 
			List.Remove(value); 
		} 

		public bool Contains(LogicalDisk value) 
		{ 
			// If value is not of type LogicalDisk, this will return false. 
			return(List.Contains(value)); 
		} 

		/// <summary>
		/// CollectionBase calls this before each insert, set and remove. The exact-type test also
		/// refuses subclasses of LogicalDisk, and a null value throws at GetType instead of being
		/// stored.
		/// </summary>
		protected override void OnValidate(Object value) 
		{ 
			if (value.GetType() != Type.GetType("PribeVex.Management.LogicalDisk")) 
				throw new ArgumentException("value must be of type LogicalDisk."); 
		} 

	} 

	/// <summary>
	/// OperationSystem Class.
	/// </summary>
	public class OperatingSystem
	{
		/// <summary>
		/// Every field but m_OS gets an empty, zero, false or Unknown value, so each property is
		/// readable before GetInfo.
		/// </summary>
		public OperatingSystem()
		{
			m_OS = null;
			m_BootDevice = "";
			m_BuildNumber = "";
			m_BuildType = "";
			m_Caption = "";
			m_CodeSet = "";
			m_CountryCode = "";
			m_CSDVersion = "";
			m_CSName = "";
			m_CurrentTimeZone = 0;

			m_Debug = false;
			m_FreePhysicalMemory = 0;
			m_FreeSpaceInPagingFiles = 0;
			m_FreeVirtualMemory = 0;
			m_SerialNumber = "";

			m_Locale = "";
			m_Manufacturer = "";
			m_MaxNumberOfProcesses = 0;
			m_MaxProcessMemorySize = 0;
			m_Name = "";
			m_NumberOfProcesses = 0;
			m_NumberOfUsers = 0;
			m_Organization = "";
			m_OSType = enOsType.Unknown;
			m_Primary = false;

			m_RegisteredUser = "";
			m_SizeStoredInPagingFiles = 0;
			m_SystemDevice = "";
			m_SystemDirectory = "";
			m_TotalVirtualMemorySize = 0;
			m_TotalVisibleMemorySize = 0;
			m_Version = "";
			m_WindowsDirectory = "";
		}

		/// <summary>
		/// Holds the WMI object passed to GetInfo, which disposes it at the end of that call.
		/// </summary>
		private ManagementObject  m_OS;


		private string m_BootDevice;
		private string m_BuildNumber;
		private string m_BuildType;
		private string m_Caption;
		private string m_CodeSet;
		private string m_CountryCode;
		private string m_CSDVersion;
		private string m_CSName;
		/// <summary>
		/// Minutes of offset from UTC as WMI reports it, e.g. -300 for five hours behind.
		/// </summary>
		private int m_CurrentTimeZone;
		private bool m_Debug;
		private ulong m_FreePhysicalMemory;
		private ulong m_FreeSpaceInPagingFiles;
		private ulong m_FreeVirtualMemory;
		private string m_SerialNumber;
		private string m_Locale;
		private string m_Manufacturer; 
		private uint m_MaxNumberOfProcesses;
		private ulong m_MaxProcessMemorySize;
		private string m_Name;
		private uint m_NumberOfProcesses;
		private uint m_NumberOfUsers;
		private string m_Organization;
		private enOsType m_OSType;
		private bool m_Primary;
		private string m_RegisteredUser;
		private ulong m_SizeStoredInPagingFiles;
		private string m_SystemDevice;
		private string m_SystemDirectory;
		private ulong m_TotalVirtualMemorySize;
		private ulong m_TotalVisibleMemorySize;
		private string m_Version;
		private string m_WindowsDirectory;


		public bool Primary{get{return m_Primary;}}
		public string RegisteredUser{get{return m_RegisteredUser;}}
		public ulong SizeStoredInPagingFiles{get{return m_SizeStoredInPagingFiles;}}
		public string SystemDevice{get{return m_SystemDevice;}}
		public string SystemDirectory{get{return m_SystemDirectory;}}
		public ulong TotalVirtualMemorySize{get{return m_TotalVirtualMemorySize;}}
		public ulong TotalVisibleMemorySize{get{return m_TotalVisibleMemorySize;}}
		public string Version{get{return m_Version;}}
		public string WindowsDirectory{get{return m_WindowsDirectory;}}
		public enOsType OSType{get{return m_OSType;}}

		public uint MaxNumberOfProcesses{get{return m_MaxNumberOfProcesses;}}
		public ulong MaxProcessMemorySize{get{return m_MaxProcessMemorySize;}}
		public string Name{get{return m_Name;} }
		public uint NumberOfProcesses{get{return m_NumberOfProcesses;}}
		public uint NumberOfUsers{get{return m_NumberOfUsers;} }
		public string Organization{get{return m_Organization;}}

		public string SerialNumber{get{return m_SerialNumber;}}
		public string Locale{get{return m_Locale;}}
		public string Manufacturer{get{return m_Manufacturer;}} 
		public ulong FreePhysicalMemory{get{return m_FreePhysicalMemory;}}
		public ulong FreeSpaceInPagingFiles{get{return m_FreeSpaceInPagingFiles;}}
		public ulong FreeVirtualMemory{get{return m_FreeVirtualMemory;}}
		
		public string CSName{get{return m_CSName;}}
		public int CurrentTimeZone{get{return m_CurrentTimeZone;}}
		public bool Debug{get{return m_Debug;}}

		public string  BootDevice  {get{return m_BootDevice;}}	
		public string  BuildNumber {get{return m_BuildNumber;}}
		public string  BuildType {get{return m_BuildType;}}
		public string  CodeSet {get{return m_CodeSet;}}	
		public string  Caption {get{return m_Caption;}}
		public string  CountryCode {get{return m_CountryCode;}}
		public string  CSDVersion {get{return m_CSDVersion;}}

		/// <summary>
		/// Takes ownership of moSystem: it is refreshed with Get, copied field by field, and
		/// disposed at the end, so the caller must not use it afterwards. Only CSDVersion is
		/// checked for null. Each value-type read is an unboxing cast that needs a non-null value
		/// of exactly that WMI type.
		/// </summary>
		public void GetInfo(ManagementObject moSystem)
		{
			m_OS = moSystem;
			moSystem.Get();
			m_BootDevice = (string)moSystem["BootDevice"];
			m_BuildNumber = (string)moSystem["BuildNumber"];
			m_BuildType = (string)moSystem["BuildType"];
			m_Caption = (string)moSystem["Caption"];
			m_CodeSet = (string)moSystem["CodeSet"];
			m_CountryCode = (string)moSystem["CountryCode"];
			
			// Left as "" when WMI reports no CSDVersion value.
			if (moSystem["CSDVersion"]!= null)
				m_CSDVersion = (string)moSystem["CSDVersion"];

			m_CSName = (string)moSystem["CSName"];
			m_Debug = (bool)moSystem["Debug"];
			// Unboxed as a 16-bit short, then widened to int.
			m_CurrentTimeZone = (short)moSystem["CurrentTimeZone"];
			m_FreeVirtualMemory = (ulong)moSystem["FreeVirtualMemory"];
			m_FreeSpaceInPagingFiles = (ulong)moSystem["FreeSpaceInPagingFiles"];
			m_FreePhysicalMemory = (ulong)moSystem["FreePhysicalMemory"];

			m_SerialNumber = (string)moSystem["SerialNumber"];
			m_Locale = (string)moSystem["Locale"];
			m_Manufacturer = (string)moSystem["Manufacturer"];
			m_MaxNumberOfProcesses = (uint)moSystem["MaxNumberOfProcesses"];
			m_MaxProcessMemorySize = (ulong)moSystem["MaxProcessMemorySize"];
			m_Name = (string)moSystem["Name"];
			m_NumberOfProcesses = (uint)moSystem["NumberOfProcesses"];
			m_NumberOfUsers = (uint)moSystem["NumberOfUsers"];
			m_Organization = (string)moSystem["Organization"];
			// The 16-bit WMI code is unboxed, then cast to enOsType; for example, 18 gives WINNT,
			// and a code outside the enum keeps its number.
			m_OSType = (enOsType)((ushort)moSystem["OSType"]);
			m_Primary= (bool)moSystem["Primary"];
			
			m_RegisteredUser = (string)moSystem["RegisteredUser"];
			m_SizeStoredInPagingFiles = (ulong)moSystem["SizeStoredInPagingFiles"];
			m_SystemDevice = (string)moSystem["SystemDevice"];
			m_SystemDirectory = (string)moSystem["SystemDirectory"];
			m_TotalVirtualMemorySize = (ulong)moSystem["TotalVirtualMemorySize"];
			m_TotalVisibleMemorySize = (ulong)moSystem["TotalVisibleMemorySize"];
			m_Version = (string)moSystem["Version"];
			m_WindowsDirectory = (string)moSystem["WindowsDirectory"];
			
			moSystem.Dispose();
		}	  
	}

	/// <summary>
	/// Collection of Operation System
	/// </summary>
	public class OperatingSystemCollection: System.Collections.CollectionBase 
	{ 
		public OperatingSystem this[int index]
		{ 
			get{ return((OperatingSystem)List[index]);} 
			set{List[index] = value;} 
		} 
		public int Add(OperatingSystem value) 
		{ 
			return(List.Add(value)); 
		} 
	
		public int IndexOf(OperatingSystem value) 
		{ 
			return(List.IndexOf(value)); 
		} 
	
		public void Insert(int index, OperatingSystem value) 
		{ 
			List.Insert(index, value); 
		} 

		public void Remove(OperatingSystem value) 
		{ 
			List.Remove(value); 
		} 

		public bool Contains(OperatingSystem value) 
		{ 
			return(List.Contains(value)); 
		} 

		/// <summary>
		/// Same exact-type check as LogicalDiskCollection: only OperatingSystem instances pass, and
		/// subclasses or null do not.
		/// </summary>
		protected override void OnValidate(Object value) 
		{ 
			if (value.GetType() != Type.GetType("PribeVex.Management.OperatingSystem")) 
				throw new ArgumentException("value must be of type OperatingSystem."); 
		} 

	} 
}
