/*
 * level3 sets up a level in Start: it puts every player at (-50, -10, 0), calls
 * RandomSponingPoint, then issues a fixed series of createLineOfEnamy, AddWaitingInstrcation and
 * PlaceWeoponSelector calls not declared here. Unlike Level2 it uses three queue ids: the first
 * arguments 2 and 3 appear on one line each, matching the two-argument waits
 * AddWaitingInstrcation(40,2) and (90,3), while every other call uses queue 1. The nine constants
 * are type indices for the third argument of createLineOfEnamy.
 */
using UnityEngine;

public class level3 : LevelContorl {
    /// <summary>
    /// Type indices 0 to 8, passed unchanged; THE_GEAR and RED_GEAR are the only types passed with
    /// false as the seventh argument, and every ship type passes true.
    /// </summary>
    private const int BASIC_SHIP = 0;
    private const int FAST_SHIP = 1;
    private const int GUN_SHIP = 2;
    private const int LASER_SHIP = 3;
    private const int ROCKET = 4;
    private const int SEA_BIRD = 5;
    private const int THE_GEAR = 6;
    private const int STRIT_SHIP = 7;
    private const int RED_GEAR = 8;

    private void Start()
    {
        // Each player object is moved to (-50, -10, 0), a different start from Level2's (-44, -13,
        // 0).
        foreach (GameObject play in thePlayers)
        {
            play.transform.position = new Vector3(-50, -10, 0);
        }

        RandomSponingPoint();

        // The only waits with a second argument; their ids 2 and 3 match the first argument of the
        // THE_GEAR and RED_GEAR lines just below, and both calls come before those lines.
        AddWaitingInstrcation(40,2);

        AddWaitingInstrcation(90,3);

        // 60 THE_GEAR on queue 2 and 30 RED_GEAR on queue 3 are the largest counts in the file;
        // every later line goes back to queue 1.
        createLineOfEnamy(2, 60, THE_GEAR, Vector3.zero,true,false,false);
        AddWaitingInstrcation(2);
        createLineOfEnamy(3, 30, RED_GEAR, Vector3.zero, true, false, false);
        AddWaitingInstrcation(2);

        // Ship lines pass true as the seventh argument, unlike every Level2 call, which passes
        // false.
        createLineOfEnamy(1, 4, BASIC_SHIP, Vector3.zero, true,false,true);
        AddWaitingInstrcation(2);
        createLineOfEnamy(1, 4, FAST_SHIP, Vector3.zero,true,false,true);
        AddWaitingInstrcation(5);
 
        // PlaceWeoponSelector(1) is called three times, each at the head of a group, and this
        // first one has no wait before the GUN_SHIP line that follows.
        PlaceWeoponSelector(1);

        createLineOfEnamy(1, 1, GUN_SHIP, Vector3.zero, true, false,true);
        createLineOfEnamy(1, 4, BASIC_SHIP, Vector3.zero, true,false,true);
        AddWaitingInstrcation(2);
        createLineOfEnamy(1, 6, FAST_SHIP, Vector3.zero, true,false,true);
        AddWaitingInstrcation(1);
        createLineOfEnamy(1, 4, STRIT_SHIP, Vector3.zero, true,false,true);
        AddWaitingInstrcation(1); 
        createLineOfEnamy(1, 1, LASER_SHIP, Vector3.zero, true,false,true);
        AddWaitingInstrcation(1);
        createLineOfEnamy(1, 6, BASIC_SHIP, Vector3.zero, true,false,true);
        AddWaitingInstrcation(1);
        createLineOfEnamy(1, 6, FAST_SHIP, Vector3.zero, true,false,true);
        AddWaitingInstrcation(5);

        PlaceWeoponSelector(1);
        // Two LASER and two FAST lines with no wait: 1 + 4 + 1 + 4 = 10 by count.
        createLineOfEnamy(1, 1, LASER_SHIP, Vector3.zero, true,false,true);
        createLineOfEnamy(1, 4, FAST_SHIP, Vector3.zero,true,false, true);
        createLineOfEnamy(1, 1, LASER_SHIP, Vector3.zero,true,false,true);
        createLineOfEnamy(1, 4, FAST_SHIP, Vector3.zero, true,false,true);
        AddWaitingInstrcation(2);
        createLineOfEnamy(1, 1, GUN_SHIP, Vector3.zero, true,false, true);
        createLineOfEnamy(1, 6, FAST_SHIP, Vector3.zero,true,false, true);
        createLineOfEnamy(1, 1, GUN_SHIP, Vector3.zero, true,false,true);
        createLineOfEnamy(1, 4, STRIT_SHIP, Vector3.zero, true,false, true);
        createLineOfEnamy(1, 6, FAST_SHIP, Vector3.zero, true,false,true); 
        // THE_GEAR returns with a count of 5 on queue 1, still with false as the seventh argument.
        createLineOfEnamy(1, 5, THE_GEAR, Vector3.zero, true,false,false);
        AddWaitingInstrcation(3);

        PlaceWeoponSelector(1);
        createLineOfEnamy(1, 1, GUN_SHIP, Vector3.zero, true, false,true);
        createLineOfEnamy(1, 1, LASER_SHIP, Vector3.zero,true,false,true);
        createLineOfEnamy(1, 1, GUN_SHIP, Vector3.zero, true, false,true);
        createLineOfEnamy(1, 2, BASIC_SHIP, Vector3.zero,true,false, true);
        createLineOfEnamy(1, 1, LASER_SHIP, Vector3.zero,true,false,true);
        createLineOfEnamy(1, 1, GUN_SHIP, Vector3.zero, true,false,true);
        AddWaitingInstrcation(2);
        createLineOfEnamy(1, 1, GUN_SHIP, Vector3.zero, true,false,true);
        createLineOfEnamy(1, 1, LASER_SHIP, Vector3.zero,true,false,true);
        createLineOfEnamy(1, 1, GUN_SHIP, Vector3.zero, true,false,true);
        createLineOfEnamy(1, 6, FAST_SHIP, Vector3.zero,true,false,true);
        createLineOfEnamy(1, 2, GUN_SHIP, Vector3.zero, true,false,true);
        createLineOfEnamy(1, 4, STRIT_SHIP, Vector3.zero, true,false,true);
        AddWaitingInstrcation(4);

        // RED_GEAR lines from here pass true as the sixth argument, the parameter GreenLine in
        // Level2 names togather; the queue-3 RED_GEAR line above passed false.
        createLineOfEnamy(1, 2, RED_GEAR, Vector3.zero, true,true,false);
        createLineOfEnamy(1, 1, LASER_SHIP, Vector3.zero,true,false, true);
        createLineOfEnamy(1, 4, FAST_SHIP, Vector3.zero, true,false,true);
        createLineOfEnamy(1, 1, LASER_SHIP, Vector3.zero, true,false, true);
        createLineOfEnamy(1, 4, FAST_SHIP, Vector3.zero,true,false, true);
        createLineOfEnamy(1, 4, STRIT_SHIP, Vector3.zero,true,false, true);
        AddWaitingInstrcation(4);

        // Four RED_GEAR pairs alternate with ship lines, so 8 RED_GEAR by count are spread over
        // nine calls with no wait between them.
        createLineOfEnamy(1, 2, LASER_SHIP, Vector3.zero, true,false,true);
        createLineOfEnamy(1, 2, RED_GEAR, Vector3.zero, true,true,false);
        createLineOfEnamy(1, 4, FAST_SHIP, Vector3.zero,true,false,true);
        createLineOfEnamy(1, 2, RED_GEAR, Vector3.zero,true,true,false);
        createLineOfEnamy(1, 1, GUN_SHIP, Vector3.zero, true,false,true);
        createLineOfEnamy(1, 2, RED_GEAR, Vector3.zero, true,true,false);
        createLineOfEnamy(1, 3, BASIC_SHIP, Vector3.zero,true,false,true);
        createLineOfEnamy(1, 2, RED_GEAR, Vector3.zero,true,true,false);
        createLineOfEnamy(1, 3, STRIT_SHIP, Vector3.zero,true,false,true);
        // A wait of 10, the longest on queue 1, closes the sequence.
        AddWaitingInstrcation(10);

    }

    private void Update()
    {
    }
}
