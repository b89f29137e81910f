using System.Collections.Generic;
using System.Text;

namespace Framework.Config {
    public static class CSVReader {
        /// <summary>
        /// Appends the cells of one line to cells. A quoted cell may hold commas, and "" inside it
        /// stands for one quote.
        /// </summary>
        public static void ParseLine(string line, List<string> cells) {
            var cell = new StringBuilder();
            var quoted = false;
            for (int i = 0; i < line.Length; i++) {
                var c = line[i];
                if (quoted && c == '"' && i + 1 < line.Length && line[i + 1] == '"') {
                    cell.Append(c);
                    i++;
                } else if (c == '"') {
                    quoted = !quoted;
                } else if (c == ',' && !quoted) {
                    cells.Add(cell.ToString());
                    cell.Clear();
                } else {
                    cell.Append(c);
                }
            }
            cells.Add(cell.ToString());
        }
    }
}
