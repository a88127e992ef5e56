/*
 * Keeps a life value on a UI slider while several animals attack, and ends the level when it runs
 * out. Each per-animal health method reads the stored health level, subtracts a hit from the
 * slider, closes that animal's gate flag and starts a coroutine that reopens the gate after one of
 * that animal's clips has played. While that coroutine waits, further calls for the same animal do
 * no damage. When the slider ends at or below zero, the method raises the animal's death flag.
 * Update checks these flags every frame, removes the animal and starts endtime, which hides the
 * controls and two seconds later freezes time and shows the game-over object.
 */
using UnityEngine;
using System.Collections;
using ChartboostSDK;
using UnityEngine.UI;

	public class HealthBarManagerTiger : MonoBehaviour
	{

		private AudioListenerScript mAudioScript;
		public UnityEngine.UI.Slider slider;

		public Text elephenttxt;
		public Text horsetxt;
		public Text deertxt;
		public Text lionxt;

		public GameObject ourlife;
		public GameObject failedlevel;
		public GameObject controls;
		public GameObject runbutton;
		public GameObject redsign;
		public GameObject attackbtn;
		public GameObject elephent;
		public GameObject lion;
		public GameObject frontcam;
		public GameObject zebra;
		public GameObject horse;
		public GameObject wolf;
		public GameObject tiger;
		public GameObject lastimage;
		private float health = 1.0f;
		/// <summary>
		/// Every health method except the zebra one lowers this together with the slider, but the
		/// death checks read only slider.value, never this.
		/// </summary>
		public float lifeRange = 1.0f;
		/// <summary>
		/// Death flags, one per animal. A health method sets one when the slider ends at or below
		/// zero, and the matching block in Update clears it after acting.
		/// </summary>
		private bool forelep;
		private bool forzeb;
		private bool forhor;
		private bool forwol;
		private bool fortig;
		private bool forlin;
		/// <summary>
		/// Gate flags, one per animal, where true lets that animal's next hit land. A health method
		/// clears its flag when it applies damage, and a Normalizing coroutine sets it back after
		/// the clip length.
		/// </summary>
		public bool elep=true;
		public bool zeb=true;
		public bool   hor=true;
		public bool wol=true;
		public bool tig=true;
		public bool lin=true;
		void Start()

		{
			redsign.SetActive(false);
			mAudioScript = GameObject.Find ("HudCamera").GetComponent<AudioListenerScript> ();
			// These lookups replace any Inspector values. GameObject.Find returns only active
			// objects, so the gameover object must start active; it is found first and hidden just
			// below, and endtime later shows it through this reference.
			attackbtn=GameObject.Find("attackbutton");
			failedlevel=GameObject.Find("gameover");
			slider = GameObject.Find ("Slider").GetComponent<Slider> ();

			failedlevel.SetActive (false);
			frontcam.SetActive (false);
		}
	
		void Update ()

		{

			// Each block needs an empty slider and its own death flag. Clearing the flag first
			// stops the block from repeating on the next frame, and the slider is set to exactly 0
			// so a negative result from the last hit is not kept.
			if(slider.value<= 0 && forelep)
			{


					ConsoliAds.Instance.ShowInterstitial(3);

				forelep = false;
				frontcam.SetActive(true);
				elephent.SetActive(false);
				slider.value = 0f;
				mAudioScript.playMusic(111);
				StartCoroutine(endtime());
			}

			if(slider.value<= 0 && forlin)
			{
				ConsoliAds.Instance.ShowInterstitial(3);
				forlin = false;
				frontcam.SetActive(true);
				lion.SetActive(false);
				slider.value = 0f;
				mAudioScript.playMusic(111);
				StartCoroutine(endtime());
			}

			if(slider.value<= 0 && fortig)
			{
				ConsoliAds.Instance.ShowInterstitial(3);
				fortig = false;
				frontcam.SetActive(true);
				tiger.SetActive(false);
				slider.value = 0f;
				mAudioScript.playMusic(111);
				// The tiger, horse, zebra and wolf blocks also switch the lion's Animation to its
				// idle clip; the elephant and lion blocks do not.
				lion.GetComponent<Animation>().Play("idle");
				StartCoroutine(endtime());
			}
					
			if(slider.value<= 0 && forhor)
			{

				ConsoliAds.Instance.ShowInterstitial(3);

				forhor = false;
				frontcam.SetActive(true);
				horse.SetActive(false);
				slider.value = 0f;
				lion.GetComponent<Animation>().Play("idle");

				mAudioScript.playMusic(111);
				StartCoroutine(endtime());
			}

			if(slider.value<= 0 && forzeb)
			{

				ConsoliAds.Instance.ShowInterstitial(3);

				forzeb = false;
				frontcam.SetActive(true);
				zebra.SetActive(false);
				slider.value = 0f;
				lion.GetComponent<Animation>().Play("idle");

				mAudioScript.playMusic(111);
				StartCoroutine(endtime());
			}

			if(slider.value<= 0 && forwol)
			{

				ConsoliAds.Instance.ShowInterstitial(3);
				forwol = false;
				frontcam.SetActive(true);
				wolf.SetActive(false);
				slider.value = 0f;

				lion.GetComponent<Animation>().Play("idle");
				mAudioScript.playMusic(111);
				StartCoroutine(endtime());
			}

		}
			void attackAgainElephent()
		{
			
		}

		/// <summary>
		/// Zebra and horse do damage only when the stored level is above health_level_deer;
		/// otherwise only the zero check runs. The zebra hit leaves lifeRange unchanged.
		/// </summary>
		void HealthManagerZebra()
		{
			int health = PlayerPrefs.GetInt ("health_level1");
			if (health >StaticVariables.health_level_deer && zeb) {
				zeb = false;
				slider.value = slider.value - 0.05f;
				StartCoroutine (NormalizingZebra ());
			}
			// This check runs whether or not damage was applied in this call, so any call while
			// the slider is already empty raises the death flag again and Update repeats its
			// block.
			if(slider.value<= 0)
				
		{
				
				forzeb=true;
			
		}
		}
		void HealthManagerHorse()
		{
			int health = PlayerPrefs.GetInt ("health_level1");
			if (health >StaticVariables.health_level_deer && hor ) {
				hor = false;
				// At 0.02 a hit, about fifty horse hits take a full slider of 1.0 to zero.
				slider.value = slider.value - 0.02f;
				lifeRange = lifeRange - 0.02f;
				StartCoroutine (NormalizingHorse ());
			}
			if(slider.value<= 0)
				
			{
				forhor=true;
				
			}
		}

		void HealthManagerTiger()
		{
			// A health_level1 key that was never saved reads as 0.
			int health = PlayerPrefs.GetInt ("health_level1");
			// A lower stored level means a bigger hit: 0.3 below health_level_tiger, 0.2 when
			// equal and 0.09 above. From 1.0, three 0.3 hits give 0.7, 0.4 and 0.1, and the fourth
			// goes below zero and raises fortig.
			if (health <StaticVariables.health_level_tiger && tig) {
				tig=false;
				slider.value = slider.value - 0.3f;
				lifeRange = lifeRange - 0.3f;
				StartCoroutine(NormalizingTiger());
			} else if (health == StaticVariables.health_level_tiger && tig) {
				tig=false;
				slider.value = slider.value - 0.2f;
				lifeRange = lifeRange - 0.2f;
				StartCoroutine(NormalizingTiger());
			} else if (health > StaticVariables.health_level_tiger && tig) {
				tig=false;
				slider.value = slider.value - 0.09f;
				lifeRange = lifeRange - 0.09f;
				StartCoroutine(NormalizingTiger());
			}
			if(slider.value<= 0)
				
			{
				fortig=true;
				
			}
		}


		void HealthManagerWolf()
		{
			int health = PlayerPrefs.GetInt ("health_level1");
			if (health <StaticVariables.health_level_wolf && wol) {
				wol=false;
				// The slider and lifeRange drop by different amounts here: 0.2 and 0.3 below
				// health_level_wolf, and 0.1 and 0.2 when equal.
				slider.value = slider.value - 0.2f;
				lifeRange = lifeRange - 0.3f;
				StartCoroutine(NormalizingWolf());
			} else if (health == StaticVariables.health_level_wolf && wol) {
				wol=false;
				slider.value = slider.value - 0.1f;
				lifeRange = lifeRange - 0.2f;
				StartCoroutine(NormalizingWolf());
			} else if (health > StaticVariables.health_level_wolf && wol) {
				wol=false;
				slider.value = slider.value - 0.09f;
				lifeRange = lifeRange - 0.09f;
				StartCoroutine(NormalizingWolf());
			}
			if(slider.value<= 0)
				
			{
				forwol=true;
				
			}
		}
		/// <summary>
		/// The lion uses the tiger threshold and sets forlin, so its death runs the lion block and
		/// deactivates the lion object.
		/// </summary>
		void HealthManagerLion()
		{
			int health = PlayerPrefs.GetInt ("health_level1");
			// The damage table matches the tiger's: 0.3, 0.2 or 0.09, depending on how the stored
			// level compares.
			if (health <StaticVariables.health_level_tiger && lin) {
				lin=false;
				slider.value = slider.value - 0.3f;
				lifeRange = lifeRange - 0.3f;
				StartCoroutine(NormalizingLion());
			} else if (health == StaticVariables.health_level_tiger && lin) {
				lin=false;
				slider.value = slider.value - 0.2f;
				lifeRange = lifeRange - 0.2f;
				StartCoroutine(NormalizingLion());
			} else if (health > StaticVariables.health_level_tiger && lin) {
				lin=false;
				slider.value = slider.value - 0.09f;
				lifeRange = lifeRange - 0.09f;
				StartCoroutine(NormalizingLion());
			}
			if(slider.value<= 0)
				
			{
				forlin=true;
				
			}
		}

		void HealthManager()
		{


			int health = PlayerPrefs.GetInt ("health_level1");
			// Below health_level_elephant the slider loses 0.3 and lifeRange 0.2. When equal, the
			// slider loses 0.1 and lifeRange 0.2, so ten such calls empty a full slider. Above it,
			// both lose 0.09.
			if (health <StaticVariables.health_level_elephent && elep) {
					elep=false;
				lifeRange = lifeRange - 0.2f;
				slider.value = slider.value - 0.3f;
					StartCoroutine(Normalizing());

			} else if (health == StaticVariables.health_level_elephent && elep) {
					elep=false;
				slider.value = slider.value - 0.1f;
				lifeRange = lifeRange - 0.2f;
					StartCoroutine(Normalizing());

			} else if (health > StaticVariables.health_level_elephent  && elep) {
					elep=false;
				slider.value = slider.value - 0.09f;
				lifeRange = lifeRange - 0.09f;
					StartCoroutine(Normalizing());


			}

			if(slider.value<= 0)

		{
				forelep=true;

			}


		}

		/// <summary>
		/// Each Normalizing coroutine waits for the length of one named clip, then reopens its
		/// gate. The Animation indexer returns null for an unknown clip name, and then reading
		/// length throws. WaitForSeconds counts scaled time, so a wait still pending when endtime
		/// sets timeScale to 0 never finishes, and that gate stays closed.
		/// </summary>
		IEnumerator NormalizingTiger()
		{
			yield return new WaitForSeconds (tiger.GetComponent<Animation>()["Take 001"].length);
			tig = true;
		}
		IEnumerator NormalizingLion()
		{
			// The lion's wait reads the swing clip from the tiger object's Animation, so the tiger
			// object must carry that clip.
			yield return new WaitForSeconds (tiger.GetComponent<Animation>()["swing"].length);
			lin = true;
		}

		IEnumerator NormalizingWolf()
		{
			yield return new WaitForSeconds (wolf.GetComponent<Animation>()["Attack"].length);
			wol = true;
		}


		IEnumerator NormalizingZebra()
		{
			yield return new WaitForSeconds (zebra.GetComponent<Animation>()["getHit"].length);
			zeb = true;
		}
		IEnumerator NormalizingHorse()
		{
			yield return new WaitForSeconds (horse.GetComponent<Animation>()["horse_kick"].length);
			hor = true;
		}




		IEnumerator Normalizing()

		{
			yield return new WaitForSeconds (elephent.GetComponent<Animation>()["attack"].length);
			elep = true;
		}

			/// <summary>
			/// The Update block that starts this has already shown an interstitial, and this shows
			/// another. It then hides the attack button, controls and run button, and shows the red
			/// sign. The two-second wait runs before time is frozen, because a scaled wait would
			/// never end after that.
			/// </summary>
			IEnumerator endtime()
		{
			ConsoliAds.Instance.ShowInterstitial(3);
			attackbtn.SetActive(false);
			lastimage.SetActive(false);
			controls.SetActive(false);
			runbutton.SetActive(false);
			redsign.SetActive(true);

			yield return new WaitForSeconds(2);
			// Time.timeScale is global and is kept across scene loads; MainMenuScene.Start sets it
			// back to 1.
			Time.timeScale = 0;
			failedlevel.SetActive (true);


		}

	}
