/*
 * Shows the saved mute settings by tinting two objects once at Start: mid-gray 0.5 when a sound is
 * on and dark 0.2 when it is muted.
 */
using UnityEngine;

public class GameSetupInit : MonoBehaviour
{
    public GameObject curSoundObj;
    public GameObject curMusicObj;
    // Use this for initialization
    void Start()
    {
        // isMuteVocal drives the sound object and isMuteMusic the music object. Only Start sets
        // these colors.
        if (!GameData.userData.isMuteVocal)
        {
            curSoundObj.renderer.material.color = new Color(0.5f, 0.5f, 0.5f);
        }
        else
        {
            curSoundObj.renderer.material.color = new Color(0.2f, 0.2f, 0.2f);
        }

        if (!GameData.userData.isMuteMusic)
        {
            curMusicObj.renderer.material.color = new Color(0.5f, 0.5f, 0.5f);
        }
        else
        {
            curMusicObj.renderer.material.color = new Color(0.2f, 0.2f, 0.2f);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
