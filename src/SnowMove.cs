using UnityEngine;
//此脚本的功能是雪球随着角色进行位置转换
public class SnowMove : MonoBehaviour {
	
	/// <summary>
	/// SnowMove locks this object to the player's position plus a fixed offset every frame.
	/// </summary>
	Transform target;
	Transform myTransform;
	public Vector3 distance;
	
	// Use this for initialization
	void Start () 
	{
		//搜索板层位置
		target = GameObject.Find("Player").transform;
		//获取自身的位置
		myTransform = gameObject.transform;
	}
	
	// Update is called once per frame
	void Update () 
	{
		//加个方位变量雪球就跟着player的一样动起来壁纸保持不变
		myTransform.position = target.position + distance;
	}
}
