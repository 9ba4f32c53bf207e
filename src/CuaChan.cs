/*
 * Models a breakable object with 50 health. Hits arrive through OnTriggerEnter or OnCollisionEnter
 * from objects that MoTaVatThe marks as AttackPlayer and that carry InfoWeapon. addDame subtracts
 * the damage and moves to state 1 (damaged) or state 2 (destroyed). The visuals use a tk2dSprite,
 * or a SkeletonAnimation when Start finds one on the same object. State 2 also removes colliders
 * and may play a one-shot effect clone.
 */
using UnityEngine;
using System.Collections;

public class CuaChan : MonoBehaviour {
	public int health = 50;
	private int curState;
	public tk2dSprite cua;
	public SkeletonAnimation skeletonAnimation;
	public int indexIdNext;
	public int indexIdNextDie;
	/// <summary>
	/// True when a SkeletonAnimation was found, which makes changeState use the animation path
	/// instead of cua.
	/// </summary>
	private bool checkSke;
	public tk2dSpriteAnimator collitionAnimator;

	private float countTime;

	// Use this for initialization
	void Start () {
		skeletonAnimation = GetComponent<SkeletonAnimation>();
		if(skeletonAnimation != null) {
			checkSke = true;
		}

		if(collitionAnimator != null) {
			collitionAnimator.gameObject.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(curState == 2) {
			countTime += Time.deltaTime;
		}
	}

	public void addDame(int dmg) {
		health -= dmg;
		// From 50 health, a hit of 30 leaves 20 and gives state 1, and another 30 gives -10 and
		// state 2. A single hit of 50 or more skips state 1.
		if(health <= 0) {
			changeState(2);
		} else if(health <= 25) {
			changeState(1);
		}
	}

	public void changeState(int newState) {
		// Repeated requests for the current state do nothing, so later hits in state 2 only lower
		// health.
		if(curState == newState)
			return;
		curState = newState;

		if(curState == 1) {
			if(!checkSke) {
				cua.SetSprite(indexIdNext);
			}else {
				skeletonAnimation.state.SetAnimation(0, "stand", true);
			}
		} else if(curState == 2) {
			if(!checkSke) {
				// The sprite path removes the colliders on the sprite's parent, while the skeleton
				// path below removes this object's own colliders.
				foreach (Collider col in cua.transform.parent.GetComponents<Collider>()) {
					Destroy(col);
				}
				
				// An indexIdNextDie of 0 or less hides the sprite instead of switching to a
				// destroyed frame.
				if(indexIdNextDie > 0) {
					cua.SetSprite(indexIdNextDie);
				} else {
					cua.gameObject.SetActive(false);
				}

				if(collitionAnimator != null) {
					StartCoroutine(CallAnim());
				}
			}else {
				foreach (Collider col in this.transform.GetComponents<Collider>()) {
					Destroy(col);
				}
				skeletonAnimation.state.SetAnimation(0, "death", true);
			}
		}
		
		
	}

	IEnumerator CallAnim() {
		if(collitionAnimator != null) {
			// Clones the inactive template from Start at this position, plays its default clip,
			// waits frame by frame until the clip ends, then destroys the clone.
			tk2dSpriteAnimator newAnimator = (tk2dSpriteAnimator)Instantiate(collitionAnimator, new Vector3(transform.position.x, transform.position.y, transform.position.z), transform.rotation);
			newAnimator.transform.parent = transform.parent;
			newAnimator.gameObject.SetActive(true);

			newAnimator.Play(newAnimator.GetClipById(collitionAnimator.DefaultClipId).name);
			while (newAnimator.IsPlaying(newAnimator.GetClipById(collitionAnimator.DefaultClipId).name)){
				yield return null;
			}
			Destroy(newAnimator.gameObject);
		}
	}

	void checkHitFromSke(Collider col) {
		MoTaVatThe moTa = col.gameObject.GetComponent<MoTaVatThe>();
		if(moTa != null && moTa.scrollTypeVatThe == MoTaVatThe.TYPE_VATTHE.AttackPlayer) {
			InfoWeapon infoWp = col.gameObject.GetComponent<InfoWeapon>();
			if(infoWp != null) {
				CompponenRobot componentRobot = col.gameObject.GetComponent<CompponenRobot>();
				// Weapons without CompponenRobot that have an impact point trigger that point's
				// hit effect and are hidden, either the whole parent or the object itself.
				if(componentRobot == null && infoWp.diemEffectVaCham != null) {
					infoWp.diemEffectVaCham.activeDamTrung();
					
					if(infoWp.haveParent) {
						col.transform.parent.gameObject.SetActive(false);
					} else {
						col.gameObject.SetActive(false);
					}
				}
				
				// Damage applies whenever indexDam is positive, whether or not the weapon was
				// hidden above.
				if(infoWp.indexDam > 0) {
					addDame(infoWp.indexDam);
				}
			}
		}
		
	}

	void OnTriggerEnter(Collider col) {
		checkHitFromSke(col);
	}

	void OnCollisionEnter(Collision col) {
		checkHitFromSke(col.collider);
	}
}
