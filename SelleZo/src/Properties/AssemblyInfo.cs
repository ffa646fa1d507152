using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

// The single-instance mutex is named after the assembly's full name (Program.Main), and the
// version dialog shows these values.
[assembly: AssemblyTitle("SelleZo")]
[assembly: AssemblyDescription("Configures and monitors temperature controllers over the engineering cable.")]
[assembly: AssemblyProduct("SelleZo")]
[assembly: AssemblyCopyright("Copyright © SelleZo developers")]
[assembly: ComVisible(false)]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
[assembly: InternalsVisibleTo("SelleZo.Tests")]
