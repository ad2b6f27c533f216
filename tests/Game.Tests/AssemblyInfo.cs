using Xunit;

// The game keeps shared state in statics (contexts, balance data, the engine's scene), so the
// tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
