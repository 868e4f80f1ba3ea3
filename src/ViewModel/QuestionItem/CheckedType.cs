/*
 * Five reason choices, A to E, numbered 0 to 4 in that order.
 */
namespace Uninstall.ViewModel.QuestionItem
{
    /// <summary>
    /// 问卷选项，也用作问卷页序号
    /// </summary>
    public enum CheckedType
    {
        Index_A,
        Index_B,
        Index_C,
        Index_D,
        Index_E
    }
}
