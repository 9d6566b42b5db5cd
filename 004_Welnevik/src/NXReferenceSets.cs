/*
 * Collects the reference sets of one NX part into a list of NXReferenceSet wrappers when
 * constructed, and keeps that list in step as sets are created or deleted through this class.
 * Lookups go by tag or by case-insensitive name over the cached list rather than querying NX
 * again, so sets added or removed in the part by other code are not seen. GetReferenceSet by name
 * can delete an existing match first and then create a fresh empty set in its place.
 */
using Welnevik.NX;
using log4net;
using NXOpen;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Reflection;

namespace Welnevik
{
    public class NXReferenceSets
    {
        // Logger
        [NonSerialized]
        protected static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private NXBasic _nxBasic;
        private Part _part;
        private List<NXReferenceSet> _refsets = new List<NXReferenceSet>();

        public NXReferenceSets(NXBasic nxBasic, Part part)
        {
            if (nxBasic != null)
                _nxBasic = nxBasic;
            else
                throw new Exception("No NXBasic configuration found!");

            if (part != null)
                _part = part;
            else
                throw new Exception("No Part found!");

            _refsets = GetRefSets(_part);
        }

        private List<NXReferenceSet> GetRefSets(Part part)
        {
            List<NXReferenceSet> refsets = new List<NXReferenceSet>();
            try
            {
                Tag tag = NXOpen.Tag.Null;
                int nxtype = -1;
                int nxsubtype = -1;

                // CycleAll with a null tag returns the part's first object, and with the previous
                // tag it returns the next one; a null result ends the walk.
                tag = _nxBasic.UFSession.Obj.CycleAll(part.Tag, tag);
                while (tag != NXOpen.Tag.Null)
                {
                    _nxBasic.UFSession.Obj.AskTypeAndSubtype(tag, out nxtype, out nxsubtype);
                    if (nxtype == 64) // "ReferenceSet"
                    {
                        // The wrapper constructor throws if the set cannot be read; the catch
                        // below logs that and rethrows, so the whole collection constructor fails
                        // rather than keeping a partial list.
                        NXReferenceSet refset = new NXReferenceSet(_nxBasic, tag);
                        refsets.Add(refset);
                    }
                    tag = _nxBasic.UFSession.Obj.CycleAll(part.Tag, tag);
                }
            }
            catch (Exception ex)
            {
                _log.DebugFormat(" Exception: " + ex.Message);
                throw;
            }

            return refsets;
        }
        public ReadOnlyCollection<NXReferenceSet> ReferenceSets
        {
            get { return new ReadOnlyCollection<NXReferenceSet>(_refsets); }
        }
        public NXReferenceSet GetReferenceSet(Tag tag)
        {
            NXReferenceSet matchRefSet = null;
            // The loop runs to the end without breaking, so if two entries share a tag the later
            // one is returned; null means the tag is not in the list.
            foreach (NXReferenceSet refset in _refsets)
            {
                if (refset.Tag == tag)
                {
                    matchRefSet = refset;
                }
            }
            return matchRefSet;
        }
        public NXReferenceSet GetReferenceSet(string name, bool createIfNotExist, bool deleteIfExist)
        {
            NXReferenceSet matchRefSet = null;
            foreach (NXReferenceSet refset in _refsets)
            {
                // Case-insensitive under the invariant culture, so "MODEL" matches "Model"; as in
                // the tag lookup, the last match wins.
                if (String.Compare(refset.NXName, name, true, CultureInfo.InvariantCulture) == 0)
                {
                    matchRefSet = refset;
                }
            }

            // With both flags set, an existing set is deleted and a new empty one with the same
            // name is created; with createIfNotExist alone, an existing set is returned as is. If
            // the delete fails, the old set stays in the list, and the create step below finds and
            // returns it instead.
            if (matchRefSet != null && deleteIfExist)
            {
                _log.Info("   Delete RefSet: " + name);
                DeleteReferenceSet(matchRefSet.Tag);
                matchRefSet = null;
            }
            if (matchRefSet == null && createIfNotExist)
            {
                _log.Info("   Create RefSet: " + name);
                Tag[] members = new Tag[0];
                matchRefSet = CreateReferneceSet(name, members);
            }
            return matchRefSet;
        }
        internal NXReferenceSet CreateReferneceSet(string name, Tag[] members)
        {
            NXReferenceSet refset = null;
            try
            {
                // Checked again here so that a direct call with an existing name returns that set
                // instead of creating a second one.
                refset = GetReferenceSet(name, false, false);
                if (refset == null)
                {
                    Tag tag = NXOpen.Tag.Null;
                    // A new set starts with the identity orientation and an origin of zero. The
                    // member count passed is the array length, which is zero when called from
                    // GetReferenceSet.
                    double[] mx = new double [] { 1.0, 0.0, 0.0,
                                                    0.0, 1.0, 0.0,
                                                    0.0, 0.0, 1.0 };
                    double[] org = new double[3];
                    _nxBasic.UFSession.Assem.CreateRefSet(name, org, mx, members, members.GetLength(0), out tag);

                    refset = new NXReferenceSet(_nxBasic, tag);
                    _refsets.Add(refset);
                }
            }
            catch (NXException ex)
            {
                // NX errors are logged and null is returned, and GetReferenceSet passes that null
                // straight on to its caller.
                _log.Debug(" Exception: " + ex.Message);
            }
            return refset;
        }

        public bool DeleteReferenceSet(Tag tag)
        {
            bool deleted = false;
            try
            {
                NXReferenceSet refset = GetReferenceSet(tag);
                // A tag not in the list returns false without any NX call.
                if (refset != null)
                {
                    // Removed from the list only after the NX delete, so a failed delete keeps the
                    // list and the part in step.
                    _nxBasic.UFSession.Obj.DeleteObject(refset.Tag);
                    _refsets.Remove(refset);
                    deleted = true;
                }
            }
            catch (NXException ex)
            {
                _log.Fatal(" Exception: " + ex.Message);
            }
            return deleted;
        }
        public bool IsReferencecSetExist(string name)
        {
            bool exist = false;
            // Uses the same name comparison as GetReferenceSet but stops at the first match.
            foreach (NXReferenceSet refset in _refsets)
            {
                if (String.Compare(refset.NXName, name, true, CultureInfo.InvariantCulture) == 0)
                {
                    exist = true;
                    break;
                }
            }
            return exist;
        }
    }
}
