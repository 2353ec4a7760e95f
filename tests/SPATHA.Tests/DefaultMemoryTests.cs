/*
 * Reads the embedded image _277 and checks a set-up marker plus six 256-byte blocks from 0x100,
 * each holding settings within the value sets and ranges the test allows and a name PROFILE1 to
 * PROFILE6.
 */
using System.Linq;
using System.Text;
using Xunit;

namespace SPATHA.Tests
{
    public class DefaultMemoryTests
    {
        [Fact]
        public void TheDefaultMemoryDecodesToValidSettings()
        {
            byte[] image = SPATHA.Properties.Resources._277;
            // UIStart_Tick takes a mouse whose 0x6CC holds 2 for one that has been set up.
            Assert.Equal(2, image[0x6CC]);
            byte[] dpiCodes = { 8, 4, 2, 1, 16, 0 };
            byte[] brightness = { 0, 3, 7, 10, 14 };
            for (int k = 0; k < 6; k++)
            {
                // Block k spans 256 bytes from 0x100 + 256k, so the last block, from 0x600, holds
                // 0x6CC as its byte 204, the 2 checked above, which dpiCodes allows.
                byte[] block = image.Skip(0x100 + 256 * k).Take(256).ToArray();
                Assert.Contains(block[0], dpiCodes);
                Assert.Contains(block[204], dpiCodes);
                Assert.InRange(block[1], 128, 137);
                // Allowed values run 135, 138, 141 and on up to 255.
                Assert.True(block[2] >= 135 && (block[2] - 135) % 3 == 0);
                for (int i = 4; i < 8; i++) Assert.InRange(block[i], 1, 164);
                foreach (int zone in new[] { 17, 55, 93 })
                {
                    Assert.Contains(block[zone], new byte[] { 1, 5, 6, 10, 11, 12, 14 });
                    // Each nibble must be a brightness level: 0x3A gives 3 and 10.
                    Assert.Contains(block[zone + 1] >> 4, brightness.Select(b => (int)b));
                    Assert.Contains(block[zone + 1] & 15, brightness.Select(b => (int)b));
                }
                // CheckLeftButton needs a left click, 01 01, among the fourteen records from 131.
                Assert.Contains(Enumerable.Range(0, 14), n => block[131 + 5 * n] == 1 && block[132 + 5 * n] == 1);
                Assert.True(block[201] >= 16 && block[201] <= 64 && block[201] % 8 == 0);
                Assert.Contains(block[202], new byte[] { 1, 2, 3, 5, 10, 255 });
                Assert.Contains(block[203], new byte[] { 10, 15, 20, 25, 30 });
                Assert.True(block[208] <= 8 || block[208] == 255);
                // LoadProfileName keeps length / 2 characters of the 46 bytes from 210.
                string name = Encoding.Unicode.GetString(block, 210, 46).Remove(block[209] / 2);
                Assert.Equal("PROFILE" + (k + 1), name);
            }
        }
    }
}
