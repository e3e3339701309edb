namespace HFT_Config_tool
{
    /// <summary>
    /// LoRaWAN section: band, mod and adr index App.lw_band_tab, App.lw_mode_tab and App.lr_sw_tab;
    /// keys are hex text; chls_sw_tab is the 12-byte channel enable bitmap.
    /// </summary>
    public struct lw_cfg_t
    {
        public int band;
        public int rf_pwr;
        public int ag;
        public int mod;
        public int adr;
        public int tx_interval;
        public int retry;
        public int dr;
        public string devaddr;
        public string deveui;
        public string appeui;
        public string nwkskey;
        public string appskey;
        public string appkey;
        public lw_rxwin2_t rxwin2;
        public lw_chl_t[] chl;
        public byte[] chls_sw_tab;
    };
}
