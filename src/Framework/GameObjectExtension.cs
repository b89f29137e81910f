/*
 * Returns the GameObject's existing T component, adding one only when none is found, so repeated
 * calls reuse it.
 */
using UnityEngine;

namespace Framework {
    public static class GameObjectExtension {
        public static T GetOrAddComponent<T>(this GameObject go) where T : Component {
            var component = go.GetComponent<T>();
            return component != null ? component : go.AddComponent<T>();
        }
    }
}
