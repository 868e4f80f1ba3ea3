/*
 * Tests the questionnaire pages by clicking reasons through each page's CommandClick and recording
 * the picture changes raised on EventManager. Raised subscribes a recorder only around the given
 * action, so events from other calls are not captured. The tests check the image, button type and
 * link that each reason raises. They also check that buy links follow the tracked language and
 * parameters, that choosing a page replays its last reason, and what GetSubmitData returns.
 */
using System;
using System.Collections.Generic;
using Uninstall.Utilites;
using Uninstall.Utilites.Tracing;
using Uninstall.ViewModel.CommonQuestionItem;
using Uninstall.ViewModel.QuestionItem;
using Xunit;

// The tests share static singletons (EventManager, TracingUserAction, UninstallTool).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Uninstall.Tests
{
    public class QuestionnaireTests
    {
        /// <summary>
        /// Returns the picture changes that the action raises.
        /// </summary>
        private static List<(string img, ButtonType type, string url)> Raised(Action action)
        {
            var raised = new List<(string, ButtonType, string)>();
            Action<string, ButtonType, string> handler = (img, type, url) => raised.Add((img, type, url));
            EventManager.Instance.EventChangeImageSource += handler;
            try
            {
                action();
            }
            finally
            {
                // Removing the handler in finally stops handlers from piling up on the shared
                // event, even when the action throws.
                EventManager.Instance.EventChangeImageSource -= handler;
            }
            return raised;
        }

        /// <summary>
        /// Clicks the reasons of a page as its radio buttons do and returns the raised changes.
        /// </summary>
        private static List<(string img, ButtonType type, string url)> Click(QuestionItemViewModelBase page, params string[] reasons)
        {
            return Raised(() =>
            {
                foreach (var reason in reasons)
                {
                    // Each reason is passed as its CheckedType name string, such as Index_C.
                    page.CommandClick.Execute(reason);
                }
            });
        }

        [Fact]
        public void Reasons_RaiseTheirPictureButtonAndLink()
        {
            Assert.Equal(new[] { ("IMG_Question_Guide", ButtonType.Guide, "Uninstalling_Guide_Connect_URL") },
                Click(new QuestionItem4ViewModel(), "Index_C"));
            // Reason E of this page raises nothing, so the recorded list stays empty.
            Assert.Empty(Click(new QuestionItem4ViewModel(), "Index_E"));
            var update = ("IMG_Question_Update", ButtonType.Update, "Uninstalling_Update_URL");
            // On page six, B raises the guide picture, while C, D and E each raise the same update
            // triple, one event per click.
            Assert.Equal(new[] { ("IMG_Question_Guide", ButtonType.Guide, "Uninstalling_Guide_Connect_URL"), update, update, update },
                Click(new QuestionItem6ViewModel(), "Index_B", "Index_C", "Index_D", "Index_E"));
        }

        [Fact]
        public void BuyReasons_LinkTheStoreOfTheTrackedLanguage()
        {
            TracingService.Instance.SetParameters("2.1.0", "7", "web");
            // Built from the parameters set above, version 2.1.0 and source web; the tracking
            // version 7 does not appear in it.
            const string query = "?product=dk&os=win&v=2.1.0&source=web";
            try
            {
                TracingUserAction.Instance.CurrentLanguage = "ja-JP";
                // ja-JP yields its own store host with swid 1301.
                Assert.Equal(new[] { ("IMG_Question_Exclusive", ButtonType.Buy, "https://www.calrivio-jp.example/go/store.php" + query + "&swid=1301&identifer=uninstall") },
                    Click(new ComQuestionItem1ViewModel(), "Index_A"));
                TracingUserAction.Instance.CurrentLanguage = "ko-KR";
                // On the third page, reason A first raises the feedback picture and then the buy
                // picture; ko-KR gives swid 1302.
                Assert.Equal(new[]
                    {
                        ("IMG_Question_Feedback", ButtonType.None, ""),
                        ("IMG_Question_Exclusive", ButtonType.Buy, "https://www.calrivio.example/kr/go/store.php" + query + "&swid=1302&identifer=uninstall")
                    },
                    Click(new ComQuestionItem3ViewModel(), "Index_A"));
                TracingUserAction.Instance.CurrentLanguage = "ru-RU";
                // ru-RU gets the plain store host, still with swid 1301.
                Assert.Equal("https://www.calrivio.example/go/store.php" + query + "&swid=1301&identifer=uninstall",
                    Click(new ComQuestionItem1ViewModel(), "Index_A")[0].url);
            }
            finally
            {
                // Reset so that later tests see no language set.
                TracingUserAction.Instance.CurrentLanguage = null;
            }
        }

        [Fact]
        public void CompetitorReason_RaisesFeedbackThenCompetitors()
        {
            Assert.Equal(new[] { ("IMG_Question_Feedback", ButtonType.None, ""), ("IMG_Question_Competitors", ButtonType.None, "") },
                Click(new ComQuestionItem3ViewModel(), "Index_B"));
        }

        [Fact]
        public void ChoosingAPage_ReplaysItsLastReason()
        {
            var page = new QuestionItem4ViewModel();
            Click(page, "Index_D");
            Assert.Equal(new[] { ("IMG_Question_Update", ButtonType.Update, "Uninstalling_Update_URL") },
                Raised(() => page.OnQuestionChecked(3)));
        }

        [Fact]
        public void SubmitData_HoldsPageReasonTextOfReasonsAToCAndCompetitor()
        {
            var page = new RecoverQItem1ViewModel { Answer1 = "one", Answer2 = "two", Answer3 = "three", SoftwareName = "Other" };
            // Index 8 is the ninth page, so selectsubindex joins 9 (8 plus one) with the reason
            // number, where B counts as 2.
            page.OnQuestionChecked(8);
            page.CommandClick.Execute("Index_B");
            // With reason B the suggest field holds Answer2, and competitor carries SoftwareName.
            Assert.Equal(new Dictionary<string, string> { ["selectsubindex"] = "9-2", ["competitor"] = "Other", ["suggest"] = "two" },
                page.GetSubmitData());

            page.SoftwareName = "";
            page.CommandClick.Execute("Index_D");
            // An empty SoftwareName and a reason outside A to C both give the literal string null.
            Assert.Equal(new Dictionary<string, string> { ["selectsubindex"] = "9-4", ["competitor"] = "null", ["suggest"] = "null" },
                page.GetSubmitData());

            page.CommandClick.Execute("Index_C");
            page.Answer3 = "";
            // Reason C reads Answer3 at submit time, so emptying it after the click still yields
            // null.
            Assert.Equal("null", page.GetSubmitData()["suggest"]);
        }
    }
}
