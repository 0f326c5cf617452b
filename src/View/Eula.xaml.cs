/*
 * Shows a licence window unless acceptance is already recorded as a DWORD under a 64-bit HKLM key.
 * The static _accepted carries the result out of the click handlers: GetAcceptance blocks in
 * ShowDialog until a handler closes the window, then returns that flag. Accepting writes the value
 * and closes the window. Cancelling clears the flag and closes it. Any failure while reading the
 * stored flag counts as not accepted.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using Microsoft.Win32;
using MdtEnvironmentAutomation.Common;

namespace MdtEnvironmentAutomation.View
{
    /// <summary>
    /// Eula.xaml の相互作用ロジック
    /// </summary>
    public partial class Eula
    {
        /// <summary>
        /// Static, so the value set by a click handler is still there after the modal dialog
        /// returns.
        /// </summary>
        private static bool _accepted;
        private const string TopFirmwareKey = "SOFTWARE\\Renvivan\\Horizon";
        private const string OsotKey = "OS Optimization Tool";
        private const string EulaValue = "EUALAcceptedV1";
        
        public Eula()
        {
            InitializeComponent();
        }

        public bool GetAcceptance()
        {
            if (CheckIfEulaAccepted())
                return true;
            // Blocks until the window closes; _accepted is read only afterwards.
            ShowDialog();
            return _accepted;
        }

        private static bool CheckIfEulaAccepted()
        {
            try
            {
                using var regKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
                // The key is opened for writing, so a process without write rights to HKLM lands
                // in the catch and is treated as not accepted.
                using var topKey = regKey.OpenSubKey(TopFirmwareKey, true);
                if (topKey is null)
                    return false;

                using (var subKey = regKey.OpenSubKey(Path.Combine(TopFirmwareKey, OsotKey), true))
                {
                    // A missing subkey gives null and a missing value gives the default 0;
                    // Convert.ToBoolean returns false for both, while a stored 1 gives true.
                    _accepted = Convert.ToBoolean(subKey?.GetValue(EulaValue, 0));
                    return _accepted;
                }
            }
            catch
            {
                return false;
            }
        }

        private void Accepted_Click(object sender, RoutedEventArgs e)
        {
            // An indeterminate (null) checkbox state counts as accepted.
            _accepted = AcceptCheckBox.IsChecked.GetValueOrDefault(true);
            if (!_accepted)
            {
                var message = Properties.Eula.message;
                var title = Properties.Eula.message_title;
                MessageBox.Show(message, title, MessageBoxButton.OK);
                return;
            }

            try
            {
                using var regKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
                // The parent key is opened or else created; if both return null, the handler
                // returns and the window stays open.
                using (var newRegKey = regKey.OpenSubKey(TopFirmwareKey, true) ?? regKey.CreateSubKey(TopFirmwareKey))
                {
                    if (newRegKey is null)
                        return;
                    // Path.Combine joins the parts with a backslash, which forms a nested registry
                    // path.
                    using (var subKey = regKey.OpenSubKey(Path.Combine(TopFirmwareKey, OsotKey), true) ?? regKey.CreateSubKey(Path.Combine(TopFirmwareKey, OsotKey)))
                    {
                        if (subKey is null)
                            return;
                        // Close runs only after the value is written, so a closed window after
                        // Accept means the flag is stored.
                        subKey.SetValue(EulaValue, 1, RegistryValueKind.DWord);
                        Close();
                    }
                }
            }
            catch (Exception ex) when (ex is UnauthorizedAccessException || ex is System.Security.SecurityException)
            {
                // Without write access to HKLM nothing is stored: the acceptance is not taken and
                // the window stays open.
                _accepted = false;
                MessageBox.Show(ex.Message, Properties.Eula.message_title, MessageBoxButton.OK);
            }
        }

        private void Canceled_Click(object sender, RoutedEventArgs e)
        {
            // Clearing the checkbox as well means a reopened window starts unchecked.
            _accepted = false;        
            AcceptCheckBox.IsChecked = _accepted;
            Close();
        }

        /// <summary>
        /// Opens the link with the shell's default handler and marks the event handled, so WPF does
        /// not navigate itself.
        /// </summary>
        private void Hyperlink_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            var psi = new ProcessStartInfo
            {
                FileName = e.Uri.AbsoluteUri,
                UseShellExecute = true
            };

            Process.Start(psi);
            e.Handled = true;
        }
    }
}
