/*
 * Describes an operating system entry by name and version parts, where build, revision, type and
 * suite may be unset. Equality and hashing use only the name, ignoring case, so two entries with
 * the same name but different versions count as equal in sets and dictionaries.
 */
using System;

namespace Welnevik.Lib.Config
{
	public class OSListItem
	{
        private string _name;
		private int _major;
		private int _minor;
        private int? _build;
        private int? _revision;
        private OSType? _osType;
        private OSSuite? _suite;

        /// <summary>
        /// Requires the exact type OSListItem, so a subclass instance never equals one; two null
        /// names compare equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            bool result = false;
            if (obj != null)
            {
                if (obj.GetType() == typeof(OSListItem))
                {
                    OSListItem data = obj as OSListItem;
                    if (String.Compare(this.Name, data.Name, true) == 0)
                        result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Hashes the name without regard to case, as Equals compares it.
        /// </summary>
        public override int GetHashCode()
        {
            return (Name == null) ? 0 : StringComparer.CurrentCultureIgnoreCase.GetHashCode(Name);
        }

        /// <summary>
        /// Unset nullable parts print as empty text, so Major 6, Minor 1 and nothing else give the
        /// name followed by " (6.1..  )".
        /// </summary>
        public override string ToString()
        {
            return String.Format("{0} ({1}.{2}.{3}.{4} {5} {6})", Name, Major, Minor, Build, Revision, this.OSType, Suite);
        }
        
        public string Name
        {
			get {
				return _name;
			}
			set {
				_name = value;
			}
        }

        /// <summary>
        /// Major and Minor default to 0 and cannot be unset, unlike the nullable parts below.
        /// </summary>
        public int Major
        {
			get {
				return _major;
			}
			set {
				_major = value;
			}
        }

        public int Minor
        {
			get {
				return _minor;
			}
			set {
				_minor = value;
			}
        }

        public int? Build
        {
            get
            {
                return _build;
            }
            set
            {
                _build = value;
            }
        }

        public int? Revision
        {
            get
            {
                return _revision;
            }
            set
            {
                _revision = value;
            }
        }

        public OSType? OSType
        {
            get
            {
                return _osType;
            }
            set
            {
                _osType = value;
            }
        }

        public OSSuite? Suite
        {
            get
            {
                return _suite;
            }
            set
            {
                _suite = value;
            }
        }
    }
}
