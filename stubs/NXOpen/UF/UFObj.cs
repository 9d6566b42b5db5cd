// Stand-in for the NX Open API (not NX): object calls on the part model - cycling the objects of
// a part (from Tag.Null back to Tag.Null), type, name, status, display properties, deleting.
using System;
using System.Collections.Generic;

namespace NXOpen.UF
{
    public class UFObj
    {
        public struct DispProps
        {
            public int layer;
            public int color;
            public int blank_status;
            public int line_width;
            public int font;
        }

        internal UFObj()
        {
        }

        /// <summary>
        /// The object after obj in the part (the first one for Tag.Null); Tag.Null after the last.
        /// </summary>
        public Tag CycleAll(Tag part, Tag obj)
        {
            return Next(part, obj, -1);
        }

        public void CycleObjsInPart(Tag part, int type, ref Tag obj)
        {
            obj = Next(part, obj, type);
        }

        internal static Tag Next(Tag part, Tag obj, int type)
        {
            List<NXObject> objects = Model.Part(part).Objects;
            int index = -1;
            if (obj != Tag.Null)
            {
                index = objects.IndexOf(Model.Object(obj));
                if (index < 0)
                    throw new NXException("Object " + (uint)obj + " is not in part " + (uint)part);
            }
            for (int i = index + 1; i < objects.Count; i++)
            {
                if (type < 0 || objects[i].Type == type)
                    return objects[i].Tag;
            }
            return Tag.Null;
        }

        public void AskTypeAndSubtype(Tag obj, out int type, out int subtype)
        {
            NXObject o = Model.Object(obj);
            type = o.Type;
            subtype = o.Subtype;
        }

        public void AskName(Tag obj, out string name)
        {
            name = Model.Object(obj).Name;
            if (String.IsNullOrEmpty(name))
                throw new NXException("Object " + (uint)obj + " has no name");
        }

        public int AskStatus(Tag obj)
        {
            return Model.Object(obj).Status;
        }

        public void IsDisplayable(Tag obj, out bool isDisplayable)
        {
            isDisplayable = Model.Object(obj).Displayable;
        }

        public void AskDisplayProperties(Tag obj, out DispProps props)
        {
            NXObject o = Model.Displayable(obj);
            props = new DispProps();
            props.layer = o.LayerNumber;
            props.color = o.Color;
            props.blank_status = o.BlankStatus;
            props.line_width = o.LineWidth;
            props.font = o.Font;
        }

        public void SetBlankStatus(Tag obj, int blankStatus)
        {
            Model.Displayable(obj).BlankStatus = blankStatus;
        }

        public void SetColor(Tag obj, int color)
        {
            Model.Displayable(obj).Color = color;
        }

        public void SetFont(Tag obj, int font)
        {
            Model.Displayable(obj).Font = font;
        }

        public void SetLayer(Tag obj, int layer)
        {
            NXObject o = Model.Displayable(obj);
            Model.CheckLayer(layer);
            o.LayerNumber = layer;
        }

        public void SetLineWidth(Tag obj, int lineWidth)
        {
            Model.Displayable(obj).LineWidth = lineWidth;
        }

        public void DeleteObject(Tag obj)
        {
            Model.Delete(Model.Object(obj));
        }

        public void AskOwningPart(Tag obj, out Tag owningPart)
        {
            Part part = Model.Object(obj).OwningPart;
            owningPart = part == null ? Tag.Null : part.Tag;
        }
    }
}
