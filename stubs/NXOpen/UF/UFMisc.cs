// Stand-in for the NX Open API (not NX): the smaller UF function groups - display switch, menu,
// text translation, group members, feature type and name, and the link calls (the part model has
// no links, so every object answers "no link").
using System;

namespace NXOpen.UF
{
    public class UFDisp
    {
        internal UFDisp()
        {
        }

        public void SetDisplay(int display)
        {
        }

        public void RegenerateDisplay()
        {
        }
    }

    public class UFUi
    {
        internal UFUi()
        {
        }

        /// <summary>
        /// Shows up to 14 items; returns 1 = back, 2 = cancel, 5.. = item 0... The answer comes
        /// from NXOpen.StandIn.Menu (a queued answer, else a line read from the console).
        /// </summary>
        public int DisplayMenu(string title, int defaultItem, string[] items, int count)
        {
            if (items == null || count < 0 || count > 14 || count > items.Length)
                throw new NXException("Invalid menu");
            string[] shown = new string[count];
            Array.Copy(items, shown, count);
            return StandIn.Menu.Answer(title, shown);
        }
    }

    public class UFText
    {
        internal UFText()
        {
        }

        /// <summary>
        /// The stand-in has no text table: the result is the source text.
        /// </summary>
        public void TranslateString(string source, int size, ref string result)
        {
            result = source;
        }
    }

    public class UFGroup
    {
        internal UFGroup()
        {
        }

        public void AskGroupData(Tag group, out Tag[] members, out int count)
        {
            NXObject g = Model.Object(group, Model.GroupType, "group");
            members = new Tag[g.Members.Count];
            for (int i = 0; i < members.Length; i++)
                members[i] = g.Members[i].Tag;
            count = members.Length;
        }
    }

    public class UFModl
    {
        internal UFModl()
        {
        }

        public void AskFeatType(Tag feature, out string featureType)
        {
            featureType = Model.Object(feature, Model.FeatureType, "feature").FeatureType ?? "";
        }

        public void AskFeatName(Tag feature, out string featureName)
        {
            featureName = Model.Object(feature, Model.FeatureType, "feature").Name;
        }
    }

    public class UFWave
    {
        internal UFWave()
        {
        }

        public void AskLinkXform(Tag obj, out Tag xform)
        {
            Model.Object(obj);
            xform = Tag.Null;
        }
    }

    public class UFSo
    {
        internal UFSo()
        {
        }

        public void IsSo(Tag obj, out bool isSo)
        {
            Model.Object(obj);
            isSo = false;
        }

        public void IsAssyCtxtXform(Tag xform, out bool isAssyCtxt)
        {
            Model.Object(xform);
            isAssyCtxt = false;
        }

        public void AskAssyCtxtPartOcc(Tag xform, Tag rootOcc, out Tag partOcc)
        {
            throw new NXException("Object " + (uint)xform + " is no assembly context transform");
        }
    }
}
