/*
 * Three message severities; default(ErrorLevel) is Error, the first member and value 0.
 */
namespace JalraTix.Tool;

internal enum ErrorLevel { Error, Warning, Info }
