// Stand-in for the NX Open API (not NX): components and the component assembly. A component is
// the part occurrence of an instance of another part under the root occurrence of the part that
// holds the instance (one level: a child component has no children); it has a current reference
// set and the instance's user attributes (title -> text).
using System;
using System.Collections.Generic;

namespace NXOpen.Assemblies
{
    public class Component : NXObject
    {
        internal Component(Part owningPart, NXObject prototype, NXObject instance)
            : base(owningPart, Model.ComponentType, Model.PartOccurrenceSubtype, instance != null)
        {
            PrototypeObject = prototype;
            Instance = instance;
            if (instance != null)
                instance.Occurrence = this;
        }

        /// <summary>The instance this is the occurrence of; null for a root occurrence.</summary>
        internal readonly NXObject Instance;
        internal string RefSet = Model.EntirePart;
        internal readonly Dictionary<string, string> Attributes = new Dictionary<string, string>();

        public Component[] GetChildren()
        {
            List<Component> children = new List<Component>();
            if (Instance == null)
            {
                foreach (NXObject obj in OwningPart.Objects)
                {
                    Component child = obj as Component;
                    if (child != null)
                        children.Add(child);
                }
            }
            return children.ToArray();
        }

        public string DisplayName
        {
            get { return String.IsNullOrEmpty(Name) ? PrototypeObject.Name : Name; }
        }

        public string ReferenceSet
        {
            get { return RefSet; }
        }

        public ComponentAssembly DirectOwner
        {
            get { return OwningPart.Assembly; }
        }

        public string EntirePartRefsetName
        {
            get { return Model.EntirePart; }
        }

        public string EmptyPartRefsetName
        {
            get { return Model.EmptyPart; }
        }

        /// <summary>
        /// Sets a text attribute of the instance; only index -1 (no array) is known.
        /// </summary>
        public void SetInstanceUserAttribute(string title, int index, string value, Update.Option option)
        {
            CheckAttribute(title, index);
            Attributes[title] = value ?? "";
        }

        public string GetInstanceUserAttributeAsString(string title, NXObject.AttributeType type, int index)
        {
            CheckAttribute(title, index);
            string value;
            if (!Attributes.TryGetValue(title, out value))
                throw new NXException("Attribute " + title + " not found");
            return value;
        }

        private void CheckAttribute(string title, int index)
        {
            if (Instance == null)
                throw new NXException("A root occurrence has no instance attributes");
            if (String.IsNullOrEmpty(title) || index != -1)
                throw new NXException("Invalid attribute " + title + " [" + index + "]");
        }
    }

    public class ComponentAssembly
    {
        internal ComponentAssembly(Part part)
        {
            OwningPart = part;
        }

        internal readonly Part OwningPart;

        /// <summary>
        /// Gives the component the entire part, the empty or a reference set of its part (found
        /// ignoring case); a part that is not loaded takes any name.
        /// </summary>
        public void ReplaceReferenceSet(Component component, string referenceSet)
        {
            if (component == null || component.OwningPart != OwningPart || component.Instance == null || String.IsNullOrEmpty(referenceSet))
                throw new NXException("Invalid component or reference set name");
            string name = null;
            if (String.Compare(referenceSet, Model.EntirePart, StringComparison.OrdinalIgnoreCase) == 0)
                name = Model.EntirePart;
            else if (String.Compare(referenceSet, Model.EmptyPart, StringComparison.OrdinalIgnoreCase) == 0)
                name = Model.EmptyPart;
            else
            {
                Part part = component.PrototypeObject as Part;
                if (part == null)
                    name = referenceSet;
                else
                {
                    foreach (NXObject obj in part.Objects)
                    {
                        if (obj.Type == Model.RefSetType && String.Compare(obj.Name, referenceSet, StringComparison.OrdinalIgnoreCase) == 0)
                            name = obj.Name;
                    }
                }
            }
            if (name == null)
                throw new NXException("Reference set " + referenceSet + " not found in " + component.PrototypeObject.Name);
            component.RefSet = name;
        }
    }
}
