// Stand-in for SQL Server: a small TDS 7.4 server on 127.0.0.1 that lets the service's
// System.Data.SqlClient (Mono 6.8's managed client) run its T-SQL, unchanged, against PostgreSQL.
// It speaks only what SqlClient uses: PRELOGIN (no encryption), LOGIN7, SQL batches, RPC
// (sp_executesql and stored procedures by name), transaction manager requests and ATTENTION.
// Statements are translated by TSql.cs and run through Npgsql, one PostgreSQL connection per client
// connection. Parameter values are inlined as quoted literals. A stored procedure call runs the
// PostgreSQL function of the same name (lower case): input parameters by name, OUTPUT parameters
// read from the function's OUT columns of the same name in its first row.
// Environment: PG_CONNECTION (Npgsql connection string), SQL_PORT (default 1433), SQL_TRACE=1 to log statements.
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Numerics;
using System.Text;
using Npgsql;

/// <summary>
/// Accepts loopback TCP clients, each on its own background thread with one Session, and answers
/// their TDS requests by translating them for PostgreSQL. Session reads a whole message across
/// packets and runs it through Exec, which writes reply tokens into one buffer. Send then splits
/// that buffer into packets of the negotiated size. Unlike SQL Server, it never encrypts, checks
/// credentials or keeps per-database state.
/// </summary>
static class Program
{
    public static string PgConn;
    public static readonly bool Trace = Environment.GetEnvironmentVariable("SQL_TRACE") == "1";

    static void Main()
    {
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        var b = new NpgsqlConnectionStringBuilder(Environment.GetEnvironmentVariable("PG_CONNECTION")
            ?? "Host=127.0.0.1;Port=5432;Username=postgres;Password=postgres;Database=shop");
        b.Options = ((b.Options ?? "") + " -c search_path=public,tsql -c DateStyle=ISO,MDY").Trim();
        PgConn = b.ConnectionString;
        int port = int.Parse(Environment.GetEnvironmentVariable("SQL_PORT") ?? "1433");
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine($"SQL Server stand-in listening on 127.0.0.1:{port}, PostgreSQL database {b.Database}");
        while (true)
        {
            var client = listener.AcceptTcpClient();
            new Thread(() => new Session(client).Run()) { IsBackground = true }.Start();
        }
    }
}

sealed class SqlError : Exception { public int Number; public SqlError(string m, int n = 50000) : base(m) { Number = n; } }

// A parameter of an RPC request: name, OUTPUT flag, declared TDS type and the value as a .NET object.
sealed class Prm { public string Name; public bool Output; public byte Type, Len, Scale; public object Value; }

// A column (or returned parameter) as it goes back to the client: TDS type, length and scale.
sealed class Col { public string Name = ""; public byte Type, Len, Scale; }

sealed class Session
{
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
    static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // SQL_Latin1_General_CP1_CI_AS
    static readonly Encoding Ansi = Encoding.GetEncoding(1252);
    const ushort More = 0x01, Err = 0x02, Count = 0x10;
    const byte Done = 0xFD, DoneProc = 0xFE, DoneInProc = 0xFF;

    readonly TcpClient client;
    readonly NetworkStream net;
    readonly MemoryStream buf = new();
    readonly BinaryWriter w;
    int packetSize = 4096;
    NpgsqlConnection pg;
    NpgsqlTransaction tx;
    bool txFailed;
    long txId;

    public Session(TcpClient c) { client = c; net = c.GetStream(); w = new BinaryWriter(buf, Encoding.Unicode); }

    public void Run()
    {
        try
        {
            while (true)
            {
                var (type, status, data) = ReadMessage();
                if (data == null) break;
                // RESETCONNECTION here only ends an open transaction. SQL Server also resets
                // session state such as temporary tables and SET options.
                if ((status & 0x08) != 0) Reset(); // RESETCONNECTION
                switch (type)
                {
                    case 0x12: PreLogin(); break;
                    case 0x10: Login(data); break;
                    case 0x01: Exec(Done, () => RunSql(Encoding.Unicode.GetString(data, Hdr(data), data.Length - Hdr(data)), null, false)); break;
                    case 0x03: Exec(DoneProc, () => Rpc(data)); break;
                    case 0x0E: Exec(Done, () => Transaction(data)); break;
                    // An ATTENTION gets a DONE with the attention bit, and nothing is cancelled:
                    // each request here has already run to completion before the next message is
                    // read. SQL Server stops the batch that is running.
                    case 0x06: DoneToken(Done, 0x20, 0, 0); break;
                    default: throw new IOException("unsupported TDS packet type " + type);
                }
                Send();
            }
        }
        catch (Exception e) when (e is IOException || e is SocketException) { }
        catch (Exception e) { Console.Error.WriteLine(e); }
        finally { try { tx?.Dispose(); pg?.Dispose(); } catch { } client.Dispose(); }
    }

    // ---- packets ----

    (byte, byte, byte[]) ReadMessage()
    {
        var ms = new MemoryStream();
        byte type = 0, status = 0;
        for (bool first = true; ; first = false)
        {
            var h = new byte[8];
            if (!ReadFull(h)) return (0, 0, null);
            var body = new byte[((h[2] << 8) | h[3]) - 8];
            if (!ReadFull(body)) return (0, 0, null);
            if (first) { type = h[0]; status = h[1]; }
            ms.Write(body);
            if ((h[1] & 1) != 0) return (type, status, ms.ToArray());
        }
    }

    bool ReadFull(byte[] b)
    {
        for (int n = 0; n < b.Length;) { int r = net.Read(b, n, b.Length - n); if (r <= 0) return false; n += r; }
        return true;
    }

    // Sends what the tokens wrote, as tabular-result packets.
    void Send()
    {
        var data = buf.ToArray();
        buf.SetLength(0);
        int max = packetSize - 8, id = 1;
        for (int off = 0; off < data.Length || off == 0; off += max, id++)
        {
            int n = Math.Min(max, data.Length - off);
            bool last = off + n >= data.Length;
            var h = new byte[] { 0x04, (byte)(last ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0x33, (byte)id, 0 };
            net.Write(h);
            net.Write(data, off, n);
            if (last) break;
        }
    }

    static int Hdr(byte[] d) => BitConverter.ToInt32(d, 0); // ALL_HEADERS length

    // ---- tokens ----

    void BVarChar(string s) { w.Write((byte)s.Length); w.Write(Encoding.Unicode.GetBytes(s)); }
    void UsVarChar(string s) { w.Write((ushort)s.Length); w.Write(Encoding.Unicode.GetBytes(s)); }

    void Token(byte type, Action<BinaryWriter> body)
    {
        var ms = new MemoryStream();
        var bw = new BinaryWriter(ms, Encoding.Unicode);
        body(bw);
        w.Write(type); w.Write((ushort)ms.Length); w.Write(ms.ToArray());
    }

    void EnvChange(byte type, byte[] nv, byte[] ov) =>
        Token(0xE3, b => { b.Write(type); b.Write((byte)nv.Length); b.Write(nv); b.Write((byte)ov.Length); b.Write(ov); });

    void EnvChange(byte type, string nv, string ov) =>
        Token(0xE3, b => { b.Write(type); b.Write((byte)nv.Length); b.Write(Encoding.Unicode.GetBytes(nv)); b.Write((byte)ov.Length); b.Write(Encoding.Unicode.GetBytes(ov)); });

    void DoneToken(byte token, ushort status, ushort curCmd, long count)
    {
        w.Write(token); w.Write(status); w.Write(curCmd); w.Write(count);
    }

    void ErrorToken(string msg, int number)
    {
        if (msg.Length > 4000) msg = msg[..4000];
        Token(0xAA, b =>
        {
            b.Write(number); b.Write((byte)1); b.Write((byte)16);
            b.Write((ushort)msg.Length); b.Write(Encoding.Unicode.GetBytes(msg));
            b.Write((byte)0); b.Write((byte)0); b.Write(1);
        });
    }

    // Runs one request; a failure becomes an ERROR token and a DONE with the error bit.
    void Exec(byte doneToken, Action action)
    {
        long mark = buf.Length;
        lastSql = null;
        try { action(); }
        catch (Exception e)
        {
            if (tx != null) txFailed = true;
            buf.SetLength(mark);
            int number = e is SqlError se ? se.Number : e is PostgresException pe && pe.SqlState == "23505" ? 2627 : 50000;
            string msg = e is PostgresException p ? $"{p.SqlState}: {p.MessageText}" : e.Message;
            Console.Error.WriteLine("error: " + msg + (lastSql != null ? "\n  in: " + lastSql : ""));
            ErrorToken(msg, number);
            DoneToken(doneToken, Err, 0, 0);
        }
    }

    // ---- login ----

    void PreLogin()
    {
        // Options VERSION, ENCRYPTION (NOT_SUP), INSTOPT, MARS: 4 entries of 5 bytes and the terminator.
        byte[] opts = { 0, 0, 21, 0, 6, 1, 0, 27, 0, 1, 2, 0, 28, 0, 1, 4, 0, 29, 0, 1, 0xFF };
        w.Write(opts);
        w.Write(new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }); // version 15.0.2000
        w.Write((byte)2); w.Write((byte)0); w.Write((byte)0);
    }

    void Login(byte[] d)
    {
        int size = BitConverter.ToInt32(d, 8);
        int dbOff = BitConverter.ToUInt16(d, 68), dbLen = BitConverter.ToUInt16(d, 70);
        // The database named in LOGIN7 is only echoed back in ENVCHANGE, and the PostgreSQL
        // database always comes from PG_CONNECTION. User name and password are never read. SQL
        // Server checks the credentials and switches to the named database or fails the login.
        string db = dbLen > 0 ? Encoding.Unicode.GetString(d, dbOff, dbLen * 2) : "master";
        try { OpenPg(); }
        catch (Exception e)
        {
            Console.Error.WriteLine("login: cannot open PostgreSQL: " + e.Message);
            ErrorToken("Login failed: PostgreSQL is not reachable: " + e.Message, 18456);
            DoneToken(Done, Err, 0, 0);
            return;
        }
        EnvChange(1, db, "master");
        EnvChange(2, "us_english", "");
        EnvChange(7, Collation, Array.Empty<byte>());
        EnvChange(4, size.ToString(Inv), "4096");
        Token(0xAD, b =>
        {
            b.Write((byte)1); b.Write(new byte[] { 0x74, 0, 0, 0x04 });
            const string name = "Microsoft SQL Server";
            b.Write((byte)name.Length); b.Write(Encoding.Unicode.GetBytes(name));
            b.Write(new byte[] { 15, 0, 0x07, 0xD0 });
        });
        DoneToken(Done, 0, 0, 0);
        // This stub never sends packets larger than 4096 bytes, whatever size the client asks for.
        // SQL Server accepts sizes up to 32767.
        if (size >= 512) packetSize = Math.Min(size, 4096);
    }

    void OpenPg()
    {
        try { tx?.Dispose(); pg?.Dispose(); } catch { }
        tx = null; txFailed = false;
        pg = new NpgsqlConnection(Program.PgConn);
        pg.Open();
        TSql.EnsureCompat(pg);
    }

    NpgsqlConnection Pg()
    {
        if (pg == null || pg.State != System.Data.ConnectionState.Open) OpenPg();
        return pg;
    }

    // RESETCONNECTION (a pooled connection handed out again): end a transaction left open.
    void Reset()
    {
        try { tx?.Rollback(); } catch { }
        try { tx?.Dispose(); } catch { }
        tx = null; txFailed = false;
    }

    // ---- transactions ----

    void Transaction(byte[] d)
    {
        int p = Hdr(d);
        int request = BitConverter.ToUInt16(d, p);
        var id = BitConverter.GetBytes(txId);
        var none = Array.Empty<byte>();
        switch (request)
        {
            case 5: // TM_BEGIN_XACT
                // The isolation level and transaction name carried by TM_BEGIN_XACT are not read.
                Reset();
                tx = Pg().BeginTransaction();
                EnvChange(8, BitConverter.GetBytes(++txId), none);
                break;
            case 7: // TM_COMMIT_XACT
                // A failed statement anywhere in the transaction makes COMMIT roll back and report
                // error 3998, as PostgreSQL requires. SQL Server with XACT_ABORT off undoes only
                // the failed statement and commits the rest.
                string err = txFailed ? "The transaction was rolled back: a statement in it failed." : null;
                if (err == null && tx != null) try { tx.Commit(); } catch (Exception e) { err = e.Message; }
                tx = err == null ? null : tx;
                Reset();
                EnvChange(err == null ? (byte)9 : (byte)10, none, id);
                if (err != null) { ErrorToken(err, 3998); DoneToken(Done, Err, 0, 0); return; }
                break;
            case 8: // TM_ROLLBACK_XACT
                Reset();
                EnvChange(10, none, id);
                break;
            default: throw new SqlError("Transaction manager request " + request + " is not supported.");
        }
        DoneToken(Done, 0, 0, 0);
    }

    // ---- statements ----

    string lastSql;
    void Log(string sql) { lastSql = sql; if (Program.Trace) Console.Error.WriteLine("sql: " + (sql.Length > 2000 ? sql[..2000] + "..." : sql)); }

    // Runs a T-SQL batch (or the statement of sp_executesql when inProc) statement by statement.
    void RunSql(string tsql, IDictionary<string, string> prms, bool inProc)
    {
        var stmts = TSql.Translate(tsql, prms);
        for (int i = 0; i < stmts.Count; i++)
        {
            ushort more = inProc || i < stmts.Count - 1 ? More : (ushort)0;
            Log(stmts[i]);
            using var cmd = new NpgsqlCommand(stmts[i], Pg()) { CommandTimeout = 600 };
            using var reader = cmd.ExecuteReader();
            var rows = ReadAll(reader, out var cols);
            reader.Close();
            if (cols != null)
            {
                SendResult(cols, rows);
                DoneToken(inProc ? DoneInProc : Done, (ushort)(Count | more), 0xC1, rows.Count);
            }
            else
            {
                int n = reader.RecordsAffected;
                DoneToken(inProc ? DoneInProc : Done, (ushort)((n >= 0 ? Count : 0) | more), 0xC5, Math.Max(n, 0));
            }
        }
        if (stmts.Count == 0 && !inProc) DoneToken(Done, 0, 0, 0);
    }

    static List<object[]> ReadAll(NpgsqlDataReader r, out Col[] cols)
    {
        var rows = new List<object[]>();
        cols = null;
        if (r.FieldCount == 0) return rows;
        int n = r.FieldCount;
        while (r.Read())
        {
            var row = new object[n];
            for (int i = 0; i < n; i++) row[i] = r.IsDBNull(i) ? null : r.GetValue(i);
            rows.Add(row);
        }
        cols = new Col[n];
        for (int i = 0; i < n; i++)
        {
            cols[i] = ColFor(r.GetFieldType(i), rows.Select(x => x[i]));
            cols[i].Name = r.GetName(i) == "?column?" ? "" : r.GetName(i);
        }
        return rows;
    }

    static readonly BigInteger Max96 = BigInteger.One << 96;

    static Col ColFor(Type t, IEnumerable<object> values)
    {
        if (t == typeof(short)) return new Col { Type = 0x26, Len = 2 };
        if (t == typeof(int)) return new Col { Type = 0x26, Len = 4 };
        if (t == typeof(long)) return new Col { Type = 0x26, Len = 8 };
        if (t == typeof(bool)) return new Col { Type = 0x68, Len = 1 };
        if (t == typeof(double)) return new Col { Type = 0x6D, Len = 8 };
        if (t == typeof(float)) return new Col { Type = 0x6D, Len = 4 };
        if (t == typeof(DateTime) || t == typeof(DateOnly)) return new Col { Type = 0x6F, Len = 8 };
        if (t == typeof(decimal))
        {
            // One scale for the column: the largest among the values, as far as SqlClient's decimal can hold it.
            var ds = values.OfType<decimal>().ToList();
            int s = Math.Min(28, ds.Select(v => (int)((decimal.GetBits(v)[3] >> 16) & 0xFF)).DefaultIfEmpty(0).Max());
            while (s > 0 && ds.Any(v => Mantissa(v, s) >= Max96)) s--;
            return new Col { Type = 0x6A, Len = 17, Scale = (byte)s };
        }
        // Every other type, such as Guid or byte[], goes back as nvarchar(max) text, with byte
        // arrays as 0x-prefixed hex. SQL Server would send uniqueidentifier or varbinary.
        return new Col { Type = 0xE7 }; // nvarchar(max)
    }

    static BigInteger Mantissa(decimal v, int scale)
    {
        v = Math.Abs(Math.Round(v, scale, MidpointRounding.AwayFromZero));
        var b = decimal.GetBits(v);
        var m = ((BigInteger)(uint)b[2] << 64) | ((BigInteger)(uint)b[1] << 32) | (uint)b[0];
        return m * BigInteger.Pow(10, scale - ((b[3] >> 16) & 0xFF));
    }

    void SendResult(Col[] cols, List<object[]> rows)
    {
        w.Write((byte)0x81); w.Write((ushort)cols.Length);
        foreach (var c in cols) { w.Write(0u); w.Write((ushort)1); TypeInfo(c); BVarChar(c.Name.Length > 128 ? c.Name[..128] : c.Name); }
        foreach (var row in rows)
        {
            w.Write((byte)0xD1);
            for (int i = 0; i < cols.Length; i++) Value(cols[i], row[i]);
        }
    }

    void TypeInfo(Col c)
    {
        w.Write(c.Type);
        // Decimal columns always report precision 38, whatever their declared precision.
        if (c.Type == 0x6A) { w.Write((byte)17); w.Write((byte)38); w.Write(c.Scale); }
        else if (c.Type == 0xE7) { w.Write((ushort)0xFFFF); w.Write(Collation); }
        else w.Write(c.Len);
    }

    void Value(Col c, object v)
    {
        if (c.Type == 0xE7)
        {
            if (v == null) { w.Write(ulong.MaxValue); return; }
            var bytes = Encoding.Unicode.GetBytes(ToText(v));
            w.Write((ulong)bytes.Length);
            if (bytes.Length > 0) { w.Write((uint)bytes.Length); w.Write(bytes); }
            w.Write(0u);
            return;
        }
        if (v == null) { w.Write((byte)0); return; }
        switch (c.Type)
        {
            case 0x26:
                long x = Convert.ToInt64(v, Inv);
                w.Write(c.Len);
                if (c.Len == 1) w.Write((byte)x); else if (c.Len == 2) w.Write((short)x); else if (c.Len == 4) w.Write((int)x); else w.Write(x);
                break;
            case 0x68: w.Write((byte)1); w.Write((byte)(ToBool(v) ? 1 : 0)); break;
            case 0x6D:
                w.Write(c.Len);
                if (c.Len == 4) w.Write(Convert.ToSingle(v, Inv)); else w.Write(Convert.ToDouble(v, Inv));
                break;
            case 0x6E:
                long money = (long)Math.Round(Convert.ToDecimal(v, Inv) * 10000m);
                w.Write((byte)8); w.Write((int)(money >> 32)); w.Write((uint)money);
                break;
            case 0x6F:
                var d = ToDateTime(v);
                // Dates before 1753-01-01 are clamped to that day, while a SQL Server datetime
                // cannot hold them at all.
                if (d < new DateTime(1753, 1, 1)) d = new DateTime(1753, 1, 1);
                int days = (d.Date - new DateTime(1900, 1, 1)).Days;
                long ticks = (long)Math.Round(d.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond);
                if (ticks >= 300L * 86400) { days++; ticks = 0; }
                w.Write((byte)8); w.Write(days); w.Write((uint)ticks);
                break;
            case 0x6A:
                decimal m = Convert.ToDecimal(v, Inv);
                var mag = Mantissa(m, c.Scale).ToByteArray(isUnsigned: true);
                w.Write((byte)17); w.Write((byte)(m < 0 ? 0 : 1));
                w.Write(mag.Length > 16 ? mag[..16] : mag); w.Write(new byte[16 - Math.Min(16, mag.Length)]);
                break;
            default: throw new SqlError("cannot send TDS type " + c.Type);
        }
    }

    static string ToText(object v) => v switch
    {
        string s => s,
        bool b => b ? "1" : "0",
        DateTime d => d.ToString("yyyy-MM-dd HH:mm:ss.fff", Inv),
        byte[] bs => "0x" + Convert.ToHexString(bs),
        IFormattable f => f.ToString(null, Inv),
        _ => v.ToString(),
    };

    static bool ToBool(object v) => v switch
    {
        bool b => b,
        string s => s.Trim() is "1" || s.Trim().Equals("true", StringComparison.OrdinalIgnoreCase) || s.Trim() == "t",
        _ => Convert.ToDouble(v, Inv) != 0,
    };

    static DateTime ToDateTime(object v) => v switch
    {
        DateTime d => d.Kind == DateTimeKind.Utc ? d.ToLocalTime() : d,
        DateOnly d => d.ToDateTime(TimeOnly.MinValue),
        DateTimeOffset o => o.LocalDateTime,
        string s => DateTime.Parse(s, Inv),
        _ => Convert.ToDateTime(v, Inv),
    };

    // ---- RPC ----

    void Rpc(byte[] d)
    {
        var r = new Reader(d, Hdr(d));
        int nameLen = r.U16();
        string name = nameLen == 0xFFFF ? (r.U16() == 10 ? "sp_executesql" : "#unsupported") : r.Str(nameLen);
        r.U16(); // option flags
        var ps = new List<Prm>();
        while (r.Pos < d.Length && d[r.Pos] != 0x80 && d[r.Pos] != 0xFF) ps.Add(r.Param());
        var outs = ps.Where(p => p.Output).ToList();

        if (name.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
        {
            var map = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var p in ps.Skip(2)) map[p.Name.StartsWith('@') ? p.Name : "@" + p.Name] = TSql.Literal(p.Value, bare: true);
            RunSql(Convert.ToString(ps[0].Value), map, true);
            ReturnValues(ps, outs, null, null);
        }
        else RunProc(name, ps, outs);
        DoneToken(DoneProc, 0, 0, 0);
    }

    // A stored procedure: SELECT * FROM name(arg => 'value', ...) with the input parameters.
    void RunProc(string name, List<Prm> ps, List<Prm> outs)
    {
        string fn = name.Replace("[", "").Replace("]", "");
        if (fn.StartsWith("dbo.", StringComparison.OrdinalIgnoreCase)) fn = fn[4..];
        fn = fn.ToLowerInvariant();
        // The function's input argument types, to coerce as SQL Server would (int -> datetime, '' -> 0).
        var types = new Dictionary<string, string>();
        bool found = false, isVoid = false;
        using (var cmd = new NpgsqlCommand(@"SELECT p.prorettype = 'void'::regtype, a.name, a.mode, format_type(a.type, NULL)
              FROM pg_proc p LEFT JOIN LATERAL unnest(coalesce(p.proallargtypes, p.proargtypes::oid[]), p.proargnames,
                   coalesce(p.proargmodes, array_fill('i'::""char"", array[p.pronargs::int]))) AS a(type, name, mode) ON true
              WHERE p.oid = (SELECT oid FROM pg_proc WHERE proname = @n AND pg_function_is_visible(oid) ORDER BY oid LIMIT 1)", Pg()))
        {
            cmd.Parameters.AddWithValue("n", fn);
            using var r = cmd.ExecuteReader();
            while (r.Read())
            {
                found = true; isVoid = r.GetBoolean(0);
                if (!r.IsDBNull(1) && r.GetChar(2) is 'i' or 'b') types[r.GetString(1)] = r.GetString(3);
            }
        }
        if (!found) throw new SqlError($"Could not find stored procedure '{name}'.", 2812);

        var args = new Dictionary<string, string>(); // a parameter given twice: the last value counts
        foreach (var p in ps.Where(p => !p.Output))
        {
            string pn = p.Name.TrimStart('@').ToLowerInvariant();
            types.TryGetValue(pn, out var t);
            args[pn] = TSql.Literal(Coerce(p.Value, t));
        }
        string call = $"\"{fn}\"(" + string.Join(", ", args.Select(a => $"\"{a.Key}\" => {a.Value}")) + ")";
        string sql = isVoid ? "SELECT " + call : "SELECT * FROM " + call;
        Log(sql);
        Col[] cols;
        List<object[]> rows;
        using (var cmd = new NpgsqlCommand(sql, Pg()) { CommandTimeout = 600 })
        using (var r = cmd.ExecuteReader())
            rows = ReadAll(r, out cols);
        if (outs.Count == 0 && !isVoid && cols != null)
        {
            SendResult(cols, rows);
            DoneToken(DoneInProc, Count | More, 0xC1, rows.Count);
        }
        ReturnValues(ps, outs, isVoid ? null : cols, rows);
    }

    static object Coerce(object v, string pgType)
    {
        if (v == null || pgType == null) return v;
        bool date = pgType.StartsWith("timestamp") || pgType == "date";
        bool number = pgType is "smallint" or "integer" or "bigint" or "real" or "double precision" or "money" || pgType.StartsWith("numeric");
        if (date && v is long days) return new DateTime(1900, 1, 1).AddDays(days);
        if (v is string s && s.Trim().Length == 0) { if (number) return 0L; if (date) return new DateTime(1900, 1, 1); }
        return v;
    }

    // RETURNSTATUS 0, then a RETURNVALUE for each OUTPUT parameter, typed as the caller declared it.
    void ReturnValues(List<Prm> ps, List<Prm> outs, Col[] cols, List<object[]> rows)
    {
        // The return status is always 0. SQL Server sends the value of the procedure's RETURN
        // statement.
        w.Write((byte)0x79); w.Write(0);
        foreach (var p in outs)
        {
            object v = null;
            string pn = p.Name.TrimStart('@');
            int c = cols == null ? -1 : Array.FindIndex(cols, x => x.Name.Equals(pn, StringComparison.OrdinalIgnoreCase));
            if (c >= 0 && rows.Count > 0) v = rows[0][c];
            var col = p.Type switch
            {
                0x26 or 0x6D => new Col { Type = p.Type, Len = p.Len },
                0x68 => new Col { Type = 0x68, Len = 1 },
                0x6E => new Col { Type = 0x6E, Len = 8 },
                0x6F => new Col { Type = 0x6F, Len = 8 },
                0x6A or 0x6C => new Col { Type = 0x6A, Len = 17, Scale = p.Scale },
                _ => new Col { Type = 0xE7 },
            };
            w.Write((byte)0xAC); w.Write((ushort)ps.IndexOf(p)); BVarChar(p.Name);
            w.Write((byte)1); w.Write(0u); w.Write((ushort)0);
            TypeInfo(col);
            Value(col, v);
        }
    }

    // Reads the parts of an RPC request.
    sealed class Reader
    {
        readonly byte[] d;
        public int Pos;
        public Reader(byte[] data, int pos) { d = data; Pos = pos; }
        public byte U8() => d[Pos++];
        public int U16() { int v = BitConverter.ToUInt16(d, Pos); Pos += 2; return v; }
        public int I32() { int v = BitConverter.ToInt32(d, Pos); Pos += 4; return v; }
        public byte[] Bytes(int n) { var b = d[Pos..(Pos + n)]; Pos += n; return b; }
        public string Str(int chars) => Encoding.Unicode.GetString(Bytes(chars * 2));

        public Prm Param()
        {
            var p = new Prm { Name = Str(U8()) };
            p.Output = (U8() & 1) != 0;
            p.Type = U8();
            int max = 0;
            switch (p.Type)
            {
                case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24: p.Len = U8(); break;
                case 0x6A: case 0x6C: p.Len = U8(); U8(); p.Scale = U8(); break;
                case 0x28: break;
                case 0x29: case 0x2A: p.Scale = U8(); break;
                case 0xA7: case 0xAF: case 0xE7: case 0xEF: max = U16(); Pos += 5; break;
                case 0xA5: case 0xAD: max = U16(); break;
                case 0x23: case 0x63: I32(); Pos += 5; break;
                case 0x22: I32(); break;
                default: throw new SqlError($"Parameter {p.Name}: TDS type 0x{p.Type:X2} is not supported.");
            }
            byte[] v;
            if (p.Type is 0xA7 or 0xAF or 0xE7 or 0xEF or 0xA5 or 0xAD)
            {
                if (max == 0xFFFF) v = Plp();
                else { int n = U16(); v = n == 0xFFFF ? null : Bytes(n); }
            }
            else if (p.Type is 0x23 or 0x63 or 0x22) { int n = I32(); v = n == -1 ? null : Bytes(n); }
            else { int n = U8(); v = n == 0 ? null : Bytes(n); }
            p.Value = v == null ? null : Decode(p, v);
            return p;
        }

        byte[] Plp()
        {
            ulong total = BitConverter.ToUInt64(d, Pos); Pos += 8;
            if (total == ulong.MaxValue) return null;
            var ms = new MemoryStream();
            for (int n; (n = I32()) != 0;) ms.Write(Bytes(n));
            return ms.ToArray();
        }

        static object Decode(Prm p, byte[] v)
        {
            switch (p.Type)
            {
                case 0xE7: case 0xEF: case 0x63: return Encoding.Unicode.GetString(v);
                case 0xA7: case 0xAF: case 0x23: return Ansi.GetString(v);
                case 0xA5: case 0xAD: case 0x22: return v;
                case 0x26: return v.Length switch { 1 => (long)v[0], 2 => BitConverter.ToInt16(v), 4 => BitConverter.ToInt32(v), _ => BitConverter.ToInt64(v) };
                case 0x68: return v[0] != 0;
                case 0x6D: return v.Length == 4 ? BitConverter.ToSingle(v) : BitConverter.ToDouble(v);
                case 0x6E:
                    long money = v.Length == 4 ? BitConverter.ToInt32(v) : ((long)BitConverter.ToInt32(v, 0) << 32) | BitConverter.ToUInt32(v, 4);
                    return money / 10000m;
                case 0x6F:
                    if (v.Length == 4) return new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(v)).AddMinutes(BitConverter.ToUInt16(v, 2));
                    return new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(v)).AddTicks((long)Math.Round(BitConverter.ToUInt32(v, 4) * (TimeSpan.TicksPerSecond / 300.0)));
                case 0x6A: case 0x6C:
                    var mag = new BigInteger(v.AsSpan(1), isUnsigned: true);
                    var s = BigInteger.Abs(mag).ToString().PadLeft(p.Scale + 1, '0');
                    if (p.Scale > 0) s = s[..^p.Scale] + "." + s[^p.Scale..];
                    return decimal.Parse((v[0] == 0 ? "-" : "") + s, Inv);
                case 0x24: return new Guid(v);
                case 0x28: return DateTime.MinValue.AddDays(v[0] | v[1] << 8 | v[2] << 16);
                case 0x29: case 0x2A:
                    int tl = p.Type == 0x29 ? v.Length : v.Length - 3;
                    long units = 0;
                    for (int i = tl - 1; i >= 0; i--) units = units << 8 | v[i];
                    var time = TimeSpan.FromTicks(units * (long)Math.Pow(10, 7 - p.Scale));
                    if (p.Type == 0x29) return time;
                    return DateTime.MinValue.AddDays(v[tl] | v[tl + 1] << 8 | v[tl + 2] << 16).Add(time);
            }
            return null;
        }
    }
}
