/*
 * @Created		: 2014. 5. 06 
 */
using UnityEngine;

/// <summary>
/// One dealer tab in the gallery. Its index comes from the object name, and it shows a lock when
/// the dealer is not purchased.
/// </summary>
public class csBtGalleryDealerMenu : csButtonBase 
{
		private int m_nSelDealer_IDX = 1;
		private int	m_nIDX = 1;
		private csMyInvenData.csDealerData	m_Data;
		private csGalleryManager	m_ComMng;

		// Use this for initialization
		private void Start () 
		{
				base.Start ();

				m_ComMng = GameObject.FindObjectOfType<csGalleryManager>();

				m_nSelDealer_IDX = 1;
				// For example "bt_dealer_2" gives 2.
				m_nIDX = int.Parse( transform.name.Replace("bt_dealer_", string.Empty) );
				
				m_Data = csMyInvenData.MYDEALER_INFO.GetDealerData (m_nIDX);
				transform.FindChild ("lock").gameObject.SetActive (!m_Data.bPurchased);
				
				SpriteChange ();
		}
		
		// Update is called once per frame
		void Update () 
		{
				// The tab is redrawn only when the shared selection changes.
				if (m_nSelDealer_IDX != csGalleryManager.SELECT_DEALER_IDX) 
				{
						m_nSelDealer_IDX = csGalleryManager.SELECT_DEALER_IDX;
					
						SpriteChange();
				}
		}
		
		private void	SpriteChange()
		{
				// With dealer 2 selected, tab 2 uses "btn_Deller2_01" and the other tabs use their
				// "_02" sprites.
				int nFlag = (m_nSelDealer_IDX==m_nIDX) ? 1 : 2;
				string StrType = "btn_Deller" + m_nIDX + "_0" + nFlag;
						GetComponent<UIButton> ().normalSprite = StrType;
						GetComponent<UIButton> ().hoverSprite = StrType;
						GetComponent<UIButton> ().pressedSprite = StrType;
						GetComponent<UIButton> ().disabledSprite = StrType;
		}

		private void	OnClick()
		{
				base.OnClick ();

				if (!m_ComMng.AB_LOADED) 
				{
						return;
				}

				// Switching dealers resets the selection to card 1 and scrolls the grid camera
				// back to x = 0.
				if (csGalleryManager.SELECT_DEALER_IDX != m_nIDX) 
				{
						//딜러메뉴 누르면 다시 선택된 사진1 번으로 이동
						csGalleryManager.SELECT_DEALER_NUM = 1;
						GameObject obj = GameObject.Find("Cam_Scroll");
						obj.transform.localPosition = new Vector3( 0, obj.transform.localPosition.y, obj.transform.localPosition.z );
				}

				bool bLoad = false;
				
				// This is tested before SELECT_DEALER_IDX is overwritten below, so bundles reload
				// only on a real change.
				if (csGalleryManager.SELECT_DEALER_IDX != m_nIDX) 
				{
						bLoad = true;
				}
				
				csGalleryManager.SELECT_DEALER_IDX = m_nIDX;
				
				if(bLoad)
				{
						m_ComMng.LoadAssetBundle();
				}
		}
}
