/*
 * Picks rim models for the wheels under this object and rebuilds those wheels. Start gathers every
 * TireSizeC child, gives each the same tire size and builds it. ChangeRim steps a rim index
 * through the Resources paths and loads that model into the affected wheels. ChangeType decides
 * whether rimNum or RearrimNum moves and which array slots are rebuilt, so Start must run before
 * ChangeRim or UpdateLoadedRims. After a change, the CarTexts component on the root object
 * refreshes the rim materials.
 */
using UnityEngine;


public class RimsManagers : MonoBehaviour {


    public TireSizeC [] TireSizeMan;
    public int rimNum;
    public int RearrimNum;


    string[] RimsResorces;
    public bool IsBallonTire;
    [HideInInspector]
    public int ChangeType;//0=Normal 1=FrontOnly 2=RearOnly




    void Start () {

  
        // rimNum and RearrimNum index into this array, and its length sets where ChangeRim wraps
        // around.
        RimsResorces = new string[]
        {
            "RedyRim/Rim_1","RedyRim/Rim_2",
            "RedyRim/Rim_3","RedyRim/Rim_4",
            "RedyRim/Rim_5","RedyRim/Rim_6",
            "RedyRim/Rim_7","RedyRim/Rim_8",
            "RedyRim/Rim_9","RedyRim/Rim_10",
            "RedyRim/Rim_11","RedyRim/Rim_12",
            "RedyRim/Rim_13","RedyRim/Rim_14",
            "RedyRim/Rim_15","RedyRim/Rim_16",
            "RedyRim/Rim_17","RedyRim/Rim_18",
            "RedyRim/Rim_19","RedyRim/Rim_20",
            "RedyRim/Rim_21",
        };


        TireSizeMan = gameObject.GetComponentsInChildren<TireSizeC>();




        // Each wheel starts at width 297, profile 30 and rim size 25, and CreateWheel rebuilds it
        // with those values.
        foreach (TireSizeC tire in TireSizeMan)
        {
                tire.profile = 30;
                tire.rimsize = 25;
                tire.width = 297;

                tire.CreateWheel();
        }
    }




  

	public void ChangeRim (bool next)
    {


        if (ChangeType == 0 || ChangeType == 1)
        {

            if (next)
            {
                // Steps with wraparound: with 21 paths, 20 becomes 0 going forward, and the else
                // branch turns 0 into 20.
                rimNum = rimNum < RimsResorces.Length - 1 ? rimNum + 1 : 0;
            }
            else
            {
                rimNum = rimNum > 0 ? rimNum - 1 : RimsResorces.Length - 1;

            }
        }
        else
        {

            if (next)
            {
                RearrimNum = RearrimNum < RimsResorces.Length - 1 ? RearrimNum + 1 : 0;
            }
            else
            {
                RearrimNum = RearrimNum > 0 ? RearrimNum - 1 : RimsResorces.Length - 1;

            }
        }


	


        if (ChangeType == 0)
        {
            foreach (TireSizeC tire in TireSizeMan)
            {

                tire.rimModel = Resources.Load(RimsResorces[rimNum]) as GameObject;
                tire.CreateWheel();
            }
            // Keeps the rear index equal to the front one, so a later rear-only change starts from
            // the rim now shown.
            RearrimNum = rimNum;
        }
        else if (ChangeType == 1)
        {

            // Modes 1 and 2 need at least four wheels: they use slots 0 and 1, or slots 2 and 3,
            // in the order GetComponentsInChildren returned them.
            TireSizeMan[0].rimModel = Resources.Load(RimsResorces[rimNum]) as GameObject;
            TireSizeMan[1].rimModel = Resources.Load(RimsResorces[rimNum]) as GameObject;
            TireSizeMan[0].CreateWheel();
            TireSizeMan[1].CreateWheel();
        }
        else if (ChangeType == 2)
        {
            TireSizeMan[2].rimModel = Resources.Load(RimsResorces[RearrimNum]) as GameObject;
            TireSizeMan[3].rimModel = Resources.Load(RimsResorces[RearrimNum]) as GameObject;

            TireSizeMan[2].CreateWheel();
            TireSizeMan[3].CreateWheel();

        }
        CarTexts texts = transform.root.GetComponent<CarTexts>();
        texts.GetSlidUpdateForMat(false);
        texts.GetDiskUpdateForMat(false);
        texts.RimMaterials();



	}



    /// <summary>
    /// Reapplies the stored index for mode 1 or 2 only; in mode 0 no wheel is touched.
    /// </summary>
    public void UpdateLoadedRims ()
    {


        if (ChangeType == 1)
        {

            TireSizeMan[0].rimModel = Resources.Load(RimsResorces[rimNum]) as GameObject;
            TireSizeMan[1].rimModel = Resources.Load(RimsResorces[rimNum]) as GameObject;
            TireSizeMan[0].CreateWheel();
            TireSizeMan[1].CreateWheel();
        }
        else if (ChangeType == 2)
        {
            TireSizeMan[2].rimModel = Resources.Load(RimsResorces[RearrimNum]) as GameObject;
            TireSizeMan[3].rimModel = Resources.Load(RimsResorces[RearrimNum]) as GameObject;

            TireSizeMan[2].CreateWheel();
            TireSizeMan[3].CreateWheel();

        }
    }


}
