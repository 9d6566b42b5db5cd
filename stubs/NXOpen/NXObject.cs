// Stand-in for the NX Open API (not NX): tags, the error type and the base object classes. An
// NXObject is an object of the in-memory part model and carries the properties that the UF calls
// read and change (type, subtype, status, name, layer, colour, font, line width, blank status).
using System.Collections.Generic;
using NXOpen.Assemblies;

namespace NXOpen
{
    /// <summary>
    /// Handle of an object in the session; Null is no object.
    /// </summary>
    public enum Tag : uint
    {
        Null = 0
    }

    /// <summary>
    /// Error of a call, e.g. on a tag that names no object.
    /// </summary>
    public class NXException : System.Exception
    {
        internal NXException(string message)
            : base(message)
        {
        }
    }

    public class TaggedObject
    {
        internal TaggedObject()
        {
            Tag = Model.Register(this);
        }

        public Tag Tag { get; private set; }
    }

    public class NXObject : TaggedObject
    {
        public enum AttributeType
        {
            Any
        }

        internal NXObject(Part owningPart, int type, int subtype, bool displayable)
        {
            OwningPart = owningPart;
            Type = type;
            Subtype = subtype;
            Displayable = displayable;
            Name = "";
        }

        public string Name { get; internal set; }

        /// <summary>
        /// The part of a component; null for an object that is no occurrence.
        /// </summary>
        public NXObject Prototype
        {
            get { return PrototypeObject; }
        }

        // The model's data of the object.
        internal string Id;
        internal Part OwningPart;
        internal int Type;
        internal int Subtype;
        internal int Status = Model.AliveStatus;
        internal bool Displayable;
        internal int LayerNumber = 1;
        internal int Color;
        internal int Font;
        internal int LineWidth;
        internal int BlankStatus;
        internal NXObject PrototypeObject;
        /// <summary>Members of a group or a reference set.</summary>
        internal List<NXObject> Members = new List<NXObject>();
        /// <summary>The solid that a faceted model was made of.</summary>
        internal NXObject Solid;
        /// <summary>Feature type of a feature, e.g. EXTRACT_BODY.</summary>
        internal string FeatureType;
        /// <summary>Origin and matrix of a reference set.</summary>
        internal double[] Origin = new double[3];
        internal double[] Matrix = new double[] { 1, 0, 0, 0, 1, 0, 0, 0, 1 };
        /// <summary>The part occurrence (component) of an instance.</summary>
        internal Component Occurrence;
    }

    public static class Update
    {
        public enum Option
        {
            Now
        }
    }

    public class UI
    {
        private static readonly UI _ui = new UI();

        private UI()
        {
        }

        public static UI GetUI()
        {
            return _ui;
        }
    }
}
