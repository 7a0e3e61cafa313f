/*
 * Runs a level as three queues of spawn and wait entries that subclasses fill. Awake reads
 * difficulty and game mode from PlayerPrefs, creates or finds the players, and sizes the score
 * arrays. Each level period, FixedUpdate lets every queue either count down its wait or process
 * its next entry. A wait entry sets that queue's counter, a spawn entry instantiates its prefab,
 * and WithPrevious chains the following entry into the same period. Once all three queues are
 * empty, the boss spawns with its music, and in ARC mode fast-scoring players are offered a weapon
 * selector.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// One queue entry: built with a prefab it is a spawn, built with a number it is a wait of that
/// many periods. spownEnamy tells them apart by WaitingForPeriod being 0.
/// </summary>
public class unSpownEnamy
{
	public GameObject TheEnmySpriteRef; 
	public Vector3 SponeLocation; 
	/// <summary>
	/// When true, the entry after this one in the same queue is processed in the same period.
	/// </summary>
	public bool WithPrevious;
	public int WaitingForPeriod;

	public unSpownEnamy(GameObject TheEnamyTypeRef, Vector3 SponeLoc, bool WithPreviousOne = false)
	{
		TheEnmySpriteRef = TheEnamyTypeRef;
		SponeLocation = SponeLoc;
		WithPrevious = WithPreviousOne;
	}

	public unSpownEnamy(int WaitFor)
	{
		WaitingForPeriod = WaitFor;
	}
}


	
	public class LevelContorl : MonoBehaviour
	{
		public GameObject LevelBoss;

		public AudioClip LevelBGM;
		public AudioClip BossBGM;

		public AudioSource SFX_ExtraMouth;

		public GameObject MainCharaRef;

		public GameObject[] thePlayers;

		public List<GameObject> EnamySpritsList;

		public GameObject TheBunusWeopnSelection;
		public GameObject AttackWeaponSelector;

		public int HardnessLevel = 1;

//Queue of missions
	protected Queue<unSpownEnamy> EnamyToBePlaceQueue1 = new Queue<unSpownEnamy>();
	protected Queue<unSpownEnamy> EnamyToBePlaceQueue2 = new Queue<unSpownEnamy>();
	protected Queue<unSpownEnamy> EnamyToBePlaceQueue3 = new Queue<unSpownEnamy>();



		public bool SpownOn = true;

		protected Vector3 screenBoundry;

		protected float yRnadLoc; //Records Random Y location to enable us spown enmies in half circle
		/// <summary>
		/// Both are set by RandomSponingPoint and read right after by the caller, so each call
		/// overwrites the previous pick.
		/// </summary>
		protected float xRandLoc;
		protected const int X_LOCATION_OUTSIDE_SCREEN = 120;

		protected float GroundUpperLimit = -30f;

		[SerializeField]
		protected long LevelTime;
		protected float PeriodLength = 1f;

		protected const int EASY_LEVEL = 0;
		protected const int NORMAL_LEVEL = 1;
		protected const int HARD_LEVEL = 2;
		protected const int EXTREAM_LEVEL = 3;

		bool AttackWeaponSelectorEnable = false;
		/// <summary>
		/// Fixed steps between ARC score checks.
		/// </summary>
		private const int PERIOD_LENGTH = 100;
		private int PeriodCounter = 0;
		/// <summary>
		/// Score gain per check needed for a selector: 80, or 50 on easy and 120 on extreme.
		/// </summary>
		private int REQUIRED_SCORES = 80;
		long[] collectedScore;
		long[] PastCollectedScore;

		long MaximumScore = 0;
		long TotalSpowenEnamy = 0;
		/// <summary>
		/// Remaining wait periods for queues 1..3, stored at indices 0..2.
		/// </summary>
		int[] WaitingCountQ = new int[3];
		float LevelStartTime;

		int InPeriodCounter = 0;

		protected bool BossSpowned = false;


		void Awake()
		{	
			// World position of the screen's top-right corner; only its y is used, negated, as the
			// lower bound for ground spawns.
			screenBoundry = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, Camera.main.transform.position.z));
			RandomSponingPoint();
			GetComponent<AudioSource>().clip = LevelBGM;
			GetComponent<AudioSource>().Play();
			// A saved HardnessLevel overrides the Inspector value. Easy halves PeriodLength, which
			// doubles the steps per period, and extreme triples it. Normal and hard keep 1 and
			// change only enemy health.
			if (PlayerPrefs.HasKey("HardnessLevel"))
			{
				HardnessLevel = PlayerPrefs.GetInt("HardnessLevel");
			}
			if (HardnessLevel == EASY_LEVEL)
			{
				PeriodLength = .5f;
				REQUIRED_SCORES = 50;
			}
			else if (HardnessLevel == EXTREAM_LEVEL)
			{
				PeriodLength *= HardnessLevel;
				REQUIRED_SCORES = 120;
			}

			// Story and unknown modes create fresh players. ARC creates them only in Level1 and
			// keeps them across scene loads; later levels collect the surviving MainChara objects
			// instead.
			if (PlayerPrefs.GetString("GameMode") == "Story")
			{
				PlacingPlayer();
			}
			else if (PlayerPrefs.GetString("GameMode") == "ARC")
			{
				AttackWeaponSelectorEnable = true;
				//Load the mian chara for the first level
				if (SceneManager.GetActiveScene().name == "Level1")
				{
					PlacingPlayer();
					for (int i = 0; i < thePlayers.Length; i++)
					{
						DontDestroyOnLoad(thePlayers[i]);
					}
				}
				else
				{
					MainChara[] Tmp = FindObjectsOfType<MainChara>();
					thePlayers = new GameObject[Tmp.Length];
					for (int i = 0; i < Tmp.Length; i++)
					{
						thePlayers[i] = Tmp[i].gameObject;
					}
				}
			}
			else
			{
				PlacingPlayer();
			}

			// Sized only after thePlayers is final, so index i matches player i.
			collectedScore = new long[thePlayers.Length];
			PastCollectedScore = new long[thePlayers.Length];
		}

		void PlacingPlayer()
		{
			if (PlayerPrefs.HasKey("ContorlType"))
			{
				if (PlayerPrefs.GetInt("ContorlType") == 2)
				{//2 player mode
					// The second player is recolored and its UI shifted; the child indices assume
					// the MainCharaRef prefab's hierarchy.
					thePlayers = new GameObject[2];
					thePlayers[0] = Instantiate(MainCharaRef);
					thePlayers[0].GetComponent<MainChara>().PlayerID = 0;
					thePlayers[0].GetComponent<MainChara>().TwoPlayer = true;
					thePlayers[1] = Instantiate(MainCharaRef);
					thePlayers[1].GetComponent<MainChara>().PlayerID = 1;
					thePlayers[1].GetComponent<MainChara>().TwoPlayer = true;
					Color NewColor = new Color(0, 1f, 1f, 1f);
					thePlayers[1].transform.GetChild(1).GetChild(0).GetComponent<ParticleSystem>().startColor = new Color(0, 0, 1f);
					thePlayers[1].transform.GetChild(1).GetChild(3).GetComponent<SpriteRenderer>().color = NewColor;
					thePlayers[1].transform.GetChild(1).GetChild(3).GetChild(0).GetComponent<SpriteRenderer>().color = NewColor;
					thePlayers[1].transform.GetChild(1).GetChild(3).GetChild(1).GetComponent<SpriteRenderer>().color = NewColor;
					Destroy(thePlayers[1].gameObject.transform.GetChild(4).gameObject);
					foreach (Transform Uicomponent in thePlayers[1].transform.GetChild(2))
					{
						Uicomponent.localPosition = new Vector3(Uicomponent.localPosition.x +1350, Uicomponent.localPosition.y -730, Uicomponent.localPosition.z);

					}
					thePlayers[1].GetComponent<MainChara>().MovePanelToCenter();
				}
				else
				{
					//1 player mode
					thePlayers = new GameObject[1];
					thePlayers[0] = Instantiate(MainCharaRef);
				}
			}
			else
			{
				//1 player mode
				thePlayers = new GameObject[1];
				thePlayers[0] = Instantiate(MainCharaRef);
			}

		}

		//Waiting system uses fixed update and clock, so setting the physixs will result differnt in clock time
		public void FixedUpdate()
		{
			if(!SpownOn){
				return;
			}
			InPeriodCounter++;
			// Steps per period: 50 at PeriodLength 1, 100 at 0.5 (easy), and 16 at 3 (extreme,
			// 16.67 truncated).
			if (InPeriodCounter == (int)(50 / PeriodLength))
			{
				LevelTime++;
				InPeriodCounter = 0;

				// A wait of N read in one period makes that queue skip the next N periods, and the
				// entry after it is processed in the period after those.
				for (int i = 0; i < WaitingCountQ.Length; i++)
				{
					if (WaitingCountQ[i] == 0)
					{
						WaitingCountQ[i] = 0;
						spownEnamy(i + 1);
					}
					else
					{
						WaitingCountQ[i]--;
					}

				}
			}

			// Runs only while SpownOn is true, since the method returns above otherwise.
			if (AttackWeaponSelectorEnable)
			{
				PeriodCounter++;
				if (PeriodCounter == PERIOD_LENGTH)
				{
					PeriodCounter = 0;
					for (int i = 0; i < thePlayers.Length; i++)
					{
						if (thePlayers[i] == null)
						{
							continue;
						}
						collectedScore[i] = thePlayers[i].GetComponent<MainChara>().PlayerScore;

						// Compares the gain since the last check, e.g. 210 now after 120 before is
						// 90, enough for 80; each qualifying player triggers a selector of their
						// own.
						if (collectedScore[i] - PastCollectedScore[i] >= REQUIRED_SCORES)
						{
							Instantiate(AttackWeaponSelector);
						}

						PastCollectedScore[i] = collectedScore[i];
						collectedScore[i] = 0;
					}
				}
			}
		}

		protected void spownEnamy(int QueID)
		{
			Queue<unSpownEnamy> MyQueEnamy = getTheQueRef(QueID);
			if (MyQueEnamy.Count > 0)
			{
				unSpownEnamy TmpEnamy = MyQueEnamy.Dequeue();
				// A zero wait marks a spawn entry.
				if (TmpEnamy.WaitingForPeriod == 0)
				{
					if (SpownOn)
					{
						GameObject tmpEnmy = Instantiate(TmpEnamy.TheEnmySpriteRef, TmpEnamy.SponeLocation, Quaternion.identity);

						MaximumScore += tmpEnmy.GetComponent<EnamyContorl>().KillScore;
						TotalSpowenEnamy++;

						// Hard adds 5 health to each spawned enemy, extreme adds 10.
						if (HardnessLevel == HARD_LEVEL)
						{
							tmpEnmy.GetComponent<EnamyContorl>().HelthPoints += 5;
						}
						else if (HardnessLevel == EXTREAM_LEVEL)
						{
							tmpEnmy.GetComponent<EnamyContorl>().HelthPoints += 10;
						}
					}
					// The recursion processes the next entry of the same queue now as well,
					// whether it is a spawn or a wait, so a run of n togather entries also pulls
					// in the entry after the nth.
					if (TmpEnamy.WithPrevious)
					{
						spownEnamy(QueID);
					}
				}
				else
				{
					WaitingCountQ[QueID - 1] = TmpEnamy.WaitingForPeriod;
				}
			}else if(EnamyToBePlaceQueue1.Count == 0 && EnamyToBePlaceQueue2.Count == 0 && EnamyToBePlaceQueue3.Count == 0 && !BossSpowned){
				GameObject Boss = Instantiate(LevelBoss);
				GetComponent<AudioSource>().clip = BossBGM;
				GetComponent<AudioSource>().Play();
				BossSpowned = true;
				// Hard adds 50 boss health, extreme adds 120.
				if (HardnessLevel == HARD_LEVEL)
				{
					Boss.GetComponent<EnamyContorl>().HelthPoints += 50;
				}
				else if (HardnessLevel == EXTREAM_LEVEL)
				{
					Boss.GetComponent<EnamyContorl>().HelthPoints += 120;
				}
			}
		}


		protected void RandomSponingPoint(bool GroundPlacing = false)
		{

			// Ground placing picks y between -screenBoundry.y and -30; otherwise y falls between
			// -30 and 30. x always falls between -40 and 50.
			if (GroundPlacing)
			{ //pick from ground to upperlimit
				yRnadLoc = Random.Range(-screenBoundry.y, GroundUpperLimit);
			}
			else
			{ //pick in halv circshaped area
				yRnadLoc = Random.Range(-30f, 30f);
			}
			xRandLoc = Random.Range(-40f, 50f);
		}

		protected void createLineOfEnamy(int QueID, int LineSize, int enamyTypeID, Vector3 SpownAt, bool RandomLocation = true, bool Togather = false, bool GroundPlacing = false)
		{
			Queue<unSpownEnamy> MyQueEnamy = getTheQueRef(QueID);
			// Random locations give each enemy its own y at x = 120; otherwise every entry uses
			// SpownAt. enamyTypeID indexes EnamySpritsList.
			for (int i = 0; i < LineSize; i++)
			{
				if (RandomLocation)
				{
					RandomSponingPoint(GroundPlacing);
					MyQueEnamy.Enqueue(new unSpownEnamy(EnamySpritsList[enamyTypeID], new Vector3(X_LOCATION_OUTSIDE_SCREEN, yRnadLoc, 0f), (Togather)));
				}
				else
				{
					MyQueEnamy.Enqueue(new unSpownEnamy(EnamySpritsList[enamyTypeID], SpownAt, (Togather)));
				}
			}
		}

		protected void AddWaitingInstrcation(int waitingTime, int QueID = 1)
		{
			Queue<unSpownEnamy> MyQueEnamy = getTheQueRef(QueID);
			MyQueEnamy.Enqueue(new unSpownEnamy(waitingTime));
		}

		public void PlaceWeoponSelector(int QueID = 1)
		{
			Queue<unSpownEnamy> MyQueEnamy = getTheQueRef(QueID);
			// The selector entry has WithPrevious set, so the entry after it is processed in the
			// same period.
			MyQueEnamy.Enqueue(new unSpownEnamy(TheBunusWeopnSelection, Vector3.zero, true));
		}

		/// <summary>
		/// IDs other than 1, 2 and 3 fall back to queue 1.
		/// </summary>
		ref Queue<unSpownEnamy> getTheQueRef(int QueID)
		{
			switch (QueID)
			{
				case 1: { return ref EnamyToBePlaceQueue1; }
				case 2: { return ref EnamyToBePlaceQueue2; }
				case 3: { return ref EnamyToBePlaceQueue3; }
			}

			return ref EnamyToBePlaceQueue1;
		}

		/// <summary>
		/// Replaces whatever SFX_ExtraMouth was playing.
		/// </summary>
		public void PlaySFX_Sound(AudioClip SFX_Clip){
			SFX_ExtraMouth.clip = SFX_Clip;
			SFX_ExtraMouth.Play();
		}
	}
