/*
 * Animates this object's sprite endlessly by stepping its name through box_feverEff01 to 03 and
 * back, one frame every half second.
 */
using UnityEngine;
using System.Collections;

public class csDecoStarEffect : MonoBehaviour 
{
    void Start()
    {
		StartCoroutine(Co_PlayEffect());
    }

	IEnumerator Co_PlayEffect()
    {
        UISprite	ComSp		= GetComponent<UISprite>();
        int			nIDX		= 1;
        bool		bInc		= true;

        while(true)
        {
            

            if(bInc == true)
            {
                // The post-increment appends the old index, so the frames run 1,2,3, then the
                // index resets to 2 and counts down 2,1, giving 1,2,3,2,1,2,3.
                ComSp.spriteName = "box_feverEff0" + nIDX++;

                if(nIDX == 4)
                {
                    bInc	= false;
                    nIDX	= 2;
                }
            }
            else
            {
                ComSp.spriteName = "box_feverEff0" + nIDX--;

                if(nIDX == 0)
                {
                    bInc	= true;
                    nIDX	= 2;
                }
            }




            yield return new WaitForSeconds(0.5f);
        }
    }
}
