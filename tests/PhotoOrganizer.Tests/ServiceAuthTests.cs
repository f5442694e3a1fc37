using RightBackupService;
using Xunit;

namespace PhotoOrganizer.Tests
{
    // The backup service signs each request from its time stamp (cServiceAuth).
    public class ServiceAuthTests
    {
        [Fact]
        public void Signature_IsTheKeyedHashOfTheTimeStamp_AndChangesWithIt()
        {
            long ts = cServiceAuth.GenerateTimeStamp();
            Assert.Equal(cNumericHashing.hash64shift(cServiceAuth.AccessKey + cServiceAuth.SecretKey + ts), cServiceAuth.GenerateSignature(ts));
            Assert.Equal(cServiceAuth.GenerateSignature(ts), cServiceAuth.GenerateSignature(ts));
            Assert.NotEqual(cServiceAuth.GenerateSignature(ts), cServiceAuth.GenerateSignature(ts + 1));
        }
    }
}
