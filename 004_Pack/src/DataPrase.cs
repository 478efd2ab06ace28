/*
 * Cuts a raw byte stream into fixed-format frames. Enqueue appends bytes to m_buffer and calls
 * Prase. Prase keeps calling Find and, while a whole frame sits at the front, moves it into a new
 * array and raises praseEvent with it. A frame starts with 0xAA, carries cmd_code in bytes 2–3 and
 * a big-endian total length (1–5000) in bytes 4–5, and ends with 0xff. On a mismatch Find drops
 * one byte and rescans, so junk is shed byte by byte, and a partial frame stays buffered until
 * more bytes arrive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO.Ports;

namespace Pack
{
    public class DataPrase
    {
        public delegate void PraseHandle(object data);
        public event PraseHandle praseEvent;
        /// <summary>
        /// Holds received bytes that are not yet consumed; only Enqueue adds to it and only Find
        /// and Dequeue remove from it.
        /// </summary>
        List<byte> m_buffer = new List<byte>();

        byte[] buff = new byte[1];
        /// <summary>
        /// Overwritten by each Find with the current frame's length; Prase reads it right after
        /// Find returns true.
        /// </summary>
        int length = 9;
        short cmd_code = 0x00;
        private int Prase()
        {
            int res = 0;
            while (Find())
            {
                // A fresh array per frame, so a handler may keep the array it receives.
                buff = new byte[length];
                Dequeue(buff, 0, length);
                if (praseEvent != null)
                {
                    praseEvent(buff);
                }
                res++;
            }
            return res;
        }
        private bool Find()
        {
        retry:
            while (true)
            {
                // Fewer than six bytes cannot hold the header through the length field, so Find
                // waits for more data.
                if (m_buffer.Count < 6) return false;
                int head_index = m_buffer.FindIndex(o => o == 0xAA);
                //没有头直接返回
                if (head_index == -1)
                {
                    // With no 0xAA anywhere, none of the buffered bytes can start a frame, so all
                    // are dropped.
                    m_buffer.Clear();
                    return false;
                }
                else if (head_index == 0)
                {
                    break;
                }
                else
                {
                    //移除头的前面数据
                    m_buffer.RemoveRange(0, head_index);
                    //判定帧头
                    if (m_buffer.Count > 1)
                    {
                        if (m_buffer[1] == 0x08 || m_buffer[1] == 0x09)  //主控板校验 必须收到两个主机发来帧头
                        {
                            break;

                        }
                        else
                        {

                            
                            m_buffer.RemoveRange(0, 1);
                        }
                    }
                    else
                    {
                        break;
                    }
                }
            }
           
            if (m_buffer.Count < 6) return false;
            //获取长度
            length = ((m_buffer[4]&0xff) << 8) + m_buffer[5];
            if (length > 5000 || length < 1)
            {

               

                m_buffer.RemoveRange(0, 1);
                Console.WriteLine("---------------①解析错误:长度异常---------------");
                goto retry;
            }
            //获取命令代码
            if (BitConverter.ToInt16(new byte[] { m_buffer[2], m_buffer[3] }, 0) != cmd_code)
            {               
                m_buffer.RemoveRange(0, 1);
                Console.WriteLine("---------------解析错误:命令错误---------------");

                goto retry;
            }
            // If fewer than length bytes are buffered, Find returns false and the partial frame
            // waits for the next Enqueue.
            if (m_buffer[0] == 0xAA && m_buffer.Count >= length)
            {
                //0xff 
                if (m_buffer[length - 1] == 0xff)
                {
                    return true;
                }
                else
                {
                    Console.WriteLine("---------------②解析错误:结尾判断异常---------------");
                    m_buffer.RemoveRange(0, 1);
                    goto retry;
                }
            }
            return false;
        }

        private void Dequeue(byte[] buffer, int offset, int size)
        {
            m_buffer.CopyTo(0, buffer, offset, size);
            // Removes exactly the copied bytes from the front, leaving any following frame's bytes
            // in place.
            m_buffer.RemoveRange(0, size);
        }

        /// <summary>
        /// 压入
        /// </summary>
        /// <param name="buffer"></param>
        public void Enqueue(byte[] buffer)
        {
            m_buffer.AddRange(buffer);
            Prase();
        }

        public void InitCode(Int16 code)
        {
            // Must be set before data arrives, because frames whose bytes 2–3 differ from it are
            // discarded.
            cmd_code = code;
        }
    }
}
