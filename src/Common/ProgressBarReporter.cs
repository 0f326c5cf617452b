/*
 * Runs a task sequence on a background worker while a progress view shows its state.
 * InitializeBackgroundWorker must be called before RunWorker, because it enables progress
 * reporting and cancellation and wires the handlers. DoWork runs the tasks off the UI thread, and
 * the progress and completion events update the view and finally close it.
 */
using MdtEnvironmentAutomation.Contract;
using MdtEnvironmentAutomation.Contract.Impl;
using MdtEnvironmentAutomation.Model;
using MdtEnvironmentAutomation.View;
using System.ComponentModel;

namespace MdtEnvironmentAutomation.Common
{
    public class ProgressBarReporter
    {
        private readonly ProgressBarView _progressBarView;
        private TaskExecutionService _taskExecution; 
        private readonly Sequence _sequence;
        private readonly BackgroundWorker _backgroundWorker = new BackgroundWorker();

        public ProgressBarReporter(Sequence sequence, ProgressBarView view)
        {
            _sequence = sequence;
            _progressBarView = view;
        }

        /// <summary>
        /// Calling this more than once subscribes each handler again, so every event would then be
        /// handled twice.
        /// </summary>
        public void InitializeBackgroundWorker()
        {
            _backgroundWorker.WorkerSupportsCancellation = true;
            _backgroundWorker.WorkerReportsProgress = true;
            _backgroundWorker.DoWork += WorkerThread_DoWork;
            _backgroundWorker.ProgressChanged += WorkerThread_ProgressChanged;
            _backgroundWorker.RunWorkerCompleted += WorkerThread_RunWorkerCompleted;
        }
        public void RunWorker()
        {
            _backgroundWorker.RunWorkerAsync(_progressBarView);
        }

        private void WorkerThread_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // This runs whether the sequence succeeded or failed, because the result of Execute is
            // not checked. The bar is filled and the view closed either way.
            _progressBarView.ProgressBar.Value = _progressBarView.ProgressBar.Maximum;
            _progressBarView.Close();
        }

        private void WorkerThread_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            var state = e.UserState as TaskStatusUpdateEventArgs;
            _progressBarView.ProgressBar.Value = e.ProgressPercentage;
            if (state != null)
            {
                // An empty message keeps the current task title, so sub-task updates don't erase
                // it, while the sub-task line is always replaced.
                if (! string.IsNullOrEmpty(state.Message))
                {
                    _progressBarView.TaskMsgTb.Text = state.Message;
                }

                _progressBarView.SubTaskMsgTb.Text = state.SubTaskMessage;
            }
        }

        private void WorkerThread_DoWork(object sender, DoWorkEventArgs e)
        {
            _taskExecution = new TaskExecutionProcessor(_sequence, _backgroundWorker);
            _taskExecution.Execute();
        }
    }
}
