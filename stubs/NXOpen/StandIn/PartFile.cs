// Stand-in for the NX Open API (not NX), host side: reads parts into the part model and writes
// them back, in a plain XML format of the stand-in's own (no product's part format):
//
// <Parts>                                 the first Part is opened as work and display part; the
//                                         others are the parts that components point to
//   <Part name="ASSY" path="assy.prt">    name is Part.Name (unique in the file), path is
//                                         Part.FullPath (default: the name)
//     <Layer number="5" state="WorkLayer"/>   states WorkLayer, Selectable, Hidden; a layer not
//                                         listed is Selectable; without a WorkLayer it is layer 1
//     <Object id="n1" type="25" subtype="0" name="PMI_1" layer="200" color="0" font="0" width="0"
//             blank="0" status="3" displayable="true" feature="EXTRACT_BODY"/>
//                                         any object: type is needed, the rest is optional
//                                         (defaults: subtype 0, no name, layer 1, color, font,
//                                         width and blank 0, status 3 = alive, displayable true;
//                                         feature = feature type of a feature, type 205)
//     <Solid id="s1" name="BLOCK" layer="1"/>          a solid body (type 70/0)
//     <Facet id="f1" solid="s1" layer="1"/>            a faceted model (139/0) of the solid s1
//     <Group id="g1" name="PINS"><Member ref="s1"/></Group>       a group (15/0)
//     <RefSet id="r1" name="BODY"><Member ref="s1"/></RefSet>     a reference set (64/0)
//     <Component id="c1" instance="i1" name="BOLT_1" part="BOLT" refset="BODY" layer="1">
//       <Attribute title="WELNEVIK_REFSET" value="BODY"/>
//     </Component>                        an instance (68/0, id i1, not displayable) of the part
//                                         BOLT and its component (63/1, id c1) under the root
//                                         occurrence; refset default "Entire Part"; attributes are
//                                         the instance's user attributes. A part that is not in
//                                         the file is a part that is not loaded: the component's
//                                         Prototype is then no Part.
//   </Part>
//   <Part name="BOLT"> ... </Part>
// </Parts>
//
// Every element takes the common attributes id, name, layer, color, font, width, blank, status
// and displayable (default false for Group, RefSet, true for the others); Object, Facet, Group
// and RefSet also take subtype. Ids are unique in their part, and ref and solid name ids of the
// same part. Save writes all loaded parts in this format, in the order of their objects; objects
// made during the run get the id "tag" + their tag.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml.Linq;
using NXOpen.Assemblies;
using NXOpen.Layer;

namespace NXOpen.StandIn
{
    public static class PartFile
    {
        /// <summary>
        /// Closes what is open and opens the parts of the file; returns the work part.
        /// </summary>
        public static Part Open(string fileName)
        {
            return Read(XDocument.Load(fileName));
        }

        public static Part OpenXml(string xml)
        {
            return Read(XDocument.Parse(xml));
        }

        public static void Save(string fileName)
        {
            Write().Save(fileName);
        }

        public static string ToXml()
        {
            return Write().ToString();
        }

        /// <summary>
        /// No part is open any more and every tag is gone.
        /// </summary>
        public static void Close()
        {
            Model.Clear();
        }

        #region Reading

        private static Part Read(XDocument doc)
        {
            Close();
            if (doc.Root.Name != "Parts")
                throw new InvalidDataException("The root element must be Parts");
            List<XElement> partElements = new List<XElement>(doc.Root.Elements("Part"));
            if (partElements.Count == 0)
                throw new InvalidDataException("No Part in the file");
            try
            {
                foreach (XElement p in partElements)
                {
                    string name = Need(p, "name");
                    if (FindPart(name) != null)
                        throw new InvalidDataException("Part " + name + " twice in the file");
                    Model.Parts.Add(new Part(name, (string)p.Attribute("path") ?? name));
                }
                for (int i = 0; i < partElements.Count; i++)
                    ReadPart(partElements[i], Model.Parts[i]);
            }
            catch (Exception)
            {
                Close();
                throw;
            }
            return Model.Work;
        }

        private static void ReadPart(XElement partElement, Part part)
        {
            Dictionary<string, NXObject> ids = new Dictionary<string, NXObject>();
            List<KeyValuePair<XElement, NXObject>> read = new List<KeyValuePair<XElement, NXObject>>();
            int workLayer = 1;
            Dictionary<int, State> states = new Dictionary<int, State>();

            foreach (XElement e in partElement.Elements())
            {
                NXObject obj = null;
                switch (e.Name.LocalName)
                {
                    case "Layer":
                        int number = Int(e, "number", 0);
                        State state = (State)Enum.Parse(typeof(State), Need(e, "state"));
                        if (state == State.WorkLayer)
                            workLayer = number;
                        else
                            states[number] = state;
                        continue;
                    case "Object":
                        obj = new NXObject(part, Int(e, "type", -1), Int(e, "subtype", 0), true);
                        obj.FeatureType = (string)e.Attribute("feature");
                        if (obj.Type < 0)
                            throw new InvalidDataException("Object without type in part " + part.Name);
                        break;
                    case "Solid":
                        obj = new NXObject(part, Model.SolidType, 0, true);
                        break;
                    case "Facet":
                        obj = new NXObject(part, Model.FacetType, Int(e, "subtype", 0), true);
                        break;
                    case "Group":
                        obj = new NXObject(part, Model.GroupType, Int(e, "subtype", 0), false);
                        break;
                    case "RefSet":
                        obj = new NXObject(part, Model.RefSetType, Int(e, "subtype", 0), false);
                        break;
                    case "Component":
                        obj = ReadComponent(e, part, ids);
                        break;
                    default:
                        throw new InvalidDataException("Unknown element " + e.Name + " in part " + part.Name);
                }
                ReadCommon(e, obj);
                AddId(ids, (string)e.Attribute("id"), obj, part);
                part.Objects.Add(obj);
                read.Add(new KeyValuePair<XElement, NXObject>(e, obj));
            }

            // References may point forward, so they are resolved once every object exists.
            foreach (KeyValuePair<XElement, NXObject> kv in read)
            {
                foreach (XElement m in kv.Key.Elements("Member"))
                    kv.Value.Members.Add(Find(ids, Need(m, "ref"), part));
                string solid = (string)kv.Key.Attribute("solid");
                if (!String.IsNullOrEmpty(solid))
                    kv.Value.Solid = Find(ids, solid, part);
            }

            part.Layers.SetState(workLayer, State.WorkLayer);
            foreach (KeyValuePair<int, State> kv in states)
                part.Layers.SetState(kv.Key, kv.Value);
        }

        /// <summary>
        /// Makes the instance (added to the part here) and returns its component.
        /// </summary>
        private static NXObject ReadComponent(XElement e, Part part, Dictionary<string, NXObject> ids)
        {
            string partName = Need(e, "part");
            NXObject prototype = FindPart(partName);
            if (prototype == null)
            {
                // A part that is not loaded: a plain object with the part's name.
                prototype = new NXObject(null, 0, 0, false);
                prototype.Name = partName;
            }
            NXObject instance = new NXObject(part, Model.InstanceType, 0, false);
            instance.Name = (string)e.Attribute("name") ?? "";
            instance.Status = Int(e, "status", Model.AliveStatus);
            AddId(ids, (string)e.Attribute("instance"), instance, part);
            part.Objects.Add(instance);

            Component comp = new Component(part, prototype, instance);
            comp.RefSet = (string)e.Attribute("refset") ?? Model.EntirePart;
            foreach (XElement a in e.Elements("Attribute"))
                comp.Attributes[Need(a, "title")] = (string)a.Attribute("value") ?? "";
            return comp;
        }

        private static void ReadCommon(XElement e, NXObject obj)
        {
            obj.Id = (string)e.Attribute("id");
            obj.Name = (string)e.Attribute("name") ?? "";
            obj.LayerNumber = Int(e, "layer", 1);
            obj.Color = Int(e, "color", 0);
            obj.Font = Int(e, "font", 0);
            obj.LineWidth = Int(e, "width", 0);
            obj.BlankStatus = Int(e, "blank", 0);
            obj.Status = Int(e, "status", Model.AliveStatus);
            if (e.Attribute("displayable") != null)
                obj.Displayable = (bool)e.Attribute("displayable");
            Model.CheckLayer(obj.LayerNumber);
        }

        private static void AddId(Dictionary<string, NXObject> ids, string id, NXObject obj, Part part)
        {
            if (String.IsNullOrEmpty(id))
                return;
            if (ids.ContainsKey(id))
                throw new InvalidDataException("Id " + id + " twice in part " + part.Name);
            ids.Add(id, obj);
            obj.Id = id;
        }

        private static NXObject Find(Dictionary<string, NXObject> ids, string id, Part part)
        {
            NXObject obj;
            if (!ids.TryGetValue(id, out obj))
                throw new InvalidDataException("Id " + id + " not found in part " + part.Name);
            return obj;
        }

        private static Part FindPart(string name)
        {
            return Model.Parts.Find(p => p.Name == name);
        }

        private static string Need(XElement e, string attribute)
        {
            string value = (string)e.Attribute(attribute);
            if (String.IsNullOrEmpty(value))
                throw new InvalidDataException(e.Name + " without " + attribute);
            return value;
        }

        private static int Int(XElement e, string attribute, int defaultValue)
        {
            string value = (string)e.Attribute(attribute);
            return value == null ? defaultValue : int.Parse(value, CultureInfo.InvariantCulture);
        }

        #endregion

        #region Writing

        private static XDocument Write()
        {
            XElement root = new XElement("Parts");
            foreach (Part part in Model.Parts)
            {
                XElement p = new XElement("Part", new XAttribute("name", part.Name), new XAttribute("path", part.FullPath));
                for (int layer = 1; layer <= 256; layer++)
                {
                    State state = part.Layers.GetState(layer);
                    if (state != State.Selectable)
                        p.Add(new XElement("Layer", new XAttribute("number", layer), new XAttribute("state", state)));
                }
                foreach (NXObject obj in part.Objects)
                {
                    XElement e = WriteObject(obj);
                    if (e != null)
                        p.Add(e);
                }
                root.Add(p);
            }
            return new XDocument(root);
        }

        private static XElement WriteObject(NXObject obj)
        {
            if (obj is Component)
                return null;
            if (obj.Type == Model.InstanceType && obj.Occurrence != null)
            {
                Component comp = obj.Occurrence;
                XElement c = new XElement("Component", new XAttribute("id", Model.IdOf(comp)), new XAttribute("instance", Model.IdOf(obj)),
                    new XAttribute("part", comp.PrototypeObject.Name), new XAttribute("refset", comp.RefSet));
                WriteCommon(c, comp, true, false);
                foreach (KeyValuePair<string, string> kv in comp.Attributes)
                    c.Add(new XElement("Attribute", new XAttribute("title", kv.Key), new XAttribute("value", kv.Value)));
                return c;
            }

            XElement e;
            bool displayable = true;
            bool subtype = true;
            if (obj.Type == Model.SolidType && obj.Subtype == 0)
            {
                e = new XElement("Solid");
                subtype = false;
            }
            else if (obj.Type == Model.FacetType)
                e = new XElement("Facet");
            else if (obj.Type == Model.GroupType)
            {
                e = new XElement("Group");
                displayable = false;
            }
            else if (obj.Type == Model.RefSetType)
            {
                e = new XElement("RefSet");
                displayable = false;
            }
            else
            {
                e = new XElement("Object", new XAttribute("id", Model.IdOf(obj)), new XAttribute("type", obj.Type));
                if (!String.IsNullOrEmpty(obj.FeatureType))
                    e.SetAttributeValue("feature", obj.FeatureType);
            }
            WriteCommon(e, obj, displayable, subtype);
            if (obj.Solid != null)
                e.SetAttributeValue("solid", Model.IdOf(obj.Solid));
            foreach (NXObject member in obj.Members)
                e.Add(new XElement("Member", new XAttribute("ref", Model.IdOf(member))));
            return e;
        }

        private static void WriteCommon(XElement e, NXObject obj, bool displayableDefault, bool subtype)
        {
            e.SetAttributeValue("id", Model.IdOf(obj));
            if (subtype && obj.Subtype != 0)
                e.SetAttributeValue("subtype", obj.Subtype);
            if (!String.IsNullOrEmpty(obj.Name))
                e.SetAttributeValue("name", obj.Name);
            if (obj.Displayable != displayableDefault)
                e.SetAttributeValue("displayable", obj.Displayable ? "true" : "false");
            if (obj.Displayable)
            {
                e.SetAttributeValue("layer", obj.LayerNumber);
                if (obj.Color != 0)
                    e.SetAttributeValue("color", obj.Color);
                if (obj.Font != 0)
                    e.SetAttributeValue("font", obj.Font);
                if (obj.LineWidth != 0)
                    e.SetAttributeValue("width", obj.LineWidth);
                if (obj.BlankStatus != 0)
                    e.SetAttributeValue("blank", obj.BlankStatus);
            }
            if (obj.Status != Model.AliveStatus)
                e.SetAttributeValue("status", obj.Status);
        }

        #endregion
    }
}
