/*
 * Wraps one Rect as a serialized shared variable. Value's setter calls ValueChanged only when the
 * new rectangle differs from the stored one, whereas SetValue stores an unboxed object silently.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    [System.Serializable]
    public class SharedRect : SharedVariable
    {
        [SerializeField]
        private Rect mValue;
        public Rect Value {
            get {
                return mValue;
            }
            set {
                if (mValue != value) {
                    ValueChanged();
                }
                mValue = value;
            }
        }

        public override object GetValue() { return mValue; }
        /// <summary>
        /// Anything other than a boxed Rect, null included, makes this cast throw.
        /// </summary>
        public override void SetValue(object value) { mValue = (Rect)value; }
        public override string ToString() { return mValue.ToString(); }

        // allows shared variable to be set without explicitly setting the value (sharedRect = rect instead sharedRect.Value = rect)
        public static implicit operator SharedRect(Rect value) { return new SharedRect { mValue = value }; }
    }
}
