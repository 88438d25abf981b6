// T-SQL to PostgreSQL, for the statements the service sends: a small tokenizer and a few rewrites on
// the token list. Identifiers stay unquoted, so PostgreSQL folds them to lower case.
using System.Globalization;
using System.Text;
using Npgsql;

static class TSql
{
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    // K: ' ' space/comment, 's' string literal, 'w' word, 'n' number, 'p' @parameter, 'o' anything else,
    // 'c' the column ctid renamed to cityid.
    sealed class Tok { public char K; public string T; public Tok(char k, string t) { K = k; T = t; } }

    // Translates one T-SQL batch into PostgreSQL statements; @names are replaced by the literals in prms.
    public static List<string> Translate(string sql, IDictionary<string, string> prms)
    {
        var toks = Lex(sql);
        Rewrite(toks, prms);
        var result = new List<string>();
        var cur = new List<Tok>();
        foreach (var t in toks.Append(new Tok('o', ";")))
        {
            if (t.T != ";") { cur.Add(t); continue; }
            if (!IsSetOption(cur))
            {
                FixSelects(cur);
                var s = string.Concat(cur.Select(x => x.T)).Trim();
                if (s.Length > 0) result.Add(s);
            }
            cur = new List<Tok>();
        }
        return result;
    }

    static List<Tok> Lex(string s)
    {
        var l = new List<Tok>();
        int i = 0;
        while (i < s.Length)
        {
            char c = s[i]; int st = i;
            if (char.IsWhiteSpace(c)) { while (i < s.Length && char.IsWhiteSpace(s[i])) i++; l.Add(new Tok(' ', s[st..i])); }
            else if (c == '-' && At(s, i + 1) == '-') { while (i < s.Length && s[i] != '\n') i++; l.Add(new Tok(' ', " ")); }
            else if (c == '/' && At(s, i + 1) == '*') { int e = s.IndexOf("*/", i + 2); i = e < 0 ? s.Length : e + 2; l.Add(new Tok(' ', " ")); }
            else if (c == '\'' || ((c == 'N' || c == 'n') && At(s, i + 1) == '\'' && !IsWordChar(At(s, i - 1))))
            {
                if (c != '\'') i++;
                int b = i++;
                while (i < s.Length) { if (s[i] == '\'') { if (At(s, i + 1) == '\'') i += 2; else { i++; break; } } else i++; }
                l.Add(new Tok('s', s[b..i]));
            }
            else if (c == '[' || c == '"')
            {
                char close = c == '[' ? ']' : '"'; var sb = new StringBuilder(); i++;
                while (i < s.Length) { if (s[i] == close) { if (At(s, i + 1) == close) { sb.Append(close); i += 2; } else { i++; break; } } else sb.Append(s[i++]); }
                l.Add(new Tok('w', Ident(sb.ToString())));
            }
            else if (c == '@') { i++; while (i < s.Length && (IsWordChar(s[i]) || s[i] == '@')) i++; l.Add(new Tok('p', s[st..i])); }
            else if (char.IsLetter(c) || c == '_' || c == '#') { while (i < s.Length && IsWordChar(s[i])) i++; l.Add(new Tok('w', s[st..i])); }
            else if (char.IsDigit(c) || (c == '.' && char.IsDigit(At(s, i + 1))))
            {
                while (i < s.Length && (char.IsDigit(s[i]) || s[i] == '.' || ((s[i] == 'e' || s[i] == 'E') && (char.IsDigit(At(s, i + 1)) || At(s, i + 1) == '-' || At(s, i + 1) == '+')))) { if (s[i] == 'e' || s[i] == 'E') i++; i++; }
                l.Add(new Tok('n', s[st..i]));
            }
            else
            {
                string two = i + 1 < s.Length ? s.Substring(i, 2) : "";
                i += two is "<>" or "<=" or ">=" or "!=" or "!<" or "!>" or "::" or "||" ? 2 : 1;
                l.Add(new Tok('o', s[st..i]));
            }
        }
        return l;
    }

    static char At(string s, int i) => i >= 0 && i < s.Length ? s[i] : '\0';
    static bool IsWordChar(char c) => char.IsLetterOrDigit(c) || c == '_' || c == '$' || c == '#';
    static bool Is(Tok t, string w) => t != null && t.K == 'w' && t.T.Equals(w, StringComparison.OrdinalIgnoreCase);

    // A bracketed or quoted name: plain (so it folds to lower case) when it can be, else quoted in lower case.
    static string Ident(string name) =>
        name.Length > 0 && (char.IsLetter(name[0]) || name[0] == '_') && name.All(c => char.IsLetterOrDigit(c) || c == '_')
            ? name : "\"" + name.ToLowerInvariant().Replace("\"", "\"\"") + "\"";

    static int Next(List<Tok> t, int i) { i++; while (i < t.Count && t[i].K == ' ') i++; return i; }
    static Tok At(List<Tok> t, int i) => i < t.Count ? t[i] : null;
    static void Blank(Tok t) { t.K = ' '; t.T = ""; }

    static readonly Dictionary<string, string> CastTypes = new(StringComparer.OrdinalIgnoreCase)
    {
        ["nvarchar"] = "varchar", ["nchar"] = "char", ["ntext"] = "text", ["datetime"] = "timestamp",
        ["smalldatetime"] = "timestamp", ["datetime2"] = "timestamp", ["tinyint"] = "smallint",
        ["uniqueidentifier"] = "uuid", ["bit"] = "boolean",
    };

    // Token-by-token rewrites: parameters, ISNULL, dbo., WITH (NOLOCK), T-SQL type names after AS, DATEADD units.
    // WITH (UPDLOCK, ...) on a table becomes a lock on it, taken first and held to the end of the transaction.
    static void Rewrite(List<Tok> t, IDictionary<string, string> prms)
    {
        var locks = new List<string>();
        for (int i = 0; i < t.Count; i++)
        {
            var x = t[i];
            if (x.K == 'p')
            {
                if (prms != null && prms.TryGetValue(x.T, out var lit)) x.T = " " + lit + " ";
                else if (x.T.Equals("@@identity", StringComparison.OrdinalIgnoreCase)) x.T = "lastval()";
                else if (x.T.Equals("@@rowcount", StringComparison.OrdinalIgnoreCase)) x.T = "0";
                x.K = 'w';
                continue;
            }
            if (x.K != 'w') continue;
            int j = Next(t, i);
            if (Is(x, "isnull")) x.T = "coalesce";
            else if (Is(x, "ctid")) { x.K = 'c'; x.T = "cityid"; } // ctid is a system column in PostgreSQL
            else if (Is(x, "scope_identity") && At(t, j)?.T == "(") x.T = "lastval";
            else if (Is(x, "dbo") && At(t, j)?.T == ".") { Blank(x); Blank(t[j]); }
            else if (Is(x, "with") && At(t, j)?.T == "(" && At(t, Next(t, j)) is var hint && (Is(hint, "nolock") || Is(hint, "updlock")))
            {
                int k = Next(t, j), p = i - 1;
                while (k < t.Count && t[k].T != ")") k++;
                if (Is(hint, "updlock")) { while (p > 0 && t[p].K == ' ') p--; locks.Add(t[p].T); }
                for (int m = i; m <= k && m < t.Count; m++) Blank(t[m]);
            }
            else if (CastTypes.TryGetValue(x.T, out var pgType) && i > 0)
            {
                int p = i - 1; while (p > 0 && t[p].K == ' ') p--;
                if (Is(t[p], "as")) x.T = pgType;
            }
            else if ((Is(x, "dateadd") || Is(x, "datediff") || Is(x, "datepart")) && At(t, j)?.T == "(")
            {
                var u = At(t, Next(t, j));
                if (u != null && u.K == 'w') { u.K = 's'; u.T = "'" + u.T.ToLowerInvariant() + "'"; }
            }
        }
        foreach (var table in locks)
            t.InsertRange(0, new[] { new Tok('w', "LOCK TABLE " + table + " IN SHARE ROW EXCLUSIVE MODE"), new Tok('o', ";") });
    }

    // SET NOCOUNT ON and the like: nothing to do in PostgreSQL.
    static bool IsSetOption(List<Tok> t)
    {
        var sig = t.Where(x => x.K != ' ').ToList();
        return sig.Count >= 3 && Is(sig[0], "set") && (Is(sig[^1], "on") || Is(sig[^1], "off"));
    }

    static readonly HashSet<string> ClauseEnd = new(StringComparer.OrdinalIgnoreCase)
        { "from", "into", "where", "group", "having", "order", "union", "except", "intersect", "limit", "offset" };

    // For every SELECT: TOP n -> LIMIT n at the end of that query level; "alias = expr" -> "expr AS alias".
    static void FixSelects(List<Tok> t)
    {
        for (int i = 0; i < t.Count; i++)
        {
            if (!Is(t[i], "select")) continue;
            int j = Next(t, i);
            if (Is(At(t, j), "distinct") || Is(At(t, j), "all")) j = Next(t, j);
            if (Is(At(t, j), "top"))
            {
                int k = Next(t, j), end;
                string count;
                if (At(t, k)?.T == "(")
                {
                    int depth = 0; end = k;
                    for (; end < t.Count; end++) { if (t[end].T == "(") depth++; else if (t[end].T == ")" && --depth == 0) break; }
                    count = string.Concat(t.Skip(k).Take(end - k + 1).Select(x => x.T));
                }
                else { end = k; count = At(t, k)?.T ?? "1"; }
                for (int m = j; m <= end && m < t.Count; m++) Blank(t[m]);
                t.InsertRange(LevelEnd(t, end + 1, false),
                    new[] { new Tok(' ', " "), new Tok('w', "LIMIT"), new Tok(' ', " "), new Tok('n', count), new Tok(' ', " ") });
                j = Next(t, end);
            }
            // The select list: items separated by commas at depth 0, up to FROM/WHERE/... or the closing ')'.
            while (j < t.Count)
            {
                int b = Next(t, j);
                bool alias = (t[j].K == 'w' || t[j].K == 's') && At(t, b)?.T == "=";
                int e = LevelEnd(t, alias ? Next(t, b) : j, true);
                var item = t.Skip(j).Take(e - j).Where(x => x.K != ' ').ToList();
                if (!alias && item.Count is 1 or 3 && item[^1].K == 'c') { t.Insert(e, new Tok('w', " AS ctid ")); e++; }
                if (alias)
                {
                    string name = t[j].K == 's' ? Ident(t[j].T[1..^1].Replace("''", "'")) : t[j].T;
                    Blank(t[j]); Blank(t[b]);
                    t.Insert(e, new Tok('w', " AS " + name + " "));
                    e++;
                }
                if (At(t, e)?.T != ",") break;
                j = Next(t, e);
            }
        }
    }

    // Index of the token ending the current query level (or select-list item when item is true).
    static int LevelEnd(List<Tok> t, int k, bool item)
    {
        int depth = 0;
        for (; k < t.Count; k++)
        {
            var x = t[k];
            if (x.T == "(") depth++;
            else if (x.T == ")") { if (depth == 0) return k; depth--; }
            else if (item && depth == 0 && (x.T == "," || (x.K == 'w' && ClauseEnd.Contains(x.T)))) return k;
        }
        return k;
    }

    // A parameter value as a quoted literal, so PostgreSQL coerces it to the type the context needs.
    // With bare, decimal and float values are plain numbers instead (they stay numeric in arithmetic).
    public static string Literal(object v, bool bare = false) => v switch
    {
        null or DBNull => "NULL",
        decimal or double or float when bare && v is not (double.NaN or float.NaN) && !double.IsInfinity(Convert.ToDouble(v)) =>
            Convert.ToDouble(v) < 0 ? "(" + ((IFormattable)v).ToString(null, Inv) + ")" : ((IFormattable)v).ToString(null, Inv),
        string s => "'" + s.Replace("\0", "").Replace("'", "''") + "'",
        bool b => b ? "'1'" : "'0'",
        DateTime d => "'" + d.ToString("yyyy-MM-dd HH:mm:ss.fff", Inv) + "'",
        byte[] bs => "'\\x" + Convert.ToHexString(bs) + "'",
        IFormattable f => "'" + f.ToString(null, Inv) + "'",
        _ => "'" + v.ToString().Replace("'", "''") + "'",
    };

    // The compatibility layer the translated statements rely on, kept in schema tsql (on the search path
    // after public): + for strings, GETDATE(), GETUTCDATE(), SPACE(n), DATEADD(unit, n, d).
    static readonly string[] Setup =
    {
        "SELECT pg_advisory_xact_lock(1433)",
        "CREATE SCHEMA IF NOT EXISTS tsql",
        "DO 'BEGIN CREATE OPERATOR tsql.+ (LEFTARG = text, RIGHTARG = text, FUNCTION = textcat); EXCEPTION WHEN duplicate_function THEN NULL; END'",
        "CREATE OR REPLACE FUNCTION tsql.getdate() RETURNS timestamp LANGUAGE sql STABLE AS 'SELECT statement_timestamp()::timestamp(3)'",
        "CREATE OR REPLACE FUNCTION tsql.getutcdate() RETURNS timestamp LANGUAGE sql STABLE AS 'SELECT (statement_timestamp() AT TIME ZONE ''UTC'')::timestamp(3)'",
        "CREATE OR REPLACE FUNCTION tsql.space(n int) RETURNS text LANGUAGE sql IMMUTABLE AS 'SELECT repeat('' '', n)'",
        @"CREATE OR REPLACE FUNCTION tsql.dateadd(unit text, n numeric, d timestamp) RETURNS timestamp LANGUAGE sql IMMUTABLE AS
          'SELECT d + n * CASE lower(unit) WHEN ''year'' THEN interval ''1 year'' WHEN ''yy'' THEN interval ''1 year'' WHEN ''yyyy'' THEN interval ''1 year''
             WHEN ''month'' THEN interval ''1 month'' WHEN ''mm'' THEN interval ''1 month'' WHEN ''m'' THEN interval ''1 month''
             WHEN ''week'' THEN interval ''7 days'' WHEN ''wk'' THEN interval ''7 days'' WHEN ''ww'' THEN interval ''7 days''
             WHEN ''day'' THEN interval ''1 day'' WHEN ''dd'' THEN interval ''1 day'' WHEN ''d'' THEN interval ''1 day''
             WHEN ''hour'' THEN interval ''1 hour'' WHEN ''hh'' THEN interval ''1 hour''
             WHEN ''minute'' THEN interval ''1 minute'' WHEN ''mi'' THEN interval ''1 minute'' WHEN ''n'' THEN interval ''1 minute''
             WHEN ''second'' THEN interval ''1 second'' WHEN ''ss'' THEN interval ''1 second'' WHEN ''s'' THEN interval ''1 second''
             WHEN ''millisecond'' THEN interval ''1 millisecond'' WHEN ''ms'' THEN interval ''1 millisecond'' END'",
    };

    // Creates the compatibility layer in the database when it is missing (a new or re-created database).
    public static void EnsureCompat(NpgsqlConnection pg)
    {
        const string check = "SELECT to_regprocedure('tsql.dateadd(text,numeric,timestamp)') IS NOT NULL";
        if ((bool)new NpgsqlCommand(check, pg).ExecuteScalar()) return;
        using var tx = pg.BeginTransaction();
        foreach (var s in Setup) new NpgsqlCommand(s, pg, tx).ExecuteNonQuery();
        tx.Commit();
    }
}
