// The object framework keeps process-wide state (the last failure reason, the registries): its tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
