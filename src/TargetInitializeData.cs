using UnityEngine;

/// <summary>
/// Shows the briefing of the stage picked on the level select screen: the briefing frame, whose
/// buttons TargetEvents serves, and the stage's goal filled in as PauseInit does in battle.
/// </summary>
public class TargetInitializeData : MonoBehaviour
{
	public GameObject targetFrame;

	public GameObject targetType0;
	public GameObject targetType1;
	public GameObject targetType2;
	public GameObject targetType3;

	/// <summary>
	/// Set by GlideEvents from the chosen stage before CreateTarget; PauseInit reads them again in
	/// battle.
	/// </summary>
	public static int typeId;
	public static int killEnemyCount;
	public static int TimeCount;

	public void CreateTarget()
	{
		GameObject frame = (GameObject)Instantiate(targetFrame);
		frame.transform.position = new Vector3(0f, 0f, -8f);

		SpriteText spriteText = null;
		GameObject targetObj = null;
		if (typeId == 0) {
			targetObj = (GameObject)Instantiate(targetType0);
			spriteText = targetObj.transform.FindChild("Target_Type10").GetComponent<SpriteText>();
			spriteText.Text = TimeCount + spriteText.text;
		} else if (typeId == 1) {
			targetObj = (GameObject)Instantiate(targetType1);
			spriteText = targetObj.transform.FindChild("Target_Type11").GetComponent<SpriteText>();
			string temp = spriteText.text;
			spriteText.Text = TimeCount + temp.Substring(0, temp.IndexOf("/")) + killEnemyCount + temp.Substring(temp.IndexOf("/") + 1);
		} else if (typeId == 2) {
			targetObj = (GameObject)Instantiate(targetType2);
			spriteText = targetObj.transform.FindChild("Target_Type12").GetComponent<SpriteText>();
			spriteText.Text = TimeCount + spriteText.text;
		} else if (typeId == 3) {
			targetObj = (GameObject)Instantiate(targetType3);
		}
		if (targetObj != null) {
			targetObj.transform.position = frame.transform.position + new Vector3(0, 0, -0.1f);
			targetObj.transform.parent = frame.transform;
		}
	}
}
