/*
 * Plays background music and sound effects through two AudioSources and keeps one shared Instance
 * alive across scenes. The on/off flags in StaticVariables, 1 or 0, set the volumes. Music changes
 * start silent and fade up over three seconds through iTween calling updateVolumeItween.
 */
using UnityEngine;



public class SoundsHandler : MonoBehaviour
{
	public static SoundsHandler Instance;

	
	[SerializeField]
	AudioSource _BGSoundsource, _EffectsSoundssource;

	#region SOUND FILE INITIALISATION
	//BACK GROUND SOUNDS CLIP
	public AudioClip[] _BGSounds;
	//EFFECTS
	public AudioClip _ButtonSound, _LFSound, _LCSound, _LF_RESUMESound;

	// ARROW INTERACTION SOUNDS
	public AudioClip _ArrowPull, _ArrowHit, _ArrowRelease;

	private float BGVolume = 0.5f;
	/// <summary>
	/// Starts as NOSound, so a first request for NOSound returns before stopping anything.
	/// </summary>
	private eBGSoundSource mState = eBGSoundSource.NOSound;
	#endregion


	void Awake ()
	{
		// A later copy, as when its scene loads again, removes itself and the kept one plays on.
		if (Instance != null && Instance != this) {
			Destroy (gameObject);
			return;
		}
		Instance = this;
		// Keeps this object when scenes load.
		DontDestroyOnLoad (this);
		SetSoundOnAwake ();
	}


	public void ChangeMusicState ()
	{
		if (StaticVariables.iMusicStatus == 1) {
			StaticVariables.iMusicStatus = 0;
		} else {
			StaticVariables.iMusicStatus = 1;
		}
		// Here the volume becomes a full 0 or 1, not the capped values used elsewhere.
		BGVolume = StaticVariables.iMusicStatus;
		updateVolumeItween (BGVolume);
	}

	public void ChangeSoundState ()
	{
		if (StaticVariables.iSoundStatus == 1) {
			StaticVariables.iSoundStatus = 0;
		} else {
			StaticVariables.iSoundStatus = 1;
		}

		_EffectsSoundssource.volume = StaticVariables.iSoundStatus;
	}

	void SetSoundOnAwake ()
	{
		_EffectsSoundssource.volume = StaticVariables.iSoundStatus;
		// Music at start is capped at half volume.
		BGVolume = (Mathf.Min (StaticVariables.iMusicStatus, .5f));
		updateVolumeItween (BGVolume);
	}

	public void OnChangeBGSound (eBGSoundSource mSource)
	{
		if (mState == mSource) {					// AVOIDING UNNECESSARY CALLS
			return;
		}
		mState = mSource;
		if (mSource == eBGSoundSource.NOSound) {
			_BGSoundsource.Stop ();
			return;
		}
		// The enum's numeric value indexes _BGSounds, so the clip order must match the enum.
		_BGSoundsource.clip = _BGSounds [(int)mSource];
		_BGSoundsource.Play ();
		// Playback starts silent, and FadeVolumeOfBG below raises it to BGVolume.
		_BGSoundsource.volume = 0;
		BGVolume = Mathf.Min (StaticVariables.iMusicStatus, .5f);
		if (mSource == eBGSoundSource.GamePlay) {							// LOWERING BACKGROUND MUSIC ON GAMEPLAY
			// During gameplay the music is capped at a quarter volume.
			BGVolume = Mathf.Min (StaticVariables.iMusicStatus, .25f);
		}
		FadeVolumeOfBG (false);
	}


	public void FadeVolumeOfBG (bool FadeOut)
	{
		float temp = 0;

		if (FadeOut) {
			temp = 0;
		} else {
			temp = BGVolume;
		}

		// The fade starts from the current volume, so a fade that is interrupted continues from
		// where it stopped.
		iTween.ValueTo (gameObject, iTween.Hash ("from", _BGSoundsource.volume,
			"to", temp,
			"time", 3.0f,
			"easetype", iTween.EaseType.linear,
			"onupdate", "updateVolumeItween",
			"onupdatetarget", gameObject));
	}

	public void updateVolumeItween (float vl)
	{
		_BGSoundsource.volume = vl;
	}
	public void OnPlayEffect (eEffectSoundSource mEffects)
	{
		switch (mEffects) {
		case eEffectSoundSource.Button:
			{
				PlayButtonSound ();
				break;
			}
		case eEffectSoundSource.LevelFail:
			{
				PlayLevelFail ();
				break;
			}
		case eEffectSoundSource.LevelFailResume:
			{
				PlayLevelFailResume ();
				break;
			}
		case eEffectSoundSource.LevelComplete:
			{
				PlayLevelComplete ();
				break;
				}			// ARROW INTERACTION SOUNDS
		case eEffectSoundSource.ArrowHit:{
				PlayArrowHit ();break;
			}
		case eEffectSoundSource.ArrowPull:{
				PlayArrowPull ();break;
			}
		case eEffectSoundSource.ArrowRelease:{
				PlayArrowRelease();break;
			}
		}
	}

	void PlayButtonSound ()
	{
		_EffectsSoundssource.PlayOneShot (_ButtonSound);
	}
	void PlayLevelComplete ()
	{
		_EffectsSoundssource.PlayOneShot (_LCSound);
	}

	void PlayLevelFail ()
	{
		_EffectsSoundssource.PlayOneShot (_LFSound);
	}

	void PlayLevelFailResume ()
	{
		_EffectsSoundssource.PlayOneShot (_LF_RESUMESound);
	}

	// ARROW INTERACTION SOUNDS
	void PlayArrowPull ()
	{
		_EffectsSoundssource.PlayOneShot (_ArrowPull);
	}

	void PlayArrowRelease ()
	{
		_EffectsSoundssource.PlayOneShot (_ArrowRelease);
	}

	void PlayArrowHit ()
	{
		_EffectsSoundssource.PlayOneShot (_ArrowHit);
	}
}
