/*
 * Shows a modal window offering three telemetry choices and reports which button the user pressed.
 * Each button handler records its choice and closes the window, and AskUser reads Choice after
 * ShowDialog returns.
 */
using Microsoft.ApplicationInsights.WindowsServer.TelemetryChannel;
using System.Diagnostics;
using System.Windows;

namespace IXRANEX.Lab
{
    /// <summary>
    /// Interaction logic for TelemetryDialog.xaml
    /// </summary>
    public partial class TelemetryDialog : Window
    {
        public TelemetryDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Creates a new telemetryDialog and shows it as a Window.
        /// </summary>
        /// <returns>The user option choice.</returns>
        public static CommunicationToPrivovioServerOption AskUser()
        {
            TelemetryDialog td = new TelemetryDialog();
            // ShowDialog blocks until the window closes; closing it without a button leaves Choice
            // at the enum's default value.
            td.ShowDialog();
            return td.Choice;
        }

        /// <summary>
        /// The user choice selected in the TelemetryDialog.
        /// </summary>
        public CommunicationToPrivovioServerOption Choice { get; private set; }

        private void Yes_Click(object sender, RoutedEventArgs e)
        {
            Choice = CommunicationToPrivovioServerOption.UserAccepted;
            // The dialog is itself a Window, so GetWindow returns it and this closes the dialog.
            Window.GetWindow(this).Close();
        }

        private void No_Click(object sender, RoutedEventArgs e)
        {
            Choice = CommunicationToPrivovioServerOption.UserRejected;
            Window.GetWindow(this).Close();
        }

        private void AskMeLater_Click(object sender, RoutedEventArgs e)
        {
            Choice = CommunicationToPrivovioServerOption.UserNotAsked;
            Window.GetWindow(this).Close();
        }

        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            // Opens the knowledge-base page with the system's default handler for web addresses
            // while the dialog stays open.
            System.Diagnostics.Process.Start("http://privovio.com/Support/Knowledge-base/instrument-telemetry");
        }
    }


}
