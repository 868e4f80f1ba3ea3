/*
 * Builds the store address for the current language and opens addresses with the shell. GetBuyURL
 * picks a base address from TracingUserAction.CurrentLanguage, which LanguageTool.LoadResource
 * sets. It then appends tracking parameters that begin with '?', so callers add further parameters
 * with '&'.
 */
using System;
using System.Linq;
using System.Text;
using Uninstall.Utilites.Tracing;

namespace Uninstall.Utilites
{
    class URLTool
    {
        const string _url_Buy_EN = "https://www.calrivio.example/go/store.php";
        const string _url_Buy_JP = "https://www.calrivio-jp.example/go/store.php";
        const string _url_Buy_DE = "https://www.calrivio.example/de/go/store.php";
        const string _url_Buy_FR = "https://www.calrivio.example/fr/go/store.php";
        const string _url_Buy_AR = "https://www.calrivio.example/ar/go/store.php";
        const string _url_Buy_ES = "https://www.calrivio.example/es/go/store.php";
        const string _url_Buy_IT = "https://www.calrivio.example/it/go/store.php";
        const string _url_Buy_PT = "https://www.calrivio.example/br/go/store.php";
        const string _url_Buy_KR = "https://www.calrivio.example/kr/go/store.php";
        const string _url_Buy_TW = "https://www.calrivio.example/tw/go/store.php";
        const string _url_Buy_NL = "https://www.calrivio.example/nl/go/store.php";
        const string _url_Buy_TR = "https://www.calrivio.example/tr/go/store.php";
        /// <summary>
        /// 打开外部链接
        /// </summary>
        /// <param name="url"></param>
        public static void OpenUrl(string url)
        {
            // Null or empty input returns quietly, and a failure to launch is swallowed, so the
            // caller gets no sign that nothing opened.
            if (string.IsNullOrEmpty(url))
            {
                return;
            }
            try
            {
                System.Diagnostics.Process.Start(url);
            }
            catch (Exception)
            {
            }
        }

        public static string GetBuyURL()
        {
            string baseUrl = GetLangBaseURL() ?? _url_Buy_EN;
            baseUrl += GetURLTrackingParameters();
            return baseUrl;
        }

        private static string GetLangBaseURL()
        {
            string baseUrl = _url_Buy_EN;
            // Substring tests run in order and the first hit wins. With the codes LoadResource
            // sets, "ko-KR" matches "kr", "zh-TW" matches "tw" and "pt-PT" matches "pt", while
            // "ru-RU" and "en-US" match nothing and keep the English address.
            string lang = TracingUserAction.Instance.CurrentLanguage.ToLower();
            if (lang.Contains("ja"))
            {
                baseUrl = _url_Buy_JP;
            }
            else if (lang.Contains("fr"))
            {
                baseUrl = _url_Buy_FR;
            }
            else if (lang.Contains("de"))
            {
                baseUrl = _url_Buy_DE;
            }
            else if (lang.Contains("ar"))
            {
                baseUrl = _url_Buy_AR;
            }
            else if (lang.Contains("es"))
            {
                baseUrl = _url_Buy_ES;
            }
            else if (lang.Contains("it"))
            {
                baseUrl = _url_Buy_IT;
            }
            else if (lang.Contains("pt")|| lang.Contains("br"))
            {
                baseUrl = _url_Buy_PT;
            }
            else if (lang.Contains("kr"))
            {
                baseUrl = _url_Buy_KR;
            }
            else if (lang.Contains("tw"))
            {
                baseUrl = _url_Buy_TW;
            }
            else if (lang.Contains("nl"))
            {
                baseUrl = _url_Buy_NL;
            }
            else if (lang.Contains("tr"))
            {
                baseUrl = _url_Buy_TR;
            }
            return baseUrl;
        }

        private static string GetURLTrackingParameters()
        {
            // Produces "?product=dk&os=win&v=<AppVersion>&source=<TrackSource>"; the two values
            // are appended as they are, without URL encoding.
            var str = new StringBuilder();
            str.Append("?product=dk");
            str.Append("&os=win");
            str.Append("&v=" + TracingUserAction.Instance.AppVersion);
            str.Append("&source=" + TracingUserAction.Instance.TrackSource);
            return str.ToString();
        }
    }
}
