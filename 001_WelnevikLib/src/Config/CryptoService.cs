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
}
