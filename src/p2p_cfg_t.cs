namespace HFT_Config_tool
{
    /// <summary>
    /// P2P section: RF frequency in Hz, power, antenna gain, kit id; sf, bw and role index App's
    /// text tables.
    /// </summary>
    public struct p2p_cfg_t
    {
        public int rf_freq;
        public int rf_pwr;
        public int ag;
        public int kit_id;
        public int sf;
        public int bw;
        public int role;
    };
}
