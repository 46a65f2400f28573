// Stand-in for the maker's Modbus library (NORVAVAN.Modbus): a Modbus TCP server.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace NORVAVAN.Modbus
{
    public enum ModbusType { TCPIP }

    /// <summary>
    /// Modbus TCP 服务器: answers function 3 (read holding registers) from NORVAVANRegisterData, other functions
    /// with an exception response. Each client runs on a background thread.
    /// </summary>
    public class NORVAVANModbus
    {
        private TcpListener _Listener;
        private readonly List<TcpClient> _Clients = new List<TcpClient>();

        /// <summary>
        /// True while the port is open.
        /// </summary>
        public bool IsStarted { get { return _Listener != null; } }

        /// <summary>
        /// Opens "address" or "address:port" (port 502 when none). A bad address or a busy port leaves IsStarted false.
        /// </summary>
        public void Start(ModbusType type, string connectString)
        {
            Stop();
            try
            {
                string host = connectString.Trim();
                int port = 502, i = host.LastIndexOf(':');
                if (i > 0 && host.IndexOf(':') == i)
                {
                    port = int.Parse(host.Substring(i + 1));
                    host = host.Substring(0, i);
                }
                IPAddress ip;
                if (!IPAddress.TryParse(host.Trim('[', ']'), out ip))
                {
                    ip = Array.Find(Dns.GetHostAddresses(host), a => a.AddressFamily == AddressFamily.InterNetwork);
                }
                TcpListener listener = new TcpListener(ip, port);
                listener.Start();
                _Listener = listener;
                new Thread(() => Accept(listener)) { IsBackground = true }.Start();
            }
            catch (Exception)
            {
                _Listener = null;
            }
        }

        /// <summary>
        /// Closes the port and the connected clients.
        /// </summary>
        public void Stop()
        {
            if (_Listener != null)
            {
                _Listener.Stop();
                _Listener = null;
            }
            lock (_Clients)
            {
                _Clients.ForEach(c => c.Close());
                _Clients.Clear();
            }
        }

        private void Accept(TcpListener listener)
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    lock (_Clients)
                    {
                        _Clients.Add(client);
                    }
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (Exception)
            {
                //监听已关闭
            }
        }

        /// <summary>
        /// Reads requests (MBAP header: transaction, protocol, length, unit; then the PDU) and answers each.
        /// </summary>
        private void Serve(TcpClient client)
        {
            try
            {
                NetworkStream stream = client.GetStream();
                byte[] header = new byte[7];
                while (Read(stream, header, 7))
                {
                    int length = header[4] << 8 | header[5];
                    byte[] pdu = new byte[Math.Max(length - 1, 0)];
                    if (length < 2 || !Read(stream, pdu, pdu.Length))
                    {
                        break;
                    }
                    byte[] answer = Answer(pdu);
                    byte[] reply = new byte[7 + answer.Length];
                    Array.Copy(header, reply, 4);
                    reply[4] = (byte)((answer.Length + 1) >> 8);
                    reply[5] = (byte)(answer.Length + 1);
                    reply[6] = header[6];
                    Array.Copy(answer, 0, reply, 7, answer.Length);
                    stream.Write(reply, 0, reply.Length);
                }
            }
            catch (Exception)
            {
                //客户端断开
            }
            lock (_Clients)
            {
                _Clients.Remove(client);
            }
            client.Close();
        }

        private static bool Read(NetworkStream stream, byte[] buffer, int count)
        {
            for (int n = 0, r; n < count; n += r)
            {
                if ((r = stream.Read(buffer, n, count - n)) <= 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Function 3 gives byte count + registers (big-endian); else exception 1 (function), 2 (address) or 3 (quantity).
        /// </summary>
        private static byte[] Answer(byte[] pdu)
        {
            byte code = 1;
            if (pdu[0] == 3 && pdu.Length >= 5)
            {
                int address = pdu[1] << 8 | pdu[2], quantity = pdu[3] << 8 | pdu[4];
                short[] values = null;
                if (quantity < 1 || quantity > 125)
                {
                    code = 3;
                }
                else if ((values = NORVAVANRegisterData.GetHoldingRegisters(address, quantity)) == null)
                {
                    code = 2;
                }
                else
                {
                    byte[] answer = new byte[2 + quantity * 2];
                    answer[0] = 3;
                    answer[1] = (byte)(quantity * 2);
                    for (int i = 0; i < quantity; i++)
                    {
                        answer[2 + i * 2] = (byte)(values[i] >> 8);
                        answer[3 + i * 2] = (byte)values[i];
                    }
                    return answer;
                }
            }
            return new byte[] { (byte)(pdu[0] | 0x80), code };
        }
    }

    /// <summary>
    /// 保持寄存器 (holding registers), 16 bits each. A short fills one register; an int fills two, the high word at
    /// the address and the low word at address + 1.
    /// </summary>
    public static class NORVAVANRegisterData
    {
        private static short[] _Registers = new short[0];
        private static readonly object _Lock = new object();

        /// <summary>
        /// Sizes the register block to count registers, all zero.
        /// </summary>
        public static void SetHoldingRegister(int count)
        {
            lock (_Lock)
            {
                _Registers = new short[count];
            }
        }

        /// <summary>
        /// Writes one register.
        /// </summary>
        public static void UpdateHoldingRegister(int address, short value)
        {
            lock (_Lock)
            {
                _Registers[address] = value;
            }
        }

        /// <summary>
        /// Writes two registers: the high word at address, the low word at address + 1.
        /// </summary>
        public static void UpdateHoldingRegister(int address, int value)
        {
            lock (_Lock)
            {
                _Registers[address] = (short)(value >> 16);
                _Registers[address + 1] = (short)value;
            }
        }

        /// <summary>
        /// A copy of count registers from address, or null when they lie outside the block.
        /// </summary>
        internal static short[] GetHoldingRegisters(int address, int count)
        {
            lock (_Lock)
            {
                if (address + count > _Registers.Length)
                {
                    return null;
                }
                short[] values = new short[count];
                Array.Copy(_Registers, address, values, 0, count);
                return values;
            }
        }
    }
}
