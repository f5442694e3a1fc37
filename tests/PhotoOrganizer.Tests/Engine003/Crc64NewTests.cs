using System.Text;
using QuareRel.Engine.Utility;
using Xunit;

namespace PhotoOrganizer.Tests.Engine003
{
    // The backup engine's CRC-64 (ECMA-182 table, MSB first, no final XOR) names files and machines.
    public class Crc64NewTests
    {
        private static readonly byte[] CheckInput = Encoding.ASCII.GetBytes("123456789");

        [Fact]
        public void Compute_OfTheStandardCheckInput_GivesTheEcma182CheckValue()
        {
            Assert.Equal(0x6C40DF5F0B497347UL, Crc64New.Compute(0, CheckInput));
        }

        [Fact]
        public void ComputeHash_OfABlockInsideABuffer_HashesThatBlock()
        {
            byte[] oBuffer = Encoding.ASCII.GetBytes("##123456789##");
            byte[] oHash = new Crc64New().ComputeHash(oBuffer, 2, CheckInput.Length);
            Assert.Equal(new byte[] { 0x6C, 0x40, 0xDF, 0x5F, 0x0B, 0x49, 0x73, 0x47 }, oHash);
        }
    }
}
