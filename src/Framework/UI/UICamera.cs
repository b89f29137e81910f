/*
 * Gives the UI one Camera, taken from or added to this object on Awake.
 */
using Framework;
using UnityEngine;

namespace Framework.UI {
    public class UICamera: SingletonBehaviour<UICamera> {
        public Camera uiCamera {get; private set;}


        private void Awake() {
            uiCamera = gameObject.GetOrAddComponent<Camera>();
        }
    }
}
