/*
 * Controls audio sources by string key: audiosNames and audios are parallel arrays, and each
 * method scans audiosNames for the first entry equal to the key and acts on the source at that
 * index. When no entry matches, a method does nothing or returns its default. The play overloads
 * turn looping on, the playOnce overloads turn it off, and initAC applies the saved mute flags
 * from GameData.userData.
 */
using UnityEngine;

public class AudioControl : MonoBehaviour {

	/// <summary>
	/// Must match audiosNames entry for entry, in both length and order.
	/// </summary>
	public AudioSource[] audios;
	public AudioClip btnPress;											//按钮的音效
	public AudioClip levelUp;											//升级的音效
	public AudioClip needRecharge;										//需要充值的音效

	//---------------------------全局使用的声效
	public const string EFF_SOUND = "ES";
	//主角攻击的声音
	public const string ATK_SOUND = "AS";
	//------------------------倒计时作为背景音乐
	public const string BGM = "BGM";

	//---------------------------拾取投掷物的声音
	public const string EFF_ITEM_SOUND = "EIS";

	//播放玩家的主角声音（自定义的声音）
	public const string PLAYER_VOCAL = "PV";

	public string[] audiosNames;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Returns null when no key matches.
	/// </summary>
	public AudioSource getAudioSource(string name){
		AudioSource source = null;
		for(int i = 0 ; i < audiosNames.Length ; i++){
			if(audiosNames[i].Equals(name)){
				source = audios[i];
				break;
			}
		}
		return source;
	}

	public bool isPlaying(string name){
		// Returns false both for a stopped source and for an unknown key.
		bool isPlaying = false;
		for(int i = 0 ; i < audiosNames.Length ; i++){
			if(audiosNames[i].Equals(name)){
				isPlaying = audios[i].isPlaying;
				break;
			}
		}
		return isPlaying;
	}
	//播放一次
	public void playOnce(string name){
		for(int i = 0 ; i < audiosNames.Length ; i++){
			if(audiosNames[i].Equals(name)){
				if(!audios[i].isPlaying){
					audios[i].Play();
				}
				// Clearing loop on a source that is already playing lets it finish its current
				// pass and then stop.
				audios[i].loop = false;
				break;
			}
		}
	}
	
	public void playOnce(string name , AudioClip aClip){
		for(int i = 0 ; i < audiosNames.Length ; i++){
			if(audiosNames[i].Equals(name)){
				// While the source is busy, aClip is dropped rather than layered on top.
				if(!audios[i].isPlaying){
					audios[i].PlayOneShot(aClip);
				}
				audios[i].loop = false;
				break;
			}
		}
	}
	public void stop(string name){
		for(int i = 0 ; i < audiosNames.Length ; i++){
			if(audiosNames[i].Equals(name)){
				if(audios[i].isPlaying){
					audios[i].Stop();
				}
				break;
			}
		}
	}
	
	public void pause(string name){
		for(int i = 0 ; i < audiosNames.Length ; i++){
			if(audiosNames[i].Equals(name)){
				if(audios[i].isPlaying){
					audios[i].Pause();
				}
				return;
			}
		}
	}
	public void play(string name){
		for(int i = 0 ; i < audiosNames.Length ; i++){
			if(audiosNames[i].Equals(name)){
				if(!audios[i].isPlaying){
					audios[i].Play();
				}
				audios[i].loop = true;
				return;
			}
		}
	}

	public void play(string name , float curTime){
		for(int i = 0 ; i < audiosNames.Length ; i++){
			if(audiosNames[i].Equals(name)){
				if(!audios[i].isPlaying){
					audios[i].time = curTime;
					audios[i].Play();
				}else{
					// Pausing, setting the time and calling Play makes a source that was already
					// playing restart from curTime.
					audios[i].Pause();
					audios[i].time = curTime;
					audios[i].Play();
				}
				audios[i].loop = true;
				return;
			}
		}
	}

	public float getTime(string name){
		float time = 0f;
		for(int i = 0 ; i < audiosNames.Length ; i++){
			if(audiosNames[i].Equals(name)){
				// Also returns 0 for a paused or stopped source.
				if(audios[i].isPlaying){
					time = audios[i].time;
				}
				break;
			}
		}
		return time;
	}
	public void initAC(){
		// Loops over audios.Length but reads audiosNames[i], so audiosNames needs at least as many
		// entries.
		for(int i = 0 ; i < audios.Length ; i++){
			if(BGM.Equals(audiosNames[i])){
				audios[i].mute = GameData.userData.isMuteMusic;
				// The BGM source follows only the music mute flag and skips the rest of the loop.
				continue;
			}
			if(EFF_SOUND.Equals(audiosNames[i])){
				audios[i].volume = 0.2f;
				audios[i].playOnAwake = false;
			}
			// Every other source, the EFF_SOUND one included, follows the vocal mute flag.
			audios[i].mute = GameData.userData.isMuteVocal;
		}
	}
}
