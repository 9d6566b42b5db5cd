/*
 * Declares what an assistant page exposes: a read-only info label text, handlers for its Close,
 * Next and Back buttons, and a view refresh.
 */
namespace Welnevik.Lib.Config.UserAssistant
{ // Interface_Assistant

	/// <summary>
	/// Description of Interface_Assistant.
	/// </summary>
	public interface Interface_Assistant
	{
		#region Public Properties
		
		// ReadOnly
		string LabelInfo { get; }
		
		#endregion
		
		#region Event handlers

		void ButtonClosePressed();
		void ButtonNextPressed();
		void ButtonBackPressed();
		
		#endregion

		#region Public Methods
	
		void UpdateView ();
		
		#endregion Public Methods
	}

}
