using UnityEngine;

//keep alive mean a deadly thing by contacting
public class DeadToPlayer : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	/// <summary>
	/// Anything tagged Player entering this trigger is killed at once through BeDead.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		//if the "gameobject" contact player end player call the method of dead
		if(other.gameObject.tag == "Player")
			other.GetComponent<ControlAndMove>().SendMessage("BeDead");
	}
}
