/*
 * Keeps one Vector4 as a serialized shared variable. The Value setter calls ValueChanged before
 * storing a differing vector, and SetValue writes an unboxed object without it.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    [System.Serializable]
    public class SharedVector4 : SharedVariable
    {
        [SerializeField]
        private Vector4 mValue;
        public Vector4 Value {
            get {
                return mValue;
            }
            set {
                // Vector4 inequality is tolerance-based, so tiny differences are stored without
                // calling ValueChanged.
                if (mValue != value) {
                    ValueChanged();
                }
                mValue = value;
            }
        }

        public override object GetValue() { return mValue; }
        public override void SetValue(object value) { mValue = (Vector4)value; }
        public override string ToString() { return mValue.ToString(); }

        // allows shared variable to be set without explicitly setting the value (sharedVector4 = vector4 instead sharedVector4.Value = vector4)
        public static implicit operator SharedVector4(Vector4 value) { return new SharedVector4 { mValue = value }; }
    }
}
