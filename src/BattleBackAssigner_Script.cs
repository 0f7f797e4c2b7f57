/*
 * On each enable, gives the battle-background mesh a random texture and a random main and emission
 * colour pair from the presets, and switches on one random distorter. The inspector arrays must
 * all be non-empty, or the random index is out of range.
 */
using UnityEngine;

public class BattleBackAssigner_Script : MonoBehaviour {

    public Texture[] textureArray;

    Material myMat;

    Renderer myRend;

    int texNumber;

    public GameObject battleBackMainMesh;

    public GameObject[] distorterArray;

    float scrollSpeed;

    Color32 myEmissionColor;
    Color32 myColor;

    public Color[] mainColorPresets;
    public Color[] emissionColorPresets;

    int colorSetNumber;

    int coinToss;

    void OnEnable()
    {

        coinToss = Random.Range(0, 2);

        myRend = battleBackMainMesh.GetComponent<MeshRenderer>();

        // Renderer.material returns this renderer's own material instance, and the later
        // myRend.material calls return that same instance, so the shared asset is left untouched.
        myMat = myRend.material;

        AssignMaterial();

        ChooseDistorter();

    }

    void SetColors()
    {
        // One index picks both colours, so main and emission always come from the same preset
        // slot; emissionColorPresets must be at least as long as mainColorPresets.
        colorSetNumber = Random.Range(0, mainColorPresets.Length);
        myEmissionColor = emissionColorPresets[colorSetNumber];
        myColor = mainColorPresets[colorSetNumber];
    }

    void AssignMaterial()
    {
        GetTexNumber();
        myMat.mainTexture = textureArray[texNumber];
        SetColors();
        myRend.material.SetColor("_EmissionColor", myEmissionColor);
        myRend.material.SetColor("_Color", myColor);
        myMat.SetTexture("_EmissionMap", null);
    }

    void SetTiling(){
        myMat.mainTextureScale = new Vector2(Random.Range(2.0f, 6.0f), Random.Range(2.0f, 6.0f)); 
    }

	void GetTexNumber () {
        texNumber = Random.Range(0, textureArray.Length);
	}

    void ChooseDistorter()
    {
        // Only activates; a distorter turned on by an earlier enable stays on.
        distorterArray[Random.Range(0, distorterArray.Length)].SetActive(true);
    }

}
