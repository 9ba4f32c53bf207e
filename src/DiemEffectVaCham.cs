/*
 * Spawns hit effects at this object's position. CallAnim clones the collitionAnimator template and
 * plays an enemy-hit sound. activeDamTrung plays a player sound for anyone but P2 and spawns one
 * of two damage prefabs.
 */
using UnityEngine;

public class DiemEffectVaCham : MonoBehaviour {

	public tk2dSpriteAnimator collitionAnimator;
	public Transform midGame;

	public GameObject effectDam1;
	public GameObject effectDam2;
	// Use this for initialization
	void Start () {
		// The template itself stays hidden, and only its clones are shown.
		if(collitionAnimator != null)
		{
			collitionAnimator.gameObject.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	
	void CallAnim()
	{
		if(collitionAnimator != null)
		{
			// The clone sits 0.1 lower in z than this object, keeps its rotation and is parented
			// under midGame.
			tk2dSpriteAnimator objDamedEffect = Instantiate(collitionAnimator, new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z - 0.1f), this.transform.rotation) as tk2dSpriteAnimator;
			objDamedEffect.transform.parent = midGame;
			objDamedEffect.gameObject.SetActive(true);
			// Plays whichever clip has id 0 in the clone's library.
			objDamedEffect.Play(objDamedEffect.GetClipById(0).name);
			
			
			SoundManager.Instance.enemyHit();
		}
	}

	public void activeDamTrung()
	{
		if(ControlCreate.idPlayer != ControlCreate.ID_PLAYER.P2)
		{
			SoundManager.Instance.playerDamTrung();
		}
		
		// With int arguments the upper bound is exclusive, so this yields 1 or 2, giving each
		// prefab an even chance.
		if(Random.Range(1, 3) == 1)
		{
			Instantiate(effectDam1, new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z - 0.1f), this.transform.rotation);
		}
		else
		{
			Instantiate(effectDam2, new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z - 0.1f), this.transform.rotation);
		}
	}
}
