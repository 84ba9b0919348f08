/*
 * Plays the end-of-stage result screen as a chain of phases run from Update. When isCount is true,
 * it waits for the End_Begin animation on UIItems to finish. It then has initData create four
 * digit groups one after another (kills, coins, time, total); each group fades in by 5 alpha per
 * frame while sliding right, and the next group starts only when the previous one reaches 255.
 * After that the dialog frame clip plays, and when it finishes the assessment object is created
 * and animated. When isCount is false and isWin is true, the count panel is hidden and the win
 * panel fades in instead.
 */
using UnityEngine;

public class EndAniLogic : MonoBehaviour {
	//结算界面初始化
	public EndInitializeData initData;
	//"开始"
	private GameObject beginObj;
	
	//"击杀数字"物体数组
	private GameObject[] num1Obj;
	//“击杀数字”动画开始则为true(字渐现)
	private bool isNum1Ani;
	//“击杀数字”渐现速度
	private int num1alpha;
	
	//“获得金币”物体数组
	private GameObject[] num2Obj;
	//“获得金币”动画开始则为true
	private bool isNum2Ani;
	//“获得金币”渐现速度
	private int num2alpha;
	
	//"通关时间"物体数组
	private GameObject[] num3Obj;
	//"通关时间"动画开始则为true
	private bool isNum3Ani;
	//"通关时间"渐现速度
	private int num3alpha;
	
	//"累计"物体数组
	private GameObject[] num4Obj;
	//“累计”动画开始则为true
	private bool isNum4Ani;
	//"累计"渐现速度
	private int num4alpha;
	
	//对话框物体
	private GameObject pingJiaKuangObj;
	//对话框动画剪辑
	public AnimationClip pingJiaKuangClip;
	//对话框动画开始则为true
	private bool isPingJiaKuangAni;
	
	//评价物体
	private GameObject pingJiaObj;
	//评价动画剪辑
	public AnimationClip pingJiaClip;
	//评价动画开始则为true
	private bool isPingJiaAni;
	
	//通关结算界面渐现透明度
	private int alpha;
	//结算界面，Count物体
	public GameObject countObj;
	//通关结算，Win物体
	public GameObject winObj;
	//定义通关结算页面的模板
	public GameObject winMuBan;
	//返回物体
	public GameObject winReturn;
	
	/// <summary>
	/// These flags are static, so they keep their values across scene loads; Start resets them
	/// before each result screen.
	/// </summary>
	public static bool isWin;
	public static bool isWinNext;
	public static bool isOver;
	
	//判断游戏是否为通关结算
	public static bool isCount = true;
	//开始动画则为true,停止开始动画
	private bool isBeginAni = true;
	
	//移动速度
	private float numMoveSpeed = 0.013f;
	// Use this for initialization
	void Start () {
		// Both objects are looked up by name, so they must exist in the scene under exactly these
		// names when Start runs.
		beginObj = GameObject.Find("UIItems");
		pingJiaKuangObj = GameObject.Find("End_DuiHuaKuang");
		winObj.SetActive(false);
		winMuBan.SetActive(false);
		winReturn.SetActive(false);
		isCount = true;
		isWin = false;
		isWinNext = false;
		isOver = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(isCount) {
			// Clearing isBeginAni makes this a one-time step, so the kill digits are created only
			// once.
			if(isBeginAni && !beginObj.animation.IsPlaying("End_Begin")) {
				num1Obj = initData.CreateKillNum(countObj);
				isNum1Ani = true;
				isBeginAni = false;
			}
		
			if(isNum1Ani) {
				// At 5 per frame the alpha reaches 255 after 51 frames, and each digit moves 51 ×
				// 0.013 ≈ 0.66 units to the right. The same numbers apply to the next three
				// groups, so the four fades take 204 frames in all.
				num1alpha +=5;
				for(int i = 0; i < num1Obj.Length; i++) {
					num1Obj[i].renderer.material.color = new Color(0.5f,0.5f,0.5f,num1alpha/255.0f);
					num1Obj[i].transform.Translate(Vector3.right * numMoveSpeed);
				}
				if(num1alpha >= 255) {
					num2Obj = initData.CreateGainCoin(countObj);
					isNum2Ani = true;
					isNum1Ani = false;
				}
			}
		
			if(isNum2Ani) {
				num2alpha +=5;
				for(int i = 0; i < num2Obj.Length; i++) {
					num2Obj[i].renderer.material.color = new Color(0.5f,0.5f,0.5f,num2alpha/255.0f);
					num2Obj[i].transform.Translate(Vector3.right * numMoveSpeed);
				}
				if(num2alpha >= 255) {
					num3Obj = initData.CreateLiveTime(countObj);
					isNum3Ani = true;
					isNum2Ani = false;
				}
			}
		
			if(isNum3Ani) {
				num3alpha +=5;
				for(int i = 0; i < num3Obj.Length; i++) {
					num3Obj[i].renderer.material.color = new Color(0.5f,0.5f,0.5f,num3alpha/255.0f);
					num3Obj[i].transform.Translate(Vector3.right * numMoveSpeed);			
				}
				if(num3alpha >= 255) {
					num4Obj = initData.CreateTotality(countObj);
					isNum4Ani = true;
					isNum3Ani = false;
				}
			}
		
			if(isNum4Ani) {
				num4alpha +=5;
				for(int i = 0; i < num4Obj.Length; i++) {
					num4Obj[i].renderer.material.color = new Color(0.5f,0.5f,0.5f,num4alpha/255.0f);
					num4Obj[i].transform.Translate(Vector3.right * numMoveSpeed);
				}
				if(num4alpha >= 255) {
					// This block runs only once because isNum4Ani is cleared in the same branch,
					// so the Animation component and clip are added a single time.
					pingJiaKuangObj.AddComponent<Animation>();
					pingJiaKuangObj.animation.AddClip(pingJiaKuangClip, "pingJiaKuangClip");
					pingJiaKuangObj.animation.Play("pingJiaKuangClip");
					isPingJiaKuangAni = true;
					isNum4Ani = false;
				}
			}
			// The assessment waits until the dialog clip has stopped playing, so it appears only
			// after the frame has finished animating in.
			if(isPingJiaKuangAni && !pingJiaKuangObj.animation.IsPlaying("pingJiaKuangClip")) {
				pingJiaObj = initData.CreateAssess();
				pingJiaObj.AddComponent<Animation>();
				pingJiaObj.animation.AddClip(pingJiaClip, "pingJiaClip");
				pingJiaObj.animation.Play("pingJiaClip");
				// Parenting it under countObj means it is hidden along with the count panel when
				// the win branch deactivates countObj.
				pingJiaObj.transform.parent = countObj.transform;
				isPingJiaAni = true;
				isPingJiaKuangAni = false;
			}
		}
		else if(isWin) {
			countObj.SetActive(false);
			winObj.SetActive(true);
			// The win screen fades by 3 per frame, reaching 255 after 85 frames; the return button,
			// and the next-stage template unless in the guide, appear only then.
			alpha +=3;
			for(int i = 0; i < winObj.transform.childCount; i++) {
				winObj.transform.GetChild(i).renderer.material.color = new Color(0.5f,0.5f,0.5f,alpha/255.0f);
			}
			if(alpha >= 255) {
				if(EndInitializeData.isGuide) {
					winMuBan.SetActive(false);
				}
				else {
					winMuBan.SetActive(true);
				}
				winReturn.SetActive(true);
			}
		}
	}
}
