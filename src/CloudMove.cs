using UnityEngine;
//壁纸的转向
public class CloudMove : MonoBehaviour
{
	private float offset;
	public float speed;
	public Material aa;
	
	// Use this for initialization
	void Start () {
		aa = GetComponent<Renderer>().material;
	}
	
	// Update is called once per frame
	void Update () {
		// Wraps the scroll offset back into 0..1 after a full texture turn, so the float stays
		// small.
		if(offset > 1)//如果偏移大于1了，就说明已经转了一圈了
		{
			offset = 0;//那么我就要重新把这个值归0
		}
		offset += speed * Time.deltaTime;//偏移量增加
		//the shader属性 because this textures of mesh's property name  set
		GetComponent<Renderer>().material.SetTextureOffset("_MainTex",new Vector2(offset,0));
	}
}
