using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;

namespace Welnevik.Lib
{
    /// <summary>
    /// Class to store information about Logger 
    /// </summary>
    public class LoggerConfigProduct
    {
        private string _name;
        /// <summary>
        /// XmlSerializer writes the enum member name, e.g. "Verbose", so renamed members no longer
        /// load from older files.
        /// </summary>
        private TraceLevel _level;
        /// <summary>
        /// Serialized in xsd:dateTime form under the element "date".
        /// </summary>
        private DateTime _lastChange;

        /// <summary>
        /// name of the product (e.g. UgsMaster)
        /// </summary>
        [XmlElement("name")]
        public string Name
        {
            get => _name;
            set => _name = value;
        }

        /// <summary>
        /// TraceLevel of the product
        /// </summary>
        [XmlElement("level")]
        public TraceLevel Level
        {
            get => _level;
            set => _level = value;
        }

        /// <summary>
        /// date of the changes in the product ;o)
        /// </summary>
        [XmlElement("date")]
        public DateTime LastChange
        {
            get => _lastChange;
            set => _lastChange = value;
        }
    }

    /// <summary>
    /// Class with const strings forlogging
    /// </summary>
    public class LoggerConst
    {
        // Constants
        // --------------------------------------------------------------------------

        internal const string NoneID = "$None    : ";
        /// <summary>
        /// Every prefix is 11 characters including the trailing ": ", so message text lines up
        /// after it.
        /// </summary>
        public const string DebugID = "$Debug   : ";
        public const string InfoID = "$Info    : ";
        public const string WarningID = "$Warning : ";
        public const string ErrorID = "$Error   : ";

        /// <summary>
        /// returns the id from a TraceLevel (as a string)
        /// </summary>
        /// <param name="level">input TraceLevel</param>
        /// <returns></returns>
        internal static string GetMessageType(TraceLevel level)
        {
            // Verbose maps to the Debug prefix. Off and any value without a case get the None
            // prefix.
            var text = "";
            switch (level)
            {
                case TraceLevel.Verbose:
                    text += DebugID;
                    break;
                case TraceLevel.Info:
                    text += InfoID;
                    break;
                case TraceLevel.Warning:
                    text += WarningID;
                    break;
                case TraceLevel.Error:
                    text += ErrorID;
                    break;
                default:
                    text += NoneID;
                    break;
            }

            return text;
        }

        // static functions
        // --------------------------------------------------------------------------

        /// <summary>
        /// returns the actual system time as a string
        /// </summary>
        /// <returns></returns>
        internal static string GetCurrentTime()
        {
            // Uses local time, not UTC.
            return GetTime(DateTime.Now);
        }

        /// <summary>
        /// prints a DateTime object as a string
        /// </summary>
        /// <param name="time">input time</param>
        /// <returns></returns>
        internal static string GetTime(DateTime time)
        {
            // 24-hour clock with zero padding and a colon before the milliseconds; 9:05:03.007
            // gives "09:05:03:007". The invariant culture keeps the format the same on every
            // machine.
            return string.Format(CultureInfo.InvariantCulture, "{0:d2}:{1:d2}:{2:d2}:{3:d3}", time.Hour,
                time.Minute,
                time.Second, time.Millisecond);
        }

        #region Nested type: MsgID

        /// <summary>
        /// Contains all known MessageIDs
        /// </summary>
        public enum MsgID
        {
            NoneId = -1,
            None = 0,
            Common = 1,
            MethodBegin = 2,
            MethodEnd = 3,
            Exception = 4,
            AssemblyVersion = 5,
            WrongNXVersion = 6,
            NXSessionFailer = 7,
            SyslogError = 8,
            PartLoadError = 9,
            PartLoadError641044 = 10,
            PartLoadError641032 = 11,
            UpdateServiceNotExist = 12,
            UpdateServiceNotRun = 13,
            XMLError = 14,
            NoNXfound = 15,
        }

        #endregion
    }

    /// <summary>
    /// collects all products to store information
    /// </summary>
    [System.Serializable]
    [XmlRoot("commonconfig")]
    public class LoggerConfig
    {
        /// <summary>
        /// Created only in the constructor, which XmlSerializer calls before setting ProductArray.
        /// </summary>
        [XmlIgnore] public List<LoggerConfigProduct> ProductList;

        [XmlIgnore] public string XmlPath;
        [XmlIgnore] public string XmlFileName;

        /// <summary>
        /// XmlElement on an array writes each product as a repeated &lt;product&gt; directly under
        /// &lt;commonconfig&gt;, with no wrapping element as in the error files.
        /// </summary>
        [XmlElement("product")]
        public LoggerConfigProduct[] ProductArray
        {
            get { return ProductList.ToArray(); }
            set
            {
                ProductList.Clear();
                ProductList.AddRange(value);
            }
        }

        /// <summary>
        /// Loads the "CommonConfigFile-XML-File".
        /// </summary>
        /// <param name="fileName">full name of the file (including path)</param>
        /// <returns>LoggerConfig object</returns>
        public static LoggerConfig LoadFile(string fileName)
        {
            // Same fallback as ErrorLog.LoadFile: any failure gives an empty config bound to
            // fileName, never null.
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(LoggerConfig));
            FileStream fileStream = null;
            LoggerConfig loggerConfig = null;

            try
            {
                fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);

                loggerConfig = (LoggerConfig) xmlSerializer.Deserialize(fileStream);

                loggerConfig.XmlFileName = Path.GetFileName(fileName);
                loggerConfig.XmlPath = Path.GetDirectoryName(fileName);
            }
            catch (System.Exception ex)
            {
                loggerConfig = new LoggerConfig();

                loggerConfig.XmlFileName = Path.GetFileName(fileName);
                loggerConfig.XmlPath = Path.GetDirectoryName(fileName);
            }

            if (fileStream != null)
            {
                fileStream.Close();
                fileStream.Dispose();
                fileStream = null;
            }

            return loggerConfig;
        }

        /// <summary>
        /// saves the actual information in the same object 
        /// </summary>
        public void Save()
        {
            // Needs XmlFileName from LoadFile, otherwise it throws ArgumentException.
            if (!string.IsNullOrEmpty(XmlFileName))
                Save(Path.Combine(XmlPath, XmlFileName));
            else
                throw new System.ArgumentException("FileName is null or empty!");
        }

        /// <summary>
        /// saves the actual information in a diffrent file. THE LAST LOADED FILE WILL BE UNCHANGED!
        /// A failure closes the file and is thrown to the caller.
        /// </summary>
        /// <param name="fileName">full name of the file (including path)</param>
        public void Save(string fileName)
        {
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(LoggerConfig));

            FileStream fileStream = null;

            try
            {
                // FileMode.Create overwrites an existing file in full.
                fileStream = new FileStream(fileName, FileMode.Create);

                xmlSerializer.Serialize(fileStream, this);
            }
            catch (System.Exception ex)
            {
                if (fileStream != null)
                    fileStream.Close();
                throw;
            }

            if (fileStream != null)
            {
                fileStream.Close();
                fileStream.Dispose();
                fileStream = null;
            }
        }

        public LoggerConfig()
        {
            ProductList = new List<LoggerConfigProduct>();
        }
    }
}
