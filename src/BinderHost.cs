using UnityEngine;

public abstract class BinderHost : MonoBehaviour
{
		public virtual void Start ()
		{
		}

		public virtual void OnEnable ()
		{
		}

		public virtual void OnDisable ()
		{
		}

		public virtual void EnableBind ()
		{
		}

		public virtual void DisableBind ()
		{
		}

		public virtual void ChangeDataFromServer ()
		{
		}
}
