/*
 * Declares IWorkflowStatusService, an internal interface with no members.
 */
namespace JalraTix.Tool;

internal interface IWorkflowStatusService
{
}
