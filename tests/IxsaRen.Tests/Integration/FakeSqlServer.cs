/*
 * Listens on a free loopback port and runs one background thread per accepted connection, each
 * reading client messages, answering them, and writing the reply back in packets. Sign-in and
 * database switches are answered directly; every other batch and each sp_executesql call becomes a
 * FakeSqlCall, is logged in Calls and passed to the handler, and the FakeSqlResult it returns is
 * encoded as rows, a done count and output parameter values. The current database is kept per
 * connection and stamped on each call, and Dispose ends the accept loop and closes each accepted
 * client.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace IxsaRen.Tests.Integration
{
    /// <summary>
    /// Test double for SQL Server on 127.0.0.1: speaks enough TDS 7.4 (no encryption) for SqlClient to sign in,
    /// change database, send batches and sp_executesql calls and read output parameters and rows. What a
    /// statement answers is decided by the test's handler, given the statement text and its parameters.
    /// </summary>
    internal sealed class FakeSqlServer : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system pick a free port, which DataSource then reports.
        /// </summary>
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly Func<FakeSqlCall, FakeSqlResult> handler;
        private readonly List<TcpClient> clients = new List<TcpClient>();
        /// <summary>
        /// Set by Dispose and read by the accept and serve threads; volatile so they see the change
        /// without a lock.
        /// </summary>
        private volatile bool stopped;

        public FakeSqlServer(Func<FakeSqlCall, FakeSqlResult> handler)
        {
            this.handler = handler;
            listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Host and port in the comma form SqlClient accepts as a data source.
        /// </summary>
        public string DataSource => "127.0.0.1," + ((IPEndPoint)listener.LocalEndpoint).Port;

        /// <summary>
        /// Written by serve threads under a lock on the list itself, in the order calls arrive
        /// across connections.
        /// </summary>
        public List<FakeSqlCall> Calls { get; } = new List<FakeSqlCall>();

        public void Dispose()
        {
            stopped = true;
            // Stopping the listener makes the blocked AcceptTcpClient throw, which ends Accept;
            // closing the clients ends their Serve loops through the IOException or
            // ObjectDisposedException they then hit.
            listener.Stop();
            lock (clients)
            {
                clients.ForEach(c => c.Close());
            }
        }

        private void Accept()
        {
            while (!stopped)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch
                {
                    // Any accept failure, including the one Dispose causes, ends the loop.
                    return;
                }
                lock (clients)
                {
                    clients.Add(client);
                }
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        private void Serve(TcpClient client)
        {
            // Per-connection state: master until the login or a use batch names another database.
            var database = "master";
            try
            {
                using (var stream = client.GetStream())
                {
                    while (!stopped)
                    {
                        // A null message means the client closed the connection before another
                        // header.
                        var message = ReadMessage(stream, out var type);
                        if (message == null)
                        {
                            return;
                        }
                        // Reply tokens are collected in memory and sent as one message after the
                        // switch.
                        var reply = new BinaryWriter(new MemoryStream(), Encoding.Unicode);
                        switch (type)
                        {
                            case 0x12: // prelogin
                                // The same fixed bytes answer every prelogin; the request's
                                // contents are not read.
                                reply.Write(new byte[] { 0x00, 0, 16, 0, 6, 0x01, 0, 22, 0, 1, 0x02, 0, 23, 0, 1, 0xFF, 13, 0, 0x10, 0, 0, 0, 2, 0 });
                                break;
                            case 0x10: // login
                                // Bytes 68 and 70 of the login record hold the database name's
                                // offset and its length in characters; the name is UTF-16, so it
                                // spans cch * 2 bytes, and a zero length keeps master.
                                var ib = BitConverter.ToUInt16(message, 68);
                                var cch = BitConverter.ToUInt16(message, 70);
                                if (cch > 0)
                                {
                                    database = Encoding.Unicode.GetString(message, ib, cch * 2);
                                }
                                // The login reply reports the database, then the collation, then
                                // an acknowledgement carrying the program name, and ends with a
                                // done token.
                                WriteDatabaseChange(reply, database);
                                // The server collation (Latin1 general, code page 1252), used for varchar parameters.
                                reply.Write(new byte[] { 0xE3, 8, 0, 7, 5, 0x09, 0x04, 0xD0, 0x00, 0x34, 0 });
                                reply.Write((byte)0xAD);
                                var prog = Encoding.Unicode.GetBytes("Fake");
                                // The length counts the writes that follow: one byte, four bytes,
                                // the name's character count, the name and four bytes; Fake gives
                                // 1 + 4 + 1 + 8 + 4 = 18.
                                reply.Write((ushort)(1 + 4 + 1 + prog.Length + 4));
                                reply.Write((byte)1);
                                reply.Write(new byte[] { 0x74, 0, 0, 4 });
                                // Character count of the name, matching the four characters of
                                // Fake.
                                reply.Write((byte)4);
                                reply.Write(prog);
                                reply.Write(new byte[] { 13, 0, 0, 0 });
                                WriteDone(reply, 0xFD, 0, 0);
                                break;
                            case 0x01: // batch
                                // The first four bytes hold the length of the headers that lead
                                // the batch; the SQL text is the rest of the message, as UTF-16.
                                var sql = Encoding.Unicode.GetString(message, BitConverter.ToInt32(message, 0), message.Length - BitConverter.ToInt32(message, 0));
                                // A batch that is exactly use [name], in any case, only switches
                                // the database; it is neither recorded nor passed to the handler.
                                var use = System.Text.RegularExpressions.Regex.Match(sql, @"^use \[(.*)\]$", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                                if (use.Success)
                                {
                                    database = use.Groups[1].Value;
                                    WriteDatabaseChange(reply, database);
                                    WriteDone(reply, 0xFD, 0, 0);
                                    break;
                                }
                                // Any other batch goes to the handler with no parameters; its rows
                                // come first, then a done token carrying RowsAffected.
                                var batchResult = Run(new FakeSqlCall(database, sql, new List<FakeSqlParameter>()));
                                WriteRows(reply, batchResult);
                                WriteDone(reply, 0xFD, 0x10, batchResult.RowsAffected);
                                break;
                            case 0x03: // rpc: sp_executesql
                                var call = ReadRpc(message, database);
                                var result = Run(call);
                                WriteRows(reply, result);
                                WriteDone(reply, 0xFF, 0x10, result.RowsAffected);
                                // After the statement's done token comes this token with a zero
                                // int, then one value for each output parameter.
                                reply.Write((byte)0x79);
                                reply.Write(0);
                                // Ordinals start at 2 for the first parameter the handler sees,
                                // since ReadRpc drops the statement and the declaration list,
                                // which sit at ordinals 0 and 1.
                                var ordinal = (ushort)1;
                                foreach (var parameter in call.Parameters)
                                {
                                    ordinal++;
                                    if (parameter.IsOutput)
                                    {
                                        // An output the handler did not set is sent as null, as
                                        // TryGetValue leaves value null.
                                        result.Outputs.TryGetValue(parameter.Name, out var value);
                                        WriteReturnValue(reply, ordinal, parameter, value);
                                    }
                                }
                                WriteDone(reply, 0xFE, 0, 0);
                                break;
                            default:
                                // Other message types get no reply; the loop goes on to the next
                                // message.
                                continue;
                        }
                        WriteMessage(stream, ((MemoryStream)reply.BaseStream).ToArray());
                    }
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
        }

        private FakeSqlResult Run(FakeSqlCall call)
        {
            lock (Calls)
            {
                Calls.Add(call);
            }
            // A handler returning null yields an empty result: no result set, no outputs and zero
            // rows affected.
            return handler(call) ?? new FakeSqlResult();
        }

        /// <summary>
        /// Joins the packets of one message; each packet starts with an 8-byte header whose first
        /// byte is the type, whose bytes 2 and 3 give the big-endian packet length including the
        /// header, and whose bit 0 of byte 1 marks the last packet, so a 4008-byte packet carries
        /// 4000 data bytes.
        /// </summary>
        private static byte[] ReadMessage(Stream stream, out byte type)
        {
            type = 0;
            var data = new MemoryStream();
            while (true)
            {
                var header = ReadExactly(stream, 8);
                if (header == null)
                {
                    // The stream ended at a packet boundary, which Serve reads as the client
                    // leaving.
                    return null;
                }
                type = header[0];
                var length = (header[2] << 8) | header[3];
                data.Write(ReadExactly(stream, length - 8), 0, length - 8);
                if ((header[1] & 0x01) != 0)
                {
                    return data.ToArray();
                }
            }
        }

        /// <summary>
        /// Loops because one Read may return fewer bytes than asked; null if the stream ends first.
        /// </summary>
        private static byte[] ReadExactly(Stream stream, int count)
        {
            var buffer = new byte[count];
            var read = 0;
            while (read < count)
            {
                var n = stream.Read(buffer, read, count - read);
                if (n == 0)
                {
                    return null;
                }
                read += n;
            }
            return buffer;
        }

        /// <summary>
        /// Splits a reply into packets of at most 4000 data bytes with packet numbers counting from
        /// 1; 9000 bytes go as 4000, 4000 and 1000, and only the third is flagged last.
        /// </summary>
        private static void WriteMessage(Stream stream, byte[] data)
        {
            const int chunk = 4000;
            var packet = (byte)1;
            // The offset == 0 test lets an empty reply still go out as one header-only packet
            // flagged last.
            for (var offset = 0; offset < data.Length || offset == 0; offset += chunk)
            {
                var size = Math.Min(chunk, data.Length - offset);
                var last = offset + size >= data.Length;
                var header = new byte[] { 0x04, (byte)(last ? 1 : 0), (byte)((size + 8) >> 8), (byte)(size + 8), 0, 0, packet++, 0 };
                stream.Write(header, 0, 8);
                stream.Write(data, offset, size);
                if (last)
                {
                    break;
                }
            }
            stream.Flush();
        }

        private static void WriteDatabaseChange(BinaryWriter w, string database)
        {
            var name = Encoding.Unicode.GetBytes(database);
            w.Write((byte)0xE3);
            // The length covers the type byte, the name's character count, the name bytes and an
            // empty old value; master is 12 bytes, giving 15.
            w.Write((ushort)(1 + 1 + name.Length + 1));
            w.Write((byte)1);
            w.Write((byte)database.Length);
            w.Write(name);
            w.Write((byte)0);
        }

        /// <summary>
        /// Each done token here is 13 bytes: token, status, a zero ushort, then the count as an
        /// 8-byte long.
        /// </summary>
        private static void WriteDone(BinaryWriter w, byte token, ushort status, long count)
        {
            w.Write(token);
            w.Write(status);
            w.Write((ushort)0);
            w.Write(count);
        }

        private static FakeSqlCall ReadRpc(byte[] m, string database)
        {
            var r = new BinaryReader(new MemoryStream(m), Encoding.Unicode);
            // The first four bytes give the length of the leading headers, which are skipped.
            r.BaseStream.Position = r.ReadInt32();
            // Only calls by procedure id are read, which a 0xFFFF name length announces.
            if (r.ReadUInt16() != 0xFFFF)
            {
                throw new NotSupportedException("Only sp_executesql calls are served.");
            }
            r.ReadUInt16(); // proc id 10
            r.ReadUInt16(); // option flags
            var parameters = new List<FakeSqlParameter>();
            while (r.BaseStream.Position < r.BaseStream.Length)
            {
                // Names are UTF-16, with their length given in characters.
                var name = Encoding.Unicode.GetString(r.ReadBytes(r.ReadByte() * 2));
                var status = r.ReadByte();
                var p = new FakeSqlParameter { Name = name, IsOutput = (status & 1) != 0, Type = r.ReadByte() };
                // The raw type info is kept so WriteReturnValue can echo it back for output
                // parameters.
                var typeInfo = new MemoryStream();
                typeInfo.WriteByte(p.Type);
                switch (p.Type)
                {
                    case 0x26: case 0x68: case 0x6F: // intn, bitn, datetimen
                        p.MaxLength = r.ReadByte();
                        typeInfo.WriteByte((byte)p.MaxLength);
                        break;
                    case 0xA7: case 0xAF: case 0xE7: case 0xEF: // varchar, char, nvarchar, nchar
                        p.MaxLength = r.ReadUInt16();
                        typeInfo.Write(BitConverter.GetBytes((ushort)p.MaxLength), 0, 2);
                        // The five bytes after a character type's length are copied unchanged into
                        // the type info.
                        typeInfo.Write(r.ReadBytes(5), 0, 5);
                        break;
                    case 0xA5: case 0xAD: // varbinary, binary
                        p.MaxLength = r.ReadUInt16();
                        typeInfo.Write(BitConverter.GetBytes((ushort)p.MaxLength), 0, 2);
                        break;
                    case 0x23: case 0x63: // text, ntext
                        p.MaxLength = r.ReadInt32();
                        typeInfo.Write(BitConverter.GetBytes(p.MaxLength), 0, 4);
                        typeInfo.Write(r.ReadBytes(5), 0, 5);
                        break;
                    default:
                        throw new NotSupportedException("Parameter type 0x" + p.Type.ToString("X2"));
                }
                p.TypeInfo = typeInfo.ToArray();
                p.Value = ReadValue(r, p);
                parameters.Add(p);
            }
            // The first parameter carries the statement text and the second the parameter
            // declarations; only those after them reach the handler.
            var sql = (string)parameters[0].Value;
            return new FakeSqlCall(database, sql, parameters.Skip(2).ToList());
        }

        private static object ReadValue(BinaryReader r, FakeSqlParameter p)
        {
            switch (p.Type)
            {
                case 0x26:
                    var n = r.ReadByte();
                    // The length byte picks the width: 0 is null, then 1, 2 or 4 bytes, and any
                    // other length is read as 8.
                    return n == 0 ? null : n == 1 ? r.ReadByte() : n == 2 ? (object)r.ReadInt16() : n == 4 ? (object)r.ReadInt32() : r.ReadInt64();
                case 0x68:
                    return r.ReadByte() == 0 ? null : (object)(r.ReadByte() != 0);
                case 0x6F:
                    if (r.ReadByte() == 0)
                    {
                        return null;
                    }
                    var days = r.ReadInt32();
                    var ticks = r.ReadUInt32();
                    // Days since 1900-01-01 plus ticks of 1/300 second; 300 ticks is 300 * 10 / 3
                    // = 1000 ms.
                    return new DateTime(1900, 1, 1).AddDays(days).AddMilliseconds(ticks * 10 / 3.0);
                case 0x23: case 0x63:
                    var length = r.ReadInt32();
                    // A length of -1 marks null.
                    return length == -1 ? null : Decode(p.Type, r.ReadBytes(length));
                default:
                    byte[] bytes;
                    // A max length of 0xFFFF marks a chunked value: an 8-byte total, all ones for
                    // null, then length-prefixed chunks ending in a zero length.
                    if (p.MaxLength == 0xFFFF)
                    {
                        var total = r.ReadUInt64();
                        if (total == ulong.MaxValue)
                        {
                            return null;
                        }
                        var data = new MemoryStream();
                        for (var chunk = r.ReadInt32(); chunk != 0; chunk = r.ReadInt32())
                        {
                            data.Write(r.ReadBytes(chunk), 0, chunk);
                        }
                        bytes = data.ToArray();
                    }
                    else
                    {
                        // Otherwise a 2-byte length precedes the value, 0xFFFF meaning null.
                        var size = r.ReadUInt16();
                        if (size == 0xFFFF)
                        {
                            return null;
                        }
                        bytes = r.ReadBytes(size);
                    }
                    return Decode(p.Type, bytes);
            }
        }

        /// <summary>
        /// UTF-16 for nvarchar, nchar and ntext, raw bytes for the binary types, code page 1252 for
        /// the remaining character types.
        /// </summary>
        private static object Decode(byte type, byte[] bytes)
        {
            switch (type)
            {
                case 0xE7: case 0xEF: case 0x63:
                    return Encoding.Unicode.GetString(bytes);
                case 0xA5: case 0xAD:
                    return bytes;
                default:
                    return Encoding.GetEncoding(1252).GetString(bytes);
            }
        }

        private static void WriteReturnValue(BinaryWriter w, ushort ordinal, FakeSqlParameter p, object value)
        {
            // The name and the request's type info are echoed so the client reads the value with
            // the type and length it declared.
            w.Write((byte)0xAC);
            w.Write(ordinal);
            w.Write((byte)p.Name.Length);
            w.Write(Encoding.Unicode.GetBytes(p.Name));
            w.Write((byte)1);
            w.Write(0);
            w.Write((ushort)0);
            w.Write(p.TypeInfo);
            WriteValue(w, p.Type, p.MaxLength, value);
        }

        private static void WriteRows(BinaryWriter w, FakeSqlResult result)
        {
            if (result.Columns == null)
            {
                return;
            }
            // Each column's type comes from its first non-null value; a column with no such value
            // has a null sample.
            var types = result.Columns.Select((c, i) => result.Rows.Select(row => row[i]).FirstOrDefault(v => v != null)).ToArray();
            w.Write((byte)0x81);
            w.Write((ushort)result.Columns.Length);
            for (var i = 0; i < result.Columns.Length; i++)
            {
                w.Write(0);
                w.Write((ushort)0x0001);
                var sample = types[i];
                if (sample is bool)
                {
                    // bool goes as a 1-byte bitn, short and int as 2- and 4-byte intn, DateTime as
                    // an 8-byte datetimen.
                    w.Write(new byte[] { 0x68, 1 });
                }
                else if (sample is short)
                {
                    w.Write(new byte[] { 0x26, 2 });
                }
                else if (sample is int)
                {
                    w.Write(new byte[] { 0x26, 4 });
                }
                else if (sample is DateTime)
                {
                    w.Write(new byte[] { 0x6F, 8 });
                }
                else if (sample is byte[])
                {
                    // byte[] goes as varbinary with a 0xFFFF max length, so its values use the
                    // chunked form.
                    w.Write(new byte[] { 0xA5, 0xFF, 0xFF });
                }
                else
                {
                    // Anything else, including an all-null column, is declared nvarchar with a
                    // 0xFFFF max length and the same five collation bytes the login sends, and its
                    // values are sent as text.
                    w.Write(new byte[] { 0xE7, 0xFF, 0xFF, 0x09, 0x04, 0xD0, 0x00, 0x34 });
                }
                // Column name length in characters, then the UTF-16 name.
                w.Write((byte)result.Columns[i].Length);
                w.Write(Encoding.Unicode.GetBytes(result.Columns[i]));
            }
            foreach (var row in result.Rows)
            {
                w.Write((byte)0xD1);
                for (var i = 0; i < row.Length; i++)
                {
                    var sample = types[i];
                    // Values use their column's type; intn gets the sample's width and every other
                    // type 0xFFFF, which only the binary and text branches of WriteValue read.
                    var type = sample is bool ? (byte)0x68 : sample is short || sample is int ? (byte)0x26 : sample is DateTime ? (byte)0x6F : sample is byte[] ? (byte)0xA5 : (byte)0xE7;
                    WriteValue(w, type, type == 0x26 ? (sample is short ? 2 : 4) : 0xFFFF, row[i]);
                }
            }
            // The rows end with their own done token counting them, before the token Serve writes.
            WriteDone(w, 0xFF, 0x10, result.Rows.Count);
        }

        private static void WriteValue(BinaryWriter w, byte type, int maxLength, object value)
        {
            switch (type)
            {
                case 0x26:
                    if (value == null)
                    {
                        w.Write((byte)0);
                    }
                    else if (maxLength == 2)
                    {
                        w.Write((byte)2);
                        // Widths 2 and 8 are kept; any other intn width is written as 4 bytes.
                        w.Write(Convert.ToInt16(value));
                    }
                    else if (maxLength == 8)
                    {
                        w.Write((byte)8);
                        w.Write(Convert.ToInt64(value));
                    }
                    else
                    {
                        w.Write((byte)4);
                        w.Write(Convert.ToInt32(value));
                    }
                    return;
                case 0x68:
                    w.Write(value == null ? (byte)0 : (byte)1);
                    if (value != null)
                    {
                        w.Write(Convert.ToBoolean(value) ? (byte)1 : (byte)0);
                    }
                    return;
                case 0x6F:
                    if (value == null)
                    {
                        w.Write((byte)0);
                        return;
                    }
                    var date = (DateTime)value;
                    w.Write((byte)8);
                    // The inverse of ReadValue: noon is 43,200,000 ms, written as 12,960,000
                    // ticks.
                    w.Write((date.Date - new DateTime(1900, 1, 1)).Days);
                    w.Write((uint)Math.Round(date.TimeOfDay.TotalMilliseconds * 0.3));
                    return;
                case 0x23: case 0x63:
                    throw new NotSupportedException("text output");
            }
            // Byte arrays go as they are; other values become text, UTF-16 for nvarchar and nchar
            // and code page 1252 otherwise.
            byte[] bytes = value == null ? null
                : value is byte[] b ? b
                : type == 0xE7 || type == 0xEF ? Encoding.Unicode.GetBytes(Convert.ToString(value))
                : Encoding.GetEncoding(1252).GetBytes(Convert.ToString(value));
            // The whole value goes as one chunk after the total length, then the zero terminator;
            // an empty value writes no chunk.
            if (maxLength == 0xFFFF)
            {
                if (bytes == null)
                {
                    w.Write(ulong.MaxValue);
                    return;
                }
                w.Write((ulong)bytes.Length);
                if (bytes.Length > 0)
                {
                    w.Write(bytes.Length);
                    w.Write(bytes);
                }
                w.Write(0);
                return;
            }
            if (bytes == null)
            {
                w.Write((ushort)0xFFFF);
                return;
            }
            w.Write((ushort)bytes.Length);
            w.Write(bytes);
        }
    }

    /// <summary>
    /// One RPC parameter as ReadRpc decoded it: Type is the wire type code, MaxLength the declared
    /// length with 0xFFFF for max types, and TypeInfo the raw type bytes echoed for output values.
    /// </summary>
    internal sealed class FakeSqlParameter
    {
        public string Name;
        public bool IsOutput;
        public byte Type;
        public int MaxLength;
        public byte[] TypeInfo;
        public object Value;
    }

    internal sealed class FakeSqlCall
    {
        public FakeSqlCall(string database, string sql, List<FakeSqlParameter> parameters)
        {
            Database = database;
            Sql = sql;
            Parameters = parameters;
        }

        public string Database { get; }
        public string Sql { get; }
        public List<FakeSqlParameter> Parameters { get; }

        /// <summary>
        /// Value of the first parameter with exactly this name, or null when none matches.
        /// </summary>
        public object this[string name] => Parameters.FirstOrDefault(p => p.Name == name)?.Value;
    }

    /// <summary>
    /// The handler's answer: null Columns means no result set, each row is read by position against
    /// Columns, and Outputs is keyed by parameter name as the client sent it.
    /// </summary>
    internal sealed class FakeSqlResult
    {
        public Dictionary<string, object> Outputs { get; } = new Dictionary<string, object>();
        public string[] Columns { get; set; }
        public List<object[]> Rows { get; } = new List<object[]>();
        public long RowsAffected { get; set; }

        /// <summary>
        /// Returns the same result, so several outputs can be chained onto one answer.
        /// </summary>
        public FakeSqlResult Out(string name, object value)
        {
            Outputs[name] = value;
            return this;
        }

        /// <summary>
        /// Builds a result set from column names and positional rows in one expression.
        /// </summary>
        public static FakeSqlResult Table(string[] columns, params object[][] rows)
        {
            var result = new FakeSqlResult { Columns = columns };
            result.Rows.AddRange(rows);
            return result;
        }
    }
}
