// One client connection: TDS messages in, MariaDB work, TDS token streams out.
using System.Data.Common;
using System.Net.Sockets;
using System.Text;
using MySqlConnector;

namespace SqlServerStandIn;

sealed record Param(string Name, bool ByRef, TypeInfo Type, object Value)
{
    public object Out = DBNull.Value;
    public bool HasOut;
}

sealed class Session(TcpClient client, MySqlConnectionStringBuilder baseCsb)
{
    public static bool Trace;

    const int MORE = 0x01, ERROR = 0x02, COUNT = 0x10, ATTN = 0x20;
    const byte DONE = 0xFD, DONEPROC = 0xFE, DONEINPROC = 0xFF;

    readonly NetworkStream net = client.GetStream();
    MySqlConnection db;
    string database;
    int packetSize = 4096;
    long lastDone = -1;    // position of the last DONE status written, to clear its MORE bit

    public void Run()
    {
        try
        {
            using (client)
                while (ReadMessage(out byte type, out byte[] p)) Handle(type, p);
        }
        catch (Exception e) when (e is IOException or SocketException) { }
        catch (Exception e) { Console.Error.WriteLine(e); }
        finally { db?.Dispose(); }
    }

    bool ReadMessage(out byte type, out byte[] payload)
    {
        var ms = new MemoryStream();
        var h = new byte[8];
        type = 0; payload = null;
        while (true)
        {
            if (!ReadFull(h)) return false;
            type = h[0];
            var body = new byte[((h[2] << 8) | h[3]) - 8];
            if (!ReadFull(body)) return false;
            ms.Write(body);
            if ((h[1] & 1) != 0) break;
        }
        payload = ms.ToArray();
        return true;
    }

    bool ReadFull(byte[] b)
    {
        for (int n = 0, k; n < b.Length; n += k)
            if ((k = net.Read(b, n, b.Length - n)) == 0) return false;
        return true;
    }

    // Sends a response message split into packets of the negotiated size, EOM on the last.
    void Send(TdsWriter w)
    {
        var data = w.Mem.ToArray();
        int off = 0, max = packetSize - 8;
        byte id = 1;
        do
        {
            int n = Math.Min(max, data.Length - off);
            var pkt = new byte[n + 8];
            pkt[0] = 0x04; pkt[1] = (byte)(off + n == data.Length ? 1 : 0);
            pkt[2] = (byte)((n + 8) >> 8); pkt[3] = (byte)(n + 8); pkt[5] = 51; pkt[6] = id++;
            Array.Copy(data, off, pkt, 8, n);
            net.Write(pkt);
            off += n;
        } while (off < data.Length);
    }

    void Handle(byte type, byte[] p)
    {
        if (Trace) Console.WriteLine($"[tds] packet type {type}, {p.Length} bytes");
        if (db is { State: not System.Data.ConnectionState.Open }) { db.Close(); db.Open(); } // MariaDB went away meanwhile
        switch (type)
        {
            case 0x12: PreLogin(); break;
            case 0x10: Login(p); break;
            case 0x01: Batch(p); break;
            case 0x03: Rpc(p); break;
            // An attention only gets its acknowledgement. Each request is answered in full before
            // the next message is read, so nothing is left to cancel; SQL Server would stop the
            // running request.
            case 0x06: { var w = new TdsWriter(); Done(w, DONE, ATTN, 0); Send(w); break; }
            case 0x0E: TransactionManager(p); break;
            default:
            {
                var w = new TdsWriter();
                Error(w, $"TDS packet type {type} is not supported by the stand-in", "");
                Done(w, DONE, ERROR, 0); Send(w); break;
            }
        }
    }

    void PreLogin()
    {
        // The answer does not offer encryption, so the client goes on in plain text, where SQL
        // Server can offer TLS.
        byte[][] opts = { new byte[] { 12, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, Array.Empty<byte>(), new byte[] { 0 } };
        var w = new TdsWriter();
        int off = opts.Length * 5 + 1;
        for (int i = 0; i < opts.Length; i++)
        {
            w.U8(i); w.U8(off >> 8); w.U8(off); w.U8(opts[i].Length >> 8); w.U8(opts[i].Length);
            off += opts[i].Length;
        }
        w.U8(0xFF);
        foreach (var o in opts) w.Write(o);
        Send(w);
    }

    void Login(byte[] p)
    {
        uint version = BitConverter.ToUInt32(p, 4);
        int requested = BitConverter.ToInt32(p, 8);
        string Str(int at) => Encoding.Unicode.GetString(p, BitConverter.ToUInt16(p, at), BitConverter.ToUInt16(p, at + 2) * 2);
        string dbName = Str(68);
        var w = new TdsWriter();
        try
        {
            var csb = new MySqlConnectionStringBuilder(baseCsb.ConnectionString);
            if (dbName.Length > 0) csb.Database = dbName;
            database = csb.Database;
            db = new MySqlConnection(csb.ConnectionString);
            db.Open();
        }
        catch (Exception e)
        {
            Error(w, "Login failed: " + e.Message, "", 18456, 14);
            Done(w, DONE, ERROR, 0); Send(w);
            return;
        }
        if (Trace) Console.WriteLine($"[tds] login: TDS version 0x{version:X8}, packet size {requested}, database {database}");
        int size = requested is >= 512 and <= 32767 ? requested : 4096;
        w.LenToken(0xE3, t => { t.U8(1); t.BVarChar(database); t.BVarChar("master"); });
        w.LenToken(0xE3, t => { t.U8(7); t.U8(5); t.Write(TypeInfo.DefaultCollation); t.U8(0); });
        w.LenToken(0xE3, t => { t.U8(4); t.BVarChar(size.ToString()); t.BVarChar("4096"); });
        w.LenToken(0xAD, t =>
        {
            // LOGINACK names the same TDS version whatever the client sent, where SQL Server
            // answers with the version both sides agree on.
            t.U8(1); t.Write(new byte[] { 0x74, 0, 0, 4 });
            t.BVarChar("Microsoft SQL Server"); t.Write(new byte[] { 12, 0, 0x07, 0xD0 });
        });
        Done(w, DONE, 0, 0);
        Send(w);
        packetSize = size;
    }

    // SQL batch, RPC and transaction manager requests start with ALL_HEADERS (TDS 7.2+): skip it.
    static int HeadersLength(byte[] p) => (int)BitConverter.ToUInt32(p, 0);

    void Batch(byte[] p)
    {
        int skip = HeadersLength(p);
        string sql = Encoding.Unicode.GetString(p, skip, p.Length - skip);
        if (Trace) Console.WriteLine($"[tds] batch: {sql}");
        // as SQL Server does, a batch that is only a procedure's name executes that procedure
        if (System.Text.RegularExpressions.Regex.IsMatch(sql.Trim(), @"^[A-Za-z_]\w*$")) sql = "CALL " + sql.Trim() + "()";
        var w = new TdsWriter();
        lastDone = -1;
        try
        {
            using var cmd = new MySqlCommand(sql, db) { CommandTimeout = 0 };
            int affected = Results(cmd, w, DONE);
            if (affected >= 0 || lastDone < 0) Done(w, DONE, affected >= 0 ? COUNT : 0, Math.Max(affected, 0));
            else ClearMore(w);
        }
        catch (MySqlException) when (sql.TrimStart().StartsWith("SET ", StringComparison.OrdinalIgnoreCase))
        {
            // A SET that MariaDB rejects is answered as done with no error, so the option has no
            // effect, where SQL Server would apply it or report it.
            w.Mem.SetLength(0);
            Done(w, DONE, 0, 0); // a SQL Server session option MariaDB does not know
        }
        catch (Exception e)
        {
            Error(w, e.Message, "");
            Done(w, DONE, ERROR, 0);
        }
        Send(w);
    }

    void TransactionManager(byte[] p)
    {
        int skip = HeadersLength(p);
        int request = BitConverter.ToUInt16(p, skip);
        // Only begin, commit and rollback requests run anything here. Every other transaction
        // manager request is answered as done without effect, unlike SQL Server.
        string sql = request switch { 5 => "START TRANSACTION", 7 => "COMMIT", 8 => "ROLLBACK", _ => null };
        if (Trace) Console.WriteLine($"[tds] transaction manager request {request}");
        var w = new TdsWriter();
        try
        {
            if (sql != null) new MySqlCommand(sql, db).ExecuteNonQuery();
            // The new transaction's descriptor is always 1 rather than one handed out by SQL
            // Server.
            if (request == 5) w.LenToken(0xE3, t => { t.U8(8); t.U8(8); t.Write(1L); t.U8(0); });
            if (request is 7 or 8) w.LenToken(0xE3, t => { t.U8(request == 7 ? 9 : 10); t.U8(0); t.U8(8); t.Write(1L); });
            Done(w, DONE, 0, 0);
        }
        catch (Exception e) { Error(w, e.Message, ""); Done(w, DONE, ERROR, 0); }
        Send(w);
    }

    void Rpc(byte[] p)
    {
        var r = new TdsReader(p, HeadersLength(p));
        var w = new TdsWriter();
        while (r.More)
        {
            int nameLen = r.U16();
            string name = nameLen == 0xFFFF ? (r.U16() is var id && id == 10 ? "sp_executesql" : $"procedure id {id}") : r.UStr(nameLen);
            r.U16(); // option flags
            var ps = new List<Param>();
            while (r.More && r.Peek is not (0x80 or 0xFF))
            {
                string pn = r.BVarChar();
                byte status = r.U8();
                TypeInfo ti;
                try { ti = TypeInfo.Read(r); }
                catch (NotSupportedException e) // the rest of the request cannot be parsed
                {
                    Error(w, $"{e.Message} (parameter {pn} of {name}) is not supported by the SQL Server stand-in", name);
                    Done(w, DONEPROC, ERROR, 0); Send(w);
                    return;
                }
                ps.Add(new Param(pn, (status & 1) != 0, ti, ti.ReadValue(r)));
            }
            bool more = r.More;
            if (more) r.U8();
            if (Trace) Console.WriteLine($"[tds] rpc {name}({string.Join(", ", ps.Select(x => $"{x.Name}{(x.ByRef ? " out" : "")} 0x{x.Type.Type:X2}/{x.Type.MaxLen}={Convert.ToString(x.Value)?[..Math.Min(80, Convert.ToString(x.Value).Length)]}"))})");
            Call(name, ps, w, more ? MORE : 0);
        }
        Send(w);
    }

    void Call(string name, List<Param> ps, TdsWriter w, int final)
    {
        string proc = name.Split('.')[^1].Trim('[', ']', ' ');
        long mark = -1;
        try
        {
            if (proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase)) ExecSql(ps, w);
            else if (!proc.Equals("sp_reset_connection", StringComparison.OrdinalIgnoreCase)) ExecProc(proc, ps, w);
            mark = w.Mem.Position;
            // The return status is always 0, not the procedure's RETURN value as on SQL Server.
            w.U8(0x79); w.Write(0); // RETURNSTATUS
            for (int i = 0; i < ps.Count; i++)
            {
                var x = ps[i];
                if (!x.ByRef) continue;
                w.U8(0xAC); w.U16(i); w.BVarChar(x.Name); w.U8(1);
                w.Write(0u); // user type
                w.U16(1);
                var t = x.Type.ForReturn();
                t.Write(w);
                t.WriteValue(w, x.HasOut ? x.Out : x.Value);
            }
            Done(w, DONEPROC, final, 0);
        }
        catch (Exception e)
        {
            if (mark >= 0) w.Mem.SetLength(mark); // drop a half-written return value
            Error(w, e.Message, proc);
            Done(w, DONEPROC, final | ERROR, 0);
        }
    }

    List<(string Name, string Mode)> ProcedureParameters(string proc)
    {
        var list = new List<(string Name, string Mode)>();
        using (var cmd = new MySqlCommand(
            "SELECT PARAMETER_NAME, PARAMETER_MODE FROM information_schema.PARAMETERS " +
            "WHERE SPECIFIC_SCHEMA = @db AND SPECIFIC_NAME = @proc AND ROUTINE_TYPE = 'PROCEDURE' AND ORDINAL_POSITION > 0 " +
            "ORDER BY ORDINAL_POSITION", db))
        {
            cmd.Parameters.AddWithValue("@db", database);
            cmd.Parameters.AddWithValue("@proc", proc);
            using var rd = cmd.ExecuteReader();
            while (rd.Read()) list.Add((rd.GetString(0), rd.GetString(1)));
        }
        return list;
    }

    void ExecProc(string proc, List<Param> ps, TdsWriter w)
    {
        var byName = new Dictionary<string, Param>(StringComparer.OrdinalIgnoreCase);
        foreach (var x in ps) byName["p_" + x.Name.Trim().TrimStart('@')] = x;
        using var cmd = new MySqlCommand { Connection = db, CommandTimeout = 0 };
        var pre = new StringBuilder();
        var args = new List<string>();
        var outs = new List<(string Var, Param P)>();
        var defs = ProcedureParameters(proc);
        for (int i = 0; i < defs.Count; i++)
        {
            byName.TryGetValue(defs[i].Name, out var cp);
            var value = cp?.Value ?? DBNull.Value;
            if (defs[i].Mode == "IN") { args.Add($"@__p{i}"); cmd.Parameters.AddWithValue($"@__p{i}", value); continue; }
            string uv = $"@__o{i}";
            args.Add(uv);
            if (defs[i].Mode == "INOUT") { pre.Append($"SET {uv} = @__p{i}; "); cmd.Parameters.AddWithValue($"@__p{i}", value); }
            else pre.Append($"SET {uv} = NULL; ");
            if (cp != null) outs.Add((uv, cp));
        }
        cmd.CommandText = $"{pre}CALL `{proc.Replace("`", "``")}`({string.Join(", ", args)})";
        if (Trace) Console.WriteLine($"[tds]   {cmd.CommandText}");
        int affected = Results(cmd, w, DONEINPROC);
        if (affected >= 0) Done(w, DONEINPROC, MORE | COUNT, affected);
        if (outs.Count == 0) return;
        using var sel = new MySqlCommand("SELECT " + string.Join(", ", outs.Select(o => o.Var)), db);
        using var rd = sel.ExecuteReader();
        rd.Read();
        for (int i = 0; i < outs.Count; i++) { outs[i].P.Out = rd.GetValue(i); outs[i].P.HasOut = true; }
    }

    // sp_executesql @stmt, @params, @p1 = ..., ...: the statement runs with the values bound by name.
    void ExecSql(List<Param> ps, TdsWriter w)
    {
        using var cmd = new MySqlCommand(Convert.ToString(ps[0].Value), db) { CommandTimeout = 0 };
        foreach (var x in ps.Skip(2)) cmd.Parameters.AddWithValue(x.Name.Trim(), x.Value);
        int affected = Results(cmd, w, DONEINPROC);
        if (affected >= 0) Done(w, DONEINPROC, MORE | COUNT, affected);
    }

    // Writes every result set of the command (COLMETADATA, ROWs, DONE-kind token with MORE|COUNT).
    // Returns MariaDB's count of affected rows (-1 for none).
    int Results(MySqlCommand cmd, TdsWriter w, byte doneToken)
    {
        using var rd = cmd.ExecuteReader();
        do
        {
            if (rd.FieldCount == 0) continue;
            long start = w.Mem.Position;
            try
            {
                var cols = rd.GetColumnSchema();
                var rows = new List<object[]>();
                while (rd.Read())
                {
                    var row = new object[rd.FieldCount];
                    for (int i = 0; i < row.Length; i++) row[i] = rd.IsDBNull(i) ? null : rd.GetValue(i);
                    rows.Add(row);
                }
                var types = cols.Select(ColumnType).ToArray();
                // SQL Server's COUNT(*) and integer arithmetic give int where MariaDB gives BIGINT: a BIGINT
                // expression (no base table) whose values all fit comes back as int, so (int)ExecuteScalar() works.
                for (int i = 0; i < types.Length; i++)
                    if (cols[i] is MySqlDbColumn { ProviderType: MySqlDbType.Int64 } m && string.IsNullOrEmpty(m.BaseTableName)
                        && rows.All(r => r[i] is null || (long)r[i] is >= int.MinValue and <= int.MaxValue))
                        types[i] = new(TypeInfo.INTN, 4);
                w.U8(0x81); w.U16(cols.Count);
                for (int i = 0; i < cols.Count; i++)
                {
                    w.Write(0u); // user type
                    w.U16(1); // nullable
                    types[i].Write(w);
                    if (types[i].IsLong) { w.U8(1); w.UsVarChar("t"); } // table name
                    var cn = cols[i].ColumnName ?? "";
                    w.BVarChar(cn.Length > 128 ? cn[..128] : cn);
                }
                foreach (var row in rows)
                {
                    w.U8(0xD1);
                    for (int i = 0; i < types.Length; i++) types[i].WriteValue(w, row[i]);
                }
                Done(w, doneToken, MORE | COUNT, rows.Count, 0xC1);
            }
            catch { w.Mem.SetLength(start); throw; }
        } while (rd.NextResult());
        return rd.RecordsAffected;
    }

    static TypeInfo ColumnType(DbColumn c)
    {
        var pt = c is MySqlDbColumn m ? m.ProviderType : MySqlDbType.VarChar;
        int size = c.ColumnSize ?? int.MaxValue;
        switch (pt)
        {
            case MySqlDbType.Bool: return new(TypeInfo.BITN, 1);
            case MySqlDbType.Bit: return size == 1 ? new(TypeInfo.BITN, 1) : new(TypeInfo.INTN, 8);
            case MySqlDbType.Byte: case MySqlDbType.UByte: case MySqlDbType.Int16: case MySqlDbType.UInt16:
            case MySqlDbType.Int24: case MySqlDbType.UInt24: case MySqlDbType.Int32: case MySqlDbType.Year:
                return new(TypeInfo.INTN, 4);
            case MySqlDbType.UInt32: case MySqlDbType.Int64: return new(TypeInfo.INTN, 8);
            case MySqlDbType.UInt64: return new(TypeInfo.DECIMALN, 17, 20, 0);
            case MySqlDbType.Decimal: case MySqlDbType.NewDecimal:
                byte prec = (byte)Math.Clamp(c.NumericPrecision ?? 38, 1, 38);
                return new(TypeInfo.DECIMALN, 17, prec, (byte)Math.Min(c.NumericScale ?? 0, prec));
            case MySqlDbType.Float: return new(TypeInfo.FLTN, 4);
            case MySqlDbType.Double: return new(TypeInfo.FLTN, 8);
            case MySqlDbType.Date: case MySqlDbType.DateTime: case MySqlDbType.Timestamp: case MySqlDbType.Newdate:
                return new(TypeInfo.DATETIMN, 8);
            case MySqlDbType.Binary: case MySqlDbType.VarBinary: case MySqlDbType.TinyBlob: case MySqlDbType.Blob:
            case MySqlDbType.MediumBlob: case MySqlDbType.LongBlob: case MySqlDbType.Geometry:
                return size <= 8000 ? new(TypeInfo.BIGVARBIN, 8000) : new(TypeInfo.IMAGE, int.MaxValue);
            default:
                return size <= 4000 ? new(TypeInfo.NVARCHAR, 8000) : new(TypeInfo.NTEXT, int.MaxValue);
        }
    }

    // curCmd 0xC1 (SELECT) marks a result set's row count, which SqlClient does not add to RecordsAffected.
    void Done(TdsWriter w, byte token, int status, long count, int curCmd = 0)
    {
        w.U8(token);
        lastDone = w.Mem.Position;
        w.U16(status); w.U16(curCmd);
        w.Write(count);
    }

    void ClearMore(TdsWriter w)
    {
        var b = w.Mem.GetBuffer();
        b[lastDone] &= unchecked((byte)~MORE);
    }

    void Error(TdsWriter w, string message, string proc, int number = 50000, int cls = 16)
    {
        if (message.Length > 4000) message = message[..4000];
        w.LenToken(0xAA, t =>
        {
            t.Write(number); t.U8(1); t.U8(cls);
            t.UsVarChar(message); t.BVarChar("classic"); t.BVarChar(proc);
            t.Write(1); // line number
        });
    }
}
