using System;
using UnityEngine;
namespace Framework.Config {
	/// <summary>
	/// Marks a config class; GameManager loads every marked class from its path at start.
	/// </summary>
	public class ConfigAttribute: System.Attribute {
		public string path;

		public ConfigAttribute() {

		}
	}
}
