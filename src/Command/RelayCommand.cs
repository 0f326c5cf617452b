/*
 * Adapts two delegates into a command: CanExecute returns whatever the predicate says for the
 * parameter, and Execute passes the same parameter to the action.
 */
using System;

namespace MdtEnvironmentAutomation.Command
{
    /// <summary>
    /// A command made of the two delegates it is given.
    /// </summary>
    public class RelayCommand : CommandBase
    {
        private readonly Action<object> _execute;
        private readonly Predicate<object> _canExecute;

        /// <summary>
        /// Both delegates are kept as given and called directly on every query or run.
        /// </summary>
        public RelayCommand(Action<object> execute, Predicate<object> canExecute)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public override bool CanExecute(object parameter)
        {
            return _canExecute(parameter);
        }

        public override void Execute(object parameter)
        {
            _execute(parameter);
        }
    }
}
