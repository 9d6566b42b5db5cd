using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;
using System.Security.Principal;
using System.Security.AccessControl;
using System.IO;

namespace Welnevik.Lib

{
	/// <summary>
	/// Um die Rechte des aktuellen Benutzers bzw. den Gruppen zu identifizieren
	/// </summary>
	public class CheckFileRights
	{
		/// <summary>
		/// Der aktuelle Principal
		/// </summary>
		private WindowsIdentity _CurrentPrincipal = null;
		private enum enumMode
		{
			NONE = 0,
			FILE = 1,
			FOLDER = 2
		}

		private string _strFileSystemName = "";
		private enumMode _Mode = enumMode.NONE;
		private string _strLastExistName = "";
		private FileSystemRights _Rights = (FileSystemRights)0;

		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="strName">Filename</param>
		public CheckFileRights( string strName)
		{
			_CurrentPrincipal = System.Security.Principal.WindowsIdentity.GetCurrent();
			_strFileSystemName = strName;
			//
			//Gibt es das File?
			//
			if( File.Exists( _strFileSystemName))
			{
				_Mode = enumMode.FILE;
			}
			else
			{
				//
				//Gibt es den Folder?
				//
				if( Directory.Exists( _strFileSystemName))
				{
					_Mode = enumMode.FOLDER;
				}
			}
			//
			//Haben wir ein File / Folder gefunden füre die Rechteprüfung
			//
			if( _Mode != enumMode.NONE)
			{
				// Rights are read once here; later ACL changes are not seen by Contains.
				_Rights = Rights;
			}
			else
			{
				//
				//Gibt es die übergeordneten Pfade
				//
				string strTemp = _strFileSystemName;
				// Strips one trailing "\segment" at a time. Example: C:\a\b\c.txt with only C:\a
				// present gives C:\a\b, then C:\a. A name with no backslash that does not exist
				// gives "".
				while( !string.IsNullOrEmpty( strTemp) && !Directory.Exists( strTemp))
				{
					//
					//Kann ich das zuletzt gezeigte Verzeichnis noch kürzen?
					//
					if( strTemp.Contains( @"\"))
					{
						strTemp = strTemp.Remove( strTemp.LastIndexOf( '\\'));
					}
					else
					{
						strTemp = "";
					}
				}
				_strLastExistName = strTemp;
			}
		}

		/// <summary>
		/// Die ermittelten Rechte
		/// </summary>
		protected FileSystemRights Rights
		{
			get
			{
				FileSystemRights fsr = (FileSystemRights)0;
				//
				//Gibt es den Namen?
				//
				if( _Mode != enumMode.NONE)
				{
					//Besorge die gesetzten Rules von FileSystemInfo
					FileSystemSecurity fss = new FileInfo( _strFileSystemName).GetAccessControl();
					if( fss != null)
					{
						//Besorge die AccessRules von FileSystemSecurity
						AuthorizationRuleCollection arc = fss.GetAccessRules(
							true,
							true,
							typeof(SecurityIdentifier));

						if( arc != null)
						{
							//
							//Erlauben
							//
							foreach( FileSystemAccessRule far in arc)
							{
								if(	_CurrentPrincipal.User.Equals( far.IdentityReference))
								{
									CheckRightsAllow( ref fsr, far);
								}
								//Gruppenrechte prüfen
								foreach( SecurityIdentifier id in _CurrentPrincipal.Groups)
								{
									if(	id.Equals( far.IdentityReference))
									{
										CheckRightsAllow( ref fsr, far);
									}
								}
							}
							//
							//Verbieten
							//
							foreach( FileSystemAccessRule far in arc)
							{
								if(	_CurrentPrincipal.User.Equals( far.IdentityReference))
								{
									CheckRightsDeny( ref fsr, far);
								}
								//Gruppenrechte prüfen
								foreach( SecurityIdentifier id in _CurrentPrincipal.Groups)
								{
									if(	id.Equals( far.IdentityReference))
									{
										CheckRightsDeny(	ref fsr, far);
									}
								}
							}
						}	//if( arc != null)
					}	//if( fss != null)
				}	//if( _Mode != enumMode.NONE)
				//Gib die ermittelten Rechte zurück
				return( fsr);
			}	//get
		}	// Rights

		/// <summary>
		/// Prüft, ob die FileSystemAccessRule Allow-Rechte enthält und fügt diese den FileSystemRights hinzu
		/// </summary>
		/// <param name="rights">Die FileSystemRights an die die FileSystemAccessRule angehängt wird</param>
		/// <param name="ar">Das FileSystemAccessRule welche hinzugefügt werden soll</param>
		protected void CheckRightsAllow( ref FileSystemRights rights, FileSystemAccessRule ar)
		{
			//Haben wir eine FileSystemRule übergeben bekommen?
			if( ar != null)
			{
				//Ist es eine Erlaubnis?
				if( AccessControlType.Allow.Equals( ar.AccessControlType))
				{
					// A flag is taken only when every bit of it is in the rule, so a composite
					// right such as Modify is added only when the rule grants all of its bits.
					if( Contains( FileSystemRights.AppendData, ar.FileSystemRights))
						rights |= FileSystemRights.AppendData;
					if( Contains( FileSystemRights.ChangePermissions, ar.FileSystemRights))
						rights |= FileSystemRights.ChangePermissions;
					if( Contains( FileSystemRights.AppendData, ar.FileSystemRights))
						rights |= FileSystemRights.AppendData;
					if( Contains( FileSystemRights.WriteData, ar.FileSystemRights))
						rights |= FileSystemRights.WriteData;
					if( Contains( FileSystemRights.Delete, ar.FileSystemRights))
						rights |= FileSystemRights.Delete;
					if( Contains( FileSystemRights.DeleteSubdirectoriesAndFiles, ar.FileSystemRights))
						rights |= FileSystemRights.DeleteSubdirectoriesAndFiles;
					if( Contains( FileSystemRights.ExecuteFile, ar.FileSystemRights))
						rights |= FileSystemRights.ExecuteFile;
					if( Contains( FileSystemRights.FullControl, ar.FileSystemRights))
						rights |= FileSystemRights.FullControl;
					if( Contains( FileSystemRights.ReadData, ar.FileSystemRights))
						rights |= FileSystemRights.ReadData;
					if( Contains( FileSystemRights.Modify, ar.FileSystemRights))
						rights |= FileSystemRights.Modify;
					if( Contains( FileSystemRights.Read, ar.FileSystemRights))
						rights |= FileSystemRights.Read;
					if( Contains( FileSystemRights.ReadAndExecute, ar.FileSystemRights))
						rights |= FileSystemRights.ReadAndExecute;
					if( Contains( FileSystemRights.ReadAttributes, ar.FileSystemRights))
						rights |= FileSystemRights.ReadAttributes;
					if( Contains( FileSystemRights.ReadData, ar.FileSystemRights))
						rights |= FileSystemRights.ReadData;
					if( Contains( FileSystemRights.ReadExtendedAttributes, ar.FileSystemRights))
						rights |= FileSystemRights.ReadExtendedAttributes;
					if( Contains( FileSystemRights.ReadPermissions, ar.FileSystemRights))
						rights |= FileSystemRights.ReadPermissions;
					if( Contains( FileSystemRights.Synchronize, ar.FileSystemRights))
						rights |= FileSystemRights.Synchronize;
					if( Contains( FileSystemRights.TakeOwnership, ar.FileSystemRights))
						rights |= FileSystemRights.TakeOwnership;
					if( Contains( FileSystemRights.ExecuteFile, ar.FileSystemRights))
						rights |= FileSystemRights.ExecuteFile;
					if( Contains( FileSystemRights.Write, ar.FileSystemRights))
						rights |= FileSystemRights.Write;
					if( Contains( FileSystemRights.WriteAttributes, ar.FileSystemRights))
						rights |= FileSystemRights.WriteAttributes;
					if( Contains( FileSystemRights.WriteData, ar.FileSystemRights))
						rights |= FileSystemRights.WriteData;
					if( Contains( FileSystemRights.WriteExtendedAttributes, ar.FileSystemRights))
						rights |= FileSystemRights.WriteExtendedAttributes;
				}
			}
			else
			{
				throw( new ArgumentNullException( "ar", "FileSystemAccessRule is null!"));
			}
		}	// CheckRightsAllow

		/// <summary>
		/// Prüft, ob die FileSystemAccessRule Verbot-Rechte enthält und entfernt diese den FileSystemRights
		/// </summary>
		/// <param name="rights">Die FileSystemRights an die die FileSystemAccessRule entfernt wird</param>
		/// <param name="ar">Das FileSystemAccessRule welches entfernt werden soll</param>
		protected void CheckRightsDeny( ref FileSystemRights rights, FileSystemAccessRule ar)
		{
			//Haben wir eine FileSystemRule übergeben bekommen?
			if( ar != null)
			{
				//Ist es ein Verbot?
				if( AccessControlType.Deny.Equals( ar.AccessControlType))
				{
					// A composite deny clears all its bits. Example: a rule denying Write also
					// clears WriteData, AppendData and the write-attribute bits that Write is made
					// of.
					if( Contains( FileSystemRights.AppendData, ar.FileSystemRights))
						rights &= ~FileSystemRights.AppendData;
					if( Contains( FileSystemRights.ChangePermissions, ar.FileSystemRights))
						rights &= ~FileSystemRights.ChangePermissions;
					if( Contains( FileSystemRights.AppendData, ar.FileSystemRights))
						rights &= ~FileSystemRights.AppendData;
					if( Contains( FileSystemRights.WriteData, ar.FileSystemRights))
						rights &= ~FileSystemRights.WriteData;
					if( Contains( FileSystemRights.Delete, ar.FileSystemRights))
						rights &= ~FileSystemRights.Delete;
					if( Contains( FileSystemRights.DeleteSubdirectoriesAndFiles, ar.FileSystemRights))
						rights &= ~FileSystemRights.DeleteSubdirectoriesAndFiles;
					if( Contains( FileSystemRights.ExecuteFile, ar.FileSystemRights))
						rights &= ~FileSystemRights.ExecuteFile;
					if( Contains( FileSystemRights.FullControl, ar.FileSystemRights))
						rights &= ~FileSystemRights.FullControl;
					if( Contains( FileSystemRights.ReadData, ar.FileSystemRights))
						rights &= ~FileSystemRights.ReadData;
					if( Contains( FileSystemRights.Modify, ar.FileSystemRights))
						rights &= ~FileSystemRights.Modify;
					if( Contains( FileSystemRights.Read, ar.FileSystemRights))
						rights &= ~FileSystemRights.Read;
					if( Contains( FileSystemRights.ReadAndExecute, ar.FileSystemRights))
						rights &= ~FileSystemRights.ReadAndExecute;
					if( Contains( FileSystemRights.ReadAttributes, ar.FileSystemRights))
						rights &= ~FileSystemRights.ReadAttributes;
					if( Contains( FileSystemRights.ReadData, ar.FileSystemRights))
						rights &= ~FileSystemRights.ReadData;
					if( Contains( FileSystemRights.ReadExtendedAttributes, ar.FileSystemRights))
						rights &= ~FileSystemRights.ReadExtendedAttributes;
					if( Contains( FileSystemRights.ReadPermissions, ar.FileSystemRights))
						rights &= ~FileSystemRights.ReadPermissions;
					if( Contains( FileSystemRights.Synchronize, ar.FileSystemRights))
						rights &= ~FileSystemRights.Synchronize;
					if( Contains( FileSystemRights.TakeOwnership, ar.FileSystemRights))
						rights &= ~FileSystemRights.TakeOwnership;
					if( Contains( FileSystemRights.ExecuteFile, ar.FileSystemRights))
						rights &= ~FileSystemRights.ExecuteFile;
					if( Contains( FileSystemRights.Write, ar.FileSystemRights))
						rights &= ~FileSystemRights.Write;
					if( Contains( FileSystemRights.WriteAttributes, ar.FileSystemRights))
						rights &= ~FileSystemRights.WriteAttributes;
					if( Contains( FileSystemRights.WriteData, ar.FileSystemRights))
						rights &= ~FileSystemRights.WriteData;
					if( Contains( FileSystemRights.WriteExtendedAttributes, ar.FileSystemRights))
						rights &= ~FileSystemRights.WriteExtendedAttributes;
				}
			}
			else
			{
				throw( new ArgumentNullException( "ar", "FileSystemAccessRule is null!"));
			}
		}	// CheckRightsDeny

		/// <summary>
		/// Prüft, ob die angegebenen Rechte vorhanden sind
		/// </summary>
		/// <param name="right">Die zu prüfenden Rechte</param>
		/// <param name="rule">Die FileSystemRights</param>
		/// <returns>true: die angegebenen Rechte sind vorhanden, false: nicht</returns>
		protected static bool Contains( FileSystemRights right, FileSystemRights rule)
		{
			// True only when all bits of right are in rule; a right of 0 always returns true.
			return (right & rule) == right;
		}	// Contains

		/// <summary>
		/// Die letzte existierende Datei / Ordner
		/// </summary>
		public string LastExistName
		{
			get
			{
				return _strLastExistName;
			}
		}	// LastExistName

		/// <summary>
		/// Existiert die gesuchte Datei / der gesuchte Ordner?
		/// </summary>
		public bool IsExistName
		{
			get
			{
				return _Mode != enumMode.NONE;
			}
		}	// IsExistName

		/// <summary>
		/// Prüft, ob die angegebenen Rechte vorhanden sind
		/// </summary>
		/// <param name="right">Die zu prüfenden Rechte</param>
		/// <returns>Rechte vorhaden, true oder false</returns>
		public bool Contains( FileSystemRights right)
		{
			//Rechte sind gesetzt?
			return (right & _Rights) == right;
		}	// Contains
	}	// CheckFileRights

	/// <summary>
	/// Um die Rechte des aktuellen Benutzers bzw. den Gruppen einer Registry zu identifizieren
	/// </summary>
	public class CheckRegistryRights
	{
		/// <summary>
		/// Der aktuelle Principal
		/// </summary>
		private WindowsIdentity _CurrentPrincipal = null;
		/// <summary>
		/// RegistryKey in dem die Annahmen getroffen werden sollen
		/// </summary>
		private RegistryKey _CurrentRK;
		private RegistryKey _BaseKey = null;
		private string _strSubKey = "";
		private RegistryRights _Rights = (RegistryRights)0;
		//
		//Der letzte existierende Pfad
		//
		private string _strLastExistKey = "";

		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="baseKey">Der grundlegende RegistryKey</param>
		/// <param name="subKey">Das gewünschte SubKey, welches geöffnet werden sollt</param>
		public CheckRegistryRights( RegistryKey baseKey, string subKey)
		{
			_CurrentPrincipal = System.Security.Principal.WindowsIdentity.GetCurrent();
			_BaseKey = baseKey;
			_strSubKey = subKey;
			// A null or empty subKey opens nothing, so IsExistKey is false and every non-zero
			// right is reported missing.
			if (!string.IsNullOrEmpty( subKey))
			{
				// Opened read-only; the key handle is kept and not disposed here.
				_CurrentRK = _BaseKey.OpenSubKey( _strSubKey);
				if( _CurrentRK != null)
				{
					_Rights = Rights;
				}
				else
				{
					//
					//Gibt es die übergeordneten Pfade
					//
					string strKey = _strSubKey;
					// Same as the first open, which failed; the loop then strips one "\segment"
					// per pass. If no parent exists it ends with "" and baseKeyFound opens the
					// base key itself.
					RegistryKey baseKeyFound = _BaseKey.OpenSubKey(strKey);
					while( baseKeyFound == null && !string.IsNullOrEmpty( strKey))
					{
						if( strKey.Contains( @"\"))
						{
							strKey = strKey.Remove( strKey.LastIndexOf( '\\'));
						}
						else
						{
							strKey = "";
						}
						baseKeyFound = _BaseKey.OpenSubKey( strKey);
					}
					_strLastExistKey = strKey;
				}
			}
		}	// CheckRegistryRights

		/// <summary>
		/// Gibt die Rechte des aktuellen Benutzers bzw. den Gruppen zurück
		/// </summary>
		protected RegistryRights Rights
		{
			get
			{
				RegistryRights rvs = (RegistryRights)0;
				//
				//Haben wir einen gültigen RegistryKey?
				//
				if( _CurrentRK != null)
				{
					RegistrySecurity rs = _CurrentRK.GetAccessControl();
					//
					//Gibt es RegistrySecurity
					//
					if( rs != null)
					{
						//Besorge die AccessRules von RegistrySecurity
						AuthorizationRuleCollection arc = rs.GetAccessRules(
							true,
							true,
							typeof(SecurityIdentifier));

						if( arc != null)
						{
							//
							//Erlauben
							//
							foreach( RegistryAccessRule ar in arc)
							{
								if(	_CurrentPrincipal.User.Equals( ar.IdentityReference))
								{
									//
									//Rechte prüfen und hinzufügen
									//
									CheckRightsAllow( ref rvs, ar);
								}
								//
								//Gruppenrechte prüfen
								//
								foreach( SecurityIdentifier id in _CurrentPrincipal.Groups)
								{
									if(	id.Equals( ar.IdentityReference))
									{
										//
										//Rechte prüfen und hinzufügen
										//
										CheckRightsAllow( ref rvs, ar);
									}
								}
							}
							//
							//Verbieten
							//
							foreach( RegistryAccessRule ar in arc)
							{
								if(	_CurrentPrincipal.User.Equals( ar.IdentityReference))
								{
									//
									//Rechte prüfen und entfernen
									//
									CheckRightsDeny( ref rvs, ar);
								}
								//
								//Gruppenrechte prüfen
								//
								foreach( SecurityIdentifier id in _CurrentPrincipal.Groups)
								{
									if(	id.Equals( ar.IdentityReference))
									{
										//
										//Rechte prüfen und entfernen
										//
										CheckRightsDeny(	ref rvs, ar);
									}
								}
							}
						}
					}
				}
				return rvs;
			}	// get
		}	// Rights

		/// <summary>
		/// Prüft, ob die RegistryAccessRule Allow-Rechte enthält und fügt diese den RegistryRights hinzu
		/// </summary>
		/// <param name="rights">Die RegistryRights an die die RegistryAccessRule angehängt wird</param>
		/// <param name="ar">Das RegistryAccessRule welche hinzugefügt werden soll</param>
		protected void CheckRightsAllow( ref RegistryRights rights, RegistryAccessRule ar)
		{
			//Haben wir eine gültige Regel?
			if( ar != null)
			{
				//Ists der Zugriff Allow?
				if( AccessControlType.Allow.Equals( ar.AccessControlType))
				{
					// ExecuteKey is tested twice; the second test changes nothing.
					if( Contains( RegistryRights.ChangePermissions, ar.RegistryRights))
						rights |= RegistryRights.ChangePermissions;
					if( Contains( RegistryRights.CreateLink, ar.RegistryRights))
						rights |= RegistryRights.CreateLink;
					if( Contains( RegistryRights.CreateSubKey, ar.RegistryRights))
						rights |= RegistryRights.CreateSubKey;
					if( Contains( RegistryRights.Delete, ar.RegistryRights))
						rights |= RegistryRights.Delete;
					if( Contains( RegistryRights.EnumerateSubKeys, ar.RegistryRights))
						rights |= RegistryRights.EnumerateSubKeys;
					if( Contains( RegistryRights.ExecuteKey, ar.RegistryRights))
						rights |= RegistryRights.ExecuteKey;
					if( Contains( RegistryRights.FullControl, ar.RegistryRights))
						rights |= RegistryRights.FullControl;
					if( Contains( RegistryRights.Notify, ar.RegistryRights))
						rights |= RegistryRights.Notify;
					if( Contains( RegistryRights.QueryValues, ar.RegistryRights))
						rights |= RegistryRights.QueryValues;
					if( Contains( RegistryRights.ExecuteKey, ar.RegistryRights))
						rights |= RegistryRights.ExecuteKey;
					if( Contains( RegistryRights.ReadPermissions, ar.RegistryRights))
						rights |= RegistryRights.ReadPermissions;
					if( Contains( RegistryRights.SetValue, ar.RegistryRights))
						rights |= RegistryRights.SetValue;
					if( Contains( RegistryRights.TakeOwnership, ar.RegistryRights))
						rights |= RegistryRights.TakeOwnership;
					if( Contains( RegistryRights.WriteKey, ar.RegistryRights))
						rights |= RegistryRights.WriteKey;
				}
			}
			else
			{
				throw( new ArgumentNullException( "ar", "RegistryAccessRule is null!"));
			}
		}	// CheckRightsAllow

		/// <summary>
		/// Prüft, ob die RegistryAccessRule Verbot-Rechte enthält und entfernt diese den RegistryRights
		/// </summary>
		/// <param name="rights">Die RegistryRights an die die RegistryAccessRule entfernt wird</param>
		/// <param name="ar">Das RegistryAccessRule welche entfernt werden soll</param>
		protected void CheckRightsDeny( ref RegistryRights rights, RegistryAccessRule ar)
		{
			//Haben wir eine gültige Regel?
			if( ar != null)
			{
				//Ists der Zugriff Deny?
				if( AccessControlType.Deny.Equals( ar.AccessControlType))
				{
					if( Contains( RegistryRights.ChangePermissions, ar.RegistryRights))
						rights &= ~RegistryRights.ChangePermissions;
					if( Contains( RegistryRights.CreateLink, ar.RegistryRights))
						rights &= ~RegistryRights.CreateLink;
					if( Contains( RegistryRights.CreateSubKey, ar.RegistryRights))
						rights &= ~RegistryRights.CreateSubKey;
					if( Contains( RegistryRights.Delete, ar.RegistryRights))
						rights &= ~RegistryRights.Delete;
					if( Contains( RegistryRights.EnumerateSubKeys, ar.RegistryRights))
						rights &= ~RegistryRights.EnumerateSubKeys;
					if( Contains( RegistryRights.ExecuteKey, ar.RegistryRights))
						rights &= ~RegistryRights.ExecuteKey;
					if( Contains( RegistryRights.FullControl, ar.RegistryRights))
						rights &= ~RegistryRights.FullControl;
					if( Contains( RegistryRights.Notify, ar.RegistryRights))
						rights &= ~RegistryRights.Notify;
					if( Contains( RegistryRights.QueryValues, ar.RegistryRights))
						rights &= ~RegistryRights.QueryValues;
					if( Contains( RegistryRights.ExecuteKey, ar.RegistryRights))
						rights &= ~RegistryRights.ExecuteKey;
					if( Contains( RegistryRights.ReadPermissions, ar.RegistryRights))
						rights &= ~RegistryRights.ReadPermissions;
					if( Contains( RegistryRights.SetValue, ar.RegistryRights))
						rights &= ~RegistryRights.SetValue;
					if( Contains( RegistryRights.TakeOwnership, ar.RegistryRights))
						rights &= ~RegistryRights.TakeOwnership;
					if( Contains( RegistryRights.WriteKey, ar.RegistryRights))
						rights &= ~RegistryRights.WriteKey;
				}
			}
			else
			{
				throw( new ArgumentNullException( "ar", "RegistryAccessRule is null!"));
			}
		}	// CheckRightsDeny

		/// <summary>
		/// Prüft, ob die angegebenen Rechte vorhanden sind
		/// </summary>
		/// <param name="right">Die zu prüfenden Rechte</param>
		/// <param name="rule">Die RegistryRights</param>
		/// <returns>true: die angegebenen Rechte sind vorhanden, false: nicht</returns>
		protected static bool Contains( RegistryRights right, RegistryRights rule)
		{
			// True only when all bits of right appear in rule.
			return (right & rule) == right;
		}	// Contains

		/// <summary>
		/// Der letzte existierende Key
		/// </summary>
		public string LastExistKey
		{
			get
			{
				return _strLastExistKey;
			}
		}	// LastExistKey

		/// <summary>
		/// Existiert der gesuchte Key?
		/// </summary>
		public bool IsExistKey
		{
			get
			{
				// True when the requested key itself could be opened; a found parent key does not
				// count.
				return _CurrentRK != null;
			}
		}	// IsExistKey

		/// <summary>
		/// Prüft, ob die angegebenen Rechte vorhanden sind
		/// </summary>
		/// <param name="right">Die zu prüfenden Rechte</param>
		/// <returns>Rechte vorhaden, true oder false</returns>
		public bool Contains( RegistryRights right)
		{
			//Rechte sind gesetzt?
			return (right & _Rights) == right;
		}	// Contains
	}	// CheckRegistryRights
}	// Welnevik.Lib
