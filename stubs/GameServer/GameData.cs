// Stand-in for the game's servers: the game's own config the server rules read: the rows of heartshore.sql
// (sign prizes, jobs, study prices) and the JSON files of the SyncFolder (shop, update gift, VIP levels).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;

namespace GameServer
{
	public class GameData
	{
		public readonly string Files;
		private readonly Dictionary<string, List<string[]>> m_Tables = new Dictionary<string, List<string[]>>();

		public GameData(string streamingAssets)
		{
			Files = Path.Combine(streamingAssets, "SyncFolder");
			string sql = Path.Combine(streamingAssets, "heartshore.sql");
			if (!File.Exists(sql))
				return;
			foreach (Match insert in Regex.Matches(File.ReadAllText(sql), "INSERT INTO\\s+\"?(\\w+)\"?\\s+VALUES(.*?);\\s*$", RegexOptions.Singleline | RegexOptions.Multiline))
			{
				List<string[]> rows;
				if (!m_Tables.TryGetValue(insert.Groups[1].Value, out rows))
					m_Tables[insert.Groups[1].Value] = rows = new List<string[]>();
				rows.AddRange(Rows(insert.Groups[2].Value));
			}
		}

		/// <summary>The rows of a table in insertion order, each value as text.</summary>
		public List<string[]> Table(string name)
		{
			List<string[]> rows;
			return m_Tables.TryGetValue(name, out rows) ? rows : new List<string[]>();
		}

		/// <summary>The row of a table whose first column is id, or null.</summary>
		public string[] Row(string table, int id)
		{
			foreach (string[] row in Table(table))
				if (row[0] == id.ToString())
					return row;
			return null;
		}

		public JsonElement Json(string relative)
		{
			string path = Path.Combine(Files, relative);
			return File.Exists(path) ? JsonDocument.Parse(File.ReadAllText(path)).RootElement : JsonDocument.Parse("[]").RootElement;
		}

		private static IEnumerable<string[]> Rows(string values)
		{
			List<string> fields = new List<string>();
			StringBuilder field = new StringBuilder();
			bool quoted = false;
			for (int i = 0; i < values.Length; i++)
			{
				char c = values[i];
				if (quoted)
				{
					if (c == '\'' && i + 1 < values.Length && values[i + 1] == '\'')
						field.Append(values[++i]);
					else if (c == '\'')
						quoted = false;
					else
						field.Append(c);
				}
				else if (c == '\'')
					quoted = true;
				else if (c == '(')
				{
					fields.Clear();
					field.Clear();
				}
				else if (c == ',' || c == ')')
				{
					fields.Add(field.ToString().Trim());
					field.Clear();
					if (c == ')')
						yield return fields.ToArray();
				}
				else
					field.Append(c);
			}
		}
	}
}
