/*
 * Wraps one serial port fixed at 9600 baud, 8 data bits, no parity and one stop bit, and moves
 * data both ways through it. Writes open the port on demand, then send the caller's data as plain
 * text or as bytes, depending on CurrentTransmissionType. The outcome of each open, close or write
 * is reported through DisplayMsgCallback. Bytes arriving on the port are passed unchanged to
 * fp_RxDataInd from the SerialPort's DataReceived event, which runs on a worker thread rather than
 * the UI thread.
 */
using System;
using System.IO.Ports;
using System.Text;
using System.Windows;
using Application = System.Windows.Application;

namespace Pack
{
    public class ComManager
    {
        /// <summary>
        /// Kind of report passed to DisplayMsgCallback: Info carries echoes of sent data, and Error
        /// carries failure text.
        /// </summary>
        public enum MsgType
        {
            Info,
            Error
        };

        /// <summary>
        /// Chooses how WriteData turns its argument into bytes on the wire. The default value is
        /// Text, because it is the first member.
        /// </summary>
        public enum TransmissionType
        {
            Text,
            Hex
        };

        //send and receive delegation
        public delegate void DisplayMsgDelegate(MsgType msgType, string msg);

        public event DisplayMsgDelegate DisplayMsgCallback;


        /// <summary>
        /// Public, so callers can change settings or close the port directly, outside OpenPort and
        /// ClosePort.
        /// </summary>
        public SerialPort comPort;

        /// <summary>
        /// COM新数据接收回调处理
        /// </summary>
        public delegate void FP_ReceiveDataInd(byte[] data, uint length);

        /// <summary>
        /// Receives each chunk read in comPort_DataReceived. It runs on the serial event thread, so
        /// a handler that touches the UI must marshal to the dispatcher.
        /// </summary>
        public FP_ReceiveDataInd fp_RxDataInd;

        //currently selected transmission type
        public TransmissionType CurrentTransmissionType;

        /// <summary>
        /// construction
        /// </summary>
        /// <param name="PortName"></param>
        public ComManager(string PortName)
        {
            // The port is only configured here. It is opened by OpenPort, or on the first
            // WriteData call.
            comPort = new SerialPort();

            comPort.BaudRate = 9600;
            comPort.StopBits = StopBits.One;
            comPort.DataBits = 8;
            comPort.Parity = Parity.None;
            comPort.PortName = PortName;
            comPort.DataReceived += comPort_DataReceived;
        }

        /// <summary>
        /// Each byte becomes two hex digits and a space, then the whole string is upper-cased. For
        /// example, {10, 255} gives "0A FF " with a trailing space, which is why the capacity is
        /// three characters per byte.
        /// </summary>
        private string ByteToHex(byte[] comByte)
        {
            var strBuder = new StringBuilder(comByte.Length * 3);
            foreach (var data in comByte)
                strBuder.Append(Convert.ToString(data, 16).PadLeft(2, '0').PadRight(3, ' '));
            return strBuder.ToString().ToUpper();
        }

        /// <summary>
        /// Spaces are removed first, then each pair of characters is parsed as base 16. "0A 1f"
        /// becomes "0A1f", which gives 0x0A and 0x1F. An odd digit count or a non-hex character
        /// throws, and WriteData's outer catch reports that.
        /// </summary>
        private byte[] HexToByte(string msg)
        {
            msg = msg.Replace(" ", "");
            var comBuffer = new byte[msg.Length / 2];
            for (var i = 0; i < msg.Length; i += 2)
                comBuffer[i / 2] = Convert.ToByte(msg.Substring(i, 2), 16);
            return comBuffer;
        }

        /// <summary>
        /// Open Serial Port
        /// </summary>
        /// <returns></returns>
        public bool OpenPort()
        {
            try
            {
                // An already-open port returns true without clearing buffers or resetting
                // timeouts.
                if (!comPort.IsOpen)
                {
                    try
                    {
                        comPort.Open();
                    }
                    catch (Exception ex)
                    {
                        var message = string.Format("Com Port Open Error! " + ex.Message);
                        if (DisplayMsgCallback != null) DisplayMsgCallback(MsgType.Error, message);
                        return false;
                    }

                    // Clearing both buffers right after opening drops bytes queued before this
                    // session. The 5000 ms timeouts bound blocking Read and Write calls.
                    comPort.DiscardInBuffer();
                    comPort.DiscardOutBuffer();
                    comPort.WriteTimeout = 5000;
                    comPort.ReadTimeout = 5000;
                }

                return true;
            }
            catch (Exception ex)
            {
                // Failures after a successful Open, such as those from clearing buffers or setting
                // timeouts, are reported with MsgType.Info, not Error.
                var message = string.Format("Com Port Open Process Error!  " + ex.Message);
                if (DisplayMsgCallback != null) DisplayMsgCallback(MsgType.Info, message);
                return false;
            }
        }

        /// <summary>
        /// Close Serial Port
        /// </summary>
        /// <returns></returns>
        public bool ClosePort()
        {
            // Returns true both when the close succeeds and when the port was already closed.
            if (comPort.IsOpen)
                try
                {
                    comPort.Close();
                }
                catch (Exception ex)
                {
                    var message = string.Format("Error closing {0:S} {1}", comPort.PortName,
                        ex.Message);
                    if (DisplayMsgCallback != null) DisplayMsgCallback(MsgType.Error, message);
                    return false;
                }

            return true;
        }

        /// <summary>
        /// Read Data From Serial Port
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void comPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            try
            {
                // Only the bytes buffered at this moment are read, so one logical message may
                // reach fp_RxDataInd split across several events.
                var len = comPort.BytesToRead;
                var data = new byte[len];

                comPort.Read(data, 0, len);

                if (fp_RxDataInd != null)
                    fp_RxDataInd(data, (uint)data.Length);
            }
            catch (Exception ex)
            {
                // Errors are shown in a message box instead of being raised, because the event
                // fires on a background thread with no caller to catch them.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Write Data From Serial Port
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool WriteData(string msg)
        {
            var ret = true;
            // Opens the port lazily. If opening fails, OpenPort has already reported the error, so
            // this simply returns false.
            if (!comPort.IsOpen && !OpenPort())
                return false;

            switch (CurrentTransmissionType)
            {
                case TransmissionType.Text:
                    try
                    {
                        // Text mode sends the string through the SerialPort's own encoding. On
                        // success, the original string is echoed as Info.
                        comPort.Write(msg);

                        if (DisplayMsgCallback != null) DisplayMsgCallback(MsgType.Info, msg);
                    }
                    catch (Exception ex)
                    {
                        var message = string.Format("Error Writing To {0:S} (Text)\n" + ex.Message + "\n",
                            comPort.PortName);
                        if (DisplayMsgCallback != null) DisplayMsgCallback(MsgType.Error, message);
                        ret = false;
                    }

                    break;

                case TransmissionType.Hex:
                    try
                    {
                        // A parse failure here skips the inner try and lands in the outer catch,
                        // which reports it as a Com Port Error.
                        var buff = HexToByte(msg);
                        try
                        {
                            comPort.Write(buff, 0, buff.Length);

                            if (DisplayMsgCallback != null) DisplayMsgCallback(MsgType.Info, msg);
                        }
                        catch (Exception ex)
                        {
                            var message = string.Format("Error Writing To {0:S} (Hex)\n" + ex.Message + "\n",
                                comPort.PortName);
                            if (DisplayMsgCallback != null) DisplayMsgCallback(MsgType.Error, message);
                            // A failed write returns at once. A parse failure instead sets ret and
                            // falls through to the final return.
                            return false;
                        }
                    }
                    catch (Exception ex)
                    {
                        var message = string.Format(
                            "Com Port Error\n Port Number = {0:S} (Hex)\n" + ex.Message + "\n", comPort.PortName);
                        if (DisplayMsgCallback != null) DisplayMsgCallback(MsgType.Error, message);
                        ret = false;
                    }

                    break;

                // Reached only for values outside the two named members. It sends the string as
                // text without echoing it.
                default:
                    try
                    {
                        comPort.Write(msg);
                    }
                    catch (Exception ex)
                    {
                        var message = string.Format("Error Writing To {0:S} (Default)\n" + ex.Message + "\n",
                            comPort.PortName);
                        if (DisplayMsgCallback != null) DisplayMsgCallback(MsgType.Error, message);
                        ret = false;
                    }

                    break;
            }

            return ret;
        }

        /// <summary>
        /// Byte-array overload with the same lazy-open rule as the string version. Only Hex mode
        /// sends the bytes as they are.
        /// </summary>
        public bool WriteData(byte[] buff)
        {
            var ret = true;
            if (!comPort.IsOpen && !OpenPort())
                return false;

            switch (CurrentTransmissionType)
            {
                case TransmissionType.Hex:

                    try
                    {
                        try
                        {
                            comPort.Write(buff, 0, buff.Length);

                            if (DisplayMsgCallback != null)
                                DisplayMsgCallback(MsgType.Info, ByteToHex(buff));
                        }
                        catch (Exception ex)
                        {
                            var message = string.Format("Error Writing To {0:S} (Hex)\n" + ex.Message + "\n",
                                comPort.PortName);
                            if (DisplayMsgCallback != null) DisplayMsgCallback(MsgType.Error, message);
                            return false;
                        }
                    }
                    catch (Exception ex)
                    {
                        var message = string.Format(
                            "Com Port Error\n Port Number = {0:S} (Hex)\n" + ex.Message + "\n", comPort.PortName);
                        if (DisplayMsgCallback != null) DisplayMsgCallback(MsgType.Error, message);
                        ret = false;
                    }

                    break;

                // This also covers Text mode. The bytes are sent as their hex spelling, so {0x0A,
                // 0xFF} goes out as the characters "0A FF ", not as two raw bytes.
                default:
                    try
                    {
                        comPort.Write(ByteToHex(buff));
                    }
                    catch (Exception ex)
                    {
                        var message = string.Format("Error Writing To {0:S} (Default)\n" + ex.Message + "\n",
                            comPort.PortName);
                        if (DisplayMsgCallback != null) DisplayMsgCallback(MsgType.Error, message);
                        ret = false;
                    }

                    break;
            }

            return ret;
        }
    }
}
