using System;
using System.Configuration;
using System.IO;
using System.Web.Hosting;
using System.Xml;
using DorviFen.Common.DTO.Exceptions;
using DorviFen.Server.BusinessLogic.Resources;

namespace DorviFen.Server.BusinessLogic.Helper
{
    /// <summary>
    /// Reads the DorviFen web.config, a file of its own next to the application's Web.config. Its
    /// path is the appSetting DorviFenConfig; it and the paths in it may be relative to the
    /// application folder. The settings are key/value entries of the section dorviFen:
    /// <code>
    /// &lt;configuration&gt;
    ///   &lt;dorviFen&gt;
    ///     &lt;add key="FilesDirectory" value="App_Data\Files" /&gt;
    ///   &lt;/dorviFen&gt;
    /// &lt;/configuration&gt;
    /// </code>
    /// </summary>
    public class DorviFenWebConfig
    {
        #region Fields

        /// <summary>
        /// The appSetting that holds the path of the DorviFen web.config
        /// </summary>
        private static readonly string ConfigFileSetting = "DorviFenConfig";

        /// <summary>
        /// The section that holds the settings
        /// </summary>
        private static readonly string SectionName = "dorviFen";

        /// <summary>
        /// The files directory (documents, licence)
        /// </summary>
        private string m_filesDirectory;

        #endregion

        #region Constructors

        /// <summary>
        /// Reads the DorviFen web.config
        /// </summary>
        public DorviFenWebConfig()
        {
            string applicationPath = HostingEnvironment.ApplicationPhysicalPath ?? AppDomain.CurrentDomain.BaseDirectory;
            string configFile = Path.Combine(applicationPath, ConfigurationManager.AppSettings[ConfigFileSetting] ?? string.Empty);

            if (!File.Exists(configFile))
            {
                throw new DorviFenAPIApplicationException(1020,
                    string.Format(Messages.DorviFenWebConfigNotExistsMessageFormat, configFile));
            }

            XmlDocument document = new XmlDocument();
            try
            {
                document.Load(configFile);
            }
            catch (Exception)
            {
                throw new DorviFenAPIApplicationException(1021, Messages.DorviFenWebConfigProblemReadingMessage);
            }

            XmlNode section = document.SelectSingleNode("/configuration/" + SectionName);
            if (section == null)
            {
                throw new DorviFenAPIApplicationException(1022,
                    string.Format(Messages.NoDorviFenWebConfigSectionMessageFormat, SectionName));
            }

            XmlElement filesDirectory = section.SelectSingleNode("add[@key='FilesDirectory']") as XmlElement;
            if (filesDirectory == null || string.IsNullOrEmpty(filesDirectory.GetAttribute("value")))
            {
                throw new DorviFenAPIApplicationException(1023,
                    string.Format(Messages.DorviFenWebConfigWrongFormatMessage, SectionName));
            }

            m_filesDirectory = Path.Combine(applicationPath, filesDirectory.GetAttribute("value"));
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the files directory
        /// </summary>
        public string FilesDirectory
        {
            get
            {
                return m_filesDirectory;
            }
        }

        #endregion
    }
}
