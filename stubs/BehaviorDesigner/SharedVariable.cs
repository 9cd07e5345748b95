// Stand-in for Behavior Designer's BehaviorDesigner.Runtime.SharedVariable: the base of the game's
// Shared*.cs variables (src/BehaviorDesigner/Runtime). No tree listens for changes here.
namespace BehaviorDesigner.Runtime
{
    public abstract class SharedVariable
    {
        public abstract object GetValue();
        public abstract void SetValue(object value);

        protected void ValueChanged() { }
    }
}
