/*
 * Holds one shared set of tracking values: the current language, product version, tracking version
 * and source. TracingService.SetParameters sets the last three.
 */
namespace Uninstall.Utilites.Tracing
{
    /// <summary>
    /// 统计用户行为所需的参数
    /// </summary>
    class TracingUserAction
    {
        #region 单例
        private static TracingUserAction _instance;
        private static readonly object _lockInit = new object();
        private TracingUserAction()
        {
        }
        public static TracingUserAction Instance
        {
            get
            {
                // Double-checked creation: the outer test skips the lock once the instance exists,
                // and the inner test stops two threads that both saw null from each making one.
                if (_instance == null)
                {
                    lock (_lockInit)
                    {
                        if (_instance == null)
                        {
                            _instance = new TracingUserAction();
                        }
                    }
                }
                return _instance;
            }
        }
        #endregion

        /// <summary>
        /// 当前语言，由 LanguageTool.LoadResource 设置，例如 en-US
        /// </summary>
        public string CurrentLanguage { get; set; }

        /// <summary>
        /// 产品版本号
        /// </summary>
        public string AppVersion { get; set; }

        /// <summary>
        /// 统计版本号
        /// </summary>
        public string GAVersion { get; set; }

        /// <summary>
        /// 渠道号
        /// </summary>
        public string TrackSource { get; set; }
    }
}
