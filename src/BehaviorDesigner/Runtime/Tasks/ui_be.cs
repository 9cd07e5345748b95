/*
 * Behavior Designer action that succeeds once ButtonM's Btn_Shop flag differs from the value
 * captured in OnStart, and fails otherwise.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks
{
    [TaskIcon("{SkinColor}LogIcon.png")]
    public class ui_be : Action
    {
        bool objbtn;

        public override void OnStart()
        {
            base.OnStart();
            // ButtonM.Instance must exist when the task starts. Each later shop toggle flips the
            // result relative to this snapshot.
            objbtn = global::ButtonM.Instance.Btn_Shop;
        }
        //更新
        public override TaskStatus OnUpdate()
        {
            if (global::ButtonM.Instance.Btn_Shop!= objbtn)
            {
                return TaskStatus.Success;
            }
            else
            {
                return TaskStatus.Failure;
            }
        }
        //重置
        public override void OnReset()
        {

        }
    }
}
