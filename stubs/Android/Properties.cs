// The stand-in's own assembly settings: the device stand-in and the tests may see its
// internals (what a view shows, dialog contents).
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Device")]
[assembly: InternalsVisibleTo("AndroidTestApp.Tests")]
