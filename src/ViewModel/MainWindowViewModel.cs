/*
 * Drives the questionnaire window. It builds ten question pages with five reasons each and
 * switches the shown page by index. Picture-change events update the side image, the button and
 * its link. The uninstall command submits the chosen page's answers and starts the uninstall in
 * the background, and progress and log lines from UninstallTool flow into bound properties. Pages
 * must be filled before SelectedIndex is set, because its setter indexes into Pages.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Uninstall.Model;
using Uninstall.Utilites;
using Uninstall.Utilites.Tracing;
using Uninstall.ViewModel.CommonQuestionItem;
using Uninstall.ViewModel.QuestionItem;
using EventManager = Uninstall.Utilites.EventManager;

namespace Uninstall.ViewModel
{
    /// <summary>
    /// 主窗口，只由 CacheTool 创建
    /// </summary>
    class MainWindowViewModel : ModelBase
    {
        /// <summary>
        /// -1 means no page is chosen; the constructor sets 0 as its last step.
        /// </summary>
        private int _selectedIndex = -1;
        private QuestionItemViewModelBase _selectedPage;
        private ImageSource _questionImage;
        private Visibility _buttonVisibility = Visibility.Collapsed;
        private string _buttonText;
        /// <summary>
        /// No property exposes this. Only CommandOpenUrl reads it, so it keeps the link resolved at
        /// the last picture change.
        /// </summary>
        private string _buttonUrl;
        private double _progress;
        /// <summary>
        /// Starts empty rather than null, so the first appended line yields just that line and a
        /// newline.
        /// </summary>
        private string _log = "";

        public MainWindowViewModel()
        {
            Pages = new List<QuestionItemViewModelBase>
            {
                new ComQuestionItem1ViewModel(),
                new ComQuestionItem2ViewModel(),
                new ComQuestionItem3ViewModel(),
                new QuestionItem4ViewModel(),
                new QuestionItem5ViewModel(),
                new QuestionItem6ViewModel(),
                new ComQuestionItem4ViewModel(),
                new ComQuestionItem5ViewModel(),
                new RecoverQItem1ViewModel(),
                new RecoverQItem2ViewModel()
            };
            // The reasons of page N are Page{N}_Reason_A to Page{N}_Reason_E in the language file.
            for (int i = 0; i < Pages.Count; i++)
            {
                // Each page gets a new list in place of any it held. Reasons are added in letter
                // order, so positions 0 to 4 hold A to E.
                Pages[i].IssueList = new ObservableCollection<QuestionModel>();
                foreach (char letter in "ABCDE")
                {
                    Pages[i].IssueList.Add(new QuestionModel { Text = LanguageTool.GetResourceString($"Page{i + 1}_Reason_{letter}") });
                }
            }
            // The lambda reads _buttonUrl when the command runs, not when it is built, so it opens
            // whatever link the latest picture change stored.
            CommandOpenUrl = new RelayCommand(obj => URLTool.OpenUrl(_buttonUrl));
            CommandUninstall = new RelayCommand(OnUninstall);
            // Question pages raise this event when a reason is clicked; the handler below updates
            // picture, button text, visibility and link.
            EventManager.Instance.EventChangeImageSource += OnChangeImageSource;
            // Both events fire on the uninstall thread; WPF carries property changes to the UI.
            UninstallTool.Instance.EventProgress += value => Progress = value;
            // Log grows to the whole run's text, and the string is rebuilt for every line.
            UninstallTool.Instance.EventLog += line => Log += line + "\n";
            // Set last, once Pages and the handlers are ready, so the first page shows and any
            // picture change it replays reaches OnChangeImageSource.
            SelectedIndex = 0;
        }

        private void OnChangeImageSource(string imgKey, ButtonType type, string urlKey)
        {
            QuestionImage = LanguageTool.GetResourceImage(imgKey);
            // Example: type Update shows the button with text from key Button_Update, while None
            // collapses it.
            ButtonVisibility = type == ButtonType.None ? Visibility.Collapsed : Visibility.Visible;
            ButtonText = LanguageTool.GetResourceString("Button_" + type);
            // A buy button already carries the URL built by URLTool.GetBuyURL; the others carry a
            // language key.
            _buttonUrl = type == ButtonType.Buy ? urlKey : LanguageTool.GetResourceString(urlKey);
        }

        private void OnUninstall(object obj)
        {
            // Only SelectedPage's answers are sent, and they are sent before the uninstall thread
            // starts.
            TracingService.Instance.SubmitUninstallData(SelectedPage.GetSubmitData());
            // Uninstall blocks on sleeps, so it runs off the UI thread.
            Task.Run(() => UninstallTool.Instance.Uninstall());
        }

        #region 公共属性
        /// <summary>
        /// 十个问卷页，顺序与窗口中的标题一致
        /// </summary>
        public List<QuestionItemViewModelBase> Pages { get; }

        public ICommand CommandOpenUrl { get; }

        public ICommand CommandUninstall { get; }

        /// <summary>
        /// Choosing a page shows it and replays its last reason.
        /// </summary>
        public int SelectedIndex
        {
            get => _selectedIndex;
            set
            {
                _selectedIndex = value;
                OnPropertyChanged("SelectedIndex");
                // There is no range check: a value outside 0 to Pages.Count - 1 throws from the
                // list indexer after _selectedIndex has already changed.
                SelectedPage = Pages[value];
                // The page gets its own position in Pages, for example 3 for the fourth page, so
                // it can replay its last reason.
                SelectedPage.OnQuestionChecked(value);
            }
        }

        public QuestionItemViewModelBase SelectedPage
        {
            get => _selectedPage;
            private set
            {
                _selectedPage = value;
                OnPropertyChanged("SelectedPage");
            }
        }

        public ImageSource QuestionImage
        {
            get => _questionImage;
            private set
            {
                _questionImage = value;
                OnPropertyChanged("QuestionImage");
            }
        }

        public Visibility ButtonVisibility
        {
            get => _buttonVisibility;
            private set
            {
                _buttonVisibility = value;
                OnPropertyChanged("ButtonVisibility");
            }
        }

        public string ButtonText
        {
            get => _buttonText;
            private set
            {
                _buttonText = value;
                OnPropertyChanged("ButtonText");
            }
        }

        public double Progress
        {
            get => _progress;
            private set
            {
                _progress = value;
                OnPropertyChanged("Progress");
            }
        }

        public string Log
        {
            get => _log;
            private set
            {
                _log = value;
                OnPropertyChanged("Log");
            }
        }
        #endregion
    }
}
