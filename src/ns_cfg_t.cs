namespace HFT_Config_tool
{
    /// <summary>
    /// NS section: RF frequency in Hz.
    /// </summary>
    public struct ns_cfg_t
    {
        public int rf_freq;
    };
}
