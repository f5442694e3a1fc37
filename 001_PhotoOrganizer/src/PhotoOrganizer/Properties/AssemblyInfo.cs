using System.Reflection;
using System.Runtime.InteropServices;

// ScanEngine.cGlobal reads element [0] of each of these (GetProductName, GetProductNameFromDesc,
// GetApplicationVersion, GetCopyrightDetails).
[assembly: AssemblyTitle("Photo Organizer")]
[assembly: AssemblyDescription("Photo Organizer")]
[assembly: AssemblyCompany("Contoso Software")]
[assembly: AssemblyProduct("Photo Organizer")]
[assembly: AssemblyCopyright("Copyright © Contoso Software")]
[assembly: ComVisible(false)]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
