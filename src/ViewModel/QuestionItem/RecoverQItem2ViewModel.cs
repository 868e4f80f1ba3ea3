/*
 * The handler here is empty too, so a click changes only the stored choice.
 */
using Uninstall.Utilites;

namespace Uninstall.ViewModel.QuestionItem
{
    /// <summary>
    /// 还原问卷第二页
    /// </summary>
    public class RecoverQItem2ViewModel : QuestionItemViewModelBase
    {
        public override void OnReasonChanged(CheckedType type)
        {

        }
    }
}
