/*
 * Shared state for one survey page. It records the last option clicked, forwards each click to the
 * page-specific OnReasonChanged, and packs the choice and any typed answers into the data returned
 * by GetSubmitData. CommandClick receives the option clicks. OnQuestionChecked stores which
 * question the page stands for and replays the stored choice, so that choice's image event is
 * raised again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Uninstall.Model;

namespace Uninstall.ViewModel.QuestionItem
{
    public abstract class QuestionItemViewModelBase : ModelBase
    {
        private string softwareName = "";
        private CheckedType _selectedQuestionType;

        public QuestionItemViewModelBase()
        {
            // Index_A is the starting choice, so a page read or checked before any click reports
            // option A.
            LastCheckedType = CheckedType.Index_A;
            CommandClick = new RelayCommand(OnClick);
        }

        private void OnClick(object obj)
        {
            // The command parameter is parsed from its text, so an enum name such as "Index_B" or
            // its numeric text both work; Enum.Parse throws on null or unknown text.
            var type = (CheckedType)Enum.Parse(typeof(CheckedType), obj?.ToString());
            LastCheckedType = type;
            OnReasonChanged(type);
        }

        /// <summary>
        /// 问卷类型切换响应
        /// </summary>
        /// <param name="index"></param>
        public void OnQuestionChecked(int index)
        {
            _selectedQuestionType = (CheckedType)index;
            // Passes the enum itself; its ToString name parses back in OnClick and re-raises the
            // page's image event for the stored choice.
            OnClick(LastCheckedType);
        }

        /// <summary>
        /// 获取提交值
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, string> GetSubmitData()
        {
            var data = new Dictionary<string, string>();

            // Both parts count from 1: if the question index casts to 2 and the last choice casts
            // to 1, the value is "3-2".
            data.Add("selectsubindex", $"{(int)_selectedQuestionType + 1}-{(int)LastCheckedType + 1}");
            if (string.IsNullOrEmpty(softwareName))
            {
                data.Add("competitor", "null");
            }
            else
            {
                data.Add("competitor", softwareName);
            }
            // Only options A, B and C take typed answers; D and E, or an empty answer, send the
            // literal text "null", as an empty competitor name does.
            string suggest = string.Empty;
            if (LastCheckedType == CheckedType.Index_A && !string.IsNullOrEmpty(answer1))
            {
                suggest = answer1;
            }
            else if (LastCheckedType == CheckedType.Index_B && !string.IsNullOrEmpty(answer2))
            {
                suggest = answer2;
            }
            else if (LastCheckedType == CheckedType.Index_C && !string.IsNullOrEmpty(answer3))
            {
                suggest = answer3;
            }
            if (string.IsNullOrEmpty(suggest))
            {
                data.Add("suggest", "null");
            }
            else
            {
                data.Add("suggest", suggest);
            }
            return data;
        }

        public int GetOption()
        {
            // The same 1-based number as the second part of selectsubindex.
            return (int)LastCheckedType + 1;
        }

        #region 公共属性
        public ObservableCollection<QuestionModel> IssueList { get; set; }

        protected CheckedType LastCheckedType { get; private set; }

        public ICommand CommandClick { get; private set; }

        public abstract void OnReasonChanged(CheckedType type);

        public string SoftwareName
        {
            get => softwareName;
            set
            {
                softwareName = value;
                OnPropertyChanged("SoftwareName");
            }
        }

        private string answer1;
        public string Answer1
        {
            get => answer1;
            set
            {
                answer1 = value;
                OnPropertyChanged("Answer1");
            }
        }

        private string answer2;
        public string Answer2
        {
            get => answer2;
            set
            {
                answer2 = value;
                OnPropertyChanged("Answer2");
            }
        }

        private string answer3;
        public string Answer3
        {
            get => answer3;
            set
            {
                answer3 = value;
                OnPropertyChanged("Answer3");
            }
        }

        #endregion
    }
}
