/*
 * Every choice first raises the feedback image with no button; options A and B then raise a second
 * event. A raises the exclusive-offer image with a Buy address built as in ComQuestionItem1 but
 * with its own swid; B raises the competitors image. C, D and E leave the feedback image as the
 * last event.
 */
using Uninstall.Utilites;
using Uninstall.ViewModel.QuestionItem;

namespace Uninstall.ViewModel.CommonQuestionItem
{
    public class ComQuestionItem3ViewModel : QuestionItemViewModelBase
    {
        public override void OnReasonChanged(CheckedType type)
        {
            EventManager.OnChangeQuestionImage("IMG_Question_Feedback", ButtonType.None);

            switch (type)
            {
                case CheckedType.Index_A:
                    {
                        string swId = "1302";
                        string url = URLTool.GetBuyURL();
                        url += $"&swid={swId}";
                        url += "&identifer=uninstall";
                        EventManager.OnChangeQuestionImage("IMG_Question_Exclusive", ButtonType.Buy, url);
                        break;
                    }
                case CheckedType.Index_B:
                    EventManager.OnChangeQuestionImage("IMG_Question_Competitors", ButtonType.None);
                    break;
                case CheckedType.Index_C:
                    break;
                case CheckedType.Index_D:
                    break;
                case CheckedType.Index_E:
                    break;
            }
        }
    }
}
