// Stand-in for the NX Open API (not NX): the in-memory part model of the session. It hands out
// the tags, finds objects by tag (an unknown tag is an NXException), holds the loaded parts and
// the work part, and checks and deletes objects for the UF calls.
using System;
using System.Collections.Generic;
using NXOpen.Assemblies;

namespace NXOpen
{
    internal static class Model
    {
        // Type numbers of the objects the model knows by kind.
        internal const int GroupType = 15;
        internal const int ComponentType = 63;
        internal const int PartOccurrenceSubtype = 1;
        internal const int RefSetType = 64;
        internal const int InstanceType = 68;
        internal const int SolidType = 70;
        internal const int FacetType = 139;
        internal const int FeatureType = 205;
        internal const int AliveStatus = 3;
        internal const string EntirePart = "Entire Part";
        internal const string EmptyPart = "Empty";

        private static readonly Dictionary<Tag, TaggedObject> _objects = new Dictionary<Tag, TaggedObject>();
        private static uint _lastTag = 0;

        /// <summary>
        /// Loaded parts; the first one is the work and display part.
        /// </summary>
        internal static readonly List<Part> Parts = new List<Part>();

        internal static Part Work
        {
            get { return Parts.Count > 0 ? Parts[0] : null; }
        }

        internal static Tag Register(TaggedObject obj)
        {
            _lastTag++;
            Tag tag = (Tag)_lastTag;
            _objects.Add(tag, obj);
            return tag;
        }

        /// <summary>
        /// Forgets every part and object; the next tag is 1 again.
        /// </summary>
        internal static void Clear()
        {
            _objects.Clear();
            Parts.Clear();
            _lastTag = 0;
        }

        internal static TaggedObject Get(Tag tag)
        {
            TaggedObject obj;
            if (!_objects.TryGetValue(tag, out obj))
                throw new NXException("Invalid tag " + (uint)tag);
            return obj;
        }

        internal static NXObject Object(Tag tag)
        {
            NXObject obj = Get(tag) as NXObject;
            if (obj == null)
                throw new NXException("Tag " + (uint)tag + " is no object");
            return obj;
        }

        /// <summary>
        /// The object, which must be of the given type.
        /// </summary>
        internal static NXObject Object(Tag tag, int type, string what)
        {
            NXObject obj = Object(tag);
            if (obj.Type != type)
                throw new NXException("Tag " + (uint)tag + " is no " + what);
            return obj;
        }

        internal static Part Part(Tag tag)
        {
            Part part = Get(tag) as Part;
            if (part == null)
                throw new NXException("Tag " + (uint)tag + " is no part");
            return part;
        }

        internal static Component Component(Tag tag)
        {
            Component comp = Get(tag) as Component;
            if (comp == null)
                throw new NXException("Tag " + (uint)tag + " is no occurrence");
            return comp;
        }

        internal static NXObject Displayable(Tag tag)
        {
            NXObject obj = Object(tag);
            if (!obj.Displayable)
                throw new NXException("Object " + (uint)tag + " is not displayable");
            return obj;
        }

        internal static void CheckLayer(int layer)
        {
            if (layer < 1 || layer > 256)
                throw new NXException("Invalid layer " + layer);
        }

        /// <summary>
        /// Adds objects to a reference set: live objects of the set's own part, no parts and no
        /// reference sets; an object that is already a member is not added twice.
        /// </summary>
        internal static void AddMembers(NXObject refSet, Tag[] members, int count)
        {
            if (count < 0 || (count > 0 && (members == null || members.Length < count)))
                throw new NXException("Invalid member count " + count);
            for (int i = 0; i < count; i++)
            {
                NXObject member = Object(members[i]);
                if (member is Part || member.OwningPart != refSet.OwningPart || member.Type == RefSetType || member.Status != AliveStatus)
                    throw new NXException("Object " + (uint)members[i] + " cannot be a member of reference set " + refSet.Name);
                if (!refSet.Members.Contains(member))
                    refSet.Members.Add(member);
            }
        }

        /// <summary>
        /// Removes an object from its part and from every group and reference set; an instance
        /// goes together with its component and a component with its instance.
        /// </summary>
        internal static void Delete(NXObject obj)
        {
            if (obj is Part || obj.OwningPart == null || !obj.OwningPart.Objects.Contains(obj))
                throw new NXException("Object " + (uint)obj.Tag + " cannot be deleted");
            List<NXObject> gone = new List<NXObject>();
            gone.Add(obj);
            if (obj.Occurrence != null)
                gone.Add(obj.Occurrence);
            Component comp = obj as Component;
            if (comp != null && comp.Instance != null)
                gone.Add(comp.Instance);
            foreach (NXObject g in gone)
            {
                obj.OwningPart.Objects.Remove(g);
                _objects.Remove(g.Tag);
                foreach (NXObject other in obj.OwningPart.Objects)
                {
                    other.Members.Remove(g);
                    if (other.Solid == g)
                        other.Solid = null;
                }
            }
        }

        internal static string IdOf(NXObject obj)
        {
            return String.IsNullOrEmpty(obj.Id) ? "tag" + (uint)obj.Tag : obj.Id;
        }
    }
}
