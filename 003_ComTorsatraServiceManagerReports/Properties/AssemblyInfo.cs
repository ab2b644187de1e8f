using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("ServiceManager.Tests")]
