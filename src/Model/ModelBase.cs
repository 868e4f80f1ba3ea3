/*
 * Base class for bindable objects. Subclasses call OnPropertyChanged with a property name so that
 * WPF bindings read that property again.
 */
using System.ComponentModel;

namespace Uninstall.Model
{
    /// <summary>
    /// 属性变更通知基类
    /// </summary>
    public class ModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
