/*
 * Tests pieces that need no device. It feeds AT's line framing and checks, App's channel-mask
 * layout and band table, and WaterTextBox validation directly with input, then compares the
 * results.
 */
using System.Text;
using Xunit;

namespace HFT_Config_tool
{
    public class ATTests
    {
        /// <summary>
        /// Pushes the bytes in one at a time, then collects every complete line until read_ack_line
        /// returns null.
        /// </summary>
        static string[] feed(AT at, string text)
        {
            foreach (byte b in Encoding.ASCII.GetBytes(text))
            {
                at.ack_receive_byte(b);
            }
            var lines = new System.Collections.Generic.List<string>();
            byte[] raw;
            while ((raw = at.read_ack_line()) != null)
            {
                lines.Add(Encoding.ASCII.GetString(raw));
            }
            return lines.ToArray();
        }

        [Fact]
        public void lines_run_from_plus_to_newline()
        {
            // Bytes before a '+' are dropped, and a line ends at '\n' with or without '\r'.
            Assert.Equal(new[] { "+AT: OK\r\n", "+B\n" }, feed(new AT(), "noise+AT: OK\r\nmore+B\n"));
        }

        [Fact]
        public void overlong_line_is_dropped_and_next_plus_starts_anew()
        {
            // The overlong line is dropped and gives no output. The next '+' starts a fresh line,
            // which is returned whole.
            Assert.Equal(new[] { "+OK\n" }, feed(new AT(), "+" + new string('x', 2100) + "\n+OK\n"));
        }

        [Fact]
        public void check_ack_line_refuses_bad_lines()
        {
            AT at = new AT();
            // Refused in turn: a '+' with no text, no leading '+', '\r' without '\n', and a
            // control byte inside. Only the complete "+AT: OK\r\n" comes back as a string.
            Assert.Null(at.check_ack_line(Encoding.ASCII.GetBytes("+\n")));
            Assert.Null(at.check_ack_line(Encoding.ASCII.GetBytes("AT\r\n")));
            Assert.Null(at.check_ack_line(Encoding.ASCII.GetBytes("+AT: OK\r")));
            Assert.Null(at.check_ack_line(Encoding.ASCII.GetBytes("+A\u0001T\n")));
            Assert.Equal("+AT: OK\r\n", at.check_ack_line(Encoding.ASCII.GetBytes("+AT: OK\r\n")));
        }

        [Fact]
        public void split_ack_line_cleans_and_splits()
        {
            // The case is raised, blanks and the line ending are removed, and the text is split at
            // ':' and ','.
            Assert.Equal(new[] { "+CFG", "HW", "868.1", "14" }, new AT().split_ack_line("+CFG:\t hw, 868.1, 14\r\n"));
        }
    }

    public class AppRulesTests
    {
        [Fact]
        public void channel_mask_bit_layout()
        {
            // 12 bytes give 96 bits. Channel n is bit n%8 of byte n/8, so channel 10 is byte 1,
            // bit 2, which is value 4.
            byte[] tab = new byte[12];
            App.enable_chl(tab, 10);
            Assert.Equal(4, tab[1]);
            Assert.True(App.is_chl_enable(tab, 10));
            Assert.False(App.is_chl_enable(tab, 9));
            tab[2] = 0xab;
            // Each byte becomes two upper-case hex digits, in array order.
            Assert.Equal("0004AB000000000000000000", App.ByteToHexStr(tab));
        }

        [Fact]
        public void channel_mask_ignores_tables_not_12_bytes()
        {
            // A table of any other length is left unchanged, and every channel in it reads as
            // disabled.
            byte[] tab = new byte[] { 0xff, 0xff };
            App.enable_chl(tab, 10);
            Assert.Equal(new byte[] { 0xff, 0xff }, tab);
            Assert.False(App.is_chl_enable(tab, 0));
        }

        [Fact]
        public void band_plans_match_read_config_slots()
        {
            Assert.Equal(14, App.lw_band_tab.Length);
            Assert.Equal("KR920", App.lw_band_tab[10].name);
            Assert.Equal("JP920", App.lw_band_tab[11].name);
            // US915 has 72 channels. chl[64] to chl[71] run from 903.0 MHz in 1.6 MHz steps (903.0
            // + 7 × 1.6 = 914.2). In chl_sw_tab, byte 0 turns on channels 0–7 and byte 8 turns on
            // channel 64 only.
            App.lw_band_t us915 = App.lw_band_tab[6];
            Assert.Equal("US915", us915.name);
            Assert.Equal(72, us915.chl.Length);
            Assert.Equal(903000000u, us915.chl[64].freq);
            Assert.Equal(914200000u, us915.chl[71].freq);
            Assert.Equal(0xff, us915.chl_sw_tab[0]);
            Assert.Equal(1, us915.chl_sw_tab[8]);
        }
    }

    public class WaterTextBoxTests
    {
        [Fact]
        public void integer_range_check()
        {
            using (WaterTextBox box = new WaterTextBox())
            {
                box.TextType = WaterTextBox.text_type_e.TEXTBOX_TYPE_NUMBER_INTEGER;
                // Text is valid when it falls in any range: 12 lies in 10–15, 7 lies between the
                // ranges, and "x" is not a number. With an empty range list no value is valid.
                box.IntegerRange = new[] { new WaterTextBox.Range<int>(0, 5), new WaterTextBox.Range<int>(10, 15) };
                box.Text = "12";
                Assert.True(box.TextValid);
                box.Text = "7";
                Assert.False(box.TextValid);
                box.Text = "x";
                Assert.False(box.TextValid);
                box.IntegerRange = new WaterTextBox.Range<int>[0];
                box.Text = "3";
                Assert.False(box.TextValid);
            }
        }

        [Fact]
        public void hex_needs_exactly_max_length_digits()
        {
            using (WaterTextBox box = new WaterTextBox())
            {
                box.TextType = WaterTextBox.text_type_e.TEXTBOX_TYPE_NUMBER_HEX;
                // Valid hex needs exactly MaxLength digits, and mixed case is accepted. Seven
                // digits, or a non-hex 'G', make it invalid.
                box.MaxLength = 8;
                box.Text = "26011f2A";
                Assert.True(box.TextValid);
                box.Text = "26011F2";
                Assert.False(box.TextValid);
                box.Text = "26011F2G";
                Assert.False(box.TextValid);
            }
        }
    }
}
