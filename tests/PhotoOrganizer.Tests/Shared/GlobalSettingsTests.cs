using System;
using QuareRel.Engine.Utility;
using Xunit;

namespace PhotoOrganizer.Tests.Shared
{
    // cFnCallPointTimeCheck lets a named job run at most once an hour: it stamps the time in the
    // registry through cGlobalSettings and reads it back from there.
    public class GlobalSettingsTests
    {
        [Fact]
        public void FnCallStamp_IsWrittenAndReadBack_ThroughTheRegistryStore()
        {
            string sName = "po_test_" + Guid.NewGuid().ToString("N");

            Assert.True(cFnCallPointTimeCheck.CanWeCallFn(sName));
            Assert.True(cFnCallPointTimeCheck.SetCurrentFnCallTimeStamp(sName));
            Assert.False(cFnCallPointTimeCheck.CanWeCallFn(sName));
            Assert.True(cFnCallPointTimeCheck.ClearLastFnCallTime(sName));
            Assert.True(cFnCallPointTimeCheck.CanWeCallFn(sName));
        }
    }
}
