/*
 * Serializable group of four float channels, R, G, B and A, copied from the constructor's
 * arguments.
 */
using System;
using UnityEngine;
[Serializable]
public class StageLightVO
{
	public float R;
	public float G;
	public float B;
	public float A;
	public StageLightVO(){
		
	}
	public StageLightVO(float r,float g,float b,float a){
		this.R = r;
		this.G = g;
		this.B = b;
		this.A = a;
	}
}
