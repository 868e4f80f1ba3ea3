/*
 * Any choice here raises the feedback image, with no button and an empty third argument.
 */
using Uninstall.Utilites;
using Uninstall.ViewModel.QuestionItem;

namespace Uninstall.ViewModel.CommonQuestionItem
{
    public class ComQuestionItem5ViewModel : QuestionItemViewModelBase
    {
        public override void OnReasonChanged(CheckedType type)
        {
            EventManager.OnChangeQuestionImage("IMG_Question_Feedback", ButtonType.None);
        }
    }
}
