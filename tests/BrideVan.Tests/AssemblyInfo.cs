using Xunit;

// The libraries keep process-wide state (the connection store, the stand-in organisation), so the
// test classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
