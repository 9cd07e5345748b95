/*
 * Keeps one Vector2 as a serialized shared variable. Its Value setter calls ValueChanged before
 * storing a differing vector, and SetValue stores an unboxed object without that call.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    [System.Serializable]
    public class SharedVector2 : SharedVariable
    {
        [SerializeField]
        private Vector2 mValue;
        public Vector2 Value {
            get {
                return mValue;
            }
            set {
                // Unity's vector inequality is approximate, so changes below its tolerance are
                // stored without raising ValueChanged.
                if (mValue != value) {
                    ValueChanged();
                }
                mValue = value;
            }
        }

        public override object GetValue() { return mValue; }
        public override void SetValue(object value) { mValue = (Vector2)value; }
        public override string ToString() { return mValue.ToString(); }

        // allows shared variable to be set without explicitly setting the value (sharedVector2 = vector2 instead sharedVector2.Value = vector2)
        public static implicit operator SharedVector2(Vector2 value) { return new SharedVector2 { mValue = value }; }
    }
}
