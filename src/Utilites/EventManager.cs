/*
 * Relays survey-page choices to whatever shows the matching image. View models call
 * OnChangeQuestionImage, which raises EventChangeImageSource on the one shared instance with an
 * image resource key, a button type and a third string that callers fill with a built address, a
 * fixed name or nothing.
 */
using System;
using System.Windows;

namespace Uninstall.Utilites
{
    public class EventManager
    {
        #region 单例
        private static EventManager _instance;
        private static readonly object _lockInit = new object();
        private EventManager()
        {
        }
        public static EventManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (_lockInit)
                    {
                        if (_instance == null)
                        {
                            _instance = new EventManager();
                        }
                    }
                }
                return _instance;
            }
        }
        #endregion

        public event Action<string, ButtonType, string> EventChangeImageSource;

        /// <summary>
        /// 触发更换图片事件
        /// </summary>
        /// <param name="imgKey"></param>
        /// <param name="urlKey"></param>
        public static void OnChangeQuestionImage(string imgKey, ButtonType type = ButtonType.None, string urlKey = "")
        {
            // With no subscribers the null-conditional call does nothing, so an event raised
            // before a handler is attached is lost.
            Instance.EventChangeImageSource?.Invoke(imgKey, type, urlKey);
        }

    }
}
