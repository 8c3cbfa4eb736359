/*
 * Animates three UI fill bars toward per-weapon targets chosen by
 * Button_Which_Show_Weapon_OneByOne.CounterForWeapon, read every frame: counter 0 uses
 * Weapon1Range through counter 4 using Weapon5Range, with elements 0, 1 and 2 feeding Bar1, Bar2
 * and Bar3. Each bar moves at a constant rate set by time and stops exactly on its target. The
 * static Up and Down flags act as direction latches shared by all bars, and the weapon-selection
 * buttons clear them whenever the weapon changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponInfo : MonoBehaviour {


	/// <summary>
	/// Each Image needs a filled image type for fillAmount to show; their values persist between
	/// weapons, so a change animates from the old values rather than from zero.
	/// </summary>
	public Image Bar1,Bar2,Bar3;

	/// <summary>
	/// Seconds for a full 0-to-1 sweep; the per-frame step is Time.deltaTime divided by time.
	/// </summary>
	public float time;
/// <summary>
/// Down is set by the first bar that moves down and then blocks every upward move; Up does the
/// reverse. Neither is cleared in this class, so once one direction is taken, a bar needing the
/// other direction waits until NextButton or PreviousButton resets both. Down starts false as a
/// static default.
/// </summary>
public	static bool	Up = false,Down;

	/// <summary>
	/// Each array needs at least three elements, one target per bar, in fillAmount units.
	/// </summary>
	public float[] Weapon1Range;
	public float[] Weapon2Range;
	public float[] Weapon3Range;
	public float[] Weapon4Range;
	public float[] Weapon5Range;
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
			// The five counter blocks match except for the range array they read; a counter
			// outside 0 to 4 leaves all bars where they are.
			if (Button_Which_Show_Weapon_OneByOne.CounterForWeapon == 0) {

				// Exact float comparison works because the clamps below assign the target itself
				// once it is reached or passed.
				if (Bar1.fillAmount != Weapon1Range [0]) {
					// Moves down only when no bar has started moving up since the latches were
					// last cleared.
					if (Bar1.fillAmount > Weapon1Range [0] && !Up ) {
						Down =true;
						
						
						// Example: time 0.5 and deltaTime 0.02 give a step of 0.04, so going from
						// 0.8 to 0.5 takes 8 frames, the last one clamped.
						Bar1.fillAmount -= 1 / time * Time.deltaTime;
						// Clamping stops overshoot, so the next frame sees an exact match and the
						// bar halts instead of oscillating around the target.
						if(Bar1.fillAmount<Weapon1Range [0])
						{
							Bar1.fillAmount=Weapon1Range [0];
						}
					}
					// Rises only while Down is clear, so once any bar has moved down, bars below
					// their targets stay put until the flags are reset.
					if (Bar1.fillAmount < Weapon1Range [0] &&!Down) {
						
						Up =true;
						Bar1.fillAmount += 1 / time * Time.deltaTime;
						if(Bar1.fillAmount > Weapon1Range [0])
						{
							Bar1.fillAmount=Weapon1Range [0];
						}
					}
				}
				// Bars are processed in order 1, 2, 3, so the first bar that differs from its
				// target sets the latch the others then obey.
				if (Bar2.fillAmount != Weapon1Range [1]) {
					if (Bar2.fillAmount > Weapon1Range [1]&& !Up) {
						Down =true;
						Bar2.fillAmount -= 1 / time * Time.deltaTime;
						if(Bar2.fillAmount<Weapon1Range [1])
						{
							Bar2.fillAmount=Weapon1Range [1];
						}
					}
					if (Bar2.fillAmount < Weapon1Range [1] && !Down) {
						Up =true;
						Bar2.fillAmount += 1 / time * Time.deltaTime;
						if(Bar2.fillAmount > Weapon1Range [1])
						{
							Bar2.fillAmount=Weapon1Range [1];
						}
					}
				}
				if (Bar3.fillAmount != Weapon1Range [2]) {
					if (Bar3.fillAmount > Weapon1Range [2]&& !Up) {
						Down =true;
						Bar3.fillAmount -= 1 / time * Time.deltaTime;
						if(Bar3.fillAmount<Weapon1Range [2])
						{
							Bar3.fillAmount=Weapon1Range [2];
						}
					}
					if (Bar3.fillAmount < Weapon1Range [2]  && !Down) {
						Up =true;
						Bar3.fillAmount += 1 / time * Time.deltaTime;
						if(Bar3.fillAmount > Weapon1Range [2])
						{
							Bar3.fillAmount=Weapon1Range [2];
						}
					}
				}
			}
			// Counter 1: same logic with Weapon2Range.
			if (Button_Which_Show_Weapon_OneByOne.CounterForWeapon == 1) {
				
				if (Bar1.fillAmount != Weapon2Range [0]) {
					if (Bar1.fillAmount > Weapon2Range [0]&& !Up) {
						Down =true;
						Bar1.fillAmount -= 1 / time * Time.deltaTime;
						if(Bar1.fillAmount<Weapon2Range [0])
						{
							Bar1.fillAmount=Weapon2Range [0];
						}
					}
					if (Bar1.fillAmount < Weapon2Range [0]  && !Down) {
						Up =true;
						Bar1.fillAmount += 1 / time * Time.deltaTime;
						if(Bar1.fillAmount > Weapon2Range [0])
						{
							Bar1.fillAmount=Weapon2Range [0];
						}
					}
				}
				if (Bar2.fillAmount != Weapon2Range [1]) {
					if (Bar2.fillAmount > Weapon2Range [1]&& !Up) {
						Down =true;
						Bar2.fillAmount -= 1 / time * Time.deltaTime;
						if(Bar2.fillAmount<Weapon2Range [1])
						{
							Bar2.fillAmount=Weapon2Range [1];
						}
					}
					if (Bar2.fillAmount < Weapon2Range [1]  && !Down) {
						Up =true;
						Bar2.fillAmount += 1 / time * Time.deltaTime;
						if(Bar2.fillAmount > Weapon2Range [1])
						{
							Bar2.fillAmount=Weapon2Range [1];
						}
					}
				}
				if (Bar3.fillAmount != Weapon2Range [2]) {
					if (Bar3.fillAmount > Weapon2Range [2]&& !Up) {
						Down =true;
						Bar3.fillAmount -= 1 / time * Time.deltaTime;
						if(Bar3.fillAmount<Weapon2Range [2])
						{
							Bar3.fillAmount=Weapon2Range [2];
						}
					}
					if (Bar3.fillAmount < Weapon2Range [2]  && !Down) {
						Up =true;
						Bar3.fillAmount += 1 / time * Time.deltaTime;
						if(Bar3.fillAmount > Weapon2Range [2])
						{
							Bar3.fillAmount=Weapon2Range [2];
						}
					}
				}
			}
			// Counter 2 reads Weapon3Range.
			if (Button_Which_Show_Weapon_OneByOne.CounterForWeapon == 2) {
				
				if (Bar1.fillAmount != Weapon3Range [0]) {
					if (Bar1.fillAmount > Weapon3Range [0]&& !Up) {
						Down =true;
						Bar1.fillAmount -= 1 / time * Time.deltaTime;
						if(Bar1.fillAmount<Weapon3Range [0])
						{
							Bar1.fillAmount=Weapon3Range [0];
						}
					}
					if (Bar1.fillAmount < Weapon3Range [0]  && !Down) {
						Up =true;
						Bar1.fillAmount += 1 / time * Time.deltaTime;
						if(Bar1.fillAmount > Weapon3Range [0])
						{
							Bar1.fillAmount=Weapon3Range [0];
						}
					}
				}
				if (Bar2.fillAmount != Weapon3Range [1]) {
					if (Bar2.fillAmount > Weapon3Range [1]&& !Up) {
						Down =true;
						Bar2.fillAmount -= 1 / time * Time.deltaTime;
						if(Bar2.fillAmount<Weapon3Range [1])
						{
							Bar2.fillAmount=Weapon3Range [1];
						}
					}
					if (Bar2.fillAmount < Weapon3Range [1]  && !Down) {
						Up =true;
						Bar2.fillAmount += 1 / time * Time.deltaTime;
						if(Bar2.fillAmount > Weapon3Range [1])
						{
							Bar2.fillAmount=Weapon3Range [1];
						}
					}
				}
				if (Bar3.fillAmount != Weapon3Range [2]) {
					if (Bar3.fillAmount > Weapon3Range [2]&& !Up) {
						Down =true;
						Bar3.fillAmount -= 1 / time * Time.deltaTime;
						if(Bar3.fillAmount<Weapon3Range [2])
						{
							Bar3.fillAmount=Weapon3Range [2];
						}
					}
					if (Bar3.fillAmount < Weapon3Range [2]  && !Down) {
						Up =true;
						Bar3.fillAmount += 1 / time * Time.deltaTime;
						if(Bar3.fillAmount > Weapon3Range [2])
						{
							Bar3.fillAmount=Weapon3Range [2];
						}
					}
				}
			}
			// Counter 3 reads Weapon4Range.
			if (Button_Which_Show_Weapon_OneByOne.CounterForWeapon == 3) {
				
				if (Bar1.fillAmount != Weapon4Range [0]) {
					if (Bar1.fillAmount > Weapon4Range [0]&& !Up) {
						Down =true;
						Bar1.fillAmount -= 1 / time * Time.deltaTime;
						if(Bar1.fillAmount<Weapon4Range [0])
						{
							Bar1.fillAmount=Weapon4Range [0];
						}
					}
					if (Bar1.fillAmount < Weapon4Range [0]  && !Down) {
						Up =true;
						Bar1.fillAmount += 1 / time * Time.deltaTime;
						if(Bar1.fillAmount > Weapon4Range [0])
						{
							Bar1.fillAmount=Weapon4Range [0];
						}
					}
				}
				if (Bar2.fillAmount != Weapon4Range [1]) {
					if (Bar2.fillAmount > Weapon4Range [1]&& !Up) {
						Down =true;
						Bar2.fillAmount -= 1 / time * Time.deltaTime;
						if(Bar2.fillAmount<Weapon4Range [1])
						{
							Bar2.fillAmount=Weapon4Range [1];
						}
					}
					if (Bar2.fillAmount < Weapon4Range [1]  && !Down) {
						Up =true;
						Bar2.fillAmount += 1 / time * Time.deltaTime;
						if(Bar2.fillAmount > Weapon4Range [1])
						{
							Bar2.fillAmount=Weapon4Range [1];
						}
					}
				}
				if (Bar3.fillAmount != Weapon4Range [2]) {
					if (Bar3.fillAmount > Weapon4Range [2]&& !Up) {
						Down =true;
						Bar3.fillAmount -= 1 / time * Time.deltaTime;
						if(Bar3.fillAmount<Weapon4Range [2])
						{
							Bar3.fillAmount=Weapon4Range [2];
						}
					}
					if (Bar3.fillAmount < Weapon4Range [2]  && !Down) {
						Up =true;
						Bar3.fillAmount += 1 / time * Time.deltaTime;
						if(Bar3.fillAmount > Weapon4Range [2])
						{
							Bar3.fillAmount=Weapon4Range [2];
						}
					}
				}
			}
		// Counter 4, the last slot, reads Weapon5Range.
		if (Button_Which_Show_Weapon_OneByOne.CounterForWeapon == 4) {
			
			if (Bar1.fillAmount != Weapon5Range [0]) {
				if (Bar1.fillAmount > Weapon5Range [0]&& !Up) {
					Down =true;
					Bar1.fillAmount -= 1 / time * Time.deltaTime;
					if(Bar1.fillAmount<Weapon5Range [0])
					{
						Bar1.fillAmount=Weapon5Range [0];
					}
				}
				if (Bar1.fillAmount < Weapon5Range [0]  && !Down) {
					Up =true;
					Bar1.fillAmount += 1 / time * Time.deltaTime;
					if(Bar1.fillAmount > Weapon5Range [0])
					{
						Bar1.fillAmount=Weapon5Range [0];
					}
				}
			}
			if (Bar2.fillAmount != Weapon5Range [1]) {
				if (Bar2.fillAmount > Weapon5Range [1]&& !Up) {
					Down =true;
					Bar2.fillAmount -= 1 / time * Time.deltaTime;
					if(Bar2.fillAmount<Weapon5Range [1])
					{
						Bar2.fillAmount=Weapon5Range [1];
					}
				}
				if (Bar2.fillAmount < Weapon5Range [1]  && !Down) {
					Up =true;
					Bar2.fillAmount += 1 / time * Time.deltaTime;
					if(Bar2.fillAmount > Weapon5Range [1])
					{
						Bar2.fillAmount=Weapon5Range [1];
					}
				}
			}
			if (Bar3.fillAmount != Weapon5Range [2]) {
				if (Bar3.fillAmount > Weapon5Range [2]&& !Up) {
					Down =true;
					Bar3.fillAmount -= 1 / time * Time.deltaTime;
					if(Bar3.fillAmount<Weapon5Range [2])
					{
						Bar3.fillAmount=Weapon5Range [2];
					}
				}
				// Last upward move in the frame; a bar held at its old value by the latch is
				// retested every frame until a button press clears Up and Down.
				if (Bar3.fillAmount < Weapon5Range [2]  && !Down) {
					Up =true;
					Bar3.fillAmount += 1 / time * Time.deltaTime;
					if(Bar3.fillAmount > Weapon5Range [2])
					{
						Bar3.fillAmount=Weapon5Range [2];
					}
				}
			}
		}
	}
}
