// Stand-in for SQL Server, not SQL Server. SQL Server can't be had on these machines, so this
// small server speaks enough TDS 7.4 on 127.0.0.1 for System.Data.SqlClient as the BLLs use it
// (PRELOGIN without encryption, LOGIN7, SQL batches, sp_executesql RPCs) and hands each statement
// and its parameters, as they are, to MariaDB through MySql.Data.
// Usage: mono SqlServerStandIn.exe [port, default 1433] [MariaDB host, default 127.0.0.1]
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using MySql.Data.MySqlClient;

namespace SqlServerStandIn
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 1433;
            string mariaDbHost = args.Length > 1 ? args[1] : "127.0.0.1";
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + port);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                var session = new TdsSession(client, mariaDbHost);
                new Thread(session.Run) { IsBackground = true }.Start();
            }
        }
    }

    /// <summary>
    /// One client connection, served until the client closes it.
    /// </summary>
    class TdsSession
    {
        const byte SqlBatch = 0x01, Rpc = 0x03, Attention = 0x06, Login7 = 0x10, PreLogin = 0x12, Reply = 0x04;
        const ushort DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttention = 0x20;
        const int PacketSize = 4096;
        // SQL_Latin1_General_CP1_CI_AS: LCID 1033, case- and accent-insensitive, sort id 52 (code page 1252).
        static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        static readonly Encoding VarCharEncoding = Encoding.GetEncoding(1252);

        readonly TcpClient client;
        readonly NetworkStream stream;
        readonly string mariaDbHost;
        MySqlConnection mariaDb;

        public TdsSession(TcpClient client, string mariaDbHost)
        {
            this.client = client;
            this.stream = client.GetStream();
            this.mariaDbHost = mariaDbHost;
        }

        public void Run()
        {
            try
            {
                byte type;
                byte[] message;
                while ((message = ReadMessage(out type)) != null)
                {
                    // Unlike SQL Server, an attention only gets its acknowledgement and cancels
                    // nothing, since each message is answered in full before the next is read.
                    // Other message types, such as the bulk load or transaction manager requests
                    // that SQL Server accepts, get an error.
                    if (type == PreLogin) Send(PreLoginReply());
                    else if (type == Login7) { if (!Login(message)) break; }
                    else if (type == SqlBatch) Send(ExecuteBatch(message));
                    else if (type == Rpc) Send(ExecuteRpc(message));
                    else if (type == Attention) Send(Done(0xFD, DoneAttention, 0));
                    else Send(Error(0, "TDS message type " + type + " is not supported.", Done(0xFD, DoneError, 0)));
                }
            }
            catch (IOException) { }
            catch (SocketException) { }
            finally
            {
                if (mariaDb != null) mariaDb.Dispose();
                client.Close();
            }
        }

        // ---- packets ----

        byte[] ReadMessage(out byte type)
        {
            var message = new MemoryStream();
            type = 0;
            byte[] header = new byte[8];
            while (true)
            {
                if (!ReadFully(header, 8)) return null;
                type = header[0];
                int length = (header[2] << 8) | header[3];
                byte[] payload = new byte[length - 8];
                if (!ReadFully(payload, payload.Length)) return null;
                message.Write(payload, 0, payload.Length);
                if ((header[1] & 0x01) != 0) return message.ToArray();
            }
        }

        bool ReadFully(byte[] buffer, int count)
        {
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n == 0) return false;
                read += n;
            }
            return true;
        }

        void Send(byte[] message)
        {
            int offset = 0;
            byte packetId = 1;
            do
            {
                int chunk = Math.Min(PacketSize - 8, message.Length - offset);
                bool last = offset + chunk == message.Length;
                byte[] packet = new byte[chunk + 8];
                packet[0] = Reply;
                packet[1] = (byte)(last ? 0x01 : 0x00);
                packet[2] = (byte)(packet.Length >> 8);
                packet[3] = (byte)packet.Length;
                packet[6] = packetId++;
                Buffer.BlockCopy(message, offset, packet, 8, chunk);
                stream.Write(packet, 0, packet.Length);
                offset += chunk;
            } while (offset < message.Length);
        }

        // ---- login ----

        static byte[] PreLoginReply()
        {
            // Options VERSION, ENCRYPTION (2 = not supported), INSTOPT, MARS, then their data.
            byte[] data = { 11, 0, 0, 0, 0, 0, 0x02, 0x00, 0x00 };
            var w = new TokenWriter();
            int offset = 4 * 5 + 1;
            byte[][] options = { new byte[] { 0x00, 6 }, new byte[] { 0x01, 1 }, new byte[] { 0x02, 1 }, new byte[] { 0x04, 1 } };
            foreach (byte[] option in options)
            {
                w.Byte(option[0]); w.Byte((byte)(offset >> 8)); w.Byte((byte)offset); w.Byte(0); w.Byte(option[1]);
                offset += option[1];
            }
            w.Byte(0xFF);
            w.Bytes(data);
            return w.ToArray();
        }

        bool Login(byte[] login)
        {
            string user = LoginString(login, 40);
            string password = LoginString(login, 44, true);
            string database = LoginString(login, 68);
            // The credentials and database name from LOGIN7 are checked by MariaDB, not by SQL
            // Server logins, and integrated Windows authentication data is never read; a failure
            // comes back as error 18456 carrying MariaDB's message.
            var builder = new MySqlConnectionStringBuilder { Server = mariaDbHost, UserID = user, Password = password, Database = database };
            try
            {
                mariaDb = new MySqlConnection(builder.ConnectionString);
                mariaDb.Open();
            }
            catch (MySqlException ex)
            {
                Send(Error(18456, "Login failed for user '" + user + "'. " + ex.Message, Done(0xFD, DoneError, 0), 14));
                return false;
            }

            var w = new TokenWriter();
            EnvChange(w, 1, database, "master");
            var collation = new TokenWriter();
            collation.Byte(7); collation.Byte(5); collation.Bytes(Collation); collation.Byte(0);
            w.Byte(0xE3); w.UShort((ushort)collation.Length); w.Bytes(collation.ToArray());
            // The packet size is fixed at 4096 and reported as both the old and the new value. The
            // size the client asks for in LOGIN7, which SQL Server would adopt, is ignored.
            EnvChange(w, 4, PacketSize.ToString(), PacketSize.ToString());
            var ack = new TokenWriter();
            ack.Byte(1); ack.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 }); ack.BVarChar("Microsoft SQL Server"); ack.Bytes(new byte[] { 11, 0, 0, 0 });
            w.Byte(0xAD); w.UShort((ushort)ack.Length); w.Bytes(ack.ToArray());
            w.Bytes(Done(0xFD, 0, 0));
            Send(w.ToArray());
            return true;
        }

        static void EnvChange(TokenWriter w, byte type, string newValue, string oldValue)
        {
            var change = new TokenWriter();
            change.Byte(type); change.BVarChar(newValue); change.BVarChar(oldValue);
            w.Byte(0xE3); w.UShort((ushort)change.Length); w.Bytes(change.ToArray());
        }

        static string LoginString(byte[] login, int at, bool password = false)
        {
            int offset = BitConverter.ToUInt16(login, at);
            int length = BitConverter.ToUInt16(login, at + 2) * 2;
            byte[] text = new byte[length];
            Buffer.BlockCopy(login, offset, text, 0, length);
            if (password)
            {
                // LOGIN7 sends each password byte with its nibbles swapped and XORed with 0xA5.
                for (int i = 0; i < length; i++)
                {
                    int b = text[i] ^ 0xA5;
                    text[i] = (byte)(((b & 0x0F) << 4) | (b >> 4));
                }
            }
            return Encoding.Unicode.GetString(text);
        }

        // ---- statements ----

        static int HeadersLength(byte[] message)
        {
            return BitConverter.ToInt32(message, 0);
        }

        byte[] ExecuteBatch(byte[] message)
        {
            int headers = HeadersLength(message);
            return Execute(Encoding.Unicode.GetString(message, headers, message.Length - headers), new List<MySqlParameter>(), false);
        }

        byte[] ExecuteRpc(byte[] message)
        {
            var r = new TokenReader(message, HeadersLength(message));
            ushort nameLength = r.UShort();
            // Only sp_executesql runs here, whether named or given as procedure id 10; any other
            // procedure, which SQL Server would execute, gets error 2812.
            string procedure = nameLength == 0xFFFF ? (r.UShort() == 10 ? "sp_executesql" : "") : r.Text(nameLength * 2);
            if (!procedure.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
                return Error(2812, "Could not find stored procedure '" + procedure + "'.", Done(0xFE, DoneError, 0));
            r.UShort(); // option flags

            string statement = null;
            var parameters = new List<MySqlParameter>();
            try
            {
                // The second parameter, the declaration list, is skipped, so each value keeps the
                // type from its own TYPE_INFO. Status flags are ignored and output parameters are
                // never returned, unlike SQL Server's sp_executesql.
                for (int index = 0; !r.AtEnd; index++)
                {
                    string name = r.Text(r.Byte() * 2);
                    r.Byte(); // status flags
                    object value = r.Value();
                    if (index == 0) statement = (string)value;
                    else if (index > 1) parameters.Add(new MySqlParameter(name, value));
                }
            }
            catch (NotSupportedException ex)
            {
                // Only INTN, DATETIMN, NVARCHAR and VARCHAR parameter values are read. Bit,
                // decimal, float, binary and other types that SQL Server takes end the call with
                // this error.
                return Error(8016, ex.Message, Done(0xFE, DoneError, 0));
            }
            return Execute(statement, parameters, true);
        }

        byte[] Execute(string sql, List<MySqlParameter> parameters, bool rpc)
        {
            var w = new TokenWriter();
            byte doneToken = rpc ? (byte)0xFF : (byte)0xFD;
            try
            {
                using (var command = new MySqlCommand(sql, mariaDb))
                {
                    command.Parameters.AddRange(parameters.ToArray());
                    using (MySqlDataReader reader = command.ExecuteReader())
                    {
                        bool resultSet = false;
                        do
                        {
                            if (reader.FieldCount == 0) continue;
                            resultSet = true;
                            ColumnMetadata(w, reader);
                            long rows = 0;
                            while (reader.Read())
                            {
                                Row(w, reader);
                                rows++;
                            }
                            w.Bytes(Done(doneToken, DoneMore | DoneCount, rows));
                        } while (reader.NextResult());
                        if (!resultSet && reader.RecordsAffected >= 0)
                            w.Bytes(Done(doneToken, DoneMore | DoneCount, reader.RecordsAffected));
                    }
                }
            }
            catch (MySqlException ex)
            {
                // MariaDB's error number and message reach SqlClient unchanged, so
                // SqlException.Number holds MariaDB codes rather than SQL Server ones.
                return Error(ex.Number, ex.Message, Done(rpc ? (byte)0xFE : (byte)0xFD, DoneError, 0));
            }
            if (rpc)
            {
                // The return status is always 0, whatever the statement did.
                w.Byte(0x79); w.Int(0); // return status
                w.Bytes(Done(0xFE, 0, 0));
            }
            else
            {
                w.Bytes(Done(0xFD, 0, 0));
            }
            return w.ToArray();
        }

        // ---- results ----

        enum Kind { Int, BigInt, Bit, Float, DateTime2, NVarCharMax }

        static Kind KindOf(Type type)
        {
            if (type == typeof(int) || type == typeof(short) || type == typeof(ushort) || type == typeof(byte) || type == typeof(sbyte)) return Kind.Int;
            if (type == typeof(long) || type == typeof(ulong) || type == typeof(uint)) return Kind.BigInt;
            if (type == typeof(bool)) return Kind.Bit;
            if (type == typeof(double) || type == typeof(float) || type == typeof(decimal)) return Kind.Float;
            if (type == typeof(DateTime)) return Kind.DateTime2;
            return Kind.NVarCharMax;
        }

        static void ColumnMetadata(TokenWriter w, MySqlDataReader reader)
        {
            w.Byte(0x81);
            w.UShort((ushort)reader.FieldCount);
            for (int i = 0; i < reader.FieldCount; i++)
            {
                w.Int(0);            // user type
                w.UShort(0x0001);    // nullable
                // Columns are described by their .NET type, not by their declared SQL type as SQL
                // Server would describe them. Decimal goes out as an 8-byte float, DateTime as
                // datetime2 with scale 7, and every unlisted type as nvarchar(max) text in the
                // fixed collation.
                switch (KindOf(reader.GetFieldType(i)))
                {
                    case Kind.Int: w.Byte(0x26); w.Byte(4); break;
                    case Kind.BigInt: w.Byte(0x26); w.Byte(8); break;
                    case Kind.Bit: w.Byte(0x68); w.Byte(1); break;
                    case Kind.Float: w.Byte(0x6D); w.Byte(8); break;
                    case Kind.DateTime2: w.Byte(0x2A); w.Byte(7); break;
                    default: w.Byte(0xE7); w.UShort(0xFFFF); w.Bytes(Collation); break;
                }
                w.BVarChar(reader.GetName(i));
            }
        }

        static void Row(TokenWriter w, MySqlDataReader reader)
        {
            w.Byte(0xD1);
            for (int i = 0; i < reader.FieldCount; i++)
            {
                Kind kind = KindOf(reader.GetFieldType(i));
                if (reader.IsDBNull(i))
                {
                    if (kind == Kind.NVarCharMax) w.Bytes(BitConverter.GetBytes(ulong.MaxValue));
                    else w.Byte(0);
                    continue;
                }
                object value = reader.GetValue(i);
                switch (kind)
                {
                    case Kind.Int: w.Byte(4); w.Int(Convert.ToInt32(value)); break;
                    case Kind.BigInt: w.Byte(8); w.Bytes(BitConverter.GetBytes(Convert.ToInt64(value))); break;
                    case Kind.Bit: w.Byte(1); w.Byte((byte)((bool)value ? 1 : 0)); break;
                    case Kind.Float: w.Byte(8); w.Bytes(BitConverter.GetBytes(Convert.ToDouble(value))); break;
                    case Kind.DateTime2:
                        // Time as 100 ns units since midnight in 5 bytes, then days since 0001-01-01 in 3.
                        DateTime date = (DateTime)value;
                        w.Byte(8);
                        w.Bytes(BitConverter.GetBytes(date.TimeOfDay.Ticks), 5);
                        w.Bytes(BitConverter.GetBytes((int)(date.Date.Ticks / TimeSpan.TicksPerDay)), 3);
                        break;
                    default:
                        byte[] text = Encoding.Unicode.GetBytes(Convert.ToString(value));
                        w.Bytes(BitConverter.GetBytes((ulong)text.Length));
                        if (text.Length > 0) { w.Int(text.Length); w.Bytes(text); }
                        w.Int(0);
                        break;
                }
            }
        }

        static byte[] Done(byte token, ushort status, long rows)
        {
            var w = new TokenWriter();
            w.Byte(token); w.UShort(status); w.UShort(0); w.Bytes(BitConverter.GetBytes(rows));
            return w.ToArray();
        }

        static byte[] Error(int number, string text, byte[] done, byte severity = 16)
        {
            var error = new TokenWriter();
            error.Int(number); error.Byte(1); error.Byte(severity);
            error.UShort((ushort)text.Length); error.Bytes(Encoding.Unicode.GetBytes(text));
            error.BVarChar(""); error.BVarChar(""); error.Int(1);
            var w = new TokenWriter();
            w.Byte(0xAA); w.UShort((ushort)error.Length); w.Bytes(error.ToArray());
            w.Bytes(done);
            return w.ToArray();
        }

        // ---- parameter values ----

        class TokenReader
        {
            readonly byte[] data;
            int at;

            public TokenReader(byte[] data, int at) { this.data = data; this.at = at; }

            public bool AtEnd { get { return at >= data.Length; } }
            public byte Byte() { return data[at++]; }
            public ushort UShort() { at += 2; return BitConverter.ToUInt16(data, at - 2); }
            public byte[] Take(int count) { byte[] taken = new byte[count]; Buffer.BlockCopy(data, at, taken, 0, count); at += count; return taken; }
            public string Text(int byteCount) { return Encoding.Unicode.GetString(Take(byteCount)); }

            /// <summary>Reads a TYPE_INFO and the value that follows it.</summary>
            public object Value()
            {
                byte type = Byte();
                switch (type)
                {
                    case 0x26: // INTN
                        {
                            Byte();
                            int length = Byte();
                            if (length == 0) return DBNull.Value;
                            byte[] value = Take(length);
                            if (length == 8) return BitConverter.ToInt64(value, 0);
                            if (length == 4) return BitConverter.ToInt32(value, 0);
                            if (length == 2) return BitConverter.ToInt16(value, 0);
                            return value[0];
                        }
                    case 0x6F: // DATETIMN: days since 1900-01-01, then 1/300 seconds since midnight
                        {
                            Byte();
                            int length = Byte();
                            if (length == 0) return DBNull.Value;
                            byte[] value = Take(length);
                            var epoch = new DateTime(1900, 1, 1);
                            if (length == 4)
                                return epoch.AddDays(BitConverter.ToUInt16(value, 0)).AddMinutes(BitConverter.ToUInt16(value, 2));
                            return epoch.AddDays(BitConverter.ToInt32(value, 0)).AddTicks((long)Math.Round(BitConverter.ToUInt32(value, 4) * (TimeSpan.TicksPerSecond / 300.0)));
                        }
                    case 0xE7: // NVARCHAR
                    case 0xA7: // VARCHAR
                        {
                            ushort maxLength = UShort();
                            Take(5); // collation
                            byte[] value = maxLength == 0xFFFF ? Plp() : ShortValue();
                            if (value == null) return DBNull.Value;
                            return type == 0xE7 ? Encoding.Unicode.GetString(value) : VarCharEncoding.GetString(value);
                        }
                    default:
                        throw new NotSupportedException("Parameter type 0x" + type.ToString("X2") + " is not supported.");
                }
            }

            byte[] ShortValue()
            {
                ushort length = UShort();
                return length == 0xFFFF ? null : Take(length);
            }

            byte[] Plp()
            {
                ulong total = BitConverter.ToUInt64(Take(8), 0);
                if (total == ulong.MaxValue) return null;
                var value = new MemoryStream();
                int chunk;
                while ((chunk = BitConverter.ToInt32(Take(4), 0)) != 0)
                    value.Write(Take(chunk), 0, chunk);
                return value.ToArray();
            }
        }
    }

    class TokenWriter
    {
        readonly MemoryStream buffer = new MemoryStream();

        public int Length { get { return (int)buffer.Length; } }
        public void Byte(byte value) { buffer.WriteByte(value); }
        public void Bytes(byte[] value) { buffer.Write(value, 0, value.Length); }
        public void Bytes(byte[] value, int count) { buffer.Write(value, 0, count); }
        public void UShort(ushort value) { Bytes(BitConverter.GetBytes(value)); }
        public void Int(int value) { Bytes(BitConverter.GetBytes(value)); }
        public void BVarChar(string value) { Byte((byte)value.Length); Bytes(Encoding.Unicode.GetBytes(value)); }
        public byte[] ToArray() { return buffer.ToArray(); }
    }
}
