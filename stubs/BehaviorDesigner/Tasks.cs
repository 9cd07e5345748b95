// Stand-in for Behavior Designer's BehaviorDesigner.Runtime.Tasks: the base of the game's tasks
// (src/BehaviorDesigner/Runtime/Tasks), which the BehaviorTree stand-in runs.
using System;

namespace BehaviorDesigner.Runtime.Tasks
{
    public enum TaskStatus { Failure, Success }

    public abstract class Task
    {
        public virtual void OnStart() { }
        public virtual TaskStatus OnUpdate() { return TaskStatus.Success; }
        public virtual void OnReset() { }
    }

    public abstract class Action : Task
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class TaskIconAttribute : Attribute
    {
        public TaskIconAttribute(string iconPath) { }
    }
}
