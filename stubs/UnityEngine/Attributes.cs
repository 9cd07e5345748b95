// Stand-in for the Unity engine: the inspector and editor attributes the scripts carry. They only mark code.
using System;

namespace UnityEngine
{
    public sealed class HideInInspector : Attribute { }

    public sealed class SerializeField : Attribute { }

    public sealed class ContextMenu : Attribute
    {
        public ContextMenu(string itemName) { }
    }

    // may also sit on methods in this code
    public sealed class ExecuteInEditMode : Attribute { }

    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;

        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
}
