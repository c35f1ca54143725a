/*
 * Stands in for the simulator's class library (ZusiKlassenLib): vehicle settings.
 */
namespace ZusiKlassenLib.Vehicle
{
    /// <summary>
    /// How the doors of a vehicle are worked; NONE is a vehicle without a known door system.
    /// </summary>
    public enum DoorSystem
    {
        NONE,
        DRIVING_CAB,
        INTERMEDIATE_CAR,
        THREE_DOORS_PER_SIDE,
        AUTO_SINGLE_DOOR_AT_A_TIME,
        AUTO_DOUBLE_DOOR_AT_A_TIME,
        SELF_DISPATCH
    }

    /// <summary>
    /// Brake setting, in the order "---", G, P, P+Mg, R, R+Mg.
    /// </summary>
    public enum Bremsstellung
    {
        Keine,
        G,
        P,
        P_Mg,
        R,
        R_Mg
    }
}
