// Stand-in for the engine assembly's own settings: the host (stubs/Player) reads the scene graph through
// internal members (without making up parents for objects Find made up).
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Player")]
