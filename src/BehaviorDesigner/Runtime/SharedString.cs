/*
 * Stores a string as a serialized shared variable that starts empty rather than null. Assigning
 * Value raises ValueChanged when the text differs, but SetValue does not.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    [System.Serializable]
    public class SharedString : SharedVariable
    {
        [SerializeField]
        private string mValue = string.Empty;
        public string Value {
            get {
                return mValue;
            }
            set {
                // String inequality compares content, so switching between null and empty still
                // counts as a change.
                if (mValue != value) {
                    ValueChanged();
                }
                mValue = value;
            }
        }

        public override object GetValue() { return mValue; }
        public override void SetValue(object value) { mValue = (string)value; }
        /// <summary>
        /// Null and empty both print as an empty string.
        /// </summary>
        public override string ToString() { return string.IsNullOrEmpty(mValue) ? string.Empty : mValue.ToString(); }

        // allows shared variable to be set without explicitly setting the value (sharedString = string instead sharedString.Value = string)
        public static implicit operator SharedString(string value) { return new SharedString { mValue = value }; }
    }
}
