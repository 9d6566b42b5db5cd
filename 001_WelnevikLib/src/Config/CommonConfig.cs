using System;
using System.IO;
using System.Xml.Serialization;

namespace Welnevik.Lib.Config
{
    /// <summary>
    /// Common.cfg.xml of the base module: languages, brands, departments, locations, the update
    /// service and the product's servers. LoggerConfig reads the same file.
    /// </summary>
    [Serializable]
    [XmlRoot("commonconfig")]
    public class CommonConfig
    {
        [XmlElement("product")]
        public CommonProduct Product = new CommonProduct();

        [XmlElement("languages")]
        public CommonLanguages Languages = new CommonLanguages();

        [XmlElement("brands")]
        public CommonBrands Brands = new CommonBrands();

        [XmlElement("departments")]
        public CommonDepartments Departments = new CommonDepartments();

        [XmlElement("locations")]
        public CommonLocations Locations = new CommonLocations();

        [XmlElement("updateservice")]
        public CommonUpdateService UpdateService = new CommonUpdateService();

        /// <summary>
        /// Null when the file is missing or is no common configuration.
        /// </summary>
        public static CommonConfig LoadFile(string fileName)
        {
            CommonConfig common = null;

            try
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(CommonConfig));
                using (FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                {
                    common = (CommonConfig)xmlSerializer.Deserialize(fileStream);
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Can't read the common configuration {0}: {1}", fileName, ex.Message);
            }

            return common;
        }

        [NonSerialized]
        protected static readonly log4net.ILog _log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }

    /// <summary>
    /// The product's servers: the internal one (ProductServer) and the one reached from outside
    /// (…Ex); the URLs are format strings that take the server, e.g. "http://{0}/portal/request.php".
    /// </summary>
    [Serializable]
    public class CommonProduct
    {
        [XmlElement("productserver")]
        public string ProductServer;

        [XmlElement("productserverurl")]
        public string ProductServerUrl;

        [XmlElement("productserverex")]
        public string ProductServerEx;

        [XmlElement("productserverurlex")]
        public string ProductServerUrlEx;

        [XmlElement("toolsserverurl")]
        public string ToolsServerUrl;

        [XmlElement("toolsserverurlex")]
        public string ToolsServerUrlEx;
    }
}
