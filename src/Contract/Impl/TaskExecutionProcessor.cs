/*
 * Runs the non-skipped tasks of a sequence in order on the given background worker. Each task goes
 * to a PowerShell or internal-class runner, and progress is reported before each task and from
 * script progress records. The first failing task or any exception stops the run and makes Execute
 * return false.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Management.Automation;
using MdtEnvironmentAutomation.Common;
using MdtEnvironmentAutomation.Model;
using _Logger;

namespace MdtEnvironmentAutomation.Contract.Impl
{
    public class TaskExecutionProcessor : TaskExecutionService
    {
        private readonly List<Task> _taskList;

        public TaskExecutionProcessor(Sequence sequence, BackgroundWorker backgroundWorker)
        {
            _taskList = sequence.Tasks;
            BackgroundWorker = backgroundWorker;

            TaskProgressUpdated += BackgroundWorkerProgressUpdater;
        }

        public override bool Execute()
        {
            try
            {
                int currentProgress = 0;
                // Only non-skipped tasks count toward the total, so skipped ones leave no gaps in
                // the bar.
                int taskQty = _taskList.FindAll(x => x.Skip == false).Count();

                foreach (Task task in _taskList)
                {
                    if (!task.Skip)
                    {
                        var taskName = task.Name;
                        // Progress is the share of tasks already finished, so with 4 runnable
                        // tasks the third starts at 2 / 4 * 100 = 50. When every task is skipped
                        // this line never runs, so a zero total is never divided by.
                        var taskProgress = (double)currentProgress / taskQty * 100;

                        switch (task.Action.Type)
                        {
                            case TaskActionType.PowerShell:
                                UpdateProgress((int)taskProgress, taskName, string.Empty);

                                // A new service is made for each task, with the common script set
                                // each time, so every script starts in a fresh runspace with the
                                // shared definitions.
                                var psService = new PowerShellTaskService();
                                psService.SetCommonScriptPath(CommonInfo.CommonScript);

                                // A failed script stops the sequence, and Execute reports the
                                // failure.
                                if (!psService.ExecuteScript(
                                    task.Action.ScriptName,
                                    task.Action.ParamDictionary,
                                    PsExecutionMessageEventHandler,
                                    task.Action.Enable64Bit
                                ))
                                    return false;
                                break;
                            case TaskActionType.InternalClass:
                                var className = task.Action.ClassName;
                                var taskParamDict = task.Action.ParamDictionary;
                                var methodName = task.Action.MethodName;

                                UpdateProgress((int)taskProgress, taskName, string.Empty);

                                var internalClassService = new InternalClassTaskService();
                                // Like the PowerShell case, a false result stops later tasks.
                                if (!internalClassService.Execute(className, methodName, taskParamDict))
                                    return false;

                                break;
                        }

                        // The counter advances after the action, and also for an action type that
                        // neither case handles, which is passed over without running.
                        currentProgress++;
                    }
                }
            }
            catch (Exception e)
            {
                // Exceptions, such as one from an unknown class name in an internal-class task,
                // end up here and are only written to the console.
                Console.WriteLine(e);
                return false;
            }

            return true;
            
        }

        /// <summary>
        /// sender is the progress stream of the running script, and the record at e.Index is the
        /// one just added. The task name is passed as null, and only the sub-task message changes.
        /// </summary>
        protected void PsExecutionMessageEventHandler(object sender, DataAddedEventArgs e)
        {
            var record = ((PSDataCollection<ProgressRecord>)sender)[e.Index];

            if (record != null)
            {
                Logger.Write(LogLevel.Information, record.Activity + " " + record.StatusDescription);
                UpdateProgress(TaskProgress, null, record.Activity + " " + record.StatusDescription);
            }
        }
    }
}
