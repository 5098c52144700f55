using UnityEngine;

/// <summary>
/// Shows the frame rate averaged over each updateInterval, refreshed once per interval.
/// </summary>
public class FPSDisplayScript : MonoBehaviour
{
	private float accum = 0; // FPS accumulated over the interval
	private int frames = 0; // Frames drawn over the interval
	private float timeleft; // Left time for current interval
	private float fps;
	
	// Update Interval
	public float updateInterval = 0.5f;
	
	// Use this for initialization
	void Start ()
	{
		timeleft = updateInterval;
	}
	
	// Update is called once per frame
	void Update ()
	{
		
		// Update Depth and Counter
		timeleft -= Time.deltaTime;
		// Adds this frame's rate scaled by timeScale, e.g. deltaTime 0.02 at timeScale 1 adds 50.
		accum += Time.timeScale / Time.deltaTime;
		++frames;
		
		// Interval
		if( timeleft <= 0.0 )
		{
			// Mean of the per-frame rates collected since the last reset.
			fps = accum / frames;
			
			// Reset
			timeleft = updateInterval;
			accum = 0.0F;
			frames = 0;
		}
	}
	
	void OnGUI()
	{
		GUI.Label ( new Rect(0, 0, 100, 100), "FPS : " + fps.ToString() );
	}
}
