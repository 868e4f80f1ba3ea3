namespace Uninstall.Model
{
    /// <summary>
    /// 问卷页的一个选项
    /// </summary>
    public class QuestionModel
    {
        /// <summary>
        /// 选项文字
        /// </summary>
        public string Text { get; set; }
    }
}
