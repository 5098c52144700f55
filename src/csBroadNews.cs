/*
 * Shows server broadcast messages one at a time in a banner. Start finds the "bg" child and its
 * "txt_news" label, hides the banner and starts Co_BroadNews. The coroutine waits until the
 * in-game manager reports its bundles loaded, then loops forever. When its list is empty and the
 * game is idle (not playing, no request pending, no popup open), it requests the broadcast list
 * and parses it. It then shows each entry for five seconds, with a random pause and an idle wait
 * between entries.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class csBroadNews : MonoBehaviour 
{
		private Transform m_ChildBG;
		private Transform m_ChildTxtNews;
		private ArrayList m_ArrNews = new ArrayList();

		public bool	m_bInitReq;

		// Use this for initialization
		private void Start () 
		{
				// Both children are looked up once here and reused by the coroutine, so "bg" must
				// exist with a "txt_news" child.
				m_ChildBG = transform.FindChild("bg");
				m_ChildTxtNews = m_ChildBG.FindChild("txt_news");
				m_ChildBG.gameObject.SetActive(false);


				StartCoroutine(Co_BroadNews());
		}

		private IEnumerator Co_BroadNews()
		{
				// FindObjectOfType runs every frame until AB_LOADED turns true.
				while( !GameObject.FindObjectOfType<csInGameManager>().AB_LOADED )
				{
						yield return null;
				}

				// This local list, not the m_ArrNews field, is the one the loop uses.
				ArrayList ArrNews = new ArrayList();

				while(true)
				{
						bool bReqServ = false;
						
						// A request is made only when the previous batch is used up and nothing
						// else is using the network or the screen; otherwise the loop yields at
						// its end and checks again next frame.
						if(ArrNews.Count == 0 && !csInGameManager.PLAYING && !csWWWiki.REQ && csPopupMng_InGame.POPUP_KIND == csFlagDef.en_INGAME_POPUP_KIND.NONE)
						{
								bReqServ = true;
						}
						
						if(bReqServ)
						{
								csLoginManager.ReqServ_BroadCast(csMyInvenData.MYINFO.ID, 
								                                 csMyInvenData.MYINFO.USER_TOKEN);
								
								while( !csWWWiki.RECV )
								{
										yield return null;
								}
								
								if( csWWWiki.RECV_CODE == csFlagDef.NET_RECV_CODE.S_OK )
								{
										// Entries are split by '|'. Each must be two comma parts
										// of key=value with non-empty values; the first value is
										// the name and the second is the chip amount. For example
										// "k=X,m=1500" gives name "X" and chips 1500 formatted by
										// GetCoinsToText. Entries of any other shape are skipped.
										string[] rets = csWWWiki.RECV_VAL.Split('|');
										
										for (int i = 0; i < rets.Length; ++i) 
										{
												string[] ret_1 = rets [i].Split (',');
												
												if (ret_1.Length == 2) 
												{
														string[] val_name = ret_1[0].Split ('=');
														string[] val_chip = ret_1[1].Split ('=');
														
														if ( val_name.Length == 2 && val_chip.Length == 2 && val_name[1].Length > 0 && val_chip[1].Length > 0 ) 
														{
																string StrName = val_name[1];
																string StrChip = val_chip [1];
																
																string StrNewsTxt = string.Format( csLanguageMng.GetText("T_356"), StrName, csNumericaDef.GetCoinsToText( decimal.Parse (StrChip) ) );
																ArrNews.Add (StrNewsTxt);
														}
												}
										}
								}
								else
								{
										// After a failed reply the loop waits ten seconds and then
										// for the idle state before the next round, so a failing
										// server is not asked every frame.
										yield return new WaitForSeconds(10.0f);
										
										while( csInGameManager.PLAYING || csWWWiki.REQ || csPopupMng_InGame.POPUP_KIND != csFlagDef.en_INGAME_POPUP_KIND.NONE )
										{
												yield return null;
										}
								}	
						}
						
						// Set after the first request round, whether or not it succeeded.
						if (!m_bInitReq) 
						{
								m_bInitReq = true;
						}

						int nTotalNews = ArrNews.Count;
						for (int i = 0; i < nTotalNews; ++i) 
						{
								string StrNewsTxt = (string)ArrNews[i];
								m_ChildBG.gameObject.SetActive(true);
								m_ChildTxtNews.GetComponent<UILabel>().text = StrNewsTxt;
							
								yield return new WaitForSeconds(5.0f);
							
								m_ChildBG.gameObject.SetActive(false);

								// Unity's integer Random.Range excludes the max, so the gap is 3
								// to 10 seconds.
								int nRndDelayTime = Random.Range(3, 11);
								yield return new WaitForSeconds(nRndDelayTime);
						
								while( csInGameManager.PLAYING || csWWWiki.REQ || csPopupMng_InGame.POPUP_KIND != csFlagDef.en_INGAME_POPUP_KIND.NONE )
								{
										yield return null;
								}
						}

						// Emptying the list makes the Count == 0 test true again, which starts the
						// next request.
						ArrNews.Clear();
						yield return null;
				}
		}
}
