/*
 * Moves a bullet forward every physics step and wraps it around the same 30 by 24 play area the
 * planes use. It casts a ray over the distance just travelled against the opponent's layer. On a
 * hit it climbs the collider's parents to reach a PlaneScript, calls TakeHit and destroys itself.
 */
using UnityEngine;

public class BulletScript : MonoBehaviour {

	float speed = 0.4f;
	int life=50;
	
	public int playerLayer=8;
	
	// Use this for initialization
	void Start () {
	
	}
	
	void FixedUpdate () {
	
		Vector3 prevPos = transform.position;
		transform.position+= transform.forward * speed;
		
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
		// The start point is rebuilt after wrapping so the ray covers one step behind the new
		// position instead of crossing the whole field.
		prevPos= transform.position - transform.forward * speed;
		
		// Only the opponent's layer is tested: a playerLayer of 8 tests layer 9, and any other
		// value tests layer 8.
		int playerMask= 1 << 8;
		if(playerLayer==8){
			playerMask= 1 << 9;
	    }
		Ray ray = new Ray(prevPos, transform.position - prevPos);
		RaycastHit hit;
		float distance = Vector3.Distance(prevPos, transform.position);
		if(Physics.Raycast(ray, out hit, distance,  playerMask)){
			PlaneScript hitPlane= new PlaneScript();
			
			bool foundPlane=false;
			Transform t=hit.collider.transform;
			while(!foundPlane){
				if(t.GetComponent<PlaneScript>()!=null){		
					foundPlane=true;
					hitPlane = t.GetComponent<PlaneScript>();
				}
				else if(t.parent!=null){	
					t=t.parent;
				}
				else{
					foundPlane=true;
				}
			}
			hitPlane.TakeHit();// report to other plane
			
			//despawn
			Destroy(gameObject);
		}
		
		life--;
		// With life starting at 50, the bullet is destroyed on its 51st step, after about 20.4
		// units of travel at 0.4 per step.
		if(life<0){
			Destroy(gameObject); //despawn
		}
	}
}
