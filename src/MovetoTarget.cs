using UnityEngine;

//titter效果的实现
public class MovetoTarget : MonoBehaviour {
	
	/// <summary>
	/// Start overwrites this with the object named "Player", so an Inspector value is ignored.
	/// </summary>
	public Transform target;
	Transform myTransform;
	/// <summary>
	/// Only the z axis is offset, so this layer follows the player in x and y but stays at its own
	/// depth.
	/// </summary>
	public float distance;
	
	// Use this for initialization
	void Start () 
	{
		//获得所有的前景层并且使其他 前景层与player相匹配
		target = GameObject.Find("Player").transform;
		//知道这个前景层的变量物体位置，方便吧后面使之绑定player
		myTransform = gameObject.transform;
	}
	
	// Update is called once per frame
	void Update () 
	{
		//change这个层的位置加上 player的位置和一个变量就可以实现titter
		myTransform.position = target.position + new Vector3(0,0,distance);
	}
}
