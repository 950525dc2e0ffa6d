/*
 * Runs the rolling player. While it is alive, each frame moves it right and down, grows or shrinks
 * it by status, switches status from mouse buttons and tests for death. Once dead, it plays the
 * death emitter for about two seconds and then draws a retry overlay. Collisions can shrink it,
 * kill it, load another level or start a short countdown to death. isDead gates all per-frame
 * logic, and BeDead (also reached by SendMessage from DeadToPlayer) is the only place that sets it
 * true.
 */
using UnityEngine;

	public class ControlAndMove : MonoBehaviour 
	{
		public GUISkin guiSkin;
		public Texture againTexture;
		public Texture Black;
		public int nowLevel;
		public enum STATUS
		{
			Cold = 0,
			Hot
		}
		public STATUS status;
		public float speed ;
		public float gravity ;
		public float IncreasesSize;
		public AudioSource treesound;
		public GameObject particleObj;
		
		bool isDead;
		bool toDeadTexture;
		bool isParticleOver;
		private ParticleEmitter deathEmitter;
		float particleTime;

		Transform myTransform;
		CharacterController controller;
		
		int increaseSizeCount;
		float increaseSizeCountTime;

		
		/// <summary>
		/// Set by touching a Mezzanine-tagged object; from then on the player stops moving and
		/// growing, and it dies once mezzanineTempTime passes 0.7 s.
		/// </summary>
		bool isMezzanine;
		float mezzanineTempTime;
		Vector3 scale;
		
		void Start ()
		{
			//Change窗口的大小
			scale = new Vector3 (Screen.width / 1280f,Screen.height / 720.0f,1);
			//标志台输出
			print (Application.loadedLevel);
			//Change粒子系统
			deathEmitter = particleObj.GetComponent<ParticleEmitter>();
			
			//范围控制的
			isDead = false;

			//人状态所在的位置
			status = STATUS.Cold;
			//Change板层的位置
			myTransform = GetComponent<Transform>();
			//Change控制器的pos
			controller = GetComponent<CharacterController>();
		}
		
		void Update ()
		{
			if (!isDead)
			{
				
				//不进入时工作
				if(!isMezzanine)
				{
					ChangePlayerSize();
					// The vector gives a constant rightward roll with a downward pull; Move
					// resolves collisions, which is what raises OnControllerColliderHit.
					controller.Move(new Vector3(1f, - gravity,0) * speed * Time.deltaTime);

				}
				else//一帧的时间
				{
					//mezzanineTempTime增长
					mezzanineTempTime += Time.deltaTime;
					if (mezzanineTempTime > 0.7f)
					{
						//调用成员
						BeDead();
					}
				}
				//季节转换的方法
				SeasonChange();
				//判断是否死亡
				CheckDead();
			}
			else
			{
				//设置粒子效果
				ShowParticle();
			}
		}
		
		void SeasonChange()
		{
			//Change动作出发的时间点
			if (Input.GetMouseButtonDown(0))
			{
				status = STATUS.Cold;
			}
			// Checked after the left button, so if both buttons go down in the same frame, Hot
			// wins.
			if (Input.GetMouseButtonDown(1))
			{
				status = STATUS.Hot;
			}
		}
		
		//player的变化
		void ChangePlayerSize()
		{
			increaseSizeCountTime += Time.deltaTime;
			// Scaling steps at most once per 0.016 s tick and compounds, so with IncreasesSize
			// 0.01 in Cold the scale goes 1 → 1.01 → 1.0201.
			if (increaseSizeCountTime > 0.016f)
			{
				switch(status)
				{
				case STATUS.Cold:
					myTransform.localScale *= (1 + IncreasesSize);
					break;
				case STATUS.Hot:
					myTransform.localScale *= (1 - IncreasesSize);
					break;
				}
				//计时归零
				increaseSizeCountTime = 0;
			}
		}
		//判断是否死亡的方法
		private void CheckDead()
		{
			// With IncreasesSize 0.01 in Hot, shrinking from 1.0 crosses 0.3 after about 120 ticks
			// (0.99^120 ≈ 0.299).
			if(myTransform.localScale.x < 0.3 && !isDead)
			{
				BeDead();
			}
		}
		
		/// <summary>
		/// After death, particleTime accumulates while the emitter runs; once it passes 2 s, the
		/// emitter is disabled and toDeadTexture switches on the retry overlay in OnGUI.
		/// </summary>
		private void ShowParticle()
		{
			
			//粒子系统change成Bom
			if (particleTime > 2f)
			{
				isParticleOver = true;
				toDeadTexture = true;
			}
			else
			{
				isParticleOver = false;
			}
			if (!isParticleOver)
			{
				//控制了粒子系统的离开
				deathEmitter.enabled = true;
				particleTime += Time.deltaTime;
			}
			else
			{
				deathEmitter.enabled = false;
			}
		}
		
		private void BeDead()
		{
			isDead = true;
			//设置雪球的渲染是否显示
			myTransform.FindChild("Snowball").renderer.enabled = false;
		}

		//碰撞时自动调用的方法
		private void OnControllerColliderHit(ControllerColliderHit hit) 
		{
			//判断碰撞的物体上是否是贴有障碍物标签的一类Obstacle
			if (hit.gameObject.tag == "Obstacle") 
			{
				//雪球大于0.8时缩小，否则死亡
				if(myTransform.localScale.x > 0.8f)
				{
					//缩小比列
					myTransform.localScale -= new Vector3(0.5f,0.5f,0.5f);
				}
				else
				{
					// At scale 0.8 or below an obstacle is fatal; above it the ball loses 0.5 per
					// axis, so 1.0 drops to 0.5 and the next obstacle kills it.
					BeDead();
				}
				//播放树的音效
				treesound.Play();
				//要使销毁的物体
				Destroy(hit.gameObject);
			}
			if (hit.gameObject.tag == "ObstacleIce") 
			{
				//且为一触即亡
				BeDead();
			}
			
			if (hit.gameObject.tag == "NextLevel") 
			{
				
				//加载关卡
				Application.LoadLevel (nowLevel+2);
			}
			//与之产生碰撞则有物体贴有Mezzanine就判断为是真
			if (hit.gameObject.tag == "Mezzanine") 
			{
				isMezzanine = true;
			}
		}
		
		//change的GUI窗口
		void OnGUI()
		{
			if (toDeadTexture)
			{
				//动态任意比例但是处和原始的那个比列（参考系）
				GUI.skin = guiSkin;
				// Drawing happens in a 1280x720 layout stretched to the real screen by the factors
				// from Start, e.g. 1.5 on both axes at 1920x1080.
				GUI.matrix = Matrix4x4.Scale(scale);
				//半透明的黑色遮罩
				GUI.color = new Color (1, 1, 1, 0.5f);
				GUI.DrawTexture(new Rect(0,0,1280,720),Black);
				GUI.color = new Color (1, 1, 1, 1);
				GUI.DrawTexture(new Rect(400,150,480,480),againTexture);
				GUI.DrawTexture(new Rect(400,150,480,480),againTexture);
				// A textless button over the retry image makes clicking the image load level
				// nowLevel + 1.
				if (GUI.Button(new Rect(400,150,480,480),string.Empty))
				{
					//加载曾卡
					Application.LoadLevel(nowLevel + 1);
				}
			}
		}
	}
