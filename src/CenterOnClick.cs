/*
 * Centers the clicked object, through the nearest parent ChooseControllerBase if one exists and is
 * enabled, otherwise by springing a clipped parent panel toward it.
 */
using UnityEngine;

public class CenterOnClick : MonoBehaviour
{

	private void OnClick()
	{
		ChooseControllerBase griddo = NGUITools.FindInParents<ChooseControllerBase>(gameObject);
		UIPanel uiPanel = NGUITools.FindInParents<UIPanel>(gameObject);

		if (griddo != null)
		{
			if (griddo.enabled == true)
			{
				griddo.CenterOn(this.transform);
			}
		}
		else if (uiPanel != null && uiPanel.clipping != UIDrawCall.Clipping.None)
		{
			UIScrollView uiScrollView = uiPanel.GetComponent<UIScrollView>();
			// The negated panel-local position is the panel offset that puts this object at the
			// panel's origin, and locked axes keep their current offset.
			Vector3 pos = -uiPanel.cachedTransform.InverseTransformPoint(transform.position);
			if (!uiScrollView.canMoveHorizontally)
				pos.x = uiPanel.cachedTransform.localPosition.x;
			if (!uiScrollView.canMoveVertically)
				pos.y = uiPanel.cachedTransform.localPosition.y;

			SpringPanel.Begin(uiPanel.cachedGameObject, pos, 6f);
		}
	}
}
