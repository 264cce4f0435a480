using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.CompilerServices;
using ExcelDataReader;

namespace JalraTix.Tool
{
    /// <summary>
    /// In-memory holder for the user's company standards workbook. Loaded once
    /// per AutoCAD session from a path the user selects. <c>Profiles</c> names
    /// the profiles; <c>Layers</c> and <c>Variables</c> are the Company Default
    /// (the fallback source); and there is one tab per profile with the same
    /// column layout. Missing files or tabs degrade gracefully: the feature
    /// tools fall back to their hardcoded defaults when a key is absent.
    /// </summary>
    internal static class UserConfig
    {
        /// <summary>
        /// One lock guards every collection and flag below. Loaders build fresh collections outside
        /// it and only assign the references inside it.
        /// </summary>
        private static readonly object _lock = new();

        // Company Default tab — also the fallback for every profile's entries.
        private static Dictionary<string, LayerProps> _layers = new(StringComparer.OrdinalIgnoreCase);
        private static Dictionary<string, string> _variables = new(StringComparer.OrdinalIgnoreCase);

        // Ordered list of profile definitions (populated from the Profiles tab).
        private static List<StandardsProfile> _profiles = new();

        // Cached merged dictionaries keyed by profile name — built lazily.
        private static Dictionary<string, Dictionary<string, LayerProps>> _mergedLayers = new(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Both merge caches are replaced with empty ones whenever the base dictionaries or
        /// profiles are replaced. A surviving entry would keep serving values merged from the
        /// previous workbook.
        /// </summary>
        private static Dictionary<string, Dictionary<string, string>> _mergedVariables = new(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// When this returns a non-blank name, the profile-aware lookups use it in place of the
        /// profile name their caller passed.
        /// </summary>
        private static Func<string>? _profileInForce;

        internal const string CompanyDefaultTab = "Company Default";
        internal const string ProfilesTab = "Profiles";

        private static bool _loaded;
        private static string? _loadedFrom;
        private static string? _loadError;

        internal static Func<string>? ProfileInForce
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get => _profileInForce;
            [MethodImpl(MethodImplOptions.NoInlining)] set => _profileInForce = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string? InForce() => ProfileInForce?.Invoke();

        public static bool IsLoaded
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get => _loaded;
            [MethodImpl(MethodImplOptions.NoInlining)] private set => _loaded = value;
        }
        public static string? LoadedPath
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get => _loadedFrom;
            [MethodImpl(MethodImplOptions.NoInlining)] private set => _loadedFrom = value;
        }
        public static string? LoadError
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get => _loadError;
            [MethodImpl(MethodImplOptions.NoInlining)] private set => _loadError = value;
        }
        /// <summary>
        /// These counts cover the Company Default tier only, not profile overrides.
        /// </summary>
        public static int LayerCount
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { lock (_lock) return _layers.Count; }
        }
        public static int VariableCount
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { lock (_lock) return _variables.Count; }
        }

        // ------------------------------------------------------------------
        // Profile API
        // ------------------------------------------------------------------

        /// <summary>The list of profile names defined in the Profiles tab, in order.</summary>
        public static IReadOnlyList<string> ProfileNames
        {
            // This returns a fresh list, so callers can enumerate it after the lock is released.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { lock (_lock) return _profiles.ConvertAll(p => p.Name); }
        }

        /// <summary>True when the named profile is defined in the Profiles tab.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool HasProfile(string name)
        {
            lock (_lock)
                return _profiles.Exists(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static StandardsProfile? GetProfile(string name)
        {
            lock (_lock)
                return _profiles.Find(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Clear()
        {
            lock (_lock)
            {
                _profiles = new List<StandardsProfile>();
                _layers = new Dictionary<string, LayerProps>(StringComparer.OrdinalIgnoreCase);
                _variables = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                _mergedLayers = new Dictionary<string, Dictionary<string, LayerProps>>(StringComparer.OrdinalIgnoreCase);
                _mergedVariables = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
                _loaded = false;
                _loadedFrom = null;
                _loadError = null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool LoadFromXlsx(string path)
        {
            // These early returns record an error but leave any previously loaded standards in
            // force. An exception during parsing below empties the standards and profiles instead.
            if (string.IsNullOrWhiteSpace(path))
            {
                _loadError = "Path is empty.";
                return false;
            }
            if (!File.Exists(path))
            {
                _loadError = $"File not found: {path}";
                return false;
            }

            try
            {
                // FileShare.ReadWrite lets the workbook be read while another process, such as
                // Excel, still has it open for writing.
                using var stream = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                using var reader = ExcelReaderFactory.CreateReader(stream);
                // UseHeaderRow = false keeps header text as row 0 of each table. This is why the
                // parsers start at row 1 or read their headers from row 0.
                var ds = reader.AsDataSet(new ExcelDataSetConfiguration
                {
                    ConfigureDataTable = _ => new ExcelDataTableConfiguration { UseHeaderRow = false }
                });

                // Colour names must be resolved before any layer tab is parsed, since the Company
                // Default tab and every profile tab look names up in this map.
                var aciMap = BuildAciMap(ds);
                var fresh = new Dictionary<string, LayerProps>(StringComparer.OrdinalIgnoreCase);
                var freshVars = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

                var layersTab = FindTable(ds, "Layers");
                if (layersTab != null) ParseLayersTab(layersTab, fresh, aciMap);

                var varsTab = FindTable(ds, "Variables");
                if (varsTab != null) ParseVariablesTab(varsTab, freshVars);

                var profileDefs = ParseProfiles(ds, aciMap);

                // Everything is parsed into local collections first, and the swap happens in one
                // locked step. A failure partway through parsing therefore never leaves readers
                // seeing a half-filled holder.
                lock (_lock)
                {
                    _layers = fresh;
                    _variables = freshVars;
                    _profiles = profileDefs;
                    _mergedLayers = new Dictionary<string, Dictionary<string, LayerProps>>(StringComparer.OrdinalIgnoreCase);
                    _mergedVariables = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
                    _loaded = true;
                    _loadedFrom = path;
                    _loadError = null;
                }
                return true;
            }
            catch (Exception ex)
            {
                lock (_lock)
                {
                    _layers = new Dictionary<string, LayerProps>(StringComparer.OrdinalIgnoreCase);
                    _variables = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    _profiles = new List<StandardsProfile>();
                    _mergedLayers = new Dictionary<string, Dictionary<string, LayerProps>>(StringComparer.OrdinalIgnoreCase);
                    _mergedVariables = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
                    _loadError = ex.Message;
                    _loaded = false;
                    _loadedFrom = path;
                }
                return false;
            }
        }

        /// <summary>
        /// Seam used by unit tests to push pre-built dictionaries directly into
        /// the holder, bypassing Excel. Profiles is optional — pass null to
        /// leave only the Company Default tier.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LoadDictionaries(
            IDictionary<string, LayerProps> layers,
            IDictionary<string, string> variables,
            string sourceDescription,
            IEnumerable<StandardsProfile>? profiles = null)
        {
            lock (_lock)
            {
                // Copying into new ignore-case dictionaries keeps lookups case-insensitive
                // whatever comparer the caller used, and later edits to the caller's dictionaries
                // do not leak in. A source holding keys that differ only by case makes these
                // constructors throw.
                _layers = new Dictionary<string, LayerProps>(layers, StringComparer.OrdinalIgnoreCase);
                _variables = new Dictionary<string, string>(variables, StringComparer.OrdinalIgnoreCase);
                _profiles = profiles != null ? new List<StandardsProfile>(profiles) : new List<StandardsProfile>();
                _mergedLayers = new Dictionary<string, Dictionary<string, LayerProps>>(StringComparer.OrdinalIgnoreCase);
                _mergedVariables = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
                _loaded = true;
                _loadedFrom = sourceDescription;
                _loadError = null;
            }
        }

        // ------------------------------------------------------------------
        // Parsing
        // ------------------------------------------------------------------

        private static Dictionary<string, int> BuildAciMap(DataSet ds)
        {
            // The Colors tab maps a name in column A to an ACI number in column B. No header row
            // is skipped; a header whose second cell is not a number drops out at the null check.
            // A later duplicate name replaces an earlier one. A missing tab gives an empty map,
            // and colour cells then accept only bare integers.
            var fresh = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            var t = FindTable(ds, "Colors");
            if (t == null) return fresh;
            foreach (DataRow r in t.Rows)
            {
                var name = AsString(CellAt(t, r, 0))?.Trim();
                // A numeric cell is truncated, so 7.9 becomes 7.
                var aci = AsNullableInt(CellAt(t, r, 1));
                if (name == null || aci == null) continue;
                if (name.Length > 0) fresh[name] = aci.Value;
            }
            return fresh;
        }

        /// <summary>
        /// Columns are fixed by position here: A name, B colour, C linetype, D lineweight in mm, E
        /// plot style, F plot. Headers are not consulted, and a repeated layer name keeps the last
        /// row.
        /// </summary>
        private static void ParseLayersTab(DataTable t, Dictionary<string, LayerProps> dict, IReadOnlyDictionary<string, int> aciByName)
        {
            // Row 0 holds the column headers.
            for (int i = 1; i < t.Rows.Count; i++)
            {
                var r = t.Rows[i];
                var name = AsString(CellAt(t, r, 0))?.Trim();
                if (string.IsNullOrEmpty(name)) continue;
                // Never load layer "0" — it always exists in AutoCAD and cannot
                // be redefined as a company standard.
                if (string.Equals(name, "0", StringComparison.OrdinalIgnoreCase)) continue;

                var colorText = AsString(CellAt(t, r, 1))?.Trim();
                int? color = null;
                if (!string.IsNullOrEmpty(colorText))
                {
                    // A Colors name is tried before an integer parse. Text that matches neither
                    // leaves Color null, so a merge falls back to the company colour.
                    if (aciByName.TryGetValue(colorText, out var aci)) color = aci;
                    else if (int.TryParse(colorText, out var direct)) color = direct;
                }

                dict[name] = new LayerProps
                {
                    Name = name,
                    Color = color,
                    Linetype = AsString(CellAt(t, r, 2))?.Trim() is { Length: > 0 } lt ? lt : null,
                    LineweightMm = AsNullableDouble(CellAt(t, r, 3)),
                    PlotStyle = AsString(CellAt(t, r, 4))?.Trim() is { Length: > 0 } ps ? ps : null,
                    Plot = AsNullableYesNo(CellAt(t, r, 5)),
                };
            }
        }

        private static void ParseVariablesTab(DataTable t, Dictionary<string, string> dict)
        {
            // Row 0 holds the column headers.
            for (int i = 1; i < t.Rows.Count; i++)
            {
                var r = t.Rows[i];
                var key = AsString(CellAt(t, r, 0))?.Trim();
                if (string.IsNullOrEmpty(key)) continue;
                // A key with a blank value is kept as an empty string rather than dropped, so
                // GetVariable returns "" for it, not null.
                var value = AsString(CellAt(t, r, 1))?.Trim() ?? string.Empty;
                dict[key] = value;
            }
        }

        /// <summary>
        /// An exact tab name always wins over a substring match. Failing that, the first tab in
        /// workbook order whose name contains the text is used. For example, "Layers" would pick a
        /// tab called "Old Layers" when no tab is named exactly "Layers".
        /// </summary>
        private static DataTable? FindTable(DataSet ds, string name)
        {
            foreach (DataTable t in ds.Tables)
            {
                if (string.Equals(t.TableName, name, StringComparison.OrdinalIgnoreCase)) return t;
            }
            // Fallback: case-insensitive substring scan.
            foreach (DataTable t in ds.Tables)
            {
                if (t.TableName.IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0) return t;
            }
            return null;
        }

        private static object? CellAt(DataTable t, DataRow r, int idx)
        {
            // Indexes outside the row, including the -1 used for an absent column, read as null.
            // DBNull cells come back as DBNull, which AsString turns into an empty string, so
            // callers' IsNullOrEmpty checks skip them.
            if (idx < 0 || idx >= r.ItemArray.Length) return null;
            return r[idx];
        }

        // ------------------------------------------------------------------
        // Profiles tab parsing
        // ------------------------------------------------------------------

        /// <summary>
        /// Reads the Profiles tab and returns an ordered list of
        /// <see cref="StandardsProfile"/>. For each named profile, the matching
        /// per-profile tab is parsed into the profile's override dictionaries.
        /// </summary>
        internal static List<StandardsProfile> ParseProfiles(DataSet ds, IReadOnlyDictionary<string, int> aciByName)
        {
            var result = new List<StandardsProfile>();
            var profilesTab = FindTable(ds, ProfilesTab);
            // Column A holds the profile name, and the optional column B holds the tab name. Blank
            // names are skipped. Duplicate names are all kept, but lookups by name find only the
            // first.
            if (profilesTab == null) return result;

            // Row 0 holds the column headers.
            for (int i = 1; i < profilesTab.Rows.Count; i++)
            {
                var r = profilesTab.Rows[i];
                var name = AsString(CellAt(profilesTab, r, 0))?.Trim();
                if (string.IsNullOrEmpty(name)) continue;

                var rawTab = AsString(CellAt(profilesTab, r, 1))?.Trim();
                // For example, the row "Site A" | "" reads tab "Site A", and the row "Site A" |
                // "SA Layers" reads tab "SA Layers".
                var tabName = string.IsNullOrEmpty(rawTab) ? name : rawTab;

                var layers = new Dictionary<string, LayerProps>(StringComparer.OrdinalIgnoreCase);
                var vars = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

                // A profile tab uses the SAME column layout as the Company
                // Default tabs. A profile that has no tab simply fills nothing.
                var profileTab = FindTable(ds, tabName);
                if (profileTab != null)
                    ParseStandardsTab(profileTab, layers, vars, aciByName, isProfile: true);

                // A profile whose tab is missing is still listed with empty overrides, so it
                // resolves to the Company Default alone.
                result.Add(new StandardsProfile { Name = name, Tab = tabName, Layers = layers, Variables = vars });
            }

            return result;
        }

        /// <summary>
        /// Generic parse of a per-standards tab: same column layout as the
        /// Company Default tabs, so a row that carries a color, linetype,
        /// lineweight, plot style, or plot value is a layer override (written
        /// into <paramref name="layers"/>) while a bare "name → value" row is a
        /// variable override (written into <paramref name="variables"/>).
        /// Columns are located by their header in row 0.
        /// </summary>
        internal static void ParseStandardsTab(DataTable t, IDictionary<string, LayerProps> layers, IDictionary<string, string> variables, IReadOnlyDictionary<string, int> aciByName, bool isProfile)
        {
            // An empty table yields nothing, and a table holding only its header row loops zero
            // times.
            if (t.Rows.Count == 0) return;
            var hdr = t.Rows[0];

            // Header text is trimmed and lower-cased before matching, and the first matching
            // column wins. Without a matching header, the key falls back to column A and the value
            // to column B. The layer columns fall back to -1, which reads as an empty cell, so a
            // tab without those headers yields only variables.
            int keyCol = ColumnOf(h => h == "configuration" || h == "layer name" || h == "variable", 0);
            int valueCol = ColumnOf(h => h == "value", 1);
            int colorCol = ColumnOf(h => h == "color", -1);
            int linetypeCol = ColumnOf(h => h == "linetype", -1);
            int lineweightCol = ColumnOf(h => h == "lineweight", -1);
            int plotStyleCol = ColumnOf(h => h == "plot style", -1);
            int plotCol = ColumnOf(h => h == "plot", -1);

            for (int i = 1; i < t.Rows.Count; i++)
            {
                var r = t.Rows[i];
                var key = AsString(CellOf(r, keyCol))?.Trim();
                if (string.IsNullOrEmpty(key)) continue;

                // Comment/heading rows ("# ----- ... -----") must never land in
                // the Layers dictionaries, where they would read as ghost layers.
                if (key.StartsWith("#", StringComparison.Ordinal)) continue;

                var valText = AsString(CellOf(r, valueCol))?.Trim();
                var colorText = AsString(CellOf(r, colorCol))?.Trim();
                var linetypeText = AsString(CellOf(r, linetypeCol))?.Trim();
                var plotStyleText = AsString(CellOf(r, plotStyleCol))?.Trim();
                // Any one non-empty layer column makes the row a layer override, and its Value
                // cell is then ignored. Lineweight text counts here even when it does not parse as
                // a number.
                bool hasLayerProps = !string.IsNullOrEmpty(colorText)
                                  || !string.IsNullOrEmpty(linetypeText)
                                    || !string.IsNullOrEmpty(plotStyleText)
                                    || !string.IsNullOrEmpty(AsString(CellOf(r, plotCol))?.Trim())
                                    || !string.IsNullOrEmpty(AsString(CellOf(r, lineweightCol))?.Trim());

                if (hasLayerProps)
                {
                    // Never override layer "0": it always exists in AutoCAD and
                    // cannot be redefined, so the Company Default stays in force.
                    if (string.Equals(key, "0", StringComparison.OrdinalIgnoreCase)) continue;

                    // Resolve the Color cell: a known colour name (e.g. "Blue")
                    // maps to its ACI number through the same aciByName the
                    // Company Default Layers tab uses. A bare integer is still
                    // accepted as an ACI number.
                    int? color = null;
                    if (!string.IsNullOrEmpty(colorText))
                    {
                        if (aciByName.TryGetValue(colorText, out var aci)) color = aci;
                        else if (int.TryParse(colorText, out var id)) color = id;
                    }

                    layers[key] = new LayerProps
                    {
                        Name = key,
                        Color = color,
                        Linetype = string.IsNullOrEmpty(linetypeText) ? null : linetypeText,
                        LineweightMm = AsNullableDouble(CellOf(r, lineweightCol)),
                        PlotStyle = string.IsNullOrEmpty(plotStyleText) ? null : plotStyleText,
                        Plot = AsNullableYesNo(CellOf(r, plotCol)),
                    };
                }
                else if (!string.IsNullOrEmpty(valText))
                {
                    variables[key] = valText;
                }
            }

            string HeaderAt(int c) => (AsString(CellAt(t, hdr, c)) ?? string.Empty).Trim().ToLowerInvariant();

            int ColumnOf(Func<string, bool> match, int fallback)
            {
                for (int c = 0; c < t.Columns.Count; c++)
                    if (match(HeaderAt(c))) return c;
                return fallback;
            }

            object? CellOf(DataRow row, int idx) => CellAt(t, row, idx);
        }

        // ------------------------------------------------------------------
        // Variable resolution (used by feature tools)
        // ------------------------------------------------------------------

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static LayerProps? GetLayerProps(string conceptKey)
        {
            // This reads the Company Default tier only; the profile in force is not consulted.
            lock (_lock) return _layers.TryGetValue(conceptKey, out var props) ? props : null;
        }

        /// <summary>
        /// Returns the merged <see cref="LayerProps"/> for a concept key under
        /// the named profile, falling back field-by-field to the Company Default
        /// when the profile's version of the key leaves a field null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static LayerProps? GetLayerProps(string conceptKey, string? profileName)
        {
            // The profile in force, when set, displaces the named one.
            var inForceOverride = InForce();
            // A blank or whitespace in-force name is ignored, and the caller's profile name stays
            // in use.
            if (!string.IsNullOrWhiteSpace(inForceOverride)) profileName = inForceOverride;

            // With no profile, only the Company Default tier is read and no merge cache entry is
            // built.
            if (string.IsNullOrWhiteSpace(profileName))
                return GetLayerProps(conceptKey);

            lock (_lock)
            {
                // An unknown profile name still gets a cached merge that is the Company Default
                // alone, so repeated lookups of that name build it only once.
                var merged = LayersOf(profileName);
                if (merged.TryGetValue(conceptKey, out var props)) return props;
                return null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string? GetVariable(string key)
        {
            lock (_lock) return _variables.TryGetValue(key, out var val) ? val : null;
        }

        /// <summary>
        /// Returns the merged variable value for a key under the named profile,
        /// falling back to the Company Default when the profile has no
        /// entry (or an empty one) for that key.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string? GetVariable(string key, string? profileName)
        {
            // The profile in force, when set, displaces the named one.
            var inForceOverride = InForce();
            if (!string.IsNullOrWhiteSpace(inForceOverride)) profileName = inForceOverride;

            if (string.IsNullOrWhiteSpace(profileName))
                return GetVariable(key);

            lock (_lock)
            {
                var merged = VariablesOf(profileName);
                if (merged.TryGetValue(key, out var val)) return val;
                return null;
            }
        }

        /// <summary>
        /// These are snapshots of the Company Default keys only, safe to enumerate after the lock
        /// is released.
        /// </summary>
        public static IEnumerable<string> LayerKeys { [MethodImpl(MethodImplOptions.NoInlining)] get { lock (_lock) return new List<string>(_layers.Keys); } }
        public static IEnumerable<string> VariableKeys { [MethodImpl(MethodImplOptions.NoInlining)] get { lock (_lock) return new List<string>(_variables.Keys); } }

        // ------------------------------------------------------------------
        // Private merge helpers
        // ------------------------------------------------------------------

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Dictionary<string, LayerProps> LayersOf(string profileName)
        {
            // Callers must already hold _lock, because this reads and writes the merge cache
            // without locking. The cached dictionary is handed straight back to callers, who must
            // not modify it.
            if (_mergedLayers.TryGetValue(profileName, out var cached))
                return cached;

            var profile = _profiles.Find(p =>
                string.Equals(p.Name, profileName, StringComparison.OrdinalIgnoreCase));

            // When several profiles share this name, only the first one is merged.
            var merged = MergeLayers(profile?.Layers ?? new Dictionary<string, LayerProps>(StringComparer.OrdinalIgnoreCase), _layers);
            _mergedLayers[profileName] = merged;
            return merged;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Dictionary<string, string> VariablesOf(string profileName)
        {
            if (_mergedVariables.TryGetValue(profileName, out var cached))
                return cached;

            var profile = _profiles.Find(p =>
                string.Equals(p.Name, profileName, StringComparison.OrdinalIgnoreCase));

            var merged = MergeVariables(profile?.Variables ?? new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase), _variables);
            _mergedVariables[profileName] = merged;
            return merged;
        }

        /// <summary>
        /// Merges a per-layer profile row over the Company Default row, field-by-field:
        /// a profile's non-null field wins; otherwise the company value is used.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static LayerProps MergeLayerRow(LayerProps profile, LayerProps company) => new()
        {
            Name = profile.Name,
            Color = profile.Color ?? company.Color,
            Linetype = profile.Linetype ?? company.Linetype,
            LineweightMm = profile.LineweightMm ?? company.LineweightMm,
            PlotStyle = profile.PlotStyle ?? company.PlotStyle,
            Plot = profile.Plot ?? company.Plot,
        };

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Dictionary<string, LayerProps> MergeLayers(
            IReadOnlyDictionary<string, LayerProps> profile,
            Dictionary<string, LayerProps> company)
        {
            // Starting from a copy of the company tier keeps company-only keys. Profile-only keys
            // are added unchanged and have no company row to fall back on.
            var out_ = new Dictionary<string, LayerProps>(company, StringComparer.OrdinalIgnoreCase);
            foreach (var kvp in profile)
            {
                // For example, company Walls has colour 1 and linetype Continuous, and profile
                // Walls sets only colour 3. The merged row gets colour 3 and keeps linetype
                // Continuous.
                if (out_.TryGetValue(kvp.Key, out var existing))
                    out_[kvp.Key] = MergeLayerRow(kvp.Value, existing);
                else
                    out_[kvp.Key] = kvp.Value;
            }
            return out_;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Dictionary<string, string> MergeVariables(
            IReadOnlyDictionary<string, string> profile,
            Dictionary<string, string> company)
        {
            // Variables merge the same way, copying the company tier and then overlaying non-empty
            // profile values.
            var out_ = new Dictionary<string, string>(company, StringComparer.OrdinalIgnoreCase);
            foreach (var kvp in profile)
            {
                // Empty overrides fall through to Company Default.
                if (!string.IsNullOrEmpty(kvp.Value))
                    out_[kvp.Key] = kvp.Value;
            }
            return out_;
        }

        // ------------------------------------------------------------------
        // Cell coercion helpers
        // ------------------------------------------------------------------

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string? AsString(object? cell)
        {
            if (cell == null) return null;
            // DBNull becomes "", and numbers are formatted with the current culture.
            return cell is string s ? s : cell.ToString();
        }

        [SuppressMessage("Maintainability", "CA1502:Avoid excessive complexity",
            Justification = "Pure type-dispatch coercion helper — every branch is a unique cell type.")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int? AsNullableInt(object? cell)
        {
            if (cell == null) return null;
            if (cell is int i) return i;
            if (cell is long l) return (int)l;
            if (cell is double d) return (int)d;
            var s = cell.ToString()?.Trim();
            return int.TryParse(s, out var p) ? p : null;
        }

        [SuppressMessage("Maintainability", "CA1502:Avoid excessive complexity",
            Justification = "Pure type-dispatch coercion helper — every branch is a unique cell type.")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool? AsNullableYesNo(object? cell)
        {
            if (cell == null) return null;
            if (cell is bool b) return b;
            // Numeric cells are true when nonzero, so 0.0 is false and 2 is true. Unlisted text
            // gives null, which lets the company value apply.
            if (cell is double d) return d != 0;
            if (cell is long l) return l != 0;
            var s = cell.ToString()?.Trim().ToLowerInvariant();
            return s switch
            {
                "yes" or "true" or "1" or "on" => true,
                "no" or "false" or "0" or "off" => false,
                _ => null,
            };
        }

        [SuppressMessage("Maintainability", "CA1502:Avoid excessive complexity",
            Justification = "Pure type-dispatch coercion helper — every branch is a unique cell type.")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static double? AsNullableDouble(object? cell)
        {
            if (cell == null) return null;
            if (cell is double d) return d;
            if (cell is float f) return f;
            if (cell is int i) return i;
            if (cell is long l) return l;
            var s = cell.ToString()?.Trim();
            // Invariant culture with NumberStyles.Any treats a comma as a thousands separator, so
            // "0,25" reads as 25 while "0.25" reads as 0.25.
            return double.TryParse(s, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out var p) ? p : null;
        }

        // ------------------------------------------------------------------
        // Profile data structure (internal)
        // ------------------------------------------------------------------

        internal sealed class LayerProps
        {
            public string Name { get; init; } = string.Empty;
            /// <summary>
            /// A null field means "not set" and lets MergeLayerRow take the company value.
            /// </summary>
            public int? Color { get; init; }
            public string? Linetype { get; init; }
            public double? LineweightMm { get; init; }
            public string? PlotStyle { get; init; }
            public bool? Plot { get; init; }
        }

        /// <summary>
        /// A named set of per-layer and per-variable overrides that sit on top of
        /// the Company Default. Built from a per-standards tab that uses the same
        /// <c>Configuration</c> / <c>Value</c> / (<c>Color</c> / <c>Linetype</c> /
        /// <c>Lineweight</c> / <c>Plot style</c> / <c>Plot</c>) layout as the
        /// Company Default tabs.
        /// </summary>
        internal sealed class StandardsProfile
        {
            public string Name { get; init; } = string.Empty;
            /// <summary>The Excel tab holding the per-layer rows for this profile (may mirror <see cref="Name"/>).</summary>
            public string Tab { get; init; } = string.Empty;
            /// <summary>
            /// The defaults are empty ignore-case dictionaries, so a profile built without
            /// overrides merges to the Company Default alone.
            /// </summary>
            public IReadOnlyDictionary<string, LayerProps> Layers { get; init; } = new Dictionary<string, LayerProps>(StringComparer.OrdinalIgnoreCase);
            public IReadOnlyDictionary<string, string> Variables { get; init; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        }
    }
}
