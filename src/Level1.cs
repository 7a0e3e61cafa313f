/*
 * Builds the first level's spawn script by filling LevelContorl's three queues in Start, then
 * moves every player to (-40, 14, 0). Queues 2 and 3 open with waits of 80 and 100 periods. Queue
 * 1 carries the main sequence of enemy lines, waits and weapon selectors.
 */
using UnityEngine;

	public class Level1 : LevelContorl
	{
		const int GREEN_GEAR = 0;
		const int RED_ARMED_GEAR = 1;
		const int BLUE_FAST_GEAR = 2;
		const int ROUND_INPLACE_GEAR = 3;
		const int JUMPING_SIN_GEAR = 4;

		void Start()
		{
			StartLevel();
			// The players already exist here, since LevelContorl.Awake creates or finds them.
			foreach (GameObject tmpPlayer in thePlayers)
			{
				tmpPlayer.transform.position = new Vector3(-40, 14, 0);
			}
		}

		public void StartLevel()
		{

			AddWaitingInstrcation(80, 2);
			AddWaitingInstrcation(100, 3);
			GreenLine();
			AddWaitingInstrcation(1);
			GreenLine();
			AddWaitingInstrcation(1);
			GreenLine();
			AddWaitingInstrcation(1);
			PlaceWeoponSelector();
			RedGears();
			AddWaitingInstrcation(1);
			RedGears();
			AddWaitingInstrcation(2);
			BlueTrain();
			AddWaitingInstrcation(2);
			YellowGears();
			AddWaitingInstrcation(3);
			YellowGears();
			AddWaitingInstrcation(3);
			YellowGears();
			AddWaitingInstrcation(5);
			JumpingGears();
			AddWaitingInstrcation(5);

			for (int i = 0; i < 3; i++)
			{
				// (i / 4) is integer division and gives 0 for i = 0..2, so all three lines go to
				// queue 1.
				createLineOfEnamy((i / 4) + 1, 5, JUMPING_SIN_GEAR, Vector3.zero, true, true);
			}

			for (int i = 0; i < 4; i++)
			{
				BlueTrain(2, false, 20);
				// QID 5 has no queue of its own; getTheQueRef returns queue 1 for it.
				GreenLine(5);
				GreenLine(2);
			}

			PlaceWeoponSelector();

			AddWaitingInstrcation(3);
			BlueTrain(1, false, 20);
			YellowGears(2);
			JumpingGears(2);
			RedGears(3);
			AddWaitingInstrcation(10);

		}
		
		/// <summary>
		/// All Count gears share one random y at x = 120, because RandomLocation is false.
		/// </summary>
		void GreenLine(int QID = 1, bool togather = false, int Count = 5)
		{
			RandomSponingPoint(false);
			createLineOfEnamy(QID, Count, GREEN_GEAR, new Vector3(X_LOCATION_OUTSIDE_SCREEN, yRnadLoc), false, togather);
		}
		void RedGears(int QID = 1, bool togather = false, int Count = 10)
		{
			createLineOfEnamy(QID, Count, RED_ARMED_GEAR, Vector3.zero, true, togather, false);
		}
		void BlueTrain(int QID = 1, bool togather = false, int Count = 15)
		{
			createLineOfEnamy(QID, Count, BLUE_FAST_GEAR, Vector3.zero, true, togather, false);
		}
		/// <summary>
		/// Spawns at one random point with x in -40..50 and y in -30..30; togather defaults to
		/// true, so the whole group appears in a single period.
		/// </summary>
		void YellowGears(int QID = 1, bool togather = true, int Count = 5)
		{
			 RandomSponingPoint(false);
			createLineOfEnamy(QID, Count, ROUND_INPLACE_GEAR, new Vector3(xRandLoc, yRnadLoc), false, togather, false);
		}
		void JumpingGears(int QID = 1, bool togather = false, int Count = 12)
		{
			createLineOfEnamy(QID, Count, JUMPING_SIN_GEAR, Vector3.zero, true, false, false);
		}
	}
