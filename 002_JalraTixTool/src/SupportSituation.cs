using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace JalraTix.Tool
{
    /// <summary>
    /// One catalog entry of a support situation: when it applies, its diagnosis,
    /// the steps that fix it and the keywords it is matched by.
    /// </summary>
    internal class SupportSituation
    {
        /// <summary>
        /// Property names map to camelCase JSON keys, so renaming a C# property does not change the
        /// catalog format.
        /// </summary>
        [JsonPropertyName("id")] public string Id { get; set; }
        [JsonPropertyName("button")] public string Button { get; set; }
        [JsonPropertyName("tab")] public string Tab { get; set; }
        [JsonPropertyName("kind")] public string Kind { get; set; }
        /// <summary>
        /// Defaults to true, so a catalog entry without an "evaluable" key counts as evaluable.
        /// </summary>
        [JsonPropertyName("evaluable")] public bool Evaluable { get; set; } = true;
        /// <summary>
        /// Has no initializer, so it stays null when the JSON omits the key.
        /// </summary>
        [JsonPropertyName("requiresTrue")] public List<string> RequiresTrue { get; set; }
        [JsonPropertyName("requiresFalse")] public List<string> RequiresFalse { get; set; }
        [JsonPropertyName("diagnosis")] public string Diagnosis { get; set; }
        [JsonPropertyName("fixSteps")] public string FixSteps { get; set; }
        [JsonPropertyName("keywords")] public List<string> Keywords { get; set; }
    }
}
