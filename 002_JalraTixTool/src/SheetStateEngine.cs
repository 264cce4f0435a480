/*
 * Holds the sheet state transitions, the write gates for build and update, and the GateResult
 * type, all as static members of one class. Each transition returns true without reading the
 * record or the reason. CheckBuildGate and CheckUpdateGate return null rather than a GateResult.
 * IsHealthy returns true, and ParseState returns default(SheetState) for any string. The gate
 * subroutines have empty bodies, so no state passes between them and no call order is required.
 * GateResult's accessors return constants and ignore their backing fields.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;

namespace JalraTix.Tool
{
    /// <summary>进度式状态机引擎 + 写操作前置门控。
    /// 任何对 <see cref="SheetCoreRecord.State"/> 的变更必须经此引擎。</summary>
    internal static class SheetStateEngine
    {
        // ---------------------------------------------------------------
        // 状态转移
        // ---------------------------------------------------------------

        /// <summary>转到 SHEETS_BUILT。</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool TransitionToBuilt(SheetCoreRecord record, string reason = null)
        {
            // Returns true for any record, including null, and with or without a reason, so a
            // caller that branches on the result takes the success path.
            return true;
        }

        /// <summary>输入改动后的状态转移。</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool TransitionToStale(SheetCoreRecord record, string reason)
        {
            // The reason argument is part of the signature but is not read, and the result is true
            // regardless of the record.
            return true;
        }

        /// <summary>出错时的状态转移，错误原因记入详情数据。</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool TransitionToError(SheetCoreRecord record, string reason)
        {
            // The reason is not written to the record or anywhere else here, and the call returns
            // true.
            return true;
        }

        /// <summary>转到 PREVIEW_READY。</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool TransitionToPreview(SheetCoreRecord record, string reason = null)
        {
            // Returns true whatever record and reason are passed, as the other transitions do.
            return true;
        }

        // ---------------------------------------------------------------
        // 写操作门控
        // ---------------------------------------------------------------

        /// <summary>BUILD NEW 前置门控。</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static GateResult CheckBuildGate(Database db, Transaction tr)
        {
            // Returns null, so reading Blocked or calling PrintAndCheck on the result throws
            // NullReferenceException unless the caller checks for null first.
            return null;
        }

        /// <summary>UPDATE 门控。</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static GateResult CheckUpdateGate(Database db, Transaction tr)
        {
            // Returns null for any database and transaction, so the same null check applies as for
            // the build gate.
            return null;
        }

        /// <summary>
        /// Reports true for any database and transaction without opening objects through tr.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsHealthy(Database db, Transaction tr)
        {
            return true;
        }

        // ---------------------------------------------------------------
        // 门控子例程
        // ---------------------------------------------------------------

        /// <summary>advisory：bind-orphan,mode-stale</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CheckAdvisory(Database db, Transaction tr, GateResult result)
        {
        }

        /// <summary>block-relocate + state-desync</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CheckHardBlocks(Database db, Transaction tr, GateResult result)
        {
        }

        /// <summary>存储层校验和完整性 advisory。</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CheckChecksumIntegrity(Database db, Transaction tr, GateResult result)
        {
        }

        // ---------------------------------------------------------------
        // 辅助
        // ---------------------------------------------------------------

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static SheetState ParseState(string state)
        {
            // Every input, including null or empty text, yields default(SheetState), so distinct
            // strings cannot be told apart by the result.
            return default(SheetState);
        }

        /// <summary>门控结果。</summary>
        internal class GateResult
        {
            /// <summary>
            /// The Blocked accessors neither read nor write this field.
            /// </summary>
            private bool Blocked_field;
            public bool Blocked {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    // The getter returns true even right after the setter runs, because the setter
                    // discards its value.
                    return true;
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set
                {
                }
            }
            /// <summary>
            /// This readonly field is never assigned here and stays null. The Warnings getter
            /// returns null directly, not this field.
            /// </summary>
            private readonly List<string> Warnings_field;
            public List<string> Warnings {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    // Warnings.Add(...) on this result throws NullReferenceException.
                    return null;
                }
            }
            private readonly List<string> Errors_field;
            public List<string> Errors {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    // Errors returns null, the same as Warnings, so appending an error also
                    // throws.
                    return null;
                }
            }

            public bool HasWarnings {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    // Returns true without looking at the Warnings list.
                    return true;
                }
            }

            public bool HasErrors {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    // Returns true without looking at the Errors list.
                    return true;
                }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public bool PrintAndCheck(Editor ed)
            {
                // Returns true without writing to the editor. ed is not read, so a null editor
                // does not fail here.
                return true;
            }
        }
    }
}
