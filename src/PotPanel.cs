/*
 * Drives the pot display's animations. Start records the panel's sibling index and world position
 * and disables its Animator. The play methods then enable the Animator and play named states.
 * WinnerAnimEnd undoes a winner animation by restoring the index and position, setting full
 * opacity and hiding the panel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PotPanel : MonoBehaviour
{
	private Animator PotAnimator;

	private int SiblingIndex;

	public Image ChipsIconImage;

	public Image ChipsPotImage;

	public Text ChipsText;

	private Vector3 Position;

	private bool Started;

	private void Start()
	{
		Started = true;
		SiblingIndex = base.gameObject.GetComponent<RectTransform>().GetSiblingIndex();
		PotAnimator = GetComponent<Animator>();
		PotAnimator.enabled = false;
		Position = base.gameObject.transform.position;
	}

	public void startShowPotAnimation()
	{
		// GetComponent is called here instead of using PotAnimator, so this also works before
		// Start has cached it.
		Animator component = GetComponent<Animator>();
		component.enabled = true;
		component.Play("ShowPot State");
	}

	public void startChipsAnimation()
	{
		Animator component = GetComponent<Animator>();
		component.enabled = true;
		component.Play("ChipBounce State");
	}

	public void PlayWinnerAnim(int LocalPosition)
	{
		PotAnimator.enabled = true;
		// Later siblings draw over earlier ones in Unity UI, so index 26 lifts the pot above the
		// other siblings during the win.
		base.gameObject.GetComponent<RectTransform>().SetSiblingIndex(26);
		// A LocalPosition outside 0 to 4 plays no state but still leaves the Animator enabled and
		// the index raised.
		switch (LocalPosition)
		{
		case 0:
			PotAnimator.Play("Winner State0");
			break;
		case 1:
			PotAnimator.Play("Winner State1");
			break;
		case 2:
			PotAnimator.Play("Winner State2");
			break;
		case 3:
			PotAnimator.Play("Winner State3");
			break;
		case 4:
			PotAnimator.Play("Winner State4");
			break;
		}
	}

	public void HidePot()
	{
		base.gameObject.SetActive(false);
	}

	public void ShowPot()
	{
		base.gameObject.SetActive(true);
	}

	public void WinnerAnimEnd()
	{
		Debug.Log("WinnerAnimEndEvent".Colored(Colors.cyan));
		PotAnimator.enabled = false;
		base.gameObject.GetComponent<RectTransform>().SetSiblingIndex(SiblingIndex);
		base.gameObject.transform.position = Position;
		ResetAlpha(ChipsIconImage);
		ResetAlpha(ChipsPotImage);
		ResetAlpha(ChipsText);
		HidePot();
	}

	public void Reset()
	{
		// Before Start, SiblingIndex and Position still hold their defaults, 0 and the zero
		// vector, and restoring them would move the panel.
		if (Started)
		{
			base.gameObject.GetComponent<RectTransform>().SetSiblingIndex(SiblingIndex);
			base.gameObject.transform.position = Position;
		}
	}

	private void ResetAlpha(Image image)
	{
		// Color is a struct, so it is copied, its alpha set to 1 with RGB kept, and assigned back.
		Color color = image.color;
		color.a = 1f;
		image.color = color;
	}

	private void ResetAlpha(Text text)
	{
		Color color = text.color;
		color.a = 1f;
		text.color = color;
	}
}
