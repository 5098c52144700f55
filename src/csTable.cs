/*
 * Sets this sprite to the table background for the current baccarat room size at start.
 */
using UnityEngine;

public class csTable: MonoBehaviour {
	
	// Use this for initialization
	void Start () 
	{
			string	StrAtlasName = "Baccarat_GameUI_BG00";
			
			// MINI gives "Baccarat_GameUI_BG001", MIDDLE "…002" and LARGE "…003"; any other room
			// keeps the base name.
			switch(csInGameManager.BACCARAT_ROOM)
			{
					case csFlagDef.en_BACCARATROOM.MINI: StrAtlasName += "1";break;
					case csFlagDef.en_BACCARATROOM.MIDDLE: StrAtlasName += "2";break;
					case csFlagDef.en_BACCARATROOM.LARGE: StrAtlasName += "3";break;
			}
			
			this.gameObject.GetComponent<UISprite>().spriteName = StrAtlasName;
	}
}
