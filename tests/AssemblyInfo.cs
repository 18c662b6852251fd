// The host is one static engine: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
