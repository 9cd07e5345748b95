/*
 * Component whose OnClick handler has an empty body.
 */
using UnityEngine;

public class CloseRole : MonoBehaviour
{

	private void OnClick () {
	}
}
