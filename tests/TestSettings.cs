// The game keeps its state in statics (managers, singletons, the engine's scene): tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
