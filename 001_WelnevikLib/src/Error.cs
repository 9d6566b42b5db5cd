/*
 * Models error data that XmlSerializer reads and writes. ErrorMessages is a catalogue of known
 * errors, each with an id, message, hint and log message. ErrorLog records tasks, each holding a
 * date, time, main part, count and ErrorItems that carry their own id, description, hint and data
 * strings. Every collection lives in a List marked XmlIgnore and is exposed to the serializer
 * through an array property: its getter copies the list and its setter replaces the list's
 * contents. Both root classes share one file pattern: LoadFile returns an empty object remembering
 * the path when reading fails, and Save() writes back to that remembered path.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Welnevik.Lib
{
    /// <summary>
    /// Contains info about single error
    /// </summary>
    public class ErrorItem
    {
        private int _errorId;
        private string _description;
        private string _hint;
        /// <summary>
        /// This is the live collection; only DataArray reaches the XML.
        /// </summary>
        [XmlIgnore] public List<string> DataList = new List<string>();

        [XmlElement("errorid")]
        public int ErrorId
        {
            get => _errorId;
            set => _errorId = value;
        }

        /// <summary>
        /// The element name is part of the file format; changing it means existing files no longer
        /// fill this property.
        /// </summary>
        [XmlElement("decription")]
        public string Description
        {
            get => _description;
            set => _description = value;
        }

        [XmlElement("hint")]
        public string Hint
        {
            get => _hint;
            set => _hint = value;
        }

        [XmlArray("datas")]
        [XmlArrayItem("data")]
        public string[] DataArray
        {
            // Returns a copy, so changing the returned array does not change DataList.
            get { return DataList.ToArray(); }
            set
            {
                // Clearing first makes the setter replace the items rather than append to them; a
                // null value makes AddRange throw.
                DataList.Clear();
                DataList.AddRange(value);
            }
        }
    }

    /// <summary>
    /// Contains information about all ocured errors
    /// </summary>
    [System.Serializable]
    [XmlRoot("errorlog")]
    public class ErrorLog
    {
        /// <summary>
        /// Same list-behind-array pattern as ErrorItem.DataArray, over ErrorTaskList.
        /// </summary>
        [XmlArray("tasks")]
        [XmlArrayItem("task")]
        public ErrorTask[] ErrorTaskArray
        {
            get { return ErrorTaskList.ToArray(); }
            set
            {
                ErrorTaskList.Clear();
                ErrorTaskList.AddRange(value);
            }
        }

        /// <summary>
        /// The constructor assigns a fresh list again, replacing the one created here.
        /// </summary>
        [XmlIgnore] public List<ErrorTask> ErrorTaskList = new List<ErrorTask>();

        /// <summary>
        /// Filled by LoadFile and read by the parameterless Save().
        /// </summary>
        [XmlIgnore] public string XmlPath;
        [XmlIgnore] public string XmlFileName;

        /// <summary>
        /// Loads the "Error-Log-XML-File".
        /// </summary>
        /// <param name="fileName">full name of the file (including path)</param>
        /// <returns>ErrorLog object</returns>
        public static ErrorLog LoadFile(string fileName)
        {
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(ErrorLog));
            FileStream fileStream = null;
            ErrorLog errorLog = null;

            // Any failure, such as a missing file, unreadable XML or a denied access, yields a new
            // empty ErrorLog that still remembers the location, so a later Save() creates the
            // file. For example, "C:\logs\err.xml" gives XmlPath "C:\logs" and XmlFileName
            // "err.xml". A null name leaves both null, so Save() throws later.
            try
            {
                fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);

                errorLog = (ErrorLog) xmlSerializer.Deserialize(fileStream);

                errorLog.XmlFileName = Path.GetFileName(fileName);
                errorLog.XmlPath = Path.GetDirectoryName(fileName);
            }
            catch (System.Exception ex)
            {
                errorLog = new ErrorLog();

                errorLog.XmlFileName = Path.GetFileName(fileName);
                errorLog.XmlPath = Path.GetDirectoryName(fileName);
            }

            // Runs after both branches, so a stream opened before deserialization failed is still
            // closed.
            if (fileStream != null)
            {
                fileStream.Close();
                fileStream.Dispose();
                fileStream = null;
            }

            return errorLog;
        }

        /// <summary>
        /// saves the actual information in the same object 
        /// </summary>
        public void Save()
        {
            // Works only on an object that has a remembered file name, which in practice means one
            // that came from LoadFile.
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
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(ErrorLog));

            FileStream fileStream = null;

            try
            {
                // FileMode.Create creates the file or truncates an existing one, so the old
                // contents are gone as soon as this line succeeds.
                fileStream = new FileStream(fileName, FileMode.Create);

                xmlSerializer.Serialize(fileStream, this);
            }
            catch (System.Exception ex)
            {
                if (fileStream != null)
                    fileStream.Close();
                // A bare throw keeps the original exception and its stack trace for the caller.
                throw;
            }

            if (fileStream != null)
            {
                fileStream.Close();
                fileStream.Dispose();
                fileStream = null;
            }
        }

        /// <summary>
        /// XmlSerializer builds instances through this parameterless constructor, so the list
        /// exists before ErrorTaskArray's setter runs.
        /// </summary>
        public ErrorLog()
        {
            ErrorTaskList = new List<ErrorTask>();
        }
    }

    /// <summary>
    /// Contains information about errors
    /// </summary>
    public class ErrorMessage
    {
        /// <summary>
        /// Internal marker value -1, equal to LoggerConst.MsgID.NoneId.
        /// </summary>
        internal const int NoneId = -1;
        private int _errorId;
        private string _message;
        private string _hint;
        private string _logMessage;

        [XmlElement("errorid")]
        public int ErrorId
        {
            get => _errorId;
            set => _errorId = value;
        }

        [XmlElement("message")]
        public string Message
        {
            get => _message;
            set => _message = value;
        }

        [XmlElement("hint")]
        public string Hint
        {
            get => _hint;
            set => _hint = value;
        }

        [XmlElement("logmessage")]
        public string LogMessage
        {
            get => _logMessage;
            set => _logMessage = value;
        }
    }

    /// <summary>
    /// contains all known errors
    /// </summary>
    [System.Serializable]
    [XmlRoot("errormessages")]
    public class ErrorMessages
    {
        /// <summary>
        /// Unlike the other lists, this one is created only in the constructor; the serializer's
        /// use of that constructor guarantees it exists before ErrorMessageArray is set.
        /// </summary>
        [XmlIgnore] public List<ErrorMessage> ErrorMessageList;

        [XmlIgnore] public string XmlPath;
        [XmlIgnore] public string XmlFileName;

        [XmlArray("errors")]
        [XmlArrayItem("error")]
        public ErrorMessage[] ErrorMessageArray
        {
            // Returns a copy; editing it leaves ErrorMessageList unchanged.
            get { return ErrorMessageList.ToArray(); }
            set
            {
                ErrorMessageList.Clear();
                ErrorMessageList.AddRange(value);
            }
        }

        /// <summary>
        /// Loads the "Error-Message-XML-File".
        /// </summary>
        /// <param name="fileName">full name of the file (including path)</param>
        /// <returns>ErrorMessages object</returns>
        public static ErrorMessages LoadFile(string fileName)
        {
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(ErrorMessages));
            FileStream fileStream = null;
            ErrorMessages errorMessages = null;

            // Same fallback as ErrorLog.LoadFile: any read or parse failure returns an empty
            // catalogue that remembers the file's path and name.
            try
            {
                fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);

                errorMessages = (ErrorMessages) xmlSerializer.Deserialize(fileStream);

                errorMessages.XmlFileName = Path.GetFileName(fileName);
                errorMessages.XmlPath = Path.GetDirectoryName(fileName);
            }
            catch (System.Exception ex)
            {
                errorMessages = new ErrorMessages();

                errorMessages.XmlFileName = Path.GetFileName(fileName);
                errorMessages.XmlPath = Path.GetDirectoryName(fileName);
            }

            if (fileStream != null)
            {
                fileStream.Close();
                fileStream.Dispose();
                fileStream = null;
            }

            return errorMessages;
        }

        /// <summary>
        /// saves the actual information in the same object 
        /// </summary>
        public void Save()
        {
            // Throws ArgumentException when no file name is remembered.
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
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(ErrorMessages));

            FileStream fileStream = null;

            try
            {
                // Truncates an existing file before writing.
                fileStream = new FileStream(fileName, FileMode.Create);

                xmlSerializer.Serialize(fileStream, this);
            }
            catch (System.Exception ex)
            {
                if (fileStream != null)
                    fileStream.Close();
                // The stream is closed before the exception goes back to the caller.
                throw;
            }

            if (fileStream != null)
            {
                fileStream.Close();
                fileStream.Dispose();
                fileStream = null;
            }
        }

        /// <summary>
        /// Required by XmlSerializer, and it creates the list the array setter fills.
        /// </summary>
        public ErrorMessages()
        {
            ErrorMessageList = new List<ErrorMessage>();
        }
    }

    /// <summary>
    /// Contains information about errors ocured in a single task (normally this means a single translation of .prt)
    /// </summary>
    public class ErrorTask
    {
        /// <summary>
        /// Date and time are kept as plain strings, so their format is whatever the code that fills
        /// them chooses.
        /// </summary>
        private string _date;
        private string _time;
        private string _mainpart;
        private int _errorCount;
        [XmlIgnore] public List<ErrorItem> ErrorList = new List<ErrorItem>();

        [XmlElement("date")]
        public string Date
        {
            get => _date;
            set => _date = value;
        }

        [XmlElement("time")]
        public string Time
        {
            get => _time;
            set => _time = value;
        }

        [XmlElement("mainpart")]
        public string Mainpart
        {
            get => _mainpart;
            set => _mainpart = value;
        }

        /// <summary>
        /// Stored separately and never derived from ErrorList here, so the two agree only if the
        /// caller keeps them in step.
        /// </summary>
        [XmlElement("errorcount")]
        public int ErrorCount
        {
            get => _errorCount;
            set => _errorCount = value;
        }

        /// <summary>
        /// Same list-behind-array pattern: the getter copies ErrorList and the setter replaces its
        /// contents.
        /// </summary>
        [XmlArray("errors")]
        [XmlArrayItem("error")]
        public ErrorItem[] ErrorArray
        {
            get { return ErrorList.ToArray(); }
            set
            {
                ErrorList.Clear();
                ErrorList.AddRange(value);
            }
        }
    }
}
