/*
 * Opens, tracks and closes UI panels, one instance per panel type name. OpenPanel loads a prefab
 * named after the type when no panel is cached. The new panel's Awake registers it through
 * AddPanel, so the panels fill the cache themselves. Each panel opened here is counted in its
 * layer and given a canvas sort order built from the layer and that count. Closing destroys the
 * panel by default, and its OnDestroy calls RemovePanel, which drops the cache entry and lowers
 * the layer count.
 */
using System;
using System.Collections.Generic;
using Framework.UI;
using UnityEngine;

namespace Framework.UI {
    public class PanelManager: SingletonTemplate<PanelManager> {
        private const string PANEL_PATH = "Panel/";
        private const string PANEL_SUFFIX = ".prefab";
        
        /// <summary>
        /// The enum value times 1000 is the layer's base sort order, so later members draw above
        /// earlier ones.
        /// </summary>
        public enum EPanelLayer {
            Bottom,
            Normal,
            Popup,
            Message,
            Guide,
            Top,
        }
        
        /// <summary>
        /// Raised with the type name on every successful OpenPanel call, reopening included.
        /// </summary>
        public event Action<string> onPanelOpen;
        
        
        /// <summary>
        /// Keyed by the panel type's short Name, so same-named types in different namespaces share
        /// one entry.
        /// </summary>
        private Dictionary<string, UIPanel> _cacheDict = new Dictionary<string, UIPanel>();
        /// <summary>
        /// Number of counted panels per layer; a missing layer reads as 0.
        /// </summary>
        private Dictionary<EPanelLayer, int> _layerCountDict = new Dictionary<EPanelLayer, int>();

        private List<UIPanel> _tempList = new List<UIPanel>();
        
        public void OpenPanel<T>(params object[] param) where T : UIPanel {
            OpenPanel(typeof(T), param);
        }
        
        public void OpenPanel(Type type, params object[] param) {
            var panelName = type.Name;
            if (!_cacheDict.TryGetValue(panelName, out var panel)) {
                var path = $"{PANEL_PATH}{panelName}{PANEL_SUFFIX}";
                panel = SingletonTemplate<ResourceManager>.inst.InstantiateGameObject<UIPanel>(path);
                if (panel != null) {
                    panel.gameObject.name = panelName;
                }
            }

            if (panel == null) {
                return;
            }

            int count = 0;
            _layerCountDict.TryGetValue(panel.layer, out count);
            // For example, a Popup panel (value 2) with three counted panels gets 2000 + 30 =
            // 2030; orders stay inside the layer's band while fewer than 100 panels are counted.
            var order = (int) panel.layer * 1000 + count * 10;
            // A panel already open keeps its order and is counted once, as it falls once when
            // the panel is destroyed.
            if (!panel.isOpen) {
                panel.SetOrder(order);
                _layerCountDict[panel.layer] = ++count;
            }
            
            panel.OnOpen(param);
            
            onPanelOpen?.Invoke(panelName);
        }

        public string GetPanelNeedLoadPath<T>() {
            return GetPanelNeedLoadPath(typeof(T));
        }
        public string GetPanelNeedLoadPath(Type type) {
            var panelName = type.Name;
            var path = $"{PANEL_PATH}{panelName}{PANEL_SUFFIX}";
            if (!_cacheDict.TryGetValue(panelName, out var panel)) {
                return path;
            }

            // A destroyed Unity object tests false, so a stale entry still needs loading.
            if (!panel) {
                return path;
            }

            // Null means a live instance exists and nothing has to be loaded.
            return null;
        }

        public T GetPanel<T>() where T : UIPanel {
            var panelName = typeof(T).Name;
            if (_cacheDict.TryGetValue(panelName, out var panel)) {
                // Yields null if the cached panel is not a T.
                return panel as T;
            }

            return default(T);
        }
        
        public void ClosePanel<T>() where T : UIPanel {
            var typeName = typeof(T).Name;
            if (_cacheDict.TryGetValue(typeName, out var panel)) {
                // By default this destroys the panel, which also removes it from the cache.
                panel.OnClose();
            }
        }

        public bool IsOpen<T>() where T : UIPanel {
            var typeName = typeof(T).Name;
            return _cacheDict.TryGetValue(typeName, out var panel) && panel.isOpen;
        }

        internal void AddPanel(UIPanel panel) {
            string typeName = panel.GetType().Name;
            // Only the first panel of a type name is kept; a second instance is not cached.
            if (!_cacheDict.ContainsKey(typeName)) {
                _cacheDict.Add(typeName, panel);
            }
        }
        
        /// <summary>
        /// UIPanel.OnDestroy calls this before clearing isOpen, so an opened panel still reads as
        /// open here.
        /// </summary>
        internal void RemovePanel(UIPanel panel) {
            var typeName = panel.GetType().Name;
            if (_cacheDict.ContainsKey(typeName)) {
                _cacheDict.Remove(typeName);

                int count = 0;
                _layerCountDict.TryGetValue(panel.layer, out count);
                // Only a panel opened through OpenPanel was counted.
                if (panel.isOpen) {
                    _layerCountDict[panel.layer] = --count;
                }
            }
        }

        public void CloseAll() {
            _tempList.Clear();
            // Values are copied first because each OnClose can destroy its panel and remove it
            // from the cache, which would break enumerating the dictionary itself.
            _tempList.AddRange(_cacheDict.Values);
            foreach (var panel in _tempList) {
                panel.OnClose();
            }
        }
    }
}
