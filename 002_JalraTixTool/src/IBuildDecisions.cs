/*
 * Questions a build puts to its caller. Each method takes the facts behind one choice, such as
 * counts, conflicting layout names or a default, and returns the decision.
 */
using System.Collections.Generic;

namespace JalraTix.Tool;

internal interface IBuildDecisions
{
    string GetMatchlineMode(string storedMode);

    OverviewElection GetOverviewElection(OverviewAsk ask, string defaultNumber, string defaultTitle, ISet<string> detailNumbers);

    bool KeepUserAnnotations(int foundCount);

    bool RenumberOnDeletedTiles(int deletedCount, int baselineCount, int currentCount);

    bool ContinueOnManualLayoutCollision(IReadOnlyList<string> conflictNames);

    string UpdateKeyword(string question, string defaultKeyword);
}
