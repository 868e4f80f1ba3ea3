/*
 * Choices on this page are only recorded by the base class; no image event is raised.
 */
using Uninstall.Utilites;

namespace Uninstall.ViewModel.QuestionItem
{
    /// <summary>
    /// 还原问卷第一页
    /// </summary>
    public class RecoverQItem1ViewModel : QuestionItemViewModelBase
    {
        public override void OnReasonChanged(CheckedType type)
        {
        }
    }
}
