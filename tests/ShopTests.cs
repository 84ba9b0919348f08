using System;
using UnityEngine;
using static Scenes;
using Xunit;

public class ShopTests
{
	static Camera camera;
	static GameObject renWuPanel, daoJuPanel;

	// A save that has passed the shop tutorial, with money and the given outfit levels owned.
	static PresistantVO Save(int money, params int[] ownedClothes)
	{
		PresistantVO save = new PresistantVO(true);
		save.isPassShopGuide = true;
		save.money = money;
		foreach (int i in ownedClothes) save.clothes[i] = true;
		return save;
	}

	static PresistantVO Saved()
	{
		return (PresistantVO)new GameDataReader().load(Application.persistentDataPath + "/XML_USER_DATA.xml", typeof(PresistantVO));
	}

	// Writes the save (null: none, so a new one is made), loads the data as GameDataLoader does,
	// builds the shop and runs it for a second (the weapon cards are built one a frame).
	static void OpenShop(PresistantVO save)
	{
		if (save != null) new GameDataReader().save(save, Application.persistentDataPath + "/XML_USER_DATA.xml", typeof(PresistantVO));
		DataLoad.getInstance().load();
		BuildShop();
		Host.Run(1f);
	}

	// The "Shop" scene as its scripts look it up: the persistent AudioBrain, a camera at z -10,
	// the outfit row in RenWuPanel (shown) and the weapon row in DaoJuPanel (hidden), each with
	// GlideEvents; InitData with the card prefabs (cards 4 apart from x -12, so card 3 is at the
	// screen centre); ShopEvents with its tip frames; ShopGuide with its tips; the prefabs loaded
	// from Resources (top-up popup, digits, the second bomb model).
	static void BuildShop()
	{
		Scenes.Audio("AudioBrain(Clone)", "BGM", "ES", "PV");
		GameObject cam = new GameObject("GuiCamera");
		cam.transform.position = new Vector3(0, 0, -10);
		camera = cam.AddComponent<Camera>();
		new GameObject("UIPanelManager").AddComponent<UIPanelManager>();
		GlideEvents renWu = Row("RenWuPanel");
		GlideEvents daoJu = Row("DaoJuPanel");
		renWuPanel = renWu.transform.parent.gameObject;
		daoJuPanel = daoJu.transform.parent.gameObject;
		daoJuPanel.SetActive(false);

		ShopInitializeData init = new GameObject("InitData").AddComponent<ShopInitializeData>();
		init.glideDiTu_RenWu = renWu.gameObject;
		init.glideDiTu_DaoJu = daoJu.gameObject;
		init.kuangDistance = 4;
		init.publicKuang = Prefab("Shop_Kuang");
		init.renWuBuy = Prefab("RenWu_Buy", typeof(Renderer), typeof(BoxCollider));
		init.renWuSelect = Prefab("RenWu_Select", typeof(Renderer), typeof(BoxCollider));
		init.renWuSelect1 = Prefab("RenWu_Select1", typeof(Renderer));
		init.renWuJFD = Prefab("RenWu_JFD", typeof(Renderer));
		init.renWuJFD1 = Prefab("RenWu_JFD1", typeof(Renderer));
		init.wuQiJFD = Prefab("WuQi_JFD", typeof(Renderer));
		init.yiBianShen = Prefab("YiBianShen", typeof(Renderer));
		init.font = Prefab("Font", typeof(SpriteText));
		init.tuiJieObj = Prefab("TuiJie");
		init.starObject = Prefab("Star");
		GameObject model = Prefab("Model");
		Child(Child(Child(model, "Bip01"), "Bip01 Pelvis"), "Bip01 Spine", typeof(Renderer));
		init.playerModel = new GameObject[16];
		Array.Fill(init.playerModel, model);
		init.weaponModel = new GameObject[10];
		Array.Fill(init.weaponModel, Prefab("Weapon"));
		Resources.Register("Weapon/wp45-L", Prefab("wp45-L"));
		GameObject qby = Prefab("Shop_QiuBaoYangKuang");
		GameObject qbyFrame = Child(qby, "Frame");
		Child(qbyFrame, "Shop_Btn1", typeof(UIButton));
		Child(qbyFrame, "Shop_Btn2", typeof(UIButton));
		Resources.Register("UI/Shop/Shop_QiuBaoYangKuang", qby);
		foreach (string digit in new[] { "Zero", "One", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight", "Nine" })
			Resources.Register("UI/SelectLevel/Num/" + digit, Prefab(digit));

		ShopEvents events = new GameObject("ShopEvents").AddComponent<ShopEvents>();
		events.JFDTipFrame1 = Prefab("JFDTipFrame1", typeof(UIButton));
		events.JFDTipFrame2 = Prefab("JFDTipFrame2", typeof(UIButton));

		ShopGuide guide = new GameObject("ShopGuide").AddComponent<ShopGuide>();
		guide.renWuGlide = renWu;
		guide.daoJuGlide = daoJu;
		guide.guideTipBuyPlayer = Tip("GuideBuyPlayer", "RenWu_Buy", typeof(UIButton));
		guide.guideTipChangePlayer = Tip("GuideChangePlayer", "RenWu_Select", typeof(UIButton));
		guide.guideTipJFDPlayer = Tip("GuideJFDPlayer", "RenWu_JFD1", typeof(UIButton));
		guide.guideTipWeaponPanel = Tip("GuideWeaponPanel", "Shop_DaoJu", typeof(UIBtnChangePanel));
		guide.guideTipBuyWeapon = Tip("GuideBuyWeapon", "RenWu_Buy", typeof(UIButton));
		guide.guideTipClickJFD = Tip("GuideClickJFD", "Shop_Shop", typeof(UIButton));
		guide.guideTipExit = Tip("GuideExit", "Return", typeof(UIButton));
	}

	static GlideEvents Row(string panel)
	{
		GameObject row = new GameObject(panel + "_DiTu");
		row.transform.parent = new GameObject(panel).transform;
		GlideEvents ge = row.AddComponent<GlideEvents>();
		ge.rayCamera = camera;
		ge.thisScripeAtSceneStr = "Shop";
		ge.distance = 4;
		ge.maxSpace = 100;
		return ge;
	}



	static GameObject Tip(string name, string button, Type kind)
	{
		GameObject tip = Prefab(name);
		Child(tip, button, kind);
		return tip;
	}

	static Transform Card(GameObject panel, int i)
	{
		return panel.transform.GetChild(0).FindChild("Shop_Kuang(Clone)" + i);
	}

	static int Stars(Transform card)
	{
		int n = 0;
		for (int i = 0; i < card.childCount; i++) if (card.GetChild(i).name == "Star(Clone)") n++;
		return n;
	}

	// A tap on a card's button, through the finger events GlideEvents listens to.
	static void Tap(Transform button)
	{
		Vector2 p = camera.WorldToScreenPoint(button.position);
		FingerGestures.RaiseFingerDown(0, p);
		FingerGestures.RaiseFingerUp(0, p, 0.1f);
		Host.Frame();
	}

	// The button on the tutorial tip now shown, after the frames the tutorial waits.
	static T TipButton<T>(string tip, string button) where T : Component
	{
		Host.Run(0.1f);
		return GameObject.Find(tip + "(Clone)").transform.FindChild(button).GetComponent<T>();
	}

	[Fact]
	public void BuyingOutfitLevelsTakesTheirPriceAndAddsStarsUntilTheCoinsRunShort()
	{
		Scenes.Fresh();
		OpenShop(Save(1000));
		Transform card = Card(renWuPanel, 3);

		Tap(card.FindChild("RenWu_Buy(Clone)"));
		Tap(card.FindChild("RenWu_Buy(Clone)"));
		Assert.Null(GameObject.Find("Shop_QiuBaoYangKuang(Clone)"));
		Tap(card.FindChild("RenWu_Buy(Clone)"));

		// 300 and 600 paid for card 3's levels 1 and 2 (cloth15, cloth16); 900 for level 3 is refused.
		PresistantVO saved = Saved();
		Assert.Equal(100, GameData.userData.money);
		Assert.Equal(100, saved.money);
		Assert.True(saved.clothes[15] && saved.clothes[16]);
		Assert.False(saved.clothes[17]);
		Assert.Equal(2, ShopInitializeData.starLevel_RenWu[3]);
		Assert.Equal(2, Stars(card));
		Assert.NotNull(GameObject.Find("Shop_QiuBaoYangKuang(Clone)"));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void BuyingAWeaponLevelTakesItsPriceAndAddsAStar()
	{
		Scenes.Fresh();
		OpenShop(Save(1000));
		// The panel manager's switch to the weapon panel.
		renWuPanel.SetActive(false);
		daoJuPanel.SetActive(true);
		Host.Frame();

		Transform card = Card(daoJuPanel, 3);
		Tap(card.FindChild("RenWu_Buy(Clone)"));

		// wp15 costs 300.
		PresistantVO saved = Saved();
		Assert.Equal(700, saved.money);
		Assert.True(saved.weapons[15]);
		Assert.Equal(1, ShopInitializeData.starLevel_DaoJu[3]);
		Assert.Equal(1, Stars(card));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void EquippingAnOwnedOutfitSetsCurClothInTheSave()
	{
		Scenes.Fresh();
		OpenShop(Save(0, 15));

		Tap(Card(renWuPanel, 3).FindChild("RenWu_Select(Clone)"));

		PresistantVO saved = Saved();
		Assert.Equal("cloth15", saved.curCloth);
		Assert.True(saved.isShopChangePlayer[3]);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void ACoinPackAddsItsCoinsUnlessTheTotalWouldPass999999()
	{
		Scenes.Fresh();
		OpenShop(Save(985000));
		ShopEvents events = GameObject.Find("ShopEvents").GetComponent<ShopEvents>();

		Host.Send(events, "EZJFDBtn1");
		Assert.Equal(995000, Saved().money);
		GameObject.Find("JFDTipFrame1(Clone)").GetComponent<UIButton>().Click();
		Host.Frame();

		Host.Send(events, "EZJFDBtn2");
		Assert.Equal(995000, GameData.userData.money);
		Assert.Equal(995000, Saved().money);
		Assert.NotNull(GameObject.Find("JFDTipFrame2(Clone)"));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void TheShopTutorialRunsOnANewSaveAndNotAfterItsExit()
	{
		Scenes.Fresh();
		ShopClickReturnLastUI.lastUI = "ModelSelect";
		OpenShop(null);
		Assert.True(ShopGuide.isBeginShopGuide);
		GameData.userData.money = 5000;

		TipButton<UIButton>("GuideBuyPlayer", "RenWu_Buy").Click();
		TipButton<UIButton>("GuideChangePlayer", "RenWu_Select").Click();
		TipButton<UIButton>("GuideJFDPlayer", "RenWu_JFD1").Click();
		TipButton<UIBtnChangePanel>("GuideWeaponPanel", "Shop_DaoJu").Click();
		// The panel manager's switch to the weapon panel.
		renWuPanel.SetActive(false);
		daoJuPanel.SetActive(true);
		TipButton<UIButton>("GuideBuyWeapon", "RenWu_Buy").Click();
		TipButton<UIButton>("GuideClickJFD", "Shop_Shop").Click();
		TipButton<UIButton>("GuideExit", "Return").Click();
		Host.Frame();

		Assert.Equal("ModelSelect", Application.loadedLevelName);
		PresistantVO saved = Saved();
		Assert.True(saved.isPassShopGuide);
		Assert.True(saved.clothes[40] && saved.weapons[45]);

		OpenShop(null);
		Assert.False(ShopGuide.isBeginShopGuide);
		Assert.Null(GameObject.Find("GuideBuyPlayer(Clone)"));
		Assert.Empty(Host.errors);
	}
}
