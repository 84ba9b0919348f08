/*
 * Drives two shop overlays from Update: a pop-up tip with a burst of stars, and the coin counter.
 * Any script asks for a tip by calling one of the static setters, which raise isTipCreateEffect
 * and choose tipType. On the next frame createTipEffect builds a backdrop with the matching
 * message plus eight stars and hands control to playTipAni, which grows the backdrop and fades the
 * stars each frame. A tap on the backdrop reaches removeTipEffect, which tears everything down
 * only once the animation has finished. PointsNum rebuilds the digit objects whenever the money
 * balance changes.
 */
using UnityEngine;

public class ShopAniLogic : MonoBehaviour {
	
	private GameObject renWuObj;
	private GameObject daoJuObj;
	private GameObject changJingObj;
	private Vector3 curRenWuPos;
	private Vector3 curDaoJuPos;
	private Vector3 curChangJingPos;
	private GameObject renWuPanel;
	private GameObject daoJuPanel;
	private GameObject ChangJingPanel;
	private GameObject iconEffect;
	
	/// <summary>
	/// Static so other scripts can queue a tip without holding a reference. It is cleared once the
	/// tip is built, and a request made while a tip is still playing waits until that tip is
	/// removed.
	/// </summary>
	public static bool isTipCreateEffect  = false;
	public static int tipType      = 1; // 1 --- 升级
	public GameObject diTuObj      = null;
	public GameObject jieSuoObj    = null;
	public GameObject shengJiObj   = null;
	public GameObject yiManObj     = null;
	public GameObject buGouObj     = null;
	public GameObject BianShenObj  = null;
	public GameObject starObj      = null;
	/// <summary>
	/// True from tip creation until removeTipEffect succeeds; it gates both building a new tip and
	/// the per-frame animation.
	/// </summary>
	private bool      isPlayTipAni = false;
	private GameObject   curDiTu    = null;
	private GameObject[] curStars   = null;
	private int starNum             = 8;
	/// <summary>
	/// Star alpha on a 0-255 scale, divided by 255 whenever it is applied to a material colour.
	/// </summary>
	private float starAlpha         = 255;
	private float scaleTip          = 0.2f;
	
	private GameObject pointsCounter;
	private GameObject[] pointsNumObjs;
	private int lastPoints = -1;
	
	// Use this for initialization
	void Start () {
		curStars = new GameObject[starNum];
		
		renWuObj       = GameObject.Find("Shop_RenWu");
		daoJuObj       = GameObject.Find("Shop_DaoJu");
		changJingObj   = GameObject.Find("Shop_ChangJing");
		
		renWuPanel     = GameObject.Find("RenWuPanel");
		daoJuPanel     = GameObject.Find("DaoJuPanel");
		ChangJingPanel = GameObject.Find("ChangJingPanel");
		iconEffect     = GameObject.Find("ShopIconEffect");
		
		pointsCounter = GameObject.Find("PointsCounter");
		
		curRenWuPos = renWuObj.transform.position;
		curDaoJuPos = daoJuObj.transform.position;
	}
	
	private bool isRWMove = true;
	private bool isDJMove = true;
	private bool isCJMove = true;
	private float spaceY  = 0.2f;
	
	// Update is called once per frame
	void Update () {
		
		createTipEffect();
		playTipAni();
		
		if (Input.GetKeyDown(KeyCode.A)){
			isTipCreateEffect = true;
		}
		
		PointsNum(GameData.userData.money);
	}
	
	private void createTipEffect() {
		if (isTipCreateEffect == true && isPlayTipAni == false) {
			
			// Reset on every tip so a second tip animates from the same starting point as the
			// first.
			starAlpha = 200;
			scaleTip = 0.2f;
				
			curDiTu = Instantiate(diTuObj) as GameObject;
			curDiTu.transform.position = new Vector3(0f,0f,-3f);
			// The backdrop itself is the dismiss button, calling removeTipEffect by name.
			UIButton ub = curDiTu.GetComponent<UIButton>();
			ub.scriptWithMethodToInvoke = this;
			ub.methodToInvoke = "removeTipEffect";
			
			// tipType picks the message child, parented to the backdrop so it scales and is
			// destroyed with it; a value outside 0-4 gives a bare backdrop.
			if (tipType == 0) {
				GameObject jieSuo = Instantiate(jieSuoObj) as GameObject;
				jieSuo.transform.position = new Vector3(0f,-0.1f,-3.5f);
				jieSuo.transform.parent = curDiTu.transform;
			} else if (tipType == 1 ) {
				GameObject shengJi = Instantiate(shengJiObj) as GameObject;
				shengJi.transform.position = new Vector3(0f,-0.1f,-3.5f);
				shengJi.transform.parent = curDiTu.transform;
			} else if (tipType == 2) {
				GameObject yiMan = Instantiate(yiManObj) as GameObject;
				yiMan.transform.position = new Vector3(0f,-0.1f,-3.5f);
				yiMan.transform.parent = curDiTu.transform;
			} else if (tipType == 3) {
				GameObject buGou = Instantiate(buGouObj) as GameObject;
				buGou.transform.position = new Vector3(0f,-0.1f,-3.5f);
				buGou.transform.parent = curDiTu.transform;
			} else if (tipType == 4) {
				GameObject bianShen = Instantiate(BianShenObj) as GameObject;
				bianShen.transform.position = new Vector3(0f,-0.1f,-3.5f);
				bianShen.transform.parent = curDiTu.transform;
			}
			
			curDiTu.transform.localScale = new Vector3(scaleTip,scaleTip,1f);
		
			// With 8 stars each step is 45 degrees, about 0.785 rad. Star i sits on the unit
			// circle at the sin and cos of i times 45 degrees, so star 0 is straight up and star 2
			// is to the right.
			float starRad   = 360 * Mathf.Deg2Rad / starNum;
			float starAngle = 360f / starNum; 
				
			for (int i = 0; i < starNum; ++i) {
				float starX = Mathf.Sin(starRad * i) * 1;
				float starY = Mathf.Cos(starRad * i) * 1;
					
				curStars[i] = Instantiate(starObj) as GameObject;
				
				curStars[i].transform.localScale = new Vector3(0.8f,0.8f,0f);
				// Rotating by minus i times 45 degrees turns each star's local up axis to point
				// away from the centre, which is the direction playTipAni later moves it.
				curStars[i].transform.localEulerAngles = new Vector3(0f, 0f, -starAngle * i);
				curStars[i].transform.position = new Vector3(starX, starY, -4f);
				curStars[i].renderer.material.color = new Color(0.5f, 0.5f, 0.5f, starAlpha / 255); 
			}
			
			isTipCreateEffect = false;
			isPlayTipAni      = true;
		}
	}
	
	private void playTipAni() {
		if (isPlayTipAni == true) {
			
			// From 0.2 in steps of 0.05 the backdrop reaches full size after 16 frames and is then
			// held at 1.
			scaleTip += 0.05f;
			
			if (scaleTip >= 1f) {
				scaleTip = 1f;
			} 
			
			// Alpha drops 12 per frame from 200, so it is at or below zero after 17 frames and
			// keeps falling; the stars keep drifting until the tip is removed.
			starAlpha -= 12;
			
			for(int i = 0; i < starNum; ++i) {
				// Translate works in the star's own rotated axes, so each star moves 0.08 outward
				// per frame.
				curStars[i].transform.Translate(Vector3.up * 0.08f);
				curStars[i].renderer.material.color = new Color(0.5f, 0.5f, 0.5f, starAlpha / 255);
			}
			
			curDiTu.transform.localScale = new Vector3(scaleTip,scaleTip,1f);
		}
	}
	
	public void removeTipEffect() {
		// Taps are ignored until the scale has reached 1 and alpha has reached 0, which is the
		// first 17 frames. Destroying the backdrop also removes its parented message.
		if (scaleTip >= 1f && starAlpha <= 0f) {
			isPlayTipAni = false;
			Destroy(curDiTu);
				
			for (int i = 0; i < starNum; ++i) {
				Destroy(curStars[i]);
			}
		
			isPlayTipAni = false;
		}
	}
	
	/// <summary>
	/// Each setter only queues a request; the tip appears on the next Update of an active
	/// ShopAniLogic.
	/// </summary>
	public static void ShengJiChengGong() {
		isTipCreateEffect = true;
		tipType = 1;
	}
	
	public static void JieSuoChengGong() {
		isTipCreateEffect = true;
		tipType = 0;
	}
	
	public static void YiJingManLe() {
		isTipCreateEffect = true;
		tipType = 2;
	}
	
	public static void BianChenChengGong() {
		isTipCreateEffect = true;
		tipType = 4;
	}
	
	public void PointsNum(int num) {
		// lastPoints starts at -1, below any balance, so the first call always draws the digits.
		if (lastPoints == num) {
			return;
		}
		
		// Each change creates a fresh set of digits, so the old set is destroyed first.
		if (pointsNumObjs != null) {
			for (int i = 0; i < pointsNumObjs.Length; ++i) {
				Destroy(pointsNumObjs[i]);
			}
		}
		
		// CreateNum builds the digit objects for num from resources under UI/Shop/Num/, placed 0.3
		// left of and 0.1 in front of the counter.
		CreateNum cn = new CreateNum("UI/Shop/Num/");
		pointsNumObjs = cn.GetNumCreateObj(num,pointsCounter.transform.position + new Vector3(-0.3f,0f,-0.1f),
		                                   new Vector3(1.0f,1.0f,1.0f),0.25f,pointsCounter);
		lastPoints = num;
	}
}
