/*
 * An enemy that, on death, may spawn one random entry of PossibleSponEnamy at x = 70 and its own
 * height before the base death runs. The last entry can spawn only at HardnessLevel 3 or above.
 */
using System;
using UnityEngine;

public class BossEggs : EnamyContorl
{
	public GameObject[] PossibleSponEnamy;

	// Start is called before the first frame update
	private void Start()
	{
	}

	// Update is called once per frame
	private void Update()
	{

	}

	public override void Die()
	{
        bool isBoss = false;
        if (PlayerPrefs.GetInt("HardnessLevel") < 3)
        {
            PossibleSponEnamy[PossibleSponEnamy.Length - 1] = null;
        }
        else
        {
            // At hardness 3 or more, StageBoos is cleared on the last entry before it can be
            // spawned.
            PossibleSponEnamy[PossibleSponEnamy.Length - 1].GetComponent<BossContorl>().StageBoos = false;
            isBoss = true;
        }
        // index falls between 0 and three times the array length. With 4 entries and the last one
        // allowed, roughly one death in three spawns something (index 0–3 out of about 12);
        // otherwise only indexes 0–2 qualify.
        int index = Mathf.FloorToInt(UnityEngine.Random.Range(0f, PossibleSponEnamy.Length * 3));
        Debug.Log(index);
        if (isBoss == true)
        {
            if (index < PossibleSponEnamy.Length)
                Instantiate(PossibleSponEnamy[index], new Vector3(70, this.transform.position.y), Quaternion.identity);
        }else if (index < PossibleSponEnamy.Length - 1)
        {
            Instantiate(PossibleSponEnamy[index], new Vector3(70, this.transform.position.y), Quaternion.identity);
        }
		base.Die();
	}
}
