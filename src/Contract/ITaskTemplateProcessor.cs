/*
 * Builds a task template object from view-model values; the result may be null.
 */
namespace MdtEnvironmentAutomation.Contract;

internal interface ITaskTemplateProcessor<TTemplateObject, TViewModelObject>
{
    TTemplateObject? ApplyViewModelToTaskTemplateObject(TViewModelObject viewModel);
}
