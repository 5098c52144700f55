/*
 * Shows the tie reward icon only while the tie gauge is full. It polls the mini-game every frame
 * and rebuilds the sprite name only when the reward index changes.
 */
using UnityEngine;

public class csMGRewardClearItemIco : MonoBehaviour
{
	/// <summary>
	/// Starts at -1, which no icon index uses, so the first full-gauge frame always sets the
	/// sprite.
	/// </summary>
	private int		m_nNowClearItemIdx = -1;

	void Start ()
	{}
	
	void Update ()
	{
		// Looked up by type every frame; the sprite is hidden whenever the gauge is not 100.
		if( GameObject.FindObjectOfType<csTieMiniGame>().TieGauge == 100 )
		{
			GetComponent<UISprite>().enabled = true;

			if( m_nNowClearItemIdx != csTieMiniGame.CLEAR_TIE_GAIN_ITEM_IDX )
			{
				m_nNowClearItemIdx = csTieMiniGame.CLEAR_TIE_GAIN_ITEM_IDX;
				
				// 아이콘 이미지 갱신
				UISprite	mComSp = GetComponent<UISprite>();
				string		StrSpName = "mg_icon0" + csTieMiniGame.CLEAR_TIE_GAIN_ITEM_IDX;

				// Indices 6 to 8 map to mg_icon06 plus a room suffix and 1, 2 or 3, e.g. 6 in a
				// LARGE room gives mg_icon06_larg1.
				if( csTieMiniGame.CLEAR_TIE_GAIN_ITEM_IDX == 6 )
				{
					StrSpName = "mg_icon06";
					switch( csInGameManager.BACCARAT_ROOM )
					{
					case csFlagDef.en_BACCARATROOM.MINI		: StrSpName += "_mini";	break;
					case csFlagDef.en_BACCARATROOM.MIDDLE	: StrSpName += "_midd";	break;
					case csFlagDef.en_BACCARATROOM.LARGE	: StrSpName += "_larg";	break;
					}
					StrSpName += "1";
				}
				else if( csTieMiniGame.CLEAR_TIE_GAIN_ITEM_IDX == 7 )
				{
					StrSpName = "mg_icon06";
					switch( csInGameManager.BACCARAT_ROOM )
					{
					case csFlagDef.en_BACCARATROOM.MINI		: StrSpName += "_mini";	break;
					case csFlagDef.en_BACCARATROOM.MIDDLE	: StrSpName += "_midd";	break;
					case csFlagDef.en_BACCARATROOM.LARGE	: StrSpName += "_larg";	break;
					}
					StrSpName += "2";
				}
				else if( csTieMiniGame.CLEAR_TIE_GAIN_ITEM_IDX == 8 )
				{
					StrSpName = "mg_icon06";
					switch( csInGameManager.BACCARAT_ROOM )
					{
					case csFlagDef.en_BACCARATROOM.MINI		: StrSpName += "_mini";	break;
					case csFlagDef.en_BACCARATROOM.MIDDLE	: StrSpName += "_midd";	break;
					case csFlagDef.en_BACCARATROOM.LARGE	: StrSpName += "_larg";	break;
					}
					StrSpName += "3";
				}

				mComSp.spriteName = StrSpName;
				mComSp.MakePixelPerfect();
			}
		}
		else
		{
			GetComponent<UISprite>().enabled = false;
		}
	}
}
