/*
 * Fills a config class's static item list and id dictionary from CSV-style text by reflection.
 * Load splits the text into lines and reads four header rows: field types, property names,
 * annotations and read flags. ReadFlag picks the columns to load. Each data row then becomes one
 * item, and each flagged cell is converted by ParseValue and set on the matching public property.
 * Items are keyed by their int id column. Bad cells are logged and get a fallback value. Rows with
 * a bad id are skipped, and a missing id stops the load.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

namespace Framework.Config {
	public static class ConfigLoader {
		/// <summary>
		/// Rows are counted from zero among non-blank lines, and every line after the read flag row
		/// is one data row.
		/// </summary>
		private const int TYPE_ROW = 0;
		private const int NAME_ROW = 1;
		private const int ANNOTATION_ROW = 2;
		private const int READ_FLAG_ROW = 3;
		private const int CONTENT_ROW = 4;

		public static void Load(string content, Type configType, Type itemType) {
			// Blank lines are dropped, so row indexes and logged row numbers count only lines with
			// text.
			var lines = content.Split (new[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);
			var lineCount = lines.Length;

			// Four header rows plus at least one data row are needed, so a file with exactly four
			// lines loads nothing.
			if (lineCount <= CONTENT_ROW) {
				Debug.LogErrorFormat ("{0} 行数不足", configType);
				return;
			}

			// The config class must declare private static fields with these names; both are
			// replaced by new collections sized to the data row count, so 10 lines give a capacity
			// of 6.
			var itemDictFieldInfo = configType.GetField ("_itemDict", BindingFlags.NonPublic | BindingFlags.Static);
			var itemListFieldInfo = configType.GetField ("_itemList", BindingFlags.NonPublic | BindingFlags.Static);

			var itemDictType = itemDictFieldInfo.FieldType;
			var itemListType = itemListFieldInfo.FieldType;
			var itemDictInstance = Activator.CreateInstance (itemDictType, lineCount - CONTENT_ROW);
			var itemListInstance = Activator.CreateInstance (itemListType, lineCount - CONTENT_ROW);
			itemDictFieldInfo.SetValue (null, itemDictInstance);
			itemListFieldInfo.SetValue (null, itemListInstance);

			var itemDict_containsKey_methodInfo = itemDictType.GetMethod ("ContainsKey");
			var itemDict_add_methodInfo = itemDictType.GetMethod ("Add");
			var itemList_add_methodInfo = itemListType.GetMethod ("Add");

			var readFlagList = new List<string>();
			CSVReader.ParseLine (lines[READ_FLAG_ROW], readFlagList);
			// The read flag row sets the column count used to size the other header lists.
			var column = readFlagList.Count;
			var typeList = new List<string> (column);
			CSVReader.ParseLine (lines[TYPE_ROW], typeList);
			var nameList = new List<string> (column);
			CSVReader.ParseLine (lines[NAME_ROW], nameList);
			var annotationList = new List<string> (column);
			CSVReader.ParseLine (lines[ANNOTATION_ROW], annotationList);
			var readFlagIndexList = ReadFlag (readFlagList);
			var lineContentList = new List<string>(column);
			for (var i = CONTENT_ROW; i < lineCount; ++i) {
				// ParseLine appends to the list, so it is cleared before every row.
				lineContentList.Clear ();
				CSVReader.ParseLine (lines [i], lineContentList);
				// A row whose cells are all empty is skipped; a cell holding only spaces still
				// counts as content.
				if (IsEmptyLine (lineContentList)) {
					continue;
				}
				// The item type needs a parameterless constructor and public settable properties
				// named as in the name row.
				var item = Activator.CreateInstance (itemType);
				// int.MinValue means no id column has been seen yet for this row.
				var id = int.MinValue;
				bool parseIdError = false;
				foreach (var index in readFlagIndexList) {
					var field = nameList[index].Trim();
					var fieldInfo = itemType.GetProperty (field);
					if (fieldInfo == null) {
						Debug.LogErrorFormat ("{0} can't find field {1}", configType, field);
						continue;
					}
					// Each data row needs a cell at every flagged column index.
					var result = ParseValue (typeList [index].Trim(), lineContentList [index].Trim ());
					if (!string.IsNullOrEmpty (result.error)) {
						// The logged row and column are one-based, and the property below still
						// receives the fallback value ParseValue returned.
						Debug.LogErrorFormat ("Parse {0} error in row {1} columns {2}  error info : {3}", configType, i + 1, index + 1, result.error);

					}
					fieldInfo.SetMethod.Invoke (item, new object[] { result.value });
					// Only a column named id with type int supplies the key.
					if (field == ConfigSetting.KEY_NAME && typeList[index] == ConfigSetting.INT_FLAG) {
						id = (int)result.value;
						parseIdError = !string.IsNullOrEmpty (result.error);
					}
				}
				// A row whose id cell failed to parse is left out of both collections.
				if (parseIdError) {
					continue;
				}
				// Without an id column the whole load stops here, and rows added earlier stay in
				// the collections.
				if (id == int.MinValue) {
					Debug.LogErrorFormat ("{0} missing id ", configType);
					return;
				}
				// The first row with a given id wins; later duplicates are logged and added to
				// neither collection, so the list keeps file order without repeats.
				if ((bool)itemDict_containsKey_methodInfo.Invoke (itemDictInstance, new object[] { id })) {
					Debug.LogErrorFormat ("{0} repeated id {1}", configType, id);
				} else {
					itemList_add_methodInfo.Invoke (itemListInstance, new object[] { item });
					itemDict_add_methodInfo.Invoke (itemDictInstance, new object[] { id, item });
				}
			}
		}

		/// <summary>
		/// Also true for a row with no cells at all.
		/// </summary>
		static bool IsEmptyLine( List<string> list){
			for (int i = 0; i < list.Count; i++) {
				if (!string.IsNullOrEmpty (list [i])) {
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Collects indexes of columns whose flag cell contains the read flag as a substring; for
		/// example, flags "client", "server", "client,server" give indexes 0 and 2.
		/// </summary>
		public static List<int> ReadFlag(List<string> flagList) {
			var readFlag = ConfigSetting.READ_FLAG;
			var indexList = new List<int>();
			var column = flagList.Count;
			for (int i = 0; i < column; ++i) {
				if (flagList[i].Contains(readFlag)) {
					indexList.Add(i);
				}
			}
			return indexList;
		}

		/// <summary>
		/// When error is set, value still holds a default, so the caller can assign it anyway.
		/// </summary>
		struct ParseResult {
			public object value;
			public string error;
		}

		/// <summary>
		/// Converts one cell according to the type name from the type row, recursing for each array
		/// element.
		/// </summary>
		static ParseResult ParseValue(string type, string content) {
			ParseResult result;
			result.value = null;
			result.error = null;
			if (type == ConfigSetting.INT_FLAG) {
				int iResult = 0;
				// An empty cell reads as 0, and an unparsable one also ends as 0 because TryParse
				// sets its output to 0 on failure.
				if (string.IsNullOrEmpty (content)) {
					iResult = 0;
				} else if (!int.TryParse(content, out iResult)) {
					result.error = "parse int error " + content;
				}
				result.value = iResult;
			} else if (type == ConfigSetting.FLOAT_FLAG) {
				float fResult = 0.0f;
				if (string.IsNullOrEmpty (content)) {
					result.value = 0;
				} else if (!float.TryParse (content, NumberStyles.Float, CultureInfo.InvariantCulture, out fResult)) {
					result.error = "parse float error " + content;
				}
				result.value = fResult;
			} else if (type == ConfigSetting.STRING_FLAG) {
				// A literal backslash followed by n in the cell becomes a real line break.
				result.value = content.Replace("\\n", "\n");
			} else if (type == ConfigSetting.INT_ARRAY_FLAG) {
				if (string.IsNullOrEmpty (content)) {
					result.value = new int[0];
				} else {
					// Elements are parsed as ints, so "3|5|8" gives {3, 5, 8}, and the empty
					// middle of "1||2" reads as 0; the first bad element stops the loop, leaving
					// later entries 0.
					var strs = content.Split ('|');
					var len = strs.Length;
					var iResults = new int[len];
					for (int i = 0; i < len; ++i) {
						var p = ParseValue (ConfigSetting.INT_FLAG, strs [i]);
						if (!string.IsNullOrEmpty (p.error)) {
							result.error = p.error;
							break;
						}
						iResults [i] = (int)p.value;
					}
					result.value = iResults;
				}
			} else if (type == ConfigSetting.FLOAT_ARRAY_FLAG) {
				if (string.IsNullOrEmpty (content)) {
					result.value = new float[0];
				} else {
					// Same as the int array case, with each element parsed as an invariant-culture
					// float.
					var strs = content.Split ('|');
					var len = strs.Length;
					var fResults = new float[len];
					for (int i = 0; i < len; ++i) {
						var p = ParseValue (ConfigSetting.FLOAT_FLAG, strs [i]);
						if (!string.IsNullOrEmpty (p.error)) {
							result.error = p.error;
							break;
						}
						fResults [i] = (float)p.value;
					}
					result.value = fResults;
				}
			} else if (type == ConfigSetting.STRING_ARRAY_FLAG) {
				if (string.IsNullOrEmpty (content)) {
					result.value = new string[0];
				} else {
					// Elements are kept as written, including any spaces around them.
					result.value = content.Split ('|');
				}
			} else {
				// An unknown type name yields an error and a null value.
				result.error = "error type " + type;
			}
			return result;
		}

	}
}
