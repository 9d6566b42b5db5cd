/*
 * Describes a launchable shortcut that XmlSerializer reads from attributes and child attribute
 * elements, and that code can also build through the constructors. Every constructor goes through
 * Init, which gives the shortcut a fresh Id and resets every setting except Profile, Run and
 * RunMode. Equals compares the launch settings case-insensitively, CheckShortcut decides whether
 * the shortcut is usable, and assigning Run also picks RunMode.
 */
using Welnevik.Lib.Config.Files;
using Welnevik.Lib.Config.Files.Session;
using System;
using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Welnevik.Lib.Config
{
    [Serializable()]
    public class FeatureShortcut
    {
        public enum RunModeEnum
        {
            CMD,
            COMMAND,
            APPLICATION
        };

        /// <summary>
        /// Not a public member, so XmlSerializer never writes or reads it; a shortcut loaded from
        /// XML keeps the true set by the parameterless constructor.
        /// </summary>
        private bool _visible = true;
        private string _run = "";

        /// <summary>
        /// Used by XmlSerializer; starts visible with empty strings, whereas calling Init with its
        /// own defaults starts hidden.
        /// </summary>
        public FeatureShortcut()
        {
            this.Init(true, "", "", "", "", "", "", "", false);
        }

        /// <summary>
        /// Leaves AskLogin false and gives an empty attribute list.
        /// </summary>
        public FeatureShortcut(bool visible, string displayName, string icon, string groupname, string command, string parameter,
                               string path, string workdir, bool loadEnvironment)
        {
            this.Init(visible, displayName, icon, groupname, command, parameter, path, workdir, loadEnvironment);
        }

        public FeatureShortcut(bool visible, string displayName, string icon, string groupname, string command, string parameter,
                               string path, string workdir, bool loadEnvironment, bool askLogin, List<FeatureShortcutAttribute> attributes = null)
        {
            this.Init(visible, displayName, icon, groupname, command, parameter,
                      path, workdir, loadEnvironment, askLogin, attributes);
        }

        public void Init(bool visible = false, string displayName = "", string icon = "", string groupname = "", string command = "", string parameter = "",
                         string path = "", string workdir = "", bool loadEnvironment = false, bool askLogin = false, List<FeatureShortcutAttribute> attributes = null)
        {
            // A new GUID on every Init call, so two shortcuts built with equal settings still have
            // different Ids; XmlSerializer overwrites it when the XML carries an id attribute.
            this.Id = Guid.NewGuid();
            this._visible = visible;
            this.Name = displayName;
            this.Icon = icon;
            this.Groupname = groupname;
            this.Command = command;
            this.Parameter = parameter;
            this.Path = path;
            this.Workdir = workdir;
            this.LoadEnvironment = loadEnvironment;
            // A supplied list is stored by reference, so later changes by the caller show up here;
            // null becomes an empty list so Attributes is not null right after Init.
            if (attributes == null)
                this.Attributes = new List<FeatureShortcutAttribute>();
            else
                this.Attributes = attributes;
            this.AskLogin = askLogin;
        }

        public override string ToString()
        {
            return string.Format("Shortcut: {0}", Name);
        }

        /// <summary>
        /// Two shortcuts match when visibility, LoadEnvironment, AskLogin and the seven text
        /// settings agree, text compared ignoring case in the current culture; Id, Profile, Run and
        /// Attributes are not compared. Two null texts count as equal, but null and empty do not.
        /// </summary>
        public override bool Equals(object obj)
        {
            bool result = false;
            FeatureShortcut sc = obj as FeatureShortcut;
            if (sc != null)
            {
                if (obj == this)
                    result = true;
                else
                {
                    result = true;
                    if (this._visible != sc._visible)
                        result = false;
                    else if (String.Compare(this.Name, sc.Name, true) != 0)
                        result = false;
                    else if (String.Compare(this.Icon, sc.Icon, true) != 0)
                        result = false;
                    else if (String.Compare(this.Groupname, sc.Groupname, true) != 0)
                        result = false;
                    else if (String.Compare(this.Command, sc.Command, true) != 0)
                        result = false;
                    else if (String.Compare(this.Parameter, sc.Parameter, true) != 0)
                        result = false;
                    else if (String.Compare(this.Workdir, sc.Workdir, true) != 0)
                        result = false;
                    else if (String.Compare(this.Path, sc.Path, true) != 0)
                        result = false;
                    else if (this.LoadEnvironment != sc.LoadEnvironment)
                        result = false;
                    else if (this.AskLogin != sc.AskLogin)
                        result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// True only for a visible shortcut with non-empty Name, Icon and Command; Parameter, Path
        /// and Workdir may be empty. For example, a visible shortcut with Name and Command but an
        /// empty Icon fails.
        /// </summary>
        public bool CheckShortcut()
        {
            bool result = true;
            if (!_visible)
                result = false;

            if (result && string.IsNullOrEmpty(Name))
                result = false;

            if (result && string.IsNullOrEmpty(Icon))
                result = false;

            if (result && string.IsNullOrEmpty(Command))
                result = false;

            return result;
        }

        /// <summary>
        /// Id is a GUID to identify the shortcut
        /// </summary>
        [XmlAttribute("id")]
        public Guid Id { get; set; }

        [XmlAttribute("name", DataType = "string")]
        public string Name { get; set; }

        [XmlAttribute("icon")]
        public string Icon { get; set; }

        [XmlAttribute("group", DataType = "string")]
        public string Groupname { get; set; }

        [XmlAttribute("command")]
        public string Command { get; set; }

        [XmlAttribute("parameter")]
        public string Parameter { get; set; }

        [XmlAttribute("workdir")]
        public string Workdir { get; set; }

        [XmlAttribute("path")]
        public string Path { get; set; }

        [XmlAttribute("loadenvironment")]
        public bool LoadEnvironment { get; set; }

        [XmlAttribute("profile")]
        public string Profile { get; set; }

        [XmlAttribute("run")]
        public string Run
        {
            get
            {
                return _run;
            }
            set
            {
                _run = value;
                // Matching ignores case, so "cmd" gives CMD and "Command" gives COMMAND; any other
                // text, including empty or null, gives APPLICATION, while Run itself keeps the
                // exact text assigned.
                if (String.Compare(value, "CMD", true) == 0)
                    RunMode = RunModeEnum.CMD;
                else if (String.Compare(value, "COMMAND", true) == 0)
                    RunMode = RunModeEnum.COMMAND;
                else
                    RunMode = RunModeEnum.APPLICATION;
            }
        }

        [XmlElement("attribute")]
        public List<FeatureShortcutAttribute> Attributes { get; set; }

        [XmlAttribute("asklogin")]
        public bool AskLogin { get; set; }

        /// <summary>
        /// RunMode is not serialized. It is rebuilt whenever Run is assigned during
        /// deserialization, and is APPLICATION, as for an empty Run, until then.
        /// </summary>
        [XmlIgnore()]
        public RunModeEnum RunMode { get; set; } = RunModeEnum.APPLICATION;
    }
}
