/*
 * When a collider tagged Player leaves this trigger, the parent is moved 512 units along +x, for
 * example from x=0 to x=512.
 */
using UnityEngine;

public class PlaneProperty : MonoBehaviour {
	
	public void OnTriggerExit(Collider col)
	{
		if(col.gameObject.tag == "Player")
		{
			transform.parent.transform.position = new Vector3(transform.parent.transform.position.x + 512f,transform.parent.transform.position.y,transform.parent.transform.position.z);
		}
	}
}
