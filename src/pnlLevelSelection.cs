/*
 * Enables one level button more than the saved LevelCompleted count, up to three, when the panel
 * starts. Private methods show and hide the panel.
 */
using UnityEngine;

public class pnlLevelSelection : MonoBehaviour
{
	public GameObject cmdLevel1;

	public GameObject cmdLevel2;

	public GameObject cmdLevel3;

	// Start is called before the first frame update
	private void Start()
	{
		// PlayerPrefs.GetInt returns 0 for a missing key, so a fresh save shows only level 1.
		// Values above 2 hit the default branch and leave the buttons as they are in the scene.
		switch (PlayerPrefs.GetInt("LevelCompleted"))
		{
		default:
			return;
		case 0:
			this.cmdLevel1.SetActive(value: true);
			this.cmdLevel2.SetActive(value: false);
			this.cmdLevel3.SetActive(value: false);
			return;
		case 1:
			this.cmdLevel1.SetActive(value: true);
			this.cmdLevel2.SetActive(value: true);
			this.cmdLevel3.SetActive(value: false);
			return;
		case 2:
			this.cmdLevel1.SetActive(value: true);
			this.cmdLevel2.SetActive(value: true);
			this.cmdLevel3.SetActive(value: true);
			return;
		}
	}

	// Update is called once per frame
	private void Update()
	{
	}

	private void pnlSelectionHid()
	{
		base.gameObject.SetActive(value: false);
	}

	private void pnlSelectionShow()
	{
		base.gameObject.SetActive(value: true);
	}
}
