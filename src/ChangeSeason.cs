/*
 * Each frame reads the player's status from ControlAndMove and mirrors it onto the scene: in Cold
 * the attached particle system emits, the background takes one tint and Son is hidden, while any
 * other status stops emission, applies the other tint and shows Son.
 */
using UnityEngine;

public class ChangeSeason : MonoBehaviour
{
	public ControlAndMove playerScript;
	public Renderer backGround;
	GameObject son;
	// Use this for initialization
	void Start ()
	{
		//change的是之前场景层的材质属性
		backGround = GameObject.Find("BackGround").GetComponent<Renderer>();
		playerScript = GameObject.Find("Player").GetComponent<ControlAndMove>();
		son = GameObject.Find("Son");
	}
	
	// Update is called once per frame
	void Update ()
	{
		//粒子系统
		if (playerScript.status == ControlAndMove.STATUS.Cold)//通过change的enum显示的类型STATUS进行判断，行走的状态
		{
			particleSystem.enableEmission = true;
			backGround.material.color = new Color(0.30980392156862746f,0.15294117647058825f,0.3529411764705882f);
			son.SetActive(false);
		}
		else
		{
			//change的粒子系统组件的使能（启动与现实）
			particleSystem.enableEmission = false;
			backGround.material.color = new Color(1,0.40392156862745099f,0.14901960784313725f);
			son.SetActive(true);
		}
	}
}
