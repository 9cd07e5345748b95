/*
 * On each enable, slides this object to the origin over three seconds with an ease-in-out-back
 * curve.
 */
using UnityEngine;
using System.Collections;

public class TaskRootNode : MonoBehaviour
{
		void OnEnable ()
		{
				Hashtable ht = new Hashtable ();
				ht.Add ("easetype", iTween.EaseType.easeInOutBack);
				ht.Add ("time", 3f);
				ht.Add ("looptype", "none");
				ht.Add ("position", new Vector3 (0f, 0f, 0f));
				iTween.MoveTo (this.gameObject, ht);
		}
}
