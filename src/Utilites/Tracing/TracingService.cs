// SubmitUninstallData is a stand-in for the analytics server, which is not part of this
// program: it only writes each submitted field with System.Diagnostics.Trace.
using System.Collections.Generic;
using System.Diagnostics;

namespace Uninstall.Utilites.Tracing
{
    /// <summary>
    /// 统计服务
    /// </summary>
    class TracingService
    {
        #region 单例
        private static TracingService _instance;
        private static readonly object _lockInit = new object();
        private TracingService()
        {
        }
        public static TracingService Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (_lockInit)
                    {
                        if (_instance == null)
                        {
                            _instance = new TracingService();
                        }
                    }
                }
                return _instance;
            }
        }
        #endregion

        /// <summary>
        /// 设置统计参数，URLTool 从 TracingUserAction 读取它们
        /// </summary>
        public void SetParameters(string appVersion, string gaVersion, string gaSource)
        {
            TracingUserAction.Instance.AppVersion = appVersion;
            TracingUserAction.Instance.GAVersion = gaVersion;
            TracingUserAction.Instance.TrackSource = gaSource;
        }

        /// <summary>
        /// 提交卸载问卷（替身：只写入 Trace）
        /// </summary>
        public void SubmitUninstallData(Dictionary<string, string> data)
        {
            foreach (var item in data)
            {
                Trace.WriteLine(item.Key + "=" + item.Value, "uninstall");
            }
        }
    }
}
