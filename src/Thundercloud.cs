using UnityEngine;
//当LightningObj与云接触的时候就产生闪电，上下之间LightningObj是一个子节点
public class Thundercloud : MonoBehaviour {
	
	/// <summary>
	/// Flashes the cloud for 1.2 seconds after the player enters its trigger: the lightning child
	/// blinks while the flash texture is shown.
	/// </summary>
	public Transform LightningObj;

	/// <summary>
	/// Needs at least two entries: 0 is the plain cloud and 1 is the flash.
	/// </summary>
	public Texture[] thundercloudTexture;
	
	bool isLightning;
	float LightTime;
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	//material change time and active sitatution variable
	void Update () 
	{
		if (isLightning)
		{
			LightningObj.gameObject.SetActive(true);//改变物体的状态值
			LightTime += Time.deltaTime;//change这个beAble增长
			// Within each 0.5-second period the bolt shows for 0.3 and hides for 0.2, so 1.2
			// seconds gives three flashes.
			if (LightTime % 0.5f < 0.3f)
			{
				//renderer的组件的使能。
				LightningObj.renderer.enabled = true;
			}
			else
			{
				LightningObj.renderer.enabled = false;
			}
			if (LightTime > 1.2f)
			{
				isLightning = false;
			}
			//贴上带有闪光的云层
			transform.renderer.material.SetTexture("_MainTex",thundercloudTexture[1]);
		}
		else
		{
			//change this material for the thunder
			LightningObj.gameObject.SetActive(false);
			transform.renderer.material.SetTexture("_MainTex",thundercloudTexture[0]);//MAIN_TEX没有闪电的图片
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		//判断碰到的是否是player
		if(other.gameObject.tag == "Player")
		{
			// Each entry starts a new 1.2-second flash.
			LightTime = 0;
			isLightning = true;//if it be ture  so do next
		}
	}
}
