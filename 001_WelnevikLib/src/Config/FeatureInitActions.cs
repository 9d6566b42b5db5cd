/*
 * XML-serializable set of init actions, collecting repeated CreateFolder and Execute elements into
 * two lists that stay empty when none appear.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Welnevik.Lib.Config
{
    [Serializable]
    public class FeatureInitActions
    {
        [XmlElement("CreateFolder")]
        public List<ActionCreateFolder> CheckFolders = new List<ActionCreateFolder>();

        [XmlElement("Execute")]
        public List<ActionExecuteApplication> Execute = new List<ActionExecuteApplication>();
    }
}
