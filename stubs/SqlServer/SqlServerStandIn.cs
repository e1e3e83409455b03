// Stand-in for Microsoft SQL Server, which can't run here. It speaks the part of SQL Server's wire
// protocol (TDS) that System.Data.SqlClient uses to log in and send SQL batches, and runs each batch
// on one SQLite database built at start from the SQL script files it is given.
// Start: SqlServer <port> <script.sql>...   (listens on 127.0.0.1:<port>)
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    public static class StandIn
    {
        public static void Main(string[] args)
        {
            Start(int.Parse(args[0]), args[1..]);
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + args[0]);
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>Builds the database from the scripts (batches split on GO lines) and starts listening.</summary>
        public static void Start(int port, params string[] scripts)
        {
            var db = new SqliteConnection("Data Source=:memory:");
            db.Open();
            foreach (string script in scripts)
            {
                // SQL Server keeps its data between runs, but this stub builds a new in-memory
                // SQLite database from the scripts on each start, and it runs every batch as
                // SQLite SQL rather than T-SQL.
                foreach (string batch in Regex.Split(File.ReadAllText(script), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
                {
                    using var cmd = db.CreateCommand();
                    cmd.CommandText = batch;
                    cmd.ExecuteNonQuery();
                }
            }
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    new Thread(() => Serve(client, db)) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
        }

        static void Serve(TcpClient client, SqliteConnection db)
        {
            using (client)
            {
                NetworkStream stream = client.GetStream();
                try
                {
                    while (true)
                    {
                        byte[] payload = ReadMessage(stream, out byte type);
                        var reply = new MemoryStream();
                        var w = new BinaryWriter(reply);
                        if (type == 0x12) PreLogin(w);
                        else if (type == 0x10) LoginAck(w);
                        else if (type == 0x01)
                        {
                            // ALL_HEADERS first: its first 4 bytes give its whole length.
                            int headers = BitConverter.ToInt32(payload, 0);
                            Batch(w, db, Encoding.Unicode.GetString(payload, headers, payload.Length - headers));
                        }
                        else if (type == 0x06) Done(w, 0x0020, 0);   // attention: acknowledge
                        else return;
                        Send(stream, reply.ToArray());
                    }
                }
                catch (IOException)
                {
                    // the client closed the connection
                }
            }
        }

        /// <summary>Reads the packets of one message up to the one with the end-of-message status bit.</summary>
        static byte[] ReadMessage(Stream stream, out byte type)
        {
            var message = new MemoryStream();
            byte[] header = new byte[8];
            do
            {
                stream.ReadExactly(header);
                byte[] body = new byte[(header[2] << 8 | header[3]) - 8];
                stream.ReadExactly(body);
                message.Write(body);
            }
            while ((header[1] & 0x01) == 0);
            type = header[0];
            return message.ToArray();
        }

        /// <summary>Sends a reply as tabular-result packets of at most 4096 bytes.</summary>
        static void Send(Stream stream, byte[] data)
        {
            int offset = 0;
            byte packetId = 1;
            do
            {
                int size = Math.Min(4088, data.Length - offset);
                bool last = offset + size == data.Length;
                stream.Write(new byte[] { 0x04, (byte)(last ? 1 : 0), (byte)((size + 8) >> 8), (byte)(size + 8), 0, 0, packetId++, 0 });
                stream.Write(data, offset, size);
                offset += size;
            }
            while (offset < data.Length);
        }

        static void PreLogin(BinaryWriter w)
        {
            // VERSION, ENCRYPTION (0x02: not supported, so no TLS), INSTOPT, MARS (off)
            byte[] tokens = { 0x00, 0x01, 0x02, 0x04 };
            // ENCRYPTION 0x02 tells the client that encryption is not available, so the session
            // stays unencrypted, whereas SQL Server can offer TLS at this point.
            byte[][] values = { new byte[] { 16, 0, 0x0F, 0xA0, 0, 0 }, new byte[] { 0x02 }, new byte[] { 0 }, new byte[] { 0 } };
            int offset = tokens.Length * 5 + 1;
            for (int i = 0; i < tokens.Length; i++)
            {
                w.Write(tokens[i]);
                w.Write(new byte[] { (byte)(offset >> 8), (byte)offset, 0, (byte)values[i].Length });
                offset += values[i].Length;
            }
            w.Write((byte)0xFF);
            foreach (byte[] value in values) w.Write(value);
        }

        static void LoginAck(BinaryWriter w)
        {
            byte[] name = Encoding.Unicode.GetBytes("SQL Server stand-in");
            w.Write((byte)0xAD);
            w.Write((ushort)(1 + 4 + 1 + name.Length + 4));
            w.Write((byte)1);                                // SQL_TSQL
            w.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });  // TDS 7.4, high byte first
            w.Write((byte)(name.Length / 2));
            w.Write(name);
            w.Write(new byte[] { 16, 0, 0, 0 });
            Done(w, 0, 0);
        }

        static void Done(BinaryWriter w, ushort status, long rows)
        {
            w.Write((byte)0xFD);
            w.Write(status);
            w.Write((ushort)0xC1);
            w.Write(rows);
        }

        static void Batch(BinaryWriter w, SqliteConnection db, string sql)
        {
            // The one T-SQL rewrite: SELECT TOP n ... into SQLite's ... LIMIT n.
            Match top = Regex.Match(sql, @"^(\s*SELECT\s+)TOP\s+(\d+)\s+(.*?)[\s;]*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (top.Success)
            {
                sql = top.Groups[1].Value + top.Groups[3].Value + " LIMIT " + top.Groups[2].Value;
            }
            lock (db)
            {
                try
                {
                    using var cmd = db.CreateCommand();
                    cmd.CommandText = sql;
                    using SqliteDataReader reader = cmd.ExecuteReader();
                    if (reader.FieldCount == 0)
                    {
                        Done(w, 0x0010, reader.RecordsAffected);
                        return;
                    }
                    var rows = new List<object[]>();
                    char[] types = null;
                    while (reader.Read())
                    {
                        // an expression's type is its first value's storage class
                        types ??= Types(reader);
                        object[] row = new object[reader.FieldCount];
                        reader.GetValues(row);
                        rows.Add(row);
                    }
                    types ??= Types(reader);
                    w.Write((byte)0x81);
                    w.Write((ushort)types.Length);
                    for (int i = 0; i < types.Length; i++)
                    {
                        w.Write(0);               // user type
                        w.Write((ushort)0x0001);  // nullable
                        switch (types[i])
                        {
                            case 'i': w.Write(new byte[] { 0x26, 4 }); break;
                            case 'b': w.Write(new byte[] { 0x68, 1 }); break;
                            case 'd': w.Write(new byte[] { 0x6F, 8 }); break;
                            case 'f': w.Write(new byte[] { 0x6D, 8 }); break;
                            default: w.Write(new byte[] { 0xE7, 0xFF, 0xFF, 0x09, 0x04, 0xD0, 0x00, 0x34 }); break;   // nvarchar(max)
                        }
                        w.Write((byte)reader.GetName(i).Length);
                        w.Write(Encoding.Unicode.GetBytes(reader.GetName(i)));
                    }
                    foreach (object[] row in rows)
                    {
                        w.Write((byte)0xD1);
                        for (int i = 0; i < types.Length; i++)
                        {
                            WriteValue(w, types[i], row[i]);
                        }
                    }
                    Done(w, 0x0010, rows.Count);
                }
                catch (SqliteException e)
                {
                    Error(w, e.Message);
                    Done(w, 0x0002, 0);
                }
            }
        }

        /// <summary>The SQL Server types of the result columns, from their declared types (or, for an expression, SQLite's storage class).</summary>
        static char[] Types(SqliteDataReader reader)
        {
            char[] types = new char[reader.FieldCount];
            for (int i = 0; i < types.Length; i++)
            {
                // Column types come from SQLite's declared type names, so only int, bit, datetime,
                // float and nvarchar(max) are ever sent, whatever type SQL Server would report.
                types[i] = TypeOf(reader.GetDataTypeName(i).ToUpperInvariant());
            }
            return types;
        }

        static char TypeOf(string declared)
        {
            if (declared.Contains("BIT")) return 'b';
            if (declared.Contains("INT")) return 'i';
            if (declared.Contains("DATE")) return 'd';
            if (declared.Contains("REAL") || declared.Contains("FLOA") || declared.Contains("DOUB")) return 'f';
            return 'n';
        }

        static void WriteValue(BinaryWriter w, char type, object value)
        {
            if (value is DBNull)
            {
                if (type == 'n') w.Write(ulong.MaxValue);   // PLP NULL
                else w.Write((byte)0);
                return;
            }
            switch (type)
            {
                case 'i':
                    w.Write((byte)4);
                    w.Write(Convert.ToInt32(value, CultureInfo.InvariantCulture));
                    break;
                case 'b':
                    w.Write((byte)1);
                    w.Write((byte)(Convert.ToInt64(value, CultureInfo.InvariantCulture) != 0 ? 1 : 0));
                    break;
                case 'd':
                    // days since 1900-01-01, then 1/300 seconds since midnight
                    DateTime time = DateTime.Parse(Convert.ToString(value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                    w.Write((byte)8);
                    w.Write((int)(time.Date - new DateTime(1900, 1, 1)).TotalDays);
                    w.Write((uint)Math.Round(time.TimeOfDay.TotalMilliseconds * 0.3));
                    break;
                case 'f':
                    w.Write((byte)8);
                    w.Write(Convert.ToDouble(value, CultureInfo.InvariantCulture));
                    break;
                default:
                    // PLP: total length, one chunk, terminator
                    byte[] text = Encoding.Unicode.GetBytes(Convert.ToString(value, CultureInfo.InvariantCulture));
                    w.Write((ulong)text.Length);
                    if (text.Length > 0)
                    {
                        w.Write(text.Length);
                        w.Write(text);
                    }
                    w.Write(0);
                    break;
            }
        }

        static void Error(BinaryWriter w, string message)
        {
            byte[] text = Encoding.Unicode.GetBytes(message);
            byte[] server = Encoding.Unicode.GetBytes("standin");
            w.Write((byte)0xAA);
            w.Write((ushort)(4 + 1 + 1 + 2 + text.Length + 1 + server.Length + 1 + 4));
            // Every error is sent with number 50000 and class 16, whatever failed, while SQL
            // Server reports the error's own number and severity.
            w.Write(50000);   // number
            w.Write((byte)1); // state
            w.Write((byte)16); // class: an error the caller gets as SqlException
            w.Write((ushort)(text.Length / 2));
            w.Write(text);
            w.Write((byte)(server.Length / 2));
            w.Write(server);
            w.Write((byte)0); // procedure
            w.Write(1);       // line
        }
    }
}
