// Stand-in for the localization package: the term table read from Resources/I2Languages.csv, and the current language.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        private static Dictionary<string, int> _columns;
        private static Dictionary<string, List<string>> _terms;
        private static string _startLanguage;
        private static string _currentLanguage;

        public static string CurrentLanguage
        {
            get
            {
                Load();
                return _currentLanguage;
            }
            set
            {
                Load();
                // Like the package, an unknown language name is ignored.
                if (value == null || !_columns.ContainsKey(value)) return;
                _currentLanguage = value;
                foreach (Localize localize in UnityEngine.Object.FindObjectsOfType<Localize>()) localize.OnLocalize();
            }
        }

        // Every column after the key is a language, and the override may name any of them; null for an unknown term or column.
        public static string GetTranslation(string Term, string overrideLanguage = null)
        {
            Load();
            if (Term == null || !_terms.TryGetValue(Term, out List<string> row)) return null;
            if (!_columns.TryGetValue(overrideLanguage ?? _currentLanguage, out int column)) return null;
            return column < row.Count ? row[column] : "";
        }

        public static bool TryGetTranslation(string Term, out string Translation)
        {
            Translation = GetTranslation(Term);
            return !string.IsNullOrEmpty(Translation);
        }

        internal static void Reset()
        {
            Load();
            _currentLanguage = _startLanguage;
        }

        private static void Load()
        {
            if (_terms != null) return;
            // Terms load once, on first use, from a CSV file beside the program, and the start
            // language is always its first language column; the package instead reads its language
            // sources and picks the start language itself.
            List<List<string>> rows = ParseCsv(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "I2Languages.csv")));
            _columns = new Dictionary<string, int>();
            _terms = new Dictionary<string, List<string>>();
            List<string> header = rows.Count > 0 ? rows[0] : new List<string>();
            for (int i = 1; i < header.Count; i++)
            {
                _columns.TryAdd(header[i], i);
            }
            for (int i = 1; i < rows.Count; i++)
            {
                if (rows[i][0] != "") _terms.TryAdd(rows[i][0], rows[i]);
            }
            _currentLanguage = _startLanguage = header.Count > 1 ? header[1] : null;
        }

        // Comma separated; a quoted cell may hold commas, doubled quotes and line breaks.
        internal static List<List<string>> ParseCsv(string content)
        {
            var rows = new List<List<string>>();
            var row = new List<string>();
            var cell = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < content.Length; i++)
            {
                char c = content[i];
                if (quoted)
                {
                    if (c != '"') cell.Append(c);
                    else if (i + 1 < content.Length && content[i + 1] == '"') cell.Append(content[++i]);
                    else quoted = false;
                }
                else if (c == '"') quoted = true;
                else if (c == ',')
                {
                    row.Add(cell.ToString());
                    cell.Clear();
                }
                else if (c == '\n' || c == '\r')
                {
                    if (c == '\r' && i + 1 < content.Length && content[i + 1] == '\n') i++;
                    row.Add(cell.ToString());
                    cell.Clear();
                    rows.Add(row);
                    row = new List<string>();
                }
                else cell.Append(c);
            }
            if (cell.Length > 0 || row.Count > 0)
            {
                row.Add(cell.ToString());
                rows.Add(row);
            }
            return rows;
        }
    }
}
