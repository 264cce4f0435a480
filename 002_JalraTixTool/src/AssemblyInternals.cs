[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("JalraTixTool.Tests")]
