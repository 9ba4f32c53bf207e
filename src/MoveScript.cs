/*
 * Moves an object every frame and destroys it once its x leaves the band from the camera's x to 8
 * units right of it. The off-screen check runs before the move on each frame.
 */
using UnityEngine;

public class MoveScript : MonoBehaviour {
	
	public Vector2 speed = new Vector2(1, 1);
	public Vector2 direction = new Vector2(-1, 0 );
	
	public float timeDestroyObject = 4;
	
	public float countTimeDestroy = 0;
	public bool isMove = true;
	
	public bool moveThuong = true;
	public bool moveKoThuongY = true;
	
	// Use this for initialization
	void Start () {
        countTimeDestroy = 0;
	}
	
	// Update is called once per frame
	void Update () {
		destroyObject();
		if(isMove)
		{
			if(moveThuong)
			{
				if(ControlCreate.stageGame == ControlCreate.STAGE_GAME.RUNNING)
				{
					// Steps are per frame and not scaled by Time.deltaTime. With the defaults,
					// speed (1,1) and direction (-1,0), the object moves 1 unit left each frame.
					// It stands still while the stage is not RUNNING.
					transform.position = new Vector3(transform.position.x + speed.x * direction.x, transform.position.y + speed.y * direction.y, transform.position.z);
				}
				
			}
			else if(moveKoThuongY)
			{
				// Moves along the object's own down axis by speed.y, ignoring direction and the
				// game stage.
				transform.position += transform.up * -speed.y;
			}
			else
			{
				transform.position += transform.right * speed.x;
			}
		}
		
	}
	private void destroyObject()
	{
		// Example: with the camera at x 10, an object below 10 or above 18 is destroyed.
		if(transform.position.x < ControlCreate.Instance.cameraMain.transform.position.x || transform.position.x > ControlCreate.Instance.cameraMain.transform.position.x + 8)
		{
            Destroy (gameObject);
        }
	}
}
