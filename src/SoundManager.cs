/*
 * Plays music and sound effects from two AudioSource arrays indexed by SOUND_ID. BGM IDs 1 to 3
 * map to SOUND_BGM[0..2] by subtracting 1, and SE IDs 1000 to 1002 map to SOUND_SE[0..2] by
 * subtracting SE_0001, so each array needs three sources in enum order. nowPlayBGMID tracks the
 * playing track. The volume methods mute or restore every source and can save that choice.
 */
using UnityEngine;

public class SoundManager : Singleton<SoundManager> 
{
	[SerializeField] private AudioSource[] SOUND_BGM;
	[SerializeField]private AudioSource[] SOUND_SE;
	/// <summary>
	/// Holds SOUND_NONE while no BGM plays; PlayBGM sets it and the stop methods clear it.
	/// </summary>
	private SoundManager.SOUND_ID nowPlayBGMID;
	public enum  SOUND_ID {
		SOUND_NONE		= 0		//サウンドなし=0
		,BGM_0001		= 1		//BGM
		,BGM_0002		= 2
		,BGM_0003		= 3
		,BGM_MAX		= 4

			,SE_0001		= 1000		//SE
			,SE_0002		= 1001
			,SE_0003		= 1002
			,SE_MAX			= 1003
		}
	
	//BGM
	/// <summary>
	/// BGM再生.
	/// </summary>
	/// <param name="_sID">S identifier.</param>
	public void PlayBGM(SoundManager.SOUND_ID _sID){
		// Asking for the track already playing leaves it running instead of restarting it; only
		// the volume is reapplied.
		if(nowPlayBGMID != _sID)
		{
			StopAllBGM();
			// For example, BGM_0002 (2) plays SOUND_BGM[1].
			SOUND_BGM[(int)_sID - 1].Play();
			nowPlayBGMID = _sID;
		}


		// Volume follows the saved sound flag on every call (restored at 1, lowered at 0); passing
		// false leaves the saved setting untouched.
		if(DataManager.Instance.IS_SOUND_ON == 1){
			VOLUME_ON(false);
		}else{
			VOLUME_OFF(false);
		}

	}
	/// <summary>
	/// BGM停止.
	/// </summary>
	public void StopBGM(SoundManager.SOUND_ID _sID = SoundManager.SOUND_ID.SOUND_NONE){
		// Stops the given track and also the one nowPlayBGMID names, so with no argument only the
		// current track stops.
		if(_sID != SoundManager.SOUND_ID.SOUND_NONE){
			SOUND_BGM[(int)_sID - 1].Stop();
		}

		if(nowPlayBGMID != SoundManager.SOUND_ID.SOUND_NONE)
		{
			SOUND_BGM[(int)nowPlayBGMID - 1].Stop();
			nowPlayBGMID = SoundManager.SOUND_ID.SOUND_NONE;
		}
	}

	/// <summary>
	/// 全BGMの再生を停止.
	/// </summary>
	public void StopAllBGM(){
		// i runs from 1 to BGM_MAX - 1 = 3, stopping SOUND_BGM[0..2].
		for(int i = 1;i < (int)SoundManager.SOUND_ID.BGM_MAX;i++){
			SOUND_BGM[i - 1].Stop();
		}

		nowPlayBGMID = SoundManager.SOUND_ID.SOUND_NONE;
	}
    
	void Start()
	{
		for(int i = 1; i < (int)SOUND_ID.BGM_MAX; i++)
		{
			SOUND_BGM[i - 1].pitch = 1;
		}
        
		// SE_MAX - SE_0001 gives the SE count: 1003 - 1000 = 3 sources.
		for(int i = 0; i < (int)SOUND_ID.SE_MAX - (int)SOUND_ID.SE_0001; i++)
		{
			SOUND_SE[i].pitch = 1;
		}
	}


	/// <summary>
	/// SE再生.
	/// </summary>
	public void PlaySE(SoundManager.SOUND_ID _sID){
		// SE_0003 (1002) minus 1000 selects SOUND_SE[2]. PlayOneShot lets repeated calls overlap
		// on one source.
		AudioClip _sound = SOUND_SE[(int)_sID - (int)SOUND_ID.SE_0001].clip;
		// Pitch goes back to 1 because PlaySE_PitchShifter may have changed it on this source.
		SOUND_SE[(int)_sID - (int)SOUND_ID.SE_0001].pitch = 1;
		SOUND_SE[(int)_sID - (int)SOUND_ID.SE_0001].PlayOneShot(_sound);
	}

	/// <summary>
	/// SE再生 ピッチ変更あり.
	/// </summary>
	public void PlaySE_PitchShifter(SoundManager.SOUND_ID _sID, float _pitch){
		AudioClip _sound = SOUND_SE[(int)_sID - (int)SOUND_ID.SE_0001].clip;
		SOUND_SE[(int)_sID - (int)SOUND_ID.SE_0001].pitch = _pitch;
		SOUND_SE[(int)_sID - (int)SOUND_ID.SE_0001].PlayOneShot(_sound);
	}



	/// <summary>
	/// サウンドボリュームOFF
	/// </summary>
	public void VOLUME_OFF(bool _isSetPrefs){
		for(int i = 1; i < (int)SOUND_ID.BGM_MAX; i++)
		{
			SOUND_BGM[i - 1].volume = 0.0f;
		}

		for(int i = (int)SOUND_ID.SE_0001; i < (int)SOUND_ID.SE_MAX; i++)
		{
			SOUND_SE[i - (int)SOUND_ID.SE_0001].volume = 0.0f;
		}
		// Only true stores the choice, in DataManager and in PlayerPrefs under IS_SOUND_ON.
		if(_isSetPrefs){
			DataManager.Instance.IS_SOUND_ON = 0; //BGM再生用フラグ
			PlayerPrefs.SetInt("IS_SOUND_ON", 0);
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// サウンドボリュームON
	/// </summary>
	public void VOLUME_ON(bool _isSetPrefs){

		for(int i = 1; i < (int)SOUND_ID.BGM_MAX; i++)
		{
				SOUND_BGM[i - 1].volume = 1.0f;

		}

		for(int i = (int)SOUND_ID.SE_0001; i < (int)SOUND_ID.SE_MAX; i++)
		{
			SOUND_SE[i - (int)SOUND_ID.SE_0001].volume = 1.0f;
		}


		if(_isSetPrefs){
			DataManager.Instance.IS_SOUND_ON = 1; //BGM再生用フラグ
			PlayerPrefs.SetInt("IS_SOUND_ON", 1);
			PlayerPrefs.Save();
		}

	}


}
