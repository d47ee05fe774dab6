/*
 * Builds a chapter's level-select grid at startup by repeatedly reconfiguring one template card
 * and cloning it into a GridLayoutGroup child, producing ten cards in a fixed order. Each card's
 * sprite, display name, and locked or unlocked look come from levelsImg entries 0 to 9 paired with
 * GameController.instance.STORYLevels entries 10 to 19. Because Instantiate copies the template's
 * state at that moment, every card's settings must be written before its clone is made. OnEnable
 * recenters the panel horizontally each time it is shown.
 */
using UnityEngine;
using UnityEngine.UI;

using System;


public class FillGrodLevelsChapter2 : MonoBehaviour {
	/// <summary>
	/// The child grid whose transform becomes the parent of every cloned card.
	/// </summary>
	private GridLayoutGroup grid;
	private RectTransform rect;
	/// <summary>
	/// Template card that is edited in place and cloned once per entry, so after Start it holds the
	/// last entry's settings.
	/// </summary>
	[SerializeField]private GameObject level;
	[SerializeField]private GameObject blockLevel;
	/// <summary>
	/// Needs at least ten sprites, since indices 0 through 9 are read without a bounds check.
	/// </summary>
	[SerializeField]private Sprite[] levelsImg ;
	[SerializeField]private PlayAnimationPlayButtonSelectedLevels playBtn;

	void Start () {
		rect = GetComponent<RectTransform> ();
		grid = gameObject.GetComponentInChildren<GridLayoutGroup> ();


		// Takes the "LockedOverlay" image from the template's hierarchy. There is no break, so if
		// several images share that name, the last one wins.
		Image[] images = level.GetComponentsInChildren<Image> ();
		Image lockedImage = null;
		for (int i = 0; i < images.Length; i++) {
			if (images [i].name.Equals ("LockedOverlay")) {
				lockedImage = images [i];
			}
		}

		// This Animator, the overlay, and the tick all belong to the template, so toggling them
		// changes what the next clone copies.
		Animator anim = level.GetComponentInChildren<Animator> ();

		// Passing true includes inactive children, so the tick is found even when it is currently
		// hidden. The loop stops at the first match.
		Transform[] trans = level.GetComponentsInChildren<Transform> (true);
		GameObject tick = null;
		for (int i = 0; i < trans.Length; i++) {
			if (trans [i].name.Equals ("CheckCompletedLevel")) {
				tick = trans [i].gameObject;
				break;
			}
		}

		//Level 2
		level.GetComponent<SelectedEnvironment> ().setAnimator (playBtn);
		level.GetComponent<SelectedEnvironment> ().CUSTOM = false;
		// Sharing the panel's ToggleGroup puts every cloned frame in one group.
		level.GetComponent<UILevelFrame> ().group = gameObject.GetComponent <ToggleGroup>();
		level.name = "Story11";
		level.GetComponent<Image> ().sprite = levelsImg [0];
		level.GetComponent<SelectedEnvironment> ().NumeLevel = "Dark Caves";

		// Pattern for every card: STORYLevels[10 + n] decides the look of the card using
		// levelsImg[n]. True gives full white color, a hidden overlay, and an enabled frame and
		// animator. False gives a gray tint of 124 per channel, a shown overlay, and a disabled
		// frame and animator.
		if (GameController.instance.STORYLevels [10]) {
			level.GetComponent<Image> ().color = new Color32 (255, 255, 255, 255);
			lockedImage.enabled = false;
			level.GetComponent<UILevelFrame> ().enabled = true;
			anim.enabled = true;
		} else {
			level.GetComponent<Image> ().color = new Color32 (124, 124, 124, 255);
			level.GetComponent<UILevelFrame> ().enabled = false;
			lockedImage.enabled = true;
			anim.enabled = false;
		}
		// The completion tick is hidden on every card, whatever the progress value.
		tick.SetActive (false);

			// The clone copies the template as it stands now, so the next block's edits do not
			// affect this card.
			Instantiate (level, grid.transform);
		//Level3
		level.name = "Story11";
		// Only the sprite, display name, and lock state change between cards. The name string
		// stays the same here.
		level.GetComponent<Image> ().sprite = levelsImg [1];
		level.GetComponent<SelectedEnvironment> ().NumeLevel = "3X Portals";
		if (GameController.instance.STORYLevels [11]) {
			level.GetComponent<Image> ().color = new Color32 (255, 255, 255, 255);
			lockedImage.enabled = false;
			level.GetComponent<UILevelFrame> ().enabled = true;
			anim.enabled = true;
		} else {
			level.GetComponent<Image> ().color = new Color32 (124, 124, 124, 255);
			level.GetComponent<UILevelFrame> ().enabled = false;
			lockedImage.enabled = true;
			anim.enabled = false;
		}
		tick.SetActive (false);

		Instantiate (level, grid.transform);
		//Level4
		level.name = "Story11";
		level.GetComponent<Image> ().sprite = levelsImg [2];
		level.GetComponent<SelectedEnvironment> ().NumeLevel = "Tauren Family";
		// Worked case: this third clone reads STORYLevels[12] with levelsImg[2], keeping the 10
		// offset between the two indices.
		if (GameController.instance.STORYLevels [12]) {
			level.GetComponent<Image> ().color = new Color32 (255, 255, 255, 255);
			lockedImage.enabled = false;
			level.GetComponent<UILevelFrame> ().enabled = true;
			anim.enabled = true;
		} else {
			level.GetComponent<Image> ().color = new Color32 (124, 124, 124, 255);
			level.GetComponent<UILevelFrame> ().enabled = false;
			lockedImage.enabled = true;
			anim.enabled = false;
		}
		tick.SetActive (false);
		Instantiate (level, grid.transform);
		//Level5
		level.name = "Story11";
		level.GetComponent<Image> ().sprite = levelsImg [3];
		level.GetComponent<SelectedEnvironment> ().NumeLevel = "Red Crystals";
		if (GameController.instance.STORYLevels [13]) {
			level.GetComponent<Image> ().color = new Color32 (255, 255, 255, 255);
			lockedImage.enabled = false;
			level.GetComponent<UILevelFrame> ().enabled = true;
			anim.enabled = true;
		} else {
			level.GetComponent<Image> ().color = new Color32 (124, 124, 124, 255);
			level.GetComponent<UILevelFrame> ().enabled = false;
			lockedImage.enabled = true;
			anim.enabled = false;
		}
		tick.SetActive (false);
		Instantiate (level, grid.transform);
		//Level 6
		level.name = "Story11";
		level.GetComponent<Image> ().sprite = levelsImg [4];
		level.GetComponent<SelectedEnvironment> ().NumeLevel = "Hell Gates";
		if (GameController.instance.STORYLevels [14]) {
			level.GetComponent<Image> ().color = new Color32 (255, 255, 255, 255);
			lockedImage.enabled = false;
			level.GetComponent<UILevelFrame> ().enabled = true;
			anim.enabled = true;
		} else {
			level.GetComponent<Image> ().color = new Color32 (124, 124, 124, 255);
			level.GetComponent<UILevelFrame> ().enabled = false;
			lockedImage.enabled = true;
			anim.enabled = false;
		}
			tick.SetActive (false);
		Instantiate (level, grid.transform);

		//Level 7
		level.name = "Story16";
		level.GetComponent<Image> ().sprite = levelsImg [5];
		level.GetComponent<SelectedEnvironment> ().NumeLevel = "Edinburgh Castle";
		if (GameController.instance.STORYLevels [15]) {
			level.GetComponent<Image> ().color = new Color32 (255, 255, 255, 255);
			lockedImage.enabled = false;
			level.GetComponent<UILevelFrame> ().enabled = true;
			anim.enabled = true;
		} else {
			level.GetComponent<Image> ().color = new Color32 (124, 124, 124, 255);
			level.GetComponent<UILevelFrame> ().enabled = false;
			lockedImage.enabled = true;
			anim.enabled = false;
		}
			tick.SetActive (false);
		Instantiate (level, grid.transform);
		//Level 8
		level.name = "Story16";
		level.GetComponent<Image> ().sprite = levelsImg [6];
		level.GetComponent<SelectedEnvironment> ().NumeLevel = "8X Red Crystal";
		if (GameController.instance.STORYLevels [16]) {
			level.GetComponent<Image> ().color = new Color32 (255, 255, 255, 255);
			lockedImage.enabled = false;
			level.GetComponent<UILevelFrame> ().enabled = true;
			anim.enabled = true;
		} else {
			level.GetComponent<Image> ().color = new Color32 (124, 124, 124, 255);
			level.GetComponent<UILevelFrame> ().enabled = false;
			lockedImage.enabled = true;
			anim.enabled = false;
		}
			tick.SetActive (false);
		Instantiate (level, grid.transform);
		//Level 9
		level.name = "Story16";
		level.GetComponent<Image> ().sprite = levelsImg [7];
		level.GetComponent<SelectedEnvironment> ().NumeLevel = "6X Portals";
		if (GameController.instance.STORYLevels [17]) {
			level.GetComponent<Image> ().color = new Color32 (255, 255, 255, 255);
			lockedImage.enabled = false;
			level.GetComponent<UILevelFrame> ().enabled = true;
			anim.enabled = true;
		} else {
			level.GetComponent<Image> ().color = new Color32 (124, 124, 124, 255);
			level.GetComponent<UILevelFrame> ().enabled = false;
			lockedImage.enabled = true;
			anim.enabled = false;
		}
			tick.SetActive (false);
		Instantiate (level, grid.transform);
		//Level 10
		level.name = "Story16";
		level.GetComponent<Image> ().sprite = levelsImg [8];
		level.GetComponent<SelectedEnvironment> ().NumeLevel = "Green Crystals";
		if (GameController.instance.STORYLevels [18]) {
			level.GetComponent<Image> ().color = new Color32 (255, 255, 255, 255);
			lockedImage.enabled = false;
			level.GetComponent<UILevelFrame> ().enabled = true;
			anim.enabled = true;
		} else {
			level.GetComponent<Image> ().color = new Color32 (124, 124, 124, 255);
			level.GetComponent<UILevelFrame> ().enabled = false;
			lockedImage.enabled = true;
			anim.enabled = false;
		}
			tick.SetActive (false);
		Instantiate (level, grid.transform);
		//Level 11
		level.name = "Story16";
		level.GetComponent<Image> ().sprite = levelsImg [9];
		level.GetComponent<SelectedEnvironment> ().NumeLevel = "Gates of Hell";
		// The last card reads the highest progress index, 19, together with levelsImg[9].
		if (GameController.instance.STORYLevels [19]) {
			level.GetComponent<Image> ().color = new Color32 (255, 255, 255, 255);
			lockedImage.enabled = false;
			level.GetComponent<UILevelFrame> ().enabled = true;
			anim.enabled = true;
		} else {
			level.GetComponent<Image> ().color = new Color32 (124, 124, 124, 255);
			level.GetComponent<UILevelFrame> ().enabled = false;
			lockedImage.enabled = true;
			anim.enabled = false;
		}
			tick.SetActive (false);
		Instantiate (level, grid.transform);

	}
	/// <summary>
	/// The first enable runs before Start, so rect is still unassigned and the access throws. The
	/// empty catch swallows that, and later enables reset the horizontal position to 0 as intended.
	/// </summary>
	private void OnEnable() {
		try {
			Vector3 pos = rect.localPosition;
			// Only x is cleared. The y and z values of the local position are kept.
			pos.x = 0;
			rect.localPosition = pos;
		} catch(Exception) {
			
		}
	}
}
