namespace Welnevik.Lib.Config.Files.Session.Checks
{ // CheckStatus.cs

	/// <summary>
	/// Defines the <see cref="CheckStatus"/> enum.
	/// enum of check statuses
	/// </summary>
	public enum CheckStatus
	{
		/// <summary>
		/// The result status of the check.
		/// 0 - Info
		/// 1 - OK
		/// 2 - Warning (not critical, can continue)
		/// 3 - Error (critical, break the installation)
		/// </summary>
		Info = 0,
		/// <summary>
		/// The values rise with severity, so callers can compare them to find the worst result.
		/// </summary>
		Ok = 1,
		Warning = 2,
		/// <summary>
		/// Error means the installation must stop; Warning lets it continue.
		/// </summary>
		Error = 3
	}
}
