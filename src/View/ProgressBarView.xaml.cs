/*
 * Window that, once loaded, hands its Sequence and itself to a ProgressBarReporter, which sets up
 * its background worker and then starts it. The work begins only after the window is in the visual
 * tree.
 */
using MdtEnvironmentAutomation.Common;
using MdtEnvironmentAutomation.Model;
using System.Windows;

namespace MdtEnvironmentAutomation.View
{
    public partial class ProgressBarView : Window
    {
        private readonly Sequence _sequence;

        public ProgressBarView(Sequence sequence)
        {
            InitializeComponent();
            _sequence = sequence;
        }

        private void ProgressBarView_OnLoaded(object sender, RoutedEventArgs e)
        {
            var progressBarReporter = new ProgressBarReporter(_sequence, this);
            progressBarReporter.InitializeBackgroundWorker();
            progressBarReporter.RunWorker();
        }
    }
}
