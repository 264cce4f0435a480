using System.Collections.Generic;

namespace JalraTix.Tool.Mcp
{
    // Shape of the embedded mcp.json. System.Text.Json reads it into these with the
    // property names the file lays down, so there is no mapping logic to maintain.
    // One universal DTO for every JSON client (mcp.json, Claude Desktop, Cursor); the only
    // client that breaks the shape is VS Code (McpConnect), so that is the one special case.

    // One of the primary setup options. McpServerInfo.Option matches its Id, never its
    // position, so it may move or change.
    internal sealed class McpLaneInfo
    {
        public string Id { get; set; }
        public string Tab { get; set; }                  // the tab the GUI gives this option; empty = the Setup tab
        public string Label { get; set; }                // short name for the option
        public string Purpose { get; set; }              // when it was built and why
        public string WhenToUse { get; set; }            // the situation it captures
        public List<string> SetupOrder { get; set; } = new List<string>();     // what to set up, in order
        public string Lane => Id;
        public string Description => Purpose;
        public List<string> Protocol => SetupOrder;
        public string SessionModule { get; set; }
        public int CommandCount { get; set; }
        public int BodyBytes { get; set; }
        public int ComprehensionBytes { get; set; }
    }

    // One command the catalog describes - what it drives, what it needs and what it
    // leaves in the drawing. Ids are the payload's ids.
    internal sealed class McpCommandInfo
    {
        public string Id { get; set; }           // the command id inside the sheetAgent namespace
        public string CommandId { get; set; }    // the AutoCAD command to drive - empty when there isn't one
        public string Button { get; set; }       // the ribbon button, path-joined - empty when there isn't one
        public string Tab { get; set; }
        public string Does { get; set; }         // what it changes in the drawing
        public List<string> Needs { get; set; } = new List<string>();  // the picks/entries the dialog contract takes, in order; empty = needs no picks
        public List<string> Effects { get; set; } = new List<string>(); // what the run leaves in the drawing, as produced - one phrase each
        public List<string> Never { get; set; } = new List<string>();  // what no run of it does - one phrase each
        public bool NeedsPicks { get; set; }     // whether the command takes picks
        public string ActionId { get; set; }     // the ActionId this command resolves to once coded
        public string DispatchToken => CommandId;
        public string Lane => McpLaneOps.LaneIdForCommand(Id, CommandId);
        public string Description => Does;
        public List<string> Arguments => Needs;
        public string ChatSlash { get; set; }
        public int? PermissionTier { get; set; }
    }

    // A term the catalog uses, so an agent can decode the labels. `means` is what the
    // term denotes; `whyItMatters` is why the term needs a row.
    internal sealed class McpConceptInfo
    {
        public string Id { get; set; }           // the key - tools take it, conceptValues carries it
        public string Term { get; set; }         // the word as it appears in type values and drawing labels
        public string Means { get; set; }        // what it denotes
        public string WhyItMatters { get; set; } // the trap: why the obvious reading is not the right one
        public string Slug => Id;
        public string Title => Term;
        public string Summary => Means;
        public string Category { get; set; }
        public string SemanticRole { get; set; }
    }

    // A standing guarantee the catalog keeps regardless of what the drawing contains.
    // `law` is the invariant and `because` the reason it is held.
    internal sealed class McpLawInfo
    {
        public string Id { get; set; }
        public string Law { get; set; }
        public string Because { get; set; }
        public string Slug => Id;
        public string Summary => Law;
        public string Title { get; set; }
        public string Force { get; set; }
    }

    // One row of the connect GUI's client table - a client the wizard knows, whether or not
    // an entry is in it today. Kind is the identity. Display, location and connected
    // state are data here: ConfigPath comes from the client's resolver spec,
    // Connected/ConnectedTo from the present contents of that file. Shape fields pick which
    // DTO deserializes the file.
    internal sealed class McpClientRow
    {
        public McpClientKind Kind;     // the identity - where the write table, launcher, CLI and self-connect are keyed
        public string Name;            // display caption - the client's own name for itself
        public string ConfigPath;      // resolved config file under its packaging root; empty when no root resolves
        public string RootKey;         // the resolver key the path hangs off, for the GUI's Opens line
        public bool VsCodeShape;       // top key "servers" instead of "mcpServers" - the one incompatible shape
        public bool TomlShape;         // Codex CLI shape
        public bool ViaCommand;        // connects through a command, not a file write
        public bool Connected;         // sheetAgent is present in the config file, right now
        public string ConnectedTo;     // when connected: which command the entry points at
        public string Note;            // per-row state line the GUI shows
        public bool Connectable => true; // every row has a per-client action
    }

    // What a wizard action did, shared by every branch of McpConnect. A result value,
    // not a UI call, so it runs the same from the GUI, the CLI and AutoCAD.
    internal sealed class McpConnectOutcome
    {
        public bool Ok;
        public string Message;
        /// <summary>
        /// Each call builds a new instance, so changing one outcome's Message never touches
        /// another.
        /// </summary>
        public static McpConnectOutcome Good(string m) { return new McpConnectOutcome { Ok = true, Message = m }; }
        public static McpConnectOutcome Bad(string m) { return new McpConnectOutcome { Ok = false, Message = m }; }
    }

    // The environment roots the JSON branches resolve against, injectable so a test
    // redirects them to a scratch dir and never reads or writes a real config. Local
    // is LocalApplicationData, Roaming is ApplicationData, Home is UserProfile, OnPath is
    // the PATH probe.
    internal sealed class McpConnectRoots
    {
        /// <summary>
        /// May be empty when the folder does not resolve. Combining an empty root with a relative
        /// name yields a relative path, so an empty value has to count as unresolved, not as the
        /// current directory.
        /// </summary>
        public string Local;
        public string Roaming;
        public string Home;
        public string ClaudeConfigDir; // CLAUDE_CONFIG_DIR's value, empty when unset
        /// <summary>
        /// A null result means not found. On a hand-built instance the delegate itself stays null
        /// unless set, so a test that reaches the PATH probe must supply one.
        /// </summary>
        public System.Func<string, string> OnPath; // FindOnPath shape: exe name -> full path or null

        /// <summary>
        /// Reads the live environment on every call and caches nothing, so a CLAUDE_CONFIG_DIR set
        /// later in the process shows up on the next call. A test builds the object directly
        /// instead and points each root at its scratch dir.
        /// </summary>
        public static McpConnectRoots Machine()
        {
            // GetFolderPath returns an empty string, not null, when a special folder cannot be
            // found, so each root here is a string that may be empty. The ?? turns an unset
            // CLAUDE_CONFIG_DIR into "" as well, so every root is tested for empty the same way.
            // OnPath passes null through when the exe is not on PATH.
            return new McpConnectRoots
            {
                Local = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData),
                Roaming = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData),
                Home = System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile),
                ClaudeConfigDir = System.Environment.GetEnvironmentVariable("CLAUDE_CONFIG_DIR") ?? "",
                OnPath = name => { var p = McpLauncher.FindOnPath(name); return p != null ? p.FullName : null; }
            };
        }
    }
}
