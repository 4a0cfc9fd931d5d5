/*
 * Fills the message box with a title and text, places the text for a centered or left pivot, and
 * shows the cancel button only when a flag callback is given. OK and Cancel both fade the box out,
 * clear both callbacks and then run the ones that were set; the flag callback receives true for OK
 * and false for Cancel.
 */
using System;
using UnityEngine;

public class UIMenuMessageBox : MenuRootController
{

	public UILabel m_lbTitle;

	public UILabel m_lbText;

	public GameObject m_btnOK;

	public GameObject m_btnCancel;

	public UIGrid m_buttonGrid;

	public Action m_onClick;

	public Action<bool> m_onClickWithFlag;

	public UIAnimController m_animFadein;

	public UIAnimController m_animConfirm;

	public UIAnimController m_animCancel;

	private Vector3 m_textDefPos;

	private void Awake()
	{
		// The text's starting position is saved once, so every Initialize places the text from the
		// same point.
		this.m_textDefPos = this.m_lbText.cachedTransform.localPosition;
	}

	public void Initialize(string text, string title, Action onClick, Action<bool> onClickWithFlag, UIWidget.Pivot pivot)
	{
		this.m_lbTitle.text = title;
		this.m_lbText.text = text;
		if (pivot != UIWidget.Pivot.Left)
		{
			this.m_lbText.pivot = UIWidget.Pivot.Center;
			this.m_lbText.cachedTransform.localPosition = this.m_textDefPos;
		}
		else
		{
			// With a left pivot, the text moves left by half its scaled width; for example, a
			// printed width of 200 at x scale 2 gives 400 and a shift of 200.
			Vector3 textSize = Vector3.zero;
			Vector3 localScale = this.m_lbText.transform.localScale;
			Vector2 printedSize = this.m_lbText.font.CalculatePrintedSize(text, this.m_lbText.supportEncoding, this.m_lbText.symbolStyle, this.m_lbText.spacingX, this.m_lbText.spacingY);
			// When relativeSize.y is below 1, textSize stays zero and the left-pivot text sits at the
			// default position.
			if (this.m_lbText.relativeSize.y == 1f)
			{
				textSize = new Vector3(printedSize.x * localScale.x, printedSize.y * localScale.y, localScale.z);
			}
			else if (this.m_lbText.relativeSize.y > 1f)
			{
				// When relativeSize.y is above 1, the width is capped at relativeSize.x if the
				// printed text is wider.
				if (printedSize.x > this.m_lbText.relativeSize.x)
				{
					textSize = new Vector3(this.m_lbText.relativeSize.x * localScale.x, this.m_lbText.relativeSize.y * localScale.y, localScale.z);
				}
				else
				{
					textSize = new Vector3(printedSize.x * localScale.x, printedSize.y * localScale.y, localScale.z);
				}
			}
			this.m_lbText.pivot = pivot;
			this.m_lbText.cachedTransform.localPosition = this.m_textDefPos + Vector3.left * textSize.x * 0.5f;
		}
		this.m_onClick = onClick;
		this.m_onClickWithFlag = onClickWithFlag;
		this.m_btnCancel.SetActive(onClickWithFlag != null);
		this.m_buttonGrid.repositionNow = true;
		UICenterGrid.CenterGrid(this.m_buttonGrid);
	}

	private void OnOK()
	{
		Singleton<MenuMessageBox>.ins.FadeOut(true);
		// Both callbacks are copied and cleared before they run, so a callback that opens a new
		// message box keeps the new callbacks it sets.
		Action action = this.m_onClick;
		Action<bool> actionWithFlag = this.m_onClickWithFlag;
		this.m_onClick = null;
		this.m_onClickWithFlag = null;
		if (action != null)
		{
			action();
		}
		if (actionWithFlag != null)
		{
			actionWithFlag(true);
		}
	}

	private void OnCancel()
	{
		Singleton<MenuMessageBox>.ins.FadeOut(false);
		Action action = this.m_onClick;
		Action<bool> actionWithFlag = this.m_onClickWithFlag;
		this.m_onClick = null;
		this.m_onClickWithFlag = null;
		if (action != null)
		{
			action();
		}
		if (actionWithFlag != null)
		{
			actionWithFlag(false);
		}
	}
}
