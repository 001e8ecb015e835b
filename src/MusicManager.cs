/*
 * Global audio player reached through a static Instance: it holds one AudioSource for music and
 * one for each sound effect. PlaySound maps a SoundType to its source and restarts it, and plays
 * nothing while UIManager has sound disabled.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour {

	/// <summary>
	/// Set by the first MusicManager to wake; later ones log an error and leave it unchanged.
	/// </summary>
	public static MusicManager Instance;

	public enum MusicType
	{
		MusicNone = 0,
		MusicMenu = 1,
		MusicPlay = 2,
	};
	
	/// <summary>
	/// AudioSourceByType maps each of these values to a matching AudioSource field.
	/// </summary>
	public enum SoundType
	{
		SoundJump = 0,
		SoundQuickFall = 1,
		SoundEat = 2,
		SoundFire = 3,
		SoundHit = 4,
		SoundBombHit = 5,
		SoundFail = 6,
		SoundNewRecord = 7,
		
		SoundAwardHappy = 8,//奖励_快乐
		
		SoundBtnTap = 9,
	};

	
	public AudioSource musicAudioSource;

	public AudioSource soundJump;
	public AudioSource soundQuickFall;
	public AudioSource soundEat;
	public AudioSource soundFire;
	public AudioSource soundHit;
	public AudioSource soundBombHit;
	public AudioSource soundFail;
	public AudioSource soundNewRecord;
	public AudioSource soundAwardHappy;
	public AudioSource soundBtnTap;
	
	private MusicType m_playType;
	public MusicType musicType
	{
		// Changing the type stops the current music before the new type is stored; this setter
		// does not start playback.
		set { musicAudioSource.Stop();m_playType = value; }
		get { return m_playType; }
	}

	void Awake ()
	{
		if (Instance != null) {
			Debug.LogError("More than one DMMusicManager found in the scene");
			return;
		}

		Instance = this;
	}

	// Update is called once per frame
	void Update () {}

	public void PlaySound (SoundType soundType)
	{
		AudioSource audioSource = AudioSourceByType(soundType);
		// A source left unassigned only logs a warning, so a missing clip never throws.
		if (!audioSource) {
			Debug.LogWarning("Miss AudioSource for " + soundType.ToString());
			return;
		}

		// The source lookup comes before the sound setting check, so missing sources are reported
		// even while muted.
		if (!UIManager.Instance.EnableSound) {
			return;
		}
		// Stopping first makes a repeated sound restart from the beginning instead of being
		// ignored while it is already playing.
		audioSource.Stop();
		audioSource.Play();
	}

	AudioSource AudioSourceByType (SoundType soundType)
	{
		if (soundType == SoundType.SoundJump) {
			return soundJump;
		} else if (soundType == SoundType.SoundQuickFall) {
			return soundQuickFall;
		} else if (soundType == SoundType.SoundEat) {
			return soundEat;
		} else if (soundType == SoundType.SoundFire) {
			return soundFire;
		} else if (soundType == SoundType.SoundHit) {
			return soundHit;
		} else if (soundType == SoundType.SoundBombHit) {
			return soundBombHit;
		} else if (soundType == SoundType.SoundFail) {
			return soundFail;
		} else if (soundType == SoundType.SoundNewRecord) {
			return soundNewRecord;
		} else if (soundType == SoundType.SoundAwardHappy) {
			return soundAwardHappy;
		} else if (soundType == SoundType.SoundBtnTap) {
			return soundBtnTap;
		}
		// Reached for values outside the enum, for example one cast from an integer; PlaySound
		// then logs a warning.
		return null;
	}
}
