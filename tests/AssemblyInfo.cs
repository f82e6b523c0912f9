using Xunit;

// Windows Forms controls share one display and one message loop: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
