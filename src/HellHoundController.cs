/*
 * A melee or ranged enemy uses a NavMeshAgent to move toward the nearer of the player and the
 * closest crystal, and it attacks on a cooldown. It also handles stun, hit reactions and death.
 * Awake holds all behaviour back until the lifetime of a child DestroyAfterTime has passed, and
 * Start finds the targets and the health bar. A spawner passes stats and an owner through one
 * SetInfo overload. On death the owner is told, experience is awarded, colliders are turned off,
 * loot is rolled and the object is removed. Hit and Ametire steer Update through amFostLovit,
 * lockAfterHit and secundeAmetit.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class HellHoundController : MonoBehaviour {

	private Transform target;
	private Transform crystalTarget;
	private Transform enemyTarget;

	[SerializeField]
	private Transform myTransform;
	private Image healthBar;
	public GameObject CBTprefab;

	private Transform EnemyCanvas;

	private Animator anim;

	[SerializeField]
	private int health;

	[SerializeField]
	private int maxHealth;

	private PlayerInfomationLevel Player;


	private AudioSource audioSource;
	[SerializeField]
	private Image playerWasHitten;

	[SerializeField]
	private float distantaOprire = 4;

	/// <summary>
	/// True when the attack cooldown has run out. Each attack clears it, and NivelDificultateAtac
	/// sets it again.
	/// </summary>
	private bool aExpiratTimpul =true;

	/// <summary>
	/// Cooldown in seconds between attacks. Awake replaces the default of 3 with the difficulty
	/// value from the level table.
	/// </summary>
	private float dificultateTimpValoare = 3;

	/// <summary>
	/// Chooses the behaviour in Update: "Spadasin" attacks at distantaOprire and "Arcas" at a fixed
	/// 3 units. Any other value only turns the monster toward its target.
	/// </summary>
	[SerializeField]
	private string enemyType;


	[SerializeField]
	private GameObject magieAmetire;

	private CapsuleCollider capsuleCollider;

	private DestroyAfterTime timpDistrugeObiect;
	private bool timpStart;

	/// <summary>
	/// Guards the death sequence, so experience, owner notification and loot happen once.
	/// </summary>
	private bool monsterDied;
	private bool amFostLovit;

	/// <summary>
	/// Hit sets this, and it clears 0.3 seconds after amFostLovitFalse. While it is set, Update
	/// neither moves nor attacks.
	/// </summary>
	private bool lockAfterHit;

	/// <summary>
	/// Remaining stun time. While it is above zero, Update only counts it down.
	/// </summary>
	private float secundeAmetit;
	private GameObject magieAmeteala;

	// Use this for initialization
	void Awake() {

		enemyCanvasDisable = gameObject.GetComponentInChildren<Canvas>();

		myTransform = transform;
		anim = gameObject.GetComponent<Animator> ();
		audioSource = GetComponent<AudioSource> ();
		agent = GetComponent<UnityEngine.AI.NavMeshAgent> ();

		timpDistrugeObiect = gameObject.GetComponentInChildren<DestroyAfterTime> ();
		capsuleCollider = gameObject.GetComponent<CapsuleCollider> ();

		// Awake needs a DestroyAfterTime among the children. Update checks timpStart, so nothing
		// moves or attacks until that lifetime has passed.
		StartCoroutine (WaitBeforeStart (timpDistrugeObiect.lifetime));


		dificultateTimpValoare = GameController.instance.infoLevels [GameController.instance.levelMonstri].nivelDificultateLevel;
	}

	IEnumerator WaitBeforeStart(float val)
	{
		yield return new WaitForSeconds(val);
		timpStart = true;
	}

	/// <summary>
	/// Each overload sets a single owner. On death, Update notifies waypoint first, then wave, then
	/// the crystal, whichever is non-null.
	/// </summary>
	public void SetInfo(int healthval, int attackVal, GemsAttackPlayer gap, int experientaLaMoarte) {
		health = healthval;
		maxHealth = healthval;
		enemyAttack = attackVal;
		gemsAttackPlayer = gap;
		this.experientaLaMoarte = experientaLaMoarte;
	}

	public void SetInfo(int healthval, int attackVal, NorreNex.ArrowWaypointer.Waypoint waypoint, int experientaLaMoarte) {
		health = healthval;
		maxHealth = healthval;
		enemyAttack = attackVal;
		this.waypoint = waypoint;
		this.experientaLaMoarte = experientaLaMoarte;
	}

	public void SetInfo(int healthval, int attackVal, WaveSpawn wave, int experientaLaMoarte) {
		health = healthval;
		maxHealth = healthval;
		enemyAttack = attackVal;
		this.experientaLaMoarte = experientaLaMoarte;
		this.wave = wave;
	}

	NorreNex.ArrowWaypointer.Waypoint waypoint;

	WaveSpawn wave;

	GemsAttackPlayer gemsAttackPlayer;

	private int experientaLaMoarte;

	private int enemyAttack;

	public int GetAttackValue() {
		return enemyAttack;
	}

	void chooseTarget() {
			// If both targets exist, the nearer one wins, and a tie goes to the crystal. Otherwise
			// the one that exists is used, or null if neither does.
			if (enemyTarget != null && crystalTarget != null) {
				if (Vector3.Distance (transform.position, enemyTarget.transform.position) < Vector3.Distance (transform.position, crystalTarget.transform.position)) {
					target = enemyTarget;
				} else {
					target = crystalTarget;
				}
			} else {
				if (enemyTarget != null) {
					target = enemyTarget;
				} else {
					target = crystalTarget;
				}
			}

	}


	/// <summary>
	/// Re-picks every 5 seconds, but stops as soon as the crystal is gone; Update picks again if the
	/// last target was the crystal.
	/// </summary>
	IEnumerator ChooseTarget() {
			chooseTarget ();
			yield return new WaitForSeconds (5);
			if (crystalTarget != null) {
				StartCoroutine (ChooseTarget ());
			}
	}

	void Start () {
		// If nothing is tagged Player, FindWithTag returns null and .transform throws. The catch
		// swallows that, so the crystal search is skipped as well.
		try{
			enemyTarget = GameObject.FindWithTag ("Player").transform;
			GameObject [] gos = GameObject.FindGameObjectsWithTag ("Crystal");
			float distance = float.MaxValue;

			// Only the crystal nearest at spawn is ever used. It is not searched for again, so
			// once destroyed it reads as null.
			if (gos != null && gos.Length > 0) {
				for (int i = 0; i < gos.Length; i++) {
					float distanceToTarget = Vector3.Distance (gos [i].transform.position, transform.position);

					if (distanceToTarget < distance) {
						distance = distanceToTarget;
						crystalTarget = gos [i].transform;
					}
				}
			}
		}
			
		catch (System.Exception) {
		}

		// StartCoroutine runs ChooseTarget up to its first yield immediately, so target is already
		// chosen by the check below.
		StartCoroutine (ChooseTarget ());

		// Player is read from enemyTarget, the tagged player, whichever target won.
		if (target != null) {
			Player = enemyTarget.GetComponent<PlayerInfomationLevel> ();
		}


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
	}
	UnityEngine.AI.NavMeshAgent agent;

	// Update is called once per frame
	void Update () {
		if (timpStart) {

			// A destroyed crystal target is replaced at once.
			if (target == null) {
				chooseTarget ();
			}
			float distanceToOponent = Vector3.Distance (target.position, myTransform.position);
			// All four of these bools start every frame as false. Each stays on only in frames
			// whose branch sets it again.
			anim.SetBool ("Attack1", false);
			anim.SetBool ("Attack11", false);
			anim.SetBool ("Run", false);
			anim.SetBool ("Damage1", false);

			// Order of priority: stun first, then a pending hit reaction, then the post-hit lock,
			// and only then the normal chase and attack.
			if (secundeAmetit <= 0) {
				if (!amFostLovit) {
					
					if (!lockAfterHit) {

						if (!Player.PlayerIsDier () && !isDiedMonster ()) {
							transform.LookAt (target);
							if (enemyType.Equals ("Spadasin")) {

								// Out of range, the monster chases unless an Attack1 state is
								// still playing, so running does not cut an attack short.
								if (distanceToOponent > distantaOprire) {
									if (!AnimatorIsPlaying ("Attack1")) {
										agent.stoppingDistance = distantaOprire;
										agent.SetDestination (target.position);
										anim.SetBool ("Run", true);
									}
								} else {
									// In range, the monster attacks only once the cooldown has
									// expired. It picks Attack1 or Attack11 with equal chance,
									// since Random.Range(0, 2) gives 0 or 1.
									if (aExpiratTimpul) {
										int randValue = Random.Range (0, 2);
										if (randValue == 0) {
											anim.SetBool ("Attack1", true);
										} else {
											anim.SetBool ("Attack11", true);
										}
										aExpiratTimpul = false;
										//nivel dificulate in functie de timp
										StartCoroutine (NivelDificultateAtac (dificultateTimpValoare));
									}
								}
							} else if (enemyType.Equals ("Arcas")) {
								// Arcas uses a fixed stopping distance of 3 units instead of
								// distantaOprire.
								if (distanceToOponent > 3) {
									if (!AnimatorIsPlaying ("Attack2")) {
										agent.stoppingDistance = 3;
										agent.SetDestination (target.position);
										anim.SetBool ("Run", true);
									}
								} else {
									if (aExpiratTimpul) {
										anim.SetBool ("Attack2", true);
										aExpiratTimpul = false;
										StartCoroutine (NivelDificultateAtac (dificultateTimpValoare));
									}
								}
							}
						} else {
							// This branch is reached when either the player or this monster is
							// dead. The death sequence runs once, guarded by monsterDied.
							if (isDiedMonster () && !monsterDied) {
								monsterDied = true;
								int rand = Random.Range (1, 2);
								anim.SetBool ("Died" + rand, true);
								Player.AdaugaExperienta (experientaLaMoarte);
								if (waypoint != null) {
									waypoint.AMuritUnMonstru ();
								} else if (wave != null) {
									wave.AMuritMonstrul ();
								} else if (gemsAttackPlayer != null){
									gemsAttackPlayer.AMuritMonstrul();
								}

								// Colliders are disabled in either case: the capsule if there is
								// one, otherwise every child box collider.
								if (capsuleCollider != null) {
									capsuleCollider.enabled = false;
								} else {
									BoxCollider[] boxCollider = GetComponentsInChildren<BoxCollider> ();
									if (boxCollider != null) {
										for(int i=0;i<boxCollider.Length;i++)
											boxCollider [i].enabled=false;
									}
								}
								// Loot and removal happen after four seconds, and the ghost effect
								// after three.
								StartCoroutine (DistroyObject());
								StartCoroutine (DistroyObjectInvokeGhost ());

							} else if (Player.PlayerIsDier ()) {
								// With the player dead, the agent stops 30 units away.
								agent.stoppingDistance = 30;
							}
						}
					}

				} else {

					// While a hit is pending, a damage reaction starts only if no damage state or
					// Attack1 is already playing.
					if (!isDiedMonster () && !AnimatorIsPlaying ("DS_onehand_damage_A") &&
					    !AnimatorIsPlaying ("DS_onehand_damage_B") && !AnimatorIsPlaying ("DS_onehand_damage_C") && !AnimatorIsPlaying ("Attack1")) {
						anim.SetBool ("Damage" + Random.Range (1, 2), true);
					} 

					// This repeats the death sequence from the normal branch, so a killing blow is
					// handled even while the hit flag is set. monsterDied keeps the sequence from
					// running twice across both paths.
					if (isDiedMonster () && !monsterDied) {
						monsterDied = true;
						int rand = Random.Range (1, 2);
						anim.SetBool ("Died" + rand, true);
						Player.AdaugaExperienta (experientaLaMoarte);
						if (waypoint != null) {
							waypoint.AMuritUnMonstru ();
						} else if (wave != null) {
							wave.AMuritMonstrul ();
						} else if (gemsAttackPlayer != null){
							gemsAttackPlayer.AMuritMonstrul();
						}

						if (capsuleCollider != null) {
							capsuleCollider.enabled = false;
						} else {
							BoxCollider[] boxCollider = GetComponentsInChildren<BoxCollider> ();
							if (boxCollider != null) {
								for(int i=0;i<boxCollider.Length;i++)
									boxCollider [i].enabled=false;
							}
						}
						StartCoroutine (DistroyObject());
						StartCoroutine (DistroyObjectInvokeGhost ());
					}
				}
			}else{
				
				// When the timer runs out, the stun effect is hidden and normal behaviour resumes
				// on the next frame.
				secundeAmetit -= Time.deltaTime;

				if (secundeAmetit <= 0) {
					magieAmeteala.SetActive (false);

				}
			}

		}
	}

	/// <summary>
	/// The hit reaction ends at once, but lockAfterHit keeps movement locked for another 0.3
	/// seconds.
	/// </summary>
	public void amFostLovitFalse(){
		amFostLovit = false;
		StartCoroutine (WaitAfterGettingHit (0.3f));
	}

	IEnumerator NivelDificultateAtac(float timp){
		// This wait uses real time, so the cooldown does not scale with Time.timeScale.
		yield return new WaitForSecondsRealtime (timp);
		aExpiratTimpul = true;
	} 

	IEnumerator  DistroyObject()
	{
		
		// ranVal runs from 0 to 100 inclusive, and this one roll decides both drops. With a coin
		// rate of 30, a roll of 15 gives three coins, 22 gives two, 28 gives one and 31 gives
		// none.
		int ranVal = Random.Range (0, 101);
		Vector3 pos = transform.position;
		if (ranVal <= GameController.instance.GetRateCoins()-10)
		{
			Instantiate (GameController.instance.coinPrefab, pos, Quaternion.identity);
			// Extra coins are offset by one unit on x, then on z, so they do not overlap.
			pos.x++;
			Instantiate (GameController.instance.coinPrefab, pos, Quaternion.identity);
			pos.z++;
			Instantiate (GameController.instance.coinPrefab, pos, Quaternion.identity);
		}
		else if (ranVal <= GameController.instance.GetRateCoins()-5)
		{
			Instantiate (GameController.instance.coinPrefab, pos, Quaternion.identity);
			pos.x++;
			Instantiate (GameController.instance.coinPrefab, pos, Quaternion.identity);
		}
		else if (ranVal <= GameController.instance.GetRateCoins())
		{
			Instantiate (GameController.instance.coinPrefab, pos, Quaternion.identity);
		}

		// The bottle uses the same roll against its own rate. It drops only while held red potions
		// are under 5 and held plus already dropped are under 6. It lands at the last coin
		// position.
		if (ranVal <= GameController.instance.GetRatBottleOfLife() && GameController.instance.countRedPotions<5 && GameController.instance.licoriInstantiate + GameController.instance.countRedPotions < 6) {
			Instantiate (GameController.instance.bottleOfLifePrefab,pos,Quaternion.identity);
			GameController.instance.licoriInstantiate++;
		}

		yield return new WaitForSeconds (4);
		Destroy (gameObject);
    }

	IEnumerator  DistroyObjectInvokeGhost()
	{
		yield return new WaitForSeconds (3);
		// The position is read after the three-second wait, so the effect appears where the body
		// is at that moment.
		Vector3 pos = transform.position;
		Instantiate (GameController.instance.effectDied,pos,Quaternion.identity);
	}

	bool AnimatorIsPlaying(string stateName){
		return anim.GetCurrentAnimatorStateInfo(0).IsName(stateName);
	}

	bool AnimatiaArulat(){
		AnimatorStateInfo stateInfo = anim.GetCurrentAnimatorStateInfo(0);
		return stateInfo.length*2/3 < stateInfo.normalizedTime;
	}

	/// <summary>
	/// The hit flags and the 10-unit stopping distance apply even to a dead monster. Health changes
	/// only while alive, and death itself is handled in Update, not here.
	/// </summary>
	public void Hit(int damage, bool isCrit) {
		amFostLovit = true;
		lockAfterHit = true;
		agent.stoppingDistance = 10;
		if (!isDiedMonster ()) {

			health = health - damage;
			// Example: with maxHealth 200, health of 120 gives a fill of 0.6.
			healthBar.fillAmount = ((float)health / maxHealth);
			if (!isCrit) {
				InitCBT (damage.ToString ()).GetComponent<Animator> ().SetTrigger ("Hit");
			} else {
				InitCBT (damage.ToString ()).GetComponent<Animator> ().SetTrigger ("Crit");

			}

		}
	}

	GameObject InitCBT(string text) {
		GameObject go = GameObject.Instantiate (CBTprefab);
		RectTransform canvasPos = go.GetComponent<RectTransform> ();
		// Uses EnemyCanvas if it is a direct child, otherwise the one found in Start. The text
		// removes itself after two seconds.
		go.transform.SetParent (transform.Find("EnemyCanvas") ?? EnemyCanvas);
		canvasPos.transform.localPosition = CBTprefab.transform.localPosition;
		canvasPos.transform.localScale = CBTprefab.transform.localScale;
		canvasPos.transform.localRotation = CBTprefab.transform.localRotation;

		go.GetComponent<Text> ().text = text;
		Destroy (go.gameObject, 2);

		return go;
	}

	private Canvas enemyCanvasDisable;

	public bool isDiedMonster()
	{
		if (health <= 0) {
			enemyCanvasDisable.enabled = false;
			return true;
		}
		return false;
	}

	//metode atasate(audio)
	public void PlayHitSword()
	{
		audioSource.Play ();
	}


	IEnumerator WaitAfterGettingHit(float waitTime){
		yield return new WaitForSeconds (waitTime);
		lockAfterHit = false;
	}

	public void Ametire(float secunde){
		// Stun damage is 70% of the level damage plus the selected weapon's damage, truncated; for
		// example, 40 + 60 gives 70. The level row is currentLevel - 1, so levels count from 1
		// here.
		int ametireVal = (int)(((GameController.instance.infoLevels [GameController.instance.currentLevel-1].damage 
			+ GameController.instance.swordsGroup [GameController.instance.selectedWeapon].weaponDamage)*0.7f));
		if (!isDiedMonster()) {

			// The stun effect is created once as a child and reactivated on later stuns. A new
			// stun restarts the timer instead of adding to it.
			if (magieAmeteala == null) {
				magieAmeteala=Instantiate (magieAmetire,transform);
			} else {
				magieAmeteala.SetActive (true);
			}
			secundeAmetit = secunde;

			// The stun damage is shown as a critical hit.
			Hit (ametireVal, true);
		}
	}

	[SerializeField]
	private AudioClip[] audioClip;
	[SerializeField]
	private AudioClip die;

	[SerializeField]
	private AudioClip attack;


	public void SkeletonHitBySwordAudio()
	{
		// Random.Range(0, 2) picks clip 0 or 1, so audioClip needs at least two entries.
		audioSource.PlayOneShot (audioClip [Random.Range (0, 2)]);
	}

	public void DieAudioPlay()
	{
		audioSource.PlayOneShot (die);
	}
	public void AttackAudioPlay()
	{
		audioSource.PlayOneShot (attack);
	}
}
