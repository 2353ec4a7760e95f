using Xunit;
using Keys = Macro.Macro;

namespace SPATHA.Tests
{
    public class MacroTests
    {
        [Fact]
        public void AnAssignedKeyIsNamedBackOnItsButton()
        {
            // The dialog stores the captured key's code; LoadKey names the stored usage.
            byte stored = Keys.GetKeyScanCode("A", Keys.S75, 0x41);
            Assert.Equal("A", Keys.GetKeyData(stored)[0]);
            // A .GMAC line gives the code in decimal: 115 is F4.
            Assert.Equal("F4", Keys.GetKeyData(Keys.GetKeyScanCode("F4", "Press", 115))[0]);
        }

        [Theory]
        [InlineData(0x3D, "F4")]
        [InlineData(0x07, "D")]
        [InlineData(0x51, "Down")]
        [InlineData(0x1B, "X")]
        [InlineData(0x06, "C")]
        [InlineData(0x19, "V")]
        [InlineData(0x1D, "Z")]
        public void TheShortcutRecordsNameTheirKeys(byte usage, string name)
        {
            Assert.Equal(name, Keys.GetKeyData(usage)[0]);
        }

        [Fact]
        public void TheModifiersAreBE0ToBE7InUsageOrder()
        {
            string[][] modifiers = { Keys.BE0, Keys.BE1, Keys.BE2, Keys.BE3, Keys.BE4, Keys.BE5, Keys.BE6, Keys.BE7 };
            int[] codes = { 0xA2, 0xA0, 0xA4, 0x5B, 0xA3, 0xA1, 0xA5, 0x5C };
            for (int i = 0; i < 8; i++)
            {
                Assert.Equal(0xE0 + i, Keys.GetKeyScanCode("", "Press", codes[i]));
                Assert.Equal(Keys.GetKeyData((byte)(0xE0 + i))[0], modifiers[i][0]);
            }
            Assert.Equal("Left Ctrl", Keys.BE0[0]);
            Assert.Equal("Right Win", Keys.BE7[0]);
        }

        [Fact]
        public void AKeyIsFoundByNameOrNotAtAll()
        {
            // A code outside the table falls back on the name; with neither, the byte is 0, which
            // LoadKey shows as the modifiers alone.
            Assert.Equal(0x58, Keys.GetKeyScanCode("Num Enter", "Release", -1));
            Assert.Equal(0, Keys.GetKeyScanCode("", "Press", 0));
            Assert.Equal(0, Keys.GetKeyScanCode("NoSuchKey", "Press", 0x07));
            Assert.Equal("", Keys.GetKeyData(0)[0]);
        }
    }
}
