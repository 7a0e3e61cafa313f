/*
 * Level2 sets up one level when Unity calls Start: it moves every object in thePlayers to a fixed
 * spot, calls RandomSponingPoint, then makes a long fixed series of calls to createLineOfEnamy,
 * AddWaitingInstrcation and PlaceWeoponSelector, none of which are declared here, so they come
 * from LevelContorl or above. The integer constants are the type indices passed as the third
 * argument of createLineOfEnamy. GreenLine wraps the same call for one type at a position built
 * from members not declared here.
 */
using UnityEngine;

public class Level2 : LevelContorl {
    /// <summary>
    /// Values 0 to 6 are passed unchanged as the type index, so renumbering one changes what every
    /// call using that constant asks for.
    /// </summary>
    private const int BLUE_FALCON = 0;
    private const int RED_FALCON = 1;
    private const int PURPOL_FALCON = 2;
    private const int GREEN_FALCON = 3;
    private const int BOOM_CARRIOR = 4;
    private const int YELLO_GEAR = 5;
    private const int RED_ARMED_GEAR = 6;

    private void Start()
    {
        // Every entry in thePlayers gets the same start position (-44, -13, 0), so all players
        // begin on one spot.
        foreach (GameObject play in thePlayers)
        {
            play.transform.position = new Vector3(-44, -13, 0);
        }

        // RandomSponingPoint runs once here, before any line is created; GreenLine calls it again
        // before each of its own lines.
        RandomSponingPoint();

        // Every call in Start passes queue 1, a count, a type, then either Vector3.zero with true
        // or an explicit position with false, and false for the sixth and seventh arguments.
        createLineOfEnamy(1, 4, BLUE_FALCON, Vector3.zero, true,false,false);
        AddWaitingInstrcation(1);
        createLineOfEnamy(1, 4, BLUE_FALCON, Vector3.zero, true,false,false);
        AddWaitingInstrcation(1);
        createLineOfEnamy(1, 4, BLUE_FALCON, Vector3.zero, true, false,false);
        AddWaitingInstrcation(1);
        // PlaceWeoponSelector(1) is called twice in Start, here after the first three BLUE_FALCON
        // lines and again before the large mixed section.
        PlaceWeoponSelector(1);

        AddWaitingInstrcation(3);

        createLineOfEnamy(1, 4, RED_FALCON, Vector3.zero, true,false,false);
        AddWaitingInstrcation(1);
        createLineOfEnamy(1, 4, RED_FALCON, Vector3.zero,true,false,false);
        AddWaitingInstrcation(1);
        createLineOfEnamy(1, 4, RED_FALCON, Vector3.zero, true, false,false);
        AddWaitingInstrcation(3);

        // Four lines with no wait between them: 2 RED, 4 BLUE, 2 RED and 3 BLUE, so 11 by count.
        createLineOfEnamy(1, 2, RED_FALCON, Vector3.zero, true,false,false);
        createLineOfEnamy(1, 4, BLUE_FALCON, Vector3.zero, true, false, false);
        createLineOfEnamy(1, 2, RED_FALCON, Vector3.zero, true, false, false);
        createLineOfEnamy(1, 3, BLUE_FALCON, Vector3.zero, true, false, false);

        AddWaitingInstrcation(3);

        createLineOfEnamy(1, 1, GREEN_FALCON, Vector3.zero, true,false,false);
        AddWaitingInstrcation(2);
        createLineOfEnamy(1, 4, PURPOL_FALCON, Vector3.zero,true,false,false);
        createLineOfEnamy(1, 4, PURPOL_FALCON, Vector3.zero, true, false,false);
        createLineOfEnamy(1, 4, PURPOL_FALCON, Vector3.zero, true, false,false);
        AddWaitingInstrcation(4);

        createLineOfEnamy(1, 1, GREEN_FALCON, Vector3.zero, true, false,false);
        AddWaitingInstrcation(1);


        // BOOM_CARRIOR is the only type given a position, always (100, 25, 0) with the fifth
        // argument false; the one call written with 100.0f passes the same value.
        createLineOfEnamy(1, 1, BOOM_CARRIOR, new Vector3(100,25,0), false, false,false);

        AddWaitingInstrcation(5);

        createLineOfEnamy(1, 4, RED_FALCON, Vector3.zero, true, false, false);
        AddWaitingInstrcation(1);


        createLineOfEnamy(1, 1, GREEN_FALCON, Vector3.zero, true, false,false);
        AddWaitingInstrcation(3);


        createLineOfEnamy(1, 1, BOOM_CARRIOR, new Vector3(100, 25, 0), false, false,false);
        AddWaitingInstrcation(1);

        createLineOfEnamy(1, 1, GREEN_FALCON, Vector3.zero, true, false,false);
        AddWaitingInstrcation(2);

        PlaceWeoponSelector(1);
        AddWaitingInstrcation(2);

        // Five lines with no wait: 4 + 1 + 4 + 4 + 4 = 17 by count.
        createLineOfEnamy(1, 4, BLUE_FALCON, Vector3.zero, true, false, false);
        createLineOfEnamy(1, 1, GREEN_FALCON, Vector3.zero, true,false,false);
        createLineOfEnamy(1, 4, RED_FALCON, Vector3.zero, true,false,false);
        createLineOfEnamy(1, 4, PURPOL_FALCON, Vector3.zero, true,false,false);
        createLineOfEnamy(1, 4, BLUE_FALCON, Vector3.zero, true, false, false);
        AddWaitingInstrcation(2);


        createLineOfEnamy(1, 1, BOOM_CARRIOR, new Vector3(100, 25, 0), false, false,false);
        AddWaitingInstrcation(2);
        createLineOfEnamy(1, 1, BOOM_CARRIOR, new Vector3(100.0f, 25, 0), false, false,false);
        AddWaitingInstrcation(2);
        createLineOfEnamy(1, 1, GREEN_FALCON, Vector3.zero, true, false,false);
        createLineOfEnamy(1, 1, GREEN_FALCON, Vector3.zero, true, false, false);
        createLineOfEnamy(1, 5, RED_FALCON, Vector3.zero, true,false,false);

        AddWaitingInstrcation(2);

        createLineOfEnamy(1, 1, BOOM_CARRIOR, new Vector3(100,25,0), false,false,false);
        AddWaitingInstrcation(2);

        createLineOfEnamy(1, 4, BLUE_FALCON, Vector3.zero, true,false,false);
        // The largest counts in Start: 4 BLUE, 8 PURPOL and 6 BLUE back to back.
        createLineOfEnamy(1, 8, PURPOL_FALCON, Vector3.zero, true,false,false);
        createLineOfEnamy(1, 6, BLUE_FALCON, Vector3.zero, true,false,false);

        AddWaitingInstrcation(2);

        createLineOfEnamy(1, 1, GREEN_FALCON, Vector3.zero, true, false, false);
        createLineOfEnamy(1, 1, BOOM_CARRIOR, new Vector3(100,25,0), false, false,false);
        AddWaitingInstrcation(2);

        createLineOfEnamy(1, 1, BOOM_CARRIOR, new Vector3(100, 25, 0), false,false,false);
        createLineOfEnamy(1, 5, RED_FALCON, Vector3.zero, true, false, false);
        // Start ends on a wait of 5, equal to the longest wait used earlier in the sequence.
        AddWaitingInstrcation(5);

    }

    private void Update()
    {
    }


    /// <summary>
    /// Builds one BLUE_FALCON line at (X_LOCATION_OUTSIDE_SCREEN, yRnadLoc, 0), the two-argument
    /// Vector3 constructor setting z to 0; the defaults give queue 1, a count of 5 and togather
    /// false. Like the BOOM_CARRIOR calls, it passes an explicit position with false as the fifth
    /// argument.
    /// </summary>
    private void GreenLine(int QID = 1, bool togather = false, int Count = 5)
    {
        // Called before the Vector3 is built, so yRnadLoc is read after RandomSponingPoint has run
        // for this line.
        RandomSponingPoint();
        createLineOfEnamy(QID, Count, BLUE_FALCON, new Vector3(X_LOCATION_OUTSIDE_SCREEN,yRnadLoc), false, togather, false);
    }
}
