/*
 * Holds one Quaternion as a Unity-serialized shared variable. Assigning Value calls ValueChanged
 * only when the rotation differs, while SetValue casts an object and stores it without that call.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    [System.Serializable]
    public class SharedQuaternion : SharedVariable
    {
        [SerializeField]
        private Quaternion mValue;
        public Quaternion Value {
            get {
                return mValue;
            }
            set {
                if (mValue != value) {
                    // Runs before the field is updated, so during this call mValue still holds the
                    // previous rotation.
                    ValueChanged();
                }
                mValue = value;
            }
        }

        public override object GetValue() { return mValue; }
        public override void SetValue(object value) { mValue = (Quaternion)value; }
        public override string ToString() { return mValue.ToString(); }

        // allows shared variable to be set without explicitly setting the value (sharedQuaternion = quaternion instead sharedQuaternion.Value = quaternion)
        public static implicit operator SharedQuaternion(Quaternion value) { return new SharedQuaternion { mValue = value }; }
    }
}
