/*
 * Keeps one Vector3 as a serialized shared variable. Value's setter signals ValueChanged before
 * storing a differing vector, and SetValue assigns an unboxed object with no signal.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    [System.Serializable]
    public class SharedVector3 : SharedVariable
    {
        [SerializeField]
        private Vector3 mValue;
        public Vector3 Value {
            get {
                return mValue;
            }
            set {
                // Vector3 inequality uses a small tolerance, so near-identical vectors are stored
                // without calling ValueChanged.
                if (mValue != value) {
                    ValueChanged();
                }
                mValue = value;
            }
        }

        public override object GetValue() { return mValue; }
        public override void SetValue(object value) { mValue = (Vector3)value; }
        public override string ToString() { return mValue.ToString(); }

        // allows shared variable to be set without explicitly setting the value (sharedVector3 = vector3 instead sharedVector3.Value = vector3)
        public static implicit operator SharedVector3(Vector3 value) { return new SharedVector3 { mValue = value }; }
    }
}
