// Replacement for the M2Mqtt client library, which no package registry serves: a small MQTT 3.1.1
// client with only the members EvreVia calls. Its events are raised on the client's own reader
// thread, never on the caller's.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using uPLibrary.Networking.M2Mqtt.Messages;

namespace uPLibrary.Networking.M2Mqtt.Messages
{
    public class MqttMsgPublishEventArgs : EventArgs
    {
        public MqttMsgPublishEventArgs(string topic, byte[] message, byte qosLevel, bool retain)
        {
            Topic = topic;
            Message = message;
            QosLevel = qosLevel;
            Retain = retain;
        }

        public string Topic { get; }
        public byte[] Message { get; }
        public byte QosLevel { get; }
        public bool Retain { get; }
    }
}

namespace uPLibrary.Networking.M2Mqtt
{
    /// <summary>
    /// This stub offers only TLSv1_2; M2Mqtt's enum also has None, SSLv3, TLSv1_0 and TLSv1_1.
    /// </summary>
    public enum MqttSslProtocols
    {
        TLSv1_2
    }

    /// <summary>
    /// Connect, Subscribe and Publish return nothing in this stub. In M2Mqtt, Connect returns the
    /// CONNACK return code, and Subscribe and Publish return the message id.
    /// </summary>
    public class MqttClient
    {
        private const int CONNECT = 1, CONNACK = 2, PUBLISH = 3, PUBACK = 4, PUBREC = 5, PUBREL = 6, PUBCOMP = 7,
            SUBSCRIBE = 8, SUBACK = 9, PINGREQ = 12, DISCONNECT = 14;

        private readonly string host;
        private readonly int port;
        private readonly bool secure;
        private TcpClient tcp;
        private Stream stream;
        private Timer pingTimer;
        private ushort packetId;
        private int closed;
        private readonly object writeLock = new object();
        private readonly AutoResetEvent subAck = new AutoResetEvent(false);

        public event EventHandler<MqttMsgPublishEventArgs> MqttMsgPublishReceived;
        public event EventHandler ConnectionClosed;

        public bool IsConnected { get; private set; }

        /// <summary>
        /// TLS 1.2 is the only protocol offered. The broker's certificate is checked against the
        /// system's trusted roots; EvreVia passes no CA or client certificate.
        /// </summary>
        public MqttClient(string brokerHostName, int brokerPort, bool secure, MqttSslProtocols sslProtocol, X509Certificate caCert, X509Certificate clientCert)
        {
            host = brokerHostName;
            port = brokerPort;
            this.secure = secure;
        }

        /// <summary>
        /// Opens the link and waits for CONNACK; throws when the broker can't be reached or refuses.
        /// </summary>
        public void Connect(string clientId, string username, string password, bool cleanSession, ushort keepAlivePeriod)
        {
            tcp = new TcpClient();
            tcp.Connect(host, port);
            stream = tcp.GetStream();
            if (secure)
            {
                SslStream ssl = new SslStream(stream, false);
                ssl.AuthenticateAsClient(host, null, SslProtocols.Tls12, false);
                stream = ssl;
            }

            bool hasUser = !string.IsNullOrEmpty(username);
            List<byte> body = new List<byte>();
            AddString(body, "MQTT");
            body.Add(4);
            body.Add((byte)((hasUser ? 0xC0 : 0) | (cleanSession ? 0x02 : 0)));
            AddId(body, keepAlivePeriod);
            AddString(body, clientId);
            if (hasUser)
            {
                AddString(body, username);
                AddString(body, password ?? "");
            }
            Send(CONNECT << 4, body);

            int type, flags;
            byte[] ack = ReadPacket(out type, out flags);
            if (type != CONNACK || ack[1] != 0)
            {
                tcp.Close();
                throw new IOException("The broker refused the connection.");
            }
            IsConnected = true;
            new Thread(ReadLoop) { IsBackground = true }.Start();
            if (keepAlivePeriod > 0)
            {
                pingTimer = new Timer(Ping, null, keepAlivePeriod * 1000, keepAlivePeriod * 1000);
            }
        }

        /// <summary>
        /// Subscribes and waits for SUBACK; throws when the link ends first.
        /// </summary>
        public void Subscribe(string[] topics, byte[] qosLevels)
        {
            List<byte> body = new List<byte>();
            AddId(body, NextId());
            for (int i = 0; i < topics.Length; i++)
            {
                AddString(body, topics[i]);
                body.Add(qosLevels[i]);
            }
            Send(SUBSCRIBE << 4 | 0x02, body);
            subAck.WaitOne();
            if (!IsConnected)
            {
                throw new IOException("The connection was closed.");
            }
        }

        /// <summary>
        /// Sends the message; the reader thread carries on the QoS 2 handshake (PUBREC, PUBREL).
        /// </summary>
        public void Publish(string topic, byte[] message, byte qosLevel, bool retain)
        {
            List<byte> body = new List<byte>();
            AddString(body, topic);
            if (qosLevel > 0)
            {
                AddId(body, NextId());
            }
            body.AddRange(message);
            Send(PUBLISH << 4 | qosLevel << 1 | (retain ? 1 : 0), body);
        }

        /// <summary>
        /// Sends DISCONNECT and shuts the link; the reader thread then raises ConnectionClosed.
        /// </summary>
        public void Disconnect()
        {
            Send(DISCONNECT << 4, new byte[0]);
            tcp.Client.Shutdown(SocketShutdown.Both);
        }

        private void ReadLoop()
        {
            try
            {
                while (true)
                {
                    int type, flags;
                    byte[] body = ReadPacket(out type, out flags);
                    switch (type)
                    {
                        case PUBLISH:
                            Received(flags, body);
                            break;
                        case PUBREC:
                            Send(PUBREL << 4 | 0x02, new[] { body[0], body[1] });
                            break;
                        case PUBREL:
                            Send(PUBCOMP << 4, new[] { body[0], body[1] });
                            break;
                        case SUBACK:
                            subAck.Set();
                            break;
                    }
                }
            }
            catch (Exception)
            {
            }
            Close();
        }

        private void Received(int flags, byte[] body)
        {
            int qos = (flags >> 1) & 0x03;
            int topicLength = body[0] << 8 | body[1];
            string topic = Encoding.UTF8.GetString(body, 2, topicLength);
            int start = 2 + topicLength;
            if (qos > 0)
            {
                Send((qos == 1 ? PUBACK : PUBREC) << 4, new[] { body[start], body[start + 1] });
                start += 2;
            }
            byte[] message = new byte[body.Length - start];
            Array.Copy(body, start, message, 0, message.Length);
            MqttMsgPublishReceived?.Invoke(this, new MqttMsgPublishEventArgs(topic, message, (byte)qos, (flags & 0x01) == 1));
        }

        /// <summary>
        /// Ends the link once, whatever ended it, and raises ConnectionClosed.
        /// </summary>
        private void Close()
        {
            if (Interlocked.Exchange(ref closed, 1) == 1)
            {
                return;
            }
            IsConnected = false;
            pingTimer?.Dispose();
            tcp.Close();
            subAck.Set();
            ConnectionClosed?.Invoke(this, EventArgs.Empty);
        }

        private void Ping(object state)
        {
            try
            {
                Send(PINGREQ << 4, new byte[0]);
            }
            catch (Exception)
            {
            }
        }

        private ushort NextId()
        {
            packetId = (ushort)(packetId % ushort.MaxValue + 1);
            return packetId;
        }

        private static void AddId(List<byte> body, ushort value)
        {
            body.Add((byte)(value >> 8));
            body.Add((byte)value);
        }

        private static void AddString(List<byte> body, string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            AddId(body, (ushort)bytes.Length);
            body.AddRange(bytes);
        }

        private void Send(int header, IEnumerable<byte> body)
        {
            List<byte> packet = new List<byte> { (byte)header };
            List<byte> rest = new List<byte>(body);
            int length = rest.Count;
            do
            {
                byte digit = (byte)(length % 128);
                length /= 128;
                packet.Add(length > 0 ? (byte)(digit | 0x80) : digit);
            } while (length > 0);
            packet.AddRange(rest);
            byte[] bytes = packet.ToArray();
            lock (writeLock)
            {
                stream.Write(bytes, 0, bytes.Length);
                stream.Flush();
            }
        }

        private byte[] ReadPacket(out int type, out int flags)
        {
            int first = ReadByte();
            type = first >> 4;
            flags = first & 0x0F;
            int length = 0, shift = 0, digit;
            do
            {
                digit = ReadByte();
                length |= (digit & 0x7F) << shift;
                shift += 7;
            } while ((digit & 0x80) != 0);
            byte[] body = new byte[length];
            for (int read = 0; read < length;)
            {
                int n = stream.Read(body, read, length - read);
                if (n == 0)
                {
                    throw new EndOfStreamException();
                }
                read += n;
            }
            return body;
        }

        private int ReadByte()
        {
            int b = stream.ReadByte();
            if (b < 0)
            {
                throw new EndOfStreamException();
            }
            return b;
        }
    }
}
