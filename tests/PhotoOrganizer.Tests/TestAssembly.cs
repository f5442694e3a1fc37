using Xunit;

// WinForms and GDI+ under Mono crash natively when test classes open forms and images on several
// threads at once: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
