/*
 * Reads tab-separated text tables from StreamingAssets/Tbl into rows keyed by header name, and
 * finds the first row whose chosen column holds a given value. Load parses a table on its first
 * request and caches it by name, so later lookups only scan memory. A missing file is cached as an
 * empty table and is not looked for again.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace SSJJ.Lobby
{
    /// <summary>
    /// Plain data tables (StreamingAssets/Tbl/NAME.txt: a tab-separated header line, then one row a
    /// line), looked up by the value of one column.
    /// </summary>
    public class TblManager
    {
        private static TblManager instance;
        private readonly Dictionary<string, List<Dictionary<string, string>>> tables = new Dictionary<string, List<Dictionary<string, string>>>();

        public static TblManager Instance
        {
            get
            {
                if (instance == null) instance = new TblManager();
                return instance;
            }
        }

        /// <summary>The first row of the table whose column holds value, or null when there is none.</summary>
        public Dictionary<string, string> getTblData(string table, string column, string value)
        {
            foreach (var row in Load(table))
            {
                string cell;
                // The match is an exact, case-sensitive string compare with no trimming of cells,
                // and rows that lack the column are skipped.
                if (row.TryGetValue(column, out cell) && cell == value)
                    return row;
            }
            return null;
        }

        private List<Dictionary<string, string>> Load(string table)
        {
            List<Dictionary<string, string>> rows;
            if (tables.TryGetValue(table, out rows)) return rows;
            rows = new List<Dictionary<string, string>>();
            string path = Path.Combine(Path.Combine(Application.streamingAssetsPath, "Tbl"), table + ".txt");
            if (File.Exists(path))
            {
                string[] lines = File.ReadAllLines(path);
                if (lines.Length > 0)
                {
                    string[] header = lines[0].Split('\t');
                    for (int i = 1; i < lines.Length; i++)
                    {
                        if (lines[i].Trim().Length == 0) continue;
                        string[] cells = lines[i].Split('\t');
                        var row = new Dictionary<string, string>();
                        // The loop stops at the shorter of header and row: header id, name, color
                        // with row 5, Gun gives {id:5, name:Gun} and no color key. A repeated
                        // header name keeps the later cell.
                        for (int c = 0; c < header.Length && c < cells.Length; c++)
                            row[header[c]] = cells[c];
                        rows.Add(row);
                    }
                }
            }
            tables[table] = rows;
            return rows;
        }
    }
}
