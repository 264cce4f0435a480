/*
 * Diagnostic status levels, where Warn is an alias carrying Warning's value.
 */
namespace JalraTix.Tool;

internal enum DiagStatus { Ok, Info, Warning, Error, Unknown, Update, RequiredUpdate, Warn = Warning }
