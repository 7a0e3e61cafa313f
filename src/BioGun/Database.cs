/*
 * Defines integer IDs 0 through 11 for the drop kinds, held as constants on Database.
 */
using UnityEngine;

namespace BioGun {
    public class Database {
        //Drop list
        public const int DROP_BLACK_GLASS = 0, DROP_MEET = 1, DROP_BRAIN = 2, DROP_CABLES = 3, DROP_CIRCITE = 4, DROP_CONDENCER = 5, DROP_COOLER = 6, DROP_FIXER = 7, DROP_EYE = 8,
            DROP_GEARS = 9, DROP_POWER_SOURCE = 10, DROP_SENSORS = 11;
    }
}
