// Stand-in for the I2 Localization lookup (replacement: one language, read from the game's Resources/I2Terms.json).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        static Dictionary<string, string> terms;

        // A term the file lacks gives null.
        public static string GetTermTranslation(string Term, bool FixForRTL)
        {
            if (terms == null)
            {
                string path = Path.Combine(AppContext.BaseDirectory, "Resources", "I2Terms.json");
                terms = File.Exists(path)
                    ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))
                    : new Dictionary<string, string>();
            }
            string text;
            return Term != null && terms.TryGetValue(Term, out text) ? text : null;
        }
    }
}
