namespace HFT_Config_tool
{
    /// <summary>
    /// HW section: RF frequency in Hz, power, and sf and bw as indexes into App.lr_sf_tab and
    /// App.lr_bw_tab.
    /// </summary>
    public struct hw_cfg_t
    {
        public int rf_freq;
        public int rf_pwr;
        public int sf;
        public int bw;
    };
}
