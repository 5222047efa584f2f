namespace PribeVex.Management
{
	/// <summary>
	/// The role of the system in a domain.
	/// </summary>
	public enum enDomainRole
	{
		///<summary>Standalone Workstation.</summary>
		StandaloneWorkstation=0,
		///<summary>Member Workstation.</summary>
		MemberWorkstation=1,
		///<summary>Standalone Server.</summary>
		StandaloneServer=2,
		///<summary>Member Server.</summary>
		MemberServer=3,
		///<summary>Backup Domain Controller.</summary>
		BackupDomainController=4,
		///<summary>Primary Domain Controller.</summary>
		PrimaryDomainController=5
	}


		/// <summary>
		/// Operating system type.
		/// </summary>
		public enum enOsType
		{
			///<summary>Unknown.</summary>
			Unknown= 0,
			///<summary> Other.</summary>
			Other= 1,
			///<summary>Macintosh OS. (Mac)</summary>
			MACOS= 2,
			///<summary> ATTUNIX.</summary>
			ATTUNIX= 3,
			///<summary> DG/UX.</summary>
			DGUX= 4,
			///<summary> Digital Windows Windows NT.</summary>
			DECNT= 5,
			///<summary> Digital UNIX.</summary>
			DigitalUnix= 6,
			///<summary>Digital OpenVMS.</summary>
			OpenVMS= 7,
			///<summary> HP UX.</summary>
			HPUX= 8,
			///<summary> AIX.</summary>
			AIX= 9,
			///<summary> IBM OS/390.</summary>
			MVS= 10,
			///<summary> OS/400.</summary>
			OS400= 11,
			///<summary> OS/2.</summary>
			OS2= 12,
			///<summary> Suns Java VM.</summary>
			JavaVM= 13,
			///<summary>Microsoft DOS.</summary>
			MSDOS= 14,
			///<summary> Microsoft Windows 3x.</summary>
			WIN3x= 15,
			///<summary> Microsoft Windows 95.</summary>
			WIN95= 16,
			///<summary>Microsoft Windows 98.</summary>
			WIN98= 17,
			///<summary>Microsoft Windows NT.</summary>
			WINNT= 18,
			///<summary> Microsoft Windows CE.</summary>
			WINCE= 19,
			///<summary> NCR3000.</summary>
			NCR3000= 20,
			///<summary> Novell NetWare.</summary>
			NetWare= 21,
			///<summary> OSF.</summary>
			OSF= 22,
			///<summary> DC/OS.</summary>
			DCOS= 23,
			///<summary> ReliantUNIX.</summary>
			ReliantUNIX= 24,
			///<summary> SCO UnixWare.</summary>
			SCOUnixWare= 25,
			///<summary> SCO OpenServer.</summary>
			SCOOpenServer= 26,
			///<summary> Sequent.</summary>
			Sequent= 27,
			///<summary> IRIX .</summary>
			IRIX= 28,
			///<summary> Solaris .</summary>
			Solaris= 29,
			///<summary> SunOS .</summary>
			SunOS= 30,
			///<summary> U6000 .</summary>
			U6000= 31,
			///<summary> ASERIES .</summary>
			ASERIES= 32,
			///<summary> Tandem NSK .</summary>
			TandemNSK= 33,
			///<summary> Tandem NT .</summary>
			TandemNT= 34,
			///<summary> BS2000 .</summary>
			BS2000= 35,
			///<summary> LINUX.</summary>
			LINUX= 36,
			///<summary> Lynx .</summary>
			Lynx= 37,
			///<summary> XENIX .</summary>
			XENIX= 38,
			///<summary> Z/OS VM ESA.</summary>
			VMESA= 39,
			///<summary> Interactive UNIX .</summary>
			InteractiveUNIX= 40,
			///<summary> BSD UNIX .</summary>
			BSDUNIX= 41,
			///<summary> FreeBSD.</summary>
			FreeBSD= 42,
			///<summary> NetBSD.</summary>
			NetBSD= 43,
			///<summary> GNU Hurd .</summary>
			GNUHurd= 44,
			///<summary> OS9 .</summary>
			OS9= 45,
			///<summary> Mach Kernel .</summary>
			MACHKernel= 46,
			///<summary> Inferno .</summary>
			Inferno= 47,
			///<summary> QNX .</summary>
			QNX= 48,
			///<summary> EPOC .</summary>
			EPOC= 49,
			///<summary> IxWorks .</summary>
			IxWorks= 50,
			///<summary> VxWorks .</summary>
			VxWorks= 51,
			///<summary> MiNT .</summary>
			MiNT= 52,
			///<summary> BeOS.</summary>
			BeOS= 53,
			///<summary> HP MPE.</summary>
			HPMPE= 54,
			///<summary> NextStep .</summary>
			NextStep= 55,
			///<summary> PalmPilot .</summary>
			PalmPilot= 56,
			///<summary> Rhapsody.</summary>
			Rhapsody= 57,
		}
}
