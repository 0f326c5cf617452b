/*
 * A unit of work that reports whether it succeeded.
 */
namespace MdtEnvironmentAutomation.Contract;

public interface ITaskExecution
{
    bool Execute();
}
