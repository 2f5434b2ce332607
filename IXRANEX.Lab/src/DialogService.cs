/*
 * Shows modal message boxes for yes/no questions, errors and information, behind IDialogService.
 */
using System.Windows;
using System.Windows.Threading;

namespace IXRANEX.Lab
{
    public class DialogService : IDialogService
    {
        private Dispatcher _dispatcher;
        public DialogService()
        {
            // Remembers the dispatcher of the constructing thread, so error messages can be shown
            // on that thread when they are raised from another one.
            _dispatcher = Dispatcher.CurrentDispatcher;
        }

        public MessageBoxResult AskUser(string v)
        {
            return MessageBox.Show(v, "Proceed?", MessageBoxButton.YesNo, MessageBoxImage.Question);
        }

        public void ShowErrorMessage(string v)
        {
            // Only this method marshals to the stored dispatcher; Invoke waits until the box has
            // been closed.
            _dispatcher.Invoke(() =>
                MessageBox.Show(v, "Error", MessageBoxButton.OK, MessageBoxImage.Error));
        }

        public void ShowInformationMessage(string v)
        {
            MessageBox.Show(v, "Information", MessageBoxButton.OK, MessageBoxImage.Information);
        }
    }
}
