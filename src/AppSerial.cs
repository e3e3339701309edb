/*
 * Wraps one SerialPort opened at 115200 baud, 8 data bits, no parity and one stop bit, and passes
 * every received byte, one at a time, to the callback given to the constructor. Reads come from
 * the DataReceived event, or on Mono from a polling thread. The write, open and close methods
 * swallow exceptions and report success as a bool. Only the string write also logs what was sent.
 */
using System;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;


namespace HFT_Config_tool
{
    public class AppSerial
    {
        public delegate void DataHandle_Callback(byte dat);
        DataHandle_Callback datahandle_cb;

        SerialPort comm;

        public AppSerial(DataHandle_Callback cb)
        {
            comm = new SerialPort();
            comm.DataReceived += comm_DataReceived;
            comm.NewLine = "\r\n";
            // Mono does not implement ParityReplace and never raises DataReceived, so there one
            // background thread for this object's whole life polls the port instead.
            if (Type.GetType("Mono.Runtime") == null)
            {
                comm.ParityReplace = 0x3f; // '?'
            }
            else
            {
                Thread poll = new Thread(mono_poll);
                poll.IsBackground = true;
                poll.Start();
            }

            datahandle_cb = cb;
        }

        void mono_poll()
        {
            for (;;)
            {
                if (comm.IsOpen)
                {
                    // Polls every 5 ms while the port is open and reuses the event handler with
                    // null arguments; the handler never reads its arguments.
                    comm_DataReceived(comm, null);
                }
                Thread.Sleep(5);
            }
        }

        /// <summary>
        /// Runs on the SerialPort event thread or the poll thread, never the UI thread, so the
        /// callback must not touch controls directly. Any read error is swallowed and that chunk is
        /// lost.
        /// </summary>
        void comm_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            byte[] rx_buf = null;

            try
            {
                if (comm.BytesToRead > 0)
                {
                    rx_buf = new byte[comm.BytesToRead];
                    comm.Read(rx_buf, 0, rx_buf.Length);

                    for (int i = 0; i < rx_buf.Length; i++)
                    {
                        if (datahandle_cb != null)
                            datahandle_cb(rx_buf[i]);
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        public bool write(string text)
        {
            try
            {
                comm.Write(text);

                // Only sent text is passed to the log, with a timestamp and an arrow, and only
                // after Write succeeds.
                string content = System.DateTime.Now.ToString() + " -> " + text;
                App.LogWritter("log.txt", content);

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool write(byte[] buf, int offset, int count)
        {
            try
            {
                comm.Write(buf, offset, count);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool write_line(string line)
        {
            try
            {
                // WriteLine appends the "\r\n" set as NewLine in the constructor.
                comm.WriteLine(line);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool open(string port)
        {
            // An already open port returns true at once, even if a different port name is passed.
            if (comm.IsOpen == true)
            {
                return true;
            }

            try
            {
                comm.PortName = port;
                comm.BaudRate = 115200;
                comm.DataBits = 8;
                comm.Parity = Parity.None;
                comm.StopBits = StopBits.One;

                comm.Open();

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void close()
        {
            try
            {
                if (comm.IsOpen == true)
                {
                    comm.Close();
                }

                comm.Dispose();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Gives callers the raw port; calls made on it skip the bool-returning wrappers.
        /// </summary>
        public SerialPort get_ser()
        {
            return comm;
        }
    }
}
