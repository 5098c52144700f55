/*
 * Plays the end-of-hand result text. The five child transforms are looked up once. Each
 * ShowEffResultText call stops any running sequence and starts a new one. That sequence hides
 * every child, then turns on win or lose from csDealer.IsGoodChoicePlayer when a bet was made. It
 * shows the winning side's child, shrinking it into place. After SHOW_TIME it hides everything
 * again.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 판 결과 문구 ("Result_Effects"): 이긴 쪽(자식 player, banker, tie)과
/// 내 배팅의 승패(자식 win, lose)를 켜고, 잠시 후 끈다. 없는 자식은 건너뛴다.
/// </summary>
public class csResultText : MonoBehaviour
{
	// csInGameManager 가 결과 문구 후 2초 기다린다.
	const float SHOW_TIME = 2.0f;

	private Transform	m_Child_P;
	private Transform	m_Child_B;
	private Transform	m_Child_T;
	private Transform	m_Child_Win;
	private Transform	m_Child_Lose;

	private bool		m_bInit = false;

	void Start()
	{
		Init();
		HideAll();
	}

	private void Init()
	{
		// The guard lets ShowEffResultText run before Start without looking the children up twice.
		if(m_bInit)
			return;
		m_bInit = true;

		m_Child_P		= transform.FindChild("player");
		m_Child_B		= transform.FindChild("banker");
		m_Child_T		= transform.FindChild("tie");
		m_Child_Win		= transform.FindChild("win");
		m_Child_Lose	= transform.FindChild("lose");
	}

	public void ShowEffResultText(csFlagDef.en_BAT_CHOICE result, csFlagDef.en_BAT_CHOICE choice)
	{
		Init();

		// A new result cuts off any sequence still running; the coroutine's first HideAll clears
		// whatever that sequence had left on.
		StopAllCoroutines();
		StartCoroutine(Co_ShowEffResultText(result, choice));
	}

	private IEnumerator Co_ShowEffResultText(csFlagDef.en_BAT_CHOICE result, csFlagDef.en_BAT_CHOICE choice)
	{
		HideAll();

		Transform ObjResult = null;
		// Any result other than PLAYER, BANKER or TIE, such as NONE, shows no winner text, but the
		// wait and the hide still happen.
		switch(result)
		{
		case csFlagDef.en_BAT_CHOICE.PLAYER:	ObjResult = m_Child_P; break;
		case csFlagDef.en_BAT_CHOICE.BANKER:	ObjResult = m_Child_B; break;
		case csFlagDef.en_BAT_CHOICE.TIE:		ObjResult = m_Child_T; break;
		}

		// 배팅을 안 했으면 승패는 표시 안함
		Transform ObjWinLose = null;
		string StrWinLose = string.Empty;
		if(choice != csFlagDef.en_BAT_CHOICE.NONE)
		{
			// This needs a csDealer in the scene whenever choice is not NONE; FindObjectOfType is
			// evaluated on every result.
			bool bGood = FindObjectOfType<csDealer>().IsGoodChoicePlayer(result, choice);
			ObjWinLose = bGood ? m_Child_Win : m_Child_Lose;
			StrWinLose = bGood ? " : win" : " : lose";
		}

		Debug.Log("[Result] " + csFlagDef.GetString_BatChoice(result) + " / bat " + csFlagDef.GetString_BatChoice(choice) + StrWinLose);

		if(ObjWinLose != null)
			ObjWinLose.gameObject.SetActive(true);

		if(ObjResult != null)
		{
			ObjResult.gameObject.SetActive(true);

			// 크게 나왔다가 줄어든다 (2.5 -> 1.0)
			ObjResult.localScale = new Vector3(2.5f, 2.5f, 2.5f);
			// The scale goes down by 0.1 per step, with a wait of at least 0.01 s after each. From
			// 2.5 it reaches about 1.0 after roughly 15 steps and is then set to exactly 1, so
			// float drift cannot leave it slightly off.
			while(true)
			{
				ObjResult.localScale += new Vector3(-0.1f, -0.1f, -0.1f);
				if(ObjResult.localScale.x <= 1.0f)
				{
					ObjResult.localScale = new Vector3(1.0f, 1.0f, 1.0f);
					break;
				}
				yield return new WaitForSeconds(0.01f);
			}
		}

		yield return new WaitForSeconds(SHOW_TIME);

		HideAll();
	}

	private void HideAll()
	{
		// Unity's Transform-to-bool check skips children that FindChild did not find.
		if(m_Child_P)		m_Child_P.gameObject.SetActive(false);
		if(m_Child_B)		m_Child_B.gameObject.SetActive(false);
		if(m_Child_T)		m_Child_T.gameObject.SetActive(false);
		if(m_Child_Win)		m_Child_Win.gameObject.SetActive(false);
		if(m_Child_Lose)	m_Child_Lose.gameObject.SetActive(false);
	}
}
