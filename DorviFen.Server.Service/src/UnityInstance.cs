/*
 * Keeps a process-wide Unity container behind a static property. The static constructor starts
 * with an empty container. ReadUnityConfiguration replaces it with a new container configured from
 * the named config section, using the named container, or the default one when containerName is
 * null.
 */
using System;
using System.Configuration;
using Microsoft.Practices.Unity;
using Unity;
using DorviFen.Server.Service.Resources;

namespace DorviFen.Server.Service
{
    public static class UnityInstance
    {
        private static UnityContainer m_container;

        static UnityInstance()
        {
            m_container = new UnityContainer();
        }

        /// <summary>
        /// Returns whichever container is current, so references taken before
        /// ReadUnityConfiguration keep pointing at the old container.
        /// </summary>
        public static IUnityContainer Container
        {
            get
            {
                return m_container;
            }
        }

        public static void ReadUnityConfiguration(string containerName, string sectionName)
        {
            // The container is replaced before the section is checked. A call that throws because
            // the section is missing, or is not a UnityConfigurationSection, still leaves a fresh
            // empty container in place.
            m_container = new UnityContainer();

            Microsoft.Practices.Unity.Configuration.UnityConfigurationSection unitySectionConfiguration = ConfigurationManager.GetSection(sectionName) as Microsoft.Practices.Unity.Configuration.UnityConfigurationSection;
            if (unitySectionConfiguration == null)
            {
                throw new InvalidOperationException(Messages.NoUnityConfigurationElementMessage);
            }
            if (containerName == null)
            {
                unitySectionConfiguration.Configure(m_container);
            }
            else
            {
                unitySectionConfiguration.Configure(m_container, containerName);
            }
        }
    }
}
