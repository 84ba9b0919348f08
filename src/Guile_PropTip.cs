/*
 * Component whose Start and Update have empty bodies, so it has no behavior.
 */
using UnityEngine;

public class Guile_PropTip : MonoBehaviour {

	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}
}
