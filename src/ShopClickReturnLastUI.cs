/*
 * The scene that the shop's return buttons load; ModelSelect until another script sets it.
 */
using UnityEngine;

public class ShopClickReturnLastUI {
	public static string lastUI = "ModelSelect";
}
