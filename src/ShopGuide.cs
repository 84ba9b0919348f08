/*
 * Runs the first-visit shop tutorial as a step counter, flowId, advanced from Update and from the
 * tip buttons. Steps 0, 2, 4, 6, 9 and 11 spawn a tip prefab whose button is wired to an EZ
 * handler, and the step after each waits for that handler to destroy the tip and add one. Step 7
 * instead waits for the weapon panel to be shown. Steps 2, 4, 6 and 9 also wait until no
 * Shop_BuyDiTu(Clone) object exists, then one more frame. The exit tip's handler leaves the shop
 * and saves isPassShopGuide so the tutorial does not run again.
 */
using UnityEngine;

public class ShopGuide : MonoBehaviour {
	
	public GameObject guideTipBuyPlayer   = null;
	public GameObject guideTipChangePlayer  = null;
	public GameObject guideTipJFDPlayer   = null;
	
	public GameObject guideTipWeaponPanel = null;
	public GameObject guideTipBuyWeapon   = null;
	
	public GameObject guideTipExit        = null;
	
	
	
	public GameObject guideTipClickJFD = null;
	
	public GlideEvents renWuGlide = null;
	public GlideEvents daoJuGlide = null;
	
	/// <summary>
	/// Set when the shop opens on a save that has not passed the tutorial; the tutorial does nothing while it is false.
	/// </summary>
	public static bool isBeginShopGuide = false;
	
	private GameObject curGuideTipBuyPlayer   = null;
	private GameObject curGuideTipChangePlayer  = null;
	private GameObject curGuideTipJFDPlayer   = null;
	private GameObject curGuideTipWeaponPanel = null;
	private GameObject curGuideTipBuyWeapon   = null;
	
	private GameObject curGuideTipExit        = null;
	
	private GameObject curGuideTipClickJFD = null;
	
	private int controlCount = 0;
	private float JFDCountTime = 0f;
	private int flowId         = 0;

	// Use this for initialization
	void Start () {
		// The tutorial runs only for saves where it has not yet been passed.
		isBeginShopGuide = !GameData.userData.isPassShopGuide;
	}
	
	private float cTime = 0f;
	private float tTime = 0f;
	// Update is called once per frame
	void Update () {
		if (isBeginShopGuide == false) {
			return;
		}
		
		GameObject diButton;
		switch (flowId)
		{
			case 0:
				
				// Step 0 shifts the character list through renWuGlide.GuideShopAdjustPos(-36) and
				// shows the buy tip; step 1 waits for EZBuyPlayer.
				renWuGlide.GuideShopAdjustPos(-36f);
				CreateGuideTipBuyPlayer(); 
				flowId++;
				break;
				
			case 1:
				break;
				
			case 2:
				// The step waits while a Shop_BuyDiTu(Clone) object exists. Once it is gone, the
				// first frame sets controlCount to 1 and the next frame shows the tip, so the tip
				// comes one frame later.
				diButton = GameObject.Find("Shop_BuyDiTu(Clone)");
			    if (diButton != null) {
				   return;
			    }
				
				if (controlCount == 1) {
					CreateGuideTipChangePlayer();
					controlCount = 0;
					flowId++;
					return;
				} 
			
				controlCount++;
				break;
			
			case 3:
				break;
				
			case 4:
			    diButton = GameObject.Find("Shop_BuyDiTu(Clone)");
			    if (diButton != null) {
				   return;
			    }
				
				if (controlCount == 1) {
					CreateGuideTipJFDPlayer();
					controlCount = 0;
					flowId++;
				    return;
				} 
			
				controlCount++;
				break;
			
			case 5:
				break;
			
			case 6:
			    diButton = GameObject.Find("Shop_BuyDiTu(Clone)");
			    if (diButton != null) {
				   return;
			    }
				
				if (controlCount == 1) {
					CreateGuideTipWeaponPanel();
					
					controlCount = 0;
					flowId++;
					return;
				}  
				
				controlCount++;
				break;
				
			case 7:
				// GameObject.Find returns only active objects, so this step waits until the DaoJu
				// panel is shown and the RenWu panel is hidden. EZInWeaponPanel does not advance
				// flowId; this check does.
				GameObject daojuPanel = GameObject.Find("DaoJuPanel");
				GameObject renwuPanel = GameObject.Find("RenWuPanel");
				if (daojuPanel != null && renwuPanel == null) {
					daoJuGlide.GuideShopAdjustPos(18f);
					CreateGuideTipBuyWeapon();
					flowId++;
				}
				break;
			
			case 8:
				break;
			
			case 9:
				diButton = GameObject.Find("Shop_BuyDiTu(Clone)");
			    if (diButton != null) {
				   return;
			    }
				
				if (controlCount == 1) {
					CreatGuideTipClickJFD();
					controlCount = 0;
					flowId++;
					return;
				} 
				
				controlCount++;
				break;
				
			case 10:
				break;
			
			case 11:
				// Shows the exit tip and moves to step 12, which has no case, so Update idles
				// until EZExit.
				CreateGuideTipExit();
				flowId++;
				break;
		} 
	}
	
	/// <summary>
	/// Dismisses either JFD tip once cTime or tTime, summed from Time.deltaTime, reaches 5 seconds,
	/// advancing flowId as a tap would; the timers are not reset.
	/// </summary>
	private void JFDDestroyLogic() {
		if (curGuideTipClickJFD != null) {
			cTime += Time.deltaTime;
			
			if (cTime >= 5f) {
				Destroy(curGuideTipClickJFD);
				curGuideTipClickJFD = null;
				flowId++;
			}
		}
		
		if (curGuideTipJFDPlayer != null) {
			tTime += Time.deltaTime;
			
			if (tTime >= 5f) {
				Destroy(curGuideTipJFDPlayer);
				curGuideTipJFDPlayer = null;
				flowId++;
			}
		}
	}
	
	private void CreateGuideTipBuyPlayer() {
		curGuideTipBuyPlayer = Instantiate(guideTipBuyPlayer) as GameObject;
		// The prefab must contain a RenWu_Buy child, whose button calls EZBuyPlayer by name.
		GameObject BuyRobot = curGuideTipBuyPlayer.transform.FindChild("RenWu_Buy").gameObject;
		UIButton buyButton = BuyRobot.GetComponent<UIButton>();
		buyButton.scriptWithMethodToInvoke = this;
		buyButton.methodToInvoke = "EZBuyPlayer";
	}
	
	private void CreateGuideTipChangePlayer() {
		curGuideTipChangePlayer = Instantiate(guideTipChangePlayer) as GameObject;
		GameObject SelectRobot = curGuideTipChangePlayer.transform.FindChild("RenWu_Select").gameObject;
		UIButton selectButton = SelectRobot.GetComponent<UIButton>();
		selectButton.scriptWithMethodToInvoke = this;
		selectButton.methodToInvoke = "EZChangePlayer";
	}
	
	private void CreateGuideTipWeaponPanel() {
		curGuideTipWeaponPanel = Instantiate(guideTipWeaponPanel) as GameObject;
		GameObject DaoJuWeaponPanel = curGuideTipWeaponPanel.transform.FindChild("Shop_DaoJu").gameObject;
		UIBtnChangePanel wPanelFad = DaoJuWeaponPanel.GetComponent<UIBtnChangePanel>();
		// The panel button is pointed at the scene's UIPanelManager and the DaoJuPanel panel, and
		// also calls EZInWeaponPanel.
		GameObject obPanel = GameObject.Find("UIPanelManager");
		UIPanelManager upmPanel = obPanel.GetComponent<UIPanelManager>();
		
		wPanelFad.scriptWithMethodToInvoke = this;
		wPanelFad.methodToInvoke = "EZInWeaponPanel";
		wPanelFad.panelManager = upmPanel;
		wPanelFad.panel = "DaoJuPanel";
		
	}
	
	private void CreateGuideTipBuyWeapon() {
		curGuideTipBuyWeapon = Instantiate(guideTipBuyWeapon) as GameObject;
		GameObject BuyWeapon = curGuideTipBuyWeapon.transform.FindChild("RenWu_Buy").gameObject;
		UIButton buyButton = BuyWeapon.GetComponent<UIButton>();
		buyButton.scriptWithMethodToInvoke = this;
		buyButton.methodToInvoke = "EZBuyWeapon";
	}
	
	private void CreateGuideTipExit() {
		curGuideTipExit = Instantiate(guideTipExit) as GameObject;
		GameObject removeSceneButton = curGuideTipExit.transform.FindChild("Return").gameObject;
		UIButton exitButton = removeSceneButton.GetComponent<UIButton>();
		exitButton.scriptWithMethodToInvoke = this;
		exitButton.methodToInvoke = "EZExit";
	}
	
	private void CreatGuideTipClickJFD() {
		curGuideTipClickJFD = Instantiate(guideTipClickJFD) as GameObject;
		GameObject button = curGuideTipClickJFD.transform.FindChild("Shop_Shop").gameObject;
		UIButton jButton = button.GetComponent<UIButton>();
		jButton.scriptWithMethodToInvoke = this;
		jButton.methodToInvoke = "EZClickJFD";
	}
	
	private void CreateGuideTipJFDPlayer() {
		curGuideTipJFDPlayer = Instantiate(guideTipJFDPlayer) as GameObject;
		GameObject BuyJFDRobot = curGuideTipJFDPlayer.transform.FindChild("RenWu_JFD1").gameObject;
		UIButton jfdButton = BuyJFDRobot.GetComponent<UIButton>();
		jfdButton.scriptWithMethodToInvoke = this;
		jfdButton.methodToInvoke = "EZJFDPlayer";
	}
	
	private void EZClickJFD() {
		if (curGuideTipClickJFD != null) {
			Destroy(curGuideTipClickJFD);
			curGuideTipClickJFD = null;
			flowId++;
		}
	}
	
	private void EZJFDPlayer() {
		if (curGuideTipJFDPlayer != null) {
			Destroy(curGuideTipJFDPlayer);
			curGuideTipJFDPlayer = null;
			flowId++;
		}
	}
	
	private void EZBuyPlayer() {
		// Passes 8 and true to renWuGlide.ShopGuideBuy, then removes the tip and advances to step
		// 2.
		renWuGlide.ShopGuideBuy(8, true);
		Destroy(curGuideTipBuyPlayer);
		curGuideTipBuyPlayer = null;
		flowId++;
	}
	
	private void EZChangePlayer() {
		// Selects with argument 8 through renWuGlide, then advances to step 4.
		renWuGlide.ShopSelectPlayer(8);
		Destroy(curGuideTipChangePlayer);
		curGuideTipChangePlayer = null;	
		flowId++;
	}
	
	private void EZInWeaponPanel() {
		Destroy(curGuideTipWeaponPanel);
		curGuideTipWeaponPanel = null;	
	}
	
	private void EZBuyWeapon() {
		// Passes 9 and true to daoJuGlide.ShopGuideBuy, then advances to step 9.
		daoJuGlide.ShopGuideBuy(9, true);
		Destroy(curGuideTipBuyWeapon);
		curGuideTipBuyWeapon = null;	
		flowId++;
	}
	
	/// <summary>
	/// Loads the last UI scene, ends the tutorial for this session and saves isPassShopGuide to
	/// XML_USER_DATA.xml.
	/// </summary>
	private void EZExit() {
		Application.LoadLevel(ShopClickReturnLastUI.lastUI);
		
		isBeginShopGuide = false;
		
		GameData.userData.isPassShopGuide = true;
		GameDataReader gdr = new GameDataReader();
		gdr.save(GameData.userData,Application.persistentDataPath + "/XML_USER_DATA.xml",typeof(PresistantVO));
	}
}
