/*
 * Serializable record of a position, a box size, a total count and a second create position.
 */
using System;
using UnityEngine;
[Serializable]
public class SetPointVO
{
	public float x;
	public float y;
	public float z;
	public float length;
	public float height;
	public float width;
	public int total;
	public float createX;
	public float createY;
	public float createZ;
	public SetPointVO(){
		
	}
	/// <summary>
	/// The size arguments arrive as l, h, w and map to length, height and width.
	/// </summary>
	public SetPointVO(float x,float y,float z,float l,float h , float w, int total , float cx , float cy , float cz){
		this.x = x;
		this.y = y;
		this.z = z;
		this.length = l;
		this.height = h;
		this.width = w;
		this.total = total;
		this.createX = cx;
		this.createY = cy;
		this.createZ = cz;
	}
}
