using System;

namespace Welnevik.Lib.Config
{
	/// <summary>
	/// Defines the bitwith of the OS.
	/// </summary>
	[Serializable]
	public enum Bitwith
	{
		/// <summary>
		/// The numbers are fixed so that stored or serialized values keep their meaning.
		/// </summary>
		X86 = 0,
		X64 = 1
	}
}
