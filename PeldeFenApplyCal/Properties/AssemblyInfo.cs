using System.Runtime.CompilerServices;

// The tests drive ProcessIcon's jobs as the program does.
[assembly: InternalsVisibleTo("PeldeFen.Tests")]
