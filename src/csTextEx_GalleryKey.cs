/*
 * @Created		: 2014. 5. 10 
 */
using UnityEngine;

public class csTextEx_GalleryKey : csTextEx 
{
		/// <summary>
		/// Starts at 0, so Update calls SetText only when the key count differs from the last value
		/// shown.
		/// </summary>
		private int m_nKeyCnt;

		protected override void SetText()
		{
			// The key count is the only format argument.
			Clear_AddArgs( csMyInvenData.DEALERKEY_CNT.ToString () );
			
			base.SetText();
		}
	
		private void Update()
		{
				if (m_nKeyCnt != csMyInvenData.DEALERKEY_CNT) {
						m_nKeyCnt = csMyInvenData.DEALERKEY_CNT;
						SetText ();
				}
		}

}
