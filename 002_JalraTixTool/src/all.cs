using System;
using System.IO;
using Autodesk.AutoCAD.DatabaseServices;

namespace JalraTix.Tool;

/// <summary>Viewport tiling pattern: a single-viewport tile pattern, or a
/// multi-viewport mode combined with a base pattern.</summary>
internal readonly struct RetilePattern
{
    private readonly bool _multiVp;
    private readonly SingleVpTilePattern _single;
    private readonly MvTileMode _mode;
    private readonly MvDupBasePattern _dupBase;

    private readonly bool _throughBase;

    private readonly string _text;
    private readonly string _modeText;

    private RetilePattern(bool multiVp, SingleVpTilePattern single, MvTileMode mode,
                          MvDupBasePattern dupBase, bool throughBase, string text, string modeText)
    {
        _multiVp = multiVp; _single = single; _mode = mode; _dupBase = dupBase; _throughBase = throughBase;
        // Null texts become empty, so Text and ModeText never return null.
        _text = text ?? ""; _modeText = modeText ?? "";
    }

    /// <summary>
    /// Mode and base pattern stay default and the mode text is empty; only Single carries meaning.
    /// </summary>
    public static RetilePattern ForSingleVp(SingleVpTilePattern pattern, string recordText)
        => new RetilePattern(false, pattern, default, default, false, recordText, "");

    /// <summary>
    /// ThroughBase is evaluated once here from the base pattern and cached, so it always matches
    /// DupBase.
    /// </summary>
    public static RetilePattern ForMultiVp(MvTileMode mode, string modeText, MvDupBasePattern dupBase, string dupBaseText)
        => new RetilePattern(true, default, mode, dupBase, dupBase.IsThroughBase(), dupBaseText, modeText);

    public bool MultiVp => _multiVp;

    /// <summary>
    /// Each accessor returns a default value for the other kind of pattern; check MultiVp before
    /// reading them.
    /// </summary>
    public SingleVpTilePattern Single => _single;
    public MvTileMode Mode => _mode;
    public MvDupBasePattern DupBase => _dupBase;

    /// <summary>True when the base is shared through all tiles.</summary>
    public bool ThroughBase => _throughBase;

    /// <summary>The recorded text, round-tripped verbatim.</summary>
    public string Text => _text;
    /// <summary>The recorded mode text, round-tripped verbatim.</summary>
    public string ModeText => _modeText;

    /// <summary>
    /// Each form check tests MultiVp first, because a multi-viewport pattern holds a default Single
    /// whose Form would otherwise be read.
    /// </summary>
    public bool IsArray => !_multiVp && _single.Form == VpForm.Array;
    public bool IsFree => !_multiVp && _single.Form == VpForm.Free;
    public bool IsPath => !_multiVp && _single.Form == VpForm.Path;
    public bool IsAlignment => !_multiVp && _single.Form == VpForm.Alignment;

    /// <summary>True for a plan/profile single-viewport tile.</summary>
    public bool IsPlanProfile => !_multiVp && _single.Form == VpForm.PlanProfile;

    /// <summary>True for a dual-viewport single-tile pattern.</summary>
    public bool IsDualVpSingleTile
    {
        get { return !_multiVp && _single.DualViewport; }
    }

    /// <summary>True when this multi-viewport pattern has the given mode and base pattern.</summary>
    private bool RoutesAs(MvTileMode mode, MvDupBasePattern dupBase)
        => _multiVp && _mode == mode && _dupBase == dupBase;

}

/// <summary>String conversion for single-viewport tile patterns.</summary>
internal static class SingleVpTilePatternRecord
{
}
