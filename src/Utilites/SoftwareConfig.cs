/*
 * Holds fixed product constants and the values parsed from the command line. HandleStartupArg
 * fills StartupArgs from name=value arguments, passes its three values to TracingService, then
 * loads the language dictionary for the detected culture. It has to run before the tracing
 * parameters or the localized resources are used.
 */
using System;
using System.Linq;
using System.Windows;
using Uninstall.Utilites.Tracing;

namespace Uninstall.Utilites
{
    class SoftwareConfig
    {
        #region 单例

        private static SoftwareConfig _instance;

        private static readonly object _lockInit = new object();

        private SoftwareConfig()
        {
        }

        public static SoftwareConfig Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (_lockInit)
                    {
                        if (_instance == null)
                        {
                            _instance = new SoftwareConfig();
                        }
                    }
                }
                return _instance;
            }
        }
        #endregion

        /// <summary>
        /// Created once when the class initializes and filled in place by HandleStartupArg; each
        /// value stays null when its argument is not supplied.
        /// </summary>
        public static StartupArgs StartupArgs { get; private set; } = new StartupArgs();


        /// <summary>
        /// 发行商
        /// </summary>
        public const string Publisher = "calriVio Inc.";

        /// <summary>
        /// 公司名
        /// </summary>
        public const string Company = "calriVio";

        /// <summary>
        /// 软件名
        /// </summary>
        public const string SoftwareName = "DroidKit";

        /// <summary>
        /// 启动程序名
        /// </summary>
        public const string StartupExeName = "DroidKit";

        /// <summary>
        /// 卸载程序名
        /// </summary>
        public const string UninstallExeName = "uninstall.exe";

        /// <summary>
        /// URL 攻略参考地址
        /// </summary>
        public const string URLGuide = "http://www.calrivio.example";

        /// <summary>
        /// URL 关于我们
        /// </summary>
        public const string URLAbout = "http://www.calrivio.example";

        /// <summary>
        /// URL 更新版本缤
        /// </summary>
        public const string URLUpdateInfo = "http://www.calrivio.example";

        public static void HandleStartupArg(StartupEventArgs args)
        {
            //指定产品名称，版本号，渠道号
            foreach (var item in args.Args)
            {
                // Only tokens that split into exactly two parts are used: "av=1.2" sets AppVersion
                // to "1.2", while "av=1=2" splits into three parts and is skipped.
                if (item.Contains("="))
                {
                    var nameValue = item.Split('=');
                    if (nameValue.Length == 2)
                    {
                        // Names are matched case-sensitively; unknown names are ignored, and a
                        // repeated name keeps its last value.
                        switch (nameValue[0])
                        {
                            case "av":
                                StartupArgs.AppVersion = nameValue[1];
                                break;
                            case "gv":
                                StartupArgs.GAVersion = nameValue[1];
                                break;
                            case "gs":
                                StartupArgs.GASource = nameValue[1];
                                break;
                        }
                    }
                }
            }
            // Runs even when no argument matched, passing null for each missing value.
            TracingService.Instance.SetParameters(StartupArgs.AppVersion, StartupArgs.GAVersion, StartupArgs.GASource);
            // 载入语言
            LanguageTool.Instance.LoadResource("");
        }

        /// <summary>
        /// 是否设置为管理员运行
        /// </summary>
        public const bool IsSetRunAsAdmin = true;
    }

    /// <summary>
    /// 启动程序参数
    /// </summary>
    class StartupArgs
    {
        public string AppVersion { get; set; }

        public string GAVersion { get; set; }

        public string GASource { get; set; }
    }
}
