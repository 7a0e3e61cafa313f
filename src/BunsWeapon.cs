/*
 * A pickup effect on a MainChara, chosen by one of six type constants. ActiveWepon applies the
 * effect and records an activation period in StanderActivationPeriod. deActiveWeopn reverses the
 * effects that can be reversed. PlayerClass is a public field that must be assigned before either
 * method is called.
 */
using UnityEngine;

public class BunsWeapon
{
    public const int WEPON_SPEED_UP = 0;
    public const int SPEED_UP = 1;
    public const int SHIELD_ON = 2;
    public const int SPEED_DW = 3;
    public const int DAMAGE_UP = 4;
    public const int HEALTH_FULL = 5;

    /// <summary>
    /// Holds one of the constants above. A value outside 0 to 5 matches no case, so both
    /// ActiveWepon and deActiveWeopn leave the player unchanged.
    /// </summary>
    public int Type;

    /// <summary>
    /// The constructor does not set this. ActiveWepon and deActiveWeopn both dereference it.
    /// </summary>
    public MainChara PlayerClass;
    public int StanderActivationPeriod;
    public Sprite Icon;

    public BunsWeapon(int TypeID, Sprite theIcon)
    {
        Type = TypeID;
        Icon = theIcon;
    }

    public void ActiveWepon()
    {
        switch(Type)
        {
            case WEPON_SPEED_UP:
                // Clamped at zero so repeated speed-ups cannot push the limit negative; a clamped
                // speed-up is counted so that its end gives nothing back.
                PlayerClass.FireCoolDownLimt--;
                if (PlayerClass.FireCoolDownLimt < 0)
                {
                    PlayerClass.FireCoolDownLimt = 0;
                    PlayerClass.FireSpeedUpsClamped++;
                }

                StanderActivationPeriod = 40;
                break;
            // The +10 here is taken back by the -10 in deActiveWeopn. The engine colour is
            // recomputed from the new speed on each change.
            case SPEED_UP:StanderActivationPeriod = 60;
                PlayerClass.MoveSpeed += 10;
                chaneEngineFireColor();
                break;
            case SHIELD_ON:
                StanderActivationPeriod = 120;
                PlayerClass.StartShild();
                break;
            case SPEED_DW:
                StanderActivationPeriod = 60;
                PlayerClass.MoveSpeed -= 10;
                chaneEngineFireColor();
                break;
            case DAMAGE_UP:
                StanderActivationPeriod = 50;
                // The boost is 2 here and -2 on deactivation, so it is undone by the same amount.
                PlayerClass.BostWeponFireBy(2);
                break;
            // HEALTH_FULL leaves StanderActivationPeriod as it was, which is 0 for a new instance.
            case HEALTH_FULL:
                PlayerClass.CurrentHealthPoints = PlayerClass.MaxHealthPoints;
                PlayerClass.DamageSmoke.Stop();
                PlayerClass.UpdateLifeBar();
                break;
        }
    }

    /// <summary>
    /// Maps MoveSpeed to an engine particle colour in bands: above 80, above 70, above 60, and red
    /// otherwise. For example, 75 lands in the above-70 band, and 60 falls through to red.
    /// </summary>
    private void chaneEngineFireColor()
    {
        Color newColor = new Color(1, 0, 0, 1);

        if (PlayerClass.MoveSpeed > 80)
        {
            newColor = new Color(1, 0, 1, 1);
        }
        else if (PlayerClass.MoveSpeed > 70)
        {
            newColor = new Color(0, 0.1564631f, 0.5f, 1);
        }
        else if (PlayerClass.MoveSpeed > 60)
        {
            newColor = new Color(0.137255f, 1, 0, 1);
        }

        // Only the first three children of Robo are recoloured, and each one must have a
        // ParticleSystem.
        for (int i = 0; i < 3; i++)
            PlayerClass.Robo.transform.GetChild(i).GetComponent<ParticleSystem>().startColor = newColor;
    }

    /// <summary>
    /// Mirrors ActiveWepon. SHIELD_ON and HEALTH_FULL have nothing to undo here. WEPON_SPEED_UP
    /// adds back one only for a speed-up that the clamp did not eat.
    /// </summary>
    public void deActiveWeopn()
    {
        switch (Type)
        {
            default:
                break;
            case WEPON_SPEED_UP:
                if (PlayerClass.FireSpeedUpsClamped > 0)
                    PlayerClass.FireSpeedUpsClamped--;
                else
                    PlayerClass.FireCoolDownLimt++;
                break;
            case SPEED_UP: PlayerClass.MoveSpeed -= 10;
                chaneEngineFireColor();
                break;
            case SPEED_DW:
                PlayerClass.MoveSpeed += 10;
                chaneEngineFireColor();
                break;
            case DAMAGE_UP:
                PlayerClass.BostWeponFireBy(-2);
                break;
        }
    }
}
