// The Mono runtime loads the large measurement assembly unreliably from several test threads at once
// ("Method has zero rva", host crashes), so the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
