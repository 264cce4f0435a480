using System;
using Autodesk.AutoCAD.DatabaseServices;

namespace JalraTix.Tool
{
    /// <summary>
    /// Single source of truth for per-alignment viewport slot
    /// geometry. Used by every site that creates a scale-bar/clone pair, recovers one after a
    /// soft-clear, or runs the template audit — so a given (alignment, viewport height)
    /// always resolves to the same slot, regardless of which command produced it.
    ///
    /// Rule: plan gets a floor. When the profile is too tall for both planH and
    /// profileH to fit the stacked column, shrink profileH rather than planH.
    /// </summary>
    internal static class AlignmentSlot
    {
        /// <summary>
        /// Available H for a slot derived from the host viewport's own height.
        /// <c>stackedBottom</c> denotes the BOTTOM EDGE of the stacked column in page
        /// units (chart-area floor), NOT a top-y.
        /// </summary>
        internal static double AvailableHeight(double vpMaxH, double stackedGap, double stackedBottom)
        {
            // Example: vpMaxH 10, stackedBottom 2 and gap 0.5 give stackedTop 5 + 1 = 6 and
            // available 6 − 2 − 0.5 = 3.5. A negative result is clamped to 0.
            double viewportY   = vpMaxH * 0.5;
            double stackedTop  = viewportY + stackedBottom / 2.0;
            return Math.Max(0.0, stackedTop - stackedBottom - stackedGap);
        }

        /// <summary>
        /// Collision-avoidance policy when the free space above the host cannot fit the stored
        /// pair at all. When collision forces a change, SHRINK THE PROFILE — never
        /// the plan. <see cref="KeepPair"/> is the inert default (AutoPlacePlan-creation path).
        /// </summary>
        internal enum ShortBudgetPolicy
        {
            /// <summary>No collision handling — keep the stored profile height.</summary>
            KeepPair = 0,

            /// <summary>
            /// Shrink profile to fill remaining room after plan is preserved at its floor.
            /// Falls through to plan-shrink ONLY when profile is at its own floor
            /// (extremely short hosts).
            /// </summary>
            ShrinkProfile = 1,
        }

        /// <summary>
        /// A plan/profile slot pair in page units. Named fields replace the opaque
        /// <c>(double planH, double profileH)</c> tuples so no call site has to pattern-match
        /// which component is which and flip the comparison polarity at each one.
        /// </summary>
        internal readonly struct Pair
        {
            public readonly double PlanH;
            public readonly double ProfileH;

            public Pair(double planH, double profileH)
            {
                PlanH = planH;
                ProfileH = profileH;
            }

            // A pair counts as stored when it actually RESOLVED — both components finite and
            // positive. A corrupt or partially-written blob must not be adopted verbatim (it
            // would downstream collapse the viewport or starve the profile chart).
            public bool IsStored => PlanH > 0 && ProfileH > 0 && !double.IsNaN(PlanH)
                                    && !double.IsInfinity(PlanH) && !double.IsNaN(ProfileH)
                                    && !double.IsInfinity(ProfileH);
            /// <summary>
            /// Compared with availH to decide whether a stored pair fits.
            /// </summary>
            public double Sum => PlanH + ProfileH;
        }

        /// <summary>
        /// An axis-aligned rectangle in page units.
        /// </summary>
        internal readonly struct Rect
        {
            public readonly double MinX;
            public readonly double MinY;
            public readonly double MaxX;
            public readonly double MaxY;

            public Rect(double minX, double minY, double maxX, double maxY)
            {
                MinX = minX;
                MinY = minY;
                MaxX = maxX;
                MaxY = maxY;
            }

            /// <summary>
            /// Neither factory reorders corners, so a negative width or height gives Min greater
            /// than Max.
            /// </summary>
            public static Rect FromMinAndSize(double minX, double minY, double width, double height)
                => new Rect(minX, minY, minX + width, minY + height);

            public static Rect FromCenter(double cx, double cy, double width, double height)
                => new Rect(cx - width / 2.0, cy - height / 2.0, cx + width / 2.0, cy + height / 2.0);

            public double Width => MaxX - MinX;
            public double Height => MaxY - MinY;
        }

        /// <summary>
        /// The stored plan/profile split for an alignment, composed from the plan-slot store
        /// and the profile-slot store. <see cref="Pair.IsStored"/> is false when neither holds
        /// a resolved split — the caller then derives the split from the host viewport height
        /// instead.
        /// </summary>
        internal static Pair StoredPair(Database db, Transaction tr, string alignGuid)
        {
            double planH = AlignmentPlanSlots.ReadPlanH(db, tr, alignGuid);
            ProfileVerticalSlots.ReadProfileH(db, tr, alignGuid, out double profileH);
            return new Pair(planH, profileH);
        }

        /// <summary>
        /// Slot pair for a profile whose overall height is known in page units — no viewport
        /// height needed. Used by the creation command (AutoPlacePlan): plan = 3/4 of the
        /// profile height, floored so it can never collapse below <paramref name="minPlanPaperH"/>.
        /// </summary>
        internal static Pair FromProfileHeight(double profilePaperH, double availH, double minPlanPaperH)
        {
            // Example: profile 4, min plan 2.5 and availH 8 give plan 3 and profile 5. With
            // profile 2 the plan floors at 2.5 and the profile gets 5.5.
            double planH = profilePaperH * 0.75;
            if (planH < minPlanPaperH) planH = minPlanPaperH;
            double profileH = availH - planH;
            return new Pair(planH, profileH);
        }

        /// <summary>
        /// HEAL a restored/derived pair that does not fit the available room. Idempotent — a
        /// pair already within <paramref name="availH"/> passes through unchanged, so the
        /// creation path is unaffected.
        /// <para>Policy <see cref="ShortBudgetPolicy.ShrinkProfile"/>: when
        /// collision forces a change, the profile — never the plan — is what must give. Plan
        /// is preserved, the profile fills the remaining room down to its own floor; only when
        /// profile is at its own floor does plan get whatever is left.</para>
        /// <para>When plan sits above its floor while profile is below its own, the leftover
        /// is moved from plan back to profile, as long as plan keeps a margin above its
        /// floor.</para>
        /// </summary>
        internal static Pair Healed(Pair stored, double availH,
                                    double minPlanPaperH, double minProfilePaperH,
                                    ShortBudgetPolicy policy, out bool changed)
        {
            changed = false;
            // Unresolved pairs and pairs that already fit come back untouched with changed false.
            // A sum equal to availH counts as fitting.
            if (!stored.IsStored || stored.Sum <= availH) return stored;

            double planH, profileH;
            if (policy == ShortBudgetPolicy.ShrinkProfile)
            {
                // Plan keeps its stored height unless the room, or a larger plan floor, is
                // smaller. Example: stored (5, 4), availH 6, floors 3 and 2 give plan 5 and
                // profile 1. That is below the profile floor, so the profile becomes 2 and the
                // plan max(3, 4) = 4.
                planH = Math.Min(stored.PlanH, Math.Max(minPlanPaperH, availH));
                profileH = availH - planH;
                if (profileH < minProfilePaperH)
                {
                    // Too short even for a floor plan + floor profile. Squeeze profile to its
                    // floor too, then plan to whatever's left (best-effort — pair cannot fit).
                    profileH = minProfilePaperH;
                    // With a non-positive plan floor, the stored plan height acts as the floor
                    // instead, so the result can exceed availH.
                    planH = Math.Max(minPlanPaperH > 0 ? minPlanPaperH : stored.PlanH, availH - profileH);
                }
            }
            else
            {
                // KeepPair leaves the profile untouched and trims only the plan, so the sum can
                // still exceed availH.
                profileH = stored.ProfileH;
                planH = Math.Min(stored.PlanH, Math.Max(minPlanPaperH, availH - profileH));
            }
            // Every path past the early return reports a change, even when the values come out
            // equal to the stored ones.
            changed = true;

            // Profile can fall below its floor while plan sits above its floor. Move the
            // leftover from plan back to profile (up to a margin so the plan doesn't starve).
            if (minPlanPaperH > 0 && minProfilePaperH > 0
                && planH > minPlanPaperH && profileH < minProfilePaperH)
            {
                // Example: plan 4, profile 1.5 and floors 3 and 2 give shortage 0.5, free 1 and
                // shift 0.5. Plan 3.5 stays at or above 3.3, so the result is (3.5, 2).
                double shortage = minProfilePaperH - profileH;
                double planFree = planH - minPlanPaperH;
                if (planFree > 0)
                {
                    double shift = Math.Min(shortage, planFree);
                    // Don't shift if planH - shift would drop below the floor plus margin.
                    // Keeps plan comfortably above floor after the shift.
                    const double PLAN_FREE_PASS_MARGIN = 0.30;
                    double planSoftCap = minPlanPaperH + PLAN_FREE_PASS_MARGIN;
                    // The shift is all or nothing. If it would leave the plan below its floor plus
                    // 0.30, nothing moves and the profile stays short.
                    if (planH - shift >= planSoftCap)
                    {
                        planH   -= shift;
                        profileH += shift;
                    }
                }
            }
            return new Pair(planH, profileH);
        }

        /// <summary>
        /// Plan slot bottom anchored above the PROFILE in the stacked column. The profile
        /// occupies the LOWER part of the host viewport and the plan slot sits ABOVE it.
        /// <c>stackedBottom</c> denotes the BOTTOM EDGE of the stacked column in page units
        /// (= chart-area floor); the plan slot's bottom edge is measured up from
        /// <c>vpMinY</c> at <c>stackedBottom + profileH + gap</c>, capped at
        /// <c>vpMinY + profileH</c>. Pass stackedBottom=0 for alignments without charts.
        /// </summary>
        internal static double PlanSlotBottom(double vpMinY, double stackedBottom, double profileH, double stackedGap)
            => vpMinY + Math.Max(0.0, Math.Min(profileH, stackedBottom + profileH + stackedGap));
    }
}
