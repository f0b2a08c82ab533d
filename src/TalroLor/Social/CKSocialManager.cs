using UnityEngine;

namespace TalroLor.Social
{
	/// <summary>
	/// Singleton that holds the gaming platform the achievements and scores buttons go through.
	/// The first manager creates the platform and survives scene loads; later copies destroy themselves.
	/// </summary>
	public class CKSocialManager : MonoBehaviour
	{
		static CKSocialManager _instance;
		public static CKSocialManager Instance
		{
			get
			{
				if (_instance == null)
				{
					Debug.LogWarning("Missing SocialManager component in the scene, creating it");
					var socialManager = new GameObject("SocialManager");
					socialManager.AddComponent<CKSocialManager>();
				}
				
				return _instance;
			}
		}
		
		public CKGamingPlatform GamingPlatform { get; private set; }
		
		void Awake()
		{
			if (_instance != null)
			{
				GameObject.Destroy(gameObject);
				return;
			}
			
			_instance = this;
			DontDestroyOnLoad(gameObject);
			GamingPlatform = new CKGamingPlatform();
		}
	}
}
