/*
 * Component whose OnClick handler has an empty body.
 */
using UnityEngine;

public class CloseZuoJiView : MonoBehaviour
{

    private void OnClick () {
	}
}
