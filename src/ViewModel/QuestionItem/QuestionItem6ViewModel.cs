/*
 * A raises the guide image with Uninstalling_Guide_URL, B raises it with
 * Uninstalling_Guide_Connect_URL, and C, D and E raise the update image with an Update button.
 * Each listed option therefore raises an event here.
 */
using Uninstall.Utilites;

namespace Uninstall.ViewModel.QuestionItem
{
    public class QuestionItem6ViewModel : QuestionItemViewModelBase
    {
        public override void OnReasonChanged(CheckedType type)
        {
            switch (type)
            {
                case CheckedType.Index_A:
                    EventManager.OnChangeQuestionImage("IMG_Question_Guide", ButtonType.Guide, "Uninstalling_Guide_URL");
                    break;
                case CheckedType.Index_B:
                    EventManager.OnChangeQuestionImage("IMG_Question_Guide", ButtonType.Guide, "Uninstalling_Guide_Connect_URL");
                    break;
                case CheckedType.Index_C:
                case CheckedType.Index_D:
                case CheckedType.Index_E:
                    EventManager.OnChangeQuestionImage("IMG_Question_Update", ButtonType.Update, "Uninstalling_Update_URL");
                    break;
            }
        }
    }
}
