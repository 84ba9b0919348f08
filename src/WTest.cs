/*
 * Serves as a test behaviour that draws two IMGUI buttons. "Save" builds fixed arrays of stage,
 * enemy, cloth, weapon and product records and writes each array to its own XML file through
 * GameDataReader.saveObjects, passing the element type. "SetPrefab" first loads game data through
 * the DataLoad singleton. It then, for every key in GameData.clothShopMap and GameData.enemies,
 * loads the matching Character prefab and parents a copy of guangbiao under its Foot child.
 */
using UnityEngine;

public class WTest : MonoBehaviour {

	public StageVO[] stages;

	/// <summary>
	/// Template object that SetPrefab clones once per character key and attaches under that
	/// character's Foot transform as the object named Shadow.
	/// </summary>
	public GameObject guangbiao;

	// Use this for initialization
	void Start () {



	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnGUI(){
		// GUI.Button returns true only for the click event, so each click rebuilds every record
		// and calls saveObjects once per file.
		if(GUI.Button(new Rect(10,10,50,25),"Save")){

			GameDataReader gameDataReader = new GameDataReader();
			
			//STAGE
			StageLightVO stageLight01 = new StageLightVO(255,255,255,255);
			// The four arguments are r, g, b, a, in the order stageCreate passes them;
			// stageLight02 is one instance shared by st01 and st02.
			StageLightVO stageLight02 = new StageLightVO(194,194,194,255);
			// The string arrays hold enemy ids from the ENEMY block: en00 to en04 in the first
			// array, and en20 and en21 in the second, paired with an int array of the same length.
			// Renaming an enemy id needs matching edits here.
			StageVO st00 = new StageVO("st00","Scene01",60,true,999,3,6,
		                           	  new string[]{"en00","en01","en02"},20,20,new string[]{"en20","en21"},new int[]{20,30},
			                          80,60,40,30,
			                          getSetPoints(),stageLight01,
			                          "Scene01",100);
			// The variable names do not match the saved ids: st01 carries "st08", st02 "st16" and
			// st03 "st24".
			StageVO st01 = new StageVO("st08","Scene02",60,true,999,3,6,
			                           new string[]{"en02","en03","en04"},20,20,new string[]{"en20","en20"},new int[]{20,30},
			                           80,60,40,30,
			                           getSetPoints(),stageLight02,
			                           "Scene02",100);
			StageVO st02 = new StageVO("st16","Scene03",60,true,999,3,6,
			                           new string[]{"en03","en04","en02"},20,20,new string[]{"en21","en21"},new int[]{30,30},
			                           80,60,40,30,
			                           getSetPoints(),stageLight02,
			                           "Scene03",100);
			StageVO st03 = new StageVO("st24","Scene04",60,true,999,3,6,
			                           new string[]{"en00","en01","en03"},20,20,new string[]{"en21","en20"},new int[]{10,20},
			                           80,60,40,30,
			                           getSetPoints(),stageLight01,
			                           "Scene04",100);
			StageVO[] stagesST = new StageVO[]{st00,st01,st02,st03};
			gameDataReader.saveObjects(stagesST,"Assets/Resources/Data/XML_STAGES.xml",typeof(StageVO));


			//ENEMY
			EnemyVO en00 = new EnemyVO("Soldier00","en00",0,"wp20",100,3,20,10,false,10,3.0f,10,
			                      "item00",10,0,null,0,0.9f,"en00");
			// The fourth argument names a weapon id of the kind defined in the WEAPONS block.
			EnemyVO en01 = new EnemyVO("Soldier01","en01",0,"wp05",100,3,20,10,false,15,3.0f,10,
			                      "item01",20,0,null,1,0.9f,"en01");
			EnemyVO en02 = new EnemyVO("Soldier02","en02",0,"wp45",100,3,20,10,false,5,5.0f,10,
			                      "item00",15,0,null,1,0.9f,"en02");
			EnemyVO en03 = new EnemyVO("Soldier03","en03",0,"wp00",100,3,20,10,false,25,2.0f,10,
			                      "item01",5,0,null,2,0.9f,"en03");
			EnemyVO en04 = new EnemyVO("Soldier04","en04",0,"wp10",100,3,40,30,false,30,1.0f,10,
			                      "item01",0,0,null,0,0.9f,"en04");
			// The boss records pass 1 where soldiers pass 0, null in the slot where soldiers name
			// an item, and a texture name where soldiers pass null.
			EnemyVO en20 = new EnemyVO("boss20","en20",1,"wp45",2000,3,20,10,false,30,1.0f,0,
			                      null,500,0,"TEX_CHAR_LiuBei",2,1.0f,"en20");
			EnemyVO en21 = new EnemyVO("boss21","en21",1,"wp35",1500,3,20,11,false,30,1.0f,0,
			                      null,1000,0,"TEX_CHAR_GuanYu",1,1.0f,"en21");
			EnemyVO[] enemiesArr = new EnemyVO[]{en00,en01,en02,en03,en04,en20,en21};

			gameDataReader.saveObjects(enemiesArr,"Assets/Resources/Data/XML_ENEMIES.xml",typeof(EnemyVO));


			//CLOTHES
			ClothVO cl00 = new ClothVO("cloth00","cloth00",100,10,5,20,3.0f,0,4.5f,"wp00",
			                           "TEX_CHAR_ZhaoYun","cloth00");
			ClothVO cl20 = new ClothVO("cloth20","cloth20",100,10,5,20,3.0f,0,4.5f,"wp05",
			                           "TEX_CHAR_ZhenJi00","cloth20");
			ClothVO cl40 = new ClothVO("cloth40","cloth40",100,10,5,20,3.0f,0,4.5f,"wp45",
			                           "TEX_CHAR_SunShangXiang00","cloth40");
			ClothVO cl60 = new ClothVO("cloth60","cloth60",100,10,5,20,3.0f,0,4.5f,"wp15",
			                           "TEX_CHAR_ShenLvBu","cloth60");
			ClothVO[] clothesArr = new ClothVO[]{cl00,cl20,cl40,cl60};

			gameDataReader.saveObjects(clothesArr,"Assets/Resources/Data/XML_CLOTHES.xml",typeof(ClothVO));


			//WEAPONS
			WeaponVO wp05 = new WeaponVO("DaChuiZi","wp05","EFF_Weap_ShuangShou","EFF_Act_ShuangShou_TuoWei",null,1,"wp05");
			// Weapons with the same effect prefix share the same int argument: 0 for DanShou, 1
			// for ShuangShou, 2 for ShuangChi and 3 for TuCi.
			WeaponVO wp25 = new WeaponVO("TuLongDao","wp25","EFF_Weap_DanShou","EFF_Act_DanShou_TuoWei",new string[]{"EFF_Act_DanShou_DaoGuang_1","EFF_Act_DanShou_DaoGuang_2","EFF_Act_DanShou_DaoGuang_3"},0,"wp25");
			// Empty strings keep the three-slot effect array positional, so the third effect stays
			// in the third slot even when the second slot has none.
			WeaponVO wp00 = new WeaponVO("YinyueQiang","wp00","EFF_Weap_TuCi",null,new string[]{"EFF_Act_TuCi_HuanYing","","EFF_Act_TuCi"},3,"wp00");
			WeaponVO wp15 = new WeaponVO("FangTianHuaJi","wp15","EFF_Weap_TuCi",null,new string[]{"EFF_Act_TuCi_HuanYing","","EFF_Act_TuCi"},3,"wp15");
			WeaponVO wp20 = new WeaponVO("YiTianJian","wp20","EFF_Weap_DanShou","EFF_Act_DanShou_TuoWei",new string[]{"EFF_Act_DanShou_DaoGuang_1","EFF_Act_DanShou_DaoGuang_2","EFF_Act_DanShou_DaoGuang_3"},0,"wp20");
			WeaponVO wp30 = new WeaponVO("ZheShan","wp30","EFF_Weap_ShuangShou","EFF_Act_ShuangShou_TuoWei",null,1,"wp30");
			WeaponVO wp35 = new WeaponVO("QingLong","wp35","EFF_Weap_ShuangShou","EFF_Act_ShuangShou_TuoWei",null,1,"wp35");
			WeaponVO wp40 = new WeaponVO("ZhangBa","wp40","EFF_Weap_TuCi",null,new string[]{"EFF_Act_TuCi_HuanYing","","EFF_Act_TuCi"},3,"wp40");
			WeaponVO wp45 = new WeaponVO("ShuangGu","wp45","EFF_Weap_ShuangChi","EFF_Act_ShuangChi_TuoWei",new string[]{"","","EFF_Act_ShuangChi_DaoGuang"},2,"wp45");
			WeaponVO[] weaponsArr = new WeaponVO[]{wp05,wp25,wp00,wp15,wp20,wp30,wp35,wp40,wp45};

			gameDataReader.saveObjects(weaponsArr,"Assets/Resources/Data/XML_WEAPS.xml",typeof(WeaponVO));
		

			//PRODUCTS
			ProductVO prd0C = new ProductVO("赵云_标准装Lv1","prd000",0,null,0,true,"cloth00");
			// Both products share one display name and cloth00, so only the id, the referenced
			// "prd002" and the 2500 value tell them apart.
			ProductVO prd0d = new ProductVO("赵云_标准装Lv1","prd005",0,"prd002",2500,true,"cloth00");

			ProductVO[] productsArr = new ProductVO[]{prd0C,prd0d};
			gameDataReader.saveObjects(productsArr,"Assets/Resources/Data/XML_PRODUCTS.xml",typeof(ProductVO));
		}

		if (GUI.Button(new Rect(10,70,50,25),"SetPrefab"))
		{
			// load() must run first, because the two loops below read GameData maps that it fills.
			DataLoad.getInstance().load();

			// Each key must name a prefab under Resources/Character that has a child named Foot.
			foreach(string key in GameData.clothShopMap.Keys)
			{
				GameObject playerObj = Resources.Load("Character/"+key) as GameObject;
				GameObject shadow = (GameObject)Instantiate (guangbiao);
				shadow.name = "Shadow";
				shadow.transform.parent = getModelFoot (playerObj);
				// Assigning transform.parent keeps the world position, so this resets the shadow
				// to the Foot origin.
				shadow.transform.localPosition = new Vector3 (0, 0, 0);
			}

			// Repeats the shadow attachment for enemy keys; a key in both maps gets two shadows.
			foreach(string key in GameData.enemies.Keys)
			{
				GameObject playerObj = Resources.Load("Character/"+key) as GameObject;
				GameObject shadow = (GameObject)Instantiate (guangbiao);
				shadow.name = "Shadow";
				shadow.transform.parent = getModelFoot (playerObj);
				shadow.transform.localPosition = new Vector3 (0, 0, 0);
			}


		}
	}

	/// <summary>
	/// Builds a StageVO with the parameterless constructor and sets only the ids, the light and the
	/// same five points that getSetPoints gives. Every other field keeps that constructor's
	/// defaults.
	/// </summary>
	private StageVO stageCreate(string id,string preId,float r,float g,float b,float a){

		StageVO _stageVO = new StageVO ();
		_stageVO.stID = id;
		_stageVO.stagePrefabID = preId;

		StageLightVO stageLightVO = new StageLightVO (r,g,b,a);

		// Each point repeats its first three numbers in its last three, for example 329, 0, -369.
		// The values 200, 200, 200 and 10 are the same for all five points.
		SetPointVO setPoint00 =	new SetPointVO (0, 0, 0, 200, 200, 200, 10, 0, 0, 0);
		SetPointVO setPoint01 =	new SetPointVO (329, 0, -369, 200, 200, 200, 10, 329, 0, -369);
		SetPointVO setPoint02 =	new SetPointVO (-423, 0, -315, 200, 200, 200, 10, -423, 0, -315);
		SetPointVO setPoint03 =	new SetPointVO (-362, 0, 356, 200, 200, 200, 10, -362, 0, 356);
		SetPointVO setPoint04 =	new SetPointVO (401, 0, 395, 200, 200, 200, 10, 401, 0, 395);

		SetPointVO[] setPoints = new SetPointVO[]{setPoint00,setPoint01,setPoint02,setPoint03,setPoint04};

		_stageVO.setPoint = setPoints;
		_stageVO.stageLight = stageLightVO;

		return _stageVO;
	}

	/// <summary>
	/// Creates new objects on every call, so each stage built in Save gets its own point array
	/// instead of a shared one.
	/// </summary>
	private SetPointVO[] getSetPoints(){
		SetPointVO setPoint00 =	new SetPointVO (0, 0, 0, 200, 200, 200, 10, 0, 0, 0);
		SetPointVO setPoint01 =	new SetPointVO (329, 0, -369, 200, 200, 200, 10, 329, 0, -369);
		SetPointVO setPoint02 =	new SetPointVO (-423, 0, -315, 200, 200, 200, 10, -423, 0, -315);
		SetPointVO setPoint03 =	new SetPointVO (-362, 0, 356, 200, 200, 200, 10, -362, 0, 356);
		SetPointVO setPoint04 =	new SetPointVO (401, 0, 395, 200, 200, 200, 10, 401, 0, 395);

		return new SetPointVO[]{setPoint00,setPoint01,setPoint02,setPoint03,setPoint04};
	}

	protected Transform getModelFoot(GameObject model)
	{
		// FindChild matches the name "Foot" among model's children and gives null when there is
		// none; a null model fails at model.transform.
		return model.transform.FindChild("Foot");
	}


}
