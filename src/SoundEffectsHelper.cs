/*
 * Static-instance sound player. Each public method picks a clip and hands it to MakeSound, which
 * plays it at this object's position only when the Music preference is 1. The two random pickers
 * rely on Random.Range's exclusive upper bound for integers.
 */
using UnityEngine;

public class SoundEffectsHelper : MonoBehaviour {

	public static SoundEffectsHelper Instance;

	public AudioClip Alright;
	
	public AudioClip AsYouWish;
	
	public AudioClip YesSir;
	
	public AudioClip Affirmative;
	
	public AudioClip Attack;

	public AudioClip EnemySpotted;

	public AudioClip ArrowRelease;

	public AudioClip Dead;
	
	public AudioClip Victory;
	
	public AudioClip GameOver;
	
	public AudioClip No;

	public AudioClip ClickSound;
	
	public AudioClip ActionSound;

	public	AudioClip EnemySound_What;

	/// <summary>
	/// Volume shared by every clip; nothing here changes it.
	/// </summary>
	static float Volume = 1f;
	
	public AudioClip ButtonClick;

	public	AudioClip PlayerDieSound;

	void Awake () 
	{
		Instance = this;
	}
	
	public void ButtonClickSoundEffect()
	{
		MakeSound(ButtonClick);	
	}

	public	void PlayerMovementSounds()
	{
		// Range(0,4) returns 0 to 3, so each of the four replies plays one time in four.
		int rand = Random.Range(0,4);
		
		if(rand == 0)
		{
			MakeSound(Alright);	
		}
		else if(rand == 1)
		{
			MakeSound(AsYouWish);	
		}
		else if(rand == 2)
		{
			MakeSound(YesSir);	
		}
		else
		{
			MakeSound(Affirmative);	
		}
	}

	public	void PlayerAttackSounds()
	{
		// Range(0,3) returns 0 to 2, so Attack plays one time in three and EnemySpotted two times
		// in three.
		int rand = Random.Range(0,3);
		
		if(rand == 0)
		{
			MakeSound(Attack);	
		}
		else
		{
			MakeSound(EnemySpotted);	
		}
	}

	public	void DeadSound()
	{
		MakeSound(Dead);
	}

	public	void ArrowReleaseSound()
	{
		MakeSound(ArrowRelease);	
	}
	
	public void VictorySound()
	{
		MakeSound(this.Victory);
	}
	
	public void GameOverSound()
	{
		MakeSound(GameOver);
	}
	
	public void NoSound()
	{
		MakeSound(No);	
	}
	
	public void ClickSoundEffect()
	{
		MakeSound(ClickSound);	
	}
	
	public void ActionSoundEffect()
	{
		MakeSound(ActionSound);	
	}
	
	public	void EnemySound_WhatEffect()
	{
		MakeSound(EnemySound_What);	
	}
	
	public void PlayerDieSoundEffect()
	{
		MakeSound(PlayerDieSound);
	}
	
	void MakeSound(AudioClip originalClip)
	{
		if(PlayerPrefs.GetInt("Music") == 1)
		{
			// PlayClipAtPoint makes a temporary AudioSource for each call, so overlapping sounds
			// don't cut each other off.
			AudioSource.PlayClipAtPoint(originalClip, transform.position, Volume);
		}
	}
}
