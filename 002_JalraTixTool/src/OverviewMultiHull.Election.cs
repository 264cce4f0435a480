/*
 * A value-equal record of whether an overview is used, its number and title.
 */
namespace JalraTix.Tool;

internal record struct OverviewElection(bool UseIt, int Number, string Title);
