/*
 * Runs the main window of the configuration tool, which works on App's shared state. The
 * constructor fills the combo boxes from App's tables. Load starts App and a timer that empties
 * App.dev_gui_msg, updating labels and buttons and copying the *_cfg_read structs into the fields
 * after a successful read. The write button checks every field in cfg_fields, copies the values
 * into the *_cfg_write structs and the channel list into lw_cfg_write, then queues the write
 * command on App.dev_cmd_msg. Frequencies are shown in MHz and stored in Hz, and each channel row
 * keeps its lw_chl_t in Tag for the Set button to edit.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace HFT_Config_tool
{
    /// <summary>
    /// The main window: shows what App reports through dev_gui_msg, fills the fields from the read
    /// copies and hands the write copies and the commands to App.
    /// </summary>
    public partial class MainForm : Form
    {
        /// <summary>
        /// Every field whose value write_config sends; each must pass its check before a write.
        /// </summary>
        private Control[] cfg_fields;

        public MainForm()
        {
            InitializeComponent();

            // Each combo gets its items in table order, so a SelectedIndex is a table index.
            // show_config sets these indexes from the read structs, and btn_write_Click stores
            // them back unchanged.
            cmb_hw_sf.Items.AddRange(App.lr_sf_tab);
            cmb_hw_bw.Items.AddRange(App.lr_bw_tab);
            cmb_p2p_sf.Items.AddRange(App.lr_sf_tab);
            cmb_p2p_bw.Items.AddRange(App.lr_bw_tab);
            cmb_p2p_role.Items.AddRange(App.lr_role_tab);
            cmb_sys_key_tone.Items.AddRange(App.lr_sw_tab);
            // Only the band names are shown. The list index is used directly as the lw_band_tab
            // index in set_band_range and cmb_lw_band_SelectionChangeCommitted.
            cmb_lw_band.Items.AddRange(App.lw_band_tab.Select(band => band.name).ToArray());
            cmb_lw_mod.Items.AddRange(App.lw_mode_tab);
            cmb_lw_adr.Items.AddRange(App.lr_sw_tab);
            cmb_lw_dr.Items.AddRange(App.lw_dr_tab);
            cmb_rx2_dr.Items.AddRange(App.lw_dr_tab);

            // One range array, 0 to 15, is shared by both data-rate boxes of the channel editor.
            WaterTextBox.Range<int>[] dr_range = new WaterTextBox.Range<int>[] { new WaterTextBox.Range<int>(0, 15) };
            txt_ch_dr_min.IntegerRange = dr_range;
            txt_ch_dr_max.IntegerRange = dr_range;

            // btn_write_Click casts any member that is not a WaterTextBox to ComboBox. It also
            // finds the error label by swapping the four-character prefix for "lbl_", so
            // "txt_hw_freq" needs "lbl_hw_freq" among the form's direct controls. The channel
            // editor boxes are left out because btn_set_Click checks them.
            cfg_fields = new Control[] {
                txt_hw_freq, txt_hw_pwr, cmb_hw_sf, cmb_hw_bw, txt_ns_freq,
                txt_p2p_freq, txt_p2p_pwr, txt_p2p_ag, txt_p2p_kit_id, cmb_p2p_sf, cmb_p2p_bw, cmb_p2p_role,
                txt_sys_wk_time, txt_sys_bk_light, txt_sys_time_zone, cmb_sys_key_tone,
                cmb_lw_band, txt_lw_pwr, txt_lw_ag, cmb_lw_mod, cmb_lw_adr, txt_lw_tx_interval, txt_lw_retry, cmb_lw_dr,
                txt_lw_devaddr, txt_lw_deveui, txt_lw_appeui, txt_lw_nwkskey, txt_lw_appskey, txt_lw_appkey,
                txt_rx2_freq, cmb_rx2_dr,
            };
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // App's work starts first, then the timer begins polling the message queue App fills.
            App.app_task_start();
            gui_timer.Start();
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            App.exit();
        }

        private void set_buttons(bool on)
        {
            btn_read.Enabled = on;
            btn_write.Enabled = on;
        }

        /// <summary>
        /// Each tick reads messages until the queue is empty, so several state changes queued
        /// between ticks are all applied in one tick.
        /// </summary>
        private void gui_timer_Tick(object sender, EventArgs e)
        {
            while (App.dev_gui_msg.Count > 0)
            {
                App.dev_gui_msg_t msg = App.dev_gui_msg.recv();
                switch (msg.typ)
                {
                    case App.dev_gui_msg_e.DEV_GUI_MSG_DEV_CONNECT:
                        // paras[0] of a connect message is shown after the text "connected".
                        lbl_link.Text = "connected " + msg.paras[0];
                        set_buttons(true);
                        break;
                    case App.dev_gui_msg_e.DEV_GUI_MSG_DEV_DISCONNECT:
                        lbl_link.Text = "disconnected";
                        set_buttons(false);
                        break;
                    // Read and write are disabled for as long as an operation runs. The matching
                    // END message enables them again, whatever its result.
                    case App.dev_gui_msg_e.DEV_GUI_MSG_READ_CONFIG_START:
                        lbl_status.Text = "reading...";
                        set_buttons(false);
                        break;
                    case App.dev_gui_msg_e.DEV_GUI_MSG_WRITE_CONFIG_START:
                        lbl_status.Text = "writing...";
                        set_buttons(false);
                        break;
                    case App.dev_gui_msg_e.DEV_GUI_MSG_READ_CONFIG_END:
                        lbl_status.Text = "read: " + msg.res.ToString();
                        // The fields are overwritten only on success, so a failed read leaves the
                        // user's current values in place.
                        if (msg.res == App.dev_result_e.DEV_RESULT_OK)
                        {
                            show_config();
                        }
                        set_buttons(true);
                        break;
                    case App.dev_gui_msg_e.DEV_GUI_MSG_WRITE_CONFIG_END:
                        lbl_status.Text = "write: " + msg.res.ToString();
                        // write_config compares with the last read, so read again after a write.
                        if (msg.res == App.dev_result_e.DEV_RESULT_OK)
                        {
                            send_cmd(App.dev_operate_cmd_e.DEV_OPERATE_CMD_READ_CONFIG);
                        }
                        set_buttons(true);
                        break;
                }
            }
        }

        private static string mhz(int hz)
        {
            // Uses the invariant culture, so the decimal point is always '.'. For example,
            // 868100000 becomes "868.1".
            return (hz / 1000000.0).ToString(CultureInfo.InvariantCulture);
        }

        private static int hz(string mhz)
        {
            // Math.Round absorbs floating error: "868.1" times 1000000.0 may not be exactly
            // 868100000, but rounding gives 868100000. double.Parse throws on bad text, so callers
            // check TextValid first.
            return (int)Math.Round(double.Parse(mhz, CultureInfo.InvariantCulture) * 1000000.0);
        }

        /// <summary>
        /// ComboBox.SelectedIndex throws for an index outside its item list, so a read value
        /// outside its table stops the copy at that field.
        /// </summary>
        private void show_config()
        {
            txt_hw_freq.Text = mhz(App.hw_cfg_read.rf_freq);
            txt_hw_pwr.Text = App.hw_cfg_read.rf_pwr.ToString();
            cmb_hw_sf.SelectedIndex = App.hw_cfg_read.sf;
            cmb_hw_bw.SelectedIndex = App.hw_cfg_read.bw;
            txt_ns_freq.Text = mhz(App.ns_cfg_read.rf_freq);

            txt_p2p_freq.Text = mhz(App.p2p_cfg_read.rf_freq);
            txt_p2p_pwr.Text = App.p2p_cfg_read.rf_pwr.ToString();
            txt_p2p_ag.Text = App.p2p_cfg_read.ag.ToString();
            txt_p2p_kit_id.Text = App.p2p_cfg_read.kit_id.ToString();
            cmb_p2p_sf.SelectedIndex = App.p2p_cfg_read.sf;
            cmb_p2p_bw.SelectedIndex = App.p2p_cfg_read.bw;
            cmb_p2p_role.SelectedIndex = App.p2p_cfg_read.role;

            txt_sys_wk_time.Text = App.sys_cfg_read.wk_time.ToString();
            txt_sys_bk_light.Text = App.sys_cfg_read.bk_light.ToString();
            txt_sys_time_zone.Text = App.sys_cfg_read.time_zone.ToString();
            cmb_sys_key_tone.SelectedIndex = App.sys_cfg_read.key_tone;

            lw_cfg_t lw = App.lw_cfg_read;
            // The band's frequency ranges are set before any frequencies are shown. Setting
            // SelectedIndex in code does not raise SelectionChangeCommitted, so the channels and
            // RX2 values from the device are kept rather than replaced by band defaults.
            set_band_range(lw.band);
            cmb_lw_band.SelectedIndex = lw.band;
            txt_lw_pwr.Text = lw.rf_pwr.ToString();
            txt_lw_ag.Text = lw.ag.ToString();
            cmb_lw_mod.SelectedIndex = lw.mod;
            cmb_lw_adr.SelectedIndex = lw.adr;
            txt_lw_tx_interval.Text = lw.tx_interval.ToString();
            txt_lw_retry.Text = lw.retry.ToString();
            cmb_lw_dr.SelectedIndex = lw.dr;
            txt_lw_devaddr.Text = lw.devaddr;
            txt_lw_deveui.Text = lw.deveui;
            txt_lw_appeui.Text = lw.appeui;
            txt_lw_nwkskey.Text = lw.nwkskey;
            txt_lw_appskey.Text = lw.appskey;
            txt_lw_appkey.Text = lw.appkey;
            txt_rx2_freq.Text = mhz(lw.rxwin2.freq);
            cmb_rx2_dr.SelectedIndex = lw.rxwin2.dr;
            // The channel rows come from the read config, not from the band table.
            show_chls(lw.chl, lw.chls_sw_tab);
        }

        /// <summary>
        /// Frequencies in the channel and RX2 fields must lie in the band's range.
        /// </summary>
        private void set_band_range(int band)
        {
            // Band limits in Hz become MHz to match the text boxes. For example, 863000000 to
            // 870000000 gives 863 to 870.
            WaterTextBox.Range<double>[] range = new WaterTextBox.Range<double>[] {
                new WaterTextBox.Range<double>(App.lw_band_tab[band].freq_min / 1000000.0, App.lw_band_tab[band].freq_max / 1000000.0)
            };
            txt_rx2_freq.FloatRange = range;
            txt_ch_freq.FloatRange = range;
        }

        /// <summary>
        /// Each row holds a copy of its channel in Tag, so the band tables are never changed.
        /// </summary>
        private void show_chls(lw_chl_t[] chl, byte[] sw_tab)
        {
            // BeginUpdate and EndUpdate hold back redrawing while the list is rebuilt. Clear
            // removes the old rows and their Tags, and a null channel array leaves the list empty.
            lst_chls.BeginUpdate();
            lst_chls.Items.Clear();
            for (int i = 0; chl != null && i < chl.Length; i++)
            {
                ListViewItem item = new ListViewItem(new string[] { i.ToString(), "", "", "" });
                set_chl_row(item, chl[i]);
                // The check box mirrors the channel's bit in the enable bitmap, looked up by row
                // index.
                item.Checked = App.is_chl_enable(sw_tab, i);
                lst_chls.Items.Add(item);
            }
            lst_chls.EndUpdate();
        }

        private static void set_chl_row(ListViewItem item, lw_chl_t chl)
        {
            // Column 0 keeps the index written in show_chls; only the Tag and columns 1 to 3 are
            // replaced here.
            item.Tag = chl;
            item.SubItems[1].Text = mhz((int)chl.freq);
            item.SubItems[2].Text = chl.dr_min.ToString();
            item.SubItems[3].Text = chl.dr_max.ToString();
        }

        /// <summary>
        /// This event fires only when the user picks a band. It replaces the channel list, check
        /// states, RX2 settings and data rate with the band's defaults, and any channel edits are
        /// lost.
        /// </summary>
        private void cmb_lw_band_SelectionChangeCommitted(object sender, EventArgs e)
        {
            App.lw_band_t band = App.lw_band_tab[cmb_lw_band.SelectedIndex];
            set_band_range(cmb_lw_band.SelectedIndex);
            show_chls(band.chl, band.chl_sw_tab);
            txt_rx2_freq.Text = mhz(band.rxwin2.freq);
            cmb_rx2_dr.SelectedIndex = band.rxwin2.dr;
            cmb_lw_dr.SelectedIndex = band.dr;
        }

        private void lst_chls_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With no row or several rows selected, the editor keeps its previous values.
            if (lst_chls.SelectedItems.Count == 1)
            {
                lw_chl_t chl = (lw_chl_t)lst_chls.SelectedItems[0].Tag;
                txt_ch_freq.Text = mhz((int)chl.freq);
                txt_ch_dr_min.Text = chl.dr_min.ToString();
                txt_ch_dr_max.Text = chl.dr_max.ToString();
            }
        }

        private void btn_set_Click(object sender, EventArgs e)
        {
            // All three editor boxes must be valid and exactly one row selected; otherwise the row
            // is left unchanged.
            if (lst_chls.SelectedItems.Count != 1 || !txt_ch_freq.TextValid || !txt_ch_dr_min.TextValid || !txt_ch_dr_max.TextValid)
            {
                lbl_status.Text = "select a channel and give valid values";
                return;
            }
            lw_chl_t chl;
            // A new struct is built from the editor. set_chl_row then swaps it into the row's Tag,
            // so the check state and the band table in App stay unchanged.
            chl.freq = (UInt32)hz(txt_ch_freq.Text);
            chl.dr_min = int.Parse(txt_ch_dr_min.Text);
            chl.dr_max = int.Parse(txt_ch_dr_max.Text);
            set_chl_row(lst_chls.SelectedItems[0], chl);
        }

        private void send_cmd(App.dev_operate_cmd_e typ)
        {
            // Commands sent from this form carry no parameters.
            App.dev_cmd_msg_t cmd;
            cmd.typ = typ;
            cmd.paras = null;
            App.dev_cmd_msg.send(cmd);
        }

        private void btn_read_Click(object sender, EventArgs e)
        {
            send_cmd(App.dev_operate_cmd_e.DEV_OPERATE_CMD_READ_CONFIG);
        }

        private void btn_write_Click(object sender, EventArgs e)
        {
            // The first failing field stops the write: its label is shown, it takes focus, and no
            // write struct is touched. A combo with nothing selected has index -1 and fails.
            foreach (Control field in cfg_fields)
            {
                WaterTextBox box = field as WaterTextBox;
                if ((box != null && !box.TextValid) || (box == null && ((ComboBox)field).SelectedIndex < 0))
                {
                    lbl_status.Text = "wrong value: " + Controls["lbl_" + field.Name.Substring(4)].Text;
                    field.Focus();
                    return;
                }
            }

            // The write structs are filled only after every field has passed its check.
            App.hw_cfg_write.rf_freq = hz(txt_hw_freq.Text);
            App.hw_cfg_write.rf_pwr = int.Parse(txt_hw_pwr.Text);
            App.hw_cfg_write.sf = cmb_hw_sf.SelectedIndex;
            App.hw_cfg_write.bw = cmb_hw_bw.SelectedIndex;
            App.ns_cfg_write.rf_freq = hz(txt_ns_freq.Text);

            App.p2p_cfg_write.rf_freq = hz(txt_p2p_freq.Text);
            App.p2p_cfg_write.rf_pwr = int.Parse(txt_p2p_pwr.Text);
            App.p2p_cfg_write.ag = int.Parse(txt_p2p_ag.Text);
            App.p2p_cfg_write.kit_id = int.Parse(txt_p2p_kit_id.Text);
            App.p2p_cfg_write.sf = cmb_p2p_sf.SelectedIndex;
            App.p2p_cfg_write.bw = cmb_p2p_bw.SelectedIndex;
            App.p2p_cfg_write.role = cmb_p2p_role.SelectedIndex;

            App.sys_cfg_write.wk_time = int.Parse(txt_sys_wk_time.Text);
            App.sys_cfg_write.bk_light = int.Parse(txt_sys_bk_light.Text);
            App.sys_cfg_write.time_zone = int.Parse(txt_sys_time_zone.Text);
            App.sys_cfg_write.key_tone = cmb_sys_key_tone.SelectedIndex;

            App.lw_cfg_write.band = cmb_lw_band.SelectedIndex;
            App.lw_cfg_write.rf_pwr = int.Parse(txt_lw_pwr.Text);
            App.lw_cfg_write.ag = int.Parse(txt_lw_ag.Text);
            App.lw_cfg_write.mod = cmb_lw_mod.SelectedIndex;
            App.lw_cfg_write.adr = cmb_lw_adr.SelectedIndex;
            App.lw_cfg_write.tx_interval = int.Parse(txt_lw_tx_interval.Text);
            App.lw_cfg_write.retry = int.Parse(txt_lw_retry.Text);
            App.lw_cfg_write.dr = cmb_lw_dr.SelectedIndex;
            // Key and address text is sent in upper case whatever the user typed.
            App.lw_cfg_write.devaddr = txt_lw_devaddr.Text.ToUpper();
            App.lw_cfg_write.deveui = txt_lw_deveui.Text.ToUpper();
            App.lw_cfg_write.appeui = txt_lw_appeui.Text.ToUpper();
            App.lw_cfg_write.nwkskey = txt_lw_nwkskey.Text.ToUpper();
            App.lw_cfg_write.appskey = txt_lw_appskey.Text.ToUpper();
            App.lw_cfg_write.appkey = txt_lw_appkey.Text.ToUpper();
            App.lw_cfg_write.rxwin2.freq = hz(txt_rx2_freq.Text);
            App.lw_cfg_write.rxwin2.dr = cmb_rx2_dr.SelectedIndex;

            // A new array is sized to the current rows, and row order becomes channel order,
            // matching the indexes show_chls used.
            App.lw_cfg_write.chl = new lw_chl_t[lst_chls.Items.Count];
            // The bitmap is cleared first, so only checked rows end up enabled; without this, bits
            // from an earlier write could stay set.
            App.clear_chls_sw_tab(App.lw_cfg_write.chls_sw_tab);
            for (int i = 0; i < lst_chls.Items.Count; i++)
            {
                App.lw_cfg_write.chl[i] = (lw_chl_t)lst_chls.Items[i].Tag;
                if (lst_chls.Items[i].Checked)
                {
                    App.enable_chl(App.lw_cfg_write.chls_sw_tab, i);
                }
            }

            // The command is queued last, after every write struct holds the new values.
            send_cmd(App.dev_operate_cmd_e.DEV_OPERATE_CMD_WRITE_CONFIG);
        }
    }
}
