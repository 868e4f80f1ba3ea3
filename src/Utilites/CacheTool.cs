/*
 * Keeps one lazily created MainWindowViewModel behind a process-wide instance, so every caller of
 * GetMainWindowViewModel gets the same view model.
 */
using Uninstall.ViewModel;

namespace Uninstall.Utilites
{
    class CacheTool
    {
        #region 单例
        private static CacheTool _instance;
        private static readonly object _lockInit = new object();
        private CacheTool()
        {
        }

        public static CacheTool Instance
        {
            get
            {
                // Double-checked locking: the outer test skips the lock once the instance exists,
                // and the inner test stops two threads that both passed the outer test from each
                // creating one.
                if (_instance == null)
                {
                    lock (_lockInit)
                    {
                        if (_instance == null)
                        {
                            _instance = new CacheTool();
                        }
                    }
                }
                return _instance;
            }
        }
        #endregion

        private MainWindowViewModel MainVM { get; set; }

        public static MainWindowViewModel GetMainWindowViewModel()
        {
            if (Instance.MainVM == null)
            {
                Instance.MainVM = new MainWindowViewModel();
            }
            return Instance.MainVM;
        }

    }

}
