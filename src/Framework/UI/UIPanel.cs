/*
 * Base for UI panels drawn on a Canvas through the UI camera. A panel registers with PanelManager
 * when it wakes and unregisters when it is destroyed. OnOpen stores the caller's parameters, adds
 * listeners and marks the panel open. OnClose by default destroys it at once, which runs OnDestroy
 * before returning.
 */
using Framework;
using Framework.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Framework.UI {
    [RequireComponent(typeof(Canvas), typeof(CanvasScaler), typeof(GraphicRaycaster))]
    public class UIPanel: MonoBehaviour {
        /// <summary>
        /// Set only by OnOpen, so a panel created but never opened is not counted in its layer.
        /// </summary>
        public bool isOpen { get; private set; }

        public PanelManager.EPanelLayer layer = PanelManager.EPanelLayer.Normal;
        
        protected object[] param;

        protected Canvas _canvas;
        protected CanvasScaler _canvasScaler;
        protected GraphicRaycaster _raycaster;
        
        protected virtual void Awake() {
            _canvas = gameObject.GetComponent<Canvas>();
            _canvasScaler = gameObject.GetComponent<CanvasScaler>();
            _raycaster = gameObject.GetComponent<GraphicRaycaster>();
            
            _canvas.renderMode = RenderMode.ScreenSpaceCamera;
            _canvas.worldCamera = UICamera.inst.uiCamera;

            PanelManager.inst.AddPanel(this);
        }

        public virtual void OnOpen(params object[] param) {
            this.param = param;
            AddListeners();

            isOpen = true;
            enabled = true;
        }
        
        public virtual void OnClose() {
            DestroyImmediate(gameObject);
        }

        public void SetOrder(int order) {
            _canvas.sortingOrder = order;
        }
        
        protected virtual void AddListeners() {
            
        }

        protected virtual void RemoveListeners() {
            
        }

        protected virtual void OnDestroy() {
            PanelManager.inst.RemovePanel(this);
            
            // RemovePanel runs before isOpen is cleared so PanelManager can still see an opened
            // panel and lower its layer count.
            RemoveListeners();
            isOpen = false;
        }
    }
}
