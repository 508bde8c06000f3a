using System.Runtime.CompilerServices;

[assembly: Zendavio.Common.ZendavioAssembly]
[assembly: InternalsVisibleTo("CallaVia.Tests")]
