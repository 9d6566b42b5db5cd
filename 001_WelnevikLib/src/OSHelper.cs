using System;

namespace Welnevik.Lib
{
	#region OSSuite enum

	/// <summary>
	/// Enum of OS suites.
	/// </summary>
	[Flags]
	public enum OSSuite
	{
		/// <summary>
		/// Small Bussiness Version
		/// </summary>
		SmallBusiness = 0x00000001,
		/// <summary>
		/// Enterprise Version
		/// </summary>
		Enterprise = 0x00000002,
		/// <summary>
		/// Back Office Version
		/// </summary>
		BackOffice = 0x00000004,
		/// <summary>
		/// Terminal Services Version
		/// </summary>
		Terminal = 0x00000010,
		/// <summary>
		/// Small Bussiness Version Restricted
		/// </summary>
		SmallBusinessRestricted = 0x00000020,
		/// <summary>
		/// Embedded NT Version
		/// </summary>
		EmbeddedNT = 0x00000040,
		/// <summary>
		/// DataCenter Version
		/// </summary>
		Datacenter = 0x00000080,
		/// <summary>
		/// Single User Terminal Services Version
		/// </summary>
		SingleUserTS = 0x00000100,
		/// <summary>
		/// Personal Version
		/// </summary>
		Personal = 0x00000200,
		/// <summary>
		/// Blade Server Version
		/// </summary>
		Blade = 0x00000400,
		/// <summary>
		/// Storage Server Version
		/// </summary>
		StorageServer = 0x00002000,
		/// <summary>
		/// Compute Cluster Server Version
		/// </summary>
		ComputeServer = 0x00004000,
		/// <summary>
		/// Home Server Version
		/// </summary>
		HomeServer = 0x00008000
	}

	#endregion

	#region OSType enum

	/// <summary>
	/// Enum of OS types
	/// </summary>
	public enum OSType
	{
		/// <summary>
		/// Unknow type (no network installed)
		/// </summary>
		Unknown = 0,
		/// <summary>
		/// Microsoft Workstation
		/// </summary>
		Workstation = 1,
		/// <summary>
		/// Microsoft Domain Controller
		/// </summary>
		DomainController = 2,
		/// <summary>
		/// Microsoft Server
		/// </summary>
		Server = 3
	}

	#endregion

}
