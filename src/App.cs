/*
 * Runs a device configuration session over a serial port on a background thread. app_task_start
 * starts _app_task, which calls dev_evt every 20 ms. dev_evt steps one of two machines: the
 * identify machine lists the ports and probes each one with AT+DEV, and the connected machine
 * sends heartbeats and runs read_config or write_config when a command arrives on dev_cmd_msg.
 * Both config routines exchange AT+CFG lines through wait_ack and fill or compare the static
 * *_read and *_write structs, and progress goes to the GUI as messages on dev_gui_msg. The band
 * table built in the static constructor supplies the band names and channel counts that both
 * routines look up by band number.
 */
using System;
using System.IO;
using System.Globalization;
using System.Linq;
using System.Text;
using System.IO.Ports;
using System.Threading;

namespace HFT_Config_tool
{
    public static class App
    {
        /// <summary>
        /// One entry of lw_band_tab: the band name as the device spells it in LW BASE lines, a
        /// frequency range in Hz, a default channel list, a 12-byte channel on/off bitmap and the
        /// rxwin2 defaults.
        /// </summary>
        public struct lw_band_t
        {
            public string name;
            public UInt32 freq_min;
            public UInt32 freq_max;
            /// <summary>
            /// Band-level value passed as the constructor's last argument; it is 2 for JP920 and
            /// AS923 and 0 for every other entry.
            /// </summary>
            public int dr;
            /// <summary>
            /// Default channel list. Its length is how many channel entries read_config requests
            /// for this band, and so the length write_config expects in lw_cfg_write.chl for that
            /// band.
            /// </summary>
            public lw_chl_t[] chl;
            /// <summary>
            /// Bitmap of enabled channels, with channel n at bit (n % 8) of byte n / 8, as
            /// enable_chl and is_chl_enable use it; 12 bytes give room for 96 channels.
            /// </summary>
            public byte[] chl_sw_tab;
            /// <summary>
            /// Default frequency in Hz and dr for the rxwin2 setting, e.g. 869525000 and 0 for
            /// EU868.
            /// </summary>
            public lw_rxwin2_t rxwin2;
            /// <summary>
            /// Argument order differs from field order: dr comes last, after rxwin2. The arrays are
            /// stored as passed, so each entry keeps the arrays set_band_paras_default built for
            /// it.
            /// </summary>
            public lw_band_t(string name, UInt32 freq_min, UInt32 freq_max, lw_chl_t[] chl, byte[] chl_sw_tab, lw_rxwin2_t rxwin2,int dr)
            {
                this.name = name;
                this.freq_min = freq_min;
                this.freq_max = freq_max;
                this.chl_sw_tab = chl_sw_tab;
                this.chl = chl;
                this.rxwin2 = rxwin2;
                this.dr = dr;
            }
        };
        /// <summary>
        /// Indexed by the band number kept in lw_cfg_read.band and lw_cfg_write.band. read_config
        /// turns a band name from the device into an index by searching this table in order, so
        /// moving entries changes what stored band values mean. All 14 slots are filled by
        /// set_band_paras_default, with KR920 at 10 and JP920 at 11.
        /// </summary>
        public static App.lw_band_t[] lw_band_tab = new lw_band_t[14];
        /// <summary>
        /// These tables turn stored indexes into the words sent in AT+CFG commands and back again.
        /// write_config indexes them directly, and read_config searches them and returns
        /// DEV_RESULT_ACK_FAIL when a reply word is missing; for example sf 2 goes out as SF9.
        /// </summary>
        public static readonly string[] lr_sf_tab = new string[] { "SF7", "SF8", "SF9", "SF10", "SF11", "SF12" };
        public static readonly string[] lr_bw_tab = new string[] { "BW125", "BW250", "BW500" };
        /// <summary>
        /// Index 0 is ON and 1 is OFF, so a stored key_tone or adr of 0 means ON.
        /// </summary>
        public static readonly string[] lr_sw_tab = new string[] { "ON", "OFF" };
        public static readonly string[] lw_mode_tab = new string[] { "ABP", "OTAA" };
        public static readonly string[] lr_role_tab = new string[] { "MASTER", "SLAVE" };
        /// <summary>
        /// DR0 to DR15 matches the 0 to 15 range that read_config accepts for rxwin2 and channel
        /// data rates.
        /// </summary>
        public static readonly string[] lw_dr_tab = new string[] { "DR0", "DR1", "DR2", "DR3", "DR4", "DR5", "DR6", "DR7", "DR8", "DR9", "DR10", "DR11", "DR12", "DR13", "DR14", "DR15" };

        // STA
        public enum dev_sta_e : int
        {
            /// <summary>
            /// Top-level state read by dev_evt: IDENTIFY hunts for the device across the serial
            /// ports, and CONNECTED talks to the device it found.
            /// </summary>
            DEV_STA_IDENTIFY = 0,
            DEV_STA_CONNECTED,
        }
        public enum dev_identify_sub_sta_e : int
        {
            /// <summary>
            /// Identify sub-states run SEARCH, then OPEN, then CONNECTING. CONNECTING falls back to
            /// OPEN to try the next port, and OPEN falls back to SEARCH when the port list runs
            /// out.
            /// </summary>
            DEV_IDENTIFY_SUB_STA_PORT_SEARCH = 0,
            DEV_IDENTIFY_SUB_STA_PORT_OPEN,
            DEV_IDENTIFY_SUB_STA_PORT_CONNECTING,
        }
        public enum dev_connected_sub_sta_e : int
        {
            /// <summary>
            /// HEARTBEAT is the idle state. CONFIG_READ and CONFIG_WRITE each run once and then
            /// return to HEARTBEAT, unless sending failed.
            /// </summary>
            DEV_CONNECTED_SUB_STA_HEARTBEAT = 0,
            DEV_CONNECTED_SUB_STA_CONFIG_READ,
            DEV_CONNECTED_SUB_STA_CONFIG_WRITE,
        }
        public enum dev_interaction_sta_e : int
        {
            DEV_INTERACTION_STA_SEND_CMD = 0,
            DEV_INTERACTION_STA_WAIT_ACK,
        }
        /// <summary>
        /// at has to be initialised before ser, because static field initialisers run in text order
        /// and creating ser binds at.ack_receive_byte as a delegate, which would fail on a null at.
        /// </summary>
        private static AT at = new AT();
        private static AppSerial ser = new AppSerial(at.ack_receive_byte);
        /// <summary>
        /// Port names captured in the SEARCH state; port_inx is the next entry that OPEN will try.
        /// </summary>
        private static string[] portlist = null;
        private static int port_inx = 0;
        private static App.dev_sta_e dev_sta = App.dev_sta_e.DEV_STA_IDENTIFY;
        private static App.dev_identify_sub_sta_e dev_identify_sta =  App.dev_identify_sub_sta_e.DEV_IDENTIFY_SUB_STA_PORT_SEARCH;
        private static App.dev_connected_sub_sta_e dev_connected_sta =  App.dev_connected_sub_sta_e.DEV_CONNECTED_SUB_STA_HEARTBEAT;
        /// <summary>
        /// Counts consecutive failed probes or heartbeats. Two in a row abandon the current port or
        /// connection, and each success resets it to 0.
        /// </summary>
        private static UInt32 app_retry = 0;

        /*************************config data**************************/
        public static hw_cfg_t hw_cfg_read;
        /// <summary>
        /// The *_read structs hold what the device last reported through read_config, and the
        /// *_write structs hold the values to apply. write_config sends a section only where the
        /// two copies differ, so the read copies must match the device before a write.
        /// </summary>
        public static ns_cfg_t ns_cfg_read ;
        public static lw_cfg_t lw_cfg_read ;
        public static p2p_cfg_t p2p_cfg_read;
        public static sys_cfg_t sys_cfg_read;

        public static hw_cfg_t hw_cfg_write;
        public static ns_cfg_t ns_cfg_write ;
        public static lw_cfg_t lw_cfg_write ;
        public static p2p_cfg_t p2p_cfg_write;
        public static sys_cfg_t sys_cfg_write;

        /// <summary>
        /// Builds the band table, then gives both lw config copies a zeroed 12-byte channel bitmap
        /// so that enable_chl and is_chl_enable accept them before any read.
        /// </summary>
        static App(){
            set_band_paras_default();
            lw_cfg_read.chls_sw_tab = new byte[12];
            lw_cfg_write.chls_sw_tab = new byte[12];
            clear_chls_sw_tab(lw_cfg_read.chls_sw_tab);
            clear_chls_sw_tab(lw_cfg_write.chls_sw_tab);
        }

        /// <summary>
        /// Fills lw_band_tab with one entry per band. Each block makes a channel array sized for
        /// the band, zeroes it, sets the leading channels from a base frequency plus a fixed step,
        /// and sets bits in the bitmap to enable channels. Channels past the loop keep frequency 0
        /// and data rates 0.
        /// </summary>
        private static void set_band_paras_default(){
            // eu433:
            {
                int loop = 0;
                lw_chl_t[] eu433_chl = new lw_chl_t[16];
                // rxwin2 default for this band: frequency in Hz, then dr.
                lw_rxwin2_t eu433_rxwin2 = new lw_rxwin2_t(434665000, 0);
                byte[] eu433_chl_sw_tab = new byte[12];

                clear_chls(eu433_chl);
                clear_chls_sw_tab(eu433_chl_sw_tab);

                for (loop = 0; loop < 3; loop++){
                    // Channel n gets 433175000 + n * 200000, so the three channels are 433175000,
                    // 433375000 and 433575000.
                    eu433_chl[loop].freq = (UInt32)(433175000 + loop * 200000);
                    eu433_chl[loop].dr_min = 0;
                    eu433_chl[loop].dr_max = 5;
                }
                // 7 sets bits 0, 1 and 2, which enables channels 0 to 2, the three set above.
                eu433_chl_sw_tab[0] = 7;
                lw_band_tab[0] = new App.lw_band_t("EU433", 433175000, 434665000, eu433_chl, eu433_chl_sw_tab, eu433_rxwin2, 0);
            }

            // cn470
            {
                int loop = 0;
                // 96 channels, the most of any band. This fills all 96 bits of the 12-byte bitmap
                // and makes read_config request 96 channel entries for this band.
                lw_chl_t[] cn470_chl = new lw_chl_t[96];
                lw_rxwin2_t cn470_rxwin2 = new lw_rxwin2_t(505300000, 0);
                byte[] cn470_chl_sw_tab = new byte[12];

                clear_chls(cn470_chl);
                clear_chls_sw_tab(cn470_chl_sw_tab);

                for (loop = 0; loop < 96; loop++){
                    // The last channel, n = 95, is 470300000 + 95 * 200000 = 489300000.
                    cn470_chl[loop].freq = (UInt32)(470300000 + loop * 200000);
                    cn470_chl[loop].dr_min = 0;
                    cn470_chl[loop].dr_max = 5;
                }
                // 0xff enables only channels 0 to 7; the other 88 channels have frequencies but
                // their bits stay clear.
                cn470_chl_sw_tab[0] = 0xff;
                lw_band_tab[1] = new App.lw_band_t("CN470", 470000000, 510000000, cn470_chl, cn470_chl_sw_tab, cn470_rxwin2, 0);
            }

            // cn470prequel
            {
                int loop = 0;
                lw_chl_t[] cn470prequel_chl = new lw_chl_t[16];
                lw_rxwin2_t cn470prequel_rxwin2 = new lw_rxwin2_t(471300000, 3);
                byte[] cn470prequel_chl_sw_tab = new byte[12];

                clear_chls(cn470prequel_chl);
                clear_chls_sw_tab(cn470prequel_chl_sw_tab);

                // Eight channels from 471500000 to 472900000 in 200000 steps, all enabled by the
                // 0xff below.
                for (loop = 0; loop < 8; loop++){
                    cn470prequel_chl[loop].freq = (UInt32)(471500000 + loop * 200000);
                    cn470prequel_chl[loop].dr_min = 0;
                    cn470prequel_chl[loop].dr_max = 5;
                }
                cn470prequel_chl_sw_tab[0] = 0xff;
                lw_band_tab[2] = new App.lw_band_t("CN470PREQUEL", 470000000, 510000000, cn470prequel_chl, cn470prequel_chl_sw_tab, cn470prequel_rxwin2, 0);
            }

            // cn779
            {
                int loop = 0;
                lw_chl_t[] cn779_chl = new lw_chl_t[16];
                lw_rxwin2_t cn779_rxwin2 = new lw_rxwin2_t(786000000, 0);
                byte[] cn779_chl_sw_tab = new byte[12];

                clear_chls(cn779_chl);
                clear_chls_sw_tab(cn779_chl_sw_tab);

                for (loop = 0; loop < 3; loop++){
                    cn779_chl[loop].freq = (UInt32)(779500000 + loop * 200000);
                    cn779_chl[loop].dr_min = 0;
                    cn779_chl[loop].dr_max = 5;
                }
                cn779_chl_sw_tab[0] = 7;
                lw_band_tab[3] = new App.lw_band_t("CN779", 779000000, 787000000, cn779_chl, cn779_chl_sw_tab, cn779_rxwin2, 0);
            }

            // in865
            {
                int loop = 0;
                lw_chl_t[] in865_chl = new lw_chl_t[16];
                lw_rxwin2_t in865_rxwin2 = new lw_rxwin2_t(869525000, 2);
                byte[] in865_chl_sw_tab = new byte[12];

                clear_chls(in865_chl);
                clear_chls_sw_tab(in865_chl_sw_tab);

                for (loop = 0; loop < 3; loop++){
                    in865_chl[loop].dr_min = 0;
                    in865_chl[loop].dr_max = 5;
                }
                // These three frequencies are set one by one because they do not follow a fixed
                // step.
                in865_chl[0].freq = 865062500;
                in865_chl[1].freq = 865402500;
                in865_chl[2].freq = 865985000;
                in865_chl_sw_tab[0] = 7;
                lw_band_tab[4] = new App.lw_band_t("IN865", 865000000, 867000000, in865_chl, in865_chl_sw_tab, in865_rxwin2, 0);
            }

            // eu868
            {
                int loop = 0;
                lw_chl_t[] eu868_chl = new lw_chl_t[16];
                lw_rxwin2_t eu868_rxwin2 = new lw_rxwin2_t(869525000, 0);
                byte[] eu868_chl_sw_tab = new byte[12];

                clear_chls(eu868_chl);
                clear_chls_sw_tab(eu868_chl_sw_tab);

                for (loop = 0; loop < 3; loop++){
                    eu868_chl[loop].freq = (UInt32)(868100000 + loop * 200000);
                    eu868_chl[loop].dr_min = 0;
                    eu868_chl[loop].dr_max = 5;
                }
                eu868_chl_sw_tab[0] = 7;
                lw_band_tab[5] = new App.lw_band_t("EU868", 863000000, 870000000, eu868_chl, eu868_chl_sw_tab, eu868_rxwin2, 0);
            }

            // us915:
            {
                int loop = 0;
                // 72 channels: 0 to 63 on a 200000 step with data rates 0 to 3, and 64 to 71 on a
                // 1600000 step fixed at data rate 4.
                lw_chl_t[] us915_chl = new lw_chl_t[72];
                lw_rxwin2_t us915_rxwin2 = new lw_rxwin2_t(923300000, 8);
                byte[] us915_chl_sw_tab = new byte[12];

                clear_chls(us915_chl);
                clear_chls_sw_tab(us915_chl_sw_tab);

                for (loop = 0; loop < 64; loop++){
                    us915_chl[loop].freq = (UInt32)(902300000 + loop * 200000);
                    us915_chl[loop].dr_min = 0;
                    us915_chl[loop].dr_max = 3;
                }
                for (loop = 64; loop < 72; loop++){
                    // Channel 64 is 903000000 and channel 71 is 903000000 + 7 * 1600000 =
                    // 914200000.
                    us915_chl[loop].freq = (UInt32)(903000000 + (loop - 64) * 1600000);
                    us915_chl[loop].dr_min = 4;
                    us915_chl[loop].dr_max = 4;
                }
                us915_chl_sw_tab[0] = 0xff;
                // Byte 8 covers channels 64 to 71, so 1 enables channel 64. With 0xff in byte 0,
                // the band starts with channels 0 to 7 and 64 enabled.
                us915_chl_sw_tab[8] = 1;
                lw_band_tab[6] = new App.lw_band_t("US915", 902000000, 928000000, us915_chl, us915_chl_sw_tab, us915_rxwin2, 0);
            }

            // us915hybrid:
            {
                int loop = 0;
                // Built with the same values as US915; only the name sent to the device differs.
                lw_chl_t[] us915hybrid_chl = new lw_chl_t[72];
                lw_rxwin2_t us915hybrid_rxwin2 = new lw_rxwin2_t(923300000, 8);
                byte[] us915hybrid_chl_sw_tab = new byte[12];

                clear_chls(us915hybrid_chl);
                clear_chls_sw_tab(us915hybrid_chl_sw_tab);

                for (loop = 0; loop < 64; loop++){
                    us915hybrid_chl[loop].freq = (UInt32)(902300000 + loop * 200000);
                    us915hybrid_chl[loop].dr_min = 0;
                    us915hybrid_chl[loop].dr_max = 3;
                }
                for (loop = 64; loop < 72; loop++){
                    us915hybrid_chl[loop].freq = (UInt32)(903000000 + (loop - 64) * 1600000);
                    us915hybrid_chl[loop].dr_min = 4;
                    us915hybrid_chl[loop].dr_max = 4;
                }
                us915hybrid_chl_sw_tab[0] = 0xff;
                us915hybrid_chl_sw_tab[8] = 1;
                lw_band_tab[7] = new App.lw_band_t("US915HYBRID", 902000000, 928000000, us915hybrid_chl, us915hybrid_chl_sw_tab, us915hybrid_rxwin2, 0);
            }

            // au915:
            {
                int loop = 0;
                lw_chl_t[] au915_chl = new lw_chl_t[72];
                lw_rxwin2_t au915_rxwin2 = new lw_rxwin2_t(923300000, 8);
                byte[] au915_chl_sw_tab = new byte[12];

                clear_chls(au915_chl);
                clear_chls_sw_tab(au915_chl_sw_tab);

                for (loop = 0; loop < 64; loop++){
                    // Same layout as US915, but starting at 915200000 with data rates 0 to 5, and
                    // channels 64 to 71 at 915900000 + k * 1600000 fixed at data rate 6.
                    au915_chl[loop].freq = (UInt32)(915200000 + loop * 200000);
                    au915_chl[loop].dr_min = 0;
                    au915_chl[loop].dr_max = 5;
                }
                for (loop = 64; loop < 72; loop++){
                    au915_chl[loop].freq = (UInt32)(915900000 + (loop - 64) * 1600000);
                    au915_chl[loop].dr_min = 6;
                    au915_chl[loop].dr_max = 6;
                }
                au915_chl_sw_tab[0] = 0xff;
                au915_chl_sw_tab[8] = 1;
                lw_band_tab[8] = new App.lw_band_t("AU915", 915000000, 928000000, au915_chl, au915_chl_sw_tab, au915_rxwin2, 0);
            }

            // au915old:
            {
                int   loop = 0;
                lw_chl_t[]   au915old_chl = new lw_chl_t[72];
                lw_rxwin2_t  au915old_rxwin2 = new lw_rxwin2_t(923300000, 8);
                byte[]       au915old_chl_sw_tab = new byte[12];

                clear_chls(au915old_chl);
                clear_chls_sw_tab(au915old_chl_sw_tab);

                // Same frequencies as AU915, but with the US915 data rate limits: 0 to 3 for
                // channels 0 to 63 and 4 for 64 to 71.
                for (loop = 0; loop < 64; loop++){
                    au915old_chl[loop].freq = (UInt32)(915200000 + loop * 200000);
                    au915old_chl[loop].dr_min = 0;
                    au915old_chl[loop].dr_max = 3;
                }
                for (loop = 64; loop < 72; loop++){
                    au915old_chl[loop].freq = (UInt32)(915900000 + (loop - 64) * 1600000);
                    au915old_chl[loop].dr_min = 4;
                    au915old_chl[loop].dr_max = 4;
                }
                au915old_chl_sw_tab[0] = 0xff;
                au915old_chl_sw_tab[8] = 1;
                lw_band_tab[9] = new App.lw_band_t("AU915OLD", 915000000, 928000000, au915old_chl, au915old_chl_sw_tab, au915old_rxwin2, 0);
            }

            // jp920:
            {
                lw_chl_t[] jp920_chl = new lw_chl_t[16];
                lw_rxwin2_t jp920_rxwin2 = new lw_rxwin2_t(923200000, 2);
                byte[]     jp920_chl_sw_tab = new byte[12];

                clear_chls(jp920_chl);
                clear_chls_sw_tab(jp920_chl_sw_tab);
                
                // Two channels, 923200000 and 923400000, with data rates 2 to 5; the 0x03 below
                // enables both.
                for(int i = 0; i < 2; i++){
                    jp920_chl[i].freq     = (UInt32)(923200000 + i* 200000);
                    jp920_chl[i].dr_min     = 2;
                    jp920_chl[i].dr_max     = 5;
                }
                jp920_chl_sw_tab[0] = 0x03;

                // Stored at index 11 while KR920 goes to 10, so by index the table runs KR920 then
                // JP920.
                lw_band_tab[11] = new App.lw_band_t("JP920", 920900000, 923300000, jp920_chl, jp920_chl_sw_tab, jp920_rxwin2, 2);
            }

            // kr920: 
            {
                int      loop = 0;
                lw_chl_t[] kr920_chl = new lw_chl_t[16];
                lw_rxwin2_t kr920_rxwin2 = new lw_rxwin2_t(923200000, 0);
                byte[]      kr920_chl_sw_tab = new byte[12];

                clear_chls(kr920_chl);
                clear_chls_sw_tab(kr920_chl_sw_tab);

                for (loop = 0; loop < 3; loop ++ ){
                    kr920_chl[loop].freq = (UInt32)(922100000 + loop * 200000);
                    kr920_chl[loop].dr_min = 0;
                    kr920_chl[loop].dr_max = 5;
                }
                kr920_chl_sw_tab[0] = 0x07;

                lw_band_tab[10] = new App.lw_band_t("KR920", 920900000, 923300000, kr920_chl, kr920_chl_sw_tab, kr920_rxwin2, 0);
            }

            // ste920: 
            {
                int      loop = 0;
                lw_chl_t[] ste920_chl = new lw_chl_t[16];
                lw_rxwin2_t ste920_rxwin2 = new lw_rxwin2_t(923200000, 0);
                byte[]      ste920_chl_sw_tab = new byte[12];
                
                clear_chls(ste920_chl);
                clear_chls_sw_tab(ste920_chl_sw_tab);
                
                // Eight channels from 922100000 to 923500000; the 0xFF below enables all of them.
                for (loop = 0; loop < 8; loop ++ ){
                    ste920_chl[loop].freq = (UInt32)(922100000 + loop * 200000);
                    ste920_chl[loop].dr_min = 0;
                    ste920_chl[loop].dr_max = 5;
                }
                ste920_chl_sw_tab[0] = 0xFF;

                lw_band_tab[12] = new App.lw_band_t("STE920", 920000000, 925000000, ste920_chl, ste920_chl_sw_tab, ste920_rxwin2, 0);
            }

            // as923: 
            {
                int      loop = 0;
                lw_chl_t[] as923_chl = new lw_chl_t[16];
                lw_rxwin2_t as923_rxwin2 = new lw_rxwin2_t(923200000, 2);
                byte[]      as923_chl_sw_tab = new byte[12];

                clear_chls(as923_chl);
                clear_chls_sw_tab(as923_chl_sw_tab);

                // Three channels from 923200000 to 923600000; the 0x07 below enables them.
                for (loop = 0; loop < 3; loop ++ ){
                    as923_chl[loop].freq = (UInt32)(923200000 + loop * 200000);
                    as923_chl[loop].dr_min = 0;
                    as923_chl[loop].dr_max = 5;
                }
                as923_chl_sw_tab[0] = 0x07;

                lw_band_tab[13] = new App.lw_band_t("AS923", 902000000, 928000000, as923_chl, as923_chl_sw_tab, as923_rxwin2, 2);
            }
        }

        /// <summary>
        /// Lets code outside the worker thread show the current state; only the state machine
        /// assigns the value.
        /// </summary>
        public static App.dev_sta_e DevStatus
        {
            get {return dev_sta;}
        }
        public static App.dev_connected_sub_sta_e DevConnectSubStatus
        {
            get {return dev_connected_sta;}
        }
        /// <summary>
        /// Called once at the start of _app_task. It leaves lw_cfg_write.chl null, so write_config
        /// stops with DEV_RESULT_UNKNOWN at its channel step until that array is assigned.
        /// </summary>
        private static void cfg_data_clear()
        {
            lw_cfg_write.chl = null;
        }
        /// <summary>
        /// Sets bit chl_inx % 8 of byte chl_inx / 8; for example, channel 65 sets bit 1 of byte 8.
        /// Tables that are null or not 12 bytes long are left untouched, and chl_inx must be 0 to
        /// 95 to stay inside the 96 bits.
        /// </summary>
        public static void enable_chl(byte[] tab, int chl_inx)
        {
            if(tab != null && tab.Length == 12)
            {
                tab[chl_inx / 8] |= (byte)(1 << (chl_inx % 8));
            }
        }
        /// <summary>
        /// Reads the same bit that enable_chl sets. Null or wrong-length tables report every
        /// channel as disabled.
        /// </summary>
        public static Boolean is_chl_enable(byte[] tab, int chl_inx)
        {
            if(tab != null && tab.Length == 12)
            {
                if((tab[chl_inx / 8] & (1 << (chl_inx % 8))) != 0)
                {
                    return true;
                }
                return false;
            }
            return false;
        }
        /// <summary>
        /// Zeroes the frequency and both data-rate limits of every entry in the given array; null
        /// is ignored.
        /// </summary>
        private static void clear_chls(lw_chl_t[] chl)
        {
            if(chl != null)
            {
                for (int loop = 0; loop < chl.Length; loop++)
                {                
                    chl[loop].freq = 0;
                    chl[loop].dr_min = 0;
                    chl[loop].dr_max = 0;
                }                 
            }
        }
        /// <summary>
        /// Zeroes every byte in place; null is ignored.
        /// </summary>
        public static void clear_chls_sw_tab(byte[] tab)
        {
            if(tab != null)
            {
                for(int loop = 0; loop < tab.Length; loop ++){
                    tab[loop] = 0;
                }
            }
        }

        // ms
        public static int get_elapsed(DateTime start_ts)
        {
            // Milliseconds since start_ts, built from the span's Seconds and Milliseconds parts:
            // 1.25 s gives 250 + 1 * 1000 = 1250. wait_ack and the heartbeat compare it with
            // limits of 500 to 1000 ms.
            TimeSpan ts = DateTime.Now - start_ts;
            return ts.Milliseconds + ts.Seconds * 1000;
        }
        /// <summary>
        /// Appends LogInf to the file at LogPath with the system default encoding, opening and
        /// closing the file on each call. Errors from Write or Close are swallowed. wait_ack calls
        /// it with log.txt for every reply line it accepts.
        /// </summary>
        public static void LogWritter(string LogPath, string LogInf )
        {
            StreamWriter sw = new StreamWriter(LogPath, true, System.Text.Encoding.Default);
            try
            {
                sw.Write(LogInf);
                sw.Close();
            }
            catch
            {
            }
        }


        /// <summary>
        /// Polls for reply lines every 2 ms until one matches or timeout ms pass. Each line that
        /// read_ack_line returns and check_ack_line accepts is logged and split into fields. A
        /// two-field +AT line containing ERROR, or a +CFG,BUSY line, ends the wait at once. Any
        /// other line counts only if it has exactly paras_num fields and its leading fields equal
        /// ack_key_words, e.g. six fields starting +CFG, HW; other lines are skipped and the wait
        /// goes on. ack stays null unless the result is DEV_RESULT_OK.
        /// </summary>
        private static App.dev_result_e wait_ack(UInt32 paras_num, string[] ack_key_words, out string[] ack, UInt32 timeout)
        {
            byte[] raw_ack = null;
            string str_ack = null;
            string[] ack_paras = null;
            UInt32 loop;
            DateTime start_ts = DateTime.Now;
            ack = null;

            for (;;)
            {
                raw_ack = at.read_ack_line();
                if (raw_ack != null)
                {
                    str_ack = at.check_ack_line(raw_ack);
                    if (str_ack != null)
                    {
                        string log_line = str_ack;
                        if (log_line.Contains("KEY"))
                        {
                            // Any line containing "KEY" is cut right after that word and the rest
                            // replaced by ",***" and the line end, so key values read back from the
                            // device never reach the log file.
                            log_line = log_line.Substring(0, log_line.IndexOf("KEY") + 3) + ",***\r\n";
                        }
                        LogWritter("log.txt", DateTime.Now.ToString() + " <- " + log_line);
                        ack_paras = at.split_ack_line(str_ack);
                        // Error and busy lines are checked before the field count, so they end the
                        // wait whatever paras_num is.
                        if (ack_paras.Length == 2)
                        {
                            if (ack_paras[0] == "+AT" && ack_paras[1].Contains("ERROR"))
                            {
                                return App.dev_result_e.DEV_RESULT_CMD_ERROR;
                            }
                            else if (ack_paras[0] == "+CFG" && ack_paras[1] == "BUSY")
                            {
                                return App.dev_result_e.DEV_RESULT_SYSTEM_BUSY;
                            }
                        }

                        if (ack_paras.Length == paras_num)
                        {
                            for (loop = 0; loop < ack_key_words.Length; loop++)
                            {
                                if (ack_paras[loop] != ack_key_words[loop])
                                {
                                    break;
                                }
                            }
                            // loop reaches ack_key_words.Length only when no leading field
                            // differed from its keyword.
                            if (loop == ack_key_words.Length)
                            {
                                ack = ack_paras;
                                return App.dev_result_e.DEV_RESULT_OK;
                            }
                        }
                    }
                }
                // The timeout is checked after each poll, so a matching line that arrives just
                // before the limit is still taken.
                if (App.get_elapsed(start_ts) > timeout)
                {
                    return App.dev_result_e.DEV_RESULT_ACK_TIMEOUT;
                }
                Thread.Sleep(2);
            }
        }
        /// <summary>
        /// Two upper-case hex digits per byte with no separators, so {0x07, 0xFF} gives 07FF; null
        /// gives an empty string. write_config uses it to send the 12-byte channel bitmap as 24
        /// digits.
        /// </summary>
        public static String ByteToHexStr(byte[] bytes)
        {
            string returnStr = "";
            if (bytes != null)
            {
                for (int i = 0; i < bytes.Length; i++)
                {
                    returnStr += bytes[i].ToString("X2");
                }
            }
            return returnStr;
        }
        /// <summary>
        /// Reverse of ByteToHexStr: spaces are removed, then each pair of hex digits becomes one
        /// byte, so 07FF gives {0x07, 0xFF}. An odd-length string gets a trailing space, which
        /// leaves the last pair unparsable, so Convert.ToByte throws; read_config catches that as
        /// DEV_RESULT_ACK_FAIL.
        /// </summary>
        private static byte[] strToHexByte(string hexString)
        {
            hexString = hexString.Replace(" ", "");
            if ((hexString.Length % 2) != 0)
                hexString += " ";
            byte[] returnBytes = new byte[hexString.Length / 2];
            for (int i = 0; i < returnBytes.Length; i++)
                returnBytes[i] = Convert.ToByte(hexString.Substring(i * 2, 2), 16);
            return returnBytes;
        }
        /// <summary>
        /// Applies the *_write values to the device in a fixed order: HW, NS, P2P, SYS, LW BASE,
        /// DEVADDR, DEVEUI, APPEUI, NWKSKEY, APPSKEY, APPKEY, RXWIN2, then channels. A section is
        /// sent only when it differs from the *_read copy, and each section command must be
        /// acknowledged within 500 ms with the expected field count. The first failure is returned
        /// and later sections are not sent. If anything was sent, a closing SYNC must be answered
        /// within 1000 ms. The *_read copies are not updated here.
        /// </summary>
        public static App.dev_result_e write_config()
        {
            App.dev_result_e res = App.dev_result_e.DEV_RESULT_OK;
            string str_cmd = null;
            string[] ack;
            string[] wait_ack_paras;
            bool diff;

            // Set by every section that sends a command; it decides whether the closing SYNC is
            // sent.
            bool need_sync = false;

			// 配置 HW
			{   
				diff = false;
                // The else-if chain stops at the first differing field, and any single change
                // resends the whole HW line.
                if (hw_cfg_read.rf_freq != hw_cfg_write.rf_freq) {diff = true;}
                else if (hw_cfg_read.rf_pwr != hw_cfg_write.rf_pwr) {diff = true;}
                else if (hw_cfg_read.sf != hw_cfg_write.sf) {diff = true;}
                else if (hw_cfg_read.bw != hw_cfg_write.bw) {diff = true;}
                else {diff = false;}
                if (diff) {
                    need_sync = true;
                    // Frequencies are stored in Hz and sent in MHz with invariant formatting, so
                    // the decimal separator is always a dot: 868100000 goes out as 868.1. sf and
                    // bw are indexes into lr_sf_tab and lr_bw_tab.
                    str_cmd = String.Format(CultureInfo.InvariantCulture, "AT+CFG=HW,{0},{1},{2},{3}\r\n",(((double)hw_cfg_write.rf_freq)/1000000.0), 
                                            hw_cfg_write.rf_pwr, lr_sf_tab[hw_cfg_write.sf], lr_bw_tab[hw_cfg_write.bw]);
                    if(!ser.write(str_cmd)){
                        return App.dev_result_e.DEV_RESULT_CMD_SEND_FAIL;
                    }
                    wait_ack_paras = new string[] { "+CFG", "HW" };
                    // The reply must have six fields starting +CFG, HW, the same shape that
                    // read_config parses.
                    res = App.wait_ack(6, wait_ack_paras, out ack, 500);
                    if (res != App.dev_result_e.DEV_RESULT_OK) {
                        return res;
                    }
                }
			}

			// 配置 NS
			{   
				diff = false;
                if (ns_cfg_read.rf_freq != ns_cfg_write.rf_freq) {diff = true;}
                else {diff = false;}
                if (diff) {
                    need_sync = true;
                    str_cmd = String.Format(CultureInfo.InvariantCulture, "AT+CFG=NS,{0}\r\n",(((double)ns_cfg_write.rf_freq)/1000000.0));
                    if(!ser.write(str_cmd)){
                        return App.dev_result_e.DEV_RESULT_CMD_SEND_FAIL;
                    }
                    wait_ack_paras = new string[] { "+CFG", "NS" };
                    // An NS reply has three fields: +CFG, NS and the frequency.
                    res = App.wait_ack(3, wait_ack_paras, out ack, 500);
                    if (res != App.dev_result_e.DEV_RESULT_OK) {
                        return res;
                    }
                }
			}

			// 配置 P2P
			{
				diff = false;
                if (p2p_cfg_read.rf_freq != p2p_cfg_write.rf_freq) {diff = true;}
                else if (p2p_cfg_read.rf_pwr != p2p_cfg_write.rf_pwr) {diff = true;}
                else if (p2p_cfg_read.ag != p2p_cfg_write.ag) {diff = true;}
                else if (p2p_cfg_read.kit_id != p2p_cfg_write.kit_id) {diff = true;}
                else if (p2p_cfg_read.sf != p2p_cfg_write.sf) {diff = true;}
                else if (p2p_cfg_read.bw != p2p_cfg_write.bw) {diff = true;}
                else if (p2p_cfg_read.role != p2p_cfg_write.role) {diff = true;}
                else {diff = false;}
                if (diff) {
                    need_sync = true;
                    // ag and kit_id go out as plain numbers, while sf, bw and role go out as table
                    // words; for example, role 1 is sent as SLAVE.
                    str_cmd = String.Format(CultureInfo.InvariantCulture, "AT+CFG=P2P,{0},{1},{2},{3},{4},{5},{6}\r\n",(((double)p2p_cfg_write.rf_freq)/1000000.0),
                        p2p_cfg_write.rf_pwr, p2p_cfg_write.ag, p2p_cfg_write.kit_id, 
                        lr_sf_tab[p2p_cfg_write.sf], lr_bw_tab[p2p_cfg_write.bw], 
                        lr_role_tab[p2p_cfg_write.role]);
                    if(!ser.write(str_cmd)){
                        return App.dev_result_e.DEV_RESULT_CMD_SEND_FAIL;
                    }
                    wait_ack_paras = new string[] { "+CFG", "P2P" };
                    res = App.wait_ack(9, wait_ack_paras, out ack, 500);
                    if (res != App.dev_result_e.DEV_RESULT_OK) {
                        return res;
                    }
                }
			}

			// 配置 SYS
			{
				diff = false;
                if (sys_cfg_read.wk_time != sys_cfg_write.wk_time) {diff = true;}
                else if (sys_cfg_read.bk_light != sys_cfg_write.bk_light) {diff = true;}
                else if (sys_cfg_read.time_zone != sys_cfg_write.time_zone) {diff = true;}
                else if (sys_cfg_read.key_tone != sys_cfg_write.key_tone) {diff = true;}
                else {diff = false;}
                if (diff) {
                    need_sync = true;
                    // Unlike the frequency commands, this format passes no culture. wk_time,
                    // bk_light and time_zone are written as stored, and key_tone as ON or OFF.
                    str_cmd = String.Format("AT+CFG=SYS,{0},{1},{2},{3}\r\n", 
                                    sys_cfg_write.wk_time, 
                                    sys_cfg_write.bk_light, 
                                    sys_cfg_write.time_zone, 
                                    lr_sw_tab[sys_cfg_write.key_tone]);
                    if (!ser.write(str_cmd)) {
                        return App.dev_result_e.DEV_RESULT_CMD_SEND_FAIL;
                    }
                    wait_ack_paras = new string[] { "+CFG", "SYS" };
                    res = App.wait_ack(6, wait_ack_paras, out ack, 500);
                    if (res != App.dev_result_e.DEV_RESULT_OK) {
                        return res;
                    }
                }
            }

            // base param
            {
                diff = false;
                // band is compared here and again in the RXWIN2 and channel steps, so a band
                // change resends all three.
                if (lw_cfg_read.band != lw_cfg_write.band) { diff = true; }
                else if (lw_cfg_read.rf_pwr != lw_cfg_write.rf_pwr) { diff = true; }
                else if (lw_cfg_read.ag != lw_cfg_write.ag) { diff = true; }
                else if (lw_cfg_read.mod != lw_cfg_write.mod) { diff = true; }
                else if (lw_cfg_read.adr != lw_cfg_write.adr) { diff = true; }
                else if (lw_cfg_read.tx_interval != lw_cfg_write.tx_interval) { diff = true; }
                else if (lw_cfg_read.retry != lw_cfg_write.retry) { diff = true; }
                else if (lw_cfg_read.dr != lw_cfg_write.dr) { diff = true; }
                else {
                    diff = false;
                }
                if (diff) {
                    need_sync = true;
                    // The band goes out by its table name, e.g. band 5 as EU868, and mod and adr
                    // become ABP/OTAA and ON/OFF. dr is sent as stored, while read_config keeps
                    // only its low four bits.
                    str_cmd = String.Format("AT+CFG=LW,BASE,{0},{1},{2},{3},{4},{5},{6},{7}\r\n",
                        lw_band_tab[lw_cfg_write.band].name,
                        lw_cfg_write.rf_pwr,
                        lw_cfg_write.ag,
                        lw_mode_tab[lw_cfg_write.mod],
                        lr_sw_tab[lw_cfg_write.adr],
                        lw_cfg_write.tx_interval,
                        lw_cfg_write.retry,
                        lw_cfg_write.dr);
                    if (!ser.write(str_cmd)) {
                        return App.dev_result_e.DEV_RESULT_CMD_SEND_FAIL;
                    }
                    wait_ack_paras = new string[] { "+CFG", "LW", "BASE" };
                    res = App.wait_ack(11, wait_ack_paras, out ack, 500);
                    if (res != App.dev_result_e.DEV_RESULT_OK) {
                        return res;
                    }
                }
            }

            // devaddr
            {
                diff = false;
                // devaddr, deveui, appeui and the three keys are sent exactly as stored, with no
                // format check. Each reply must have four fields: +CFG, LW, the item name and its
                // value.
                if (lw_cfg_read.devaddr != lw_cfg_write.devaddr) {diff = true;}
                else {diff = false; }
                if (diff) {
                    need_sync = true;
                    str_cmd = String.Format("AT+CFG=LW,DEVADDR,{0}\r\n", lw_cfg_write.devaddr);
                    if (!ser.write(str_cmd)) {
                        return App.dev_result_e.DEV_RESULT_CMD_SEND_FAIL;
                    }
                    wait_ack_paras = new string[] { "+CFG", "LW", "DEVADDR" };
                    res = App.wait_ack(4, wait_ack_paras, out ack, 500);
                    if (res != App.dev_result_e.DEV_RESULT_OK) {
                        return res;
                    }
                }
            }
            
            //deveui
            {
                diff = false;
                if (lw_cfg_read.deveui != lw_cfg_write.deveui) {diff = true;}
                else {diff = false; }
                if (diff) {
                    need_sync = true;
                    str_cmd = String.Format("AT+CFG=LW,DEVEUI,{0}\r\n", lw_cfg_write.deveui);
                    if (!ser.write(str_cmd)) {
                        return App.dev_result_e.DEV_RESULT_CMD_SEND_FAIL;
                    }
                    wait_ack_paras = new string[] { "+CFG", "LW", "DEVEUI" };
                    res = App.wait_ack(4, wait_ack_paras, out ack, 500);
                    if (res != App.dev_result_e.DEV_RESULT_OK) {
                        return res;
                    }
                }
            }

            // appeui
            {
                diff = false;
                if (lw_cfg_read.appeui != lw_cfg_write.appeui) {diff = true;}
                else {diff = false; }
                if (diff) {
                    need_sync = true;
                    str_cmd = String.Format("AT+CFG=LW,APPEUI,{0}\r\n", lw_cfg_write.appeui);
                    if (!ser.write(str_cmd)) {
                        return App.dev_result_e.DEV_RESULT_CMD_SEND_FAIL;
                    }
                    wait_ack_paras = new string[] { "+CFG", "LW", "APPEUI" };
                    res = App.wait_ack(4, wait_ack_paras, out ack, 500);
                    if (res != App.dev_result_e.DEV_RESULT_OK) {
                        return res;
                    }
                }
            }

            // nwkskey
            {
                diff = false;
                if (lw_cfg_read.nwkskey != lw_cfg_write.nwkskey) {diff = true;}
                else {diff = false; }
                if (diff) {
                    need_sync = true;
                    // The reply line contains KEY, so wait_ack writes it to log.txt with the value
                    // masked.
                    str_cmd = String.Format("AT+CFG=LW,NWKSKEY,{0}\r\n", lw_cfg_write.nwkskey);
                    if (!ser.write(str_cmd)) {
                        return App.dev_result_e.DEV_RESULT_CMD_SEND_FAIL;
                    }
                    wait_ack_paras = new string[] { "+CFG", "LW", "NWKSKEY" };
                    res = App.wait_ack(4, wait_ack_paras, out ack, 500);
                    if (res != App.dev_result_e.DEV_RESULT_OK) {
                        return res;
                    }
                }
            }

            // appskey
            {
                diff = false;
                if (lw_cfg_read.appskey != lw_cfg_write.appskey) {diff = true;}
                else {diff = false; }
                if (diff) {
                    need_sync = true;
                    str_cmd = String.Format("AT+CFG=LW,APPSKEY,{0}\r\n", lw_cfg_write.appskey);
                    if (!ser.write(str_cmd)) {
                        return App.dev_result_e.DEV_RESULT_CMD_SEND_FAIL;
                    }
                    wait_ack_paras = new string[] { "+CFG", "LW", "APPSKEY" };
                    res = App.wait_ack(4, wait_ack_paras, out ack, 500);
                    if (res != App.dev_result_e.DEV_RESULT_OK) {
                        return res;
                    }
                }
            }

            // appkey
            {
                diff = false;
                if (lw_cfg_read.appkey != lw_cfg_write.appkey) {diff = true;}
                else {diff = false; }
                if (diff) {
                    need_sync = true;
                    str_cmd = String.Format("AT+CFG=LW,APPKEY,{0}\r\n", lw_cfg_write.appkey);
                    if (!ser.write(str_cmd)) {
                        return App.dev_result_e.DEV_RESULT_CMD_SEND_FAIL;
                    }
                    wait_ack_paras = new string[] { "+CFG", "LW", "APPKEY" };
                    res = App.wait_ack(4, wait_ack_paras, out ack, 500);
                    if (res != App.dev_result_e.DEV_RESULT_OK) {
                        return res;
                    }
                }
            }
            
            // rxwin2
            {
                diff = false;
                // Resent on a band change even when the frequency and dr are unchanged. The reply
                // must have five fields: +CFG, LW, RXWIN2, frequency and dr.
                if (lw_cfg_read.band != lw_cfg_write.band) {diff = true;}
                else if (lw_cfg_read.rxwin2.freq != lw_cfg_write.rxwin2.freq) {diff = true;}
                else if (lw_cfg_read.rxwin2.dr != lw_cfg_write.rxwin2.dr) {diff = true;}
                else {diff = false;}
                if (diff) {
                    need_sync = true;
                    str_cmd = String.Format(CultureInfo.InvariantCulture, "AT+CFG=LW,RXWIN2,{0},{1}\r\n",
                                                (((double)lw_cfg_write.rxwin2.freq)/1000000.0),
                                                lw_cfg_write.rxwin2.dr);
                    if(!ser.write(str_cmd)){
                        return App.dev_result_e.DEV_RESULT_CMD_SEND_FAIL;
                    }
                    wait_ack_paras = new string[] { "+CFG", "LW", "RXWIN2" };
                    res = App.wait_ack(5, wait_ack_paras, out ack, 500);
                    if (res != App.dev_result_e.DEV_RESULT_OK) {
                        return res;
                    }
                }
            }
            
            // chls param
            {
                int loop = 0;
                diff = false;

                // Both channel arrays must exist. lw_cfg_read.chl is built by read_config and
                // lw_cfg_write.chl is cleared by cfg_data_clear, so without both, this step ends
                // the write with DEV_RESULT_UNKNOWN before the SYNC step.
                if(lw_cfg_read.chl == null || lw_cfg_write.chl == null)
                {
                    return App.dev_result_e.DEV_RESULT_UNKNOWN;
                }
                // On a band change the two arrays may differ in length, so no element comparison
                // is made and the whole write array is sent.
                if (lw_cfg_read.band != lw_cfg_write.band) {
                    diff = true;
                }else {

                    // For the same band, both arrays must have the same length, because they are
                    // compared index by index below.
                    if (lw_cfg_read.chl.Length != lw_cfg_write.chl.Length) {
                        return App.dev_result_e.DEV_RESULT_UNKNOWN;
                    }

                    if(lw_cfg_write.chls_sw_tab == null || lw_cfg_read.chls_sw_tab == null)
                    {
                        return App.dev_result_e.DEV_RESULT_UNKNOWN;
                    }
                    if(lw_cfg_write.chls_sw_tab.Length != 12 || lw_cfg_read.chls_sw_tab.Length != 12)
                    {
                        return App.dev_result_e.DEV_RESULT_UNKNOWN;
                    }
                    // The bitmap is checked first; a single differing byte is enough to resend the
                    // channels and the bitmap together.
                    for (loop = 0; loop < lw_cfg_write.chls_sw_tab.Length; loop++)
                    {
                        if(lw_cfg_read.chls_sw_tab[loop] != lw_cfg_write.chls_sw_tab[loop])
                        {
                            diff = true;
                            break;
                        }
                    }

                    if(diff == false)
                    {
                        for (loop = 0; loop < lw_cfg_write.chl.Length; loop++)
                        {
                            if (lw_cfg_read.chl[loop].freq != lw_cfg_write.chl[loop].freq) {
                                diff = true;
                                break;
                            }
                            if(lw_cfg_read.chl[loop].dr_min != lw_cfg_write.chl[loop].dr_min) {
                                diff = true;
                                break;
                            }
                            if(lw_cfg_read.chl[loop].dr_max != lw_cfg_write.chl[loop].dr_max) {
                                diff = true;
                                break;
                            }
                        }
                        
                    }
                    
                }

                if (diff) {
                    need_sync = true;
                    // The device's channel list is cleared first, then the entries are sent one by
                    // one, and the bitmap goes last.
                    str_cmd = "AT+CFG=LW,CH,CLEAR\r\n";
                    if (!ser.write(str_cmd)) {
                        return App.dev_result_e.DEV_RESULT_CMD_SEND_FAIL;
                    }
                    wait_ack_paras = new string[] { "+CFG", "LW", "CH" };
                    res = App.wait_ack(4, wait_ack_paras, out ack, 500);
                    if (res != App.dev_result_e.DEV_RESULT_OK) {
                        return res;
                    }
                    for (loop = 0; loop < lw_cfg_write.chl.Length; loop ++)
                    {
                        // Each entry goes out as index, MHz frequency, dr_min and dr_max, e.g.
                        // AT+CFG=LW,CH,2,868.5,0,5 for EU868. Every entry of the array is sent,
                        // including zero-frequency ones.
                        str_cmd = String.Format(CultureInfo.InvariantCulture, "AT+CFG=LW,CH,{0},{1},{2},{3}\r\n", loop, (((double)lw_cfg_write.chl[loop].freq)/1000000.0), lw_cfg_write.chl[loop].dr_min, lw_cfg_write.chl[loop].dr_max);
                        if (!ser.write(str_cmd)) {
                            return App.dev_result_e.DEV_RESULT_CMD_SEND_FAIL;
                        }
                        // The index is one of the expected keys, so only the reply for this
                        // channel is accepted; other lines are skipped until the 500 ms run out.
                        wait_ack_paras = new string[] { "+CFG", "LW", "CH", loop.ToString() };
                        res = App.wait_ack(7, wait_ack_paras, out ack, 500);
                        if (res != App.dev_result_e.DEV_RESULT_OK) {
                            return res;
                        }
                    }
                    // The 12-byte bitmap goes out as 24 hex digits; the EU868 defaults give
                    // 070000000000000000000000.
                    str_cmd = "AT+CFG=LW,CH,NUM," + App.ByteToHexStr(lw_cfg_write.chls_sw_tab) + "\r\n";
                    if (!ser.write(str_cmd)) {
                        return App.dev_result_e.DEV_RESULT_CMD_SEND_FAIL;
                    }
                    wait_ack_paras = new string[] { "+CFG", "LW", "CH","NUM" };
                    res = App.wait_ack(5, wait_ack_paras, out ack, 500);
                    if (res != App.dev_result_e.DEV_RESULT_OK) {
                        return res;
                    }
                }
            }

            // SYNC is sent only after all changed sections were acknowledged, and it gets 1000 ms
            // instead of 500.
            if(need_sync)
            {
                str_cmd = "AT+CFG=SYNC\r\n";
                if(!ser.write(str_cmd)) {
                    return App.dev_result_e.DEV_RESULT_CMD_SEND_FAIL;
                }
                wait_ack_paras = new string[] { "+CFG", "SYNC", "OK" };
                res = App.wait_ack(3, wait_ack_paras, out ack, 1000);
                if (res != App.dev_result_e.DEV_RESULT_OK) {
                    return res;
                }
            }
            
            return App.dev_result_e.DEV_RESULT_OK;
        }
        /// <summary>
        /// Fills the *_read structs from the device by sending each query and parsing its reply, in
        /// the same section order that write_config uses. Numeric fields go through Int32.Parse or
        /// invariant double parsing, and words are mapped back to table indexes. A parse exception
        /// or an unknown word returns DEV_RESULT_ACK_FAIL. The first failing step returns at once,
        /// so earlier sections are already updated while later ones keep their old values. The
        /// number of channels requested comes from the band just read.
        /// </summary>
        public static App.dev_result_e read_config()
        {
            App.dev_result_e res = App.dev_result_e.DEV_RESULT_OK;
            string str_cmd = null;
            string[] ack;
            string[] ack_key;

            int loop;

			// 读取 hw 配置参数
			{
                // 发送 AT 命令
				str_cmd = "AT+CFG=HW\r\n";
                ack_key = new string[] { "+CFG", "HW" };

				if (!ser.write(str_cmd)) {
					return App.dev_result_e.DEV_RESULT_CMD_SEND_FAIL;
				}

				// 等待 ack
				res = App.wait_ack(6, ack_key, out ack, 500);
				if (res == App.dev_result_e.DEV_RESULT_OK) {
					try {
						// The reply frequency is in MHz; multiplying by 1000000 and casting gives
						// Hz, dropping any fraction, so 868.1 becomes 868100000.
						hw_cfg_read.rf_freq = (Int32)(double.Parse(ack[2], CultureInfo.InvariantCulture) * 1000000.0);
                        hw_cfg_read.rf_pwr = Int32.Parse(ack[3]);
                        // -1 marks not found until the search below succeeds, so a value left from
                        // an earlier read cannot pass the check.
                        hw_cfg_read.sf = -1;
                        for (loop = 0; loop < lr_sf_tab.Length; loop++)
                        {
                            if (ack[4] == lr_sf_tab[loop])
                            {
                                hw_cfg_read.sf = loop;
                                break;
                            }
                        }
                        if (hw_cfg_read.sf < 0)
                        {
                            return App.dev_result_e.DEV_RESULT_ACK_FAIL;
                        }

                        hw_cfg_read.bw = -1;
                        for (loop = 0; loop < lr_bw_tab.Length; loop++)
                        {
                            if (ack[5] == lr_bw_tab[loop])
                            {
                                hw_cfg_read.bw = loop;
                                break;
                            }
                        }
                        if (hw_cfg_read.bw < 0)
                        {
                            return App.dev_result_e.DEV_RESULT_ACK_FAIL;
                        }
					}
					catch {
                        return App.dev_result_e.DEV_RESULT_ACK_FAIL;
					}
				}
				else {
					return res;
				}
			}
            // 读取 NS 配置参数
            {
                // 发送 AT 命令
                str_cmd = "AT+CFG=NS\r\n";
                ack_key = new string[] { "+CFG", "NS" };

                if (!ser.write(str_cmd)) {
                    return App.dev_result_e.DEV_RESULT_CMD_SEND_FAIL;
                }

                // 等待 ack
                res = App.wait_ack(3, ack_key, out ack, 500);
                if (res == App.dev_result_e.DEV_RESULT_OK) {
                    try {
                        ns_cfg_read.rf_freq = (Int32)(double.Parse(ack[2], CultureInfo.InvariantCulture) * 1000000.0);
                    }
                    catch {
                        return App.dev_result_e.DEV_RESULT_ACK_FAIL;
                    }
                }
                else {
                    return res;
                }
            }
			// 读取 P2P 配置参数
			{
				// 发送 AT 命令
				str_cmd = "AT+CFG=P2P\r\n";
				ack_key = new string[] { "+CFG", "P2P" };
				if (!ser.write(str_cmd)) {
					return App.dev_result_e.DEV_RESULT_CMD_SEND_FAIL;
				}

                // 等待 ack
                res = App.wait_ack(9, ack_key, out ack, 500);
                if (res == App.dev_result_e.DEV_RESULT_OK) {
					try {
                        // Fields 2 to 8 come in the order write_config sends them: frequency,
                        // power, ag, kit_id, SF, BW and role.
                        p2p_cfg_read.rf_freq = (Int32)(double.Parse(ack[2], CultureInfo.InvariantCulture) * 1000000.0);
                        p2p_cfg_read.rf_pwr = Int32.Parse(ack[3]);
                        p2p_cfg_read.ag = Int32.Parse(ack[4]);
                        p2p_cfg_read.kit_id = Int32.Parse(ack[5]);
                        p2p_cfg_read.sf = -1;
                        for (loop = 0; loop < lr_sf_tab.Length; loop ++){
                            if(ack[6] == lr_sf_tab[loop]){
                                p2p_cfg_read.sf = loop;
                                break;
                            }
                        }
                        if(p2p_cfg_read.sf < 0){
                            return App.dev_result_e.DEV_RESULT_ACK_FAIL;
                        }
                        
                        p2p_cfg_read.bw = -1;
                        for(loop = 0; loop < lr_bw_tab.Length; loop++){
                            if(ack[7] == lr_bw_tab[loop]){
                                p2p_cfg_read.bw = loop;
                                break;
                            }
                        }
                        if(p2p_cfg_read.bw < 0){
                            return App.dev_result_e.DEV_RESULT_ACK_FAIL;
                        }

                        p2p_cfg_read.role = -1;
                        for (loop = 0; loop < lr_role_tab.Length; loop ++){
                            if(ack[8] == lr_role_tab[loop]){
                                p2p_cfg_read.role = loop;
                                break;
                            }
                        }
                        if(p2p_cfg_read.role < 0){
                            return App.dev_result_e.DEV_RESULT_ACK_FAIL;
                        }
                    }
					catch {
                        return App.dev_result_e.DEV_RESULT_ACK_FAIL;
                    }
				}
                else {
					return res;
				}
			}

            // 读取 sys 配置参数
            {
                // 发送 AT 命令
                str_cmd = "AT+CFG=SYS\r\n";
                ack_key = new string[] { "+CFG", "SYS" };

                if (!ser.write(str_cmd)) {
                    return App.dev_result_e.DEV_RESULT_CMD_SEND_FAIL;
                }

                // 等待 ack
                res = App.wait_ack(6, ack_key, out ack, 500);
                if (res == App.dev_result_e.DEV_RESULT_OK) {
                    try {
                        // SYS fields 2 to 4 are plain integers, and field 5 is ON or OFF from
                        // lr_sw_tab.
                        sys_cfg_read.wk_time = Int32.Parse(ack[2]);
                        sys_cfg_read.bk_light = Int32.Parse(ack[3]);
                        sys_cfg_read.time_zone = Int32.Parse(ack[4]);
                        sys_cfg_read.key_tone = -1;
                        for (loop = 0; loop < lr_sw_tab.Length; loop ++){
                            if(ack[5] == lr_sw_tab[loop]){
                                sys_cfg_read.key_tone = loop;
                                break;
                            }
                        }
                        if(sys_cfg_read.key_tone < 0){
                            return App.dev_result_e.DEV_RESULT_ACK_FAIL;
                        }
                    }
                    catch {
                        return App.dev_result_e.DEV_RESULT_ACK_FAIL;
                    }
                }
                else {
                    return res;
                }
            }
            // 读取 base 配置参数
            {
                // 发送 AT 命令
                str_cmd = "AT+CFG=LW,BASE\r\n";
                // The base reply has 11 fields: +CFG, LW, BASE, then the eight values in
                // write_config's order.
                ack_key = new string[] { "+CFG", "LW", "BASE" };

                if (!ser.write(str_cmd)) {
                    return App.dev_result_e.DEV_RESULT_CMD_SEND_FAIL;
                }

                // 等待 ack
                res = App.wait_ack(11, ack_key, out ack, 500);
                if (res == App.dev_result_e.DEV_RESULT_OK) {
                    try {
                        lw_cfg_read.band = -1;
                        for(loop = 0; loop < lw_band_tab.Length; loop++){
                            // The band is matched by name in field 3, and its index in lw_band_tab
                            // becomes lw_cfg_read.band. An unknown name returns
                            // DEV_RESULT_ACK_FAIL before any other base field is updated.
                            if(ack[3] == lw_band_tab[loop].name){
                                lw_cfg_read.band = loop;
                                break;
                            }
                        }
                        if(lw_cfg_read.band < 0){
                            return App.dev_result_e.DEV_RESULT_ACK_FAIL;
                        }
                        lw_cfg_read.rf_pwr = Int32.Parse(ack[4]);
                        lw_cfg_read.ag = Int32.Parse(ack[5]);

                        lw_cfg_read.mod = -1;
                        for(loop = 0; loop < lw_mode_tab.Length; loop ++){
                            if(ack[6] == lw_mode_tab[loop]){
                                lw_cfg_read.mod = loop;
                                break;
                            }
                        }
                        if(lw_cfg_read.mod < 0){
                            return App.dev_result_e.DEV_RESULT_ACK_FAIL;
                        }
                        lw_cfg_read.adr = -1;
                        for(loop = 0; loop < lr_sw_tab.Length; loop ++){
                            if(ack[7] == lr_sw_tab[loop]){
                                lw_cfg_read.adr = loop;
                            }
                        }
                        if(lw_cfg_read.adr < 0){
                            return App.dev_result_e.DEV_RESULT_ACK_FAIL;
                        }
                        lw_cfg_read.tx_interval = Int32.Parse(ack[8]);
                        lw_cfg_read.retry = Int32.Parse(ack[9]);
                        // Only the low four bits are kept, so the result is 0 to 15; a reply of 18
                        // is stored as 2.
                        lw_cfg_read.dr = (Int32.Parse(ack[10]) & 0x0F);
                    }
                    catch {
                        return App.dev_result_e.DEV_RESULT_ACK_FAIL;
                    }
                }
                else {
                    return res;
                }
            }
            // 读取 devaddr 配置参数
            {
                // 发送 AT 命令
                str_cmd = "AT+CFG=LW,DEVADDR\r\n";
                ack_key = new string[] { "+CFG", "LW", "DEVADDR" };

                if (!ser.write(str_cmd)) {
                    return App.dev_result_e.DEV_RESULT_CMD_SEND_FAIL;
                }

                // 等待 ack
                res = App.wait_ack(4, ack_key, out ack, 500);
                if (res == App.dev_result_e.DEV_RESULT_OK) {
                    // Stored as the raw field text with no length or hex check; write_config
                    // compares it with the write copy as a string.
                    lw_cfg_read.devaddr = ack[3];
                }
                else {
                    return res;
                }
            }
            // 读取 eui 配置参数
            {
                // 发送 AT 命令
                str_cmd = "AT+CFG=LW,DEVEUI\r\n";
                ack_key = new string[] { "+CFG", "LW", "DEVEUI" };

                if (!ser.write(str_cmd)) {
                    return App.dev_result_e.DEV_RESULT_CMD_SEND_FAIL;
                }

                // 等待 ack
                res = App.wait_ack(4, ack_key, out ack, 500);
                if (res == App.dev_result_e.DEV_RESULT_OK) {
                    lw_cfg_read.deveui = ack[3];
                }
                else {
                    return res;
                }
            }
            // 读取 appeui 配置参数
            {
                // 发送 AT 命令
                str_cmd = "AT+CFG=LW,APPEUI\r\n";
                ack_key = new string[] { "+CFG", "LW", "APPEUI" };

                if (!ser.write(str_cmd)) {
                    return App.dev_result_e.DEV_RESULT_CMD_SEND_FAIL;
                }

                // 等待 ack
                res = App.wait_ack(4, ack_key, out ack, 500);
                if (res == App.dev_result_e.DEV_RESULT_OK) {
                    lw_cfg_read.appeui = ack[3];
                }
                else {
                    return res;
                }
            }
			// 读取 nwkskey 配置参数
			{
                // 发送 AT 命令
                str_cmd = "AT+CFG=LW,NWKSKEY\r\n";
                ack_key = new string[] { "+CFG", "LW", "NWKSKEY" };

                if (!ser.write(str_cmd)) {
                    return App.dev_result_e.DEV_RESULT_CMD_SEND_FAIL;
                }

                // 等待 ack
                res = App.wait_ack(4, ack_key, out ack, 500);
                if (res == App.dev_result_e.DEV_RESULT_OK) {
                    lw_cfg_read.nwkskey = ack[3];
                }
                else {
                    return res;
                }
			}
			// 读取 appskey 配置参数
			{
                // 发送 AT 命令
                str_cmd = "AT+CFG=LW,APPSKEY\r\n";
                ack_key = new string[] { "+CFG", "LW", "APPSKEY" };

                if (!ser.write(str_cmd)) {
                    return App.dev_result_e.DEV_RESULT_CMD_SEND_FAIL;
                }

                // 等待 ack
                res = App.wait_ack(4, ack_key, out ack, 500);
                if (res == App.dev_result_e.DEV_RESULT_OK) {
                    lw_cfg_read.appskey = ack[3];
                }
                else {
                    return res;
                }
			}

            // appkey
            {
                // 发送 AT 命令
                str_cmd = "AT+CFG=LW,APPKEY\r\n";
                ack_key = new string[] { "+CFG", "LW", "APPKEY" };

                if (!ser.write(str_cmd)) {
                    return App.dev_result_e.DEV_RESULT_CMD_SEND_FAIL;
                }

                // 等待 ack
                res = App.wait_ack(4, ack_key, out ack, 500);
                if (res == App.dev_result_e.DEV_RESULT_OK) {
                    lw_cfg_read.appkey = ack[3];
                }
                else {
                    return res;
                }
            }
            // 读取 rxwin2 配置参数
            {
                // 发送 AT 命令
                str_cmd = "AT+CFG=LW,RXWIN2\r\n";
                ack_key = new string[] { "+CFG", "LW", "RXWIN2" };

                if (!ser.write(str_cmd)) {
                    return App.dev_result_e.DEV_RESULT_CMD_SEND_FAIL;
                }

                // 等待 ack
                res = App.wait_ack(5, ack_key, out ack, 500);
                if (res == App.dev_result_e.DEV_RESULT_OK) {
                    try {
                        // Uses the same MHz to Hz conversion as the other frequencies.
                        lw_cfg_read.rxwin2.freq = (int)(double.Parse(ack[3], CultureInfo.InvariantCulture) * 1000000.0);
                        lw_cfg_read.rxwin2.dr = Int32.Parse(ack[4]);

                        // A dr outside 0 to 15 is kept as -1 instead of failing the read.
                        if (lw_cfg_read.rxwin2.dr < 0 || lw_cfg_read.rxwin2.dr > 15)
                        {
                            lw_cfg_read.rxwin2.dr = -1;
                        }
                    }
                    catch {
                        return App.dev_result_e.DEV_RESULT_ACK_FAIL;
                    }
                }
                else {
                    return res;
                }
            }
            // 读取 chls 参数
            {
                int Tbl_Start_inx = 0;
                int Tbl_Num = 0;

                // Channels are read only for a band index inside the table; otherwise
                // lw_cfg_read.chl becomes null, which makes write_config's channel step return
                // DEV_RESULT_UNKNOWN.
                if(0 <= lw_cfg_read.band && lw_cfg_read.band < lw_band_tab.Length)
                {
                    // 发送 AT 命令
                    Tbl_Num = lw_band_tab[lw_cfg_read.band].chl.Length;
                    // A fresh array sized from the band table, e.g. 72 entries and 72 queries for
                    // US915. This also fixes the length that write_config checks against
                    // lw_cfg_write.chl.
                    lw_cfg_read.chl = new lw_chl_t[Tbl_Num];
                    for(Tbl_Start_inx = 0; Tbl_Start_inx < Tbl_Num; Tbl_Start_inx ++)
                    {
                        str_cmd = "AT+CFG=LW,CH,"+ Tbl_Start_inx.ToString() + "\r\n";
                        // With the index among the expected keys, only the reply for this channel
                        // is accepted; its fields 4 to 6 hold the frequency, dr_min and dr_max.
                        ack_key = new string[] { "+CFG", "LW", "CH", Tbl_Start_inx.ToString() };
                        if (!ser.write(str_cmd)) {
                            return App.dev_result_e.DEV_RESULT_CMD_SEND_FAIL;
                        }
                        res = App.wait_ack(7, ack_key, out ack, 500);
                        if (res == App.dev_result_e.DEV_RESULT_OK) {
                            try {
                                lw_cfg_read.chl[Tbl_Start_inx].freq = (UInt32)(double.Parse(ack[4], CultureInfo.InvariantCulture) * 1000000.0);
                                lw_cfg_read.chl[Tbl_Start_inx].dr_min = Int32.Parse(ack[5]);
                                lw_cfg_read.chl[Tbl_Start_inx].dr_max = Int32.Parse(ack[6]);
                                if (lw_cfg_read.chl[Tbl_Start_inx].dr_min < 0 || lw_cfg_read.chl[Tbl_Start_inx].dr_min > 15)
                                {
                                    // A channel data rate outside 0 to 15 is stored as -1, as the
                                    // receive window does for its own.
                                    lw_cfg_read.chl[Tbl_Start_inx].dr_min = -1;
                                }
                                if (lw_cfg_read.chl[Tbl_Start_inx].dr_max < 0 || lw_cfg_read.chl[Tbl_Start_inx].dr_max > 15)
                                {
                                    lw_cfg_read.chl[Tbl_Start_inx].dr_max = -1;
                                }
                            }
                            catch {
                                return App.dev_result_e.DEV_RESULT_ACK_FAIL;
                            }
                        }
                        else {
                            return res;
                        }
                    }

                    // 获取开关
                    {
                        str_cmd = "AT+CFG=LW,CH,NUM\r\n";
                        ack_key = new string[] { "+CFG", "LW", "CH","NUM" };

                        if (!ser.write(str_cmd)) {
                            return App.dev_result_e.DEV_RESULT_CMD_SEND_FAIL;
                        }

                        // 等待 ack
                        res = App.wait_ack(5, ack_key, out ack, 500);
                        if (res == App.dev_result_e.DEV_RESULT_OK) {
                            try {
                                // The bitmap reply must decode to exactly 12 bytes (24 hex
                                // digits); anything else is DEV_RESULT_ACK_FAIL, and the previous
                                // table is kept.
                                byte[] tmp = App.strToHexByte(ack[4]);
                                if(tmp != null && tmp.Length == 12)
                                {
                                    // The decoded array replaces the one allocated in the static
                                    // constructor.
                                    lw_cfg_read.chls_sw_tab = tmp;
                                }
                                else
                                {
                                    return App.dev_result_e.DEV_RESULT_ACK_FAIL;
                                }
                            }
                            catch {
                                return App.dev_result_e.DEV_RESULT_ACK_FAIL;
                            }
                        }
                        else {
                            return res;
                        }
                    }
                }else
                {
                    // With no valid band there is no channel array, and the bitmap is left as it
                    // was.
                    lw_cfg_read.chl = null;
                }
            }
            return App.dev_result_e.DEV_RESULT_OK;
        }
        /// <summary>
        /// Message from the worker thread to the GUI. typ names the event, res carries the result
        /// of a finished read or write, and paras is set only on connect, where it holds the port
        /// settings text.
        /// </summary>
        public struct dev_gui_msg_t {
            public dev_gui_msg_e typ;
            public dev_result_e res;
            public string[] paras;
        };
        /// <summary>
        /// Read and write each send a START message before the work and an END message after it,
        /// whatever the result.
        /// </summary>
        public enum dev_gui_msg_e : int {
            DEV_GUI_MSG_DEV_CONNECT = 0,
            DEV_GUI_MSG_DEV_DISCONNECT,
            DEV_GUI_MSG_WRITE_CONFIG_START,
            DEV_GUI_MSG_WRITE_CONFIG_END,
            DEV_GUI_MSG_READ_CONFIG_START,
            DEV_GUI_MSG_READ_CONFIG_END,
        }
        /// <summary>
        /// Filled by the state machine with connect, disconnect and read/write progress messages.
        /// </summary>
        public static Msg<dev_gui_msg_t> dev_gui_msg = new Msg<dev_gui_msg_t>();
        /// <summary>
        /// Sends DEV_DISCONNECT with result OK and no parameters; every path that drops back to
        /// port search calls it.
        /// </summary>
        private static void dev_disconnect_gui_update()
        {
            App.dev_gui_msg_t gui_change_msg;
            gui_change_msg.typ = App.dev_gui_msg_e.DEV_GUI_MSG_DEV_DISCONNECT;
            gui_change_msg.res = App.dev_result_e.DEV_RESULT_OK;
            gui_change_msg.paras = null;
            App.dev_gui_msg.send(gui_change_msg);
        }

        // 设备识别状态机
        private static void dev_identify_evt()
        {
            string[] ack;
            string[] wait_ack_paras;

            // Runs one step of the identify machine per call. No step loops over ports itself, so
            // the ports are tried across successive 20 ms ticks.
            switch(dev_identify_sta)
            {
                // 搜索端口
                case App.dev_identify_sub_sta_e.DEV_IDENTIFY_SUB_STA_PORT_SEARCH:
                {
                    // An empty list leaves the state at SEARCH, so the next tick scans again.
                    portlist = SerialPort.GetPortNames();
                    if(portlist != null && portlist.Length > 0) {
                        port_inx = 0;
                        dev_identify_sta = App.dev_identify_sub_sta_e.DEV_IDENTIFY_SUB_STA_PORT_OPEN;
                    }
                    break;
                }
                
                // 打开一个端口
                case App.dev_identify_sub_sta_e.DEV_IDENTIFY_SUB_STA_PORT_OPEN:
                {
                    // After the last port the list is rescanned, which picks up ports added since
                    // the last scan.
                    if(port_inx >= portlist.Length) {
                        dev_identify_sta = App.dev_identify_sub_sta_e.DEV_IDENTIFY_SUB_STA_PORT_SEARCH;
                        break;
                    }
                    at.ack_reset();
                    ser.close();
                    // port_inx advances even when the open fails, so a port that cannot be opened
                    // is skipped and the next tick tries the following one.
                    if(ser.open(portlist[port_inx ++])){
                        app_retry = 0;
                        dev_identify_sta = App.dev_identify_sub_sta_e.DEV_IDENTIFY_SUB_STA_PORT_CONNECTING;
                    }
                    break;
                }
                case App.dev_identify_sub_sta_e.DEV_IDENTIFY_SUB_STA_PORT_CONNECTING:
                {
                    // The device must answer AT+DEV within 1000 ms with exactly two fields, +DEV
                    // and the word given below; any other reply counts as a failed try.
                    if(!ser.write("AT+DEV\r\n")){
                        dev_identify_sta = App.dev_identify_sub_sta_e.DEV_IDENTIFY_SUB_STA_PORT_OPEN;
                    }
                    wait_ack_paras = new string[] { "+DEV", "RHF4T003" };
                    if(wait_ack(2,wait_ack_paras, out ack, 1000) != App.dev_result_e.DEV_RESULT_OK)
                    {
                        app_retry ++;
                        // Two failed probes in a row move on to the next port.
                        if(app_retry >= 2)
                        {
                            app_retry = 0;
                            dev_identify_sta = App.dev_identify_sub_sta_e.DEV_IDENTIFY_SUB_STA_PORT_OPEN;
                        }
                    }else{
                        app_retry = 0;
                        dev_sta = App.dev_sta_e.DEV_STA_CONNECTED;
                        // The first connected step reads the configuration, so the *_read copies
                        // are filled before any heartbeat or write.
                        dev_connected_sta = App.dev_connected_sub_sta_e.DEV_CONNECTED_SUB_STA_CONFIG_READ;

                        App.dev_gui_msg_t gui_change_msg;
                        gui_change_msg.typ = App.dev_gui_msg_e.DEV_GUI_MSG_DEV_CONNECT;
                        gui_change_msg.res = App.dev_result_e.DEV_RESULT_OK;
                        SerialPort my_ser = ser.get_ser();
                        gui_change_msg.paras = new string[1];
                        // The connect message carries one text, formatted as (port name, baud
                        // rate, data bits, parity, stop bits).
                        gui_change_msg.paras[0] = "(" + my_ser.PortName + ", " + my_ser.BaudRate.ToString() + ", " + my_ser.DataBits.ToString() + ", " + my_ser.Parity.ToString() + ", " + my_ser.StopBits.ToString() + ")";
                        App.dev_gui_msg.send(gui_change_msg);
                    }
                    break;
                }
            }
        }
        /// <summary>
        /// Time of the last heartbeat or of the last finished read or write; a heartbeat is sent
        /// once more than 1000 ms have passed since it.
        /// </summary>
        private static DateTime beat_ts;
        private static void dev_connected_evt()
        {
            string[] ack;
            string[] wait_ack_paras;
            App.dev_result_e res;
            switch(dev_connected_sta)
            {
                // 自动重连
                case App.dev_connected_sub_sta_e.DEV_CONNECTED_SUB_STA_HEARTBEAT:
                {
                    // A queued command takes priority over the heartbeat. One message is taken per
                    // tick, and the next tick runs the chosen read or write.
                    if(dev_cmd_msg.Count > 0)  // 有操作命令的情况
                    {
                        switch(dev_cmd_msg.recv().typ) {
                            case App.dev_operate_cmd_e.DEV_OPERATE_CMD_READ_CONFIG:
                            {
                                app_retry = 0;
                                dev_sta = App.dev_sta_e.DEV_STA_CONNECTED;
                                dev_connected_sta = App.dev_connected_sub_sta_e.DEV_CONNECTED_SUB_STA_CONFIG_READ;
                                break;
                            }
                            case App.dev_operate_cmd_e.DEV_OPERATE_CMD_WRITE_CONFIG:
                            {
                                app_retry = 0;
                                dev_sta = App.dev_sta_e.DEV_STA_CONNECTED;
                                dev_connected_sta = App.dev_connected_sub_sta_e.DEV_CONNECTED_SUB_STA_CONFIG_WRITE;
                                break;
                            }
                        }
                        break;
                    }else
                    {                        
                        // If less than 1000 ms have passed since the last beat, the step only
                        // sleeps 50 ms; with the 20 ms loop delay, the queue is checked about
                        // every 70 ms.
                        if(App.get_elapsed(beat_ts) > 1000) {
                            beat_ts = DateTime.Now;
                            if(!ser.write("AT\r\n")){
                                app_retry = 0;
                                dev_sta = App.dev_sta_e.DEV_STA_IDENTIFY;
                                dev_identify_sta = App.dev_identify_sub_sta_e.DEV_IDENTIFY_SUB_STA_PORT_SEARCH;
                                dev_disconnect_gui_update();
                            }
                            wait_ack_paras = new string[] { "+AT", "OK" };
                            // The heartbeat expects exactly +AT, OK within 1000 ms. Two misses in
                            // a row drop the connection and restart the port search, and one
                            // success clears the count.
                            if(wait_ack(2,wait_ack_paras, out ack, 1000) != App.dev_result_e.DEV_RESULT_OK)
                            {
                                app_retry ++;
                                if(app_retry >= 2)
                                {
                                    app_retry = 0;
                                    dev_sta = App.dev_sta_e.DEV_STA_IDENTIFY;
                                    dev_identify_sta = App.dev_identify_sub_sta_e.DEV_IDENTIFY_SUB_STA_PORT_SEARCH;
                                    dev_disconnect_gui_update();
                                }
                            }
                            else
                            {
                                app_retry = 0;
                            }
                        }else{
                            Thread.Sleep(50);
                            break;
                        }
                    }
                    break;
                }
                // 读取配置参数
                case App.dev_connected_sub_sta_e.DEV_CONNECTED_SUB_STA_CONFIG_READ:
                {
                    App.dev_gui_msg_t gui_change_msg;
                    gui_change_msg.typ = App.dev_gui_msg_e.DEV_GUI_MSG_READ_CONFIG_START;
                    gui_change_msg.res = App.dev_result_e.DEV_RESULT_OK;
                    gui_change_msg.paras = null;
                    App.dev_gui_msg.send(gui_change_msg);

                    res = App.read_config();

                    // Only a send failure is treated as a lost device. Timeouts, command errors or
                    // parse failures from read_config return to the heartbeat and show up only in
                    // the END message.
                    if(res == App.dev_result_e.DEV_RESULT_CMD_SEND_FAIL)
                    {
                        app_retry = 0;
                        dev_sta = App.dev_sta_e.DEV_STA_IDENTIFY;
                        dev_identify_sta = App.dev_identify_sub_sta_e.DEV_IDENTIFY_SUB_STA_PORT_SEARCH;
                        dev_disconnect_gui_update();                    
                    }else
                    {
                        // beat_ts is reset so the next heartbeat waits a full second after the
                        // read.
                        beat_ts = DateTime.Now;
                        dev_connected_sta = App.dev_connected_sub_sta_e.DEV_CONNECTED_SUB_STA_HEARTBEAT;
                    }

                    gui_change_msg.typ = App.dev_gui_msg_e.DEV_GUI_MSG_READ_CONFIG_END;
                    gui_change_msg.res = res;
                    gui_change_msg.paras = null;
                    App.dev_gui_msg.send(gui_change_msg);
                    break;
                }
                // 写配置参数
                case App.dev_connected_sub_sta_e.DEV_CONNECTED_SUB_STA_CONFIG_WRITE:
                {
                    App.dev_gui_msg_t gui_change_msg;
                    gui_change_msg.typ = App.dev_gui_msg_e.DEV_GUI_MSG_WRITE_CONFIG_START;
                    gui_change_msg.res = App.dev_result_e.DEV_RESULT_OK;
                    gui_change_msg.paras = null;
                    App.dev_gui_msg.send(gui_change_msg);

                    // Same outcome handling as the read step: only DEV_RESULT_CMD_SEND_FAIL drops
                    // the connection.
                    res = App.write_config();
                    if(res == App.dev_result_e.DEV_RESULT_CMD_SEND_FAIL)
                    {
                        app_retry = 0;
                        dev_sta = App.dev_sta_e.DEV_STA_IDENTIFY;
                        dev_identify_sta = App.dev_identify_sub_sta_e.DEV_IDENTIFY_SUB_STA_PORT_SEARCH;
                        dev_disconnect_gui_update();
                    }else{
                        beat_ts = DateTime.Now;
                        dev_connected_sta = App.dev_connected_sub_sta_e.DEV_CONNECTED_SUB_STA_HEARTBEAT;
                    }

                    gui_change_msg.typ = App.dev_gui_msg_e.DEV_GUI_MSG_WRITE_CONFIG_END;
                    gui_change_msg.res = res;
                    gui_change_msg.paras = null;
                    App.dev_gui_msg.send(gui_change_msg);
                    break;
                }
            }
        }
        /// <summary>
        /// Passes one tick to the machine for the current top-level state.
        /// </summary>
        private static void dev_evt()
        {
            switch (dev_sta) {
                case App.dev_sta_e.DEV_STA_IDENTIFY: {
                    dev_identify_evt();
                    break;
                }
                case App.dev_sta_e.DEV_STA_CONNECTED: {
                    dev_connected_evt();
                    break;
                }
            }
        }
        /// <summary>
        /// Result of wait_ack, read_config and write_config. ACK_TIMEOUT comes from wait_ack,
        /// ACK_FAIL from read_config when a reply cannot be parsed or names an unknown value, and
        /// UNKNOWN from write_config's channel checks.
        /// </summary>
        public enum dev_result_e : int
        {
            DEV_RESULT_OK = 0,
            DEV_RESULT_SYSTEM_BUSY,           // AT 命令有响应，但系统正忙
            DEV_RESULT_CMD_SEND_FAIL,         // 向设备发送命令失败
            DEV_RESULT_CMD_ERROR,             // AT 命令错误
            DEV_RESULT_ACK_FAIL,
            DEV_RESULT_ACK_TIMEOUT,
            DEV_RESULT_UNKNOWN,
        }
        /// <summary>
        /// Requests put on dev_cmd_msg; each one switches the connected machine from the heartbeat
        /// into a read or a write.
        /// </summary>
        public enum dev_operate_cmd_e : int
        {
            DEV_OPERATE_CMD_READ_CONFIG = 0,
            DEV_OPERATE_CMD_WRITE_CONFIG,
        }
        /// <summary>
        /// dev_connected_evt reads only typ; paras is not used there.
        /// </summary>
        public struct dev_cmd_msg_t {
            public dev_operate_cmd_e typ;
            public string[] paras;
        }
        /// <summary>
        /// dev_connected_evt takes one message per heartbeat tick. Commands queued while no device
        /// is connected wait until a connection is made and its first read is done.
        /// </summary>
        public static Msg<dev_cmd_msg_t> dev_cmd_msg = new Msg<dev_cmd_msg_t>();

        /// <summary>
        /// Worker loop: clears the write channel array once, then steps the machines every 20 ms
        /// without end, so every AT exchange runs on this thread.
        /// </summary>
        private static void _app_task(){
            cfg_data_clear();
            for(;;){
                dev_evt();
                Thread.Sleep(20);
            }
        }
        public static void app_task_start(){
            Thread t = new Thread(new ThreadStart(App._app_task));
            // A background thread does not keep the process alive, so the loop ends when the
            // application exits.
            t.IsBackground = true;
            t.Start();
        }
        /// <summary>
        /// Closes the serial port from the caller's thread.
        /// </summary>
        public static void exit(){
            ser.close();
        }
    }
}
