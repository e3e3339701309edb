/*
 * Cuts a byte stream, fed in one byte at a time, into reply lines that start with '+' and end with
 * '\n', queues each finished line, and then validates and tokenizes them. The flow is
 * ack_receive_byte for every incoming byte, read_ack_line to take the oldest line, check_ack_line
 * to turn it into text, and split_ack_line to break it into fields. The queue is guarded by a
 * static lock shared by every instance, so bytes can be fed on one thread while lines are read on
 * another. ack_reset drops any half-built line and all queued lines.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;


namespace HFT_Config_tool
{
    public class AT
    {
        /// <summary>
        /// Static, so every AT instance locks on this one object even though each has its own
        /// queue.
        /// </summary>
        static object lock_ack_obj = new object();

        static byte ack_line_start = (byte)'+';
        static byte ack_line_end = (byte)'\n';

        public enum at_ack_sta_e
        {
            AT_ACK_STA_HEAD = 0,
            AT_ACK_STA_RX,
        }
        at_ack_sta_e ack_sta;

        Queue<byte[]> ack_lines = new Queue<byte[]>();
        byte[] ack_buf = new byte[2048];
        uint ack_wr_inx;

        public void ack_receive_byte(byte data)
        {
            // In HEAD every byte other than '+' is thrown away, so noise between replies never
            // reaches the queue.
            switch (ack_sta)
            {
                case at_ack_sta_e.AT_ACK_STA_HEAD:
                    if (data == ack_line_start)
                    {
                        ack_buf[0] = ack_line_start;
                        ack_wr_inx = 1;
                        ack_sta = at_ack_sta_e.AT_ACK_STA_RX;
                    }
                    break;
                case at_ack_sta_e.AT_ACK_STA_RX:
                    // When 2048 bytes are stored and no '\n' has come, the partial line and the
                    // current byte are dropped and the scan waits for the next '+'.
                    if (ack_wr_inx >= ack_buf.Length)
                    {
                        ack_sta = at_ack_sta_e.AT_ACK_STA_HEAD;
                        break;
                    }

                    ack_buf[ack_wr_inx++] = data;
                    if (data == ack_line_end)
                    {
                        ack_sta = at_ack_sta_e.AT_ACK_STA_HEAD;

                        // The copy is cut to the bytes actually written, so '+', the content and
                        // the '\n' are all kept; a CR before the '\n' stays in the line.
                        byte[] buf = new byte[ack_wr_inx];
                        Array.Copy(ack_buf, buf, buf.Length);
                        lock (lock_ack_obj)
                        {
                            ack_lines.Enqueue(buf);
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        public void ack_reset()
        {
            ack_sta = at_ack_sta_e.AT_ACK_STA_HEAD;
            ack_wr_inx = 0;
            lock (lock_ack_obj)
            {
                ack_lines.Clear();
            }
        }

        public byte[] read_ack_line()
        {
            byte[] buf;
            if (ack_lines.Count > 0)
            {
                lock (lock_ack_obj)
                {
                    buf = ack_lines.Dequeue();
                }
            }
            else
            {
                return null;
            }
            return buf;
        }

        public string check_ack_line(byte[] line)
        {
            if (line == null)
            {
                return null;
            }

            // A line must be longer than "+\n": length 2 or less returns null, so a reply needs at
            // least one byte between the markers.
            if (line.Length <= 2)
            {
                return null;
            }

            if (line[0] == ack_line_start && line[line.Length - 1] == ack_line_end)
            {
                byte x;
                // The final '\n' is skipped; every other byte must be printable ASCII (0x20 to
                // 0x7E) or a tab, CR or LF, or the whole line is rejected.
                for (int i = 0; i < (line.Length - 1); i++)
                {
                    x = line[i];
                    if (x != '\n' && x != '\r' && x != '\t')
                    {
                        if (x < ' ' || x > 126)
                        {
                            return null;
                        }
                    }
                }
            }
            else
            {
                return null;
            }

            return System.Text.Encoding.ASCII.GetString(line);
        }

        public string[] split_ack_line(string line)
        {
            if (line == null)
            {
                return null;
            }

            line = line.Replace("\t", "");
            line = line.Replace("\r", "");
            line = line.Replace("\n", "");
            line = line.ToUpper();

            // For example "+ok: 1, 2\r\n" becomes "+OK: 1, 2", then splits and trims to "+OK",
            // "1", "2"; the '+' stays on the first field.
            string[] parameters = line.Split(new char[] { ':', ',' });
            for (int i = 0; i < parameters.Length; i++)
            {
                parameters[i] = parameters[i].Trim();
            }

            return parameters;
        }
    }
}
