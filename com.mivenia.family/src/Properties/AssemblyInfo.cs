using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Family.Tests")]
