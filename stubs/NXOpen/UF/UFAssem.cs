// Stand-in for the NX Open API (not NX): assembly calls on the part model - instances of a part,
// reference sets (made in the work part, found again by their name, filled with members of their
// part), root and part occurrences, component data and prototypes.
using System;
using NXOpen.Assemblies;

namespace NXOpen.UF
{
    public class UFAssem
    {
        internal UFAssem()
        {
        }

        public Tag CycleInstOfPart(Tag part, Tag instance)
        {
            return UFObj.Next(part, instance, Model.InstanceType);
        }

        /// <summary>
        /// Makes a reference set in the work part; the name must be new in the part.
        /// </summary>
        public void CreateRefSet(string name, double[] origin, double[] matrix, Tag[] members, int count, out Tag refSet)
        {
            Part part = Model.Work;
            if (part == null)
                throw new NXException("No work part");
            if (String.IsNullOrEmpty(name) || origin == null || origin.Length < 3 || matrix == null || matrix.Length < 9)
                throw new NXException("Invalid reference set data");
            foreach (NXObject obj in part.Objects)
            {
                if (obj.Type == Model.RefSetType && String.Compare(obj.Name, name, StringComparison.OrdinalIgnoreCase) == 0)
                    throw new NXException("Reference set " + name + " exists already");
            }
            NXObject set = new NXObject(part, Model.RefSetType, 0, false);
            set.Name = name;
            Array.Copy(origin, set.Origin, 3);
            Array.Copy(matrix, set.Matrix, 9);
            Model.AddMembers(set, members, count);
            part.Objects.Add(set);
            refSet = set.Tag;
        }

        public void AskRefSetMembers(Tag refSet, out int count, out Tag[] members)
        {
            members = MemberTags(Model.Object(refSet, Model.RefSetType, "reference set"));
            count = members.Length;
        }

        /// <summary>
        /// Name and members of a reference set; origin (3) and matrix (9) go into the caller's arrays.
        /// </summary>
        public void AskRefSetData(Tag refSet, out string name, double[] origin, double[] matrix, out int count, out Tag[] members)
        {
            NXObject set = Model.Object(refSet, Model.RefSetType, "reference set");
            if (origin == null || origin.Length < 3 || matrix == null || matrix.Length < 9)
                throw new NXException("Invalid origin or matrix array");
            name = set.Name;
            Array.Copy(set.Origin, origin, 3);
            Array.Copy(set.Matrix, matrix, 9);
            members = MemberTags(set);
            count = members.Length;
        }

        public void AddRefSetMembers(Tag refSet, int count, Tag[] members)
        {
            Model.AddMembers(Model.Object(refSet, Model.RefSetType, "reference set"), members, count);
        }

        public Tag AskRootPartOcc(Tag part)
        {
            return Model.Part(part).Root.Tag;
        }

        /// <summary>
        /// The component of the instance when partOcc is the root occurrence of the instance's
        /// part, else Tag.Null.
        /// </summary>
        public Tag AskPartOccOfInst(Tag partOcc, Tag instance)
        {
            Component occ = Model.Component(partOcc);
            NXObject inst = Model.Object(instance, Model.InstanceType, "instance");
            if (occ == inst.OwningPart.Root && inst.Occurrence != null)
                return inst.Occurrence.Tag;
            return Tag.Null;
        }

        public bool IsOccurrence(Tag obj)
        {
            return Model.Object(obj) is Component;
        }

        /// <summary>
        /// Part file name, reference set and instance name of a component; origin (3), matrix (9)
        /// and transform (4x4) go into the caller's arrays (the stand-in places nothing: zero origin,
        /// identity).
        /// </summary>
        public void AskComponentData(Tag component, out string partName, out string refSetName, out string instanceName, double[] origin, double[] csysMatrix, double[,] transform)
        {
            Component comp = Model.Component(component);
            if (origin == null || origin.Length < 3 || csysMatrix == null || csysMatrix.Length < 9 || transform == null || transform.GetLength(0) < 4 || transform.GetLength(1) < 4)
                throw new NXException("Invalid component data arrays");
            Part part = comp.PrototypeObject as Part;
            partName = part != null ? part.FullPath : comp.PrototypeObject.Name;
            refSetName = comp.RefSet;
            instanceName = comp.Name;
            for (int i = 0; i < 3; i++)
                origin[i] = 0;
            for (int i = 0; i < 9; i++)
                csysMatrix[i] = (i % 4 == 0) ? 1 : 0;
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                    transform[i, j] = (i == j) ? 1 : 0;
        }

        public Tag AskPrototypeOfOcc(Tag occurrence)
        {
            return Model.Component(occurrence).PrototypeObject.Tag;
        }

        private static Tag[] MemberTags(NXObject set)
        {
            Tag[] tags = new Tag[set.Members.Count];
            for (int i = 0; i < tags.Length; i++)
                tags[i] = set.Members[i].Tag;
            return tags;
        }
    }
}
