/*
 * Draws a full-screen texture on every GUI pass, with alpha ramping toward 1 or 0 by FadeDer.
 * LevelLoaders fades in, waits fadeSpeed seconds and then loads the scene asynchronously, and the
 * sceneLoaded handler fades back out.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class LoadLevel : MonoBehaviour {

	public Texture2D FadeOut;
	public float fadeSpeed=0.8f;
	
	int drawDebth = -1000;
	float alpha = 1f;
	int FadeDer = -1;
	void OnGUI () 
	{


		alpha += FadeDer * fadeSpeed * Time.deltaTime;
		alpha = Mathf.Clamp01(alpha);
		
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
		GUI.depth = drawDebth;
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), FadeOut);
	}
	
	public float beginFade(int diriction)
	{
		FadeDer = diriction;
		return fadeSpeed;
	}
	
	
	public void LevelLoaders(string levelName){
		Time.timeScale = 1;
		StartCoroutine (Loader(levelName));
	}

	void OnEnable()
	{
		SceneManager.sceneLoaded += OnLevelFinishedLoading;
	}

	void OnDisable()
	{
		SceneManager.sceneLoaded -= OnLevelFinishedLoading;
	}
	void OnLevelFinishedLoading(Scene scene, LoadSceneMode mode)
	{
		Time.timeScale = 1;
		beginFade (-1);

	}
	 IEnumerator Loader (string levelName) {
		beginFade (1);
		// Alpha rises by fadeSpeed per second, so a full ramp takes 1/0.8 = 1.25 s, while this
		// wait lasts 0.8 s.
		yield return new WaitForSeconds (fadeSpeed);
		SceneManager.LoadSceneAsync (levelName);
	}
}
