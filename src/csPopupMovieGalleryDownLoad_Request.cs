/*
 * @Created		: 2014. 7. 17 
 * @Locaton	백그라운드에서 미리 MP4 다운로드 여부 체크
 */
using UnityEngine;

/// <summary>
/// Asks whether to download a missing clip. The answer goes to PopupRcv on the receiver: true for
/// OK, false for close.
/// </summary>
public class csPopupMovieGalleryDownLoad_Request : csPopupBase 
{
		private bool  m_bRetVal;

		/// <summary>
		/// 버튼 클릭시
		/// </summary>
		/// <param name="btname">Btname.</param>
		public override void ClickButton(string btname)
		{
				if(btname.Contains("bt_close"))
				{
						m_bRetVal = false;
						ClosePopupEx(false);
				}


				// The OK check is a separate if, so a name that holds both "bt_close" and "bt_ok"
				// ends with true.
				if(btname.Contains("bt_ok"))
				{
						m_bRetVal = true;
						ClosePopupEx (true);
				}
		}

	
		/// <summary>
		/// 데이터 보내기
		/// </summary>
		public override void SendRcvData()
		{
				if(m_ObjRcv)
				{
						m_ObjRcv.SendMessage ("PopupRcv", m_bRetVal);
				}
		}
}
