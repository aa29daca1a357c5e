using UnityEngine;

public class ShowViewIndex : MonoBehaviour
{
	private int SiblingIndex;

	private void Start()
	{
		SiblingIndex = base.gameObject.transform.parent.gameObject.GetComponent<RectTransform>().GetSiblingIndex();
	}

	/// <summary>
	/// Raises the parent, not this object, to index 26 so the whole group draws over its siblings.
	/// </summary>
	public void SetPositionOnTop()
	{
		base.gameObject.transform.parent.gameObject.GetComponent<RectTransform>().SetSiblingIndex(26);
	}

	/// <summary>
	/// Restores the parent to its own index saved in Start.
	/// </summary>
	public void Reset()
	{
		base.gameObject.transform.parent.gameObject.GetComponent<RectTransform>().SetSiblingIndex(SiblingIndex);
	}
}
