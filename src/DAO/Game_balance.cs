using UnityEngine;
using System.Collections.Generic;

// Tabla de balance del juego, cargada una vez de un TSV de Resources (cabecera id, Value)

namespace DAO
{
	public class Game_balance
	{
		public long Value;
	}

	public class DAOExcel
	{
		public static class Game_balance
		{
			private static Dictionary<string, DAO.Game_balance> rows = null;

			public static DAO.Game_balance getByid (string id)
			{
				// Loaded on first lookup only; later calls reuse the same table.
				if (rows == null)
					load ();

				DAO.Game_balance row;
				if (rows.TryGetValue (id, out row))
					return row;

				return null;
			}

			private static void load ()
			{
				// The table is assigned before the asset is read, so a missing asset leaves it
				// empty: load is never retried and every id gives null.
				rows = new Dictionary<string, DAO.Game_balance> ();

				TextAsset textAsset = (TextAsset)Resources.Load ("Game_balance");

				if (textAsset == null) {
					Debug.Log ("failed to load Game_balance");
					return;
				}

				// split file in lines. Start from row 1 to avoid the header
				string[] lines = textAsset.text.Split (new char[] {'\n'});

				for (int j = 1; j < lines.Length; j++) {
					// Trimming '\r' lets files saved with CRLF endings parse like LF ones.
					string[] columns = lines [j].Trim ("\r\n".ToCharArray ()).Split (new char[] {'\t'});
					if (columns.Length >= 2 && !string.IsNullOrEmpty (columns [0])) {
						// A repeated id keeps the last row; long.Parse throws when the value
						// column is not a whole number.
						rows [columns [0]] = new DAO.Game_balance { Value = long.Parse (columns [1]) };
					}
				}
			}
		}
	}
}
