using Xunit;

// The engine stand-in, the singletons and the Lua state are process-wide, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
