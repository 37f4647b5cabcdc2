// The engine stand-in is static state: tests run one at a time, each on a fresh engine (EngineTest).
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
