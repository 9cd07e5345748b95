// Stand-in for Behavior Designer's BehaviorTree component, as a plain runner: its tasks run in order, one a frame
// from Update. A task gets OnStart when reached, then OnUpdate each frame: Success goes on to the next (after the
// last, back to the first); Failure keeps the tree at that task (so the game's ui_be waits for a change).
using System.Collections.Generic;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    public class BehaviorTree : MonoBehaviour
    {
        public List<Task> tasks = new List<Task>();
        int mIndex;
        bool mStarted;

        void Update()
        {
            if (tasks.Count == 0) return;
            Task task = tasks[mIndex];
            if (!mStarted) { task.OnStart(); mStarted = true; }
            if (task.OnUpdate() == TaskStatus.Success) { mIndex = (mIndex + 1) % tasks.Count; mStarted = false; }
        }
    }
}
