/*
 * Shows a face sprite picked from ExpressionSprtList by the enum's integer value, and uses the
 * inherited action queue to switch back to SAD after a delay. HURT and HAPPY queue a Delay
 * followed by a CallFunc to ShowNormalExpression.
 */
using System.Collections.Generic;
using cocos2d;
using UnityEngine;

public class CharacterExpressions : ActionManager
{
	/// <summary>
	/// Order must match EXPRESSION: index 0 SAD, 1 HURT, 2 HAPPY.
	/// </summary>
	public List<Sprite> ExpressionSprtList;

	public CharacterExpressions.EXPRESSION CurrentFaceExpression;

	private void Start()
	{
		base.gameObject.GetComponent<SpriteRenderer>().sprite = this.ExpressionSprtList[(int)this.CurrentFaceExpression];
	}

	public void ChangeExpression(CharacterExpressions.EXPRESSION type, bool stayhappy = false)
	{
		if (type == CharacterExpressions.EXPRESSION.HURT)
		{
			// Clearing first leaves only this one-second revert pending.
			base.ClearAllActions();
			this.CurrentFaceExpression = type;
			base.gameObject.GetComponent<SpriteRenderer>().sprite = this.ExpressionSprtList[(int)this.CurrentFaceExpression];
			base.AddAction(new Sequence(new Action[]
			{
				new Delay(1f),
				new CallFunc("ShowNormalExpression")
			}));
		}
		if (type == CharacterExpressions.EXPRESSION.HAPPY)
		{
			this.CurrentFaceExpression = type;
			base.gameObject.GetComponent<SpriteRenderer>().sprite = this.ExpressionSprtList[(int)this.CurrentFaceExpression];
			// With stayhappy true, a revert queued earlier is not cleared and can still switch the
			// face to SAD.
			if (!stayhappy)
			{
				base.ClearAllActions();
				base.AddAction(new Sequence(new Action[]
				{
					new Delay(1.2f),
					new CallFunc("ShowNormalExpression")
				}));
			}
			// Only HAPPY plays the sound.
			base.GetComponent<AudioSource>().Play();
		}
	}

	private void ShowNormalExpression()
	{
		this.CurrentFaceExpression = CharacterExpressions.EXPRESSION.SAD;
		base.gameObject.GetComponent<SpriteRenderer>().sprite = this.ExpressionSprtList[(int)this.CurrentFaceExpression];
	}

	public enum EXPRESSION
	{
		SAD,
		HURT,
		HAPPY
	}
}
