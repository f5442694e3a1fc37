using System.Reflection;
using PhotoOrganizerCore;
using Xunit;

namespace PhotoOrganizer.Tests.Engine002
{
    [Collection("Engine002")]
    public class ScanSettingsTests : EngineFixture
    {
        // For a signed-in user (machine id above 0) the settings save their defaults while they are
        // made, and the save reads the settings again: they are still made once.
        [Fact]
        public void ScanSettings_AreMadeForASignedInUser()
        {
            typeof(cGlobalSettings).GetField("_oScanSettings", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);

            QuareRel.Engine.Settings.cScanSettings oSettingsMade = cGlobalSettings.oScanSettings;

            Assert.NotNull(oSettingsMade);
            Assert.Same(oSettingsMade, cGlobalSettings.oScanSettings);
        }
    }
}
