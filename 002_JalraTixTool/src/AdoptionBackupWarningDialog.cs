/*
 * Declares a confirmation dialog on SheetAgentDialogBase that holds a title, body text, an
 * acknowledge checkbox and a continue button, and exposes the user's choice through Action.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace JalraTix.Tool
{
    internal class AdoptionBackupWarningDialog : SheetAgentDialogBase
    {
        internal enum ActionType { Cancelled, Confirmed }
        private ActionType _action;

        private CheckBox _chkAcknowledge;
        private Button _btnContinue;
        private readonly string _title;
        private readonly string _body;

        /// <summary>
        /// Always reads Cancelled, the first member and therefore the default, because the getter
        /// returns default(ActionType).
        /// </summary>
        public ActionType Action
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => default(ActionType);
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set { }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AdoptionBackupWarningDialog()
        {
        }

        /// <summary>
        /// Passes the title and a 560 by 480 size to the base, then keeps title and body;
        /// BuildLayout is not called here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal AdoptionBackupWarningDialog(string title, string bodyText) : base(title, 560, 480)
        {
            _title = title;
            _body = bodyText;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BuildLayout()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Button MakeBtn(string text, DialogResult result)
        {
            return null;
        }
    }
}
