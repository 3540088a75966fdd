// Stand-in for I2 Localization's LocalizationManager (I2.Loc): terms read from Resources/I2Terms.tsv beside
// the running program (copied there from src/Resources/I2Terms.tsv). First row: "Key" then one column
// per language; each further row: term, then its text in each language. CurrentLanguage starts as
// the first language (again after EngineLoop.OnReset); GetTranslation returns null for an unknown term or an empty cell.
using System;
using System.Collections.Generic;
using System.IO;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        public const string fileName = "I2Terms.tsv";

        static List<string> languages;
        static Dictionary<string, string[]> terms;
        static string currentLanguage;

        static LocalizationManager()
        {
            UnityEngine.EngineLoop.OnReset += () =>
            {
                terms = null;
            };
        }

        public static string CurrentLanguage
        {
            get
            {
                Load();
                return currentLanguage;
            }
            set
            {
                Load();
                currentLanguage = value;
            }
        }

        public static string GetTranslation(string Term)
        {
            Load();
            string[] row;
            int column = languages.IndexOf(currentLanguage);
            if (Term == null || column < 0 || !terms.TryGetValue(Term, out row) || column >= row.Length || row[column] == "")
            {
                return null;
            }
            return row[column];
        }

        static void Load()
        {
            if (terms != null)
            {
                return;
            }
            languages = new List<string>();
            terms = new Dictionary<string, string[]>();
            string path = Path.Combine(AppContext.BaseDirectory, "Resources", fileName);
            if (File.Exists(path))
            {
                string[] lines = File.ReadAllLines(path);
                for (int i = 0; i < lines.Length; i++)
                {
                    string[] cells = lines[i].Split('\t');
                    if (i == 0)
                    {
                        languages.AddRange(cells[1..]);
                    }
                    else if (cells[0] != "")
                    {
                        terms[cells[0]] = cells[1..];
                    }
                }
            }
            currentLanguage = languages.Count > 0 ? languages[0] : "";
        }
    }
}
