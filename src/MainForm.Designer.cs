namespace HFT_Config_tool
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lbl_hw_freq = new System.Windows.Forms.Label();
            this.txt_hw_freq = new HFT_Config_tool.WaterTextBox();
            this.lbl_hw_pwr = new System.Windows.Forms.Label();
            this.txt_hw_pwr = new HFT_Config_tool.WaterTextBox();
            this.lbl_hw_sf = new System.Windows.Forms.Label();
            this.cmb_hw_sf = new System.Windows.Forms.ComboBox();
            this.lbl_hw_bw = new System.Windows.Forms.Label();
            this.cmb_hw_bw = new System.Windows.Forms.ComboBox();
            this.lbl_ns_freq = new System.Windows.Forms.Label();
            this.txt_ns_freq = new HFT_Config_tool.WaterTextBox();
            this.lbl_sys_wk_time = new System.Windows.Forms.Label();
            this.txt_sys_wk_time = new HFT_Config_tool.WaterTextBox();
            this.lbl_sys_bk_light = new System.Windows.Forms.Label();
            this.txt_sys_bk_light = new HFT_Config_tool.WaterTextBox();
            this.lbl_sys_time_zone = new System.Windows.Forms.Label();
            this.txt_sys_time_zone = new HFT_Config_tool.WaterTextBox();
            this.lbl_sys_key_tone = new System.Windows.Forms.Label();
            this.cmb_sys_key_tone = new System.Windows.Forms.ComboBox();
            this.lbl_p2p_freq = new System.Windows.Forms.Label();
            this.txt_p2p_freq = new HFT_Config_tool.WaterTextBox();
            this.lbl_p2p_pwr = new System.Windows.Forms.Label();
            this.txt_p2p_pwr = new HFT_Config_tool.WaterTextBox();
            this.lbl_p2p_ag = new System.Windows.Forms.Label();
            this.txt_p2p_ag = new HFT_Config_tool.WaterTextBox();
            this.lbl_p2p_kit_id = new System.Windows.Forms.Label();
            this.txt_p2p_kit_id = new HFT_Config_tool.WaterTextBox();
            this.lbl_p2p_sf = new System.Windows.Forms.Label();
            this.cmb_p2p_sf = new System.Windows.Forms.ComboBox();
            this.lbl_p2p_bw = new System.Windows.Forms.Label();
            this.cmb_p2p_bw = new System.Windows.Forms.ComboBox();
            this.lbl_p2p_role = new System.Windows.Forms.Label();
            this.cmb_p2p_role = new System.Windows.Forms.ComboBox();
            this.lbl_lw_band = new System.Windows.Forms.Label();
            this.cmb_lw_band = new System.Windows.Forms.ComboBox();
            this.lbl_lw_pwr = new System.Windows.Forms.Label();
            this.txt_lw_pwr = new HFT_Config_tool.WaterTextBox();
            this.lbl_lw_ag = new System.Windows.Forms.Label();
            this.txt_lw_ag = new HFT_Config_tool.WaterTextBox();
            this.lbl_lw_mod = new System.Windows.Forms.Label();
            this.cmb_lw_mod = new System.Windows.Forms.ComboBox();
            this.lbl_lw_adr = new System.Windows.Forms.Label();
            this.cmb_lw_adr = new System.Windows.Forms.ComboBox();
            this.lbl_lw_tx_interval = new System.Windows.Forms.Label();
            this.txt_lw_tx_interval = new HFT_Config_tool.WaterTextBox();
            this.lbl_lw_retry = new System.Windows.Forms.Label();
            this.txt_lw_retry = new HFT_Config_tool.WaterTextBox();
            this.lbl_lw_dr = new System.Windows.Forms.Label();
            this.cmb_lw_dr = new System.Windows.Forms.ComboBox();
            this.lbl_rx2_freq = new System.Windows.Forms.Label();
            this.txt_rx2_freq = new HFT_Config_tool.WaterTextBox();
            this.lbl_rx2_dr = new System.Windows.Forms.Label();
            this.cmb_rx2_dr = new System.Windows.Forms.ComboBox();
            this.lbl_lw_devaddr = new System.Windows.Forms.Label();
            this.txt_lw_devaddr = new HFT_Config_tool.WaterTextBox();
            this.lbl_lw_deveui = new System.Windows.Forms.Label();
            this.txt_lw_deveui = new HFT_Config_tool.WaterTextBox();
            this.lbl_lw_appeui = new System.Windows.Forms.Label();
            this.txt_lw_appeui = new HFT_Config_tool.WaterTextBox();
            this.lbl_lw_nwkskey = new System.Windows.Forms.Label();
            this.txt_lw_nwkskey = new HFT_Config_tool.WaterTextBox();
            this.lbl_lw_appskey = new System.Windows.Forms.Label();
            this.txt_lw_appskey = new HFT_Config_tool.WaterTextBox();
            this.lbl_lw_appkey = new System.Windows.Forms.Label();
            this.txt_lw_appkey = new HFT_Config_tool.WaterTextBox();
            this.lbl_link = new System.Windows.Forms.Label();
            this.lbl_status = new System.Windows.Forms.Label();
            this.btn_read = new System.Windows.Forms.Button();
            this.btn_write = new System.Windows.Forms.Button();
            this.col_ch = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.col_freq = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.col_dr_min = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.col_dr_max = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.lst_chls = new HFT_Config_tool.DoubleBufferListView();
            this.lbl_ch_freq = new System.Windows.Forms.Label();
            this.txt_ch_freq = new HFT_Config_tool.WaterTextBox();
            this.lbl_ch_dr_min = new System.Windows.Forms.Label();
            this.txt_ch_dr_min = new HFT_Config_tool.WaterTextBox();
            this.lbl_ch_dr_max = new System.Windows.Forms.Label();
            this.txt_ch_dr_max = new HFT_Config_tool.WaterTextBox();
            this.btn_set = new System.Windows.Forms.Button();
            this.gui_timer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // lbl_hw_freq
            // 
            this.lbl_hw_freq.AutoSize = true;
            this.lbl_hw_freq.Location = new System.Drawing.Point(12, 16);
            this.lbl_hw_freq.Name = "lbl_hw_freq";
            this.lbl_hw_freq.Size = new System.Drawing.Size(85, 13);
            this.lbl_hw_freq.Text = "HW MHz";
            // 
            // txt_hw_freq
            // 
            this.txt_hw_freq.Location = new System.Drawing.Point(100, 12);
            this.txt_hw_freq.Name = "txt_hw_freq";
            this.txt_hw_freq.Size = new System.Drawing.Size(110, 20);
            this.txt_hw_freq.TabIndex = 0;
            this.txt_hw_freq.TextType = HFT_Config_tool.WaterTextBox.text_type_e.TEXTBOX_TYPE_NUMBER_FLOAT;
            this.txt_hw_freq.WaterText = "HW MHz";
            // 
            // lbl_hw_pwr
            // 
            this.lbl_hw_pwr.AutoSize = true;
            this.lbl_hw_pwr.Location = new System.Drawing.Point(12, 43);
            this.lbl_hw_pwr.Name = "lbl_hw_pwr";
            this.lbl_hw_pwr.Size = new System.Drawing.Size(85, 13);
            this.lbl_hw_pwr.Text = "HW power";
            // 
            // txt_hw_pwr
            // 
            this.txt_hw_pwr.Location = new System.Drawing.Point(100, 39);
            this.txt_hw_pwr.Name = "txt_hw_pwr";
            this.txt_hw_pwr.Size = new System.Drawing.Size(110, 20);
            this.txt_hw_pwr.TabIndex = 1;
            this.txt_hw_pwr.TextType = HFT_Config_tool.WaterTextBox.text_type_e.TEXTBOX_TYPE_NUMBER_INTEGER;
            this.txt_hw_pwr.WaterText = "HW power";
            // 
            // lbl_hw_sf
            // 
            this.lbl_hw_sf.AutoSize = true;
            this.lbl_hw_sf.Location = new System.Drawing.Point(12, 70);
            this.lbl_hw_sf.Name = "lbl_hw_sf";
            this.lbl_hw_sf.Size = new System.Drawing.Size(85, 13);
            this.lbl_hw_sf.Text = "HW SF";
            // 
            // cmb_hw_sf
            // 
            this.cmb_hw_sf.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_hw_sf.FormattingEnabled = true;
            this.cmb_hw_sf.Location = new System.Drawing.Point(100, 66);
            this.cmb_hw_sf.Name = "cmb_hw_sf";
            this.cmb_hw_sf.Size = new System.Drawing.Size(110, 21);
            this.cmb_hw_sf.TabIndex = 2;
            // 
            // lbl_hw_bw
            // 
            this.lbl_hw_bw.AutoSize = true;
            this.lbl_hw_bw.Location = new System.Drawing.Point(12, 97);
            this.lbl_hw_bw.Name = "lbl_hw_bw";
            this.lbl_hw_bw.Size = new System.Drawing.Size(85, 13);
            this.lbl_hw_bw.Text = "HW BW";
            // 
            // cmb_hw_bw
            // 
            this.cmb_hw_bw.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_hw_bw.FormattingEnabled = true;
            this.cmb_hw_bw.Location = new System.Drawing.Point(100, 93);
            this.cmb_hw_bw.Name = "cmb_hw_bw";
            this.cmb_hw_bw.Size = new System.Drawing.Size(110, 21);
            this.cmb_hw_bw.TabIndex = 3;
            // 
            // lbl_ns_freq
            // 
            this.lbl_ns_freq.AutoSize = true;
            this.lbl_ns_freq.Location = new System.Drawing.Point(12, 124);
            this.lbl_ns_freq.Name = "lbl_ns_freq";
            this.lbl_ns_freq.Size = new System.Drawing.Size(85, 13);
            this.lbl_ns_freq.Text = "NS MHz";
            // 
            // txt_ns_freq
            // 
            this.txt_ns_freq.Location = new System.Drawing.Point(100, 120);
            this.txt_ns_freq.Name = "txt_ns_freq";
            this.txt_ns_freq.Size = new System.Drawing.Size(110, 20);
            this.txt_ns_freq.TabIndex = 4;
            this.txt_ns_freq.TextType = HFT_Config_tool.WaterTextBox.text_type_e.TEXTBOX_TYPE_NUMBER_FLOAT;
            this.txt_ns_freq.WaterText = "NS MHz";
            // 
            // lbl_sys_wk_time
            // 
            this.lbl_sys_wk_time.AutoSize = true;
            this.lbl_sys_wk_time.Location = new System.Drawing.Point(12, 151);
            this.lbl_sys_wk_time.Name = "lbl_sys_wk_time";
            this.lbl_sys_wk_time.Size = new System.Drawing.Size(85, 13);
            this.lbl_sys_wk_time.Text = "Wake time";
            // 
            // txt_sys_wk_time
            // 
            this.txt_sys_wk_time.Location = new System.Drawing.Point(100, 147);
            this.txt_sys_wk_time.Name = "txt_sys_wk_time";
            this.txt_sys_wk_time.Size = new System.Drawing.Size(110, 20);
            this.txt_sys_wk_time.TabIndex = 5;
            this.txt_sys_wk_time.TextType = HFT_Config_tool.WaterTextBox.text_type_e.TEXTBOX_TYPE_NUMBER_INTEGER;
            this.txt_sys_wk_time.WaterText = "Wake time";
            // 
            // lbl_sys_bk_light
            // 
            this.lbl_sys_bk_light.AutoSize = true;
            this.lbl_sys_bk_light.Location = new System.Drawing.Point(12, 178);
            this.lbl_sys_bk_light.Name = "lbl_sys_bk_light";
            this.lbl_sys_bk_light.Size = new System.Drawing.Size(85, 13);
            this.lbl_sys_bk_light.Text = "Backlight";
            // 
            // txt_sys_bk_light
            // 
            this.txt_sys_bk_light.Location = new System.Drawing.Point(100, 174);
            this.txt_sys_bk_light.Name = "txt_sys_bk_light";
            this.txt_sys_bk_light.Size = new System.Drawing.Size(110, 20);
            this.txt_sys_bk_light.TabIndex = 6;
            this.txt_sys_bk_light.TextType = HFT_Config_tool.WaterTextBox.text_type_e.TEXTBOX_TYPE_NUMBER_INTEGER;
            this.txt_sys_bk_light.WaterText = "Backlight";
            // 
            // lbl_sys_time_zone
            // 
            this.lbl_sys_time_zone.AutoSize = true;
            this.lbl_sys_time_zone.Location = new System.Drawing.Point(12, 205);
            this.lbl_sys_time_zone.Name = "lbl_sys_time_zone";
            this.lbl_sys_time_zone.Size = new System.Drawing.Size(85, 13);
            this.lbl_sys_time_zone.Text = "Time zone";
            // 
            // txt_sys_time_zone
            // 
            this.txt_sys_time_zone.Location = new System.Drawing.Point(100, 201);
            this.txt_sys_time_zone.Name = "txt_sys_time_zone";
            this.txt_sys_time_zone.Size = new System.Drawing.Size(110, 20);
            this.txt_sys_time_zone.TabIndex = 7;
            this.txt_sys_time_zone.TextType = HFT_Config_tool.WaterTextBox.text_type_e.TEXTBOX_TYPE_NUMBER_INTEGER;
            this.txt_sys_time_zone.WaterText = "Time zone";
            // 
            // lbl_sys_key_tone
            // 
            this.lbl_sys_key_tone.AutoSize = true;
            this.lbl_sys_key_tone.Location = new System.Drawing.Point(12, 232);
            this.lbl_sys_key_tone.Name = "lbl_sys_key_tone";
            this.lbl_sys_key_tone.Size = new System.Drawing.Size(85, 13);
            this.lbl_sys_key_tone.Text = "Key tone";
            // 
            // cmb_sys_key_tone
            // 
            this.cmb_sys_key_tone.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_sys_key_tone.FormattingEnabled = true;
            this.cmb_sys_key_tone.Location = new System.Drawing.Point(100, 228);
            this.cmb_sys_key_tone.Name = "cmb_sys_key_tone";
            this.cmb_sys_key_tone.Size = new System.Drawing.Size(110, 21);
            this.cmb_sys_key_tone.TabIndex = 8;
            // 
            // lbl_p2p_freq
            // 
            this.lbl_p2p_freq.AutoSize = true;
            this.lbl_p2p_freq.Location = new System.Drawing.Point(225, 16);
            this.lbl_p2p_freq.Name = "lbl_p2p_freq";
            this.lbl_p2p_freq.Size = new System.Drawing.Size(85, 13);
            this.lbl_p2p_freq.Text = "P2P MHz";
            // 
            // txt_p2p_freq
            // 
            this.txt_p2p_freq.Location = new System.Drawing.Point(310, 12);
            this.txt_p2p_freq.Name = "txt_p2p_freq";
            this.txt_p2p_freq.Size = new System.Drawing.Size(110, 20);
            this.txt_p2p_freq.TabIndex = 9;
            this.txt_p2p_freq.TextType = HFT_Config_tool.WaterTextBox.text_type_e.TEXTBOX_TYPE_NUMBER_FLOAT;
            this.txt_p2p_freq.WaterText = "P2P MHz";
            // 
            // lbl_p2p_pwr
            // 
            this.lbl_p2p_pwr.AutoSize = true;
            this.lbl_p2p_pwr.Location = new System.Drawing.Point(225, 43);
            this.lbl_p2p_pwr.Name = "lbl_p2p_pwr";
            this.lbl_p2p_pwr.Size = new System.Drawing.Size(85, 13);
            this.lbl_p2p_pwr.Text = "P2P power";
            // 
            // txt_p2p_pwr
            // 
            this.txt_p2p_pwr.Location = new System.Drawing.Point(310, 39);
            this.txt_p2p_pwr.Name = "txt_p2p_pwr";
            this.txt_p2p_pwr.Size = new System.Drawing.Size(110, 20);
            this.txt_p2p_pwr.TabIndex = 10;
            this.txt_p2p_pwr.TextType = HFT_Config_tool.WaterTextBox.text_type_e.TEXTBOX_TYPE_NUMBER_INTEGER;
            this.txt_p2p_pwr.WaterText = "P2P power";
            // 
            // lbl_p2p_ag
            // 
            this.lbl_p2p_ag.AutoSize = true;
            this.lbl_p2p_ag.Location = new System.Drawing.Point(225, 70);
            this.lbl_p2p_ag.Name = "lbl_p2p_ag";
            this.lbl_p2p_ag.Size = new System.Drawing.Size(85, 13);
            this.lbl_p2p_ag.Text = "P2P ant. gain";
            // 
            // txt_p2p_ag
            // 
            this.txt_p2p_ag.Location = new System.Drawing.Point(310, 66);
            this.txt_p2p_ag.Name = "txt_p2p_ag";
            this.txt_p2p_ag.Size = new System.Drawing.Size(110, 20);
            this.txt_p2p_ag.TabIndex = 11;
            this.txt_p2p_ag.TextType = HFT_Config_tool.WaterTextBox.text_type_e.TEXTBOX_TYPE_NUMBER_INTEGER;
            this.txt_p2p_ag.WaterText = "P2P ant. gain";
            // 
            // lbl_p2p_kit_id
            // 
            this.lbl_p2p_kit_id.AutoSize = true;
            this.lbl_p2p_kit_id.Location = new System.Drawing.Point(225, 97);
            this.lbl_p2p_kit_id.Name = "lbl_p2p_kit_id";
            this.lbl_p2p_kit_id.Size = new System.Drawing.Size(85, 13);
            this.lbl_p2p_kit_id.Text = "P2P kit id";
            // 
            // txt_p2p_kit_id
            // 
            this.txt_p2p_kit_id.Location = new System.Drawing.Point(310, 93);
            this.txt_p2p_kit_id.Name = "txt_p2p_kit_id";
            this.txt_p2p_kit_id.Size = new System.Drawing.Size(110, 20);
            this.txt_p2p_kit_id.TabIndex = 12;
            this.txt_p2p_kit_id.TextType = HFT_Config_tool.WaterTextBox.text_type_e.TEXTBOX_TYPE_NUMBER_INTEGER;
            this.txt_p2p_kit_id.WaterText = "P2P kit id";
            // 
            // lbl_p2p_sf
            // 
            this.lbl_p2p_sf.AutoSize = true;
            this.lbl_p2p_sf.Location = new System.Drawing.Point(225, 124);
            this.lbl_p2p_sf.Name = "lbl_p2p_sf";
            this.lbl_p2p_sf.Size = new System.Drawing.Size(85, 13);
            this.lbl_p2p_sf.Text = "P2P SF";
            // 
            // cmb_p2p_sf
            // 
            this.cmb_p2p_sf.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_p2p_sf.FormattingEnabled = true;
            this.cmb_p2p_sf.Location = new System.Drawing.Point(310, 120);
            this.cmb_p2p_sf.Name = "cmb_p2p_sf";
            this.cmb_p2p_sf.Size = new System.Drawing.Size(110, 21);
            this.cmb_p2p_sf.TabIndex = 13;
            // 
            // lbl_p2p_bw
            // 
            this.lbl_p2p_bw.AutoSize = true;
            this.lbl_p2p_bw.Location = new System.Drawing.Point(225, 151);
            this.lbl_p2p_bw.Name = "lbl_p2p_bw";
            this.lbl_p2p_bw.Size = new System.Drawing.Size(85, 13);
            this.lbl_p2p_bw.Text = "P2P BW";
            // 
            // cmb_p2p_bw
            // 
            this.cmb_p2p_bw.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_p2p_bw.FormattingEnabled = true;
            this.cmb_p2p_bw.Location = new System.Drawing.Point(310, 147);
            this.cmb_p2p_bw.Name = "cmb_p2p_bw";
            this.cmb_p2p_bw.Size = new System.Drawing.Size(110, 21);
            this.cmb_p2p_bw.TabIndex = 14;
            // 
            // lbl_p2p_role
            // 
            this.lbl_p2p_role.AutoSize = true;
            this.lbl_p2p_role.Location = new System.Drawing.Point(225, 178);
            this.lbl_p2p_role.Name = "lbl_p2p_role";
            this.lbl_p2p_role.Size = new System.Drawing.Size(85, 13);
            this.lbl_p2p_role.Text = "P2P role";
            // 
            // cmb_p2p_role
            // 
            this.cmb_p2p_role.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_p2p_role.FormattingEnabled = true;
            this.cmb_p2p_role.Location = new System.Drawing.Point(310, 174);
            this.cmb_p2p_role.Name = "cmb_p2p_role";
            this.cmb_p2p_role.Size = new System.Drawing.Size(110, 21);
            this.cmb_p2p_role.TabIndex = 15;
            // 
            // lbl_lw_band
            // 
            this.lbl_lw_band.AutoSize = true;
            this.lbl_lw_band.Location = new System.Drawing.Point(435, 16);
            this.lbl_lw_band.Name = "lbl_lw_band";
            this.lbl_lw_band.Size = new System.Drawing.Size(85, 13);
            this.lbl_lw_band.Text = "LW band";
            // 
            // cmb_lw_band
            // 
            this.cmb_lw_band.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_lw_band.FormattingEnabled = true;
            this.cmb_lw_band.Location = new System.Drawing.Point(520, 12);
            this.cmb_lw_band.Name = "cmb_lw_band";
            this.cmb_lw_band.Size = new System.Drawing.Size(110, 21);
            this.cmb_lw_band.TabIndex = 16;
            // 
            // lbl_lw_pwr
            // 
            this.lbl_lw_pwr.AutoSize = true;
            this.lbl_lw_pwr.Location = new System.Drawing.Point(435, 43);
            this.lbl_lw_pwr.Name = "lbl_lw_pwr";
            this.lbl_lw_pwr.Size = new System.Drawing.Size(85, 13);
            this.lbl_lw_pwr.Text = "LW power";
            // 
            // txt_lw_pwr
            // 
            this.txt_lw_pwr.Location = new System.Drawing.Point(520, 39);
            this.txt_lw_pwr.Name = "txt_lw_pwr";
            this.txt_lw_pwr.Size = new System.Drawing.Size(110, 20);
            this.txt_lw_pwr.TabIndex = 17;
            this.txt_lw_pwr.TextType = HFT_Config_tool.WaterTextBox.text_type_e.TEXTBOX_TYPE_NUMBER_INTEGER;
            this.txt_lw_pwr.WaterText = "LW power";
            // 
            // lbl_lw_ag
            // 
            this.lbl_lw_ag.AutoSize = true;
            this.lbl_lw_ag.Location = new System.Drawing.Point(435, 70);
            this.lbl_lw_ag.Name = "lbl_lw_ag";
            this.lbl_lw_ag.Size = new System.Drawing.Size(85, 13);
            this.lbl_lw_ag.Text = "LW ant. gain";
            // 
            // txt_lw_ag
            // 
            this.txt_lw_ag.Location = new System.Drawing.Point(520, 66);
            this.txt_lw_ag.Name = "txt_lw_ag";
            this.txt_lw_ag.Size = new System.Drawing.Size(110, 20);
            this.txt_lw_ag.TabIndex = 18;
            this.txt_lw_ag.TextType = HFT_Config_tool.WaterTextBox.text_type_e.TEXTBOX_TYPE_NUMBER_INTEGER;
            this.txt_lw_ag.WaterText = "LW ant. gain";
            // 
            // lbl_lw_mod
            // 
            this.lbl_lw_mod.AutoSize = true;
            this.lbl_lw_mod.Location = new System.Drawing.Point(435, 97);
            this.lbl_lw_mod.Name = "lbl_lw_mod";
            this.lbl_lw_mod.Size = new System.Drawing.Size(85, 13);
            this.lbl_lw_mod.Text = "LW mode";
            // 
            // cmb_lw_mod
            // 
            this.cmb_lw_mod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_lw_mod.FormattingEnabled = true;
            this.cmb_lw_mod.Location = new System.Drawing.Point(520, 93);
            this.cmb_lw_mod.Name = "cmb_lw_mod";
            this.cmb_lw_mod.Size = new System.Drawing.Size(110, 21);
            this.cmb_lw_mod.TabIndex = 19;
            // 
            // lbl_lw_adr
            // 
            this.lbl_lw_adr.AutoSize = true;
            this.lbl_lw_adr.Location = new System.Drawing.Point(435, 124);
            this.lbl_lw_adr.Name = "lbl_lw_adr";
            this.lbl_lw_adr.Size = new System.Drawing.Size(85, 13);
            this.lbl_lw_adr.Text = "LW ADR";
            // 
            // cmb_lw_adr
            // 
            this.cmb_lw_adr.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_lw_adr.FormattingEnabled = true;
            this.cmb_lw_adr.Location = new System.Drawing.Point(520, 120);
            this.cmb_lw_adr.Name = "cmb_lw_adr";
            this.cmb_lw_adr.Size = new System.Drawing.Size(110, 21);
            this.cmb_lw_adr.TabIndex = 20;
            // 
            // lbl_lw_tx_interval
            // 
            this.lbl_lw_tx_interval.AutoSize = true;
            this.lbl_lw_tx_interval.Location = new System.Drawing.Point(435, 151);
            this.lbl_lw_tx_interval.Name = "lbl_lw_tx_interval";
            this.lbl_lw_tx_interval.Size = new System.Drawing.Size(85, 13);
            this.lbl_lw_tx_interval.Text = "TX interval";
            // 
            // txt_lw_tx_interval
            // 
            this.txt_lw_tx_interval.Location = new System.Drawing.Point(520, 147);
            this.txt_lw_tx_interval.Name = "txt_lw_tx_interval";
            this.txt_lw_tx_interval.Size = new System.Drawing.Size(110, 20);
            this.txt_lw_tx_interval.TabIndex = 21;
            this.txt_lw_tx_interval.TextType = HFT_Config_tool.WaterTextBox.text_type_e.TEXTBOX_TYPE_NUMBER_INTEGER;
            this.txt_lw_tx_interval.WaterText = "TX interval";
            // 
            // lbl_lw_retry
            // 
            this.lbl_lw_retry.AutoSize = true;
            this.lbl_lw_retry.Location = new System.Drawing.Point(435, 178);
            this.lbl_lw_retry.Name = "lbl_lw_retry";
            this.lbl_lw_retry.Size = new System.Drawing.Size(85, 13);
            this.lbl_lw_retry.Text = "Retry";
            // 
            // txt_lw_retry
            // 
            this.txt_lw_retry.Location = new System.Drawing.Point(520, 174);
            this.txt_lw_retry.Name = "txt_lw_retry";
            this.txt_lw_retry.Size = new System.Drawing.Size(110, 20);
            this.txt_lw_retry.TabIndex = 22;
            this.txt_lw_retry.TextType = HFT_Config_tool.WaterTextBox.text_type_e.TEXTBOX_TYPE_NUMBER_INTEGER;
            this.txt_lw_retry.WaterText = "Retry";
            // 
            // lbl_lw_dr
            // 
            this.lbl_lw_dr.AutoSize = true;
            this.lbl_lw_dr.Location = new System.Drawing.Point(435, 205);
            this.lbl_lw_dr.Name = "lbl_lw_dr";
            this.lbl_lw_dr.Size = new System.Drawing.Size(85, 13);
            this.lbl_lw_dr.Text = "LW DR";
            // 
            // cmb_lw_dr
            // 
            this.cmb_lw_dr.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_lw_dr.FormattingEnabled = true;
            this.cmb_lw_dr.Location = new System.Drawing.Point(520, 201);
            this.cmb_lw_dr.Name = "cmb_lw_dr";
            this.cmb_lw_dr.Size = new System.Drawing.Size(110, 21);
            this.cmb_lw_dr.TabIndex = 23;
            // 
            // lbl_rx2_freq
            // 
            this.lbl_rx2_freq.AutoSize = true;
            this.lbl_rx2_freq.Location = new System.Drawing.Point(435, 232);
            this.lbl_rx2_freq.Name = "lbl_rx2_freq";
            this.lbl_rx2_freq.Size = new System.Drawing.Size(85, 13);
            this.lbl_rx2_freq.Text = "RX2 MHz";
            // 
            // txt_rx2_freq
            // 
            this.txt_rx2_freq.Location = new System.Drawing.Point(520, 228);
            this.txt_rx2_freq.Name = "txt_rx2_freq";
            this.txt_rx2_freq.Size = new System.Drawing.Size(110, 20);
            this.txt_rx2_freq.TabIndex = 24;
            this.txt_rx2_freq.TextType = HFT_Config_tool.WaterTextBox.text_type_e.TEXTBOX_TYPE_NUMBER_FLOAT;
            this.txt_rx2_freq.WaterText = "RX2 MHz";
            // 
            // lbl_rx2_dr
            // 
            this.lbl_rx2_dr.AutoSize = true;
            this.lbl_rx2_dr.Location = new System.Drawing.Point(435, 259);
            this.lbl_rx2_dr.Name = "lbl_rx2_dr";
            this.lbl_rx2_dr.Size = new System.Drawing.Size(85, 13);
            this.lbl_rx2_dr.Text = "RX2 DR";
            // 
            // cmb_rx2_dr
            // 
            this.cmb_rx2_dr.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_rx2_dr.FormattingEnabled = true;
            this.cmb_rx2_dr.Location = new System.Drawing.Point(520, 255);
            this.cmb_rx2_dr.Name = "cmb_rx2_dr";
            this.cmb_rx2_dr.Size = new System.Drawing.Size(110, 21);
            this.cmb_rx2_dr.TabIndex = 25;
            // 
            // lbl_lw_devaddr
            // 
            this.lbl_lw_devaddr.AutoSize = true;
            this.lbl_lw_devaddr.Location = new System.Drawing.Point(645, 16);
            this.lbl_lw_devaddr.Name = "lbl_lw_devaddr";
            this.lbl_lw_devaddr.Size = new System.Drawing.Size(85, 13);
            this.lbl_lw_devaddr.Text = "DevAddr";
            // 
            // txt_lw_devaddr
            // 
            this.txt_lw_devaddr.Location = new System.Drawing.Point(720, 12);
            this.txt_lw_devaddr.MaxLength = 8;
            this.txt_lw_devaddr.Name = "txt_lw_devaddr";
            this.txt_lw_devaddr.Size = new System.Drawing.Size(240, 20);
            this.txt_lw_devaddr.TabIndex = 26;
            this.txt_lw_devaddr.TextType = HFT_Config_tool.WaterTextBox.text_type_e.TEXTBOX_TYPE_NUMBER_HEX;
            this.txt_lw_devaddr.WaterText = "DevAddr";
            // 
            // lbl_lw_deveui
            // 
            this.lbl_lw_deveui.AutoSize = true;
            this.lbl_lw_deveui.Location = new System.Drawing.Point(645, 43);
            this.lbl_lw_deveui.Name = "lbl_lw_deveui";
            this.lbl_lw_deveui.Size = new System.Drawing.Size(85, 13);
            this.lbl_lw_deveui.Text = "DevEUI";
            // 
            // txt_lw_deveui
            // 
            this.txt_lw_deveui.Location = new System.Drawing.Point(720, 39);
            this.txt_lw_deveui.MaxLength = 16;
            this.txt_lw_deveui.Name = "txt_lw_deveui";
            this.txt_lw_deveui.Size = new System.Drawing.Size(240, 20);
            this.txt_lw_deveui.TabIndex = 27;
            this.txt_lw_deveui.TextType = HFT_Config_tool.WaterTextBox.text_type_e.TEXTBOX_TYPE_NUMBER_HEX;
            this.txt_lw_deveui.WaterText = "DevEUI";
            // 
            // lbl_lw_appeui
            // 
            this.lbl_lw_appeui.AutoSize = true;
            this.lbl_lw_appeui.Location = new System.Drawing.Point(645, 70);
            this.lbl_lw_appeui.Name = "lbl_lw_appeui";
            this.lbl_lw_appeui.Size = new System.Drawing.Size(85, 13);
            this.lbl_lw_appeui.Text = "AppEUI";
            // 
            // txt_lw_appeui
            // 
            this.txt_lw_appeui.Location = new System.Drawing.Point(720, 66);
            this.txt_lw_appeui.MaxLength = 16;
            this.txt_lw_appeui.Name = "txt_lw_appeui";
            this.txt_lw_appeui.Size = new System.Drawing.Size(240, 20);
            this.txt_lw_appeui.TabIndex = 28;
            this.txt_lw_appeui.TextType = HFT_Config_tool.WaterTextBox.text_type_e.TEXTBOX_TYPE_NUMBER_HEX;
            this.txt_lw_appeui.WaterText = "AppEUI";
            // 
            // lbl_lw_nwkskey
            // 
            this.lbl_lw_nwkskey.AutoSize = true;
            this.lbl_lw_nwkskey.Location = new System.Drawing.Point(645, 97);
            this.lbl_lw_nwkskey.Name = "lbl_lw_nwkskey";
            this.lbl_lw_nwkskey.Size = new System.Drawing.Size(85, 13);
            this.lbl_lw_nwkskey.Text = "NwkSKey";
            // 
            // txt_lw_nwkskey
            // 
            this.txt_lw_nwkskey.Location = new System.Drawing.Point(720, 93);
            this.txt_lw_nwkskey.MaxLength = 32;
            this.txt_lw_nwkskey.Name = "txt_lw_nwkskey";
            this.txt_lw_nwkskey.Size = new System.Drawing.Size(240, 20);
            this.txt_lw_nwkskey.TabIndex = 29;
            this.txt_lw_nwkskey.TextType = HFT_Config_tool.WaterTextBox.text_type_e.TEXTBOX_TYPE_NUMBER_HEX;
            this.txt_lw_nwkskey.WaterText = "NwkSKey";
            // 
            // lbl_lw_appskey
            // 
            this.lbl_lw_appskey.AutoSize = true;
            this.lbl_lw_appskey.Location = new System.Drawing.Point(645, 124);
            this.lbl_lw_appskey.Name = "lbl_lw_appskey";
            this.lbl_lw_appskey.Size = new System.Drawing.Size(85, 13);
            this.lbl_lw_appskey.Text = "AppSKey";
            // 
            // txt_lw_appskey
            // 
            this.txt_lw_appskey.Location = new System.Drawing.Point(720, 120);
            this.txt_lw_appskey.MaxLength = 32;
            this.txt_lw_appskey.Name = "txt_lw_appskey";
            this.txt_lw_appskey.Size = new System.Drawing.Size(240, 20);
            this.txt_lw_appskey.TabIndex = 30;
            this.txt_lw_appskey.TextType = HFT_Config_tool.WaterTextBox.text_type_e.TEXTBOX_TYPE_NUMBER_HEX;
            this.txt_lw_appskey.WaterText = "AppSKey";
            // 
            // lbl_lw_appkey
            // 
            this.lbl_lw_appkey.AutoSize = true;
            this.lbl_lw_appkey.Location = new System.Drawing.Point(645, 151);
            this.lbl_lw_appkey.Name = "lbl_lw_appkey";
            this.lbl_lw_appkey.Size = new System.Drawing.Size(85, 13);
            this.lbl_lw_appkey.Text = "AppKey";
            // 
            // txt_lw_appkey
            // 
            this.txt_lw_appkey.Location = new System.Drawing.Point(720, 147);
            this.txt_lw_appkey.MaxLength = 32;
            this.txt_lw_appkey.Name = "txt_lw_appkey";
            this.txt_lw_appkey.Size = new System.Drawing.Size(240, 20);
            this.txt_lw_appkey.TabIndex = 31;
            this.txt_lw_appkey.TextType = HFT_Config_tool.WaterTextBox.text_type_e.TEXTBOX_TYPE_NUMBER_HEX;
            this.txt_lw_appkey.WaterText = "AppKey";
            // 
            // lbl_link
            // 
            this.lbl_link.AutoSize = true;
            this.lbl_link.Location = new System.Drawing.Point(645, 186);
            this.lbl_link.Name = "lbl_link";
            this.lbl_link.Size = new System.Drawing.Size(75, 13);
            this.lbl_link.Text = "disconnected";
            // 
            // lbl_status
            // 
            this.lbl_status.AutoSize = true;
            this.lbl_status.Location = new System.Drawing.Point(645, 210);
            this.lbl_status.Name = "lbl_status";
            this.lbl_status.Size = new System.Drawing.Size(75, 13);
            this.lbl_status.Text = "";
            // 
            // btn_read
            // 
            this.btn_read.Enabled = false;
            this.btn_read.Location = new System.Drawing.Point(645, 240);
            this.btn_read.Name = "btn_read";
            this.btn_read.Size = new System.Drawing.Size(75, 23);
            this.btn_read.TabIndex = 32;
            this.btn_read.Text = "Read";
            this.btn_read.UseVisualStyleBackColor = true;
            this.btn_read.Click += new System.EventHandler(this.btn_read_Click);
            // 
            // btn_write
            // 
            this.btn_write.Enabled = false;
            this.btn_write.Location = new System.Drawing.Point(730, 240);
            this.btn_write.Name = "btn_write";
            this.btn_write.Size = new System.Drawing.Size(75, 23);
            this.btn_write.TabIndex = 33;
            this.btn_write.Text = "Write";
            this.btn_write.UseVisualStyleBackColor = true;
            this.btn_write.Click += new System.EventHandler(this.btn_write_Click);
            this.cmb_lw_band.SelectionChangeCommitted += new System.EventHandler(this.cmb_lw_band_SelectionChangeCommitted);
            // 
            // lst_chls
            // 
            this.lst_chls.CheckBoxes = true;
            this.lst_chls.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.col_ch,
            this.col_freq,
            this.col_dr_min,
            this.col_dr_max});
            this.lst_chls.FullRowSelect = true;
            this.lst_chls.HideSelection = false;
            this.lst_chls.Location = new System.Drawing.Point(12, 290);
            this.lst_chls.Name = "lst_chls";
            this.lst_chls.Size = new System.Drawing.Size(300, 320);
            this.lst_chls.TabIndex = 34;
            this.lst_chls.UseCompatibleStateImageBehavior = false;
            this.lst_chls.View = System.Windows.Forms.View.Details;
            this.lst_chls.SelectedIndexChanged += new System.EventHandler(this.lst_chls_SelectedIndexChanged);
            // 
            // col_ch
            // 
            this.col_ch.Text = "CH";
            this.col_ch.Width = 40;
            // 
            // col_freq
            // 
            this.col_freq.Text = "Frequency (MHz)";
            this.col_freq.Width = 110;
            // 
            // col_dr_min
            // 
            this.col_dr_min.Text = "DR min";
            this.col_dr_min.Width = 60;
            // 
            // col_dr_max
            // 
            this.col_dr_max.Text = "DR max";
            this.col_dr_max.Width = 60;
            // 
            // lbl_ch_freq
            // 
            this.lbl_ch_freq.AutoSize = true;
            this.lbl_ch_freq.Location = new System.Drawing.Point(325, 294);
            this.lbl_ch_freq.Name = "lbl_ch_freq";
            this.lbl_ch_freq.Size = new System.Drawing.Size(60, 13);
            this.lbl_ch_freq.Text = "CH MHz";
            // 
            // txt_ch_freq
            // 
            this.txt_ch_freq.Location = new System.Drawing.Point(390, 290);
            this.txt_ch_freq.Name = "txt_ch_freq";
            this.txt_ch_freq.Size = new System.Drawing.Size(110, 20);
            this.txt_ch_freq.TabIndex = 35;
            this.txt_ch_freq.TextType = HFT_Config_tool.WaterTextBox.text_type_e.TEXTBOX_TYPE_NUMBER_FLOAT;
            this.txt_ch_freq.WaterText = "CH MHz";
            // 
            // lbl_ch_dr_min
            // 
            this.lbl_ch_dr_min.AutoSize = true;
            this.lbl_ch_dr_min.Location = new System.Drawing.Point(325, 321);
            this.lbl_ch_dr_min.Name = "lbl_ch_dr_min";
            this.lbl_ch_dr_min.Size = new System.Drawing.Size(60, 13);
            this.lbl_ch_dr_min.Text = "DR min";
            // 
            // txt_ch_dr_min
            // 
            this.txt_ch_dr_min.Location = new System.Drawing.Point(390, 317);
            this.txt_ch_dr_min.Name = "txt_ch_dr_min";
            this.txt_ch_dr_min.Size = new System.Drawing.Size(110, 20);
            this.txt_ch_dr_min.TabIndex = 36;
            this.txt_ch_dr_min.TextType = HFT_Config_tool.WaterTextBox.text_type_e.TEXTBOX_TYPE_NUMBER_INTEGER;
            this.txt_ch_dr_min.WaterText = "DR min";
            // 
            // lbl_ch_dr_max
            // 
            this.lbl_ch_dr_max.AutoSize = true;
            this.lbl_ch_dr_max.Location = new System.Drawing.Point(325, 348);
            this.lbl_ch_dr_max.Name = "lbl_ch_dr_max";
            this.lbl_ch_dr_max.Size = new System.Drawing.Size(60, 13);
            this.lbl_ch_dr_max.Text = "DR max";
            // 
            // txt_ch_dr_max
            // 
            this.txt_ch_dr_max.Location = new System.Drawing.Point(390, 344);
            this.txt_ch_dr_max.Name = "txt_ch_dr_max";
            this.txt_ch_dr_max.Size = new System.Drawing.Size(110, 20);
            this.txt_ch_dr_max.TabIndex = 37;
            this.txt_ch_dr_max.TextType = HFT_Config_tool.WaterTextBox.text_type_e.TEXTBOX_TYPE_NUMBER_INTEGER;
            this.txt_ch_dr_max.WaterText = "DR max";
            // 
            // btn_set
            // 
            this.btn_set.Location = new System.Drawing.Point(390, 371);
            this.btn_set.Name = "btn_set";
            this.btn_set.Size = new System.Drawing.Size(75, 23);
            this.btn_set.TabIndex = 38;
            this.btn_set.Text = "Set";
            this.btn_set.UseVisualStyleBackColor = true;
            this.btn_set.Click += new System.EventHandler(this.btn_set_Click);
            // 
            // gui_timer
            // 
            this.gui_timer.Interval = 50;
            this.gui_timer.Tick += new System.EventHandler(this.gui_timer_Tick);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(975, 622);
            this.Controls.Add(this.lbl_hw_freq);
            this.Controls.Add(this.txt_hw_freq);
            this.Controls.Add(this.lbl_hw_pwr);
            this.Controls.Add(this.txt_hw_pwr);
            this.Controls.Add(this.lbl_hw_sf);
            this.Controls.Add(this.cmb_hw_sf);
            this.Controls.Add(this.lbl_hw_bw);
            this.Controls.Add(this.cmb_hw_bw);
            this.Controls.Add(this.lbl_ns_freq);
            this.Controls.Add(this.txt_ns_freq);
            this.Controls.Add(this.lbl_sys_wk_time);
            this.Controls.Add(this.txt_sys_wk_time);
            this.Controls.Add(this.lbl_sys_bk_light);
            this.Controls.Add(this.txt_sys_bk_light);
            this.Controls.Add(this.lbl_sys_time_zone);
            this.Controls.Add(this.txt_sys_time_zone);
            this.Controls.Add(this.lbl_sys_key_tone);
            this.Controls.Add(this.cmb_sys_key_tone);
            this.Controls.Add(this.lbl_p2p_freq);
            this.Controls.Add(this.txt_p2p_freq);
            this.Controls.Add(this.lbl_p2p_pwr);
            this.Controls.Add(this.txt_p2p_pwr);
            this.Controls.Add(this.lbl_p2p_ag);
            this.Controls.Add(this.txt_p2p_ag);
            this.Controls.Add(this.lbl_p2p_kit_id);
            this.Controls.Add(this.txt_p2p_kit_id);
            this.Controls.Add(this.lbl_p2p_sf);
            this.Controls.Add(this.cmb_p2p_sf);
            this.Controls.Add(this.lbl_p2p_bw);
            this.Controls.Add(this.cmb_p2p_bw);
            this.Controls.Add(this.lbl_p2p_role);
            this.Controls.Add(this.cmb_p2p_role);
            this.Controls.Add(this.lbl_lw_band);
            this.Controls.Add(this.cmb_lw_band);
            this.Controls.Add(this.lbl_lw_pwr);
            this.Controls.Add(this.txt_lw_pwr);
            this.Controls.Add(this.lbl_lw_ag);
            this.Controls.Add(this.txt_lw_ag);
            this.Controls.Add(this.lbl_lw_mod);
            this.Controls.Add(this.cmb_lw_mod);
            this.Controls.Add(this.lbl_lw_adr);
            this.Controls.Add(this.cmb_lw_adr);
            this.Controls.Add(this.lbl_lw_tx_interval);
            this.Controls.Add(this.txt_lw_tx_interval);
            this.Controls.Add(this.lbl_lw_retry);
            this.Controls.Add(this.txt_lw_retry);
            this.Controls.Add(this.lbl_lw_dr);
            this.Controls.Add(this.cmb_lw_dr);
            this.Controls.Add(this.lbl_rx2_freq);
            this.Controls.Add(this.txt_rx2_freq);
            this.Controls.Add(this.lbl_rx2_dr);
            this.Controls.Add(this.cmb_rx2_dr);
            this.Controls.Add(this.lbl_lw_devaddr);
            this.Controls.Add(this.txt_lw_devaddr);
            this.Controls.Add(this.lbl_lw_deveui);
            this.Controls.Add(this.txt_lw_deveui);
            this.Controls.Add(this.lbl_lw_appeui);
            this.Controls.Add(this.txt_lw_appeui);
            this.Controls.Add(this.lbl_lw_nwkskey);
            this.Controls.Add(this.txt_lw_nwkskey);
            this.Controls.Add(this.lbl_lw_appskey);
            this.Controls.Add(this.txt_lw_appskey);
            this.Controls.Add(this.lbl_lw_appkey);
            this.Controls.Add(this.txt_lw_appkey);
            this.Controls.Add(this.lbl_link);
            this.Controls.Add(this.lbl_status);
            this.Controls.Add(this.btn_read);
            this.Controls.Add(this.btn_write);
            this.Controls.Add(this.lst_chls);
            this.Controls.Add(this.lbl_ch_freq);
            this.Controls.Add(this.txt_ch_freq);
            this.Controls.Add(this.lbl_ch_dr_min);
            this.Controls.Add(this.txt_ch_dr_min);
            this.Controls.Add(this.lbl_ch_dr_max);
            this.Controls.Add(this.txt_ch_dr_max);
            this.Controls.Add(this.btn_set);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.Text = "HFT Config tool";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lbl_hw_freq;
        private HFT_Config_tool.WaterTextBox txt_hw_freq;
        private System.Windows.Forms.Label lbl_hw_pwr;
        private HFT_Config_tool.WaterTextBox txt_hw_pwr;
        private System.Windows.Forms.Label lbl_hw_sf;
        private System.Windows.Forms.ComboBox cmb_hw_sf;
        private System.Windows.Forms.Label lbl_hw_bw;
        private System.Windows.Forms.ComboBox cmb_hw_bw;
        private System.Windows.Forms.Label lbl_ns_freq;
        private HFT_Config_tool.WaterTextBox txt_ns_freq;
        private System.Windows.Forms.Label lbl_sys_wk_time;
        private HFT_Config_tool.WaterTextBox txt_sys_wk_time;
        private System.Windows.Forms.Label lbl_sys_bk_light;
        private HFT_Config_tool.WaterTextBox txt_sys_bk_light;
        private System.Windows.Forms.Label lbl_sys_time_zone;
        private HFT_Config_tool.WaterTextBox txt_sys_time_zone;
        private System.Windows.Forms.Label lbl_sys_key_tone;
        private System.Windows.Forms.ComboBox cmb_sys_key_tone;
        private System.Windows.Forms.Label lbl_p2p_freq;
        private HFT_Config_tool.WaterTextBox txt_p2p_freq;
        private System.Windows.Forms.Label lbl_p2p_pwr;
        private HFT_Config_tool.WaterTextBox txt_p2p_pwr;
        private System.Windows.Forms.Label lbl_p2p_ag;
        private HFT_Config_tool.WaterTextBox txt_p2p_ag;
        private System.Windows.Forms.Label lbl_p2p_kit_id;
        private HFT_Config_tool.WaterTextBox txt_p2p_kit_id;
        private System.Windows.Forms.Label lbl_p2p_sf;
        private System.Windows.Forms.ComboBox cmb_p2p_sf;
        private System.Windows.Forms.Label lbl_p2p_bw;
        private System.Windows.Forms.ComboBox cmb_p2p_bw;
        private System.Windows.Forms.Label lbl_p2p_role;
        private System.Windows.Forms.ComboBox cmb_p2p_role;
        private System.Windows.Forms.Label lbl_lw_band;
        private System.Windows.Forms.ComboBox cmb_lw_band;
        private System.Windows.Forms.Label lbl_lw_pwr;
        private HFT_Config_tool.WaterTextBox txt_lw_pwr;
        private System.Windows.Forms.Label lbl_lw_ag;
        private HFT_Config_tool.WaterTextBox txt_lw_ag;
        private System.Windows.Forms.Label lbl_lw_mod;
        private System.Windows.Forms.ComboBox cmb_lw_mod;
        private System.Windows.Forms.Label lbl_lw_adr;
        private System.Windows.Forms.ComboBox cmb_lw_adr;
        private System.Windows.Forms.Label lbl_lw_tx_interval;
        private HFT_Config_tool.WaterTextBox txt_lw_tx_interval;
        private System.Windows.Forms.Label lbl_lw_retry;
        private HFT_Config_tool.WaterTextBox txt_lw_retry;
        private System.Windows.Forms.Label lbl_lw_dr;
        private System.Windows.Forms.ComboBox cmb_lw_dr;
        private System.Windows.Forms.Label lbl_rx2_freq;
        private HFT_Config_tool.WaterTextBox txt_rx2_freq;
        private System.Windows.Forms.Label lbl_rx2_dr;
        private System.Windows.Forms.ComboBox cmb_rx2_dr;
        private System.Windows.Forms.Label lbl_lw_devaddr;
        private HFT_Config_tool.WaterTextBox txt_lw_devaddr;
        private System.Windows.Forms.Label lbl_lw_deveui;
        private HFT_Config_tool.WaterTextBox txt_lw_deveui;
        private System.Windows.Forms.Label lbl_lw_appeui;
        private HFT_Config_tool.WaterTextBox txt_lw_appeui;
        private System.Windows.Forms.Label lbl_lw_nwkskey;
        private HFT_Config_tool.WaterTextBox txt_lw_nwkskey;
        private System.Windows.Forms.Label lbl_lw_appskey;
        private HFT_Config_tool.WaterTextBox txt_lw_appskey;
        private System.Windows.Forms.Label lbl_lw_appkey;
        private HFT_Config_tool.WaterTextBox txt_lw_appkey;
        private System.Windows.Forms.Label lbl_link;
        private System.Windows.Forms.Label lbl_status;
        private System.Windows.Forms.Button btn_read;
        private System.Windows.Forms.Button btn_write;
        private System.Windows.Forms.ColumnHeader col_ch;
        private System.Windows.Forms.ColumnHeader col_freq;
        private System.Windows.Forms.ColumnHeader col_dr_min;
        private System.Windows.Forms.ColumnHeader col_dr_max;
        private HFT_Config_tool.DoubleBufferListView lst_chls;
        private System.Windows.Forms.Label lbl_ch_freq;
        private HFT_Config_tool.WaterTextBox txt_ch_freq;
        private System.Windows.Forms.Label lbl_ch_dr_min;
        private HFT_Config_tool.WaterTextBox txt_ch_dr_min;
        private System.Windows.Forms.Label lbl_ch_dr_max;
        private HFT_Config_tool.WaterTextBox txt_ch_dr_max;
        private System.Windows.Forms.Button btn_set;
        private System.Windows.Forms.Timer gui_timer;
    }
}
