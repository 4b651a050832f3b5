/*
 * Applies the selected player's textures to the body, helmet and bike materials at scene start,
 * indexing each texture array by the playerNum saved in PlayerPrefs.
 */
using UnityEngine;

public class playerSwitcher : MonoBehaviour
{
    public Material bodyMaterial;
	public Material halmetMaterial;
	public Material bikeMaterial;

    public Texture[] bodyTextures;
	public Texture[] halmetTextures;
	public Texture[] bikeTextures;

	// Use this for initialization
	void Start ()
    {
        int setPlayer = PlayerPrefs.GetInt("playerNum");   
        if(setPlayer>0)
        {
            bikeMaterial.mainTexture = bikeTextures[setPlayer];
            bodyMaterial.mainTexture = bodyTextures[setPlayer];
			halmetMaterial.mainTexture = halmetTextures[setPlayer];

        }
        else
        {
             bikeMaterial.mainTexture = bikeTextures[1];
             bodyMaterial.mainTexture = bodyTextures[1];
             halmetMaterial.mainTexture = halmetTextures[1];
        }
	}
	
}
