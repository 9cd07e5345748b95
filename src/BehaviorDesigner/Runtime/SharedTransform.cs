/*
 * Refers to one scene Transform as a shared variable. The Value setter raises ValueChanged when
 * the reference changes, and ToString prints the object's name or "null".
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    [System.Serializable]
    public class SharedTransform : SharedVariable
    {
        [SerializeField]
        private Transform mValue;
        public Transform Value {
            get {
                return mValue;
            }
            set {
                // Unity's object comparison treats a destroyed Transform as equal to null, so
                // replacing a destroyed one with null raises nothing.
                if (mValue != value) {
                    ValueChanged();
                }
                mValue = value;
            }
        }

        public override object GetValue() { return mValue; }
        public override void SetValue(object value) { mValue = (Transform)value; }
        public override string ToString() { return mValue == null ? "null" : mValue.name; }

        // allows shared variable to be set without explicitly setting the value (sharedTransform = transform instead sharedTransform.Value = transform)
        public static implicit operator SharedTransform(Transform value) { return new SharedTransform { mValue = value }; }
    }
}
