using UnityEngine;
using UnityEngine.UI;

public class HammerIndex : MonoBehaviour
{
	/// <summary>
	/// This is the parent's order, which Reset gives back to the parent.
	/// </summary>
	private int SiblingIndex;



	// Use this for initialization
	void Start ()
    {
		// The index is cached once at startup, so Reset returns to the order at that moment.
		SiblingIndex = gameObject.transform.parent.gameObject.GetComponent<RectTransform> ().GetSiblingIndex();
	}

    public void SetPositionOnTop()
    {
        // This moves the parent, not this object, to sibling index 26; Unity clamps an index past
        // the last child.
        gameObject.transform.parent.gameObject.GetComponent<RectTransform> ().SetSiblingIndex(26);
    }

    public void Reset()
    {
        gameObject.transform.parent.gameObject.GetComponent<RectTransform> ().SetSiblingIndex(SiblingIndex);
    }

    
}
