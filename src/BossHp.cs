/*
 * Keeps a boss health bar and portrait floating above a 3D model in UI space. Start picks the
 * portrait prefab by nameId, places it 40 units up as a child, computes a screen-to-UI scale and
 * fills the bar. Update then projects the model to the screen each frame so the bar follows it.
 * nameId must be set before Start runs, and the HP methods depend on the bar that Start finds.
 */
using UnityEngine;

public class BossHp : MonoBehaviour {

	public GameObject model;

	public Camera camera3D;
	
	#region 计算屏幕坐标系参数
	private float screenW;
	private float screenH;
	
	/// <summary>
	/// Converts screen pixels to UI units and is fixed from the screen height in Start: 384 over
	/// half of a 768-pixel screen gives 1, and over half of 1080 gives about 0.711.
	/// </summary>
	private float rate;
	
	private float orthographicSize = 384;//摄像头正交尺寸
	#endregion

	UIProgressBar bossHp;

	int maxBossHp = 500;

	//血量条偏移量
	float offsetY = 80.0f;

	//头像名字 0 曹操, 1 大乔, 2 貂蝉, 3 关羽, 4 刘备, 5 吕布, 6 孙权, 7 夏侯渊, 8 许褚, 9 张飞, 10 赵云, 11 周瑜, 12 甄姬 13 孙尚香
	int nameId = 3;

	string tipIconPath = "UI/Gaming/BossName/";//提示文字路径

	GameObject UI;

	void Start () {

		UI = GameObject.Find ("UI");

		camera3D = GameObject.Find ("Main Camera").camera;


		//实例化头像
		GameObject bossIco = null;
		// Ids 0 to 13 each load one portrait prefab from tipIconPath. nameId is read only here, so
		// calling SetNameId after Start has no effect on the portrait.
		if (nameId == 0) {
				
			bossIco = (GameObject)Instantiate(Resources.Load(tipIconPath + "Boss_CaoCao"));
		}
		else if (nameId == 1) {
				
			bossIco = (GameObject)Instantiate(Resources.Load(tipIconPath + "Boss_DaQiao"));
		}
		else if (nameId == 2) {
				
			bossIco = (GameObject)Instantiate(Resources.Load(tipIconPath + "Boss_DiaoChan"));
		}
		else if (nameId == 3) {
				
			bossIco = (GameObject)Instantiate(Resources.Load(tipIconPath + "Boss_GuanYu"));
		}
		else if (nameId == 4) {
				
			bossIco = (GameObject)Instantiate(Resources.Load(tipIconPath + "Boss_LiuBei"));
		}
		else if (nameId == 5) {
				
			bossIco = (GameObject)Instantiate(Resources.Load(tipIconPath + "Boss_LvBu"));
		}
		else if (nameId == 6) {
				
			bossIco = (GameObject)Instantiate(Resources.Load(tipIconPath + "Boss_SunQuan"));
		}
		else if (nameId == 7) {
				
			bossIco = (GameObject)Instantiate(Resources.Load(tipIconPath + "Boss_XiaHouYuan"));
		}
		else if (nameId == 8) {
				
			bossIco = (GameObject)Instantiate(Resources.Load(tipIconPath + "Boss_XuZhu"));
		}
		else if (nameId == 9) {
				
			bossIco = (GameObject)Instantiate(Resources.Load(tipIconPath + "Boss_ZhangFei"));
		}
		else if (nameId == 10) {
				
			bossIco = (GameObject)Instantiate(Resources.Load(tipIconPath + "Boss_ZhaoYun"));
		}
		else if (nameId == 11) {
				
			bossIco = (GameObject)Instantiate(Resources.Load(tipIconPath + "Boss_ZhouYu"));
		}
		else if (nameId == 12) {
				
			bossIco = (GameObject)Instantiate(Resources.Load(tipIconPath + "Boss_ZhenJi"));
		}
		else if (nameId == 13) {
				
			bossIco = (GameObject)Instantiate(Resources.Load(tipIconPath + "Boss_SunShangXiang"));
		}

		bossIco.transform.position = transform.position + new Vector3 (0, 40, 0);
		bossIco.transform.parent = transform;


		screenW = Screen.width;
		screenH = Screen.height;
		
		orthographicSize = 384;//摄像头正交尺寸
		
		rate = orthographicSize / (screenH / 2.0f);


		bossHp = transform.FindChild ("BossHp").GetComponent<UIProgressBar>();
		bossHp.Value = 1;
	}
	
	
	void Update () { 
	
		transform.rotation = Quaternion.Euler (0, 0, 0);

		//取得这个对象当前的屏幕坐标系坐标
		Vector3 target = camera3D.WorldToScreenPoint (model.transform.position);

		// A negative depth means the model is behind the camera, and the bar then keeps its last
		// position.
		if (target.z < 0)
		{
			return;
		}
		
		//使用归一化坐标系计算compass玩家图片需要移动的距离
		Vector2 point = target;
		point.x *= rate;
		point.y *= rate;
		
		//移动的赋值:放在UI对象的索引处
		
		point.x += UI.transform.position.x - screenW / 2.0f * rate;
		point.y += UI.transform.position.y - screenH / 2.0f * rate;


		transform.position = new Vector3 (point.x, point.y + offsetY, -90.0f);
	}

	public void SetNameId (int id)
	{
		nameId = id;
	}

	public void SubBossHp (float subHp)
	{
		// Removes damage as a fraction of maxBossHp. With a maximum of 500, 50 damage lowers the
		// bar by 0.1.
		bossHp.Value -= 1.0f * subHp / maxBossHp;
	}

	public void SetBossMaxHp (int hp)
	{
		maxBossHp = hp;
	}

	public void CurBossHp (float curHp)
	{
		bossHp.Value = curHp / maxBossHp;
	}

	public void SetPosY (float y)
	{
		offsetY = y;
	}
}
