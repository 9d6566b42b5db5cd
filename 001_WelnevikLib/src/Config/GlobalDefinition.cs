/*
 * XmlSerializer mappings for the global definition data. User groups, brands, departments,
 * locations and features carry name, code and description as child elements. Profiles, profile
 * defaults and profile features use XML attributes instead. A GlobalProfile owns lists of
 * GlobalProfileFeature and GlobalProfileDefault entries under "features" and "defaults" wrappers,
 * with each entry an "item" element. Constructors preset most strings to "" so that an absent
 * element or attribute reads as empty rather than null, and ToString builds indented multi-line
 * text.
 */
using System;
using System.Text;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Welnevik.Lib.Config
{
    /// <summary>
    /// XmlSerializer calls this parameterless constructor first and then sets only the elements
    /// present, so a missing "code" leaves Code as "".
    /// </summary>
    [Serializable]
    public class GlobalUserGroup
    {
        private string name;
        private string code;
        private string description;

        public GlobalUserGroup()
        {
            Name = "";
            Description = "";
            Code = "";
        }

        [XmlElement("name")]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        [XmlElement("code")]
        public string Code
        {
            get { return code; }
            set { code = value; }
        }

        [XmlElement("description")]
        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        /// <summary>
        /// Three lines, each ending in a line break. Example: name "A", code "1" and empty
        /// description give "Name: A", " code: 1" and " description: ".
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("Name: " + Name);
            sb.AppendLine(" code: " + Code);
            sb.AppendLine(" description: " + Description);

            return sb.ToString();
        }
    }

    /// <summary>
    /// Same element layout and defaults as GlobalUserGroup; element names are lower case and must
    /// match the XML exactly.
    /// </summary>
    [Serializable]
    public class GlobalBrand
    {
        private string name;
        private string code;
        private string description;

        public GlobalBrand()
        {
            Name = "";
            Description = "";
            Code = "";
        }

        [XmlElement("name")]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        [XmlElement("code")]
        public string Code
        {
            get { return code; }
            set { code = value; }
        }

        [XmlElement("description")]
        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        /// <summary>
        /// Same three-line text as the other name/code/description classes.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("Name: " + Name);
            sb.AppendLine(" code: " + Code);
            sb.AppendLine(" description: " + Description);

            return sb.ToString();
        }
    }

    /// <summary>
    /// Same shape again; the empty-string defaults mean ToString never prints a null value for this
    /// type.
    /// </summary>
    [Serializable]
    public class GlobalDepartment
    {
        private string name;
        private string code;
        private string description;

        public GlobalDepartment()
        {
            Name = "";
            Description = "";
            Code = "";
        }

        [XmlElement("name")]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        [XmlElement("code")]
        public string Code
        {
            get { return code; }
            set { code = value; }
        }

        [XmlElement("description")]
        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        /// <summary>
        /// Code and description lines are indented by one space beneath the unindented name line.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("Name: " + Name);
            sb.AppendLine(" code: " + Code);
            sb.AppendLine(" description: " + Description);

            return sb.ToString();
        }
    }

    /// <summary>
    /// Name, code and description read from child elements; an empty element also gives "".
    /// </summary>
    [Serializable]
    public class GlobalLocation
    {
        private string name;
        private string code;
        private string description;

        public GlobalLocation()
        {
            Name = "";
            Description = "";
            Code = "";
        }

        [XmlElement("name")]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        [XmlElement("code")]
        public string Code
        {
            get { return code; }
            set { code = value; }
        }

        [XmlElement("description")]
        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        /// <summary>
        /// Builds the same three-line format, so output from the different types looks alike in a
        /// log.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("Name: " + Name);
            sb.AppendLine(" code: " + Code);
            sb.AppendLine(" description: " + Description);

            return sb.ToString();
        }
    }

    /// <summary>
    /// Feature definition with the same three child elements; GlobalProfileFeature entries refer to
    /// features by attributes rather than embedding this type.
    /// </summary>
    [Serializable]
    public class GlobalFeature
    {
        private string name;
        private string code;
        private string description;

        public GlobalFeature()
        {
            Name = "";
            Description = "";
            Code = "";
        }

        [XmlElement("name")]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        [XmlElement("code")]
        public string Code
        {
            get { return code; }
            set { code = value; }
        }

        [XmlElement("description")]
        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        /// <summary>
        /// Same three-line text as the other name/code/description classes.
        /// </summary>
        public override string ToString() {

            StringBuilder sb = new StringBuilder();
            sb.AppendLine("Name: " + Name);
            sb.AppendLine(" code: " + Code);
            sb.AppendLine(" description: " + Description);

            return sb.ToString();
        }
    }

    /// <summary>
    /// Unlike the classes above, the profile's own id, name and description are attributes on its
    /// element, while its entries sit in nested lists.
    /// </summary>
    [Serializable]
    public class GlobalProfile
    {
        private string id;
        private string name;
        private string description;

        /// <summary>
        /// Read from &lt;features&gt;&lt;item .../&gt;&lt;/features&gt;. Because of the
        /// initializer, a missing wrapper leaves an empty list, not null.
        /// </summary>
        [XmlArrayItem("item")]
        [XmlArray("features")]
        public System.Collections.Generic.List<GlobalProfileFeature> Features = new System.Collections.Generic.List<GlobalProfileFeature>();

        /// <summary>
        /// Same wrapper-and-item layout under "defaults"; also empty rather than null when absent.
        /// </summary>
        [XmlArrayItem("item")]
        [XmlArray("defaults")]
        public System.Collections.Generic.List<GlobalProfileDefault> Defaults = new System.Collections.Generic.List<GlobalProfileDefault>();

        public GlobalProfile()
        {
            Id = "";
            Name = "";
            Description = "";
        }

        [XmlAttribute("id")]
        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        [XmlAttribute("name")]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        [XmlAttribute("description")]
        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        /// <summary>
        /// Prints each feature after a " feature: " line but leaves out Defaults, so default
        /// entries never appear in this text.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("Name: " + Name);
            sb.AppendLine(" id: " + Id);
            sb.AppendLine(" description: " + Description);
            sb.AppendLine(" feature: ");
            foreach (GlobalProfileFeature p in this.Features)
            {
                sb.Append(p.ToString());
            }
            return sb.ToString();
        }
    }

    /// <summary>
    /// Holds three ids as the attributes brandid, locationid and departmentid, each "" when absent.
    /// </summary>
    [Serializable]
    public class GlobalProfileDefault
    {
        private string brandId;
        private string locationId;
        private string departmentId;

        public GlobalProfileDefault()
        {
            BrandId = "";
            LocationId = "";
            DepartmentId = "";
        }

        [XmlAttribute("brandid")]
        public string BrandId
        {
            get { return brandId; }
            set { brandId = value; }
        }

        [XmlAttribute("locationid")]
        public string LocationId
        {
            get { return locationId; }
            set { locationId = value; }
        }

        [XmlAttribute("departmentid")]
        public string DepartmentId
        {
            get { return departmentId; }
            set { departmentId = value; }
        }

        /// <summary>
        /// One line per id, each indented by one space.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(" brandid: " + BrandId);
            sb.AppendLine(" locationid: " + LocationId);
            sb.AppendLine(" departmentid: " + DepartmentId);
            return sb.ToString();
        }

    }

    /// <summary>
    /// items in an enterprise profile, which can be optional, default etc.
    /// </summary>
    [Serializable]
    public class GlobalProfileFeature
    {
        private string id;
        private string code;
        private bool isDefault;
        private bool allowChange;
        /// <summary>
        /// Bound to the "limit" attribute in xsd:dateTime text form. When the attribute is absent
        /// it keeps new DateTime(), which equals DateTime.MinValue.
        /// </summary>
        private DateTime limit;
        private bool optional;

        /// <summary>
        /// No wrapper element: each &lt;special&gt; child of the feature element becomes one entry.
        /// </summary>
        [XmlElement("special")]
        public System.Collections.Generic.List<GlobalProfileFeatureSpecial> Specials = new System.Collections.Generic.List<GlobalProfileFeatureSpecial>();

        /// <summary>
        /// Code and Optional are not set here, so Code stays null when its attribute is absent,
        /// while Optional is false as a plain bool.
        /// </summary>
        public GlobalProfileFeature()
        {
            Id = "";
            Default = false;
            AllowChange = false;
            Limit = new DateTime();
        }

        [XmlAttribute("id")]
        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        [XmlAttribute("code")]
        public string Code
        {
            get { return code; }
            set { code = value; }
        }

        /// <summary>
        /// Boolean attributes accept xsd:boolean text such as "true", "false", "1" or "0"; other
        /// text makes deserialization fail.
        /// </summary>
        [XmlAttribute("default")]
        public bool Default
        {
            get { return isDefault; }
            set { isDefault = value; }
        }

        [XmlAttribute("allowchange")]
        public bool AllowChange
        {
            get { return allowChange; }
            set { allowChange = value; }
        }

        [XmlAttribute("limit")]
        public DateTime Limit
        {
            get { return limit; }
            set { limit = value; }
        }

        [XmlAttribute("optional")]
        public bool Optional
        {
            get { return optional; }
            set { optional = value; }
        }

        /// <summary>
        /// Leaves out Code, Optional and Specials. Limit is printed in the current culture's date
        /// format.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("featureid: " + Id);
            sb.AppendLine(" default: " + Default);
            sb.AppendLine(" allowchange: " + AllowChange);
            sb.AppendLine(" limit: " + Limit);
            return sb.ToString();
        }

    }
}
