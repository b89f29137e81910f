/*
 * Shared constants for config tables: file locations, the flag marking client-read columns, header
 * rows, recognised type names, the array separator and the key column name.
 */
using UnityEngine;

namespace Framework.Config {
    public static class ConfigSetting {
        public const string CSV_ROOT_PATH = "Assets/BundleAssets/Config";
        public const string OUTPUT_PATH = "Assets/Sources/Game/Config";


        public const string READ_FLAG = "client";
        /// <summary>
        /// Numbered from one, in the same order as the zero-based rows ConfigLoader reads.
        /// </summary>
        public const int TYPE_ROW = 1;
        public const int NAME_ROW = 2;
        public const int ANNOTATION_ROW = 3;
        public const int READ_FLAG_ROW = 4;
        public const int CONTENT_ROW = 5;
        public const string INT_FLAG = "int";
        public const string FLOAT_FLAG = "float";
        public const string STRING_FLAG = "string";
        public const string INT_ARRAY_FLAG = "int[]";
        public const string FLOAT_ARRAY_FLAG = "float[]";
        public const string STRING_ARRAY_FLAG = "string[]";
        public const string ARRAY_SEPARATOR = "|";
        public const string KEY_NAME = "id";
    }
}
