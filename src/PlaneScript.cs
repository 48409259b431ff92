/*
 * Flies one player's plane. Start tints the plane and its children, puts them on the player's
 * layer and stores the start pose. Each fixed step reads that player's keys to pitch, boost and
 * fire bullets that carry the player's layer, then moves and wraps the plane. Bullets call
 * TakeHit, which costs health outside invincibility. At zero health it respawns the plane with 100
 * invincible steps and raises the score shown for the opponent.
 */
using UnityEngine;


public class PlaneScript : MonoBehaviour {
	public RotScript propeller;
	
	public GameObject bulletPrefab;
	int fireTime=0;
	
	float moveSpeed=0.2f;
	
	public Color col= Color.white;
	
	public int layer=8;
	
	int health=20;
	public GameObject healthbar;
	
	Vector3 startPos;
	Quaternion startRot;
	
	int invincibleTime=100;
	int invincibleFlash=5;
	
	public TextMesh opponentsScoreMesh;
	int opponentsScore;
	
	public AudioClip shoot;
	public AudioClip hit;
	public AudioClip explode;
	
	// Use this for initialization
	void Start () {
		
		//look like me
		foreach(Transform t in transform){
			t.renderer.material.SetColor("_Color",col);	
			t.gameObject.layer=layer;
		}
		renderer.material.SetColor("_Color",col);
		gameObject.layer=layer;
		
		//remember where I start
		startPos=transform.position;
		startRot= transform.rotation;

		
		healthbar.renderer.material.SetColor("_Color",col);
	}
	
	/// <summary>
	/// Hits landing during the post-respawn invincible window are ignored entirely.
	/// </summary>
	public void TakeHit(){
		if(invincibleTime <=0){
			health--;
			if(health<=0){
				audio.PlayOneShot(explode);
				health=20;
				transform.position=startPos;
				transform.rotation=startRot;
				invincibleTime=100;
				opponentsScore++;
			}
			else{
				
				audio.PlayOneShot(hit);
			}
		}
	}
	
	void FixedUpdate () {
		opponentsScoreMesh.text= opponentsScore.ToString();
		// While invincibleTime is positive, renderers toggle every 5 steps, making the plane blink
		// until it runs out.
		invincibleTime-=1;
		if(invincibleTime>0){
			invincibleFlash-=1;
			if(invincibleFlash<=0){
				invincibleFlash=5;
				foreach(Transform t in transform){
					t.renderer.enabled= !t.renderer.enabled;	
				}
				renderer.enabled= !renderer.enabled;
			}
			
		}
		else{
			foreach(Transform t in transform){
				t.renderer.enabled= true;	
			}	
			renderer.enabled= true;
		}
		
		
		// The bar width follows health: 20 gives 10, and each hit shrinks it by 0.5.
		healthbar.transform.localScale=new Vector3(health*0.5f,0.4f,0.4f);
			
		// Speed is reset each step, so boosting gives 0.15 times 1.5, or 0.225, and never
		// compounds.
		moveSpeed= 0.15f;
		//flight and speed
		if(layer==8){//p1
			transform.Rotate(Input.GetAxis("Vertical")*-3,0,0);
			if(Input.GetKey("right")){
				moveSpeed*=1.5f;
			}
			if(Input.GetKey("left")){
				// Releasing the key resets fireTime to -4, so the first held step reaches -5 and
				// fires at once. After firing it restarts at 0 and fires again every 5th held
				// step.
				fireTime-=1;
			}
			if(!Input.GetKey("left")){
				fireTime=-4;
			}
		}
		else{//p2
			transform.Rotate(Input.GetAxis("Vertical2")*-3,0,0);
			if(Input.GetKey("d")){
				moveSpeed*=1.5f;
			}
			if(Input.GetKey("a")){
				fireTime-=1;
			}
			if(!Input.GetKey("a")){
				fireTime=-4;
			}
		}
		
		if(fireTime < -4){
			fireTime=0;
			GameObject newBullet = (GameObject)Instantiate(bulletPrefab);
			newBullet.transform.position=transform.position;
			newBullet.transform.rotation=transform.rotation;
			newBullet.renderer.material.SetColor("_Color",col);
			newBullet.layer=layer;
			newBullet.GetComponent<BulletScript>().playerLayer=layer;
			audio.PlayOneShot(shoot);
		}
		
		// The propeller turns 7.5 degrees per step at base speed and 11.25 when boosting.
		propeller.rotVec.z= moveSpeed*50;
			
		transform.position+= transform.forward * moveSpeed;
		
		//wrap around
		if(transform.position.x >15){
			transform.position-= Vector3.right*30;
		}
		if(transform.position.x <-15){
			transform.position+= Vector3.right*30;
		}		
		if(transform.position.y >12){
			transform.position-= Vector3.up*24;
		}
		if(transform.position.y < -12){
			transform.position+= Vector3.up*24;
		}
	}
}
