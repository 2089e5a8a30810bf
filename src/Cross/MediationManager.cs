/*
 * Keeps one ad controller alive across scene loads and starts its playback once ads are loaded,
 * either at once or when AdManager.StartExecute fires. The static On and Off calls restart or
 * close that controller. They return silently when there is no instance or no controller.
 */
using UnityEngine;
using Cross.Android.Ad;
namespace Cross{
	/// <summary>
	/// Mediation manager.
	/// </summary>
	public class MediationManager : Singleton<Cross.MediationManager> {

		[SerializeField]
		AdController adController = null;
		/// <summary>
		/// The show.
		/// </summary>
		[SerializeField]
		bool show =false;
		/// <summary>
		/// Start this instance.
		/// </summary>
		void Start(){
			DontDestroyOnLoad(this.gameObject);
			System.Action<AdTable> action = (adTable) => {
				if(adController != null){
					adController.Play();
				}
			};

			if(AdManager.IsLoaded){
				// The handler never reads its table argument, so passing null is harmless.
				action(null);
			}else{
				AdManager.StartExecute -= action;
				AdManager.StartExecute += action;
			}
		}


		/// <summary>
		/// On this instance.
		/// </summary>
		public static void On(){
			if(MediationManager.Instance == null){
				return ;
			}
			if(MediationManager.Instance.adController != null){
				MediationManager.Instance.adController.Close();
				// Closing first means On always restarts playback from a closed state.
				MediationManager.Instance.adController.Play(true , true);
			}
		}

		/// <summary>
		/// Off this instance.
		/// </summary>
		public static void Off(){
			if(MediationManager.Instance == null){
				return ;
			}
			if(MediationManager.Instance.adController != null){
				MediationManager.Instance.adController.Close();
			}
		}

	}
}
