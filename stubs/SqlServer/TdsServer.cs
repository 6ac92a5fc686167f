// Stand-in for SQL Server, which can't be had on this machine: a TDS 7.4 server on 127.0.0.1
// that serves only what the database storage plug-in sends through Mono's SqlClient and
// LINQ to SQL, and hands the SQL on to SQLite (one file a database in the data folder).
// FILESTREAM and FileTable exist only in SQL Server: their answers are made plainly from the input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Mono.Data.Sqlite;

namespace Stubs.SqlServer
{
    public class TdsServer
    {
        private readonly TcpListener _listener;
        private readonly List<TcpClient> _clients = new List<TcpClient>();

        /// <summary>Starts listening on 127.0.0.1 at the port (0: a free one).</summary>
        public TdsServer(string dataFolder, int port = 0)
        {
            DataFolder = dataFolder;
            Directory.CreateDirectory(dataFolder);
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public string DataFolder { get; private set; }
        public int Port { get; private set; }

        public string ConnectionString(string database = "Files")
        {
            return "Data Source=tcp:127.0.0.1," + Port + ";Initial Catalog=" + database + ";User ID=sa;Password=stand-in;Encrypt=false";
        }

        public void Stop()
        {
            _listener.Stop();
            lock (_clients)
                _clients.ForEach(c => c.Close());
        }

        private void Accept()
        {
            while (true)
            {
                TcpClient client;
                try { client = _listener.AcceptTcpClient(); }
                catch (Exception) { return; }
                lock (_clients)
                    _clients.Add(client);
                new Thread(() => new Session(this, client).Run()) { IsBackground = true }.Start();
            }
        }
    }

    /// <summary>One client connection: reads TDS messages and answers them from SQLite.</summary>
    internal class Session
    {
        private const int PacketSize = 4096;
        private static long _lastTransaction;

        private readonly TdsServer _server;
        private readonly TcpClient _client;
        private Stream _stream;
        private SqliteConnection _db;
        private string _loginDatabase = "master";
        private string _database;
        private byte[] _transaction;

        public Session(TdsServer server, TcpClient client)
        {
            _server = server;
            _client = client;
        }

        public void Run()
        {
            try
            {
                _stream = _client.GetStream();
                byte type, status;
                byte[] data;
                while (Read(out type, out status, out data))
                {
                    var reply = new Tokens();
                    if ((status & 0x18) != 0)
                    {
                        // Reset connection: back to the login's database, and say it was done.
                        if (_database != _loginDatabase)
                            Use(_loginDatabase);
                        reply.EnvChange(18, new byte[0], new byte[0]);
                    }
                    if (type == 0x12)
                        reply = PreLogin();
                    else if (type == 0x10 && !Login(data, reply))
                        break;
                    else if (type == 0x01)
                        Execute(Encoding.Unicode.GetString(data, Headers(data), data.Length - Headers(data)), new KeyValuePair<string, object>[0], reply, false);
                    else if (type == 0x03)
                        Rpc(data, reply);
                    else if (type == 0x0E)
                        Transaction(data, reply);
                    else if (type == 0x06)
                        reply.Done(0xFD, 0x20, 0);
                    Send(reply.ToArray());
                }
            }
            catch (Exception)
            {
                // A dropped connection, or a request that is not served: the connection closes.
            }
            finally
            {
                _client.Close();
                if (_db != null)
                    _db.Dispose();
            }
        }

        #region Packets

        private bool Read(out byte type, out byte status, out byte[] data)
        {
            var message = new MemoryStream();
            type = status = 0;
            for (var first = true; ; first = false)
            {
                var header = ReadExact(8);
                if (header == null)
                {
                    data = null;
                    return false;
                }
                if (first)
                {
                    type = header[0];
                    status = header[1];
                }
                var body = ReadExact(((header[2] << 8) | header[3]) - 8);
                message.Write(body, 0, body.Length);
                if ((header[1] & 0x01) != 0)
                    break;
            }
            data = message.ToArray();
            return true;
        }

        private byte[] ReadExact(int count)
        {
            var buffer = new byte[count];
            for (int read = 0, n; read < count; read += n)
                if ((n = _stream.Read(buffer, read, count - read)) == 0)
                    return null;
            return buffer;
        }

        private void Send(byte[] payload)
        {
            var offset = 0;
            do
            {
                var length = Math.Min(PacketSize - 8, payload.Length - offset);
                var last = offset + length == payload.Length;
                var packet = new byte[length + 8];
                packet[0] = 0x04;
                packet[1] = (byte)(last ? 0x01 : 0x00);
                packet[2] = (byte)((length + 8) >> 8);
                packet[3] = (byte)(length + 8);
                packet[6] = 1;
                Buffer.BlockCopy(payload, offset, packet, 8, length);
                _stream.Write(packet, 0, packet.Length);
                offset += length;
            } while (offset < payload.Length);
        }

        /// <summary>The length of the ALL_HEADERS block that starts batch, RPC and transaction requests.</summary>
        private static int Headers(byte[] data)
        {
            return BitConverter.ToInt32(data, 0);
        }

        #endregion

        #region Login

        private static Tokens PreLogin()
        {
            // VERSION 10.50, ENCRYPTION not supported, INSTOPT, MARS off.
            var reply = new Tokens();
            reply.Bytes(0x00, 0, 21, 0, 6, 0x01, 0, 27, 0, 1, 0x02, 0, 28, 0, 1, 0x04, 0, 29, 0, 1, 0xFF);
            reply.Bytes(10, 50, 0, 0, 0, 0, 2, 0, 0);
            return reply;
        }

        private bool Login(byte[] data, Tokens reply)
        {
            // Only the database name is read from the login record. The user name and password are
            // never checked, so any login to an existing database succeeds. SQL Server, by
            // contrast, authenticates the login first.
            var database = Encoding.Unicode.GetString(data, BitConverter.ToUInt16(data, 68), BitConverter.ToUInt16(data, 70) * 2);
            if (database == string.Empty)
                database = "master";
            if (!Exists(database))
            {
                reply.Error(18456, 14, "Cannot open database \"" + database + "\" requested by the login. The login failed.");
                reply.Done(0xFD, 0x02, 0);
                Send(reply.ToArray());
                return false;
            }
            _loginDatabase = database;
            Use(database, reply);
            reply.EnvChange(7, Tokens.Collation, new byte[0]);
            // The packet size is always confirmed as 4096, whatever size the client asked for at
            // login. SQL Server confirms the size the client requested.
            reply.EnvChange(4, "4096", "4096");
            var name = "SQL Server stand-in";
            reply.Byte(0xAD);
            reply.UShort(1 + 4 + 1 + name.Length * 2 + 4);
            reply.Bytes(1, 0x74, 0x00, 0x00, 0x04);
            reply.BVarChar(name);
            reply.Bytes(10, 50, 0, 0);
            reply.Done(0xFD, 0, 0);
            return true;
        }

        private bool Exists(string database)
        {
            return database == "master" || File.Exists(PathOf(database));
        }

        private string PathOf(string database)
        {
            return Path.Combine(_server.DataFolder, database + ".db");
        }

        private void Use(string database, Tokens reply = null)
        {
            if (!Exists(database))
                throw new InvalidOperationException("Database '" + database + "' does not exist.");
            if (_db != null)
                _db.Dispose();
            // The master database opens as a new, empty in-memory SQLite database on every Use, so
            // nothing written there survives the next switch. In SQL Server, master is a lasting
            // system database.
            _db = new SqliteConnection("Data Source=" + (database == "master" ? ":memory:" : PathOf(database)));
            _db.Open();
            if (reply != null)
                reply.EnvChange(1, database, _database ?? "master");
            _database = database;
        }

        #endregion

        #region Requests

        private void Rpc(byte[] data, Tokens reply)
        {
            var p = Headers(data);
            // Only a call by procedure id 10 (sp_executesql) is served. A call by name or any
            // other procedure throws here, and Run then closes the connection, where SQL Server
            // would run the procedure.
            if (BitConverter.ToUInt16(data, p) != 0xFFFF || BitConverter.ToUInt16(data, p + 2) != 10)
                throw new NotSupportedException("Only sp_executesql is served.");
            p += 6;
            var values = new List<KeyValuePair<string, object>>();
            while (p < data.Length)
            {
                var name = Encoding.Unicode.GetString(data, p + 1, data[p] * 2);
                p += 1 + data[p] * 2 + 1;
                values.Add(new KeyValuePair<string, object>(name, ReadValue(data, ref p)));
            }
            // The first values are the statement and its declaration; the rest are its parameters.
            var sql = (string)values[0].Value;
            values.RemoveRange(0, 2);
            Execute(sql, values, reply, true);
        }

        private void Transaction(byte[] data, Tokens reply)
        {
            var request = BitConverter.ToUInt16(data, Headers(data));
            if (request == 5)
            {
                Run("BEGIN");
                _transaction = BitConverter.GetBytes(Interlocked.Increment(ref _lastTransaction));
                reply.EnvChange(8, _transaction, new byte[0]);
            }
            else if (request == 7 || request == 8)
            {
                Run(request == 7 ? "COMMIT" : "ROLLBACK");
                reply.EnvChange(request == 7 ? 9 : 10, new byte[0], _transaction);
                _transaction = null;
            }
            reply.Done(0xFD, 0, 0);
        }

        private void Run(string sql)
        {
            using (var command = new SqliteCommand(sql, _db))
                command.ExecuteNonQuery();
        }

        private static object ReadValue(byte[] d, ref int p)
        {
            var type = d[p++];
            switch (type)
            {
                case 0x26: // INTN
                case 0x24: // GUIDN
                case 0x6F: // DATETIMN
                case 0x68: // BITN
                case 0x6D: // FLTN
                {
                    int length = d[p + 1];
                    p += 2 + length;
                    if (length == 0)
                        return DBNull.Value;
                    var at = p - length;
                    if (type == 0x24)
                        return d.Skip(at).Take(16).ToArray();
                    if (type == 0x6F)
                        return new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(d, at))
                            .AddTicks((long)Math.Round(BitConverter.ToUInt32(d, at + 4) * 10000000.0 / 300));
                    if (type == 0x6D)
                        return length == 8 ? BitConverter.ToDouble(d, at) : BitConverter.ToSingle(d, at);
                    return length == 8 ? BitConverter.ToInt64(d, at) : length == 4 ? BitConverter.ToInt32(d, at) : length == 2 ? BitConverter.ToInt16(d, at) : (long)d[at];
                }
                case 0xE7: // NVARCHAR
                case 0xA7: // VARCHAR
                case 0xA5: // VARBINARY
                {
                    var max = BitConverter.ToUInt16(d, p);
                    p += 2 + (type == 0xA5 ? 0 : 5);
                    byte[] value;
                    if (max == 0xFFFF)
                        value = ReadPlp(d, ref p);
                    else
                    {
                        var length = BitConverter.ToUInt16(d, p);
                        p += 2;
                        value = length == 0xFFFF ? null : d.Skip(p).Take(length).ToArray();
                        p += length == 0xFFFF ? 0 : length;
                    }
                    if (value == null)
                        return DBNull.Value;
                    if (type == 0xA5)
                        return value;
                    return (type == 0xE7 ? Encoding.Unicode : Encoding.GetEncoding(1252)).GetString(value);
                }
                default:
                    throw new NotSupportedException("Parameter type 0x" + type.ToString("X2") + " is not served.");
            }
        }

        private static byte[] ReadPlp(byte[] d, ref int p)
        {
            var total = BitConverter.ToUInt64(d, p);
            p += 8;
            if (total == ulong.MaxValue)
                return null;
            var value = new MemoryStream();
            for (int length; (length = BitConverter.ToInt32(d, p)) != 0; p += length)
            {
                p += 4;
                value.Write(d, p, length);
            }
            p += 4;
            return value.ToArray();
        }

        #endregion

        #region SQL

        /// <summary>Runs each statement of the batch (split by blank lines) and answers its result.</summary>
        private void Execute(string sql, IEnumerable<KeyValuePair<string, object>> values, Tokens reply, bool rpc)
        {
            var done = rpc ? 0xFF : 0xFD;
            // A batch is cut into statements at blank lines, and each statement gets its own DONE
            // token. SQL Server does not split a batch by blank lines, and here two statements on
            // adjacent lines are handled as one.
            var statements = Regex.Split(sql.Trim(), @"\r?\n\s*\r?\n");
            var error = false;
            for (var i = 0; i < statements.Length && !error; i++)
            {
                var more = i < statements.Length - 1 || rpc ? 0x01 : 0x00;
                try
                {
                    Statement(statements[i].Trim(), values, reply, done, more);
                }
                catch (Exception e)
                {
                    // Every SQLite error is reported as number 8180 and every other exception as
                    // 50000. SQL Server reports the number of the specific error. No statement
                    // after the failing one is run.
                    reply.Error(e is SqliteException ? 8180 : 50000, 16, e.Message);
                    reply.Done(done, 0x02 | more, 0);
                    error = true;
                }
            }
            if (rpc)
            {
                reply.Byte(0x79);
                reply.Int(0);
                reply.Done(0xFE, error ? 0x02 : 0x00, 0);
            }
        }

        private void Statement(string sql, IEnumerable<KeyValuePair<string, object>> values, Tokens reply, int done, int more)
        {
            var create = Regex.Match(sql, @"^CREATE\s+DATABASE\s+\[?(\w+)\]?$", RegexOptions.IgnoreCase);
            var use = Regex.Match(sql, @"^use\s+\[?(\w+)\]?$", RegexOptions.IgnoreCase);
            if (create.Success)
                using (var file = new SqliteConnection("Data Source=" + PathOf(create.Groups[1].Value)))
                    file.Open();
            else if (use.Success)
                Use(use.Groups[1].Value, reply);
            sql = Rewrite(sql);
            if (create.Success || use.Success || sql.Trim() == string.Empty)
            {
                reply.Done(done, more, 0);
                return;
            }

            using (var command = new SqliteCommand(sql, _db))
            {
                foreach (var value in values)
                    command.Parameters.AddWithValue(value.Key, value.Value);
                using (var reader = command.ExecuteReader())
                {
                    if (reader.FieldCount == 0)
                    {
                        reader.Close();
                        var count = reader.RecordsAffected;
                        reply.Done(done, more | (count < 0 ? 0 : 0x10), Math.Max(count, 0));
                        return;
                    }
                    var rows = new List<object[]>();
                    while (reader.Read())
                    {
                        var row = new object[reader.FieldCount];
                        reader.GetValues(row);
                        rows.Add(row);
                    }
                    var types = Enumerable.Range(0, reader.FieldCount).Select(c => TypeOf(reader.GetDataTypeName(c),
                        rows.Select(r => r[c]).FirstOrDefault(v => !(v is DBNull)))).ToArray();
                    reply.Columns(Enumerable.Range(0, reader.FieldCount).Select(reader.GetName).ToArray(), types);
                    foreach (var row in rows)
                        reply.Row(row, types);
                    reply.Done(done, more | 0x10, rows.Count);
                }
            }
        }

        /// <summary>The TDS type of a result column: from its first value, else from its declared type.</summary>
        private static byte TypeOf(string declared, object value)
        {
            if (value is Guid || value == null && Regex.IsMatch(declared, "unique", RegexOptions.IgnoreCase))
                return 0x24;
            if (value is DateTime || value == null && Regex.IsMatch(declared, "date", RegexOptions.IgnoreCase))
                return 0x6F;
            // Column types come from the returned values or from SQLite's declared type names, not
            // from SQL Server column types. So every integer and bit column is sent as an 8-byte
            // INTN, whereas SQL Server sends bit as BITN and int in 4 bytes.
            if (value is long || value is int || value is bool || value == null && Regex.IsMatch(declared, "int|bit", RegexOptions.IgnoreCase))
                return 0x26;
            if (value is double || value is float)
                return 0x6D;
            if (value is byte[] || value == null && Regex.IsMatch(declared, "binary|blob", RegexOptions.IgnoreCase))
                return 0xA5;
            return 0xE7;
        }

        /// <summary>Turns the SQL Server dialect that the plug-in sends into SQLite's.</summary>
        private string Rewrite(string sql)
        {
            const RegexOptions I = RegexOptions.IgnoreCase;
            sql = Regex.Replace(sql, @"^\s*SET\s+\w+\s+(ON|OFF)\s*$", "", I | RegexOptions.Multiline);
            sql = Regex.Replace(sql, @"\b(Big)?Int\s+NOT\s+NULL\s+IDENTITY\b", "INTEGER PRIMARY KEY AUTOINCREMENT", I);
            if (sql.Contains("AUTOINCREMENT"))
                sql = Regex.Replace(sql, @"\bPRIMARY\s+KEY\s*\(", "UNIQUE (", I);
            sql = Regex.Replace(sql, @"\(MAX\)", "(2147483647)", I);
            // a declared length refuses longer values, as SQL Server's truncation error does
            sql = Regex.Replace(sql, @"^(\s*\[?(\w+)\]?\s+N?Var(Char|Binary)\s*\((\d+)\)[^,\r\n]*?)(,?\s*)$", "$1 CHECK (length([$2]) <= $4)$5", I | RegexOptions.Multiline);
            sql = Regex.Replace(sql, @"^(\s*SELECT\s+)TOP\s*\((\d+)\)(.*)$", "$1$3 LIMIT $2", I | RegexOptions.Singleline);
            sql = Regex.Replace(sql, "@@ROWCOUNT", "changes()", I);
            sql = Regex.Replace(sql, @"\bDATALENGTH\s*\(", "length(", I);
            // column .WRITE(value, offset, length): a NULL offset appends, a NULL length cuts at the offset.
            sql = Regex.Replace(sql, @"(\[?\w+\]?)\s*\.WRITE\s*\(\s*(@\w+)\s*,([^,]*),([^)]*)\)", m =>
            {
                string column = m.Groups[1].Value, value = m.Groups[2].Value, offset = m.Groups[3].Value.Trim(), length = m.Groups[4].Value.Trim();
                var head = "substr(" + column + ", 1, " + offset + ") || " + value;
                var splice = offset.ToUpper() == "NULL" ? column + " || " + value
                    : length.ToUpper() == "NULL" ? head
                    : head + " || substr(" + column + ", " + offset + " + " + length + " + 1)";
                return column + " = CAST(" + splice + " AS BLOB)";
            }, I);
            var share = @"'\\localhost\" + _database + @"\'";
            sql = Regex.Replace(sql, @"\bFileTableRootPath\s*\(([^()]*)\)", "(" + share + " || $1)", I);
            var table = Regex.Match(sql, @"\bFROM\s+\[?(\w+)\]?", I).Groups[1].Value;
            sql = Regex.Replace(sql, @"\[?\w+\]?\.PathName\(\)", "(" + share + " || '" + table + @"\' || rowid)", I);
            return Regex.Replace(sql, @"\bGET_FILESTREAM_TRANSACTION_CONTEXT\(\)",
                _transaction == null ? "NULL" : "x'" + BitConverter.ToString(_transaction).Replace("-", "") + "'", I);
        }

        #endregion
    }

    /// <summary>Builds the tokens of a reply.</summary>
    internal class Tokens
    {
        public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

        private readonly MemoryStream _data = new MemoryStream();

        public byte[] ToArray() { return _data.ToArray(); }

        public void Byte(int value) { _data.WriteByte((byte)value); }
        public void Bytes(params byte[] values) { _data.Write(values, 0, values.Length); }
        public void UShort(int value) { Bytes(BitConverter.GetBytes((ushort)value)); }
        public void Int(int value) { Bytes(BitConverter.GetBytes(value)); }

        public void BVarChar(string value)
        {
            Byte(value.Length);
            Bytes(Encoding.Unicode.GetBytes(value));
        }

        public void Done(int token, int status, long count)
        {
            Byte(token);
            UShort(status);
            UShort(0);
            Bytes(BitConverter.GetBytes(count));
        }

        public void EnvChange(int type, string value, string old)
        {
            Byte(0xE3);
            UShort(3 + (value.Length + old.Length) * 2);
            Byte(type);
            BVarChar(value);
            BVarChar(old);
        }

        public void EnvChange(int type, byte[] value, byte[] old)
        {
            Byte(0xE3);
            UShort(3 + value.Length + old.Length);
            Byte(type);
            Byte(value.Length);
            Bytes(value);
            Byte(old.Length);
            Bytes(old);
        }

        public void Error(int number, int severity, string message)
        {
            Byte(0xAA);
            UShort(4 + 1 + 1 + 2 + message.Length * 2 + 1 + 1 + 4);
            Int(number);
            Bytes(1, (byte)severity);
            UShort(message.Length);
            Bytes(Encoding.Unicode.GetBytes(message));
            Bytes(0, 0);
            Int(1);
        }

        public void Columns(string[] names, byte[] types)
        {
            Byte(0x81);
            UShort(names.Length);
            for (var i = 0; i < names.Length; i++)
            {
                Int(0);
                UShort(0x0001);
                Byte(types[i]);
                if (types[i] == 0xE7 || types[i] == 0xA5)
                    UShort(0xFFFF);
                else
                    Byte(types[i] == 0x24 ? 16 : 8);
                if (types[i] == 0xE7)
                    Bytes(Collation);
                BVarChar(names[i]);
            }
        }

        public void Row(object[] values, byte[] types)
        {
            Byte(0xD1);
            for (var i = 0; i < values.Length; i++)
            {
                var value = values[i];
                var type = types[i];
                if (type == 0xE7 || type == 0xA5)
                {
                    if (value is DBNull)
                    {
                        Bytes(BitConverter.GetBytes(ulong.MaxValue));
                        continue;
                    }
                    var bytes = type == 0xA5 ? (byte[])value : Encoding.Unicode.GetBytes(Convert.ToString(value));
                    Bytes(BitConverter.GetBytes((ulong)bytes.Length));
                    if (bytes.Length > 0)
                    {
                        Int(bytes.Length);
                        Bytes(bytes);
                    }
                    Int(0);
                }
                else if (value is DBNull)
                    Byte(0);
                else if (type == 0x24)
                {
                    Byte(16);
                    Bytes(((Guid)value).ToByteArray());
                }
                else if (type == 0x6F)
                {
                    var time = (DateTime)value;
                    Byte(8);
                    Int((time.Date - new DateTime(1900, 1, 1)).Days);
                    Int((int)Math.Round(time.TimeOfDay.Ticks * 300 / 10000000.0));
                }
                else
                {
                    Byte(8);
                    Bytes(type == 0x6D ? BitConverter.GetBytes(Convert.ToDouble(value)) : BitConverter.GetBytes(Convert.ToInt64(value)));
                }
            }
        }
    }
}
