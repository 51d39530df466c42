using Xunit;

// The invoke-job threads, the watchdog and the fakes' static hooks are shared by the process: run the tests one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
