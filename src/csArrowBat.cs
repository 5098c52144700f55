/*
 * Shows three blinking, bobbing arrow sprites under the "player", "banker" and "tie" children
 * while no round is being played and the player has no bet choice selected, and hides them
 * otherwise. Update checks both conditions each frame and calls PlayArrow or StopArrow only when
 * the state changes, tracked by m_bAniPlay. PlayArrow runs two coroutines side by side: one cycles
 * the sprite frames, and the other moves the object up and down and toggles focus on the
 * csBtBatChoice buttons found at start.
 */
using UnityEngine;
using System.Collections;

public class csArrowBat : MonoBehaviour
{
    /// <summary>
    /// These are local y positions: the arrow rests at -50 and bobs down to -100, and the bet
    /// buttons are focused while it is at or below -80.
    /// </summary>
    const float		ARROW_MIN_POSITION				= -50.0f;
    const float		ARROW_VIBRATION_MIN_POSITION	= -80.0f;
    const float		ARROW_VIBRATION_MAX_POSITION	= -100.0f;

    Transform		m_Child_P;
    Transform		m_Child_B;
    Transform		m_Child_T;

    csPlayer		m_ComPlayer;

    /// <summary>
    /// True while the animation is meant to be running, so Update neither restarts nor re-stops it
    /// every frame.
    /// </summary>
    bool			m_bAniPlay;

    csBtBatChoice[]	m_BtBats;

    // Use this for initialization
    void Start()
    {
        m_ComPlayer		= FindObjectOfType<csPlayer>();

        m_Child_P		= transform.FindChild("player");
        m_Child_B		= transform.FindChild("banker");
        m_Child_T		= transform.FindChild("tie");


        m_BtBats		= FindObjectsOfType<csBtBatChoice>();


        // The children must be found before this call because StopArrow deactivates them, so the
        // arrow starts hidden.
        StopArrow();
    }
	
	// Update is called once per frame
	void Update ()
    {
	    if(csInGameManager.PLAYING == false)
        {
            if(m_ComPlayer.BAT_CHOICE_NOWSEL == csFlagDef.en_BAT_CHOICE.NONE)
            {
                if(m_bAniPlay == false)
                {
                    m_bAniPlay	= true;
                    PlayArrow();
                }
            }
            else
            {
                if(m_bAniPlay == true)
                {
                    StopArrow();
                }
            }
        }
        else
        {
            if(m_bAniPlay == true)
            {
                StopArrow();
            }
        }

	}

    void PlayArrow()
    {
        m_Child_P.gameObject.SetActive(true);
        m_Child_B.gameObject.SetActive(true);
        m_Child_T.gameObject.SetActive(true);

		transform.localPosition			= new Vector3(0.0f, ARROW_MIN_POSITION, 0.0f);
        
        // Both coroutines also end on their own once PLAYING turns true.
        StartCoroutine(Co_PlayArrowColor());
        StartCoroutine(Co_PlayArrowMove());
    }

    IEnumerator Co_PlayArrowColor()
    {
        int		nIDX	= 0;
        bool	bIncrease	= true;

        while(csInGameManager.PLAYING == false)
        {


            string	StrIDX		= "Arrow000" + nIDX.ToString();
            
            m_Child_P.GetComponent<UISprite>().spriteName	= StrIDX;
            m_Child_B.GetComponent<UISprite>().spriteName	= StrIDX;
            m_Child_T.GetComponent<UISprite>().spriteName	= StrIDX;

            // The frames ping-pong: after 5 is shown the index hits 6 and restarts at 4, and after
            // 0 it hits -1 and restarts at 0, so the order is 0..5, 4..0, 0..5 with frame 0 shown
            // twice in a row.
            if(bIncrease == true)
            {
                nIDX++;

                if(nIDX == 6)
                {
                    bIncrease	= false;
                    nIDX	= 4;
                }
            }

            else
            {
                nIDX--;

                if(nIDX == -1)
                {
                    bIncrease	= true;
                    nIDX	= 0;
                }
            }

            
           



            yield return new WaitForSeconds(0.2f);
        }
        
        yield break;
    }


    IEnumerator Co_PlayArrowMove()
    {
        bool	bMoveDown		= true;
        float	fSpeed		= 0.15f;
        bool	bActiveBatBt	= false;

        

		Vector3	vtMoveLimit1 = new Vector3(0.0f, ARROW_VIBRATION_MAX_POSITION, 0.0f);
		Vector3	vtMoveLimit2 = new Vector3(0.0f, ARROW_MIN_POSITION, 0.0f);

        while(csInGameManager.PLAYING == false)
        {
            // down
            if(bMoveDown == true)
            {
                
                // Scaling by deltaTime makes fSpeed a rate per second rather than per frame.
                Vector3 vtMove = Time.deltaTime * fSpeed * Vector3.down;
                
                transform.Translate(vtMove);




				// 베럿 버튼을 조절
                if(bActiveBatBt == false)
                {
					// Focus turns on once per downward pass, when the arrow crosses -80 on its way
					// to -100.
					if(transform.localPosition.y <= ARROW_VIBRATION_MIN_POSITION)
                    {
                        bActiveBatBt	= true;
                        
                        for(int i = 0; i < m_BtBats.Length; i++)
                        {
                            m_BtBats[i].Active_Focus(bActiveBatBt);
                        }
                    }
                }
                


       
				// Snapping to the limit keeps a large frame step from overshooting -100 before the
				// direction reverses.
				if(transform.localPosition.y <= ARROW_VIBRATION_MAX_POSITION)
                {
					transform.localPosition	= vtMoveLimit1;
                    bMoveDown		= false;
                }
            }

            else
            {
               

                Vector3 vtMove = Time.deltaTime * fSpeed * Vector3.up;
                
                transform.Translate(vtMove);



                if(bActiveBatBt == true)
                {
					// Focus turns off again when the arrow climbs back above -80, so the buttons
					// are focused only while it is in the lower band.
					if(transform.localPosition.y >= ARROW_VIBRATION_MIN_POSITION)
                    {
                        bActiveBatBt	= false;
                        
                        for(int i = 0; i < m_BtBats.Length; i++)
                        {
                            m_BtBats[i].Active_Focus(bActiveBatBt);
                        }
                    }
                }

				if(transform.localPosition.y >= ARROW_MIN_POSITION)
                {
					transform.localPosition	= vtMoveLimit2;
                    bMoveDown		= true;
                }
            }

            yield return null;
        }
            
        yield break;
    }


    void StopArrow()
    {
        m_bAniPlay	= false;

        StopAllCoroutines();

        m_Child_P.gameObject.SetActive(false);
        m_Child_B.gameObject.SetActive(false);
        m_Child_T.gameObject.SetActive(false);

		transform.localPosition	= new Vector3(0.0f, ARROW_MIN_POSITION, 0.0f);
    }
}
