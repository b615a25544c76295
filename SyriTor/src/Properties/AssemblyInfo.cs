using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("SyriTor.Tests")]
