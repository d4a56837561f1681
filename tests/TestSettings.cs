// The game keeps its state in statics (managers, singletons, the engine's scene): the tests that run it in this
// process share one collection, the assembly's, and run one at a time. A Player-run test class runs the program in
// a process (and, where the machine allows, a loopback network) of its own: it names a collection of its own, and
// runs beside the others.
// At most four at a time: a Player run is a real-time game loop, and its timing-bound steps want a core of their own.
[assembly: Xunit.CollectionBehavior(Xunit.CollectionBehavior.CollectionPerAssembly, MaxParallelThreads = 4)]
