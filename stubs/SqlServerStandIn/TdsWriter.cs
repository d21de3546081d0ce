// Stand-in for Microsoft SQL Server: writes the TDS tokens of a reply (login acknowledgement,
// environment changes, result sets, errors, DONE tokens).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace SqlServerStandIn
{
    class TdsWriter
    {
        public const byte DoneToken = 0xFD;
        public const byte DoneProcToken = 0xFE;
        public const byte DoneInProcToken = 0xFF;
        private static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        private static readonly DateTime SqlEpoch = new DateTime(1900, 1, 1);

        private MemoryStream _buffer = new MemoryStream();
        private BinaryWriter _writer;

        public TdsWriter()
        {
            _writer = new BinaryWriter(_buffer, Encoding.Unicode);
        }

        public byte[] ToArray()
        {
            _writer.Flush();
            return _buffer.ToArray();
        }

        /// <summary>
        /// VERSION, ENCRYPTION (0x02, not supported), INSTOPT, THREADID and MARS.
        /// </summary>
        public void PreloginResponse()
        {
            // The ENCRYPTION option says encryption is not supported, so a client that requires
            // TLS cannot connect, whereas SQL Server can offer it.
            byte[][] options = { new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 0x02 }, new byte[] { 0 }, new byte[4], new byte[] { 0 } };
            int offset = options.Length * 5 + 1;
            for (int i = 0; i < options.Length; i++)
            {
                _writer.Write((byte)i);
                writeBigEndian(offset);
                writeBigEndian(options[i].Length);
                offset += options[i].Length;
            }
            _writer.Write((byte)0xFF);
            foreach (byte[] option in options)
                _writer.Write(option);
        }

        public void EnvChangeDatabase(string newDatabase, string oldDatabase)
        {
            _writer.Write((byte)0xE3);
            _writer.Write((ushort)(3 + 2 * (newDatabase.Length + oldDatabase.Length)));
            _writer.Write((byte)1);
            writeByteString(newDatabase);
            writeByteString(oldDatabase);
        }

        public void EnvChangeCollation()
        {
            _writer.Write((byte)0xE3);
            _writer.Write((ushort)8);
            _writer.Write((byte)7);
            _writer.Write((byte)Collation.Length);
            _writer.Write(Collation);
            _writer.Write((byte)0);
        }

        public void LoginAck()
        {
            const string program = "SqlServerStandIn";
            _writer.Write((byte)0xAD);
            _writer.Write((ushort)(10 + 2 * program.Length));
            _writer.Write((byte)1);
            _writer.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            writeByteString(program);
            _writer.Write(new byte[] { 15, 0, 0x07, 0xD0 });
        }

        public void Error(int number, string message, byte severity)
        {
            const string server = "SqlServerStandIn";
            _writer.Write((byte)0xAA);
            _writer.Write((ushort)(14 + 2 * (message.Length + server.Length)));
            _writer.Write(number);
            _writer.Write((byte)1);
            _writer.Write(severity);
            _writer.Write((ushort)message.Length);
            _writer.Write(Encoding.Unicode.GetBytes(message));
            writeByteString(server);
            writeByteString("");
            _writer.Write(1);
        }

        public void Done(byte token, int status, long count)
        {
            _writer.Write(token);
            _writer.Write((ushort)status);
            _writer.Write((ushort)0);
            _writer.Write(count);
        }

        public void ReturnStatus(int value)
        {
            _writer.Write((byte)0x79);
            _writer.Write(value);
        }

        /// <summary>
        /// Writes each statement's outcome, ending with a DONE of the given kind; an error ends the
        /// list with DONE_ERROR.
        /// </summary>
        public void Results(List<SqlResult> results, byte doneToken)
        {
            if (results.Count == 0 && doneToken == DoneToken)
                Done(doneToken, 0, 0);
            for (int i = 0; i < results.Count; i++)
            {
                SqlResult result = results[i];
                int more = i < results.Count - 1 ? 0x01 : 0x00;
                if (result.Error != null)
                {
                    // Every statement error is sent with severity 16, while SQL Server uses the
                    // severity that belongs to each error.
                    Error(result.Error.Number, result.Error.Message, 16);
                    Done(doneToken, 0x02, 0);
                    return;
                }
                if (result.NewDatabase != null)
                    EnvChangeDatabase(result.NewDatabase, result.OldDatabase);
                if (result.Columns != null)
                {
                    rows(result);
                    Done(doneToken, 0x10 | more, result.Rows.Count);
                }
                else
                    Done(doneToken, (result.Count >= 0 ? 0x10 : 0) | more, Math.Max(result.Count, 0));
            }
        }

        /// <summary>
        /// COLMETADATA and ROW tokens. Each column's TDS type follows its .NET type: int (and a long
        /// column whose values all fit) as INTN 4, long as INTN 8, bool as BITN, floating point as
        /// FLTN 8, DateTime as DATETIMN, anything else as NVARCHAR(MAX).
        /// </summary>
        private void rows(SqlResult result)
        {
            int count = result.Columns.Count;
            byte[] kinds = new byte[count];
            _writer.Write((byte)0x81);
            _writer.Write((ushort)count);
            for (int i = 0; i < count; i++)
            {
                Type type = result.Types[i];
                // Every column is marked nullable, whatever its definition.
                _writer.Write(0);
                _writer.Write((ushort)0x0001);
                if (type == typeof(int) || type == typeof(short) || type == typeof(byte) || (type == typeof(long) && result.Rows.TrueForAll(row => fitsInt(row[i]))))
                    kinds[i] = 4;
                else if (type == typeof(long))
                    kinds[i] = 8;
                else if (type == typeof(bool))
                    kinds[i] = 1;
                else if (type == typeof(double) || type == typeof(float) || type == typeof(decimal))
                    kinds[i] = 0x6D;
                else if (type == typeof(DateTime))
                    kinds[i] = 0x6F;
                else
                    kinds[i] = 0xE7;
                if (kinds[i] == 4 || kinds[i] == 8)
                    _writer.Write(new byte[] { 0x26, kinds[i] });
                else if (kinds[i] == 1)
                    _writer.Write(new byte[] { 0x68, 1 });
                else if (kinds[i] == 0xE7)
                {
                    _writer.Write((byte)0xE7);
                    _writer.Write((ushort)0xFFFF);
                    _writer.Write(Collation);
                }
                else
                    _writer.Write(new byte[] { kinds[i], 8 });
                writeByteString(result.Columns[i]);
            }
            foreach (object[] row in result.Rows)
            {
                _writer.Write((byte)0xD1);
                for (int i = 0; i < count; i++)
                    writeValue(kinds[i], row[i]);
            }
        }

        private void writeValue(byte kind, object value)
        {
            bool isNull = value == null || value is DBNull;
            if (kind == 0xE7)
            {
                if (isNull)
                {
                    _writer.Write(ulong.MaxValue);
                    return;
                }
                byte[] bytes = Encoding.Unicode.GetBytes(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
                _writer.Write((ulong)bytes.Length);
                if (bytes.Length > 0)
                {
                    _writer.Write(bytes.Length);
                    _writer.Write(bytes);
                }
                _writer.Write(0);
                return;
            }
            if (isNull)
            {
                _writer.Write((byte)0);
                return;
            }
            if (kind == 4)
            {
                _writer.Write((byte)4);
                _writer.Write(Convert.ToInt32(value));
            }
            else if (kind == 8)
            {
                _writer.Write((byte)8);
                _writer.Write(Convert.ToInt64(value));
            }
            else if (kind == 1)
            {
                _writer.Write((byte)1);
                _writer.Write((byte)(Convert.ToBoolean(value) ? 1 : 0));
            }
            else if (kind == 0x6D)
            {
                _writer.Write((byte)8);
                _writer.Write(Convert.ToDouble(value));
            }
            else
            {
                DateTime date = Convert.ToDateTime(value);
                long ticks = (long)Math.Round(date.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond);
                _writer.Write((byte)8);
                _writer.Write((date.Date - SqlEpoch).Days);
                // A time within the last 1/300 second of a day is held at that day's final tick;
                // SQL Server rounds such a value up to the next day.
                _writer.Write((uint)Math.Min(ticks, 300L * 86400 - 1));
            }
        }

        private static bool fitsInt(object value)
        {
            return !(value is long) || ((long)value >= int.MinValue && (long)value <= int.MaxValue);
        }

        private void writeByteString(string text)
        {
            _writer.Write((byte)text.Length);
            _writer.Write(Encoding.Unicode.GetBytes(text));
        }

        private void writeBigEndian(int value)
        {
            _writer.Write((byte)(value >> 8));
            _writer.Write((byte)value);
        }
    }
}
