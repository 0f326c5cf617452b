/*
 * Looks up translated task names in an embedded XML document, keyed by the UI language and a node
 * id. The document is parsed on first use and kept in a static field for later calls. An English
 * UI, a missing entry or any error all yield null.
 */
using MdtEnvironmentAutomation.Common;
using MdtEnvironmentAutomation.Model;
using System;
using System.Threading;
using System.Xml;

namespace MdtEnvironmentAutomation.Common
{
    public static class LocalizationTool
    {
        private const string LocalizedXmlDocument = "MdtEnvironmentAutomation.TaskTemplate.Localization.TaskTemplate.xml";
        private static XmlDocument _document;

        internal static string GetText(string nodeId)
        {
            try
            {
                if (_document == null)
                {
                    _document = new XmlDocument();
                    _document.LoadXml(ResourceHelper.ReadContentFromResource(LocalizedXmlDocument));
                }

                string lang = GetLanguageName();
                if (lang.Equals("en"))
                {
                    return null;
                }

                // For French and node id "A1" the query is //fr/task[@nodeId='A1']. An id
                // containing an apostrophe breaks the expression, so the call ends in the catch
                // and returns null.
                var node = _document.SelectSingleNode($"//{lang}/task[@nodeId='{nodeId}']");

                if (node == null || node.Attributes == null || node.Attributes["name"] == null)
                {
                    return null;
                }
            
                return node.Attributes["name"].Value;
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static string GetLanguageName()
        {
            string lang = Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;
            
            if (lang.Equals(LanguageSupport.en.ToString()) ||
                lang.Equals(LanguageSupport.fr.ToString()) ||
                lang.Equals(LanguageSupport.es.ToString()) ||
                lang.Equals(LanguageSupport.de.ToString()) ||
                lang.Equals(LanguageSupport.ja.ToString()) ||
                lang.Equals(LanguageSupport.ko.ToString()))
            {
                return lang;
            }

            if (lang.Equals(LanguageSupport.zh.ToString()))
            {
                // Chinese uses the full culture name, such as zh-CN or zh-TW, so each variant is
                // looked up under its own element name.
                return Thread.CurrentThread.CurrentUICulture.Name;
            }

            // Any other language falls back to English, which GetText answers with null.
            return LanguageSupport.en.ToString();
        }
    }
}
