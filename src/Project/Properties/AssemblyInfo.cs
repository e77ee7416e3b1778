/*
 * Feeds the Asm constants into the assembly's attributes.
 */
using System.Reflection;
using System.Runtime.InteropServices;
using Project;

[assembly: AssemblyTitle(Asm.Title)]
[assembly: AssemblyDescription(Asm.Description)]
[assembly: AssemblyProduct(Asm.Product)]
[assembly: AssemblyCompany(Asm.Company)]
[assembly: AssemblyCopyright(Asm.Copyright)]
[assembly: Guid(Asm.Guid)]
[assembly: AssemblyVersion(Asm.Version)]
[assembly: AssemblyFileVersion(Asm.Version)]
[assembly: AssemblyInformationalVersion(Asm.InformationalVersion)]
