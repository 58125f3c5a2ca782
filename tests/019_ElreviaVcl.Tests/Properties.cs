// The units start one after another on one thread, as a program's do before it runs: two tests starting
// the client dataset's and the provider's units at once would each wait for the other's.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
