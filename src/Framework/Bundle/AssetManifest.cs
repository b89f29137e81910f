/*
 * Lets a Unity asset keep a string-to-string dictionary, which Unity cannot serialize, by copying
 * it into parallel key and value lists before saving and rebuilding it from them after loading.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Framework.Bundle {
    public class AssetManifest: ScriptableObject, ISerializationCallbackReceiver {
        [SerializeField] private List<string> _keyList;
        [SerializeField] private List<string> _valueList;

        public Dictionary<string, string> assetManifestDict = new Dictionary<string, string>();
        
        public void OnAfterDeserialize() {
            assetManifestDict.Clear();
            var count = _keyList.Count;
            for (int i = 0; i < count; i++) {
                // Keys and values pair up by index, so both lists must be the same length, and a
                // repeated key makes Add throw.
                assetManifestDict.Add(_keyList[i], _valueList[i]);
            }
            
            _keyList.Clear();
            _valueList.Clear();
        }

        public void OnBeforeSerialize() {
            _keyList = new List<string>(assetManifestDict.Keys.Count);
            _valueList = new List<string>(assetManifestDict.Keys.Count);
            _keyList.AddRange(assetManifestDict.Keys);
            _valueList.AddRange(assetManifestDict.Values);
        }
    }
}
