using UnityEngine;
//角色的头发和下面的illustration
public class SonRotation : MonoBehaviour {
	float tempTime;//计时器
	/// <summary>
	/// 1 means the first-half turn was done and is waiting to turn back; 0 means it has turned
	/// back.
	/// </summary>
	int turnState;//状态标志
	// Use this for initialization
	void Start () {
		turnState = 0;//标志初始为0
	}
	
	// Update is called once per frame
	void Update () 
	{
		tempTime += Time.deltaTime;//计时器为计数
		// Runs a one-second cycle: the object turns one way in the first half and back in the
		// second half.
		if (tempTime > 1) 
		{
			tempTime = 0;//change status right
		}
		//按计时器的前后半秒来回摆动
		if (tempTime > 0.5f && turnState == 1)//一个是计时器的位置判断，另一个是标志的数值判断
		{
			transform.Rotate(new Vector3(0,0.021613888f,0));
			turnState = 0;//Change the value to 0
		} 
		else if (tempTime < 0.5f && turnState == 0) 
		{
			turnState = 1;//Change the value by 1
			transform.Rotate(new Vector3(0,-0.021613888f,0));//转回去
		}
	}
}
