namespace HFT_Config_tool
{
    /// <summary>
    /// SYS section: wake time, backlight, time zone; key_tone indexes App.lr_sw_tab.
    /// </summary>
    public struct sys_cfg_t
    {
        public int wk_time;
        public int bk_light;
        public int time_zone;
        public int key_tone;
    };
}
