/*
 * Wraps one NX reference set, identified by its tag, and caches its name, type, subtype, members,
 * origin and orientation as read through the UF session. The constructor reads the object at once
 * and rejects any tag whose type code is not 64. Members to add are queued with AddNXNewMember and
 * written in one call by SetNXNewMembers, which then rereads the set. The cached fields change
 * only in ReadReferenceSet, so they can lag behind edits made to the part elsewhere.
 */
using Welnevik.NX;
using log4net;
using NXOpen;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace Welnevik
{
    public class NXReferenceSet
    {
        // Logger
        [NonSerialized]
        protected static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private NXBasic _nxBasic;
        private Tag _tag;
        private string _nxName;
        private int _nxType;
        private int _nxSubtype;
        /// <summary>
        /// Nine values filled in place by AskRefSetData; ReportReferenceSet prints them as three
        /// rows of three.
        /// </summary>
        private double[] _nxMatrix;
        private double[] _nxOrigin;
        private List<Tag> _nxMembers = new List<Tag>();
        /// <summary>
        /// Pending members not yet written to NX, kept apart from _nxMembers until SetNXNewMembers
        /// succeeds.
        /// </summary>
        private List<Tag> _nxNewMembers = new List<Tag>();

        public NXReferenceSet(NXBasic nxBasic, Tag tag)
        {
            _nxOrigin = new double[3];
            _nxMatrix = new double[9];

            if (nxBasic != null)
                _nxBasic = nxBasic;
            else
                throw new Exception("No NXBasic configuration found!");

            if (tag != NXOpen.Tag.Null)
                _tag = tag;
            else
                throw new Exception("No tag found!");

            // ReadReferenceSet logs NX errors instead of throwing, so this type check is what
            // turns an unreadable tag, or a tag of another object type, into an exception.
            if (!ReadReferenceSet() || _nxType != 64)
                throw new Exception("No \"ReferenceSet\" Type found!");
        }

        public bool ReadReferenceSet()
        {
            bool success = true;

            if (_tag != NXOpen.Tag.Null)
            {
                try
                {
                    int nxtype;
                    int nxsubtype;
                    _nxBasic.UFSession.Obj.AskTypeAndSubtype(_tag, out nxtype, out nxsubtype);
                    _nxType = nxtype;
                    _nxSubtype = nxsubtype;

                    string nxname;
                    _nxBasic.UFSession.Obj.AskName(_tag, out nxname);
                    _nxName = nxname;

                    int nrofmembers;
                    Tag[] nxmembertags;
                    // Cleared before the query so that a reread replaces the members rather than
                    // appending duplicates.
                    _nxMembers.Clear();
                    _nxBasic.UFSession.Assem.AskRefSetMembers(_tag, out nrofmembers, out nxmembertags);
                    if (nrofmembers > 0)
                    {
                        for (int i = 0; i < nrofmembers; i++)
                        {
                            _nxMembers.Add(nxmembertags[i]);
                        }
                    }

                    string nxrefsetname;
                    // Only the origin and matrix are taken from this call; it fills the arrays
                    // allocated in the constructor in place.
                    _nxBasic.UFSession.Assem.AskRefSetData(_tag, out nxrefsetname, _nxOrigin, _nxMatrix, out nrofmembers, out nxmembertags);
                }
                catch (NXException ex)
                {
                    // An NX error stops the read midway: fields read earlier keep their new
                    // values, later ones keep their previous ones, and the method still returns
                    // true.
                    _log.DebugFormat("ReadReferenceSet-Exception:" + ex.Message);
                }
            }
            return success;
        }

        public void ReportReferenceSet()
        {
            if (_tag != NXOpen.Tag.Null)
            {
                try
                {
                    _log.DebugFormat("   Name: {0} (Tag: {1})", _nxName, _tag);
                    _log.DebugFormat("   Type: {0} (Subtype: {1})", _nxType.ToString(CultureInfo.InvariantCulture), _nxSubtype.ToString(CultureInfo.InvariantCulture));
                    _log.DebugFormat("   Members: {0}", _nxMembers.Count);
                    _log.DebugFormat("   Matrix: {0}/{1}/{2}", _nxMatrix[0], _nxMatrix[1], _nxMatrix[2]);
                    _log.DebugFormat("           {0}/{1}/{2}", _nxMatrix[3], _nxMatrix[4], _nxMatrix[5]);
                    _log.DebugFormat("           {0}/{1}/{2}", _nxMatrix[6], _nxMatrix[7], _nxMatrix[8]);
                    _log.DebugFormat("   Origin: {0}/{1}/{2}", _nxOrigin[0], _nxOrigin[1], _nxOrigin[2]);

                    // The builder is reused for each member, so it is cleared before each line.
                    StringBuilder sb = new StringBuilder("");
                    string membername = "";
                    int membertype = 0;
                    int membersubtype = 0;
                    foreach (Tag tag in _nxMembers)
                    {
                        sb.Length = 0;
                        try
                        {
                            _nxBasic.UFSession.Obj.AskName(tag, out membername);
                        }
                        catch (NXException)
                        {
                            // A member whose name cannot be read is shown as "?", but a failing
                            // type query below ends the whole listing through the outer catch.
                            membername = "?";
                        }
                        _nxBasic.UFSession.Obj.AskTypeAndSubtype(tag, out membertype, out membersubtype);
                        sb.AppendFormat(CultureInfo.InvariantCulture, "      Member: {0} (Tag:{1} Type:{2} Subtype:{3})",
                            membername, tag, membertype, membersubtype);
                        _log.Debug(sb.ToString());
                    }
                }
                catch (NXException ex)
                {
                    _log.Debug("ReportReferenceSet-Exception:" + ex.Message);
                }
            }
        }

        public Tag Tag
        {
            get { return _tag; }
        }
        public string NXName
        {
            get { return _nxName; }
        }
        public int NXType
        {
            get { return _nxType; }
        }
        public int NXSubtype
        {
            get { return _nxSubtype; }
        }
        public ReadOnlyCollection<Tag> NXMembers
        {
            // Wraps the live list without copying, so the view also shows members reread later by
            // ReadReferenceSet.
            get { return new ReadOnlyCollection<Tag>(_nxMembers); }
        }
        public bool AddNXNewMember(Tag newMember)
        {
            bool added = false;

            // A tag already in the set or already queued is refused; for example, adding the same
            // new tag twice returns true and then false.
            if (!_nxMembers.Contains(newMember))
            {
                if (!_nxNewMembers.Contains(newMember))
                {
                    _nxNewMembers.Add(newMember);
                    added = true;
                }
            }
            return added;
        }

        public bool SetNXNewMembers()
        {
            bool success = false;
            try
            {
                if (_nxNewMembers.Count > 0)
                {
                    _nxBasic.UFSession.Assem.AddRefSetMembers(_tag, _nxNewMembers.Count, _nxNewMembers.ToArray());
                    // Cleared only after the NX call returns; if it throws, the queue stays and
                    // success stays false, so a later call retries the same tags.
                    _nxNewMembers.Clear();
                }
                // Rereading moves the just-added tags into _nxMembers, so AddNXNewMember refuses
                // them afterwards. With an empty queue, the method just refreshes and returns
                // true.
                ReadReferenceSet();
                success = true;
            }
            catch (NXException ex)
            {
                _log.Debug(" Exception: " + ex.Message);
            }
            return success;
        }
    }
}
