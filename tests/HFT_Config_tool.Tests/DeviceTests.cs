using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using Xunit;

namespace HFT_Config_tool
{
    /// <summary>
    /// Starts App once, with a new log and a comma locale, against the device stand-in
    /// (stubs/with-device) and keeps every message it sends to the window, so that each test can
    /// wait for the ones it needs.
    /// </summary>
    public class DeviceFixture
    {
        /// <summary>
        /// Only wait appends here, and entries are never removed, so an index into this list stays
        /// valid for the rest of the run.
        /// </summary>
        public readonly List<App.dev_gui_msg_t> seen = new List<App.dev_gui_msg_t>();

        public DeviceFixture()
        {
            // Deletes the log from an earlier run so that log() sees only this run's traffic;
            // File.Delete does nothing when the file is absent.
            File.Delete("log.txt");
            // A machine whose decimal separator is a comma: the device's numbers keep their '.'.
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.GetCultureInfo("de-DE");
            // Called only after the log is removed and the culture is set, so both are in place
            // before App sends its first message.
            App.app_task_start();
        }

        /// <summary>
        /// Waits for the first message of typ at or after index from; from moves past it.
        /// </summary>
        public App.dev_gui_msg_t wait(App.dev_gui_msg_e typ, ref int from, int seconds = 30)
        {
            // The deadline is fixed once; each pass below drains the queue, scans, and then sleeps
            // 20 ms.
            DateTime end = DateTime.Now.AddSeconds(seconds);
            for (;;)
            {
                // Every pending message is drained, whatever its type, so messages this call skips
                // are still in seen for later waits.
                while (App.dev_gui_msg.Count > 0)
                {
                    seen.Add(App.dev_gui_msg.recv());
                }
                // from also moves past messages that do not match, and the post-increment leaves
                // it just after the match. Example: seen holds CONNECT, READ_CONFIG_START,
                // READ_CONFIG_END; waiting for READ_CONFIG_START from 0 returns seen[1] and leaves
                // from at 2.
                for (; from < seen.Count; from++)
                {
                    if (seen[from].typ == typ)
                    {
                        return seen[from++];
                    }
                }
                // The deadline is checked only after a full drain and scan, so a message that
                // arrives just before the deadline is still found.
                Assert.True(DateTime.Now < end, "no " + typ + " in time");
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Waits until the first read after connecting has ended, and gives the index after it.
        /// </summary>
        public int ready()
        {
            // The scan starts at 0, so for every test after the first this returns at once with
            // the first read that ever ended.
            int from = 0;
            wait(App.dev_gui_msg_e.DEV_GUI_MSG_READ_CONFIG_END, ref from);
            // Gives the count of everything drained so far, not the index just after the matching
            // message, so later waits skip all earlier traffic.
            return seen.Count;
        }

        public App.dev_result_e run(App.dev_operate_cmd_e cmd)
        {
            // from is taken before the command is sent, so the reply is looked for only among
            // messages drained after this point.
            int from = seen.Count;
            App.dev_cmd_msg_t msg;
            msg.typ = cmd;
            msg.paras = null;
            App.dev_cmd_msg.send(msg);
            // A read command waits for READ_CONFIG_END; every other command waits for
            // WRITE_CONFIG_END. The result code of that message is returned.
            return wait(cmd == App.dev_operate_cmd_e.DEV_OPERATE_CMD_READ_CONFIG ?
                App.dev_gui_msg_e.DEV_GUI_MSG_READ_CONFIG_END : App.dev_gui_msg_e.DEV_GUI_MSG_WRITE_CONFIG_END, ref from).res;
        }

        /// <summary>
        /// Makes the write copies equal to the read copies, with arrays of their own.
        /// </summary>
        public void copy_read_to_write()
        {
            // Assignment copies each section's values; the two arrays of the lw section get new
            // arrays below, so edits to the write copy leave the read copy unchanged.
            App.hw_cfg_write = App.hw_cfg_read;
            App.ns_cfg_write = App.ns_cfg_read;
            App.p2p_cfg_write = App.p2p_cfg_read;
            App.sys_cfg_write = App.sys_cfg_read;
            App.lw_cfg_write = App.lw_cfg_read;
            App.lw_cfg_write.chl = (lw_chl_t[])App.lw_cfg_read.chl.Clone();
            App.lw_cfg_write.chls_sw_tab = (byte[])App.lw_cfg_read.chls_sw_tab.Clone();
        }

        public static string log()
        {
            // FileShare.ReadWrite lets the log be opened while App still holds it open for
            // writing.
            using (var stream = new FileStream("log.txt", FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }
    }

    /// <summary>
    /// xunit builds one DeviceFixture for every test class in this collection, and
    /// DisableParallelization stops the collection from running alongside other test collections.
    /// </summary>
    [CollectionDefinition("device", DisableParallelization = true)]
    public class DeviceCollection : ICollectionFixture<DeviceFixture>
    {
    }

    [Collection("device")]
    public class DeviceTests
    {
        readonly DeviceFixture fx;

        public DeviceTests(DeviceFixture fx)
        {
            this.fx = fx;
        }

        [Fact]
        public void connects_and_reads_the_device()
        {
            // The scan starts at 0, so this test checks the first connection whatever order the
            // tests run in.
            int from = 0;
            App.dev_gui_msg_t msg = fx.wait(App.dev_gui_msg_e.DEV_GUI_MSG_DEV_CONNECT, ref from);
            Assert.Equal("(/dev/ttyUSB0, 115200, 8, None, One)", msg.paras[0]);
            fx.wait(App.dev_gui_msg_e.DEV_GUI_MSG_READ_CONFIG_START, ref from);
            Assert.Equal(App.dev_result_e.DEV_RESULT_OK, fx.wait(App.dev_gui_msg_e.DEV_GUI_MSG_READ_CONFIG_END, ref from).res);
            Assert.Equal(5, App.lw_cfg_read.band);
            Assert.Equal(16, App.lw_cfg_read.chl.Length);
            Assert.Equal(868300000u, App.lw_cfg_read.chl[1].freq);
            Assert.Equal("00CF3BA3E3CC6CC2887CA4115725F521", App.lw_cfg_read.appkey);
        }

        [Fact]
        public void writes_changed_sections_and_reads_them_back()
        {
            fx.ready();
            fx.copy_read_to_write();
            // Each new value is derived from what was read, so the write is a real change whatever
            // an earlier test left. For example, 1 - role turns 0 into 1 and 1 into 0.
            int pwr = App.hw_cfg_read.rf_pwr + 1;
            int role = 1 - App.p2p_cfg_read.role;
            UInt32 freq = App.lw_cfg_read.chl[2].freq + 100000;
            bool chl_5 = App.is_chl_enable(App.lw_cfg_read.chls_sw_tab, 5);
            App.hw_cfg_write.rf_pwr = pwr;
            App.p2p_cfg_write.role = role;
            // The last two hex digits follow pwr, e.g. pwr 15 gives "0A0B0C0F", so devaddr changes
            // together with pwr.
            App.lw_cfg_write.devaddr = "0A0B0C" + pwr.ToString("X2");
            App.lw_cfg_write.chl[2].freq = freq;
            // Flips bit 5 of byte 0, which is channel 5 in the layout shown by
            // channel_mask_bit_layout, so the read-back must show channel 5's state inverted.
            App.lw_cfg_write.chls_sw_tab[0] ^= 1 << 5;

            Assert.Equal(App.dev_result_e.DEV_RESULT_OK, fx.run(App.dev_operate_cmd_e.DEV_OPERATE_CMD_WRITE_CONFIG));
            // The read replaces the read copies, so the asserts below check what the device now
            // holds, not the values that were written.
            Assert.Equal(App.dev_result_e.DEV_RESULT_OK, fx.run(App.dev_operate_cmd_e.DEV_OPERATE_CMD_READ_CONFIG));
            Assert.Equal(pwr, App.hw_cfg_read.rf_pwr);
            Assert.Equal(role, App.p2p_cfg_read.role);
            Assert.Equal("0A0B0C" + pwr.ToString("X2"), App.lw_cfg_read.devaddr);
            Assert.Equal(freq, App.lw_cfg_read.chl[2].freq);
            Assert.Equal(!chl_5, App.is_chl_enable(App.lw_cfg_read.chls_sw_tab, 5));
        }

        [Fact]
        public void write_without_channels_ends_unknown()
        {
            fx.ready();
            fx.copy_read_to_write();
            // With no channel array the write ends with DEV_RESULT_UNKNOWN rather than OK.
            App.lw_cfg_write.chl = null;
            Assert.Equal(App.dev_result_e.DEV_RESULT_UNKNOWN, fx.run(App.dev_operate_cmd_e.DEV_OPERATE_CMD_WRITE_CONFIG));
        }

        [Fact]
        public void ns_only_change_is_followed_by_sync()
        {
            fx.ready();
            fx.copy_read_to_write();
            App.ns_cfg_write.rf_freq = App.ns_cfg_read.rf_freq + 200000;
            Assert.Equal(App.dev_result_e.DEV_RESULT_OK, fx.run(App.dev_operate_cmd_e.DEV_OPERATE_CMD_WRITE_CONFIG));
            string log = DeviceFixture.log();
            // The search starts at the last NS write, so only a SYNC sent after this test's NS
            // write counts. If no NS write is logged, LastIndexOf gives -1 and Substring throws,
            // which fails the test.
            Assert.Contains(" -> AT+CFG=SYNC", log.Substring(log.LastIndexOf(" -> AT+CFG=NS,")));
        }

        [Fact]
        public void bad_channel_dr_marks_that_channel_not_rx2()
        {
            fx.ready();
            fx.copy_read_to_write();
            // The write still ends OK, and the read-back shows -1 as that channel's dr_max.
            App.lw_cfg_write.chl[0].dr_max = 16;
            Assert.Equal(App.dev_result_e.DEV_RESULT_OK, fx.run(App.dev_operate_cmd_e.DEV_OPERATE_CMD_WRITE_CONFIG));
            Assert.Equal(App.dev_result_e.DEV_RESULT_OK, fx.run(App.dev_operate_cmd_e.DEV_OPERATE_CMD_READ_CONFIG));
            Assert.Equal(-1, App.lw_cfg_read.chl[0].dr_max);
            // The stand-in starts with RX2 DR0, which no test changes.
            Assert.Equal(0, App.lw_cfg_read.rxwin2.dr);
        }

        static void signal(string sig)
        {
            // Sends the signal through kill to the process whose id is in DEVICE_PID. STOP freezes
            // the device and CONT resumes it; WaitForExit waits only for kill itself.
            Process.Start("kill", "-" + sig + " " + Environment.GetEnvironmentVariable("DEVICE_PID")).WaitForExit();
        }

        [Fact]
        public void heartbeat_finds_a_lost_device_again()
        {
            // Starting after the first read means only a disconnect that follows the pause can
            // match.
            int from = fx.ready();
            signal("STOP");
            try
            {
                fx.wait(App.dev_gui_msg_e.DEV_GUI_MSG_DEV_DISCONNECT, ref from, 10);
            }
            finally
            {
                // Runs even when the disconnect wait fails, so later tests find the device running
                // again.
                signal("CONT");
            }
            // After the device resumes, App has to reconnect and finish another read.
            fx.wait(App.dev_gui_msg_e.DEV_GUI_MSG_DEV_CONNECT, ref from);
            fx.wait(App.dev_gui_msg_e.DEV_GUI_MSG_READ_CONFIG_END, ref from);
        }

        [Fact]
        public void log_holds_commands_and_masks_keys()
        {
            fx.ready();
            string log = DeviceFixture.log();
            Assert.Contains(" -> AT+DEV\r\n", log);
            Assert.Contains(" <- +DEV: ", log);
            // The APPKEY value is logged as *** and the real key text must not appear anywhere in
            // the log.
            Assert.Contains(" <- +CFG: LW, APPKEY,***\r\n", log);
            Assert.DoesNotContain(App.lw_cfg_read.appkey, log);
        }
    }
}
