/*
 * Applies the saved skin and crown choice from PlayerPrefs to the player. Start only hides the
 * first crown in one case. FixedUpdate rereads both saved indices on every physics step, sets the
 * player's shared material, and shows at most the one crown whose index is saved.
 */
using UnityEngine;

public class ActiveSkin : MonoBehaviour
{
    public Material[] playerSkins;
    public GameObject Player;
    public GameObject[] crowns;

    void Start()
    {
        int ActiveCrownIndex = PlayerPrefs.GetInt("ActiveCrownIndex");
        int ActiveSkinIndex = PlayerPrefs.GetInt("ActiveSkinIndex");
        if(ActiveCrownIndex == 0 &&  ActiveSkinIndex != 7)
        {
            crowns[0].active = false;
        }
    }
    void FixedUpdate()
    {
        int ActiveSkinIndex = PlayerPrefs.GetInt("ActiveSkinIndex");
        // Defaults to 6 when no crown is saved, which hides crowns 0 to 5, while Start reads the
        // same key with default 0.
        int ActiveCrownIndex = PlayerPrefs.GetInt("ActiveCrownIndex",6);
        
        Player.GetComponent<Renderer>().sharedMaterial = playerSkins[ActiveSkinIndex];
        for (int i = 0; i < crowns.Length; i++)
        {
            // Hiding every other crown first means a previously shown crown goes dark as soon as
            // the saved index changes.
            if (i != ActiveCrownIndex)
            {
                crowns[i].active = false;
            }
        }
        if (ActiveCrownIndex == 0)
        {
            crowns[0].active = true;
           
        }
        if (ActiveCrownIndex == 1)
        {
            crowns[1].active = true;
        }
        if (ActiveCrownIndex == 2)
        {
            crowns[2].active = true;
        }

        if (ActiveCrownIndex == 3)
        {
            crowns[3].active = true;
        }
        if (ActiveCrownIndex == 6)
        {
            crowns[0].active = false;
            crowns[1].active = false;
            crowns[2].active = false;
            crowns[3].active = false;
            crowns[4].active = false;
            crowns[5].active = false;
        }
        if (ActiveCrownIndex == 4)
        {
            crowns[4].active = true;
        }
        if (ActiveCrownIndex == 5)
        {
            crowns[5].active = true;
        }
       


    }
}
