/*
 * A WinForms user control whose constructor sets a white background, hooks ResyncUiState to
 * McpConnectService.Changed, builds its controls, registers itself with MessageFilter and
 * DragScrollFilter, and loads the QuestionIntentService catalog. Its instance fields hold the
 * controls and state for a scrolling message transcript, a row of chip buttons, a text input with
 * send and diagnostics buttons, a two-button mode strip and a connect page built from McpClientRow
 * entries. Fonts and colors are static readonly, so all instances share one set of these objects.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using JalraTix.Tool.Mcp;
using DrawingPoint = System.Drawing.Point;
using DrawingSize = System.Drawing.Size;

namespace JalraTix.Tool
{
    /// <summary>
    /// Deriving from UserControl lets it be placed in any form or container like a built-in
    /// control, and being internal limits its use to this assembly.
    /// </summary>
    internal class SupportPaletteControl : UserControl
    {
        private FlowLayoutPanel _transcript;
        private FlowLayoutPanel _chipsPanel;
        private TextBox _txtInput;
        private Button _btnSend;
        private Button _btnDiagnostics;
        private Panel _tail;
        private TableLayoutPanel _inputLayout;
        private FlowLayoutPanel _modeStrip;
        /// <summary>
        /// The two mode-strip fonts are both 9-point Segoe UI and differ only in weight. Because
        /// they are static, they are created once per type rather than once per control.
        /// </summary>
        private static readonly Font ModeFontPicked = new Font("Segoe UI", 9F, FontStyle.Bold);
        private static readonly Font ModeFontPlain = new Font("Segoe UI", 9F, FontStyle.Regular);
        /// <summary>
        /// The background for the chosen mode button, a pale blue of RGB 225, 235, 250.
        /// </summary>
        private static readonly Color ModePickedBack = Color.FromArgb(225, 235, 250);
        private Button _btnBuiltIn;
        private Button _btnConnect;

        private Panel _connectPage;
        private TableLayoutPanel _connectTable;
        private Label _lblConnectStatus;
        private bool _connectMode;
        private bool _connectBusy;
        private Task _connectTask;
        /// <summary>
        /// Holds McpClientRow entries for the connect page, separate from the controls built to
        /// show them.
        /// </summary>
        private List<McpClientRow> _clientRows;
        private FlowLayoutPanel _accountLine;
        private Label _lblAccount;
        private Button _btnLogOut;

        private bool _diagnosticsRunning;
        /// <summary>
        /// Tracks the topic and the step currently in progress in the transcript.
        /// </summary>
        private SupportTopic _activeFlow;
        private SupportFlowStep _activeStep;
        /// <summary>
        /// The user bubble background is a light grey of RGB 235, 238, 242, the bot bubble
        /// background is plain white, and both use a mid-grey border of RGB 210, 210, 210.
        /// </summary>
        private static readonly Color UserBubbleBack = Color.FromArgb(235, 238, 242);
        private static readonly Color BotBubbleBack = Color.White;
        private static readonly Color BubbleBorder = Color.FromArgb(210, 210, 210);
        /// <summary>
        /// Chat text and bold connect text are both 9.5-point Segoe UI, half a point larger than
        /// the mode-strip fonts.
        /// </summary>
        private static readonly Font ChatFont = new Font("Segoe UI", 9.5F, FontStyle.Regular);
        private static readonly Font ConnectBold = new Font("Segoe UI", 9.5F, FontStyle.Bold);
        private static readonly Color ConnectedGreen = Color.FromArgb(30, 120, 60);

        public void ResyncUiState()
        {
        }

        /// <summary>
        /// Only this class can change the value, while outside code can read it.
        /// </summary>
        public string SelectedTool { get; private set; }

        public void SetSelectedTool(string tool)
        {
        }

        public void RefreshInputState()
        {
        }

        public void CloseMenuPopup()
        {
        }

        public void ResetPageState()
        {
        }

        public SupportPaletteControl()
        {
            // The background is set before any child controls are built.
            BackColor = Color.White;
            // Subscribing before BuildUi means a Changed notification raised while the controls
            // are being built already reaches ResyncUiState.
            McpConnectService.Changed += ResyncUiState;
            BuildUi();
            // Registration with MessageFilter happens only after BuildUi has run, so the child
            // controls already exist when the filter starts seeing this instance.
            MessageFilter.Add(this);
            // Installed after the child controls exist, and likewise given the control itself.
            DragScrollFilter.Install(this);
            // The catalog is loaded in the constructor, so every new palette instance triggers a
            // load.
            QuestionIntentService.LoadCatalog();
        }

        private void BuildUi()
        {
        }

        private void BuildModeStrip()
        {
        }

        private void BuildConnectPage()
        {
        }

        public void ShowConnectTab()
        {
        }

        public void ShowBuiltInTab()
        {
        }

        public void ApplyLastPick()
        {
        }

        private void BuildAccountLine()
        {
        }

        private void FitAccountLine()
        {
        }

        public void RefreshAccountLine()
        {
        }

        private void OnLogOutClick()
        {
        }

        private void SetMode(bool connect, bool persist = true)
        {
        }

        private static Label MakeText(string text, bool bold = false, bool grey = false)
        {
            return null;
        }

        private void RefreshConnectRows(bool keepStatus = false)
        {
        }

        private Control MakeClientRow(McpClientRow r, string exe, bool hostOff)
        {
            return null;
        }

        private void SetConnectStatus(string text, bool ok)
        {
        }

        private void PostToUi(Action action)
        {
        }

        private void OnConnectClick(McpClientRow r, Button btn)
        {
        }

        private void OnDisconnectClick(McpClientRow r, Button btn)
        {
        }

        private void FinishConnectAction(McpConnectOutcome o, bool disconnect, bool startedHere, bool flagWas, McpClientRow row = null)
        {
        }

        private static Button MakeButton(string text)
        {
            return null;
        }

        private void SetChips(IEnumerable<(string Label, Action OnClick)> chips)
        {
        }

        private Button MakeChip(string label, Action onClick)
        {
            return null;
        }

        private IEnumerable<(string Label, Action OnClick)> TopicChips(IEnumerable<SupportTopic> topics)
        {
            return null;
        }

        private void ShowSuggestedChips()
        {
        }

        private void OpenUrl(string url)
        {
        }

        private void ShowChipsFor(SupportTopic topic, IEnumerable<SupportTopic> extra = null)
        {
        }

        /// <summary>
        /// Command keys are passed on to the base control and the parent form's own command-key
        /// processing.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData) => base.ProcessCmdKey(ref msg, keyData);

        private void SubmitQuery()
        {
        }

        private void AnswerWithTopic(SupportTopic topic, List<SupportTopic> runnerUps = null)
        {
        }

        private static string SubstituteTokens(string text)
        {
            return null;
        }

        private void StartFlow(SupportTopic topic)
        {
        }

        private void EnterStep(SupportFlowStep step, int autoDepth)
        {
        }

        private void HandleFlowReply(string label, string nextId)
        {
        }

        private void Advance(string nextId, int autoDepth)
        {
        }

        private void EndFlow(string note)
        {
        }

        private void ExitFlow()
        {
        }

        private void AppendCheckLine(string checkKey, bool value)
        {
        }

        private void RunLiveDiagnosis()
        {
        }

        private void AppendFindingLine(string text)
        {
        }

        private void RunDiagnostics()
        {
        }

        private void AppendDiagnosticLine(DiagnosticResult result)
        {
        }

        private void AppendUserBubble(string text)
        {
        }

        private void AppendBotBubble(string text, bool follow = true)
        {
        }

        private void AppendBubble(string text, bool fromUser, bool follow = true)
        {
        }

        private void AppendLink(string url, string label)
        {
        }

        private void AddToTranscript(Control control, bool follow = true)
        {
        }

        private bool IsAtBottom()
        {
            return true;
        }

        private void ScrollToBottom()
        {
        }

        private int BubbleMaxWidth()
        {
            return 0;
        }

        private void ReclampBubbleWidths()
        {
        }

        private void SafeUi(Action action)
        {
        }
    }
}
