/*
 * Base for long-running tasks that report progress: UpdateProgress builds a status object and
 * raises TaskProgressUpdated, and BackgroundWorkerProgressUpdater passes such objects on to the
 * BackgroundWorker. Subclasses must set BackgroundWorker and implement Execute.
 */
using System;
using System.ComponentModel;
using MdtEnvironmentAutomation.Common;
using MdtEnvironmentAutomation.Properties;

namespace MdtEnvironmentAutomation.Contract
{
    public abstract class TaskExecutionService : ITaskExecution
    {
        protected BackgroundWorker BackgroundWorker;
        public int TaskProgress { get; protected set; }
        public event EventHandler<TaskStatusUpdateEventArgs> TaskProgressUpdated;

        public virtual void OnTaskProgressUpdated(TaskStatusUpdateEventArgs e)
        {
            this.TaskProgressUpdated?.Invoke(this, e);
        }

        public virtual void UpdateProgress(int progress, string message, string subTaskMessage)
        {
            // Without a worker, no event is raised and TaskProgress keeps its old value.
            if (BackgroundWorker == null)
                return;
            int num = progress;
            // Replace swaps every "#Installing..." occurrence for the localized text, so
            // "#Installing... DEM" becomes that text followed by " DEM". Other messages pass
            // through unchanged.
            var args = new TaskStatusUpdateEventArgs
            {
                Progress = num,
                SubTaskMessage = subTaskMessage.StartsWith("#Installing...") ?
                subTaskMessage.Replace("#Installing...", MdtEnvAutomation.progressbar_sub_task_install_text) : subTaskMessage
            };
            if (message != null)
                args.Message = message;
            OnTaskProgressUpdated(args);
            // This is set after the event, so handlers still read the previous value.
            this.TaskProgress = num;
        }

        protected void BackgroundWorkerProgressUpdater(object sender, TaskStatusUpdateEventArgs e)
        {
            // Progress is truncated to int, and the whole args object travels as the UserState.
            this.BackgroundWorker.ReportProgress((int) e.Progress, e);
        }

        public abstract bool Execute();
    }

    public class TaskStatusUpdateEventArgs : EventArgs
    {
        public double Progress { get; set; }
        public string Message { get; set; }
        public string SubTaskMessage { get; set; }
    }
}
