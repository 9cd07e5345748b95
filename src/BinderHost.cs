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
		}

		// bound while it lives: a page kept hidden (UIMgr's scene cache) still hears its replies
		void OnDestroy ()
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
