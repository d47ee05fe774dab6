/*
 * A destructible crystal fires an effect at the tagged player, summons monsters and pays out once
 * it and its summons are gone. Start finds the health bar and canvas by child name, then starts
 * two coroutines: Ataca, every three seconds, and MonsterInvocation for the first wave. Monsters
 * that receive this crystal through SetInfo report their deaths to AMuritMonstrul, which starts
 * another wave while the crystal still has health. After Hit drops health to zero, the last death
 * awards experience, raises the shared gem count and may trigger the win.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GemsAttackPlayer : MonoBehaviour {

	[SerializeField]
	private GameObject goToDestroy;

	[SerializeField]
	private GameObject[] monsters;

	[SerializeField]
	private GameObject[] locations;

	[SerializeField]
	private GameObject effect;

	private PlayerInfomationLevel player;

	private GameObject playerOb;

	public GameObject CBTprefab;

	private Image healthBar;

	/// <summary>
	/// Counts monsters spawned by this crystal that have not yet reported their death. The reward
	/// is paid only when this count returns to zero after the crystal has died.
	/// </summary>
	private int monstriInViata;

	private Canvas enemyCanvasDisable;

	private Transform EnemyCanvas;

	private bool suntMort;

	private AdapterAttacks adapterAttacks;

	/// <summary>
	/// This sets the size of the first wave only. MonsterInvocation resets it to 1, so every later
	/// wave has one monster.
	/// </summary>
	public int nrMonstriPerCrystal = 1;

	/// <summary>
	/// This is the target for GameController's global gem counter. Reaching it exactly calls ISWin.
	/// </summary>
	public int nrGems;

	private int health = 1000;

	private int maxHealth = 1000;

	public int experientaLaMoarte = 100;

	public int viata = 100;

	void Start(){
		adapterAttacks = FindObjectOfType<AdapterAttacks>();
		enemyCanvasDisable = gameObject.GetComponentInChildren<Canvas>();

		if (healthBar == null) {
			var elements = gameObject.transform.GetComponentsInChildren<Transform> ();

			foreach (var element in elements) {
				if (element.name == "Health") {
					healthBar = element.GetComponent<Image> ();
				}

				if (element.name == "EnemyCanvas") {
					EnemyCanvas = element;
				}
			}
		}

		playerOb = GameObject.FindGameObjectWithTag ("Player");

		if (player == null) {
			player = playerOb.GetComponent<PlayerInfomationLevel> ();
		}

		StartCoroutine (Ataca ());
		StartCoroutine (MonsterInvocation ());
		// viata sets both the starting and the maximum health, so the bar starts full.
		health = maxHealth = viata;
	}

	/// <summary>
	/// Reschedules itself forever, even after death; the effect is skipped once suntMort is set or
	/// while there is no player.
	/// </summary>
	IEnumerator Ataca(){
		yield return new WaitForSeconds (3);
		if (!suntMort) {
			if (player == null) {

				if (playerOb == null) {
					playerOb = GameObject.FindGameObjectWithTag ("Player");
				}

				if (playerOb != null) {
					player = playerOb.GetComponent<PlayerInfomationLevel> ();
				}
			}

			if (playerOb != null) {
				// The shared effect object is moved and turned toward the player before it is
				// cloned, so each clone starts at the crystal facing the player.
				effect.transform.position = transform.position;
				effect.transform.LookAt (playerOb.transform);
				GameObject.Instantiate (effect);
			}
		}
		StartCoroutine (Ataca ());
	}

	/// <summary>
	/// Each hit spawns one damage text, with the Hit or Crit trigger.
	/// </summary>
	public void Hit(int damage, bool isCrit) {

		// After death, further hits do nothing, because isDiedMonster keeps returning true.
		if (!isDiedMonster ()) {

			health = health - damage;
			// Example: with viata 100, a hit of 30 leaves 70, which gives a fill of 0.7.
			healthBar.fillAmount = ((float)health / maxHealth);
			if (!isCrit) {
				InitCBT (damage.ToString ()).GetComponent<Animator> ().SetTrigger ("Hit");
			} else {
				InitCBT (damage.ToString ()).GetComponent<Animator> ().SetTrigger ("Crit");

			}
			// A killing hit stops the attacks and spawns at once; with none of its monsters left,
			// it is counted as the last death, which pays the reward.
			if (isDiedMonster () && monstriInViata == 0) {
				// monstriInViata goes from 0 to 1 here, and AMuritMonstrul takes it back to 0.
				// Because suntMort is now set, that call takes the reward branch. If monsters are
				// still alive, their own deaths reach that branch later.
				monstriInViata++;
				AMuritMonstrul ();
			}
		}
	}

	GameObject InitCBT(string text) {
		GameObject go = GameObject.Instantiate (CBTprefab);
		RectTransform canvasPos = go.GetComponent<RectTransform> ();
		// transform.Find searches only direct children; if it finds nothing, the EnemyCanvas found
		// deeper in Start is used. The prefab's local position, scale and rotation are copied
		// after parenting, so the text sits inside the canvas as the prefab lays it out.
		go.transform.SetParent (transform.Find("EnemyCanvas") ?? EnemyCanvas);
		canvasPos.transform.localPosition = CBTprefab.transform.localPosition;
		canvasPos.transform.localScale = CBTprefab.transform.localScale;
		canvasPos.transform.localRotation = CBTprefab.transform.localRotation;

		go.GetComponent<Text> ().text = text;
		Destroy (go.gameObject, 2);

		return go;
	}

	/// <summary>
	/// Death is health at or below zero. Calling this also sets the died animation and hides the
	/// canvas.
	/// </summary>
	public bool isDiedMonster()
	{
		if (health <= 0) {
			GetComponent<Animator> ().SetBool ("died", true);
			suntMort = true;
			enemyCanvasDisable.enabled = false;
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Spawns nrMonstriPerCrystal monsters 3 seconds apart at random locations, none once the
	/// crystal is dead, then resets the count to 1 for the next wave.
	/// </summary>
	IEnumerator MonsterInvocation(){
		yield return new WaitForSeconds (0.2f);
		// suntMort is checked on every pass, so a wave stops partway if the crystal dies during
		// one of the three-second gaps.
		for (int i = 0; i < nrMonstriPerCrystal && !suntMort; i++) {

			// Random.Range with int arguments excludes the upper bound, so any index of a
			// non-empty array can be chosen.
			var randMonster = Random.Range(0,monsters.Length);
			var randLocations = Random.Range (0, locations.Length);

			GameObject go = GameObject.Instantiate (monsters [randMonster], locations [randLocations].transform.position, Quaternion.identity);
			InstantiazaMonstru (go, 1f, 1f, 1);
			yield return new WaitForSeconds (3);
		}
		nrMonstriPerCrystal = 1;
	}

	private void InstantiazaMonstru(GameObject go, float multiplyLife, float multiplyAttack, int level) {
		SkeletonController sc = go.GetComponent<SkeletonController> ();
		OrkController oc = go.GetComponent<OrkController> ();
		GargoyleScript gs = go.GetComponent<GargoyleScript> ();
		HellHoundController hc = go.GetComponent<HellHoundController> ();
		Taurean tc = go.GetComponent<Taurean> ();

		// Base stats come from the level table row at GameController.levelMonstri.
		// MonsterInvocation passes multipliers of 1f, so these values change only by int
		// truncation.
		int healthVal = (int)(GameController.instance.infoLevels [GameController.instance.levelMonstri].enemyHealth * multiplyLife);
		int attackVal = (int)(GameController.instance.infoLevels [GameController.instance.levelMonstri].enemyAttack * multiplyAttack);

		int experientaMoarte = 10;
		// Level 3 scales the base 10 experience by the game level band, e.g. level 12 gives 10 *
		// 25 = 250; above 60 it stays 10.
		if (level == 3) {
			if (GameController.instance.currentLevel <= 5) {
				experientaMoarte *= 15;
			} else if (GameController.instance.currentLevel <= 10) {
				experientaMoarte *= 20;
			} else if (GameController.instance.currentLevel <= 15) {
				experientaMoarte *= 25;
			} else if (GameController.instance.currentLevel <= 20) {
				experientaMoarte *= 30;
			} else if (GameController.instance.currentLevel <= 25) {
				experientaMoarte *= 35;
			} else if (GameController.instance.currentLevel <= 30) {
				experientaMoarte *= 40;
			} else if (GameController.instance.currentLevel <= 35) {
				experientaMoarte *= 45;
			} else if (GameController.instance.currentLevel <= 40) {
				experientaMoarte *= 50;
			} else if (GameController.instance.currentLevel <= 45) {
				experientaMoarte *= 55;
			} else if (GameController.instance.currentLevel <= 50) {
				experientaMoarte *= 60;
			} else if (GameController.instance.currentLevel <= 55) {
				experientaMoarte *= 65;
			} else if (GameController.instance.currentLevel <= 60) {
				experientaMoarte *= 70;
			} 


			// Level 3 also gets ten times the health and double the attack. Level 2 only triples
			// experience to 30, and level 1 keeps 10.
			healthVal *= 10;
			attackVal *= 2;
		} else if (level == 2) {
			experientaMoarte *= 3;
		}

		// The first of these three controllers found receives the stats and this crystal.
		// monstriInViata rises for every spawn, whatever its type.
		if (sc != null) {
			sc.SetInfo (healthVal, attackVal, this, experientaMoarte);
		} else if (gs != null) {
			gs.SetInfo (healthVal, attackVal, this, experientaMoarte);
		} else if (hc != null) {
			hc.SetInfo (healthVal, attackVal, this, experientaMoarte);
		} 
		monstriInViata++;
	}

	public void AMuritMonstrul(){

		// While the crystal lives, each reported death starts another MonsterInvocation. That wave
		// is normally one monster, since the first wave resets the size.
		monstriInViata--;
		if (!suntMort) {
			StartCoroutine (MonsterInvocation ());
		} else {if (monstriInViata == 0) {

				// Once the crystal is dead and the count is back at zero, experience is paid and
				// the global gem count goes up. nrGems is compared with ==, so the win fires only
				// on reaching it exactly. goToDestroy is removed two seconds later.
				player.AdaugaExperienta (experientaLaMoarte);
				GameController.instance.nrGems++;
				if (GameController.instance.nrGems == nrGems) {
					adapterAttacks.ISWin ();
				}

				Destroy (goToDestroy, 2);
			}
		}
	}

}
