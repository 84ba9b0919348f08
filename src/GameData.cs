using System;
using System.Xml;
using System.Xml.Serialization;
using System.Text;
using System.IO;
using System.Collections.Generic;
using UnityEngine;


#region Data Object
public class GameData
{
    /// <summary>
    /// Base folder for data inside the project; the constants below are subfolder names ending in
    /// "/" so they can be joined by plain string concatenation.
    /// </summary>
    public const string BASE_PATH 	 = "Assets/Resources/Data/"; 	 // 資源路徑
	public const string DATA_PATH 	 = "MIB_DATA_XML/"; 			 // 資源路徑
    public const string RESOURCES_WEAPON = "Weapon/"; 				 // 資源武器路徑
    public const string RESOURCES_TEXTURE = "Texture/"; 			 // 資源圖檔路徑
    public const string RESOURCES_CHARACTER = "Character/"; 		 // 資源角色圖檔路徑
    public const string RESOURCES_SCENE = "Scene/"; 				 // 場景角色圖檔路徑
    public const string RESOURCES_WEAP_EFF = "WeaponEff/"; 			 // 武器特效路徑
    public const string RESOURCES_ITEM = "Item/"; 					 // 資源道具圖檔路徑
    public const string RESOURCES_ITEM_EFF = "ItemEff/"; 		 	 // 道具特效路徑
    public const string RESOURCES_BGM = "BGM/"; 					 // 背景音樂路徑
    public const string RESOURCES_CAM = "CamEff/"; 		 			 // 聚焦效果路徑
  
    /// <summary>
    /// 遊戲使用者資料
    /// </summary>
    public static PresistantVO userData;

    /// <summary>
    /// 資料是否已經被載入
    /// </summary>
    public static bool isLoaded = false;
	
	public static string currentScenePrefab = string.Empty;
	
    /// <summary>
    /// 是否第一次進入遊戲
    /// </summary>
    public static bool isFirstTimeAccessGameFlag = true;

    #region 遊戲資料
    /// <summary>
    /// 關卡資料
    /// key = 場景名稱(StageVO.scene) 
    /// </summary>
    public static Dictionary<string, StageVO> stages;

    /// <summary>
    /// 服裝資料
    /// Key = 服裝id (GameData.ProductType.Cloth->id)
    /// </summary>
    public static Dictionary<string, ClothVO> clothes;

    /// <summary>
    /// 武器資料
    /// Key = 武器id (GameData.ProductType.Weapon->id)
    /// </summary>
    public static Dictionary<string, WeaponVO> weapons;

    /// <summary>
    /// 敵人資料
    /// Key = 敵人id 
    /// </summary>
    public static Dictionary<string, EnemyVO> enemies;

    /// <summary>
    /// 武器名稱
    /// </summary>
    public static string[] weaponIDs;

    /// <summary>
    /// 商品資料
    /// Key = GameData.ProductType.Cloth	 , value = ProductVO 	<br/>
    /// Key = GameData.ProductType.Weapon->id, value = ProductVO  
    /// </summary>
    public static Dictionary<string, ProductVO> products;

    /// <summary>
    /// 角色攻擊近戰動作名稱 Key = 武器類型(任何武器都包含一種近戰動作)
    /// </summary>
    public static Dictionary<int, string[]> atkAniNames;

    /// <summary>
    /// 角色共同動作名稱 Key = 角色動作類型	<br/>
    /// befCommAniStack	= 動作播放前要被逐一加入 stack <br/>
    /// aftCommAniStack	= 動作播放後要從 stack 取出 	<br/>
    /// </summary>
    public static Dictionary<int, string[]> commondAniNames;
    #endregion

    #region 遊戲地圖
    /// <summary>
    /// key = ShopID
    /// </summary>
    public static Dictionary<string, List<ClothVO>> clothShopMap;

    /// <summary>
    /// key = ShopID
    /// </summary>
    public static Dictionary<string, List<WeaponVO>> weaponShopMap;

    /// <summary>
    /// key = 場景名稱 (StageVO.scene)
    /// </summary>
    public static Dictionary<string, List<StageVO>> sceneMap;

    /// <summary>
    /// 關卡開關值
    /// key = 場景名稱 (StageVO.scene)
    /// </summary>
    public static Dictionary<string, List<bool>> stageLockMap;

    /// <summary>
    /// 服裝開關值
    /// key = 場景名稱 (StageVO.scene)
    /// </summary>
    public static Dictionary<string, List<bool>> clothLockMap;

    /// <summary>
    /// 武器開關值
    /// key = 場景名稱 (StageVO.scene)
    /// </summary>
    public static Dictionary<string, List<bool>> weaponLockMap;

    /// <summary>
    /// 關卡對應評價
    /// key = 場景名稱 (StageVO.scene)
    /// </summary>
    public static Dictionary<string, List<int>> levelStarMap;
    #endregion

    #region 商品類型
    /// <summary>
    /// 商品類型
    /// </summary>
    public enum ProductType
    {
        /// <summary>
        /// The number values line up with the ProductType keys described for products and the shop
        /// maps.
        /// </summary>
        Cloth = 0,
        Weapon = 1
    }
    #endregion

    #region 武器類型
    /// <summary>
    /// 武器類型
    /// </summary>
    public enum WeaponType
    {
        SingleHand = 0,	// 單手
        DoubleHand = 1,	// 雙手
        TowHold = 2,	// 雙持
        Spear = 3,		// 長槍
        Gun = 4			// 遠攻
    }
    #endregion

    #region 關卡目標類型
    /// <summary>
    /// 關卡目標類型
    /// </summary>
    public enum StageTargetType
    {
        KillBoss = 0,		// 擊敗Boss(預設)
        KillNumberCount = 1,// 指定敵人為倒數計時
        AllKill = 2,		// 全殺
        Undead = 3			// 存活
    }
    #endregion

    #region 敵人類型
    /// <summary>
    /// 敵人類型
    /// </summary>
    public enum EnemyType
    {
        Soldier 	= 0,	// 敵兵
        Boss 		= 1		// 敵將, 大魔王
    }
    #endregion

    #region 遊戲結果類型
    /// <summary>
    /// 遊戲結果類型
    /// </summary>
    public enum GameFinishType
    {
        Unfinished 	= 0, 	// 未完成
        Fial 		= 1,  	// 失敗
        Success 	= 2		// 成功
    }
    #endregion
}
#endregion
#region Reader
public class GameDataReader  {
  

    public GameDataReader()
    { }

    /// <summary>
    /// 將UTF8位元陣列轉為string
    /// </summary>
    /// <param name="chars">位元陣列</param>
    /// <returns>string</returns>
    public string utf8ByteArrayToString(byte[] chars)
    {
        UTF8Encoding utf8 = new UTF8Encoding();
        string constructedString = utf8.GetString(chars);

        return constructedString;
    }

    /// <summary>
    /// 將string轉為UTF8位元陣列
    /// </summary>
    /// <param name="str">string</param>
    /// <returns>位元陣列</returns>
    public byte[] utf8StringToByteArray(String str)
    {
        UTF8Encoding utf8 = new UTF8Encoding();
        byte[] chars = utf8.GetBytes(str);

        return chars;
    }

    /// <summary>
    /// 序列化物件
    /// </summary>
    /// <param name="obj	">物件</param>
    /// <param name="clz	">類別</param>
    /// <returns>string</returns>
    public string serializeObject(object obj, Type clz)
    {
        string xmlString = null;
        MemoryStream memoryStream = new MemoryStream();

        // Serialize writes one XML document into the stream, including an XML declaration naming
        // UTF-8, so the returned string is that XML with no line breaks added by this writer.
        XmlSerializer xs = new XmlSerializer(clz);//序列化物件
        XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
        xs.Serialize(xmlTextWriter, obj);//寫入物件(序列化)
        // The writer is not flushed or closed before ToArray, so the bytes read here are only what
        // XmlSerializer has already pushed through the writer.
        memoryStream = xmlTextWriter.BaseStream as MemoryStream;
        xmlString = utf8ByteArrayToString(memoryStream.ToArray());

        return xmlString;
    }

    /// <summary>
    /// 反序列化物件
    /// </summary>
    /// <param name="str	">string</param>
    /// <param name="clz	">類別</param>
    /// <returns></returns>
    public object deserializeObject(string str, Type clz)
    {
        object obj = null;
        XmlSerializer xs = new XmlSerializer(clz);//序列化物件
        // The string is turned back into UTF-8 bytes so the serializer parses it the same way
        // serializeObject produced it.
        MemoryStream memoryStream = new MemoryStream(utf8StringToByteArray(str));
        XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
        // Deserialize reads straight from the memory stream; the text writer built above is never
        // written to.
        obj = xs.Deserialize(memoryStream);

        return obj;
    }

    /// <summary>
    /// 儲存序列化的物件
    /// </summary>
    /// <param name="obj	">物件		</param>
    /// <param name="path	">檔案路徑	</param>
    /// <param name="clz	">類別		</param>
    /// <returns></returns>
    public bool save(object obj, string path, Type clz)
    {
        bool success = true;

        try
        {
            FileInfo fileInfo = new FileInfo(path);
            // Delete does nothing when the file does not exist, so the first save works; the old
            // file is gone before the new one is written, so a failure after this point leaves no
            // file.
            fileInfo.Delete();

            Debug.Log("Delete");

            // CreateText writes UTF-8 text, matching the encoding used to serialize.
            using (StreamWriter sw = fileInfo.CreateText())
            {
                string str = serializeObject(obj, clz);
                sw.WriteLine(str);
                sw.Close();
            }
        }
        catch (Exception ex)
        {
            // Any failure in deleting, writing or serializing turns into false with a warning; the
            // writer is closed on that path too.
            success = false;
            Debug.LogWarning(ex.Message);
        }

        return success;
    }

    /// <param name="objs">物件貯列表</param>
    /// <param name="path">檔案路徑</param>
    /// <param name="clz	">類別</param>
    /// <returns></returns>
    public bool saveObjects(object[] objs, string path, Type clz)
    {
        bool success = true;

        try
        {
            FileInfo fileInfo = new FileInfo(path);
            // As in save, any earlier file is removed first so the objects are never appended to
            // old content.
            fileInfo.Delete();

            using (StreamWriter sw = fileInfo.CreateText())
            {
                // All objects are serialized as the one type clz; an object of another type makes
                // the serializer throw, the writer is closed and the whole save returns false.
                foreach (object obj in objs)
                {
                    string str = serializeObject(obj, clz);
                    sw.WriteLine(str);
                }

                sw.Close();
            }
        }
        catch (Exception ex)
        {
            success = false;
            Debug.LogWarning(ex.Message);
        }

        return success;
    }

    /// <param name="path	">檔案路徑</param>
    /// <param name="clz	">類別</param>
    /// <returns></returns>
    public object load(string path, Type clz)
    {
        object obj = null;

        try
        {
            StreamReader sr = File.OpenText(path);
            // Only the first line is read, so the stored XML must fit on one line; save writes it
            // with WriteLine, so any line break inside the XML cuts the object short and
            // deserializing fails.
            string str = sr.ReadLine();
            sr.Close();
            // On any read or parse error the warning is logged and null is returned, so callers
            // must check for null.
            obj = deserializeObject(str, clz);
        }
        catch (Exception ex)
        {
            Debug.LogWarning(ex.Message);
        }

        return obj;
    }

    /// <summary>
    /// 讀取檔案,返回 List序列化物件
    /// </summary>
    /// <param name="path	">路徑	</param>
    /// <param name="clz	">類別	</param>
    /// <returns></returns>
    public List<object> loadObjects(string path, Type clz)
    {
        List<object> result = null;

        try
        {
            using (StreamReader sr = File.OpenText(path))
            {
                string str = null;
                result = new List<object>();

                // Each line is treated as one whole object, matching saveObjects, which writes one
                // serialized object per line.
                while ((str = sr.ReadLine()) != null)
                {
                    object obj = deserializeObject(str, clz);
                    result.Add(obj);
                }

                sr.Close();
            }
        }
        catch (Exception ex)
        {
            // If reading stops partway, the objects read so far are dropped with the exception and
            // result may be an empty list or partly filled; if the file cannot be opened it stays
            // null.
            Debug.LogWarning(ex.Message);
        }

        return result;
    }

    /// <summary>
    /// 複製複製檔案 
    /// </summary>
    /// <param name="targetPath">目的路徑 (包含檔名)</param>
    /// <param name="sourcePath">被抄路徑 (包含檔名)(Resources)</param>
    public bool copyGameData(string targetPath, string sourcePath)
    {
        bool success = true;

        try
        {
            // The source path is relative to a Resources folder and has no file extension; if no
            // TextAsset is found, asset is null and the next use throws, which is caught below and
            // returns false.
            TextAsset asset = Resources.Load(sourcePath, typeof(TextAsset)) as TextAsset;

            FileInfo fileInfo = new FileInfo(targetPath);
            fileInfo.Delete();

            StreamWriter sw = fileInfo.CreateText();
            sw.Write(asset.text);
            sw.Close();

            asset = null;

            // Dropping the reference first lets UnloadUnusedAssets free the loaded text asset.
            Resources.UnloadUnusedAssets();
        }
        catch (Exception ex)
        {
            success = false;
            // This failure logs as an error, where the save and load methods only log warnings.
            Debug.LogError(ex.Message);
        }

        return success;
    }
}
#endregion
