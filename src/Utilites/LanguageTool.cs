/*
 * Chooses a UI language, swaps the matching XAML language dictionary into the application
 * resources, and looks values up in those resources. LoadResource picks a short code from the
 * current UI culture unless one is passed in and records it in Language. It then hands a
 * culture-style code to TracingUserAction, which URLTool reads to choose a store page, and
 * replaces the merged language dictionary. The static Get methods all go through
 * GetResourceObject, so after a swap they return values from the new dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using System.Globalization;

namespace Uninstall.Utilites
{
    /// <summary>
    /// 语言工具类
    /// </summary>
    class LanguageTool
    {
        #region 单例
        private static LanguageTool _instance;
        private static readonly object _lockInit = new object();
        private LanguageTool()
        {
        }
        public static LanguageTool Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (_lockInit)
                    {
                        if (_instance == null)
                        {
                            _instance = new LanguageTool();
                        }
                    }
                }
                return _instance;
            }
        }
        #endregion
        /// <summary>
        /// 当前语言编码
        /// </summary>
        public static string Language { get; private set; }
        /// <summary>
        /// 载入资源
        /// </summary>
        /// <param name="lan"></param>
        public void LoadResource(string lan)
        {
            // 默认资源
            string resource = "en";
            // Taken before the code is chosen, so a culture without its own Language file falls
            // back to English.
            string defaultvalue = resource;
            // 设置语言
            CultureInfo cu = Thread.CurrentThread.CurrentUICulture;
            // Matching is by substring on the lower-cased culture name and the first hit wins, so
            // order matters: "pt-BR" becomes "br", "zh-TW" becomes "tw", and "en-US" matches
            // nothing and stays "en". The "ko", "nl", "tr" and "ru" tests have no dash.
            string culture = cu.Name.ToLower();
            if (cu != null)
            {
                if (culture.Contains("fr-"))
                {
                    resource = "fr";
                }
                else if (culture.Contains("es-"))
                {
                    resource = "es";
                }
                else if (culture.Contains("de-"))
                {
                    resource = "de";
                }
                else if (culture.Contains("ar-"))
                {
                    resource = "ar";
                }
                else if (culture.Contains("ja-"))
                {
                    resource = "ja";
                }
                else if (culture.Contains("it-"))
                {
                    resource = "it";
                }
                else if (culture.Contains("pt-"))
                {
                    resource = "br";
                }
                else if (culture.Contains("ko"))
                {
                    resource = "kr";
                }
                else if (culture.Contains("zh-tw"))
                {
                    resource = "tw";
                }
                else if (culture.Contains("nl"))
                {
                    resource = "nl";
                }
                else if (culture.Contains("tr"))
                {
                    resource = "tr";
                }
                else if (culture.Contains("ru"))
                {
                    resource = "ru";
                }
            }
            // A non-empty argument replaces the detected code entirely; HandleStartupArg passes an
            // empty string, so its call relies on detection.
            if (!string.IsNullOrEmpty(lan))
            {
                resource = lan;
            }
            Language = resource;
            // Maps the short code to the culture-style code used by tracing and by
            // URLTool.GetLangBaseURL; "pt" and "br" share pt-PT, and "en" or any unlisted code
            // falls to en-US.
            switch (resource)
            {
                case "ar":
                    Tracing.TracingUserAction.Instance.CurrentLanguage = "ar-AR";
                    break;
                case "de":
                    Tracing.TracingUserAction.Instance.CurrentLanguage = "de-DE";
                    break;
                case "es":
                    Tracing.TracingUserAction.Instance.CurrentLanguage = "es-MX";
                    break;
                case "fr":
                    Tracing.TracingUserAction.Instance.CurrentLanguage = "fr-FR";
                    break;
                case "ja":
                    Tracing.TracingUserAction.Instance.CurrentLanguage = "ja-JP";
                    break;
                case "it":
                    Tracing.TracingUserAction.Instance.CurrentLanguage = "it-IT";
                    break;
                case "pt":
                case "br":
                    Tracing.TracingUserAction.Instance.CurrentLanguage = "pt-PT";
                    break;
                case "kr":
                    Tracing.TracingUserAction.Instance.CurrentLanguage = "ko-KR";
                    break;
                case "tw":
                    Tracing.TracingUserAction.Instance.CurrentLanguage = "zh-TW";
                    break;
                case "nl":
                    Tracing.TracingUserAction.Instance.CurrentLanguage = "nl-NL";
                    break;
                case "tr":
                    Tracing.TracingUserAction.Instance.CurrentLanguage = "tr-TR";
                    break;
                case "ru":
                    Tracing.TracingUserAction.Instance.CurrentLanguage = "ru-RU";
                    break;
                default:
                    Tracing.TracingUserAction.Instance.CurrentLanguage = "en-US";
                    break;
            }
            ResourceDictionary langRd = new ResourceDictionary();
            try
            {
                // Assigning Source loads the dictionary at once, so a missing Language.<code>.xaml
                // throws here rather than on first lookup.
                langRd.Source = new Uri("/Resource/Language/Language." + resource + ".xaml", UriKind.Relative);
            }
            catch (Exception)
            {
                langRd.Source = new Uri("/Resource/Language/Language." + defaultvalue + ".xaml", UriKind.Relative);
            }
            ResourceDictionary resources = Application.Current.Resources;
            ResourceDictionary oldLangRd = null;
            // Keeps the last merged dictionary whose Source contains the language path, so only
            // one language dictionary is replaced.
            foreach (ResourceDictionary rd in resources.MergedDictionaries)
            {
                if (rd.Source.ToString().Contains("/Resource/Language/Language."))
                {
                    oldLangRd = rd;
                }
            }
            // The new dictionary is added only in place of an existing one, so if no language
            // dictionary was merged nothing changes. Added at the end, its keys take precedence
            // over those of earlier merged dictionaries.
            if (oldLangRd != null)
            {
                resources.MergedDictionaries.Remove(oldLangRd);
                resources.MergedDictionaries.Add(langRd);
            }
        }

        /// <summary>
        /// 资源rd中获取字符
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string GetResourceString(string key)
        {
            // Returns null when the key is empty or not found, otherwise the resource's ToString
            // text.
            object obj = GetResourceObject(key);
            return obj?.ToString();
        }

        /// <summary>
        /// 资源rd中获取图片资源
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static ImageSource GetResourceImage(string key)
        {
            object obj = GetResourceObject(key);
            // The as-cast yields null when the key holds something other than an ImageSource.
            return obj as ImageSource;
        }

        /// <summary>
        /// 资源中获取笔刷
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static Brush GetResourceBrush(string key)
        {
            object obj = GetResourceObject(key);
            // Likewise null when the resource is not a Brush.
            return obj as Brush;
        }

        /// <summary>
        /// 获取资源对象
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static object GetResourceObject(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                return null;
            }
            // TryFindResource searches the application resources, merged dictionaries included,
            // and returns null instead of throwing when the key is absent.
            return Application.Current.TryFindResource(key);
        }
    }
}
