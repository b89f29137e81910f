// Stand-in for the Unity editor's asset database (not the editor): text, sprites and clips are
// files under Assets/ beside the build output; a prefab, an engine asset this repository cannot
// hold, is built blank from the class of its name.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace UnityEditor {
    public static class AssetDatabase {
        public static T LoadAssetAtPath<T>(string assetPath) where T : UnityEngine.Object {
            if (assetPath.EndsWith(".prefab")) {
                var type = typeof(AssetDatabase).Assembly.GetType(Path.GetFileNameWithoutExtension(assetPath));
                return type != null && type.IsSubclassOf(typeof(MonoBehaviour)) ? BuildPrefab(type.Name, type) as T : null;
            }
            var file = Path.Combine(AppContext.BaseDirectory, assetPath);
            if (!File.Exists(file)) {
                return null;
            }
            var asset = typeof(T) == typeof(TextAsset) ? new TextAsset(File.ReadAllText(file)) : (UnityEngine.Object)Activator.CreateInstance<T>();
            asset.name = Path.GetFileNameWithoutExtension(file);
            return (T)asset;
        }

        /// <summary>
        /// A GameObject holding the component, and for each serialized field of a Component or
        /// GameObject type a child named after the field, filled the same way. A GameObject field
        /// gets what Unity's default button has: Image and Button, with a Text child.
        /// </summary>
        static GameObject BuildPrefab(string name, Type type) {
            var go = new GameObject(name, true);
            var component = go.AddComponent(type);
            var fields = type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(f => f.IsPublic || f.IsDefined(typeof(SerializeField)));
            foreach (var field in fields) {
                if (field.FieldType == typeof(GameObject)) {
                    var child = BuildPrefab(field.Name, typeof(Image));
                    child.AddComponent<Button>();
                    BuildPrefab("Text", typeof(Text)).transform.SetParent(child.transform);
                    child.transform.SetParent(go.transform);
                    field.SetValue(component, child);
                } else if (field.FieldType.IsSubclassOf(typeof(Component))) {
                    var child = BuildPrefab(field.Name, field.FieldType);
                    child.transform.SetParent(go.transform);
                    field.SetValue(component, child.components.Last());
                }
            }
            return go;
        }
    }
}
