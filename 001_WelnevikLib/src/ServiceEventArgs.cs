using System;
using System.Diagnostics;

namespace Welnevik.Lib
{
    /// <summary>
    /// Message event parameters
    /// </summary>
    public class MessageEventArgs : EventArgs
    {
        private string vMessage;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="message">A message</param>
        public MessageEventArgs( string message)
        {
            vMessage = message;
        }

        /// <summary>
        /// Get / Set the message
        /// </summary>
        public string Message
        {
			get 
			{ 
				return vMessage;
			}
			set
			{
				vMessage = value;
			}
        }
    }

    /// <summary>
    /// TraceMessage event parameters
    /// </summary>
    public class TraceMessageEventArgs : EventArgs
    {
        private string vMessage;
		private TraceLevel vLevel;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="message">A message</param>
		/// <param name="level">The traec level</param>
        public TraceMessageEventArgs( string message, TraceLevel level)
        {
            vMessage = message;
			vLevel = level;
        }

        /// <summary>
        /// Get / Set the message
        /// </summary>
        public string Message
        {
			get 
			{ 
				return vMessage;
			}
			set
			{
				vMessage = value;
			}
        }

        /// <summary>
        /// Get / Set the TraceLevel
        /// </summary>
        public TraceLevel Level
        {
			get 
			{ 
				return vLevel;
			}
			set
			{
				vLevel = value;
			}
        }
    }

    /// <summary>
    /// DebugMessage event parameters
    /// </summary>
    public class DebugMessageEventArgs : EventArgs
    {
        private string _message;
		private MessageType _type;

		/// <summary>
		/// Types of DebugMessages
		/// </summary>
		public enum MessageType
		{
			/// <summary>
			/// No Debugging
			/// </summary>
			None = 0,
			/// <summary>
			/// Debug mode
			/// </summary>
			Debug = 100,
			/// <summary>
			/// Information
			/// </summary>
			Information = 200,
			/// <summary>
			/// Warning
			/// </summary>
			Warning = 300,
			/// <summary>
			/// Error
			/// </summary>
			Error = 400

		}

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="message">A message</param>
		public DebugMessageEventArgs( string message, MessageType type)
        {
            _message = message;
			_type = type;
        }

        /// <summary>
        /// Get / Set the message
        /// </summary>
        public string Message
        {
			get 
			{ 
				return _message;
			}
			set
			{
				_message = value;
			}
        }

		/// <summary>
		/// Get/set the type of the message
		/// </summary>
		public MessageType MType
		{ 
			get 
			{ 
				return _type;
			}
			set
			{ 
				_type = value;
			}
		}
    }

    /// <summary>
    /// Carries an integer tag and a raw pointer; the pointer is only stored here and never read or
    /// freed.
    /// </summary>
    public class NXCallbackEventArgs : EventArgs
    {
        private int _tag;
        private IntPtr _userData;
        public NXCallbackEventArgs( int tag, IntPtr userData)
        {
            _tag = tag;
            _userData = userData;
        }

        public int Tag
        {
            get
            { 
                return _tag;
            }
            set
            { 
                _tag = value;
            }
        }
        public IntPtr UserData
        {
            get
            {
                return _userData;
            }
            set
            {
                _userData = value;
            }
        }
    }
}
