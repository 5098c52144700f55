/*
 * @Created		: 2014. 5. 06 
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Holds the shared dealer and card selection read by the gallery buttons. It loads the gallery
/// bundles and parses the server movie list. AB_LOADED tells the buttons when both are ready.
/// </summary>
public class csGalleryManager : MonoBehaviour {

	/// <summary>
	/// These are static so buttons can read them without a reference; Start resets both to 1.
	/// </summary>
	private static int m_nSelDealerIDX = 1;//선택 딜러 IDX
	private static int m_nSelDealerNum = 1;//선택 딜러의 Num

	public static int SELECT_DEALER_IDX
	{
			set
			{
					m_nSelDealerIDX = value;
			}
			
			get
			{
					return m_nSelDealerIDX;
			}
	}

	public static int SELECT_DEALER_NUM
	{
			set
			{
					m_nSelDealerNum = value;
			}
			
			get
			{
					return m_nSelDealerNum;
			}
	}
	
		// Use this for initialization
	void Start () 
	{
				// 초기화
				m_nSelDealerIDX = 1;
				m_nSelDealerNum = 1;
				
				LoadAssetBundle ();
	}

		/// <summary>
		/// Maps movie names to version strings, loaded from saved data and updated by the download
		/// popup.
		/// </summary>
		private static Hashtable	m_HtLocalMVList;
		/// <summary>
		/// Holds the "file" nodes of the server movie list, searched by the card buttons.
		/// </summary>
		private ArrayList	m_ArrSvrMVList = new ArrayList();

		public static Hashtable HT_LOCAL_MVLIST
		{
				get{ return m_HtLocalMVList; }
		}

		public ArrayList ARR_SRV_MVLIST
		{
				get{ return m_ArrSvrMVList; }
		}

		/// <summary>
		/// MV 정보 초기화
		/// </summary>
		private void	InitMVListInfo()
		{
				// Local Saved MV List
				m_HtLocalMVList = csPatchManager.LoadGalleryMVList ();

				// Server MV List: read again on each reload of the bundles
				m_ArrSvrMVList.Clear();
				
				// Runs only after the bundle loader reports IsLoaded, so this bundle is expected
				// to be present.
				AssetBundle mvAsset = csUpdateInfo.GetAssetBundle("gallery_mvlist", PATCHINFO_KIND.MAINMENU);
				TextAsset mvList = mvAsset.Load("gallery_mvlist", typeof(TextAsset)) as TextAsset;
				
				if(mvList != null)
				{
						System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
						xmlDoc.LoadXml(mvList.text.Trim());
						
						System.Xml.XmlNodeList nodeAry = xmlDoc.SelectNodes("update/file");
						foreach(System.Xml.XmlNode node in nodeAry)
						{
								//저장될 맵 이름
								string StrName = node.Attributes["name"].InnerText.ToLower();
								
								m_ArrSvrMVList.Add(node);
						}
				}
		}

		private bool m_bAB_Loaded = false;

		public bool AB_LOADED
		{
				get
				{
						return m_bAB_Loaded;
				}
		}

		public void LoadAssetBundle()
		{
				// Cleared first so buttons ignore clicks and skip refreshes until the reload
				// finishes.
				m_bAB_Loaded = false;

				StartCoroutine (Co_LoadAssetBundle());
		}
		private IEnumerator Co_LoadAssetBundle()
		{
				// Waits one frame so that Start's call finds the popup manager ready.
				yield return null;

				GameObject.FindObjectOfType<csPopupMng_Gallery>().ShowPopup(csFlagDef.en_GALLERY_POPUP_KIND.RES_LOADING, null);

				csABLoadManager.Instance().Add ("gallery_mvlist", PATCHINFO_KIND.MAINMENU);
				csABLoadManager.Instance().Add ("gallery_dealers", PATCHINFO_KIND.MAINMENU);
				csABLoadManager.Instance().Load ();

				while (!csABLoadManager.Instance().IsLoaded)
				{
						yield return null;
				}
				// The movie list is parsed before the flag is set, so buttons that see AB_LOADED
				// also see a filled ARR_SRV_MVLIST.
				InitMVListInfo ();
				m_bAB_Loaded = true;
				
				GameObject.FindObjectOfType<csPopupResourceLoading>().EndResourceLoading();
		}

		public void SceneChange(string StrScene)
		{
			StartCoroutine( Co_SceneChange(StrScene) );
		}
		
		private IEnumerator	Co_SceneChange(string StrSceneName)
		{
				// Waits briefly, turns off both cameras and unloads the images in use, then loads
				// the scene.
				yield return new WaitForSeconds(0.1f);

				GameObject.Find("Cam_Default").GetComponent<Camera> ().enabled = false;//백그라운드 캠 끔
				GameObject.Find("Cam_Scroll").GetComponent<Camera> ().enabled = false;//빈 캠 끔

				csABLoadManager.Instance().UnLoadAll_IMG ();//사용하고 있는 이미지 언로드

				Application.LoadLevel(StrSceneName);
		}
}
