/*
 * Contract for loading typed Unity assets by path and unloading loaded assets.
 */
using System;
using UnityEngine;

namespace Framework {
    public interface IResourceLoader {
        T LoadAsset<T>(string assetPath) where T : UnityEngine.Object;

        void UnloadAssets();
    }
}
