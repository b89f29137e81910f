using UnityEngine;

namespace Framework {
    /// <summary>
    /// Loads assets by path under the bundle root; a missing asset gives null.
    /// </summary>
    public class ResourceManager: SingletonTemplate<ResourceManager> {
        private IResourceLoader _loader = new EditorResourceLoader();

        public T LoadAsset<T>(string path) where T : Object {
            return _loader.LoadAsset<T>(path);
        }

        /// <summary>
        /// Instantiates the prefab at path and returns its T component, or null when the prefab
        /// is missing.
        /// </summary>
        public T InstantiateGameObject<T>(string path) where T : Component {
            var prefab = LoadAsset<GameObject>(path);
            if (prefab == null) {
                return null;
            }
            return Object.Instantiate(prefab).GetComponent<T>();
        }
    }
}
