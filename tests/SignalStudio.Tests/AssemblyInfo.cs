using Xunit;

// The forms share one display and the components one static service event.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
