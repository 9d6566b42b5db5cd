using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace Welnevik.Config
{
    /// <summary>
    /// The news the portal server answers for news.php:
    /// &lt;news&gt;&lt;item id="1" priority="2" ...&gt;&lt;message_en&gt;html...&lt;/message_en&gt;&lt;/item&gt;&lt;/news&gt;
    /// </summary>
    [Serializable]
    [XmlRoot("news")]
    public class XmlNews
    {
        [XmlElement("item")]
        public List<XmlNewsItem> Items = new List<XmlNewsItem>();

        /// <summary>
        /// The items come in priority order, critical first; null when the text is no news.
        /// </summary>
        public static XmlNews LoadString(string xml)
        {
            XmlNews news = null;

            try
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(XmlNews));
                using (StringReader reader = new StringReader(xml))
                {
                    news = (XmlNews)xmlSerializer.Deserialize(reader);
                }
                news.Items = news.Items.OrderByDescending(item => item.Priority).ToList();
            }
            catch (Exception)
            {
                news = null;
            }

            return news;
        }
    }

    /// <summary>
    /// One news: Priority 1 info, 2 warning, 3 critical; ShowEveryTime above 0 shows it at every
    /// start, else once; WaitBeforeOk is the seconds before OK may be pressed.
    /// </summary>
    [Serializable]
    public class XmlNewsItem
    {
        [XmlAttribute("id")]
        public int Id;

        [XmlAttribute("priority")]
        public int Priority;

        [XmlAttribute("showeverytime")]
        public int ShowEveryTime;

        [XmlAttribute("waitbeforeok")]
        public int WaitBeforeOk;

        [XmlAttribute("active")]
        public bool Active;

        [XmlAttribute("profile")]
        public string Profile;

        [XmlElement("startdate")]
        public DateTime StartDate;

        [XmlElement("enddate")]
        public DateTime EndDate;

        [XmlElement("message_en")]
        public string MessageEn;

        [XmlElement("message_de")]
        public string MessageDe;

        [XmlElement("message_fr")]
        public string MessageFr;

        /// <summary>
        /// Set by the client when the session's NewsIds hold this id.
        /// </summary>
        [XmlIgnore]
        public bool isShownInThePast;
    }
}
