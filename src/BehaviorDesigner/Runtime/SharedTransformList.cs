/*
 * Holds a list of Transforms as a shared variable with no change notification. Neither Value's
 * setter nor SetValue calls ValueChanged, and edits made to the list itself go untracked as well.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace BehaviorDesigner.Runtime
{
    [Serializable]
    public class SharedTransformList : SharedVariable
    {
        [SerializeField]
        private List<Transform> mValue;
        public List<Transform> Value {
            get {
                return mValue;
            }
            set {
                mValue = value;
            }
        }

        public override object GetValue() { return mValue; }
        public override void SetValue(object value) { mValue = (List<Transform>)value; }
        /// <summary>
        /// Prints the element count, so a list of three entries gives "3 Transforms".
        /// </summary>
        public override string ToString() { return mValue == null ? "null" : mValue.Count + " Transforms"; }

        // allows shared variable to be set without explicitly setting the value (sharedTransformList = transformList instead sharedTransformList.Value = transformList)
        public static implicit operator SharedTransformList(List<Transform> value) { return new SharedTransformList { mValue = value }; }
    }
}
