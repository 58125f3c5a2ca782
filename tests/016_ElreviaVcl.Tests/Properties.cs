// The engine serves one session from one thread at a time, as the default session is shared by the tests.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
