using UnityEditor;

namespace Framework {
    /// <summary>
    /// Loads straight from the project's asset folder, as in the editor; nothing is held, so
    /// there is nothing to unload.
    /// </summary>
    public class EditorResourceLoader: IResourceLoader {
        private const string ROOT_PATH = "Assets/BundleAssets/";

        public T LoadAsset<T>(string assetPath) where T : UnityEngine.Object {
            return AssetDatabase.LoadAssetAtPath<T>(ROOT_PATH + assetPath);
        }

        public void UnloadAssets() {
        }
    }
}
