/*
 * Records one environment change: a numeric id, the FeaturePropEnv it concerns, a description and
 * the moment the object was created. Two flags, set only from within the assembly, mark whether a
 * user entry or a settings file replaced the change.
 */
using System;

namespace Welnevik.Lib.Config
{
    /// <summary>
    /// This object stores an environment change.
    /// </summary>
    [Serializable]
    public class SessionEnvironmentHistoryItem
    {
        #region Member
        private int _changeId;
        private FeaturePropEnv _prop;
        private DateTime _date;
        private string _description;
        private bool _replacedByUser;
        private bool _replacedBySettingsfile;
        #endregion

        /// <summary>
        /// The date is taken at construction. A null prop or a null description throws
        /// ArgumentNullException, while an empty description is accepted.
        /// </summary>
        internal SessionEnvironmentHistoryItem(int id, FeaturePropEnv prop, string description)
        {
            _changeId = id;
            _date = DateTime.Now;

            if (prop != null)
                _prop = prop;
            else
                throw new ArgumentNullException("key", "The key is null or empty!");



            if (description != null)
                _description = description;
            else
                throw new ArgumentNullException("description", "The description is null!");

        }

        /// <summary>
        /// Produces one semicolon-separated line: id, date in the "u" pattern, name=value of the
        /// property, and the description.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0};{1:u};{2}={3};{4}", _changeId, _date, _prop.Name, _prop.Value, _description);
        }
        /// <summary>
        /// Compares the id, the property, the exact date and the description, the last ignoring
        /// case. The two Replaced flags are not part of equality.
        /// </summary>
        public override bool Equals(object obj)
        {
            bool ret = false;

            var act = obj as SessionEnvironmentHistoryItem;
            if (act != null)
            {
                if (obj == this)
                {
                    ret = true;
                }
                else
                {
                    ret = true;
                    if (_changeId != act._changeId) ret = false;
                    else if (!_prop.Equals(act._prop)) ret = false;
                    else if (!_date.Equals(act._date)) ret = false;
                    else if (string.Compare(_description, act._description, true) != 0) ret = false;
                }
            }

            return ret;
        }


        public Int32 Id
        {
            get
            {
                return _changeId;
            }
        }
        public FeaturePropEnv Property
        {
            get
            {
                return _prop;
            }
        }

        public DateTime Date
        {
            get
            {
                return _date;
            }
        }

        public string Description
        {
            get
            {
                return _description;
            }
        }

        public bool ReplacedByUser
        {
            get
            {
                return _replacedByUser;
            }
            // Only code in the same assembly can mark an item as replaced.
            internal set { _replacedByUser = value; }
        }
        public bool ReplacedBySettingsfile
        {
            get
            {
                return _replacedBySettingsfile;
            }
            internal set { _replacedBySettingsfile = value; }
        }
    }
}
