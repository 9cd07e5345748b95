/*
 * Behavior Designer action that switches between views on every update and then reports success.
 * It enables every camera in Maincam and every object in Maindating, and disables those in
 * unMaincam and unMaindating.
 */
using UnityEngine;
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks
{
    [TaskIcon("{SkinColor}LogIcon.png")]
    public class actionui : Action
    {
        public List<GameObject> Maindating=new List<GameObject>();
        public List<GameObject> unMaindating = new List<GameObject>();

        public List < Camera > Maincam=new List<Camera>();
        public List<Camera> unMaincam = new List<Camera>();
        //可外部定义参数
        public override TaskStatus OnUpdate()
        {
                startGame();
            return TaskStatus.Success;
        }
        /// <summary>
        /// Nothing is reset, so the lists keep what the inspector assigned.
        /// </summary>
        public override void OnReset()
        {

        }
        //方法
        void startGame()
        {
            // The enable loops run before the disable loops. A camera or object listed in both its
            // lists therefore ends disabled or inactive.
            for (int i = 0; i < Maincam.Count; i++)
            {
                Maincam[i].enabled = true;
            }
            for (int i = 0; i < unMaincam.Count; i++)
            {
                unMaincam[i].enabled = false;
            }
            for (int i = 0; i < Maindating.Count; i++)
            {
                Maindating[i].SetActive(true);
            }
            for (int i = 0; i < unMaindating.Count; i++)
            {
                unMaindating[i].SetActive(false);
            }
        }
    }
}
