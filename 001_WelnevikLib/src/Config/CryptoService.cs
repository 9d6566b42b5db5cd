using System;
using System.Security.Cryptography;
using System.Text;

namespace Welnevik.Lib.Config
{
	/// <summary>
	/// Defines the crypto service interface.
	/// </summary>
	public interface ICryptoService
	{
		/// <summary>
		/// The name keeps its spelling as written; implementers must match it exactly.
		/// </summary>
		string Encypt(string data, string key, string iv);

		string Decrypt(string data, string key, string iv);
	}

	/// <summary>
	/// Defines an object that knows whether an update is necessary.
	/// </summary>
	internal interface IUpdateNecessary
	{
		/// <summary>
		/// True when this object needs an update.
		/// </summary>
		bool UpdateNecessary { get; }
	}

	/// <summary>
	/// Symmetric encryption (AES) of text into text: the result is Base64, so it can stand in XML
	/// and in text files as it is. The portal server uses the same key and vector.
	/// </summary>
	public class CryptoService : ICryptoService
	{
		private const string DefaultKey = "Welnevik.Lib.Config.CryptoService";
		private const string DefaultIv = "Welnevik.Lib";

		public static string EncryptString(string data)
		{
			return new CryptoService().Encypt(data, DefaultKey, DefaultIv);
		}

		public static string DecryptString(string data)
		{
			return new CryptoService().Decrypt(data, DefaultKey, DefaultIv);
		}

		public string Encypt(string data, string key, string iv)
		{
			using (var aes = CreateAes(key, iv))
			using (var encryptor = aes.CreateEncryptor())
			{
				byte[] plain = Encoding.UTF8.GetBytes(data);
				return Convert.ToBase64String(encryptor.TransformFinalBlock(plain, 0, plain.Length));
			}
		}

		public string Decrypt(string data, string key, string iv)
		{
			using (var aes = CreateAes(key, iv))
			using (var decryptor = aes.CreateDecryptor())
			{
				byte[] cipher = Convert.FromBase64String(data);
				return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(cipher, 0, cipher.Length));
			}
		}

		/// <summary>
		/// The key is the SHA-256 of the key text, the vector the MD5 of the vector text.
		/// </summary>
		private static Aes CreateAes(string key, string iv)
		{
			var aes = Aes.Create();
			using (var sha = SHA256.Create())
				aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(key));
			using (var md5 = MD5.Create())
				aes.IV = md5.ComputeHash(Encoding.UTF8.GetBytes(iv));
			return aes;
		}
	}
}
