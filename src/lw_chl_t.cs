namespace HFT_Config_tool
{
    /// <summary>
    /// One LoRaWAN channel: frequency in Hz and its data-rate range.
    /// </summary>
    public struct lw_chl_t
    {
        public System.UInt32 freq;
        public int dr_min;
        public int dr_max;
    };
}
