/*
 * Runs one enemy that walks along x toward a barrier, damages it while touching it, and dies by
 * falling or bursting apart. Update acts on the current State. In run the dog moves until it
 * enters the barrier's span, in attack it drains barrier hp each frame, and in fall its body parts
 * fade out over the last fifth of dieLength. OnChangeState plays each state's animation and
 * schedules removal. OnShot and OnHeadShot subtract hp, pick the death state, count kills in the
 * shared ManagerGameplay and add gold drops to its goldList. Dogs carrying a bomb explode on
 * reaching the barrier, or sometimes when shot.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZombieDog : MonoBehaviour {

	public enum PartName {
		torso,
		legFrontL, legFrontR, legRearL, legRearR,
		head
	}

	public enum State {
		run,
		attack,
		fall,
		disintegrate
	}


	public List<Transform> bodyParts;

	public State state;

	public PartName Parts;

	public float speed;
	public float height;
	public float hp;
	public float damage;
	public float hpShield;

	public float t0Die;
	public float dieLength;
	public bool isDying;

	public bool isCarryingBomb;

	public bool isBoss;

	public ManagerGameplay mGameplay;

	public AudioSource audioBloodSplatterHead;

	void Awake() {
		state = State.run;

		animation["dog_run"].layer = 1;
		foreach (AnimationState ani_state in animation) {
			ani_state.speed = 1.5f;
		}

		damage = 1.0f;

		isDying = false;
		isCarryingBomb = false;

		isBoss = false;

		// Dying dogs are destroyed dieLength seconds after the fall begins; the fade in Update
		// uses the last 20% of that time.
		dieLength = 3f;
		
		GameObject g = GameObject.Find("ManagerGameplay");
		mGameplay = g.GetComponent<ManagerGameplay>();
	}


	void Start () {
		if (isCarryingBomb) {
		}
	}
	
	void Update () {
		switch (state) {
			case State.attack:
				// Once the barrier is destroyed the dog returns to running and walks on past it.
				if (mGameplay.barrier.hp <= 0f) {
					OnChangeState(State.run);
				}
				else {
					mGameplay.barrier.TakeDamage(damage * Time.deltaTime);
				}
			break;

			case State.run:
				// The dog keeps moving while its x is outside [barrier.x - width, barrier.x] or
				// the barrier's hp is at most 0.1. With the barrier at 0 and a width of 2, a dog
				// at -3 keeps walking and one at -1.5 stops.
				if (transform.position.x <= mGameplay.barrier.transform.position.x - mGameplay.barrier.width
				    || transform.position.x >= mGameplay.barrier.transform.position.x || mGameplay.barrier.hp <= 0.1f) {
					transform.Translate(new Vector3(speed * Time.deltaTime, 0f, 0f));
				}
				else {
					if (!isCarryingBomb) {
						OnChangeState(State.attack);
					}
					else {
						OnExplode();
						// Object.Destroy is deferred to the end of the frame, so this hit of 20 to
						// 30 still lands after OnExplode removes the dog.
						mGameplay.barrier.TakeDamage(Random.Range(20f, 30f));
					}
				}

				break;
			
			case State.fall:
				if (Time.time - t0Die > dieLength * 0.8f) {
					foreach (Transform i_transform in bodyParts) {
						if (i_transform != null) {
							BodyPart i_bodyPart = i_transform.GetComponent<BodyPart>();
							// t runs from sin(pi/2)=1 down to sin(pi)=0. With dieLength 3, alpha
							// is 1 at 2.4 s, about 0.71 at 2.7 s and 0 at 3 s, when the invoked
							// Destroy runs.
							float t = Mathf.Sin((Time.time - t0Die - dieLength * 0.8f) / (dieLength * 0.2f) * Mathf.PI / 2f + Mathf.PI / 2f);
							i_bodyPart.sr.color = new Color(i_bodyPart.sr.color.r, i_bodyPart.sr.color.g, i_bodyPart.sr.color.b, t);
						}
					}
				}

				break;

		}


	}


	public void OnChangeState(State newState) {
		state = newState;

		switch (newState) {
			case State.attack:
				animation.Play("dog_attack");
				break;
			
			case State.fall:
				state = State.fall;
				animation.Play("dog_fallback");

				// Invoke by name calls the parameterless Destroy method at the end of this class.
				Invoke("Destroy", dieLength);
				t0Die = Time.time;
				isDying = true;
				break;
			
			case State.disintegrate:
				state = State.disintegrate;
				OnDisintegrate();
				// OnDisintegrate unparents the body parts first, so destroying this object leaves
				// them flying.
				Destroy();
				break;

			case State.run:
				state = State.run;
				animation.Play("dog_run");
				break;
		}

	}


	public void OnShot(float damage, float isDisintegrating) {
		// A falling dog ignores any further hits.
		if (state != State.fall) {
			animation.Play("dog_shot");

			hp -= damage;
			if (hp <= 0f) {
				// isDisintegrating acts as a flag: exactly 1 chooses disintegration, and any other
				// value a fall.
				if (isDisintegrating == 1f) {
					OnChangeState(State.disintegrate);
				}
				else {
					OnChangeState(State.fall);
				}

				mGameplay.mGeneral.kill++;

				// The integer Random.Range excludes its maximum. A disintegration always drops 4
				// to 8 gold; other kills drop 1 to 3 gold 70% of the time.
				if (Random.Range(0f, 1f) < 0.7f || isDisintegrating == 1) {
					Transform i_instance = Instantiate(mGameplay.goldDropPref) as Transform;
					if (isDisintegrating == 1) {
						i_instance.GetComponent<GoldDrop>().amount = Random.Range(4, 9);
					}
					else {
						i_instance.GetComponent<GoldDrop>().amount = Random.Range(1, 4);
					}
					// Each unit of gold enlarges the drop by 10%, so an amount of 5 makes it 1.5
					// times originalSize.
					i_instance.GetComponent<GoldDrop>().originalSize += i_instance.GetComponent<GoldDrop>().amount * 0.1f * i_instance.GetComponent<GoldDrop>().originalSize;
					i_instance.position = new Vector3(transform.position.x, transform.position.y - 0.6f, -0.5f);
					i_instance.GetComponent<GoldDrop>().OnAppear(0.5f, 1f, 0.5f);
			
					mGameplay.goldList.Add(i_instance);
				}

				if (isBoss) {
					// A boss adds five extra drops of 1 to 6 gold, scattered up to 0.9 sideways
					// and 0.6 vertically.
					for (int i = 0; i < 5; i++) {
						Transform i_instance = Instantiate(mGameplay.goldDropPref) as Transform;
						i_instance.GetComponent<GoldDrop>().amount = Random.Range(1, 7);
						i_instance.GetComponent<GoldDrop>().originalSize += i_instance.GetComponent<GoldDrop>().amount * 0.1f * i_instance.GetComponent<GoldDrop>().originalSize;
						i_instance.position = new Vector3(transform.position.x + Random.Range(-0.9f, 0.9f), transform.position.y - 0.6f + Random.Range(-0.6f, 0.6f), -0.5f);
						i_instance.GetComponent<GoldDrop>().OnAppear(0.5f, 1f, 0.5f);
			
						mGameplay.goldList.Add(i_instance);
					}
				}

			}

			// A bomb carrier that survives a hit has a 10% chance of exploding.
			if (hp > 0f && isCarryingBomb && Random.Range(0f, 1f) < 0.1f) {
				OnExplode();
			}
		}

	}

	public void OnHeadShot(float damage) {
		if (state != State.fall) {
			// A head hit counts double: 10 damage on a dog with 15 hp leaves it at -5, which kills
			// it.
			hp -= 2 * damage;
			
			if (hp <= 0f) {
				OnHeadBlownOff();

				mGameplay.mGeneral.kill++;
				mGameplay.mGeneral.headshot++;

				// A headshot kill always drops 3 to 6 gold.
				Transform i_instance = Instantiate(mGameplay.goldDropPref) as Transform;
				i_instance.position = new Vector3(transform.position.x, transform.position.y - 0.6f, -0.5f);
				i_instance.GetComponent<GoldDrop>().amount = Random.Range(3, 7);
				i_instance.GetComponent<GoldDrop>().originalSize += i_instance.GetComponent<GoldDrop>().amount * 0.1f * i_instance.GetComponent<GoldDrop>().originalSize;
				i_instance.GetComponent<GoldDrop>().OnAppear(0.5f, 1f, 0.3f);

				mGameplay.goldList.Add(i_instance);

				if (isBoss) {
					for (int i = 0; i < 5; i++) {
						Transform j_instance = Instantiate(mGameplay.goldDropPref) as Transform;
						j_instance.GetComponent<GoldDrop>().amount = Random.Range(1, 7);
						j_instance.GetComponent<GoldDrop>().originalSize += j_instance.GetComponent<GoldDrop>().amount * 0.1f * j_instance.GetComponent<GoldDrop>().originalSize;
						j_instance.position = new Vector3(transform.position.x + Random.Range(-0.9f, 0.9f), 
							transform.position.y - 0.6f + Random.Range(-0.6f, 0.6f), -0.5f);
						j_instance.GetComponent<GoldDrop>().OnAppear(0.5f, 1f, 0.5f);
						
						mGameplay.goldList.Add(j_instance);
					}
				}
			}
			else {
				animation.Play("zombie_shot");
			}
		}

	}
	
	public void OnHeadBlownOff() {
		audioBloodSplatterHead.Play();

		// The list order must match PartName.
		bodyParts[(int)PartName.head].parent = null;
		// The head is detached before it is thrown, so it keeps flying while OnFall drops and
		// later removes the body.
		bodyParts[(int)PartName.head].GetComponent<BodyPart>().OnFly(Random.Range(3f, 5f), Random.Range(120f, 160f), 
		                                 Random.Range(280f, 580f), 
		                                 transform.position.y - height * 0.5f, true);
		OnFall();
	}


	public void OnFall() {
		OnChangeState(State.fall);
	}


	public void OnExplode() {
		Transform i_instance = Instantiate(mGameplay.explosionPref) as Transform;
		i_instance.transform.position = transform.position;

		OnChangeState(State.disintegrate);
	}


	public void OnDisintegrate() {
		mGameplay.audioBloodSplatter.Play();

		foreach (Transform i_transform in bodyParts) {
			i_transform.parent = null;

			// The horizontal factor is the sign of angle minus 90. At 120 degrees it is positive,
			// and at 60 degrees negative.
			float angle = Random.Range(20f, 160f);
			// While fewer than 7 bodies are counted as flying across the game, parts are thrown
			// with true and counted through AddNumFlyingBody; all others are thrown with false.
			if (mGameplay.numFlyingBody < 7) {
				i_transform.GetComponent<BodyPart>().OnFly(Random.Range(2f, 5f), angle,
				                                           Random.Range(100f, 560f) * Mathf.Abs(angle - 90f) / (angle - 90f),
				                                           transform.position.y - height * 0.5f, true);
				mGameplay.AddNumFlyingBody();
			}
			else {
				i_transform.GetComponent<BodyPart>().OnFly(Random.Range(2f, 5f), angle,
				                                           Random.Range(100f, 560f) * Mathf.Abs(angle - 90f) / (angle - 90f),
				                                           transform.position.y - height * 0.5f, false);
			}

		}

		// The torso is launched again with a gentler, near-vertical throw, overriding
		// its flight from the loop.
		bodyParts[(int)PartName.torso].GetComponent<BodyPart>().OnFly(Random.Range(2f, 3f), Random.Range(60f, 120f), 
		                                     Random.Range(-80f, 80f), 
		                                     transform.position.y - height * 0.5f, true);

	}

	
	public void GenerateSmoke() {
		// Smoke stops once the dog starts falling, although the repeating invoke keeps calling
		// this method.
		if (!isDying) {
			Transform i_instance = Instantiate(mGameplay.smokePref) as Transform;
			i_instance.position = new Vector3(bodyParts[(int)PartName.torso].position.x - 0.4f, bodyParts[(int)PartName.torso].position.y + 0.3f, transform.position.z - 0.1f);
		}
	}


	public void InvokeGenerateSmoke() {
		// Emits smoke near the torso every 0.2 s, starting 0.2 s after this call, until the dog is
		// destroyed.
		InvokeRepeating("GenerateSmoke", 0.2f, 0.2f);
	}


	public void Destroy() {
		Destroy(gameObject);
	}
}
