using UnityEngine;

/// <summary>
/// Debug capture on U key release.
/// </summary>
public class SuperSCR : MonoBehaviour {
	
	public int screenSizer = 4;
	
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetKeyUp(KeyCode.U))
		{
			// screenSizer multiplies the resolution: 4 on a 1280x720 screen saves 5120x2880. The
			// file is overwritten each time.
			Application.CaptureScreenshot("scr_temp.png", screenSizer);
			Debug.Log("ZROBIONO "+ Time.time);
			
		}	
	}
}
