// Stand-in for Microsoft SQL Server: rewrites the T-SQL that the application sends into the
// dialect of SQLite, leaving string literals as they are.
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServerStandIn
{
    static class TSqlTranslator
    {
        private const RegexOptions Options = RegexOptions.IgnoreCase | RegexOptions.Singleline;
        public const string Name = "(\"(?:[^\"]|\"\")+\"|\\w+)";

        /// <summary>
        /// Splits a batch at the semicolons that stand outside quotes and parentheses.
        /// </summary>
        public static List<string> SplitStatements(string sql)
        {
            List<string> statements = new List<string>();
            foreach (string part in SplitTopLevel(sql, ';'))
                if (part.Trim().Length > 0)
                    statements.Add(part.Trim());
            return statements;
        }

        public static List<string> SplitTopLevel(string text, char separator)
        {
            List<string> parts = new List<string>();
            int depth = 0;
            int start = 0;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (c == '\'' || c == '"' || c == '[')
                    i = endOfQuoted(text, i);
                else if (c == '(')
                    depth++;
                else if (c == ')')
                    depth--;
                else if (c == separator && depth == 0)
                {
                    parts.Add(text.Substring(start, i - start));
                    start = i + 1;
                }
            }
            parts.Add(text.Substring(start));
            return parts;
        }

        /// <summary>
        /// [bracketed] names become "quoted" names; the [dbo]. prefix, CLUSTERED and ON [PRIMARY]
        /// are dropped; master..x, INFORMATION_SCHEMA.TABLES, GETDATE(), @@identity and SELECT TOP n
        /// get their SQLite spelling.
        /// </summary>
        public static string Translate(string sql, bool inMaster)
        {
            StringBuilder code = new StringBuilder();
            List<string> literals = new List<string>();
            for (int i = 0; i < sql.Length; i++)
            {
                char c = sql[i];
                if (c == '\'' || c == '[')
                {
                    int end = endOfQuoted(sql, i);
                    string quoted = sql.Substring(i, end - i + 1);
                    if (c == '[')
                        code.Append(Quote(quoted.Substring(1, quoted.Length - 2).Replace("]]", "]")));
                    else
                    {
                        code.Append('\u0001').Append(literals.Count).Append('\u0001');
                        literals.Add(quoted);
                    }
                    i = end;
                }
                else
                    code.Append(c);
            }
            string text = code.ToString();
            text = Regex.Replace(text, "(\"dbo\"|\\bdbo)\\s*\\.", "", Options);
            text = Regex.Replace(text, @"\bmaster\s*\.\s*\.", inMaster ? "" : "master.", Options);
            text = Regex.Replace(text, @"\bINFORMATION_SCHEMA\s*\.\s*TABLES\b", "information_schema_tables", Options);
            // SQL Server's GETDATE() gives a datetime value, while here it becomes a text
            // timestamp in local time built by SQLite's strftime.
            text = Regex.Replace(text, @"\bGETDATE\s*\(\s*\)", "strftime('%Y-%m-%d %H:%M:%f','now','localtime')", Options);
            text = Regex.Replace(text, @"@@IDENTITY\b", "last_insert_rowid()", Options);
            // CLUSTERED and NONCLUSTERED are just removed, so they have no effect on how an index
            // is laid out, unlike in SQL Server.
            text = Regex.Replace(text, @"\b(NON)?CLUSTERED\b", "", Options);
            text = Regex.Replace(text, "\\bON\\s+\"PRIMARY\"", "", Options);
            // Only a TOP at the very start of the text is rewritten, into a LIMIT added at the
            // end; SQL Server also takes TOP in subqueries and with PERCENT or WITH TIES, and none
            // of these is translated here.
            Match top = Regex.Match(text, @"^\s*SELECT\s+TOP\s*\(?\s*(\d+)\s*\)?", Options);
            if (top.Success)
                text = "SELECT " + text.Substring(top.Length) + " LIMIT " + top.Groups[1].Value;
            return Regex.Replace(text, "\u0001(\\d+)\u0001", m => literals[int.Parse(m.Groups[1].Value)]);
        }

        public static string Quote(string name)
        {
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }

        public static string Unquote(string name)
        {
            name = name.Trim();
            if (name.StartsWith("\"") && name.EndsWith("\"") && name.Length > 1)
                return name.Substring(1, name.Length - 2).Replace("\"\"", "\"");
            return name;
        }

        /// <summary>
        /// The index of the character that closes the quote opened at start; a doubled closing
        /// character stands for itself.
        /// </summary>
        private static int endOfQuoted(string text, int start)
        {
            char close = text[start] == '[' ? ']' : text[start];
            int i = start + 1;
            while (i < text.Length)
            {
                if (text[i] == close)
                {
                    if (i + 1 < text.Length && text[i + 1] == close)
                    {
                        i += 2;
                        continue;
                    }
                    return i;
                }
                i++;
            }
            return text.Length - 1;
        }
    }
}
