/*
 * Kinds of side button. None hides the button and the others show it.
 */
namespace Uninstall.Utilites
{
    /// <summary>
    /// 侧边按钮类型
    /// </summary>
    public enum ButtonType
    {
        None,
        Buy,
        Guide,
        Update
    }
}
