using Xunit;

// The program's parts keep process-wide state (singletons, the registry, listening ports), as the
// program itself does: the test classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
