namespace Welnevik.Lib.Config
{
    using System;
    using System.Collections.Generic;
    using log4net;

    /// <summary>
    /// Holds information about Current Environment
    /// </summary>
    [Serializable]
    public class SessionEnvironmentCurrentItem
    {
        private string _key;

        private string _value;

        /// <summary>
        /// Every value set, including the first, appends its history item, so the list has at least
        /// one entry after construction.
        /// </summary>
        private List<SessionEnvironmentHistoryItem> _ownHistory = new List<SessionEnvironmentHistoryItem>();

        #region Constructors
        /// <summary>
        /// Initialize a new instance of the <see cref="SessionEnvironmentCurrentItem"/> class.
        /// </summary>
        /// <param name="key">Key</param>
        /// <param name="value">Value</param>
        /// <param name="changeHistory">The history item for initial create</param>
        /// <exception cref="ArgumentNullException">If key or value is null</exception>
        internal SessionEnvironmentCurrentItem(string key, string value, SessionEnvironmentHistoryItem changeHistory)
        {
            // /////////////////////////////////////////////////////////////////////////
            // Check the data
            // /////////////////////////////////////////////////////////////////////////

            // Check the key
            if (!String.IsNullOrEmpty(key))
            {
                // Keys are stored in lower case, so keys differing only in case compare as the
                // same key.
                _key = key.ToLowerInvariant();
            }
            else
            {
                throw new ArgumentNullException("key", "The key is null or empty!");
            }

            // Set Value
            this.SetNewValue(value, changeHistory);
        }

        #region SetNewValue

        /// <summary>
        /// Set a new Value
        /// </summary>
        /// <param name="value">The new Value</param>
        /// <param name="changeHistory">The changehistoryitem</param>
        /// <exception cref="ArgumentNullException">If value is null</exception>
        internal void SetNewValue(string value, SessionEnvironmentHistoryItem changeHistory)
        {
            // /////////////////////////////////////////////////////////////////////////
            // Add history to the own history
            // /////////////////////////////////////////////////////////////////////////
            if (value != null)
                _ownHistory.Add(changeHistory);

            // /////////////////////////////////////////////////////////////////////////
            // Set value
            // /////////////////////////////////////////////////////////////////////////
            if (value != null)
            {
                _value = value;
            }
            else
            {
                throw new ArgumentNullException("value", "The value is null!");
            }
        }

        #endregion

        #endregion

        #region Public methods

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            return String.Format("{0}={1}", _key, _value);
        }

        #endregion

        #region Class Member Overrides
        /// <summary>
        /// Returns a value indicating whether the specified object is a <see cref="SessionEnvironmentCurrentItem"/> and is equal to the current <see cref="SessionEnvironmentCurrentItem"/>.
        /// </summary>
        /// <param name="obj">Object to compare with the current <see cref="SessionEnvironmentCurrentItem"/>.</param>
        /// <returns><value>True</value>if the objects are equal; otherwise <value>false</value></returns>
        public override bool Equals(object obj)
        {
            // Equal means same key and value ignoring case and equal history lists; the same
            // reference is always equal.
            bool result = false;
            SessionEnvironmentCurrentItem item = obj as SessionEnvironmentCurrentItem;
            if (item != null)
            {
                if (obj == this)
                {
                    result = true;
                }
                else
                {
                    result = true;
                    if (String.Compare(_key, item._key, true) != 0)
                    {
                        result = false;
                    }
                    else if (String.Compare(_value, item._value, true) != 0)
                    {
                        result = false;
                    }
                    else if (!ListTools.EqualList(_ownHistory, item._ownHistory))
                    {
                        result = false;
                    }
                }
            }
            return result;
        }

        #endregion

        #region Public properties

        public string Key
        {
            get { return _key; }
        }



        public string Value
        {
            get { return _value; }
        }



        /// <summary>
        /// Returns the last History Item
        /// </summary>
        public SessionEnvironmentHistoryItem LastHistoryItem
        {
            get
            {
                SessionEnvironmentHistoryItem lastItem = null;
                // Count is never negative, so this test always passes; an empty history would
                // throw here rather than return null.
                if (_ownHistory != null && _ownHistory.Count >= 0)
                {
                    lastItem = _ownHistory[_ownHistory.Count - 1];
                }
                return lastItem;
            }
        }

        #endregion
    }
}
