/*
 * Gives a robot part a launch impulse when it starts, destroys it two seconds later, and moves it
 * to the AttackPlayer layer once it touches something whose MoTaVatThe type is AttackPlayer or
 * Player.
 */
using UnityEngine;

public class CompponenRobot : MonoBehaviour {
	public enum TYPE_COMPPONENT
	{
		HEAD,
		BODY,
		UNKNOWN
	}
	public TYPE_COMPPONENT type=TYPE_COMPPONENT.UNKNOWN;
	private int forceX;
	private int forceY;
	private float countTime;
	private bool checkDes=false;
	void Start () {
		nemTruoc ();
	}
	void Update() {
		countTime+=Time.deltaTime;
		// checkDes stops Destroy from being requested again while the object lives on until the
		// end of the frame.
		if(countTime>2f && !checkDes)
		{
			Object.Destroy(this.gameObject);
			checkDes=true;
		}
	}
	public void nemTruoc()
	{
		// Repeated entries weight the draw: x gives 50 in 8 of 10 picks, and y gives 200 in 5 of
		// 7.
		int[] x=new int[]{-50,0,50,50,50,50,50,50,50,50};
		int[] y=new int[]{50,150,200,200,200,200,200};
		if(type==TYPE_COMPPONENT.HEAD)
		{
			forceX=500;
			forceY=150;
		}
		else
		{
			forceX=x[Random.Range(0,x.Length)];
			forceY=y[Random.Range(0,y.Length)];
		}
		this.GetComponent<Rigidbody>().AddForce(forceX,forceY,0);
	}
	public void taoLucMoi()
	{
		// Velocity is cleared for every type, but only a HEAD gets a new force, so any other part
		// simply stops.
		this.GetComponent<Rigidbody>().velocity =Vector3.zero;
		int[] x=new int[]{0,-50,-100,-150,-250};
		int[] y=new int[]{100,-100,150,-150,200};
		if(type==TYPE_COMPPONENT.HEAD)
		{
			forceX=x[Random.Range(0,x.Length)];
			forceY=y[Random.Range(0,y.Length)];
		this.GetComponent<Rigidbody>().AddForce(forceX,forceY,0);
		}
	}
	void OnTriggerEnter(Collider col)
	{
		MoTaVatThe mt=col.gameObject.GetComponent<MoTaVatThe>();
		if(mt!=null)
		{
			if(mt.scrollTypeVatThe==MoTaVatThe.TYPE_VATTHE.AttackPlayer || mt.scrollTypeVatThe==MoTaVatThe.TYPE_VATTHE.Player)
			{
				this.gameObject.layer = LayerMask.NameToLayer("AttackPlayer");
			}
		}
	}
	void OnCollisionEnter(Collision  col)
	{
		MoTaVatThe mt=col.gameObject.GetComponent<MoTaVatThe>();
		if(mt!=null)
		{
			if(mt.scrollTypeVatThe==MoTaVatThe.TYPE_VATTHE.AttackPlayer || mt.scrollTypeVatThe==MoTaVatThe.TYPE_VATTHE.Player)
			{
				this.gameObject.layer = LayerMask.NameToLayer("AttackPlayer");
			}
		}
	}
}
