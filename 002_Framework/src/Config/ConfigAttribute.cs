using System;
using UnityEngine;
namespace Framework.Config {
	/// <summary>
	/// Marks a config class; path is read by code not shown here.
	/// </summary>
	public class ConfigAttribute: Attribute {
		public string path;

		public ConfigAttribute() {

		}
	}
}
