/*
 * Options A and B raise the guide image paired with Uninstalling_Guide_URL, C pairs it with
 * Uninstalling_Guide_Connect_URL, and D raises the update image with an Update button. E sends no
 * event, so the earlier image remains.
 */
using Uninstall.Utilites;

namespace Uninstall.ViewModel.QuestionItem
{
    public class QuestionItem5ViewModel : QuestionItemViewModelBase
    {
        public override void OnReasonChanged(CheckedType type)
        {
            switch (type)
            {
                case CheckedType.Index_A:
                    EventManager.OnChangeQuestionImage("IMG_Question_Guide", ButtonType.Guide, "Uninstalling_Guide_URL");
                    break;
                case CheckedType.Index_B:
                    EventManager.OnChangeQuestionImage("IMG_Question_Guide", ButtonType.Guide, "Uninstalling_Guide_URL");
                    break;
                case CheckedType.Index_C:
                    EventManager.OnChangeQuestionImage("IMG_Question_Guide", ButtonType.Guide, "Uninstalling_Guide_Connect_URL");
                    break;
                case CheckedType.Index_D:
                    EventManager.OnChangeQuestionImage("IMG_Question_Update", ButtonType.Update, "Uninstalling_Update_URL");
                    break;
                case CheckedType.Index_E:
                    break;
            }
        }
    }
}
