// The engine stand-in is one global world: test classes run one after another.
[assembly: Xunit.CollectionBehavior (DisableTestParallelization = true)]
