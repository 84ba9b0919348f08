/*
 * Serializable product record; the seven-argument constructor copies each argument into the field
 * in the same position.
 */
using UnityEngine;
using System;
[Serializable]
public class ProductVO
{

	public string prdName;
	public string prdID;
	public int prdType;
	public string prdLvUpPro;
	public int prdPrice;
	public bool isLock;
	public string prdItemID;
	/// <summary>
	/// Leaves strings null, prdType and prdPrice at 0, and isLock false.
	/// </summary>
	public ProductVO(){
	}
	
	public ProductVO(string name,string id,int type,string lvUpPro,int price,bool islock , string itemID){
		this.prdName = name;
		this.prdID = id;
		this.prdType = type;
		this.prdLvUpPro = lvUpPro;
		this.prdPrice = price;
		this.isLock = islock;
		this.prdItemID = itemID;
	}
}	
