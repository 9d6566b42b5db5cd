/*
 * Holds a server reply whose XML root "answer" carries a "data" element. ReadAnswer deserializes
 * it and expands Data into a Global through Global.GetGlobal, keeping the raw reply in AnswerText.
 * Parse failures are swallowed and leave a default answer with a fresh Global but the raw text
 * set.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace Welnevik.Lib.Config
{
    [Serializable]
    [XmlRoot("answer")]
    public class CommunicationAnswer
    {
        [XmlElement("data")]
        public string Data;

        /// <summary>
        /// XmlIgnore on UserRights and AnswerText keeps them out of the XML; only Data is read from
        /// the reply.
        /// </summary>
        private Global userRights;

        [XmlIgnore]
        public Global UserRights
        {
            get { return userRights; }
            set { userRights = value; }
        }

        [XmlIgnore]
        public string AnswerText = "";

        public CommunicationAnswer()
        {
            UserRights = new Global();
        }


        /// <summary>
        /// creates an answer from xmlstring
        /// </summary>
        /// <param name="xmlstring">the answer from the server</param>
        /// <returns></returns>
        internal static CommunicationAnswer ReadAnswer(string xmlstring)
        {
            // Created before the try so that a failed parse still returns a non-null answer.
            CommunicationAnswer answer = new CommunicationAnswer();
            try
            {
                byte[] buffer = System.Text.Encoding.ASCII.GetBytes(xmlstring);
                MemoryStream ms = new MemoryStream(buffer);
                XmlSerializer serializer = new XmlSerializer(typeof(CommunicationAnswer));

                answer = (CommunicationAnswer)serializer.Deserialize(ms);

                answer.AnswerText = xmlstring;
                answer.UserRights = Global.GetGlobal(answer.Data);
            }
            catch (Exception)
            {
                answer.AnswerText = xmlstring;
            }

            return answer;
        }
    }
}
