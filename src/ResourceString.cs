/*
 * Two static resource managers back every lookup: one for the active language and one kept on
 * English, both read from the executing assembly. SetCulture swaps the active one, LoadStr reads
 * through it and falls back to the English one, and DisposeResources drops the active one so the
 * next LoadStr rebuilds it as English.
 */
using System.Reflection;
using System.Resources;

namespace EvteTo
{
    /// <summary>
    /// Summary description for ResourceString.
    /// </summary>
    public abstract class ResourceString
    {
        /// <summary>
        /// Active-language manager; null until first set and null again after DisposeResources.
        /// </summary>
        private static ResourceManager m_resourceManager;
        /// <summary>
        /// Fallback manager for English; nothing here releases it, so it outlives SetCulture and
        /// DisposeResources.
        /// </summary>
        private static ResourceManager m_englishResourceManager;

        public ResourceString()
        {
            if (m_resourceManager == null)
            {
                m_resourceManager = new ResourceManager("EvteTo.Resources.Strings.en-US", System.Reflection.Assembly.GetExecutingAssembly());
            }
            if (m_englishResourceManager == null)
            {
                m_englishResourceManager = new ResourceManager("EvteTo.Resources.Strings.en-US", System.Reflection.Assembly.GetExecutingAssembly());
            }
        }

        public static string LoadStr(string tableStr)
        {
            string ret = "";
            // Before any setup or after DisposeResources, lookups start over in English.
            if (m_resourceManager == null)
            {
                SetCulture("en-US");
            }
            if (m_resourceManager != null)
            {
                ret = m_resourceManager.GetString(tableStr);
            }
            // An empty string counts as missing, so a key stored empty in the active table still
            // resolves to its English text.
            if (ret == null || "" == ret)
            {
                if (m_englishResourceManager == null)
                {
                    m_englishResourceManager = new ResourceManager("EvteTo.Resources.Strings.en-US", System.Reflection.Assembly.GetExecutingAssembly());
                }
                ret = m_englishResourceManager.GetString(tableStr);
            }

            return ret;
        }

        public static string LoadStr(string tableStr, string langStr)
        {
            // A throwaway manager serves only this lookup, so the active language stays unchanged;
            // langStr "fr-FR" reads "EvteTo.Resources.Strings.fr-FR".
            ResourceManager theResources = new ResourceManager("EvteTo.Resources.Strings." + langStr, System.Reflection.Assembly.GetExecutingAssembly());
            string ret = theResources.GetString(tableStr);

            if (ret == null || "" == ret)
            {
                if (m_englishResourceManager == null)
                {
                    m_englishResourceManager = new ResourceManager("EvteTo.Resources.Strings.en-US", System.Reflection.Assembly.GetExecutingAssembly());

                }
                ret = m_englishResourceManager.GetString(tableStr);
            }
            theResources.ReleaseAllResources();
            theResources = null;

            return ret;
        }

        /// <summary>
        /// The old manager's cached resource sets are released before its reference is replaced.
        /// </summary>
        public static void SetCulture(string langStr)
        {
            if (m_resourceManager != null)
            {
                m_resourceManager.ReleaseAllResources();
                m_resourceManager = null;
            }

            m_resourceManager = new ResourceManager("EvteTo.Resources.Strings." + langStr, System.Reflection.Assembly.GetExecutingAssembly());
        }

        public static void DisposeResources()
        {
            if (m_resourceManager != null)
            {
                m_resourceManager.ReleaseAllResources();
                m_resourceManager = null;
            }
        }
    }
}
