/*
 * Holds two integers, freq and dr, set together by its constructor.
 */
namespace HFT_Config_tool
{
    public struct lw_rxwin2_t
    {
        public int freq;
        public int dr;

        public lw_rxwin2_t(int freq, int dr)
        {
            this.freq = freq;
            this.dr = dr;
        }
    };
}
