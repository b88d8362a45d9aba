/*
 * Checks Barcodes.encode with the check character turned on: the exact elements and human text for
 * a known input, and the empty, null, lower-case and unencodable cases.
 */
using Cihaz_Takip;
using Xunit;

namespace Cihaz_Takip.Tests
{
    public class BarcodesTests
    {
        private static Barcodes Encode(string data)
        {
            Barcodes barkod = new Barcodes();
            barkod.BarcodeType = Barcodes.BarcodeEnum.Code39;
            barkod.Data = data;
            barkod.CheckDigit = Barcodes.YesNoEnum.Yes;
            barkod.encode();
            return barkod;
        }

        [Fact]
        public void EncodesTextWithModulo43CheckCharacterBetweenStartAndStop()
        {
            // Z = 35, 9 = 9: (35 + 9) mod 43 = 1, so the check character is '1'.
            Barcodes barkod = Encode("Z9");

            // Each is the Patterns entry with 0 as 't' and 1 as 'w', and the 't' joins stand for
            // encode's narrow gap between characters.
            string star = "twttwtwtt", z = "twwtwtttt", nine = "ttwwttwtt", one = "wttwttttw";
            Assert.Equal(string.Join("t", star, z, nine, one, star), barkod.EncodedData);
            Assert.Equal("*Z91*", barkod.HumanText);
        }

        [Fact]
        public void EmptyLowerCaseAndUnencodableTextDoNotThrow()
        {
            Assert.Equal("", Encode("").EncodedData);
            Assert.Equal("", Encode(null).HumanText);

            // The '#' is dropped and 'z' becomes 'Z', so the output matches Z9 with its check '1'.
            Barcodes lower = Encode("z9#");
            Assert.Equal(Encode("Z9").EncodedData, lower.EncodedData);
            Assert.Equal("*Z91*", lower.HumanText);
        }
    }
}
