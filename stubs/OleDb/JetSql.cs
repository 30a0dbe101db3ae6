// Stand-in for the Jet OLE DB provider: translates the Jet SQL dialect that the code sends into
// SQLite's. The given statements stay as they are in the code; only the text sent to SQLite changes.
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace System.Data.OleDb
{
    internal static class JetSql
    {
        // Stands for a string literal while the rest of the statement is translated.
        private const char LITERAL_START = '\u0001';
        private const char LITERAL_END = '\u0002';

        private static readonly Regex rxLiteral = new Regex("'(?:[^']|'')*'");
        private static readonly Regex rxTop = new Regex(@"^(\s*SELECT\s+(?:DISTINCT\s+)?)TOP\s+(\d+)\s+", RegexOptions.IgnoreCase);
        private static readonly Regex rxDeleteStar = new Regex(@"\bDELETE\s+\*\s*FROM\b", RegexOptions.IgnoreCase);
        private static readonly Regex rxCStr = new Regex(@"\bcStr\s*\(", RegexOptions.IgnoreCase);
        private static readonly Regex rxWhere = new Regex(@"\bWHERE\b", RegexOptions.IgnoreCase);
        private static readonly Regex rxYesTrue = new Regex(@"(?<![<>!=])=\s*-1\b");
        private static readonly Regex rxConcat = new Regex(@"(?<=[\w)\]" + LITERAL_END + @"]\s*)\+");

        /// <summary>
        /// SELECT TOP n becomes LIMIT n at the end; a binary + joins strings (||); cStr(x) becomes
        /// CAST(x AS TEXT); DELETE * FROM becomes DELETE FROM; a Yes/No test "= -1" (Jet's True)
        /// after WHERE becomes "&lt;&gt; 0", so any non-zero value counts as true.
        /// </summary>
        public static string Translate(string strSql)
        {
            List<string> lstLiterals = new List<string>();
            string strCode = rxLiteral.Replace(strSql, m =>
            {
                lstLiterals.Add(m.Value);
                return LITERAL_START + (lstLiterals.Count - 1).ToString() + LITERAL_END;
            });

            string strLimit = "";
            Match mTop = rxTop.Match(strCode);
            if (mTop.Success)
            {
                strCode = mTop.Groups[1].Value + strCode.Substring(mTop.Length);
                strLimit = " LIMIT " + mTop.Groups[2].Value;
            }
            strCode = rxDeleteStar.Replace(strCode, "DELETE FROM");
            strCode = TranslateCStr(strCode);
            strCode = rxConcat.Replace(strCode, "||");
            Match mWhere = rxWhere.Match(strCode);
            if (mWhere.Success)
            {
                strCode = strCode.Substring(0, mWhere.Index) + rxYesTrue.Replace(strCode.Substring(mWhere.Index), "<> 0");
            }
            if (strLimit != "")
            {
                strCode = strCode.TrimEnd().TrimEnd(';') + strLimit;
            }

            StringBuilder sb = new StringBuilder();
            int intPos = 0;
            while (intPos < strCode.Length)
            {
                if (strCode[intPos] == LITERAL_START)
                {
                    int intEnd = strCode.IndexOf(LITERAL_END, intPos);
                    sb.Append(lstLiterals[int.Parse(strCode.Substring(intPos + 1, intEnd - intPos - 1))]);
                    intPos = intEnd + 1;
                }
                else
                {
                    sb.Append(strCode[intPos]);
                    intPos++;
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// cStr(x) → CAST(x AS TEXT), up to the matching closing bracket.
        /// </summary>
        private static string TranslateCStr(string strCode)
        {
            Match m = rxCStr.Match(strCode);
            while (m.Success)
            {
                int intDepth = 1;
                int intPos = m.Index + m.Length;
                while (intPos < strCode.Length && intDepth > 0)
                {
                    if (strCode[intPos] == '(')
                    {
                        intDepth++;
                    }
                    else if (strCode[intPos] == ')')
                    {
                        intDepth--;
                    }
                    intPos++;
                }
                if (intDepth > 0)
                {
                    break;
                }
                string strInner = strCode.Substring(m.Index + m.Length, intPos - 1 - m.Index - m.Length);
                strCode = strCode.Substring(0, m.Index) + "CAST(" + strInner + " AS TEXT)" + strCode.Substring(intPos);
                m = rxCStr.Match(strCode, m.Index + 5);
            }
            return strCode;
        }
    }
}
