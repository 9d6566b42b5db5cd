using System;

namespace Welnevik.Lib.xml
{
    /// <summary>
    /// The update service's &lt;messages&gt; of Common.cfg.xml.
    /// </summary>
    [Serializable]
    public class XmlMessages
    {
    }
}
