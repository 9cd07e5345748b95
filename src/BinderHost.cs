using UnityEngine;

public abstract class BinderHost : MonoBehaviour
{
		public virtual void Start ()
		{
		}

		public virtual void OnEnable ()
		{
				EnableBind ();
		}

		public virtual void OnDisable ()
		{
				DisableBind ();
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
