using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Cihaz_Takip
{
    /// <summary>
    /// Code 39 encoder for the barcode screen. EncodedData holds one character per element, 't' narrow and 'w'
    /// wide, bars and spaces alternating from a bar, with the start and stop '*' and a narrow gap between characters.
    /// </summary>
    public class Barcodes
    {
        public enum BarcodeEnum { Code39 }
        public enum YesNoEnum { Yes, No }

        /// <summary>
        /// Code 39 characters in the order of their check values 0 to 42.
        /// </summary>
        private const string Characters = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ-. $/+%";

        /// <summary>
        /// The nine elements of each character in Characters, 1 for wide and 0 for narrow.
        /// </summary>
        private static readonly string[] Patterns =
        {
            "000110100", "100100001", "001100001", "101100000", "000110001", "100110000", "001110000", "000100101",
            "100100100", "001100100", "100001001", "001001001", "101001000", "000011001", "100011000", "001011000",
            "000001101", "100001100", "001001100", "000011100", "100000011", "001000011", "101000010", "000010011",
            "100010010", "001010010", "000000111", "100000110", "001000110", "000010110", "110000001", "011000001",
            "111000000", "010010001", "110010000", "011010000", "010000101", "110000100", "011000100", "010101000",
            "010100010", "010001010", "000101010"
        };

        private const string StartStopPattern = "010010100";

        public BarcodeEnum BarcodeType { get; set; }
        public string Data { get; set; }
        public YesNoEnum CheckDigit { get; set; }
        public string EncodedData { get; private set; }
        public string HumanText { get; private set; }

        /// <summary>
        /// Lower-case letters are taken as capitals and characters Code 39 cannot hold are left out; with nothing
        /// left to encode, EncodedData and HumanText are empty.
        /// </summary>
        public void encode()
        {
            List<int> values = new List<int>();
            foreach (char c in (Data ?? "").ToUpperInvariant())
            {
                int value = Characters.IndexOf(c);
                if (value >= 0)
                    values.Add(value);
            }
            if (values.Count == 0)
            {
                EncodedData = "";
                HumanText = "";
                return;
            }
            if (CheckDigit == YesNoEnum.Yes)
                values.Add(values.Sum() % 43);

            StringBuilder text = new StringBuilder();
            StringBuilder encoded = new StringBuilder(Elements(StartStopPattern));
            foreach (int value in values)
            {
                text.Append(Characters[value]);
                encoded.Append('t').Append(Elements(Patterns[value]));
            }
            encoded.Append('t').Append(Elements(StartStopPattern));

            EncodedData = encoded.ToString();
            HumanText = "*" + text + "*";
        }

        private static string Elements(string pattern)
        {
            return pattern.Replace('0', 't').Replace('1', 'w');
        }
    }
}
