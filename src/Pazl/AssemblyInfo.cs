using System.Reflection;

[assembly: AssemblyTitle("Пазлы")]
[assembly: AssemblyVersion("1.0.0.0")]
