/*
 * Reuses children named by index and clones the template under this transform for any that are
 * missing, then hands each shown item to onItem.
 */
using System;
using UnityEngine;

namespace Framework.UI {
    /// <summary>
    /// Shows count copies of its template, named "0", "1", …, and hides the rest.
    /// </summary>
    public class UIList: MonoBehaviour {
        public GameObject template;

        public void Refresh(int count, Action<int, GameObject> onItem) {
            // Hides the template so it never shows as an item, even when it sits among the
            // children.
            template.SetActive(false);
            for (int i = 0; i < transform.childCount; i++) {
                transform.GetChild(i).gameObject.SetActive(false);
            }
            // Example: with count 3 and children 0 to 4, items 0, 1 and 2 show and 3 and 4 stay
            // hidden; count 0 hides them all.
            for (int i = 0; i < count; i++) {
                var item = transform.Find(i.ToString());
                var go = item != null ? item.gameObject : Instantiate(template, transform);
                go.name = i.ToString();
                go.SetActive(true);
                onItem(i, go);
            }
        }
    }
}
