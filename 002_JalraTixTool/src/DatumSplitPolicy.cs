using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace JalraTix.Tool
{
    // Where the stacked sheets of a long profile seam, and the datum each
    // sheet's window sits on.
    internal static class DatumSplitPolicy
    {
        internal const double MinKeepFraction = 0.5;

        // The model span one sheet covers for the paper height the run
        // reserves for it, with the bands below and above the profile.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double SegmentSpanFromPaper(
            double reservedPaperH, double scale, double unitFactor,
            double bandsBelow, double bandsAbove, double topSlack,
            double verticalExaggeration)
            => BandFitPolicy.SegmentWindow(reservedPaperH, scale, unitFactor, bandsBelow, bandsAbove, topSlack,
                                           verticalExaggeration);

        /// <summary>
        /// Splits the line into sheets and returns one datum per sheet. Throws on null input. With
        /// no usable points every station is 0, so the result is a single sheet.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DatumSplitResult Compute(DatumSplitInput input)
        {
            if (input == null)
                throw new ArgumentNullException(nameof(input));

            var profiles = NormalizeProfiles(input.Profiles);
            var ctx = new Context(input, profiles);
            var seams = new List<double>();
            // Knots always holds at least one station, so the first and last entries exist even
            // when no line has points.
            double start = ctx.Knots[0];
            double end = ctx.Knots[ctx.Knots.Count - 1];

            // A requested sheet count splits the line evenly, on the seam grid.
            if (input.RequestedSegments > 0)
            {
                // Seams are spread evenly, then snapped onto the seam grid. For example, start 0,
                // end 1000, n 3 and a 10 grid give 333.3→330 and 666.7→670.
                int n = input.RequestedSegments;
                for (int k = 1; k < n; k++)
                    seams.Add(ctx.RoundStep(start + (end - start) * k / n));
                return SegmentsFromSeams(input, seams);
            }

            // Otherwise each sheet reaches as far as one sheet's span allows
            // and seams where the line lets it.
            double a = start;
            // With no positive span nothing is split, and the whole line stays one sheet.
            while (ctx.Span > 0.0 && ctx.Reach(a) < end - 1e-9)
            {
                double s = ctx.ChooseSeam(a, ctx.Reach(a), out _);
                // A seam not past the sheet's start is replaced by the reach. Because the span is
                // positive, each pass moves forward and the loop ends.
                if (s <= a + 1e-9)
                    s = ctx.Reach(a);
                seams.Add(s);
                a = s;
            }
            return SegmentsFromSeams(input, seams);
        }

        // Seams as given; each sheet gets the datum that fits its own portion
        // of the line.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DatumSplitResult SegmentsFromSeams(
            DatumSplitInput input, IReadOnlyList<double> seams)
            => SegmentsFromSeams(input, seams, null);

        // `userDatums[i]` is sheet i's datum from the user's list, or null
        // where the sheet has none. A typed datum is made safe through
        // ClampUserDatum before it stands.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DatumSplitResult SegmentsFromSeams(
            DatumSplitInput input, IReadOnlyList<double> seams,
            IReadOnlyList<double?> userDatums)
        {
            var ctx = new Context(input, NormalizeProfiles(input.Profiles));
            // The caller's seams are copied before sorting and are never changed. Null seams give
            // a single sheet.
            var s = new List<double>(seams ?? new double[0]);
            s.Sort();

            // A seam whose two bands share nothing is no seam: no tile repeats
            // there, so the pair is one picture cut by the paper.
            for (int i = s.Count - 1; i >= 0; i--)
                if (DatumAlgorithm.BandsApart(s[i], input.BandsBelow, input.BandHeight,
                                               input.BottomMargin))
                    s.RemoveAt(i);

            var datums = new double[s.Count + 1];
            for (int i = 0; i < datums.Length; i++)
            {
                double a = i == 0 ? ctx.Knots[0] : s[i - 1];
                double b = i < s.Count ? s[i] : ctx.Knots[ctx.Knots.Count - 1];
                double datum;
                // A portion no window holds keeps the floor datum Fits found, as long as a line
                // runs at its start. Only when neither holds does the whole split fail with null.
                if (!ctx.Fits(a, b, out datum, out _) && !ctx.TryRequirement(a, out _, out _))
                    return null;
                // A user list shorter than the sheets leaves the later sheets on their fitted
                // datum.
                double? own = userDatums != null && i < userDatums.Count ? userDatums[i] : (double?)null;
                if (own.HasValue)
                    datum = ctx.ClampUserDatum(a, b, own.Value);
                datums[i] = datum;
            }
            // Every kept seam is tagged ContentEnds here, whatever placed it.
            return new DatumSplitResult {
                Seams = s.ToArray(), Datums = datums, PortionCount = datums.Length,
                OverlapIndex = DatumAlgorithm.OVERLAP_DEFAULT, Warning = "", Fitted = true,
                Boundaries = new List<DatumSplitBoundary>(),
                CutReasons = DatumAlgorithm.Fill(DatumCutReason.ContentEnds, s.Count),
                LinePortions = new List<double[]>()
            };
        }

        // A hand-entered datum, made safe: it stands wherever the window still
        // holds the line's top, and is raised only as far as that needs.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double ClampUserDatum(DatumSplitInput input, double a, double b, double datum)
            => new Context(input, NormalizeProfiles(input.Profiles)).ClampUserDatum(a, b, datum);

        /// <summary>
        /// Lowest and highest elevation between a and b, in either order. It is sampled at both
        /// ends and at every knot between them. Returns false, with 0 and 0, when no line runs
        /// there.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool TryLineRange(DatumSplitInput input, double a, double b, out double lo, out double hi)
            => new Context(input, NormalizeProfiles(input.Profiles)).TryLineRange(a, b, out lo, out hi);

        // Each line as station/elevation pairs in station order, without
        // unusable points; empty lines are dropped.
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static List<(double, double)[]> NormalizeProfiles(
            IReadOnlyList<IReadOnlyList<(double, double)>> raw)
        {
            var result = new List<(double, double)[]>();
            if (raw == null) return result;
            foreach (var line in raw)
            {
                // Null lines and NaN points are dropped. Lines are sorted by station, so
                // TryElevationAt can walk them in order.
                if (line == null) continue;
                var pts = new List<(double, double)>();
                foreach (var p in line)
                    if (!double.IsNaN(p.Item1) && !double.IsNaN(p.Item2))
                        pts.Add(p);
                if (pts.Count == 0) continue;
                pts.Sort((x, y) => x.Item1.CompareTo(y.Item1));
                result.Add(pts.ToArray());
            }
            return result;
        }

        private sealed class Context
        {
            private readonly List<(double, double)[]> _profiles;
            private readonly double _winStart;
            private readonly double _winEnd;
            private readonly double _padBelow;
            private readonly double _padAbove;
            private readonly double _step;
            private readonly IReadOnlyList<double> _matchlines;
            private readonly double _margin;
            private readonly IReadOnlyList<double> _gradeBreaks;
            private readonly double _round;
            public readonly double Span;
            public readonly double MinSegment;
            public readonly List<double> Knots;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public Context(DatumSplitInput input, List<(double, double)[]> profiles)
            {
                _profiles = profiles ?? new List<(double, double)[]>();
                // Stations of all lines are merged, and those within 1e-9 of the one below are
                // dropped as duplicates.
                Knots = new List<double>();
                foreach (var p in _profiles)
                    foreach (var v in p)
                        Knots.Add(v.Item1);
                Knots.Sort();
                for (int i = Knots.Count - 1; i > 0; i--)
                    if (Knots[i] - Knots[i - 1] < 1e-9)
                        Knots.RemoveAt(i);
                // An empty set gets a single station at 0, so callers can always read the first
                // and last knot.
                if (Knots.Count == 0)
                    Knots.Add(0.0);

                _winStart = Knots[0];
                _winEnd = Knots[Knots.Count - 1];
                // Room the bands below need under the line, and the room the
                // window gives above the datum.
                _padBelow = input.BandsBelow * input.BandHeight;
                _padAbove = input.WindowH - input.BandsAbove * input.BandHeight;
                _step = input.DatumStep;
                _matchlines = input.MatchlineStations ?? new double[0];
                _margin = input.ProfileMargin;
                _gradeBreaks = input.GradeBreakStations ?? new double[0];
                _round = input.StationRound;
                Span = input.SegmentSpan;
                // MinKeepFraction of the span is the shortest sheet a matchline or grade break may
                // end. With a span of 400, no such seam lies closer than 200 to the sheet's start.
                MinSegment = Span * MinKeepFraction;
            }

            // Down onto the datum grid.
            [MethodImpl(MethodImplOptions.NoInlining)]
            public double FloorStep(double v)
                => _step > 0.0 ? Math.Floor(v / _step) * _step : v;

            // Onto the seam grid.
            [MethodImpl(MethodImplOptions.NoInlining)]
            public double RoundStep(double v)
                => _round > 0.0 ? Math.Round(v / _round) * _round : v;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public bool TryLineRange(double a, double b, out double lo, out double hi)
            {
                lo = double.MaxValue;
                hi = double.MinValue;
                var stations = new List<double> { a, b };
                // LowerBound starts the scan at the first knot at or after the lower end.
                for (int i = LowerBound(Knots, Math.Min(a, b)); i < Knots.Count && Knots[i] <= Math.Max(a, b); i++)
                    stations.Add(Knots[i]);

                bool any = false;
                foreach (var s in stations)
                {
                    if (!TryEnvelope(s, out var l, out var h)) continue;
                    any = true;
                    if (l < lo) lo = l;
                    if (h > hi) hi = h;
                }
                if (!any) { lo = 0.0; hi = 0.0; }
                return any;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public double ClampUserDatum(double a, double b, double datum)
            {
                bool any = false;
                double minBottom = double.MaxValue;
                double maxClipped = double.MinValue;

                void Visit(double s)
                {
                    if (!TryRequirement(s, out var bottom, out var top)) return;
                    any = true;
                    if (bottom < minBottom) minBottom = bottom;
                    // The lowest datum at which the window still shows the line's top at s.
                    double clipped = top - _padAbove;
                    if (clipped > maxClipped) maxClipped = clipped;
                }

                Visit(a);
                for (int i = LowerBound(Knots, a); i < Knots.Count && Knots[i] < b; i++)
                    Visit(Knots[i]);
                Visit(b);

                // A datum already low enough to show every top stands unchanged. A range with no
                // line also keeps the typed value.
                if (!any || datum >= maxClipped - 1e-9)
                    return datum;

                // Raised to the grid step that brings the top back in, but never
                // above the bottom the bands below the line need.
                double raised = -FloorStep(-maxClipped);
                // -FloorStep(-x) rounds up to the grid. The result is never below the typed datum.
                // For example, datum 100, maxClipped 112.3, step 5 and minBottom 121 give raised
                // 115, capped at 120, so 115.
                return Math.Max(datum, Math.Min(raised, FloorStep(minBottom)));
            }

            // Lowest and highest elevation of all lines at station s.
            [MethodImpl(MethodImplOptions.NoInlining)]
            public bool TryEnvelope(double s, out double lo, out double hi)
            {
                lo = double.MaxValue;
                hi = double.MinValue;
                bool any = false;
                foreach (var p in _profiles)
                {
                    if (!TryElevationAt(p, s, out var e)) continue;
                    any = true;
                    if (e < lo) lo = e;
                    if (e > hi) hi = e;
                }
                if (!any) { lo = 0.0; hi = 0.0; }
                return any;
            }

            // The lowest datum the bands below allow at s, and the top the
            // window must hold there.
            [MethodImpl(MethodImplOptions.NoInlining)]
            public bool TryRequirement(double s, out double bottom, out double top)
            {
                if (!TryEnvelope(s, out var lo, out var hi))
                {
                    bottom = 0.0;
                    top = 0.0;
                    return false;
                }
                // The datum must sit a full band stack below the lowest line.
                bottom = lo - _padBelow;
                top = hi;
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private static bool TryElevationAt((double, double)[] p, double s, out double e)
            {
                e = 0.0;
                if (p == null || p.Length == 0) return false;
                // A station just outside a line by up to 1e-9 still counts as on it. Farther out,
                // that line has no elevation there.
                if (s < p[0].Item1 - 1e-9 || s > p[p.Length - 1].Item1 + 1e-9) return false;
                for (int i = 1; i < p.Length; i++)
                {
                    if (s <= p[i].Item1)
                    {
                        double ds = p[i].Item1 - p[i - 1].Item1;
                        // A zero-length step takes the later point's elevation, so a vertical jump
                        // reads at its upper index.
                        double t = ds > 1e-12 ? (s - p[i - 1].Item1) / ds : 1.0;
                        e = p[i - 1].Item2 + t * (p[i].Item2 - p[i - 1].Item2);
                        return true;
                    }
                }
                // Reached only when s lies within the tolerance past the last point.
                e = p[p.Length - 1].Item2;
                return true;
            }

            // Whether one window holds the lines between a and b, with the
            // datum that does it and the highest point it must show.
            [MethodImpl(MethodImplOptions.NoInlining)]
            public bool Fits(double a, double b, out double datum, out double maxTop)
            {
                bool any = false;
                double mn = double.MaxValue;
                double mx = double.MinValue;

                void Sample(double s)
                {
                    if (!TryEnvelope(s, out var lo, out var hi)) return;
                    any = true;
                    if (lo < mn) mn = lo;
                    if (hi > mx) mx = hi;
                }

                Sample(a);
                for (int i = LowerBound(Knots, a); i < Knots.Count && Knots[i] < b; i++)
                    Sample(Knots[i]);
                Sample(b);

                // Nothing of the lines runs here, so nothing is clipped.
                if (!any)
                {
                    datum = 0.0;
                    maxTop = 0.0;
                    return true;
                }

                // The datum is the band-stack bottom floored onto the grid. For example, lowest
                // 102.4, pad 20 and step 5 give 80. It fits when the top is no higher than 80 plus
                // the room above.
                datum = FloorStep(mn - _padBelow);
                maxTop = mx;
                return maxTop <= datum + _padAbove + 1e-9;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public double Reach(double a)
                => Math.Min(a + Span, _winEnd);

            [MethodImpl(MethodImplOptions.NoInlining)]
            public double NextKnotAfter(double a)
            {
                int i = LowerBound(Knots, a + 1e-9);
                return i < Knots.Count ? Knots[i] : _winEnd;
            }

            // The seam for a sheet starting at a: a matchline first, then a
            // grade break, each the farthest one the window still holds;
            // otherwise the sheet's own reach.
            [MethodImpl(MethodImplOptions.NoInlining)]
            public double ChooseSeam(double a, double reach, out DatumCutReason reason)
            {
                // The last sheet ends at the line's end whenever it reaches there and fits.
                if (reach >= _winEnd - 1e-9 && Fits(a, _winEnd, out _, out _))
                {
                    reason = DatumCutReason.ContentEnds;
                    return _winEnd;
                }

                // Matchlines come before grade breaks. Within each kind, the farthest one that
                // fits is chosen. A grade break is considered only when no matchline qualified, so
                // best is still NaN at that point.
                double lo = a + MinSegment;
                double best = double.NaN;
                foreach (var m in _matchlines)
                    if (m >= lo && m <= reach && OutsideMargins(m)
                        && (double.IsNaN(best) || m > best) && Fits(a, m, out _, out _))
                        best = m;
                if (!double.IsNaN(best))
                {
                    reason = DatumCutReason.Matchline;
                    return best;
                }

                foreach (var g in _gradeBreaks)
                    if (g >= lo && g <= reach && OutsideMargins(g)
                        && (double.IsNaN(best) || g > best) && Fits(a, g, out _, out _))
                        best = g;
                if (!double.IsNaN(best))
                {
                    reason = DatumCutReason.GradeBreak;
                    return best;
                }

                return SeamAtReach(a, reach, out reason);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public double SeamAtReach(double a, double reach, out DatumCutReason reason)
            {
                if (reach >= _winEnd - 1e-9)
                {
                    reason = DatumCutReason.ContentEnds;
                    return _winEnd;
                }

                reason = DatumCutReason.Potential;
                // The snapped seam is used only if it neither overshoots the reach nor falls back
                // to the start. Otherwise the raw reach is used, or failing that the next knot, so
                // the seam always lies past a.
                double s = RoundStep(reach);
                if (s > reach + 1e-9 || s <= a + 1e-9)
                    s = reach;
                if (s <= a + 1e-9)
                    s = Math.Min(NextKnotAfter(a), _winEnd);
                return s;
            }

            // Away from the strips at both ends of the line where no seam goes.
            [MethodImpl(MethodImplOptions.NoInlining)]
            private bool OutsideMargins(double s)
                => s >= _winStart + _margin - 1e-9 && s <= _winEnd - _margin + 1e-9;

            /// <summary>
            /// Index of the first entry not below v, or Count when every entry is below.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            private static int LowerBound(List<double> sorted, double v)
            {
                int lo = 0, hi = sorted.Count;
                while (lo < hi)
                {
                    int mid = (lo + hi) / 2;
                    if (sorted[mid] < v) lo = mid + 1;
                    else hi = mid;
                }
                return lo;
            }
        }
    }
}
