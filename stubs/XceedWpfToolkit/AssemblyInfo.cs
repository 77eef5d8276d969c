// Stand-in for the Xceed WPF Toolkit (Xceed.Wpf.Toolkit.dll): the setup programs (004) load the assembly at start
// and call none of its members, so it holds no types.
[assembly: System.Reflection.AssemblyDescription("Stand-in for the Xceed WPF Toolkit loaded by the setup programs.")]
