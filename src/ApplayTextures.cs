/*
 * Reads the saved level choice at startup and assigns matching textures from a Resources folder to
 * three shared materials, so every renderer using those materials shows the chosen set.
 */
using UnityEngine;

public class ApplayTextures : MonoBehaviour {
public Material RoadMat;
public Material GroundMat;
public Material SelectLevel;

int Type;
void Start () {

		// Defaults to 1 when the key was never saved; any value outside 1 to 5 leaves all three
		// materials as they were.
		Type = PlayerPrefs.GetInt("SelectYourLevel", 1);
	if (Type == 1)
	{
		// Ground and SelectLevel get the same texture in each branch.
		RoadMat.mainTexture = Resources.Load("RoadTextures/v2") as Texture;
		GroundMat.mainTexture = Resources.Load("RoadTextures/v1") as Texture;
		SelectLevel.mainTexture = Resources.Load("RoadTextures/v1") as Texture;
	}
	else if (Type == 2)
	{
		RoadMat.mainTexture = Resources.Load("RoadTextures/c2") as Texture;
		GroundMat.mainTexture = Resources.Load("RoadTextures/c1") as Texture;
		SelectLevel.mainTexture = Resources.Load("RoadTextures/c1") as Texture;
	}
	else if (Type == 3)
	{
		RoadMat.mainTexture = Resources.Load("RoadTextures/n2") as Texture;
		GroundMat.mainTexture = Resources.Load("RoadTextures/n1") as Texture;
		SelectLevel.mainTexture = Resources.Load("RoadTextures/n1") as Texture;
	}
	else if (Type == 4)
	{
		RoadMat.mainTexture = Resources.Load("RoadTextures/z2") as Texture;
		GroundMat.mainTexture = Resources.Load("RoadTextures/z1") as Texture;
		SelectLevel.mainTexture = Resources.Load("RoadTextures/z1") as Texture;
	}
	else if (Type == 5)
	{
		RoadMat.mainTexture = Resources.Load("RoadTextures/b2") as Texture;
		GroundMat.mainTexture = Resources.Load("RoadTextures/b1") as Texture;
		SelectLevel.mainTexture = Resources.Load("RoadTextures/b1") as Texture;
	}
}



}
