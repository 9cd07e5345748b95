/*
 * Behavior Designer action that returns Success on every update. Its startGame body is empty, so
 * Maindating is never read.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks
{
    [TaskIcon("{SkinColor}LogIcon.png")]
    public class uibb : Action
    {
        public GameObject Maindating;
        //可外部定义参数
        public override TaskStatus OnUpdate()
        {
            startGame();
            return TaskStatus.Success;
        }
        public override void OnReset()
        {

        }
        //方法
        void startGame()
        {
            
        }
    }
}
