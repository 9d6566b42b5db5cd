/*
 * Holds the user-rights settings and moves them between objects and XML. LoadFile or LoadString
 * reads plain XML and Save writes it. SaveCrypt produces the protected form by going from XML to
 * deflate, to lowercase hex, to CryptoService encryption, and LoadCrypt reverses those steps in
 * the opposite order. Loading and SaveCrypt log failures and return null or do nothing, while Save
 * passes its exception on. XmlPath and XmlFileName stay outside the XML and only LoadFile fills
 * them with a real location, which the parameterless Save depends on.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Welnevik.Lib.Config
{
    [Serializable]
	[XmlRoot("userrights")]
	public class Global
	{
		[NonSerialized]
		protected static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		[XmlIgnore]
		public string XmlPath;
		[XmlIgnore]
		public string XmlFileName;

		[XmlElement("date")]
		public DateTime date = DateTime.MinValue;

		[XmlElement("login")]
		public string login = "";

		/// <summary>
		/// XmlArray lists are written as one wrapper element holding an item element per entry,
		/// e.g. brands containing item elements.
		/// </summary>
		[XmlArray("brands")]
		[XmlArrayItem("item")]
		public List<GlobalBrand> Brand = new List<GlobalBrand>();

		[XmlArray("locations")]
		[XmlArrayItem("item")]
		public List<GlobalLocation> Locations = new List<GlobalLocation>();

		[XmlArray("departments")]
		[XmlArrayItem("item")]
		public List<GlobalDepartment> Departments = new List<GlobalDepartment>();

		[XmlArray("features")]
		[XmlArrayItem("item")]
		public List<GlobalFeature> Features = new List<GlobalFeature>();

		[XmlArray("usergroups")]
		[XmlArrayItem("item")]
		public List<GlobalUserGroup> UserGroups = new List<GlobalUserGroup>();

		[XmlArray("profiles")]
		[XmlArrayItem("item")]
		public List<GlobalProfile> Profiles = new List<GlobalProfile>();

		// groupprofile
		[XmlArray("profilegroupmember")]
		[XmlArrayItem("profile")]
		public List<string> GroupProfiles = new List<string>();

		public Global()
		{
		}

		#region static methods

		/// <summary>
		/// Parses the text as UTF-8 XML and, after logging, returns null if the text is empty or
		/// not valid for this type. The location fields are set to empty strings, so calling Save()
		/// without a file name on the result throws.
		/// </summary>
		public static Global LoadString(string data)
		{
            XmlSerializer serializer = new XmlSerializer(typeof(Global));
			Global globalSettings = null;

			try
			{
				_log.InfoFormat("Global settings from string!");
				byte[] byteArray = Encoding.UTF8.GetBytes(data);
				MemoryStream stream = new MemoryStream(byteArray);
				globalSettings = (Global)serializer.Deserialize(stream);
				globalSettings.XmlFileName = "";
				globalSettings.XmlPath = "";
			}
			catch (Exception ex)
			{
				_log.WarnFormat("Exception LoadGlobalFile: {0}", ex.Message);
			}

			return globalSettings;
		}

		/// <summary>
		/// FileMode.Open needs an existing file; a missing or unreadable file or bad XML is logged
		/// and null is returned. The stream is closed on both paths once the try block ends.
		/// </summary>
		public static Global LoadFile(string fileName)
		{
            XmlSerializer serializer = new XmlSerializer(typeof(Global));
			FileStream fs = null;
			Global globalSettings = null;

			try
			{
				_log.InfoFormat("Global settings: {0}", fileName);
				fs = new FileStream(fileName, FileMode.Open, System.IO.FileAccess.Read);
				globalSettings = (Global)serializer.Deserialize(fs);
				// Splits the path so that Save() later writes back to the same file.
				globalSettings.XmlFileName = Path.GetFileName(fileName);
				globalSettings.XmlPath = Path.GetDirectoryName(fileName);
			}
			catch (Exception ex)
			{
				_log.WarnFormat("Exception LoadGlobalFile: {0}", ex.Message);
			}

			if (fs != null)
			{
				fs.Close();
				fs.Dispose();
				fs = null;
			}

			return globalSettings;
		}

		/// <summary>
		/// Reads the whole file as text and decodes it through GetGlobal; any failure, including an
		/// odd-length hex string, is logged and null is returned. The result comes from LoadString,
		/// so it carries no file location.
		/// </summary>
		public static Global LoadCrypt(string fileName)
		{			
			Global gc = null;

			try
			{
				using (TextReader tr = File.OpenText(fileName))
				{
					string data = tr.ReadToEnd();
					gc = GetGlobal(data);
				}
			}
			catch (Exception ex)
			{
				_log.Info("Exception SaveEncrypt: " + ex.Message);
			}

			return gc;
		}
		#endregion

		#region public methods

		/// <summary>
		/// Requires a location set by LoadFile or assigned by hand; otherwise it throws
		/// ArgumentException.
		/// </summary>
		public void Save()
		{
			if (!string.IsNullOrEmpty(XmlFileName))
				Save(Path.Combine(XmlPath, XmlFileName));
			else
				throw new ArgumentException("FileName is null or empty!");
		}

		/// <summary>
		/// FileMode.Create truncates an existing file first. A failure closes the file and is
		/// thrown to the caller.
		/// </summary>
		public void Save(string fileName)
		{
            XmlSerializer serializer = new XmlSerializer(typeof(Global));
			FileStream fs = null;

			try
			{
				fs = new FileStream(fileName, FileMode.Create);
				serializer.Serialize(fs, this);
			}
			catch (Exception)
			{
				if (fs != null)
					fs.Close();
				throw;
			}

			if (fs != null)
			{
				fs.Close();
				fs.Dispose();
				fs = null;
			}
		}

		/// <summary>
		/// Overwrites the file with the text from GetString in UTF-8. Errors are logged, not
		/// thrown, so a caller cannot tell whether the write succeeded.
		/// </summary>
		public void SaveCrypt(string fileName)
		{		

			try
			{
				using (TextWriter tw = new StreamWriter(fileName, false, Encoding.UTF8))
				{
					string data = GetString(this);
				    tw.Write(data);
				}
			}
			catch (Exception ex)
			{
				_log.Info("Exception SaveEncrypt: " + ex.Message);				
			}
		}
		#endregion

		#region internal methods
		/// <summary>
		/// Turns hex text into bytes two characters at a time, high digit first; empty or null
		/// input gives an empty array and an odd length throws.
		/// </summary>
		internal static byte[] GetBytes(string data)
		{
			if (string.IsNullOrEmpty(data))
				return new byte[0];

			int numChars = data.Length;

			if ((numChars % 2) != 0)
				throw new System.Exception("Hex string cannot have an odd number of digits.");

			char[] chars = data.ToCharArray();
			byte[] bytes = new byte[numChars / 2];

			for (int i = 0; i < bytes.Length; i++)
			{
				int pos = i << 1;
				int x = chars[pos];

				int y = chars[pos + 1];
				// Digits map by subtracting 48, uppercase letters 55 and lowercase letters 87. For
				// "a3", 'a' is 97 - 87 = 10 and '3' is 51 - 48 = 3, so the byte is 160 + 3 = 163.
				x -= x < 58 ? 48 : x < 97 ? 55 : 87;
				y -= y < 58 ? 48 : y < 97 ? 55 : 87;
				x <<= 4;
				bytes[i] = (byte)(x + y);
			}

			return bytes;
		}

		/// <summary>
		/// Inverse of GetBytes: BitConverter gives text like "A3-0F", then the dashes are removed
		/// and the letters lowercased to "a30f". Null or empty input gives an empty string.
		/// </summary>
		internal static string GetBytes2Str(byte[] data)
		{
			string str = "";

			if (data != null && data.Length > 0)
			{
				str = BitConverter.ToString(data).Replace("-", string.Empty).ToLower();
			}

			return str;
		}

		/// <summary>
		/// Reverses GetString: it decrypts, turns the hex back into bytes and inflates them to XML
		/// text before parsing. Empty input returns null without decrypting.
		/// </summary>
		internal static Global GetGlobal(string data)
		{
			Global gc = null;

			if (!string.IsNullOrEmpty(data))
			{
				string uncryptData = CryptoService.DecryptString(data);
				string xml = "";

				byte[] bytes = Global.GetBytes(uncryptData);
				using (MemoryStream ms = new MemoryStream(bytes))
				{
					using (System.IO.Compression.DeflateStream deflate = new System.IO.Compression.DeflateStream(ms, System.IO.Compression.CompressionMode.Decompress))
					{
						using (StreamReader srReadStream = new StreamReader(deflate))
						{
							// A read failure leaves xml empty, and LoadString then logs the parse
							// error and returns null.
							try
							{
								xml = srReadStream.ReadToEnd();
							}
							catch (Exception)
							{

							}
						}
					}
				}

				gc = Global.LoadString(xml);
			}

			return gc;
		}

		#endregion

		#region privat methods

		/// <summary>
		/// Reports UTF-8 so the serializer writes a utf-8 encoding declaration; a plain
		/// StringWriter reports UTF-16.
		/// </summary>
		private class Utf8StringWriter : StringWriter
        {
            public override Encoding Encoding => Encoding.UTF8;
        }

        /// <summary>
        /// Serializes to XML text, compresses it with deflate, writes the bytes as lowercase hex
        /// and encrypts that text. Any failure is logged and an empty string is returned.
        /// </summary>
        private static string GetString(Global globalSettings)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(Global));
            var result = "";
            try
            {
                using (var textWriter = new Utf8StringWriter())
                {
                    serializer.Serialize(textWriter, globalSettings);

                    string xml = textWriter.ToString();
                    byte[] bytes = null;

                    using (MemoryStream ms = new MemoryStream())
                    {
                        using (System.IO.Compression.DeflateStream deflate = new System.IO.Compression.DeflateStream(ms, System.IO.Compression.CompressionMode.Compress))
                        {
                            using (StreamWriter swStreamWriter = new StreamWriter(deflate))
                            {
                                try
                                {
                                    swStreamWriter.Write(xml);
                                }
                                catch (Exception)
                                {

                                }
                            }
                        }

                        // Read only after the deflate and writer blocks have closed, because
                        // disposing them flushes the final compressed data into ms; reading
                        // earlier could miss it.
                        bytes = ms.ToArray();
                        string str = GetBytes2Str(bytes);
                        result = CryptoService.EncryptString(str);
                    }

                }
            }
            catch (Exception ex)
            {
                _log.WarnFormat("Exception LoadGlobalFile: {0}", ex.Message);
            }

            return result;
		}
		#endregion

	}
}
