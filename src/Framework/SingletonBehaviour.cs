using UnityEngine;

namespace Framework {
    /// <summary>
    /// The live instance of T in the scene, else one made on a new GameObject named after T.
    /// </summary>
    public class SingletonBehaviour<T>: MonoBehaviour where T : MonoBehaviour {
        private static T _inst;

        public static T inst {
            get {
                if (_inst == null) {
                    _inst = FindObjectOfType<T>();
                }
                if (_inst == null) {
                    _inst = new GameObject(typeof(T).Name).AddComponent<T>();
                }
                return _inst;
            }
        }
    }
}
