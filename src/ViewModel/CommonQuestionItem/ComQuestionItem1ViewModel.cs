/*
 * Options A and B on this survey page both show the exclusive-offer image with a Buy button. Its
 * address is the language store page plus tracking, swid and identifer parameters. C, D and E
 * raise nothing, so the image shown before stays.
 */
using Uninstall.Utilites;
using Uninstall.ViewModel.QuestionItem;

namespace Uninstall.ViewModel.CommonQuestionItem
{
    public class ComQuestionItem1ViewModel : QuestionItemViewModelBase
    {
        public override void OnReasonChanged(CheckedType type)
        {
            string swId = "";
            string url = "";
            switch (type)
            {
                case CheckedType.Index_A:
                    swId = "1301";
                    url = URLTool.GetBuyURL();
                    // These parameters begin with '&' because GetBuyURL already opened the query
                    // with '?'.
                    url += $"&swid={swId}";
                    url += "&identifer=uninstall";
                    EventManager.OnChangeQuestionImage("IMG_Question_Exclusive", ButtonType.Buy, url);
                    break;
                case CheckedType.Index_B:
                    swId = "1301";
                    url = URLTool.GetBuyURL();
                    url += $"&swid={swId}";
                    url += "&identifer=uninstall";
                    EventManager.OnChangeQuestionImage("IMG_Question_Exclusive", ButtonType.Buy, url);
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
