/*
 * Wraps one delegate as a WPF command that can always run. Execute passes the command parameter
 * straight to the delegate. CanExecuteChanged drops its subscribers because the state never
 * changes.
 */
using System;
using System.Windows.Input;

namespace Uninstall.ViewModel
{
    /// <summary>
    /// 执行委托的命令
    /// </summary>
    public class RelayCommand : ICommand
    {
        private readonly Action<object> _execute;

        public RelayCommand(Action<object> execute)
        {
            _execute = execute;
        }

        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            _execute(parameter);
        }
    }
}
