// Stand-in for Microsoft SQL Server: the TDS 7.4 protocol side (prelogin, login, SQL batches and
// RPC calls) on a loopback TCP port. All storage and queries are handed to SqlEngine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SqlServerStandIn
{
    public class TdsServer
    {
        private TcpListener _listener;
        private SqlEngine _engine;
        private List<TcpClient> _clients = new List<TcpClient>();

        public TdsServer(int port, string dataFolder, string saPassword)
        {
            _engine = new SqlEngine(dataFolder, saPassword);
            // Binds to the loopback address only, so unlike SQL Server it takes no connections
            // from other machines.
            _listener = new TcpListener(IPAddress.Loopback, port);
        }

        public int Port
        {
            get { return ((IPEndPoint)_listener.LocalEndpoint).Port; }
        }

        public void Start()
        {
            _listener.Start();
            Thread thread = new Thread(acceptClients);
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// Closes the listener, every client connection and the SQLite files.
        /// </summary>
        public void Stop()
        {
            _listener.Stop();
            lock (_clients)
                foreach (TcpClient client in _clients)
                    client.Close();
            _engine.Close();
        }

        private void acceptClients()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = _listener.AcceptTcpClient();
                }
                catch
                {
                    return;
                }
                lock (_clients)
                    _clients.Add(client);
                Thread thread = new Thread(() => new TdsSession(client, _engine).Run());
                thread.IsBackground = true;
                thread.Start();
            }
        }
    }

    /// <summary>
    /// One client connection: reads request messages and answers each with one reply message.
    /// </summary>
    class TdsSession
    {
        private TcpClient _client;
        private NetworkStream _stream;
        private SqlEngine _engine;
        private string _loginDatabase = "master";
        private string _database = "master";
        private byte _packetId;

        public TdsSession(TcpClient client, SqlEngine engine)
        {
            _client = client;
            _engine = engine;
        }

        public void Run()
        {
            try
            {
                using (_client)
                {
                    _stream = _client.GetStream();
                    while (true)
                    {
                        byte type;
                        byte status;
                        byte[] message = readMessage(out type, out status);
                        if (message == null)
                            return;
                        // The reset-connection bit puts the session back on its login database.
                        if ((status & 0x08) != 0)
                            _database = _loginDatabase;
                        TdsWriter reply = new TdsWriter();
                        bool keepOpen = true;
                        if (type == 0x12)
                            reply.PreloginResponse();
                        else if (type == 0x10)
                            keepOpen = login(message, reply);
                        else if (type == 0x01)
                            batch(message, reply);
                        else if (type == 0x03)
                            rpc(message, reply);
                        else if (type == 0x06)
                            reply.Done(TdsWriter.DoneToken, 0x20, 0);
                        else
                            reply.Done(TdsWriter.DoneToken, 0, 0);
                        send(reply.ToArray());
                        if (!keepOpen)
                            return;
                    }
                }
            }
            catch (Exception e)
            {
                if (!(e is IOException || e is SocketException || e is ObjectDisposedException))
                    Console.Error.WriteLine("SQL Server stand-in: " + e);
            }
        }

        private bool login(byte[] message, TdsWriter reply)
        {
            string user = loginField(message, 40);
            string database = loginField(message, 68);
            int passwordOffset = BitConverter.ToUInt16(message, 44);
            byte[] password = new byte[BitConverter.ToUInt16(message, 46) * 2];
            for (int i = 0; i < password.Length; i++)
            {
                int b = message[passwordOffset + i] ^ 0xA5;
                password[i] = (byte)(((b & 0x0F) << 4) | (b >> 4));
            }
            try
            {
                _database = _engine.Login(user, Encoding.Unicode.GetString(password), database);
                _loginDatabase = _database;
            }
            catch (TSqlException e)
            {
                reply.Error(e.Number, e.Message, 14);
                reply.Done(TdsWriter.DoneToken, 0x02, 0);
                return false;
            }
            reply.EnvChangeDatabase(_database, "master");
            reply.EnvChangeCollation();
            reply.LoginAck();
            reply.Done(TdsWriter.DoneToken, 0, 0);
            return true;
        }

        private static string loginField(byte[] message, int position)
        {
            return Encoding.Unicode.GetString(message, BitConverter.ToUInt16(message, position),
                                              BitConverter.ToUInt16(message, position + 2) * 2);
        }

        private void batch(byte[] message, TdsWriter reply)
        {
            int headers = BitConverter.ToInt32(message, 0);
            string sql = Encoding.Unicode.GetString(message, headers, message.Length - headers);
            reply.Results(_engine.Execute(ref _database, sql, null), TdsWriter.DoneToken);
        }

        private void rpc(byte[] message, TdsWriter reply)
        {
            int position = BitConverter.ToInt32(message, 0);
            int nameLength = BitConverter.ToUInt16(message, position);
            position += 2;
            string name;
            if (nameLength == 0xFFFF)
            {
                int id = BitConverter.ToUInt16(message, position);
                // Of the numbered system procedures, only 10 (sp_executesql) is given its name;
                // others that SQL Server accepts, such as sp_prepare and sp_execute, reach the
                // engine only as "procedure id n".
                name = id == 10 ? "sp_executesql" : "procedure id " + id;
                position += 2;
            }
            else
            {
                name = Encoding.Unicode.GetString(message, position, nameLength * 2);
                position += nameLength * 2;
            }
            position += 2;
            List<KeyValuePair<string, object>> parameters = new List<KeyValuePair<string, object>>();
            List<SqlResult> results;
            try
            {
                while (position < message.Length)
                {
                    int length = message[position++];
                    string parameterName = Encoding.Unicode.GetString(message, position, length * 2);
                    // The parameter's status byte is skipped, so an output parameter never gets a
                    // value sent back, unlike in SQL Server.
                    position += length * 2 + 1;
                    parameters.Add(new KeyValuePair<string, object>(parameterName, readValue(message, ref position)));
                }
                results = _engine.ExecuteProcedure(ref _database, name, parameters);
            }
            catch (TSqlException e)
            {
                results = new List<SqlResult> { new SqlResult { Error = e } };
            }
            reply.Results(results, TdsWriter.DoneInProcToken);
            reply.ReturnStatus(results.Exists(r => r.Error != null) ? -6 : 0);
            reply.Done(TdsWriter.DoneProcToken, 0, 0);
        }

        /// <summary>
        /// Reads one RPC parameter value: NVARCHAR (also as PLP), INTN, BITN and FLTN.
        /// </summary>
        private static object readValue(byte[] message, ref int position)
        {
            byte type = message[position++];
            if (type == 0xE7)
            {
                int maxLength = BitConverter.ToUInt16(message, position);
                position += 7;
                byte[] bytes;
                if (maxLength == 0xFFFF)
                    bytes = readPlp(message, ref position);
                else
                {
                    int length = BitConverter.ToUInt16(message, position);
                    position += 2;
                    bytes = null;
                    if (length != 0xFFFF)
                    {
                        bytes = new byte[length];
                        Array.Copy(message, position, bytes, 0, length);
                        position += length;
                    }
                }
                return bytes == null ? (object)DBNull.Value : Encoding.Unicode.GetString(bytes);
            }
            if (type == 0x26 || type == 0x68 || type == 0x6D)
            {
                int size = message[position + 1];
                position += 2;
                object value = DBNull.Value;
                if (size == 1)
                    value = type == 0x68 ? (object)(message[position] != 0) : message[position];
                else if (size == 2)
                    value = BitConverter.ToInt16(message, position);
                else if (size == 4)
                    value = type == 0x6D ? (object)BitConverter.ToSingle(message, position) : BitConverter.ToInt32(message, position);
                else if (size == 8)
                    value = type == 0x6D ? (object)BitConverter.ToDouble(message, position) : BitConverter.ToInt64(message, position);
                position += size;
                return value;
            }
            // Only the types above are read; SQL Server also accepts dates, decimals, binary and
            // more, and any of these makes the whole call end in this error here.
            throw new TSqlException(8016, "The SQL Server stand-in takes no parameter of TDS type 0x" + type.ToString("X2") + ".");
        }

        private static byte[] readPlp(byte[] message, ref int position)
        {
            ulong total = BitConverter.ToUInt64(message, position);
            position += 8;
            if (total == ulong.MaxValue)
                return null;
            MemoryStream bytes = new MemoryStream();
            while (true)
            {
                int chunk = BitConverter.ToInt32(message, position);
                position += 4;
                if (chunk == 0)
                    return bytes.ToArray();
                bytes.Write(message, position, chunk);
                position += chunk;
            }
        }

        /// <summary>
        /// Reads packets until the end-of-message bit and returns their payloads joined, or null at
        /// the end of the stream.
        /// </summary>
        private byte[] readMessage(out byte type, out byte status)
        {
            MemoryStream message = new MemoryStream();
            byte[] header = new byte[8];
            type = 0;
            status = 0;
            while (true)
            {
                if (!readExactly(header, 8))
                    return null;
                if (message.Length == 0)
                {
                    type = header[0];
                    status = header[1];
                }
                byte[] payload = new byte[((header[2] << 8) | header[3]) - 8];
                if (!readExactly(payload, payload.Length))
                    return null;
                message.Write(payload, 0, payload.Length);
                if ((header[1] & 0x01) != 0)
                    return message.ToArray();
            }
        }

        private bool readExactly(byte[] buffer, int count)
        {
            int done = 0;
            while (done < count)
            {
                int read = _stream.Read(buffer, done, count - done);
                if (read == 0)
                    return false;
                done += read;
            }
            return true;
        }

        private void send(byte[] data)
        {
            // Replies always go out in packets of 4096 bytes, whatever packet size the client
            // asked for at login; SQL Server uses the size agreed at login.
            const int payloadSize = 4088;
            int offset = 0;
            do
            {
                int length = Math.Min(payloadSize, data.Length - offset);
                bool last = offset + length >= data.Length;
                byte[] packet = new byte[length + 8];
                packet[0] = 0x04;
                packet[1] = (byte)(last ? 0x01 : 0x00);
                packet[2] = (byte)((length + 8) >> 8);
                packet[3] = (byte)(length + 8);
                packet[6] = ++_packetId;
                Array.Copy(data, offset, packet, 8, length);
                _stream.Write(packet, 0, packet.Length);
                offset += length;
            } while (offset < data.Length);
        }
    }
}
