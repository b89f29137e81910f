/*
 * Marks a field as a Unity property attribute that carries no data.
 */
using System;
using UnityEngine;

namespace Framework.Attribute
{
    public class ReadOnlyAttribute : UnityEngine.PropertyAttribute
    {
        public ReadOnlyAttribute() {
        }
    }
}
