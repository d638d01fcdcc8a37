/*
 * Alternates one material's colour between colorOn and colorOff, holding each for timeOn and
 * timeOff seconds. With waitForArm, the timer stays frozen after a restart until ArmMine is
 * called.
 */
using UnityEngine;

public class ColorBlink : MonoBehaviour {
	
	public Color colorOn;
	public Color colorOff;
	public float timeOn;
	public float timeOff;
	public int colorIndex;
	public bool waitForArm;
	
	private float timeLeft = 0f;
	
	private bool blinkOn = false;
	
	private float timeMultiplier = 1f;
	
	// Use this for initialization
	void Start () {
		
	}
	
	void Restart()
	{
		timeLeft = 0f;
		blinkOn = false;
		renderer.materials[colorIndex].color = colorOff;
		if(waitForArm)
		{
			timeMultiplier = 0f;
		}
		else
		{
			timeMultiplier = 1f;
		}
	}
	
	// Update is called once per frame
	void Update () {
		timeLeft -= Time.deltaTime*timeMultiplier;
		
			if(timeLeft<0f)
			{
				blinkOn = !blinkOn;
				Color useThis;
				
				if(blinkOn)
				{
					// Adding the phase time instead of resetting carries any overshoot into the
					// next phase.
					timeLeft+=timeOn;
					useThis = colorOn;
				}
				else
				{
					timeLeft+=timeOff;
					useThis = colorOff;
				}
				renderer.materials[colorIndex].color = useThis;
			}
			
			
	}
	
	void ArmMine()
	{
		timeMultiplier = 1f;
	}
}
